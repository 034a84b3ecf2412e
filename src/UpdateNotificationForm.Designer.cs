namespace DesktopDialing
{
    partial class UpdateNotificationForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateNotificationForm));
            this.AvailableLabel = new System.Windows.Forms.Label();
            this.staticContentLabel = new System.Windows.Forms.Label();
            this.downloadInstallbutton = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.cancelUpdatebutton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // AvailableLabel
            // 
            this.AvailableLabel.AutoSize = true;
            this.AvailableLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AvailableLabel.Location = new System.Drawing.Point(41, 5);
            this.AvailableLabel.Name = "AvailableLabel";
            this.AvailableLabel.Size = new System.Drawing.Size(180, 24);
            this.AvailableLabel.TabIndex = 0;
            this.AvailableLabel.Text = "Version {0} available";
            // 
            // staticContentLabel
            // 
            this.staticContentLabel.Location = new System.Drawing.Point(42, 32);
            this.staticContentLabel.Name = "staticContentLabel";
            this.staticContentLabel.Size = new System.Drawing.Size(282, 28);
            this.staticContentLabel.TabIndex = 2;
            this.staticContentLabel.Text = "The new version will be downloaded and installed from the\r\n PBX system.\r\n";
            // 
            // downloadInstallbutton
            // 
            this.downloadInstallbutton.Image = ((System.Drawing.Image)(resources.GetObject("downloadInstallbutton.Image")));
            this.downloadInstallbutton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.downloadInstallbutton.Location = new System.Drawing.Point(45, 63);
            this.downloadInstallbutton.Name = "downloadInstallbutton";
            this.downloadInstallbutton.Size = new System.Drawing.Size(229, 41);
            this.downloadInstallbutton.TabIndex = 5;
            this.downloadInstallbutton.Text = "Download Desktop Dialing {0}.";
            this.downloadInstallbutton.UseVisualStyleBackColor = true;
            this.downloadInstallbutton.Click += new System.EventHandler(this.downloadInstallbutton_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::DesktopDialing.Properties.Resources.information;
            this.pictureBox1.Location = new System.Drawing.Point(3, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // cancelUpdatebutton
            // 
            this.cancelUpdatebutton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cancelUpdatebutton.Location = new System.Drawing.Point(280, 84);
            this.cancelUpdatebutton.Name = "cancelUpdatebutton";
            this.cancelUpdatebutton.Size = new System.Drawing.Size(52, 20);
            this.cancelUpdatebutton.TabIndex = 6;
            this.cancelUpdatebutton.Text = "Cancel";
            this.cancelUpdatebutton.UseVisualStyleBackColor = true;
            this.cancelUpdatebutton.Click += new System.EventHandler(this.cancelUpdatebutton_Click);
            // 
            // UpdateNotificationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 116);
            this.Controls.Add(this.cancelUpdatebutton);
            this.Controls.Add(this.downloadInstallbutton);
            this.Controls.Add(this.staticContentLabel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.AvailableLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateNotificationForm";
            this.Text = "Desktop Dialing updates";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UpdateNotificationForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label AvailableLabel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label staticContentLabel;
        private System.Windows.Forms.Button downloadInstallbutton;
        private System.Windows.Forms.Button cancelUpdatebutton;
    }
}
