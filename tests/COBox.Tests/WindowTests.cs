/*
 * Drives the COBox windows from the launcher end to end. Each test clicks the COBox button inside
 * WithCOBox, reaches the open windows through COBoxMainInstance, and raises grid events directly
 * by reflection: cell clicks, edit ends and double clicks. It then checks both the grids and the
 * EDS data behind them. In the sample network the master is node 1, the I/O module node 2 and the
 * drive node 3, and Bus.Devices is indexed by these node IDs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using COBox.COBox配置程序.UI层;
using COBox.COBox配置程序.UI层.COBoxCfg;
using COBox.COBox配置程序.业务层;
using COBox.COBox配置程序.数据层;
using Launcher;
using Tests.Common;
using Xunit;

namespace COBox.Tests
{
    /// <summary>
    /// The COBox windows as the program opens them: the launcher's COBox button on the sample device
    /// files (Master_1 with PLC register mapping, IOModule_2, Drive_3).
    /// </summary>
    public class WindowTests
    {
        /// <summary>
        /// These getters read COBoxMainInstance on every use, so they reach whichever window
        /// instance is current at that moment.
        /// </summary>
        static UIRefresh Refresh { get { return COBoxMainInstance.COProfessions.RefreshUIShow; } }
        static PDOLinkForm Link { get { return COBoxMainInstance.PDOLinkFormInstance; } }
        static CanBus Bus { get { return COBoxMainInstance.DeviceListFormInstance.CanBus; } }

        /// <summary>
        /// Static, like Application.ThreadException; cleared in WithCOBox's finally block so one
        /// test's errors cannot fail the next.
        /// </summary>
        static readonly List<Exception> uiErrors = new List<Exception>();

        /// <summary>
        /// Opens COBox from the launcher's button and runs the test body; then closes COBox and every
        /// window. An exception raised in a window's event while the UI ran fails the test.
        /// </summary>
        static List<string> WithCOBox(Action<MainForm> body)
        {
            return Ui.Run(delegate
            {
                // Removing before adding leaves exactly one OnUiError subscription however many
                // tests run.
                Application.ThreadException -= OnUiError;
                Application.ThreadException += OnUiError;
                // Set before MainForm is built, so modules choose English texts and the compared
                // messages are in English.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                MainForm main = new MainForm();
                main.Show();
                try
                {
                    ((Button)main.Controls[0].Controls["buttonCOBox"]).PerformClick();
                    // Lets the windows opened by the click process pending messages before the
                    // body inspects them.
                    Application.DoEvents();
                    body(main);
                    // Pumps again so exceptions from events the body queued reach OnUiError before
                    // uiErrors is checked.
                    Application.DoEvents();
                    Assert.Empty(uiErrors);
                }
                finally
                {
                    uiErrors.Clear();
                    // The closing test disposes this form itself, so it is closed here only while
                    // still alive.
                    if (!COBoxMainInstance.COBoxConfigFormInstance.IsDisposed)
                    {
                        COBoxMainInstance.COBoxConfigFormInstance.Close();
                    }
                    Ui.CloseAll();
                }
            });
        }

        static void OnUiError(object sender, ThreadExceptionEventArgs e)
        {
            uiErrors.Add(e.Exception);
        }

        static T Find<T>(Control form, string name) where T : Control
        {
            // Searches child controls at every depth; Single fails the test when the name is
            // missing or repeated.
            return (T)form.Controls.Find(name, true).Single();
        }

        static void Raise(object target, string method, EventArgs e)
        {
            // Calls a protected On... method such as OnCellClick, so the control raises its event
            // as if the user had acted. The overload is chosen by e's exact runtime type.
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(target, new object[] { e });
        }

        static string[] Column(DataGridView grid, int column)
        {
            // An empty cell becomes a null entry instead of throwing, so tests can expect null for
            // unfilled rows.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[column].Value?.ToString()).ToArray();
        }

        static DataGridViewRow Row(DataGridView grid, params string[] cells)
        {
            // Matches the leading cells in order: Row(grid, "2000", "1") needs cell 0 to be 2000
            // and cell 1 to be 1. Single fails on none or several.
            return grid.Rows.Cast<DataGridViewRow>().Single(r => cells.Select((c, i) => r.Cells[i].Value?.ToString() == c).All(b => b));
        }

        /// <summary>Selects the row whose first cell is that index and clicks it.</summary>
        static void Pick(DataGridView grid, string index)
        {
            // The row is selected first and the click raised on its column 0, the order a real
            // click produces.
            DataGridViewRow row = Row(grid, index);
            grid.ClearSelection();
            row.Selected = true;
            Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(0, row.Index));
        }

        static void Edit(DataGridView grid, DataGridViewRow row, int column, object value)
        {
            row.Cells[column].Value = value;
            // Setting Value does not raise CellEndEdit, so the event is raised here to run the
            // window's edit handler.
            Raise(grid, "OnCellEndEdit", new DataGridViewCellEventArgs(column, row.Index));
        }

        static void Click(Control form, string button)
        {
            Find<Button>(form, button).PerformClick();
        }

        static string[] Selected(DataGridView grid)
        {
            return grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()).ToArray();
        }

        static DataGridViewRow LinkRow(string cobId)
        {
            // The link grid holds each COB-ID as hex text in column 2, for example "0x203".
            return Link.dataGridViewPDOLinkShow.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[2].Value == cobId);
        }

        static uint CobId(byte node, string pdo)
        {
            // Reads the device's current EDS, which the windows edit directly.
            return Bus.Devices[node].Eds.GetCobId(pdo, node);
        }

        [Fact]
        public void OpeningShowsTheNetworkTheMasterObjectLinksAndThePdoLinkWindow()
        {
            WithCOBox(main =>
            {
                Assert.False(main.Visible);
                Assert.True(Ui.Open<COBoxConfigForm>().Visible);
                // The network comes first, then the master; the drive is listed before the I/O
                // module although its node ID is higher.
                Assert.Equal(new[] { "CANopen", "Master_1", "Drive_3", "IOModule_2" }, Column(COBoxMainInstance.DeviceListFormInstance.dataGridViewDeviceList, 2));

                ObjLinkForm objLink = COBoxMainInstance.ObjLinkFormInstance;
                Assert.Equal("Master_1", objLink.labelDevice_A.Text);
                // Array objects take one row per sub-index, so 2000 repeats four times before the
                // VARs 2001 and 2002.
                Assert.Equal(new[] { "2000", "2000", "2000", "2000", "2001", "2002" }, Column(objLink.dataGridViewRpdoObjsA, 0));
                Assert.Contains("AnalogInput1", (string)Row(objLink.dataGridViewRpdoObjsA, "2000", "1").Cells[4].Value);
                // Column 3 holds the PLC register: RPDO data starts at D100, the Rx offset.
                Assert.Equal("D100_Word0", Row(objLink.dataGridViewRpdoObjsA, "2000", "1").Cells[3].Value);
                Assert.Contains("DigitalOutput1", (string)Row(objLink.dataGridViewTpdoObjsA, "2100", "1").Cells[4].Value);

                Assert.True(Link.Visible);
                Assert.Equal("Master_1", Link.DeviceA.UIName);
                // The B list holds every device except A and leaves out the network row.
                Assert.Equal(new object[] { "Drive_3", "IOModule_2" }, Link.comboBoxDeviceList_B.Items.Cast<object>());
                // Only enabled TPDOs appear; the master's [1802] is disabled in its file.
                Assert.Equal(new[] { "1800", "1801" }, Column(Link.dataGridViewTPDO_A, 0));
            });
        }

        [Fact]
        public void ChoosingDeviceBListsEnabledPdosWithPartnersAndClickingAPdoShowsItsBytes()
        {
            WithCOBox(main =>
            {
                Link.comboBoxDeviceList_B.Text = "Drive_3";
                Assert.Equal("Drive_3", Link.DeviceB.UIName);
                Assert.Equal(new[] { "1400" }, Column(Link.dataGridViewRPDO_B, 0));
                Assert.Equal(new[] { "0x203" }, Column(Link.dataGridViewRPDO_B, 2));
                Assert.Equal(new[] { "1800" }, Column(Link.dataGridViewTPDO_B, 0));
                // Column 3 names the partner as [node]PDO: drive TPDO1 pairs with master [1401],
                // and master [1800] with node 2's [1400].
                Assert.Equal("[1]1401", Row(Link.dataGridViewTPDO_B, "1800").Cells[3].Value);
                Assert.Equal("[2]1400", Row(Link.dataGridViewTPDO_A, "1800").Cells[3].Value);
                // The link grid shows only links between A and B, so master [1800]'s link to node
                // 2 is absent.
                Assert.Equal(new[] { "0x183" }, Column(Link.dataGridViewPDOLinkShow, 2));

                Pick(Link.dataGridViewTPDO_A, "1801");
                // The object grid has one row per byte of the PDO: D304_DWord fills the first of
                // four rows and the label reads 4 Byte.
                Assert.Equal(new[] { "D304_DWord", null, null, null }, Column(Link.dataGridViewPDOObjs_A, 0));
                Assert.Equal("4 Byte", Link.LabelSizeA.Text);

                // A mapped object may have an index of 0x8000 and above.
                EDS eds = Bus.Devices[1].Eds;
                eds.SetKeyValue("[8000]", "ParameterName", "Tx_5_Word5");
                eds.SetKeyValue("[8000]", "ObjectType", "0x7");
                eds.SetKeyValue("[8000]", "DataType", "0x0006");
                // 0x80000010 maps the 16-bit [8000] in place of the DWord, so the grid shrinks to
                // two rows.
                eds.SetKeyValue("[1A01sub1]", "DefaultValue", "0x80000010");
                Pick(Link.dataGridViewTPDO_A, "1801");
                Assert.Equal(new[] { "D305_Word5", null }, Column(Link.dataGridViewPDOObjs_A, 0));
            });
        }

        [Fact]
        public void LinkingWritesBsCobIdIntoAsPdoInBothDirections()
        {
            List<string> texts = WithCOBox(main =>
            {
                ObjLinkForm objLink = COBoxMainInstance.ObjLinkFormInstance;
                Link.comboBoxDeviceList_B.Text = "Drive_3";
                Pick(Link.dataGridViewTPDO_A, "1801");
                Pick(Link.dataGridViewRPDO_B, "1400");
                // Linking A's TPDO2 to B's RPDO1 copies B's COB-ID 0x203 into A's [1801].
                Click(Link, "buttonAddLink");
                Assert.Equal(0x203u, CobId(1, "[1801]"));
                Assert.Equal(new[] { "0x183", "0x203" }, Column(Link.dataGridViewPDOLinkShow, 2).OrderBy(c => c));
                // The object link grid updates at once: master object 2101 now names the drive's
                // Controlword.
                Assert.Contains("Controlword", (string)Row(objLink.dataGridViewTpdoObjsA, "2101").Cells[4].Value);

                Link.comboBoxDeviceList_B.Text = "IOModule_2";
                Pick(Link.dataGridViewRPDO_A, "1402");
                Pick(Link.dataGridViewTPDO_B, "1801");
                // The other direction: master RPDO3 takes node 2's TPDO2 COB-ID 0x282, and 2000
                // sub3 shows the I/O module's Counter.
                Click(Link, "buttonAddLink");
                Assert.Equal(0x282u, CobId(1, "[1402]"));
                Assert.Contains("0x282", Column(Link.dataGridViewPDOLinkShow, 2));
                Assert.Contains("Counter", (string)Row(objLink.dataGridViewRpdoObjsA, "2000", "3").Cells[4].Value);
            });
            // Both links pass without any of the texts that the refusal test expects.
            Assert.Empty(texts);
        }

        [Fact]
        public void LinkRefusesPdosWithoutMapsOfUnequalSizeOrAlreadyLinked()
        {
            List<string> texts = WithCOBox(main =>
            {
                Link.comboBoxDeviceList_B.Text = "IOModule_2";
                // Three refused attempts, in order: a click before any PDO is picked, master
                // [1800] with node 2's [1400] already sharing 0x202, and master RPDO3 with node
                // 2's TPDO3 of a different object count. Neither COB-ID changes.
                Click(Link, "buttonAddLink");
                Pick(Link.dataGridViewTPDO_A, "1800");
                Pick(Link.dataGridViewRPDO_B, "1400");
                Click(Link, "buttonAddLink");
                Pick(Link.dataGridViewRPDO_A, "1402");
                Pick(Link.dataGridViewTPDO_B, "1802");
                Click(Link, "buttonAddLink");
                Assert.Equal(0x202u, CobId(1, "[1800]"));
                Assert.Equal(0x301u, CobId(1, "[1402]"));
            });
            Assert.Equal(new[] { "Please set map for pdos frist.", "PDO is already linked.", "Number of data objects should be equal." }, texts);
        }

        [Fact]
        public void KillRestoresBothCobIdsFromTheBackupWithBit31Cleared()
        {
            WithCOBox(main =>
            {
                Link.comboBoxDeviceList_B.Text = "Drive_3";
                // Drive TPDO2 is disabled in its file (bit 31); here it sends to master RPDO3.
                Bus.SetDeviceCobId(3, Bus.Devices[3].Eds.GetSection("[1801]"), 0x301);
                // Refreshed explicitly so that the link grid lists the new 0x301 link before
                // LinkRow looks for it.
                Refresh.RefreshShow_PDOLink();
                LinkRow("0x301").Selected = true;
                Click(Link, "buttonKillLink");
                // Killing the link restores both sides from EdsBackup: master [1402] keeps 0x301,
                // and drive [1801] returns to its file value 0x80000283 without bit 31, which is
                // 0x283.
                Assert.Equal(0x301u, CobId(1, "[1402]"));
                Assert.Equal(0x283u, CobId(3, "[1801]"));
                Assert.Equal(new[] { "0x183" }, Column(Link.dataGridViewPDOLinkShow, 2));
            });
        }

        [Fact]
        public void EditingACobIdChangesTheLinksAndClickingALinkSelectsBothPdos()
        {
            List<string> texts = WithCOBox(main =>
            {
                Link.comboBoxDeviceList_B.Text = "Drive_3";
                // Column 2 edits write straight into the EDS: master TPDO2 now shares 0x203 with
                // the drive's RPDO1.
                Edit(Link.dataGridViewTPDO_A, Row(Link.dataGridViewTPDO_A, "1801"), 2, "0x203");
                Assert.Equal(0x203u, CobId(1, "[1801]"));
                // Clicking a link row selects both of its PDOs and fills A's object grid from the
                // TPDO.
                Raise(Link.dataGridViewPDOLinkShow, "OnCellClick", new DataGridViewCellEventArgs(0, LinkRow("0x203").Index));
                Assert.Equal(new[] { "1801" }, Selected(Link.dataGridViewTPDO_A));
                Assert.Equal(new[] { "1400" }, Selected(Link.dataGridViewRPDO_B));
                Assert.Equal("D304_DWord", Link.dataGridViewPDOObjs_A.Rows[0].Cells[0].Value);

                // A non-hex digit and plain text each leave the stored COB-ID unchanged and
                // produce one format text.
                Edit(Link.dataGridViewTPDO_A, Row(Link.dataGridViewTPDO_A, "1801"), 2, "0x2g3");
                Edit(Link.dataGridViewRPDO_A, Row(Link.dataGridViewRPDO_A, "1402"), 2, "COB");
                Assert.Equal(0x203u, CobId(1, "[1801]"));
                Assert.Equal(0x301u, CobId(1, "[1402]"));
            });
            Assert.Equal(new[] { "COB-ID format error.", "COB-ID format error." }, texts);
        }

        [Fact]
        public void EnableWindowListsPdosAndEnableAndDisableSetBit31()
        {
            List<string> texts = WithCOBox(main =>
            {
                // Pressing B's enable button before any device is chosen yields the single
                // expected text; with Drive_3 chosen, the window opens for it.
                Click(Link, "buttonEnablePdo_B");
                Link.comboBoxDeviceList_B.Text = "Drive_3";
                Click(Link, "buttonEnablePdo_B");
                Assert.Equal("Drive_3", Ui.Open<PDOEnableForm>().labelSelectedDevice.Text);
                Ui.Open<PDOEnableForm>().Close();

                Click(Link, "buttonEnablePdo_A");
                PDOEnableForm enable = Ui.Open<PDOEnableForm>();
                Assert.Equal("Master_1", enable.labelSelectedDevice.Text);
                Assert.Equal(new[] { "1400", "1401", "1402", "1403" }, Column(enable.dataGridViewRPDO, 0));
                Assert.Equal(new[] { "1800", "1801", "1802" }, Column(enable.dataGridViewTPDO, 0));
                // The third grid lists only enabled PDOs; [1802] and RPDO4 are disabled in the
                // file.
                Assert.Equal(new[] { "1400", "1401", "1402", "1800", "1801" }, Column(enable.dataGridViewEnabledPDO, 0));
                Assert.Equal(new[] { "1801", "TPDO2 communication parameter", "254-ManufacturerAsyn", "5", "100" }, Row(enable.dataGridViewEnabledPDO, "1801").Cells.Cast<DataGridViewCell>().Select(c => c.Value.ToString()));

                enable.dataGridViewTPDO.ClearSelection();
                Row(enable.dataGridViewTPDO, "1802").Selected = true;
                Click(enable, "buttonPDOEnable");
                // Enabling clears bit 31, leaving 0x381, and [1802] joins both this grid and the
                // link window's TPDO grid.
                Assert.Equal(0x381u, CobId(1, "[1802]"));
                Assert.Contains("1802", Column(enable.dataGridViewEnabledPDO, 0));
                Assert.Contains("1802", Column(Link.dataGridViewTPDO_A, 0));

                enable.dataGridViewEnabledPDO.ClearSelection();
                Row(enable.dataGridViewEnabledPDO, "1801").Selected = true;
                Click(enable, "buttonPDODisable");
                // Disabling sets bit 31, so 0x281 becomes 0x80000281, and [1801] leaves both
                // lists.
                Assert.Equal(0x80000281u, CobId(1, "[1801]"));
                Assert.DoesNotContain("1801", Column(enable.dataGridViewEnabledPDO, 0));
                Assert.DoesNotContain("1801", Column(Link.dataGridViewTPDO_A, 0));
            });
            Assert.Equal(new[] { "Select device frist." }, texts);
        }

        [Fact]
        public void EnableWindowEditsWriteSubIndexesAndOkAsksForReservedThenUpdatesRangesAndCloses()
        {
            List<string> texts = WithCOBox(main =>
            {
                Click(Link, "buttonEnablePdo_A");
                PDOEnableForm enable = Ui.Open<PDOEnableForm>();
                DataGridView grid = enable.dataGridViewEnabledPDO;
                EDS eds = Bus.Devices[1].Eds;
                // Worked values: "241-Reserved" stores its number 241 in sub2; column 3 shows sub3
                // divided by ten, so 7 is stored as 70; hex input in column 4 goes to sub5 in
                // decimal, so 0x14 becomes 20.
                Edit(grid, Row(grid, "1801"), 2, "241-Reserved");
                Edit(grid, Row(grid, "1801"), 3, "7");
                Edit(grid, Row(grid, "1801"), 4, "0x14");
                Assert.Equal("241", eds.GetKeyValue("[1801sub2]", "DefaultValue"));
                Assert.Equal("70", eds.GetKeyValue("[1801sub3]", "DefaultValue"));
                Assert.Equal("20", eds.GetKeyValue("[1801sub5]", "DefaultValue"));

                // Zeroed so the test can see whether OK recomputes the register count.
                eds.SetKeyValue("[PLCRegisterMap]", "TxPdoRegNum", "0");
                // The Reserved transmission type stops the first OK: the window stays open and the
                // count stays 0. The second OK, with Ui.Answer set to OK, closes the window and
                // recomputes 6.
                Click(enable, "buttonEnsure");
                Assert.False(enable.IsDisposed);
                Assert.Equal("0", eds.GetKeyValue("[PLCRegisterMap]", "TxPdoRegNum"));
                Ui.Answer = DialogResult.OK;
                try
                {
                    Click(enable, "buttonEnsure");
                }
                finally
                {
                    // Ui.Answer is static, so it is reset in finally to keep a failed click from
                    // affecting later tests.
                    Ui.Answer = DialogResult.None;
                }
                Assert.True(enable.IsDisposed);
                Assert.Equal("6", eds.GetKeyValue("[PLCRegisterMap]", "TxPdoRegNum"));
            });
            Assert.Equal(2, texts.Count);
            Assert.All(texts, t => Assert.Contains("Reserved", t));
        }

        [Fact]
        public void MapWindowListsObjectsOfThePdosDirectionShadedByUseAndThePdosMappedObjects()
        {
            WithCOBox(main =>
            {
                Pick(Link.dataGridViewTPDO_A, "1800");
                Click(Link, "buttonMapConfig_A");
                ObjMapForm map = COBoxMainInstance.ObjMapFormInstance;
                Assert.True(map.Visible);
                // Only transmit-side objects 2100 to 2102 are offered. Sub-indexes already mapped
                // are light gray and unused ones white; TPDO1's two Words total 4 bytes.
                Assert.Equal(new[] { "2100", "2100", "2100", "2100", "2101", "2102" }, Column(map.dataGridViewDeviceObjs, 0));
                Assert.Equal(Color.LightGray, Row(map.dataGridViewDeviceObjs, "2100", "1").DefaultCellStyle.BackColor);
                Assert.Equal(Color.White, Row(map.dataGridViewDeviceObjs, "2100", "3").DefaultCellStyle.BackColor);
                Assert.Equal(new[] { "D300_Word0", "D301_Word1" }, Column(map.dataGridViewEnabledObjs, 2));
                Assert.Equal("4 byte", map.labelTotalSize.Text);

                Link.comboBoxDeviceList_B.Text = "IOModule_2";
                DataGridViewRow row = Row(Link.dataGridViewRPDO_B, "1400");
                // A left double click on B's RPDO1 opens the map window for node 2, so map is read
                // again from COBoxMainInstance.
                Raise(Link.dataGridViewRPDO_B, "OnCellMouseDoubleClick", new DataGridViewCellMouseEventArgs(0, row.Index, 0, 0, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)));
                map = COBoxMainInstance.ObjMapFormInstance;
                Assert.Equal("IOModule_2", map.CurrentDevice.UIName);
                Assert.Equal(new[] { "6200", "6200", "6200", "6200" }, Column(map.dataGridViewDeviceObjs, 0));
                // Column 1 holds sub-indexes: node 2's [1400] maps four 6200 entries, four bytes
                // in all.
                Assert.Equal(new[] { "1", "2", "3", "4" }, Column(map.dataGridViewEnabledObjs, 1));
                Assert.Equal("4 byte", map.labelTotalSize.Text);
            });
        }

        [Fact]
        public void ClosingTheCOBoxWindowClosesItsWindowsAndShowsTheLauncher()
        {
            WithCOBox(main =>
            {
                PDOLinkForm link = Link;
                // Closing the link window only hides it; closing the COBox window disposes every
                // child window and shows the launcher again.
                link.Close();
                Assert.False(link.Visible);
                Assert.False(link.IsDisposed);
                COBoxMainInstance.COBoxConfigFormInstance.Close();
                Assert.True(link.IsDisposed);
                Assert.True(COBoxMainInstance.DeviceListFormInstance.IsDisposed);
                Assert.True(COBoxMainInstance.ObjLinkFormInstance.IsDisposed);
                Assert.True(main.Visible);
            });
        }

        [Fact]
        public void ChoosingASlaveFillsItsPdosAndDeviceSConfiguredKeepsExpandedPdos()
        {
            WithCOBox(main =>
            {
                ObjLinkForm objLink = COBoxMainInstance.ObjLinkFormInstance;
                objLink.comboBoxDeviceList_B.Text = "IOModule_2";
                Assert.Equal("IOModule_2", objLink.DeviceS.UIName);
                DataGridView tpdos = objLink.dataGridViewTpdoObjsB;
                // PDO rows show their index and object rows are indented two spaces. Column 0
                // shows whether a PDO is enabled (1801 is not), and column 4 shows [1800]'s size
                // in bytes.
                Assert.Equal(new[] { "1800", "  6401", "  6401", "1801", "  2000", "1802", "  6000", "  6000" }, Column(tpdos, 2));
                Assert.Equal(true, tpdos.Rows[0].Cells[0].Value);
                Assert.Equal(false, tpdos.Rows[3].Cells[0].Value);
                Assert.Equal(4, tpdos.Rows[0].Cells[4].Value);

                // "-" marks 1801 as expanded. After the refresh its object row shows while the
                // objects under collapsed "+" PDOs stay hidden.
                tpdos.Rows[3].Cells[1].Value = "-";
                Refresh.RefreshShow_ObjLink_DeviceSConfigured();
                Assert.Equal(new[] { "+", "", "", "-", "", "+", "", "" }, Column(tpdos, 1));
                Assert.Equal(new[] { true, false, false, true, true, true, false, false }, tpdos.Rows.Cast<DataGridViewRow>().Select(r => r.Visible));
            });
        }

        [Fact]
        public void DeviceMPdoRefreshSmartRelinksAndSelectsTheChangedRows()
        {
            WithCOBox(main =>
            {
                DataGridView rpdos = COBoxMainInstance.ObjLinkFormInstance.dataGridViewRpdoObjsA;
                DataGridViewRow row = Row(rpdos, "2000", "3");
                // 2000 sub3 starts with no partner. Once master RPDO3 takes 0x282, refreshing that
                // one row writes node, PDO and object, then selects the row.
                Assert.Equal("", ((string)row.Cells[4].Value).Trim());
                Bus.SetDeviceCobId(1, Bus.Devices[1].Eds.GetSection("[1402]"), 0x282);
                Refresh.RefreshShow_ObjLink_DeviceMPdoRefresh_Smart(new List<DataGridViewRow> { row }, rpdos);
                Assert.Equal("[2] [1801] Counter ", row.Cells[4].Value);
                Assert.Equal(new[] { row }, rpdos.SelectedRows.Cast<DataGridViewRow>());
            });
        }

        [Fact]
        public void DeviceListAddDevice2AppendsASlaveRow()
        {
            WithCOBox(main =>
            {
                DataGridView tree = COBoxMainInstance.DeviceListFormInstance.dataGridViewDeviceList;
                Device drive = Bus.Devices[3];
                // A row is appended even for a device already listed, so the tree grows from 4 to
                // 5 rows, tagged with the Device itself.
                Refresh.RefreshShow_DeviceList_AddDevice2(drive);
                Assert.Equal(5, tree.Rows.Count);
                Assert.Equal("Drive_3", tree.Rows[4].Cells[2].Value);
                Assert.Same(drive, tree.Rows[4].Tag);
                Assert.True(tree.Rows[4].Visible);
            });
        }
    }
}
