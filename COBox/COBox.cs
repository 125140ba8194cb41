/*
 * Puts the COBox tool into a host application as a button. The module is built with its folder
 * path, and the host reads the button image, name and text from it. The constructor stores the
 * module in the static Instance, which COBoxConfigForm reads to find the devices folder. A click
 * hides the host form and opens the COBox window; closing that window shows the host form again.
 */
using I_Mdls;
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using COBox.COBox配置程序.UI层;

namespace COBox
{
    /// <summary>
    /// COBox模块：主窗体上的按钮，点击后打开COBox主窗口
    /// </summary>
    public class COBox : IConfigModule
    {
        /// <summary>
        /// Set by the constructor, so the module built last is the one the configuration windows
        /// read.
        /// </summary>
        public static COBox Instance = null;
        public Image buttonImg;
        public string buttonName;
        public string buttonText;
        /// <summary>
        /// 模块所在文件夹，设备描述文件在其 devices 子文件夹中
        /// </summary>
        public string DllPath;

        public COBox(string _dllPath)
        {
            Instance = this;
            DllPath = _dllPath;
            // Image.FromFile throws if image\COBox.ico is missing under the module folder, so
            // construction fails.
            buttonImg = Image.FromFile(_dllPath + "\\image\\COBox.ico");
            buttonName = "buttonCOBox";
            // Culture names other than "zh-CN" and "en" (for example "en-US") match no case, and
            // buttonText stays null.
            switch (Thread.CurrentThread.CurrentUICulture.Name)
            {
                case "zh-CN":
                    buttonText = "COBox";
                    break;
                case "en":
                    buttonText = "COBox"; break;
            }
        }

        #region IConfigModule 成员

        public Image ButtonImg
        {
            get { return buttonImg; }
        }

        public string ButtonName
        {
            get { return buttonName; }
        }

        public string ButtonText
        {
            get { return buttonText; }
        }

        public int LocationIndex { get { return 7; } }

        public double ScalingWinX { get; set; }
        public double ScalingWinY { get; set; }
        public double ScalingInX { get; set; }
        public double ScalingInY { get; set; }

        public Form MainFormInstance { get; set; }

        /// <summary>
        /// MainFormInstance must be set before the first click. Each click builds a new
        /// configuration form.
        /// </summary>
        public void button_Click(object sender, EventArgs e)
        {
            COBoxConfigForm configForm = new COBoxConfigForm();
            MainFormInstance.Hide();
            configForm.Show();
        }
        #endregion
    }
}
