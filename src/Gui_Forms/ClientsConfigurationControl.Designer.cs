namespace DesktopDialing.Gui_Forms
{
    partial class ClientsConfigurationControl : System.Windows.Forms.UserControl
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
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxInterceptKey = new System.Windows.Forms.CheckBox();
            this.checkBoxInterceptMouse = new System.Windows.Forms.CheckBox();
            this.checkBoxKeyToggle = new System.Windows.Forms.CheckBox();
            this.checkBoxSendKeyAfter = new System.Windows.Forms.CheckBox();
            this.numericUpDownDelay = new System.Windows.Forms.NumericUpDown();
            this.checkBoxInterceptAlt = new System.Windows.Forms.CheckBox();
            this.clientConfgroupBox = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDelay)).BeginInit();
            this.clientConfgroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxInterceptKey
            // 
            this.checkBoxInterceptKey.AutoSize = true;
            this.checkBoxInterceptKey.Location = new System.Drawing.Point(16, 28);
            this.checkBoxInterceptKey.Name = "checkBoxInterceptKey";
            this.checkBoxInterceptKey.Size = new System.Drawing.Size(89, 17);
            this.checkBoxInterceptKey.TabIndex = 0;
            this.checkBoxInterceptKey.Text = "Intercept Key";
            this.toolTip.SetToolTip(this.checkBoxInterceptKey, "Intercept key does not pass the last key of the Key combination to the active window.\r\nEssentially disables the fuctionality of the key combination.\r\n");
            this.checkBoxInterceptKey.UseVisualStyleBackColor = true;
            this.checkBoxInterceptKey.CheckedChanged += new System.EventHandler(this.checkBoxInterceptKey_CheckedChanged);
            // 
            // checkBoxInterceptMouse
            // 
            this.checkBoxInterceptMouse.AutoSize = true;
            this.checkBoxInterceptMouse.Location = new System.Drawing.Point(16, 128);
            this.checkBoxInterceptMouse.Name = "checkBoxInterceptMouse";
            this.checkBoxInterceptMouse.Size = new System.Drawing.Size(103, 17);
            this.checkBoxInterceptMouse.TabIndex = 1;
            this.checkBoxInterceptMouse.Text = "Intercept Mouse";
            this.toolTip.SetToolTip(this.checkBoxInterceptMouse, "Intercepts the mouse action and does not send it to the active window");
            this.checkBoxInterceptMouse.UseVisualStyleBackColor = true;
            this.checkBoxInterceptMouse.CheckedChanged += new System.EventHandler(this.checkBoxInterceptMouse_CheckedChanged);
            // 
            // checkBoxKeyToggle
            // 
            this.checkBoxKeyToggle.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxKeyToggle.AutoSize = true;
            this.checkBoxKeyToggle.Location = new System.Drawing.Point(146, 22);
            this.checkBoxKeyToggle.Name = "checkBoxKeyToggle";
            this.checkBoxKeyToggle.Size = new System.Drawing.Size(95, 23);
            this.checkBoxKeyToggle.TabIndex = 2;
            this.checkBoxKeyToggle.Text = "Intercept Toggle";
            this.toolTip.SetToolTip(this.checkBoxKeyToggle, "Toggles the functionality of the intercept key ");
            this.checkBoxKeyToggle.UseVisualStyleBackColor = true;
            this.checkBoxKeyToggle.CheckedChanged += new System.EventHandler(this.checkBoxKeyToggle_CheckedChanged);
            // 
            // checkBoxSendKeyAfter
            // 
            this.checkBoxSendKeyAfter.AutoSize = true;
            this.checkBoxSendKeyAfter.Location = new System.Drawing.Point(16, 94);
            this.checkBoxSendKeyAfter.Name = "checkBoxSendKeyAfter";
            this.checkBoxSendKeyAfter.Size = new System.Drawing.Size(125, 17);
            this.checkBoxSendKeyAfter.TabIndex = 3;
            this.checkBoxSendKeyAfter.Text = "Send Key After ( ms )";
            this.toolTip.SetToolTip(this.checkBoxSendKeyAfter, "Sends the key combination to the active window after (value in ms). Used in combination with the\r\nIntercept key function");
            this.checkBoxSendKeyAfter.UseVisualStyleBackColor = true;
            this.checkBoxSendKeyAfter.CheckedChanged += new System.EventHandler(this.checkBoxSendKeyAfter_CheckedChanged);
            // 
            // numericUpDownDelay
            // 
            this.numericUpDownDelay.Location = new System.Drawing.Point(146, 91);
            this.numericUpDownDelay.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numericUpDownDelay.Name = "numericUpDownDelay";
            this.numericUpDownDelay.Size = new System.Drawing.Size(63, 20);
            this.numericUpDownDelay.TabIndex = 4;
            this.toolTip.SetToolTip(this.numericUpDownDelay, "Specify the value in ms for DesktopDialing to delay sending the key combination to the active window");
            this.numericUpDownDelay.ValueChanged += new System.EventHandler(this.numericUpDownDelay_ValueChanged);
            // 
            // checkBoxInterceptAlt
            // 
            this.checkBoxInterceptAlt.AutoSize = true;
            this.checkBoxInterceptAlt.Location = new System.Drawing.Point(16, 62);
            this.checkBoxInterceptAlt.Name = "checkBoxInterceptAlt";
            this.checkBoxInterceptAlt.Size = new System.Drawing.Size(83, 17);
            this.checkBoxInterceptAlt.TabIndex = 5;
            this.checkBoxInterceptAlt.Text = "Intercept Alt";
            this.toolTip.SetToolTip(this.checkBoxInterceptAlt, "Necessary for Combinations containing Alt.\r\nAlt changes focus so a single ALT keypress needs to be intercepted.\r\nOtherwise the clipboard capture does not work");
            this.checkBoxInterceptAlt.UseVisualStyleBackColor = true;
            this.checkBoxInterceptAlt.CheckedChanged += new System.EventHandler(this.checkBoxInterceptAlt_CheckedChanged);
            // 
            // clientConfgroupBox
            // 
            this.clientConfgroupBox.Controls.Add(this.checkBoxInterceptAlt);
            this.clientConfgroupBox.Controls.Add(this.numericUpDownDelay);
            this.clientConfgroupBox.Controls.Add(this.checkBoxInterceptKey);
            this.clientConfgroupBox.Controls.Add(this.checkBoxKeyToggle);
            this.clientConfgroupBox.Controls.Add(this.checkBoxSendKeyAfter);
            this.clientConfgroupBox.Controls.Add(this.checkBoxInterceptMouse);
            this.clientConfgroupBox.Location = new System.Drawing.Point(20, 16);
            this.clientConfgroupBox.Name = "clientConfgroupBox";
            this.clientConfgroupBox.Size = new System.Drawing.Size(439, 162);
            this.clientConfgroupBox.TabIndex = 5;
            this.clientConfgroupBox.TabStop = false;
            this.clientConfgroupBox.Text = "Global Make Call  Settings";
            // 
            // ClientsConfigurationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.clientConfgroupBox);
            this.Name = "ClientsConfigurationControl";
            this.Size = new System.Drawing.Size(479, 326);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDelay)).EndInit();
            this.clientConfgroupBox.ResumeLayout(false);
            this.clientConfgroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.GroupBox clientConfgroupBox;
        public System.Windows.Forms.CheckBox checkBoxInterceptKey;
        public System.Windows.Forms.CheckBox checkBoxInterceptMouse;
        public System.Windows.Forms.CheckBox checkBoxKeyToggle;
        public System.Windows.Forms.CheckBox checkBoxSendKeyAfter;
        public System.Windows.Forms.NumericUpDown numericUpDownDelay;
        public System.Windows.Forms.CheckBox checkBoxInterceptAlt;
    }
}
