using System;
using System.Threading;
using DesktopDialing.Properties;
using DesktopDialing.Update;
using Xunit;

namespace DesktopDialing.Tests
{
    public class UpdateTests
    {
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
            Assert.False(UpdateManager.Parse("1.0.0.0\nDesktopDialingSetup.exe\n", installed).IsNewVersion);
            Assert.False(UpdateManager.Parse("0.9.0.0\nDesktopDialingSetup.exe\n", installed).IsNewVersion);
            var offer = UpdateManager.Parse("1.0.1.0\r\nDesktopDialingSetup.exe\r\n", installed);
            Assert.True(offer.IsNewVersion);
            Assert.Equal("DesktopDialingSetup.exe", offer.InstallerName);
            Assert.Throws<FormatException>(() => UpdateManager.Parse("1.0.1.0", installed));
        }

        [Fact]
        public void NoServerReportsTheFailure()
        {
            var result = Check("127.0.0.1:59341");
            Settings.Default.NextGenIpAddress = string.Empty;
            Assert.False(result.Success);
            Assert.NotNull(result.Error);
        }
    }
}
