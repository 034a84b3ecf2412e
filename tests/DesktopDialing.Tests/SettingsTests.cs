using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DesktopDialing.Gui_Forms;
using DesktopDialing.Properties;
using WindowsInput;
using WindowsInput.Native;
using Xunit;

namespace DesktopDialing.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void HookSettingsCheckboxIsSavedAndReadBack()
        {
            // Reload re-reads the saved values, so these asserts show that ticking the box
            // persisted the setting, not just changed it in memory.
            var page = App.Field<ClientsConfigurationControl>("_clientsConfiguration");
            try
            {
                App.OnUi(() => page.checkBoxInterceptAlt.Checked = true);
                Settings.Default.Reload();
                Assert.True(Settings.Default.InterceptAlt);
            }
            finally
            {
                // Unticking in finally leaves the setting off for the other tests even if the
                // assert fails.
                App.OnUi(() => page.checkBoxInterceptAlt.Checked = false);
            }
            Settings.Default.Reload();
            Assert.False(Settings.Default.InterceptAlt);
        }

        [Fact]
        public void RemoveOnTheClientsPageEmptiesTheSlot()
        {
            using (var client = new ApiClient())
            {
                Assert.Equal(new byte[] { 0x1D }, client.Request("1C 01 01 12"));
                Assert.True(App.WaitFor(() => App.Field<List<ClientCombinations2>>("clientcombusercontrols2").Count == 1));
                var combinations = App.Field<List<ClientCombinations2>>("clientcombusercontrols2").Single();
                // removeAction runs on the UI thread. For Hold it clears slot 3 to -1 in every key
                // field and 0 in the last.
                App.OnUi(() => combinations.removeAction((int)ActionIdentifier.HOLD_CALL));
                var slot = FormWithTreeControl.getClientList().Single().getMyButtonConfigurationArray()[3];
                Assert.Equal(new ButtonConfiguration(-1, -1, -1, -1, 0), slot);
                Assert.Equal(new byte[] { 0x23 }, client.Request("22 01 01 12"));
            }
        }

        /// <summary>Holds the keys on the display with the hotkey dialog focused, then presses its OK.</summary>
        static SetHotkeyForm EnterHotkey(params VirtualKeyCode[] keys)
        {
            // Simulated keys go to the focused window, so the dialog must have focus before
            // typing.
            var dialog = App.Window<SetHotkeyForm>();
            Assert.True(App.Focus(dialog));
            var keyboard = new InputSimulator().Keyboard;
            // Keys go down in order and come up in reverse, 100 ms apart, so the dialog sees them
            // held together.
            foreach (var key in keys) { keyboard.KeyDown(key); Thread.Sleep(100); }
            foreach (var key in keys.Reverse()) { keyboard.KeyUp(key); Thread.Sleep(100); }
            App.Click(dialog, "HotKeyOkButton_Click");
            return dialog;
        }

        /// <summary>
        /// Add and Edit on the Clients Configuration page take the keys held in the hotkey dialog:
        /// they are stored for the client and fire its command, the Diagnostics page shows the
        /// edited Make Call when it is opened, and keys another action holds are refused.
        /// </summary>
        [Fact]
        public void HotkeyDialogStoresTheKeysAndRefusesOnesInUse()
        {
            using (var client = new ApiClient())
            {
                Assert.Equal(new byte[] { 0x08 }, client.Request("07 01 01 0D")); // Make Call = F2
                Assert.True(App.WaitFor(() => App.Field<List<ClientCombinations2>>("clientcombusercontrols2").Count == 1));
                var page = App.Field<List<ClientCombinations2>>("clientcombusercontrols2").Single();
                var slots = FormWithTreeControl.getClientList().Single().getMyButtonConfigurationArray();
                var actions = App.Field<ListBox>(page, "ActionsListbox");
                var rows = App.Field<ListView>(page, "ActionListView");

                App.OnUi(() => actions.SelectedItem = "Answer Call");
                App.Click(page, "AddHotkeyButton_Click");
                EnterHotkey(VirtualKeyCode.LCONTROL, (VirtualKeyCode)Keys.F8);
                // Ctrl+F8 is stored with LControlKey as the first key and F8 as the second.
                Assert.True(App.WaitFor(() => slots[(int)ActionIdentifier.ANSWER_CALL].Equals(new ButtonConfiguration((int)Keys.LControlKey, (int)Keys.F8, -1, 2, 0))));
                // Monitoring has to be on for the key events below to send the command.
                Assert.Equal(new byte[] { 0x03 }, client.Request("02"));
                // The hook handlers are called directly on the UI thread. The client then receives
                // 0x26 without asking.
                App.OnUi(() => App.Form.HookManager_KeyDown(null, new KeyEventArgs(Keys.LControlKey)));
                App.OnUi(() => App.Form.HookManager_KeyDown(null, new KeyEventArgs(Keys.F8)));
                Assert.Equal(new byte[] { 0x26 }, client.Receive());
                // Releasing the keys keeps them from joining the next combination.
                App.OnUi(() => App.Form.HookManager_KeyUp(null, new KeyEventArgs(Keys.F8)));
                App.OnUi(() => App.Form.HookManager_KeyUp(null, new KeyEventArgs(Keys.LControlKey)));

                // Edit acts on the focused row, and row 0 is Make Call.
                App.OnUi(() => rows.FocusedItem = rows.Items[0]);
                App.Click(page, "EditActionButton_Click");
                EnterHotkey(VirtualKeyCode.LSHIFT, (VirtualKeyCode)Keys.F9);
                Assert.True(App.WaitFor(() => slots[(int)ActionIdentifier.MAKE_CALL].GetKey2() == (int)Keys.F9));
                var tree = App.Field<TreeView>("myTreeView");
                // Opening the settings shows the form. It is hidden in finally whatever the assert
                // does.
                App.Call("settingsToolStripMenuItem_Click", null, System.EventArgs.Empty);
                try
                {
                    // The Diagnostics page reads the client's keys when it is selected, so it
                    // shows the edited Make Call.
                    App.OnUi(() => tree.SelectedNode = tree.Nodes.Find("Diagnostics", true)[0]);
                    Assert.Equal("LShiftKey", App.OnUi(() => App.Form._diagnostics.connectedClientList[0].getKey1()));
                }
                finally
                {
                    App.OnUi(() => App.Form.Hide());
                }

                App.OnUi(() => actions.SelectedItem = "Hold Call");
                App.Click(page, "AddHotkeyButton_Click");
                // Answer Call already holds Ctrl+F8, so a message box refuses it and the Hold slot
                // stays empty.
                var dialog = EnterHotkey(VirtualKeyCode.LCONTROL, (VirtualKeyCode)Keys.F8);
                Assert.Contains("already assigned", App.CloseMessageBox());
                Assert.Equal(-1, slots[(int)ActionIdentifier.HOLD_CALL].GetKey1());
                // Hotkeys stay off while the dialog is open, and the close box turns them back on.
                Assert.False(FormWithTreeControl.getClientList().Single().getHotKeyMonitor());
                App.OnUi(() => dialog.Close());
                Assert.True(App.WaitFor(() => FormWithTreeControl.getClientList().Single().getHotKeyMonitor()));
            }
        }

        /// <summary>
        /// Each capture starts anew: a key after a held mouse button is the second key, a modifier
        /// still held starts the next capture, and the earlier mouse button is not kept.
        /// </summary>
        [Fact]
        public void HotkeyDialogCapturesEachCombinationAnew()
        {
            using (var client = new ApiClient())
            {
                Assert.Equal(new byte[] { 0x08 }, client.Request("07 01 01 0D"));
                Assert.True(App.WaitFor(() => App.Field<List<ClientCombinations2>>("clientcombusercontrols2").Count == 1));
                var page = App.Field<List<ClientCombinations2>>("clientcombusercontrols2").Single();
                var slots = FormWithTreeControl.getClientList().Single().getMyButtonConfigurationArray();
                App.OnUi(() => App.Field<ListBox>(page, "ActionsListbox").SelectedItem = "Deflect Call");
                App.Click(page, "AddHotkeyButton_Click");
                var dialog = App.Window<SetHotkeyForm>();
                Assert.True(App.Focus(dialog));
                App.OnUi(() => Cursor.Position = new System.Drawing.Point(0, 0));
                var keyboard = new InputSimulator().Keyboard;
                try
                {
                    // The left button is held during the capture, but the expected result has -1
                    // for the mouse, so it is not kept.
                    foreach (var key in new[] { VirtualKeyCode.LBUTTON, VirtualKeyCode.LCONTROL, (VirtualKeyCode)Keys.F8 }) { keyboard.KeyDown(key); Thread.Sleep(100); }
                    keyboard.KeyUp((VirtualKeyCode)Keys.F8);
                    Assert.True(App.WaitFor(() => App.Field<ButtonConfiguration>(dialog, "toset").Equals(new ButtonConfiguration((int)Keys.LControlKey, (int)Keys.F8, -1, 0, 2000))));
                    keyboard.KeyUp(VirtualKeyCode.LBUTTON);
                    Thread.Sleep(100);
                    // Ctrl is still held after the mouse button is released, so F7 starts a new
                    // capture, Ctrl+F7.
                    keyboard.KeyDown((VirtualKeyCode)Keys.F7);
                    Thread.Sleep(100);
                    keyboard.KeyUp((VirtualKeyCode)Keys.F7);
                    Thread.Sleep(100);
                }
                finally
                {
                    // Releasing in finally keeps a failed assert from leaving Ctrl or the mouse
                    // button held down.
                    keyboard.KeyUp(VirtualKeyCode.LCONTROL);
                    keyboard.KeyUp(VirtualKeyCode.LBUTTON);
                    Thread.Sleep(100);
                }
                App.Click(dialog, "HotKeyOkButton_Click");
                Assert.True(App.WaitFor(() => slots[(int)ActionIdentifier.DEFLECT_CALL].Equals(new ButtonConfiguration((int)Keys.LControlKey, (int)Keys.F7, -1, 2, 0))));
            }
        }

        /// <summary>
        /// The tray's Change Config items toggle Intercept Key and Send Key After, and the Hook
        /// Settings page follows; a delay outside 1 to 2000 typed in the box gives way to the last
        /// valid one.
        /// </summary>
        [Fact]
        public void ChangeConfigMenuTogglesTheSettingsAndKeepsAValidDelay()
        {
            var page = App.Field<ClientsConfigurationControl>("_clientsConfiguration");
            var delay = App.Field<ToolStripTextBox>("toolStripTextBoxDelay");
            // Each click toggles the setting, so the same two clicks in finally turn both off
            // again.
            App.Call("interceptKeyToolStripMenuItem_Click", null, System.EventArgs.Empty);
            App.Call("sendKeyAfterToolStripMenuItem_Click", null, System.EventArgs.Empty);
            try
            {
                Assert.True(Settings.Default.InterceptKey && Settings.Default.SendKeyAfter);
                Assert.True(App.OnUi(() => page.checkBoxInterceptKey.Checked && page.checkBoxSendKeyAfter.Checked));
                App.OnUi(() => delay.Text = "250");
                // 2500 is above 2000, so the box goes back to the last valid value, 250.
                App.OnUi(() => delay.Text = "2500");
                Assert.Equal("250", App.OnUi(() => delay.Text));
                Assert.Equal(250, Settings.Default.KeyAfterDelay);
            }
            finally
            {
                App.Call("interceptKeyToolStripMenuItem_Click", null, System.EventArgs.Empty);
                App.Call("sendKeyAfterToolStripMenuItem_Click", null, System.EventArgs.Empty);
                // The delay box is set back to 100 for the tests that follow.
                App.OnUi(() => delay.Text = "100");
            }
            Assert.False(Settings.Default.InterceptKey || Settings.Default.SendKeyAfter);
            Assert.False(App.OnUi(() => page.checkBoxInterceptKey.Checked || page.checkBoxSendKeyAfter.Checked));
        }
    }
}
