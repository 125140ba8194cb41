/*
 * Shows a dialog that finds devices by UDP scan and lets the user pick one IP address. On load, it
 * asks UdpScan for the network adapters, scans each adapter by its IP and MAC, merges the results
 * by device id and fills the grid. Double-clicking a data cell puts that row's IP in Tag and
 * closes the form with OK, so the caller reads Tag once ShowDialog returns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bus_UdpScan;

namespace PLC
{
	public class PLCUdpScan : System.Windows.Forms.Form
	{
		public DataGridView dataGridViewDevList;
		private DataGridViewTextBoxColumn ColumnDeviceName;
		private DataGridViewTextBoxColumn ColumnDeviceId;
		private DataGridViewTextBoxColumn ColumnDeviceType;
		private DataGridViewTextBoxColumn ColumnIpAddress;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public PLCUdpScan()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
        private void PLCUdpScan_Load(object sender, EventArgs e)
        {
            Dictionary<string, DeviceInfo> allDeviceMap = new Dictionary<string, DeviceInfo>();
            Dictionary<string, NetAdapterInfo> NetAdapterMap = UdpScan.GetAdapterMap();

            foreach (string key in NetAdapterMap.Keys)
            {
                Dictionary<string, DeviceInfo> devMap = UdpScan.Scan(NetAdapterMap[key].Ip, NetAdapterMap[key].Mac);
                foreach (string id in devMap.Keys)
                {
                    // A device seen through more than one adapter keeps the entry from the first
                    // adapter that found it, so each id appears as only one row.
                    if (!allDeviceMap.ContainsKey(id))
                        allDeviceMap[id] = devMap[id];
                }
            }
            foreach (DeviceInfo info in allDeviceMap.Values)
            {
                int index = dataGridViewDevList.Rows.Add();
                dataGridViewDevList.Rows[index].Cells[0].Value = info.DeviceName;
                dataGridViewDevList.Rows[index].Cells[1].Value = info.DeviceId;
                // The model column joins three fields with hyphens, e.g. type 1, serial 2 and
                // model 3 give "1-2-3".
                dataGridViewDevList.Rows[index].Cells[2].Value = info.DeviceType.ToString() + "-" + info.DeviceSerial.ToString() + "-" + info.DeviceModel.ToString();
                dataGridViewDevList.Rows[index].Cells[3].Value = info.DeviceIp;
            }
        }
		//双击入选
        private void DataGridViewDevList_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // An index of -1 means a header cell was clicked, which holds no device to select.
            if (e.ColumnIndex == -1 || e.RowIndex == -1) return;
            // Column 3 is the IP column filled in the Load handler.
            this.Tag = dataGridViewDevList.Rows[e.RowIndex].Cells[3].Value.ToString();
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Components may still be null if the designer added no components.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.dataGridViewDevList = new System.Windows.Forms.DataGridView();
			this.ColumnDeviceName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnDeviceId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnDeviceType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnIpAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)this.dataGridViewDevList).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridViewDevList
			// 
			this.dataGridViewDevList.AllowUserToAddRows = false;
			this.dataGridViewDevList.AllowUserToDeleteRows = false;
			this.dataGridViewDevList.AllowUserToResizeColumns = false;
			this.dataGridViewDevList.AllowUserToResizeRows = false;
			this.dataGridViewDevList.BackgroundColor = System.Drawing.Color.White;
			this.dataGridViewDevList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dataGridViewDevList.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			this.dataGridViewDevList.ColumnHeadersHeight = 19;
			this.dataGridViewDevList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.dataGridViewDevList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
																										this.ColumnDeviceName,
																										this.ColumnDeviceId,
																										this.ColumnDeviceType,
																										this.ColumnIpAddress});
			this.dataGridViewDevList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridViewDevList.Location = new System.Drawing.Point(0, 0);
			this.dataGridViewDevList.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
			this.dataGridViewDevList.Name = "dataGridViewDevList";
			this.dataGridViewDevList.ReadOnly = true;
			this.dataGridViewDevList.RowHeadersVisible = false;
			this.dataGridViewDevList.RowHeadersWidth = 25;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewDevList.RowsDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridViewDevList.RowTemplate.Height = 19;
			this.dataGridViewDevList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.dataGridViewDevList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewDevList.Size = new System.Drawing.Size(453, 203);
			this.dataGridViewDevList.TabIndex = 31;
			this.dataGridViewDevList.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DataGridViewDevList_CellMouseDoubleClick);
			// 
			// ColumnDeviceName
			// 
			this.ColumnDeviceName.HeaderText = "设备名";
			this.ColumnDeviceName.Name = "ColumnDeviceName";
			this.ColumnDeviceName.ReadOnly = true;
			// 
			// ColumnDeviceId
			// 
			this.ColumnDeviceId.HeaderText = "设备ID";
			this.ColumnDeviceId.Name = "ColumnDeviceId";
			this.ColumnDeviceId.ReadOnly = true;
			this.ColumnDeviceId.Width = 150;
			// 
			// ColumnDeviceType
			// 
			this.ColumnDeviceType.HeaderText = "机型";
			this.ColumnDeviceType.Name = "ColumnDeviceType";
			this.ColumnDeviceType.ReadOnly = true;
			// 
			// ColumnIpAddress
			// 
			this.ColumnIpAddress.HeaderText = "IP地址";
			this.ColumnIpAddress.Name = "ColumnIpAddress";
			this.ColumnIpAddress.ReadOnly = true;
			// 
			// PLCUdpScan
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(453, 203);
			this.Controls.Add(this.dataGridViewDevList);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "PLCUdpScan";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "PLC扫描（双击设备填入IP）";
			this.Load += new System.EventHandler(this.PLCUdpScan_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewDevList)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
