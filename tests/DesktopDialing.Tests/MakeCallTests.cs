using System.Linq;
using System.Windows.Forms;
using DesktopDialing.Gui_Forms;
using DesktopDialing.Win32;
using Xunit;

namespace DesktopDialing.Tests
{
    public class MakeCallTests
    {
        static void Copy(string text)
        {
            App.OnUi(() => Clipboard.SetText(text));
        }

        /// <summary>
        /// A copy reaches the window as a clipboard update and is kept as the user's backup; the
        /// copy that follows the simulated Ctrl+C is captured, sent to the client, and the backup
        /// goes back onto the clipboard.
        /// </summary>
        [Fact]
        public void CapturedSelectionIsSentAndTheClipboardRestored()
        {
            var diagnostics = App.Form._diagnostics;
            Copy("hello");
            Assert.True(App.WaitFor(() => diagnostics.getRichTextBoxBackupText() == "hello"));

            using (var client = new ApiClient())
            {
                Assert.Equal(new byte[] { 0x08 }, client.Request("07 01 01 0D"));
                int index = FormWithTreeControl.getClientList().Count - 1;
                App.Form.SendInputFired(index);
                Copy("0123456");
                Assert.Equal(new byte[] { 0x0B }.Concat(System.Text.Encoding.UTF8.GetBytes("0123456")), client.Receive());
                Assert.Equal("0123456", App.OnUi(() => diagnostics.getRichTextBoxCaptureText()));
                Assert.True(App.WaitFor(() => Clipboard.GetText() == "hello"));
                Assert.False(App.Form.sendinputfired);
            }
        }

        [Fact]
        public void NothingIsCopiedOnTheDesktop()
        {
            Assert.True(NativeMethods.IsOnDesktop(), "desktop " + NativeMethods.GetCurrentForegroundWindow());
            using (var client = new ApiClient())
            {
                Assert.Equal(new byte[] { 0x08 }, client.Request("07 01 01 0D"));
                Assert.Equal(new byte[] { 0x03 }, client.Request("02"));
                App.OnUi(() => App.Form.HookManager_KeyDown(null, new KeyEventArgs(Keys.F2)));
                Assert.Null(client.Receive(1000));
                Assert.False(App.Form.sendinputfired);
            }

            var window = App.OnUi(() =>
            {
                var form = new Form { Text = "Other program" };
                form.Show();
                return form;
            });
            try
            {
                Assert.True(App.Focus(window));
            }
            finally
            {
                App.OnUi(() => window.Close());
            }
        }

        /// <summary>
        /// With Intercept Key and Send Key After on, Make Call's key reaches the focused window after
        /// the text is sent; with Send Key After off it does not.
        /// </summary>
        [Fact]
        public void SendKeyAfterPressesTheHotkeyInTheFocusedWindow()
        {
            var page = App.Field<ClientsConfigurationControl>("_clientsConfiguration");
            int presses = 0;
            var window = App.OnUi(() =>
            {
                var form = new Form { Text = "Other program", KeyPreview = true };
                form.KeyDown += (s, e) => { if (e.KeyCode == Keys.F2) presses++; };
                form.Show();
                return form;
            });
            try
            {
                Assert.True(App.Focus(window));
                using (var client = new ApiClient())
                {
                    Assert.Equal(new byte[] { 0x08 }, client.Request("07 01 01 0D"));
                    int index = FormWithTreeControl.getClientList().Count - 1;
                    foreach (bool sendKeyAfter in new[] { true, false })
                    {
                        App.OnUi(() => { page.checkBoxInterceptKey.Checked = true; page.checkBoxSendKeyAfter.Checked = sendKeyAfter; presses = 0; });
                        App.Form.SendInputFired(index);
                        Copy("0123456");
                        Assert.NotNull(client.Receive());
                        Assert.Equal(sendKeyAfter, App.WaitFor(() => presses == 1, 1000));
                        Assert.True(App.WaitFor(() => !App.Form.stopHooksTemporarily));
                    }

                    // The keys are replayed without the mouse button between them: left Ctrl + F2.
                    Assert.Equal(new byte[] { 0x08 }, client.Request("07 03 01 3E 14 00 01 0D"));
                    App.OnUi(() => { page.checkBoxSendKeyAfter.Checked = true; presses = 0; });
                    App.Form.SendInputFired(index);
                    Copy("0123456");
                    Assert.NotNull(client.Receive());
                    Assert.True(App.WaitFor(() => presses == 1, 1000));
                    Assert.True(App.WaitFor(() => !App.Form.stopHooksTemporarily));
                }

                // A client that leaves before its key is replayed does not leave the hotkeys off.
                Properties.Settings.Default.KeyAfterDelay = 1000;
                using (var client = new ApiClient())
                {
                    Assert.Equal(new byte[] { 0x08 }, client.Request("07 01 01 0D"));
                    App.Form.SendInputFired(FormWithTreeControl.getClientList().Count - 1);
                    Copy("0123456");
                    Assert.NotNull(client.Receive());
                }
                Assert.True(App.WaitFor(() => !App.Form.stopHooksTemporarily));
            }
            finally
            {
                Properties.Settings.Default.KeyAfterDelay = 100;
                App.OnUi(() => { page.checkBoxInterceptKey.Checked = false; page.checkBoxSendKeyAfter.Checked = false; window.Close(); });
            }
        }

        /// <summary>Disable Clipboard Monitor on the Clipboard page stops Make Call; Enable brings it back.</summary>
        [Fact]
        public void ClipboardPageStopsAndRestartsTheCapture()
        {
            var page = App.Field<ClipboardControl>("_clipboardControl");
            using (var client = new ApiClient())
            {
                Assert.Equal(new byte[] { 0x08 }, client.Request("07 01 01 0D"));
                int index = FormWithTreeControl.getClientList().Count - 1;
                try
                {
                    App.Click(page, "DisableMonitorButton_Click");
                    App.Form.SendInputFired(index);
                    Copy("0123456");
                    Assert.Null(client.Receive(1000));
                }
                finally
                {
                    App.Click(page, "EnableMonitorButton_Click");
                }
                App.Form.SendInputFired(index);
                Copy("789");
                Assert.Equal(new byte[] { 0x0B }.Concat(System.Text.Encoding.UTF8.GetBytes("789")), client.Receive());
            }
        }
    }
}
