using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using DesktopDialing.Properties;
using Gurock.SmartInspect;

namespace DesktopDialing.Update
{
    /// <summary>
    /// What the update server offers: its version, and whether it is newer than this program.
    /// </summary>
    public class UpdateInformation
    {
        public Version Version { get; set; }
        public string InstallerName { get; set; }
        public bool IsNewVersion { get; set; }
    }

    public class UpdateCheckCompletedEventArgs : EventArgs
    {
        public bool Success { get; set; }
        public Exception Error { get; set; }
        public UpdateInformation Information { get; set; }
    }

    /// <summary>
    /// Checks the telephone system at the NextGenIpAddress setting for a newer version, and
    /// downloads and starts its installer. The check and the download run off the UI thread; the
    /// forms and the completion event run on it.
    /// </summary>
    public class UpdateManager
    {
        /// <summary>
        /// The version descriptor on the update server: the version on its first line and the
        /// installer's file name on its second.
        /// </summary>
        public const string VersionFile = "version.txt";

        private readonly FormWithTreeControl mainForm;
        private UpdateInformation information;
        private string installerPath;

        public bool isManualUpdate { get; set; }
        public bool Busy { get; private set; }
        public bool UpdateDialogShown { get; private set; }

        public event EventHandler<UpdateCheckCompletedEventArgs> UpdateCheckCompleted;

        public UpdateManager(FormWithTreeControl mainForm)
        {
            this.mainForm = mainForm;
        }

        private string ServerUrl(string file)
        {
            return string.Format("http://{0}/{1}", Settings.Default.NextGenIpAddress, file);
        }

        public void CheckForUpdate()
        {
            SiAuto.Main.EnterMethod(this, "CheckForUpdate");
            try
            {
                if (Busy || UpdateDialogShown)
                {
                    return;
                }
                Busy = true;
                UpdateSettings(page => page.disableCheckForUpdatesButton());
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    var result = new UpdateCheckCompletedEventArgs();
                    try
                    {
                        using (var client = new WebClient())
                        {
                            result.Information = Parse(client.DownloadString(ServerUrl(VersionFile)), new Version(ApplicationDetails.FileVersion));
                        }
                        result.Success = true;
                    }
                    catch (Exception e)
                    {
                        result.Error = e;
                    }
                    OnUiThread(() =>
                    {
                        Busy = false;
                        information = result.Information;
                        UpdateSettings(page => page.enableCheckForUpdatesButton());
                        UpdateCheckCompleted?.Invoke(this, result);
                    });
                });
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "CheckForUpdate");
            }
        }

        /// <summary>
        /// Reads the version descriptor and compares its version with the installed one.
        /// </summary>
        public static UpdateInformation Parse(string descriptor, Version installed)
        {
            string[] lines = descriptor.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length < 2)
            {
                throw new FormatException("The version descriptor needs a version and an installer name.");
            }
            var offered = new Version(lines[0].Trim());
            return new UpdateInformation { Version = offered, InstallerName = lines[1].Trim(), IsNewVersion = offered > installed };
        }

        /// <summary>
        /// Offers the newer version; Download fetches the installer with progress, then the ready
        /// window starts it and ends the program.
        /// </summary>
        public void ConfirmAndInstall()
        {
            UpdateSettings(page => page.setUpdateStatusLabel(information.Version.ToString(), Color.Blue));
            var notification = new UpdateNotificationForm();
            notification.UpdateAvailableLabel(string.Format("Version {0} available", information.Version), Color.Black);
            notification.UpdateDownloadInstallbutton(string.Format("Download Desktop Dialing {0}.", information.Version));
            notification.ondownloadInstallbutton_ClickEvent += (s, e) => { notification.reallyclose = true; notification.Close(); Download(); };
            notification.cancelUpdatebutton_ClickEvent += (s, e) => { notification.reallyclose = true; notification.Close(); UpdateDialogShown = false; };
            UpdateDialogShown = true;
            notification.ReallyCenterToScreen();
            notification.Show();
        }

        private void Download()
        {
            installerPath = Path.Combine(Path.GetTempPath(), Path.GetFileName(information.InstallerName));
            var progress = new DownloadUpdatesForm();
            var client = new WebClient();
            progress.initProgressBar();
            progress.onCancelbutton_ClickEvent += (s, e) => client.CancelAsync();
            client.DownloadProgressChanged += (s, e) => progress.ThreadSafe(() =>
            {
                progress.updateProgressBarValue(e.ProgressPercentage);
                progress.UpdateBytesLabel(string.Format("{0}\\{1} bytes downloaded", e.BytesReceived, e.TotalBytesToReceive), Color.Black);
            });
            client.DownloadFileCompleted += (s, e) => progress.ThreadSafe(() =>
            {
                client.Dispose();
                progress.reallyclose = true;
                progress.Close();
                if (e.Cancelled || e.Error != null)
                {
                    SiAuto.Main.LogMessage("The installer was not downloaded.");
                    if (e.Error != null)
                    {
                        SiAuto.Main.LogException(e.Error);
                        DisplayError();
                    }
                    UpdateDialogShown = false;
                    return;
                }
                ShowReady();
            });
            progress.ReallyCenterToScreen();
            progress.Show();
            client.DownloadFileAsync(new Uri(ServerUrl(information.InstallerName)), installerPath);
        }

        private void ShowReady()
        {
            var ready = new UpdateReadyForm();
            ready.UpdateStaticContentLabel(string.Format("Desktop Dialing version {0} is ready to be installed on your computer.", information.Version), Color.Black);
            ready.installCloseButton_ClickEvent += (s, e) =>
            {
                SiAuto.Main.LogString("Starting the installer", installerPath);
                Process.Start(installerPath);
                Application.Exit();
            };
            ready.formClosedEvent += (s, e) => UpdateDialogShown = false;
            ready.ReallyCenterToScreen();
            ready.Show();
        }

        public void DisplayInfo()
        {
            Display("You are already using the latest Desktop Dialing version", Color.Green, MessageBoxIcon.Information);
        }

        public void DisplayError()
        {
            Display("The check for updates failed", Color.Red, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Shows the result on the Update Settings page and, for a check the user started from the
        /// tray menu, in a message box as well.
        /// </summary>
        private void Display(string text, Color color, MessageBoxIcon icon)
        {
            UpdateSettings(page => page.setUpdateStatusLabel(text, color));
            if (isManualUpdate)
            {
                MessageBox.Show(text, "Check For Updates", MessageBoxButtons.OK, icon);
            }
        }

        private void UpdateSettings(Action<Gui_Forms.UpdateSettingsControl> change)
        {
            if (mainForm._updateSettings != null)
            {
                change(mainForm._updateSettings);
            }
        }

        private void OnUiThread(Action action)
        {
            mainForm.BeginInvoke(action);
        }
    }
}
