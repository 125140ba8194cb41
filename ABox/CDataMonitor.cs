/*
 * Keeps an in-memory table of monitoring commands, each keyed by a sequential numeric string ID,
 * and mirrors it in two DataGridViews, a device TreeView and an XML configuration. Commands enter
 * through AddCmdPair, from a device's settings, or through AddCmdList, from a saved XML command
 * list. They leave through DeleteCmd and DeleteDeviceCmd, and GetCmdList writes them back,
 * expanding each command once per access right. New or deleted rows go to the device grid when it
 * is Visible and to the all-commands grid otherwise, and the refresh methods rebuild only visible
 * grids. Offsets are held in display form, in the base CBusInfoFile reports for the object, and
 * converted to decimal when shown or saved.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace ABox
{
    /// <summary>
    /// The two collections are the single source of data; both grids are views rebuilt from
    /// IdCmdPairMap, so every change must go through the table first.
    /// </summary>
    public class CDataMonitor
    {
        /// <summary>
        /// Device whose commands the device grid lists. DeviceCmdShow sets it, ConfigDeviceCmd
        /// renames it and RefreshDgvShow reuses it; it stays null until DeviceCmdShow first runs
        /// while the device grid is visible.
        /// </summary>
        private string ShowingDeviceName;
        private DataGridView showDgv_Device, showDgv_All;
        /// <summary>
        /// Next ID to hand out. It only ever increases and Release does not reset it, so an ID is
        /// not reused within one instance even after its command is deleted.
        /// </summary>
        private int IDCnt = 0;
        /// <summary>
        /// Commands keyed by IDNo. Both grids are filled by enumerating its Values, so row order
        /// follows the dictionary's enumeration, not IdKeyList.
        /// </summary>
        public Dictionary<string, CommandPair> IdCmdPairMap = new Dictionary<string, CommandPair>();
        /// <summary>
        /// IDs in the order they were added, kept in step with the map. The delete and rename loops
        /// walk it backwards, so removing entry i never shifts an index still to be visited.
        /// </summary>
        public List<string> IdKeyList = new List<string>();
        
        #region CDataMonitor
        /// <summary>
        /// Only references to the grids are kept; their Visible state at each later call decides
        /// which grid is updated.
        /// </summary>
        public CDataMonitor(DataGridView _showDgv_Device, DataGridView _showDgv_All)
        {
            this.showDgv_Device = _showDgv_Device;
            this.showDgv_All = _showDgv_All;
        }
        #endregion

        #region AddCmdPair
        /// <summary>
        /// Builds a CommandPair from the device's settings plus the command fields, stores it under
        /// a new ID and, if the grid in view should show it, puts a row at _showRowIndex. It
        /// returns IDCnt after the increment, one more than the new ID: the first pair gets ID "0"
        /// and the call returns 1.
        /// </summary>
        public int AddCmdPair(DeviceNodeTag _deviceInfo, string _cmdName, string _dataFormat,
            string _dataObj, string _startOffset, string _objNum,
            string _aBoxObj, string _aBoxStartOffset, string _hdaTime, int _showRowIndex)
        {
            CommandPair nCP = new CommandPair();
            string strPar = "";

            CBusInfoFile bf = new CBusInfoFile(_deviceInfo.showProtocol);
            // A read-only object gets only the Read right; any other gets Write and Read.
            // GetCmdList writes one XML command per right, so a writable pair is saved as two
            // entries.
            if (bf.IfReadOnly(_dataFormat,_dataObj))
            {
                nCP.CmdPowers.Add("Read");
                strPar = strPar + "Read ";
            }
            else
            {
                strPar += "Read ";
                strPar += "Write ";
                nCP.CmdPowers.Add("Write");
                nCP.CmdPowers.Add("Read");
            }

            nCP.DeviceName = _deviceInfo.deviceName;
            nCP.CmdName = _cmdName;
            nCP.Interface = _deviceInfo.interfaceName;
            nCP.DeviceAddr = _deviceInfo.deviceAddr;
            nCP.ShowProtocol = _deviceInfo.showProtocol;
            nCP.DataFormat = _dataFormat;
            nCP.DataObj = _dataObj;
            nCP.StartOffset = _startOffset;

            nCP.ObjNum = _objNum;
            nCP.ABoxObj = _aBoxObj;
            nCP.ABoxStartOffset = _aBoxStartOffset;
            nCP.HdaTime = _hdaTime;
            // The link flag is stored with a two-character "SD" prefix; GetCmdList and
            // AddTreeViewDevice drop it with Substring(2), so the prefix must stay exactly two
            // characters.
            nCP.LinkFlag = "SD"+_deviceInfo.linkFlag;
            nCP.DevLinkFlagEnable = _deviceInfo.LinkFlagEnable;
            nCP.DevLinkFlagDataFormat = _deviceInfo.LinkFlagFormat;
            nCP.DevLinkFlagObjName = _deviceInfo.linklFlagObject;
            nCP.DevLinkFlagOffset = _deviceInfo.LinkFlagNo;
            nCP.DevCardInfoEnable = _deviceInfo.CardInfoEnable;
            nCP.DevCardInfoDataFormat = _deviceInfo.CardInfoFormat;
            nCP.DevCardInfoObjName = _deviceInfo.CardInfoObject;
            nCP.DevCardInfoOffset = _deviceInfo.CardInfoNo;

            // The ID is taken before the increment, so IDs run "0", "1", "2" and so on.
            nCP.IDNo = IDCnt.ToString();
            IDCnt++;
            // Multi-line summary with Chinese labels for device name, protocol, address, link
            // flag, command name, rights, data format, device object, count and ABox object.
            // AddCmdList and ConfigDeviceCmd build the same layout.
            nCP.ShowInfo = "设备名称：" + nCP.DeviceName + "\n" + 
                            "设备协议：" + nCP.ShowProtocol + "\n" + 
                            "设备地址：" + nCP.DeviceAddr + "\n" + 
                            "连接标志：" + nCP.LinkFlag + "\n\n" +
                            "指令名称：" + nCP.CmdName + "\n" +
                            "指令权限：" + strPar + "\n" +
                            "数据规格：" + nCP.DataFormat + "\n" + 
                            "设备对象：" + nCP.DataObj + nCP.StartOffset + "\n" + 
                            "数量：" + nCP.ObjNum + "\n" + 
                            "ABox对象：" + nCP.ABoxObj + nCP.ABoxStartOffset + "\n";
            // The pair is recorded in both collections before any grid work, so the early returns
            // below still leave it stored.
            IdCmdPairMap[nCP.IDNo] = nCP;
            IdKeyList.Add(nCP.IDNo);

            // With the device grid in view, a row is added only when the grid belongs to the same
            // device as the new pair.
            if (showDgv_Device.Visible)//如果显示设备指令
            {
                // A null Tag means no device is shown in the grid; the pair stays stored but no
                // row appears.
                if (showDgv_Device.Tag == null)
                    return IDCnt;
                // The grid's device is matched on interface, address and name; if any differs the
                // grid shows another device and nothing is added.
                if ((showDgv_Device.Tag as DeviceNodeTag).interfaceName != _deviceInfo.interfaceName ||
                    (showDgv_Device.Tag as DeviceNodeTag).deviceAddr != _deviceInfo.deviceAddr ||
                    (showDgv_Device.Tag as DeviceNodeTag).deviceName != _deviceInfo.deviceName)
                    return IDCnt;

                int row;
                // -1 means append. Any other value inserts an empty row at that index, pushing
                // later rows down, and then fills it.
                if (_showRowIndex != -1)
                {
                    DataGridViewRow nRow = new DataGridViewRow();
                    showDgv_Device.Rows.Insert(_showRowIndex, nRow);
                    row = _showRowIndex;
                }
                else
                {
                    row = showDgv_Device.Rows.Add();
                }
                showDgv_Device.Rows[row].Cells[0].Value = nCP.CmdName;
                showDgv_Device.Rows[row].Cells[1].Value = nCP.ShowProtocol;
                float startoffset, endoffset;
                // The shown offset is in the object's base and is read back to decimal. An offset
                // not valid in that base, or a count that is not numeric, throws here, after the
                // pair has been stored.
                startoffset = float.Parse(ShowOffsetToDataOffset(nCP.StartOffset, nCP, bf));
                // Last device offset covered, start + count × scale − 1, where scale is what
                // GetObjectNumScale returns: start 100, count 10 and scale 2 give 119.
                endoffset = startoffset + float.Parse(nCP.ObjNum) *
                    bf.GetObjectNumScale(nCP.DataObj, nCP.DataFormat)- 1;
                showDgv_Device.Rows[row].Cells[2].Value = nCP.DataObj + nCP.StartOffset;
                showDgv_Device.Rows[row].Cells[3].Value = nCP.ObjNum;
                // DWord counts two ABox positions per object, so the ABox range ends at start + 2
                // × count − 1: offset 10 with 4 DWords shows "(10-17)", while other formats show
                // "(10-13)".
                if (nCP.DataFormat == "DWord")
                {
                    showDgv_Device.Rows[row].Cells[4].Value = (nCP.ABoxObj + "(" + nCP.ABoxStartOffset +
                        "-" + (float.Parse(nCP.ABoxStartOffset) + float.Parse(nCP.ObjNum) * 2 - 1).ToString() + ")");
                }
                else
                {
                    showDgv_Device.Rows[row].Cells[4].Value = (nCP.ABoxObj + "(" + nCP.ABoxStartOffset +
                        "-" + (float.Parse(nCP.ABoxStartOffset) + float.Parse(nCP.ObjNum) - 1).ToString() + ")");
                }



                // Any HdaTime other than the exact text "0", an empty one included, shows as
                // checked.
                showDgv_Device.Rows[row].Cells[5].Value = (nCP.HdaTime == "0" ? false : true);
                // Column 6 carries the ID, the key the map and DeleteCmd use.
                showDgv_Device.Rows[row].Cells[6].Value = nCP.IDNo;

                showDgv_Device.ClearSelection();
                showDgv_Device.Rows[row].Selected = true;
                // The current cell moves only when the new row is the last one, that is when it
                // was appended; an inserted row is selected but does not become current.
                if (row == showDgv_Device.Rows.Count - 1)
                {
                    if (row != -1)
                        showDgv_Device.CurrentCell = showDgv_Device.Rows[row].Cells[1];
                }
            }
            else//如果显示所有指令
            {
                // The all-commands grid takes every pair with no device filter, and its columns
                // add the device name and link flag.
                int row;
                if (_showRowIndex != -1)
                {
                    DataGridViewRow nRow = new DataGridViewRow();
                    showDgv_All.Rows.Insert(_showRowIndex, nRow);
                    row = _showRowIndex;
                }
                else
                {
                    row = showDgv_All.Rows.Add();
                }
                showDgv_All.Rows[row].Cells[0].Value = nCP.DeviceName;
                showDgv_All.Rows[row].Cells[1].Value = nCP.LinkFlag;
                showDgv_All.Rows[row].Cells[2].Value = nCP.CmdName;
                float startoffset, endoffset;
                startoffset = float.Parse(ShowOffsetToDataOffset(nCP.StartOffset, nCP, bf));
                endoffset = startoffset + float.Parse(nCP.ObjNum) *
                    bf.GetObjectNumScale(nCP.DataObj, nCP.DataFormat) - 1;
                // Column 3 joins object, shown offset and count: object D, offset 100 and count 10
                // give "D100(10)".
                showDgv_All.Rows[row].Cells[3].Value = (nCP.DataObj + nCP.StartOffset+"(" +nCP.ObjNum +")");
                if (nCP.DataFormat == "DWord")
                {
                    // Unlike the device grid, the ABox range here has no parentheses: "A10-17".
                    showDgv_All.Rows[row].Cells[4].Value = nCP.ABoxObj +
                        nCP.ABoxStartOffset + "-" + (float.Parse(nCP.ABoxStartOffset) + float.Parse(nCP.ObjNum) * 2 - 1).ToString();
                }
                else
                {
                    showDgv_All.Rows[row].Cells[4].Value = nCP.ABoxObj +
                        nCP.ABoxStartOffset + "-" + (float.Parse(nCP.ABoxStartOffset) + float.Parse(nCP.ObjNum) - 1).ToString();
                }
                showDgv_All.Rows[row].Cells[5].Value = (nCP.HdaTime == "0" ? false : true);
                showDgv_All.Rows[row].Cells[6].Value = nCP.IDNo;

                showDgv_All.ClearSelection();
                showDgv_All.Rows[row].Selected = true;
                if (row == showDgv_All.Rows.Count - 1)
                {
                    if (row != -1)
                        showDgv_All.CurrentCell = showDgv_All.Rows[row].Cells[1];
                }
            }
            // Same value as on the early returns: one more than the new pair's ID.
            return IDCnt;
        }
        #endregion

        #region AddCmdList
        /// <summary>
        /// Loads commands from an XML list whose children each carry CmdName, CmdType, SerialNo,
        /// ProtocolName, DataFormat, Protocol, ObjName, DeviceOffset, Num, ABoxObj, ABoxOffset,
        /// HDATime and LinkFlagSDOffset. A child equal in every compared field to a stored pair
        /// only adds its CmdType to that pair's rights, which folds back the one-entry-per-right
        /// form GetCmdList writes. Only children that create a new pair also get a device node in
        /// _tv.
        /// </summary>
        public void AddCmdList(XmlElement _cmdList, TreeView _tv, ContextMenuStrip _cms)
        {
            // Each child node is cast to XmlElement, so the list is expected to hold elements
            // only.
            foreach (XmlNode xnCn in _cmdList)
            {
                XmlElement xeCn = (XmlElement)xnCn;
                CommandPair nCP = new CommandPair();
                string[] strNameA;
                string DeviceKey;
                CBusInfoFile bf;
                string[] strDataRealA;
                //-数据映射
                // Only the first underscore separates the two names, so a command name may hold
                // underscores of its own.
                strNameA = xeCn["CmdName"].InnerText.Split(new char[] { '_' }, 2);
                // A CmdName with no underscore leaves a single part, and reading strNameA[1] then
                // throws.
                nCP.DeviceName = strNameA[0];
                nCP.CmdName = strNameA[1];
                // The rights list starts with this entry's CmdType alone; a later matching entry
                // adds to the stored pair instead.
                nCP.CmdPowers.Add(xeCn["CmdType"].InnerText); 


                // Serial ports keep the station number as the address; Ethernet joins IP, port and
                // station with commas, the form GetCmdList splits again. Any other SerialNo
                // throws.
                switch (xeCn["SerialNo"].InnerText)
                {
                    case "ttyS0":
                        nCP.DeviceAddr = xeCn["DeviceStation"].InnerText;
                        break;
                    case "ttyS1":
                        nCP.DeviceAddr = xeCn["DeviceStation"].InnerText;
                        break;
                    case "Ethernet":
                        try
                        {
                            nCP.DeviceAddr = xeCn["Net_Ip"].InnerText + "," + xeCn["Net_Port"].InnerText +
                                "," + xeCn["DeviceStation"].InnerText;
                        }
                        catch
                        {
                            // When DeviceStation is absent the indexer returns null and reading
                            // InnerText throws, so station 0 is used instead; a missing Net_Ip or
                            // Net_Port still throws from here.
                            nCP.DeviceAddr = xeCn["Net_Ip"].InnerText + "," + xeCn["Net_Port"].InnerText + ",0";
                        }
                        break;
                    default:
                        throw new Exception("Error InterFace.");
                }
                // ttyS0 becomes COM0, ttyS1 becomes COM1 and Ethernet is kept, matching the
                // interface names GetCmdList maps back.
                nCP.Interface = ttySxToCOM(xeCn["SerialNo"].InnerText);





                nCP.ShowProtocol = xeCn["ProtocolName"].InnerText;
                nCP.DataFormat = xeCn["DataFormat"].InnerText;

                //--数据对象
                bf = new CBusInfoFile(nCP.ShowProtocol);
                // The object name is first turned into its display code (Modbus names mapped,
                // others unchanged); object, raw offset and count are then joined with commas and
                // passed through RealCmdToViewCmd. The result must split into at least three comma
                // fields: object, offset, count.
                strDataRealA = bf.RealCmdToViewCmd(DataObjToShowObj(xeCn["Protocol"].InnerText,
                    xeCn["ObjName"].InnerText) + "," + xeCn["DeviceOffset"].InnerText + "," + xeCn["Num"].InnerText).Split(',');
                nCP.DataObj = strDataRealA[0];
                

                //--初始地址
                nCP.StartOffset = DataOffsetToShowOffset(strDataRealA[1], nCP.DataObj, nCP.DataFormat, bf);
                


                //--读取数量
                nCP.ObjNum = strDataRealA[2];

                //--ABox对象
                nCP.ABoxObj = xeCn["ABoxObj"].InnerText;
                

                //--ABox内部偏移
                nCP.ABoxStartOffset = xeCn["ABoxOffset"].InnerText;
                

                //--数据是否保存
                nCP.HdaTime = xeCn["HDATime"].InnerText;


                //--连接标志
                nCP.LinkFlag = "SD" + xeCn["LinkFlagSDOffset"].InnerText;

                //--所属设备信息
                DeviceKey = BelongToCmdPair(nCP);

                // No stored pair matches, so this entry becomes a new pair with the next ID and a
                // device node in the tree.
                if (DeviceKey == null)//无设备，目前指令不在指令列表中
                {
                    string strPar = "";
                    foreach (string strPow in nCP.CmdPowers)
                    {
                        strPar = strPar + strPow + " ";
                    }
                    nCP.ShowInfo = "设备名称：" + nCP.DeviceName + "\n" +
                            "设备协议：" + nCP.ShowProtocol + "\n" +
                            "设备地址：" + nCP.DeviceAddr + "\n" +
                            "连接标志：" + nCP.LinkFlag + "\n\n" +
                            "指令名称：" + nCP.CmdName + "\n" +
                            "指令权限：" + strPar + "\n" +
                            "数据规格：" + nCP.DataFormat + "\n" +
                            "设备对象：" + nCP.DataObj + nCP.StartOffset + "\n" +
                            "数量：" + nCP.ObjNum + "\n" +
                            "ABox对象：" + nCP.ABoxObj + nCP.ABoxStartOffset + "\n";
                    nCP.IDNo = IDCnt.ToString();
                    IDCnt++;
                    IdCmdPairMap.Remove(nCP.IDNo);
                    IdCmdPairMap[nCP.IDNo] = nCP;
                    IdKeyList.Add(nCP.IDNo);
                    // AddTreeViewDevice skips a device already present under the same interface
                    // node, so several commands of one device share a single node.
                    AddTreeViewDevice(IdCmdPairMap[nCP.IDNo], _tv, _cms);
                }
                else//有设备
                {
                    // The right is appended without checking for repeats, so the same CmdType read
                    // twice is listed twice and later saved twice.
                    IdCmdPairMap[DeviceKey].CmdPowers.Add(xeCn["CmdType"].InnerText);
                    string strPar = "";
                    foreach (string strPow in IdCmdPairMap[DeviceKey].CmdPowers)
                    {
                        strPar = strPar + strPow + " ";
                    }
                    // The incoming element equals the stored pair in every compared field, so
                    // rebuilding from it changes only the rights line.
                    IdCmdPairMap[DeviceKey].ShowInfo = "设备名称：" + nCP.DeviceName + "\n" +
                            "设备协议：" + nCP.ShowProtocol + "\n" +
                            "设备地址：" + nCP.DeviceAddr + "\n" +
                            "连接标志：" + nCP.LinkFlag + "\n\n" +
                            "指令名称：" + nCP.CmdName + "\n" +
                            "指令权限：" + strPar + "\n" +
                            "数据规格：" + nCP.DataFormat + "\n" +
                            "设备对象：" + nCP.DataObj + nCP.StartOffset + "\n" +
                            "数量：" + nCP.ObjNum + "\n" +
                            "ABox对象：" + nCP.ABoxObj + nCP.ABoxStartOffset + "\n";
                }
            }
            
        }
        #endregion

        #region GetCmdList
        /// <summary>
        /// Rewrites Config/ABoxInfo/DataMonitor/CommandList from the table: it empties the list,
        /// writes one element per right of each pair and stores the total in CommandNum. Both nodes
        /// must already exist, or SelectSingleNode returns null and the call throws.
        /// </summary>
        public void GetCmdList(ref XmlDocument _xmlConfig)
        {

            XmlElement xeRootList = (XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/DataMonitor/CommandList");
            // RemoveAll drops the list's attributes as well as its children.
            xeRootList.RemoveAll();

            int iCmdCnt = 0;
            foreach (CommandPair cpTmp in IdCmdPairMap.Values)
            {
                foreach (string pows in cpTmp.CmdPowers)
                {
                    // Numbering starts at 1 and counts rights, not pairs: two pairs each holding
                    // Write and Read give Command1 to Command4 and CommandNum 4.
                    iCmdCnt++;
                    XmlElement xeCommand, xeCmdType, xeCmdName, 
                        xeProtocol,xeProtocolName,xeDeviceStation,
                        xeNet_Ip, xeNet_Port, xeObjName,
                        xeDataFormat, xeDeviceOffset, xeNum, xeABoxObj,
                        xeABoxOffset, xeSerialNo,xeHDATime,
                        xeLinkFlagSDOffset;


                    xeCommand = _xmlConfig.CreateElement("Command" + iCmdCnt.ToString());
                    xeCmdType = _xmlConfig.CreateElement("CmdType");
                    xeCmdName = _xmlConfig.CreateElement("CmdName");
                    xeProtocol = _xmlConfig.CreateElement("Protocol");
                    xeProtocolName = _xmlConfig.CreateElement("ProtocolName");
                    xeDeviceStation = _xmlConfig.CreateElement("DeviceStation");
                    xeNet_Ip = _xmlConfig.CreateElement("Net_Ip");
                    xeNet_Port=_xmlConfig.CreateElement("Net_Port");
                    xeObjName = _xmlConfig.CreateElement("ObjName");
                    xeDataFormat = _xmlConfig.CreateElement("DataFormat");
                    xeDeviceOffset = _xmlConfig.CreateElement("DeviceOffset");
                    xeNum = _xmlConfig.CreateElement("Num");
                    xeABoxObj = _xmlConfig.CreateElement("ABoxObj");
                    xeABoxOffset = _xmlConfig.CreateElement("ABoxOffset");
                    xeSerialNo = _xmlConfig.CreateElement("SerialNo");
                    xeHDATime = _xmlConfig.CreateElement("HDATime");
                    xeLinkFlagSDOffset = _xmlConfig.CreateElement("LinkFlagSDOffset");

                    xeCmdType.InnerText = pows;
                    xeCmdName.InnerText = cpTmp.DeviceName+"_"+cpTmp.CmdName;

                    string[] strDataRealA;
                    CBusInfoFile bf;
                    // COMn maps back to ttySn with the address as station; an Ethernet address
                    // must split into at least IP, port and station. Elements not set for an
                    // interface are still appended, with empty text.
                    switch (cpTmp.Interface)
                    {
                        case "COM0":
                            xeSerialNo.InnerText = "ttyS0";
                            xeDeviceStation.InnerText = cpTmp.DeviceAddr;
                            break;
                        case "COM1":
                            xeSerialNo.InnerText = "ttyS1";
                            xeDeviceStation.InnerText = cpTmp.DeviceAddr;
                            break;
                        case "Ethernet":
                            xeSerialNo.InnerText = cpTmp.Interface;
                            // A plain comma with IgnoreCase splits exactly like String.Split on
                            // ','.
                            string[] strArry = System.Text.RegularExpressions.Regex.Split(cpTmp.DeviceAddr, ",", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            xeNet_Ip.InnerText = strArry[0];
                            xeNet_Port.InnerText = strArry[1];
                            xeDeviceStation.InnerText = strArry[2];
                            break;
                    }

                    bf = new CBusInfoFile(cpTmp.ShowProtocol);
                    // The inverse of the load path: the shown offset goes back to decimal, the
                    // fields pass through ViewCmdToRealCmd, and the result must again split into
                    // object, offset and count.
                    strDataRealA = bf.ViewCmdToRealCmd(cpTmp.DataObj+","+ShowOffsetToDataOffset(cpTmp.StartOffset, cpTmp,bf) +
                        "," +cpTmp.ObjNum).Split(',');

                    xeProtocol.InnerText = bf.RealProtocol;
                    xeProtocolName.InnerText = cpTmp.ShowProtocol;
                    //--数据对象
                    xeObjName.InnerText = ShowObjToDataObj(bf.RealProtocol,strDataRealA[0]);

                    
                    xeDeviceOffset.InnerText = strDataRealA[1];

                    xeNum.InnerText = strDataRealA[2];

                    xeDataFormat.InnerText = cpTmp.DataFormat;

                    xeABoxObj.InnerText = cpTmp.ABoxObj;

                    xeABoxOffset.InnerText = cpTmp.ABoxStartOffset;
                    xeHDATime.InnerText = cpTmp.HdaTime;

                    // The "SD" prefix added in memory is dropped, so the file holds only the
                    // number.
                    xeLinkFlagSDOffset.InnerText = cpTmp.LinkFlag.Substring(2);



                    // AddCmdList reads children by name, so this order matters only to other
                    // readers of the file.
                    xeCommand.AppendChild(xeCmdType);
                    xeCommand.AppendChild(xeCmdName);
                    xeCommand.AppendChild(xeProtocol);
                    xeCommand.AppendChild(xeProtocolName);
                    xeCommand.AppendChild(xeDeviceStation);
                    xeCommand.AppendChild(xeNet_Ip);
                    xeCommand.AppendChild(xeNet_Port);
                    xeCommand.AppendChild(xeObjName);
                    xeCommand.AppendChild(xeDataFormat);
                    xeCommand.AppendChild(xeDeviceOffset);
                    xeCommand.AppendChild(xeNum);
                    xeCommand.AppendChild(xeABoxObj);
                    xeCommand.AppendChild(xeABoxOffset);
                    xeCommand.AppendChild(xeSerialNo);
                    xeCommand.AppendChild(xeHDATime);
                    xeCommand.AppendChild(xeLinkFlagSDOffset);

                    xeRootList.AppendChild(xeCommand);
                }



            }
            ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/DataMonitor/CommandNum")).InnerText = iCmdCnt.ToString();
        }
        #endregion

        #region DeleteCmd
        /// <summary>
        /// Removes the command from both collections and the row at _showRowIndex of whichever grid
        /// is in view. The caller must pass the row that shows this ID; nothing here checks that
        /// they match.
        /// </summary>
        public void DeleteCmd(string _cmdID, int _showRowIndex)
        {
            IdCmdPairMap.Remove(_cmdID);
            IdKeyList.Remove(_cmdID);
            DeleteVisibleDgvRowAt(_showRowIndex);
        }
        #endregion

        #region DeleteDeviceCmd
        /// <summary>
        /// Removes every pair whose DeviceName matches, whatever its interface or address, then
        /// rebuilds the visible grids from the table.
        /// </summary>
        public void DeleteDeviceCmd(string _deviceName)
        {
            for (int i = IdKeyList.Count - 1; i >= 0; i--)
            {
                if (IdCmdPairMap[IdKeyList[i]].DeviceName == _deviceName)
                {
                    IdCmdPairMap.Remove(IdKeyList[i]);
                    // IDs are unique, so removing by value deletes exactly entry i.
                    IdKeyList.Remove(IdKeyList[i]);
                }
            }
            RefreshDgvShow();

        }
        #endregion

        #region ConfigDeviceCmd
        /// <summary>
        /// Moves every pair of the old device name to the new name, address and link flag and
        /// rebuilds its summary. Interface, protocol and the link-flag and card-info object
        /// settings of the pairs are left unchanged here.
        /// </summary>
        public void ConfigDeviceCmd(string _oldDeviceName, DeviceNodeTag _deviceInfo)
        {
            for (int i = IdKeyList.Count - 1; i >= 0; i--)
            {
                if (IdCmdPairMap[IdKeyList[i]].DeviceName == _oldDeviceName)
                {
                    IdCmdPairMap[IdKeyList[i]].DeviceName = _deviceInfo.deviceName;
                    IdCmdPairMap[IdKeyList[i]].DeviceAddr = _deviceInfo.deviceAddr;
                    IdCmdPairMap[IdKeyList[i]].LinkFlag = "SD" + _deviceInfo.linkFlag;
                    string strPar = "";
                    foreach (string strPow in IdCmdPairMap[IdKeyList[i]].CmdPowers)
                    {
                        strPar = strPar + strPow + " ";
                    }
                    IdCmdPairMap[IdKeyList[i]].ShowInfo = "设备名称：" + IdCmdPairMap[IdKeyList[i]].DeviceName + "\n" +
                            "设备协议：" + IdCmdPairMap[IdKeyList[i]].ShowProtocol + "\n" +
                            "设备地址：" + IdCmdPairMap[IdKeyList[i]].DeviceAddr + "\n" +
                            "连接标志：" + IdCmdPairMap[IdKeyList[i]].LinkFlag + "\n\n" +
                            "指令名称：" + IdCmdPairMap[IdKeyList[i]].CmdName + "\n" +
                            "指令权限：" + strPar + "\n" +
                            "数据规格：" + IdCmdPairMap[IdKeyList[i]].DataFormat + "\n" +
                            "设备对象：" + IdCmdPairMap[IdKeyList[i]].DataObj + IdCmdPairMap[IdKeyList[i]].StartOffset + "\n" +
                            "数量：" + IdCmdPairMap[IdKeyList[i]].ObjNum + "\n" +
                            "ABox对象：" + IdCmdPairMap[IdKeyList[i]].ABoxObj + IdCmdPairMap[IdKeyList[i]].ABoxStartOffset + "\n";
                }
            }
            // The device grid follows the renamed device.
            if (ShowingDeviceName == _oldDeviceName)
                ShowingDeviceName = _deviceInfo.deviceName;
            RefreshDgvShow();
        }
        #endregion

        #region Release
        /// <summary>
        /// Empties the table only: the grids keep their rows until a refresh, and IDCnt keeps
        /// counting from where it was.
        /// </summary>
        public void Release()
        {
            IdCmdPairMap.Clear();
            IdKeyList.Clear();
        }
        #endregion

        #region RefreshDgvShow
        /// <summary>
        /// Each call returns at once when its grid is hidden, so only the grid in view is rebuilt.
        /// </summary>
        public void RefreshDgvShow()
        {
            DeviceCmdShow(ShowingDeviceName);
            ALLCmdShow();
        }
        #endregion

        #region DeviceCmdShow
        /// <summary>
        /// Rebuilds the device grid with the pairs of _deviceName. When the grid is hidden it
        /// returns before recording the name, so ShowingDeviceName keeps its old value.
        /// </summary>
        public void DeviceCmdShow(string _deviceName)
        {
            if (!showDgv_Device.Visible)
                return;
           
                ShowingDeviceName = _deviceName;
                showDgv_Device.Rows.Clear();
                CBusInfoFile bf = null;
                string nowProtocol = "";
                foreach (CommandPair cpTmp in IdCmdPairMap.Values)
                {
                    if (cpTmp.DeviceName != _deviceName)
                        continue;
                    // A CBusInfoFile is created only when the protocol differs from the previous
                    // pair's, and reused across runs of pairs with the same protocol.
                    if (nowProtocol != cpTmp.ShowProtocol)
                    {
                        bf = new CBusInfoFile(cpTmp.ShowProtocol);
                    }
                    nowProtocol = cpTmp.ShowProtocol;
                    int row = showDgv_Device.Rows.Add();
                    showDgv_Device.Rows[row].Cells[0].Value = cpTmp.CmdName;
                    showDgv_Device.Rows[row].Cells[1].Value = cpTmp.ShowProtocol;
                    float startoffset, endoffset;
                    startoffset = float.Parse(ShowOffsetToDataOffset(cpTmp.StartOffset, cpTmp, bf));
                    endoffset = startoffset + float.Parse(cpTmp.ObjNum) *
                        bf.GetObjectNumScale(cpTmp.DataObj, cpTmp.DataFormat) - 1;
                    showDgv_Device.Rows[row].Cells[2].Value = cpTmp.DataObj + cpTmp.StartOffset;
                    showDgv_Device.Rows[row].Cells[3].Value = cpTmp.ObjNum;

                    if (cpTmp.DataFormat == "DWord")
                    {
                        showDgv_Device.Rows[row].Cells[4].Value = (cpTmp.ABoxObj + "(" + cpTmp.ABoxStartOffset +
                            "-" + (float.Parse(cpTmp.ABoxStartOffset) + float.Parse(cpTmp.ObjNum) * 2 - 1).ToString() + ")");
                    }
                    else
                    {
                        showDgv_Device.Rows[row].Cells[4].Value = (cpTmp.ABoxObj + "(" + cpTmp.ABoxStartOffset +
                            "-" + (float.Parse(cpTmp.ABoxStartOffset) + float.Parse(cpTmp.ObjNum) - 1).ToString() + ")");
                    }

                    

                    showDgv_Device.Rows[row].Cells[5].Value = (cpTmp.HdaTime == "0" ? false : true);
                    showDgv_Device.Rows[row].Cells[6].Value = cpTmp.IDNo;
                }
        }
        #endregion

        #region ALLCmdShow
        /// <summary>
        /// Rebuilds the all-commands grid from every pair, creating a CBusInfoFile for each one.
        /// </summary>
        public void ALLCmdShow()
        {
            if (!showDgv_All.Visible)
                return;
           
                showDgv_All.Rows.Clear();
                foreach (CommandPair cpTmp in IdCmdPairMap.Values)
                {
                    CBusInfoFile bf = new CBusInfoFile(cpTmp.ShowProtocol);
                    int row = showDgv_All.Rows.Add();
                    showDgv_All.Rows[row].Cells[0].Value = cpTmp.DeviceName;
                    showDgv_All.Rows[row].Cells[1].Value = cpTmp.LinkFlag;
                    showDgv_All.Rows[row].Cells[2].Value = cpTmp.CmdName;
                    float startoffset, endoffset;
                    startoffset = float.Parse(ShowOffsetToDataOffset(cpTmp.StartOffset, cpTmp, bf));
                    endoffset = startoffset + float.Parse(cpTmp.ObjNum) *
                        bf.GetObjectNumScale(cpTmp.DataObj, cpTmp.DataFormat) - 1;
                    showDgv_All.Rows[row].Cells[3].Value = (cpTmp.DataObj + cpTmp.StartOffset +"(" +cpTmp.ObjNum + ")");
                   
                    if (cpTmp.DataFormat == "DWord")
                    {
                        showDgv_All.Rows[row].Cells[4].Value = cpTmp.ABoxObj +
                    cpTmp.ABoxStartOffset + "-" + (float.Parse(cpTmp.ABoxStartOffset) + float.Parse(cpTmp.ObjNum) * 2 - 1).ToString();
                    }
                    else
                    {
                        showDgv_All.Rows[row].Cells[4].Value = cpTmp.ABoxObj +
                                            cpTmp.ABoxStartOffset + "-" + (float.Parse(cpTmp.ABoxStartOffset) + float.Parse(cpTmp.ObjNum) - 1).ToString();
                    }

                    showDgv_All.Rows[row].Cells[5].Value = (cpTmp.HdaTime == "0" ? false : true);
                    showDgv_All.Rows[row].Cells[6].Value = cpTmp.IDNo;
                }
            }
        #endregion

        #region DeleteVisibleDgvRowAt
        /// <summary>
        /// The index must be valid in the grid chosen by Visible; RemoveAt throws otherwise.
        /// </summary>
        public void DeleteVisibleDgvRowAt(int _rowIndex)
        {
            if (showDgv_Device.Visible)
            {
                showDgv_Device.Rows.RemoveAt(_rowIndex);
            }
            else
            {
                showDgv_All.Rows.RemoveAt(_rowIndex);
            }
        }
        #endregion

        #region Private
        /// <summary>
        /// Returns the ID of the first stored pair equal in all 13 compared fields, or null when
        /// none matches. Rights and ShowInfo are not compared.
        /// </summary>
        private string BelongToCmdPair(CommandPair _cp)
        {
            foreach (CommandPair cpTmp in IdCmdPairMap.Values)
            {
                if (cpTmp.DeviceName == _cp.DeviceName)
                    if (cpTmp.Interface == _cp.Interface)
                        if (cpTmp.CmdName == _cp.CmdName)
                            if (cpTmp.DeviceAddr == _cp.DeviceAddr)
                                if (cpTmp.ShowProtocol == _cp.ShowProtocol)
                                    if (cpTmp.DataFormat == _cp.DataFormat)
                                        if (cpTmp.DataObj == _cp.DataObj)
                                            if (cpTmp.StartOffset == _cp.StartOffset)
                                                if (cpTmp.ObjNum == _cp.ObjNum)
                                                    if (cpTmp.ABoxObj == _cp.ABoxObj)
                                                        if (cpTmp.ABoxStartOffset == _cp.ABoxStartOffset)
                                                            if (cpTmp.HdaTime == _cp.HdaTime)
                                                                if (cpTmp.LinkFlag == _cp.LinkFlag)
                                                                    return cpTmp.IDNo;
            }
            return null;
        }

        /// <summary>
        /// Finds the COM0, COM1 and Ethernet nodes by Name among the tree's top-level nodes and
        /// adds a device node under the one for the pair's interface, unless an equal DeviceNodeTag
        /// already sits there. If that interface node is missing its variable stays null and the
        /// loop over its Nodes throws; an unknown interface throws directly.
        /// </summary>
        private void AddTreeViewDevice(CommandPair _cp, TreeView _tv, ContextMenuStrip _cms)
        {
            TreeNode tnCOM0Tmp = null, tnCOM1Tmp = null, tnEthTmp = null;
            foreach (TreeNode tn in _tv.Nodes)
            {
                switch (tn.Name)
                {
                    case "Node_InterfaceCOM0":
                        tnCOM0Tmp = tn;
                        break;
                    case "Node_InterfaceCOM1":
                        tnCOM1Tmp = tn;
                        break;
                    case "Node_InterfaceEth":
                        tnEthTmp = tn;
                        break;
                }
            }


            switch (_cp.Interface)
            {
                case "COM0":
                    TreeNode tnDev = new TreeNode(_cp.DeviceName);
                    DeviceNodeTag devTag = new DeviceNodeTag();
                    tnDev.Name = "Node_Device";

                    devTag.deviceName = _cp.DeviceName;
                    devTag.deviceAddr = _cp.DeviceAddr;
                    // The "SD" prefix is dropped, so the tag holds the same bare number as device
                    // settings. Link-flag and card-info fields not set here keep DeviceNodeTag's
                    // defaults, so only nodes with those same values count as repeats.
                    devTag.linkFlag = _cp.LinkFlag.Substring(2);
                    devTag.interfaceName = _cp.Interface;
                    devTag.showProtocol = _cp.ShowProtocol;

                    tnDev.Tag = devTag;
                    tnDev.ImageKey = "大设备.ico";
                    tnDev.SelectedImageKey = "大设备.ico";
                    tnDev.ContextMenuStrip = _cms;

                    bool fgRepeat = false;
                    foreach (TreeNode tn in tnCOM0Tmp.Nodes)
                    {
                        if ((tn.Tag as DeviceNodeTag).deviceName == devTag.deviceName &&
                        (tn.Tag as DeviceNodeTag).deviceAddr == devTag.deviceAddr &&
                        (tn.Tag as DeviceNodeTag).linkFlag == devTag.linkFlag &&
                        (tn.Tag as DeviceNodeTag).interfaceName == devTag.interfaceName &&
                        (tn.Tag as DeviceNodeTag).showProtocol == devTag.showProtocol &&
                        (tn.Tag as DeviceNodeTag).linklFlagObject == devTag.linklFlagObject &&
                        (tn.Tag as DeviceNodeTag).LinkFlagFormat == devTag.LinkFlagFormat &&
                        (tn.Tag as DeviceNodeTag).LinkFlagNo == devTag.LinkFlagNo &&
                        (tn.Tag as DeviceNodeTag).CardInfoObject == devTag.CardInfoObject &&
                        (tn.Tag as DeviceNodeTag).CardInfoFormat == devTag.CardInfoFormat &&
                        (tn.Tag as DeviceNodeTag).CardInfoNo == devTag.CardInfoNo
                        )
                        {
                            fgRepeat = true;
                            break;
                        }
                    }
                    if (!fgRepeat)
                    {
                        tnCOM0Tmp.Nodes.Add(tnDev);
                        // The COM node's Tag takes the protocol of the device just added; the
                        // Ethernet branch below does not set it.
                        tnCOM0Tmp.Tag = _cp.ShowProtocol;
                    }
                    break;
                case "COM1":
                    TreeNode tnDev1 = new TreeNode(_cp.DeviceName);
                    DeviceNodeTag devTag1 = new DeviceNodeTag();
                    tnDev1.Name = "Node_Device";

                    devTag1.deviceName = _cp.DeviceName;
                    devTag1.deviceAddr = _cp.DeviceAddr;
                    devTag1.linkFlag = _cp.LinkFlag.Substring(2);
                    devTag1.interfaceName = _cp.Interface;
                    devTag1.showProtocol = _cp.ShowProtocol;

                    tnDev1.Tag = devTag1;
                    tnDev1.ImageKey = "大设备.ico";
                    tnDev1.SelectedImageKey = "大设备.ico";
                    tnDev1.ContextMenuStrip = _cms;

                    bool fgRepeat1 = false;
                    foreach (TreeNode tn in tnCOM1Tmp.Nodes)
                    {
                        if ((tn.Tag as DeviceNodeTag).deviceName == devTag1.deviceName &&
                        (tn.Tag as DeviceNodeTag).deviceAddr == devTag1.deviceAddr &&
                        (tn.Tag as DeviceNodeTag).linkFlag == devTag1.linkFlag &&
                        (tn.Tag as DeviceNodeTag).interfaceName == devTag1.interfaceName &&
                        (tn.Tag as DeviceNodeTag).showProtocol == devTag1.showProtocol &&
                        (tn.Tag as DeviceNodeTag).linklFlagObject == devTag1.linklFlagObject &&
                        (tn.Tag as DeviceNodeTag).LinkFlagFormat == devTag1.LinkFlagFormat &&
                        (tn.Tag as DeviceNodeTag).LinkFlagNo == devTag1.LinkFlagNo &&
                        (tn.Tag as DeviceNodeTag).CardInfoObject == devTag1.CardInfoObject &&
                        (tn.Tag as DeviceNodeTag).CardInfoFormat == devTag1.CardInfoFormat &&
                        (tn.Tag as DeviceNodeTag).CardInfoNo == devTag1.CardInfoNo
                        )
                        {
                            fgRepeat1 = true;
                            break;
                        }
                    }
                    if (!fgRepeat1)
                    {
                        tnCOM1Tmp.Nodes.Add(tnDev1);
                        tnCOM1Tmp.Tag = _cp.ShowProtocol;
                    }
                    break;
                case "Ethernet":
                    TreeNode tnDev2 = new TreeNode(_cp.DeviceName);
                    DeviceNodeTag devTag2 = new DeviceNodeTag();
                    tnDev2.Name = "Node_Device";

                    devTag2.deviceName = _cp.DeviceName;
                    devTag2.deviceAddr = _cp.DeviceAddr;
                    devTag2.linkFlag = _cp.LinkFlag.Substring(2);
                    devTag2.interfaceName = _cp.Interface;
                    devTag2.showProtocol = _cp.ShowProtocol;

                    tnDev2.Tag = devTag2;
                    tnDev2.ImageKey = "大设备.ico";
                    tnDev2.SelectedImageKey = "大设备.ico";
                    tnDev2.ContextMenuStrip = _cms;

                    bool fgRepeat2 = false;
                    foreach (TreeNode tn in tnEthTmp.Nodes)
                    {
                        if ((tn.Tag as DeviceNodeTag).deviceName == devTag2.deviceName &&
                        (tn.Tag as DeviceNodeTag).deviceAddr == devTag2.deviceAddr &&
                        (tn.Tag as DeviceNodeTag).linkFlag == devTag2.linkFlag &&
                        (tn.Tag as DeviceNodeTag).interfaceName == devTag2.interfaceName &&
                        (tn.Tag as DeviceNodeTag).showProtocol == devTag2.showProtocol &&
                        (tn.Tag as DeviceNodeTag).linklFlagObject == devTag2.linklFlagObject &&
                        (tn.Tag as DeviceNodeTag).LinkFlagFormat == devTag2.LinkFlagFormat &&
                        (tn.Tag as DeviceNodeTag).LinkFlagNo == devTag2.LinkFlagNo &&
                        (tn.Tag as DeviceNodeTag).CardInfoObject == devTag2.CardInfoObject &&
                        (tn.Tag as DeviceNodeTag).CardInfoFormat == devTag2.CardInfoFormat &&
                        (tn.Tag as DeviceNodeTag).CardInfoNo == devTag2.CardInfoNo
                        )
                        {
                            fgRepeat2 = true;
                            break;
                        }
                    }
                    if (!fgRepeat2)
                    {
                        tnEthTmp.Nodes.Add(tnDev2);
                    }
                    break;
                default:
                    throw new Exception("Error InterFace.");
            }

        }

        /// <summary>
        /// For ModbusTcp and ModbusRtu maps Coil, InCoil, Reg and InReg to the codes _0x, _1x, _4x
        /// and _3x and throws on any other name; other protocols pass the name through unchanged.
        /// ShowObjToDataObj is its inverse.
        /// </summary>
        private string DataObjToShowObj(string _commProtocol, string _dataObjStr)
        {
            switch (_commProtocol)
            {
                case "ModbusTcp":
                case "ModbusRtu":
                    switch (_dataObjStr)
                    {
                        case "Coil":
                            return "_0x";
                        case "InCoil":
                            return "_1x";
                        case "Reg":
                            return "_4x";
                        case "InReg":
                            return "_3x";
                        default:
                            throw new Exception("Undefine Obj.");
                    }
                default:
                    return _dataObjStr;
            }
        }

        /// <summary>
        /// Inverse of DataObjToShowObj: for the two Modbus protocols an unknown code throws, and
        /// any other protocol returns the text unchanged.
        /// </summary>
        private string ShowObjToDataObj(string _commProtocol, string _showObjStr)
        {
            switch (_commProtocol)
            {
                case "ModbusTcp":
                case "ModbusRtu":
                    switch (_showObjStr)
                    {
                        case "_0x":
                            return "Coil";
                        case "_1x":
                            return "InCoil";
                        case "_4x":
                            return "Reg";
                        case "_3x":
                            return "InReg";
                        default:
                            throw new Exception("Undefine Obj.");
                    }
                default:
                    return _showObjStr;
            }
        }

        /// <summary>
        /// Unknown port names throw, which stops AddCmdList for the whole list.
        /// </summary>
        private string ttySxToCOM(string _ttySx)
        {
            switch (_ttySx)
            {
                case "ttyS0":
                    return "COM0";
                case "ttyS1":
                    return "COM1";
                case "Ethernet":
                    return "Ethernet";
                default:
                    throw new Exception("Error InterFace.");
            }
        }

        /// <summary>
        /// The part before the first '.' is read as a decimal integer and rewritten in the base
        /// GetObjectShowPower gives ("2", "8" or "16"; "10" and anything else stay decimal). Only
        /// the text between the first and second dot is kept as suffix. With base "16", "255.3"
        /// becomes "ff.3" in lowercase.
        /// </summary>
        private string DataOffsetToShowOffset(string _startOffset_data, string _dataObj, string _dataFormat, CBusInfoFile _bf)
        {
            string power = _bf.GetObjectShowPower(_dataObj, _dataFormat);
            string resultOffset = _startOffset_data.Split('.')[0];
            string suffix = "";
            if (_startOffset_data.Split('.').Length > 1)
            {
                suffix = _startOffset_data.Split('.')[1];
            }
            int intResultOffset = Convert.ToInt32(resultOffset);
            switch (power)
            {
                case "2":
                    resultOffset = Convert.ToString(intResultOffset, 2);
                    break;
                case "8":
                    resultOffset = Convert.ToString(intResultOffset, 8);
                    break;
                case "10":
                    resultOffset = Convert.ToString(intResultOffset);
                    break;
                case "16":
                    resultOffset = Convert.ToString(intResultOffset, 16);
                    break;
                default:
                    resultOffset = Convert.ToString(intResultOffset);
                    break;
            }
            
            if (_startOffset_data.Split('.').Length > 1)
            {
                resultOffset = resultOffset + "." + suffix;
            }
            return resultOffset;
        }

        /// <summary>
        /// Takes the object and format from the pair instead of separate arguments.
        /// </summary>
        private string DataOffsetToShowOffset(string _startOffset_data, CommandPair _cmd, CBusInfoFile _bf)
        {
            return (DataOffsetToShowOffset(_startOffset_data, _cmd.DataObj, _cmd.DataFormat, _bf));
        }

        /// <summary>
        /// Inverse of DataOffsetToShowOffset: the part before the first '.' is read in the display
        /// base and written as decimal, and the suffix is kept. With base "16", "ff.3" becomes
        /// "255.3"; digits not valid in that base throw a FormatException.
        /// </summary>
        public string ShowOffsetToDataOffset(string _startOffset_show, string _dataObj, string _dataFormat, CBusInfoFile _bf)
        {
            string power = _bf.GetObjectShowPower(_dataObj, _dataFormat);
            string resultOffset = _startOffset_show.Split('.')[0];
            string suffix = "";
            if (_startOffset_show.Split('.').Length > 1)
            {
                suffix = _startOffset_show.Split('.')[1];
            }
            switch (power)
            {
                case "2":
                    resultOffset = Convert.ToInt32(resultOffset, 2).ToString();
                    break;
                case "8":
                    resultOffset = Convert.ToInt32(resultOffset, 8).ToString();
                    break;
                case "10":
                    resultOffset = Convert.ToInt32(resultOffset).ToString();
                    break;
                case "16":
                    resultOffset = Convert.ToInt32(resultOffset, 16).ToString();
                    break;
                default:
                    resultOffset = Convert.ToInt32(resultOffset).ToString();
                    break;
            }

            if (_startOffset_show.Split('.').Length > 1)
            {
                resultOffset = resultOffset + "." + suffix;
            }
            return resultOffset;
        }

        /// <summary>
        /// Same conversion, taking the object and format from the pair; AddCmdPair, GetCmdList and
        /// both grid rebuilds call this form.
        /// </summary>
        private string ShowOffsetToDataOffset(string _startOffset_show, CommandPair _cmd, CBusInfoFile _bf)
        {
            return (ShowOffsetToDataOffset(_startOffset_show, _cmd.DataObj, _cmd.DataFormat, _bf));
        }
        #endregion
    }
}
