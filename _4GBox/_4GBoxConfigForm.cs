/*
 * Opens a window titled 4GBox. When it starts closing by any route, its FormClosing handler shows
 * _4GBox.Instance.MainFormInstance again.
 */
using System;
using System.Windows.Forms;

namespace _4GBox
{
    /// <summary>
    /// 配置窗口。项目中没有说明它显示什么，关闭时重新显示主窗体
    /// </summary>
    public class _4GBoxConfigForm : Form
    {
        public _4GBoxConfigForm()
        {
            Text = "4GBox";
            FormClosing += new FormClosingEventHandler(_4GBoxConfigForm_FormClosing);
        }

        private void _4GBoxConfigForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _4GBox.Instance.MainFormInstance.Show();
        }
    }
}
