using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DesktopDialing.Gui_Forms;
using Gurock.SmartInspect;
using Xunit;

namespace DesktopDialing.Tests
{
    public class LoggingTests
    {
        static ComboBox Combo(object owner)
        {
            return App.Field<ComboBox>(owner, "LogLevelComboBox");
        }

        /// <summary>
        /// Program's start-up reads the logging settings and logs to log.sil in the saved folder;
        /// calls below the level are dropped, and a higher level set later drops more.
        /// </summary>
        [Fact]
        public void StartUpLogsToTheSavedFolderAtTheSavedLevel()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dd-log-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "log.sil");
            try
            {
                Program.setEnableLog(true);
                Program.setLogLocal(true);
                Program.setLogPath(folder);
                Program.setDefaultLogLevel("Message");
                Program.setLogLevel("Message");
                typeof(Program).GetMethod("InitLogging", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

                SiAuto.Main.LogMessage("message {0}", 1);
                SiAuto.Main.LogString(Level.Debug, "debug", "hidden");
                string text = File.ReadAllText(file);
                Assert.Contains("message 1", text);
                Assert.DoesNotContain("hidden", text);

                // Opened from the tray while the main window is hidden, the About box stops its
                // logo animation when its timer ticks.
                var about = App.Field<AboutBox>("_aboutBox");
                App.Call("aboutToolStripMenuItem_Click", null, System.EventArgs.Empty);
                var logo = App.Field<PictureBox>(about, "logoPictureBox");
                Assert.True(App.WaitFor(() => about.Visible && !logo.Enabled, 4000));
                App.OnUi(() => about.Hide());

                // The About box's choice reaches the Logger Settings page; the page's choice
                // reaches the About box.
                var page = App.Field<LoggerSettingsControl>("_loggerSettings");
                App.OnUi(() => Combo(about).SelectedItem = "Warning");
                Assert.Equal("Warning", App.OnUi(() => Combo(page).SelectedItem));
                App.OnUi(() => Combo(page).SelectedItem = "Error");
                Assert.Equal("Error", App.OnUi(() => Combo(about).SelectedItem));
                SiAuto.Main.LogMessage("dropped");
                SiAuto.Main.LogException(new System.Exception("kept"));
                text = File.ReadAllText(file);
                Assert.DoesNotContain("dropped", text);
                Assert.Contains("kept", text);

                // A name outside the five levels clears both choices.
                App.OnUi(() => about.AboutBox_loglevelchanged_Handler(null, new LogLevelArgs("Trace")));
                Assert.Null(App.OnUi(() => Combo(page).SelectedItem));
            }
            finally
            {
                Program.setEnableLog(false);
                Program.setLogPath(string.Empty);
                Program.setLogLevel("Message");
                Program.EnableDisableSiAuto(false);
                Directory.Delete(folder, true);
            }
        }
    }
}
