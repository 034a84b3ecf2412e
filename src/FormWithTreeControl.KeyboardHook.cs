/*
 * Turns global key presses into dialing actions for connected clients. For each client whose hot
 * key monitor is on, the handler first sets the form-wide key-down flags for every key position
 * (first, second, third) that the pressed key fills in any of that client's button configurations.
 * It then tests configuration slots 0 to 7, each holding a one-, two- or three-key combination. A
 * match in slot 0 may swallow the key through e.Handled and starts sendInputWorker; a match in
 * slots 1 to 7 starts sendCommandWorker with a command number. Only HookManager_KeyUp clears the
 * flags, so a combination fires when its last key goes down while the earlier ones are still held.
 */
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Permissions;
using System.Windows.Forms;
using DesktopDialing.Properties;
using DesktopDialing.Win32;
using Gurock.SmartInspect;
using WindowsInput;
using WindowsInput.Native;
using static Gurock.SmartInspect.SiAuto;
using NativeMethods = DesktopDialing.Win32.NativeMethods;


namespace DesktopDialing {
public partial class FormWithTreeControl : Form {
        /// <summary>
        /// Runs for each key that goes down anywhere, once the constructor has attached it to
        /// keyboardListener. Its only output is e.Handled, where true asks the hook to keep the key
        /// from the foreground application. The LinkDemand makes .NET Framework code access
        /// security require full trust of the immediate caller, checked when the call is linked
        /// rather than on each press.
        /// </summary>
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public void HookManager_KeyDown(object sender, KeyEventArgs e)
        {
            
            // While stopHooksTemporarily is set, the press is logged and the method returns before
            // any flag, setting or worker is touched, so e.Handled keeps its incoming value.
            if (stopHooksTemporarily)
            {
                Main.LogBool("KeyDown stopHooksTemporarily", stopHooksTemporarily);
                Main.LogMessage("KeyDown stopHooksTemporarily is true will not execute the key down handler", e.KeyCode);
                return;
            }
            // h is the position in ClientList, not the client ID, and it is what both workers
            // receive. getConnectedClients rereads ClientList.Count on every pass, and with no
            // clients the loop body never runs.
            for (int h = 0; h < getConnectedClients(); h++)
            {
                // A client with its hot key monitor off is skipped whole: its configurations
                // neither set flags nor fire, though flags already set by other clients' keys
                // still stand.
                if (ClientList[h].getHotKeyMonitor())
                {

                    // Sets the flags before any combination is tested, so the key now going down
                    // already counts as held. The flags are per key position, not per
                    // configuration: if LControlKey is key1 of any configuration of this client,
                    // pressing it sets isKey1down for every slot's test below. Slots 0 to 7 are
                    // then read by index, so the array needs at least eight entries or the handler
                    // throws IndexOutOfRangeException.
                    foreach (ButtonConfiguration buttoncon in ClientList[h].getMyButtonConfigurationArray())
                    {
                        // KeyCode holds the key without modifier bits; its integer Keys value is
                        // compared with the stored codes.
                        if (Convert.ToInt32(e.KeyCode) == buttoncon.GetKey1())
                        {
                            SetKey1Down(true);
                        }
                        // A key that is key1 of one configuration and key2 of another sets both
                        // flags on the same press.
                        if (Convert.ToInt32(e.KeyCode) == buttoncon.GetKey2())
                        {
                            SetKey2Down(true);
                        }
                        if (Convert.ToInt32(e.KeyCode) == buttoncon.GetKey3())
                        {
                            SetKey3Down(true);
                        }
                        // GetKey1Inverted derives a second code from key1 that also counts as
                        // key1. A result of zero means there is none, and this guard keeps zero
                        // from ever matching. Key2 and key3 follow the same rule below.
                        if (buttoncon.GetKey1Inverted(buttoncon.GetKey1()) != 0)
                        {
                            if (Convert.ToInt32(e.KeyCode) == buttoncon.GetKey1Inverted(buttoncon.GetKey1()))
                            {
                                SetKey1Down(true);
                            }
                        }
                        if (buttoncon.GetKey2Inverted(buttoncon.GetKey2()) != 0)
                        {
                            if (Convert.ToInt32(e.KeyCode) == buttoncon.GetKey2Inverted(buttoncon.GetKey2()))
                            {
                                SetKey2Down(true);
                            }
                        }
                        if (buttoncon.GetKey3Inverted(buttoncon.GetKey3()) != 0)
                        {
                            if (Convert.ToInt32(e.KeyCode) == buttoncon.GetKey3Inverted(buttoncon.GetKey3()))
                            {
                                SetKey3Down(true);
                            }
                        }

                    }

                    // Slot 0 is the configuration the log lines call Make Call. Its combination
                    // number picks the case (1, 2 or 3 keys); any other value matches no case, and
                    // the slot never fires.
                    int key1card = ClientList[h].getMyButtonConfigurationArray()[0].GetKeyCombinationNumber();
                    // The slot's mouse event is read so that the keyboard path can leave out
                    // combinations bound to the right, left or middle mouse button.
                    int key1mouse = ClientList[h].getMyButtonConfigurationArray()[0].getMouseEvent();
                    HelperFunctions.convertMouseEvent(key1mouse);

               
                    switch (key1card)
                    {
                        case 1:
                            // A one-key combination fires on key1 alone: no flag is tested and
                            // key1's alternate code does not count. Every KeyDown of key1 that
                            // reaches this test fires again, held back only by the busy check
                            // further down.
                            if (Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[0].GetKey1() && key1mouse != (int)MouseEvent.Right &&
                                key1mouse != (int)MouseEvent.Left && key1mouse != (int)MouseEvent.Middle) //no idea why 2000 was displaying for scroll up mouse button?????????!!!
                            {
                                Main.LogMessage("A 1 key combination (Make Call) has been fired that matches client id: {0}",
                                    ClientList[h].getClientID());

                                // Decides whether the hot key goes on to the foreground
                                // application. With the Key Toggle box unchecked, Intercept Key
                                // alone decides: checked sets e.Handled to true and unchecked to
                                // false, and the KeyToggle setting is left as it is.
                                if (!_clientsConfiguration.checkBoxKeyToggle.Checked)
                                {
                                    Main.LogMessage("Use InterceptKey only");
                                    if (_clientsConfiguration.checkBoxInterceptKey.Checked)
                                    {
                                        e.Handled = true;
                                        Main.LogBool(" e.Handled", e.Handled);
                                    }
                                    else
                                    {
                                        e.Handled = false;
                                        Main.LogBool(" e.Handled", e.Handled);
                                    }

                                }
                                else
                                {
                                    // With Key Toggle checked and Intercept Key checked, the key
                                    // is swallowed and the KeyToggle setting flips on each fire.
                                    // Starting from false, the first press leaves it true, the
                                    // second false and the third true. With Intercept Key
                                    // unchecked, the key passes on.
                                    Main.LogMessage("Use InterceptKey with Toggle");
                                    if (_clientsConfiguration.checkBoxInterceptKey.Checked &&
                                        _clientsConfiguration.checkBoxKeyToggle.Checked)
                                    {
                                        e.Handled = true;
                                        Settings.Default.KeyToggle = !Settings.Default.KeyToggle;
                                    }
                                    else
                                    {
                                        e.Handled = false;
                                        // The setting ends true whatever it was: false becomes
                                        // true and true stays true.
                                        if (!Settings.Default.KeyToggle)
                                        {
                                            Settings.Default.KeyToggle = true;
                                        }
                                    }

                                }

                                // Whenever Intercept Key and Send Key After are both checked,
                                // e.Handled ends true whatever the branches above chose.
                                if (_clientsConfiguration.checkBoxInterceptKey.Checked && _clientsConfiguration.checkBoxSendKeyAfter.Checked)
                                {
                                    e.Handled = true;
                                }

                                // BackgroundWorker.RunWorkerAsync throws InvalidOperationException
                                // while a run is in progress, so a match during an earlier run is
                                // dropped and logged, never queued. Only one Make Call run exists
                                // at a time across all clients.
                                if (!sendInputWorker.IsBusy)
                                {
                                   
                                        Main.LogInt(Level.Verbose, "sendInputWorker.RunWorkerAsync(i)", h);
                                        // h reaches sendInputWorker_DoWork as
                                        // DoWorkEventArgs.Argument, and that handler runs on a
                                        // thread-pool thread rather than in this hook callback.
                                        sendInputWorker.RunWorkerAsync(h); //runs the required code in a separate thread
                                    
                                
                                }
                                else
                                {
                                    // The log records the busy state and the client ID rather than
                                    // the list index h.
                                    Main.LogMessage("sendInputWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendInputWorker.IsBusy,
                                        ClientList[h].getClientID());
                                }
                            }
                            break;
                        // For a two-key combination, Intercept Alt may swallow the press of key1,
                        // or of key1's alternate code, when that key is Alt. This happens before
                        // and apart from any match of the whole combination.
                        case 2:
                            if (_clientsConfiguration.checkBoxInterceptAlt.Checked)
                            {
                                if (Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[0].GetKey1())
                                {
                                    // Keys.LMenu and Keys.RMenu are the left and right Alt keys; a
                                    // key1 that is neither is not swallowed here.
                                    if (ClientList[h].getMyButtonConfigurationArray()[0].GetKey1() == (int) Keys.LMenu ||
                                        ClientList[h].getMyButtonConfigurationArray()[0].GetKey1() == (int) Keys.RMenu)
                                    {
                                        // Alt is swallowed only when NativeMethods.IsOnDesktop
                                        // returns false; when it returns true, the press passes
                                        // on.
                                        if (!NativeMethods.IsOnDesktop())
                                        {
                                            e.Handled = true;
                                        }
                                    }
                                }
                                // The same test on key1's alternate code. There is no zero guard
                                // here, but an alternate of zero still never swallows anything,
                                // since zero equals neither LMenu nor RMenu.
                                if (Convert.ToInt32(e.KeyCode) ==
                                    ClientList[h].getMyButtonConfigurationArray()[0]
                                        .GetKey1Inverted(ClientList[h].getMyButtonConfigurationArray()[0].GetKey1()))
                                {
                                    if (ClientList[h].getMyButtonConfigurationArray()[0].GetKey1Inverted(ClientList[h]
                                            .getMyButtonConfigurationArray()[0].GetKey1()) == (int) Keys.LMenu ||
                                        ClientList[h].getMyButtonConfigurationArray()[0].GetKey1Inverted(ClientList[h]
                                            .getMyButtonConfigurationArray()[0].GetKey1()) == (int) Keys.RMenu)
                                    {
                                        if (!NativeMethods.IsOnDesktop())
                                        {
                                            e.Handled = true;
                                        }
                                    }
                                }
                            }
                            // Fires when key2 goes down while isKey1down is still set from an
                            // earlier press, so order matters. Example with key1 LControlKey and
                            // key2 F5: LControlKey down sets the flag, then F5 down matches key2
                            // and fires; F5 first, or F5 alone, does not. Unlike slots 1 to 7,
                            // slot 0 does not consult checkIfMoreKeysAreDown.
                            if (isKey1Down() && Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[0].GetKey2() && key1mouse != (int)MouseEvent.Right &&
                                key1mouse != (int)MouseEvent.Left && key1mouse != (int)MouseEvent.Middle) //no idea why 2000 was displaying for scroll up mouse button?????????!!!
                            {
                                
                                Main.LogMessage("A 2 key combination (Make Call) has been fired that matches client id: {0}",
                                    ClientList[h].getClientID());

                                // The same intercept and toggle rules as for one key, so a two-key
                                // Make Call flips the KeyToggle setting in the same way.
                                if (!_clientsConfiguration.checkBoxKeyToggle.Checked)
                                {
                                    Main.LogMessage("Use InterceptKey only");
                                    if (_clientsConfiguration.checkBoxInterceptKey.Checked)
                                    {
                                        e.Handled = true;
                                        Main.LogBool(" e.Handled", e.Handled);
                                    }
                                    else
                                    {
                                        e.Handled = false;
                                        Main.LogBool(" e.Handled", e.Handled);
                                    }

                                }
                                else
                                {
                                    Main.LogMessage("Use InterceptKey with Toggle");
                                    if (_clientsConfiguration.checkBoxInterceptKey.Checked &&
                                        _clientsConfiguration.checkBoxKeyToggle.Checked)
                                    {
                                        e.Handled = true;
                                        Settings.Default.KeyToggle = !Settings.Default.KeyToggle;

                                    }
                                    else
                                    {
                                        e.Handled = false;
                                        if (!Settings.Default.KeyToggle)
                                        {
                                            Settings.Default.KeyToggle = true;
                                        }
                                    }
                                }

                                if (_clientsConfiguration.checkBoxInterceptKey.Checked && _clientsConfiguration.checkBoxSendKeyAfter.Checked)
                                {
                                    e.Handled = true;
                                }

                                // The same single-run rule applies: a two-key match during a
                                // running sendInputWorker is only logged.
                                if (!sendInputWorker.IsBusy)
                                {
                                   
                                    Main.LogInt(Level.Verbose, "sendInputWorker.RunWorkerAsync(i)", h);
                                    sendInputWorker.RunWorkerAsync(h); //runs the required code in a separate thread
                                }
                                else
                                {
                                    Main.LogMessage("sendInputWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendInputWorker.IsBusy,
                                        ClientList[h].getClientID());
                                }
                            }
                            break;
                        // For three keys, Intercept Alt covers key1, key2 and the alternate codes
                        // of both; key3 and its alternate are never swallowed by these tests.
                        case 3:
                            if (_clientsConfiguration.checkBoxInterceptAlt.Checked)
                            {
                                if (Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[0].GetKey1())
                                {
                                    if (ClientList[h].getMyButtonConfigurationArray()[0].GetKey1() == (int)Keys.LMenu ||
                                        ClientList[h].getMyButtonConfigurationArray()[0].GetKey1() == (int)Keys.RMenu)
                                    {
                                        if (!NativeMethods.IsOnDesktop())
                                        {
                                            e.Handled = true;
                                        }
                                    }
                                }
                                // Key2 gets the same Alt rule as key1 here, since Alt may be the
                                // second of three keys.
                                if (Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[0].GetKey2())
                                {
                                    if (ClientList[h].getMyButtonConfigurationArray()[0].GetKey2() == (int)Keys.LMenu ||
                                        ClientList[h].getMyButtonConfigurationArray()[0].GetKey2() == (int)Keys.RMenu)
                                    {
                                        if (!NativeMethods.IsOnDesktop())
                                        {
                                            e.Handled = true;
                                        }
                                    }
                                }
                                // The alternate-code tests follow the same pattern, each
                                // swallowing only a left or right Alt, and only off the desktop.
                                if (Convert.ToInt32(e.KeyCode) ==
                                    ClientList[h].getMyButtonConfigurationArray()[0]
                                        .GetKey1Inverted(ClientList[h].getMyButtonConfigurationArray()[0].GetKey1()))
                                {
                                    if (ClientList[h].getMyButtonConfigurationArray()[0].GetKey1Inverted(ClientList[h]
                                            .getMyButtonConfigurationArray()[0].GetKey1()) == (int)Keys.LMenu ||
                                        ClientList[h].getMyButtonConfigurationArray()[0].GetKey1Inverted(ClientList[h]
                                            .getMyButtonConfigurationArray()[0].GetKey1()) == (int)Keys.RMenu)
                                    {
                                        if (!NativeMethods.IsOnDesktop())
                                        {
                                            e.Handled = true;
                                        }
                                    }
                                }
                                if (Convert.ToInt32(e.KeyCode) ==
                                    ClientList[h].getMyButtonConfigurationArray()[0]
                                        .GetKey2Inverted(ClientList[h].getMyButtonConfigurationArray()[0].GetKey2()))
                                {
                                    if (ClientList[h].getMyButtonConfigurationArray()[0].GetKey2Inverted(ClientList[h]
                                            .getMyButtonConfigurationArray()[0].GetKey2()) == (int)Keys.LMenu ||
                                        ClientList[h].getMyButtonConfigurationArray()[0].GetKey2Inverted(ClientList[h]
                                            .getMyButtonConfigurationArray()[0].GetKey2()) == (int)Keys.RMenu)
                                    {
                                        if (!NativeMethods.IsOnDesktop())
                                        {
                                            e.Handled = true;
                                        }
                                    }
                                }
                            }
                            // Fires when key3 goes down with both the key1 and key2 flags still
                            // set. The first two keys may go down in either order, since each only
                            // sets its own flag, but key3 must come last: with key1 A, key2 B and
                            // key3 C, pressing B, A, C fires, while A, C, B does not.
                            if (isKey1Down() && isKey2Down() && Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[0].GetKey3() && key1mouse != (int)MouseEvent.Right &&
                                key1mouse != (int)MouseEvent.Left && key1mouse != (int)MouseEvent.Middle) //no idea why 2000 was displaying for scroll up mouse button?????????!!!
                            {
                                Main.LogMessage("A 3 key combination (Make Cal) has been fired that matches client id: {0}",
                                    ClientList[h].getClientID());

                                // The intercept, toggle and Send Key After rules are the same as
                                // for one and two keys.
                                if (!_clientsConfiguration.checkBoxKeyToggle.Checked)
                                {
                                    Main.LogMessage("Use InterceptKey only");
                                    if (_clientsConfiguration.checkBoxInterceptKey.Checked)
                                    {
                                        e.Handled = true;
                                        Main.LogBool(" e.Handled", e.Handled);
                                    }
                                    else
                                    {
                                        e.Handled = false;
                                        Main.LogBool(" e.Handled", e.Handled);
                                    }

                                }
                                else
                                {
                                    Main.LogMessage("Use InterceptKey with Toggle");
                                    if (_clientsConfiguration.checkBoxInterceptKey.Checked &&
                                        _clientsConfiguration.checkBoxKeyToggle.Checked)
                                    {
                                        e.Handled = true;
                                        Settings.Default.KeyToggle = !Settings.Default.KeyToggle;

                                    }
                                    else
                                    {
                                        e.Handled = false;
                                        if (!Settings.Default.KeyToggle)
                                        {
                                            Settings.Default.KeyToggle = true;
                                        }
                                    }

                                }
                                if (_clientsConfiguration.checkBoxInterceptKey.Checked && _clientsConfiguration.checkBoxSendKeyAfter.Checked)
                                {
                                    e.Handled = true;
                                }

                                if (!sendInputWorker.IsBusy)
                                {
                                   
                                    // Unlike the one- and two-key starts, this start is not logged
                                    // at verbose level beforehand.
                                    sendInputWorker.RunWorkerAsync(h); //runs the required code in a separate thread
                                }
                                else
                                {
                                    Main.LogMessage("sendInputWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendInputWorker.IsBusy,
                                        ClientList[h].getClientID());
                                }

                            } 
                            break;
                    }


                    // Slot 1 is the configuration the log lines call Clear Connection. Slots 1 to
                    // 7 never change e.Handled, so their keys are not swallowed by these tests;
                    // only slot 0 and the Alt rules do that.
                    int key2card = ClientList[h].getMyButtonConfigurationArray()[1].GetKeyCombinationNumber();
                    int key2mouse = ClientList[h].getMyButtonConfigurationArray()[1].getMouseEvent();
                    HelperFunctions.convertMouseEvent(key2mouse);
                    
                    switch (key2card)
                    {
                        case 1:
                            // The one-key test matches slot 0's: key1 alone, with no flags and no
                            // alternate code, and the same mouse-button exclusion.
                            if (Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[1].GetKey1() && key2mouse != (int)MouseEvent.Right &&
                                    key2mouse != (int)MouseEvent.Left && key2mouse != (int)MouseEvent.Middle)
                            {
                                 Main.LogMessage("A 1 key combination (Clear Connection) has been fired that matches client id: {0}",
                                    ClientList[h].getClientID());
                                 
                                // One sendCommandWorker serves all seven commands and all clients,
                                // so while any command is running, another match from any slot or
                                // client is logged and dropped.
                                if (!sendCommandWorker.IsBusy)
                                {
                                    
                                    // The tuple carries the ClientList index and the command
                                    // number, which here equals the array slot: slot 1 sends 1 and
                                    // slot 7 sends 7.
                                    Tuple<int, int> tupleClientCommand = Tuple.Create(h, 1);
                                    Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", h);
                                    sendCommandWorker.RunWorkerAsync(tupleClientCommand); //runs the required code in a separate thread
                                }
                                else
                                {
                                    Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendCommandWorker.IsBusy,
                                        ClientList[h].getClientID());
                                }
                            }
                            break;
                        case 2:
                            // Besides the held key1 flag and key2 going down, the two-key test
                            // needs checkIfMoreKeysAreDown(2) to return false. Slot 0 has no such
                            // test, so the same keys can fire slot 0 under conditions where this
                            // slot does not.
                            if (isKey1Down() && Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[1].GetKey2() && 
                                (checkIfMoreKeysAreDown(2) == false) && key2mouse != (int)MouseEvent.Right && key2mouse != (int)MouseEvent.Left && key2mouse != (int)MouseEvent.Middle)
                            {
                                 Main.LogMessage("A 2 key combination (Clear Connection) has been fired that matches client id: {0}",
                                    ClientList[h].getClientID());
                                 
                                if (!sendCommandWorker.IsBusy)
                                {
                                   
                                    Tuple<int, int> tupleClientCommand = Tuple.Create(h, 1);
                                    Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", h);
                                    sendCommandWorker.RunWorkerAsync(tupleClientCommand); //runs the required code in a separate thread
                                }
                                else
                                {
                                    Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendCommandWorker.IsBusy,
                                        ClientList[h].getClientID());
                                }
                            }
                            break;
                        case 3:
                            // The three-key test needs both held flags, key3 going down and
                            // checkIfMoreKeysAreDown(3) returning false. It is evaluated left to
                            // right with short-circuiting, so the helper is not called unless the
                            // earlier parts hold.
                            if (isKey1Down() && isKey2Down() && Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[1].GetKey3() &&
                                (checkIfMoreKeysAreDown(3) == false) && key2mouse != (int)MouseEvent.Right && key2mouse != (int)MouseEvent.Left && key2mouse != (int)MouseEvent.Middle)
                            {
                                 Main.LogMessage("A 3 key combination (Clear Connection) has been fired that matches client id: {0}",
                                    ClientList[h].getClientID());
                                 
                                if (!sendCommandWorker.IsBusy)
                                {
                                   
                                    Tuple<int, int> tupleClientCommand = Tuple.Create(h, 1);
                                    Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", h);
                                    sendCommandWorker.RunWorkerAsync(tupleClientCommand); //runs the required code in a separate thread
                                }
                                else
                                {
                                    Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendCommandWorker.IsBusy,
                                        ClientList[h].getClientID());
                                }
                            }
                            break;
                    }


                    // Slot 2 is the configuration the log lines call Deflect Call, and it sends
                    // command 2; its three cases repeat slot 1's tests on slot 2's keys.
                    int key3card = ClientList[h].getMyButtonConfigurationArray()[2].GetKeyCombinationNumber();
                    int key3mouse = ClientList[h].getMyButtonConfigurationArray()[2].getMouseEvent();
                    HelperFunctions.convertMouseEvent(key3mouse);
                    
                    switch (key3card)
                    {
                        case 1:
                            if (Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[2].GetKey1() && key3mouse != (int)MouseEvent.Right &&
                                key3mouse != (int)MouseEvent.Left && key3mouse != (int)MouseEvent.Middle)
                            {
                                 Main.LogMessage("A 1 key combination (Deflect Call) has been fired that matches client id: {0}",
                                    ClientList[h].getClientID());
                                 
                                if (!sendCommandWorker.IsBusy)
                                {
                                   
                                    // A key shared by several slots can start only the first of
                                    // them. IsBusy turns true as soon as RunWorkerAsync returns,
                                    // so the later slots find the worker busy when their tests
                                    // run.
                                    Tuple<int, int> tupleClientCommand = Tuple.Create(h, 2);
                                    Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", h);
                                    sendCommandWorker.RunWorkerAsync(tupleClientCommand); //runs the required code in a separate thread
                                }
                                else
                                {
                                    Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendCommandWorker.IsBusy,
                                        ClientList[h].getClientID());
                                }
                            }
                            break;
                        case 2:
                            if (isKey1Down() && Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[2].GetKey2() && 
                                (checkIfMoreKeysAreDown(2) == false) && key3mouse != (int)MouseEvent.Right && key3mouse != (int)MouseEvent.Left && key3mouse != (int)MouseEvent.Middle)
                            {
                                 Main.LogMessage("A 2 key combination (Deflect Call) has been fired that matches client id: {0}",
                                    ClientList[h].getClientID());
                                 
                                if (!sendCommandWorker.IsBusy)
                                {
                                   
                                    Tuple<int, int> tupleClientCommand = Tuple.Create(h, 2);
                                    Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", h);
                                    sendCommandWorker.RunWorkerAsync(tupleClientCommand); //runs the required code in a separate thread
                                }
                                else
                                {
                                    Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendCommandWorker.IsBusy,
                                        ClientList[h].getClientID());
                                }
                            }
                            break;
                        case 3:
                            if (isKey1Down() && isKey2Down() && Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[2].GetKey3() &&
                                (checkIfMoreKeysAreDown(3) == false) && key3mouse != (int)MouseEvent.Right && key3mouse != (int)MouseEvent.Left && key3mouse != (int)MouseEvent.Middle)
                            {
                                 Main.LogMessage("A 3 key combination (Deflect Call) has been fired that matches client id: {0}",
                                    ClientList[h].getClientID());
                                 
                                if (!sendCommandWorker.IsBusy)
                                {
                                   
                                    Tuple<int, int> tupleClientCommand = Tuple.Create(h, 2);
                                    Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", h);
                                    sendCommandWorker.RunWorkerAsync(tupleClientCommand); //runs the required code in a separate thread
                                }
                                else
                                {
                                    Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendCommandWorker.IsBusy,
                                        ClientList[h].getClientID());
                                }
                            }
                            break;
                    }


                    // Slot 3 is the configuration the log lines call Hold Call, and it sends
                    // command 3 with the same one-, two- and three-key tests.
                    int key4card = ClientList[h].getMyButtonConfigurationArray()[3].GetKeyCombinationNumber();
                    int key4mouse = ClientList[h].getMyButtonConfigurationArray()[3].getMouseEvent();
                    HelperFunctions.convertMouseEvent(key4mouse);
                    
                    switch (key4card)
                    {
                        case 1:
                            if (Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[3].GetKey1() && key4mouse != (int)MouseEvent.Right &&
                                key4mouse != (int)MouseEvent.Left && key4mouse != (int)MouseEvent.Middle)
                            {
                                 Main.LogMessage("A 1 key combination (Hold Call) has been fired that matches client id: {0}",
                                    ClientList[h].getClientID());
                                 
                                if (!sendCommandWorker.IsBusy)
                                {
                                   
                                    Tuple<int, int> tupleClientCommand = Tuple.Create(h, 3);
                                    Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", h);
                                    sendCommandWorker.RunWorkerAsync(tupleClientCommand); //runs the required code in a separate thread
                                }
                                else
                                {
                                    Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendCommandWorker.IsBusy,
                                        ClientList[h].getClientID());
                                }
                            }
                            break;
                        case 2:
                            // As in every two-key case for slots 1 to 7, the key1 flag may come
                            // from any configuration of any monitored client, since the flags are
                            // shared and persist until a key-up.
                            if (isKey1Down() && Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[3].GetKey2() && 
                                (checkIfMoreKeysAreDown(2) == false) && key4mouse != (int)MouseEvent.Right && key4mouse != (int)MouseEvent.Left && key4mouse != (int)MouseEvent.Middle)
                            {
                                 Main.LogMessage("A 2 key combination (Hold Call) has been fired that matches client id: {0}",
                                    ClientList[h].getClientID());
                                 
                                if (!sendCommandWorker.IsBusy)
                                {
                                   
                                    Tuple<int, int> tupleClientCommand = Tuple.Create(h, 3);
                                    Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", h);
                                    sendCommandWorker.RunWorkerAsync(tupleClientCommand); //runs the required code in a separate thread
                                }
                                else
                                {
                                    Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendCommandWorker.IsBusy,
                                        ClientList[h].getClientID());
                                }
                            }
                            break;
                        case 3:
                            if (isKey1Down() && isKey2Down() && Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[3].GetKey3() &&
                                (checkIfMoreKeysAreDown(3) == false) && key4mouse != (int)MouseEvent.Right && key4mouse != (int)MouseEvent.Left && key4mouse != (int)MouseEvent.Middle)
                            {
                                 Main.LogMessage("A 3 key combination (Hold Call) has been fired that matches client id: {0}",
                                    ClientList[h].getClientID());
                                 
                                if (!sendCommandWorker.IsBusy)
                                {
                                   
                                    Tuple<int, int> tupleClientCommand = Tuple.Create(h, 3);
                                    Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", h);
                                    sendCommandWorker.RunWorkerAsync(tupleClientCommand); //runs the required code in a separate thread
                                }
                                else
                                {
                                    Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendCommandWorker.IsBusy,
                                        ClientList[h].getClientID());
                                }
                            }
                            break;
                    }


                    // Slot 4 is the configuration the log lines call Answer Call, and it sends
                    // command 4.
                    int key5card = ClientList[h].getMyButtonConfigurationArray()[4].GetKeyCombinationNumber();
                    int key5mouse = ClientList[h].getMyButtonConfigurationArray()[4].getMouseEvent();
                    HelperFunctions.convertMouseEvent(key5mouse);
                    
                    switch (key5card)
                    {
                        case 1:
                            if (Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[4].GetKey1() && key5mouse != (int)MouseEvent.Right &&
                                key5mouse != (int)MouseEvent.Left && key5mouse != (int)MouseEvent.Middle)
                            {
                                 Main.LogMessage("A 1 key combination (Answer Call) has been fired that matches client id: {0}",
                                    ClientList[h].getClientID());
                                 
                                if (!sendCommandWorker.IsBusy)
                                {
                                   
                                    Tuple<int, int> tupleClientCommand = Tuple.Create(h, 4);
                                    Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", h);
                                    sendCommandWorker.RunWorkerAsync(tupleClientCommand); //runs the required code in a separate thread
                                }
                                else
                                {
                                    Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendCommandWorker.IsBusy,
                                        ClientList[h].getClientID());
                                }
                            }
                            break;
                        case 2:
                            if (isKey1Down() && Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[4].GetKey2() && 
                                (checkIfMoreKeysAreDown(2) == false) && key5mouse != (int)MouseEvent.Right && key5mouse != (int)MouseEvent.Left && key5mouse != (int)MouseEvent.Middle)
                            {
                                 Main.LogMessage("A 2 key combination (Answer Call) has been fired that matches client id: {0}",
                                    ClientList[h].getClientID());
                                 
                                if (!sendCommandWorker.IsBusy)
                                {
                                   
                                    Tuple<int, int> tupleClientCommand = Tuple.Create(h, 4);
                                    Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", h);
                                    sendCommandWorker.RunWorkerAsync(tupleClientCommand); //runs the required code in a separate thread
                                }
                                else
                                {
                                    Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendCommandWorker.IsBusy,
                                        ClientList[h].getClientID());
                                }
                            }
                            break;
                        case 3:
                            // The flags read here are cleared only by HookManager_KeyUp. If a
                            // key-up is never seen, that flag stays set, and a later key3 alone
                            // can fire the three-key combination.
                            if (isKey1Down() && isKey2Down() && Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[4].GetKey3() &&
                                (checkIfMoreKeysAreDown(3) == false) && key5mouse != (int)MouseEvent.Right && key5mouse != (int)MouseEvent.Left && key5mouse != (int)MouseEvent.Middle)
                            {
                                 Main.LogMessage("A 3 key combination (Answer Call) has been fired that matches client id: {0}",
                                    ClientList[h].getClientID());
                                 
                                if (!sendCommandWorker.IsBusy)
                                {
                                   
                                    Tuple<int, int> tupleClientCommand = Tuple.Create(h, 4);
                                    Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", h);
                                    sendCommandWorker.RunWorkerAsync(tupleClientCommand); //runs the required code in a separate thread
                                }
                                else
                                {
                                    Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendCommandWorker.IsBusy,
                                        ClientList[h].getClientID());
                                }
                            }
                            break;
                    }


                    // Slot 5 is the configuration the log lines call Retrieve Call, and it sends
                    // command 5.
                    int key6card = ClientList[h].getMyButtonConfigurationArray()[5].GetKeyCombinationNumber();
                    int key6mouse = ClientList[h].getMyButtonConfigurationArray()[5].getMouseEvent();
                    HelperFunctions.convertMouseEvent(key6mouse);
                    
                    switch (key6card)
                    {
                        case 1:
                            if (Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[5].GetKey1() && key6mouse != (int)MouseEvent.Right &&
                                key6mouse != (int)MouseEvent.Left && key6mouse != (int)MouseEvent.Middle)
                            {
                                Main.LogMessage("A 1 key combination (Retrieve Call) has been fired that matches client id: {0}",
                                    ClientList[h].getClientID());
                                 
                                if (!sendCommandWorker.IsBusy)
                                { 
                                    Tuple<int, int> tupleClientCommand = Tuple.Create(h, 5);
                                    Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", h);
                                    sendCommandWorker.RunWorkerAsync(tupleClientCommand); //runs the required code in a separate thread
                                }
                                else
                                {
                                    Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendCommandWorker.IsBusy,
                                        ClientList[h].getClientID());
                                }
                            }
                            break;
                        case 2:
                            if (isKey1Down() && Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[5].GetKey2() && 
                                (checkIfMoreKeysAreDown(2) == false) && key6mouse != (int)MouseEvent.Right && key6mouse != (int)MouseEvent.Left && key6mouse != (int)MouseEvent.Middle)
                            {
                                Main.LogMessage("A 2 key combination (Retrieve Call) has been fired that matches client id: {0}",
                                    ClientList[h].getClientID());
                                 
                                if (!sendCommandWorker.IsBusy)
                                {
                                   
                                    Tuple<int, int> tupleClientCommand = Tuple.Create(h, 5);
                                    Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", h);
                                    sendCommandWorker.RunWorkerAsync(tupleClientCommand); //runs the required code in a separate thread
                                }
                                else
                                {
                                    Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendCommandWorker.IsBusy,
                                        ClientList[h].getClientID());
                                }
                            }
                            break;
                        case 3:
                            if (isKey1Down() && isKey2Down() && Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[5].GetKey3() &&
                                (checkIfMoreKeysAreDown(3) == false) && key6mouse != (int)MouseEvent.Right && key6mouse != (int)MouseEvent.Left && key6mouse != (int)MouseEvent.Middle)
                            {
                                 Main.LogMessage("A 3 key combination (Retrieve Call) has been fired that matches client id: {0}",
                                    ClientList[h].getClientID());
                                 
                                if (!sendCommandWorker.IsBusy)
                                {
                                   
                                    Tuple<int, int> tupleClientCommand = Tuple.Create(h, 5);
                                    Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", h);
                                    sendCommandWorker.RunWorkerAsync(tupleClientCommand); //runs the required code in a separate thread
                                }
                                else
                                {
                                    Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendCommandWorker.IsBusy,
                                        ClientList[h].getClientID());
                                }
                            }
                            break;
                    }
                    // Slot 6 is the configuration the log lines call Transfer Call, and it sends
                    // command 6.
                    int key7card = ClientList[h].getMyButtonConfigurationArray()[6].GetKeyCombinationNumber();
                    int key7mouse = ClientList[h].getMyButtonConfigurationArray()[6].getMouseEvent();
                    HelperFunctions.convertMouseEvent(key7mouse);
                  
                    switch (key7card)
                    {
                        case 1:
                            if (Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[6].GetKey1() && key7mouse != (int)MouseEvent.Right &&
                                key7mouse != (int)MouseEvent.Left && key7mouse != (int)MouseEvent.Middle)
                            {
                                Main.LogMessage("A 1 key combination (Transfer Call) has been fired that matches client id: {0}",
                                    ClientList[h].getClientID());
                                 
                                if (!sendCommandWorker.IsBusy)
                                {
                                   
                                    Tuple<int, int> tupleClientCommand = Tuple.Create(h, 6);
                                    Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", h);
                                    sendCommandWorker.RunWorkerAsync(tupleClientCommand); //runs the required code in a separate thread
                                }
                                else
                                {
                                    Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendCommandWorker.IsBusy,
                                        ClientList[h].getClientID());
                                }
                            }
                            break;
                        case 2:
                            if (isKey1Down() && Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[6].GetKey2() && 
                                (checkIfMoreKeysAreDown(2) == false) && key7mouse != (int)MouseEvent.Right && key7mouse != (int)MouseEvent.Left && key7mouse != (int)MouseEvent.Middle)
                            {
                                Main.LogMessage("A 2 key combination (Transfer Call) has been fired that matches client id: {0}",
                                    ClientList[h].getClientID());
                                 
                                if (!sendCommandWorker.IsBusy)
                                {
                                   
                                    Tuple<int, int> tupleClientCommand = Tuple.Create(h, 6);
                                    Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", h);
                                    sendCommandWorker.RunWorkerAsync(tupleClientCommand); //runs the required code in a separate thread
                                }
                                else
                                {
                                    Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendCommandWorker.IsBusy,
                                        ClientList[h].getClientID());
                                }
                            }
                            break;
                        case 3:
                            if (isKey1Down() && isKey2Down() && Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[6].GetKey3() &&
                                (checkIfMoreKeysAreDown(3) == false) && key7mouse != (int)MouseEvent.Right && key7mouse != (int)MouseEvent.Left && key7mouse != (int)MouseEvent.Middle)
                            {
                                 Main.LogMessage("A 3 key combination (Transfer Call) has been fired that matches client id: {0}",
                                    ClientList[h].getClientID());
                                 
                                if (!sendCommandWorker.IsBusy)
                                {
                                   
                                    Tuple<int, int> tupleClientCommand = Tuple.Create(h, 6);
                                    Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", h);
                                    sendCommandWorker.RunWorkerAsync(tupleClientCommand); //runs the required code in a separate thread
                                }
                                else
                                {
                                    Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendCommandWorker.IsBusy,
                                        ClientList[h].getClientID());
                                }
                            }
                            break;
                    }
                    // Slot 7, the last one read, is the configuration the log lines call Cancel
                    // Action, and it sends command 7. Any configurations past index 7 only take
                    // part in the flag loop above.
                    int key8card = ClientList[h].getMyButtonConfigurationArray()[7].GetKeyCombinationNumber();
                    int key8mouse = ClientList[h].getMyButtonConfigurationArray()[7].getMouseEvent();
                    HelperFunctions.convertMouseEvent(key8mouse);
                 
                    switch (key8card)
                    {
                        case 1:
                            if (Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[7].GetKey1() && key8mouse != (int)MouseEvent.Right &&
                                key8mouse != (int)MouseEvent.Left && key8mouse != (int)MouseEvent.Middle)
                            {
                                Main.LogMessage("A 1 key combination (Cancel Action) has been fired that matches client id: {0}",
                                    ClientList[h].getClientID());
                                 
                                if (!sendCommandWorker.IsBusy)
                                {
                                   
                                    Tuple<int, int> tupleClientCommand = Tuple.Create(h, 7);
                                    Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", h);
                                    sendCommandWorker.RunWorkerAsync(tupleClientCommand); //runs the required code in a separate thread
                                }
                                else
                                {
                                    Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendCommandWorker.IsBusy,
                                        ClientList[h].getClientID());
                                }
                            }
                            break;
                        case 2:
                            if (isKey1Down() && Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[7].GetKey2() && 
                                (checkIfMoreKeysAreDown(2) == false) && key8mouse != (int)MouseEvent.Right && key8mouse != (int)MouseEvent.Left && key8mouse != (int)MouseEvent.Middle)
                            {
                                Main.LogMessage("A 2 key combination (Cancel Action) has been fired that matches client id: {0}",
                                    ClientList[h].getClientID());
                                 
                                if (!sendCommandWorker.IsBusy)
                                {
                                   
                                    Tuple<int, int> tupleClientCommand = Tuple.Create(h, 7);
                                    Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", h);
                                    sendCommandWorker.RunWorkerAsync(tupleClientCommand); //runs the required code in a separate thread
                                }
                                else
                                {
                                    Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendCommandWorker.IsBusy,
                                        ClientList[h].getClientID());
                                }
                            }
                            break;
                        case 3:
                            // This is the last three-key test. After it, the loop moves to the
                            // next client, whose configurations may set more flags and start
                            // workers for the same press.
                            if (isKey1Down() && isKey2Down() && Convert.ToInt32(e.KeyCode) == ClientList[h].getMyButtonConfigurationArray()[7].GetKey3() &&
                                (checkIfMoreKeysAreDown(3) == false) && key8mouse != (int)MouseEvent.Right && key8mouse != (int)MouseEvent.Left && key8mouse != (int)MouseEvent.Middle)
                            {
                                Main.LogMessage("A 3 key combination (Cancel Action) has been fired that matches client id: {0}",
                                    ClientList[h].getClientID());
                                 
                                if (!sendCommandWorker.IsBusy)
                                {
                                   
                                    Tuple<int, int> tupleClientCommand = Tuple.Create(h, 7);
                                    Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", h);
                                    sendCommandWorker.RunWorkerAsync(tupleClientCommand); //runs the required code in a separate thread
                                }
                                else
                                {
                                    Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendCommandWorker.IsBusy,
                                        ClientList[h].getClientID());
                                }
                            }
                            break;
                    }

                }

            }

        }

}
}
