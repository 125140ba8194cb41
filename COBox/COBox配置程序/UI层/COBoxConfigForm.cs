/*
 * Main COBox window. On Load it builds one CAN bus from the device description files and creates
 * the device list, object link and PDO link windows. It gives each window the bus, shows them and
 * calls the refresh code to fill them. On close it shuts every expert window and shows the host
 * form again.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using COBox.COBox配置程序.数据层;
using COBox.COBox配置程序.UI层.COBoxCfg;

namespace COBox.COBox配置程序.UI层
{
    /// <summary>
    /// COBox主窗口：由模块文件夹中的设备描述文件建立总线，打开各专家窗口
    /// </summary>
    public class COBoxConfigForm : Form
    {
        /// <summary>
        /// 主窗口关闭时置位，此时专家窗口真正关闭而不是隐藏
        /// </summary>
        public bool SubWinCloseFlag = false;

        public COBoxConfigForm()
        {
            Text = "COBox";
            // Registered in the constructor, so other windows can reach it through
            // COBoxMainInstance.
            COBoxMainInstance.COBoxConfigFormInstance = this;
            Load += COBoxConfigForm_Load;
            FormClosed += COBoxConfigForm_FormClosed;
        }

        private void COBoxConfigForm_Load(object sender, EventArgs e)
        {
            // 每个设备描述文件一个设备
            CanBus bus = new CanBus("CANopen");
            // Files are read in path order, so devices are always added in the same sequence. A
            // missing devices folder throws, and two files with the same node ID make AddDevice
            // throw, which stops Load.
            foreach (string file in Directory.GetFiles(Path.Combine(COBox.Instance.DllPath, "devices")).OrderBy(f => f))
            {
                bus.AddDevice(new Device(file));
            }

            COBoxMainInstance.DeviceListFormInstance = new DeviceListForm();
            COBoxMainInstance.DeviceListFormInstance.CanBus = bus;
            COBoxMainInstance.ObjLinkFormInstance = new ObjLinkForm();
            COBoxMainInstance.ObjLinkFormInstance.Bus = bus;
            COBoxMainInstance.PDOLinkFormInstance = new PDOLinkForm();
            // 专家窗口不在 DockPanel 中，DockContent.Hide 不隐藏窗体：PDO链接窗口取消关闭时由这里隐藏
            COBoxMainInstance.PDOLinkFormInstance.FormClosing += delegate (object form, FormClosingEventArgs closing)
            {
                if (closing.Cancel)
                {
                    ((Form)form).Hide();
                }
            };
            COBoxMainInstance.PDOLinkFormInstance.Bus = bus;

            COBoxMainInstance.DeviceListFormInstance.Show();
            COBoxMainInstance.ObjLinkFormInstance.Show();
            COBoxMainInstance.PDOLinkFormInstance.Show();

            COBoxMainInstance.COProfessions.RefreshUIShow.RefreshAll();
            COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_PDOLink();
        }

        private void COBoxConfigForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Must be set before the Close calls below. Otherwise those windows hide instead of
            // closing.
            SubWinCloseFlag = true;
            COBoxMainInstance.PDOLinkFormInstance.Close();
            COBoxMainInstance.ObjLinkFormInstance.Close();
            COBoxMainInstance.DeviceListFormInstance.Close();
            // This window is not created during Load and may still be null here.
            COBoxMainInstance.ObjMapFormInstance?.Close();
            COBox.Instance.MainFormInstance.Show();
        }
    }
}
