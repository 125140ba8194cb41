namespace PLC
{
    partial class PLCXmpScan
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridViewDevList = new System.Windows.Forms.DataGridView();
            this.ColumnDeviceName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDeviceId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDeviceType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIpAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnNet = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnStation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelScanState = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDevList)).BeginInit();
            this.statusStrip1.SuspendLayout();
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
            this.ColumnIpAddress,
            this.ColumnNet,
            this.ColumnStation});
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
            this.dataGridViewDevList.Size = new System.Drawing.Size(653, 196);
            this.dataGridViewDevList.TabIndex = 30;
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
            // ColumnNet
            // 
            this.ColumnNet.HeaderText = "网络号";
            this.ColumnNet.Name = "ColumnNet";
            this.ColumnNet.ReadOnly = true;
            // 
            // ColumnStation
            // 
            this.ColumnStation.HeaderText = "站点号";
            this.ColumnStation.Name = "ColumnStation";
            this.ColumnStation.ReadOnly = true;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelScanState});
            this.statusStrip1.Location = new System.Drawing.Point(0, 196);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(653, 22);
            this.statusStrip1.TabIndex = 31;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabelScanState
            // 
            this.toolStripStatusLabelScanState.ForeColor = System.Drawing.Color.DarkGoldenrod;
            this.toolStripStatusLabelScanState.Name = "toolStripStatusLabelScanState";
            this.toolStripStatusLabelScanState.Size = new System.Drawing.Size(79, 17);
            this.toolStripStatusLabelScanState.Text = "扫描中...  0%";
            // 
            // PLCXmpScan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(653, 218);
            this.Controls.Add(this.dataGridViewDevList);
            this.Controls.Add(this.statusStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PLCXmpScan";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "扫描-设备列表(双击设备建立连接)";
            this.Load += new System.EventHandler(this.PLCXmpScan_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDevList)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.DataGridView dataGridViewDevList;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelScanState;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDeviceName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDeviceId;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDeviceType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIpAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnNet;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnStation;
    }
}
