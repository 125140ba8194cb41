/*
 * Lists devices found by a UDP scan of one network adapter, or of every adapter, and returns the
 * network and station numbers of the row the user double-clicks. The constructors record the
 * adapter IP and MAC. Load then starts a thread that runs EthScan, which clears the grid, calls
 * ScanAdapter for each adapter to add one row per device found, and updates the status label. A
 * double-click on a data row parses its net and station cells into ushorts, stores them in Tag and
 * closes the form with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Modbus;
using XNetClient;
using MultiLanguage;
using Bus_UdpScan;

namespace PLC
{
    public partial class PLCXmpScan : Form
    {
        /// <summary>
        /// Read when the form is built. The named-adapter constructor looks its id up here, so an
        /// unknown id throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, NetworkInterface> NetAdapterMap = XNet.GetAdapterInfoMap();
        /// <summary>
        /// Fixed six-byte buffer. Both constructors copy exactly six bytes into it, so a shorter
        /// source array makes Array.Copy throw.
        /// </summary>
        private byte[] AdapterMac = new byte[6];
        private string AdapterIp;
        private XNet XNetComm;

        public PLCXmpScan(XNet _xnetComm, string _adapterId)
        {
            // Turning this check off lets EthScan, on its own thread, write to the grid and label
            // directly without Invoke.
            CheckForIllegalCrossThreadCalls = false;
            XNetComm = _xnetComm;
            // "AutoTry" scans every adapter. A named adapter gives its MAC and its last IPv4
            // address, as the link window takes them.
            if (_adapterId == "AutoTry")
                AdapterIp = _adapterId;
            else
            {
                // Only the first six bytes of the physical address are kept.
                System.Array.Copy(NetAdapterMap[_adapterId].GetPhysicalAddress().GetAddressBytes(), 0, AdapterMac, 0, 6);
                foreach (UnicastIPAddressInformation uni in NetAdapterMap[_adapterId].GetIPProperties().UnicastAddresses)
                {
                    // If the adapter has no IPv4 address, AdapterIp stays null.
                    if (uni.Address.AddressFamily == AddressFamily.InterNetwork)
                        AdapterIp = uni.Address.ToString();
                }
            }

            InitializeComponent();
        }

        /// <summary>
        /// Takes the IP and MAC as given; _adapterMac needs at least six bytes.
        /// </summary>
        public PLCXmpScan(XNet _xnetComm, string _adapterIp, byte[] _adapterMac)
        {
            CheckForIllegalCrossThreadCalls = false;
            XNetComm = _xnetComm;
            AdapterIp = _adapterIp;
            System.Array.Copy(_adapterMac, 0, AdapterMac, 0, 6);

            InitializeComponent();
        }

        private void PLCXmpScan_Load(object sender, EventArgs e)
        {
            Thread ThreadEthScan = new Thread(new ParameterizedThreadStart(EthScan));

            // The array order must match the indexes EthScan unpacks: comm, IP, MAC, grid, label.
            ThreadEthScan.Start(new object[] { 
                XNetComm,
                AdapterIp,
                AdapterMac,
                dataGridViewDevList,
                toolStripStatusLabelScanState
            });
        }

        private void EthScan(Object scanArgs)
        {
            XNet _xnetComm = (XNet)((object[])scanArgs)[0];
            string _adapterIp = (string)((object[])scanArgs)[1];
            byte[] _mac = (byte[])((object[])scanArgs)[2];
            DataGridView _dgv = (System.Windows.Forms.DataGridView)((object[])scanArgs)[3];
            ToolStripStatusLabel _label = (System.Windows.Forms.ToolStripStatusLabel)((object[])scanArgs)[4];

            //清空设备列表
            _dgv.Rows.Clear();
            
            //扫描
            if (_adapterIp != "AutoTry")
            {
                // The scan error is only shown in a message box, and the label still reports
                // completion afterwards.
                try
                {
                    ScanAdapter(_xnetComm, _adapterIp, _mac, _dgv);
                }
                catch (Exception _e)
                {
                    MessageBox.Show(_e.Message);
                }
                _label.Text = Language.GetString("扫描完成  100%", "Scan Finished.  100%");
            }
            else
            {
                // The percentage is appended after the trailing % of this text.
                String scanning = Language.GetString("扫描中...  %", "Scannint...  %");

                //获取计算机网络适配器信息
                Dictionary<string, NetworkInterface> NetAdapterMap = XNet.GetAdapterInfoMap();

                //全部网卡扫描
                int i = 0;
                // This loop uses a freshly read adapter map, not the field. The empty catch skips
                // any adapter whose lookup or scan throws, including the two checks below, and the
                // loop moves on.
                foreach (var key in NetAdapterMap.Keys)
                {
                    try
                    {
                        string _ip = "";
                        PhysicalAddress address = NetAdapterMap[key].GetPhysicalAddress();
                        byte[] _adapterMac = address.GetAddressBytes();

                        //获取IP
                        IPInterfaceProperties Prop = NetAdapterMap[key].GetIPProperties();
                        UnicastIPAddressInformationCollection UniCast = Prop.UnicastAddresses;
                        foreach (UnicastIPAddressInformation Uni in UniCast)
                        {
                            if (Uni.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                _ip = Uni.Address.ToString();
                            }
                        }

                        // An adapter without an IPv4 address is skipped through the thrown
                        // exception.
                        if (_ip == "")
                            throw new Exception(Language.GetString("此网络适配器没有IP", "This adapter don't have ip"));
                        if (_adapterMac.Length < 6)
                            throw new Exception(Language.GetString("Mac地址获取失败", "Mac address error"));

                        ScanAdapter(_xnetComm, _ip, _adapterMac, _dgv);
                    }
                    catch { }
                    //显示进度
                    i++;
                    // Integer division: with 3 adapters the label reads 33, 66, then 100. An empty
                    // map never enters the loop, so there is no division by zero.
                    _label.Text = scanning + (((i * 100) / NetAdapterMap.Keys.Count).ToString());
                }
                _label.Text = Language.GetString("扫描完成  100%", "Scan Finished.  100%");
            }
        }

        private void ScanAdapter(XNet _xnetComm, string _adapterIp, byte[] _mac, DataGridView _dgv)
        {
            // Rows are only appended here, so in AutoTry mode the results from every adapter build
            // up in one grid.
            Dictionary<string, DeviceInfo> devList = UdpScan.Scan(_adapterIp, _mac);

            foreach (string key in devList.Keys)
            {
                int rowId = _dgv.Rows.Add();

                _dgv.Rows[rowId].Cells[0].Value = devList[key].DeviceName;
                _dgv.Rows[rowId].Cells[1].Value = devList[key].DeviceId;
                // Type, serial and model are joined with dashes, for example 1-2-3.
                _dgv.Rows[rowId].Cells[2].Value = devList[key].DeviceType.ToString()+"-"+
                    devList[key].DeviceSerial.ToString()+"-"+devList[key].DeviceModel.ToString();
                _dgv.Rows[rowId].Cells[3].Value = devList[key].DeviceIp;
                // Net and station are set to 0, so a double-click on a row added here returns (0,
                // 0).
                _dgv.Rows[rowId].Cells[4].Value = 0;
                _dgv.Rows[rowId].Cells[5].Value = 0;
            }
        }

        private void DataGridViewDevList_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            //点击标题栏
            if (e.ColumnIndex == -1 || e.RowIndex == -1)
                return;
            ushort net = UInt16.Parse(dataGridViewDevList.Rows[e.RowIndex].Cells[4].Value.ToString());
            ushort sta = UInt16.Parse(dataGridViewDevList.Rows[e.RowIndex].Cells[5].Value.ToString());

            // Callers read Tag as object[] holding net, then station, both as ushort.
            this.Tag = new object[2] {
                net,
                sta
            };
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
