/*
 * Drives a docked window that pairs two CAN devices, A and B, showing each one's TPDO and RPDO
 * sections in grids, the objects mapped into a chosen PDO, and the PDO pairs already linked. A
 * link is made by copying B's COB-ID for the chosen section into A's matching section through the
 * bus's SetDeviceCobId, and removed by writing back each side's backup COB-ID with bit 31 cleared.
 * The form keeps only node ids for the two devices and resolves them on every read through the
 * device list window's bus, so a device deleted there reads as null. Grid contents come from the
 * shared RefreshUIShow helper, which is called after each COB-ID change; the grid Tag holds the
 * Device and row Tags hold the section data that the click handlers read back. Closing only hides
 * the form unless the main program is shutting down.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using COBox.COBox配置程序.数据层;
using WeifenLuo.WinFormsUI.Docking;

namespace COBox.COBox配置程序.UI层
{
    /// <summary>
    /// PDO链接窗口
    /// </summary>
    public partial class PDOLinkForm : DockContent
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public PDOLinkForm()
        {
            // Builds the controls and attaches the grid, button and combo box handlers used below.
            InitializeComponent();
        }

        /// <summary>
        /// 外界配置总线属性
        /// </summary>
        public CanBus Bus 
        {
            // Returns the stored field as is; unlike DeviceA and DeviceB, no lookup happens on
            // read.
            get
            { 
                return bus;
            }
            set
            {
                bus = value;
                // The bus-changed refresh runs on every assignment, including null or the same bus
                // again.
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_PDOLink_BusChanged();
            }
        }

        /// <summary>
        /// 外界配置设备A属性
        /// </summary>
        public Device DeviceA
        {
            get
            {
                try
                {
                    // The stored node id is resolved against the device list window's bus on each
                    // read, so the result follows that list: any exception from the lookup lands
                    // in the catch and callers get null, which buttonEnablePdo_A_Click checks for.
                    return COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.Devices[deviceA_NodeId]; //设备列表窗口中得到关联的设备
                }
                catch//设备已经不存在
                {
                    return null;
                }
            }
            set
            {
                // A null assignment is ignored and device A keeps its last node id, so when
                // GetDeviceByUIName returns null for the combo text the previous device A stays in
                // place.
                if (value == null) //专业模式不应被清零设备
                {
                    return;
                }
                else
                {
                    // Both sides may not hold the same node: choosing for A the device currently
                    // set as B first clears B (node id 0, empty combo text, B refresh) before A is
                    // stored. Because B starts at 0, a device whose NodeID is 0 also takes this
                    // branch while B is unset.
                    if (value.NodeID == deviceB_NodeId)//防止在PDO链接配置窗口,设备A设备B配置串台
                    {
                        DeviceB = null;
                    }
                        // The id is stored before the refresh call, so anything the refresh reads
                        // through DeviceA already resolves to the new device.
                        deviceA_NodeId = value.NodeID;
                        COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_PDOLink_DeviceAChanged();
                }


            }
        }
        /// <summary>
        /// 外界配置设备B属性
        /// </summary>
        public Device DeviceB
        {
            //deviceB_NodeId 越界
            get
            {
                try
                {
                    // Same lookup as DeviceA; node id 0, which the setter writes for null, goes
                    // through the same indexer and yields null only if that lookup throws.
                    return COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.Devices[deviceB_NodeId]; //设备列表窗口中得到关联的设备
                }
                catch//设备已经不存在
                {
                    return null;
                }
            }
            set
            {

                // Null clears B: the node id returns to 0 and the combo box text is emptied.
                if (value == null)
                {
                    deviceB_NodeId = 0;
                    // Changing Text raises TextChanged when the text was not already empty, so
                    // comboBoxDeviceList_B_TextChanged runs inside this setter and assigns DeviceB
                    // again from whatever GetDeviceByUIName returns for an empty name, before the
                    // refresh below.
                    comboBoxDeviceList_B.Text = "";
                }
                else
                {

                    // No comparison with device A's node id is made here; keeping the two sides
                    // apart happens only when A is assigned.
                    deviceB_NodeId = value.NodeID;
                }
                //更新程序外观
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_PDOLink_DeviceBChanged();
            }
        }

        /// <summary>
        /// Backing field for Bus, written only through the property.
        /// </summary>
        CanBus bus = null;                                         //外界给的总线属性
        /// <summary>
        /// Node ids rather than Device references are kept so every read goes through the current
        /// device list; 0 is the unset value and is what the B setter writes for null.
        /// </summary>
        byte deviceA_NodeId = 0;                       //专业模式中设备右侧接口lab
        byte deviceB_NodeId = 0;                       //专业模式中设备左侧接口Lab

        /// <summary>
        /// Runs on load: scales grid column widths, then lets the two device-A grids enter edit
        /// mode as soon as a cell gets focus. Device B's TPDO and RPDO grids are set ReadOnly in
        /// the designer and get no edit mode here.
        /// </summary>
        private void PDOConfigForm_Load(object sender, EventArgs e)
        {
            InitDPI();
            dataGridViewTPDO_A.EditMode = DataGridViewEditMode.EditOnEnter;
            dataGridViewRPDO_A.EditMode = DataGridViewEditMode.EditOnEnter;
        }

        /// <summary>
        /// 在新的系统显示下自适应
        /// </summary>
        void InitDPI()
        {
            // Only direct children of the form are visited; each grid here is added straight to
            // this.Controls, so all seven are scaled, while a grid placed inside a panel would be
            // skipped.
            foreach (Control control in this.Controls)
            {
                if (control is DataGridView)
                {
                    foreach (DataGridViewColumn column in (control as DataGridView).Columns)
                    {
                        // Multiplies the current width and truncates: with ScalingInX 1.25 a
                        // 55-pixel Cob-Id column becomes (int)68.75 = 68. Running this again would
                        // scale the already scaled widths a second time.
                        column.Width = (int)(column.Width * COBox.Instance.ScalingInX);
                    }
                }
            }
        }

        /// <summary>
        /// 设备A下拉框选项变化事件
        /// </summary>
        /// <param name="sender">事件发起者</param>
        /// <param name="e">事件类型</param>
        private void comboBoxDeviceList_A_TextChanged(object sender, EventArgs e)
        {
            // Maps the combo text plus the combo's Tag to a Device and hands it to the DeviceA
            // setter, which ignores null and clears B if the same device was chosen there.
            DeviceA=COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.GetDeviceByUIName(comboBoxDeviceList_A.Text, comboBoxDeviceList_A.Tag);
        }

        /// <summary>
        /// "新建链接"按钮TPDO-RPDO
        /// </summary>
        /// <param name="sender">事件发起者</param>
        /// <param name="e">事件类型</param>
        private void buttonAddTpdoLink_Click(object sender, EventArgs e)
        {
            //链接TxPdo
            DataGridViewSelectedRowCollection rowsA = dataGridViewTPDO_A.SelectedRows;                  //取选中行
            // Links A's selected TPDO to B's selected RPDO only when exactly one row is chosen in
            // each grid; any other selection returns with no message. No object-count or
            // link-state check is made here, unlike buttonAddLink_Click.
            DataGridViewSelectedRowCollection rowsB = dataGridViewRPDO_B.SelectedRows;                      //取右侧selectedRow
            if (rowsA.Count == 1 && rowsB.Count == 1)//需要选中一行
            {
                // Builds the section key from the index cell, e.g. a cell "1800" gives "[1800]". A
                // null cell value gives "[]", since ?. yields null and string concatenation treats
                // null as empty.
                string sectionA_Name = "[" + 
                    rowsA[0].Cells[0].Value?.ToString() + //索引
                    "]";
                string sectionB_Name = "[" + 
                    rowsB[0].Cells[0].Value?.ToString() + 
                    "]";

                // The link works by copying: B's current COB-ID for its section, computed by B's
                // EDS with B's node id, becomes A's COB-ID for A's section so both PDOs share one
                // identifier. B's own entry is not written.
                UInt32 cobId = DeviceB.Eds.GetCobId(sectionB_Name, DeviceB.NodeID);
                COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.SetDeviceCobId(DeviceA.NodeID, DeviceA.Eds.GetSection(sectionA_Name), cobId);
                // Full refresh of the link view after the write.
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_PDOLink();
            }
        }

        /// <summary>
        /// "新建链接"按钮RPDO-TPDO
        /// </summary>
        /// <param name="sender">事件发起者</param>
        /// <param name="e">事件类型</param>
        private void buttonAddRpdoLink_Click(object sender, EventArgs e)
        {
            //链接RxPdo
            DataGridViewSelectedRowCollection rowsA = dataGridViewRPDO_A.SelectedRows;
            // Mirror of buttonAddTpdoLink_Click for A's RPDO and B's TPDO: again only B's COB-ID
            // is read and A's section is overwritten with it.
            DataGridViewSelectedRowCollection rowsTpdoB = dataGridViewTPDO_B.SelectedRows;
            if (rowsA.Count == 1 && rowsTpdoB.Count == 1)
            {
                string sectionA_Name = "[" +
                    rowsA[0].Cells[0].Value?.ToString() +
                    "]";
                string sectionB_Name = "[" +
                    rowsTpdoB[0].Cells[0].Value?.ToString() +
                    "]";

                UInt32 cobId = DeviceB.Eds.GetCobId(sectionB_Name,DeviceB.NodeID);
                COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.SetDeviceCobId(DeviceA.NodeID, DeviceA.Eds.GetSection(sectionA_Name), cobId);
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_PDOLink();
            }
        }
     
        /// <summary>
        /// 更改cobid
        /// </summary>
        /// <param name="sender">事件发起者</param>
        /// <param name="e">事件类型</param>
        private void dataGridViewTPDO_A_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // The index cell must hold a string, since this cast sits outside the try block below
            // and a value of another type throws InvalidCastException.
            string sectionName = "[" + (string)dataGridViewTPDO_A.Rows[e.RowIndex].Cells[0].Value + "]";
            // The edited text goes through EDS.AnyToDecimal and then Convert.ToUInt32. Input that
            // cannot be converted is refused with a message, and the COB-ID stays as it was.
            UInt32 value;
            try
            {
                value = Convert.ToUInt32(EDS.AnyToDecimal((string)dataGridViewTPDO_A.Rows[e.RowIndex].Cells[e.ColumnIndex].Value));
            }
            catch
            {
                MessageBox.Show(MultiLanguage.Language.GetString("COB-ID格式错误。", "COB-ID format error."));
                return;
            }
            // The parsed value is written for DeviceA, resolved through its node id, and the
            // linked-PDO list is then rebuilt for the current A and B pair.
            COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.SetDeviceCobId(DeviceA.NodeID, DeviceA.Eds.GetSection(sectionName), value);
            COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_PDOLink_PDOLinkChanged(DeviceA, DeviceB);    //同步已连接的PDO显示列
        }

        /// <summary>
        /// 更改cobid
        /// </summary>
        /// <param name="sender">事件发起者</param>
        /// <param name="e">事件类型</param>
        private void dataGridViewRPDO_A_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Same parse-and-write flow as the TPDO handler: text that fails to convert shows the
            // format message and leaves the stored COB-ID untouched.
            string sectionName = "[" + (string)dataGridViewRPDO_A.Rows[e.RowIndex].Cells[0].Value + "]";
            UInt32 value;
            try
            {
                value = Convert.ToUInt32(EDS.AnyToDecimal((string)dataGridViewRPDO_A.Rows[e.RowIndex].Cells[e.ColumnIndex].Value));
            }
            catch
            {
                MessageBox.Show(MultiLanguage.Language.GetString("COB-ID格式错误。", "COB-ID format error."));
                return;
            }
            // Here the target device is taken from this grid's Tag rather than from DeviceA, so
            // the write goes to whichever Device the grid was last filled with.
            COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.SetDeviceCobId(((Device)dataGridViewRPDO_A.Tag).NodeID, ((Device)dataGridViewRPDO_A.Tag).Eds.GetSection(sectionName), value);
            COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_PDOLink_PDOLinkChanged(DeviceA, DeviceB);    //同步已连接的PDO显示列
        }

        private void PDOConfigForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When the main window has set its close flag, the close goes ahead normally.
            if (COBoxCfg.COBoxMainInstance.COBoxConfigFormInstance.SubWinCloseFlag) //主程序关闭时
            {
                return;
            }
            else//点击关闭时
            {
                // Otherwise the close becomes a hide: cancelling keeps this instance, with its
                // node ids and grid contents, so the same window can be shown again.
                this.Hide();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 左选中TPDO
        /// </summary>
        /// <param name="sender">事件发起者</param>
        /// <param name="e">事件类型</param>
        private void dataGridViewTPDO_A_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex -1 is the column header row; clicks there change nothing.
            if (e.RowIndex == -1)                                                                                                                                                                                                            
            {                                 
                return;                                         
            }
            else
            {
                // The grid's Tag holds the Device the rows belong to and each row's Tag holds its
                // section name as a string; both must be filled before rows are clicked, and a
                // value of another type throws InvalidCastException.
                Device dev = (Device)dataGridViewTPDO_A.Tag;
                string section = (string)dataGridViewTPDO_A.Rows[e.RowIndex].Tag;
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_dataGridViewPDOObjsA(dev, section);   //设备对象映射显示列

                // Clearing A's other PDO grid and the link grid keeps one selection per device,
                // which buttonMapConfig_A_Click needs: it refuses to act when both A grids have a
                // selection.
                dataGridViewRPDO_A.ClearSelection();
                dataGridViewPDOLinkShow.ClearSelection();
            }
        }

        /// <summary>
        /// 左边RPDO单击项
        /// </summary>
        /// <param name="sender">事件发起者</param>
        /// <param name="e">事件类型</param>
        private void dataGridViewRPDO_A_CellClick(object sender, DataGridViewCellEventArgs e)
        {
                                                                                            //事件为RPDO列表左选中PDO后设备对象映射显示列的变化
            if (e.RowIndex == -1)                                                                                                                                                                                                            
            {                                 
                return;                                         
            }
            else
            {
                // RPDO counterpart of the TPDO_A click: loads A's object grid for this section.
                Device dev = (Device)dataGridViewRPDO_A.Tag;
                string section = (string)dataGridViewRPDO_A.Rows[e.RowIndex].Tag;
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_dataGridViewPDOObjsA(dev, section);   //设备对象映射显示列

                // Deselects A's TPDO grid so only this RPDO counts as A's choice in
                // buttonMapConfig_A_Click and buttonAddLink_Click.
                dataGridViewTPDO_A.ClearSelection();
                dataGridViewPDOLinkShow.ClearSelection();
            }
        }

        /// <summary>
        /// 右边RPDO单击项
        /// </summary>
        /// <param name="sender">事件发起者</param>
        /// <param name="e">事件类型</param>
        private void dataGridViewRPDO_B_CellClick(object sender, DataGridViewCellEventArgs e)
        {
                                                                                               //事件为RPDO列表左选中PDO后设备对象映射显示列的变化
            if (e.RowIndex == -1)                                                                                                                                                                                                            
            {                                 
                return;                                         
            }
            else
            {
                // Device B side: fills the B object grid, which buttonAddLink_Click compares by
                // row count with A's.
                Device dev = (Device)dataGridViewRPDO_B.Tag;
                string section = (string)dataGridViewRPDO_B.Rows[e.RowIndex].Tag;
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_dataGridViewPDOObjsB(dev, section);   //设备对象映射显示列

                // Keeps B to a single selected PDO; the B mapping button rejects a selection in
                // both B grids.
                dataGridViewTPDO_B.ClearSelection();
                dataGridViewPDOLinkShow.ClearSelection();
            }
        }

        /// <summary>
        /// 右边TPDO单击项
        /// </summary>
        /// <param name="sender">事件发起者</param>
        /// <param name="e">事件类型</param>
        private void dataGridViewTPDO_B_CellClick(object sender, DataGridViewCellEventArgs e)
        {
                                                                                        //事件为RPDO列表左选中PDO后设备对象映射显示列的变化
            if (e.RowIndex == -1)                                                                           
            {                                 
                return;                                         
            }
            else
            {
                // Same as the RPDO_B click, for B's TPDO grid.
                Device dev = (Device)dataGridViewTPDO_B.Tag;
                string section = (string)dataGridViewTPDO_B.Rows[e.RowIndex].Tag;
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_dataGridViewPDOObjsB(dev, section);   //设备对象映射显示列

                dataGridViewRPDO_B.ClearSelection();
                dataGridViewPDOLinkShow.ClearSelection();
            }
        }

        /// <summary>
        /// 右侧已连接区域
        /// </summary>
        /// <param name="sender">事件发起者</param>
        /// <param name="e">事件类型</param>
        private void dataGridViewPDOLinkShow_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Also reached from buttonAddLink_Click with a null sender and column 1, so nothing
            // here may depend on sender or on the clicked column.
            if (e.RowIndex == -1)                                                                                           //事件为已连接PDO双击对应PDO的单击高亮
            {
                return;
            }
            else
            {
                // Each link row's Tag is an object array laid out as device A, section A, device
                // B, section B; indexes 0 and 1 are read here and 2 and 3 further down.
                Device deviceA = (Device)((object[])dataGridViewPDOLinkShow.Rows[e.RowIndex].Tag)[0];
                string sectionA_Name = ((Section)((object[])dataGridViewPDOLinkShow.Rows[e.RowIndex].Tag)[1]).Name;

                // Takes the four characters after the opening bracket and lowercases them, e.g.
                // "[180A]" gives "180a", to compare with the index cells without regard to case; a
                // section name shorter than five characters throws ArgumentOutOfRangeException.
                string pdoNumber_A = sectionA_Name.Substring(1, 4).ToLower();
                dataGridViewTPDO_A.ClearSelection();
                dataGridViewRPDO_A.ClearSelection();
                // A's PDO is looked for first in the TPDO grid and only then in the RPDO grid; the
                // first match ends the search.
                bool linkACompleted = false;
                foreach (DataGridViewRow row in dataGridViewTPDO_A.Rows)                                                        //取A左侧TPDO对应选中项
                {
                    // An index cell whose Value is null throws NullReferenceException on ToString
                    // here.
                    if (row.Cells[0].Value.ToString().ToLower() == pdoNumber_A)
                    {
                        row.Selected = true;
                        // The link grid takes the selection colour of the grid where A's PDO was
                        // found, GradientActiveCaption for TPDO and PaleGoldenrod for RPDO, so the
                        // highlight shows which of A's grids holds the PDO. When neither grid
                        // matches, the colour stays as it was.
                        dataGridViewPDOLinkShow.RowsDefaultCellStyle.SelectionBackColor = dataGridViewTPDO_A.RowsDefaultCellStyle.SelectionBackColor;
                        linkACompleted = true;
                        break;
                    }
                }
                if (!linkACompleted)
                {
                    foreach (DataGridViewRow row in dataGridViewRPDO_A.Rows)                                                    //取A右侧RPDO对应选中项
                    {
                        if (row.Cells[0].Value.ToString().ToLower() == pdoNumber_A)
                        {
                            row.Selected = true;
                            dataGridViewPDOLinkShow.RowsDefaultCellStyle.SelectionBackColor = dataGridViewRPDO_A.RowsDefaultCellStyle.SelectionBackColor;
                            break;
                        }
                    }
                }
                // B's side is matched the same way, RPDO grid first, but the link grid colour is
                // left as A's side set it.
                Device deviceB = (Device)((object[])dataGridViewPDOLinkShow.Rows[e.RowIndex].Tag)[2];
                string sectionB_Name = ((Section)((object[])dataGridViewPDOLinkShow.Rows[e.RowIndex].Tag)[3]).Name;

                string PdoNumber_B = sectionB_Name.Substring(1, 4).ToLower();
                dataGridViewRPDO_B.ClearSelection();
                dataGridViewTPDO_B.ClearSelection();
                bool linkBCompleted = false;
                foreach (DataGridViewRow row in dataGridViewRPDO_B.Rows)                                                   //取B左侧RPDO对应选中项
                {
                    if (row.Cells[0].Value.ToString().ToLower() == PdoNumber_B)
                    {
                        row.Selected = true;
                        linkBCompleted = true;
                        break;
                    }
                }
                if (!linkBCompleted)
                {
                    foreach (DataGridViewRow row in dataGridViewTPDO_B.Rows)                                                   //取B右侧TPDO对应选中项
                    {
                        if (row.Cells[0].Value.ToString().ToLower() == PdoNumber_B)
                        {
                            row.Selected = true;
                            break;
                        }
                    }
                }

                // Both object grids are reloaded from the devices and section names stored in the
                // row Tag, not from the rows just selected.
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_PDOObjs_AB(deviceA, sectionA_Name, deviceB, sectionB_Name);    //刷新AB设备对象映射窗口
            }
        }

        /// <summary>
        /// 设备A组态按钮单击事件
        /// </summary>
        /// <param name="sender">事件发起者</param>
        /// <param name="e">事件类型</param>
        private void buttonMapConfig_A_Click(object sender, EventArgs e)
        {
            // Acts on A's selection: nothing selected shows a message, a selection in exactly one
            // of the two A grids opens the mapping window for that PDO, and a selection in both
            // shows the one-PDO message.
            if (dataGridViewTPDO_A.SelectedRows.Count == 0 && dataGridViewRPDO_A.SelectedRows.Count == 0)                                                                    //设备A对象映射配置**********************************************************************
            {
                MessageBox.Show(MultiLanguage.Language.GetString("请选择设备。", "Please select a device."));
            }
            else if (dataGridViewTPDO_A.SelectedRows.Count != 0 && dataGridViewRPDO_A.SelectedRows.Count == 0) //TPDO组态 section名:section　Section对象
            {
                // Column 3 is the link state; true is passed to ObjMapForm when it holds anything
                // other than "-", false when it is "-". The section key is built the same way in
                // both branches.
                if (dataGridViewTPDO_A.SelectedRows[0].Cells[3].Value.ToString() != "-")                        //填写了特有项——map number则转到对象映射配置窗口
                {
                    string sectionName = "[" + dataGridViewTPDO_A.SelectedRows[0].Cells[0].Value.ToString() + "]";
                    // A new ObjMapForm is created on every click and replaces the reference held
                    // in ObjMapFormInstance; an earlier window is not closed here. The Device
                    // comes from the grid Tag, not from DeviceA.
                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance = new ObjMapForm((Device)dataGridViewTPDO_A.Tag,sectionName, true);

                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance.Show();
                }
                else//直接试图填写数据对象
                {
                    string sectionName = "[" + dataGridViewTPDO_A.SelectedRows[0].Cells[0].Value.ToString() + "]";

                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance = new ObjMapForm((Device)dataGridViewTPDO_A.Tag, sectionName, false);

                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance.Show();
                }
            }
            else if (dataGridViewTPDO_A.SelectedRows.Count == 0 && dataGridViewRPDO_A.SelectedRows.Count != 0)//RPDO组态
            {
                if (dataGridViewRPDO_A.SelectedRows[0].Cells[3].Value.ToString() != "-")
                {
                    string sectionName = "[" + dataGridViewRPDO_A.SelectedRows[0].Cells[0].Value.ToString() + "]";
                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance = new ObjMapForm((Device)dataGridViewRPDO_A.Tag, sectionName, true);

                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance.Show();
                }
                else//直接试图填写数据对象
                {
                    string sectionName = "[" + dataGridViewRPDO_A.SelectedRows[0].Cells[0].Value.ToString() + "]";

                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance = new ObjMapForm((Device)dataGridViewRPDO_A.Tag, sectionName, false);

                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance.Show();
                }
            }
            else
            {
                // Reached only when both A grids have a selection; the click handlers normally
                // prevent that by clearing the sibling grid.
                MessageBox.Show(MultiLanguage.Language.GetString("只能选择一个PDO", "Only one pdo can be selected"));
            }
        }

        /// <summary>
        /// 设备B组态按钮单击事件
        /// </summary>
        /// <param name="sender">事件发起者</param>
        /// <param name="e">事件类型</param>
        private void buttonMapConfig_B_Click(object sender, EventArgs e)
        {
            // Same decision table as buttonMapConfig_A_Click, applied to B's grids.
            if (dataGridViewTPDO_B.SelectedRows.Count == 0 && dataGridViewRPDO_B.SelectedRows.Count == 0)                                                                    //设备B对象映射配置**********************************************************************
            {
                MessageBox.Show(MultiLanguage.Language.GetString("请选择设备。", "Please select device."));
            }
            else if (dataGridViewTPDO_B.SelectedRows.Count != 0 && dataGridViewRPDO_B.SelectedRows.Count == 0) //TPDO组态 section名:section　Section对象
            {
                if (dataGridViewTPDO_B.SelectedRows[0].Cells[3].Value.ToString() != "-")                        //填写了特有项——map number则转到对象映射配置窗口
                {
                    string sectionName = "[" + dataGridViewTPDO_B.SelectedRows[0].Cells[0].Value.ToString() + "]";
                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance = new ObjMapForm((Device)dataGridViewTPDO_B.Tag, sectionName, true);

                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance.Show();
                }
                else//直接试图填写数据对象
                {
                    string sectionName = "[" + dataGridViewTPDO_B.SelectedRows[0].Cells[0].Value.ToString() + "]";

                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance = new ObjMapForm((Device)dataGridViewTPDO_B.Tag, sectionName, false);

                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance.Show();
                }
            }
            else if (dataGridViewTPDO_B.SelectedRows.Count == 0 && dataGridViewRPDO_B.SelectedRows.Count != 0)//RPDO组态
            {
                if (dataGridViewRPDO_B.SelectedRows[0].Cells[3].Value.ToString() != "-")
                {
                    string sectionName = "[" + dataGridViewRPDO_B.SelectedRows[0].Cells[0].Value.ToString() + "]";
                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance = new ObjMapForm((Device)dataGridViewRPDO_B.Tag, sectionName, true);

                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance.Show();
                }
                else//直接试图填写数据对象
                {
                    string sectionName = "[" + dataGridViewRPDO_B.SelectedRows[0].Cells[0].Value.ToString() + "]";

                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance = new ObjMapForm((Device)dataGridViewRPDO_B.Tag, sectionName, false);

                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance.Show();
                }
            }
            else
            {
                // Shown when both B grids have a selection; unlike the other messages this text is
                // not passed through MultiLanguage.
                MessageBox.Show("断言不可以同时选中TPDO和RPDO。");
            }
        }

        /// <summary>
        /// 设备A启用PDO按钮单击事件
        /// </summary>
        /// <param name="sender">事件发起者</param>
        /// <param name="e">事件类型</param>
        private void buttonEnablePdo_A_Click(object sender, EventArgs e)
        {
            // DeviceA resolves through the device list each time, so a device removed since it was
            // picked also counts as not selected.
            if (DeviceA == null)
            {
                MessageBox.Show(MultiLanguage.Language.GetString("请先选择设备。", "Select device frist."));
            }
            else
            {
                // A new PDOEnableForm per click; ConfigDevice is set before Show.
                PDOEnableForm pdoEnableForm = new PDOEnableForm();
                pdoEnableForm.ConfigDevice = DeviceA;
                pdoEnableForm.Show();
            }
        }

        /// <summary>
        /// 设备B使能PDO按钮单击事件
        /// </summary>
        /// <param name="sender">事件发起者</param>
        /// <param name="e">事件类型</param>
        private void buttonEnablePdo_B_Click(object sender, EventArgs e)
        {
            // Mirror of the A handler for device B.
            if (DeviceB == null)
            {
                MessageBox.Show(MultiLanguage.Language.GetString("请先选择设备。", "Select device frist."));
            }
            else
            {
                PDOEnableForm pdoEnableForm = new PDOEnableForm();
                pdoEnableForm.ConfigDevice = DeviceB;
                pdoEnableForm.Show();
            }
        }

        /// <summary>
        /// 删除连接按钮
        /// </summary>
        /// <param name="sender">事件发起者</param>
        /// <param name="e">事件类型</param>
        private void buttonKillLink_Click(object sender, EventArgs e)
        {
            // With no link row selected, nothing is removed.
            if (dataGridViewPDOLinkShow.SelectedRows.Count == 0)
            {
                return;
            }
            else
            {
                // Each selected link row is undone on its own; with several rows selected,
                // dataGridViewPDOLinkShow_SelectionChanged has already cleared the four PDO grid
                // highlights.
                foreach (DataGridViewRow dgvrow in dataGridViewPDOLinkShow.SelectedRows)
                {
                    // These locals hold the devices stored with the link row. The calls below that
                    // use this.DeviceA and this.DeviceB refer to the form's properties instead.
                    Device deviceA = (Device)((object[])dgvrow.Tag)[0];
                    string sectionA_Name = ((Section)((object[])dgvrow.Tag)[1]).Name;
                    Device deviceB = (Device)((object[])dgvrow.Tag)[2];
                    string sectionB_Name = ((Section)((object[])dgvrow.Tag)[3]).Name;

                    // A's COB-ID is taken from its backup EDS and masked to bits 0 to 30:
                    // 0x80000200 & 0x7FFFFFFF gives 0x00000200. The write below passes the Section
                    // object from the row Tag directly instead of looking it up by name.
                    UInt32 cobId = deviceA.EdsBackup.GetCobId(sectionA_Name, deviceA.NodeID) & (0x7FFFFFFF); //原COB-ID的第31位清零
                    COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.SetDeviceCobId(this.DeviceA.NodeID, (Section)((object[])dgvrow.Tag)[1], cobId);

                    // B gets the same treatment from its own backup EDS.
                    cobId = deviceB.EdsBackup.GetCobId(sectionB_Name, deviceB.NodeID) & (0x7FFFFFFF); //原COB-ID的第31位清零
                    COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.SetDeviceCobId(this.DeviceB.NodeID, (Section)((object[])dgvrow.Tag)[3], cobId);
                    // The refresh runs once per row inside the loop and once more after it.
                    COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_PDOLink();
                }
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_PDOLink();
            }
        }

        /// <summary>
        /// 左侧双击事件
        /// </summary>
        /// <param name="sender">事件发起者</param>
        /// <param name="e">事件类型</param>
        private void dataGridViewTPDO_A_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // ColumnIndex -1 is the row header and RowIndex -1 the column header; a double-click
            // on either does nothing.
            if (e.ColumnIndex == -1 || e.RowIndex == -1)//忽视表头部
            {
                ;
            }
            else
            {
                //首先组态对象映射
                if (dataGridViewTPDO_A.Rows[e.RowIndex].Cells[3].Value.ToString() != "-")//填写了特有项——map number则转到对象映射配置窗口
                {
                    // Opens the mapping window for the double-clicked row by the same rule as the
                    // mapping button: true when the link-state cell is not "-". The device is
                    // taken from the grid Tag.
                    string sectionName = "[" + dataGridViewTPDO_A.Rows[e.RowIndex].Cells[0].Value.ToString() + "]";
                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance = new ObjMapForm((Device)dataGridViewTPDO_A.Tag, sectionName, true);

                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance.Show();
                }
                else//直接试图填写数据对象
                {
                    string sectionName = "[" + dataGridViewTPDO_A.Rows[e.RowIndex].Cells[0].Value.ToString() + "]";

                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance = new ObjMapForm((Device)dataGridViewTPDO_A.Tag, sectionName, false);

                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance.Show();
                }
            }
        }

        /// <summary>
        /// 左侧双击事件
        /// </summary>
        /// <param name="sender">事件发起者</param>
        /// <param name="e">事件类型</param>
        private void dataGridViewRPDO_A_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Same double-click behaviour for A's RPDO grid.
            if (e.ColumnIndex == -1 || e.RowIndex == -1)//忽视表头部
            {
                ;
            }
            else
            {
                //首先组态对象映射
                if (dataGridViewRPDO_A.Rows[e.RowIndex].Cells[3].Value.ToString() != "-")//填写了特有项——map number则转到对象映射配置窗口
                {
                    string sectionName = "[" + dataGridViewRPDO_A.Rows[e.RowIndex].Cells[0].Value.ToString() + "]";
                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance = new ObjMapForm((Device)dataGridViewRPDO_A.Tag, sectionName, true);

                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance.Show();
                }
                else//直接试图填写数据对象
                {
                    string sectionName = "[" + dataGridViewRPDO_A.Rows[e.RowIndex].Cells[0].Value.ToString() + "]";

                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance = new ObjMapForm((Device)dataGridViewRPDO_A.Tag, sectionName, false);

                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance.Show();
                }
            }
        }

        /// <summary>
        /// 右侧双击事件
        /// </summary>
        /// <param name="sender">事件发起者</param>
        /// <param name="e">事件类型</param>
        private void dataGridViewRPDO_B_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Same double-click behaviour for B's RPDO grid; the grid being ReadOnly does not stop
            // the mapping window from opening.
            if (e.ColumnIndex == -1 || e.RowIndex == -1)//忽视表头部
            {
                ;
            }
            else
            {
                //首先组态对象映射
                if (dataGridViewRPDO_B.Rows[e.RowIndex].Cells[3].Value.ToString() != "-")//填写了特有项——map number则转到对象映射配置窗口
                {
                    string sectionName = "[" + dataGridViewRPDO_B.Rows[e.RowIndex].Cells[0].Value.ToString() + "]";
                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance = new ObjMapForm((Device)dataGridViewRPDO_B.Tag, sectionName, true);

                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance.Show();
                }
                else//直接试图填写数据对象
                {
                    string sectionName = "[" + dataGridViewRPDO_B.Rows[e.RowIndex].Cells[0].Value.ToString() + "]";

                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance = new ObjMapForm((Device)dataGridViewRPDO_B.Tag, sectionName, false);

                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance.Show();
                }
            }
        }

        /// <summary>
        /// 右侧双击事件
        /// </summary>
        /// <param name="sender">事件发起者</param>
        /// <param name="e">事件类型</param>
        private void dataGridViewTPDO_B_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Same double-click behaviour for B's TPDO grid.
            if (e.ColumnIndex == -1 || e.RowIndex == -1)//忽视表头部
            {
                ;
            }
            else
            {
                //首先组态对象映射
                if (dataGridViewTPDO_B.Rows[e.RowIndex].Cells[3].Value.ToString() != "-")//填写了特有项——map number则转到对象映射配置窗口
                {
                    string sectionName = "[" + dataGridViewTPDO_B.Rows[e.RowIndex].Cells[0].Value.ToString() + "]";
                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance = new ObjMapForm((Device)dataGridViewTPDO_B.Tag, sectionName, true);

                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance.Show();
                }
                else//直接试图填写数据对象
                {
                    string sectionName = "[" + dataGridViewTPDO_B.Rows[e.RowIndex].Cells[0].Value.ToString() + "]";

                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance = new ObjMapForm((Device)dataGridViewTPDO_B.Tag, sectionName, false);

                    COBoxCfg.COBoxMainInstance.ObjMapFormInstance.Show();
                }
            }
        }

        /// <summary>
        /// 链接按钮
        /// </summary>
        /// <param name="sender">事件发起者</param>
        /// <param name="e">事件类型</param>
        private void buttonAddLink_Click(object sender, EventArgs e)
        {
            // Selections are captured first; then checks run in order: both object grids must have
            // rows, their row counts must match, and either TPDO A with RPDO B or RPDO A with TPDO
            // B must have exactly one selected row each. Any other selection ends without a
            // message.
            DataGridViewSelectedRowCollection TpdoA = dataGridViewTPDO_A.SelectedRows;
            DataGridViewSelectedRowCollection RpdoA = dataGridViewRPDO_A.SelectedRows;
            DataGridViewSelectedRowCollection RpdoB = dataGridViewRPDO_B.SelectedRows;
            DataGridViewSelectedRowCollection TpdoB = dataGridViewTPDO_B.SelectedRows;
            // The object grids show the mapping of the PDO last loaded on each side, so these
            // checks compare those two object lists, e.g. three objects on A against three on B
            // passes, three against two is refused.
            if (dataGridViewPDOObjs_A.Rows.Count == 0 || dataGridViewPDOObjs_B.Rows.Count == 0) //对象表检查
            {
                MessageBox.Show(MultiLanguage.Language.GetString("请先为PDO配置映射。", "Please set map for pdos frist."));
            }
            else if (dataGridViewPDOObjs_A.Rows.Count != dataGridViewPDOObjs_B.Rows.Count)
            {
                MessageBox.Show(MultiLanguage.Language.GetString("TxPDO和RxPDO的数据对象数目必须一致。", "Number of data objects should be equal."));
            }
            else if (TpdoA.Count == 1 && RpdoB.Count == 1)
            {
                // Both PDOs must show "-" in the link-state column; if either shows anything else
                // the link is refused.
                if (TpdoA[0].Cells[3].Value.ToString() != "-" || RpdoB[0].Cells[3].Value.ToString() != "-")
                {
                    MessageBox.Show(MultiLanguage.Language.GetString("PDO不支持多重连接。", "PDO is already linked."));
                }
                else
                {
                    string sectionA_Name = "[" +
                    TpdoA[0].Cells[0].Value?.ToString() +
                    "]";
                    string sectionB_Name = "[" +
                    RpdoB[0].Cells[0].Value?.ToString() +
                    "]";

                    // B's COB-ID for its section is copied into A's section, as in the
                    // single-direction handlers.
                    UInt32 cobId = DeviceB.Eds.GetCobId(sectionB_Name,DeviceB.NodeID);
                    // The Cob-Id text of B's selected row is captured before the refresh calls
                    // below, then compared as text with Cob-Id cells in the grids; a match needs
                    // both to be written in the same format.
                    string cobIdText = RpdoB[0].Cells[2].Value.ToString();
                    COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.SetDeviceCobId(DeviceA.NodeID, DeviceA.Eds.GetSection(sectionA_Name), cobId);
                    // These refreshes run before the searches below so the rows searched reflect
                    // the COB-ID just written.
                    COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_PDOLink_DeviceAChanged();
                    COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_PDOLink_DeviceBChanged();
                    COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_DeviceMTpdoRefresh();
                    COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_DeviceMRpdoRefresh();
                    // Each link row with that Cob-Id text is selected and passed to the link-row
                    // click handler, which reselects A's and B's PDOs and reloads both object
                    // grids.
                    foreach (DataGridViewRow row in dataGridViewPDOLinkShow.Rows)
                    {
                        if (cobIdText == row.Cells[2].Value.ToString())
                        {
                            row.Selected = true;
                            // The handler reads only the row index from these arguments.
                            dataGridViewPDOLinkShow_CellClick(null, new DataGridViewCellEventArgs(1, row.Index));
                        }
                    }
                    // Also selects A's TPDO and B's RPDO rows showing that Cob-Id text, without
                    // clearing other selections first.
                    foreach (DataGridViewRow row in dataGridViewTPDO_A.Rows)
                    {
                        if (cobIdText == row.Cells[2].Value.ToString())
                        {
                            row.Selected = true;
                        }
                    }
                    foreach (DataGridViewRow row in dataGridViewRPDO_B.Rows)
                    {
                        if (cobIdText == row.Cells[2].Value.ToString())
                        {
                            row.Selected = true;
                        }
                    }
                }
            }
            else if (RpdoA.Count == 1 && TpdoB.Count == 1)
            {
                // Reverse pairing: A's RPDO takes the COB-ID of B's TPDO, with the same link-state
                // check.
                if (RpdoA[0].Cells[3].Value.ToString() != "-" || TpdoB[0].Cells[3].Value.ToString() != "-")
                {
                    MessageBox.Show(MultiLanguage.Language.GetString("PDO不支持多重连接。", "PDO is already linked."));
                }
                else
                {
                    string sectionA_Name = "[" +
                    RpdoA[0].Cells[0].Value?.ToString() +
                    "]";
                    string sectionB_Name = "[" +
                    TpdoB[0].Cells[0].Value?.ToString() +
                    "]";

                    UInt32 cobId = DeviceB.Eds.GetCobId(sectionB_Name,DeviceB.NodeID);
                    string cobIdText = TpdoB[0].Cells[2].Value.ToString();
                    COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.SetDeviceCobId(DeviceA.NodeID, DeviceA.Eds.GetSection(sectionA_Name), cobId);
                    COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_PDOLink_DeviceAChanged();
                    COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_PDOLink_DeviceBChanged();
                    COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_DeviceMTpdoRefresh();
                    COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_DeviceMRpdoRefresh();
                    foreach (DataGridViewRow row in dataGridViewPDOLinkShow.Rows)
                    {
                        if (cobIdText == row.Cells[2].Value.ToString())
                        {
                            row.Selected = true;
                            dataGridViewPDOLinkShow_CellClick(null, new DataGridViewCellEventArgs(1, row.Index));
                        }
                    }
                    // Same follow-up selection, in A's RPDO and B's TPDO grids.
                    foreach (DataGridViewRow row in dataGridViewRPDO_A.Rows)
                    {
                        if (cobIdText == row.Cells[2].Value.ToString())
                        {
                            row.Selected = true;
                        }
                    }
                    foreach (DataGridViewRow row in dataGridViewTPDO_B.Rows)
                    {
                        if (cobIdText == row.Cells[2].Value.ToString())
                        {
                            row.Selected = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 选择多条选项时清空行显示颜色
        /// </summary>
        /// <param name="sender">事件发起者</param>
        /// <param name="e">事件类型</param>
        private void dataGridViewPDOLinkShow_SelectionChanged(object sender, EventArgs e)
        {
            // With more than one link row selected no single pair can be highlighted, so the
            // selection colour falls back to Silver, the designer default for this grid, and all
            // four PDO grids are cleared. A single selection keeps the colour the link-row click
            // set.
            if (dataGridViewPDOLinkShow.SelectedRows.Count > 1)
            {
                dataGridViewPDOLinkShow.RowsDefaultCellStyle.SelectionBackColor = Color.Silver;
                dataGridViewRPDO_B.ClearSelection();
                dataGridViewTPDO_B.ClearSelection();
                dataGridViewRPDO_A.ClearSelection();
                dataGridViewTPDO_A.ClearSelection();
            }
        }

        /// <summary>
        /// 设备B下拉框选项变化事件
        /// </summary>
        /// <param name="sender">事件发起者</param>
        /// <param name="e">事件类型</param>
        private void comboBoxDeviceList_B_TextChanged(object sender, EventArgs e)
        {
            // Unlike device A, a null result here goes through to the setter and clears B.
            DeviceB = COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.GetDeviceByUIName(comboBoxDeviceList_B.Text, comboBoxDeviceList_B.Tag);
        }
    }
}
