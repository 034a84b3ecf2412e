namespace DesktopDialing.Gui_Forms
{
    partial class DiagnosticsControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.lastBackupLabel = new System.Windows.Forms.Label();
            this.connectedClientsLabel = new System.Windows.Forms.Label();
            this.selectClientCombobox = new System.Windows.Forms.ComboBox();
            this.buttonCombLabel = new System.Windows.Forms.Label();
            this.connectedClientsGroupBox = new System.Windows.Forms.GroupBox();
            this.clientButtonCombination = new System.Windows.Forms.Label();
            this.RichTextBoxBackup = new System.Windows.Forms.RichTextBox();
            this.richTextBoxCapture = new System.Windows.Forms.RichTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.clipBackupLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.connectedClientsGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lastBackupLabel
            // 
            this.lastBackupLabel.AutoSize = true;
            this.lastBackupLabel.Location = new System.Drawing.Point(246, 43);
            this.lastBackupLabel.Name = "lastBackupLabel";
            this.lastBackupLabel.Size = new System.Drawing.Size(117, 13);
            this.lastBackupLabel.TabIndex = 17;
            this.lastBackupLabel.Text = "Last Backup Action:{0}";
            this.toolTip.SetToolTip(this.lastBackupLabel, "Last backup operation performed by DesktopDialing");
            // 
            // connectedClientsLabel
            // 
            this.connectedClientsLabel.AutoSize = true;
            this.connectedClientsLabel.Location = new System.Drawing.Point(246, 19);
            this.connectedClientsLabel.Name = "connectedClientsLabel";
            this.connectedClientsLabel.Size = new System.Drawing.Size(95, 13);
            this.connectedClientsLabel.TabIndex = 18;
            this.connectedClientsLabel.Text = "Connected clients:";
            this.toolTip.SetToolTip(this.connectedClientsLabel, "Number of connected clients");
            // 
            // selectClientCombobox
            // 
            this.selectClientCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectClientCombobox.FormattingEnabled = true;
            this.selectClientCombobox.Location = new System.Drawing.Point(6, 19);
            this.selectClientCombobox.Name = "selectClientCombobox";
            this.selectClientCombobox.Size = new System.Drawing.Size(165, 21);
            this.selectClientCombobox.TabIndex = 19;
            this.toolTip.SetToolTip(this.selectClientCombobox, "Select a client");
            this.selectClientCombobox.SelectedIndexChanged += new System.EventHandler(this.selectClientCombobox_SelectedIndexChanged);
            // 
            // buttonCombLabel
            // 
            this.buttonCombLabel.AutoSize = true;
            this.buttonCombLabel.Location = new System.Drawing.Point(7, 60);
            this.buttonCombLabel.Name = "buttonCombLabel";
            this.buttonCombLabel.Size = new System.Drawing.Size(36, 13);
            this.buttonCombLabel.TabIndex = 21;
            this.buttonCombLabel.Text = "Empty";
            this.toolTip.SetToolTip(this.buttonCombLabel, "Shows each client's button configuration for Make Call");
            // 
            // connectedClientsGroupBox
            // 
            this.connectedClientsGroupBox.Controls.Add(this.lastBackupLabel);
            this.connectedClientsGroupBox.Controls.Add(this.connectedClientsLabel);
            this.connectedClientsGroupBox.Controls.Add(this.buttonCombLabel);
            this.connectedClientsGroupBox.Controls.Add(this.clientButtonCombination);
            this.connectedClientsGroupBox.Controls.Add(this.selectClientCombobox);
            this.connectedClientsGroupBox.Location = new System.Drawing.Point(20, 198);
            this.connectedClientsGroupBox.Name = "connectedClientsGroupBox";
            this.connectedClientsGroupBox.Size = new System.Drawing.Size(439, 106);
            this.connectedClientsGroupBox.TabIndex = 20;
            this.connectedClientsGroupBox.TabStop = false;
            this.connectedClientsGroupBox.Text = "Connected Clients";
            // 
            // clientButtonCombination
            // 
            this.clientButtonCombination.AutoSize = true;
            this.clientButtonCombination.Location = new System.Drawing.Point(6, 43);
            this.clientButtonCombination.Name = "clientButtonCombination";
            this.clientButtonCombination.Size = new System.Drawing.Size(167, 13);
            this.clientButtonCombination.TabIndex = 20;
            this.clientButtonCombination.Text = "Button Combination for Make Call:";
            // 
            // RichTextBoxBackup
            // 
            this.RichTextBoxBackup.Location = new System.Drawing.Point(11, 39);
            this.RichTextBoxBackup.Name = "RichTextBoxBackup";
            this.RichTextBoxBackup.Size = new System.Drawing.Size(205, 126);
            this.RichTextBoxBackup.TabIndex = 5;
            this.RichTextBoxBackup.Text = "";
            this.toolTip.SetToolTip(this.RichTextBoxBackup, "This control should contain clipboard date initiated by any User  ctrl+C operation");
            // 
            // richTextBoxCapture
            // 
            this.richTextBoxCapture.Location = new System.Drawing.Point(226, 39);
            this.richTextBoxCapture.Name = "richTextBoxCapture";
            this.richTextBoxCapture.Size = new System.Drawing.Size(205, 126);
            this.richTextBoxCapture.TabIndex = 7;
            this.richTextBoxCapture.Text = "";
            this.toolTip.SetToolTip(this.richTextBoxCapture, "This control should contain the selected Text captured by DesktopDialing");
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.clipBackupLabel);
            this.groupBox1.Controls.Add(this.richTextBoxCapture);
            this.groupBox1.Controls.Add(this.RichTextBoxBackup);
            this.groupBox1.Location = new System.Drawing.Point(20, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(439, 180);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Clipboard data";
            // 
            // clipBackupLabel
            // 
            this.clipBackupLabel.AutoSize = true;
            this.clipBackupLabel.Location = new System.Drawing.Point(11, 20);
            this.clipBackupLabel.Name = "clipBackupLabel";
            this.clipBackupLabel.Size = new System.Drawing.Size(90, 13);
            this.clipBackupLabel.TabIndex = 8;
            this.clipBackupLabel.Text = "Clipboard backup";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(223, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(118, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Selected Text captured";
            // 
            // DiagnosticsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.connectedClientsGroupBox);
            this.Name = "DiagnosticsControl";
            this.Size = new System.Drawing.Size(479, 326);
            this.connectedClientsGroupBox.ResumeLayout(false);
            this.connectedClientsGroupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip;
        public System.Windows.Forms.Label lastBackupLabel;
        public System.Windows.Forms.Label connectedClientsLabel;
        private System.Windows.Forms.GroupBox connectedClientsGroupBox;
        public System.Windows.Forms.ComboBox selectClientCombobox;
        private System.Windows.Forms.Label clientButtonCombination;
        private System.Windows.Forms.Label buttonCombLabel;
        public System.Windows.Forms.RichTextBox RichTextBoxBackup;
        public System.Windows.Forms.RichTextBox richTextBoxCapture;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label clipBackupLabel;
    }
}
