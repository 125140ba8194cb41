/*
 * Plugs PLC into the launcher. The constructor records itself in the static Instance, loads its
 * icon from the image folder under the given path, and creates the Modbus configuration object. A
 * button click swaps in a new XNet client, hides the main form and shows a PLCLinkForm.
 * PLCConfigForm later brings the main form back through Instance, so Instance must still refer to
 * the module the launcher built.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using XNetClient;
using Modbus;
using I_Mdls;

namespace PLC
{
    /// <summary>
    /// PLC 模块：为主窗体提供按钮的图标、名称、文字和位置，点击时打开连接窗体
    /// </summary>
    public class PLC : IConfigModule
    {
        /// <summary>
        /// 最近创建的模块，PLC 的各个窗体通过它取得通讯对象和协议类型
        /// </summary>
        public static PLC Instance = null;
        public Image buttonImg;
        public string buttonName;
        public string buttonText;
        public XNet XNet_Comm;
        public XNetModbusConfig Modbus_Comm;
        public E_ProtocolType ProtocolType = E_ProtocolType.XNet;

        public PLC(string _dllPath)
        {
            Instance = this;
            // Image.FromFile throws when the icon is missing, and that exception escapes
            // MainForm's constructor.
            buttonImg = Image.FromFile(_dllPath + "\\image\\PLC.ico");
            buttonName = "buttonPLC";
            // Only zh-CN and en are matched; under any other culture name buttonText stays null,
            // but MainForm.SetUICulture sets only these two.
            switch (Thread.CurrentThread.CurrentUICulture.Name)
            {
                case "zh-CN":
                    buttonText = "PLC";
                    break;
                case "en":
                    buttonText = "PLC";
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
            // MainForm sorts its buttons by this value in ascending order.
            get { return 2; }
        }

        public double ScalingWinX { get; set; }
        public double ScalingWinY { get; set; }
        public double ScalingInX { get; set; }
        public double ScalingInY { get; set; }

        public Form MainFormInstance { get; set; }

        /// <summary>
        /// 按钮点击事件：关闭旧连接，新建 XNet，隐藏主窗体并打开连接窗体
        /// </summary>
        public void button_Click(object sender, EventArgs e)
        {
            // On the first click XNet_Comm is still null; the empty catch absorbs that as well as
            // any close failure.
            try
            {
                XNet_Comm.CloseXNet();
            }
            catch
            {
            }
            // The new client opens no connection yet; XNet.Request connects on the first request,
            // and StartCom starts at 0.
            XNet_Comm = new XNet();
            PLCLinkForm linkForm = new PLCLinkForm();
            // The main form is hidden rather than closed, so PLCConfigForm's closing handler can
            // show it again.
            MainFormInstance.Hide();
            linkForm.Show();
        }

        #endregion
    }
}
