/*
 * Lets a configured key-plus-mouse hotkey take text from the foreground application and pass it to
 * a client connection. HookManager_MouseDown checks each client's first button configuration
 * against the keys held and the button clicked, then starts sendInputWorker with the client index.
 * On that worker, SendInputOperation releases the hotkeys that are still held, presses Ctrl+C and
 * arms a one-shot timer. SendTextOperation reads the clipboard capture, prefixes it with a command
 * byte and sends it through the client's Send_Message. It can then start SendKeyAfterWorker to
 * replay the configured keys while stopHooksTemporarily keeps the mouse hook idle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Windows.Forms;
using System.Timers;
using DesktopDialing.Win32;
using System.Text;
using DesktopDialing.Gui_Forms;
using System.Linq;
using WindowsInput;
using WindowsInput.Native;
using System.Security.Permissions;
using MouseKeyboardActivityMonitor.WinApi;
using System.Threading;
using MouseKeyboardActivityMonitor;
using DesktopDialing.Properties;
using Gurock.SmartInspect;

namespace DesktopDialing
{
    public partial class FormWithTreeControl : System.Windows.Forms.Form
    {
        /// <summary>
        /// Read directly by sendKeyAfterOperation when deciding whether an Alt key state must be
        /// cleared after a replay.
        /// </summary>
        private bool isKey1down;
        /// <summary>
        /// Read by the three-key branch of sendKeyAfterOperation, together with the second
        /// configured key, to decide whether SetKey2Down(false) is called.
        /// </summary>
        private bool isKey2down;
        /// <summary>
        /// While true, HookManager_MouseDown returns at once, so no click can start a send. It is
        /// set before the key-after replay starts. SendKeyAfterWorker_RunWorkerCompleted clears it,
        /// and so does a normal BlockInputWorker completion.
        /// </summary>
        public bool stopHooksTemporarily;
        /// <summary>
        /// Holds the last value read from Settings.Default.KeyAfterDelay. getKeyAfterDelay
        /// refreshes it on every call, so it is never older than the latest replay.
        /// </summary>
        private static int KeyAfterDelay;
        /// <summary>
        /// Set to true only when the key-after worker finishes without cancellation or error.
        /// </summary>
        private bool HasSendKeyAfterRun;
        /// <summary>
        /// Its checkboxes decide whether a key-after replay runs (intercept key and send key after)
        /// and whether Alt key states are cleared afterwards (intercept Alt).
        /// </summary>
        private ClientsConfigurationControl _clientsConfiguration;
        /// <summary>
        /// Replaced by a new one-shot timer each time SendInputOperation sends Ctrl+C, so the field
        /// holds the timer from the latest send only.
        /// </summary>
        private System.Threading.Timer SendInputNotFireTimer;
        /// <summary>
        /// Largest number of characters of a clipboard capture passed on to the client; the capture
        /// is cut to this length before it is encoded.
        /// </summary>
        private const int SnapDist = 100;
        /// <summary>
        /// Started from SendTextOperation with the client index. While it runs,
        /// stopHooksTemporarily keeps the mouse hook idle.
        /// </summary>
        private BackgroundWorker SendKeyAfterWorker;
        /// <summary>
        /// Runs BlockInputOperation. Its completion handler resumes the hooks only when the run
        /// ends normally.
        /// </summary>
        private BackgroundWorker BlockInputWorker;
        /// <summary>
        /// One worker serves all clients, so only one send can run at a time. A click that arrives
        /// while it is busy is logged and dropped.
        /// </summary>
        private BackgroundWorker sendInputWorker;

        /// <summary>
        /// Compares each monitoring client's first button configuration with the current click and
        /// the held keys, and starts sendInputWorker for a match. Only slot [0] of each client's
        /// configuration array is ever consulted here.
        /// </summary>
        public void HookManager_MouseDown(object sender, MouseEventArgs e)//gets called on ANY click performed by ANY mouse button
        {
            SiAuto.Main.EnterMethod(this, "HookManager_MouseDown with MouseEventArgs");
            try
            {
                // Set while simulated keys are being replayed, so those events cannot start
                // another call.
                if (stopHooksTemporarily)
                {

                    return;

                }


                // The client count is read again on every pass. Indices below it are used directly
                // into ClientList, so both must describe the same clients.
                for (int i = 0; i < getConnectedClients(); i++)
                {


                    if (ClientList[i].getHotKeyMonitor())//if Hotkey monitoring for this client is enabled then check for monitors
                    {


                        int keycombinationNumber = ClientList[i].getMyButtonConfigurationArray()[0].GetKeyCombinationNumber();

                       // Convert.ToInt32(e.Button) gives the MouseButtons value: Left is 0x100000,
                       // Right 0x200000 and Middle 0x400000. A right click therefore yields
                       // 0x200000 and matches only when the configured mouse event converts to
                       // that same number.
                       long mouseButton = HelperFunctions.convertMouseEvent(ClientList[i].getMyButtonConfigurationArray()[0].getMouseEvent()); //convert to interger value .

                        // Only 1 and 2 lead to a send. Case 3 and any other number leave this
                        // client without action.
                        switch (keycombinationNumber)
                        {

                            case 3: break;//      3 Keys expected and the number of keys is too less in this case

                            case 1:   //1 Key expected, need to fire the right sendInputWorker
                                // Both parts must hold. With the key held but a different button
                                // clicked, or the right button with the key not held, nothing
                                // happens for this client.
                                if (isKey1Down() && Convert.ToInt32(e.Button)==mouseButton)
                                {
                                    if (mouseButton == 0x100000) // MouseLeft down
                                    {

                                        SiAuto.Main.LogMessage("MouseLeft down (Make Call) fired with 1 Key Combination!!!! \n");
                                        // The mouse-down flag is set before the busy check, so it
                                        // is set even when the worker run is then dropped.
                                        SetLeftMouseDown(true);
                                        if (!sendInputWorker.IsBusy) // start the worker only if the worker is not busy.
                                        {



                                            // RunWorkerAsync marks the worker busy before it
                                            // returns. If a later client in this same loop also
                                            // matches, its IsBusy check fails and the click is
                                            // only logged for it. The client index is boxed here
                                            // and unboxed as an int in sendInputWorker_DoWork.
                                            sendInputWorker.RunWorkerAsync(i);


                                        }
                                        else
                                        {

                                            SiAuto.Main.LogMessage("sendInputWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendInputWorker.IsBusy, ClientList[i].getClientID());
                                        }




                                    }
                                    else if (mouseButton == 0x200000)  //mouseRight down
                                    {
                                        SiAuto.Main.LogMessage("MouseRight down (Make Call) fired with 1 Key Combination!!!! \n");
                                        SetRightMouseDown(true);
                                        if (!sendInputWorker.IsBusy) // start the worker only if the worker is not busy.
                                        {



                                            sendInputWorker.RunWorkerAsync(i);


                                        }
                                        else
                                        {

                                            SiAuto.Main.LogMessage("sendInputWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendInputWorker.IsBusy, ClientList[i].getClientID());
                                        }

                                    }
                                    else if (mouseButton == 0x400000)  // mouseMid Down
                                    {

                                        SetMiddleMouseDown(true);
                                        if (!sendInputWorker.IsBusy) // start the worker only if the worker is not busy.
                                        {



                                            sendInputWorker.RunWorkerAsync(i);


                                        }
                                        else
                                        {

                                            SiAuto.Main.LogMessage("sendInputWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendInputWorker.IsBusy, ClientList[i].getClientID());
                                        }

                                    }

                                }

                                break;







                            case 2:  //2 Keys expected, need to fire the right sendInputWorker

                                // A two-key combination needs both configured keys held and the
                                // matching button. Holding one key alone never fires here.
                                if (isKey1Down() && isKey2Down() && Convert.ToInt32(e.Button) == mouseButton)
                                {



                                    if (mouseButton == 0x100000) // MouseLeft down
                                    {

                                        SiAuto.Main.LogMessage("MouseLeft down (Make Call) fired with 2 Key Combination!!!! \n");
                                        SetLeftMouseDown(true);
                                        if (!sendInputWorker.IsBusy) // start the worker only if the worker is not busy.
                                        {



                                            sendInputWorker.RunWorkerAsync(i);


                                        }
                                        else
                                        {

                                            SiAuto.Main.LogMessage("sendInputWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendInputWorker.IsBusy, ClientList[i].getClientID());
                                        }




                                    }
                                    else if (mouseButton == 0x200000)  //mouseRight down
                                    {
                                        SiAuto.Main.LogMessage("MouseRight down (Make Call) fired with 2 Key Combination!!!! \n");
                                        SetRightMouseDown(true);
                                        if (!sendInputWorker.IsBusy) // start the worker only if the worker is not busy.
                                        {



                                            sendInputWorker.RunWorkerAsync(i);


                                        }
                                        else
                                        {

                                            SiAuto.Main.LogMessage("sendInputWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendInputWorker.IsBusy, ClientList[i].getClientID());
                                        }

                                    }
                                    else if (mouseButton == 0x400000)  // mouseMid Down
                                    {
                                        SiAuto.Main.LogMessage("MouseMiddle down (Make Call) fired with 2 Key Combination!!!! \n");
                                        SetMiddleMouseDown(true);
                                        if (!sendInputWorker.IsBusy) // start the worker only if the worker is not busy.
                                        {



                                            sendInputWorker.RunWorkerAsync(i);


                                        }
                                        else
                                        {

                                            SiAuto.Main.LogMessage("sendInputWorker ABORTED!! IsBusy : {0} for client ID: {1}", sendInputWorker.IsBusy, ClientList[i].getClientID());
                                        }

                                    }

                                }


                                break;






                        }




                    }
                }
            }
            finally
            {
                // This runs on every exit path, including the early return while the hooks are
                // paused, so each EnterMethod log entry gets a matching LeaveMethod.
                SiAuto.Main.LeaveMethod(this, "HookManager_MouseDown with MouseEventArgs");
            }
        }

        /// <summary>
        /// Runs on a pool thread. Any exception thrown here does not reach the caller; it arrives
        /// as e.Error in BlockInputWorker_RunWorkerCompleted.
        /// </summary>
        private void BlockInputWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SiAuto.Main.EnterThread(Level.Verbose, "BlockInputWorker_DoWork");
            try
            {

                BackgroundWorker worker = sender as BackgroundWorker;



                // The argument must be a boxed int. Any other type throws InvalidCastException,
                // which then shows up as e.Error in the completion handler.
                int sleepPeriod = (int)e.Argument;



                SiAuto.Main.LogMessage("Starting BlockInputOperation...");

                e.Result = BlockInputOperation(worker, sleepPeriod);
                SiAuto.Main.LogInt(Level.Message, "BlockInputOperation e.Result", Convert.ToInt32(e.Result));


                // Cancellation is only checked after the operation returns. Setting e.Cancel makes
                // the completion handler take its cancelled branch, and there e.Result cannot be
                // read.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
            }
            finally
            {
                SiAuto.Main.LeaveThread(Level.Verbose, "BlockInputWorker_DoWork");
            }
        }
        //Handling the RunWorkerCompleted Event of the BackgroundWorker
        private void BlockInputWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {




            // Hooks are resumed only on the normal path. After a cancelled or failed run,
            // stopHooksTemporarily stays as it was until some other code clears it.
            SiAuto.Main.EnterMethod(this, "BlockInputWorker_RunWorkerCompleted");
            try
            {
                if (e.Cancelled)
                {
                    SiAuto.Main.LogObject(Level.Verbose, "e.Cancelled:", e.Cancelled);
                    SiAuto.Main.LogMessage("BLOCKINPUTWORKER: The operation was canceled");
                }
                else if (e.Error != null)
                {
                    SiAuto.Main.LogObject(Level.Verbose, "e.Error", e.Error);
                    SiAuto.Main.LogMessage("BLOCKINPUTWORKER: An error occurred: {0}", e.Error.Message);

                }
                else
                {
                    stopHooksTemporarily = false;
                    SiAuto.Main.LogObject(Level.Verbose, "BlockInputWorker dontRunHandler:{0}", stopHooksTemporarily);
                    SiAuto.Main.LogMessage("BLOCKINPUTWORKER: The operation completed NORMALLY.");


                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "BlockInputWorker_RunWorkerCompleted");
            }
        }


        /// <summary>
        /// Returns 1 after one BlockInputWrap call. It returns 0 only when cancellation is already
        /// pending before the loop is entered, because InputSucceeded is always true and breaks out
        /// after the first pass.
        /// </summary>
        private int BlockInputOperation(BackgroundWorker bw, int sleepPeriod)
        {
            SiAuto.Main.EnterMethod(this, "BlockInputOperation");
            try
            {

                int returnValue = 0;



                while (!bw.CancellationPending)
                {


                    // The value 800 is passed regardless of the sleepPeriod argument, and the
                    // wrapper's return value is not inspected.
                    NativeMethods.BlockInputWrap((UInt32)800);
                    bool InputSucceeded = true;


                    returnValue = 1;


                    if (InputSucceeded)
                    {
                        break;
                    }
                }

                return returnValue;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "BlockInputOperation");
            }
        }

        /// <summary>
        /// Unboxes the client index put in by HookManager_MouseDown and stores SendInputOperation's
        /// 0 or 1 as the worker result. Exceptions end up as e.Error in the completion handler.
        /// </summary>
        public void sendInputWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SiAuto.Main.EnterThread(Level.Verbose, "sendInputWorker_DoWork");
            SiAuto.Main.EnterMethod(this, "sendInputWorker_DoWork");
            try
            {
                BackgroundWorker worker = sender as BackgroundWorker;

                int arg = (int)e.Argument;


                SiAuto.Main.LogMessage("Start SendInputOperation...");


                // The result is logged before the cancellation check, so the log shows a value
                // even for a run that is then marked cancelled.
                e.Result = SendInputOperation(worker, arg);
                SiAuto.Main.LogInt(Level.Message, "SendInputOperation e.Result", Convert.ToInt32(e.Result));

                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "sendInputWorker_DoWork");
                SiAuto.Main.LeaveThread(Level.Verbose, "sendInputWorker_DoWork");
            }
        }
        // Handling RUN WORKER COMPLETED

        public void sendInputWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)//
        {

            // The order of checks matters. RunWorkerCompletedEventArgs.Result throws when the run
            // was cancelled or failed, so e.Result is read only after both of those cases are
            // ruled out. A result above 0 means Ctrl+C was sent; 0 means the desktop check stopped
            // it.
            SiAuto.Main.EnterMethod("sendInputWorker_RunWorkerCompleted");
            try
            {
                if (e.Cancelled)
                {
                    SiAuto.Main.LogObject(Level.Verbose, "e.Cancelled", e.Cancelled);
                    SiAuto.Main.LogMessage("SENDINPUTWORKER:The operation was canceled");
                }
                else if (e.Error != null)
                {

                    SiAuto.Main.LogObject(Level.Verbose, "e.Error", e.Error);
                    SiAuto.Main.LogMessage("SENDINPUTWORKER: An error occurred: {0}", e.Error.Message);


                }
                else if (Convert.ToInt32(e.Result) > 0)
                {

                    SiAuto.Main.LogMessage("SENDINPUTWORKER: The operation completed NORMALLY Result = {0}", Convert.ToInt32(e.Result));

                }
                else
                {
                    SiAuto.Main.LogMessage("SENDINPUTWORKER: The operation was NOT completed Result = {0}", Convert.ToInt32(e.Result));

                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod("sendInputWorker_RunWorkerCompleted");
            }

        }

        /// <summary>
        /// For one client, releases every configured keyboard hotkey that is still physically down,
        /// together with its inverted counterpart. Then, unless the desktop is in front, it presses
        /// Ctrl+C and arms a reset timer. It returns 1 when the copy keys were sent and 0
        /// otherwise.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private int SendInputOperation(BackgroundWorker bw, int clientnumber)
        {
            SiAuto.Main.EnterMethod(this, "SendInputOperation");
            try
            {
                int returnValue = 0;//0 if error 1 if fired success
                // The index comes from HookManager_MouseDown and must still be valid in ClientList
                // when this runs on the worker thread.
                int i = clientnumber;




                // The loop body runs at most once, because it ends with an unconditional break. It
                // is skipped, with a result of 0, only when cancellation is pending on entry.
                while (!bw.CancellationPending)
                {




                    // A fresh simulator for each pass, used both to read the hardware key state
                    // and to inject the key events below.
                    InputSimulator simulator = new InputSimulator();//always create a new input simulator.



                    // Empty slots and slots that hold a mouse event are skipped, since neither can
                    // be released with a keyboard KeyUp. The same check is repeated below for Key2
                    // and Key3.
                    if (!HelperFunctions.IsKeyEmpty(ClientList[i].getMyButtonConfigurationArray()[0].GetKey1()))//check first key
                    {
                        if (!HelperFunctions.IsKeyAMouseEvent(ClientList[i].getMyButtonConfigurationArray()[0].GetKey1()))
                        {


                            // IsHardwareKeyDown reads the physical state of the key. A hotkey
                            // still held would otherwise mix with the Ctrl+C pressed below; for
                            // example, a held Alt would turn it into Ctrl+Alt+C.
                            if (simulator.InputDeviceState.IsHardwareKeyDown((VirtualKeyCode)ClientList[i].getMyButtonConfigurationArray()[0].GetKey1()))//if key is down
                            {

                                SiAuto.Main.LogMessage("key1 was down!! Unsetting");// set the key up!
                                simulator.Keyboard.KeyUp((VirtualKeyCode)ClientList[i].getMyButtonConfigurationArray()[0].GetKey1());
                            }

                            // GetKey1Inverted is given the key1 code, and 0 means there is no
                            // counterpart. Any other value is treated as a second key code and
                            // released in the same way if it is down.
                            if (ClientList[i].getMyButtonConfigurationArray()[0].GetKey1Inverted(ClientList[i].getMyButtonConfigurationArray()[0].GetKey1()) != 0)//only then check
                            {

                                int invertedKeyNumber = ClientList[i].getMyButtonConfigurationArray()[0].GetKey1Inverted(ClientList[i].getMyButtonConfigurationArray()[0].GetKey1()); // get its inverted key
                                if (simulator.InputDeviceState.IsHardwareKeyDown((VirtualKeyCode)invertedKeyNumber))//if key is down
                                {

                                    SiAuto.Main.LogMessage("inverted key1 was down!! Unsetting");// set the key up!
                                    simulator.Keyboard.KeyUp((VirtualKeyCode)invertedKeyNumber);
                                }
                            }
                        }
                    }



                    // Same release steps as for Key1, applied to the second configured slot.
                    if (!HelperFunctions.IsKeyEmpty(ClientList[i].getMyButtonConfigurationArray()[0].GetKey2()))//check  key2
                    {

                        if (!HelperFunctions.IsKeyAMouseEvent(ClientList[i].getMyButtonConfigurationArray()[0].GetKey2()))
                        {

                            if (simulator.InputDeviceState.IsHardwareKeyDown((VirtualKeyCode)ClientList[i].getMyButtonConfigurationArray()[0].GetKey2()))//if key  is down
                            {

                                SiAuto.Main.LogMessage("key2 was down!! Unsetting");// set the key up!
                                simulator.Keyboard.KeyUp((VirtualKeyCode)ClientList[i].getMyButtonConfigurationArray()[0].GetKey2());
                            }

                            if (ClientList[i].getMyButtonConfigurationArray()[0].GetKey2Inverted(ClientList[i].getMyButtonConfigurationArray()[0].GetKey2()) != 0)//only then check
                            {
                                int invertedKeyNumber = ClientList[i].getMyButtonConfigurationArray()[0].GetKey2Inverted(ClientList[i].getMyButtonConfigurationArray()[0].GetKey2()); // get its inverted key
                                if (simulator.InputDeviceState.IsHardwareKeyDown((VirtualKeyCode)invertedKeyNumber))//if key is down
                                {

                                    SiAuto.Main.LogMessage("inverted key2 was down!! Unsetting");// set the key up!
                                    simulator.Keyboard.KeyUp((VirtualKeyCode)invertedKeyNumber);
                                }
                            }
                        }
                    }



                    // Same release steps again for the third slot, so every non-mouse key of a
                    // three-key combination is up before the copy.
                    if (!HelperFunctions.IsKeyEmpty(ClientList[i].getMyButtonConfigurationArray()[0].GetKey3()))//check third key
                    {


                        if (!HelperFunctions.IsKeyAMouseEvent(ClientList[i].getMyButtonConfigurationArray()[0].GetKey3()))
                        {

                            if (simulator.InputDeviceState.IsHardwareKeyDown((VirtualKeyCode)ClientList[i].getMyButtonConfigurationArray()[0].GetKey3()))//if key is down
                            {

                                SiAuto.Main.LogMessage("key3 was down!! Unsetting");// set the key up!
                                simulator.Keyboard.KeyUp((VirtualKeyCode)ClientList[i].getMyButtonConfigurationArray()[0].GetKey3());
                            }

                            if (ClientList[i].getMyButtonConfigurationArray()[0].GetKey3Inverted(ClientList[i].getMyButtonConfigurationArray()[0].GetKey3()) != 0)//only then check
                            {
                                int invertedKeyNumber = ClientList[i].getMyButtonConfigurationArray()[0].GetKey3Inverted(ClientList[i].getMyButtonConfigurationArray()[0].GetKey3()); // get its inverted key
                                if (simulator.InputDeviceState.IsHardwareKeyDown((VirtualKeyCode)invertedKeyNumber))//if key is down
                                {

                                    SiAuto.Main.LogMessage("inverted key3 was down!! Unsetting");// set the key up!
                                    simulator.Keyboard.KeyUp((VirtualKeyCode)invertedKeyNumber);
                                }
                            }
                        }
                    }







                    // When NativeMethods.IsOnDesktop reports true, nothing is sent and the result
                    // is 0.
                    if (!NativeMethods.IsOnDesktop())//No sendkeys if user is on desktop
                    {

                        // Called before the keystrokes, with the same client index.
                        SendInputFired(i);



                        // Ctrl is held down, C is pressed and released, and then Ctrl is released.
                        // Releasing Ctrl last keeps the C press inside the combination.
                        simulator.Keyboard.KeyDown(VirtualKeyCode.CONTROL);
                        simulator.Keyboard.KeyPress(VirtualKeyCode.VK_C); //copy texts to clipboard and then access that.
                        simulator.Keyboard.KeyUp(VirtualKeyCode.CONTROL);

                        SiAuto.Main.LogMessage("SendinputNotFired timer enabled");
                        // A period of -1 is Timeout.Infinite, so OnTimedEvent runs once, 500 ms
                        // later, with the client index as its state. Each successful send replaces
                        // the reference kept in SendInputNotFireTimer.
                        SendInputNotFireTimer = new System.Threading.Timer(OnTimedEvent, i, 500, -1);//start the timer to reset indicators if sendInput is too slow

                        returnValue = 1;

                    }
                    else
                    {



                        SiAuto.Main.LogMessage("SendInputOperation aborted : user on desktop/Client Window Active");
                        returnValue = 0;

                    }



                    break;
                }





                return returnValue;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "SendInputOperation");
            }
        }
        //get the foreground window
        public string getForegroundWindowTitle()
        {
            // Returns this form's title for its own handle without asking Windows. For any other
            // window it returns the window text, or an empty string when there is no text or the
            // copy fails.
            IntPtr hWnd = IntPtr.Zero;

            hWnd = NativeMethods.GetCurrentForegroundWindow();

           



            // getHandle marshals to the UI thread when needed, because this method is called from
            // worker code.
            if (hWnd == (IntPtr)getHandle)
            {

                return "Desktop Dialing";
            }
            else
            {
                int length = NativeMethods.GetWindowTextLength(hWnd);

                if (length > 0)
                {
                    // The extra slot is for the terminating null. A seven-character title gives a
                    // capacity of 8, and GetWindowText copies at most capacity minus one
                    // characters, so all seven fit.
                    StringBuilder sb = new StringBuilder(length + 1);
                    // GetWindowText returns the number of characters copied. A result of 0, for
                    // example when the window closed after the length was read, gives an empty
                    // string.
                    if (NativeMethods.GetWindowText(hWnd, sb, sb.Capacity) > 0)
                    {

                        return sb.ToString();
                    }
                    else
                    {
                        return string.Empty;
                    }
                }

                else
                    return string.Empty;
            }
        }



        //get the main form handle from within a worker thread
        int getHandle
        {

            // Reading Handle from a thread other than the one that owns the form is not allowed in
            // WinForms, so from a worker thread the read is marshalled through Invoke and blocks
            // until the UI thread answers.
            get
            {


                if (InvokeRequired)
                {


                    return (int)this.Invoke(new getHandleDelegate(() =>
                    {
                        return this.Handle.ToInt32();


                    }));
                }



                // On the UI thread itself the handle is read directly. Calling Invoke from there
                // is not needed.
                return this.Handle.ToInt32();
            }

        }

        /// <summary>
        /// Returns true when the foreground window's title equals one of four fixed titles, and
        /// false for any other title, including an empty one.
        /// </summary>
        private bool checkIfApWindowIsActive()
        {

            // The null guard keeps the comparisons below from needing a null check, although
            // getForegroundWindowTitle as written returns a string on every path.
            string title = getForegroundWindowTitle() ?? string.Empty;
            SiAuto.Main.LogMessage("GetForegroundWindowTitle captured the string: {0}", title);

            // The comparisons are exact and case-sensitive. A title with extra text, such as an
            // appended document name, does not match.
            if (title == "OpenScape Office Application Launcher")
            {
                SiAuto.Main.LogMessage("OpenScape Office Application Launcher detected as active");
                return true;
            }

            else if (title == "OpenScape Business Application Launcher")
            {
                SiAuto.Main.LogMessage("OpenScape Business Application Launcher detected as active");
                return true;

            }

            else if (title == "Desktop Dialing")
            {
                // Also matches this form itself, because getForegroundWindowTitle returns this
                // title for the form's own handle. Any other window with exactly this title
                // matches as well.
                SiAuto.Main.LogMessage("DesktopDialing detected as active");
                return true;
            }

            else if (title == "myPortal Smart")
            {
                SiAuto.Main.LogMessage("myPortal detected as active");
                return true;
            }

            else
            {

                // Every other title, including the empty string returned for windows without text,
                // counts as not active.
                return false;
            }

        }

        /// <summary>
        /// Reads the setting on every call, so a changed KeyAfterDelay takes effect on the next
        /// replay. The value is used as milliseconds for Thread.Sleep, so it must be zero or
        /// positive, or -1 to wait forever.
        /// </summary>
        private int getKeyAfterDelay()
        {

            KeyAfterDelay = Settings.Default.KeyAfterDelay;
            return KeyAfterDelay;

        }




        /// <summary>
        /// Same wrapper pattern as sendInputWorker_DoWork: unbox the client index, run
        /// SendTextOperation, store its 0 or 1 as the result, and mark cancellation only after the
        /// operation has returned.
        /// </summary>
        private void sendTextWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SiAuto.Main.EnterThread(Level.Verbose, "sendTextWorker_DoWork");
            SiAuto.Main.EnterMethod(this, "sendTextWorker_DoWork");
            try
            {
                BackgroundWorker worker = sender as BackgroundWorker;

                // The argument must be a boxed int client index. Anything else throws, and the
                // exception reaches the completion handler as e.Error.
                int arg = (int)e.Argument;


                SiAuto.Main.LogMessage("Start SendTextOperation...");

                e.Result = SendTextOperation(worker, arg);
                SiAuto.Main.LogInt(Level.Message, "SendTextOperation e.Result", Convert.ToInt32(e.Result));

                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "sendTextWorker_DoWork");
                SiAuto.Main.LeaveThread(Level.Verbose, "sendTextWorker_DoWork");
            }
        }

        //Handling the RunWorkerCompleted Event of the BackgroundWorker
        private void sendTextWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)//
        {

            // Only logs the outcome. e.Result is never read here, so the cancelled and error cases
            // cannot throw while the result is accessed.
            SiAuto.Main.EnterMethod("sendTextWorker_RunWorkerCompleted");
            try
            {

                if (e.Cancelled)
                {
                    SiAuto.Main.LogObject(Level.Verbose, "e.Cancelled", e.Cancelled);
                    SiAuto.Main.LogMessage("SENDTEXTWORKER: The operation was canceled");
                }
                else if (e.Error != null)
                {

                    SiAuto.Main.LogObject(Level.Verbose, "e.Error", e.Error);
                    SiAuto.Main.LogMessage("SENDTEXTWORKER: An error occurred: {0}", e.Error.Message);


                }
                else
                {

                    SiAuto.Main.LogMessage("SENDTEXTWORKER: The operation completed NORMALLY.");

                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod("sendTextWorker_RunWorkerCompleted");
            }

        }

        /// <summary>
        /// Takes one clipboard capture for the given client, sends it as a command byte followed by
        /// the UTF-8 text, and can start the key-after replay. It returns 1 when text was sent and
        /// 0 when the capture was null or empty.
        /// </summary>
        private int SendTextOperation(BackgroundWorker bw, int clientnumber)
        {
            SiAuto.Main.EnterMethod(this, "SendTextOperation");
            try
            {
                
                int returnValue = 0;//0 if error 1 if fired success


                int i = clientnumber;




                // Runs at most once, because both branches below set RepeatFlag. With cancellation
                // already pending on entry, it returns 0 without reading the clipboard.
                while (!bw.CancellationPending)
                {

                    bool RepeatFlag = false;


                    // Read once per call. Whatever text is on the clipboard at this moment is what
                    // gets sent.
                    string capturedString = getClipboardCapture();


                    // A null or empty capture sends nothing and starts no key-after replay.
                    if (string.IsNullOrEmpty(capturedString) == false)
                    {


                        //snap to 100 characters on the text clipboard
                        capturedString = StringExt.Truncate(capturedString, SnapDist);





                        // The logged text is the capture after it was cut to SnapDist characters,
                        // so the log shows exactly what is encoded.
                        SiAuto.Main.LogMessage("CAPTURED!!!!! for client ID {0}: {1}", getClientList()[i].getClientID(), capturedString);
                        // The single command byte that is sent in front of every captured text.
                        byte[] sendTextCommand = new byte[1]; sendTextCommand[0] = ProcessApiMessage.Button_Combination_MakeCall_Pressed_Request; //SendText control code

                        byte[] capturedBytearray = new byte[capturedString.Length];

                        // The byte count can exceed the character count. A 100-character capture
                        // made only of two-byte UTF-8 characters such as é becomes 200 bytes.
                        capturedBytearray = System.Text.Encoding.UTF8.GetBytes(capturedString); //convert the captured string to bytes array

                        // One extra byte at the front holds the command. For the text "123", the
                        // message is four bytes: the command byte, then the bytes for '1', '2' and
                        // '3'.
                        byte[] capturedBytes = new byte[capturedBytearray.Length + 1]; //create one capturebytes array to be send to the server

                        // Copying from index 1 leaves index 0 free for the command byte, which is
                        // written next.
                        capturedBytearray.CopyTo(capturedBytes, 1);//fill the 2nd place onwards with the bytes of atleast one character

                        capturedBytes[0] = sendTextCommand[0];//fill th first with a sendText Code

                        // The full array, command byte included, goes to this client's connection
                        // in a single call.
                        getClientList()[i].Send_Message(capturedBytes);//send the whole byte array to the server : DelimitedMessage


                        //////////////////////Key&Key Combination After////////////////////////

                        //block the main hooks to make sure that pressing the key after key combination doesnt laucnch this procedure again
                      

                        if (_clientsConfiguration.checkBoxInterceptKey.Checked==true && _clientsConfiguration.checkBoxSendKeyAfter.Checked==true)// only if intercept and key after are both checked
                        {

                            // The hooks are paused before the key-after combination is replayed,
                            // so the simulated keys cannot retrigger a call.
                            // SendKeyAfterWorker_RunWorkerCompleted clears the flag however the
                            // worker ends.
                            stopHooksTemporarily = true;
                            // BackgroundWorker throws InvalidOperationException if RunWorkerAsync
                            // is called while the worker is still busy. The key-after worker must
                            // therefore have finished its previous replay before the next text is
                            // sent.
                            SendKeyAfterWorker.RunWorkerAsync(i);

                        }







                        //////////////////////////////////////////////////////////

                        RepeatFlag = true;

                        // The result is 1 as soon as the text was handed to Send_Message, whether
                        // or not a key-after replay was started.
                        returnValue = 1;
                    }
                    else
                    {


                        RepeatFlag = true;
                        // The result is 0 for an empty capture, so the completion log still
                        // reports a normal finish with nothing sent.
                        returnValue = 0;
                        SiAuto.Main.LogMessage("SentTextToClient: captured a null or empty String");
                    }



                    // Both branches set the flag, so the loop never runs a second pass.
                    if (RepeatFlag == true)
                    {
                        break;
                    }

                }





                return returnValue;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "SendTextOperation");
            }
        }


        /// <summary>
        /// Unboxes the client index passed by SendTextOperation and stores sendKeyAfterOperation's
        /// result. An exception thrown during the replay reaches
        /// SendKeyAfterWorker_RunWorkerCompleted as e.Error.
        /// </summary>
        private void SendKeyAfterWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SiAuto.Main.EnterThread(Level.Verbose, "SendKeyAfterWorker_DoWork");
            SiAuto.Main.EnterMethod(this, "SendKeyAfterWorker_DoWork");
            try
            {

                BackgroundWorker worker = sender as BackgroundWorker;

                int arg = (int)e.Argument;


                SiAuto.Main.LogMessage("Start sendKeyAfterOperation...");

                // Blocks this worker thread for the configured delay plus about 20 ms per replay
                // step.
                e.Result = sendKeyAfterOperation(worker, arg);
                SiAuto.Main.LogInt(Level.Message, "sendKeyAfterOperation e.Result", Convert.ToInt32(e.Result));

                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "SendKeyAfterWorker_DoWork");
                SiAuto.Main.LeaveThread(Level.Verbose, "SendKeyAfterWorker_DoWork");
            }
        }
        //Handling the RunWorkerCompleted Event of the BackgroundWorker
        private void SendKeyAfterWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)//
        {


            SiAuto.Main.EnterMethod(this, "SendKeyAfterWorker_RunWorkerCompleted");
            try
            {
                stopHooksTemporarily = false;//start the hotkeys again.
                if (e.Cancelled)
                {
                    SiAuto.Main.LogObject(Level.Verbose, "e.Cancelled", e.Cancelled);
                    SiAuto.Main.LogMessage("SENDKEYAFTER: The operation was canceled");
                }
                else if (e.Error != null)
                {

                    SiAuto.Main.LogObject(Level.Verbose, "e.Error", e.Error);
                    SiAuto.Main.LogMessage("SENDKEYAFTER: An error occurred: {0}", e.Error.Message);


                }
                else
                {
                    // Set only on the normal path. A cancelled or failed replay leaves
                    // HasSendKeyAfterRun unchanged.
                    HasSendKeyAfterRun = true;
                    SiAuto.Main.LogMessage("SENDKEYAFTER: The operation completed NORMALLY.");

                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "SendKeyAfterWorker_RunWorkerCompleted");
            }

        }

        /// <summary>
        /// Waits the configured delay, then replays the client's keyboard keys as one combination
        /// with 20 ms between steps. For two or three keys it may afterwards clear a stored Alt
        /// state. It returns 1 after one pass, or 0 if cancellation is pending on entry.
        /// </summary>
        private int sendKeyAfterOperation(BackgroundWorker bw, int clientnumber)
        {
            SiAuto.Main.EnterMethod(this, "sendKeyAfterOperation");
            try
            {

                int returnValue = 0;//0 if error 1 if fired success
                int i = clientnumber;




                while (!bw.CancellationPending)
                {

                    // keyCount counts only the configured slots that are neither empty nor a mouse
                    // event. The switch then replays those keys in slot order. With a count of 0,
                    // no keys are sent, but the result is still 1.
                    int keyCount = 0;

                    if (!HelperFunctions.IsKeyEmpty(getClientList()[i].getMyButtonConfigurationArray()[0].GetKey1()))//check if empty value is found and if we find an MouseEvent #23466 
                    {
                        if (!HelperFunctions.IsKeyAMouseEvent(getClientList()[i].getMyButtonConfigurationArray()[0].GetKey1()))
                        {
                            keyCount++;
                        }

                    }
                    if (!HelperFunctions.IsKeyEmpty(getClientList()[i].getMyButtonConfigurationArray()[0].GetKey2()))//check if empty value is found and if we find an MouseEvent #23466
                    {
                        if (!HelperFunctions.IsKeyAMouseEvent(getClientList()[i].getMyButtonConfigurationArray()[0].GetKey2()))
                        {
                            keyCount++;
                        }
                    }
                    if (!HelperFunctions.IsKeyEmpty(getClientList()[i].getMyButtonConfigurationArray()[0].GetKey3()))//check if empty value is found and if we find an MouseEvent #23466
                    {
                        if (!HelperFunctions.IsKeyAMouseEvent(getClientList()[i].getMyButtonConfigurationArray()[0].GetKey3()))
                        {
                            keyCount++;
                        }
                    }

                    // The delay comes first, before any key is sent, so the copy and send steps
                    // have time to finish before the replay starts.
                    Thread.Sleep(getKeyAfterDelay());
                    ButtonConfiguration conf = getClientList()[i].getMyButtonConfigurationArray()[0];
                    // Uses the same filter as keyCount, so keys.Length always equals keyCount, and
                    // the kept keys stay in slot order. With Key1 a Ctrl key, Key2 empty and Key3
                    // a letter, keys is [Ctrl, letter] and keyCount is 2.
                    int[] keys = new[] { conf.GetKey1(), conf.GetKey2(), conf.GetKey3() }.Where(k => !HelperFunctions.IsKeyEmpty(k) && !HelperFunctions.IsKeyAMouseEvent(k)).ToArray();

                    switch (keyCount)
                    {


                        case 1: //1 Key Combination Fire

                            InputSimulator simulator1 = new InputSimulator();//always create a new input simulator.

                            // Each injected step is followed by a 20 ms pause, so the target
                            // application sees separate down and up events.
                            Thread.Sleep(20);

                            simulator1.Keyboard.KeyDown((VirtualKeyCode)keys[0]);


                            Thread.Sleep(20);

                            simulator1.Keyboard.KeyUp((VirtualKeyCode)keys[0]);

                            Thread.Sleep(20);


                            break;




                        case 2: //2 Key Combination Fire
                            InputSimulator simulator2 = new InputSimulator();//always create a new input simulator.

                            Thread.Sleep(20);

                            // The first key is held while the second is pressed and released, and
                            // the first key is released last. For [Ctrl, letter], that gives Ctrl
                            // down, letter press, Ctrl up.
                            simulator2.Keyboard.KeyDown((VirtualKeyCode)keys[0]);

                            Thread.Sleep(20);

                            simulator2.Keyboard.KeyPress((VirtualKeyCode)keys[1]);

                            Thread.Sleep(20);

                            simulator2.Keyboard.KeyUp((VirtualKeyCode)keys[0]);

                            Thread.Sleep(20);





                            //if the last key transmitted was alt then simulate key up first






                            if (_clientsConfiguration.checkBoxInterceptAlt.Checked==true && isKey1down == true)
                            {

                                // Clears the stored key1 state only when key1 is a left or right
                                // Alt. It applies only when Alt interception is checked and
                                // isKey1down is set.
                                if (getClientList()[i].getMyButtonConfigurationArray()[0].GetKey1() == (int)Keys.LMenu || getClientList()[i].getMyButtonConfigurationArray()[0].GetKey1() == (int)Keys.RMenu)//only if alt
                                {
                                    SiAuto.Main.LogMessage("ALT key1 was down!! Unsetting to false"); SetKey1Down(false);  //toggle
                                }
                            }
                            break;











                        case 3://3 Key Combination Fire


                            InputSimulator simulator3 = new InputSimulator();//always create a new input simulator.



                            Thread.Sleep(20);

                            // The keys are nested: down 0, down 1, press 2, up 1, up 0. Release
                            // runs in reverse order of press, so both modifiers are still held
                            // while the third key is pressed.
                            simulator3.Keyboard.KeyDown((VirtualKeyCode)keys[0]);


                            Thread.Sleep(20);

                            simulator3.Keyboard.KeyDown((VirtualKeyCode)keys[1]);

                            Thread.Sleep(20);

                            simulator3.Keyboard.KeyPress((VirtualKeyCode)keys[2]);

                            Thread.Sleep(20);
                            simulator3.Keyboard.KeyUp((VirtualKeyCode)keys[1]);

                            Thread.Sleep(20);


                            simulator3.Keyboard.KeyUp((VirtualKeyCode)keys[0]);
                            Thread.Sleep(20);




                            //if the last key transmitted was alt then simulate key up

                            if (_clientsConfiguration.checkBoxInterceptAlt.Checked==true)
                            {

                                // With three keys, both the first and the second slot are checked
                                // for Alt. Each one is cleared on its own, and only if its stored
                                // state is set.
                                if (isKey1down == true)
                                {
                                    if (getClientList()[i].getMyButtonConfigurationArray()[0].GetKey1() == (int)Keys.LMenu || getClientList()[i].getMyButtonConfigurationArray()[0].GetKey1() == (int)Keys.RMenu)
                                    {
                                        SiAuto.Main.LogMessage("ALT key1 was down!! Unsetting to false"); SetKey1Down(false);  //toggle
                                    }
                                }
                                if (isKey2down == true)
                                {
                                    if (getClientList()[i].getMyButtonConfigurationArray()[0].GetKey2() == (int)Keys.LMenu || getClientList()[i].getMyButtonConfigurationArray()[0].GetKey2() == (int)Keys.RMenu)
                                    {
                                        SiAuto.Main.LogMessage("ALT key2 was down!! Unsetting to false"); SetKey2Down(false);//toggle
                                    }
                                }
                            }


                            break;



                    }





                    // Reached for every keyCount, including 0, where the switch matches no case.
                    // The unconditional break ends the loop after this single pass.
                    returnValue = 1; break;


                }





                return returnValue;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "sendKeyAfterOperation");
            }
        }


        /// <summary>
        /// Has a DoWork handler signature and raises onDisableMonitorFromKeyAfter with null event
        /// arguments, so subscribers must not use that argument. Nothing is raised when there are
        /// no subscribers.
        /// </summary>
        private void onDisableMonitor_Handler(object sender, DoWorkEventArgs e)
        {
            if (onDisableMonitorFromKeyAfter != null)
            {
                onDisableMonitorFromKeyAfter(this, null);

            }
        }
        /// <summary>
        /// Has a RunWorkerCompleted signature and raises onEnableMonitorFromKeyAfter with null
        /// event arguments. It does this whether the run ended normally, was cancelled or failed.
        /// </summary>
        private void onEnableMonitor_Handler(object sender, RunWorkerCompletedEventArgs e)
        {
            if (onEnableMonitorFromKeyAfter != null)
            {
                onEnableMonitorFromKeyAfter(this, null);

            }



        }






    }
}
