/*
 * Adds a WBox entry to a host menu through IConfigModule, giving the host a button image, name,
 * text and a fixed position of 5. The constructor stores itself in a static field, loads the icon
 * and creates a Modbus configuration. A click replaces the shared XNet connection with a new one,
 * hides the host's main form and shows a link form.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using XNetClient;
using I_Mdls;

namespace WBox
{
    public  class WBox : IConfigModule
    {
        #region === 变量 ===

        /// <summary>
        /// Set by each construction, so it always points to the most recently created module.
        /// </summary>
        public static WBox Instance;
        public Image buttonImg;
        public string buttonName;
        public string buttonText;
        public XNetClient.XNet XNet_Comm;
        public Modbus.XNetModbusConfig Modbus_Comm;
        public E_ProtocolType ProtocolType = E_ProtocolType.dlt645_HUST_CWB;

        #endregion

        #region === 方法 ===

        /// <summary>
        /// 构造函数
        /// </summary>
        public WBox(string _dllPath)
        {
            Instance = this;
            // Loads the icon from an image folder under the given path; if the file is missing,
            // the constructor throws.
            buttonImg = Image.FromFile(_dllPath + "\\image\\WBox.ico");
            buttonName = "buttonWBox";
            // Cultures other than zh-CN and en match no case, so buttonText stays null.
            switch (Thread.CurrentThread.CurrentUICulture.Name)
            {
                case "zh-CN":
                    buttonText = "WBox";
                    break;
                case "en":
                    buttonText = "WBox";
                    break;
            }
            Modbus_Comm = new Modbus.XNetModbusConfig();
        }

        /// <summary>
        /// 按钮事件
        /// </summary>
        public void button_Click(object sender, EventArgs e)
        {
            try
            {
                // On the first click XNet_Comm is still null; the catch absorbs that exception as
                // well as any failure while closing.
                XNet_Comm.CloseXNet();
            }
            catch
            {
            }
            XNet_Comm = new XNet();
            WBoxLinkForm f = new WBoxLinkForm();
            // The host must assign MainFormInstance before any click, or Hide throws.
            MainFormInstance.Hide();
            f.Show();
        }

        #region === IConfigModule接口 ===

        public Image ButtonImg
        {
            get
            {
                return buttonImg;
            }
        }
        public string ButtonName
        {
            get
            {
                return buttonName;
            }
        }
        public string ButtonText
        {
            get
            {
                return buttonText;
            }
        }
        public int LocationIndex
        {
            get
            {
                return 5;
            }
        }
        public double ScalingWinX
        {
            get;
            set;
        }
        public double ScalingWinY
        {
            get;
            set;
        }
        public double ScalingInX
        {
            get;
            set;
        }
        public double ScalingInY
        {
            get;
            set;
        }
        public Form MainFormInstance
        {
            get;
            set;
        }

        #endregion

        #endregion
    }
}
