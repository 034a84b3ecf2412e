namespace DesktopDialing.Gui_Forms
{
    partial class AboutControl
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.SeperatorLabel = new System.Windows.Forms.Label();
            this.introLabel = new System.Windows.Forms.Label();
            this.versionLabel = new System.Windows.Forms.Label();
            this.copyrightLabel = new System.Windows.Forms.Label();
            this.companyLabel = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.linkLabelOpenSourceLib = new System.Windows.Forms.LinkLabel();
            this.linkLabelOpenSourceLib2 = new System.Windows.Forms.LinkLabel();
            this.webBrowserRlsLog = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // SeperatorLabel
            // 
            this.SeperatorLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SeperatorLabel.Location = new System.Drawing.Point(20, 34);
            this.SeperatorLabel.Name = "SeperatorLabel";
            this.SeperatorLabel.Size = new System.Drawing.Size(444, 2);
            this.SeperatorLabel.TabIndex = 0;
            // 
            // introLabel
            // 
            this.introLabel.Location = new System.Drawing.Point(20, 49);
            this.introLabel.Name = "introLabel";
            this.introLabel.Size = new System.Drawing.Size(413, 32);
            this.introLabel.TabIndex = 1;
            this.introLabel.Text = "Desktop Dialing receives hotkeys and provides, via TCP/IP the selected text of the current active window.The following libraries are used:\r\n\r\n";
            // 
            // versionLabel
            // 
            this.versionLabel.AutoSize = true;
            this.versionLabel.Location = new System.Drawing.Point(20, 16);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(136, 13);
            this.versionLabel.TabIndex = 3;
            this.versionLabel.Text = "Desktop Dialing version:{0}";
            // 
            // copyrightLabel
            // 
            this.copyrightLabel.AutoSize = true;
            this.copyrightLabel.Location = new System.Drawing.Point(20, 303);
            this.copyrightLabel.Name = "copyrightLabel";
            this.copyrightLabel.Size = new System.Drawing.Size(62, 13);
            this.copyrightLabel.TabIndex = 4;
            this.copyrightLabel.Text = "@Copyright";
            // 
            // companyLabel
            // 
            this.companyLabel.AutoSize = true;
            this.companyLabel.Location = new System.Drawing.Point(283, 16);
            this.companyLabel.Name = "companyLabel";
            this.companyLabel.Size = new System.Drawing.Size(51, 13);
            this.companyLabel.TabIndex = 5;
            this.companyLabel.TabStop = true;
            this.companyLabel.Text = "Company";
            this.companyLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.companyLabel_LinkClicked);
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Location = new System.Drawing.Point(20, 296);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(444, 2);
            this.label1.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label2.Location = new System.Drawing.Point(20, 132);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(444, 2);
            this.label2.TabIndex = 7;
            // 
            // linkLabelOpenSourceLib
            // 
            this.linkLabelOpenSourceLib.AutoSize = true;
            this.linkLabelOpenSourceLib.Location = new System.Drawing.Point(20, 86);
            this.linkLabelOpenSourceLib.Name = "linkLabelOpenSourceLib";
            this.linkLabelOpenSourceLib.Size = new System.Drawing.Size(333, 13);
            this.linkLabelOpenSourceLib.TabIndex = 9;
            this.linkLabelOpenSourceLib.TabStop = true;
            this.linkLabelOpenSourceLib.Text = "Application and Global Mouse and Keyboard Hooks .Net Libary in C#";
            this.linkLabelOpenSourceLib.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelOpenSourceLib_LinkClicked);
            // 
            // linkLabelOpenSourceLib2
            // 
            this.linkLabelOpenSourceLib2.AutoSize = true;
            this.linkLabelOpenSourceLib2.Location = new System.Drawing.Point(20, 108);
            this.linkLabelOpenSourceLib2.Name = "linkLabelOpenSourceLib2";
            this.linkLabelOpenSourceLib2.Size = new System.Drawing.Size(396, 13);
            this.linkLabelOpenSourceLib2.TabIndex = 10;
            this.linkLabelOpenSourceLib2.TabStop = true;
            this.linkLabelOpenSourceLib2.Text = "Windows Input Simulator (C# SendInput Wrapper - Simulate Keyboard and Mouse)";
            this.linkLabelOpenSourceLib2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelOpenSourceLib2_LinkClicked);
            // 
            // webBrowserRlsLog
            // 
            this.webBrowserRlsLog.AllowWebBrowserDrop = false;
            this.webBrowserRlsLog.IsWebBrowserContextMenuEnabled = false;
            this.webBrowserRlsLog.Location = new System.Drawing.Point(23, 138);
            this.webBrowserRlsLog.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserRlsLog.Name = "webBrowserRlsLog";
            this.webBrowserRlsLog.Size = new System.Drawing.Size(441, 155);
            this.webBrowserRlsLog.TabIndex = 11;
            this.webBrowserRlsLog.WebBrowserShortcutsEnabled = false;
            // 
            // AboutControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.webBrowserRlsLog);
            this.Controls.Add(this.linkLabelOpenSourceLib2);
            this.Controls.Add(this.linkLabelOpenSourceLib);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.companyLabel);
            this.Controls.Add(this.copyrightLabel);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.introLabel);
            this.Controls.Add(this.SeperatorLabel);
            this.Name = "AboutControl";
            this.Size = new System.Drawing.Size(504, 326);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label SeperatorLabel;
        private System.Windows.Forms.Label introLabel;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.Label copyrightLabel;
        private System.Windows.Forms.LinkLabel companyLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.LinkLabel linkLabelOpenSourceLib;
        private System.Windows.Forms.LinkLabel linkLabelOpenSourceLib2;
        private System.Windows.Forms.WebBrowser webBrowserRlsLog;
    }
}
