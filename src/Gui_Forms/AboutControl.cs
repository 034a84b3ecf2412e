using Gurock.SmartInspect;
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace DesktopDialing.Gui_Forms
{
    /// <summary>
    /// provide the about informations
    /// </summary>
    public partial class AboutControl : UserControl
    {
        #region Constructor 

        /// <summary>
        /// ctor
        /// </summary>
        public AboutControl()
        {
            // The separator and message come before EnterMethod, so each construction stands out
            // as its own block in the log.
            SiAuto.Main.LogSeparator(Level.Debug);
            SiAuto.Main.LogMessage("About ctor");
            SiAuto.Main.LogSeparator(Level.Debug);
            SiAuto.Main.EnterMethod(this, "AboutControl Constructor");
            try
            {
                // This must run before LoadDefaultSettings, because that method writes to label
                // and browser fields that only exist once InitializeComponent has created them.
                InitializeComponent();
                LoadDefaultSettings();
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "AboutControl Constructor");
            }
        }

        #endregion Constructor

        #region " Events"

        //https://msdn.microsoft.com/de-de/library/system.windows.forms.webbrowser.navigate(v=vs.110).aspx
        private void initHtmlReleaseLog()
        {
            SiAuto.Main.EnterMethod(this, "initHtmlReleaseLog");
            string path = null;
            string releaselog = null;
            try
            {
                // The folder comes from the assembly file rather than the working directory, so
                // the lookup does not depend on where the process was started. For example, an
                // assembly at C:\App\DesktopDialing.exe gives C:\App and then
                // C:\App\releaselog.html.
                path = (new FileInfo(Assembly.GetExecutingAssembly().Location)).DirectoryName;
                SiAuto.Main.LogString(Level.Verbose, "path:{0}", path);
                releaselog = path + "\\releaselog.html";
                SiAuto.Main.LogString(Level.Verbose, "releaselog:{0}", releaselog);
                if (!String.IsNullOrEmpty(releaselog))
                {
                    // An absolute local path turns into a file URI here, and assigning it to Url
                    // starts navigation. Nothing here catches exceptions, so a failure thrown by
                    // Uri propagates through LoadDefaultSettings into the constructor.
                    Uri myUri = new Uri(releaselog);
                    SiAuto.Main.LogObject(Level.Verbose, "myuri", myUri);
                    webBrowserRlsLog.Url = myUri;
                }   
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "initHtmlReleaseLog");
            }  
        }

        #endregion " Events"

        #region " Methods"

        /// <summary>
        /// LoadDefaultSettings
        /// </summary>
        private void LoadDefaultSettings()
        {
            SiAuto.Main.EnterMethod(this, "LoadDefaultSettings");
            try
            {
                setVersionLabel(ApplicationDetails.FileVersion, Color.Black);
                copyrightLabel.UseMnemonic = false;
                setCopyrightLabel(ApplicationDetails.CopyRightsDetail, Color.Black);
                setCompanyLabel(ApplicationDetails.CompanyName, Color.Black);
                initHtmlReleaseLog();
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "LoadDefaultSettings");
            }
        }

        /// <summary>
        /// set the version info
        /// </summary>
        /// <param name="text"></param>
        /// <param name="color"></param>
        private void setVersionLabel(string text, Color color)
        {
            SiAuto.Main.EnterMethod(this, "setVersionLabel");
            try
            {
                versionLabel.Text = String.Format("DesktopDialing version:{0}", text);
                versionLabel.ForeColor = color;
            }
            finally
            {
                // Because this logging sits in finally, the requested text is recorded even if
                // setting the label throws.
                SiAuto.Main.LogString("Version", text);
                SiAuto.Main.LeaveMethod(this, "setVersionLabel");
            }
        }

        /// <summary>
        /// set the copyright label
        /// </summary>
        /// <param name="text"></param>
        /// <param name="color"></param>
        private void setCopyrightLabel(string text, Color color)
        {
            SiAuto.Main.EnterMethod(this, "setCopyrightLabel");
            try
            {
                copyrightLabel.Text = text;
                copyrightLabel.ForeColor = color;
            }
            finally
            {
                SiAuto.Main.LogString("Copyright", text);
                SiAuto.Main.LeaveMethod(this, "setCopyrightLabel");
            }
        }

        /// <summary>
        /// set the company label
        /// </summary>
        /// <param name="text"></param>
        /// <param name="color"></param>
        private void setCompanyLabel(string text, Color color)
        {
            SiAuto.Main.EnterMethod(this, "setCompanyLabel");
            try
            {
                companyLabel.Text = text;
                companyLabel.ForeColor = color;
            }
            finally
            {
                SiAuto.Main.LogString("Company", text);
                SiAuto.Main.LeaveMethod(this, "setCompanyLabel");
            }
        }
        

        #endregion " Methods"

        #region Event Handler

        private void linkLabelOpenSourceLib_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Visited is set before launching, so the label changes color even if Process.Start
            // fails.
            linkLabelOpenSourceLib.LinkVisited = true;
            // A URL string passed to Process.Start is handed to the shell, which opens it in the
            // default browser.
            System.Diagnostics.Process.Start("http://globalmousekeyhook.codeplex.com");
        }

        private void linkLabelOpenSourceLib2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            linkLabelOpenSourceLib2.LinkVisited = true;
            System.Diagnostics.Process.Start("http://inputsimulator.codeplex.com/");
        }

        private void companyLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            companyLabel.LinkVisited = true;
            Process.Start("www.vendor.example");
        }

        #endregion Event Handler
    }
}
