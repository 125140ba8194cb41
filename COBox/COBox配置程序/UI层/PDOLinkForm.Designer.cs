namespace COBox.COBox配置程序.UI层
{
    partial class PDOLinkForm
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PDOLinkForm));
            this.comboBoxDeviceList_A = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dataGridViewTPDO_A = new System.Windows.Forms.DataGridView();
            this.ColumnEnabledTPDOIndex_A = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEnabledTPDOName_A = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEnabledTPDOCobId_A = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEnabledTPDOLinkState_A = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewRPDO_A = new System.Windows.Forms.DataGridView();
            this.ColumnEnabledRPDOIndex_A = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEnabledRPDOName_A = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEnabledRPDOCobId_A = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEnabledRPDOLinkState_A = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewRPDO_B = new System.Windows.Forms.DataGridView();
            this.ColumnEnabledRPDOIndex_B = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEnabledRPDOName_B = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEnabledRPDOCobId_B = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEnabledRPDOLinkState_B = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTPDO_B = new System.Windows.Forms.DataGridView();
            this.ColumnEnabledTPDOIndex_B = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEnabledTPDOName_B = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEnabledTPDOCobId_B = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEnabledTPDOLinkState_B = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewPDOLinkShow = new System.Windows.Forms.DataGridView();
            this.ColumnPDOName_A = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnPDOName_B = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnPDOLinkCobid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonEnablePdo_A = new System.Windows.Forms.Button();
            this.buttonMapConfig_A = new System.Windows.Forms.Button();
            this.buttonEnablePdo_B = new System.Windows.Forms.Button();
            this.buttonMapConfig_B = new System.Windows.Forms.Button();
            this.dataGridViewPDOObjs_A = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewPDOObjs_B = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonKillLink = new System.Windows.Forms.Button();
            this.buttonAddLink = new System.Windows.Forms.Button();
            this.LabelSizeA = new System.Windows.Forms.Label();
            this.LabelSizeB = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxDeviceList_B = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTPDO_A)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRPDO_A)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRPDO_B)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTPDO_B)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPDOLinkShow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPDOObjs_A)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPDOObjs_B)).BeginInit();
            this.SuspendLayout();
            // 
            // comboBoxDeviceList_A
            // 
            this.comboBoxDeviceList_A.BackColor = System.Drawing.Color.White;
            this.comboBoxDeviceList_A.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxDeviceList_A.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.comboBoxDeviceList_A.FormattingEnabled = true;
            this.comboBoxDeviceList_A.Location = new System.Drawing.Point(60, 6);
            this.comboBoxDeviceList_A.Name = "comboBoxDeviceList_A";
            this.comboBoxDeviceList_A.Size = new System.Drawing.Size(180, 23);
            this.comboBoxDeviceList_A.TabIndex = 7;
            this.comboBoxDeviceList_A.TextChanged += new System.EventHandler(this.comboBoxDeviceList_A_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 12);
            this.label1.TabIndex = 8;
            this.label1.Text = "设备A：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(625, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 12);
            this.label2.TabIndex = 9;
            this.label2.Text = "设备B：";
            // 
            // dataGridViewTPDO_A
            // 
            this.dataGridViewTPDO_A.AllowUserToAddRows = false;
            this.dataGridViewTPDO_A.AllowUserToResizeRows = false;
            this.dataGridViewTPDO_A.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewTPDO_A.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewTPDO_A.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewTPDO_A.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewTPDO_A.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnEnabledTPDOIndex_A,
            this.ColumnEnabledTPDOName_A,
            this.ColumnEnabledTPDOCobId_A,
            this.ColumnEnabledTPDOLinkState_A});
            this.dataGridViewTPDO_A.Location = new System.Drawing.Point(9, 65);
            this.dataGridViewTPDO_A.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.dataGridViewTPDO_A.Name = "dataGridViewTPDO_A";
            this.dataGridViewTPDO_A.RowHeadersVisible = false;
            this.dataGridViewTPDO_A.RowHeadersWidth = 25;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewTPDO_A.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewTPDO_A.RowTemplate.Height = 23;
            this.dataGridViewTPDO_A.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewTPDO_A.Size = new System.Drawing.Size(344, 250);
            this.dataGridViewTPDO_A.TabIndex = 21;
            this.dataGridViewTPDO_A.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewTPDO_A_CellClick);
            this.dataGridViewTPDO_A.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewTPDO_A_CellEndEdit);
            this.dataGridViewTPDO_A.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewTPDO_A_CellMouseDoubleClick);
            // 
            // ColumnEnabledTPDOIndex_A
            // 
            this.ColumnEnabledTPDOIndex_A.HeaderText = "索引";
            this.ColumnEnabledTPDOIndex_A.Name = "ColumnEnabledTPDOIndex_A";
            this.ColumnEnabledTPDOIndex_A.ReadOnly = true;
            this.ColumnEnabledTPDOIndex_A.Width = 55;
            // 
            // ColumnEnabledTPDOName_A
            // 
            this.ColumnEnabledTPDOName_A.HeaderText = "TPDO名称";
            this.ColumnEnabledTPDOName_A.Name = "ColumnEnabledTPDOName_A";
            this.ColumnEnabledTPDOName_A.ReadOnly = true;
            this.ColumnEnabledTPDOName_A.Width = 130;
            // 
            // ColumnEnabledTPDOCobId_A
            // 
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ColumnEnabledTPDOCobId_A.DefaultCellStyle = dataGridViewCellStyle2;
            this.ColumnEnabledTPDOCobId_A.HeaderText = "Cob-Id";
            this.ColumnEnabledTPDOCobId_A.Name = "ColumnEnabledTPDOCobId_A";
            this.ColumnEnabledTPDOCobId_A.ReadOnly = true;
            this.ColumnEnabledTPDOCobId_A.Width = 55;
            // 
            // ColumnEnabledTPDOLinkState_A
            // 
            this.ColumnEnabledTPDOLinkState_A.HeaderText = "连接状态";
            this.ColumnEnabledTPDOLinkState_A.Name = "ColumnEnabledTPDOLinkState_A";
            this.ColumnEnabledTPDOLinkState_A.ReadOnly = true;
            // 
            // dataGridViewRPDO_A
            // 
            this.dataGridViewRPDO_A.AllowUserToAddRows = false;
            this.dataGridViewRPDO_A.AllowUserToResizeRows = false;
            this.dataGridViewRPDO_A.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewRPDO_A.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewRPDO_A.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewRPDO_A.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewRPDO_A.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnEnabledRPDOIndex_A,
            this.ColumnEnabledRPDOName_A,
            this.ColumnEnabledRPDOCobId_A,
            this.ColumnEnabledRPDOLinkState_A});
            this.dataGridViewRPDO_A.Location = new System.Drawing.Point(9, 320);
            this.dataGridViewRPDO_A.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridViewRPDO_A.Name = "dataGridViewRPDO_A";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewRPDO_A.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewRPDO_A.RowHeadersVisible = false;
            this.dataGridViewRPDO_A.RowHeadersWidth = 25;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.PaleGoldenrod;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewRPDO_A.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewRPDO_A.RowTemplate.Height = 23;
            this.dataGridViewRPDO_A.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewRPDO_A.Size = new System.Drawing.Size(344, 250);
            this.dataGridViewRPDO_A.TabIndex = 23;
            this.dataGridViewRPDO_A.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewRPDO_A_CellClick);
            this.dataGridViewRPDO_A.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewRPDO_A_CellEndEdit);
            this.dataGridViewRPDO_A.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewRPDO_A_CellMouseDoubleClick);
            // 
            // ColumnEnabledRPDOIndex_A
            // 
            this.ColumnEnabledRPDOIndex_A.HeaderText = "索引";
            this.ColumnEnabledRPDOIndex_A.Name = "ColumnEnabledRPDOIndex_A";
            this.ColumnEnabledRPDOIndex_A.ReadOnly = true;
            this.ColumnEnabledRPDOIndex_A.Width = 55;
            // 
            // ColumnEnabledRPDOName_A
            // 
            this.ColumnEnabledRPDOName_A.HeaderText = "RPDO名称";
            this.ColumnEnabledRPDOName_A.Name = "ColumnEnabledRPDOName_A";
            this.ColumnEnabledRPDOName_A.ReadOnly = true;
            this.ColumnEnabledRPDOName_A.Width = 130;
            // 
            // ColumnEnabledRPDOCobId_A
            // 
            dataGridViewCellStyle5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ColumnEnabledRPDOCobId_A.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnEnabledRPDOCobId_A.HeaderText = "Cob-Id";
            this.ColumnEnabledRPDOCobId_A.Name = "ColumnEnabledRPDOCobId_A";
            this.ColumnEnabledRPDOCobId_A.ReadOnly = true;
            this.ColumnEnabledRPDOCobId_A.Width = 55;
            // 
            // ColumnEnabledRPDOLinkState_A
            // 
            this.ColumnEnabledRPDOLinkState_A.HeaderText = "连接状态";
            this.ColumnEnabledRPDOLinkState_A.Name = "ColumnEnabledRPDOLinkState_A";
            this.ColumnEnabledRPDOLinkState_A.ReadOnly = true;
            // 
            // dataGridViewRPDO_B
            // 
            this.dataGridViewRPDO_B.AllowUserToAddRows = false;
            this.dataGridViewRPDO_B.AllowUserToResizeRows = false;
            this.dataGridViewRPDO_B.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewRPDO_B.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewRPDO_B.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewRPDO_B.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewRPDO_B.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnEnabledRPDOIndex_B,
            this.ColumnEnabledRPDOName_B,
            this.ColumnEnabledRPDOCobId_B,
            this.ColumnEnabledRPDOLinkState_B});
            this.dataGridViewRPDO_B.Location = new System.Drawing.Point(627, 65);
            this.dataGridViewRPDO_B.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.dataGridViewRPDO_B.Name = "dataGridViewRPDO_B";
            this.dataGridViewRPDO_B.ReadOnly = true;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewRPDO_B.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.dataGridViewRPDO_B.RowHeadersVisible = false;
            this.dataGridViewRPDO_B.RowHeadersWidth = 25;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewRPDO_B.RowsDefaultCellStyle = dataGridViewCellStyle7;
            this.dataGridViewRPDO_B.RowTemplate.Height = 23;
            this.dataGridViewRPDO_B.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewRPDO_B.Size = new System.Drawing.Size(344, 250);
            this.dataGridViewRPDO_B.TabIndex = 25;
            this.dataGridViewRPDO_B.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewRPDO_B_CellClick);
            this.dataGridViewRPDO_B.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewRPDO_B_CellMouseDoubleClick);
            // 
            // ColumnEnabledRPDOIndex_B
            // 
            this.ColumnEnabledRPDOIndex_B.HeaderText = "索引";
            this.ColumnEnabledRPDOIndex_B.Name = "ColumnEnabledRPDOIndex_B";
            this.ColumnEnabledRPDOIndex_B.ReadOnly = true;
            this.ColumnEnabledRPDOIndex_B.Width = 55;
            // 
            // ColumnEnabledRPDOName_B
            // 
            this.ColumnEnabledRPDOName_B.HeaderText = "RPDO名称";
            this.ColumnEnabledRPDOName_B.Name = "ColumnEnabledRPDOName_B";
            this.ColumnEnabledRPDOName_B.ReadOnly = true;
            this.ColumnEnabledRPDOName_B.Width = 130;
            // 
            // ColumnEnabledRPDOCobId_B
            // 
            this.ColumnEnabledRPDOCobId_B.HeaderText = "Cob-Id";
            this.ColumnEnabledRPDOCobId_B.Name = "ColumnEnabledRPDOCobId_B";
            this.ColumnEnabledRPDOCobId_B.ReadOnly = true;
            this.ColumnEnabledRPDOCobId_B.Width = 55;
            // 
            // ColumnEnabledRPDOLinkState_B
            // 
            this.ColumnEnabledRPDOLinkState_B.HeaderText = "连接状态";
            this.ColumnEnabledRPDOLinkState_B.Name = "ColumnEnabledRPDOLinkState_B";
            this.ColumnEnabledRPDOLinkState_B.ReadOnly = true;
            // 
            // dataGridViewTPDO_B
            // 
            this.dataGridViewTPDO_B.AllowUserToAddRows = false;
            this.dataGridViewTPDO_B.AllowUserToResizeRows = false;
            this.dataGridViewTPDO_B.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewTPDO_B.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewTPDO_B.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewTPDO_B.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewTPDO_B.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnEnabledTPDOIndex_B,
            this.ColumnEnabledTPDOName_B,
            this.ColumnEnabledTPDOCobId_B,
            this.ColumnEnabledTPDOLinkState_B});
            this.dataGridViewTPDO_B.Location = new System.Drawing.Point(627, 320);
            this.dataGridViewTPDO_B.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridViewTPDO_B.Name = "dataGridViewTPDO_B";
            this.dataGridViewTPDO_B.ReadOnly = true;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTPDO_B.RowHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.dataGridViewTPDO_B.RowHeadersVisible = false;
            this.dataGridViewTPDO_B.RowHeadersWidth = 25;
            dataGridViewCellStyle9.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle9.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.PaleGoldenrod;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewTPDO_B.RowsDefaultCellStyle = dataGridViewCellStyle9;
            this.dataGridViewTPDO_B.RowTemplate.Height = 23;
            this.dataGridViewTPDO_B.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewTPDO_B.Size = new System.Drawing.Size(344, 250);
            this.dataGridViewTPDO_B.TabIndex = 24;
            this.dataGridViewTPDO_B.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewTPDO_B_CellClick);
            this.dataGridViewTPDO_B.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewTPDO_B_CellMouseDoubleClick);
            // 
            // ColumnEnabledTPDOIndex_B
            // 
            this.ColumnEnabledTPDOIndex_B.HeaderText = "索引";
            this.ColumnEnabledTPDOIndex_B.Name = "ColumnEnabledTPDOIndex_B";
            this.ColumnEnabledTPDOIndex_B.ReadOnly = true;
            this.ColumnEnabledTPDOIndex_B.Width = 55;
            // 
            // ColumnEnabledTPDOName_B
            // 
            this.ColumnEnabledTPDOName_B.HeaderText = "TPDO名称";
            this.ColumnEnabledTPDOName_B.Name = "ColumnEnabledTPDOName_B";
            this.ColumnEnabledTPDOName_B.ReadOnly = true;
            this.ColumnEnabledTPDOName_B.Width = 130;
            // 
            // ColumnEnabledTPDOCobId_B
            // 
            this.ColumnEnabledTPDOCobId_B.HeaderText = "Cob-Id";
            this.ColumnEnabledTPDOCobId_B.Name = "ColumnEnabledTPDOCobId_B";
            this.ColumnEnabledTPDOCobId_B.ReadOnly = true;
            this.ColumnEnabledTPDOCobId_B.Width = 55;
            // 
            // ColumnEnabledTPDOLinkState_B
            // 
            this.ColumnEnabledTPDOLinkState_B.HeaderText = "连接状态";
            this.ColumnEnabledTPDOLinkState_B.Name = "ColumnEnabledTPDOLinkState_B";
            this.ColumnEnabledTPDOLinkState_B.ReadOnly = true;
            // 
            // dataGridViewPDOLinkShow
            // 
            this.dataGridViewPDOLinkShow.AllowUserToAddRows = false;
            this.dataGridViewPDOLinkShow.AllowUserToResizeRows = false;
            this.dataGridViewPDOLinkShow.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewPDOLinkShow.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewPDOLinkShow.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewPDOLinkShow.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPDOLinkShow.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnPDOName_A,
            this.ColumnPDOName_B,
            this.ColumnPDOLinkCobid});
            this.dataGridViewPDOLinkShow.Location = new System.Drawing.Point(359, 372);
            this.dataGridViewPDOLinkShow.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridViewPDOLinkShow.Name = "dataGridViewPDOLinkShow";
            this.dataGridViewPDOLinkShow.ReadOnly = true;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewPDOLinkShow.RowHeadersDefaultCellStyle = dataGridViewCellStyle10;
            this.dataGridViewPDOLinkShow.RowHeadersVisible = false;
            this.dataGridViewPDOLinkShow.RowHeadersWidth = 25;
            dataGridViewCellStyle11.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle11.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.Color.Silver;
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewPDOLinkShow.RowsDefaultCellStyle = dataGridViewCellStyle11;
            this.dataGridViewPDOLinkShow.RowTemplate.Height = 23;
            this.dataGridViewPDOLinkShow.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewPDOLinkShow.Size = new System.Drawing.Size(261, 198);
            this.dataGridViewPDOLinkShow.TabIndex = 26;
            this.dataGridViewPDOLinkShow.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewPDOLinkShow_CellClick);
            this.dataGridViewPDOLinkShow.SelectionChanged += new System.EventHandler(this.dataGridViewPDOLinkShow_SelectionChanged);
            // 
            // ColumnPDOName_A
            // 
            this.ColumnPDOName_A.HeaderText = "设备A PDO";
            this.ColumnPDOName_A.Name = "ColumnPDOName_A";
            this.ColumnPDOName_A.ReadOnly = true;
            // 
            // ColumnPDOName_B
            // 
            this.ColumnPDOName_B.HeaderText = "设备B PDO";
            this.ColumnPDOName_B.Name = "ColumnPDOName_B";
            this.ColumnPDOName_B.ReadOnly = true;
            // 
            // ColumnPDOLinkCobid
            // 
            this.ColumnPDOLinkCobid.HeaderText = "Cob-Id";
            this.ColumnPDOLinkCobid.Name = "ColumnPDOLinkCobid";
            this.ColumnPDOLinkCobid.ReadOnly = true;
            this.ColumnPDOLinkCobid.Width = 55;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(357, 355);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(71, 12);
            this.label4.TabIndex = 29;
            this.label4.Text = "已连接的PDO";
            // 
            // buttonEnablePdo_A
            // 
            this.buttonEnablePdo_A.BackColor = System.Drawing.Color.Transparent;
            this.buttonEnablePdo_A.Location = new System.Drawing.Point(9, 38);
            this.buttonEnablePdo_A.Name = "buttonEnablePdo_A";
            this.buttonEnablePdo_A.Size = new System.Drawing.Size(75, 23);
            this.buttonEnablePdo_A.TabIndex = 34;
            this.buttonEnablePdo_A.Text = "启用PDO";
            this.buttonEnablePdo_A.UseVisualStyleBackColor = false;
            this.buttonEnablePdo_A.Click += new System.EventHandler(this.buttonEnablePdo_A_Click);
            // 
            // buttonMapConfig_A
            // 
            this.buttonMapConfig_A.BackColor = System.Drawing.Color.Transparent;
            this.buttonMapConfig_A.Location = new System.Drawing.Point(106, 38);
            this.buttonMapConfig_A.Name = "buttonMapConfig_A";
            this.buttonMapConfig_A.Size = new System.Drawing.Size(75, 23);
            this.buttonMapConfig_A.TabIndex = 35;
            this.buttonMapConfig_A.Text = "对象映射";
            this.buttonMapConfig_A.UseVisualStyleBackColor = false;
            this.buttonMapConfig_A.Click += new System.EventHandler(this.buttonMapConfig_A_Click);
            // 
            // buttonEnablePdo_B
            // 
            this.buttonEnablePdo_B.BackColor = System.Drawing.Color.Transparent;
            this.buttonEnablePdo_B.Location = new System.Drawing.Point(627, 38);
            this.buttonEnablePdo_B.Name = "buttonEnablePdo_B";
            this.buttonEnablePdo_B.Size = new System.Drawing.Size(75, 23);
            this.buttonEnablePdo_B.TabIndex = 36;
            this.buttonEnablePdo_B.Text = "启用PDO";
            this.buttonEnablePdo_B.UseVisualStyleBackColor = false;
            this.buttonEnablePdo_B.Click += new System.EventHandler(this.buttonEnablePdo_B_Click);
            // 
            // buttonMapConfig_B
            // 
            this.buttonMapConfig_B.BackColor = System.Drawing.Color.Transparent;
            this.buttonMapConfig_B.Location = new System.Drawing.Point(725, 38);
            this.buttonMapConfig_B.Name = "buttonMapConfig_B";
            this.buttonMapConfig_B.Size = new System.Drawing.Size(75, 23);
            this.buttonMapConfig_B.TabIndex = 37;
            this.buttonMapConfig_B.Text = "对象映射";
            this.buttonMapConfig_B.UseVisualStyleBackColor = false;
            this.buttonMapConfig_B.Click += new System.EventHandler(this.buttonMapConfig_B_Click);
            // 
            // dataGridViewPDOObjs_A
            // 
            this.dataGridViewPDOObjs_A.AllowUserToAddRows = false;
            this.dataGridViewPDOObjs_A.AllowUserToResizeColumns = false;
            this.dataGridViewPDOObjs_A.AllowUserToResizeRows = false;
            this.dataGridViewPDOObjs_A.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewPDOObjs_A.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewPDOObjs_A.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewPDOObjs_A.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPDOObjs_A.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn3});
            this.dataGridViewPDOObjs_A.Location = new System.Drawing.Point(375, 65);
            this.dataGridViewPDOObjs_A.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.dataGridViewPDOObjs_A.Name = "dataGridViewPDOObjs_A";
            this.dataGridViewPDOObjs_A.ReadOnly = true;
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewPDOObjs_A.RowHeadersDefaultCellStyle = dataGridViewCellStyle12;
            this.dataGridViewPDOObjs_A.RowHeadersVisible = false;
            this.dataGridViewPDOObjs_A.RowHeadersWidth = 25;
            dataGridViewCellStyle13.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle13.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.Color.Silver;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewPDOObjs_A.RowsDefaultCellStyle = dataGridViewCellStyle13;
            this.dataGridViewPDOObjs_A.RowTemplate.Height = 23;
            this.dataGridViewPDOObjs_A.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewPDOObjs_A.Size = new System.Drawing.Size(105, 250);
            this.dataGridViewPDOObjs_A.TabIndex = 38;
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewCellStyle14.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle14;
            this.dataGridViewTextBoxColumn3.HeaderText = "对象";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // dataGridViewPDOObjs_B
            // 
            this.dataGridViewPDOObjs_B.AllowUserToAddRows = false;
            this.dataGridViewPDOObjs_B.AllowUserToResizeColumns = false;
            this.dataGridViewPDOObjs_B.AllowUserToResizeRows = false;
            this.dataGridViewPDOObjs_B.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewPDOObjs_B.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewPDOObjs_B.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewPDOObjs_B.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPDOObjs_B.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn2});
            this.dataGridViewPDOObjs_B.Location = new System.Drawing.Point(500, 65);
            this.dataGridViewPDOObjs_B.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.dataGridViewPDOObjs_B.Name = "dataGridViewPDOObjs_B";
            this.dataGridViewPDOObjs_B.ReadOnly = true;
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle15.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle15.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle15.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle15.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle15.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle15.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewPDOObjs_B.RowHeadersDefaultCellStyle = dataGridViewCellStyle15;
            this.dataGridViewPDOObjs_B.RowHeadersVisible = false;
            this.dataGridViewPDOObjs_B.RowHeadersWidth = 25;
            dataGridViewCellStyle16.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle16.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle16.SelectionBackColor = System.Drawing.Color.Silver;
            dataGridViewCellStyle16.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewPDOObjs_B.RowsDefaultCellStyle = dataGridViewCellStyle16;
            this.dataGridViewPDOObjs_B.RowTemplate.Height = 23;
            this.dataGridViewPDOObjs_B.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewPDOObjs_B.Size = new System.Drawing.Size(105, 250);
            this.dataGridViewPDOObjs_B.TabIndex = 39;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewCellStyle17.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle17;
            this.dataGridViewTextBoxColumn2.HeaderText = "对象";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // buttonKillLink
            // 
            this.buttonKillLink.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold);
            this.buttonKillLink.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonKillLink.Location = new System.Drawing.Point(516, 322);
            this.buttonKillLink.Name = "buttonKillLink";
            this.buttonKillLink.Size = new System.Drawing.Size(72, 25);
            this.buttonKillLink.TabIndex = 42;
            this.buttonKillLink.Text = "删除连接";
            this.buttonKillLink.UseVisualStyleBackColor = true;
            this.buttonKillLink.Click += new System.EventHandler(this.buttonKillLink_Click);
            // 
            // buttonAddLink
            // 
            this.buttonAddLink.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.buttonAddLink.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonAddLink.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonAddLink.Location = new System.Drawing.Point(391, 322);
            this.buttonAddLink.Name = "buttonAddLink";
            this.buttonAddLink.Size = new System.Drawing.Size(72, 25);
            this.buttonAddLink.TabIndex = 43;
            this.buttonAddLink.Text = "建立连接";
            this.buttonAddLink.UseVisualStyleBackColor = true;
            this.buttonAddLink.Click += new System.EventHandler(this.buttonAddLink_Click);
            // 
            // LabelSizeA
            // 
            this.LabelSizeA.AutoSize = true;
            this.LabelSizeA.Location = new System.Drawing.Point(417, 43);
            this.LabelSizeA.Name = "LabelSizeA";
            this.LabelSizeA.Size = new System.Drawing.Size(11, 12);
            this.LabelSizeA.TabIndex = 44;
            this.LabelSizeA.Text = "-";
            // 
            // LabelSizeB
            // 
            this.LabelSizeB.AutoSize = true;
            this.LabelSizeB.Location = new System.Drawing.Point(532, 43);
            this.LabelSizeB.Name = "LabelSizeB";
            this.LabelSizeB.Size = new System.Drawing.Size(11, 12);
            this.LabelSizeB.TabIndex = 45;
            this.LabelSizeB.Text = "-";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(373, 43);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 46;
            this.label6.Text = "长度：";
            // 
            // comboBoxDeviceList_B
            // 
            this.comboBoxDeviceList_B.BackColor = System.Drawing.Color.White;
            this.comboBoxDeviceList_B.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxDeviceList_B.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.comboBoxDeviceList_B.FormattingEnabled = true;
            this.comboBoxDeviceList_B.Location = new System.Drawing.Point(678, 6);
            this.comboBoxDeviceList_B.Name = "comboBoxDeviceList_B";
            this.comboBoxDeviceList_B.Size = new System.Drawing.Size(180, 23);
            this.comboBoxDeviceList_B.TabIndex = 47;
            this.comboBoxDeviceList_B.TextChanged += new System.EventHandler(this.comboBoxDeviceList_B_TextChanged);
            // 
            // PDOLinkForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(981, 590);
            this.Controls.Add(this.comboBoxDeviceList_B);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.LabelSizeB);
            this.Controls.Add(this.LabelSizeA);
            this.Controls.Add(this.buttonAddLink);
            this.Controls.Add(this.buttonKillLink);
            this.Controls.Add(this.dataGridViewPDOObjs_B);
            this.Controls.Add(this.dataGridViewPDOObjs_A);
            this.Controls.Add(this.buttonMapConfig_B);
            this.Controls.Add(this.buttonEnablePdo_B);
            this.Controls.Add(this.buttonMapConfig_A);
            this.Controls.Add(this.buttonEnablePdo_A);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.dataGridViewPDOLinkShow);
            this.Controls.Add(this.dataGridViewRPDO_B);
            this.Controls.Add(this.dataGridViewRPDO_A);
            this.Controls.Add(this.dataGridViewTPDO_A);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxDeviceList_A);
            this.Controls.Add(this.dataGridViewTPDO_B);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PDOLinkForm";
            this.Text = "专业模式";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PDOConfigForm_FormClosing);
            this.Load += new System.EventHandler(this.PDOConfigForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTPDO_A)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRPDO_A)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRPDO_B)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTPDO_B)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPDOLinkShow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPDOObjs_A)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPDOObjs_B)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.ComboBox comboBoxDeviceList_A;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.Label labelDeviceName_B;
        public System.Windows.Forms.DataGridView dataGridViewTPDO_A;
        public System.Windows.Forms.DataGridView dataGridViewRPDO_A;
        public System.Windows.Forms.DataGridView dataGridViewRPDO_B;
        public System.Windows.Forms.DataGridView dataGridViewTPDO_B;
        public System.Windows.Forms.DataGridView dataGridViewPDOLinkShow;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnPDOName_A;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnPDOName_B;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnPDOLinkCobid;
        private System.Windows.Forms.Button buttonEnablePdo_A;
        private System.Windows.Forms.Button buttonMapConfig_A;
        private System.Windows.Forms.Button buttonEnablePdo_B;
        private System.Windows.Forms.Button buttonMapConfig_B;
        public System.Windows.Forms.DataGridView dataGridViewPDOObjs_A;
        public System.Windows.Forms.DataGridView dataGridViewPDOObjs_B;
        private System.Windows.Forms.Button buttonKillLink;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnabledRPDOIndex_B;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnabledRPDOName_B;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnabledRPDOCobId_B;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnabledRPDOLinkState_B;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnabledTPDOIndex_B;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnabledTPDOName_B;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnabledTPDOCobId_B;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnabledTPDOLinkState_B;
        private System.Windows.Forms.Button buttonAddLink;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnabledTPDOIndex_A;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnabledTPDOName_A;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnabledTPDOCobId_A;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnabledTPDOLinkState_A;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnabledRPDOIndex_A;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnabledRPDOName_A;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnabledRPDOCobId_A;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnabledRPDOLinkState_A;
        public System.Windows.Forms.Label LabelSizeA;
        public System.Windows.Forms.Label LabelSizeB;
        private System.Windows.Forms.Label label6;
        public System.Windows.Forms.ComboBox comboBoxDeviceList_B;
    }
}
