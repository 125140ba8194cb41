/*
 * Provides the 4G box entry for a host that loads IConfigModule plugins: the constructor records
 * the instance, loads the button icon and picks its caption, and the click handler reopens the
 * XNet link and swaps the main window for the link form. The host must set MainFormInstance before
 * the button is clicked.
 */
using System;
using I_Mdls;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using XNetClient;
using Modbus;

namespace _4GBox
{
    public class _4GBox : IConfigModule
    {
        /// <summary>
        /// Each constructor call overwrites this, so it refers to the most recently built module.
        /// </summary>
        public static _4GBox Instance = null;
        public Image buttonImg;
        public string buttonName;
        public string buttonText;
        /// <summary>
        /// 标识XN相互通讯的类
        /// </summary>
        public XNet XNet_Comm;
        public XNetModbusConfig Modbus_Comm;
        public E_ProtocolType ProtocolType = E_ProtocolType.Modbus;
        public _4GBox(string _dllPath)
        {
            Instance = this;  
            // The path is the given directory plus image\_4GBox.ico; a missing file makes
            // Image.FromFile throw, so the constructor fails.
            buttonImg = Image.FromFile(_dllPath + "\\image\\_4GBox.ico");
            buttonName = "button_4GBox";
            // Only the exact names zh-CN and en set the caption; any other culture name, such as
            // en-US, leaves buttonText null.
            switch (System.Threading.Thread.CurrentThread.CurrentUICulture.Name)
            {
                case "zh-CN":
                    buttonText = ("_4GBox");
                    break;
                case "en":
                    buttonText = ("_4GBox");
                    break;

            }
            Modbus_Comm = new XNetModbusConfig();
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

        public int LocationIndex
        {
            get { return 4; }
        }

        double m_ScalingWinX;
        public double ScalingWinX
        {
            get { return m_ScalingWinX; }
            set { m_ScalingWinX = value; }
        }

        double m_ScalingWinY;
        public double ScalingWinY
        {
            get { return m_ScalingWinY; }
            set { m_ScalingWinY = value; }
        }

        double m_ScalingInX;
        public double ScalingInX
        {
            get { return m_ScalingInX; }
            set { m_ScalingInX = value; }
        }

        double m_ScalingInY;
        public double ScalingInY
        {
            get { return m_ScalingInY; }
            set { m_ScalingInY = value; }
        }

        System.Windows.Forms.Form m_MainFormInstance;
        public System.Windows.Forms.Form MainFormInstance
        {
            get { return m_MainFormInstance; }
            set { m_MainFormInstance = value; }
        }
        #endregion

        /// <summary>
        /// 按钮点击事件响应函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void button_Click(object sender, EventArgs e)
        {
            // On the first click XNet_Comm is still null, so the call throws and the empty catch
            // lets execution continue; later clicks close the previous link first.
            try
            {

                XNet_Comm.CloseXNet();
            }
            catch
            {
            }
            XNet_Comm = new XNet();

            _4GBoxLinkForm linkForm = new _4GBoxLinkForm();
            // Throws if the host has not assigned MainFormInstance.
            this.MainFormInstance.Hide();
            linkForm.Show();
        }

    }
}
