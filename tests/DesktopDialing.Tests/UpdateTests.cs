using System;
using System.IO;
using System.Threading;
using DesktopDialing.Properties;
using DesktopDialing.Update;
using Xunit;

namespace DesktopDialing.Tests
{
    public class UpdateTests
    {
        /// <summary>
        /// Runs one check against the given address and waits up to 10 s for the completion event,
        /// which may be raised on another thread. The manager must not be busy once the event has
        /// been raised.
        /// </summary>
        static UpdateCheckCompletedEventArgs Check(string address)
        {
            Settings.Default.NextGenIpAddress = address;
            var manager = new UpdateManager(App.Form);
            UpdateCheckCompletedEventArgs result = null;
            var done = new ManualResetEventSlim();
            manager.UpdateCheckCompleted += (s, e) => { result = e; done.Set(); };
            App.OnUi(() => manager.CheckForUpdate());
            Assert.True(done.Wait(10000));
            Assert.False(manager.Busy);
            return result;
        }

        /// <summary>The version the update server offers is new only when it is higher.</summary>
        [Fact]
        public void OfferedVersionIsComparedWithTheInstalledOne()
        {
            var installed = new Version("1.0.0.0");
            // A version equal to or lower than the installed one is not new.
            Assert.False(UpdateManager.Parse("1.0.0.0\nDesktopDialingSetup.exe\n", installed).IsNewVersion);
            Assert.False(UpdateManager.Parse("0.9.0.0\nDesktopDialingSetup.exe\n", installed).IsNewVersion);
            // Lines ending in CRLF are parsed as well as LF.
            var offer = UpdateManager.Parse("1.0.1.0\r\nDesktopDialingSetup.exe\r\n", installed);
            Assert.True(offer.IsNewVersion);
            Assert.Equal("DesktopDialingSetup.exe", offer.InstallerName);
            // Text without an installer line is a FormatException.
            Assert.Throws<FormatException>(() => UpdateManager.Parse("1.0.1.0", installed));
        }

        [Fact]
        public void NoServerReportsTheFailure()
        {
            // Nothing is expected to listen on this port, so the check fails.
            var result = Check("127.0.0.1:59341");
            // The address is cleared so later tests do not reach this port.
            Settings.Default.NextGenIpAddress = string.Empty;
            Assert.False(result.Success);
            Assert.NotNull(result.Error);
        }

        /// <summary>Check For Updates in the tray menu tells the user the result in a message box.</summary>
        [Fact]
        public void TrayCheckShowsItsResult()
        {
            using (new UpdateServer("version.txt", "1.0.0.0\nDesktopDialingSetup.exe\n"))
            {
                App.Call("checkForUpdatesToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("You are already using the latest Desktop Dialing version", App.CloseMessageBox());
                // The check ends when its message box has returned.
                Assert.True(App.WaitFor(() => !Program.Update.isManualUpdate));
            }
            // With the update server gone, the same menu item reports a failure.
            App.Call("checkForUpdatesToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal("The check for updates failed", App.CloseMessageBox());
            // The flag is cleared here so later tests do not start with a manual check in
            // progress.
            Program.Update.isManualUpdate = false;
        }

        /// <summary>A newer version is offered, and Download puts its installer in place and opens the ready window.</summary>
        [Fact]
        public void NewerVersionIsDownloadedToTheInstallerPath()
        {
            string installer = Path.Combine(Path.GetTempPath(), "DesktopDialingSetup.exe");
            // A stale file is removed first, so reading it back proves this download wrote it.
            File.Delete(installer);
            using (new UpdateServer("version.txt", "9.0.0.0\nDesktopDialingSetup.exe\n", "DesktopDialingSetup.exe", "installer"))
            {
                App.OnUi(() => Program.Update.CheckForUpdate());
                App.Click(App.Window<UpdateNotificationForm>(), "downloadInstallbutton_Click");
                var ready = App.Window<UpdateReadyForm>();
                Assert.NotNull(ready);
                Assert.Equal("installer", File.ReadAllText(installer));
                App.OnUi(() => ready.Close());
            }
            // Closing the ready window clears UpdateDialogShown.
            Assert.True(App.WaitFor(() => !Program.Update.UpdateDialogShown));
        }
    }
}
