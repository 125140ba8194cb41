/*
 * Opens a window titled WBox. When it starts closing by any route, its FormClosing handler shows
 * WBox.Instance.MainFormInstance again.
 */
using System;
using System.Windows.Forms;

namespace WBox
{
    /// <summary>
    /// 配置窗口。项目中没有说明它显示什么，关闭时重新显示主窗体
    /// </summary>
    public class WBoxConfigForm : Form
    {
        public WBoxConfigForm()
        {
            Text = "WBox";
            FormClosing += new FormClosingEventHandler(WBoxConfigForm_FormClosing);
        }

        private void WBoxConfigForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            WBox.Instance.MainFormInstance.Show();
        }
    }
}
