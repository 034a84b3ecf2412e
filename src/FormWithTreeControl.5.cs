using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsInput;
using WindowsInput.Native;

using System.Collections.Generic;
using Gurock.SmartInspect;
using DesktopDialing.Gui_Forms;

namespace DesktopDialing
{
    public partial class FormWithTreeControl : Form
    {

        /// <summary>
        /// Signature for a call that returns a handle as an int, so it can be invoked through a
        /// delegate.
        /// </summary>
        private delegate int getHandleDelegate();

        /// <summary>
        /// Shared by all instances because it is static, so input sends from any form or worker are
        /// serialized.
        /// </summary>
        private static readonly Object SendInputLockObject = new Object();
        
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Hook Settings", 0, 0);
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Clients Configuration", 1, 1);
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Clipboard", 2, 2);
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Logger Settings", 3, 3);
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Diagnostics", 4, 4);
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Update Settings", 5, 5);
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("About", 6, 6);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWithTreeControl));
            this.myTreeView = new System.Windows.Forms.TreeView();
            this.treeImageList = new System.Windows.Forms.ImageList(this.components);
            this.MainPanel = new System.Windows.Forms.Panel();
            this.BlockInputWorker = new System.ComponentModel.BackgroundWorker();
            this.sendInputWorker = new System.ComponentModel.BackgroundWorker();
            this.sendTextWorker = new System.ComponentModel.BackgroundWorker();
            this.SendKeyAfterWorker = new System.ComponentModel.BackgroundWorker();
            this.mynotifyicon = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkAtStartupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeConfigToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.interceptKeyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.interceptAltToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendKeyAfterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTextBoxDelay = new System.Windows.Forms.ToolStripTextBox();
            this.interceptMouseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SendKeyAfterWorker2 = new System.ComponentModel.BackgroundWorker();
            this.sendCommandWorker = new System.ComponentModel.BackgroundWorker();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // myTreeView
            // 
            this.myTreeView.BackColor = System.Drawing.SystemColors.Window;
            this.myTreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.myTreeView.ImageIndex = 0;
            this.myTreeView.ImageList = this.treeImageList;
            this.myTreeView.Indent = 25;
            this.myTreeView.ItemHeight = 40;
            this.myTreeView.Location = new System.Drawing.Point(0, 0);
            this.myTreeView.Name = "myTreeView";
            treeNode1.ImageIndex = 0;
            treeNode1.Name = "HookSettings";
            treeNode1.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            treeNode1.SelectedImageIndex = 0;
            treeNode1.Text = "Hook Settings";
            treeNode1.ToolTipText = "Configure the Keyboard Mouse Hooks";
            treeNode2.ImageIndex = 1;
            treeNode2.Name = "ClientsConfiguration";
            treeNode2.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            treeNode2.SelectedImageIndex = 1;
            treeNode2.Text = "Clients Configuration";
            treeNode2.ToolTipText = "See Client Configuration";
            treeNode3.ImageIndex = 2;
            treeNode3.Name = "Clipboard";
            treeNode3.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            treeNode3.SelectedImageIndex = 2;
            treeNode3.Text = "Clipboard";
            treeNode3.ToolTipText = "Configure Clipboard Function";
            treeNode4.ImageIndex = 3;
            treeNode4.Name = "LoggerSettings";
            treeNode4.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            treeNode4.SelectedImageIndex = 3;
            treeNode4.Text = "Logger Settings";
            treeNode4.ToolTipText = "Configure Logging Settings";
            treeNode5.ImageIndex = 4;
            treeNode5.Name = "Diagnostics";
            treeNode5.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            treeNode5.SelectedImageIndex = 4;
            treeNode5.Text = "Diagnostics";
            treeNode5.ToolTipText = "See Diagnostic Information";
            treeNode6.ImageIndex = 5;
            treeNode6.Name = "UpdateSettings";
            treeNode6.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            treeNode6.SelectedImageIndex = 5;
            treeNode6.Text = "Update Settings";
            treeNode6.ToolTipText = "Configure Update Settings";
            treeNode7.ImageIndex = 6;
            treeNode7.Name = "About";
            treeNode7.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            treeNode7.SelectedImageIndex = 6;
            treeNode7.Text = "About";
            treeNode7.ToolTipText = "See About Information";
            this.myTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6,
            treeNode7});
            this.myTreeView.SelectedImageIndex = 0;
            this.myTreeView.Size = new System.Drawing.Size(198, 326);
            this.myTreeView.TabIndex = 0;
            this.myTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.myTreeView_AfterSelect);
            // 
            // treeImageList
            // 
            this.treeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeImageList.ImageStream")));
            this.treeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.treeImageList.Images.SetKeyName(0, "hooks.png");
            this.treeImageList.Images.SetKeyName(1, "clients.png");
            this.treeImageList.Images.SetKeyName(2, "clipboard.png");
            this.treeImageList.Images.SetKeyName(3, "Logger.png");
            this.treeImageList.Images.SetKeyName(4, "diagnostics.png");
            this.treeImageList.Images.SetKeyName(5, "update.png");
            this.treeImageList.Images.SetKeyName(6, "about.png");
            // 
            // MainPanel
            // 
            this.MainPanel.Location = new System.Drawing.Point(198, 0);
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.Size = new System.Drawing.Size(479, 326);
            this.MainPanel.TabIndex = 1;
            // 
            // BlockInputWorker
            // 
            this.BlockInputWorker.WorkerReportsProgress = true;
            this.BlockInputWorker.WorkerSupportsCancellation = true;
            this.BlockInputWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BlockInputWorker_DoWork);
            this.BlockInputWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BlockInputWorker_RunWorkerCompleted);
            // 
            // sendInputWorker
            // 
            this.sendInputWorker.WorkerSupportsCancellation = true;
            this.sendInputWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.sendInputWorker_DoWork);
            this.sendInputWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.sendInputWorker_RunWorkerCompleted);
            // 
            // sendTextWorker
            // 
            this.sendTextWorker.WorkerSupportsCancellation = true;
            this.sendTextWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.sendTextWorker_DoWork);
            this.sendTextWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.sendTextWorker_RunWorkerCompleted);
            // 
            // SendKeyAfterWorker
            // 
            this.SendKeyAfterWorker.WorkerSupportsCancellation = true;
            this.SendKeyAfterWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.SendKeyAfterWorker_DoWork);
            this.SendKeyAfterWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.SendKeyAfterWorker_RunWorkerCompleted);
            // 
            // mynotifyicon
            // 
            this.mynotifyicon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.mynotifyicon.ContextMenuStrip = this.contextMenuStrip1;
            this.mynotifyicon.Icon = ((System.Drawing.Icon)(resources.GetObject("mynotifyicon.Icon")));
            this.mynotifyicon.Text = "Desktop Dialing";
            this.mynotifyicon.Visible = true;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.checkForUpdatesToolStripMenuItem,
            this.checkAtStartupToolStripMenuItem,
            this.changeConfigToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(183, 158);
            this.contextMenuStrip1.Opened += new System.EventHandler(this.contextMenuStrip1_Opened);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Image = global::DesktopDialing.Properties.Resources.about1;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.aboutToolStripMenuItem.Text = "About..";
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.Image = global::DesktopDialing.Properties.Resources.update1;
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.checkForUpdatesToolStripMenuItem.Text = "Check For Updates...";
            // 
            // checkAtStartupToolStripMenuItem
            // 
            this.checkAtStartupToolStripMenuItem.Enabled = false;
            this.checkAtStartupToolStripMenuItem.Name = "checkAtStartupToolStripMenuItem";
            this.checkAtStartupToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.checkAtStartupToolStripMenuItem.Text = "Check at startup";
            this.checkAtStartupToolStripMenuItem.Visible = false;
            // 
            // changeConfigToolStripMenuItem
            // 
            this.changeConfigToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.interceptKeyToolStripMenuItem,
            this.interceptAltToolStripMenuItem,
            this.sendKeyAfterToolStripMenuItem,
            this.interceptMouseToolStripMenuItem});
            this.changeConfigToolStripMenuItem.Name = "changeConfigToolStripMenuItem";
            this.changeConfigToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.changeConfigToolStripMenuItem.Text = "Change Config...";
            // 
            // interceptKeyToolStripMenuItem
            // 
            this.interceptKeyToolStripMenuItem.Name = "interceptKeyToolStripMenuItem";
            this.interceptKeyToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.interceptKeyToolStripMenuItem.Text = "Intercept Key";
            // 
            // interceptAltToolStripMenuItem
            // 
            this.interceptAltToolStripMenuItem.Enabled = false;
            this.interceptAltToolStripMenuItem.Name = "interceptAltToolStripMenuItem";
            this.interceptAltToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.interceptAltToolStripMenuItem.Text = "Intercept Alt";
            this.interceptAltToolStripMenuItem.Visible = false;
            // 
            // sendKeyAfterToolStripMenuItem
            // 
            this.sendKeyAfterToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripTextBoxDelay});
            this.sendKeyAfterToolStripMenuItem.Name = "sendKeyAfterToolStripMenuItem";
            this.sendKeyAfterToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.sendKeyAfterToolStripMenuItem.Text = "Send Key After (value in ms)";
            // 
            // toolStripTextBoxDelay
            // 
            this.toolStripTextBoxDelay.MaxLength = 4;
            this.toolStripTextBoxDelay.Name = "toolStripTextBoxDelay";
            this.toolStripTextBoxDelay.ShortcutsEnabled = false;
            this.toolStripTextBoxDelay.Size = new System.Drawing.Size(100, 23);
            this.toolStripTextBoxDelay.TextChanged += new System.EventHandler(this.toolStripTextBoxDelay_TextChanged);
            // 
            // interceptMouseToolStripMenuItem
            // 
            this.interceptMouseToolStripMenuItem.Enabled = false;
            this.interceptMouseToolStripMenuItem.Name = "interceptMouseToolStripMenuItem";
            this.interceptMouseToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.interceptMouseToolStripMenuItem.Text = "Intercept Mouse";
            this.interceptMouseToolStripMenuItem.Visible = false;
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Image = global::DesktopDialing.Properties.Resources.settings;
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.settingsToolStripMenuItem.Text = "Settings...";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = global::DesktopDialing.Properties.Resources.exit;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            // 
            // SendKeyAfterWorker2
            // 
            this.SendKeyAfterWorker2.WorkerSupportsCancellation = true;
            this.SendKeyAfterWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.SendKeyAfterWorker2_DoWork);
            this.SendKeyAfterWorker2.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.SendKeyAfterWorker2_RunWorkerCompleted);
            // 
            // sendCommandWorker
            // 
            this.sendCommandWorker.WorkerSupportsCancellation = true;
            this.sendCommandWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.sendCommandWorker_DoWork);
            this.sendCommandWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.sendCommandWorker_RunWorkerCompleted);
            // 
            // FormWithTreeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(678, 327);
            this.Controls.Add(this.MainPanel);
            this.Controls.Add(this.myTreeView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormWithTreeControl";
            this.Text = "Desktop Dialing";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormWithTreeControl_FormClosing);
            this.Load += new System.EventHandler(this.FormWithTreeControl_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #region Static variables
        /// <summary>
        /// Static lists are shared by every instance of the form and live for the whole process.
        /// </summary>
        private static List<client> ClientList = new List<client>();
        private static List<ClientCombinations2> clientcombusercontrols2 = new List<ClientCombinations2>();

        #endregion
    }

    /// <summary>
    /// Args used when there is a change in status of the keyboard event
    /// </summary>
    public class MonitorRegisteredArgs : EventArgs
    {
        /// <summary>
        /// Carries whether the monitor is now registered.
        /// </summary>
        public MonitorRegisteredArgs(bool value)
        {
            MonitorRegisteredValue = value;
        }
        public bool MonitorRegisteredValue { get; private set; }
    }


    /// <summary>
    /// Args used when there is a change in status of the keyboard event
    /// </summary>
    public class sendInputClientArgs : EventArgs
    {
        /// <summary>
        /// Carries an int that identifies the client for a send-input change.
        /// </summary>
        public sendInputClientArgs(int value)
        {
            sendInputClientValue = value;
        }
        public int sendInputClientValue { get; private set; }
    }

}
