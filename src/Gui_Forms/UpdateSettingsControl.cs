/*
 * A Windows Forms user control for the update settings. It holds an auto-update check box saved to
 * the application settings, a label for the update server IP address, labels for the installed and
 * available versions, and a manual "Check For Updates" button that calls
 * Program.Update.CheckForUpdate. The constructor builds the controls and then calls
 * LoadDefaultSettings. That method reads the stored settings into static fields and pushes those
 * fields into the controls. The static fields are shared by every instance. Each traced method
 * pairs SiAuto.Main.EnterMethod with a LeaveMethod in finally, so the trace stays balanced when an
 * exception is thrown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Gurock.SmartInspect;
using Microsoft.Win32;
using Point = System.Drawing.Point;

namespace DesktopDialing.Gui_Forms
{
	public class UpdateSettingsControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Static, so every instance shares it; it mirrors Properties.Settings.Default.AutoUpdate
		/// after getAutoUpdate or setAutoUpdate runs.
		/// </summary>
		private static bool AutoUpdate;
		private static bool debugMode;
		/// <summary>
		/// Cached server address, read by getNextGenIpAddress and written back by
		/// setNextGenIpAddress.
		/// </summary>
		private static string NextGenIpAddress;
		private System.Windows.Forms.GroupBox startUpGroupBox;
		private System.Windows.Forms.GroupBox UpdateSettingsGroupBox;
		
		private static void getAutoUpdate()
		{
			AutoUpdate = Properties.Settings.Default.AutoUpdate;
		}

		/// <summary>
		/// Updates the cache, then the setting, then calls Save(), so each call writes the user
		/// settings to disk at once.
		/// </summary>
		private static void setAutoUpdate(bool value)
		{
			AutoUpdate = value;
			Properties.Settings.Default.AutoUpdate = AutoUpdate;
			Properties.Settings.Default.Save();
		}
		
		/// <summary>
		/// CheckBox raises CheckedChanged only when the value actually changes, and that handler
		/// then persists the value through setAutoUpdate.
		/// </summary>
		private void updateTheAutoUpdateCheckbox(bool value)
		{
			this.AutoUpdatecheckBox.Checked = value;
			
		}
		
		private System.Windows.Forms.Button checkForUpdatesButton;
		private System.Windows.Forms.Label currentVersionLabel;
		private System.Windows.Forms.Label updateStatusLabel;

		/// <summary>
		/// Adds a prefix to the text, e.g. "2.1" becomes "Available version: 2.1"; an empty string
		/// leaves only the prefix.
		/// </summary>
		public void setUpdateStatusLabel(string text, Color color)
		{

			SiAuto.Main.EnterMethod(this, "setUpdateStatusLabel");
			try
			{
				updateStatusLabel.Text = string.Format("Available version: {0}",text);
				updateStatusLabel.ForeColor = color;
			}
			finally
			{
				SiAuto.Main.LogString("Available version:", text);
				SiAuto.Main.LeaveMethod(this, "setUpdateStatusLabel");
			}
		}

		/// <summary>
		/// add=true stores a value named DesktopDialing under the current user's Run key; add=false
		/// deletes that value, and the no-argument DeleteValue overload throws ArgumentException if
		/// the value is absent.
		/// </summary>
		private static void SetStartupRegistry(bool add)
		{
			
			SiAuto.Main.EnterMethod("SetStartupRegistry");
			try
			{
				RegistryKey rk =  Registry.CurrentUser.OpenSubKey
					("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);
				
				// The quotes keep an executable path that contains spaces together as a single
				// command.
				if (add)
					rk.SetValue("DesktopDialing", "\"" + System.Windows.Forms.Application.ExecutablePath + "\"");
				else
					rk.DeleteValue("DesktopDialing");
				
				rk.Close();
			}
			finally
			{
				SiAuto.Main.LogBool("add", add);
				SiAuto.Main.LeaveMethod("SetStartupRegistry");
			}
		}

		/// <summary>
		/// Returns true when a DesktopDialing value exists, whatever it holds; result is assigned
		/// before return, so the finally logs the real outcome.
		/// </summary>
		private static bool GetStartupRegistry()
		{
			
			SiAuto.Main.EnterMethod("GetStartupRegistry");
			bool result = false;
			try
			{
				RegistryKey rk = Registry.CurrentUser.OpenSubKey
				                                                         ("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);
				
				result = rk.GetValue("DesktopDialing") != null;
				
				rk.Close();

				return result;
			}
			finally
			{
				SiAuto.Main.LogBool("GetStartupRegistry result", result);
				SiAuto.Main.LeaveMethod("GetStartupRegistry");
			}
		}
		
		private void updateTheStartupCheckBox(bool value)
		{
			this.startupCheckBox.Checked = value;
		}
		
		private static void getNextGenIpAddress()
		{
			
			NextGenIpAddress = Properties.Settings.Default.NextGenIpAddress;
			SiAuto.Main.LogString(Level.Debug, "NextGenIpAddress", NextGenIpAddress);
		}
		
		
		private static void setNextGenIpAddress(string value)
		{
			
			SiAuto.Main.LogString(Level.Debug, "NextGenIpAddress", value);
			NextGenIpAddress = value;
			Properties.Settings.Default.NextGenIpAddress = NextGenIpAddress;
			Properties.Settings.Default.Save();
		}
		private System.Windows.Forms.ToolTip toolTip;
		public System.Windows.Forms.CheckBox startupCheckBox;
		public System.Windows.Forms.CheckBox AutoUpdatecheckBox;
		private System.Windows.Forms.GroupBox groupBoxIpAddress;
		private System.Windows.Forms.Label labelIpAddress;
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Null or empty text only shows the placeholder: nothing is saved, the status label is
		/// untouched, and the finally still logs. Otherwise the label shows the raw text with no
		/// prefix, the text is persisted, and the status label is reset to "Available version: " in
		/// black.
		/// </summary>
		public void updatetheNextGenIpAddressLabel(string text) {
			SiAuto.Main.EnterMethod(this, "updatetheNextGenIpAddressLabel");
			try {
				if (string.IsNullOrEmpty(text)) {
					labelIpAddress.Text = "Ip Address: Empty";
					return;
				}
				labelIpAddress.Text = text;
				setNextGenIpAddress(text);
				this.setUpdateStatusLabel(string.Empty, Color.Black);
			}
			finally {
				SiAuto.Main.LogString("NextGenIpAddress", text);
				SiAuto.Main.LeaveMethod(this, "updatetheNextGenIpAddressLabel");
			}
		}
		
		private void UpdateLabels()
		{
			
			SiAuto.Main.EnterMethod(this, "UpdateLabels");
			try
			{
				this.setCurrentVersionLabel(ApplicationDetails.FileVersion, Color.Black);
			}
			finally
			{
				SiAuto.Main.LeaveMethod(this, "UpdateLabels");
			}
		}

		private void setCurrentVersionLabel(string text, Color color)
		{
			
			SiAuto.Main.EnterMethod(this, "setCurrentVersionLabel");
			try
			{
				this.currentVersionLabel.Text = string.Format("Installed version:{0}",text);
				this.currentVersionLabel.ForeColor = color;
			}
			finally
			{
				SiAuto.Main.LogString("Version", text);
				SiAuto.Main.LeaveMethod(this, "setCurrentVersionLabel");
			}

		}
		
		public UpdateSettingsControl()
		{
			SiAuto.Main.LogSeparator(Level.Debug);
			SiAuto.Main.LogMessage("UpdateSettings ctor");
			SiAuto.Main.LogSeparator(Level.Debug);

			SiAuto.Main.EnterMethod(this, "UpdateSettingsControl constructor");
			
			try {
				
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
				
				this.LoadDefaultSettings();
			}
			finally
			{
				SiAuto.Main.LeaveMethod(this, "UpdateSettingsControl constructor");
			}
		}

		/// <summary>
		/// args[0] is the executable path, so only the first real argument is checked, with
		/// case-sensitive Equals. With extra arguments other than "/debug", debugMode keeps its
		/// earlier value.
		/// </summary>
		private void checkArgs()
		{

			SiAuto.Main.EnterMethod(this, "checkArgs");
			try
			{
				string[] args = System.Environment.GetCommandLineArgs();
				if (args.Length > 1)
				{
					if (args[1].Equals("/debug"))
					{
						debugMode = true;
						return;
					}
				}
				else
				{
					debugMode = false;
				}
			}
			finally
			{
				SiAuto.Main.LogBool("debugMode", debugMode);
				SiAuto.Main.LeaveMethod(this, "checkArgs");
			}
		}
		/// <summary> 
		/// Loads the application default settings from a configuration file.
		/// </summary>
		public void LoadDefaultSettings()
		{

			SiAuto.Main.EnterMethod(this, "LoadDefaultSettings");
			try
			{
				// Each setting is read into its static field before that field is pushed to its
				// control.
				UpdateSettingsControl.getAutoUpdate();
				this.updateTheAutoUpdateCheckbox(UpdateSettingsControl.AutoUpdate);

				getNextGenIpAddress();
				// Passing a non-empty stored address saves it back again and clears the
				// available-version text.
				this.updatetheNextGenIpAddressLabel(NextGenIpAddress);
				
				this.UpdateLabels();
				
			}
			finally
			{				
				SiAuto.Main.LeaveMethod(this, "LoadDefaultSettings");
			}
		}

		/// <summary>
		/// Sets required settings.
		/// </summary>
		private void OverrideSettings()
		{

			SiAuto.Main.EnterMethod(this, "OverrideSettings");
			try {
				// If the box was unchecked, this raises CheckedChanged, which persists
				// AutoUpdate=true.
				this.AutoUpdatecheckBox.Checked = true;   // Set Boolean Value
						
			}
			finally
			{
				SiAuto.Main.LogBool("Auto Update Enabled", this.AutoUpdatecheckBox.Checked);
				SiAuto.Main.LogBool("Auto Startup Enabled", this.startupCheckBox.Checked);
				SiAuto.Main.LeaveMethod(this, "OverrideSettings");
			}
		}

		private void AutoUpdatecheckBox_CheckedChanged(object sender, EventArgs e)
		{
			SiAuto.Main.EnterMethod(this, "AutoUpdatecheckBox_CheckedChanged");
			try
			{
				// Copies the check box state into the saved AutoUpdate setting.
				if (this.AutoUpdatecheckBox.Checked == true)
				{
					setAutoUpdate(true);
				}
				else
				{
					setAutoUpdate(false);
				}
			}
			finally
			{
				SiAuto.Main.LogBool(Level.Debug, "InterceptMouse", this.AutoUpdatecheckBox.Checked);
				SiAuto.Main.LeaveMethod(this, "AutoUpdatecheckBox_CheckedChanged");
			}
		}

		/// <summary>
		/// Declares a link-time demand for write permission on the current user's Run key.
		/// </summary>
		[System.Security.Permissions.RegistryPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Write=@"HKEY_CURRENT_USER\SOFTWARE\Microsoft\Windows\CurrentVersion\Run")]
		private void startupCheckBox_CheckedChanged(object sender, EventArgs e)
		{

			// Only logs the new check box state; no registry change is made here.
			SiAuto.Main.EnterMethod(this, "startupCheckBox_CheckedChanged");
			try {

			}
			finally {
				SiAuto.Main.LogBool("Auto Startup", startupCheckBox.Checked);
				SiAuto.Main.LeaveMethod(this, "startupCheckBox_CheckedChanged");
			}
		}

		private void checkForUpdatesButton_Click(object sender, EventArgs e)
		{

			SiAuto.Main.EnterMethod(this, "checkForUpdatesButton_Click");
			try {
				// The separators mark the manual check in the log.
				SiAuto.Main.LogSeparator(Level.Verbose);
				SiAuto.Main.LogMessage("Manual Update");
				SiAuto.Main.LogSeparator(Level.Verbose);

				Program.Update.CheckForUpdate();
			}
			finally {
				SiAuto.Main.LeaveMethod(this, "checkForUpdatesButton_Click");
			}
		}

		/// <summary>
		/// Public so code outside the control can change the button's enabled state.
		/// </summary>
		public void disableCheckForUpdatesButton()
		{
			SiAuto.Main.EnterMethod(this, "disableCheckForUpdatesButton");
			try
			{
				this.checkForUpdatesButton.Enabled=false;
			}
			finally
			{
				SiAuto.Main.LeaveMethod(this, "disableCheckForUpdatesButton");
			}
		}

		public void enableCheckForUpdatesButton()
		{
			SiAuto.Main.EnterMethod(this, "enableCheckForUpdatesButton");
			try
			{
				this.checkForUpdatesButton.Enabled=true;
			}
			finally
			{
				SiAuto.Main.LeaveMethod(this, "enableCheckForUpdatesButton");
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true only on an explicit Dispose; components owns the tooltip.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.startUpGroupBox = new System.Windows.Forms.GroupBox();
			this.startupCheckBox = new System.Windows.Forms.CheckBox();
			this.UpdateSettingsGroupBox = new System.Windows.Forms.GroupBox();
			this.currentVersionLabel = new System.Windows.Forms.Label();
			this.updateStatusLabel = new System.Windows.Forms.Label();
			this.checkForUpdatesButton = new System.Windows.Forms.Button();
			this.AutoUpdatecheckBox = new System.Windows.Forms.CheckBox();
			this.groupBoxIpAddress = new System.Windows.Forms.GroupBox();
			this.labelIpAddress = new System.Windows.Forms.Label();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.startUpGroupBox.SuspendLayout();
			this.UpdateSettingsGroupBox.SuspendLayout();
			this.groupBoxIpAddress.SuspendLayout();
			this.SuspendLayout();
			// 
			// startUpGroupBox
			// 
			this.startUpGroupBox.Controls.Add(this.startupCheckBox);
			this.startUpGroupBox.Enabled = false;
			this.startUpGroupBox.Location = new Point(20, 185);
			this.startUpGroupBox.Name = "startUpGroupBox";
			this.startUpGroupBox.Size = new Size(439, 56);
			this.startUpGroupBox.TabIndex = 1;
			this.startUpGroupBox.TabStop = false;
			this.startUpGroupBox.Text = "Windows Startup Options";
			// 
			// startupCheckBox
			// 
			this.startupCheckBox.AutoSize = true;
			this.startupCheckBox.Enabled = false;
			this.startupCheckBox.Location = new Point(15, 19);
			this.startupCheckBox.Name = "startupCheckBox";
			this.startupCheckBox.Size = new Size(140, 17);
			this.startupCheckBox.TabIndex = 0;
			this.startupCheckBox.Text = "Run on windows startup";
			this.toolTip.SetToolTip(this.startupCheckBox, "This option will automatically start DesktopDialing when a user logs in to his windows session");
			this.startupCheckBox.UseVisualStyleBackColor = true;
			this.startupCheckBox.CheckedChanged += this.startupCheckBox_CheckedChanged;
			// 
			// UpdateSettingsGroupBox
			// 
			this.UpdateSettingsGroupBox.Controls.Add(this.currentVersionLabel);
			this.UpdateSettingsGroupBox.Controls.Add(this.updateStatusLabel);
			this.UpdateSettingsGroupBox.Controls.Add(this.checkForUpdatesButton);
			this.UpdateSettingsGroupBox.Controls.Add(this.AutoUpdatecheckBox);
			this.UpdateSettingsGroupBox.Controls.Add(this.groupBoxIpAddress);
			this.UpdateSettingsGroupBox.Location = new Point(20, 16);
			this.UpdateSettingsGroupBox.Name = "UpdateSettingsGroupBox";
			this.UpdateSettingsGroupBox.Size = new Size(439, 158);
			this.UpdateSettingsGroupBox.TabIndex = 2;
			this.UpdateSettingsGroupBox.TabStop = false;
			this.UpdateSettingsGroupBox.Text = "Update Settings";
			// 
			// currentVersionLabel
			// 
			this.currentVersionLabel.AutoSize = true;
			this.currentVersionLabel.Location = new Point(12, 110);
			this.currentVersionLabel.Name = "currentVersionLabel";
			this.currentVersionLabel.Size = new Size(100, 13);
			this.currentVersionLabel.TabIndex = 5;
			this.currentVersionLabel.Text = "Installed version:{0}";
			// 
			// updateStatusLabel
			// 
			this.updateStatusLabel.AutoSize = true;
			this.updateStatusLabel.Location = new Point(12, 133);
			this.updateStatusLabel.Name = "updateStatusLabel";
			this.updateStatusLabel.Size = new Size(328, 13);
			this.updateStatusLabel.TabIndex = 4;
			this.updateStatusLabel.Text = "Available version: You are already using the latest Desktop Dialing version";
			// 
			// checkForUpdatesButton
			// 
			this.checkForUpdatesButton.Location = new Point(322, 22);
			this.checkForUpdatesButton.Name = "checkForUpdatesButton";
			this.checkForUpdatesButton.Size = new Size(111, 23);
			this.checkForUpdatesButton.TabIndex = 3;
			this.checkForUpdatesButton.Text = "Check For Updates";
			this.toolTip.SetToolTip(this.checkForUpdatesButton, "Check manually for updates");
			this.checkForUpdatesButton.UseVisualStyleBackColor = true;
			this.checkForUpdatesButton.Click += this.checkForUpdatesButton_Click;
			// 
			// AutoUpdatecheckBox
			// 
			this.AutoUpdatecheckBox.AutoSize = true;
			this.AutoUpdatecheckBox.Location = new Point(15, 22);
			this.AutoUpdatecheckBox.Name = "AutoUpdatecheckBox";
			this.AutoUpdatecheckBox.Size = new Size(177, 17);
			this.AutoUpdatecheckBox.TabIndex = 0;
			this.AutoUpdatecheckBox.Text = "Automatically check for updates";
			this.toolTip.SetToolTip(this.AutoUpdatecheckBox, "Desktop Dialing will automatically check for updates on startup");
			this.AutoUpdatecheckBox.UseVisualStyleBackColor = true;
			this.AutoUpdatecheckBox.CheckedChanged += this.AutoUpdatecheckBox_CheckedChanged;
			// 
			// groupBoxIpAddress
			// 
			this.groupBoxIpAddress.Controls.Add(this.labelIpAddress);
			this.groupBoxIpAddress.Location = new Point(15, 48);
			this.groupBoxIpAddress.Name = "groupBoxIpAddress";
			this.groupBoxIpAddress.Size = new Size(234, 50);
			this.groupBoxIpAddress.TabIndex = 7;
			this.groupBoxIpAddress.TabStop = false;
			this.groupBoxIpAddress.Text = "Update server Ip Address";
			// 
			// labelIpAddress
			// 
			this.labelIpAddress.AutoSize = true;
			this.labelIpAddress.Location = new Point(14, 22);
			this.labelIpAddress.Name = "labelIpAddress";
			this.labelIpAddress.Size = new Size(153, 13);
			this.labelIpAddress.TabIndex = 0;
			this.labelIpAddress.Text = "Ip Address:XXX.XXX.XXX.XXX";
			// 
			// UpdateSettingsControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.startUpGroupBox);
			this.Controls.Add(this.UpdateSettingsGroupBox);
			this.Name = "UpdateSettingsControl";
			this.Size = new Size(479, 326);
			this.Load += new EventHandler(this.UpdateSettingsControl_Load);
			this.VisibleChanged += new EventHandler(this.UpdateSettingsControl_VisibleChanged);
			this.startUpGroupBox.ResumeLayout(false);
			this.startUpGroupBox.PerformLayout();
			this.UpdateSettingsGroupBox.ResumeLayout(false);
			this.UpdateSettingsGroupBox.PerformLayout();
			this.groupBoxIpAddress.ResumeLayout(false);
			this.groupBoxIpAddress.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		private void UpdateSettingsControl_VisibleChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Only writes a log entry when the control loads.
		/// </summary>
		private void UpdateSettingsControl_Load(object sender, EventArgs e)
		{

			SiAuto.Main.LogMessage("UpdateSettingsControl_Load");

		}
	}
}
