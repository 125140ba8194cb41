/*
 * Object link window. The left column shows the master's RPDO and TPDO objects. The right column
 * has a combo box for choosing a slave, and that slave's TPDO and RPDO grids. Choosing a slave by
 * name sets DeviceS, which keeps only the node ID and starts the refresh code. DeviceM is computed
 * again from Bus on every read.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using COBox.COBox配置程序.数据层;
using WeifenLuo.WinFormsUI.Docking;

namespace COBox.COBox配置程序.UI层
{
    /// <summary>
    /// 对象链接专家窗口：主站可映射对象及其链接，所选从站的PDO及其映射对象
    /// </summary>
    public class ObjLinkForm : DockContent
    {
        public CanBus Bus;

        /// <summary>
        /// 总线上的主站
        /// </summary>
        public Device DeviceM
        {
            // Returns the first device flagged as master, in dictionary order. Returns null when
            // Bus is unset or no device is a master.
            get { return Bus?.Devices.Values.FirstOrDefault(d => d.IsMaster); }
        }

        /// <summary>
        /// 所选从站，设置后刷新从站表格
        /// </summary>
        public Device DeviceS
        {
            get
            {
                // Only the node ID is kept, so a slave no longer on the bus reads as null. The
                // catch also turns an unset Bus into null, and node ID 0 gives null unless a
                // device has that ID.
                try
                {
                    return Bus.Devices[deviceS_NodeId];
                }
                catch//设备已经不存在
                {
                    return null;
                }
            }
            set
            {
                if (value == null)
                {
                    deviceS_NodeId = 0;
                    // Clearing text that was not empty raises TextChanged. Its handler sets
                    // DeviceS again from the empty name before this setter finishes.
                    comboBoxDeviceList_B.Text = "";
                }
                else
                {
                    deviceS_NodeId = value.NodeID;
                }
                // Runs on every assignment, even when the same device is set again.
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_DeviceSChanged();
            }
        }

        /// <summary>
        /// 0 is used for "no slave selected".
        /// </summary>
        byte deviceS_NodeId = 0;

        public Label labelDevice_A = new Label();
        public ComboBox comboBoxDeviceList_B = new ComboBox();
        public DataGridView dataGridViewRpdoObjsA = NewGrid("Index", "Sub", "Size", "Name", "Link");
        public DataGridView dataGridViewTpdoObjsA = NewGrid("Index", "Sub", "Size", "Name", "Link");
        public DataGridView dataGridViewRpdoObjsB = NewGrid("", "", "RPDO", "Sub", "Size", "Name");
        public DataGridView dataGridViewTpdoObjsB = NewGrid("", "", "TPDO", "Sub", "Size", "Name");
        public ContextMenuStrip contextMenuStripRightClickPdo = new ContextMenuStrip();

        public ObjLinkForm()
        {
            Text = "Object Link";
            Width = 900;
            Height = 600;
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            labelDevice_A.AutoSize = true;
            comboBoxDeviceList_B.TextChanged += comboBoxDeviceList_B_TextChanged;
            table.Controls.Add(labelDevice_A, 0, 0);
            table.Controls.Add(comboBoxDeviceList_B, 1, 0);
            // Master RPDO objects sit beside slave TPDOs, and master TPDO objects sit beside slave
            // RPDOs. Each row therefore pairs the two opposite directions that GetLinkPdo can
            // link.
            table.Controls.Add(dataGridViewRpdoObjsA, 0, 1);
            table.Controls.Add(dataGridViewTpdoObjsB, 1, 1);
            table.Controls.Add(dataGridViewTpdoObjsA, 0, 2);
            table.Controls.Add(dataGridViewRpdoObjsB, 1, 2);
            Controls.Add(table);
        }

        private void comboBoxDeviceList_B_TextChanged(object sender, EventArgs e)
        {
            // GetDeviceByUIName receives both the combo text and its Tag, and its result, possibly
            // null, becomes the selected slave.
            DeviceS = COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.GetDeviceByUIName(comboBoxDeviceList_B.Text, comboBoxDeviceList_B.Tag);
        }

        /// <summary>
        /// 只读表格，每个标题一列
        /// </summary>
        internal static DataGridView NewGrid(params string[] headers)
        {
            // Also used by ObjMapForm. The grid is read-only, with full-row selection, no row
            // headers and no blank new row, and every column is 60 pixels wide.
            DataGridView dgv = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, ReadOnly = true, RowHeadersVisible = false };
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            foreach (string header in headers)
            {
                dgv.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = header, Width = 60 });
            }
            return dgv;
        }
    }
}
