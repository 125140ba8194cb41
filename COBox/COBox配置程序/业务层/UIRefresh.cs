/*
 * Rebuilds the WinForms grids, labels and combo boxes of the configuration tool's expert windows
 * from the CAN bus model. The windows covered are the device tree, object link, object map, PDO
 * enable and PDO link windows. Each method reads the current bus, devices and selections from the
 * form instances reached through COBoxMainInstance, then usually clears and re-adds rows. Rows and
 * grids keep their Section, section name or Device in Tag, and later handlers and the partial
 * refresh methods cast these back. So a partial refresh only works on rows built by the matching
 * full rebuild, such as RefreshShow_ObjLink_DeviceMLoad before the device-M refresh methods. Edits
 * to the bus or an EDS are only seen after the matching refresh runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;
using System.Drawing;
using COBox.COBox配置程序.UI层.COBoxCfg;
using COBox.COBox配置程序.数据层;
using COBox.COBox配置程序.UI层;
using COBox.COBox配置程序.数据层.PDO调度程序;
using COBox.COBox配置程序.业务层.COBoxCfg;

namespace COBox.COBox配置程序.业务层
{
    /// <summary>
    /// Keeps no state of its own apart from ObjNameRowIndexMap; everything else it reads and writes
    /// lives on the forms.
    /// </summary>
    public class UIRefresh
    {
        /// <summary>
        /// Maps an object section name to its row index in the device-M RPDO grid or TPDO grid.
        /// RefreshShow_ObjLink_DeviceMLoad clears and refills it. An object lands in only one of
        /// the two grids, chosen by its access type, so a key is never written by both. The index
        /// alone does not say which grid the row is in.
        /// </summary>
        public Dictionary<string, int> ObjNameRowIndexMap = new Dictionary<string, int>();

        #region Refresh All

        /// <summary>
        /// The device tree is rebuilt first. The object link window is then reloaded with no slave
        /// device chosen.
        /// </summary>
        public void RefreshAll()
        {
            RefreshShow_DeviceList2();
            // With DeviceS null, RefreshShow_ObjLink_DeviceSChanged clears both slave grids and
            // returns early, so the right-hand side comes back empty.
            COBoxMainInstance.ObjLinkFormInstance.DeviceS = null;
            RefreshShow_ObjLink_BusChanged();
        }

        #endregion

        #region 刷新设备列表专家窗口

        #region 刷新DeviceList表（网络树）函数

        /// <summary>
        /// Draws a two-level tree in a flat grid. Row 0 is the bus head row, and its Tag holds the
        /// expand flag as a bool. Row 1 is kept for the master device, and each slave gets a row
        /// appended after it. Every device row's Tag holds its Device.
        /// </summary>
        public void RefreshShow_DeviceList2()
        {
            CanBus bus = COBoxMainInstance.DeviceListFormInstance.CanBus;
            DataGridView dgvList = COBoxMainInstance.DeviceListFormInstance.dataGridViewDeviceList;
            ImageList ilDeviceFlag = COBoxMainInstance.DeviceListFormInstance.imageListDeviceList;

            // Carries the expanded or collapsed state across the rebuild. Row 0's Tag must
            // therefore always be a bool, or this cast throws. An empty grid defaults to expanded.
            bool expandFlag = true;
            if (dgvList.Rows.Count != 0)
            {
                expandFlag = (bool)dgvList.Rows[0].Tag;
            }

            dgvList.Rows.Clear();

            int headRowIndex = dgvList.Rows.Add();
            DataGridViewRow headRow = dgvList.Rows[headRowIndex];
            headRow.Tag = expandFlag;
            // Image 3 marks the head row as expanded and image 4 as collapsed. The click handler
            // elsewhere is expected to flip the Tag and redraw.
            if (expandFlag)
            {
                headRow.Cells[0].Value = ilDeviceFlag.Images[3];
            }
            else
            {
                headRow.Cells[0].Value = ilDeviceFlag.Images[4];
            }
            headRow.Cells[1].Value = ilDeviceFlag.Images[0];
            headRow.Cells[2].Value = bus.Name;
            
            // Added before the loop so the master sits directly under the head row whatever its
            // place in Devices. With no master this row stays blank, with no Tag or device name.
            // With two masters, the later one overwrites the cells and Tag of this same row.
            int deviceRowIndex = dgvList.Rows.Add();
            foreach (Device device in bus.Devices.Values)
            {
                int currentRowIndex = 0;
                DataGridViewRow currentRow;
                if (device.IsMaster)
                {
                    currentRowIndex = deviceRowIndex;
                    currentRow = dgvList.Rows[currentRowIndex];
                    currentRow.Cells[1].Value = ilDeviceFlag.Images[1];
                }
                else
                {
                    currentRowIndex = dgvList.Rows.Add();
                    currentRow = dgvList.Rows[currentRowIndex];
                    currentRow.Cells[1].Value = ilDeviceFlag.Images[2];
                }

                // Device rows follow the head row's flag, so a collapsed tree still holds every
                // row, only hidden.
                if (expandFlag)
                {
                    currentRow.Visible = true;
                }
                else
                {
                    currentRow.Visible = false;
                }

                // Column 0 of a device row is swapped for an empty text cell, so only the head row
                // shows an expand image.
                currentRow.Cells[0].Value = null;
                currentRow.Cells[0] = new DataGridViewTextBoxCell();
                currentRow.Cells[0].Value = "";

                currentRow.Cells[2].Value = device.UIName;
                // Handlers read the selected device back from this Tag.
                currentRow.Tag = device;

                // Every device row, master included, gets the same node context menu.
                currentRow.ContextMenuStrip = COBoxMainInstance.DeviceListFormInstance.contextMenuStripDeviceNode;
            }
        }
        #endregion
        /// <summary>
        /// Appends one row for a newly added device without rebuilding the tree. It always draws
        /// image 2, the image RefreshShow_DeviceList2 uses for non-master rows. Row 0 must already
        /// be the head row with a bool Tag, which the cast below relies on.
        /// </summary>
        public void RefreshShow_DeviceList_AddDevice2(Device _dev)
        {
            CanBus bus = COBoxMainInstance.DeviceListFormInstance.CanBus;
            DataGridView dgvList = COBoxMainInstance.DeviceListFormInstance.dataGridViewDeviceList;
            ImageList ilDeviceFlag = COBoxMainInstance.DeviceListFormInstance.imageListDeviceList;

            bool expandFlag = true;
            if (dgvList.Rows.Count != 0)
            {
                expandFlag = (bool)dgvList.Rows[0].Tag;
            }

            // The new row goes at the end, after any existing slave rows, matching the order of a
            // full rebuild that appends slaves in Devices order.
            int currentRowIndex = dgvList.Rows.Add();
            DataGridViewRow currentRow = dgvList.Rows[currentRowIndex];

            if (expandFlag)
            {
                currentRow.Visible = true;
            }
            else
            {
                currentRow.Visible = false;
            }

            currentRow.Cells[0].Value = null;
            currentRow.Cells[0] = new DataGridViewTextBoxCell();
            currentRow.Cells[0].Value = "";

            currentRow.Cells[1].Value = ilDeviceFlag.Images[2];
            currentRow.Cells[2].Value = _dev.UIName;
            currentRow.Tag = _dev;

            currentRow.ContextMenuStrip = COBoxMainInstance.DeviceListFormInstance.contextMenuStripDeviceNode;

        }
        #endregion

        #region 刷新设备连接表专家窗口

        /// <summary>
        /// Reloads the whole object link window in order: device-M grids, then the slave combo box,
        /// then the slave grids. RefreshShow_ObjLink_DeviceMLoad dereferences DeviceM directly, so
        /// a master device must be set before this is called.
        /// </summary>
        public void RefreshShow_ObjLink()
        {
            RefreshShow_ObjLink_DeviceMLoad();

            // Without a bus the combo keeps its old items, but the slave grids are still rebuilt.
            if (COBoxMainInstance.ObjLinkFormInstance.Bus != null)
            {
                RefreshShow_ObjLink_ComboBox_Show(COBoxMainInstance.ObjLinkFormInstance.Bus);
            }
            else
            {

            }

            RefreshShow_ObjLink_DeviceSChanged();
        }

        public void RefreshShow_ObjLink_BusChanged()
        {
            RefreshShow_ObjLink();
        }

        /// <summary>
        /// Fills the two device-M grids. Each mappable object with PDOMapping "1" goes to the RPDO
        /// grid if its access type is wo or rww, and to the TPDO grid if it is ro or rwr. Any other
        /// access type, or any other PDOMapping value, is skipped. The columns are index, subindex,
        /// byte size, display name and a text of the links to other devices. Row Tags hold the
        /// object Section.
        /// </summary>
        public void RefreshShow_ObjLink_DeviceMLoad()
        {
            CanBus bus = COBoxMainInstance.DeviceListFormInstance.CanBus;
            DataGridView dgvAr = COBoxMainInstance.ObjLinkFormInstance.dataGridViewRpdoObjsA;
            DataGridView dgvAt = COBoxMainInstance.ObjLinkFormInstance.dataGridViewTpdoObjsA;

            Device dev = COBoxMainInstance.ObjLinkFormInstance.DeviceM;

            COBoxMainInstance.ObjLinkFormInstance.labelDevice_A.Text = dev.UIName;

            List<Section> objSections = dev.Eds.GetCanMapObjSections();
            dgvAr.Rows.Clear();
            dgvAt.Rows.Clear();

            ObjNameRowIndexMap.Clear();

            foreach (Section ObjSection in objSections)
            {
                string pdoMapping = dev.Eds.GetKeyValue(ObjSection.Name, "PDOMapping");
                // The AccessType key must exist on every mappable object, since ToLower on a
                // missing value would throw.
                string accessType = dev.Eds.GetKeyValue(ObjSection.Name, "AccessType").ToLower();
                if (pdoMapping != "1")
                {
                    continue;
                }
                else if (accessType == "wo" || accessType == "rww")
                {
                    int rowIndex = dgvAr.Rows.Add();
                    // Section names are "[iiii]" or "[iiiisubN]". For "[2005sub1a]" (length 11)
                    // the index is "2005" and the subindex is Substring(8, 2) = "1a". "[6040]" has
                    // length 6, so its subindex shows as "-".
                    string objIndex = ObjSection.Name.Substring(1, 4);
                    string subIndex;
                    if (ObjSection.Name.Length >= 7)
                    {
                        subIndex = ObjSection.Name.Substring(8, ObjSection.Name.Length - 9);
                    }
                    else
                    {
                        subIndex = "-";
                    }
                    string synName = "";
                    string objSize="";
                    string connectTo="";
                    // For a Peltaro master, ParameterName must hold at least three '_'-separated
                    // parts, with a number in the second. The displayed name is "D" followed by
                    // that number plus the RxPdo PLC start offset, then "_" and the third part.
                    // With an offset of 100 and a ParameterName of "x_5_y", this gives "D105_y".
                    if (dev.Eds.IsPeltaroMaster())
                    {
                        string[] nameParts = dev.Eds.GetKeyValue(ObjSection.Name, "ParameterName").Split('_');
                        synName = "D" + (dev.Eds.GetRxPdoPLCMapStartOffset_PELTARO() + Convert.ToUInt32(nameParts[1])).ToString() + "_" + nameParts[2];
                    }
                    else
                    {
                        synName = dev.Eds.GetKeyValue(ObjSection.Name, "ParameterName");
                    }

                    // DataType is parsed through EDS.AnyToDecimal and shown as a byte count.
                    // BOOLEAN counts as 1 byte, and any type not listed shows "-".
                    UInt16 dataType = Convert.ToUInt16(EDS.AnyToDecimal(dev.Eds.GetKeyValue(ObjSection.Name, "DataType")));
                    switch (dataType)
                    {
                        case (UInt16)EDS_FileDataType.BOOLEAN:
                            objSize = "1";
                            break;
                        case (UInt16)EDS_FileDataType.INTEGER8:
                            objSize = "1";
                            break;
                        case (UInt16)EDS_FileDataType.INTEGER16:
                            objSize = "2";
                            break;
                        case (UInt16)EDS_FileDataType.INTEGER32:
                            objSize = "4";
                            break;
                        case (UInt16)EDS_FileDataType.UNSIGNED8:
                            objSize = "1";
                            break;
                        case (UInt16)EDS_FileDataType.UNSIGNED16:
                            objSize = "2";
                            break;
                        case (UInt16)EDS_FileDataType.UNSIGNED32:
                            objSize = "4";
                            break;
                        default: objSize = "-"; break;
                    }

                    // For every PDO of this node that maps the object, the bus supplies the
                    // partner device and PDO on the other end of the link. The object's byte
                    // offset inside this PDO then picks the object at the same offset in the
                    // partner's PDO. An unlinked PDO, an offset of -1 or no object at that offset
                    // adds no link text.
                    List<Section> pdos = dev.Eds.ObjGetPdos(ObjSection.Name, dev.NodeID);
                    foreach (Section pdo in pdos)
                    {

                        Device linkDev = null;
                        string linkPDOName = null;

                        if (bus.GetLinkPdo(dev, pdo.Name, ref linkDev, ref linkPDOName))
                        {

                            int byteIndex = dev.Eds.ByteNoOfPdo(pdo.Name, ObjSection.Name);

                            if (byteIndex != -1)
                            {

                                Section objS = linkDev.Eds.GetObjByByteIndex(linkPDOName, byteIndex);

                                if (objS != null)
                                {

                                    // Partner node 3, partner PDO name P and parameter name N add
                                    // "[3] P N".
                                    connectTo += "[" + linkDev.NodeID.ToString() + "] " + linkPDOName + " " + linkDev.Eds.GetKeyValue(objS.Name, "ParameterName");
                                }
                            }
                        }
                        // Here a space follows every PDO, linked or not. So an object in two
                        // unlinked PDOs gets "  ". The refresh methods below add the space only
                        // after a found link, so this cell can change after a partial refresh.
                        connectTo += " ";
                    }
                    dgvAr.Rows[rowIndex].Cells[0].Value = objIndex;
                    dgvAr.Rows[rowIndex].Cells[1].Value = subIndex;
                    dgvAr.Rows[rowIndex].Cells[2].Value = objSize;
                    dgvAr.Rows[rowIndex].Cells[3].Value = synName;
                    dgvAr.Rows[rowIndex].Cells[4].Value = connectTo;
                    // RefreshShow_ObjLink_DeviceMRpdoRefresh and the other refresh methods cast
                    // this Tag straight to Section.
                    dgvAr.Rows[rowIndex].Tag = ObjSection;

                    ObjNameRowIndexMap[ObjSection.Name] = rowIndex;
                }
                else if (accessType == "ro" || accessType == "rwr")
                {
                    // Same steps as the RPDO branch, with the Tx PLC offset and the TPDO grid.
                    int rowIndex = dgvAt.Rows.Add();
                    string objIndex = ObjSection.Name.Substring(1, 4);
                    string subIndex;
                    if (ObjSection.Name.Length >= 7)
                    {
                        subIndex = ObjSection.Name.Substring(8, ObjSection.Name.Length - 9);
                    }
                    else
                    {
                        subIndex = "-";
                    }
                    string synName = "";
                    string objSize = "";
                    string connectTo = "";

                    if (dev.Eds.IsPeltaroMaster())
                    {
                        string[] nameParts = dev.Eds.GetKeyValue(ObjSection.Name, "ParameterName").Split('_');
                        // TPDO objects of a Peltaro master are renamed with the Tx PLC start
                        // offset, where RPDO objects use the Rx offset.
                        synName = "D" + (dev.Eds.GetTxPdoPLCMapStartOffset_PELTARO() + Convert.ToUInt32(nameParts[1])).ToString() + "_" + nameParts[2];
                    }
                    else
                    {
                        synName = dev.Eds.GetKeyValue(ObjSection.Name, "ParameterName");
                    }

                    UInt16 dataType = Convert.ToUInt16(EDS.AnyToDecimal(dev.Eds.GetKeyValue(ObjSection.Name, "DataType")));
                    switch (dataType)
                    {
                        case (UInt16)EDS_FileDataType.BOOLEAN:
                            objSize = "1";
                            break;
                        case (UInt16)EDS_FileDataType.INTEGER8:
                            objSize = "1";
                            break;
                        case (UInt16)EDS_FileDataType.INTEGER16:
                            objSize = "2";
                            break;
                        case (UInt16)EDS_FileDataType.INTEGER32:
                            objSize = "4";
                            break;
                        case (UInt16)EDS_FileDataType.UNSIGNED8:
                            objSize = "1";
                            break;
                        case (UInt16)EDS_FileDataType.UNSIGNED16:
                            objSize = "2";
                            break;
                        case (UInt16)EDS_FileDataType.UNSIGNED32:
                            objSize = "4";
                            break;
                        default: objSize = "-"; break;
                    }
                    List<Section> pdos = dev.Eds.ObjGetPdos(ObjSection.Name, dev.NodeID);
                    foreach (Section pdo in pdos)
                    {
                        Device linkDev = null;
                        string linkPDOName = null;
                        if (bus.GetLinkPdo(dev, pdo.Name, ref linkDev, ref linkPDOName))
                        {
                            int byteIndex = dev.Eds.ByteNoOfPdo(pdo.Name, ObjSection.Name);
                            if (byteIndex != -1)
                            {
                                Section objS = linkDev.Eds.GetObjByByteIndex(linkPDOName, byteIndex);
                                if (objS != null)
                                {
                                    // The trailing space is part of each link text, so an object
                                    // with no links keeps an empty cell.
                                    connectTo += "[" + linkDev.NodeID.ToString() + "] " + linkPDOName + " " + linkDev.Eds.GetKeyValue(objS.Name, "ParameterName") + " ";
                                }
                            }
                        }
                    }
                    dgvAt.Rows[rowIndex].Cells[0].Value = objIndex;
                    dgvAt.Rows[rowIndex].Cells[1].Value = subIndex;
                    dgvAt.Rows[rowIndex].Cells[2].Value = objSize;
                    dgvAt.Rows[rowIndex].Cells[3].Value = synName;
                    dgvAt.Rows[rowIndex].Cells[4].Value = connectTo;
                    dgvAt.Rows[rowIndex].Tag = ObjSection;

                    ObjNameRowIndexMap[ObjSection.Name] = rowIndex;
                }
            }
            // Run after both grids are full, because it reads cell 4 of every row in both grids.
            SetDevMColor();


        }

        /// <summary>
        /// Recomputes only the link column of every device-M RPDO row, leaving index, size and name
        /// as loaded. Each row's Tag must be the Section set by RefreshShow_ObjLink_DeviceMLoad,
        /// and DeviceM must be the same device, or the lookups go to the wrong EDS.
        /// </summary>
        public void RefreshShow_ObjLink_DeviceMRpdoRefresh()
        {
            CanBus bus = COBoxMainInstance.DeviceListFormInstance.CanBus;
            DataGridView dgvAr = COBoxMainInstance.ObjLinkFormInstance.dataGridViewRpdoObjsA;

            Device devA = COBoxMainInstance.ObjLinkFormInstance.DeviceM;

            foreach (DataGridViewRow row in dgvAr.Rows)
            {
                string connectTo = "";
                Section objS = (Section)row.Tag;
                // Link text is rebuilt from scratch per row, so a removed link disappears and an
                // added one appears.
                List<Section> pdos = devA.Eds.ObjGetPdos(objS.Name, devA.NodeID);
                foreach (Section pdo in pdos)
                {

                    Device linkDev = null;
                    string linkPDOName = null;
                    if (bus.GetLinkPdo(devA, pdo.Name, ref linkDev, ref linkPDOName))
                    {
                        int byteIndex = devA.Eds.ByteNoOfPdo(pdo.Name, objS.Name);
                        if (byteIndex != -1)
                        {
                            Section linkObjS = linkDev.Eds.GetObjByByteIndex(linkPDOName, byteIndex);
                            if (linkObjS != null)
                            {
                                connectTo += "[" + linkDev.NodeID.ToString() + "] " + linkPDOName + " " + linkDev.Eds.GetKeyValue(linkObjS.Name, "ParameterName") + " ";
                            }
                        }
                    }
                }
                row.Cells[4].Value = connectTo;
            }
            SetDevMColor();
        }

        /// <summary>
        /// Same as the RPDO refresh, over the device-M TPDO grid.
        /// </summary>
        public void RefreshShow_ObjLink_DeviceMTpdoRefresh()
        {
            CanBus bus = COBoxMainInstance.DeviceListFormInstance.CanBus;

            Device devA = COBoxMainInstance.ObjLinkFormInstance.DeviceM;
            DataGridView dgvAt = COBoxMainInstance.ObjLinkFormInstance.dataGridViewTpdoObjsA;

            foreach (DataGridViewRow row in dgvAt.Rows)
            {
                Section objS = (Section)row.Tag;
                string connectTo = "";
                List<Section> pdos = devA.Eds.ObjGetPdos(objS.Name, devA.NodeID);
                foreach (Section pdo in pdos)
                {

                    Device linkDev = null;
                    string linkPDOName = null;
                    if (bus.GetLinkPdo(devA, pdo.Name, ref linkDev, ref linkPDOName))
                    {
                        int byteIndex = devA.Eds.ByteNoOfPdo(pdo.Name, objS.Name);
                        if (byteIndex != -1)
                        {
                            Section linkObjS = linkDev.Eds.GetObjByByteIndex(linkPDOName, byteIndex);
                            if (linkObjS != null)
                            {
                                connectTo += "[" + linkDev.NodeID.ToString() + "] " + linkPDOName + " " + linkDev.Eds.GetKeyValue(linkObjS.Name, "ParameterName") + " ";
                            }
                        }
                    }
                }
                row.Cells[4].Value = connectTo;
            }
            SetDevMColor();
        }

        /// <summary>
        /// Recomputes the link column only for the given rows, which must belong to _dgv.
        /// Afterwards it selects exactly those rows. A null list returns before anything is
        /// touched. An empty list still clears the selection and recolors both grids.
        /// </summary>
        public void RefreshShow_ObjLink_DeviceMPdoRefresh_Smart(List<DataGridViewRow> _devMChangedObjRows, DataGridView _dgv)
        {
            if (_devMChangedObjRows == null)
            {
                return;
            }

            CanBus bus = COBoxMainInstance.DeviceListFormInstance.CanBus;

            Device devA = COBoxMainInstance.ObjLinkFormInstance.DeviceM;

            // Cleared first so that after the loop only the changed rows are selected.
            _dgv.ClearSelection();
            foreach (DataGridViewRow row in _devMChangedObjRows)
            {
                {
                    Section objS = (Section)row.Tag;
                    string connectTo = "";
                    List<Section> pdos = devA.Eds.ObjGetPdos(objS.Name, devA.NodeID);
                    foreach (Section pdo in pdos)
                    {

                        Device linkDev = null;
                        string linkPDOName = null;
                        if (bus.GetLinkPdo(devA, pdo.Name, ref linkDev, ref linkPDOName))
                        {
                            int byteIndex = devA.Eds.ByteNoOfPdo(pdo.Name, objS.Name);
                            if (byteIndex != -1)
                            {
                                Section linkObjS = linkDev.Eds.GetObjByByteIndex(linkPDOName, byteIndex);
                                if (linkObjS != null)
                                {
                                    connectTo += "[" + linkDev.NodeID.ToString() + "] " + linkPDOName + " " + linkDev.Eds.GetKeyValue(linkObjS.Name, "ParameterName") + " ";
                                }
                            }
                        }
                    }
                    row.Cells[4].Value = connectTo;
                    // Moving the current cell row by row leaves the last changed row as the
                    // current one.
                    _dgv.CurrentCell = row.Cells[0];
                }
            }

            foreach (DataGridViewRow _row in _devMChangedObjRows)
            {
                _row.Selected = true;
            }

            SetDevMColor();
        }

        /// <summary>
        /// Shades both device-M grids in bands, working on pairs of rows. Each even row decides a
        /// colour and the odd row after it copies it. The key is the first 10 characters of the
        /// link text. Whenever the key differs from the last even row's, a counter goes up. An odd
        /// counter gives LightGray, and an even counter or an empty key gives White. For example,
        /// rows 0 and 2 with key P and row 4 with key Q: the counter is 1, 1, 2, so rows 0 to 3 are
        /// gray and rows 4 and 5 are white.
        /// </summary>
        private void SetDevMColor()
        {
            // The start value is 19 characters long, while a real key is 0 or 10, so the first
            // even row always counts as a change.
            string lastPrefix = "1_1_2_3_asd85134136";
            int iPdoNum = 0;

            DataGridView dgvAr = COBoxMainInstance.ObjLinkFormInstance.dataGridViewRpdoObjsA;
            Color preDefaultColor = Color.White;
            foreach (DataGridViewRow row in dgvAr.Rows)
            {
                if (row.Index % 2 == 0)
                {
                    // Link text shorter than 10 characters gives an empty key. That still bumps
                    // the counter when the previous key differs, which shifts the parity of the
                    // groups after it. Cell 4 must be non-null on every row, or ToString throws.
                    string currentPrefix = row.Cells[4].Value.ToString().Length < 10 ? "" : row.Cells[4].Value.ToString().Substring(0, 10);
                    if (currentPrefix != lastPrefix)
                    {
                        iPdoNum++;
                        lastPrefix = currentPrefix;
                    }
                    if (iPdoNum % 2 == 0 || currentPrefix == "")
                    {
                        row.DefaultCellStyle.BackColor = Color.White;
                        preDefaultColor = Color.White;
                    }
                    else
                    {
                        row.DefaultCellStyle.BackColor = Color.LightGray;
                        preDefaultColor = Color.LightGray;
                    }
                }
                else
                {
                    // Odd rows take the colour of the even row above, so a PDO's objects are never
                    // split across two colours within one pair.
                    row.DefaultCellStyle.BackColor = preDefaultColor;
                }
            }

            // Reset so TPDO grid banding starts on its own and does not continue the RPDO count.
            lastPrefix = "1_1_2_3_asd85134136";
            iPdoNum = 0;
            DataGridView dgvAt = COBoxMainInstance.ObjLinkFormInstance.dataGridViewTpdoObjsA;
            foreach (DataGridViewRow row in dgvAt.Rows)
            {
                if (row.Index % 2 == 0)
                {
                    string currentPrefix = row.Cells[4].Value.ToString().Length < 10 ? "" : row.Cells[4].Value.ToString().Substring(0, 10);
                    if (currentPrefix != lastPrefix)
                    {
                        iPdoNum++;
                        lastPrefix = currentPrefix;
                    }
                    if (iPdoNum % 2 == 0 || currentPrefix == "")
                    {
                        row.DefaultCellStyle.BackColor = Color.White;
                        preDefaultColor = Color.White;
                    }
                    else
                    {
                        row.DefaultCellStyle.BackColor = Color.LightGray;
                        preDefaultColor = Color.LightGray;
                    }
                }
                else
                {
                    row.DefaultCellStyle.BackColor = preDefaultColor;
                }
            }
        }

        /// <summary>
        /// Rebuilds the slave-device grids for DeviceS. Each PDO gets a gray header row with a link
        /// check box, a "+" collapse mark, its index, the total size of its objects and its name.
        /// Hidden child rows follow, one per mapped object. Every Tag is an object array of row
        /// type and Section, which RefreshShow_ObjLink_DeviceSConfigured and the handlers read.
        /// </summary>
        public void RefreshShow_ObjLink_DeviceSChanged()
        {
            // Maps a COB-ID to the node IDs using it and each node's PDO section with that COB-ID.
            Dictionary<uint, Dictionary<byte, Section>> pdoMaps = COBoxMainInstance.DeviceListFormInstance.CanBus.CobIdPdoMaps;
            CanBus bus = COBoxMainInstance.DeviceListFormInstance.CanBus;
            DataGridView dgvBr = COBoxMainInstance.ObjLinkFormInstance.dataGridViewRpdoObjsB;
            DataGridView dgvBt = COBoxMainInstance.ObjLinkFormInstance.dataGridViewTpdoObjsB;
            Device devS = COBoxMainInstance.ObjLinkFormInstance.DeviceS;
            Device devM = COBoxMainInstance.ObjLinkFormInstance.DeviceM;

            // Both devices are needed, because the check box state depends on the master's node
            // ID. Otherwise the grids are just emptied.
            if (devS == null || devM == null)
            {
                dgvBr.Rows.Clear();
                dgvBt.Rows.Clear();
                return;
            }

            List<Section> ins = devS.Eds.GetRPDOSections();

            List<Section> outs = devS.Eds.GetTPDOSections();

            dgvBr.Rows.Clear();
            dgvBt.Rows.Clear();


            foreach (Section rpdo in ins)
            {
                uint cobID = devS.Eds.GetCobId(rpdo.Name, devS.NodeID);


                int currentRow = dgvBr.Rows.Add();
                dgvBr.Rows[currentRow].ContextMenuStrip = COBoxMainInstance.ObjLinkFormInstance.contextMenuStripRightClickPdo;
                dgvBr.Rows[currentRow].DefaultCellStyle.BackColor = Color.LightGray;
                // Column 0 of a header row becomes a check box cell with plain bool true and false
                // values, so the states set below compare as bools.
                dgvBr.Rows[currentRow].Cells[0].Value = null;
                dgvBr.Rows[currentRow].Cells[0] = new DataGridViewCheckBoxCell();
                ((DataGridViewCheckBoxCell)dgvBr.Rows[currentRow].Cells[0]).TrueValue = true;
                ((DataGridViewCheckBoxCell)dgvBr.Rows[currentRow].Cells[0]).FalseValue = false;
                // The box is ticked when the master's node ID is among the users of this PDO's
                // COB-ID, that is, when this slave PDO is linked to the master.
                if (pdoMaps.ContainsKey(cobID))
                {
                    if (pdoMaps[cobID].ContainsKey(devM.NodeID))
                    {
                        dgvBr.Rows[currentRow].Cells[0].Value = true;

                    }
                    else
                    {
                        dgvBr.Rows[currentRow].Cells[0].Value = false;
                    }
                }
                else
                {
                    dgvBr.Rows[currentRow].Cells[0].Value = false;
                }
                // "+" marks a collapsed header. RefreshShow_ObjLink_DeviceSConfigured reads "-" as
                // expanded.
                dgvBr.Rows[currentRow].Cells[1].Value = "+";
                dgvBr.Rows[currentRow].Cells[2].Value = rpdo.Name.Substring(1, 4);
                dgvBr.Rows[currentRow].Cells[3].Value = "-";
                dgvBr.Rows[currentRow].Cells[5].Value = devS.Eds.GetKeyValue(rpdo.Name, "ParameterName");
                dgvBr.Rows[currentRow].Tag = new object[] { DeviceSRowType.PdoRow, rpdo };

                int objAllSize = 0;
                // Each entry of the PDO's mapping section is resolved to an object section.
                // Entries that resolve to nothing add neither a row nor a size.
                List<Section> objMaps = devS.Eds.GetSubMaps(EDS.GetPdoMapSectionName(rpdo.Name));
                foreach (Section objMap in objMaps)
                {
                    int objSize = 0;
                    Section obj = devS.Eds.GetObjByMap(objMap);
                    if (obj == null)
                    {
                        continue;
                    }
                    int subRowIndex = dgvBr.Rows.Add();
                    objSize = devS.Eds.GetObjByteSize(obj);
                    dgvBr.Rows[subRowIndex].Cells[0].Value = null;
                    dgvBr.Rows[subRowIndex].Cells[0] = new DataGridViewTextBoxCell();
                    dgvBr.Rows[subRowIndex].Cells[0].Value = "";
                    dgvBr.Rows[subRowIndex].Cells[1].Value = "";
                    // Two leading spaces indent child indexes under their header.
                    dgvBr.Rows[subRowIndex].Cells[2].Value = "  " + obj.Name.Substring(1, 4);
                    dgvBr.Rows[subRowIndex].Cells[3].Value = obj.Name.Length >= 7 ? obj.Name.Substring(8, obj.Name.Length - 9) : "-";
                    dgvBr.Rows[subRowIndex].Cells[4].Value = objSize;
                    dgvBr.Rows[subRowIndex].Cells[5].Value = devS.Eds.GetKeyValue(obj.Name, "ParameterName");
                    dgvBr.Rows[subRowIndex].Tag = new object[] { DeviceSRowType.ObjRow, obj };
                    // Children start hidden to match the "+" on their header.
                    dgvBr.Rows[subRowIndex].Visible = false;

                    objAllSize += objSize;
                }

                // Header size is the sum of its children's sizes, so object sizes 2 and 4 give 6.
                dgvBr.Rows[currentRow].Cells[4].Value = objAllSize;
            }

            foreach (Section tpdo in outs)
            {
                uint cobID = devS.Eds.GetCobId(tpdo.Name, devS.NodeID);

                int currentRow = dgvBt.Rows.Add();
                dgvBt.Rows[currentRow].ContextMenuStrip = COBoxMainInstance.ObjLinkFormInstance.contextMenuStripRightClickPdo;
                dgvBt.Rows[currentRow].DefaultCellStyle.BackColor = Color.LightGray;
                dgvBt.Rows[currentRow].Cells[0].Value = null;
                dgvBt.Rows[currentRow].Cells[0] = new DataGridViewCheckBoxCell();
                ((DataGridViewCheckBoxCell)dgvBt.Rows[currentRow].Cells[0]).TrueValue = true;
                ((DataGridViewCheckBoxCell)dgvBt.Rows[currentRow].Cells[0]).FalseValue = false;

                if (pdoMaps.ContainsKey(cobID))
                {
                    if (pdoMaps[cobID].ContainsKey(devM.NodeID))
                    {
                        dgvBt.Rows[currentRow].Cells[0].Value = true;

                    }
                    else
                    {
                        dgvBt.Rows[currentRow].Cells[0].Value = false;
                    }
                }
                else
                {
                    dgvBt.Rows[currentRow].Cells[0].Value = false;
                }
                dgvBt.Rows[currentRow].Cells[1].Value = "+";
                dgvBt.Rows[currentRow].Cells[2].Value = tpdo.Name.Substring(1, 4);
                dgvBt.Rows[currentRow].Cells[3].Value = "-";
                dgvBt.Rows[currentRow].Cells[5].Value = devS.Eds.GetKeyValue(tpdo.Name, "ParameterName");
                dgvBt.Rows[currentRow].Tag = new object[] { DeviceSRowType.PdoRow, tpdo };

                int objAllSize = 0;
                List<Section> objMaps = devS.Eds.GetSubMaps(EDS.GetPdoMapSectionName(tpdo.Name));
                foreach (Section objMap in objMaps)
                {
                    int objSize = 0;
                    Section obj = devS.Eds.GetObjByMap(objMap);
                    if (obj == null)
                    {
                        continue;
                    }
                    int subRowIndex = dgvBt.Rows.Add();
                    objSize = devS.Eds.GetObjByteSize(obj);
                    dgvBt.Rows[subRowIndex].Cells[0].Value = null;
                    dgvBt.Rows[subRowIndex].Cells[0] = new DataGridViewTextBoxCell();
                    dgvBt.Rows[subRowIndex].Cells[0].Value = "";
                    dgvBt.Rows[subRowIndex].Cells[1].Value = "";
                    dgvBt.Rows[subRowIndex].Cells[2].Value = "  " + obj.Name.Substring(1, 4);
                    dgvBt.Rows[subRowIndex].Cells[3].Value = obj.Name.Length >= 7 ? obj.Name.Substring(8, obj.Name.Length - 9) : "-";
                    dgvBt.Rows[subRowIndex].Cells[4].Value = objSize;
                    dgvBt.Rows[subRowIndex].Cells[5].Value = devS.Eds.GetKeyValue(obj.Name, "ParameterName");
                    dgvBt.Rows[subRowIndex].Tag = new object[] { DeviceSRowType.ObjRow, obj };
                    dgvBt.Rows[subRowIndex].Visible = false;

                    objAllSize += objSize;
                }
                dgvBt.Rows[currentRow].Cells[4].Value = objAllSize;
            }

            // Puts the combo box text in line with DeviceS, assigning it only when the text
            // differs.
            if (COBoxMainInstance.ObjLinkFormInstance.DeviceS != null)
            {
                if (COBoxMainInstance.ObjLinkFormInstance.comboBoxDeviceList_B.Text != COBoxMainInstance.ObjLinkFormInstance.DeviceS.UIName)
                {
                    COBoxMainInstance.ObjLinkFormInstance.comboBoxDeviceList_B.Text = COBoxMainInstance.ObjLinkFormInstance.DeviceS.UIName;
                }
            }
        }

        /// <summary>
        /// Rebuilds the slave grids but keeps which PDO headers were expanded. It records each
        /// header's "+"/"-" state by section name from both grids, then calls
        /// RefreshShow_ObjLink_DeviceSChanged. Afterwards it restores the marks and shows the child
        /// rows under expanded headers. Every row's Tag must be the object array set by that
        /// rebuild.
        /// </summary>
        public void RefreshShow_ObjLink_DeviceSConfigured()
        {
            DataGridView rpdos = COBoxMainInstance.ObjLinkFormInstance.dataGridViewRpdoObjsB;
            DataGridView tpdos = COBoxMainInstance.ObjLinkFormInstance.dataGridViewTpdoObjsB;

            // One dictionary serves both grids. Dictionary.Add throws on a repeated key, so a
            // section name may appear only once across both grids.
            Dictionary<string, bool> pdos = new Dictionary<string, bool>();

            //solve the auto-state recover
            foreach (DataGridViewRow rr in rpdos.Rows)
            {
                if ((DeviceSRowType)(((object[])rr.Tag)[0]) == DeviceSRowType.PdoRow)
                {
                    Section rrS = (Section)(((object[])rr.Tag)[1]);
                    // Header rows always have "+" or "-" in cell 1, so this value is never null on
                    // them.
                    string rrState = rr.Cells[1].Value.ToString();
                    if (rrState == "-")
                    {
                        pdos.Add(rrS.Name, true);
                    }
                    else
                    {
                        pdos.Add(rrS.Name, false);
                    }
                }
            }
            foreach (DataGridViewRow rr in tpdos.Rows)
            {
                if ((DeviceSRowType)(((object[])rr.Tag)[0]) == DeviceSRowType.PdoRow)
                {
                    Section rrS = (Section)(((object[])rr.Tag)[1]);
                    string rrState = rr.Cells[1].Value.ToString();
                    if (rrState == "-")
                    {
                        pdos.Add(rrS.Name, true);
                    }
                    else
                    {
                        pdos.Add(rrS.Name, false);
                    }
                }
            }

            RefreshShow_ObjLink_DeviceSChanged();

            // Carries the state of the last header down to the child rows that follow it.
            bool isAllowContinueShow = false;
            foreach (DataGridViewRow rr in rpdos.Rows)
            {
                if ((DeviceSRowType)(((object[])rr.Tag)[0]) == DeviceSRowType.PdoRow)
                {
                    Section rrS = (Section)(((object[])rr.Tag)[1]);
                    // A header missing from the saved states keeps its fresh "+" and leaves the
                    // flag as the previous header set it. Its children then follow that earlier
                    // header.
                    if (pdos.ContainsKey(rrS.Name))
                    {
                        if (pdos[rrS.Name])
                        {
                            isAllowContinueShow = true;
                            rr.Cells[1].Value = "-";
                        }
                        else
                        {
                            isAllowContinueShow = false;
                            rr.Cells[1].Value = "+";
                        }
                    }
                }
                else
                {
                    if (isAllowContinueShow)
                    {
                        rr.Visible = true;
                    }
                    else
                    {
                        rr.Visible = false;
                    }
                }
            }

            // Reset so the first TPDO children do not inherit the last RPDO header's state.
            isAllowContinueShow = false;
            foreach (DataGridViewRow rr in tpdos.Rows)
            {
                if ((DeviceSRowType)(((object[])rr.Tag)[0]) == DeviceSRowType.PdoRow)
                {
                    Section rrS = (Section)(((object[])rr.Tag)[1]);
                    if (pdos.ContainsKey(rrS.Name))
                    {
                        if (pdos[rrS.Name])
                        {
                            isAllowContinueShow = true;
                            rr.Cells[1].Value = "-";
                        }
                        else
                        {
                            isAllowContinueShow = false;
                            rr.Cells[1].Value = "+";
                        }
                    }
                }
                else
                {
                    if (isAllowContinueShow)
                    {
                        rr.Visible = true;
                    }
                    else
                    {
                        rr.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Lists every non-master device of the bus in the slave combo box and keeps the bus in the
        /// combo's Tag. GetDeviceByUIName takes that Tag as its object argument. A null bus leaves
        /// the combo untouched. An empty bus clears both items and text. Otherwise only the items
        /// are replaced, and the current text is kept.
        /// </summary>
        public void RefreshShow_ObjLink_ComboBox_Show(CanBus _bus)
        {
            if (_bus == null)
            {
                return;
            }

            ComboBox cb = COBoxMainInstance.ObjLinkFormInstance.comboBoxDeviceList_B;

            if (_bus.Devices.Count <= 0)
            {
                cb.Items.Clear();
                cb.Text = "";
                return;
            }

            cb.Items.Clear();
            cb.Tag = _bus;

            foreach (Device _d in _bus.Devices.Values)
            {
                if (!_d.IsMaster)
                {
                    cb.Items.Add(_d.UIName);
                }
            }
        }

        #endregion

        #region 刷新对象字典专家窗口（除树形关系外的刷新程序）

        /// <summary>
        /// Object list first, then the current PDO's mapping. ObjMap_ObjsShow colours objects by
        /// how often they are mapped, and ObjMap_PDOMapShow does not depend on it.
        /// </summary>
        public void RefreshShow_ObjMap()
        {
            ObjMap_ObjsShow();
            ObjMap_PDOMapShow();
        }

        /// <summary>
        /// Lists the current device's mappable objects that can be added to the PDO being edited.
        /// For a TPDO (IsTPDO), objects with access wo or rww are left out. Otherwise ro and rwr
        /// are left out. The row Tag holds the section name, which
        /// ObjMap_Objs_SetUsingColor looks up.
        /// </summary>
        public void ObjMap_ObjsShow()
        {
            // The mapping is pinned at the start because this grid is rebuilt from scratch.
            DataGridView dgvObjs = COBoxMainInstance.ObjMapFormInstance.dataGridViewDeviceObjs;

            //重置选择位置，用于刷新完成之后时保证原位置
            int resetSelectedIndex = 0;
            // SelectedRows[0] throws when nothing is selected. The catch leaves index 0, so the
            // first row is reselected.
            try
            {
                resetSelectedIndex = dgvObjs.SelectedRows[0].Index;
            }
            catch
            {
            }

            dgvObjs.Rows.Clear();

            Device curDevice = COBoxMainInstance.ObjMapFormInstance.CurrentDevice;
            bool isTPDO = COBoxMainInstance.ObjMapFormInstance.IsTPDO;

            List<Section> allObjs = curDevice.Eds.GetCanMapObjSections();
            foreach (Section ObjSection in allObjs)
            {
                string pdoMapping = "";
                // A failing PDOMapping read counts as "0", so the object is skipped. The
                // AccessType read below is not guarded.
                try
                {
                    pdoMapping = curDevice.Eds.GetKeyValue(ObjSection.Name, "PDOMapping");
                }
                catch
                {
                    pdoMapping = "0";
                }
                string accessType = curDevice.Eds.GetKeyValue(ObjSection.Name, "AccessType").ToLower();
                // Both branches need PDOMapping "1". They differ only in which access types they
                // reject, so an object with an unlisted access type appears for both PDO kinds.
                if (isTPDO)
                {
                    if (pdoMapping != "1")
                    {
                        continue;
                    }
                    else if (accessType == "wo" || accessType == "rww")
                    {
                        continue;
                    }
                }
                else
                {
                    if (pdoMapping != "1")
                    {
                        continue;
                    }
                    else if (accessType == "ro" || accessType == "rwr")
                    {
                        continue;
                    }
                }


                int rowIndex = dgvObjs.Rows.Add();
                dgvObjs.Rows[rowIndex].Cells[0].Value = ObjSection.Name.Substring(1, 4);
                // "[iiii]" has length 6. Whole objects get a blank subindex here, where the object
                // link grids show "-".
                if (ObjSection.Name.Length == 6)
                {
                    dgvObjs.Rows[rowIndex].Cells[1].Value = "";
                }
                else
                {
                    dgvObjs.Rows[rowIndex].Cells[1].Value = ObjSection.Name.Substring(8, ObjSection.Name.Length - 9);
                }
                string synName = "";
                // As in ObjLink, objects for a TPDO take the Tx offset and objects for an RPDO the
                // Rx offset.
                if (curDevice.Eds.IsPeltaroMaster())
                {
                    string[] nameParts = curDevice.Eds.GetKeyValue(ObjSection.Name, "ParameterName").Split('_');
                    if (isTPDO)
                    {
                        synName = "D" + (curDevice.Eds.GetTxPdoPLCMapStartOffset_PELTARO() + Convert.ToUInt32(nameParts[1])).ToString() + "_" + nameParts[2];
                    }
                    else
                    {
                        synName = "D" + (curDevice.Eds.GetRxPdoPLCMapStartOffset_PELTARO() + Convert.ToUInt32(nameParts[1])).ToString() + "_" + nameParts[2];
                    }
                }
                else
                {
                    synName = curDevice.Eds.GetKeyValue(ObjSection.Name, "ParameterName");
                }
                dgvObjs.Rows[rowIndex].Cells[2].Value = synName;
                // Same DataType parse as the object link window, but the type name is shown here
                // instead of a byte count.
                UInt16 dataType = Convert.ToUInt16(EDS.AnyToDecimal(curDevice.Eds.GetKeyValue(ObjSection.Name, "DataType")));
                switch (dataType)
                {
                    case (UInt16)EDS_FileDataType.BOOLEAN:
                        dgvObjs.Rows[rowIndex].Cells[3].Value = "BOOLEAN";
                        break;
                    case (UInt16)EDS_FileDataType.INTEGER8:
                        dgvObjs.Rows[rowIndex].Cells[3].Value = "INTEGER8";
                        break;
                    case (UInt16)EDS_FileDataType.INTEGER16:
                        dgvObjs.Rows[rowIndex].Cells[3].Value = "INTEGER16";
                        break;
                    case (UInt16)EDS_FileDataType.INTEGER32:
                        dgvObjs.Rows[rowIndex].Cells[3].Value = "INTEGER32";
                        break;
                    case (UInt16)EDS_FileDataType.UNSIGNED8:
                        dgvObjs.Rows[rowIndex].Cells[3].Value = "UNSIGNED8";
                        break;
                    case (UInt16)EDS_FileDataType.UNSIGNED16:
                        dgvObjs.Rows[rowIndex].Cells[3].Value = "UNSIGNED16";
                        break;
                    case (UInt16)EDS_FileDataType.UNSIGNED32:
                        dgvObjs.Rows[rowIndex].Cells[3].Value = "UNSIGNED32";
                        break;
                    default: dgvObjs.Rows[rowIndex].Cells[3].Value = "-"; break;
                }
                // ObjMap_Objs_SetUsingColor looks this section name up in the mapped-object
                // counts.
                dgvObjs.Rows[rowIndex].Tag = ObjSection.Name;
            }

            // The old selection is restored by position. If the list got shorter, the out-of-range
            // index is swallowed, and since ClearSelection already ran, nothing is selected.
            try
            {
                dgvObjs.ClearSelection();
                dgvObjs.Rows[resetSelectedIndex].Selected = true;
            }
            catch
            {
            }

            ObjMap_Objs_SetUsingColor();
        }

        /// <summary>
        /// Colours each row of the device-object grid by how many times its object is mapped on the
        /// current node, using GetMappedObjDictionary. An unmapped object is White, an object
        /// mapped once is LightGray, and one mapped two or more times is DarkGray. Row Tags must be
        /// the section name strings set by ObjMap_ObjsShow, or the string cast throws.
        /// </summary>
        public void ObjMap_Objs_SetUsingColor()
        {
            DataGridView dgvObjs = COBoxMainInstance.ObjMapFormInstance.dataGridViewDeviceObjs;
            Device curDevice = COBoxMainInstance.ObjMapFormInstance.CurrentDevice;
            Dictionary<string, int> objMap = curDevice.Eds.GetMappedObjDictionary(curDevice.NodeID);

            foreach (DataGridViewRow _row in dgvObjs.Rows)
            {
                string objName = (string)_row.Tag;
                if (objMap.ContainsKey(objName))
                {
                    int hasUsedCount = objMap[objName];
                    if (hasUsedCount <= 1)
                    {
                        _row.DefaultCellStyle.BackColor = Color.LightGray;
                    }
                    else
                    {
                        _row.DefaultCellStyle.BackColor = Color.DarkGray;
                    }
                }
                else
                {
                    _row.DefaultCellStyle.BackColor = Color.White;
                }
            }
        }

        /// <summary>
        /// Lists the entries of the mapping section being edited, one row each. Each entry's
        /// DefaultValue is a 32-bit mapping. As 8 hex digits, digits 0 to 3 are the object index
        /// and digits 4 and 5 the subindex; the last two are not read here. The total byte size
        /// goes to the label.
        /// </summary>
        public void ObjMap_PDOMapShow()
        {
            DataGridView dgvEObjs = COBoxMainInstance.ObjMapFormInstance.dataGridViewEnabledObjs;

            //重置选择位置，用于刷新完成之后时保证原位置
            int selectedIndex = 0;
            try
            {
                selectedIndex = dgvEObjs.SelectedRows[0].Index;
            }
            catch
            {
            }

            dgvEObjs.Rows.Clear();
            string pdoMapSectionName = COBoxMainInstance.ObjMapFormInstance.PDOMapSectionName;

            Device curDevice = COBoxMainInstance.ObjMapFormInstance.CurrentDevice;

            List<Section> subObjs = curDevice.Eds.GetSubMaps(pdoMapSectionName);

            bool isTPDO = COBoxMainInstance.ObjMapFormInstance.IsTPDO;
            int totalSize = 0;
            foreach (Section subObj in subObjs)
            {
                // "x8" pads to 8 lowercase digits so the substring positions are fixed. For
                // example, 0x20050A10 gives index "2005" and subindex bytes "0a", shown as "a".
                string mapValue = "0x" + Convert.ToUInt32(EDS.AnyToDecimal(curDevice.Eds.GetKeyValue(subObj.Name, "DefaultValue"))).ToString("x8");
                string objIndex = mapValue.Substring(2, 4);

                string subIndex = Convert.ToByte(mapValue.Substring(6, 2), 16).ToString("x");
                string objName;
                int objectType = int.Parse(EDS.AnyToDecimal(curDevice.Eds.GetKeyValue("[" + objIndex + "]", "ObjectType")));
                // Object types 8 and 9 are ARRAY and RECORD in CANopen, whose members are named
                // "[iiiisubN]" with N in lowercase hex. So the entry above becomes "[2005suba]".
                // Any other type names the whole object as "[2005]", and the subindex is ignored.
                if (objectType == 8 || objectType == 9)
                {
                    objName = "[" + objIndex + "sub" + subIndex + "]";
                }
                else
                {
                    objName = "[" + objIndex + "]";
                }

                int currentRowIndex = dgvEObjs.Rows.Add();
                dgvEObjs.Rows[currentRowIndex].Cells[0].Value = objName.Substring(1, 4);
                if (objName.Length == 6)
                {
                    dgvEObjs.Rows[currentRowIndex].Cells[1].Value = "";
                }
                else
                {
                    dgvEObjs.Rows[currentRowIndex].Cells[1].Value = objName.Substring(8, objName.Length - 9);
                }

                string synName = "";
                // For a Peltaro master the name is rebuilt with the Tx offset when editing a TPDO,
                // and with the Rx offset otherwise.
                if (curDevice.Eds.IsPeltaroMaster())
                {
                    string[] nameParts = curDevice.Eds.GetKeyValue(objName, "ParameterName").Split('_');
                    if (isTPDO)
                    {
                        synName = "D" + (curDevice.Eds.GetTxPdoPLCMapStartOffset_PELTARO() + Convert.ToUInt32(nameParts[1])).ToString() + "_" + nameParts[2];
                    }
                    else
                    {
                        synName = "D" + (curDevice.Eds.GetRxPdoPLCMapStartOffset_PELTARO() + Convert.ToUInt32(nameParts[1])).ToString() + "_" + nameParts[2];
                    }
                }
                else
                {
                    synName = curDevice.Eds.GetKeyValue(objName, "ParameterName");
                }
                dgvEObjs.Rows[currentRowIndex].Cells[2].Value = synName;

                UInt16 dataType = Convert.ToUInt16(EDS.AnyToDecimal(curDevice.Eds.GetKeyValue(objName, "DataType")));
                switch (dataType)
                {
                    case (UInt16)EDS_FileDataType.BOOLEAN:
                        dgvEObjs.Rows[currentRowIndex].Cells[3].Value = "BOOLEAN";
                        break;
                    case (UInt16)EDS_FileDataType.INTEGER8:
                        dgvEObjs.Rows[currentRowIndex].Cells[3].Value = "INTEGER8";
                        break;
                    case (UInt16)EDS_FileDataType.INTEGER16:
                        dgvEObjs.Rows[currentRowIndex].Cells[3].Value = "INTEGER16";
                        break;
                    case (UInt16)EDS_FileDataType.INTEGER32:
                        dgvEObjs.Rows[currentRowIndex].Cells[3].Value = "INTEGER32";
                        break;
                    case (UInt16)EDS_FileDataType.UNSIGNED8:
                        dgvEObjs.Rows[currentRowIndex].Cells[3].Value = "UNSIGNED8";
                        break;
                    case (UInt16)EDS_FileDataType.UNSIGNED16:
                        dgvEObjs.Rows[currentRowIndex].Cells[3].Value = "UNSIGNED16";
                        break;
                    case (UInt16)EDS_FileDataType.UNSIGNED32:
                        dgvEObjs.Rows[currentRowIndex].Cells[3].Value = "UNSIGNED32";
                        break;
                    default: dgvEObjs.Rows[currentRowIndex].Cells[3].Value = "-"; break;
                }

                // Size comes from the type name just written to cell 3, so a type shown as "-" is
                // sized by whatever EDS.GetSize gives for "-".
                totalSize += EDS.GetSize(dgvEObjs.Rows[currentRowIndex].Cells[3].Value.ToString());
                // The Tag keeps both the mapping entry section and the mapped object section, for
                // handlers that edit or remove the entry.
                dgvEObjs.Rows[currentRowIndex].Tag = new string[] { subObj.Name, objName };
            }

            try
            {
                dgvEObjs.ClearSelection();
                dgvEObjs.Rows[selectedIndex].Selected = true;
            }
            catch
            {
            }

            COBoxMainInstance.ObjMapFormInstance.labelTotalSize.Text = totalSize.ToString() + " byte";
        }

        #endregion

        #region 刷新PDO分配专家窗口

        /// <summary>
        /// Refreshes both lists and the device label of the given PDO enable form. With no
        /// ConfigDevice, both lists are left empty and the label is blank.
        /// </summary>
        public void RefreshShow_PDOEnableConfig(PDOEnableForm _pdoEnableFormInstance)
        {
            PDOListShow(_pdoEnableFormInstance.ConfigDevice, _pdoEnableFormInstance);
            EnabledPDOListShow(_pdoEnableFormInstance.ConfigDevice, _pdoEnableFormInstance);
            if (_pdoEnableFormInstance.ConfigDevice == null)
            {
                _pdoEnableFormInstance.labelSelectedDevice.Text = "";
            }
            else
            {
                _pdoEnableFormInstance.labelSelectedDevice.Text = _pdoEnableFormInstance.ConfigDevice.UIName;
            }
        }

        public void RefreshShow_PDOEnableConfig_PDOList(PDOEnableForm _pdoEnableFormInstance)
        {
            PDOListShow(_pdoEnableFormInstance.ConfigDevice, _pdoEnableFormInstance);
        }

        public void RefreshShow_PDOEnableConfig_EnabledPDOList(PDOEnableForm _pdoEnableFormInstance)
        {
            EnabledPDOListShow(_pdoEnableFormInstance.ConfigDevice, _pdoEnableFormInstance);
        }

        /// <summary>
        /// Lists every RPDO and TPDO section of the device, enabled or not, each with its index and
        /// name.
        /// </summary>
        private void PDOListShow(Device _device, PDOEnableForm _pdoEnableFormInstance)
        {
            DataGridView rpdosDgv = _pdoEnableFormInstance.dataGridViewRPDO;
            rpdosDgv.Rows.Clear();
            DataGridView tpdosDgv = _pdoEnableFormInstance.dataGridViewTPDO;
            tpdosDgv.Rows.Clear();

            if (_device == null)
            {
                return;
            }

            List<Section> rpdos = _device.Eds.GetRPDOSections();
            foreach (Section rpdo in rpdos)
            {
                int allRowIndex = rpdosDgv.Rows.Add();
                rpdosDgv.Rows[allRowIndex].Cells["ColumnRPDOIndex"].Value = rpdo.Name.Substring(1, 4);
                rpdosDgv.Rows[allRowIndex].Cells["ColumnRPDOName"].Value = _device.Eds.GetObjName(rpdo.Name);
            }
            List<Section> tpdos = _device.Eds.GetTPDOSections();
            foreach (Section tpdo in tpdos)
            {

                int allRowIndex = tpdosDgv.Rows.Add();
                tpdosDgv.Rows[allRowIndex].Cells["ColumnTPDOIndex"].Value = tpdo.Name.Substring(1, 4);
                tpdosDgv.Rows[allRowIndex].Cells["ColumnTPDOName"].Value = _device.Eds.GetObjName(tpdo.Name);
            }
        }

        /// <summary>
        /// Lists only enabled PDOs, RPDOs first and then TPDOs, with an editable transmission type.
        /// TPDO rows also get editable inhibit and event times.
        /// </summary>
        private void EnabledPDOListShow(Device _device, PDOEnableForm _pdoEnableFormInstance)
        {
            DataGridView enabledDgv = _pdoEnableFormInstance.dataGridViewEnabledPDO;
            enabledDgv.Rows.Clear();

            if (_device == null)
            {
                return;
            }

            List<Section> rpdos = _device.Eds.GetRPDOSections();
            List<Section> tpdos = _device.Eds.GetTPDOSections();
            foreach (Section rpdo in rpdos)
            {
                // COB-ID bit 31 set marks the PDO as not valid in CANopen, and such PDOs are left
                // out.
                if ((_device.Eds.GetCobId(rpdo.Name, _device.NodeID) & 0x80000000) == 0x80000000)
                {
                    continue;
                }
                int enabledRowIndex = enabledDgv.Rows.Add();
                enabledDgv.Rows[enabledRowIndex].Cells["ColumnEnabledPDOIndex"].Value = rpdo.Name.Substring(1, 4);
                enabledDgv.Rows[enabledRowIndex].Cells["ColumnEnabledPDOName"].Value = _device.Eds.GetObjName(rpdo.Name);
                DataGridViewComboBoxCell transmissionTypeCell = (DataGridViewComboBoxCell)enabledDgv.Rows[enabledRowIndex].Cells["ColumnEnabledPDOType"];
                // The transmission type number is used directly as an index into the combo cell's
                // items. A type of 254 selects Items[254], so the item list must be at least that
                // long or this throws.
                transmissionTypeCell.Value = transmissionTypeCell.Items[int.Parse(EDS.AnyToDecimal(_device.Eds.GetPDOTransmissionType(rpdo.Name)))];
                transmissionTypeCell.ReadOnly = false;
                // RPDO rows show "-" for both times, and those cells are not made editable here.
                enabledDgv.Rows[enabledRowIndex].Cells["ColumnEnabledPDOInhibitTime"].Value = "-";
                enabledDgv.Rows[enabledRowIndex].Cells["ColumnEnabledPDOEventTime"].Value = "-";
            }
            foreach (Section tpdo in tpdos)
            {
                if ((_device.Eds.GetCobId(tpdo.Name, _device.NodeID) & 0x80000000) == 0x80000000)
                {
                    continue;
                }
                int enabledRowIndex = enabledDgv.Rows.Add();
                enabledDgv.Rows[enabledRowIndex].Cells["ColumnEnabledPDOIndex"].Value = tpdo.Name.Substring(1, 4);
                enabledDgv.Rows[enabledRowIndex].Cells["ColumnEnabledPDOName"].Value = _device.Eds.GetObjName(tpdo.Name);
                DataGridViewComboBoxCell transmissionTypeCell = (DataGridViewComboBoxCell)enabledDgv.Rows[enabledRowIndex].Cells["ColumnEnabledPDOType"];
                transmissionTypeCell.Value = transmissionTypeCell.Items[int.Parse(EDS.AnyToDecimal(_device.Eds.GetPDOTransmissionType(tpdo.Name)))];
                transmissionTypeCell.ReadOnly = false;

                // CANopen stores inhibit time in 100 µs units, so dividing by 10 shows
                // milliseconds. Integer division drops the remainder, so a stored 25 shows as 2.
                enabledDgv.Rows[enabledRowIndex].Cells["ColumnEnabledPDOInhibitTime"].Value = (Convert.ToUInt64(EDS.AnyToDecimal(_device.Eds.GetPDOInhibitTime(tpdo.Name))) / 10).ToString();
                enabledDgv.Rows[enabledRowIndex].Cells["ColumnEnabledPDOInhibitTime"].ReadOnly = false;
                // Event time is shown as the raw string from the EDS, without unit conversion.
                enabledDgv.Rows[enabledRowIndex].Cells["ColumnEnabledPDOEventTime"].Value = _device.Eds.GetPDOEventTime(tpdo.Name);
                enabledDgv.Rows[enabledRowIndex].Cells["ColumnEnabledPDOEventTime"].ReadOnly = false;
            }
        }

        #endregion

        #region PDO连接设置

        /// <summary>
        /// Rebuilds the whole PDO link window. It redraws the enabled PDO lists for A and B and
        /// sets both combo texts. It then rebuilds the link table and empties both object detail
        /// grids. Clearing rows leaves those grids' Tags in place, so the parameterless object
        /// refresh can still redraw the last PDOs shown.
        /// </summary>
        public void RefreshShow_PDOLink()
        {
            EnabledTPDO_A_Show(COBoxMainInstance.PDOLinkFormInstance.DeviceA);
            EnabledRPDO_A_Show(COBoxMainInstance.PDOLinkFormInstance.DeviceA);
            if (COBoxMainInstance.PDOLinkFormInstance.DeviceA != null)
            {
                COBoxMainInstance.PDOLinkFormInstance.comboBoxDeviceList_A.Text = COBoxMainInstance.PDOLinkFormInstance.DeviceA.UIName;
            }

            EnabledTPDO_B_Show(COBoxMainInstance.PDOLinkFormInstance.DeviceB);
            EnabledRPDO_B_Show(COBoxMainInstance.PDOLinkFormInstance.DeviceB);
            if (COBoxMainInstance.PDOLinkFormInstance.DeviceB != null)
            {
                COBoxMainInstance.PDOLinkFormInstance.comboBoxDeviceList_B.Text = COBoxMainInstance.PDOLinkFormInstance.DeviceB.UIName;
            }

            RefreshShow_PDOLink_PDOLinkChanged(COBoxMainInstance.PDOLinkFormInstance.DeviceA, COBoxMainInstance.PDOLinkFormInstance.DeviceB);

            COBoxMainInstance.PDOLinkFormInstance.dataGridViewPDOObjs_A.Rows.Clear();
            COBoxMainInstance.PDOLinkFormInstance.dataGridViewPDOObjs_B.Rows.Clear();
        }

        /// <summary>
        /// Redraws only A's lists and the link table. The object detail grids keep what they
        /// showed.
        /// </summary>
        public void RefreshShow_PDOLink_DeviceAChanged()
        {
            EnabledTPDO_A_Show(COBoxMainInstance.PDOLinkFormInstance.DeviceA);
            EnabledRPDO_A_Show(COBoxMainInstance.PDOLinkFormInstance.DeviceA);
            if (COBoxMainInstance.PDOLinkFormInstance.DeviceA != null)
            {
                if (COBoxMainInstance.PDOLinkFormInstance.comboBoxDeviceList_A.Text != COBoxMainInstance.PDOLinkFormInstance.DeviceA.UIName)
                {
                    COBoxMainInstance.PDOLinkFormInstance.comboBoxDeviceList_A.Text = COBoxMainInstance.PDOLinkFormInstance.DeviceA.UIName;
                }
            }
            RefreshShow_PDOLink_PDOLinkChanged(COBoxMainInstance.PDOLinkFormInstance.DeviceA, COBoxMainInstance.PDOLinkFormInstance.DeviceB);
        }

        public void RefreshShow_PDOLink_DeviceBChanged()
        {
            EnabledTPDO_B_Show(COBoxMainInstance.PDOLinkFormInstance.DeviceB);
            EnabledRPDO_B_Show(COBoxMainInstance.PDOLinkFormInstance.DeviceB);
            if (COBoxMainInstance.PDOLinkFormInstance.DeviceB != null)
            {
                if (COBoxMainInstance.PDOLinkFormInstance.comboBoxDeviceList_B.Text != COBoxMainInstance.PDOLinkFormInstance.DeviceB.UIName)
                {
                    COBoxMainInstance.PDOLinkFormInstance.comboBoxDeviceList_B.Text = COBoxMainInstance.PDOLinkFormInstance.DeviceB.UIName;
                }
            }
            RefreshShow_PDOLink_PDOLinkChanged(COBoxMainInstance.PDOLinkFormInstance.DeviceA, COBoxMainInstance.PDOLinkFormInstance.DeviceB);
        }

        /// <summary>
        /// Only the two combo lists are refilled. Grids are not redrawn, and a null bus changes
        /// nothing.
        /// </summary>
        public void RefreshShow_PDOLink_BusChanged()
        {
            if (COBoxMainInstance.PDOLinkFormInstance.Bus != null)
            {
                RefreshShow_PDOLink_DeviceList_Show(COBoxMainInstance.PDOLinkFormInstance.Bus);
            }
            else
            {
            }
        }

        /// <summary>
        /// Lists every pair where A's TPDO and B's RPDO have the same COB-ID, or A's RPDO and B's
        /// TPDO do. COB-IDs are compared as full 32-bit values, the high flag bit included. If
        /// either device is null, the table is left empty.
        /// </summary>
        public void RefreshShow_PDOLink_PDOLinkChanged(Device _deviceA, Device _deviceB)
        {
            DataGridView dgv = COBoxMainInstance.PDOLinkFormInstance.dataGridViewPDOLinkShow;
            dgv.Rows.Clear();
            if (_deviceA == null || _deviceB == null)
            {
                return;
            }

            List<Section> tpdosA = _deviceA.Eds.GetTPDOSections();
            List<Section> rpdosA = _deviceA.Eds.GetRPDOSections();
            List<Section> tpdosB = _deviceB.Eds.GetTPDOSections();
            List<Section> rpdosB = _deviceB.Eds.GetRPDOSections();


            foreach (Section a in tpdosA)
            {
                foreach (Section b in rpdosB)
                {
                    if (_deviceA.Eds.GetCobId(a.Name, _deviceA.NodeID) == _deviceB.Eds.GetCobId(b.Name, _deviceB.NodeID))
                    {
                        int rowIndex = dgv.Rows.Add();
                        dgv.Rows[rowIndex].Cells[0].Value = _deviceA.Eds.GetObjName(a.Name);
                        dgv.Rows[rowIndex].Cells[1].Value = _deviceB.Eds.GetObjName(b.Name);
                        // The shown COB-ID is B's, which equals A's for any listed pair.
                        dgv.Rows[rowIndex].Cells[2].Value = "0x" + _deviceB.Eds.GetCobId(b.Name, _deviceB.NodeID).ToString("x");
                        // The Tag keeps both devices and both PDO sections, so a selected row can
                        // open the two object detail grids.
                        dgv.Rows[rowIndex].Tag = new object[] { _deviceA, a, _deviceB, b };
                    }
                }
            }

            foreach (Section a in rpdosA)
            {
                foreach (Section b in tpdosB)
                {
                    if (_deviceA.Eds.GetCobId(a.Name, _deviceA.NodeID) == _deviceB.Eds.GetCobId(b.Name, _deviceB.NodeID))
                    {
                        int rowIndex = dgv.Rows.Add();
                        dgv.Rows[rowIndex].Cells[0].Value = _deviceA.Eds.GetObjName(a.Name);
                        dgv.Rows[rowIndex].Cells[1].Value = _deviceB.Eds.GetObjName(b.Name);
                        dgv.Rows[rowIndex].Cells[2].Value = "0x" + _deviceB.Eds.GetCobId(b.Name, _deviceB.NodeID).ToString("x");
                        dgv.Rows[rowIndex].Tag = new object[] { _deviceA, a, _deviceB, b };
                    }
                }
            }

            dgv.ClearSelection();
        }

        /// <summary>
        /// Shows the objects mapped into one PDO of device A, one grid row per byte. Each object's
        /// name goes on its first row, followed by size-1 blank rows, so a row's position is the
        /// byte offset inside the PDO. If GetObjSize gives 2 and then 1, the rows are name1, blank,
        /// name2, and the label reads "3 Byte". The Tag saves the device and PDO so the
        /// parameterless overload can redraw.
        /// </summary>
        public void RefreshShow_dataGridViewPDOObjsA(Device _deviceA, string _pdoSectionName)
        {
            DataGridView dgvA = COBoxMainInstance.PDOLinkFormInstance.dataGridViewPDOObjs_A;
            dgvA.Tag = new object[] { _deviceA, _pdoSectionName };

            string mapSectionName = EDS.GetPdoMapSectionName(_pdoSectionName);
            Device dev = _deviceA;
            dgvA.Rows.Clear();
            List<Section> objMaps = dev.Eds.GetSubMaps(mapSectionName);
            int objTotalSize = 0;
            foreach (Section objMap in objMaps)
            {
                //[0x2005sub1] default_value =0x00010410
                string defValueStr = "0x" + uint.Parse(EDS.AnyToDecimal(dev.Eds.GetKeyValue(objMap.Name, "DefaultValue"))).ToString("x8");
                // Unused mapping entries hold 0 and add no rows.
                if (defValueStr == "0x00000000")
                {
                    continue;
                }

                string indexSectionName = "[" + defValueStr.Substring(2, 4) + "]";

                UInt32 type = Convert.ToUInt32(EDS.AnyToDecimal(dev.Eds.GetKeyValue(indexSectionName, "ObjectType")));
                // The subindex is parsed from hex digits 4 and 5, so "0a" gives 10, written back
                // as "a" in the section name.
                UInt32 subId = Convert.ToUInt32(defValueStr.Substring(6, 2), 16);
                string currentObjSectionName;
                if (type == 8 || type == 9)
                {
                    currentObjSectionName = "[" + defValueStr.Substring(2, 4) + "sub" + subId.ToString("x") + "]";
                }
                else
                {
                    // A plain object may only be mapped with subindex 0. Any other value throws a
                    // localized error, which stops the refresh with the rows added so far left in
                    // the grid.
                    if (subId == 0)
                    {
                        currentObjSectionName = indexSectionName;
                    }
                    else
                    {
                        throw new Exception(MultiLanguage.Language.GetString("映射值非法。", "Mapping value error."));
                    }

                }

                int rowIndex = dgvA.Rows.Add();
                string objNameStr = "";
                if (dev.Eds.IsPeltaroMaster())
                {
                    string[] nameParts = dev.Eds.GetKeyValue(currentObjSectionName, "ParameterName").Split('_');
                    // The Tx or Rx offset is chosen by whether the shown PDO is a TPDO section.
                    if (EDS.IsTPDOSection(_pdoSectionName))
                    {
                        objNameStr = "D" + (dev.Eds.GetTxPdoPLCMapStartOffset_PELTARO() + Convert.ToUInt32(nameParts[1])).ToString() + "_" + nameParts[2];
                    }
                    else
                    {
                        objNameStr = "D" + (dev.Eds.GetRxPdoPLCMapStartOffset_PELTARO() + Convert.ToUInt32(nameParts[1])).ToString() + "_" + nameParts[2];
                    }
                }
                else
                {
                    objNameStr = dev.Eds.GetKeyValue(currentObjSectionName, "ParameterName");
                }

                dgvA.Rows[rowIndex].Cells[0].Value = objNameStr;

                int objSize = dev.Eds.GetObjSize(currentObjSectionName);
                objTotalSize += objSize;
                // Sizes of 0 or 1 add no blank rows, so a 0-size object still takes one row.
                for (int i = 0; i < objSize - 1; i++)
                {
                    dgvA.Rows.Add();
                }
            }
            COBoxMainInstance.PDOLinkFormInstance.LabelSizeA.Text = objTotalSize.ToString() + " Byte";
            dgvA.ClearSelection();
        }

        /// <summary>
        /// Same as the A grid, for device B, writing to the B grid and the B size label.
        /// </summary>
        public void RefreshShow_dataGridViewPDOObjsB(Device _deviceB, string _pdoSectionName)
        {
            DataGridView dgvB = COBoxMainInstance.PDOLinkFormInstance.dataGridViewPDOObjs_B;
            dgvB.Tag = new object[] { _deviceB, _pdoSectionName };

            string mapSectionName = EDS.GetPdoMapSectionName(_pdoSectionName);
            Device dev = _deviceB;
            dgvB.Rows.Clear();
            List<Section> objMaps = dev.Eds.GetSubMaps(mapSectionName);
            int objTotalSize = 0;
            foreach (Section objMap in objMaps)
            {
                string defValueStr = "0x" + uint.Parse(EDS.AnyToDecimal(dev.Eds.GetKeyValue(objMap.Name, "DefaultValue"))).ToString("x8");
                if (defValueStr == "0x00000000")
                {
                    continue;
                }
                string indexSectionName = "[" + defValueStr.Substring(2, 4) + "]";
                UInt32 type = Convert.ToUInt32(EDS.AnyToDecimal(dev.Eds.GetKeyValue(indexSectionName, "ObjectType")));
                UInt32 subId = Convert.ToUInt32(defValueStr.Substring(6, 2), 16);
                string currentObjSectionName;
                if (type == 8 || type == 9)
                {
                    currentObjSectionName = "[" + defValueStr.Substring(2, 4) + "sub" + subId.ToString("x") + "]";
                }
                else
                {
                    if (subId == 0)
                    {
                        currentObjSectionName = indexSectionName;
                    }
                    else
                    {
                        throw new Exception(MultiLanguage.Language.GetString("映射值非法。", "Mapping value error."));
                    }

                }

                int rowIndex = dgvB.Rows.Add();
                string objNameStr = "";
                if (dev.Eds.IsPeltaroMaster())
                {
                    string[] nameParts = dev.Eds.GetKeyValue(currentObjSectionName, "ParameterName").Split('_');
                    if (EDS.IsTPDOSection(_pdoSectionName))
                    {
                        objNameStr = "D" + (dev.Eds.GetTxPdoPLCMapStartOffset_PELTARO() + Convert.ToUInt32(nameParts[1])).ToString() + "_" + nameParts[2];
                    }
                    else
                    {
                        objNameStr = "D" + (dev.Eds.GetRxPdoPLCMapStartOffset_PELTARO() + Convert.ToUInt32(nameParts[1])).ToString() + "_" + nameParts[2];
                    }
                }
                else
                {
                    objNameStr = dev.Eds.GetKeyValue(currentObjSectionName, "ParameterName");
                }

                dgvB.Rows[rowIndex].Cells[0].Value = objNameStr;

                int objSize = dev.Eds.GetObjSize(currentObjSectionName);
                objTotalSize += objSize;
                for (int i = 0; i < objSize - 1; i++)
                {
                    dgvB.Rows.Add();
                }
            }
            COBoxMainInstance.PDOLinkFormInstance.LabelSizeB.Text = objTotalSize.ToString() + " Byte";

            dgvB.ClearSelection();
        }

        /// <summary>
        /// Redraws the A grid from the device and PDO saved in its Tag. Any exception is swallowed,
        /// including the mapping error above, which can leave the grid half-filled. A null Tag
        /// leaves the grid as it is.
        /// </summary>
        public void RefreshShow_dataGridViewPDOObjsA()
        {
            DataGridView dgvA = COBoxMainInstance.PDOLinkFormInstance.dataGridViewPDOObjs_A;
            if (dgvA.Tag != null)
            {
                try
                {
                    RefreshShow_dataGridViewPDOObjsA((Device)(((object[])dgvA.Tag)[0]), (string)(((object[])dgvA.Tag)[1]));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Same as the A grid redraw, for the B grid and its saved Tag.
        /// </summary>
        public void RefreshShow_dataGridViewPDOObjsB()
        {
            DataGridView dgvB = COBoxMainInstance.PDOLinkFormInstance.dataGridViewPDOObjs_B;
            if (dgvB.Tag != null)
            {
                try
                {
                    RefreshShow_dataGridViewPDOObjsB((Device)(((object[])dgvB.Tag)[0]), (string)(((object[])dgvB.Tag)[1]));
                }
                catch
                {
                }
            }
        }

        public void RefreshShow_PDOObjs_AB(Device _deviceA, string _pdoSectionNameA, Device _deviceB, string _pdoSectionNameB)
        {
            // Redraws both detail grids for the given pair, A first. An exception from A stops B
            // from being redrawn.
            RefreshShow_dataGridViewPDOObjsA(_deviceA, _pdoSectionNameA);
            RefreshShow_dataGridViewPDOObjsB(_deviceB, _pdoSectionNameB);
        }

        public void RefreshShow_PDOObjs_AB()
        {
            // Each redraw swallows its own errors, so B is redrawn even if A fails.
            RefreshShow_dataGridViewPDOObjsA();
            RefreshShow_dataGridViewPDOObjsB();
        }

        #endregion

        #region Utility

        #region Get a device instance by its UIName from a nungable bus instance
        /// <summary>
        /// Get a device instance by its UIName from a nungable bus instance.
        /// </summary>
        /// <param name="_deviceName">The UIName of the desired device.</param>
        /// <param name="_bus">The bus contains desired device.</param>
        /// <returns>A device instance</returns>
        public Device GetDeviceByUIName(string _deviceName, object _bus)
        {
            // The bus arrives as object so a combo box's Tag can be passed straight in. Anything
            // that is not a CanBus makes the cast throw. With repeated names the first match in
            // Devices order wins, and no match returns null.
            foreach (Device _device in ((CanBus)_bus).Devices.Values)
            {
                if (_device.UIName == _deviceName)
                {
                    return _device;
                }
            }
            return null;
        }
        #endregion

        #region Show the device list at the bus comboBox, sellect the master device as A
        /// <summary>
        /// Show the device list at the bus comboBox, sellect the master device as A.
        /// </summary>
        /// <param name="_bus">The bus whose devices are listed.</param>
        private void RefreshShow_PDOLink_DeviceList_Show(CanBus _bus)
        {
            ComboBox cbA = COBoxMainInstance.PDOLinkFormInstance.comboBoxDeviceList_A;
            ComboBox cbB = COBoxMainInstance.PDOLinkFormInstance.comboBoxDeviceList_B;

            // An empty bus clears both lists and their texts. DeviceA is left as it was.
            if (_bus.Devices.Count <= 0)
            {
                cbA.Items.Clear();
                cbB.Items.Clear();
                cbA.Text = "";
                cbB.Text = "";
                return;
            }

            cbA.Items.Clear();
            cbB.Items.Clear();
            cbA.Tag = _bus;
            cbB.Tag = _bus;

            // Combo A lists all devices and combo B only non-masters. Each master found becomes
            // DeviceA, so with two masters the later one wins. Only the property is set; the grids
            // are not redrawn here.
            foreach (Device _d in _bus.Devices.Values)
            {
                cbA.Items.Add(_d.UIName);
                if (!_d.IsMaster)
                {
                    cbB.Items.Add(_d.UIName);
                }
                else
                {
                    COBoxMainInstance.PDOLinkFormInstance.DeviceA = _d;
                }
            }
        }
        #endregion

        #region Show the TPDO List of device A (force), which can work together with the system device PDO
        /// <summary>
        /// Show the TPDO List of device A (force), which can work together with the system device PDO.
        /// </summary>
        /// <param name="_deviceA">Device A.</param>
        private void EnabledTPDO_A_Show(Device _deviceA)
        {
            // Lists A's enabled TPDOs with index, name and COB-ID. Cell 3 shows the partner when
            // exactly two nodes share the COB-ID. Row Tags hold the PDO section name and the grid
            // Tag holds the device.
            DataGridView dgvA = COBoxMainInstance.PDOLinkFormInstance.dataGridViewTPDO_A;
            dgvA.Rows.Clear();
            if (_deviceA == null)
            {
                return;
            }

            List<Section> tpdos = _deviceA.Eds.GetTPDOSections();
            foreach (Section tpdo in tpdos)
            {
                //如果失效不予显示
                if ((_deviceA.Eds.GetCobId(tpdo.Name, _deviceA.NodeID) & 0x80000000) == 0x80000000)
                {
                    continue;
                }

                int allRowIndex = dgvA.Rows.Add();
                dgvA.Rows[allRowIndex].Cells[0].Value = tpdo.Name.Substring(1, 4);
                dgvA.Rows[allRowIndex].Cells[1].Value = _deviceA.Eds.GetObjName(tpdo.Name);
                uint cobid = _deviceA.Eds.GetCobId(tpdo.Name, _deviceA.NodeID);
                dgvA.Rows[allRowIndex].Cells[2].Value = "0x" + cobid.ToString("x");
                dgvA.Rows[allRowIndex].Cells[3].Value = "-";

                if (COBoxMainInstance.DeviceListFormInstance.CanBus.CobIdPdoMaps.ContainsKey(cobid))
                {
                    Dictionary<byte, Section> _nodeId_Pdo_Map = COBoxMainInstance.DeviceListFormInstance.CanBus.CobIdPdoMaps[cobid];
                    // Only a one-to-one link is shown. For device node 1, a COB-ID shared by node
                    // 1 and node 3 with PDO section "[1400]" shows "[3]1400". Three or more users
                    // leave "-".
                    if (_nodeId_Pdo_Map.Count == 2)
                    {
                        foreach (byte _nodeId in _nodeId_Pdo_Map.Keys)
                        {
                            if (_nodeId != _deviceA.NodeID)
                            {
                                dgvA.Rows[allRowIndex].Cells[3].Value = "[" + _nodeId.ToString() + "]" + _nodeId_Pdo_Map[_nodeId].Name.Substring(1, 4);
                            }
                        }

                    }
                    else
                    {

                    }
                }
                dgvA.Rows[allRowIndex].Tag = tpdo.Name;
                // Set inside the loop, so if A has no enabled TPDO the grid keeps its previous
                // Tag.
                dgvA.Tag = _deviceA;
            }
            dgvA.ClearSelection();
        }
        #endregion

        #region Show the RPDO List of device A (force), which can work together with the system device PDO
        /// <summary>
        /// Show the RPDO List of device A (force), which can work together with the system device PDO.
        /// </summary>
        /// <param name="_deviceA">Device A.</param>
        private void EnabledRPDO_A_Show(Device _deviceA)
        {
            // Same steps as the TPDO list, over A's RPDO sections and the A RPDO grid.
            DataGridView dgvA = COBoxMainInstance.PDOLinkFormInstance.dataGridViewRPDO_A;
            dgvA.Rows.Clear();
            if (_deviceA == null)
            {
                return;
            }

            List<Section> rpdos = _deviceA.Eds.GetRPDOSections();
            foreach (Section rpdo in rpdos)
            {
                //如果失效不予显示
                if ((_deviceA.Eds.GetCobId(rpdo.Name, _deviceA.NodeID) & 0x80000000) == 0x80000000)
                {
                    continue;
                }

                int allRowIndex = dgvA.Rows.Add();
                dgvA.Rows[allRowIndex].Cells[0].Value = rpdo.Name.Substring(1, 4);
                dgvA.Rows[allRowIndex].Cells[1].Value = _deviceA.Eds.GetObjName(rpdo.Name);
                uint cobid = _deviceA.Eds.GetCobId(rpdo.Name, _deviceA.NodeID);
                dgvA.Rows[allRowIndex].Cells[2].Value = "0x" + cobid.ToString("x");
                dgvA.Rows[allRowIndex].Cells[3].Value = "-";

                if (COBoxMainInstance.DeviceListFormInstance.CanBus.CobIdPdoMaps.ContainsKey(cobid))
                {
                    Dictionary<byte, Section> _nodeId_Pdo_Map = COBoxMainInstance.DeviceListFormInstance.CanBus.CobIdPdoMaps[cobid];
                    // Same one-to-one rule: the partner shows only when exactly two nodes use this
                    // COB-ID.
                    if (_nodeId_Pdo_Map.Count == 2)
                    {
                        foreach (byte _nodeId in _nodeId_Pdo_Map.Keys)
                        {
                            if (_nodeId != _deviceA.NodeID)
                            {
                                dgvA.Rows[allRowIndex].Cells[3].Value = "[" + _nodeId.ToString() + "]" + _nodeId_Pdo_Map[_nodeId].Name.Substring(1, 4);
                            }
                        }

                    }
                    else
                    {

                    }
                }
                dgvA.Rows[allRowIndex].Tag = rpdo.Name;
                dgvA.Tag = _deviceA;
            }
            dgvA.ClearSelection();
        }
        #endregion

        #region Show the TPDO List of device B (force), which can work together with the system device PDO
        /// <summary>
        /// Show the TPDO List of device B (force), which can work together with the system device PDO.
        /// </summary>
        /// <param name="_deviceB">Device B.</param>
        private void EnabledTPDO_B_Show(Device _deviceB)
        {
            // Same steps as A's TPDO list, for device B and the B TPDO grid.
            DataGridView dgvB = COBoxMainInstance.PDOLinkFormInstance.dataGridViewTPDO_B;
            dgvB.Rows.Clear();
            if (_deviceB == null)
            {
                return;
            }

            List<Section> tpdos = _deviceB.Eds.GetTPDOSections();
            foreach (Section tpdo in tpdos)
            {
                //如果失效不予显示
                if ((_deviceB.Eds.GetCobId(tpdo.Name, _deviceB.NodeID) & 0x80000000) == 0x80000000)
                {
                    continue;
                }

                int allRowIndex = dgvB.Rows.Add();
                dgvB.Rows[allRowIndex].Cells[0].Value = tpdo.Name.Substring(1, 4);
                dgvB.Rows[allRowIndex].Cells[1].Value = _deviceB.Eds.GetObjName(tpdo.Name);
                uint cobid = _deviceB.Eds.GetCobId(tpdo.Name, _deviceB.NodeID);
                dgvB.Rows[allRowIndex].Cells[2].Value = "0x" + cobid.ToString("x");
                dgvB.Rows[allRowIndex].Cells[3].Value = "-";

                if (COBoxMainInstance.DeviceListFormInstance.CanBus.CobIdPdoMaps.ContainsKey(cobid))
                {
                    Dictionary<byte, Section> _nodeId_Pdo_Map = COBoxMainInstance.DeviceListFormInstance.CanBus.CobIdPdoMaps[cobid];
                    // A partner shows only for exactly two users, the node other than B.
                    if (_nodeId_Pdo_Map.Count == 2)
                    {
                        foreach (byte _nodeId in _nodeId_Pdo_Map.Keys)
                        {
                            if (_nodeId != _deviceB.NodeID)
                            {
                                dgvB.Rows[allRowIndex].Cells[3].Value = "[" + _nodeId.ToString() + "]" + _nodeId_Pdo_Map[_nodeId].Name.Substring(1, 4);
                            }
                        }

                    }
                    else
                    {

                    }
                }

                dgvB.Rows[allRowIndex].Tag = tpdo.Name;
                // As for A, an empty list leaves the grid's previous device Tag in place.
                dgvB.Tag = _deviceB;
            }
            dgvB.ClearSelection();
        }
        #endregion

        #region Show the RPDO List of device B (force), which can work together with the system device PDO
        /// <summary>
        /// Show the RPDO List of device B (force), which can work together with the system device PDO.
        /// </summary>
        /// <param name="_deviceB">Device B.</param>
        private void EnabledRPDO_B_Show(Device _deviceB)
        {
            // Same steps as A's RPDO list, for device B and the B RPDO grid.
            DataGridView dgvB = COBoxMainInstance.PDOLinkFormInstance.dataGridViewRPDO_B;
            dgvB.Rows.Clear();
            if (_deviceB == null)
            {
                return;
            }

            List<Section> rpdos = _deviceB.Eds.GetRPDOSections();
            foreach (Section rpdo in rpdos)
            {
                //如果失效不予显示
                if ((_deviceB.Eds.GetCobId(rpdo.Name, _deviceB.NodeID) & 0x80000000) == 0x80000000)
                {
                    continue;
                }

                int allRowIndex = dgvB.Rows.Add();
                dgvB.Rows[allRowIndex].Cells[0].Value = rpdo.Name.Substring(1, 4);
                dgvB.Rows[allRowIndex].Cells[1].Value = _deviceB.Eds.GetObjName(rpdo.Name);
                uint cobid = _deviceB.Eds.GetCobId(rpdo.Name, _deviceB.NodeID);
                dgvB.Rows[allRowIndex].Cells[2].Value = "0x" + cobid.ToString("x");
                dgvB.Rows[allRowIndex].Cells[3].Value = "-";

                if (COBoxMainInstance.DeviceListFormInstance.CanBus.CobIdPdoMaps.ContainsKey(cobid))
                {
                    Dictionary<byte, Section> _nodeId_Pdo_Map = COBoxMainInstance.DeviceListFormInstance.CanBus.CobIdPdoMaps[cobid];
                    // A partner shows only for exactly two users, the node other than B.
                    if (_nodeId_Pdo_Map.Count == 2)
                    {
                        foreach (byte _nodeId in _nodeId_Pdo_Map.Keys)
                        {
                            if (_nodeId != _deviceB.NodeID)
                            {
                                dgvB.Rows[allRowIndex].Cells[3].Value = "[" + _nodeId.ToString() + "]" + _nodeId_Pdo_Map[_nodeId].Name.Substring(1, 4);
                            }
                        }

                    }
                    else
                    {

                    }
                }
                dgvB.Rows[allRowIndex].Tag = rpdo.Name;
                // Set per row, so B's RPDO grid keeps an old device Tag when B has no enabled
                // RPDO.
                dgvB.Tag = _deviceB;
            }
            dgvB.ClearSelection();
        }
        #endregion

        #endregion
    }
}
