/*
 * Records key-and-mouse combinations typed into the action text boxes and stores each one as a
 * ButtonConfiguration for the client this control shows. KeyDown adds the pressed input to list
 * and keycodes, using arraykeys so that each input is recorded only once while it is held, and
 * rebuilds text from them. KeyUp clears the slots of released inputs and passes keycodes to
 * FillKeysFromTextBox, which builds the configuration and hands it to setClientCombination; that
 * method checks it against FormWithTreeControl's clients before storing it. A rejected combination
 * raises CombinationRejected, whose handler in this class rewrites text so the box shows the
 * rejection. Each box passes a fixed identifier that selects the slot in the client's
 * configuration array, and clientid (zero until setClientId is called) selects the client.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using WindowsInput;
using WindowsInput.Native;
using Gurock.SmartInspect;

namespace DesktopDialing.Gui_Forms
{
    public partial class ClientCombinations : UserControl
    {
        /// <summary>
        /// Id of the client whose combinations are edited; shown in clientIdLabel and matched
        /// against the client list in setClientCombination.
        /// </summary>
        private int clientid;
        /// <summary>
        /// Set and read only through setHotKeyMonitor and getHotKeyMonitor, and mirrored in
        /// HotKeyMonitorLabel.
        /// </summary>
        private bool HotKeyMonitor;
        /// <summary>
        /// Display names of the inputs in the current combination, in recording order: carried-over
        /// modifiers first, then the pressed key, then any mouse buttons held with it.
        /// </summary>
        private List<string> list = new List<string>();
        /// <summary>
        /// Kept parallel to list, entry for entry; FillKeysFromTextBox reads these codes, and its
        /// Count picks the case that builds the configuration.
        /// </summary>
        private List<VirtualKeyCode> keycodes = new List<VirtualKeyCode>();
        /// <summary>
        /// Indexed by virtual-key code; a non-null entry (always true) marks an input already
        /// recorded and treated as held, which stops keyboard auto-repeat from appending it again.
        /// </summary>
        private object[] arraykeys = new object[258];
        /// <summary>
        /// Combination text rebuilt from list on every KeyDown and read by the KeyUp handlers; it
        /// stays null until the first KeyDown.
        /// </summary>
        private StringBuilder text;

        /// <summary>
        /// Raised by setClientCombination with the action identifier when the combination is not
        /// unique.
        /// </summary>
        public event EventHandler<IdentifierArgs> CombinationRejected;

        public ClientCombinations()
        {
            SiAuto.Main.LogSeparator(Level.Debug);
            SiAuto.Main.LogMessage("ClientsCombinations ctor");
            SiAuto.Main.LogSeparator(Level.Debug);

            SiAuto.Main.EnterMethod(this, "ClientCombinations Constructor");
            try
            {
                InitializeComponent();
                // The control subscribes to its own event, so a rejection rewrites text before the
                // KeyUp handler copies it into the box.
                CombinationRejected += ClientCombinations_CombinationRejected;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "ClientCombinations Constructor");
            }
        }

        private bool checkIfTextBoxesHaveFocus()
        {
            SiAuto.Main.EnterMethod(this, "checkIfTextBoxesHaveFocus");
            bool ret = false;
            try
            {
                if (MakeCalltextBox.Focus() ||
                    AnswerCalltextBox.Focus() ||
                    ClearConnectiontextBox.Focus() ||
                    RetrieveCalltextBox.Focus() ||
                    DeflectCalltextBox.Focus() ||
                    transferCallgroupBox.Focus() ||
                    transferCallgroupBox.Focus()
                    )
                {
                    ret = true;
                    return ret;
                }

                ret = false;
                return ret;
            }
            finally
            {
                SiAuto.Main.LogBool("Return value from checkIfTextBoxesHaveFocus()", ret);
                SiAuto.Main.LeaveMethod(this, "checkIfBoxesHaveFocus");
            }
        }

        /// <summary>
        /// Tells the KeyUp handlers whether text holds a single input, in which case they leave the
        /// box alone. It returns true for null text, for one-character text such as "A", and for
        /// text that is exactly one of the six modifier names; the length test together with
        /// Contains amounts to equality, because each name fills the whole length. "LShiftKey+A"
        /// has 11 characters but does not contain "LControlKey", so it returns false.
        /// </summary>
        private bool checkForSingleKeyInText()
        {
            SiAuto.Main.EnterMethod(this, "checkForSingleKeyInText");
            bool ret = false;
            try
            {
                if (text != null)
                {
                    if (text.Length == 11)
                    {
                        if (text.ToString().Contains("LControlKey") || text.ToString().Contains("RControlKey"))
                        {
                            ret = true;
                            return ret;
                        }
                    }

                    if (text.Length == 9)
                    {
                        if (text.ToString().Contains("LShiftKey") || text.ToString().Contains("RShiftKey"))
                        {
                            ret = true;
                            return ret;
                        }
                    }

                    if (text.Length == 5)
                    {
                        if (text.ToString().Contains("LMenu") || text.ToString().Contains("RMenu"))
                        {
                            ret = true;
                            return ret;
                        }
                    }

                    if (text.Length == 1)
                    {
                        ret = true;
                        return ret;
                    }

                    ret = false;
                    return ret;
                }

                // Null text means no KeyDown has built a combination yet, which is treated as a
                // single input so the box is not touched.
                ret = true;
                return ret;
            }
            finally
            {
                SiAuto.Main.LogBool("Return value from checkForSingleKeyInText()", ret);
                SiAuto.Main.LeaveMethod(this, "checkForSingleKeyInText");
            }
        }

        /// <summary>
        /// Shows a stored combination in MakeCalltextBox by joining the key names with "+". For one
        /// or two keys, a non-empty mouse name from HelperFunctions is appended last; with three
        /// keys the mouse is left out. A numofkeys outside 1 to 3 leaves the box text as it was,
        /// for example numofkeys 2 with a mouse name gives "k1+k2+mouse".
        /// </summary>
        public void setMakeCallTextBoxComb(int key1, int key2, int key3, int numofkeys, int mousebut)
        {
            SiAuto.Main.EnterMethod(this, "setMakeCallTextBoxComb");
            try
            {
                KeysConverter kc = new KeysConverter();
                string k1 = kc.ConvertToString(key1);
                string k2 = kc.ConvertToString(key2);
                string k3 = kc.ConvertToString(key3);
                string mouse = HelperFunctions.convertMouseEventToString(mousebut);

                switch (numofkeys)
                {
                    case 1:
                        if (String.IsNullOrEmpty(mouse))
                        {
                            MakeCalltextBox.Text = String.Format("{0}", k1);
                        }
                        else
                        {
                            MakeCalltextBox.Text = String.Format("{0}+{1}", k1, mouse);
                        }

                        break;
                    case 2:
                        if (String.IsNullOrEmpty(mouse))
                        {
                            MakeCalltextBox.Text = String.Format("{0}+{1}", k1, k2);
                        }
                        else
                        {
                            MakeCalltextBox.Text = String.Format("{0}+{1}+{2}", k1, k2, mouse);
                        }

                        break;
                    case 3:
                        MakeCalltextBox.Text = String.Format("{0}+{1}+{2}", k1, k2, k3);
                        break;
                }
            }
            finally
            {
                SiAuto.Main.LogString("MakeCalltextBox.Text", MakeCalltextBox.Text);
                SiAuto.Main.LeaveMethod(this, "setMakeCallTextBoxComb");
            }
        }

        /// <summary>
        /// Adds the pressed input, plus any held mouse buttons, to list and keycodes, then rebuilds
        /// text from list. A KeyDown for an input already marked in arraykeys adds nothing but
        /// still rebuilds text.
        /// </summary>
        private void processKeyDown(object sender, KeyEventArgs e)
        {
            text = new StringBuilder();
            InputSimulator ins = new InputSimulator();
            // Suppressing the key press keeps the character from being typed into the box, so the
            // box shows only what the KeyUp handlers write.
            e.SuppressKeyPress = true;

            // A modifier still held from the previous combination starts the next one.
            if (list.Count == 0)
            {
                // Casting to Keys gives "LMenu", "LControlKey", "LShiftKey" and their right-hand
                // forms, the same strings used below and in checkForSingleKeyInText. Their slots
                // stay marked, so the branches below do not append them a second time.
                foreach (VirtualKeyCode held in new[] { VirtualKeyCode.LMENU, VirtualKeyCode.RMENU, VirtualKeyCode.LCONTROL, VirtualKeyCode.RCONTROL, VirtualKeyCode.LSHIFT, VirtualKeyCode.RSHIFT })
                {
                    if (arraykeys[(int) held] != null)
                    {
                        list.Add(((Keys) held).ToString());
                        keycodes.Add(held);
                    }
                }
            }

            // KeyCode reports only the generic Menu, ControlKey or ShiftKey, so the physical key
            // state read through InputSimulator decides between left and right. When both sides
            // are down, only the left one is taken on this event.
            if (e.KeyCode == Keys.Menu)
            {
                if (ins.InputDeviceState.IsKeyDown(VirtualKeyCode.LMENU))
                {
                    if (arraykeys[(int) VirtualKeyCode.LMENU] == null)
                    {
                        arraykeys[(int) VirtualKeyCode.LMENU] = true;
                        list.Add("LMenu");
                        keycodes.Add(VirtualKeyCode.LMENU);
                    }
                }
                else if (ins.InputDeviceState.IsKeyDown(VirtualKeyCode.RMENU))
                {
                    if (arraykeys[(int) VirtualKeyCode.RMENU] == null)
                    {
                        arraykeys[(int) VirtualKeyCode.RMENU] = true;
                        list.Add("RMenu");
                        keycodes.Add(VirtualKeyCode.RMENU);
                    }
                }
            }
            else if (e.KeyCode == Keys.ControlKey)
            {
                if (ins.InputDeviceState.IsKeyDown(VirtualKeyCode.LCONTROL))
                {
                    if (arraykeys[(int) VirtualKeyCode.LCONTROL] == null)
                    {
                        arraykeys[(int) VirtualKeyCode.LCONTROL] = true;
                        list.Add("LControlKey");
                        keycodes.Add(VirtualKeyCode.LCONTROL);
                    }
                }
                else if (ins.InputDeviceState.IsKeyDown(VirtualKeyCode.RCONTROL))
                {
                    if (arraykeys[(int) VirtualKeyCode.RCONTROL] == null)
                    {
                        arraykeys[(int) VirtualKeyCode.RCONTROL] = true;
                        list.Add("RControlKey");
                        keycodes.Add(VirtualKeyCode.RCONTROL);
                    }
                }
            }
            else if (e.KeyCode == Keys.ShiftKey)
            {
                if (ins.InputDeviceState.IsKeyDown(VirtualKeyCode.LSHIFT))
                {
                    if (arraykeys[(int) VirtualKeyCode.LSHIFT] == null)
                    {
                        arraykeys[(int) VirtualKeyCode.LSHIFT] = true;
                        list.Add("LShiftKey");
                        keycodes.Add(VirtualKeyCode.LSHIFT);
                    }
                }
                else if (ins.InputDeviceState.IsKeyDown(VirtualKeyCode.RSHIFT))
                {
                    if (arraykeys[(int) VirtualKeyCode.RSHIFT] == null)
                    {
                        arraykeys[(int) VirtualKeyCode.RSHIFT] = true;
                        list.Add("RShiftKey");
                        keycodes.Add(VirtualKeyCode.RSHIFT);
                    }
                }
            }
            else
            {
                // Any other key is stored under its KeyCode. Keys and VirtualKeyCode both use
                // Windows virtual-key numbers, so the cast keeps the code.
                if (arraykeys[(int) e.KeyCode] == null)
                {
                    arraykeys[(int) e.KeyCode] = true;
                    list.Add(e.KeyCode.ToString());
                    keycodes.Add((VirtualKeyCode) e.KeyCode);
                }
            }

            // Mouse buttons that are down when a key is pressed join the combination after the
            // key. A click with no key down never reaches this handler.
            if (ins.InputDeviceState.IsKeyDown(VirtualKeyCode.LBUTTON))
            {
                if (arraykeys[(int) VirtualKeyCode.LBUTTON] == null)
                {
                    arraykeys[(int) VirtualKeyCode.LBUTTON] = true;
                    list.Add("Left Mouse");
                    keycodes.Add(VirtualKeyCode.LBUTTON);
                }
            }

            if (ins.InputDeviceState.IsKeyDown(VirtualKeyCode.RBUTTON))
            {
                if (arraykeys[(int) VirtualKeyCode.RBUTTON] == null)
                {
                    arraykeys[(int) VirtualKeyCode.RBUTTON] = true;
                    list.Add("Right Mouse");
                    keycodes.Add(VirtualKeyCode.RBUTTON);
                }
            }

            if (ins.InputDeviceState.IsKeyDown(VirtualKeyCode.MBUTTON))
            {
                if (arraykeys[(int) VirtualKeyCode.MBUTTON] == null)
                {
                    arraykeys[(int) VirtualKeyCode.MBUTTON] = true;
                    list.Add("Middle Mouse");
                    keycodes.Add(VirtualKeyCode.MBUTTON);
                }
            }

            // Only the first three entries appear, joined by "+"; later entries stay in list and
            // keycodes. For LControlKey, LShiftKey, A, B the count goes 1, 2, 3 and gives
            // "LControlKey+LShiftKey+A"; B is skipped because count is already 3.
            int count = 0;

            foreach (var item in list)
            {
                if (text.Length != 0)
                {
                    if (count <= 2)
                    {
                        text.Append("+");
                    }
                }

                if (count <= 2)
                {
                    count++;
                    text.Append(item);
                }
            }
        }

        /// <summary>
        /// Clears a modifier slot only if that physical key is really up. A modifier still held
        /// stays marked, so its auto-repeat does not append it a second time, and the next KeyDown
        /// starts the new combination with it.
        /// </summary>
        private void processKeyUp(object sender, KeyEventArgs e)
        {
            InputSimulator ins = new InputSimulator();
            if (ins.InputDeviceState.IsKeyUp(VirtualKeyCode.LMENU))
            {
                arraykeys[(int) VirtualKeyCode.LMENU] = null;
            }

            if (ins.InputDeviceState.IsKeyUp(VirtualKeyCode.RMENU))
            {
                arraykeys[(int) VirtualKeyCode.RMENU] = null;
            }

            if (ins.InputDeviceState.IsKeyUp(VirtualKeyCode.LSHIFT))
            {
                arraykeys[(int) VirtualKeyCode.LSHIFT] = null;
            }

            if (ins.InputDeviceState.IsKeyUp(VirtualKeyCode.RSHIFT))
            {
                arraykeys[(int) VirtualKeyCode.RSHIFT] = null;
            }

            if (ins.InputDeviceState.IsKeyUp(VirtualKeyCode.LCONTROL))
            {
                arraykeys[(int) VirtualKeyCode.LCONTROL] = null;
            }

            if (ins.InputDeviceState.IsKeyUp(VirtualKeyCode.RCONTROL))
            {
                arraykeys[(int) VirtualKeyCode.RCONTROL] = null;
            }

            // For a modifier, KeyCode is the generic ControlKey, ShiftKey or Menu code, so this
            // clears a slot the left and right entries never use; those slots are cleared only by
            // the physical checks above.
            arraykeys[(int) e.KeyCode] = null;

            // Mouse slots are cleared on every key release, whether or not the button is still
            // down, so a held button is recorded again on the next KeyDown.
            arraykeys[(int) VirtualKeyCode.LBUTTON] = null;
            arraykeys[(int) VirtualKeyCode.RBUTTON] = null;
            arraykeys[(int) VirtualKeyCode.MBUTTON] = null;
        }

        /// <summary>
        /// Turns keycodes into a ButtonConfiguration and submits it for the current client under
        /// the action identifier. numberofkeys is keycodes.Count: 1 returns without storing, and 0
        /// or more than 3 match no case, so nothing is stored either. The first entry always
        /// becomes key1. Each later mouse entry sets the mouse event and lowers combNo, so combNo
        /// ends as the number of keyboard keys.
        /// </summary>
        private void FillKeysFromTextBox(int numberofkeys, int identifier)
        {
            SiAuto.Main.EnterMethod(this, "FillKeysFromTextBox");
            try
            {
                // Starts with all three keys at -1 and the mouse event and combination number at
                // 0; any field that no entry sets keeps these values.
                ButtonConfiguration toset = new ButtonConfiguration(-1, -1, -1, 0, 0);
                int combNo = 0;
                switch (numberofkeys)
                {
                    case 1:
                        return;
                    case 2:
                        // Example: LCONTROL then LBUTTON gives key1 LControl, mouse Left and
                        // combNo 1, while LCONTROL then A gives key1 and key2 with combNo 2.
                        combNo = keycodes.Count;
                        for (int i = 0; i < (keycodes.Count); i++)
                        {
                            SiAuto.Main.LogMessage("keycode:{0}", keycodes[i]);
                            switch (i)
                            {
                                case 0:
                                    toset.setKey1((int) keycodes[0]);
                                    break;
                                case 1:
                                    if (keycodes[1] == VirtualKeyCode.LBUTTON)
                                    {
                                        combNo--;
                                        toset.setMouseEvent((int) MouseEvent.Left);
                                    }
                                    else if (keycodes[1] == VirtualKeyCode.RBUTTON)
                                    {
                                        combNo--;
                                        toset.setMouseEvent((int) MouseEvent.Right);
                                    }
                                    else if (keycodes[1] == VirtualKeyCode.MBUTTON)
                                    {
                                        combNo--;
                                        toset.setMouseEvent((int) MouseEvent.Middle);
                                    }
                                    else
                                    {
                                        toset.setKey2((int) keycodes[1]);
                                    }

                                    break;
                            }
                        }

                        toset.setKeyCombinationNumber(combNo);
                        SiAuto.Main.LogMessage("toset.KeyCombinationNumber:{0}", combNo);
                        SiAuto.Main.LogMessage("setClientCombination for clientid: {0} and identifier {1}",
                            getClientId(), identifier);
                        setClientCombination(toset, getClientId(), identifier);
                        break;
                    case 3:
                        // With two mouse entries, the later one overwrites the mouse event and
                        // combNo drops by two.
                        combNo = keycodes.Count;
                        for (int i = 0; i < (keycodes.Count); i++)
                        {
                            SiAuto.Main.LogMessage("keycode:{0}", keycodes[i]);
                            switch (i)
                            {
                                case 0:
                                    toset.setKey1((int) keycodes[0]);
                                    break;
                                case 1:
                                    if (keycodes[1] == VirtualKeyCode.LBUTTON)
                                    {
                                        combNo--;
                                        toset.setMouseEvent((int) MouseEvent.Left);
                                    }
                                    else if (keycodes[1] == VirtualKeyCode.RBUTTON)
                                    {
                                        combNo--;
                                        toset.setMouseEvent((int) MouseEvent.Right);
                                    }
                                    else if (keycodes[1] == VirtualKeyCode.MBUTTON)
                                    {
                                        combNo--;
                                        toset.setMouseEvent((int) MouseEvent.Middle);
                                    }
                                    else
                                    {
                                        toset.setKey2((int) keycodes[1]);
                                    }

                                    break;
                                case 2:
                                    if (keycodes[2] == VirtualKeyCode.LBUTTON)
                                    {
                                        combNo--;
                                        toset.setMouseEvent((int) MouseEvent.Left);
                                    }
                                    else if (keycodes[2] == VirtualKeyCode.RBUTTON)
                                    {
                                        combNo--;
                                        toset.setMouseEvent((int) MouseEvent.Right);
                                    }
                                    else if (keycodes[2] == VirtualKeyCode.MBUTTON)
                                    {
                                        combNo--;
                                        toset.setMouseEvent((int) MouseEvent.Middle);
                                    }
                                    else if (HelperFunctions.IsKeyEmpty(toset.GetKey2()))
                                    {
                                        toset.setKey2((int) keycodes[2]);
                                    }
                                    else
                                    {
                                        toset.setKey3((int) keycodes[2]);
                                    }

                                    break;
                            }
                        }

                        toset.setKeyCombinationNumber(combNo);
                        SiAuto.Main.LogMessage("toset.KeyCombinationNumber:{0}", combNo);
                        SiAuto.Main.LogMessage("setClientCombination for clientid: {0} and identifier {1}",
                            getClientId(), identifier);
                        setClientCombination(toset, getClientId(), identifier);
                        break;
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "FillKeysFromTextBox");
            }
        }

        /// <summary>
        /// Looks through FormWithTreeControl's connected clients for the one with this id. It
        /// stores toset at index identifier of that client's button configuration array only if the
        /// combination is unique both for that client and among all clients; otherwise it raises
        /// CombinationRejected. If no client has the id, nothing is stored and no event is raised.
        /// </summary>
        private void setClientCombination(ButtonConfiguration toset, int clientid, int identifier)
        {
            SiAuto.Main.EnterMethod(this, "setClientCombination");

            try
            {
                for (int i = 0; i < FormWithTreeControl.getConnectedClients(); i++)
                {
                    if (FormWithTreeControl.getClientList()[i].getClientID() == clientid)
                    {
                        if (FormWithTreeControl.getClientList()[i].isCombUniqueForClient(toset, identifier) &&
                            FormWithTreeControl.getClientList()[i].isCombUniqueAmongAllClients(toset, clientid))
                        {
                            FormWithTreeControl.getClientList()[i].getMyButtonConfigurationArray()[identifier] = toset;
                            SiAuto.Main.LogMessage("setClientCombination ACCEPTED:{0}",
                                FormWithTreeControl.getClientList()[i].ToString(identifier));
                        }
                        else
                        {
                            SiAuto.Main.LogMessage("setClientCombination ABORTED for:{0}",
                                FormWithTreeControl.getClientList()[i].ToString(identifier));
                            // combination is not unique, so reset textbox text to "Combination rejected".
                            if (CombinationRejected != null)
                            {
                                CombinationRejected(this, new IdentifierArgs(identifier));
                            }
                        }
                    }
                }
            }

            finally
            {
                SiAuto.Main.LeaveMethod(this, "setClientCombination");
            }
        }

        /// <summary>
        /// Rewrites the shared text rather than a box. The KeyUp handler that called
        /// FillKeysFromTextBox then copies it into its box, because "Combination Rejected" passes
        /// none of checkForSingleKeyInText's tests.
        /// </summary>
        private void ClientCombinations_CombinationRejected(object sender, IdentifierArgs e)
        {
            SiAuto.Main.EnterMethod(this, "ClientCombinations_CombinationRejected");
            try
            {
                text.Clear();
                text.Append("Combination Rejected");
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "ClientCombinations_CombinationRejected");
            }
        }

        /// <summary>
        /// Answer Call box; all its key handling goes through processKeyDown and processKeyUp.
        /// </summary>
        private void AnswerCalltextBox_KeyDown(object sender, KeyEventArgs e)
        {
            processKeyDown(sender, e);
        }

        /// <summary>
        /// The order matters in each KeyUp handler. FillKeysFromTextBox reads keycodes before they
        /// are cleared, and text is copied after it so that a rejection message shows. Clearing
        /// list lets the next KeyDown carry held modifiers over. When the other key of the same
        /// combination is released later, the lists are already empty, so nothing is stored and the
        /// box is rewritten with the same text. A single input leaves the box with its previous
        /// content.
        /// </summary>
        private void AnswerCalltextBox_KeyUp(object sender, KeyEventArgs e)
        {
            processKeyUp(sender, e);
            if (!(checkForSingleKeyInText()))
            {
                AnswerCalltextBox.Text = string.Empty;
            }

            // Identifier 4 selects the Answer Call slot in the client's configuration array.
            FillKeysFromTextBox(keycodes.Count, 4);
            list.Clear();
            keycodes.Clear();

            if (!(checkForSingleKeyInText()))
            {
                AnswerCalltextBox.Text = text.ToString();
            }
        }

        private void ClearConnectiontextBox_KeyDown(object sender, KeyEventArgs e)
        {
            processKeyDown(sender, e);
        }

        /// <summary>
        /// Same sequence as the Answer Call handler, storing under identifier 1 (Clear Connection).
        /// </summary>
        private void ClearConnectiontextBox_KeyUp(object sender, KeyEventArgs e)
        {
            processKeyUp(sender, e);
            if (!(checkForSingleKeyInText()))
            {
                ClearConnectiontextBox.Text = string.Empty;
            }

            FillKeysFromTextBox(keycodes.Count, 1);
            list.Clear();
            keycodes.Clear();

            if (!(checkForSingleKeyInText()))
            {
                ClearConnectiontextBox.Text = text.ToString();
            }
        }

        private void DeflectCalltextBox_KeyDown(object sender, KeyEventArgs e)
        {
            processKeyDown(sender, e);
        }

        /// <summary>
        /// Same sequence, storing under identifier 2 (Deflect Call).
        /// </summary>
        private void DeflectCalltextBox_KeyUp(object sender, KeyEventArgs e)
        {
            processKeyUp(sender, e);
            if (!(checkForSingleKeyInText()))
            {
                DeflectCalltextBox.Text = string.Empty;
            }

            FillKeysFromTextBox(keycodes.Count, 2);
            list.Clear();
            keycodes.Clear();

            if (!(checkForSingleKeyInText()))
            {
                DeflectCalltextBox.Text = text.ToString();
            }
        }

        private void HoldCalltextBox_KeyDown(object sender, KeyEventArgs e)
        {
            processKeyDown(sender, e);
        }

        /// <summary>
        /// Same sequence, storing under identifier 3 (Hold Call).
        /// </summary>
        private void HoldCalltextBox_KeyUp(object sender, KeyEventArgs e)
        {
            processKeyUp(sender, e);
            if (!(checkForSingleKeyInText()))
            {
                HoldCalltextBox.Text = string.Empty;
            }

            FillKeysFromTextBox(keycodes.Count, 3);
            list.Clear();
            keycodes.Clear();

            if (!(checkForSingleKeyInText()))
            {
                HoldCalltextBox.Text = text.ToString();
            }
        }

        private void RetrieveCalltextBox_KeyDown(object sender, KeyEventArgs e)
        {
            processKeyDown(sender, e);
        }

        /// <summary>
        /// Same sequence, storing under identifier 5 (Retrieve Call).
        /// </summary>
        private void RetrieveCalltextBox_KeyUp(object sender, KeyEventArgs e)
        {
            processKeyUp(sender, e);
            if (!(checkForSingleKeyInText()))
            {
                RetrieveCalltextBox.Text = string.Empty;
            }

            FillKeysFromTextBox(keycodes.Count, 5);
            list.Clear();
            keycodes.Clear();

            if (!(checkForSingleKeyInText()))
            {
                RetrieveCalltextBox.Text = text.ToString();
            }
        }

        private void TransferCalltextBox_KeyDown(object sender, KeyEventArgs e)
        {
            processKeyDown(sender, e);
        }

        /// <summary>
        /// Same sequence, storing under identifier 6 (Transfer Call). The Make Call box has no key
        /// handlers; its text is set through setMakeCallTextBoxComb.
        /// </summary>
        private void TransferCalltextBox_KeyUp(object sender, KeyEventArgs e)
        {
            processKeyUp(sender, e);
            if (!(checkForSingleKeyInText()))
            {
                TransferCalltextBox.Text = string.Empty;
            }

            FillKeysFromTextBox(keycodes.Count, 6);
            list.Clear();
            keycodes.Clear();

            if (!(checkForSingleKeyInText()))
            {
                TransferCalltextBox.Text = text.ToString();
            }
        }

        /// <summary>
        /// Sets the client that later combinations are stored for and shows its id in
        /// clientIdLabel.
        /// </summary>
        public void setClientId(int id)
        {
            SiAuto.Main.EnterMethod(this, "setClientId");
            try
            {
                this.clientid = id;
                this.clientIdLabel.Text = String.Format("Client ID:{0}", clientid);
            }
            finally
            {
                SiAuto.Main.LogInt("setClientId", clientid);
                SiAuto.Main.LeaveMethod(this, "setClientId");
            }
        }

        public int getClientId()
        {
            return clientid;
        }

        /// <summary>
        /// Stores the flag and shows Started or Stopped in HotKeyMonitorLabel to match it.
        /// </summary>
        public void setHotKeyMonitor(bool value)
        {
            SiAuto.Main.EnterMethod(this, "setHotKeyMonitor");
            try
            {
                HotKeyMonitor = value;
                if (value)
                {
                    HotKeyMonitorLabel.Text = String.Format("Hot Key Monitor: Started");
                }
                else
                {
                    HotKeyMonitorLabel.Text = String.Format("Hot Key Monitor: Stopped");
                }
            }
            finally
            {
                SiAuto.Main.LogBool("HotKeyMonitor", HotKeyMonitor);
                SiAuto.Main.LeaveMethod(this, "setHotKeyMonitor");
            }
        }

        /// <summary>
        /// The finally block logs the flag after the return value has been read, so the log shows
        /// the value returned.
        /// </summary>
        public bool getHotKeyMonitor()
        {
            SiAuto.Main.EnterMethod(this, "getHotKeyMonitor");
            try
            {
                return HotKeyMonitor;
            }
            finally
            {
                SiAuto.Main.LogBool("HotKeyMonitor", HotKeyMonitor);
                SiAuto.Main.LeaveMethod(this, "getHotKeyMonitor");
            }
        }
    }
}
