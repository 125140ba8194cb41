/*
 * Opens a window titled PLC. When it starts closing by any route, it shows the main form held by
 * PLC.Instance, which PLC's button click hid.
 */
using System;
using System.Windows.Forms;

namespace PLC
{
    /// <summary>
    /// 配置窗口。项目中没有说明它显示什么，关闭时重新显示主窗体
    /// </summary>
    public class PLCConfigForm : Form
    {
        public PLCConfigForm()
        {
            Text = "PLC";
            FormClosing += new FormClosingEventHandler(PLCConfigForm_FormClosing);
        }

        private void PLCConfigForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            PLC.Instance.MainFormInstance.Show();
        }
    }
}
