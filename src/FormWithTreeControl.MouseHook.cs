/*
 * Takes a global mouse-button press and checks it against eight per-client button configurations;
 * each one that matches starts a background worker for its action. Nothing is checked while the
 * temporary stop flag is set, and only connected clients whose hot-key monitor reports true are
 * considered. A match on slot 0 of a client's configuration array starts sendInputWorker with the
 * client's list index. Matches on slots 1 to 7 start the shared sendCommandWorker with a pair of
 * list index and slot number. Key state comes from isKey1Down, isKey2Down and
 * checkIfMoreKeysAreDown, which take no client argument, so all clients and slots read the same
 * key state.
 */
using MouseKeyboardActivityMonitor.WinApi;
using System;
using System.Linq;
using System.Windows.Forms;
using WindowsInput;
using WindowsInput.Native;
using Gurock.SmartInspect;
using MouseKeyboardActivityMonitor;
using Point = System.Drawing.Point;

namespace DesktopDialing
{
    public partial class FormWithTreeControl : System.Windows.Forms.Form
    {
        /// <summary>
        /// Called once for each mouse-down event raised by the hook library. For each client index
        /// from 0 up to getConnectedClients() minus one, it reads slots 0 through 7 of that
        /// client's configuration array in fixed order. The array must therefore hold at least
        /// eight entries, or the indexer throws partway through a press. Each slot yields a key
        /// count and a mouse-button number, and the slot fires when the required keys are down and
        /// e.Button equals that number. Nothing is returned. The effects are the started workers,
        /// the mouse-down flags and, on slot 0 matches only, e.Handled.
        /// </summary>
        public void HookManager_MouseDown(object sender, MouseEventExtArgs e)
        {
            // if stopHooksTemporarily is true then a combination has been
            // entered using KeysCombinationAssigner.  We don't want sending 
            // commands to occur so return from the function. 
            if (stopHooksTemporarily)
            {
                // Returning here writes nothing to e.Handled and starts no worker, so no client or
                // slot is looked at while the flag is set, whatever keys or buttons are held.
                return;
            }

            // Check client for hot key.

            // For each connected client, check the current MouseDown event (Left, Right,
            // or Middle) against the event assigned to each button.
            for (int i = 0; i < getConnectedClients(); i++)
            {
                // Checks if the current client has the hot key pressed
                if (ClientList[i].getHotKeyMonitor())
                {
                    // get the number of keys used to make the assigned combination.
                    // 1, 2, or 3.
                    int keyCombinationNumber = ClientList[i].getMyButtonConfigurationArray()[0].GetKeyCombinationNumber();

                    // Get current value of MouseDown event.
                    long mouseCommand = HelperFunctions.convertMouseEvent((ClientList[i].getMyButtonConfigurationArray()[0].getMouseEvent()));

                    // If we have a buttonDown event, then we start checking.
                    switch (keyCombinationNumber)
                    {
                        /************* One Key Combination *************/
                        case 1:
                            // A one-key slot fires only when three tests pass, and C# evaluates
                            // them left to right and stops at the first false one. They are: the
                            // first key is down, the button numbers agree, and
                            // checkIfMoreKeysAreDown(2) returns false. Example: a left press
                            // arrives as MouseButtons.Left, which Convert.ToInt32 turns into
                            // 1048576 (0x100000). The test passes only if convertMouseEvent
                            // produced that same number for this slot. If isKey1Down() is false,
                            // the other two calls are never made.
                            if (isKey1Down() && Convert.ToInt32(e.Button) == mouseCommand && !checkIfMoreKeysAreDown(2))
                            {
                                // This sets the current button pressed.  The bool value of the indicated button
                                // is set true;
                                if (mouseCommand == (long)MouseButtons.Left)
                                {
                                    // So if the mouseCommand was a LEFTDOWN, the we can assume that
                                    // the Left mouse button was the one pressed.
                                    SiAuto.Main.LogMessage("MouseLeft down (Make Call) fired with 1 Key Combination!!!! \n");
                                    // The flag is set before the busy test on the worker, so it
                                    // records that a configured left press happened even when no
                                    // action ends up starting. This handler sets these flags and
                                    // never clears them.
                                    SetLeftMouseDown(true);

                                    // If "Check to Intercept MouseClicks" is checked, the mouse click is blocked.
                                    if (_clientsConfiguration.checkBoxInterceptMouse.Checked)
                                    {
                                        // The checkbox is read from _clientsConfiguration on each
                                        // press, so changing it takes effect on the next matching
                                        // click without reinstalling the hook.
                                        e.Handled = true;
                                    }
                                    else
                                    {
                                        // False is written explicitly, so every slot 0 match
                                        // leaves Handled set one way or the other by the checkbox.
                                        // The slot 1 to 7 branches further down never write
                                        // Handled, so for them it keeps whatever value it had
                                        // before.
                                        e.Handled = false;
                                    }

                                    // BackgroundWorker.RunWorkerAsync throws
                                    // InvalidOperationException if the worker is already running,
                                    // so IsBusy is tested first. A matching press that arrives
                                    // while the previous slot 0 action is still running is
                                    // dropped, not queued. The index i reaches the DoWork handler
                                    // as DoWorkEventArgs.Argument, boxed as an int.
                                    if (sendInputWorker.IsBusy == false)
                                    {
                                        // activates DoWork but, ONLY sends i value...
                                        sendInputWorker.RunWorkerAsync(i);
                                    }
                                    else
                                    {
                                        // A dropped press is only logged. The loop goes on to the
                                        // remaining slots and clients. e.Handled keeps the value
                                        // set just above, so with the checkbox ticked this click
                                        // is still marked handled even though no action started.
                                        SiAuto.Main.LogMessage("sendInputWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendInputWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommand == (long)MouseButtons.Right)
                                {
                                    // So if the mouseCommand was a RIGHDOWN, the we can assume that
                                    // the Right mouse button was the one pressed.
                                    SiAuto.Main.LogMessage("MouseRight down (Make Call) fired with 1  Key Combination!!!! \n");
                                    // Right-button branch, taken when the slot's configured number
                                    // equals MouseButtons.Right (0x200000, 2097152) and the press
                                    // was a right click. It follows the left branch step for step
                                    // and differs only in which mouse-down setter it calls.
                                    SetRightMouseDown(true);

                                    // If "Check to Intercept MouseClicks" is checked, the mouse click is blocked.
                                    if (_clientsConfiguration.checkBoxInterceptMouse.Checked)
                                    {
                                        e.Handled = true;
                                    }
                                    else
                                    {
                                        // As in the left branch, Handled depends only on the
                                        // checkbox, not on which button matched.
                                        e.Handled = false;
                                    }


                                    // sendInputWorker is one instance shared by all three button
                                    // branches and all clients. While a slot 0 action for one
                                    // client is running, slot 0 matches for every other client
                                    // find it busy.
                                    if (sendInputWorker.IsBusy == false)
                                    {
                                        // activates DoWork but, ONLY sends i value..
                                        sendInputWorker.RunWorkerAsync(i);
                                    }
                                    else
                                    {
                                        // The log records getClientID() rather than the loop index
                                        // i, together with the IsBusy value that caused the drop.
                                        SiAuto.Main.LogMessage("sendInputWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendInputWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommand == (long)MouseButtons.Middle)
                                {
                                    // So if the mouseCommand was a MIDDLEDOWN, the we can assume that
                                    // the Middle mouse button was the one pressed.
                                    SiAuto.Main.LogMessage("MouseMiddle down (Make Call) fired with 1 Key Combination!!!! \n");
                                    // Middle-button branch, matched against MouseButtons.Middle
                                    // (0x400000, 4194304). Suppose the configured number matches
                                    // the press but is none of Left, Right or Middle, for example
                                    // an extra mouse button. It passes the outer test but fails
                                    // all three branch tests, so nothing is started, logged or
                                    // marked handled for this slot.
                                    SetMiddleMouseDown(true);

                                    // If "Check to Intercept MouseClicks" is checked, the mouse click is blocked.
                                    if (_clientsConfiguration.checkBoxInterceptMouse.Checked)
                                    {
                                        e.Handled = true;
                                    }
                                    else
                                    {
                                        // With the box cleared, the middle click is passed on just
                                        // like left and right clicks under the same setting.
                                        e.Handled = false;
                                    }

                                    // The worker receives a position in ClientList, not
                                    // getClientID(). Whatever handles DoWork has to look the
                                    // client up by that index.
                                    if (sendInputWorker.IsBusy == false)
                                    {
                                        // activates DoWork but, ONLY sends i value..
                                        sendInputWorker.RunWorkerAsync(i);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("SendInputCombination ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendInputWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                            }

                            // This break is reached whether or not the one-key test matched.
                            // Execution then goes on to slot 1 for the same client, so one press
                            // can fire several slots.
                            break;

                        /************* Two Key Combination *************/
                        case 2:
                            // A two-key slot also requires isKey2Down() and passes 3 to
                            // checkIfMoreKeysAreDown, one above the key count, just as the one-key
                            // case passes 2. A slot configured for two keys therefore ignores a
                            // press made with only the first key held. Example: key count 2, both
                            // keys held, right press. The action fires only if the check with 3
                            // returns false and the slot's configured number is 2097152.
                            if (isKey1Down() && isKey2Down() && Convert.ToInt32(e.Button) == mouseCommand && !checkIfMoreKeysAreDown(3))
                            {
                                // This sets the current button pressed.  The bool value of the indicated button
                                // is set true;
                                if (mouseCommand == (long)MouseButtons.Left)
                                {
                                    // So if the mouseCommand was a LEFTDOWN, the we can assume that
                                    // the Left mouse button was the one pressed.
                                    SiAuto.Main.LogMessage("MouseLeft down (Make Call) fired with 2 Key Combination!!!!");
                                    // Apart from the key test, the two-key left branch repeats the
                                    // one-key left branch: set the flag, set Handled from the
                                    // checkbox, then start sendInputWorker with i if it is not
                                    // busy.
                                    SetLeftMouseDown(true);

                                    // If "Check to Intercept MouseClicks" is checked, the mouse click is blocked.
                                    if (_clientsConfiguration.checkBoxInterceptMouse.Checked)
                                    {
                                        e.Handled = true;
                                    }
                                    else
                                    {
                                        e.Handled = false;
                                    }

                                    // Suppose a lower client index already started sendInputWorker
                                    // during this same call. IsBusy is then true here, and this
                                    // client's press is logged as aborted. When several clients
                                    // match the same press, the lowest index wins slot 0.
                                    if (sendInputWorker.IsBusy == false)
                                    {
                                        // activates DoWork but, ONLY sends i value..
                                        sendInputWorker.RunWorkerAsync(i);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("SendInputCombination ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendInputWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommand == (long)MouseButtons.Right)
                                {
                                    // So if the mouseCommand was a RIGHT, the we can assume that
                                    // the Right mouse button was the one pressed.
                                    SiAuto.Main.LogMessage("MouseRight down (Make Call) fired with 2 Key Combination!!!!");
                                    // The right flag is set before the busy test, as in every
                                    // branch, so the flag records the press rather than a started
                                    // action.
                                    SetRightMouseDown(true);

                                    // If "Check to Intercept MouseClicks" is checked, the mouse click is blocked.
                                    if (_clientsConfiguration.checkBoxInterceptMouse.Checked)
                                    {
                                        e.Handled = true;
                                    }
                                    else
                                    {
                                        // Even when the checkbox is cleared, Handled is still
                                        // written, so the last slot 0 match within one call
                                        // decides its final value.
                                        e.Handled = false;
                                    }


                                    // This test also covers the case where the one-key branch
                                    // above could not have run: a slot has one key count only, so
                                    // at most one of the two cases is evaluated for it.
                                    if (sendInputWorker.IsBusy == false)
                                    {
                                        // activates DoWork but, ONLY sends i value..
                                        sendInputWorker.RunWorkerAsync(i);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendInputWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendInputWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommand == (long)MouseButtons.Middle)
                                {
                                    // So if the mouseCommand was a MIDDLE, the we can assume that
                                    // the Middle mouse button was the one pressed.
                                    SiAuto.Main.LogMessage("MouseMiddle down (Make Call) fired with 2 Key Combination!!!!");
                                    // Last of the three button tests for slot 0 in the two-key
                                    // case. The middle click sets its own flag and, like the
                                    // others, shares sendInputWorker.
                                    SetMiddleMouseDown(true);

                                    // If "Check to Intercept MouseClicks" is checked, the mouse click is blocked.
                                    if (_clientsConfiguration.checkBoxInterceptMouse.Checked)
                                    {
                                        e.Handled = true;
                                    }
                                    else
                                    {
                                        e.Handled = false;
                                    }

                                    // If this start fails because the worker is busy, the press is
                                    // not retried later; a new press is needed.
                                    if (sendInputWorker.IsBusy == false)
                                    {
                                        // activates DoWork but, ONLY sends i value..
                                        sendInputWorker.RunWorkerAsync(i);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("SendInputCombination ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendInputWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                            }

                            // After slot 0 the method does not stop. Slot 1 is evaluated next for
                            // this client even when slot 0 has just started its worker.
                            break;

                        /************* Three Key Combination *************/
                        case 3:
                            // Key count 3 has a case with no body, so a slot set to three keys
                            // never fires. A count outside 1 to 3 matches no case and is passed
                            // over the same way.
                            break;

                    }

                    /* Checks the mouse click against the assignment of currently defined buttons.      */
                    /* 1. Clear Connection                                                              */
                    /* 2. Deflect Call                                                                  */
                    /* 3. Hold Call                                                                     */
                    /* 4. Answer Call                                                                   */
                    /* 5. Retrieve Call                                                                 */
                    /* 6. Transfer Call                                                                 */
                    /* 7. Cancel Action                                                                 */
                    /***********************************************/

                    // Check current numbers of keys, check again with current mouseDown, and if it is 
                    // the same value, the start sending. 

                    /***********************************************/
                    int keyCombinationNumberB = ClientList[i].getMyButtonConfigurationArray()[1].GetKeyCombinationNumber();

                    // Slot 1 is read like slot 0: its key count and converted button are fetched
                    // from the array again on each press. Its matches go to sendCommandWorker
                    // instead of sendInputWorker, and its log text labels it Clear Connection.
                    long mouseCommandB = HelperFunctions.convertMouseEvent((ClientList[i].getMyButtonConfigurationArray()[1].getMouseEvent()));

                    // If we have a buttonDown event, then we start checking.
                    switch (keyCombinationNumberB)
                    {
                        // The one-key test below is the same as for slot 0, only compared with
                        // mouseCommandB. From here on no branch touches e.Handled, so whether the
                        // click is passed on depends only on slot 0 and on what the event carried
                        // before this handler.
                        case 1:

                            // Example: slots 0 and 1 are both configured as one key plus left. One
                            // left press with the first key held starts sendInputWorker with i and
                            // then, here, sendCommandWorker with (i, 1), so a single click runs
                            // two actions.
                            if (isKey1Down() && Convert.ToInt32(e.Button) == mouseCommandB && !checkIfMoreKeysAreDown(2))
                            {

                                // The button tests inside the match only decide which mouse-down
                                // flag is set. All three branches send the same pair (i, 1).
                                if (mouseCommandB == (long)MouseButtons.Left)
                                {
                                    SiAuto.Main.LogMessage("MouseLeft down (Clear Connection) fired with 1 Key Combination!!!! \n");
                                    // A second entry is logged for a left match, with e.Button
                                    // formatted as text, for example Left.
                                    SiAuto.Main.LogMessage("MouseLeft down pressed \t\t {0}\n", e.Button);

                                    SetLeftMouseDown(true);
                                    // sendCommandWorker is shared by slots 1 through 7 and by
                                    // every client, so at most one of these actions runs at a
                                    // time. A later match while it runs does not throw; it is
                                    // logged and dropped.
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // Item1 is the client's position in ClientList and Item2
                                        // is the slot number, here 1. For client index 2 the
                                        // worker receives (2, 1). The pair arrives in DoWork as
                                        // DoWorkEventArgs.Argument and has to be cast back to
                                        // Tuple<int, int>.
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 1);
                                        // LogInt at Level.Verbose records only the client index.
                                        // The slot number is not in this entry, so the message
                                        // logged just before it is what tells the slots apart.
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        // RunWorkerAsync returns at once, and IsBusy is true from
                                        // this call on. That is why a later slot matching this
                                        // same press sees the worker as busy.
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandB == (long)MouseButtons.Right)
                                {
                                    SiAuto.Main.LogMessage("MouseRight down (Clear Connection) fired with 1 Key Combination!!!! \n");
                                    // The right and middle branches below repeat the left one with
                                    // the matching flag setter and the same (i, 1) argument.
                                    SetRightMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 1);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandB == (long)MouseButtons.Middle)
                                {
                                    SiAuto.Main.LogMessage("MouseMiddle down (Clear Connection) fired with 1 Key Combination!!!! \n");
                                    SetMiddleMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 1);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        // The pair is built again in each branch rather than once
                                        // before the button tests. Its contents do not depend on
                                        // the button.
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                            }
                            // Control goes straight on to slot 2 for the same client, whether or
                            // not slot 1 matched.
                            break;

                        case 2:

                            // Two-key test for slot 1: both keys down, button numbers equal, and
                            // checkIfMoreKeysAreDown(3) false.
                            if (isKey1Down() && isKey2Down() && Convert.ToInt32(e.Button) == mouseCommandB && !checkIfMoreKeysAreDown(3))
                            {
                                // This message is logged before the button is told apart, so it is
                                // written for any button that passes the outer test. The right and
                                // middle branches then add their own message after it.
                                SiAuto.Main.LogMessage("MouseLeft down (Clear Connection) fired with 2 Key Combination!!!! \n");

                                if (mouseCommandB == (long)MouseButtons.Left)
                                {
                                    SetLeftMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // Example: client index 0, both keys held, left press
                                        // matching slot 1. sendCommandWorker receives (0, 1),
                                        // unless another slot or client already started it during
                                        // this event.
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 1);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandB == (long)MouseButtons.Right)
                                {
                                    SiAuto.Main.LogMessage("MouseRight down (Clear Connection) fired with 2 Key Combination!!!! \n");
                                    SetRightMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 1);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        // No Handled write here either, so a right click that
                                        // fires slot 1 is passed on unless slot 0 has already
                                        // marked it handled in this call.
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandB == (long)MouseButtons.Middle)
                                {
                                    SiAuto.Main.LogMessage("MouseMiddle down (Clear Connection) fired with 2 Key Combination!!!! \n");
                                    SetMiddleMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 1);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        // The middle branch ends the slot 1 tests, and the same
                                        // pair (i, 1) is sent.
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                            }
                            break;

                        /************* Three Key Combination *************/
                        case 3:
                            // As for slot 0, a three-key setting on slot 1 does nothing.
                            break;

                    }


                    /***********************************************/
                    int keyCombinationNumberC = ClientList[i].getMyButtonConfigurationArray()[2].GetKeyCombinationNumber();

                    // Slot 2 follows the same pattern. Its log text labels it Deflect Call, and
                    // the pair carries 2 as Item2.
                    long mouseCommandC = HelperFunctions.convertMouseEvent((ClientList[i].getMyButtonConfigurationArray()[2].getMouseEvent()));

                    // If we have a buttonDown event, then we start checking.
                    switch (keyCombinationNumberC)
                    {
                        case 1:
                            // Slot 2 reuses the shared key helpers, so the key state is exactly
                            // what slots 0 and 1 saw a moment earlier in this call.
                            if (isKey1Down() && Convert.ToInt32(e.Button) == mouseCommandC && !checkIfMoreKeysAreDown(2))
                            {
                                if (mouseCommandC == (long)MouseButtons.Left)
                                {
                                    SiAuto.Main.LogMessage("MouseLeft down (Deflect Call) fired with 1 Key Combination!!!! \n");
                                    SiAuto.Main.LogMessage("MouseLeft down pressed \t\t {0}\n", e.Button);

                                    SetLeftMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // Example: a match for client 0 here starts
                                        // sendCommandWorker with (0, 2). If slot 1 already matched
                                        // the same press, the worker is busy and this slot is
                                        // dropped. With overlapping configurations the lowest slot
                                        // number wins among slots 1 to 7.
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 2);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        // Drops are logged per slot, so one press that matches
                                        // several slots can leave several abort lines, one for
                                        // each slot after the first.
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandC == (long)MouseButtons.Right)
                                {
                                    SiAuto.Main.LogMessage("MouseRight down (Deflect Call) fired with 1 Key Combination!!!! \n");
                                    // Right-click match on slot 2. The flag setter runs first,
                                    // then the guarded start with (i, 2).
                                    SetRightMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 2);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandC == (long)MouseButtons.Middle)
                                {
                                    SiAuto.Main.LogMessage("MouseMiddle down (Deflect Call) fired with 1 Key Combination!!!! \n");
                                    SetMiddleMouseDown(true);
                                    // The same guarded start pattern is used for the middle
                                    // button. A failed start is logged and the press is not
                                    // repeated.
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 2);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                            }

                            // Slot 2's one-key case ends here. Slot 3 is checked next with the
                            // same e.Button.
                            break;

                        case 2:
                            // Two-key test for slot 2, using mouseCommandC and the check with 3
                            // for extra keys.
                            if (isKey1Down() && isKey2Down() && Convert.ToInt32(e.Button) == mouseCommandC && !checkIfMoreKeysAreDown(3))
                            {
                                SiAuto.Main.LogMessage("MouseLeft down (Deflect Call) fired with 2 Key Combination!!!! \n");

                                if (mouseCommandC == (long)MouseButtons.Left)
                                {
                                    SetLeftMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // Item2 stays 2 whichever button matched, so DoWork cannot
                                        // tell from the pair which button triggered it. Only the
                                        // mouse-down flags carry that.
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 2);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandC == (long)MouseButtons.Right)
                                {
                                    SiAuto.Main.LogMessage("MouseRight down (Deflect Call) fired with 2 Key Combination!!!! \n");
                                    SetRightMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // Right-button two-key match on slot 2 produces the same
                                        // pair as a left one.
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 2);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandC == (long)MouseButtons.Middle)
                                {
                                    SiAuto.Main.LogMessage("MouseMiddle down (Deflect Call) fired with 2 Key Combination!!!! \n");
                                    SetMiddleMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // Middle-button two-key match on slot 2 also sends (i, 2).
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 2);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                            }
                            break;

                        /************* Three Key Combination *************/
                        case 3:
                            // A three-key setting on slot 2 is ignored.
                            break;

                    }

                    /***********************************************/
                    int keyCombinationNumberD = ClientList[i].getMyButtonConfigurationArray()[3].GetKeyCombinationNumber();
                    // Slot 3 is read from array index 3. Its log text labels it Hold Call, and its
                    // matches send 3 as Item2.
                    long mouseCommandD = HelperFunctions.convertMouseEvent((ClientList[i].getMyButtonConfigurationArray()[3].getMouseEvent()));

                    // If we have a buttonDown event, then we start checking.
                    switch (keyCombinationNumberD)
                    {
                        case 1:
                            // Same one-key test as the earlier slots, now compared with
                            // mouseCommandD. If the first key is up, the button comparison is
                            // skipped.
                            if (isKey1Down() && Convert.ToInt32(e.Button) == mouseCommandD && !checkIfMoreKeysAreDown(2))
                            {
                                if (mouseCommandD == (long)MouseButtons.Left)
                                {
                                    SiAuto.Main.LogMessage("MouseLeft down (Hold Call) fired with 1 Key Combination!!!! \n");
                                    SiAuto.Main.LogMessage("MouseLeft down pressed \t\t {0}\n", e.Button);

                                    SetLeftMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // Example: client index 1, one key held, left press
                                        // configured for slot 3. sendCommandWorker receives (1,
                                        // 3), provided no lower slot or client index started it
                                        // earlier in this event.
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 3);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandD == (long)MouseButtons.Right)
                                {
                                    SiAuto.Main.LogMessage("MouseRight down (Hold Call) fired with 1 Key Combination!!!! \n");
                                    // The right flag is set before the worker check, so it becomes
                                    // true even if the start is dropped.
                                    SetRightMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 3);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandD == (long)MouseButtons.Middle)
                                {
                                    SiAuto.Main.LogMessage("MouseMiddle down (Hold Call) fired with 1 Key Combination!!!! \n");
                                    SetMiddleMouseDown(true);
                                    // The middle branch has no extra log entry of e.Button, unlike
                                    // the left branch above.
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 3);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                            }

                            // Slot 3's one-key case ends here, and slot 4 is evaluated next.
                            break;

                        case 2:
                            // Two-key test for slot 3.
                            if (isKey1Down() && isKey2Down() && Convert.ToInt32(e.Button) == mouseCommandD && !checkIfMoreKeysAreDown(3))
                            {
                                SiAuto.Main.LogMessage("MouseLeft down (Hold Call) fired with 2 Key Combination!!!! \n");

                                if (mouseCommandD == (long)MouseButtons.Left)
                                {
                                    SetLeftMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // (i, 3) for a left press with both keys held. Item1 is
                                        // still the list position, not the client ID.
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 3);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandD == (long)MouseButtons.Right)
                                {
                                    SiAuto.Main.LogMessage("MouseRight down (Hold Call) fired with 2 Key Combination!!!! \n");
                                    SetRightMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // The right-button two-key match on slot 3 goes through
                                        // the same busy guard as the left one.
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 3);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandD == (long)MouseButtons.Middle)
                                {
                                    SiAuto.Main.LogMessage("MouseMiddle down (Hold Call) fired with 2 Key Combination!!!! \n");
                                    SetMiddleMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // Middle-button two-key match on slot 3, with the same
                                        // pair.
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 3);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                            }
                            break;

                        /************* Three Key Combination *************/
                        case 3:
                            // Three keys configured on slot 3: nothing happens.
                            break;

                    }

                    /***********************************************/
                    int keyCombinationNumberE = ClientList[i].getMyButtonConfigurationArray()[4].GetKeyCombinationNumber();
                    // Slot 4 comes from array index 4. Its log text labels it Answer Call, and its
                    // pair carries 4.
                    long mouseCommandE = HelperFunctions.convertMouseEvent((ClientList[i].getMyButtonConfigurationArray()[4].getMouseEvent()));

                    // If we have a buttonDown event, then we start checking.
                    switch (keyCombinationNumberE)
                    {
                        case 1:
                            // One-key test for slot 4, against mouseCommandE.
                            if (isKey1Down() && Convert.ToInt32(e.Button) == mouseCommandE && !checkIfMoreKeysAreDown(2))
                            {
                                if (mouseCommandE == (long)MouseButtons.Left)
                                {
                                    SiAuto.Main.LogMessage("MouseLeft down (Answer Call) fired with 1 Key Combination!!!! \n");
                                    SiAuto.Main.LogMessage("MouseLeft down pressed \t\t {0}\n", e.Button);

                                    SetLeftMouseDown(true);

                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // Example: client index 0, left press matching slot 4 with
                                        // the worker idle. DoWork receives (0, 4). If slots 1 to 3
                                        // were not configured for this press, this is the first
                                        // start of sendCommandWorker in the event.
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 4);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandE == (long)MouseButtons.Right)
                                {
                                    SiAuto.Main.LogMessage("MouseRight down (Answer Call) fired with 1 Key Combination!!!! \n");
                                    // Right-button one-key match on slot 4. It sets the right
                                    // flag, then makes the guarded start.
                                    SetRightMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 4);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandE == (long)MouseButtons.Middle)
                                {
                                    SiAuto.Main.LogMessage("MouseMiddle down (Answer Call) fired with 1 Key Combination!!!! \n");
                                    // Middle-button one-key match on slot 4.
                                    SetMiddleMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 4);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                            }
                            // Slot 4's one-key case ends here.
                            break;

                        case 2:
                            // Two-key test for slot 4, with the check for extra keys raised to 3.
                            if (isKey1Down() && isKey2Down() && Convert.ToInt32(e.Button) == mouseCommandE && !checkIfMoreKeysAreDown(3))
                            {
                                SiAuto.Main.LogMessage("MouseLeft down (Answer Call) fired with 2 Key Combination!!!! \n");

                                if (mouseCommandE == (long)MouseButtons.Left)
                                {
                                    SetLeftMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // Left-button two-key match on slot 4 sends (i, 4).
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 4);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandE == (long)MouseButtons.Right)
                                {
                                    SiAuto.Main.LogMessage("MouseRight down (Answer Call) fired with 2 Key Combination!!!! \n");
                                    SetRightMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // For a right press, the pair matches the left branch's.
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 4);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandE == (long)MouseButtons.Middle)
                                {
                                    SiAuto.Main.LogMessage("MouseMiddle down (Answer Call) fired with 2 Key Combination!!!! \n");
                                    SetMiddleMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // Middle-button two-key match on slot 4, with the same
                                        // pair.
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 4);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                            }
                            break;

                        /************* Three Key Combination *************/
                        case 3:
                            // Three keys on slot 4 are ignored.
                            break;

                    }

                    /***********************************************/
                    int keyCombinationNumberF = ClientList[i].getMyButtonConfigurationArray()[5].GetKeyCombinationNumber();
                    // Slot 5 comes from array index 5. Its log text labels it Retrieve Call, and
                    // its pair carries 5.
                    long mouseCommandF = HelperFunctions.convertMouseEvent((ClientList[i].getMyButtonConfigurationArray()[5].getMouseEvent()));

                    // If we have a buttonDown event, then we start checking.
                    switch (keyCombinationNumberF)
                    {
                        case 1:
                            // One-key test for slot 5, against mouseCommandF.
                            if (isKey1Down() && Convert.ToInt32(e.Button) == mouseCommandF && !checkIfMoreKeysAreDown(2))
                            {
                                if (mouseCommandF == (long)MouseButtons.Left)
                                {
                                    SiAuto.Main.LogMessage("MouseLeft down (Retrieve Call) fired with 1 Key Combination!!!! \n");
                                    SiAuto.Main.LogMessage("MouseLeft down pressed \t\t {0}\n", e.Button);

                                    SetLeftMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // Example: client index 3, one key held, middle-configured
                                        // slot 5 and a middle press. The middle branch below
                                        // handles it and sends (3, 5). A left press would fail the
                                        // outer comparison, 1048576 against 4194304.
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 5);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandF == (long)MouseButtons.Right)
                                {
                                    SiAuto.Main.LogMessage("MouseRight down (Retrieve Call) fired with 1 Key Combination!!!! \n");
                                    // Right-button one-key match on slot 5.
                                    SetRightMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 5);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandF == (long)MouseButtons.Middle)
                                {
                                    SiAuto.Main.LogMessage("MouseMiddle down (Retrieve Call) fired with 1 Key Combination!!!! \n");
                                    SetMiddleMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // Middle-button one-key match on slot 5 sends (i, 5).
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 5);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                            }

                            // Slot 5's one-key case ends here, and slot 6 is evaluated next.
                            break;

                        case 2:
                            // Two-key test for slot 5.
                            if (isKey1Down() && isKey2Down() && Convert.ToInt32(e.Button) == mouseCommandF && !checkIfMoreKeysAreDown(3))
                            {
                                SiAuto.Main.LogMessage("MouseLeft down (Retrieve Call) fired with 2 Key Combination!!!! \n");

                                if (mouseCommandF == (long)MouseButtons.Left)
                                {
                                    SetLeftMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // Left-button two-key match on slot 5.
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 5);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandF == (long)MouseButtons.Right)
                                {
                                    SiAuto.Main.LogMessage("MouseRight down (Retrieve Call) fired with 2 Key Combination!!!! \n");
                                    SetRightMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // The right press gets the same pair as a left one.
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 5);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandF == (long)MouseButtons.Middle)
                                {
                                    SiAuto.Main.LogMessage("MouseMiddle down (Retrieve Call) fired with 2 Key Combination!!!! \n");
                                    SetMiddleMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // Middle-button two-key match on slot 5.
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 5);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                            }
                            break;

                        /************* Three Key Combination *************/
                        case 3:
                            // A three-key setting on slot 5 does nothing.
                            break;

                    }

                    /***********************************************/
                    int keyCombinationNumberG = ClientList[i].getMyButtonConfigurationArray()[6].GetKeyCombinationNumber();
                    // Slot 6 comes from array index 6. Its log text labels it Transfer Call, and
                    // its pair carries 6.
                    long mouseCommandG = HelperFunctions.convertMouseEvent((ClientList[i].getMyButtonConfigurationArray()[6].getMouseEvent()));

                    // If we have a buttonDown event, then we start checking.
                    switch (keyCombinationNumberG)
                    {
                        case 1:
                            // One-key test for slot 6, against mouseCommandG.
                            if (isKey1Down() && Convert.ToInt32(e.Button) == mouseCommandG && !checkIfMoreKeysAreDown(2))
                            {
                                if (mouseCommandG == (long)MouseButtons.Left)
                                {
                                    SiAuto.Main.LogMessage("MouseLeft down (Transfer Call) fired with 1 Key Combination!!!! \n");
                                    SiAuto.Main.LogMessage("MouseLeft down pressed \t\t {0}\n", e.Button);

                                    SetLeftMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // Example: client index 0, left press matching slot 6
                                        // while slot 4 matched the same press earlier. The worker
                                        // is already busy with (0, 4), so this start is skipped
                                        // and an abort line is logged.
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 6);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandG == (long)MouseButtons.Right)
                                {
                                    SiAuto.Main.LogMessage("MouseRight down (Transfer Call) fired with 1 Key Combination!!!! \n");
                                    // Right-button one-key match on slot 6. As elsewhere, the flag
                                    // is set whether or not the start succeeds.
                                    SetRightMouseDown(true);

                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 6);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandG == (long)MouseButtons.Middle)
                                {
                                    SiAuto.Main.LogMessage("MouseMiddle down (Transfer Call) fired with 1 Key Combination!!!! \n");
                                    SetMiddleMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // Middle-button one-key match on slot 6.
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 6);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                            }

                            // Slot 6's one-key case ends here.
                            break;

                        case 2:
                            // Two-key test for slot 6.
                            if (isKey1Down() && isKey2Down() && Convert.ToInt32(e.Button) == mouseCommandG && !checkIfMoreKeysAreDown(3))
                            {
                                SiAuto.Main.LogMessage("MouseLeft down (Transfer Call) fired with 2 Key Combination!!!! \n");

                                if (mouseCommandG == (long)MouseButtons.Left)
                                {
                                    SetLeftMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // Left-button two-key match on slot 6 sends (i, 6).
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 6);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandG == (long)MouseButtons.Right)
                                {
                                    SiAuto.Main.LogMessage("MouseRight down (Transfer Call) fired with 2 Key Combination!!!! \n");
                                    SetRightMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // Right-button two-key match on slot 6.
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 6);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandG == (long)MouseButtons.Middle)
                                {
                                    SiAuto.Main.LogMessage("MouseMiddle down (Transfer Call) fired with 2 Key Combination!!!! \n");
                                    SetMiddleMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // Middle-button two-key match on slot 6.
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 6);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                            }
                            break;

                        /************* Three Key Combination *************/
                        case 3:
                            // Three keys on slot 6 are ignored.
                            break;

                    }

                    /***********************************************/
                    int keyCombinationNumberH = ClientList[i].getMyButtonConfigurationArray()[7].GetKeyCombinationNumber();
                    // Slot 7 is the last one read, from array index 7, the eighth entry. Its log
                    // text labels it Cancel Action, and its pair carries 7.
                    long mouseCommandH = HelperFunctions.convertMouseEvent((ClientList[i].getMyButtonConfigurationArray()[7].getMouseEvent()));

                    // If we have a buttonDown event, then we start checking.
                    switch (keyCombinationNumberH)
                    {
                        case 1:

                            // One-key test for slot 7, against mouseCommandH.
                            if (isKey1Down() && Convert.ToInt32(e.Button) == mouseCommandH && !checkIfMoreKeysAreDown(2))
                            {
                                if (mouseCommandH == (long)MouseButtons.Left)
                                {
                                    SiAuto.Main.LogMessage("MouseLeft down (Cancel Action) fired with 1 Key Combination!!!! \n");
                                    SiAuto.Main.LogMessage("MouseLeft down pressed \t\t {0}\n", e.Button);

                                    SetLeftMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        // Example: client index 2, one key held, right press
                                        // configured only on slot 7. No earlier slot matches, so
                                        // the right branch below starts sendCommandWorker with (2,
                                        // 7) if no other client started it in this event.
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 7);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandH == (long)MouseButtons.Right)
                                {
                                    SiAuto.Main.LogMessage("MouseRight down (Cancel Action) fired with 1 Key Combination!!!! \n");
                                    // Right-button one-key match on slot 7.
                                    SetRightMouseDown(true);

                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 7);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandH == (long)MouseButtons.Middle)
                                {
                                    SiAuto.Main.LogMessage("MouseMiddle down (Cancel Action) fired with 1 Key Combination!!!! \n");
                                    // Middle-button one-key match on slot 7.
                                    SetMiddleMouseDown(true);

                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 7);
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                            }
                            // Slot 7's one-key case ends here.
                            break;

                        case 2:
                            // Two-key test for slot 7, the last key-and-button check for this
                            // client.
                            if (isKey1Down() && isKey2Down() && Convert.ToInt32(e.Button) == mouseCommandH && !checkIfMoreKeysAreDown(3))
                            {
                                SiAuto.Main.LogMessage("MouseLeft down (Cancel Action) fired with 2 Key Combination!!!! \n");


                                if (mouseCommandH == (long)MouseButtons.Left)
                                {
                                    SetLeftMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 7);
                                        // This branch logs the message without the index, where
                                        // the neighbouring branches log i at Verbose level.
                                        SiAuto.Main.LogMessage("sendCommandWorker.RunWorkerAsync(i)");
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandH == (long)MouseButtons.Right)
                                {
                                    SiAuto.Main.LogMessage("MouseRight down (Cancel Action) fired with 2 Key Combination!!!! \n");
                                    SetRightMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 7);
                                        // Right-button two-key match on slot 7 sends (i, 7).
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                                else if (mouseCommandH == (long)MouseButtons.Middle)
                                {
                                    SiAuto.Main.LogMessage("MouseMiddle down (Cancel Action) fired with 2 Key Combination!!!! \n");
                                    SetMiddleMouseDown(true);
                                    if (sendCommandWorker.IsBusy == false)
                                    {
                                        Tuple<int, int> argsToDoWork = Tuple.Create(i, 7);
                                        // Middle-button two-key match on slot 7.
                                        SiAuto.Main.LogInt(Level.Verbose, "sendCommandWorker.RunWorkerAsync(i)", i);
                                        sendCommandWorker.RunWorkerAsync(argsToDoWork);
                                    }
                                    else
                                    {
                                        SiAuto.Main.LogMessage("sendCommandWorker ABORTED!! IsBusy : {0} for client ID: {1}", new Object[] { sendCommandWorker.IsBusy, ClientList[i].getClientID() });
                                    }
                                }
                            }
                            // After slot 7, control returns to the for loop. The loop calls
                            // getConnectedClients() again before each pass, so a change in the
                            // count during the loop changes how many clients are visited.
                            break;

                        // A three-key setting on slot 7 does nothing. Once the last client is
                        // done, the handler returns, and e.Handled keeps whatever the slot 0
                        // branches set.
                        case 3:
                            // Not Used
                            break;
                    }
                }

            } // End of FOR for each client.
        }
    }
}
