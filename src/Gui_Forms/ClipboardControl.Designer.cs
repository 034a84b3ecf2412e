namespace DesktopDialing.Gui_Forms
{
    partial class ClipboardControl : System.Windows.Forms.UserControl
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
            this.DisableMonitorButton = new System.Windows.Forms.Button();
            this.EnableMonitorButton = new System.Windows.Forms.Button();
            this.ClipboardGroupBox = new System.Windows.Forms.GroupBox();
            this.ClipboardGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // DisableMonitorButton
            // 
            this.DisableMonitorButton.Location = new System.Drawing.Point(198, 32);
            this.DisableMonitorButton.Name = "DisableMonitorButton";
            this.DisableMonitorButton.Size = new System.Drawing.Size(153, 23);
            this.DisableMonitorButton.TabIndex = 1;
            this.DisableMonitorButton.Text = "Disable Clipboard Monitor";
            this.toolTip.SetToolTip(this.DisableMonitorButton, "Disables the Clipboard Monitor. If disabled DesktopDialing won\'t be able to captu" +
        "re the selected text");
            this.DisableMonitorButton.UseVisualStyleBackColor = true;
            this.DisableMonitorButton.Click += new System.EventHandler(this.DisableMonitorButton_Click);
            // 
            // EnableMonitorButton
            // 
            this.EnableMonitorButton.Location = new System.Drawing.Point(6, 32);
            this.EnableMonitorButton.Name = "EnableMonitorButton";
            this.EnableMonitorButton.Size = new System.Drawing.Size(153, 23);
            this.EnableMonitorButton.TabIndex = 0;
            this.EnableMonitorButton.Text = "Enable Clipboard Monitor ";
            this.toolTip.SetToolTip(this.EnableMonitorButton, "Enables the Clipboard Monitor. To capture the selected text DesktopDialing monito" +
        "rs the clipboard");
            this.EnableMonitorButton.UseVisualStyleBackColor = true;
            this.EnableMonitorButton.Click += new System.EventHandler(this.EnableMonitorButton_Click);
            // 
            // ClipboardGroupBox
            // 
            this.ClipboardGroupBox.Controls.Add(this.DisableMonitorButton);
            this.ClipboardGroupBox.Controls.Add(this.EnableMonitorButton);
            this.ClipboardGroupBox.Location = new System.Drawing.Point(20, 16);
            this.ClipboardGroupBox.Name = "ClipboardGroupBox";
            this.ClipboardGroupBox.Size = new System.Drawing.Size(439, 85);
            this.ClipboardGroupBox.TabIndex = 0;
            this.ClipboardGroupBox.TabStop = false;
            this.ClipboardGroupBox.Text = "Clipboard Monitor";
            // 
            // ClipboardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ClipboardGroupBox);
            this.Name = "ClipboardControl";
            this.Size = new System.Drawing.Size(479, 326);
            this.toolTip.SetToolTip(this, "Enables the Clipboard Monitor. This is needed for DesktopDialing to capture the s" +
        "elected text");
            this.ClipboardGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.GroupBox ClipboardGroupBox;
        private System.Windows.Forms.Button DisableMonitorButton;
        private System.Windows.Forms.Button EnableMonitorButton;
    }
}
