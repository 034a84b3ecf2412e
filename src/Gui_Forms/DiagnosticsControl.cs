using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Gurock.SmartInspect;


namespace DesktopDialing.Gui_Forms
{
    /// <summary>
    /// contains diagnostics, which are displayed in MainGui window
    /// </summary>
    public partial class DiagnosticsControl : UserControl
    {
        /// <summary>
        /// List that collects displayable infos about connected clients
        /// </summary>
        public List<diagClientConfig> connectedClientList;

        /// <summary>
        /// constructor: calls initialize component
        /// </summary>
        public DiagnosticsControl()
        {
            // The separator lines frame the constructor in the SmartInspect log, so each new
            // instance of this control is easy to spot.
            SiAuto.Main.LogSeparator(Level.Debug);
            SiAuto.Main.LogMessage("DiagnosticsControl ctor");
            SiAuto.Main.LogSeparator(Level.Debug);

            SiAuto.Main.EnterMethod(this, "DiagnosticsControl constructor");
            try
            {
                // This runs inside try so that LeaveMethod is still logged when designer setup
                // throws, which keeps enter and leave entries paired.
                InitializeComponent();
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "DiagnosticsControl constructor");
            }
        }

        /// <summary>
        /// Get last backup action from label text
        /// </summary>
        public string LastBackupAction => lastBackupLabel.Text.Contains("Unicode") ?
                                                                        "Unicode" :
                                                                        lastBackupLabel.Text.Contains("RTF") ? 
                                                                                                      "RTF" : 
                                                                                                      lastBackupLabel.Text.Contains("Text") ? "Text" : string.Empty;

        /// <summary>
        /// Getter for backup text control RichTextBoxBackup - .Text property
        /// </summary>
        public string getRichTextBoxBackupText()
        {
            return RichTextBoxBackup.Text;
        }

        /// <summary>
        /// Setter for backup text control RichTextBoxBackup - .Text property
        /// </summary>
        public void setRichTextBoxBackupText(string value)
        {
            RichTextBoxBackup.Text = value;
        }


        // getter for RichTextBoxBackup - Rtf property
        public string getRichTextBoxBackupRtf()
        {
            return RichTextBoxBackup.Rtf;
        }

        // getter for RichTextBoxBackup rtf length
        public int getRichTextBoxBackupRtfLength()
        {
            // Rtf includes the RTF header and control words, so this is longer than the text
            // length and is not zero even for an empty box.
            return RichTextBoxBackup.Rtf.Length;
        }


        // getter for RichTextBoxBackup text length
        public int getRichTextBoxBackupTextLength()
        {
            return RichTextBoxBackup.Text.Length;
        }

        // setter for RichTextBoxBackup - Rtf property
        public void setRichTextBoxBackupRtf(string value)
        {
            // This replaces both content and formatting. The value must be valid RTF, or
            // RichTextBox throws ArgumentException.
            RichTextBoxBackup.Rtf = value;
        }




        /// <summary>
        /// Getter for backup text control richTextBoxCapture - .Text property
        /// </summary>
        public string getRichTextBoxCaptureText()
        {
            return richTextBoxCapture.Text;
        }


        /// <summary>
        /// Setter for backup text control richTextBoxCapture - .Text property
        /// </summary>
        public void setRichTextBoxCaptureText(string value)
        {
            richTextBoxCapture.Text = value;
        }


        // getter for richTextBoxCapture - Rtf property
        public string getRichTextBoxCaptureRtf()
        {
            return richTextBoxCapture.Rtf;
        }

        // getter for richTextBoxCapture rtf length property
        public int getRichTextBoxCaptureRtfLength()
        {
            return richTextBoxCapture.Rtf.Length;
        }


        // getter for richTextBoxCapture text length property
        public int getRichTextBoxCaptureTextLength()
        {
            return richTextBoxCapture.Text.Length;
        }


        // setter for richTextBoxCapture - Rtf property
        public void setRichTextBoxCaptureRtf(string value)
        {
            richTextBoxCapture.Rtf = value;
        }


        // clear operation for RichTextBoxBackup
        public void ClearRichTextBoxBackup()
        {
            RichTextBoxBackup.Clear();
        }


        // clear operation for richTextBoxCapture
        public void ClearRichTextBoxCapture()
        {
            richTextBoxCapture.Clear();
        }




        // set info which type of backup was last perfomed
        public void setLastActionLabel(string value)
        {
            // LastBackupAction reads this text back by looking for "Unicode", then "RTF", then
            // "Text". The value should contain one of these words; any other text reads back as an
            // empty string.
            lastBackupLabel.Text = value;
        }



        /// <summary>
        /// a label displaying how many clients are connected aka  true instances of DesktopDialing
        /// </summary>
        public void setconnectedClientsLabel(string text)
        {
            SiAuto.Main.EnterMethod(this, nameof(setconnectedClientsLabel));

            try
            {
                // Labels may only be touched on the thread that created them. Invoke blocks until
                // this same method has run on the UI thread, and the return keeps the calling
                // thread away from the controls. The finally block runs on both threads, so a
                // cross-thread call is logged twice.
                if (connectedClientsLabel.InvokeRequired)
                {
                    var del = new SetTextCallback(setconnectedClientsLabel);
                    Invoke(del, new object[] { text });
                    return;
                }
                // This runs before the label update, so text must be an integer string.
                // Convert.ToInt32 throws FormatException for "" or "abc", and the label then keeps
                // its old count. A null string gives 0 clients.
                populateSelectClientCombobox(text);

                // There is no space after the colon: text "3" shows "Connected clients:3".
                var diagConnectedClietslabel = string.Format("Connected clients:{0}", text);
                connectedClientsLabel.Text = diagConnectedClietslabel;

            }
            finally
            {
                SiAuto.Main.LogString("connected Clients", text);
                SiAuto.Main.LeaveMethod(this, nameof(setconnectedClientsLabel));

            }
        }



        // delegate setter for connected clients label
        // this callback copes with the problem that an object can only be accessed by the thread which has created it.
        // Invoke calls the function passed as argument on the UI thread
        // by the way the "underlying" UI element is connectedClientsLabel
        private delegate void SetTextCallback(string text);


        // setter for connected clients label
        // this callback copes with the problem that an object can only be accessed by the thread which has created it.
        // Invoke calls the function passed as argument on the UI thread
        // by the way the "underlying" UI element is connectedClientsLabel
        public void setconnectedClientsLabel2(string text)
        {
            SiAuto.Main.EnterMethod(this, nameof(setconnectedClientsLabel2));

            try
            {
                // This marshals the same way as setconnectedClientsLabel, but only the label
                // changes; the client combobox keeps its old items.
                if (connectedClientsLabel.InvokeRequired)
                {
                    var del = new SetTextCallback2(setconnectedClientsLabel2);
                    Invoke(del, text);
                    return;
                }
                var diagConnectedClietslabel = string.Format("Connected clients:{0}", text);
                connectedClientsLabel.Text = diagConnectedClietslabel;

            }
            finally
            {
                SiAuto.Main.LogString("connected Clients", text);
                SiAuto.Main.LeaveMethod(this, nameof(setconnectedClientsLabel2));

            }
        }


        // delegate setter for connected clients label
        // this callback copes with the problem that an object can only be accessed by the thread which has created it.
        // Invoke calls the function passed as argument on the UI thread
        // by the way the "underlying" UI element is connectedClientsLabel
        private delegate void SetTextCallback2(string text);





        // function that populates combobox for client selection
        private void populateSelectClientCombobox(string clientNum)
        {
            SiAuto.Main.EnterMethod(this, "populateSelectClientCombobox");
            try
            {
                // This stays empty when the count is zero or negative, and below it serves as the
                // "no clients" flag.
                string lineToInsert = string.Empty; //string for combobox

                //clear existing clients from combobox
                selectClientCombobox.Items.Clear();

                // Items are one-based ("Client 1" sits at index 0), so combobox index i matches
                // connectedClientList[i].
                for (int i = 0; i < Convert.ToInt32(clientNum); i++)
                {
                    // The last string built here is selected after the loop, so the highest client
                    // number is shown. Selecting it raises
                    // selectClientCombobox_SelectedIndexChanged, which reads connectedClientList
                    // at that index.
                    lineToInsert = string.Format("Client {0}", i + 1);

                    //copy new clients to combobox
                    selectClientCombobox.Items.Add(lineToInsert);
                }

                // avoid that an empty combobox gets a selection
                if (!String.IsNullOrEmpty(lineToInsert))
                {

                    // set currents selected item
                    selectClientCombobox.Text = lineToInsert;
                }
                else
                {
                    //set to empty
                    selectClientCombobox.Items.Clear();
                    // With the DropDownList style, an empty Text leaves no item selected.
                    selectClientCombobox.Text = lineToInsert;
                    // This is the same placeholder as the designer default and the selection
                    // handler.
                    buttonCombLabel.Text = "Empty";

                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "populateSelectClientCombobox");
            }
        }





        /// <summary>
        /// proceses the Select client combobox selected index changed and populates the label
        /// with the button configuration stored in connectedClientList for the selected client (DesktopDialing instance);
        /// the number of configured keys decides how the keys and the mouse button are joined
        /// </summary>
        /// <param name="sender">parent</param>
        /// <param name="e">event args</param>    
        private void selectClientCombobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod(this, "selectClientCombobox_SelectedIndexChanged");

            try
            {
                //string to search
                string clientNum = selectClientCombobox.SelectedItem.ToString();
                // FindString matches a case-insensitive prefix and returns the first hit. This
                // gives the selected index because "Client 1" comes before "Client 10".
                int idx = selectClientCombobox.FindString(clientNum);

                //if not found, set empty
                if (idx == -1)
                {
                    buttonCombLabel.Text = "Empty";

                    return;
                }
                else
                {
                    //check which client's button configuration has to be shown
                    if (idx < connectedClientList.Count)
                    {
                        // This is reached only when the list has an entry for this index;
                        // otherwise the label keeps whatever it showed before.
                        string key1, key2, key3, mouse;

                        key1 = connectedClientList[idx].getKey1();
                        key2 = connectedClientList[idx].getKey2();
                        key3 = connectedClientList[idx].getKey3();
                        mouse = connectedClientList[idx].getMousebutton();

                        // The format is chosen by keynum, not by which key strings are set. Unset
                        // keys are null and String.Format prints them as empty, so keynum 2 with
                        // only key1 "A" gives "A+". Keynum 2 with keys "A" and "B" and no mouse
                        // string gives "A+B".
                        switch (connectedClientList[idx].getKeynum())
                        {

                            // "Empty" is shown only when all four strings are missing; otherwise
                            // the code falls through and the label keeps its previous text.
                            case -1:
                                //no keys configured at all
                                if (String.IsNullOrEmpty(key1) && String.IsNullOrEmpty(key2) && String.IsNullOrEmpty(key3) && String.IsNullOrEmpty(mouse))
                                {
                                    buttonCombLabel.Text = "Empty";

                                    return;
                                }
                                break;
                            case 1:
                                //only one key configured
                                if (String.IsNullOrEmpty(mouse))
                                {
                                    buttonCombLabel.Text = String.Format("{0}", key1);

                                    return;
                                }
                                else
                                {
                                    buttonCombLabel.Text = String.Format("{0}+{1}", key1, mouse);

                                    return;
                                }

                            case 2:
                                //2 keys configured
                                if (String.IsNullOrEmpty(mouse))
                                {
                                    buttonCombLabel.Text = String.Format("{0}+{1}", key1, key2);

                                    return;
                                }
                                else
                                {
                                    buttonCombLabel.Text = String.Format("{0}+{1}+{2}", key1, key2, mouse);

                                    return;
                                }

                            // With three keys the mouse button is not shown.
                            case 3:
                                //all 3 keys configured
                                buttonCombLabel.Text = String.Format("{0}+{1}+{2}", key1, key2, key3);

                                return;

                            // Any other keynum, such as 0, leaves the label unchanged.
                            default:
                                break;
                        }

                    }

                }
            }
            finally
            {
                // This also runs on every early return, so the log always holds the label text
                // that ended up displayed.
                SiAuto.Main.LogString("buttonCombLabel.Text", buttonCombLabel.Text);
                SiAuto.Main.LeaveMethod(this, "selectClientCombobox_SelectedIndexChanged");
            }
        }



    }
}
