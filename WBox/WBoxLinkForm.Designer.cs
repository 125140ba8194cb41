namespace WBox
{
    partial class WBoxLinkForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WBoxLinkForm));
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxLinkMode = new System.Windows.Forms.ComboBox();
            this.buttonLink = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.maskedTextBoxID = new System.Windows.Forms.MaskedTextBox();
            this.checkBoxIfID = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxProtocol = new System.Windows.Forms.ComboBox();
            this.tabControlLink = new System.Windows.Forms.TabControl();
            this.tabPageFind = new System.Windows.Forms.TabPage();
            this.tabPageSetAddr = new System.Windows.Forms.TabPage();
            this.buttonAddrLink = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.ipTextBoxAddr = new IPBox.IPTextBox();
            this.tabControlLink.SuspendLayout();
            this.tabPageFind.SuspendLayout();
            this.tabPageSetAddr.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboBoxLinkMode
            // 
            this.comboBoxLinkMode.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.comboBoxLinkMode.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxLinkMode, "comboBoxLinkMode");
            this.comboBoxLinkMode.Name = "comboBoxLinkMode";
            this.comboBoxLinkMode.DropDown += new System.EventHandler(this.comboBoxLinkMode_DropDown);
            // 
            // buttonLink
            // 
            this.buttonLink.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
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
            this.maskedTextBoxID.BackColor = System.Drawing.SystemColors.ButtonHighlight;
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
            this.comboBoxProtocol.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.comboBoxProtocol.FormattingEnabled = true;
            this.comboBoxProtocol.Items.AddRange(new object[] {
            resources.GetString("comboBoxProtocol.Items"),
            resources.GetString("comboBoxProtocol.Items1")});
            resources.ApplyResources(this.comboBoxProtocol, "comboBoxProtocol");
            this.comboBoxProtocol.Name = "comboBoxProtocol";
            this.comboBoxProtocol.TextChanged += new System.EventHandler(this.comboBoxProtocol_TextChanged);
            // 
            // tabControlLink
            // 
            this.tabControlLink.Controls.Add(this.tabPageFind);
            this.tabControlLink.Controls.Add(this.tabPageSetAddr);
            resources.ApplyResources(this.tabControlLink, "tabControlLink");
            this.tabControlLink.Name = "tabControlLink";
            this.tabControlLink.SelectedIndex = 0;
            // 
            // tabPageFind
            // 
            this.tabPageFind.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.tabPageFind.Controls.Add(this.label3);
            this.tabPageFind.Controls.Add(this.comboBoxProtocol);
            this.tabPageFind.Controls.Add(this.comboBoxLinkMode);
            this.tabPageFind.Controls.Add(this.label1);
            this.tabPageFind.Controls.Add(this.buttonLink);
            this.tabPageFind.Controls.Add(this.checkBoxIfID);
            this.tabPageFind.Controls.Add(this.label2);
            this.tabPageFind.Controls.Add(this.maskedTextBoxID);
            resources.ApplyResources(this.tabPageFind, "tabPageFind");
            this.tabPageFind.Name = "tabPageFind";
            // 
            // tabPageSetAddr
            // 
            this.tabPageSetAddr.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.tabPageSetAddr.Controls.Add(this.buttonAddrLink);
            this.tabPageSetAddr.Controls.Add(this.label4);
            this.tabPageSetAddr.Controls.Add(this.ipTextBoxAddr);
            resources.ApplyResources(this.tabPageSetAddr, "tabPageSetAddr");
            this.tabPageSetAddr.Name = "tabPageSetAddr";
            // 
            // buttonAddrLink
            // 
            this.buttonAddrLink.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.buttonAddrLink, "buttonAddrLink");
            this.buttonAddrLink.Name = "buttonAddrLink";
            this.buttonAddrLink.Tag = "";
            this.buttonAddrLink.UseVisualStyleBackColor = true;
            this.buttonAddrLink.Click += new System.EventHandler(this.buttonAddrLink_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // ipTextBoxAddr
            // 
            resources.ApplyResources(this.ipTextBoxAddr, "ipTextBoxAddr");
            this.ipTextBoxAddr.Name = "ipTextBoxAddr";
            this.ipTextBoxAddr.textBoxType = IPBox.IPTextBox.TextBoxType.IP;
            // 
            // WBoxLinkForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.Controls.Add(this.tabControlLink);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WBoxLinkForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WBoxLinkForm_FormClosing);
            this.Load += new System.EventHandler(this.WBoxLinkForm_Load);
            this.tabControlLink.ResumeLayout(false);
            this.tabPageFind.ResumeLayout(false);
            this.tabPageFind.PerformLayout();
            this.tabPageSetAddr.ResumeLayout(false);
            this.tabPageSetAddr.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

      
    }

   
}
