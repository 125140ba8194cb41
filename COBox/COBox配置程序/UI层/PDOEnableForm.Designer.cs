namespace COBox.COBox配置程序.UI层
{
    partial class PDOEnableForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PDOEnableForm));
            this.label1 = new System.Windows.Forms.Label();
            this.dataGridViewRPDO = new System.Windows.Forms.DataGridView();
            this.ColumnRPDOIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnRPDOName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonPDOEnable = new System.Windows.Forms.Button();
            this.labelSelectedDevice = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.buttonPDODisable = new System.Windows.Forms.Button();
            this.dataGridViewEnabledPDO = new System.Windows.Forms.DataGridView();
            this.ColumnEnabledPDOIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEnabledPDOName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEnabledPDOType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColumnEnabledPDOInhibitTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEnabledPDOEventTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonEnsure = new System.Windows.Forms.Button();
            this.tabControlPDO = new System.Windows.Forms.TabControl();
            this.tabPageTPDO = new System.Windows.Forms.TabPage();
            this.dataGridViewTPDO = new System.Windows.Forms.DataGridView();
            this.ColumnTPDOIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTPDOName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageRPDO = new System.Windows.Forms.TabPage();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRPDO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEnabledPDO)).BeginInit();
            this.tabControlPDO.SuspendLayout();
            this.tabPageTPDO.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTPDO)).BeginInit();
            this.tabPageRPDO.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(224, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "启用的PDO";
            // 
            // dataGridViewRPDO
            // 
            this.dataGridViewRPDO.AllowUserToAddRows = false;
            this.dataGridViewRPDO.AllowUserToResizeRows = false;
            this.dataGridViewRPDO.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewRPDO.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewRPDO.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewRPDO.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewRPDO.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnRPDOIndex,
            this.ColumnRPDOName});
            this.dataGridViewRPDO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewRPDO.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewRPDO.Name = "dataGridViewRPDO";
            this.dataGridViewRPDO.ReadOnly = true;
            this.dataGridViewRPDO.RowHeadersVisible = false;
            this.dataGridViewRPDO.RowHeadersWidth = 25;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewRPDO.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewRPDO.RowTemplate.Height = 23;
            this.dataGridViewRPDO.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewRPDO.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewRPDO.Size = new System.Drawing.Size(186, 356);
            this.dataGridViewRPDO.TabIndex = 6;
            // 
            // ColumnRPDOIndex
            // 
            this.ColumnRPDOIndex.HeaderText = "索引";
            this.ColumnRPDOIndex.Name = "ColumnRPDOIndex";
            this.ColumnRPDOIndex.ReadOnly = true;
            this.ColumnRPDOIndex.Width = 55;
            // 
            // ColumnRPDOName
            // 
            this.ColumnRPDOName.HeaderText = "RxPDO名称";
            this.ColumnRPDOName.Name = "ColumnRPDOName";
            this.ColumnRPDOName.ReadOnly = true;
            this.ColumnRPDOName.Width = 130;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(147, 39);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = "可选的PDO";
            // 
            // buttonPDOEnable
            // 
            this.buttonPDOEnable.Location = new System.Drawing.Point(545, 25);
            this.buttonPDOEnable.Name = "buttonPDOEnable";
            this.buttonPDOEnable.Size = new System.Drawing.Size(102, 23);
            this.buttonPDOEnable.TabIndex = 8;
            this.buttonPDOEnable.Text = "启用选中PDO";
            this.buttonPDOEnable.UseVisualStyleBackColor = true;
            this.buttonPDOEnable.Click += new System.EventHandler(this.buttonPDOEnable_Click);
            // 
            // labelSelectedDevice
            // 
            this.labelSelectedDevice.AutoSize = true;
            this.labelSelectedDevice.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelSelectedDevice.Location = new System.Drawing.Point(83, 9);
            this.labelSelectedDevice.Name = "labelSelectedDevice";
            this.labelSelectedDevice.Size = new System.Drawing.Size(68, 17);
            this.labelSelectedDevice.TabIndex = 16;
            this.labelSelectedDevice.Text = "未选取设备";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 12);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 15;
            this.label5.Text = "选择设备：";
            // 
            // buttonPDODisable
            // 
            this.buttonPDODisable.Location = new System.Drawing.Point(671, 25);
            this.buttonPDODisable.Name = "buttonPDODisable";
            this.buttonPDODisable.Size = new System.Drawing.Size(102, 23);
            this.buttonPDODisable.TabIndex = 17;
            this.buttonPDODisable.Text = "禁用选中PDO";
            this.buttonPDODisable.UseVisualStyleBackColor = true;
            this.buttonPDODisable.Click += new System.EventHandler(this.buttonPDODisable_Click);
            // 
            // dataGridViewEnabledPDO
            // 
            this.dataGridViewEnabledPDO.AllowUserToAddRows = false;
            this.dataGridViewEnabledPDO.AllowUserToResizeRows = false;
            this.dataGridViewEnabledPDO.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewEnabledPDO.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewEnabledPDO.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewEnabledPDO.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewEnabledPDO.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnEnabledPDOIndex,
            this.ColumnEnabledPDOName,
            this.ColumnEnabledPDOType,
            this.ColumnEnabledPDOInhibitTime,
            this.ColumnEnabledPDOEventTime});
            this.dataGridViewEnabledPDO.Location = new System.Drawing.Point(226, 54);
            this.dataGridViewEnabledPDO.Name = "dataGridViewEnabledPDO";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewEnabledPDO.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewEnabledPDO.RowHeadersVisible = false;
            this.dataGridViewEnabledPDO.RowHeadersWidth = 25;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewEnabledPDO.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewEnabledPDO.RowTemplate.Height = 23;
            this.dataGridViewEnabledPDO.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewEnabledPDO.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEnabledPDO.Size = new System.Drawing.Size(547, 373);
            this.dataGridViewEnabledPDO.TabIndex = 20;
            this.dataGridViewEnabledPDO.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewEnabledPDO_CellEndEdit);
            // 
            // ColumnEnabledPDOIndex
            // 
            this.ColumnEnabledPDOIndex.HeaderText = "索引";
            this.ColumnEnabledPDOIndex.Name = "ColumnEnabledPDOIndex";
            this.ColumnEnabledPDOIndex.ReadOnly = true;
            this.ColumnEnabledPDOIndex.Width = 55;
            // 
            // ColumnEnabledPDOName
            // 
            this.ColumnEnabledPDOName.HeaderText = "PDO名称";
            this.ColumnEnabledPDOName.Name = "ColumnEnabledPDOName";
            this.ColumnEnabledPDOName.ReadOnly = true;
            this.ColumnEnabledPDOName.Width = 90;
            // 
            // ColumnEnabledPDOType
            // 
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ColumnEnabledPDOType.DefaultCellStyle = dataGridViewCellStyle4;
            this.ColumnEnabledPDOType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.ColumnEnabledPDOType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ColumnEnabledPDOType.HeaderText = "类型";
            this.ColumnEnabledPDOType.Items.AddRange(new object[] {
            "0-AcyclicSyn",
            "1-LoopSyn", "2-LoopSyn", "3-LoopSyn", "4-LoopSyn", "5-LoopSyn", "6-LoopSyn", "7-LoopSyn", "8-LoopSyn", "9-LoopSyn", "10-LoopSyn",
            "11-LoopSyn", "12-LoopSyn", "13-LoopSyn", "14-LoopSyn", "15-LoopSyn", "16-LoopSyn", "17-LoopSyn", "18-LoopSyn", "19-LoopSyn", "20-LoopSyn",
            "21-LoopSyn", "22-LoopSyn", "23-LoopSyn", "24-LoopSyn", "25-LoopSyn", "26-LoopSyn", "27-LoopSyn", "28-LoopSyn", "29-LoopSyn", "30-LoopSyn",
            "31-LoopSyn", "32-LoopSyn", "33-LoopSyn", "34-LoopSyn", "35-LoopSyn", "36-LoopSyn", "37-LoopSyn", "38-LoopSyn", "39-LoopSyn", "40-LoopSyn",
            "41-LoopSyn", "42-LoopSyn", "43-LoopSyn", "44-LoopSyn", "45-LoopSyn", "46-LoopSyn", "47-LoopSyn", "48-LoopSyn", "49-LoopSyn", "50-LoopSyn",
            "51-LoopSyn", "52-LoopSyn", "53-LoopSyn", "54-LoopSyn", "55-LoopSyn", "56-LoopSyn", "57-LoopSyn", "58-LoopSyn", "59-LoopSyn", "60-LoopSyn",
            "61-LoopSyn", "62-LoopSyn", "63-LoopSyn", "64-LoopSyn", "65-LoopSyn", "66-LoopSyn", "67-LoopSyn", "68-LoopSyn", "69-LoopSyn", "70-LoopSyn",
            "71-LoopSyn", "72-LoopSyn", "73-LoopSyn", "74-LoopSyn", "75-LoopSyn", "76-LoopSyn", "77-LoopSyn", "78-LoopSyn", "79-LoopSyn", "80-LoopSyn",
            "81-LoopSyn", "82-LoopSyn", "83-LoopSyn", "84-LoopSyn", "85-LoopSyn", "86-LoopSyn", "87-LoopSyn", "88-LoopSyn", "89-LoopSyn", "90-LoopSyn",
            "91-LoopSyn", "92-LoopSyn", "93-LoopSyn", "94-LoopSyn", "95-LoopSyn", "96-LoopSyn", "97-LoopSyn", "98-LoopSyn", "99-LoopSyn", "100-LoopSyn",
            "101-LoopSyn", "102-LoopSyn", "103-LoopSyn", "104-LoopSyn", "105-LoopSyn", "106-LoopSyn", "107-LoopSyn", "108-LoopSyn", "109-LoopSyn", "110-LoopSyn",
            "111-LoopSyn", "112-LoopSyn", "113-LoopSyn", "114-LoopSyn", "115-LoopSyn", "116-LoopSyn", "117-LoopSyn", "118-LoopSyn", "119-LoopSyn", "120-LoopSyn",
            "121-LoopSyn", "122-LoopSyn", "123-LoopSyn", "124-LoopSyn", "125-LoopSyn", "126-LoopSyn", "127-LoopSyn", "128-LoopSyn", "129-LoopSyn", "130-LoopSyn",
            "131-LoopSyn", "132-LoopSyn", "133-LoopSyn", "134-LoopSyn", "135-LoopSyn", "136-LoopSyn", "137-LoopSyn", "138-LoopSyn", "139-LoopSyn", "140-LoopSyn",
            "141-LoopSyn", "142-LoopSyn", "143-LoopSyn", "144-LoopSyn", "145-LoopSyn", "146-LoopSyn", "147-LoopSyn", "148-LoopSyn", "149-LoopSyn", "150-LoopSyn",
            "151-LoopSyn", "152-LoopSyn", "153-LoopSyn", "154-LoopSyn", "155-LoopSyn", "156-LoopSyn", "157-LoopSyn", "158-LoopSyn", "159-LoopSyn", "160-LoopSyn",
            "161-LoopSyn", "162-LoopSyn", "163-LoopSyn", "164-LoopSyn", "165-LoopSyn", "166-LoopSyn", "167-LoopSyn", "168-LoopSyn", "169-LoopSyn", "170-LoopSyn",
            "171-LoopSyn", "172-LoopSyn", "173-LoopSyn", "174-LoopSyn", "175-LoopSyn", "176-LoopSyn", "177-LoopSyn", "178-LoopSyn", "179-LoopSyn", "180-LoopSyn",
            "181-LoopSyn", "182-LoopSyn", "183-LoopSyn", "184-LoopSyn", "185-LoopSyn", "186-LoopSyn", "187-LoopSyn", "188-LoopSyn", "189-LoopSyn", "190-LoopSyn",
            "191-LoopSyn", "192-LoopSyn", "193-LoopSyn", "194-LoopSyn", "195-LoopSyn", "196-LoopSyn", "197-LoopSyn", "198-LoopSyn", "199-LoopSyn", "200-LoopSyn",
            "201-LoopSyn", "202-LoopSyn", "203-LoopSyn", "204-LoopSyn", "205-LoopSyn", "206-LoopSyn", "207-LoopSyn", "208-LoopSyn", "209-LoopSyn", "210-LoopSyn",
            "211-LoopSyn", "212-LoopSyn", "213-LoopSyn", "214-LoopSyn", "215-LoopSyn", "216-LoopSyn", "217-LoopSyn", "218-LoopSyn", "219-LoopSyn", "220-LoopSyn",
            "221-LoopSyn", "222-LoopSyn", "223-LoopSyn", "224-LoopSyn", "225-LoopSyn", "226-LoopSyn", "227-LoopSyn", "228-LoopSyn", "229-LoopSyn", "230-LoopSyn",
            "231-LoopSyn", "232-LoopSyn", "233-LoopSyn", "234-LoopSyn", "235-LoopSyn", "236-LoopSyn", "237-LoopSyn", "238-LoopSyn", "239-LoopSyn", "240-LoopSyn",
            "241-Reserved", "242-Reserved", "243-Reserved", "244-Reserved", "245-Reserved", "246-Reserved", "247-Reserved", "248-Reserved", "249-Reserved", "250-Reserved",
            "251-Reserved",
            "252-RemoteSyn",
            "253-RemoteAsyn",
            "254-ManufacturerAsyn",
            "255-DeviceAsyn"});
            this.ColumnEnabledPDOType.Name = "ColumnEnabledPDOType";
            this.ColumnEnabledPDOType.ReadOnly = true;
            this.ColumnEnabledPDOType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnEnabledPDOType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ColumnEnabledPDOType.Width = 170;
            // 
            // ColumnEnabledPDOInhibitTime
            // 
            dataGridViewCellStyle5.Font = new System.Drawing.Font("宋体", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ColumnEnabledPDOInhibitTime.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnEnabledPDOInhibitTime.HeaderText = "禁止时间(ms)";
            this.ColumnEnabledPDOInhibitTime.Name = "ColumnEnabledPDOInhibitTime";
            this.ColumnEnabledPDOInhibitTime.ReadOnly = true;
            this.ColumnEnabledPDOInhibitTime.Width = 110;
            // 
            // ColumnEnabledPDOEventTime
            // 
            dataGridViewCellStyle6.Font = new System.Drawing.Font("宋体", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ColumnEnabledPDOEventTime.DefaultCellStyle = dataGridViewCellStyle6;
            this.ColumnEnabledPDOEventTime.HeaderText = "触发时间(ms)";
            this.ColumnEnabledPDOEventTime.Name = "ColumnEnabledPDOEventTime";
            this.ColumnEnabledPDOEventTime.ReadOnly = true;
            this.ColumnEnabledPDOEventTime.Width = 300;
            // 
            // buttonEnsure
            // 
            this.buttonEnsure.Location = new System.Drawing.Point(671, 433);
            this.buttonEnsure.Name = "buttonEnsure";
            this.buttonEnsure.Size = new System.Drawing.Size(102, 24);
            this.buttonEnsure.TabIndex = 32;
            this.buttonEnsure.Text = "确定";
            this.buttonEnsure.UseVisualStyleBackColor = true;
            this.buttonEnsure.Click += new System.EventHandler(this.buttonEnsure_Click);
            // 
            // tabControlPDO
            // 
            this.tabControlPDO.Controls.Add(this.tabPageTPDO);
            this.tabControlPDO.Controls.Add(this.tabPageRPDO);
            this.tabControlPDO.Location = new System.Drawing.Point(12, 39);
            this.tabControlPDO.Multiline = true;
            this.tabControlPDO.Name = "tabControlPDO";
            this.tabControlPDO.SelectedIndex = 0;
            this.tabControlPDO.Size = new System.Drawing.Size(200, 388);
            this.tabControlPDO.TabIndex = 33;
            // 
            // tabPageTPDO
            // 
            this.tabPageTPDO.Controls.Add(this.dataGridViewTPDO);
            this.tabPageTPDO.Location = new System.Drawing.Point(4, 22);
            this.tabPageTPDO.Name = "tabPageTPDO";
            this.tabPageTPDO.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageTPDO.Size = new System.Drawing.Size(192, 362);
            this.tabPageTPDO.TabIndex = 1;
            this.tabPageTPDO.Text = "TxPDO";
            this.tabPageTPDO.UseVisualStyleBackColor = true;
            // 
            // dataGridViewTPDO
            // 
            this.dataGridViewTPDO.AllowUserToAddRows = false;
            this.dataGridViewTPDO.AllowUserToResizeRows = false;
            this.dataGridViewTPDO.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewTPDO.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewTPDO.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewTPDO.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewTPDO.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnTPDOIndex,
            this.ColumnTPDOName});
            this.dataGridViewTPDO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewTPDO.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewTPDO.Name = "dataGridViewTPDO";
            this.dataGridViewTPDO.ReadOnly = true;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTPDO.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.dataGridViewTPDO.RowHeadersVisible = false;
            this.dataGridViewTPDO.RowHeadersWidth = 25;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle8.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewTPDO.RowsDefaultCellStyle = dataGridViewCellStyle8;
            this.dataGridViewTPDO.RowTemplate.Height = 23;
            this.dataGridViewTPDO.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewTPDO.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewTPDO.Size = new System.Drawing.Size(186, 356);
            this.dataGridViewTPDO.TabIndex = 7;
            // 
            // ColumnTPDOIndex
            // 
            this.ColumnTPDOIndex.HeaderText = "索引";
            this.ColumnTPDOIndex.Name = "ColumnTPDOIndex";
            this.ColumnTPDOIndex.ReadOnly = true;
            this.ColumnTPDOIndex.Width = 55;
            // 
            // ColumnTPDOName
            // 
            this.ColumnTPDOName.HeaderText = "TxPDO名称";
            this.ColumnTPDOName.Name = "ColumnTPDOName";
            this.ColumnTPDOName.ReadOnly = true;
            this.ColumnTPDOName.Width = 130;
            // 
            // tabPageRPDO
            // 
            this.tabPageRPDO.Controls.Add(this.dataGridViewRPDO);
            this.tabPageRPDO.Location = new System.Drawing.Point(4, 22);
            this.tabPageRPDO.Name = "tabPageRPDO";
            this.tabPageRPDO.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageRPDO.Size = new System.Drawing.Size(192, 362);
            this.tabPageRPDO.TabIndex = 0;
            this.tabPageRPDO.Text = "RxPDO";
            this.tabPageRPDO.UseVisualStyleBackColor = true;
            // 
            // PDOEnableForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(787, 464);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tabControlPDO);
            this.Controls.Add(this.buttonEnsure);
            this.Controls.Add(this.dataGridViewEnabledPDO);
            this.Controls.Add(this.buttonPDODisable);
            this.Controls.Add(this.labelSelectedDevice);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.buttonPDOEnable);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PDOEnableForm";
            this.Text = "启用PDO";
            this.Load += new System.EventHandler(this.DeviceConfigForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRPDO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEnabledPDO)).EndInit();
            this.tabControlPDO.ResumeLayout(false);
            this.tabPageTPDO.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTPDO)).EndInit();
            this.tabPageRPDO.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.DataGridView dataGridViewRPDO;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button buttonPDOEnable;
        public System.Windows.Forms.Label labelSelectedDevice;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button buttonPDODisable;
        public System.Windows.Forms.DataGridView dataGridViewEnabledPDO;
        private System.Windows.Forms.Button buttonEnsure;
        private System.Windows.Forms.TabControl tabControlPDO;
        private System.Windows.Forms.TabPage tabPageRPDO;
        private System.Windows.Forms.TabPage tabPageTPDO;
        public System.Windows.Forms.DataGridView dataGridViewTPDO;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnRPDOIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnRPDOName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTPDOIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTPDOName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnabledPDOIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnabledPDOName;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColumnEnabledPDOType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnabledPDOInhibitTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnabledPDOEventTime;
    }
}
