/*
 * Captures a keyboard chord typed into a text box, optionally with a held mouse button, turns it
 * into a ButtonConfiguration, and stores it in one slot of one connected client's configuration
 * array. KeyDown gathers key names and codes, and arraykeys marks keys already recorded. KeyUp
 * clears released flags, rebuilds the pending configuration from the gathered codes, empties the
 * lists and shows the joined names. Ok checks the key count and kind, checks uniqueness through
 * the client list reached via FormWithTreeControl, writes the slot, raises an event and disposes
 * the form. The client's hotkey monitor is switched off on load and back on by Ok, Cancel and
 * closing, and each switch is reported through HotKeyMonitorStatus_SetHotKeyForm.
 */
using DesktopDialing;
using Gurock.SmartInspect;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WindowsInput;
using WindowsInput.Native;

namespace DesktopDialing.Gui_Forms
{
    /// <summary>
    /// Dialog bound to one client ID and one configuration slot given to the constructor; its
    /// capture state lives in the fields below and is reset by Ok and Cancel before the form
    /// disposes itself.
    /// </summary>
    public class SetHotkeyForm : Form
    {
        /// <summary>
        /// Display names of the keys recorded since the last KeyUp, in press order, kept parallel
        /// to keycodes index for index.
        /// </summary>
        private List<String>           list = new List<String>();
        /// <summary>
        /// Virtual key codes matching list entry by entry; its count is the key count handed to
        /// FillKeysFromTextBox, and it keeps every recorded key even when the display text stops at
        /// three.
        /// </summary>
        private List<VirtualKeyCode> keycodes = new List<VirtualKeyCode>();
        /// <summary>
        /// Per-key flag, null when free and true once that key has been recorded, so repeated
        /// KeyDown events for a held key do not add it again; KeyUp resets the slots. It is indexed
        /// directly by Keys and VirtualKeyCode values, which share the Win32 numbering.
        /// </summary>
        private object[]          arraykeys = new object[258];
        /// <summary>
        /// Joined display string, rebuilt on every KeyDown; it is null until the first KeyDown, and
        /// the single-key check treats null as true.
        /// </summary>
        private StringBuilder            text;
        private int                  clientid;
        /// <summary>
        /// Index into the client's button configuration array; slot 7 gets its own rules in Ok and
        /// in setClientCombination.
        /// </summary>
        private int                identifier = -1;
        /// <summary>
        /// Pending configuration, rebuilt by FillKeysFromTextBox on each KeyUp with one to three
        /// keys and written to the client on Ok.
        /// </summary>
        private ButtonConfiguration    toset;
        /// <summary>
        /// Count of keyboard keys in toset, with mouse buttons subtracted; zero or less makes Ok
        /// reject the input.
        /// </summary>
        private int                  numofkeys;

        private IContainer             components;
        private TextBox             HotKeyTextBox;
        private Label                      label1;
        private Button         HotKeyCancelButton;
        private Button             HotKeyOkButton;

        //Define Events
        public event EventHandler<IdentifierArgs> CombinationRejected;
        /// <summary>
        /// Raised after a combination is stored, with result 1, the display text, the slot and the
        /// store result 1.
        /// </summary>
        public event EventHandler<HotKeyActionArgs> HotKeyOkButton_Click_Event;
        /// <summary>
        /// Raised by Cancel and by closing the form, with result 0 and an empty string.
        /// </summary>
        public event EventHandler<HotKeyActionArgs> HotKeyCancelButton_Click_Event;
        /// <summary>
        /// Raised once for each client whose monitor flag this form changes.
        /// </summary>
        public event EventHandler<HotKeyMonitorStatusArgs> HotKeyMonitorStatus_SetHotKeyForm;
        
        //Check to see if textbox has the focus
        private bool checkIfTextBoxHasFocus()
        {
            bool retval = false;
            SiAuto.Main.EnterMethod(this, "checkIfTextBoxHasFocus");
            try
            {
                if (this.HotKeyTextBox.Focus() == true)
                {
                    retval = true;
                    return retval;
                }
                else
                {
                    retval = false;
                    return retval;
                }
            }
            finally
            {
                SiAuto.Main.LogBool("Return value from checkIfTextBoxHasFocus()", retval);
                SiAuto.Main.LeaveMethod(this, "checkIfTextBoxHasFocus");
            }
        }
        //clear the entered text when a combination is rejected
        private void ClientCombinations_CombinationRejected(object sender, IdentifierArgs e)
        {
            try
            {                
                SiAuto.Main.EnterMethod(this, "ClientCombinations_CombinationRejected");                
                if (text != null)
                {
                    text.Clear();
                }
            }
            catch (NullReferenceException ex)
            {
                SiAuto.Main.LogException(ex);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "ClientCombinations_CombinationRejected");
            }
        }
        
        /// <summary>
        /// Places the form centred over the rectangle at p with size s, in the same coordinates as
        /// Location. Math.Max keeps the form from starting left of or above the rectangle when the
        /// form is larger. Example: p (100,100), s 400x300 and a 300x100 form give (150,200); a
        /// 500-wide form would give X 50, which is clamped to 100.
        /// </summary>
        public void CenterFromUserControl(Point p, Size s)
        {
            SiAuto.Main.EnterMethod(this, "CenterFromUserControl");          
            try
            {
                SiAuto.Main.LogMessage("Initial Location:{0}", Location);
                Rectangle rtRefControl =
                    new Rectangle(p, s);            
                Point ptParent = Point.Empty;            
                ptParent.X = Math.Max(rtRefControl.X, rtRefControl.X + (rtRefControl.Width - this.Width) / 2);
                ptParent.Y = Math.Max(rtRefControl.Y, rtRefControl.Y + (rtRefControl.Height - this.Height) / 2);
                this.Location = ptParent;
                SiAuto.Main.LogMessage("Overrided Location:{0}", Location);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "CenterFromUserControl");
            }
        }

        /// <summary>
        /// Stores the client and slot, starts from an empty configuration, and wires the rejection
        /// handler so every rejection clears the display builder.
        /// </summary>
        public SetHotkeyForm(int clientid, int identifier)
        {
            SiAuto.Main.EnterMethod(this, "SetHotkeyForm ctor");
            try
            {
                InitializeComponent();            
                this.clientid   = clientid;
                this.identifier = identifier;
                // Same arguments used by every reset in this form, so a configuration with nothing
                // captured always looks the same.
                toset           = new ButtonConfiguration(-1, -1, -1, 0, 0);
                CombinationRejected += ClientCombinations_CombinationRejected;                                               
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "SetHotkeyForm ctor");
            }
        }
        /// <summary>
        /// Returns true when text is null or names exactly one key. That is a single left or right
        /// Control, Shift or Menu name, or any one-character name such as "A". Longer single names
        /// such as "F5" or "Space" return false, as does any joined combination.
        /// </summary>
        private bool checkForSingleKeyInText()
        {
            bool retval = false;
            SiAuto.Main.EnterMethod(this, "checkForSingleKeyInText");
            try
            {
                if (this.text != null)
                {
                    // Each name tested here is exactly this long, so the length test plus Contains
                    // means the whole text equals that name.
                    if (text.Length == 11)
                    {
                        if ((text.ToString().Contains("LControlKey")) || (text.ToString().Contains("RControlKey")))
                        {
                            retval = true;
                            return retval;
                        }
                    }
                    if (text.Length == 9)
                    {
                        if ((text.ToString().Contains("LShiftKey")) || (text.ToString().Contains("RShiftKey")))
                        {
                            retval = true;
                            return retval;
                        }
                    }
                    if (text.Length == 5)
                    {

                        if ((text.ToString().Contains("LMenu")) || (text.ToString().Contains("RMenu")))
                        {
                            retval = true;
                            return retval;
                        }
                    }
                    if (text.Length == 1)
                    {
                        retval = true;
                        return retval;
                    }
                    else
                    {
                        retval = false;
                        return retval;
                    }
                }
                else
                {
                    retval = true;
                    return retval;
                }
            }
            finally
            {
                SiAuto.Main.LogBool("Return value from checkForSingleKeyInText()", retval);
                SiAuto.Main.LeaveMethod(this, "checkForSingleKeyInText");
            }
        }
        /// <summary>
        /// Records the key behind this KeyDown, plus any held mouse buttons, into list and
        /// keycodes, then rebuilds text from the first three names.
        /// </summary>
        private void processKeyDown(object sender, KeyEventArgs e)
        {
            SiAuto.Main.EnterMethod(this, "processKeyDown");
            try
            {
                // A new builder on each event, so text always reflects the whole list and not only
                // this key.
                text     = new StringBuilder();
                var isim = new InputSimulator();            
                // Stops the text box from inserting the typed character; its text is set only from
                // KeyUp.
                e.SuppressKeyPress = true;            
                // A modifier still held from the previous combination starts the next one.
                if (list.Count == 0)
                {
                    // This order sets the order of the re-added modifiers: Menu, then Control,
                    // then Shift, left before right. The cast to Keys yields the same names used
                    // below, such as "LControlKey".
                    foreach (VirtualKeyCode held in new[] { VirtualKeyCode.LMENU, VirtualKeyCode.RMENU, VirtualKeyCode.LCONTROL, VirtualKeyCode.RCONTROL, VirtualKeyCode.LSHIFT, VirtualKeyCode.RSHIFT })
                    {
                        if (arraykeys[(int)held] != null)
                        {
                            list.Add(((Keys)held).ToString());
                            keycodes.Add(held);
                        }
                    }
                }
                // The event reports only the generic Menu, Control or Shift code, so the physical
                // left and right keys are queried to tell which one it is. If both are down the
                // left key wins, and if neither reads as down nothing is recorded.
                if (e.KeyCode == Keys.Menu)
                {
                    if (isim.InputDeviceState.IsKeyDown(VirtualKeyCode.LMENU))
                    {
                        if (arraykeys[(int)VirtualKeyCode.LMENU] == null)
                        {
                            arraykeys[(int)VirtualKeyCode.LMENU] = true;
                            list.Add("LMenu");
                            keycodes.Add(VirtualKeyCode.LMENU);
                        }
                    }
                    else if (isim.InputDeviceState.IsKeyDown(VirtualKeyCode.RMENU))
                    {
                        if (arraykeys[(int)VirtualKeyCode.RMENU] == null)
                        {
                            arraykeys[(int)VirtualKeyCode.RMENU] = true;
                            list.Add("RMenu");
                            keycodes.Add(VirtualKeyCode.RMENU);
                        }
                    }
                }
                else if (e.KeyCode == Keys.ControlKey)
                {
                    if (isim.InputDeviceState.IsKeyDown(VirtualKeyCode.LCONTROL))
                    {
                        if (arraykeys[(int)VirtualKeyCode.LCONTROL] == null)
                        {
                            arraykeys[(int)VirtualKeyCode.LCONTROL] = true;
                            list.Add("LControlKey");
                            keycodes.Add(VirtualKeyCode.LCONTROL);
                        }
                    }
                    else if (isim.InputDeviceState.IsKeyDown(VirtualKeyCode.RCONTROL))
                    {
                        if (arraykeys[(int)VirtualKeyCode.RCONTROL] == null)
                        {
                            arraykeys[(int)VirtualKeyCode.RCONTROL] = true;
                            list.Add("RControlKey");
                            keycodes.Add(VirtualKeyCode.RCONTROL);
                        }
                    }

                }
                else if (e.KeyCode == Keys.ShiftKey)
                {
                    if (isim.InputDeviceState.IsKeyDown(VirtualKeyCode.LSHIFT))
                    {
                        if (arraykeys[(int)VirtualKeyCode.LSHIFT] == null)
                        {
                            arraykeys[(int)VirtualKeyCode.LSHIFT] = true;
                            list.Add("LShiftKey");
                            keycodes.Add(VirtualKeyCode.LSHIFT);
                        }
                    }
                    else if (isim.InputDeviceState.IsKeyDown(VirtualKeyCode.RSHIFT))
                    {
                        if (arraykeys[(int)VirtualKeyCode.RSHIFT] == null)
                        {
                            arraykeys[(int)VirtualKeyCode.RSHIFT] = true;
                            list.Add("RShiftKey");
                            keycodes.Add(VirtualKeyCode.RSHIFT);
                        }
                    }
                }
                else
                {
                    // Any other key is recorded under its own code and its Keys name; the cast to
                    // VirtualKeyCode keeps the same number.
                    if (arraykeys[(int)e.KeyCode] == null)
                    {
                        arraykeys[(int)e.KeyCode] = true;
                        list.Add(e.KeyCode.ToString());
                        keycodes.Add((VirtualKeyCode)e.KeyCode);
                    }
                }
                // Mouse buttons are polled on every KeyDown, so a button held while any key goes
                // down is recorded after that key.
                if (isim.InputDeviceState.IsKeyDown(VirtualKeyCode.LBUTTON))
                {
                    if (arraykeys[(int)VirtualKeyCode.LBUTTON] == null)
                    {
                        arraykeys[(int)VirtualKeyCode.LBUTTON] = true;
                        list.Add("Left Mouse");
                        keycodes.Add(VirtualKeyCode.LBUTTON);
                    }
                }
                if (isim.InputDeviceState.IsKeyDown(VirtualKeyCode.RBUTTON))
                {
                    if (arraykeys[(int)VirtualKeyCode.RBUTTON] == null)
                    {
                        arraykeys[(int)VirtualKeyCode.RBUTTON] = true;
                        list.Add("Right Mouse");
                        keycodes.Add(VirtualKeyCode.RBUTTON);
                    }
                }
                if (isim.InputDeviceState.IsKeyDown(VirtualKeyCode.MBUTTON))
                {
                    if (arraykeys[(int)VirtualKeyCode.MBUTTON] == null)
                    {
                        arraykeys[(int)VirtualKeyCode.MBUTTON] = true;
                        list.Add("Middle Mouse");
                        keycodes.Add(VirtualKeyCode.MBUTTON);
                    }
                }            
                // Joins at most three names with "+". Example: list LControlKey, LShiftKey, A, B
                // gives "LControlKey+LShiftKey+A", while keycodes still holds four codes.
                int seq = 0;
                foreach (String pressedKeys in list)
                {
                    if (text.Length != 0 && seq <= 2)
                    {
                        text.Append("+");
                    }
                    if (seq <= 2)
                    {
                        seq++;
                        text.Append(pressedKeys);
                    }
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "processKeyDown");
            }
        }
        /// <summary>
        /// Clears arraykeys flags so that released keys can be recorded again; it does not touch
        /// list, keycodes or text.
        /// </summary>
        private void processKeyUp(object sender, KeyEventArgs e)
        {
            SiAuto.Main.EnterMethod(this, "processKeyUp");
            try
            {
                var isim = new InputSimulator();
                // A modifier flag is cleared only when that key is physically up. A still-held
                // modifier stays flagged, so its auto-repeat does not add it twice, and the next
                // KeyDown starts the new combination with it.
                if (isim.InputDeviceState.IsKeyUp(VirtualKeyCode.LMENU))
                {
                    arraykeys[(int)VirtualKeyCode.LMENU] = null;
                }
                if (isim.InputDeviceState.IsKeyUp(VirtualKeyCode.RMENU))
                {
                    arraykeys[(int)VirtualKeyCode.RMENU] = null;
                }
                if (isim.InputDeviceState.IsKeyUp(VirtualKeyCode.LSHIFT))
                {
                    arraykeys[(int)VirtualKeyCode.LSHIFT] = null;
                }
                if (isim.InputDeviceState.IsKeyUp(VirtualKeyCode.RSHIFT))
                {
                    arraykeys[(int)VirtualKeyCode.RSHIFT] = null;
                }
                if (isim.InputDeviceState.IsKeyUp(VirtualKeyCode.LCONTROL))
                {
                    arraykeys[(int)VirtualKeyCode.LCONTROL] = null;
                }
                if (isim.InputDeviceState.IsKeyUp(VirtualKeyCode.RCONTROL))
                {
                    arraykeys[(int)VirtualKeyCode.RCONTROL] = null;
                }            
                // The released key's slot and all three mouse button slots are freed whatever
                // their physical state.
                arraykeys[(int)e.KeyCode] = null;
                arraykeys[(int)VirtualKeyCode.LBUTTON] = null;
                arraykeys[(int)VirtualKeyCode.RBUTTON] = null;
                arraykeys[(int)VirtualKeyCode.MBUTTON] = null;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "processKeyUp");
            }
        }

        /// <summary>
        /// Forwards to processKeyDown; wired up in InitializeComponent.
        /// </summary>
        private void HotKeyTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            SiAuto.Main.EnterMethod(this, "HotKeyTextBox_KeyDown");
            try
            {
                processKeyDown(sender, e);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "HotKeyTextBox_KeyDown");
            }
        }

        /// <summary>
        /// Completes one capture on each key release. It clears the flags, rebuilds toset from
        /// every code gathered since the previous KeyUp, empties the lists for the next combination
        /// and shows the joined names. Example: Ctrl down, Shift down, A down, A up gives three
        /// codes and "LControlKey+LShiftKey+A". Releasing Shift next finds no codes, so toset keeps
        /// that combination.
        /// </summary>
        private void HotKeyTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            SiAuto.Main.EnterMethod(this, "HotKeyTextBox_KeyUp");
            try
            {
                processKeyUp(sender, e);
                // A single key name, or no KeyDown yet, leaves the text box as it was; only text
                // that fails the single-key check replaces it.
                if (checkForSingleKeyInText() == false)
                {
                    this.HotKeyTextBox.Text = string.Empty;
                }
                // Must run before the lists are cleared, because FillKeysFromTextBox reads
                // keycodes directly.
                FillKeysFromTextBox(keycodes.Count,identifier);            
                list.Clear();
                keycodes.Clear();
                
                // This check also guards text.ToString(), since a null text counts as single and
                // skips the assignment.
                if (checkForSingleKeyInText() == false)
                {
                    this.HotKeyTextBox.Text = text.ToString();
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "HotKeyTextBox_KeyUp");
            }
        }

        /// <summary>
        /// Builds a fresh toset from keycodes, not from the text box. Entry 0 is always key 1, and
        /// later entries become key 2 and key 3 unless they are mouse buttons, which set the mouse
        /// event and lower numofkeys. Example: LControlKey, Left Mouse, A gives key 1 Control,
        /// mouse event 2000, key 2 A and numofkeys 2.
        /// </summary>
        private void FillKeysFromTextBox(int numberofkeys,int identifier)
        {
            
            SiAuto.Main.EnterMethod(this, "FillKeysFromTextBox");
            // The caller passes this same field, so the slot stays unchanged.
            this.identifier = identifier;
            try
            {
                // Only counts 1 to 3 are handled, each from an empty configuration. With zero keys
                // toset and numofkeys keep their previous values; four or more leave nothing usable.
                switch (numberofkeys)
                {
                    // A single entry is stored as key 1 whatever it is, and numofkeys is 1.
                    case 1:
                        toset = new ButtonConfiguration(-1, -1, -1, 0, 0);
                        numofkeys = keycodes.Count;
                        for (int i = 0; i < keycodes.Count; i++)
                        {
                            SiAuto.Main.LogMessage("keycode:{0}", keycodes[i]);
                            if(i == 0)
                            {
                                toset.setKey1((int)keycodes[0]);
                            }
                        }
                        break;
                    case 2:
                        toset = new ButtonConfiguration(-1, -1, -1, 0, 0);
                        numofkeys = keycodes.Count;
                        for (int i = 0; i < keycodes.Count; i++)
                        {
                            SiAuto.Main.LogMessage("keycode:{0}", keycodes[i]);

                            if (i == 0)
                            {
                                toset.setKey1((int)keycodes[0]);
                            }

                            if (i == 1)
                            {
                                // Left, right and middle buttons map to mouse events 2000, 1999
                                // and 2001; the button does not count toward numofkeys.
                                if (keycodes[1] == VirtualKeyCode.LBUTTON)
                                {
                                    numofkeys--;
                                    toset.setMouseEvent(2000);
                                }
                                else if (keycodes[1] == VirtualKeyCode.RBUTTON)
                                {
                                    numofkeys--;
                                    toset.setMouseEvent(1999);
                                }
                                else if (keycodes[1] == VirtualKeyCode.MBUTTON)
                                {
                                    numofkeys--;
                                    toset.setMouseEvent(2001);
                                }
                                else
                                {
                                    toset.setKey2((int)keycodes[1]);
                                }
                            }
                        }
                        break;
                    case 3:
                        toset = new ButtonConfiguration(-1, -1, -1, 0, 0);
                        numofkeys = keycodes.Count;
                        for (int i = 0; i < keycodes.Count; i++)
                        {
                            SiAuto.Main.LogMessage("keycode:{0}", keycodes[i]);
                            if (i == 0)
                            {
                                toset.setKey1((int)keycodes[0]);
                            }
                            if (i == 1)
                            {
                                if (keycodes[1] == VirtualKeyCode.LBUTTON)
                                {
                                    numofkeys--;
                                    toset.setMouseEvent(2000);
                                }
                                else if (keycodes[1] == VirtualKeyCode.RBUTTON)
                                {
                                    numofkeys--;
                                    toset.setMouseEvent(1999);
                                }
                                else if (keycodes[1] == VirtualKeyCode.MBUTTON)
                                {
                                    numofkeys--;
                                    toset.setMouseEvent(2001);
                                }
                                else
                                {
                                    toset.setKey2((int)keycodes[1]);
                                }
                            }
                            if (i == 2)
                            {
                                if (keycodes[2] == VirtualKeyCode.LBUTTON)
                                {
                                    numofkeys--;
                                    toset.setMouseEvent(2000);
                                }
                                else if (keycodes[2] == VirtualKeyCode.RBUTTON)
                                {
                                    numofkeys--;
                                    toset.setMouseEvent(1999);
                                }
                                else if (keycodes[2] == VirtualKeyCode.MBUTTON)
                                {
                                    numofkeys--;
                                    toset.setMouseEvent(2001);
                                }
                                else if (HelperFunctions.IsKeyEmpty(toset.GetKey2()))
                                {
                                    toset.setKey2((int)keycodes[2]);
                                }
                                else
                                {
                                    toset.setKey3((int)keycodes[2]);
                                }
                            }
                        }
                        break;
                    default:                    
                        if (numberofkeys > 3)
                        {
                            numofkeys = 0;
                        }
                        break;
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "FillKeysFromTextBox");
            }
        }
        
        /// <summary>
        /// Looks up every connected client whose ID matches clientid, sets its hotkey monitor flag
        /// and raises HotKeyMonitorStatus_SetHotKeyForm for each. With no match nothing changes and
        /// no event is raised; the value is logged either way.
        /// </summary>
        private void setClientHotKeyMonitor(bool value)
        {
            SiAuto.Main.EnterMethod(this, "setClientHotKeyMonitor");
            try
            {
                for (int i = 0; i < FormWithTreeControl.getConnectedClients(); i++)
                {
                    if (FormWithTreeControl.getClientList()[i].getClientID() == clientid)
                    {                    
                        FormWithTreeControl.getClientList()[i].setHotKeyMonitor(value);
                        if (HotKeyMonitorStatus_SetHotKeyForm != null)
                        {
                            HotKeyMonitorStatus_SetHotKeyForm(this, new HotKeyMonitorStatusArgs(value, clientid));
                        }
                    }
                }
            }
            finally
            {
                SiAuto.Main.LogBool("HotKeyMonitor", value);
                SiAuto.Main.LeaveMethod(this, "setClientHotKeyMonitor");
            }
        }


        
        /// <summary>
        /// Returns 1 after writing toset into the client's configuration array at identifier. It
        /// returns 0 when the combination is not unique, when no client has this ID, or when
        /// identifier falls outside the array. Slot 7 only has to be unique within its own client;
        /// every other slot must also be unique among all clients.
        /// </summary>
        private int setClientCombination(ButtonConfiguration toset,int clientid,int identifier)
        {   
            SiAuto.Main.EnterMethod(this, "setClientCombination");
            SiAuto.Main.LogMessage("Inside setHotKeyForm setClientCombination:{0}", toset.ToString());                         
            try
            {
                for (int i = 0; (i < FormWithTreeControl.getConnectedClients()); i++)
                {
                    if (FormWithTreeControl.getClientList()[i].getClientID() == clientid)
                    {
                        // Only the first matching client is considered, because each branch
                        // returns.
                        if ((FormWithTreeControl.getClientList()[i].isCombUniqueForClient(toset, identifier) == true)
                            && (FormWithTreeControl.getClientList()[i].isCombUniqueAmongAllClients(toset, clientid) == true)
                            && (identifier != 7))
                        {                            
                            FormWithTreeControl.getClientList()[i].getMyButtonConfigurationArray()[identifier] = toset;
                            SiAuto.Main.LogMessage("setClientCombination ACCEPTED:{0}", FormWithTreeControl.getClientList()[i].ToString(identifier));
                            return 1;
                        }
                        else if ((FormWithTreeControl.getClientList()[i].isCombUniqueForClient(toset, identifier) == true)
                            && (identifier == 7))
                        {
                            FormWithTreeControl.getClientList()[i].getMyButtonConfigurationArray()[identifier] = toset;
                            SiAuto.Main.LogMessage("setClientCombination ACCEPTED:{0}", FormWithTreeControl.getClientList()[i].ToString(identifier));
                            return 1;
                        }
                        else
                        {
                            SiAuto.Main.LogMessage("setClientCombination ABORTED for:{0}", FormWithTreeControl.getClientList()[i].ToString(identifier));
                            // Raising the event also runs this form's own handler, which clears
                            // text.
                            if (CombinationRejected != null)
                            {
                                CombinationRejected(this, new IdentifierArgs(identifier));
                            }
                            return 0;
                        }
                    }
                }

            }
            catch (IndexOutOfRangeException e)
            {
                SiAuto.Main.LogException(e);
                SiAuto.Main.LogMessage("Invalid index with identifier:{0}", identifier);
                return 0;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "setClientCombination");
            }
            // Reached when no connected client has this ID.
            return 0;
        }

        /// <summary>
        /// Accepts the capture in only two shapes. For slots other than 7, it needs two or more
        /// keys or one function key. For slot 7, it needs a single function key or Escape. Anything
        /// else shows the invalid-hotkey message and the form stays open. Example: Ctrl+F5 on slot
        /// 2 passes with numofkeys 2, while a lone A on slot 2, or Ctrl+A on slot 7, is invalid.
        /// </summary>
        private void HotKeyOkButton_Click(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod(this, "HotKeyOkButton_Click");
            try
            {
                int setCombinationResult = 0;
                
                SiAuto.Main.LogMessage("Inside setHotKeyForm HotKeyOkButton_Click:{0}", toset.ToString());

                // Zero keys, including the zero set when four or more keys were recorded, are
                // rejected silently through CombinationRejected without a message.
                if (numofkeys <= 0)
                {
                    SiAuto.Main.LogMessage("Inside setHotKeyForm HotKeyOkButton_Click: numofkeys < 1");
                    if (CombinationRejected != null)
                    {
                        CombinationRejected(this, new IdentifierArgs(identifier));                        
                    }
                    return;
                }
                else
                {
                    // && binds tighter than ||, so this reads as one key that is a function key,
                    // or more than one key.
                    if ((numofkeys == 1) && HelperFunctions.isKeyAFunctionKey(toset.GetKey1()) || (numofkeys > 1))
                    {
                        if (identifier != 7)
                        {
                            SiAuto.Main.LogMessage("numofkeys:{0}", numofkeys);
                            // The key count is stamped on toset just before it is stored.
                            toset.setKeyCombinationNumber(numofkeys);
                            SiAuto.Main.LogMessage("setClientCombination for clientid: {0} and identifier {1}", clientid, identifier);
                            setCombinationResult = setClientCombination(toset, clientid, identifier);
                            // A duplicate leaves the form open so another combination can be
                            // tried, and the monitor stays off.
                            if (setCombinationResult == 0)
                            {
                                MessageBox.Show("This hotkey is already assigned to another action.\nPlease choose a different hotkey.");
                                return;
                            }
                            //Turn on HotKeyMonitor
                            setClientHotKeyMonitor(true);
                            if (HotKeyOkButton_Click_Event != null)
                            {
                                HotKeyOkButton_Click_Event(this, new HotKeyActionArgs(1, text.ToString(), identifier, setCombinationResult));
                            }
                            // Resets the capture state before disposing, as Cancel does.
                            toset = new ButtonConfiguration(-1, -1, -1, 0, 0);
                            numofkeys = 0;
                            // Dispose ends the dialog here; subscribers have already been told the
                            // result.
                            this.Dispose();
                            return;
                        }
                    }
                    // Slot 7 reaches this point after failing the first test; its single key must
                    // be a function key or Escape.
                    if (numofkeys == 1)
                    {
                        if (HelperFunctions.isKeyAFunctionKey(toset.GetKey1()) || HelperFunctions.isEscape(toset.GetKey1()))
                        {
                            if (identifier == 7)
                            {
                                SiAuto.Main.LogMessage("numofkeys:{0}", numofkeys);
                                toset.setKeyCombinationNumber(numofkeys);
                                SiAuto.Main.LogMessage("setClientCombination for clientid: {0} and identifier {1}", clientid, identifier);
                                setCombinationResult = setClientCombination(toset, clientid, identifier);
                                if (setCombinationResult == 0)
                                {
                                    MessageBox.Show("This hotkey is already assigned to another action.\nPlease choose a different hotkey.");
                                    return;
                                }
                                //Turn on HotKeyMonitor
                                setClientHotKeyMonitor(true);
                                if (HotKeyOkButton_Click_Event != null)
                                {
                                    HotKeyOkButton_Click_Event(this, new HotKeyActionArgs(1, text.ToString(), identifier, setCombinationResult));
                                }
                                toset = new ButtonConfiguration(-1, -1, -1, 0, 0);
                                numofkeys = 0;
                                this.Dispose();
                                return;
                            }
                        }
                    }

                    // Reached for a single non-function key on any slot other than 7, and for
                    // anything but a lone function key or Escape on slot 7.
                    MessageBox.Show("This hotkey is invalid.\nPlease choose a different hotkey.");

                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "HotKeyOkButton_Click");
            }
        }

        /// <summary>
        /// Restores monitoring, discards the pending configuration, reports result 0 with an empty
        /// string and disposes the form; nothing is written to the client.
        /// </summary>
        private void HotKeyCancelButton_Click(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod(this, "HotKeyCancelButton_Click");
            try
            {
                //Turn on HotKeyMonitor
                setClientHotKeyMonitor(true);
                
                toset = new ButtonConfiguration(-1, -1, -1, 0, 0);
                numofkeys = 0;
                string temp = String.Empty;
                if (HotKeyCancelButton_Click_Event != null)
                {
                    HotKeyCancelButton_Click_Event(this, new HotKeyActionArgs(0, temp.ToString(), identifier, 0));
                }
                this.Dispose();
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "HotKeyCancelButton_Click");
            }
        }

        /// <summary>
        /// Runs when the form loads; the matching re-enable sits in Ok, Cancel and FormClosed.
        /// </summary>
        private void SetHotkeyForm_Load(object sender, EventArgs e)
        {
            // Monitoring for this client stays off from load until the dialog closes.
            setClientHotKeyMonitor(false);
        }

        private void SetHotkeyForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The close box answers as Cancel does; the form disposes itself.
            setClientHotKeyMonitor(true);
            if (HotKeyCancelButton_Click_Event != null)
            {
                HotKeyCancelButton_Click_Event(this, new HotKeyActionArgs(0, String.Empty, identifier, 0));
            }
        }

        /// <summary>
        /// Disposes the designer component container when there is one, then lets the base Form
        /// release its controls and handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the 284x90 tool window: the text box whose KeyDown and KeyUp drive capture, the
        /// label, and the Ok and Cancel buttons with their click handlers. It also wires the Load
        /// and FormClosed handlers and takes the icon from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SetHotkeyForm));
            this.HotKeyTextBox = new TextBox();
            this.label1 = new Label();
            this.HotKeyCancelButton = new Button();
            this.HotKeyOkButton = new Button();
            this.SuspendLayout();
            // 
            // HotKeyTextBox
            // 
            this.HotKeyTextBox.Location = new Point(13, 32);
            this.HotKeyTextBox.Name = "HotKeyTextBox";
            this.HotKeyTextBox.Size = new Size(259, 20);
            this.HotKeyTextBox.TabIndex = 0;
            this.HotKeyTextBox.KeyDown += new KeyEventHandler(this.HotKeyTextBox_KeyDown);
            this.HotKeyTextBox.KeyUp += new KeyEventHandler(this.HotKeyTextBox_KeyUp);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new Size(125, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Enter the desired HotKey";
            // 
            // HotKeyCancelButton
            // 
            this.HotKeyCancelButton.Location = new Point(197, 58);
            this.HotKeyCancelButton.Name = "HotKeyCancelButton";
            this.HotKeyCancelButton.Size = new Size(75, 23);
            this.HotKeyCancelButton.TabIndex = 2;
            this.HotKeyCancelButton.Text = "Cancel";
            this.HotKeyCancelButton.UseVisualStyleBackColor = true;
            this.HotKeyCancelButton.Click += new EventHandler(this.HotKeyCancelButton_Click);
            // 
            // HotKeyOkButton
            // 
            this.HotKeyOkButton.Location = new Point(116, 58);
            this.HotKeyOkButton.Name = "HotKeyOkButton";
            this.HotKeyOkButton.Size = new Size(75, 23);
            this.HotKeyOkButton.TabIndex = 3;
            this.HotKeyOkButton.Text = "Ok";
            this.HotKeyOkButton.UseVisualStyleBackColor = true;
            this.HotKeyOkButton.Click += new EventHandler(this.HotKeyOkButton_Click);
            // 
            // SetHotkeyForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 90);
            this.Controls.Add(this.HotKeyOkButton);
            this.Controls.Add(this.HotKeyCancelButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.HotKeyTextBox);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "SetHotkeyForm";
            this.Text = "HotKey Properties";
            this.Load += new EventHandler(this.SetHotkeyForm_Load);
            this.FormClosed += new FormClosedEventHandler(this.SetHotkeyForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Outcome passed to HotKeyOkButton_Click_Event and HotKeyCancelButton_Click_Event. After Ok it
    /// carries result 1, the display text and store result 1; after Cancel or closing it carries
    /// result 0, an empty string and 0.
    /// </summary>
    public class HotKeyActionArgs : EventArgs
    {
        public HotKeyActionArgs(int result, String hotkey, int identifier, int setCombinationResult)
        {
            HotKeyResult = result;
            HotKeyString = hotkey;
            HotKeyIdentifier = identifier;
            this.setCombinationResult = setCombinationResult;
        }        
        public int HotKeyResult { get; private set; }
        public String HotKeyString {get; private set;}   
        public int HotKeyIdentifier { get; private set; }
        public int setCombinationResult { get; private set; }
    }
}
