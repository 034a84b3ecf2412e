/*
 * A WinForms user control for viewing and editing logging settings: an on/off checkbox, a choice
 * between named-pipe and local-file output, a log folder, and two level combo boxes. The
 * constructor builds the controls and then copies each stored setting from Program into them. That
 * copying can raise the controls' change handlers, which write values back through Program's
 * setters and reconfigure SmartInspect. User changes follow the same handler path, and the
 * log-level handler also raises loglevelLogger_changed so other code can follow.
 */
using Gurock.SmartInspect;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DesktopDialing.Gui_Forms
{
  public class LoggerSettingsControl : UserControl
  {
    /// <summary>
    /// Set only in checkArgs: true when the first command-line argument is exactly "/debug".
    /// </summary>
    private static bool debugMode;
    private IContainer components;
    private GroupBox settingsGroupBox;
    private FolderBrowserDialog folderBrowserDialog;
    private Button browseButton;
    private TextBox LogPathTextBox;
    private ToolTip toolTip;
    public CheckBox enableLogCheckbox;
    public RadioButton tcpProtocolRadioButton;
    public RadioButton localFileRadioButton;
    private ComboBox defaultLogLevelComboBox;
    private Label defaultLogLevelLabel;
    private Label defaultLevelLabel;
    private ComboBox LogLevelComboBox;

    /// <summary>
    /// Raised after LogLevelComboBox changes, carrying the selected item's text (an empty string
    /// when nothing is selected).
    /// </summary>
    public event EventHandler<LogLevelArgs> loglevelLogger_changed;

    private void updateTheEnableLogCheckbox(bool value)
    {
      this.enableLogCheckbox.Checked = value;
    }

    private void updateTheTcpProtocolRadiobox(bool value)
    {
      this.tcpProtocolRadioButton.Checked = value;
    }

    private void setLogPathTextBoxText(string text)
    {
      this.LogPathTextBox.Text = text;
    }

    private void updateThelocalFileRadioBox(bool value)
    {
      this.localFileRadioButton.Checked = value;
    }

    /// <summary>
    /// Maps a level name to its index in the Items order set in InitializeComponent, so "Warning"
    /// selects 3. Any other string, including null, clears the selection with -1.
    /// </summary>
    private void updateTheDefaultLogLevelCombobox(string value)
    {
      switch (value)
      {
        case "Debug":
          this.defaultLogLevelComboBox.SelectedIndex = 0;
          break;
        case "Verbose":
          this.defaultLogLevelComboBox.SelectedIndex = 1;
          break;
        case "Message":
          this.defaultLogLevelComboBox.SelectedIndex = 2;
          break;
        case "Warning":
          this.defaultLogLevelComboBox.SelectedIndex = 3;
          break;
        case "Error":
          this.defaultLogLevelComboBox.SelectedIndex = 4;
          break;
        default:
          this.defaultLogLevelComboBox.SelectedIndex = -1;
          break;
      }
    }

    /// <summary>
    /// Same mapping for LogLevelComboBox. Changing SelectedIndex raises
    /// LogLevelComboBox_SelectedIndexChanged, but setting the index it already has raises nothing.
    /// </summary>
    private void updateTheLogLevelCombobox(string value)
    {
      switch (value)
      {
        case "Debug":
          this.LogLevelComboBox.SelectedIndex = 0;
          break;
        case "Verbose":
          this.LogLevelComboBox.SelectedIndex = 1;
          break;
        case "Message":
          this.LogLevelComboBox.SelectedIndex = 2;
          break;
        case "Warning":
          this.LogLevelComboBox.SelectedIndex = 3;
          break;
        case "Error":
          this.LogLevelComboBox.SelectedIndex = 4;
          break;
        default:
          this.LogLevelComboBox.SelectedIndex = -1;
          break;
      }
    }

    /// <summary>
    /// InitializeComponent must run before LoadDefaultSettings, because loading writes into the
    /// controls and relies on the handlers already being wired.
    /// </summary>
    public LoggerSettingsControl()
    {
      SiAuto.Main.LogSeparator(Level.Debug);
      SiAuto.Main.LogMessage("LoggerSettings ctor");
      SiAuto.Main.LogSeparator(Level.Debug);
      SiAuto.Main.EnterMethod(this, "LoggerSettingsControl Constructor");
      try
      {
        this.InitializeComponent();
        this.LoadDefaultSettings();
      }
      finally
      {
        SiAuto.Main.LeaveMethod(this, "LoggerSettingsControl Constructor");
      }
    }

    /// <summary>
    /// Index 0 of the command-line array is the program itself, so index 1 is the first user
    /// argument, compared case-sensitively. If a first argument exists but is not "/debug",
    /// debugMode keeps its previous value. In every case the finally block logs it.
    /// </summary>
    private void checkArgs()
    {
      SiAuto.Main.EnterMethod(this, "checkArgs");
      try
      {
        string[] commandLineArgs = Environment.GetCommandLineArgs();
        if (commandLineArgs.Length > 1)
        {
          if (commandLineArgs[1].Equals("/debug"))
          {
            LoggerSettingsControl.debugMode = true;
            return;
          }
        }
        else
          LoggerSettingsControl.debugMode = false;
      }
      finally
      {
        SiAuto.Main.LogBool("debugMode", LoggerSettingsControl.debugMode);
        SiAuto.Main.LeaveMethod(this, "checkArgs");
      }
    }

    /// <summary>
    /// Each Program.getX call is made before the matching Program property is read, so keep each
    /// pair together. Both radio buttons sit in settingsGroupBox, so checking one clears the other.
    /// When both stored flags are true, the later local-file assignment wins, and that uncheck
    /// raises the named-pipe handler with false.
    /// </summary>
    private void LoadDefaultSettings()
    {
      SiAuto.Main.EnterMethod(this, "LoadDefaultSettings");
      try
      {
        Program.getLogTcp();
        this.updateTheTcpProtocolRadiobox(Program.LogTcp);
        Program.getLogPath();
        this.setLogPathTextBoxText(Program.LogPath);
        Program.getLogLocal();
        this.updateThelocalFileRadioBox(Program.LogLocal);
        Program.getEnableLog();
        this.updateTheEnableLogCheckbox(Program.EnableLog);
        Program.getDeFaultLogLevel();
        this.updateTheDefaultLogLevelCombobox(Program.DefaultLogLevel);
        Program.getLogLevel();
        this.updateTheLogLevelCombobox(Program.LogLevel);
      }
      finally
      {
        SiAuto.Main.LeaveMethod(this, "LoadDefaultSettings");
      }
    }

    /// <summary>
    /// Forces local-file output and logging on; checking the local radio button clears the
    /// named-pipe one. The finally block logs all three states even if an assignment throws.
    /// </summary>
    private void OverrideSettings()
    {
      SiAuto.Main.EnterMethod(this, "OverrideSettings");
      try
      {
        this.localFileRadioButton.Checked = true;
        this.enableLogCheckbox.Checked = true;
      }
      finally
      {
        SiAuto.Main.LogBool("Enable Log", this.enableLogCheckbox.Checked);
        SiAuto.Main.LogBool("Use Local File", this.localFileRadioButton.Checked);
        SiAuto.Main.LogBool("Use Named pipe protocol", this.tcpProtocolRadioButton.Checked);
        SiAuto.Main.LeaveMethod(this, "OverrideSettings");
      }
    }

    /// <summary>
    /// Both branches store the checkbox state and switch SmartInspect on or off to match it.
    /// </summary>
    private void enableLogCheckbox_CheckedChanged(object sender, EventArgs e)
    {
      SiAuto.Main.EnterMethod(this, "enableLogCheckbox_CheckedChanged");
      try
      {
        if (this.enableLogCheckbox.Checked)
        {
          Program.setEnableLog(true);
          Program.EnableDisableSiAuto(true);
        }
        else
        {
          Program.setEnableLog(false);
          Program.EnableDisableSiAuto(false);
        }
      }
      finally
      {
        SiAuto.Main.LogBool(Level.Debug, "EnableLog", this.enableLogCheckbox.Checked);
        SiAuto.Main.LeaveMethod(this, "enableLogCheckbox_CheckedChanged");
      }
    }

    /// <summary>
    /// Only the checked branch reconfigures SmartInspect. This button usually becomes unchecked
    /// because the local-file button was checked, and that handler sets up its own output.
    /// </summary>
    private void tcpProtocolCheckbox_CheckedChanged(object sender, EventArgs e)
    {
      SiAuto.Main.EnterMethod(this, "tcpProtocolCheckbox_CheckedChanged");
      try
      {
        if (this.tcpProtocolRadioButton.Checked)
        {
          Program.setLogTcp(true);
          Program.EnableSiAutoTcp();
        }
        else
          Program.setLogTcp(false);
      }
      finally
      {
        SiAuto.Main.LogBool(Level.Debug, "LogTcp", this.tcpProtocolRadioButton.Checked);
        SiAuto.Main.LeaveMethod(this, "tcpProtocolCheckbox_CheckedChanged");
      }
    }

    /// <summary>
    /// Opens local-file output at the current Program.LogPath.
    /// </summary>
    private void localFileCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      SiAuto.Main.EnterMethod(this, "localFileCheckBox_CheckedChanged");
      try
      {
        if (this.localFileRadioButton.Checked)
        {
          Program.setLogLocal(true);
          Program.EnableSiAutoLocal(Program.LogPath);
        }
        else
          Program.setLogLocal(false);
      }
      finally
      {
        SiAuto.Main.LogBool(Level.Debug, "LogLocal", this.localFileRadioButton.Checked);
        SiAuto.Main.LeaveMethod(this, "localFileCheckBox_CheckedChanged");
      }
    }

    /// <summary>
    /// The dialog starts at the current log path. On cancel the method returns, and the finally
    /// block still leaves the method.
    /// </summary>
    private void browseButton_Click(object sender, EventArgs e)
    {
      SiAuto.Main.EnterMethod(this, "Handler for browseButton_Click");
      try
      {
        this.folderBrowserDialog.SelectedPath = Program.LogPath;
        this.folderBrowserDialog.ShowNewFolderButton = false;
        if (this.folderBrowserDialog.ShowDialog() != DialogResult.OK)
          return;
        SiAuto.Main.LogMessage("result == DialogResult.OK");
        Program.LogPath = this.folderBrowserDialog.SelectedPath;
        SiAuto.Main.LogMessage("LogPath:{0}", Program.LogPath);
        Program.setLogPath(Program.LogPath);
        this.setLogPathTextBoxText(Program.LogPath);
        // Checking the radio button runs localFileCheckBox_CheckedChanged only if it was
        // unchecked. The explicit call below makes the new path take effect when it was already
        // checked.
        this.updateThelocalFileRadioBox(true);
        Program.EnableSiAutoLocal(Program.LogPath);
      }
      finally
      {
        SiAuto.Main.LeaveMethod(this, "Handler for browseButton_Click");
      }
    }

    /// <summary>
    /// Each case applies the level to SmartInspect and stores its name. Any other item text changes
    /// nothing. This handler has no Enter/LeaveMethod tracing.
    /// </summary>
    private void defaultLogLevelComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      string str = this.defaultLogLevelComboBox.SelectedItem.ToString();
      switch (str)
      {
        case "Debug":
          Program.setGurockDefaultLogLevel(Level.Debug);
          Program.setDefaultLogLevel("Debug");
          break;
        case "Verbose":
          Program.setGurockDefaultLogLevel(Level.Verbose);
          Program.setDefaultLogLevel("Verbose");
          break;
        case "Message":
          Program.setGurockDefaultLogLevel(Level.Message);
          Program.setDefaultLogLevel("Message");
          break;
        case "Warning":
          Program.setGurockDefaultLogLevel(Level.Warning);
          Program.setDefaultLogLevel("Warning");
          break;
        case "Error":
          Program.setGurockDefaultLogLevel(Level.Error);
          Program.setDefaultLogLevel("Error");
          break;
      }
    }

    private void LogLevelComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      SiAuto.Main.EnterMethod(this, "Logger LogLevelComboBox_SelectedIndexChanged");
      try
      {
        // Convert.ToString turns a null selection into an empty string, which matches no case but
        // is still passed to the event below.
        string str = Convert.ToString(this.LogLevelComboBox.SelectedItem);
        switch (str)
        {
          case "Debug":
            Program.setGurockLogLevel(Level.Debug);
            Program.setLogLevel("Debug");
            break;
          case "Verbose":
            Program.setGurockLogLevel(Level.Verbose);
            Program.setLogLevel("Verbose");
            break;
          case "Message":
            Program.setGurockLogLevel(Level.Message);
            Program.setLogLevel("Message");
            break;
          case "Warning":
            Program.setGurockLogLevel(Level.Warning);
            Program.setLogLevel("Warning");
            break;
          case "Error":
            Program.setGurockLogLevel(Level.Error);
            Program.setLogLevel("Error");
            break;
        }
        // When local-file output is on, it is set up again with the current path after the level
        // change.
        if (Program.LogLocal)
          Program.EnableSiAutoLocal(Program.LogPath);
        SiAuto.Main.LogString(Level.Debug, "Connections", SiAuto.Si.Connections.ToString());
        this.loglevelLogger_changed?.Invoke(this, new LogLevelArgs(str));
      }
      finally
      {
        SiAuto.Main.LeaveMethod(this, "Logger LogLevelComboBox_SelectedIndexChanged");
      }
    }

    /// <summary>
    /// Applies a level chosen elsewhere. A real index change re-enters
    /// LogLevelComboBox_SelectedIndexChanged and raises loglevelLogger_changed again. A relay back
    /// with the same level stops there, because an unchanged index raises no event.
    /// </summary>
    public void Logger_loglevelchanged_Handler(object sender, LogLevelArgs e)
    {
      SiAuto.Main.EnterMethod(this, "Logger_loglevelchanged_Handler");
      try
      {
        this.updateTheLogLevelCombobox(e.LogLevelValue);
      }
      finally
      {
        SiAuto.Main.LeaveMethod(this, "Logger_loglevelchanged_Handler");
      }
    }

    /// <summary>
    /// components holds the ToolTip, which was created with it. The child controls are disposed by
    /// the base class through Controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Handlers are attached here, so any later assignment to Checked or SelectedIndex runs them.
    /// Both combo boxes list levels in the order the update methods' index mapping expects.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = (IContainer) new Container();
      this.settingsGroupBox = new GroupBox();
      this.browseButton = new Button();
      this.LogPathTextBox = new TextBox();
      this.localFileRadioButton = new RadioButton();
      this.tcpProtocolRadioButton = new RadioButton();
      this.enableLogCheckbox = new CheckBox();
      this.folderBrowserDialog = new FolderBrowserDialog();
      this.toolTip = new ToolTip(this.components);
      this.defaultLogLevelComboBox = new ComboBox();
      this.defaultLogLevelLabel = new Label();
      this.LogLevelComboBox = new ComboBox();
      this.defaultLevelLabel = new Label();
      this.settingsGroupBox.SuspendLayout();
      this.SuspendLayout();
      this.settingsGroupBox.Controls.Add(this.defaultLevelLabel);
      this.settingsGroupBox.Controls.Add(this.LogLevelComboBox);
      this.settingsGroupBox.Controls.Add(this.defaultLogLevelLabel);
      this.settingsGroupBox.Controls.Add(this.defaultLogLevelComboBox);
      this.settingsGroupBox.Controls.Add(this.browseButton);
      this.settingsGroupBox.Controls.Add(this.LogPathTextBox);
      this.settingsGroupBox.Controls.Add(this.localFileRadioButton);
      this.settingsGroupBox.Controls.Add(this.tcpProtocolRadioButton);
      this.settingsGroupBox.Controls.Add(this.enableLogCheckbox);
      this.settingsGroupBox.Location = new Point(20, 16);
      this.settingsGroupBox.Name = "settingsGroupBox";
      this.settingsGroupBox.Size = new Size(439, 173);
      this.settingsGroupBox.TabIndex = 0;
      this.settingsGroupBox.TabStop = false;
      this.settingsGroupBox.Text = "Log Settings";
      this.browseButton.Location = new Point(314, 132);
      this.browseButton.Name = "browseButton";
      this.browseButton.Size = new Size(103, 23);
      this.browseButton.TabIndex = 4;
      this.browseButton.Text = "Select Folder";
      this.toolTip.SetToolTip(this.browseButton, "Use this button to select a new path for the DesktopDialing log");
      this.browseButton.UseVisualStyleBackColor = true;
      this.browseButton.Click += new EventHandler(this.browseButton_Click);
      this.LogPathTextBox.BackColor = SystemColors.ControlLightLight;
      this.LogPathTextBox.Location = new Point(13, 135);
      this.LogPathTextBox.Name = "LogPathTextBox";
      this.LogPathTextBox.ReadOnly = true;
      this.LogPathTextBox.Size = new Size(285, 20);
      this.LogPathTextBox.TabIndex = 3;
      this.toolTip.SetToolTip(this.LogPathTextBox, "Contains the path where the Log Files are saved");
      this.localFileRadioButton.AutoSize = true;
      this.localFileRadioButton.Location = new Point(13, 104);
      this.localFileRadioButton.Name = "localFileRadioButton";
      this.localFileRadioButton.Size = new Size(92, 17);
      this.localFileRadioButton.TabIndex = 2;
      this.localFileRadioButton.Text = "Use Local File";
      this.toolTip.SetToolTip(this.localFileRadioButton, "Uses the file protocol where end-users can open log files and identify configuration problems.");
      this.localFileRadioButton.UseVisualStyleBackColor = true;
      this.localFileRadioButton.CheckedChanged += new EventHandler(this.localFileCheckBox_CheckedChanged);
      this.tcpProtocolRadioButton.AutoSize = true;
      this.tcpProtocolRadioButton.Location = new Point(13, 70);
      this.tcpProtocolRadioButton.Name = "tcpProtocolRadioButton";
      this.tcpProtocolRadioButton.Size = new Size(145, 17);
      this.tcpProtocolRadioButton.TabIndex = 1;
      this.tcpProtocolRadioButton.Text = "Use Named pipe protocol";
      this.toolTip.SetToolTip(this.tcpProtocolRadioButton, "Monitor DesktopDialing in real-time with the SmartInspect Console.\r\nA named pipe protocol is used for local live logging\r\n");
      this.tcpProtocolRadioButton.UseVisualStyleBackColor = true;
      this.tcpProtocolRadioButton.CheckedChanged += new EventHandler(this.tcpProtocolCheckbox_CheckedChanged);
      this.enableLogCheckbox.AutoSize = true;
      this.enableLogCheckbox.Location = new Point(13, 36);
      this.enableLogCheckbox.Name = "enableLogCheckbox";
      this.enableLogCheckbox.Size = new Size(100, 17);
      this.enableLogCheckbox.TabIndex = 0;
      this.enableLogCheckbox.Text = "Enable Logging";
      this.toolTip.SetToolTip(this.enableLogCheckbox, "Enables the Debug Log for DesktopDialing");
      this.enableLogCheckbox.UseVisualStyleBackColor = true;
      this.enableLogCheckbox.CheckedChanged += new EventHandler(this.enableLogCheckbox_CheckedChanged);
      this.defaultLogLevelComboBox.FormattingEnabled = true;
      this.defaultLogLevelComboBox.Items.AddRange(new object[5]{"Debug", "Verbose", "Message", "Warning", "Error"});
      this.defaultLogLevelComboBox.Location = new Point(273, 36);
      this.defaultLogLevelComboBox.Name = "defaultLogLevelComboBox";
      this.defaultLogLevelComboBox.Size = new Size(121, 21);
      this.defaultLogLevelComboBox.TabIndex = 5;
      this.defaultLogLevelComboBox.SelectedIndexChanged += new EventHandler(this.defaultLogLevelComboBox_SelectedIndexChanged);
      this.defaultLogLevelLabel.AutoSize = true;
      this.defaultLogLevelLabel.Location = new Point(270, 20);
      this.defaultLogLevelLabel.Name = "defaultLogLevelLabel";
      this.defaultLogLevelLabel.Size = new Size(91, 13);
      this.defaultLogLevelLabel.TabIndex = 6;
      this.defaultLogLevelLabel.Text = "Default Log Level";
      this.LogLevelComboBox.FormattingEnabled = true;
      this.LogLevelComboBox.Items.AddRange(new object[5]{"Debug", "Verbose", "Message", "Warning", "Error"});
      this.LogLevelComboBox.Location = new Point(273, 85);
      this.LogLevelComboBox.Name = "LogLevelComboBox";
      this.LogLevelComboBox.Size = new Size(121, 21);
      this.LogLevelComboBox.TabIndex = 7;
      this.LogLevelComboBox.SelectedIndexChanged += new EventHandler(this.LogLevelComboBox_SelectedIndexChanged);
      this.defaultLevelLabel.AutoSize = true;
      this.defaultLevelLabel.Location = new Point(270, 69);
      this.defaultLevelLabel.Name = "defaultLevelLabel";
      this.defaultLevelLabel.Size = new Size(54, 13);
      this.defaultLevelLabel.TabIndex = 8;
      this.defaultLevelLabel.Text = "Log Level";
      this.AutoScaleDimensions = new SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.settingsGroupBox);
      this.Name = "LoggerSettingsControl";
      this.Size = new Size(479, 326);
      this.settingsGroupBox.ResumeLayout(false);
      this.settingsGroupBox.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
