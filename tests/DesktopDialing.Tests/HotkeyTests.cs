using System.Threading;
using System.Windows.Forms;
using MouseKeyboardActivityMonitor;
using WindowsInput;
using WindowsInput.Native;
using Xunit;

namespace DesktopDialing.Tests
{
    public class HotkeyTests
    {
        static void KeyDown(Keys key) { App.OnUi(() => App.Form.HookManager_KeyDown(null, new KeyEventArgs(key))); }
        static void KeyUp(Keys key) { App.OnUi(() => App.Form.HookManager_KeyUp(null, new KeyEventArgs(key))); }

        [Fact]
        public void CombinationsSendTheirCommandsWhileMonitoring()
        {
            using (var client = new ApiClient())
            {
                Assert.Equal(new byte[] { 0x1D }, client.Request("1C 01 01 12"));       // Hold = F7
                Assert.Equal(new byte[] { 0x23 }, client.Request("22 02 01 3E 01 13")); // Answer = left Ctrl + F8
                Assert.Equal(new byte[] { 0x2F }, client.Request("2E 02 01 14 13 63")); // Transfer = F9 + right click
                Assert.Equal(new byte[] { 0x03 }, client.Request("02"));

                KeyDown(Keys.F7);
                Assert.Equal(new byte[] { 0x20 }, client.Receive());
                KeyUp(Keys.F7);

                KeyDown(Keys.LControlKey);
                KeyDown(Keys.F8);
                Assert.Equal(new byte[] { 0x26 }, client.Receive());
                KeyUp(Keys.F8);
                KeyUp(Keys.LControlKey);

                // Released Ctrl no longer counts: F8 alone is nothing.
                KeyDown(Keys.F8);
                KeyUp(Keys.F8);
                Assert.Null(client.Receive(500));

                KeyDown(Keys.F9);
                App.OnUi(() => App.Form.HookManager_MouseDown(null, new MouseEventExtArgs(MouseButtons.Right, 1, 0, 0, 0)));
                Assert.Equal(new byte[] { 0x32 }, client.Receive());
                KeyUp(Keys.F9);

                Assert.Equal(new byte[] { 0x06 }, client.Request("05"));
                KeyDown(Keys.F7);
                KeyUp(Keys.F7);
                Assert.Null(client.Receive(500));
            }
        }

        /// <summary>
        /// Keys pressed on the X display reach the handlers through the desktop hooks; a third key
        /// held with a two-key combination stops it.
        /// </summary>
        [Fact]
        public void DesktopKeysReachTheHooksAndExtraKeysStopACombination()
        {
            var keyboard = new InputSimulator().Keyboard;
            using (var client = new ApiClient())
            {
                Assert.Equal(new byte[] { 0x23 }, client.Request("22 02 01 3E 01 13"));
                Assert.Equal(new byte[] { 0x03 }, client.Request("02"));
                try
                {
                    keyboard.KeyDown(VirtualKeyCode.LCONTROL);
                    Thread.Sleep(100);
                    keyboard.KeyDown((VirtualKeyCode)Keys.F8);
                    Assert.Equal(new byte[] { 0x26 }, client.Receive());
                    keyboard.KeyUp((VirtualKeyCode)Keys.F8);
                    Thread.Sleep(100);

                    keyboard.KeyDown((VirtualKeyCode)Keys.F5);
                    Thread.Sleep(100);
                    keyboard.KeyDown((VirtualKeyCode)Keys.F8);
                    Assert.Null(client.Receive(500));
                }
                finally
                {
                    keyboard.KeyUp((VirtualKeyCode)Keys.F8);
                    keyboard.KeyUp((VirtualKeyCode)Keys.F5);
                    keyboard.KeyUp(VirtualKeyCode.LCONTROL);
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>Two-key combinations take any key of a standard keyboard, not only F-keys.</summary>
        [Fact]
        public void DesktopCombinationsTakeKeysBesideTheFunctionKeys()
        {
            var keyboard = new InputSimulator().Keyboard;
            using (var client = new ApiClient())
            {
                Assert.Equal(new byte[] { 0x1D }, client.Request("1C 02 01 3E 00 20")); // Hold = left Ctrl + Space
                Assert.Equal(new byte[] { 0x23 }, client.Request("22 02 01 3E 00 2D")); // Answer = left Ctrl + Insert
                Assert.Equal(new byte[] { 0x03 }, client.Request("02"));
                try
                {
                    keyboard.KeyDown(VirtualKeyCode.LCONTROL);
                    Thread.Sleep(100);
                    foreach (var key in new[] { Keys.Space, Keys.Insert })
                    {
                        keyboard.KeyDown((VirtualKeyCode)key);
                        Assert.Equal(new byte[] { key == Keys.Space ? (byte)0x20 : (byte)0x26 }, client.Receive());
                        keyboard.KeyUp((VirtualKeyCode)key);
                        Thread.Sleep(100);
                    }
                }
                finally
                {
                    keyboard.KeyUp(VirtualKeyCode.LCONTROL);
                    Thread.Sleep(100);
                }
            }
        }
    }
}
