/*
 * UI tests for linking a PLC through the link window the launcher's button opens, on each of its
 * tabs. One main form is built once and shared. Every test reopens the link window through Open,
 * which first returns the main form and the module's protocol to a known state. A link is judged
 * by the protocol set, the config window being open, the link window disposed and the main form
 * hidden. It is also judged by the config block read back over the linked connection. Scan windows
 * are modal, so a timer set up by WhenShown before the click reads and drives them from inside
 * their own loop.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using I_Mdls;
using Launcher;
using Tests.Common;
using Xunit;

namespace PLC.Tests
{
    /// <summary>
    /// The PLC windows, opened by the launcher's button, linking through the X-Net server stand-in
    /// that scripts/test.sh starts with tests/devices.txt (PLCs: PLC-Eth 3-0-0 at 10.213.0.31,
    /// network/station 0/0; PLC-RS232 4-0-0 on COM5; PLC-RS485 Modbus type 3 on COM8).
    /// </summary>
    public class PLCTests
    {
        /// <summary>
        /// Hex of config block 1 as LinkedConfig formats it: EthConfig from the device reached over
        /// Ethernet, ComConfig from the one on COM5.
        /// </summary>
        const string EthConfig = "03000031", ComConfig = "04000005";

        /// <summary>
        /// Static, so it is built once for the class and shared by every test. The culture is set
        /// before construction so captions and messages are English, which the message assertions
        /// compare against.
        /// </summary>
        static readonly MainForm main = Ui.Run(delegate
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
            MainForm form = new MainForm();
            form.Show();
            return form;
        });

        /// <summary>Opens the link window by the launcher's button on the given tab (UI thread).</summary>
        static PLCLinkForm Open(string tab)
        {
            Ui.CloseAll(main);
            // The main form is shown again because a successful link in an earlier test leaves it
            // hidden.
            main.Show();
            // Resetting to general means AssertLinked's protocol check passes only if this test's
            // link set the protocol.
            PLC.Instance.ProtocolType = E_ProtocolType.general;
            ((Button)main.Controls.Find("buttonPLC", true)[0]).PerformClick();
            PLCLinkForm form = Ui.Open<PLCLinkForm>();
            TabControl tabs = (TabControl)Find(form, "tabControlLink");
            tabs.SelectedTab = (TabPage)Find(form, tab);
            return form;
        }

        static Control Find(Control form, string name)
        {
            // Controls.Find searches all descendants and the first match is taken; a missing name
            // throws IndexOutOfRangeException.
            return form.Controls.Find(name, true)[0];
        }

        static void Click(Form form, string button)
        {
            ((Button)Find(form, button)).PerformClick();
        }

        /// <summary>The config block 1 of the device that the module's XNet is linked to.</summary>
        static string LinkedConfig()
        {
            // Each byte becomes two lowercase hex digits and the digits are joined, so bytes 0x0a,
            // 0x0b give "0a0b".
            return string.Concat(PLC.Instance.XNet_Comm.ReadConfig(1, 0).Select(b => b.ToString("x2")));
        }

        static void AssertLinked(PLCLinkForm form, E_ProtocolType protocol)
        {
            Assert.Equal(protocol, PLC.Instance.ProtocolType);
            Assert.NotNull(Ui.Open<PLCConfigForm>());
            Assert.True(form.IsDisposed);
            Assert.False(main.Visible);
        }

        /// <summary>
        /// Handles the modal window T inside its own loop: once it is shown and ready(form) holds,
        /// act(form) runs once (call on the UI thread before the click that opens it).
        /// </summary>
        static void WhenShown<T>(Func<T, bool> ready, Action<T> act) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread's message loop, so it keeps running
            // while ShowDialog's modal loop pumps messages.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                T form = Ui.Open<T>();
                // It keeps polling every 50 ms until the window is open, visible and ready. It
                // stops before act so act runs only once, even if act opens another message loop.
                if (form == null || !form.Visible || !ready(form)) return;
                timer.Stop();
                act(form);
            };
            timer.Start();
        }

        /// <summary>The name of the adapter on the program's side of this run's veth pair.</summary>
        static string AppAdapter()
        {
            // Exactly one adapter must carry APP_ADDR. If the variable is unset no address matches
            // it and Single throws.
            return NetworkInterface.GetAllNetworkInterfaces().Single(a => a.GetIPProperties().UnicastAddresses
                .Any(u => u.Address.ToString() == Environment.GetEnvironmentVariable("APP_ADDR"))).Name;
        }

        /// <summary>The rows of a scan window's grid, cells joined by "|".</summary>
        static string[] Rows(Form form)
        {
            // Cell values are joined as strings, and a null value becomes an empty field, giving
            // rows such as "PLC-Eth|…|3-0-0|…".
            return ((DataGridView)Find(form, "dataGridViewDevList")).Rows.Cast<DataGridViewRow>()
                .Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();
        }

        /// <summary>Double-clicks the grid row whose first cell is the device name.</summary>
        static void DoubleClick(Form form, string name)
        {
            DataGridView grid = (DataGridView)Find(form, "dataGridViewDevList");
            // First throws InvalidOperationException if no row has that name in its first cell.
            int row = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == name).Index;
            // The protected OnCellMouseDoubleClick is invoked through reflection so the grid's
            // CellMouseDoubleClick handlers run as for a left double-click on column 0 of that
            // row.
            typeof(DataGridView).GetMethod("OnCellMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(0, row, 1, 1, new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 0)) });
        }

        [Theory]
        [InlineData("XNet", "AutoTry", null, EthConfig)]
        [InlineData("XNet", "AutoTry", "004-000-000-0a0b-0005", ComConfig)]
        [InlineData("XNet", "Eth", null, EthConfig)]
        [InlineData("XNet", "Eth", "003-000-000-0a0b-0031", EthConfig)]
        [InlineData("XNet", "COM5", null, ComConfig)]
        [InlineData("XNet", "COM5", "004-000-000-0a0b-0005", ComConfig)]
        [InlineData("Modbus", "AutoTry", null, null)]
        [InlineData("Modbus", "COM8", null, null)]
        public void SearchTabLinksThePLCAndOpensTheConfigWindow(string protocol, string mode, string id, string config)
        {
            // Without an ID the search tries 3-0-0 first (PLC-Eth on AutoTry) and 4-0-0 after it fails (COM5).
            Ui.Run(delegate
            {
                PLCLinkForm form = Open("tabPageFindDev");
                Find(form, "comboBoxProtocol").Text = protocol;
                Find(form, "comboBoxLinkMode").Text = mode;
                ((CheckBox)Find(form, "checkBoxIfID")).Checked = id != null;
                // With no ID the check box is cleared and the ID field left as it is.
                if (id != null) Find(form, "maskedTextBoxID").Text = id;
                Click(form, "buttonLink");
                AssertLinked(form, protocol == "XNet" ? E_ProtocolType.XNet : E_ProtocolType.Modbus);
                // Modbus cases pass no config, so only the protocol and windows are checked for
                // them.
                if (config != null) Assert.Equal(config, LinkedConfig());
            });
        }

        [Theory]
        [InlineData("XNet", "COM4", "No device found on COM4.")]
        [InlineData("Modbus", "COM3", "No device found on COM3.")]
        [InlineData("XNet", "USB1", "Invalid linkmode")]
        [InlineData("Modbus", "Eth", "Invalid linkmode")]
        public void SearchTabShowsWhyNothingWasLinkedAndStays(string protocol, string mode, string message)
        {
            // Setup and click run in separate Ui.Run calls. The click's result is compared with a
            // list holding just the expected message, and the link window must still be open with
            // no config window.
            PLCLinkForm form = Ui.Run(delegate
            {
                PLCLinkForm f = Open("tabPageFindDev");
                Find(f, "comboBoxProtocol").Text = protocol;
                Find(f, "comboBoxLinkMode").Text = mode;
                return f;
            });
            Assert.Equal(new[] { message }, Ui.Run(() => Click(form, "buttonLink")));
            Ui.Run(delegate
            {
                Assert.True(form.Visible);
                Assert.Null(Ui.Open<PLCConfigForm>());
            });
        }

        [Fact]
        public void AddressTabLinksTheAddressTypedAndShowsItNextTime()
        {
            Ui.Run(delegate
            {
                // The address is read back from the user's settings file, which starts empty here.
                ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(PLCLinkForm).Assembly.GetType("PLC.PLCSettings").GetProperty("Default").GetValue(null);
                // Clearing and saving the stored address means the address shown at the end can
                // only come from what this link saved.
                settings["UseAddr"] = "";
                settings.Save();
                PLCLinkForm form = Open("tabPageSetIp");
                ((IPBox.IPTextBox)Find(form, "ipTextBoxAddr")).InPutStrIPorMask("10.213.0.31");
                Click(form, "buttonAddrLink");
                AssertLinked(form, E_ProtocolType.XNet);
                Assert.Equal(EthConfig, LinkedConfig());
                // Reload drops in-memory values and rereads the saved settings before the window
                // is opened again.
                settings.Reload();
                form = Open("tabPageSetIp");
                Assert.Equal("10.213.0.31", ((IPBox.IPTextBox)Find(form, "ipTextBoxAddr")).OutPutStrIPorMask());
            });
        }

        [Fact]
        public void AddressTabScanListsEachDeviceOnceAndFillsTheAddressOnDoubleClick()
        {
            Ui.Run(delegate
            {
                PLCLinkForm form = Open("tabPageSetIp");
                string[] rows = null;
                // Registered before the click because the click blocks until the scan window
                // closes. The rows are captured before the double-click that picks PLC-Eth.
                WhenShown<PLCUdpScan>(f => true, f => { rows = Rows(f); DoubleClick(f, "PLC-Eth"); });
                Click(form, "buttonBaseScan");
                Assert.Contains("PLC-Eth|003-000-000-0a0b-0031|3-0-0|10.213.0.31", rows);
                // Counting distinct IDs in the second column against the row count proves no
                // device is listed twice.
                Assert.Equal(rows.Length, rows.Select(r => r.Split('|')[1]).Distinct().Count());
                // The double-click in the scan window must have filled the address box of the link
                // window.
                Assert.Equal("10.213.0.31", ((IPBox.IPTextBox)Find(form, "ipTextBoxAddr")).OutPutStrIPorMask());
            });
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void EthernetScanListsTheDevicesAndLinksByNetworkAndStation(bool autoTry)
        {
            Ui.Run(delegate
            {
                PLCLinkForm form = Open("tabPageEthScan");
                ComboBox adapters = (ComboBox)Find(form, "comboBoxAdapters");
                // The list must start with the names of the adapters that are up, in any order,
                // followed by AutoTry. For example, up {lo, eth0} and items {eth0, lo, AutoTry}
                // give "eth0, lo, AutoTry" on both sides.
                string[] up = NetworkInterface.GetAllNetworkInterfaces().Where(a => a.OperationalStatus == OperationalStatus.Up).Select(a => a.Name).ToArray();
                Assert.Equal(up.OrderBy(n => n).Concat(new[] { "AutoTry" }),
                    adapters.Items.Cast<string>().Take(up.Length).OrderBy(n => n).Concat(adapters.Items.Cast<string>().Skip(up.Length)));
                Assert.Equal("AutoTry", adapters.Text);
                if (!autoTry)
                    adapters.Text = AppAdapter();
                string[] rows = null;
                string state = null;
                // Ready only once the status text reads exactly "Scan Finished.  100%", so the
                // rows are read from a finished scan.
                WhenShown<PLCXmpScan>(f => (state = ((StatusStrip)Find(f, "statusStrip1")).Items[0].Text) == "Scan Finished.  100%",
                    f => { rows = Rows(f); DoubleClick(f, "PLC-Eth"); });
                Click(form, "buttonScan");
                Assert.Contains("PLC-Eth|003-000-000-0a0b-0031|3-0-0|10.213.0.31|0|0", rows);
                AssertLinked(form, E_ProtocolType.XNet);
                Assert.Equal(EthConfig, LinkedConfig());
            });
        }

        [Fact]
        public void EthernetScanWindowOpenedWithAnAdapterNameScansThatAdapter()
        {
            Ui.Run(delegate
            {
                string[] rows = null;
                WhenShown<PLCXmpScan>(f => ((StatusStrip)Find(f, "statusStrip1")).Items[0].Text == "Scan Finished.  100%",
                    f => { rows = Rows(f); f.Close(); });
                // ShowDialog blocks until the timer's action closes the window, so rows is filled
                // by the next line.
                new PLCXmpScan(PLC.Instance.XNet_Comm, AppAdapter()).ShowDialog();
                Assert.Contains("PLC-Eth|003-000-000-0a0b-0031|3-0-0|10.213.0.31|0|0", rows);
            });
        }

        [Fact]
        public void EthernetScanOnAnAdapterWithoutIPv4SaysSo()
        {
            // An adapter that is up with no address at all: a veth pair inside this run's namespace.
            foreach (string args in new[] { "link add plcnoip0 type veth peer name plcnoip1", "link set plcnoip0 addrgenmode none",
                "link set plcnoip1 addrgenmode none", "link set plcnoip0 up", "link set plcnoip1 up" })
                Process.Start("ip", args).WaitForExit();
            try
            {
                PLCLinkForm form = Ui.Run(delegate
                {
                    PLCLinkForm f = Open("tabPageEthScan");
                    Find(f, "comboBoxAdapters").Text = "plcnoip0";
                    return f;
                });
                Assert.Equal(new[] { "This adapter don't have ip" }, Ui.Run(() => Click(form, "buttonScan")));
                Ui.Run(() => Assert.True(form.Visible));
            }
            finally
            {
                // Deleting one end removes the whole veth pair, and doing it in finally removes it
                // even when an assertion fails.
                Process.Start("ip", "link del plcnoip0").WaitForExit();
            }
        }
    }
}
