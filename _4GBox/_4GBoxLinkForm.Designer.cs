namespace _4GBox
{
    partial class _4GBoxLinkForm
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(_4GBoxLinkForm));
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxLinkMode = new System.Windows.Forms.ComboBox();
            this.buttonLink = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.maskedTextBoxID = new System.Windows.Forms.MaskedTextBox();
            this.checkBoxIfID = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxProtocol = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboBoxLinkMode
            // 
            resources.ApplyResources(this.comboBoxLinkMode, "comboBoxLinkMode");
            this.comboBoxLinkMode.FormattingEnabled = true;
            this.comboBoxLinkMode.Name = "comboBoxLinkMode";
            // 
            // buttonLink
            // 
            resources.ApplyResources(this.buttonLink, "buttonLink");
            this.buttonLink.Name = "buttonLink";
            this.buttonLink.Tag = "";
            this.buttonLink.UseVisualStyleBackColor = true;
            this.buttonLink.Click += new System.EventHandler(this.buttonLink_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // maskedTextBoxID
            // 
            resources.ApplyResources(this.maskedTextBoxID, "maskedTextBoxID");
            this.maskedTextBoxID.Name = "maskedTextBoxID";
            // 
            // checkBoxIfID
            // 
            resources.ApplyResources(this.checkBoxIfID, "checkBoxIfID");
            this.checkBoxIfID.Name = "checkBoxIfID";
            this.checkBoxIfID.UseVisualStyleBackColor = true;
            this.checkBoxIfID.CheckedChanged += new System.EventHandler(this.checkBoxIfID_CheckedChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // comboBoxProtocol
            // 
            resources.ApplyResources(this.comboBoxProtocol, "comboBoxProtocol");
            this.comboBoxProtocol.FormattingEnabled = true;
            this.comboBoxProtocol.Items.AddRange(new object[] {
            resources.GetString("comboBoxProtocol.Items"),
            resources.GetString("comboBoxProtocol.Items1")});
            this.comboBoxProtocol.Name = "comboBoxProtocol";
            this.comboBoxProtocol.TextChanged += new System.EventHandler(this.comboBoxProtocol_TextChanged);
            // 
            // _4GBoxLinkForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.Controls.Add(this.comboBoxProtocol);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonLink);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.maskedTextBoxID);
            this.Controls.Add(this.checkBoxIfID);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxLinkMode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "_4GBoxLinkForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this._4GBoxLinkForm_FormClosing);
            this.Load += new System.EventHandler(this._4GBoxLinkForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxLinkMode;
        private System.Windows.Forms.Button buttonLink;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.MaskedTextBox maskedTextBoxID;
        private System.Windows.Forms.CheckBox checkBoxIfID;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxProtocol;
    }
}
