/*
 * Opens a window titled TouchWin. When it starts closing by any route, its FormClosing handler
 * shows TouchWin.Instance.MainFormInstance again.
 */
using System;
using System.Windows.Forms;

namespace TouchWin
{
    /// <summary>
    /// 连接窗口。项目中没有说明它显示什么，关闭时重新显示主窗体
    /// </summary>
    public class TouchWinLinkForm : Form
    {
        public TouchWinLinkForm()
        {
            Text = "TouchWin";
            FormClosing += new FormClosingEventHandler(TouchWinLinkForm_FormClosing);
        }

        private void TouchWinLinkForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            TouchWin.Instance.MainFormInstance.Show();
        }
    }
}
