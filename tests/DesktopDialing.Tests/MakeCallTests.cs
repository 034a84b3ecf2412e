using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DesktopDialing.Win32;
using Xunit;

namespace DesktopDialing.Tests
{
    public class MakeCallTests
    {
        [DllImport("libX11.so.6")] static extern System.IntPtr XOpenDisplay(string name);
        [DllImport("libX11.so.6")] static extern int XSetInputFocus(System.IntPtr display, System.IntPtr window, int revert, System.IntPtr time);
        [DllImport("libX11.so.6")] static extern int XFlush(System.IntPtr display);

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
                // There is no window manager to activate the window: it is given the focus directly.
                System.IntPtr display = XOpenDisplay(null);
                System.IntPtr handle = App.OnUi(() => window.Handle);
                Assert.True(App.WaitFor(() =>
                {
                    XSetInputFocus(display, handle, 2, System.IntPtr.Zero);
                    XFlush(display);
                    return !NativeMethods.IsOnDesktop();
                }));
            }
            finally
            {
                App.OnUi(() => window.Close());
            }
        }
    }
}
