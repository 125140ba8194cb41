/*
 * Opens a window titled PC whose FormClosing handler shows PC.Instance.MainFormInstance again.
 * FormClosing fires for the close box and for Close() alike.
 */
using System;
using System.Windows.Forms;

namespace PC
{
    /// <summary>
    /// 配置窗口。项目中没有说明它显示什么，关闭时重新显示主窗体
    /// </summary>
    public class PCConfigForm : Form
    {
        public PCConfigForm()
        {
            Text = "PC";
            FormClosing += new FormClosingEventHandler(PCConfigForm_FormClosing);
        }

        private void PCConfigForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            PC.Instance.MainFormInstance.Show();
        }
    }
}
