namespace DesktopDialing
{
    partial class UpdateReadyForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateReadyForm));
            this.downloadReadyLabel = new System.Windows.Forms.Label();
            this.staticContentLabel = new System.Windows.Forms.Label();
            this.installCloseButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // downloadReadyLabel
            // 
            this.downloadReadyLabel.AutoSize = true;
            this.downloadReadyLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.downloadReadyLabel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.downloadReadyLabel.Location = new System.Drawing.Point(6, 9);
            this.downloadReadyLabel.Name = "downloadReadyLabel";
            this.downloadReadyLabel.Size = new System.Drawing.Size(130, 20);
            this.downloadReadyLabel.TabIndex = 0;
            this.downloadReadyLabel.Text = "Download Ready";
            // 
            // staticContentLabel
            // 
            this.staticContentLabel.AutoSize = true;
            this.staticContentLabel.Location = new System.Drawing.Point(7, 29);
            this.staticContentLabel.Name = "staticContentLabel";
            this.staticContentLabel.Size = new System.Drawing.Size(331, 13);
            this.staticContentLabel.TabIndex = 1;
            this.staticContentLabel.Text = "Desktop Dialing version {0} is ready to be installed on your computer.";
            // 
            // installCloseButton
            // 
            this.installCloseButton.Location = new System.Drawing.Point(56, 55);
            this.installCloseButton.Name = "installCloseButton";
            this.installCloseButton.Size = new System.Drawing.Size(246, 25);
            this.installCloseButton.TabIndex = 9;
            this.installCloseButton.Text = "Desktop Dialing will close and run the installer.";
            this.installCloseButton.UseVisualStyleBackColor = true;
            this.installCloseButton.Click += new System.EventHandler(this.installCloseButton_Click);
            // 
            // UpdateReadyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(359, 92);
            this.Controls.Add(this.installCloseButton);
            this.Controls.Add(this.staticContentLabel);
            this.Controls.Add(this.downloadReadyLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateReadyForm";
            this.RightToLeftLayout = true;
            this.Text = "Desktop Dialing updates";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UpdateReadyForm_FormClosing);
            this.Load += new System.EventHandler(this.UpdateReadyForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label downloadReadyLabel;
        private System.Windows.Forms.Label staticContentLabel;
        private System.Windows.Forms.Button installCloseButton;
    }
}
