/*
 * Implements a reusable About dialog that shows product details, a logo animation that a timer
 * ends after one tick, and an Advanced section for diagnostics and logging. Closing or OK only
 * hides the form, and each show restores the compact height and the starting panel state.
 * Expanding the Advanced section records a start time, writes an HTML report of environment and
 * process figures into the log folder, and then points the embedded browser at that file, so the
 * report must be written before the browser navigates. Picking a log level pushes it to Program
 * and raises loglevelAbout_changed. A public handler takes level changes from elsewhere and
 * updates the combo box.
 */
using Gurock.SmartInspect;
using DesktopDialing.Properties;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Text;
using System.Reflection;
using System.Security.Policy;
using System.Security;
using Microsoft.Win32;
using System.Collections.Generic;

namespace DesktopDialing.Gui_Forms
{
    internal class AboutBox : Form
    {
        #region Private Properties 
        /// <summary>
        /// Start time recorded just before the report is built, so the "Time Elapsed" line shows
        /// how long gathering the figures took.
        /// </summary>
        private DateTime now;
        /// <summary>
        /// One-shot timer: its first tick replaces the animated logo with a still image and stops
        /// itself.
        /// </summary>
        private System.Windows.Forms.Timer timer;
        /// <summary>
        /// Compact height worked out in the constructor; AboutBox_VisibleChanged restores it on
        /// every show.
        /// </summary>
        private int    initialHeight;
        /// <summary>
        /// Distance in pixels within which a window edge is pulled onto the screen's working-area
        /// edge.
        /// </summary>
        private const  int SnapDist = 100;
        #endregion

        #region Constructor Code
        /// <summary>
        /// Fills the labels, collapses the Advanced section, prepares the logo timer and selects
        /// the current log level in the combo box.
        /// </summary>
        public AboutBox()
        {
            InitializeComponent();
            this.Text = String.Format("About {0}", ApplicationDetails.ProductName);
            labelProductName.Text = String.Format("Product Name: {0}", ApplicationDetails.ProductName);
            labelVersion.Text = String.Format("Version: {0}", ApplicationDetails.FileVersion);
            labelCopyright.UseMnemonic = false;
            labelCopyright.Text = ApplicationDetails.CopyRightsDetail;

            // Hiding the diagnostics and log settings panels lets the flow layout move ButtonPanel
            // to the top of AdvancedPanel, where it still shows after the form is shortened below.
            DiagnosticsPanel.Visible = false;
            LogSettingsPanel.Visible = false;
            ButtonPanel.Visible      = true;
            AdvancedPanel.Visible    = true;

            // Cuts the form down to about a 60 pixel strip of AdvancedPanel. With the designer's
            // 335 pixel panel, a height H becomes H + 60 - 335 = H - 275.
            this.Height = this.Height + 60 - AdvancedPanel.Height;
            this.initialHeight = this.Height;
            
            this.logoPictureBox.Image = global::DesktopDialing.Properties.Resources.SEN_Desktop_Dialing_gif;
            // The logo stays disabled, so it does not animate, until the form is loaded or shown.
            this.logoPictureBox.Enabled = false;
            this.timer = new System.Windows.Forms.Timer();
            // Interval in milliseconds; the animation runs for one interval before timer_Tick
            // stops it.
            this.timer.Interval = 1850;
            this.timer.Tick += new EventHandler(timer_Tick);

            // Setting SelectedIndex raises SelectedIndexChanged when the index changes. This call
            // therefore also runs LogLevelComboBox_SelectedIndexChanged, before anything can be
            // attached to loglevelAbout_changed.
            Program.getLogLevel();
            updateTheLogLevelCombobox(Program.LogLevel);
        }
        #endregion

        #region Private Detail

        /// <summary>
        /// True only when pos lies past edge by 1 to SnapDist pixels. For example, pos 150 and edge
        /// 100 give a delta of 50, which snaps. A delta of 0 (already aligned) or a negative delta
        /// does not.
        /// </summary>
        private bool DoSnap(int pos, int edge)
        {
            int delta = pos - edge;
            return (delta > 0 && delta <= SnapDist);
        }

        /// <summary>
        /// Raised after the user picks a level in the combo box and carries the selected item's
        /// text.
        /// </summary>
        public event EventHandler<LogLevelArgs> loglevelAbout_changed;

        #endregion

        #region Implementation
        /// <summary>
        /// Runs when the user finishes moving the fixed-size dialog and pulls it onto a nearby
        /// working-area edge of the screen that holds its top-left corner.
        /// </summary>
        protected override void OnResizeEnd(EventArgs e)
        {
            base.OnResizeEnd(e);
            Screen s = Screen.FromPoint(this.Location);

            if (DoSnap(this.Left, s.WorkingArea.Left)) this.Left = s.WorkingArea.Left;
            if (DoSnap(this.Top, s.WorkingArea.Top)) this.Top = s.WorkingArea.Top;
            // For the right and bottom edges the arguments are swapped, so the delta is how far
            // the window sits inside that edge. For example, an area right of 1920 and a window
            // right of 1850 give 70, so Left becomes 1920 - Width. When both horizontal or both
            // vertical checks pass, this later assignment wins.
            if (DoSnap(s.WorkingArea.Right, this.Right)) this.Left = s.WorkingArea.Right - this.Width;
            if (DoSnap(s.WorkingArea.Bottom, this.Bottom)) this.Top = s.WorkingArea.Bottom - this.Height;
        }

        /// <summary>
        /// initialises the html node in the webform with the sysinfo.html file
        /// </summary>
        private void initHtmlObject()
        {
            SiAuto.Main.EnterMethod(this, "initHtmlObject");
            string  logPath      = null;
            string  sysInfoPath  = null;
            try
            {
                logPath      = Program.LogPath;
                SiAuto.Main.LogString(Level.Verbose, "initHtmlObject path", logPath); 
                // Must match the path that initTextSysInfo writes. Both are built from
                // Program.LogPath the same way.
                sysInfoPath  = logPath + "\\sysinfo.html";
                SiAuto.Main.LogString(Level.Verbose, "initHtmlObject sysinfo:{0}", sysInfoPath);
                if (!string.IsNullOrEmpty(sysInfoPath))
                {
                   // A rooted Windows path becomes a file URI, which the embedded browser then
                   // loads.
                   Uri myuri     = new System.Uri(sysInfoPath);
                   SiAuto.Main.LogObject(Level.Verbose, "myuri", myuri); 
                   this.webBrowserSysInfo.Url = myuri; 
               }
            }
            catch (Exception e)
            {
                SiAuto.Main.LogMessage("Exception ocurred navigating to sysinfo.html");
                SiAuto.Main.LogException(e);
            }
            finally
            {
               SiAuto.Main.LeaveMethod(this, "initHtmlObject");
            }

        }

        /// <summary>
        /// opens and closes the file specified by @file for reading
        /// </summary>
        /// <param name="file">the full path to the file to open</param>
        private void loadFile(string file)
        {
          SiAuto.Main.EnterMethod(this, "loadFile");
          try
          {
             using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read))
             {
             }
          }
          catch(Exception e)
          {
             SiAuto.Main.LogException(e);
          }
          finally
          {
             SiAuto.Main.LeaveMethod(this, "loadFile");
          }
        }

        /// <summary>
        /// opens the releaselog.txt file next to the executable
        /// </summary>
        private void initTextReleaseLog()
        {
          SiAuto.Main.EnterMethod(this, "initTextReleaseLog");
          string  releaselogPath = null;
          try
          {
             // The path is built from the folder of the running assembly rather than the current
             // directory.
             releaselogPath     = new System.IO.FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName + "\\releaselog.txt";
             if (!string.IsNullOrEmpty(releaselogPath))
             {
                 loadFile(releaselogPath);
             }

           }
          finally
          {
             SiAuto.Main.LogString("release_log", releaselogPath);
             SiAuto.Main.LeaveMethod(this, "initTextReleaseLog");
          }
        
        
        }

        /// <summary>
        /// creates a html report of all of the system information and saves it
        /// in the log folder, all as defined in Program.cs
        /// </summary>
        private void initTextSysInfo()
        {
            SiAuto.Main.EnterMethod(this, "initTextSysInfo");
            string  logPath      = null;
            string  sysInfoPath  = null;
            try
            {
                logPath      = Program.LogPath;
                SiAuto.Main.LogString(Level.Verbose, "initTextSysInfo path:{0}", logPath); 
                sysInfoPath  = logPath + "\\sysinfo.html";
                SiAuto.Main.LogString(Level.Verbose, "initTextSysInfo sysinfo:{0}", sysInfoPath);
                // FileMode.Create replaces any earlier report, so each expand rewrites the file
                // from scratch.
                using (FileStream stream = new FileStream(sysInfoPath, FileMode.Create))
                {
                   using (StreamWriter writer = new StreamWriter(stream, Encoding.UTF8))
                   {
                      writer.WriteLine("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
                      writer.WriteLine("<html>");
                      writer.WriteLine("<head>");
                      writer.WriteLine("<meta http-equiv=\"X-UA-Compatible\">");
                      writer.WriteLine("<style type=\"text/css\">");
                      writer.WriteLine("  body { background-color:#fff; color:#222; font-family:'Courier New',monospace; font-size:11px; line-height:12px; margin:0px; padding:5px; }");
                      writer.WriteLine("  a:link { text-decoration: none; color: #184f94; }");
                      writer.WriteLine("  a:visited { text-decoration: none; color: #184f94; }");
                      writer.WriteLine("  a:hover { text-decoration: underline; color: #184f94; }");
                      writer.WriteLine("  a:active { text-decoration: none; color: #184f94; }");
                      writer.WriteLine("  ul { padding:0px; margin:0px 0px 20px 5px; list-style-type:none; }");
                      writer.WriteLine("  li:before { content: '\\2022\\a0'; }");
                      writer.WriteLine("  .ItemL0 { padding-left:0px; }");
                      writer.WriteLine("  .ItemL1 { padding-left:18px; }");
                      writer.WriteLine("  .ItemL2 { padding-left:36px; }");
                      writer.WriteLine("  .ItemL3 { padding-left:54px; }");
                      writer.WriteLine(".Title { font-size:14px; line-height:15px; padding-top:0px; padding-bottom:2px; margin-bottom:3px; font-weight:bold; border-bottom:dashed 1px #888;}");
                      writer.WriteLine("</style>");
                      writer.WriteLine("</head>");
                      writer.WriteLine("<body>");
                      writer.WriteLine("<div id=\"divContent\" style=\"white-space:nowrap;\">");
                      writer.WriteLine("<div class=\"Title\">Diagnostics</div>");
                      writer.WriteLine("<ul>");
                      // The links jump to anchors named Section1 and Section2 in the headings
                      // below.
                      writer.WriteLine("<li class=\"ItemL0\"><a href=\"#Section1\" target=\"\">System Information</a></li>");
                      writer.WriteLine("<li class=\"ItemL0\"><a href=\"#Section2\" target=\"\">Process/Memory/Handles Information</a></li>");
                      writer.WriteLine("</ul>");
                      writer.WriteLine("<div id=\"Section1\" class=\"Title\"><a name=\"Section1\" href=\"#Section1\">System Information</a></div>");
                      writer.WriteLine("<ul>");
                      writer.WriteLine(String.Format("<li class=\"ItemL0\">Operating System:{0}</li>", System.Environment.OSVersion.ToString()));
                      writer.WriteLine(String.Format("<li class=\"ItemL0\">Machine Name:{0}</li>", System.Environment.MachineName.ToString()));
                      writer.WriteLine(String.Format("<li class=\"ItemL0\">Processor Count:{0}</li>", System.Environment.ProcessorCount.ToString()));
                      writer.WriteLine(String.Format("<li class=\"ItemL0\">64bit:{0}</li>", System.Environment.Is64BitOperatingSystem.ToString()));
                      writer.WriteLine(String.Format("<li class=\"ItemL0\">Domain Name:{0}</li>", System.Environment.UserDomainName.ToString()));
                      writer.WriteLine(String.Format("<li class=\"ItemL0\">.Net Framework:{0}</li>", System.Environment.Version.ToString()));
                      writer.WriteLine(String.Format("<li class=\"ItemL0\">User Name:{0}</li>", System.Environment.UserName.ToString()));
                      writer.WriteLine(String.Format("<li class=\"ItemL0\">Running Directory:{0}</li>", System.Environment.CurrentDirectory.ToString()));
                      writer.WriteLine(String.Format("<li class=\"ItemL0\">Command Line:{0}</li>", System.Environment.CommandLine.ToString()));
                      writer.WriteLine(String.Format("<li class=\"ItemL0\">CurrentCulture:{0}</li>", Thread.CurrentThread.CurrentCulture));
                      writer.WriteLine(String.Format("<li class=\"ItemL0\">CurrentUiCulture:{0}</li>", Thread.CurrentThread.CurrentUICulture));
                      writer.WriteLine(String.Format("<li class=\"ItemL0\">Date/Time (UTC):{0}</li>", DateTime.UtcNow));
                      writer.WriteLine(String.Format("<li class=\"ItemL0\">Date/Time (Local):{0}</li>", DateTime.Now));
                      writer.WriteLine("</ul>");

                      writer.WriteLine("<div id=\"Section1\" class=\"Title\"><a name=\"Section2\" href=\"#Section1\">Process/Memory/Handles Information</a></div>");
                      writer.WriteLine("<ul>");
                      // The Process handle is disposed when the block ends; all figures are read
                      // while it is open.
                      using (System.Diagnostics.Process proc = System.Diagnostics.Process.GetCurrentProcess())
                      {
                          writer.WriteLine(String.Format("<li class=\"ItemL0\">Priority:{0}</li>", proc.BasePriority));
                          writer.WriteLine(String.Format("<li class=\"ItemL0\">Handles:{0}</li>", proc.HandleCount));
                          // Byte counts are integer-divided by 1024 to give whole kilobytes. For
                          // example, 5,000,000 bytes are shown as 4882.
                          writer.WriteLine(String.Format("<li class=\"ItemL0\">Paged Memory:{0}</li>", proc.PagedMemorySize64 / 1024));
                          writer.WriteLine(String.Format("<li class=\"ItemL0\">Paged Memory Peak:{0}</li>", proc.PeakPagedMemorySize64 / 1024));
                          writer.WriteLine(String.Format("<li class=\"ItemL0\">Paged System Memory:{0}</li>", proc.PagedSystemMemorySize64 / 1024));
                          writer.WriteLine(String.Format("<li class=\"ItemL0\">Non-Paged System Memory:{0}</li>", proc.NonpagedSystemMemorySize64 / 1024));
                          writer.WriteLine(String.Format("<li class=\"ItemL0\">Private Memory:{0}</li>", proc.PrivateMemorySize64 / 1024));
                          writer.WriteLine(String.Format("<li class=\"ItemL0\">Virtual Memory:{0}</li>", proc.VirtualMemorySize64 / 1024));
                          writer.WriteLine(String.Format("<li class=\"ItemL0\">Virtual Memory Peak:{0}</li>", proc.PeakVirtualMemorySize64 / 1024));
                          writer.WriteLine(String.Format("<li class=\"ItemL0\">WorkingSet:{0}</li>", proc.WorkingSet64 / 1024));
                          // MinWorkingSet and MaxWorkingSet are written as reported, in bytes,
                          // without the kilobyte division used for the other lines.
                          writer.WriteLine(String.Format("<li class=\"ItemL0\">WorkingSet Min:{0}</li>", proc.MinWorkingSet));
                          writer.WriteLine(String.Format("<li class=\"ItemL0\">WorkingSet Max:{0}</li>", proc.MaxWorkingSet));
                          writer.WriteLine(String.Format("<li class=\"ItemL0\">WorkingSet Peak:{0}</li>", proc.PeakWorkingSet64 / 1024));
                          writer.WriteLine(String.Format("<li class=\"ItemL0\">User Process Time:{0}</li>", proc.UserProcessorTime));
                          writer.WriteLine(String.Format("<li class=\"ItemL0\">Total Process Time:{0}</li>", proc.TotalProcessorTime));
                      }
                      DateTime later = DateTime.Now;
                      // Difference between now and the `now` stamp set by the click handler just
                      // before this method ran.
                      writer.WriteLine(String.Format("<li class=\"ItemL0\">Time Elapsed:{0}</li>", later.Subtract(now)));
                      writer.WriteLine("</ul>");
                      writer.WriteLine("</div>");
                      writer.WriteLine("</body>");
                      writer.WriteLine("</html>");
                   }
                }
            }
            catch (Exception e)
            {
                SiAuto.Main.LogMessage("Exception ocurred creating sysinfo.html");
                SiAuto.Main.LogException(e);
            }
            finally
            {
               SiAuto.Main.LeaveMethod(this, "initTextSysInfo");
            }

        }
        #endregion

        #region EventHandlers

        /// <summary>
        /// Event handler for the Ok Button, defined in the form,
        /// hides the form, stopping the visible changes taking effect
        /// </summary>
        /// <param name="sender">The sender of the event, the ok button</param>
        /// <param name="e">The Event Arguments</param>
        private void okButton_Click(object sender, EventArgs e)
        {
            // Hiding keeps this instance and its state alive for the next show.
            SiAuto.Main.LogMessage("About dialog: Ok button clicked");
            this.Hide();
        }

        /// <summary>
        /// Event handler for the form closing, when the user closes
        /// the form it is hidden instead of being closed
        /// </summary>
        /// <param name="sender">The sender of the event, the form</param>
        /// <param name="e">The Event Arguments</param>
        private void AboutBox_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user-initiated close is turned into a hide. Other reasons, such as the
            // application or Windows shutting down, let the form close normally.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                this.Hide();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Event handler for the Form on Load 
        /// starts the animated logo and the timer that stops it
        /// </summary>
        /// <param name="sender">The sender of the event, the form</param>
        /// <param name="e">The Event Arguments</param>
        private void AboutBox_Load(object sender, EventArgs e)
        {
            // Enabling the picture box lets the GIF animate, and the timer limits how long it
            // runs.
            this.logoPictureBox.Enabled = true;
            this.timer.Start();
        }

        /// <summary>
        /// Even handler for the Timer Tick, which will stop the animated gif
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The arguments for the evemt</param>
        private void timer_Tick(object sender, EventArgs e)
        {
            // Disabling stops the animation before the still PNG replaces the GIF. Refresh
            // repaints the logo at once.
            this.logoPictureBox.Enabled = false;
            this.logoPictureBox.Image = global::DesktopDialing.Properties.Resources.SEN_Desktop_Dialing_png;
            this.logoPictureBox.Refresh();
            this.timer.Stop();
        }

        /// <summary>
        /// Event when the visibilt of this form changes,
        /// when shown it resets the size of the form and the panels
        /// and starts the logo animation, when hidden it hides the
        /// sysinfo html and resets the logo
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">event arguments</param>
        private void AboutBox_VisibleChanged(object sender, EventArgs e)
        {
           // Shown: restarts the logo animation and restores the compact layout, with the button
           // label and height matching the collapsed state expected by AdvancedButton_Click.
           if (this.Visible)
           {
              this.timer.Start();
              this.logoPictureBox.Enabled = true;
              this.AdvancedButton.Text = "Advanced >>>>";
              this.Height = this.initialHeight;
              DiagnosticsPanel.Visible = false;
              LogSettingsPanel.Visible = false;
              ButtonPanel.Visible      = true;
              AdvancedPanel.Visible    = true;
           }
           else
           {
              // Hidden: stops the timer and puts the GIF back, disabled, so the next show starts
              // the animation from the beginning. Hiding the browser makes the Advanced toggle
              // start collapsed again.
              this.timer.Stop();
              this.webBrowserSysInfo.Visible = false;
              this.logoPictureBox.Image = global::DesktopDialing.Properties.Resources.SEN_Desktop_Dialing_gif;
              this.logoPictureBox.Refresh();
              this.logoPictureBox.Enabled = false;
           }
        }

        /// <summary>
        /// Event handler for the diagnostic button, hides the web browser
        /// or re-inits the sysinfo html and shows it
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event arguments</param>
        private void DiagnosticButton_Click(object sender, EventArgs e)
        {
            SiAuto.Main.LogMessage("About dialog: Diagnostics button clicked");  
            // Uses the browser's visibility as the toggle state. Unlike the Advanced button, this
            // leaves the form height unchanged.
            if (this.webBrowserSysInfo.Visible)
            {
                this.webBrowserSysInfo.Visible = false;
                DiagnosticsPanel.Visible = false; //4 hides the Diagnostic panel
            }
            else
            {
                DiagnosticsPanel.Visible = true; //4shows the Diagnostic panel
                this.webBrowserSysInfo.Visible = true;
                // The timestamp must be taken before initTextSysInfo, and the file must be written
                // before initHtmlObject navigates to it.
                this.now = DateTime.Now;
                initTextSysInfo();
                initHtmlObject();
            }
        }

        /// <summary>
        /// Opens Explorer on the configured log folder, or on ApplicationData plus the product name
        /// when the setting is empty. The path is quoted so folders with spaces reach Explorer as
        /// one argument.
        /// </summary>
        private void LogButton_Click(object sender, EventArgs e)
        {
            SiAuto.Main.LogMessage("About dialog: Log Files button clicked");
            string logPath =  Properties.Settings.Default.LogPath;
            if (string.IsNullOrEmpty(logPath))
            {
                //ApplicationData contain the Application folder..ie ProductName
                string productName = ApplicationDetails.ProductName;
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string defaultLogPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + productName;
                Process.Start("explorer.exe", "\"" + defaultLogPath + "\"");
            }
            else
            {
                Process.Start("explorer.exe", "\"" + logPath + "\"");

            }
           

        }

        /// <summary>
        /// Event Handler for the Advanced Button in the form.
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="e">event argumentts</param>
        private void AdvancedButton_Click(object sender, EventArgs e)
        {
            SiAuto.Main.LogMessage("Advanced Button : Diagnostics panel loaded");
            // The browser's visibility doubles as the expanded flag. Collapsing subtracts exactly
            // what expanding added, 196 + 57 = 253 pixels with the designer sizes, so the height
            // returns to initialHeight.
            if (this.webBrowserSysInfo.Visible)
            {
                this.AdvancedButton.Text = "Advanced >>>>";
                this.webBrowserSysInfo.Visible = false;
                DiagnosticsPanel.Visible       = false;
                this.Height-=DiagnosticsPanel.Height;
                LogSettingsPanel.Visible = false;
                this.Height -= LogSettingsPanel.Height;
            }
            else
            {
                this.AdvancedButton.Text = "Advanced <<<<";
                // The height grows before each panel is shown, so the flow layout has room to
                // place it above ButtonPanel.
                this.Height+=DiagnosticsPanel.Height;
                DiagnosticsPanel.Visible       = true;
                this.webBrowserSysInfo.Visible = true;
                // Same order as the Diagnostics button: timestamp, then write the report, then
                // navigate to it.
                this.now = DateTime.Now;
                initTextSysInfo();
                initHtmlObject();

                this.Height += LogSettingsPanel.Height;
                LogSettingsPanel.Visible = true;

            }
        }
        #endregion

        private void HelpButton_Click(object sender, EventArgs e)
        {

        }

        private void WebLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Process.Start with a URL opens it in the default browser through the shell.
            WebLinkLabel.LinkVisited = true;
            // Navigate to a URL.
            Process.Start("http://www.vendor.example/");
        }

        private void SupportLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SupportLinkLabel.LinkVisited = true;
            // Navigate to a URL.
            Process.Start("http://www.vendor.example/us/support/customer-support-portal.aspx");
        }

        /// <summary>
        /// Maps a level name to its position in the combo box items, which the designer fills in
        /// the order Debug, Verbose, Message, Warning, Error (0 to 4). Any other value, including
        /// null, clears the selection with -1. A changed index raises SelectedIndexChanged, which
        /// applies the level again and raises loglevelAbout_changed.
        /// </summary>
        private void updateTheLogLevelCombobox(String value)
       {
            if (value == "Debug")
            {
                LogLevelComboBox.SelectedIndex = 0;
            }
            else if (value == "Verbose")
            {
                LogLevelComboBox.SelectedIndex = 1;
            }
            else if (value == "Message")
            {
                LogLevelComboBox.SelectedIndex = 2;
            }
            else if (value == "Warning")
            {
                LogLevelComboBox.SelectedIndex = 3;
            }
            else if (value == "Error")
            {
                LogLevelComboBox.SelectedIndex = 4;
            }
            else
            {
                LogLevelComboBox.SelectedIndex = -1;
            }
       }


       private void LogLevelComboBox_SelectedIndexChanged(object sender, EventArgs e)
       {
          SiAuto.Main.EnterMethod(this, "About LogLevelComboBox_SelectedIndexChanged");    
          try
          {  
            // Convert.ToString turns a null SelectedItem, after the index is set to -1, into an
            // empty string. No level is set in that case, but the event below is still raised with
            // the empty value.
            string value = Convert.ToString(LogLevelComboBox.SelectedItem);
            if (value == "Debug")
            {
                // The SmartInspect level and Program's level name are updated together so the two
                // stay in step.
                Program.setGurockLogLevel(Level.Debug);
                Program.setLogLevel("Debug");
            }
            else if (value == "Verbose")
            {
                Program.setGurockLogLevel(Level.Verbose);
                Program.setLogLevel("Verbose");
            }
            else if (value == "Message")
            {
                Program.setGurockLogLevel(Level.Message);
                Program.setLogLevel("Message");
            }
            else if (value == "Warning")
            {
                Program.setGurockLogLevel(Level.Warning);
                Program.setLogLevel("Warning");
            }
            else if (value == "Error")
            {
                Program.setGurockLogLevel(Level.Error);
                Program.setLogLevel("Error");
            }

            // When local logging is on, local SmartInspect logging is set up again on
            // Program.LogPath after the level changes.
            if (Program.LogLocal)
            {
                Program.EnableSiAutoLocal(Program.LogPath);
            }

            SiAuto.Main.LogString(Level.Debug, "Connections", SiAuto.Si.Connections.ToString());

            // Skipped when nothing is subscribed, as is the case during construction.
            if (loglevelAbout_changed != null)
            {
             loglevelAbout_changed(this, new LogLevelArgs(value));
            }

          }
          finally
          {
            SiAuto.Main.LeaveMethod(this, "About LogLevelComboBox_SelectedIndexChanged");    
          }

       }

       /// <summary>
       /// Public so other forms can subscribe it to their own level-change events and keep this
       /// combo box in step with them.
       /// </summary>
       public void AboutBox_loglevelchanged_Handler(Object sender, LogLevelArgs e)
       {
          SiAuto.Main.EnterMethod(this, "AboutBox_loglevelchanged_Handler");
          try
          {
              updateTheLogLevelCombobox(e.LogLevelValue);
          }
          finally
          {
             SiAuto.Main.LeaveMethod(this, "AboutBox_loglevelchanged_Handler");
          }
       }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox logoPictureBox;
        private System.Windows.Forms.Label labelProductName;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Label labelCopyright;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Button AdvancedButton;
        private System.Windows.Forms.Button DiagnosticButton;
        private System.Windows.Forms.Button LogButton;
        /// <summary>
        /// Embedded browser that displays the generated sysinfo.html. Its visibility is also the
        /// toggle state for the Advanced and Diagnostics buttons.
        /// </summary>
        private System.Windows.Forms.WebBrowser webBrowserSysInfo;
        /// <summary>
        /// Flow layout panel: hiding a child moves the children after it upward, which is what
        /// keeps ButtonPanel visible in the collapsed form.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel AdvancedPanel;
        private System.Windows.Forms.Panel ButtonPanel;
        private System.Windows.Forms.Panel DiagnosticsPanel;
        private System.Windows.Forms.Panel LogSettingsPanel;
        private System.Windows.Forms.LinkLabel WebLinkLabel;
        private System.Windows.Forms.Label WebLabel;
        private System.Windows.Forms.Label SupportLabel;
        private System.Windows.Forms.LinkLabel SupportLinkLabel;
        private System.Windows.Forms.GroupBox AboutGroupBox;
        private System.Windows.Forms.GroupBox DiagnosticsGroupBox;
        private System.Windows.Forms.GroupBox LoggingGroupBox;
        /// <summary>
        /// The order of its items must match the indices used in updateTheLogLevelCombobox.
        /// </summary>
        private System.Windows.Forms.ComboBox LogLevelComboBox;
        private System.Windows.Forms.Label LogLevelLabel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components in the container are disposed, and only on an explicit
            // Dispose. Form cleanup is left to the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. AdvancedPanel holds DiagnosticsPanel, LogSettingsPanel and
        /// ButtonPanel in that order, which sets their top-to-bottom flow. The combo box items are
        /// added in the order the level mapping expects. FormClosing and VisibleChanged are wired
        /// here to the hide-instead-of-close and reset handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutBox));
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.labelProductName = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.OkButton = new System.Windows.Forms.Button();
            this.AdvancedButton = new System.Windows.Forms.Button();
            this.DiagnosticButton = new System.Windows.Forms.Button();
            this.LogButton = new System.Windows.Forms.Button();
            this.webBrowserSysInfo = new System.Windows.Forms.WebBrowser();
            this.AdvancedPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.DiagnosticsPanel = new System.Windows.Forms.Panel();
            this.DiagnosticsGroupBox = new System.Windows.Forms.GroupBox();
            this.LogSettingsPanel = new System.Windows.Forms.Panel();
            this.LoggingGroupBox = new System.Windows.Forms.GroupBox();
            this.LogLevelLabel = new System.Windows.Forms.Label();
            this.LogLevelComboBox = new System.Windows.Forms.ComboBox();
            this.ButtonPanel = new System.Windows.Forms.Panel();
            this.WebLinkLabel = new System.Windows.Forms.LinkLabel();
            this.WebLabel = new System.Windows.Forms.Label();
            this.SupportLabel = new System.Windows.Forms.Label();
            this.SupportLinkLabel = new System.Windows.Forms.LinkLabel();
            this.AboutGroupBox = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.AdvancedPanel.SuspendLayout();
            this.DiagnosticsPanel.SuspendLayout();
            this.DiagnosticsGroupBox.SuspendLayout();
            this.LogSettingsPanel.SuspendLayout();
            this.LoggingGroupBox.SuspendLayout();
            this.ButtonPanel.SuspendLayout();
            this.AboutGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Image = global::DesktopDialing.Properties.Resources.SEN_Desktop_Dialing_gif;
            this.logoPictureBox.Location = new System.Drawing.Point(12, 12);
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Size = new System.Drawing.Size(125, 119);
            this.logoPictureBox.TabIndex = 0;
            this.logoPictureBox.TabStop = false;
            // 
            // labelProductName
            // 
            this.labelProductName.AutoSize = true;
            this.labelProductName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelProductName.Location = new System.Drawing.Point(7, 16);
            this.labelProductName.Name = "labelProductName";
            this.labelProductName.Size = new System.Drawing.Size(156, 13);
            this.labelProductName.TabIndex = 1;
            this.labelProductName.Text = "Product Name: Desktop Dialing";
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new System.Drawing.Point(229, 16);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(69, 13);
            this.labelVersion.TabIndex = 2;
            this.labelVersion.Text = "Version: 1.16";
            // 
            // labelCopyright
            // 
            this.labelCopyright.Location = new System.Drawing.Point(7, 35);
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.Size = new System.Drawing.Size(298, 29);
            this.labelCopyright.TabIndex = 3;
            this.labelCopyright.Text = "Copyright © 2013-2024 Example Communications GmbH && Co. KG. All rights reserved.";
            // 
            // OkButton
            // 
            this.OkButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OkButton.Location = new System.Drawing.Point(372, 7);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 6;
            this.OkButton.Text = "&OK";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // AdvancedButton
            // 
            this.AdvancedButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.AdvancedButton.Location = new System.Drawing.Point(7, 7);
            this.AdvancedButton.Name = "AdvancedButton";
            this.AdvancedButton.Size = new System.Drawing.Size(102, 23);
            this.AdvancedButton.TabIndex = 9;
            this.AdvancedButton.Text = "Advanced >>>";
            this.AdvancedButton.UseVisualStyleBackColor = true;
            this.AdvancedButton.Click += new System.EventHandler(this.AdvancedButton_Click);
            // 
            // DiagnosticButton
            // 
            this.DiagnosticButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.DiagnosticButton.Location = new System.Drawing.Point(261, 7);
            this.DiagnosticButton.Name = "DiagnosticButton";
            this.DiagnosticButton.Size = new System.Drawing.Size(84, 23);
            this.DiagnosticButton.TabIndex = 7;
            this.DiagnosticButton.Text = "Diagnostics";
            this.DiagnosticButton.UseVisualStyleBackColor = true;
            this.DiagnosticButton.Visible = false;
            this.DiagnosticButton.Click += new System.EventHandler(this.DiagnosticButton_Click);
            // 
            // LogButton
            // 
            this.LogButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.LogButton.Location = new System.Drawing.Point(7, 19);
            this.LogButton.Name = "LogButton";
            this.LogButton.Size = new System.Drawing.Size(102, 23);
            this.LogButton.TabIndex = 8;
            this.LogButton.Text = "Open Log Files";
            this.LogButton.UseVisualStyleBackColor = true;
            this.LogButton.Click += new System.EventHandler(this.LogButton_Click);
            // 
            // webBrowserSysInfo
            // 
            this.webBrowserSysInfo.AllowWebBrowserDrop = false;
            this.webBrowserSysInfo.IsWebBrowserContextMenuEnabled = false;
            this.webBrowserSysInfo.Location = new System.Drawing.Point(6, 19);
            this.webBrowserSysInfo.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserSysInfo.Name = "webBrowserSysInfo";
            this.webBrowserSysInfo.Size = new System.Drawing.Size(423, 165);
            this.webBrowserSysInfo.TabIndex = 5;
            this.webBrowserSysInfo.Visible = false;
            this.webBrowserSysInfo.WebBrowserShortcutsEnabled = false;
            // 
            // AdvancedPanel
            // 
            this.AdvancedPanel.Controls.Add(this.DiagnosticsPanel);
            this.AdvancedPanel.Controls.Add(this.LogSettingsPanel);
            this.AdvancedPanel.Controls.Add(this.ButtonPanel);
            this.AdvancedPanel.Location = new System.Drawing.Point(2, 137);
            this.AdvancedPanel.Name = "AdvancedPanel";
            this.AdvancedPanel.Size = new System.Drawing.Size(452, 335);
            this.AdvancedPanel.TabIndex = 10;
            // 
            // DiagnosticsPanel
            // 
            this.DiagnosticsPanel.Controls.Add(this.DiagnosticsGroupBox);
            this.DiagnosticsPanel.Location = new System.Drawing.Point(3, 3);
            this.DiagnosticsPanel.Name = "DiagnosticsPanel";
            this.DiagnosticsPanel.Size = new System.Drawing.Size(449, 196);
            this.DiagnosticsPanel.TabIndex = 1;
            // 
            // DiagnosticsGroupBox
            // 
            this.DiagnosticsGroupBox.Controls.Add(this.webBrowserSysInfo);
            this.DiagnosticsGroupBox.Location = new System.Drawing.Point(10, 3);
            this.DiagnosticsGroupBox.Name = "DiagnosticsGroupBox";
            this.DiagnosticsGroupBox.Size = new System.Drawing.Size(439, 190);
            this.DiagnosticsGroupBox.TabIndex = 6;
            this.DiagnosticsGroupBox.TabStop = false;
            this.DiagnosticsGroupBox.Text = "Diagnostics:";
            // 
            // LogSettingsPanel
            // 
            this.LogSettingsPanel.Controls.Add(this.LoggingGroupBox);
            this.LogSettingsPanel.Location = new System.Drawing.Point(3, 205);
            this.LogSettingsPanel.Name = "LogSettingsPanel";
            this.LogSettingsPanel.Size = new System.Drawing.Size(449, 57);
            this.LogSettingsPanel.TabIndex = 2;
            // 
            // LoggingGroupBox
            // 
            this.LoggingGroupBox.Controls.Add(this.LogLevelLabel);
            this.LoggingGroupBox.Controls.Add(this.LogLevelComboBox);
            this.LoggingGroupBox.Controls.Add(this.LogButton);
            this.LoggingGroupBox.Location = new System.Drawing.Point(3, 3);
            this.LoggingGroupBox.Name = "LoggingGroupBox";
            this.LoggingGroupBox.Size = new System.Drawing.Size(446, 48);
            this.LoggingGroupBox.TabIndex = 9;
            this.LoggingGroupBox.TabStop = false;
            this.LoggingGroupBox.Text = "Logging:";
            // 
            // LogLevelLabel
            // 
            this.LogLevelLabel.AutoSize = true;
            this.LogLevelLabel.Location = new System.Drawing.Point(211, 24);
            this.LogLevelLabel.Name = "LogLevelLabel";
            this.LogLevelLabel.Size = new System.Drawing.Size(57, 13);
            this.LogLevelLabel.TabIndex = 10;
            this.LogLevelLabel.Text = "Log Level:";
            // 
            // LogLevelComboBox
            // 
            this.LogLevelComboBox.FormattingEnabled = true;
            this.LogLevelComboBox.Items.AddRange(new object[] {
            "Debug",
            "Verbose",
            "Message",
            "Warning",
            "Error"});
            this.LogLevelComboBox.Location = new System.Drawing.Point(271, 21);
            this.LogLevelComboBox.Name = "LogLevelComboBox";
            this.LogLevelComboBox.Size = new System.Drawing.Size(152, 21);
            this.LogLevelComboBox.TabIndex = 9;
            this.LogLevelComboBox.SelectedIndexChanged += new System.EventHandler(this.LogLevelComboBox_SelectedIndexChanged);
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.Controls.Add(this.DiagnosticButton);
            this.ButtonPanel.Controls.Add(this.AdvancedButton);
            this.ButtonPanel.Controls.Add(this.OkButton);
            this.ButtonPanel.Location = new System.Drawing.Point(3, 268);
            this.ButtonPanel.Name = "ButtonPanel";
            this.ButtonPanel.Size = new System.Drawing.Size(449, 36);
            this.ButtonPanel.TabIndex = 0;
            // 
            // WebLinkLabel
            // 
            this.WebLinkLabel.AutoSize = true;
            this.WebLinkLabel.Location = new System.Drawing.Point(103, 88);
            this.WebLinkLabel.Name = "WebLinkLabel";
            this.WebLinkLabel.Size = new System.Drawing.Size(79, 13);
            this.WebLinkLabel.TabIndex = 11;
            this.WebLinkLabel.TabStop = true;
            this.WebLinkLabel.Text = "www.vendor.example";
            this.WebLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.WebLinkLabel_LinkClicked);
            // 
            // WebLabel
            // 
            this.WebLabel.AutoSize = true;
            this.WebLabel.Location = new System.Drawing.Point(7, 88);
            this.WebLabel.Name = "WebLabel";
            this.WebLabel.Size = new System.Drawing.Size(33, 13);
            this.WebLabel.TabIndex = 12;
            this.WebLabel.Text = "Web:";
            // 
            // SupportLabel
            // 
            this.SupportLabel.AutoSize = true;
            this.SupportLabel.Location = new System.Drawing.Point(150, 113);
            this.SupportLabel.Name = "SupportLabel";
            this.SupportLabel.Size = new System.Drawing.Size(87, 13);
            this.SupportLabel.TabIndex = 13;
            this.SupportLabel.Text = "Support Contact:";
            // 
            // SupportLinkLabel
            // 
            this.SupportLinkLabel.AutoSize = true;
            this.SupportLinkLabel.Location = new System.Drawing.Point(246, 113);
            this.SupportLinkLabel.Name = "SupportLinkLabel";
            this.SupportLinkLabel.Size = new System.Drawing.Size(44, 13);
            this.SupportLinkLabel.TabIndex = 14;
            this.SupportLinkLabel.TabStop = true;
            this.SupportLinkLabel.Text = "Support";
            this.SupportLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SupportLinkLabel_LinkClicked);
            // 
            // AboutGroupBox
            // 
            this.AboutGroupBox.Controls.Add(this.WebLabel);
            this.AboutGroupBox.Controls.Add(this.WebLinkLabel);
            this.AboutGroupBox.Controls.Add(this.labelVersion);
            this.AboutGroupBox.Controls.Add(this.labelCopyright);
            this.AboutGroupBox.Controls.Add(this.labelProductName);
            this.AboutGroupBox.Location = new System.Drawing.Point(143, 5);
            this.AboutGroupBox.Name = "AboutGroupBox";
            this.AboutGroupBox.Size = new System.Drawing.Size(311, 129);
            this.AboutGroupBox.TabIndex = 15;
            this.AboutGroupBox.TabStop = false;
            this.AboutGroupBox.Text = "About";
            // 
            // AboutBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(456, 476);
            this.Controls.Add(this.SupportLinkLabel);
            this.Controls.Add(this.SupportLabel);
            this.Controls.Add(this.AdvancedPanel);
            this.Controls.Add(this.logoPictureBox);
            this.Controls.Add(this.AboutGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.Padding = new System.Windows.Forms.Padding(9);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AboutBox";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AboutBox_FormClosing);
            this.VisibleChanged += new System.EventHandler(this.AboutBox_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.AdvancedPanel.ResumeLayout(false);
            this.DiagnosticsPanel.ResumeLayout(false);
            this.DiagnosticsGroupBox.ResumeLayout(false);
            this.LogSettingsPanel.ResumeLayout(false);
            this.LoggingGroupBox.ResumeLayout(false);
            this.LoggingGroupBox.PerformLayout();
            this.ButtonPanel.ResumeLayout(false);
            this.AboutGroupBox.ResumeLayout(false);
            this.AboutGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
   }
}
