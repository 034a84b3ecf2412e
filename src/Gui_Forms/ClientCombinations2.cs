/*
 * A user control that shows and edits the hotkey bound to each call action for one client. The
 * list box offers the eight action names and the list view holds one Action/Hotkey row per bound
 * action. setAction has two paths: a client-reported binding is turned into text and written
 * straight into the list view, while a local Add or Edit opens a SetHotkeyForm whose OK, Cancel
 * and monitor-status events come back to the handlers below. The Add button is disabled while that
 * dialog is open, and also whenever the action picked in the list box already has a row. Removing
 * a row also resets that action's slot in the matching client's button configuration array, held
 * by FormWithTreeControl.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Gurock.SmartInspect;
using static Gurock.SmartInspect.SiAuto;

namespace DesktopDialing.Gui_Forms
{
    /// <summary>
    /// Event data carrying a log level as a string; the value can only be set through the
    /// constructor, because the property setter is private.
    /// </summary>
    public class LogLevelArgs : EventArgs
    {
        public LogLevelArgs(string value)
        {
            this.LogLevelValue = value;
        }

        public string LogLevelValue { get; private set; }
    }


    public partial class ClientCombinations2 : UserControl
    {
        /// <summary>
        /// Set only by setClientId. The dialog is opened for this id and removeClientCombination
        /// looks the client up by it, so it stays 0 until setClientId runs.
        /// </summary>
        int clientid;
        /// <summary>
        /// Mirrors the text of HotKeyMonitorLabel; written only by setHotKeyMonitor.
        /// </summary>
        bool HotKeyMonitor;
        /// <summary>
        /// Replaced by a new dialog, with freshly subscribed handlers, each time setAction runs its
        /// local path.
        /// </summary>
        SetHotkeyForm _setHotKeyForm;
        int result;
        string hotKeyText;

        public int Result
        {
            get { return result; }
            set { result = value; }
        }
        public string HotKeyText
        {
            get { return hotKeyText; }
            set { hotKeyText = value; }
        }
        public ClientCombinations2()
        {
            Main.LogSeparator(Level.Debug);
            Main.LogMessage("ClientsCombinations2 ctor");
            Main.LogSeparator(Level.Debug);
            InitializeComponent();
        }

        /// <summary>
        /// With setfromclient true, the key codes and mouse code are turned into a '+'-joined
        /// string and written into the list view. With it false, only identifier is used and a
        /// SetHotkeyForm is opened; the result arrives later through the OK handler. The defaults
        /// (-1 keys, 0 counts) let local callers pass just the identifier.
        /// </summary>
        public void setAction(bool setfromclient, int identifier = -1, int key1 = -1, int key2 = -1, int key3 = -1, int numofkeys = 0, int mousebut = 0)
        {
            Main.EnterMethod(this, "setAction");
            string hotKeyString = "";
            try
            {
                if (setfromclient)
                {
                    Main.LogMessage("setAction called from client");
                    bool found = false;
                    // KeysConverter supplies the display name of each key code. All three keys are
                    // converted even when numofkeys uses fewer of them.
                    System.Windows.Forms.KeysConverter kc = new System.Windows.Forms.KeysConverter();

                    string keystring1 = kc.ConvertToString(key1);
                    string keystring2 = kc.ConvertToString(key2);
                    string keystring3 = kc.ConvertToString(key3);
                    string mousebutton = HelperFunctions.convertMouseEventToString(mousebut);
                    // For example, numofkeys 2 with no mouse text gives "K1+K2", and with mouse
                    // text gives "K1+K2+M". Case 3 never appends the mouse button. Any count other
                    // than 1 to 3 leaves hotKeyString empty, so the row gets a blank hotkey.
                    switch (numofkeys)
                    {
                        case 1:
                            if (String.IsNullOrEmpty(mousebutton))
                                hotKeyString = String.Format("{0}", keystring1);
                            else
                                hotKeyString = String.Format("{0}+{1}", keystring1, mousebutton);
                            break;

                        case 2:
                            if (String.IsNullOrEmpty(mousebutton))
                                hotKeyString = String.Format("{0}+{1}", keystring1, keystring2);
                            else
                                hotKeyString = String.Format("{0}+{1}+{2}", keystring1, keystring2, mousebutton);

                            break;

                        case 3:
                            hotKeyString = String.Format("{0}+{1}+{2}", keystring1, keystring2, keystring3);
                            break;
                    }

                    string actionname = "";
                    // Unknown identifiers come back as String.Empty, and the else branch below
                    // then only logs, adding no row.
                    actionname = translateIdentifierToText(identifier);
                    if (actionname != String.Empty)
                    {
                        // The break leaves only the inner loop, so every row is still visited;
                        // each row whose first column equals the action name gets its second
                        // column replaced. SubItems[1] exists for rows added here, which are
                        // always built with two columns.
                        foreach (ListViewItem itemrow in this.ActionListView.Items)
                        {
                            for (int i = 0; i < itemrow.SubItems.Count; i++)
                            {
                                if (actionname.Equals(itemrow.Text))
                                {
                                    found = true;
                                    Main.LogMessage("ItemRow found in ActionListView setting Hotkey:{0}", hotKeyString);
                                    itemrow.SubItems[1].Text = hotKeyString;
                                    break;
                                }
                            }
                        }

                        // No row for this action yet, so a new two-column row is appended.
                        if (found == false)
                        {
                            Main.LogMessage("ItemRow not found in ActionListView adding row:{0} with Hotkey:{1}", actionname, hotKeyString);
                            ListViewItem item = new ListViewItem(new[] { actionname, hotKeyString });
                            this.ActionListView.Items.Add(item);
                        }
                    }
                    else
                    {
                        Main.LogMessage("setAction with true translateIdentifierToText returned empty string:{0}", actionname);
                    }

                }
                else
                {
                    Main.LogMessage("setAction called from dd");
                    string actionname = "";

                    // The local path ignores the key and mouse arguments; the dialog itself
                    // collects the new combination.
                    actionname = translateIdentifierToText(identifier);
                    Main.LogMessage("SetHotkeyForm for Action:{0} created with client id:{1} and identifier:{2} ", actionname, getClientId(), identifier);
                    // The dialog is keyed by this control's client id and the action identifier,
                    // so setClientId must already have run.
                    _setHotKeyForm = new SetHotkeyForm(getClientId(), identifier);
                    _setHotKeyForm.Text = String.Format("{0} Properties", actionname);

                    // These subscriptions are how the dialog's result reaches this control: OK
                    // updates the list view, Cancel only re-enables Add, and monitor status
                    // updates the label.
                    _setHotKeyForm.HotKeyOkButton_Click_Event += _setHotKeyForm_HotKeyOkButton_Click_Event_Handler;
                    _setHotKeyForm.HotKeyCancelButton_Click_Event += _setHotKeyForm_HotKeyCancelButton_Click_Event_Handler;
                    _setHotKeyForm.HotKeyMonitorStatus_SetHotKeyForm += _setHotKeyForm_HotKeyMonitorStatus_SetHotKeyForm;

                    // Add stays disabled until the OK or Cancel handler turns it back on.
                    enabledAddButton(false);
                    // PointToScreen(Point.Empty) is this control's top-left corner in screen
                    // coordinates; together with Size it lets the dialog be placed over the
                    // control.
                    Point p = this.PointToScreen(Point.Empty);
                    Main.LogMessage("PointToScreen calculated endpoint:{0}", p);
                    _setHotKeyForm.CenterFromUserControl(p, this.Size);
                    // Manual start position makes Show use the form's Location as it stands.
                    _setHotKeyForm.StartPosition = FormStartPosition.Manual;

                    // Show is non-modal, so setAction returns at once and the control stays usable
                    // while the dialog is open.
                    _setHotKeyForm.Show();

       
                }
            }
            finally
            {
                // The finally block runs on every exit, so the client path logs its built string
                // and the method exit is always recorded.
                if (setfromclient)
                {
                    Main.LogString("Hotkey:{0} for Action: {1}", hotKeyString);
                }
                Main.LeaveMethod(this, "setAction");
            }
            
        }

        // Event Handler για το HotKeyForm.cs
        public void _setHotKeyForm_HotKeyOkButton_Click_Event_Handler(object sender, HotKeyActionArgs e)
        {
            // Add is re-enabled first, whatever the dialog's result, because setAction disabled it
            // when the dialog opened.
            Main.EnterMethod(this, "_setHotKeyForm_HotKeyOkButton_Click_Event_Handler");
            enabledAddButton(true);

            bool found = false;
            // Only a HotKeyResult of 1 changes the list view; any other value just falls through
            // to the logging in finally.
            try
            {
                //Αν το Δέχομαι / Ακύρωση παταθεί
                if (e.HotKeyResult == 1)
                {
                    string actionname = "";

                    actionname = translateIdentifierToText(e.HotKeyIdentifier);

                    if (actionname != String.Empty)
                    {
                        // Same update-or-add pass as in setAction, but the hotkey text comes
                        // ready-made from the dialog.
                        foreach (ListViewItem itemrow in this.ActionListView.Items)
                        {
                            for (int i = 0; i < itemrow.SubItems.Count; i++)
                            {
                                if (actionname.Equals(itemrow.Text))
                                {
                                    found = true;
                                    itemrow.SubItems[1].Text = e.HotKeyString;
                                    break;
                                }
                            }
                        }

                        if (found == false)
                        {

                            ListViewItem item = new ListViewItem(new[] { actionname, e.HotKeyString });

                            this.ActionListView.Items.Add(item);

                        }
                    }
                    else
                    {
                        Main.LogMessage("HotKeyOkButton translateIdentifierToText returned empty string:{0}", actionname);

                    }
                }
            }
            finally
            {
                // Logged in finally so the dialog's result is recorded even if updating the list
                // view throws.
                Main.LogInt("e.HotKeyResult", e.HotKeyResult);
                Main.LogString("e.HotKeyString", e.HotKeyString);
                Main.LeaveMethod(this, "_setHotKeyForm_HotKeyOkButton_Click_Event_Handler");
            }
        }
        /// <summary>
        /// Cancel leaves the list view untouched and only gives the Add button back.
        /// </summary>
        public void _setHotKeyForm_HotKeyCancelButton_Click_Event_Handler(object sender, HotKeyActionArgs e)
        {
            Main.EnterMethod(this, "_setHotKeyForm_HotKeyCancelButton_Click_Event_Handler");
            enabledAddButton(true);
            Main.LeaveMethod(this, "_setHotKeyForm_HotKeyCancelButton_Click_Event_Handler");
        }
        /// <summary>
        /// Forwards the dialog's monitor flag unchanged; the two branches are the same as passing
        /// e.hotkeymonitorstatus straight to setHotKeyMonitor.
        /// </summary>
        public void _setHotKeyForm_HotKeyMonitorStatus_SetHotKeyForm(object sender, HotKeyMonitorStatusArgs e)
        {
            Main.EnterMethod(this, "_setHotKeyForm_HotKeyMonitorStatus_SetHotKeyForm");
            try
            {
                if (e.hotkeymonitorstatus == false)
                {
                    setHotKeyMonitor(false);
                }
                else
                {
                    setHotKeyMonitor(true);
                }
            }
            finally
            {
                Main.LeaveMethod(this, "_setHotKeyForm_HotKeyMonitorStatus_SetHotKeyForm");
            }

        }
        /// <summary>
        /// Stores the id and shows it on the label; later dialogs and removals use it through
        /// getClientId.
        /// </summary>
        public void setClientId(int id)
        {
            Main.EnterMethod(this, "setClientId");
            try
            {
                this.clientid = id;
                this.clientIdLabel.Text = String.Format("Client ID:{0}", this.clientid);
            }
            finally
            {
                Main.LogInt("setClientId", this.clientid);
                Main.LeaveMethod(this, "setClientId");
            }

        }
        public int getClientId()
        {
            return this.clientid;

        }
        /// <summary>
        /// The early return for true still runs the finally block, so the new state is logged for
        /// both values.
        /// </summary>
        public void setHotKeyMonitor(bool value)
        {
            Main.EnterMethod(this, "setHotKeyMonitor");
            try
            {
                this.HotKeyMonitor = value;
                if (value == true)
                {
                    this.HotKeyMonitorLabel.Text = String.Format("Hot Key Monitor: Started");
                    return;
                }

                this.HotKeyMonitorLabel.Text = String.Format("Hot Key Monitor: Stopped");


            }
            finally
            {
                Main.LogBool("HotKeyMonitor", this.HotKeyMonitor);
                Main.LeaveMethod(this, "setHotKeyMonitor");
            }

        }
        /// <summary>
        /// The return value is read before finally logs it, so the log and the result always agree.
        /// </summary>
        public bool getHotKeyMonitor()
        {
            Main.EnterMethod(this, "getHotKeyMonitor");
            try
            {
                return this.HotKeyMonitor;
            }
            finally
            {
                Main.LogBool("HotKeyMonitor", this.HotKeyMonitor);
                Main.LeaveMethod(this, "getHotKeyMonitor");
            }
        }

        /// <summary>
        /// Inverse of translateIdentifierToText for the eight list box strings. The match is exact
        /// and case-sensitive, and any other text, such as an empty string when nothing is
        /// selected, yields -1, which the callers treat as no valid action.
        /// </summary>
        private int translateTextToIdentifier(string text)
        {

            Main.EnterMethod(this, "translateTextToIdentifier");
            try
            {
                if (text.Equals("Make Call"))
                {
                    return (int)ActionIdentifier.MAKE_CALL;
                }
                else if (text.Equals("Clear Connection"))
                {
                    return (int)ActionIdentifier.CLEAR_CONNECTION;
                }
                else if (text.Equals("Deflect Call"))
                {
                    return (int)ActionIdentifier.DEFLECT_CALL;
                }
                else if (text.Equals("Hold Call"))
                {
                    return (int)ActionIdentifier.HOLD_CALL;
                }
                else if (text.Equals("Answer Call"))
                {
                    return (int)ActionIdentifier.ANSWER_CALL;
                }
                else if (text.Equals("Retrieve Call"))
                {
                    return (int)ActionIdentifier.RETRIEVE_CALL;
                }
                else if (text.Equals("Transfer Call"))
                {
                    return (int)ActionIdentifier.TRANSFER_CALL;
                }
                else if (text.Equals("Cancel Action"))
                {
                    return (int)ActionIdentifier.CANCEL;
                }
                else
                {
                    // -1 is the sentinel that Add, Remove and Edit test for.
                    return -1;
                }
            }
            finally
            {
                Main.LeaveMethod(this, "translateTextToIdentifier");
            }

        }
        /// <summary>
        /// Casting an arbitrary int to the enum does not throw, so unknown values, -1 included,
        /// reach the default branch and come back as String.Empty, the value callers check for.
        /// </summary>
        private string translateIdentifierToText(int identifier)
        {
            Main.EnterMethod(this, "translateIdentifierToText");
            ActionIdentifier id = (ActionIdentifier)identifier;
            try
            {
                string actionname = String.Empty;
                switch (id)
                {
                    case ActionIdentifier.MAKE_CALL:
                        actionname = "Make Call";
                        break;

                    case ActionIdentifier.CLEAR_CONNECTION:
                        actionname = "Clear Connection";
                        break;

                    case ActionIdentifier.DEFLECT_CALL:
                        actionname = "Deflect Call";
                        break;

                    case ActionIdentifier.HOLD_CALL:
                        actionname = "Hold Call";
                        break;

                    case ActionIdentifier.ANSWER_CALL:
                        actionname = "Answer Call";
                        break;
                    case ActionIdentifier.RETRIEVE_CALL:
                        actionname = "Retrieve Call";
                        break;
                    case ActionIdentifier.TRANSFER_CALL:
                        actionname = "Transfer Call";
                        break;
                    case ActionIdentifier.CANCEL:
                        actionname = "Cancel Action";
                        break;

                    default:
                        actionname = String.Empty;
                        break;
                }
                return actionname;

            }
            finally
            {
                Main.LeaveMethod(this, "translateIdentifierToText");
            }
        }

        /// <summary>
        /// Turns the list box selection into an identifier and opens the dialog for it; the -1 and
        /// 0 arguments are placeholders that the local path of setAction ignores.
        /// </summary>
        private void AddHotkeyButton_Click(object sender, EventArgs e)
        {

            Main.EnterMethod(this, "AddHotkeyButton_Click");
            try
            {
                //Αρχικοποίηση για να γίνει το translate σε αριθμητικό identifier
                string actiontext = ActionsListbox.GetItemText(ActionsListbox.SelectedItem);
                int actionmappingid = -1;

                actionmappingid = translateTextToIdentifier(actiontext);
                // -1 means the selected text matched no action, so the user is prompted instead.
                if (actionmappingid != -1)
                {
                    setAction(false, actionmappingid, -1, -1, -1, 0, 0); //όποτε το τρέχω για να κάνω το set χρειάζομαι τον mapping id που υπαρχει στην translatetextoidentifier
                }
                else
                {
                    MessageBox.Show("Select an available Action");
                }
            }
            finally
            {
                Main.LeaveMethod(this, "AddHotkeyButton_Click");
            }
        }
        /// <summary>
        /// Removes the row for the given action and resets that action's binding for the current
        /// client.
        /// </summary>
        public void removeAction(int identifier)
        {
            Main.EnterMethod(this, "removeAction");
            try
            {
                // The reset value: all three keys -1, mouse event None and KeyDown, written into
                // the client's slot in place of the old combination.
                ButtonConfiguration c = new ButtonConfiguration(-1, -1, -1, (int)MouseMonitorActions.EventType.None, ButtonManipulation.KeyDown);
                bool found = false;

                string actionname = "";

                actionname = translateIdentifierToText(identifier);

                if (actionname != String.Empty)
                {

                    // Every row whose first column matches is removed, and each removal also
                    // writes the reset configuration for the client.
                    foreach (ListViewItem itemrow in this.ActionListView.Items)
                    {
                        for (int i = 0; i < itemrow.SubItems.Count; i++)
                        {
                            if (actionname.Equals(itemrow.Text))
                            {
                                found = true;
                                
                                ActionListView.Items.Remove(itemrow); // Διαγραφή item από το listview
                                removeClientCombination(c, getClientId(), identifier); // Διαγραφή hotkey για το συγκεκριμένο client και action
                                break;
                            }
                        }
                    }

                    // No row matched, so nothing is reset in the client list; the return still
                    // runs finally.
                    if (found == false)
                    {

                        Main.LogMessage("Could not remove itemrow from ActionListView");
                        return;

                    }

                }
                else
                {
                    Main.LogMessage("HotKeyOkButton translateIdentifierToText returned empty string:{0}", actionname);

                }

            }
            finally
            {
                Main.LeaveMethod(this, "removeAction");
            }
        }
        /// <summary>
        /// Scans the first getConnectedClients() entries of the shared client list and replaces
        /// slot identifier in the first client whose id matches. The identifier must be a valid
        /// index into that client's configuration array. If no client matches, nothing changes.
        /// </summary>
        private void removeClientCombination(ButtonConfiguration toset, int clientid, int identifier)
        {
            Main.EnterMethod(this, "removeClientCombination");
            try
            {
                int i;
                for (i = 0; i < FormWithTreeControl.getConnectedClients(); i++)
                {
                    if (FormWithTreeControl.getClientList()[i].getClientID() == clientid)
                    {
                        FormWithTreeControl.getClientList()[i].getMyButtonConfigurationArray()[identifier] = toset;
                        Main.LogMessage("removeClientCombination:{0}", FormWithTreeControl.getClientList()[i].ToString(identifier));
                        break;
                    }
                }
            }
            finally
            {
                Main.LeaveMethod(this, "removeClientCombination");
            }
        }
        /// <summary>
        /// Acts on the list view's focused row rather than its selection. With no focused row,
        /// FocusedItem is null, the resulting NullReferenceException is caught and logged, and
        /// nothing is removed.
        /// </summary>
        private void RemoveActionButton_Click(object sender, EventArgs e)
        {
            Main.EnterMethod(this, "RemoveActionButton_Click");
            try
            {
                string actiontext = String.Empty;
                actiontext = this.ActionListView.FocusedItem.Text;
                int identifier = -1;

                identifier = translateTextToIdentifier(actiontext);
                if (identifier != -1)
                {
                    // The identifier goes to removeAction, which turns it back into a name to find
                    // the row and also uses it as the index into the client's configuration array.
                    removeAction(identifier);
                }
                else
                {
                    MessageBox.Show("Select an Action");
                }

            }
            catch (NullReferenceException exc)
            {
                Main.LogException(exc);
            }
            finally
            {
                Main.LeaveMethod(this, "RemoveActionButton_Click");
            }

        }

        /// <summary>
        /// Reopens the dialog for the focused row's action; the OK handler then overwrites that
        /// row's hotkey. As with Remove, a missing focused row is caught as a
        /// NullReferenceException and only logged.
        /// </summary>
        private void EditActionButton_Click(object sender, EventArgs e)
        {
            Main.EnterMethod(this, "EditActionButton_Click");
            try
            {
                string actiontext = String.Empty;
                int identifier = -1;

                actiontext = this.ActionListView.FocusedItem.Text;
                identifier = translateTextToIdentifier(actiontext);

                if (identifier != -1)
                {
                    setAction(false, identifier, -1, -1, -1, 0, 0);
                }
                else
                {
                    MessageBox.Show("Select an Action");
                }
            }
            catch (NullReferenceException exc)
            {
                Main.LogException(exc);
            }
            finally
            {
                Main.LeaveMethod(this, "EditActionButton_Click");
            }
        }
        /// <summary>
        /// Called by setAction, the dialog handlers and the list box selection handler to gate
        /// adding a hotkey.
        /// </summary>
        public void enabledAddButton(bool value)
        {
            AddHotkeyButton.Enabled = value;
                
        }
        /// <summary>
        /// Sets the Edit button's Enabled state directly; no method in this class calls it.
        /// </summary>
        public void enabledEditActionButton(bool value)
        {
            EditActionButton.Enabled = value;

        }
        /// <summary>
        /// Sets the Remove button's Enabled state directly; no method in this class calls it.
        /// </summary>
        public void enabledRemoveActionButton(bool value)
        {
            RemoveActionButton.Enabled = value;
        }

        /// <summary>
        /// Keeps Add only for actions without a row: picking an action already in the list view
        /// disables Add, so existing bindings are changed through Edit.
        /// </summary>
        private void ActionsListbox_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool found = false;

            string actionname = String.Empty;

            actionname = ActionsListbox.SelectedItem.ToString();

            if (actionname != String.Empty)
            {
                // The break leaves only the inner loop; once found is true it stays true for the
                // remaining rows.
                foreach (ListViewItem itemrow in this.ActionListView.Items)
                {
                    for (int i = 0; i < itemrow.SubItems.Count; i++)
                    {
                        if (actionname.Equals(itemrow.Text))
                        {
                            found = true;
                            break;

                        }
                    }
                }

            }
            if (found == true)
            {
                enabledAddButton(false);
            }
            else
            {
                enabledAddButton(true);
            }

        }
    }
}
