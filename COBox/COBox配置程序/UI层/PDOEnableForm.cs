/*
 * Lets the user choose which transmit and receive PDOs of one device are enabled and edit the
 * transmission type, inhibit time and event time of the enabled ones. Setting ConfigDevice stores
 * the device's node ID and refreshes the form; every handler then reaches the device through the
 * getter, which looks it up again by that ID. The enable and disable buttons rewrite bit 31 of
 * each selected PDO's COB-ID through the bus and then refresh the enabled list and PDO links. Cell
 * edits write DefaultValue keys into the device's EDS, and the 确定 button checks transmission types
 * and updates register ranges before closing.
 */
using COBox.COBox配置程序.数据层;
using System;
using System.ComponentModel;
using System.Data;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace COBox.COBox配置程序.UI层
{
    public partial class PDOEnableForm : DockContent
    {
        

        //设备节点ID
        byte deviceNodeId;

        //设备对象
        public Device ConfigDevice
        {
            get
            {
                try
                {
                    // Any exception in this lookup chain is turned into a null result instead of
                    // reaching the caller.
                    return COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.Devices[deviceNodeId];
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                deviceNodeId = value.NodeID;
                // The node ID is stored before the refresh, so the refresh already reads the new
                // device through the getter.
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_PDOEnableConfig(this);//刷新主页PDO数量
            }
        }

        public PDOEnableForm()
        {
            InitializeComponent();
            ControlBox = false;
        }

        private void DeviceConfigForm_Load(object sender, EventArgs e)
        {
            InitDPI();
            // Cells enter edit mode as soon as they get focus, so a combo or text cell can be
            // changed with one click and CellEndEdit follows each change.
            dataGridViewEnabledPDO.EditMode = DataGridViewEditMode.EditOnEnter;
        }

        private void InitDPI()
        {
            // Only direct children of the form are scanned; the TxPDO and RxPDO grids sit inside
            // tab pages, so only the enabled-PDO grid has its columns scaled.
            foreach (Control ctl in Controls)
            {
                if (ctl is DataGridView)
                {
                    foreach (DataGridViewColumn col in ((DataGridView)ctl).Columns)
                    {
                        // The width is scaled first and then cut to int, so a factor of 1.5 makes
                        // 100 into 150.
                        col.Width = (int)(col.Width * COBox.Instance.ScalingInX);
                    }
                }
            }
        }

        private void buttonPDOEnable_Click(object sender, EventArgs e)
        {
            DataGridViewSelectedRowCollection selectedRows = null;

            //判断 rpdo可选列表 tpdo可选列表是哪个在启用pdo
            if (tabControlPDO.SelectedTab.Name == tabPageRPDO.Name)
            {
                selectedRows = dataGridViewRPDO.SelectedRows;
            }
            else if (tabControlPDO.SelectedTab.Name == tabPageTPDO.Name)
            {
                selectedRows = dataGridViewTPDO.SelectedRows;
            }
            else
            {
                MessageBox.Show("未选中标签页");
                return;
            }

            if (selectedRows.Count == 0)
            {

            }
            else
            {
                foreach (DataGridViewRow row in selectedRows)
                {
                    // The index cell becomes an EDS section name, for example 1800 gives "[1800]";
                    // an empty cell gives "[]".
                    string sec = "[" + row.Cells[0].Value?.ToString() + "]";
                    uint cobId = ConfigDevice.Eds.GetCobId(sec, ConfigDevice.NodeID);
                    // In CANopen, bit 31 of a PDO COB-ID marks the PDO as not valid, so clearing
                    // it enables the PDO: 0x80000181 becomes 0x00000181.
                    cobId = cobId & 0x7FFFFFFF;
                    COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.SetDeviceCobId(ConfigDevice.NodeID, ConfigDevice.Eds.GetSection(sec), cobId);
                }

                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_PDOEnableConfig_EnabledPDOList(this);
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_PDOLink();
            }
        }

        private void buttonPDODisable_Click(object sender, EventArgs e)
        {
            //获取选中的行
            DataGridViewSelectedRowCollection selectedRows = dataGridViewEnabledPDO.SelectedRows;

            if (selectedRows.Count == 0)
            {

            }
            else
            {
                foreach (DataGridViewRow row in selectedRows)
                {
                    string sec = "[" + row.Cells[0].Value?.ToString() + "]";
                    uint cobId = ConfigDevice.Eds.GetCobId(sec, ConfigDevice.NodeID);
                    // Setting bit 31 disables the PDO: 0x00000181 becomes 0x80000181.
                    cobId = cobId | 0x80000000;
                    COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.SetDeviceCobId(ConfigDevice.NodeID, ConfigDevice.Eds.GetSection(sec), cobId);
                }

                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_PDOEnableConfig_EnabledPDOList(this);
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_PDOLink();
            }
        }

        private void dataGridViewEnabledPDO_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 2)//修改传输类型
            {
                object value = dataGridViewEnabledPDO.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                // The item's position in the list equals its number prefix, since "0-AcyclicSyn"
                // is item 0 and "255-DeviceAsyn" is item 255, so all 256 positions fit in a byte.
                byte transmissionType = (byte)((DataGridViewComboBoxCell)(dataGridViewEnabledPDO.Rows[e.RowIndex].Cells[e.ColumnIndex])).Items.IndexOf(value);
                // Sub-index 2 holds the transmission type, giving a section such as "[1800sub2]".
                string sec = "[" + dataGridViewEnabledPDO.Rows[e.RowIndex].Cells[0].Value.ToString() + "sub2" + "]";
                ConfigDevice.Eds.SetKeyValue(sec, "DefaultValue", transmissionType.ToString());
            }
            else if (e.ColumnIndex == 3)//修改禁止时间
            {
                object value = dataGridViewEnabledPDO.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;

                // The value entered in ms is multiplied by 10 to match the 100 µs unit of the
                // CANopen inhibit time, so 5 ms is stored as 50.
                string newValue = (Convert.ToUInt64(EDS.AnyToDecimal((string)value)) * 10).ToString();

                string sec = "[" + dataGridViewEnabledPDO.Rows[e.RowIndex].Cells[0].Value.ToString() + "sub3" + "]";
                ConfigDevice.Eds.SetKeyValue(sec, "DefaultValue", newValue);
            }
            else if (e.ColumnIndex == 4)//修改触发时间
            {
                object value = dataGridViewEnabledPDO.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                // The event time in sub-index 5 is already counted in ms, so it is stored without
                // scaling.
                string newValue = EDS.AnyToDecimal((string)value);
                string sec = "[" + dataGridViewEnabledPDO.Rows[e.RowIndex].Cells[0].Value.ToString() + "sub5" + "]";
                ConfigDevice.Eds.SetKeyValue(sec, "DefaultValue", newValue);
            }
            else
            {
            }

            // The list is redrawn after any edit, so the cells show what was written to the EDS.
            COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_PDOEnableConfig_PDOList(this);
        }

        private void buttonEnsure_Click(object sender, EventArgs e)
        {
            bool tip = false;
            foreach (DataGridViewRow row in dataGridViewEnabledPDO.Rows)//循环检查所有PDO是否存在Reserved,若存在则Tips
            {
                // The number before the first '-' is the type, so "252-RemoteSyn" gives 252; the
                // check covers items 241 to 253, from the Reserved entries through 253-RemoteAsyn.
                int transmissionType = Convert.ToInt32(row.Cells[2].Value.ToString().Split('-')[0]);
                if (transmissionType >= 241 && transmissionType <= 253)
                {
                    tip = true;
                }
            }

            if (tip)
            {
                if (MessageBox.Show(MultiLanguage.Language.GetString("信捷的设备暂不支持Reserved类型，确认继续？", "PELTARO device do not support Reserved type，conitnue？"), MultiLanguage.Language.GetString("确认", "Ensure"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    ConfigDevice.UpdateRegRanges(); // ***************  相当重要的EDS在收工之前必须更新游标，否则配置下去之后，dcf文件应用的就是之前老的游标了，半个月的起因啊
                    this.Close();
                    return;
                }
                else
                {
                    // On Cancel the form stays open, and register ranges are left as they were, so
                    // the user can change the types first.
                    return;
                }
            }

            ConfigDevice.UpdateRegRanges(); // ***************  相当重要的EDS在收工之前必须更新游标，否则配置下去之后，dcf文件应用的就是之前老的游标了，半个月的起因啊
            this.Close();
        }
    }
}
