/*
 * Supplies a main-window button (icon, name, localized caption) and, when clicked, closes any open
 * XNet connection, creates a fresh client, and replaces the main form with a PC configuration
 * form. The constructor stores itself in the static Instance field, through which XNet_Comm can be
 * reached.
 */
using I_Mdls;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Threading;

namespace PC
{
    public class PC : IConfigModule
    {
        /// <summary>
        /// Each constructor call overwrites this field, so it holds the most recently built module.
        /// </summary>
        public static PC Instance = null; 
        public Image buttonImg;
        public string buttonName;
        public string buttonText;
        /// <summary>
        /// 协议类型
        /// </summary>
        public E_ProtocolType ProtocolType = E_ProtocolType.general;
        public PC(String _dllPath)
        {
            Instance = this;
            buttonImg = Image.FromFile(_dllPath + "\\image\\PC.ico");
            buttonName = "buttonPC";

            // Only "zh-CN" and "en" set a caption; any other culture, such as "en-US", leaves
            // buttonText null.
            switch (Thread.CurrentThread.CurrentUICulture.Name)
            {
                case "zh-CN":
                    buttonText = "我的电脑";
                    break;
                case "en":
                    buttonText = "PC"; break;
            }
        }

        public Image ButtonImg
        {
            get { return buttonImg; }
        }

        #region IModule接口成员

        public string ButtonName
        {
            get { return buttonName; }
        }

        public string ButtonText
        {
            get { return buttonText; }
        }
        public double ScalingWinX { get; set; }
        public double ScalingWinY { get; set; }
        public double ScalingInX { get; set; }
        public double ScalingInY { get; set; }

        public Form MainFormInstance { get; set; }

        public int LocationIndex { get { return 1; } }

        public void button_Click(object sender, EventArgs e)
        {
            // On the first click XNet_Comm is still null, and the empty catch absorbs the
            // resulting exception.
            try
            {
                XNet_Comm.CloseXNet();
            }
            catch { }
            XNet_Comm = new XNetClient.XNet();
            PCConfigForm pcconfigform = new PCConfigForm();
            // MainFormInstance must be assigned before any click; the main form is hidden, not
            // closed.
            MainFormInstance.Hide();
            pcconfigform.Show();
        }
        #endregion

        public XNetClient.XNet XNet_Comm;
    }
}
