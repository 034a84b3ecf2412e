/*
 * Reacts to a clipboard change for one client. The static ClipObject reads the clipboard and
 * caches its text and format. GetClipboardData then uses the form's sendinputfired flag to decide
 * whether that text is a selection copied by simulated input or the user's own clipboard. A
 * captured selection goes to the diagnostics capture box and the form, the saved backup is written
 * back onto the clipboard, and runSendTextWorker is raised with the client index. Otherwise the
 * text becomes the new backup. State is shared through the form's fields and ClipObject's static
 * fields.
 */
using Gurock.SmartInspect;
using System;
using System.Windows.Forms;

namespace DesktopDialing
{
    public class clipMonitor3
    {
        /// <summary>
        /// Main form whose flag, sequence counters and diagnostics boxes this class reads and
        /// writes. It is set once, by the constructor.
        /// </summary>
        private FormWithTreeControl _form;

        /// <summary>
        /// Event payload carrying the client index that was passed to GetClipboardData.
        /// </summary>
        public class runSendTextWorkerArgs : EventArgs
        {
            public runSendTextWorkerArgs(int value)
            {
                intvalue = value;
            }

            public int intvalue { get; private set; }

        }
        /// <summary>
        /// Raised only on the capture path, after any backup has been put back on the clipboard, so
        /// a handler runs with the user's content restored.
        /// </summary>
        public event EventHandler<runSendTextWorkerArgs> runSendTextWorker;

        public clipMonitor3(FormWithTreeControl mainform)
        {
            _form = mainform;
        }

        /// <summary>
        /// clientNr must be a valid index into FormWithTreeControl.getClientList(), because the
        /// capture paths index that list for logging before raising the event.
        /// </summary>
        public void GetClipboardData(int clientNr)
        {
                // Refreshes ClipObject's static string, format and null flag. Everything below
                // reads that cache, not the clipboard.
                ClipObject.GetFromClipboard();

            // When the data object has no formats, GetFromClipboard leaves the old string and
            // format in place. They are cleared here, and the method returns without touching the
            // form or its sendinputfired flag.
            if (ClipObject.NullProperty)
            {
                SiAuto.Main.LogSeparator(Level.Verbose);
                SiAuto.Main.LogBool(Level.Verbose, "NullProperty is true", ClipObject.NullProperty);
                SiAuto.Main.LogString(Level.Verbose, "Previous clipboard string:{0}", ClipObject.getClipboardString());
	            SiAuto.Main.LogString(Level.Verbose, "Previous data format string:{0}", ClipObject.getDataformat());
                ClipObject.setClipboardString(null);
                ClipObject.setDataFormat(null);
                SiAuto.Main.LogString(Level.Verbose, "Nulled clipboard string:{0}", ClipObject.getClipboardString());
	            SiAuto.Main.LogString(Level.Verbose, "Nulled data format string:{0}", ClipObject.getDataformat());
                SiAuto.Main.LogSeparator(Level.Verbose);
                return;
            }

            // Compares by value against the format name that GetFromClipboard cached. UnicodeText
            // is checked first, which matches GetFromClipboard's own preference.
            if (ClipObject.getDataformat() == DataFormats.UnicodeText)
            {
                // When this flag is set, the clipboard holds the copied selection rather than the
                // user's data.
                if (_form.sendinputfired)
                {
                    // Reset first, so the next clipboard change is treated as user content unless
                    // the form sets the flag again.
                    _form.SendInputNotFired();
                   
                    _form._diagnostics.ClearRichTextBoxCapture();
                    _form._diagnostics.setRichTextBoxCaptureText(ClipObject.getClipboardString());
                    // Without a string, nothing is restored and no event is raised. Only the log
                    // line in the else branch runs.
                    if (ClipObject.getClipboardString() != null)
                    {
                        _form.setClipboardCapture(_form._diagnostics.getRichTextBoxCaptureText());

                        // The RTF backup is used only when it is non-empty and LastBackupAction is
                        // exactly "RTF". Otherwise a non-empty text backup is restored as
                        // UnicodeText. With neither, the clipboard keeps the captured selection.
                        if (!String.IsNullOrEmpty(_form._diagnostics.getRichTextBoxBackupRtf()) && _form._diagnostics.LastBackupAction.Equals("RTF", StringComparison.Ordinal))
                        {
                       
                            SiAuto.Main.LogString(Level.Verbose, "Restoring BACKUP FROM RichTextBox.Rtf FIELD IN DataFormats.Rtf", String.Empty);
                            _form.myClipMonitor3.SetClipboardData(DataFormats.Rtf, _form._diagnostics.RichTextBoxBackup );
                        }
                        else if (!String.IsNullOrEmpty(_form._diagnostics.getRichTextBoxBackupText()))
                        {
                      
                            SiAuto.Main.LogString(Level.Verbose, "Restoring BACKUP FROM RichTextBox.Text FIELD IN DataFormats.UnicodeText", String.Empty);
                            _form.myClipMonitor3.SetClipboardData(DataFormats.UnicodeText, _form._diagnostics.RichTextBoxBackup );
                        }

                        // Runs after the restore, so the event below is raised with the backup
                        // already back on the clipboard.
                        SiAuto.Main.LogInt(Level.Verbose, "Start the thread (UNICODE) that will send the selected text for client ID", FormWithTreeControl.getClientList()[clientNr].getClientID());
                        if (runSendTextWorker != null)
                        {
                            runSendTextWorker(this, new runSendTextWorkerArgs(clientNr));
                        }
                    }
                    else
                    {
                        SiAuto.Main.LogMessage("Send Input was fired but clipcapture is null!");
                    }
                }
                else if (HelperFunctions.IsVista())
                {
                    // On the IsVista branch a backup is taken only on the first run, while both
                    // sequence counters are still 0, or when cur_sequence has moved on from
                    // prev_sequence.
                    _form.SendInputNotFired();

                    //backup
                    if (_form.cur_sequence == 0 && _form.prev_sequence == 0 && ClipObject.getClipboardString() != null)
                    {
           
                        _form._diagnostics.ClearRichTextBoxBackup();
                        _form._diagnostics.setRichTextBoxBackupText(ClipObject.getClipboardString());
                        _form._diagnostics.setLastActionLabel("Last Backup Action: Unicode Text");

          
                        SiAuto.Main.LogMessage("backupTextAfterFirstRun");
                        SiAuto.Main.LogMessage("Create Backup (UNICODE) for sequence:{0} with: {1}", _form.cur_sequence, _form._diagnostics.getRichTextBoxBackupText());
                    }

                    // Example: with prev_sequence 3 and cur_sequence 4, prev_sequence becomes 4
                    // and the text is backed up. A second call with both at 4 takes no backup.
                    // With both at 0 the block above has already backed up, and this one is
                    // skipped.
                    if (_form.cur_sequence != _form.prev_sequence)
                    {
                        // prev_sequence advances even when the string is null, so that sequence
                        // counts as handled without a backup.
                        _form.prev_sequence = _form.cur_sequence;
                        if (ClipObject.getClipboardString() != null)
                        {
                            _form._diagnostics.ClearRichTextBoxBackup();
                            _form._diagnostics.setRichTextBoxBackupText(ClipObject.getClipboardString());
                            _form._diagnostics.setLastActionLabel("Last Backup Action: Unicode Text");

              
                            SiAuto.Main.LogMessage("Create Backup (UNICODE) for sequence:{0} with: {1}", _form.cur_sequence, _form._diagnostics.getRichTextBoxBackupText());
                       
                        }
                    }
                    //backup
                }
                else
                {
                    // Outside the IsVista branch, every text change seen while the flag is clear
                    // replaces the backup.
                    _form.SendInputNotFired();

                    if (ClipObject.getClipboardString() != null)
                    {
                        _form._diagnostics.ClearRichTextBoxBackup();
                        _form._diagnostics.setRichTextBoxBackupText(ClipObject.getClipboardString());
                        _form._diagnostics.setLastActionLabel("Last Backup Action: Unicode Text");

         
                        SiAuto.Main.LogMessage("Create Backup (Unicode) with: {0}", _form._diagnostics.getRichTextBoxBackupText());
                   
                    }
                }
            }
            else if (ClipObject.getDataformat() == DataFormats.Text)
            {
                // Same capture and restore flow as the UnicodeText branch, except that only the
                // text backup is considered and it is restored as DataFormats.Text.
                if (_form.sendinputfired)
                {
                    _form.SendInputNotFired();
                    
                    _form._diagnostics.ClearRichTextBoxCapture();
                    _form._diagnostics.setRichTextBoxCaptureText(ClipObject.getClipboardString());
                    if (ClipObject.getClipboardString() != null)
                    {
                        _form.setClipboardCapture(_form._diagnostics.getRichTextBoxCaptureText());
                        
                        if (!String.IsNullOrEmpty(_form._diagnostics.getRichTextBoxBackupText()))
                        {
                            SiAuto.Main.LogString(Level.Verbose , "Restoring BACKUP FROM RichTextBox.Text FIELD IN DataFormats.Text", String.Empty);
                            _form.myClipMonitor3.SetClipboardData(DataFormats.Text, _form._diagnostics.RichTextBoxBackup );
                        }

                        SiAuto.Main.LogInt(Level.Verbose,  "Start the thread (Text) that will send the selected text for client ID: {0}", FormWithTreeControl.getClientList()[clientNr].getClientID());
                        if (runSendTextWorker != null)
                        {
                            runSendTextWorker(this, new runSendTextWorkerArgs(clientNr));
                        }
                    }
                    else
                    {
                        SiAuto.Main.LogMessage("Send Input was fired but clipcapture is null!");
                    }
                }
                else if (HelperFunctions.IsVista())
                {
                    // Same sequence-gated backup as the UnicodeText IsVista branch, labelled as
                    // Text.
                    _form.SendInputNotFired();
                    //backup
                    if (_form.cur_sequence == 0 && _form.prev_sequence == 0 && ClipObject.getClipboardString() != null)
                    {
                        _form._diagnostics.ClearRichTextBoxBackup();
                        _form._diagnostics.setRichTextBoxBackupText(ClipObject.getClipboardString());
                        _form._diagnostics.setLastActionLabel("Last Backup Action: Text");

      
                        SiAuto.Main.LogMessage("backupTextAfterFirstRun");
                        SiAuto.Main.LogMessage("Create Backup (Text) for sequence:{0} with: {1}", _form.cur_sequence, _form._diagnostics.getRichTextBoxBackupText());
                   
                    }

                    if (_form.cur_sequence != _form.prev_sequence)
                    {
                        _form.prev_sequence = _form.cur_sequence;
                        if (ClipObject.getClipboardString() != null)
                        {
                            _form._diagnostics.ClearRichTextBoxBackup();
                            _form._diagnostics.setRichTextBoxBackupText(ClipObject.getClipboardString());
                            _form._diagnostics.setLastActionLabel("Last Backup Action: Text");


                            SiAuto.Main.LogMessage("Create Backup (Text) for sequence:{0} with: {1}", _form.cur_sequence, _form._diagnostics.getRichTextBoxBackupText());
                        
                        }
                    }
                    //backup
                }
                else
                {
                    _form.SendInputNotFired();

                    if (ClipObject.getClipboardString() != null)
                    {
                        _form._diagnostics.ClearRichTextBoxBackup();
                        _form._diagnostics.setRichTextBoxBackupText(ClipObject.getClipboardString());
                        _form._diagnostics.setLastActionLabel("Last Backup Action: Text");

            
                        SiAuto.Main.LogMessage("Create Backup (Text) with: {0}", _form._diagnostics.getRichTextBoxBackupText());
                   
                    }
                }
            }
            else
            {
                // Any other format, or a format cleared to null by GetFromClipboard, only resets
                // the flag. No capture or backup is taken.
                _form.SendInputNotFired();
            }
        }

        /// <summary>
        /// Writes the backup box's Text, or its Rtf for DataFormats.Rtf, onto the clipboard. Errors
        /// are logged, not rethrown, so the caller carries on regardless.
        /// </summary>
        private void SetClipboardData(string dataformat, RichTextBox rTextBox)
        {
            try
            {
                SiAuto.Main.LogMessage("SetClipboardData");
                // A dataformat other than these three writes nothing and returns without error.
                if (dataformat == DataFormats.UnicodeText)
                {
                    IDataObject iData = new DataObject();
                    SiAuto.Main.LogMessage("Restoring the backup string to the clipboard (DataFormats.UnicodeText):{0}", rTextBox.Text);
                    iData.SetData(DataFormats.UnicodeText, rTextBox.Text);
                    // Passing true keeps the data on the clipboard after the application exits.
                    Clipboard.SetDataObject(iData, true);
                }
                else if (dataformat == DataFormats.Text)
                {
                    IDataObject iData = new DataObject();
                    SiAuto.Main.LogMessage("Restoring the backup string to the clipboard (DataFormats.Text):{0}", rTextBox.Text);
                    iData.SetData(DataFormats.Text, rTextBox.Text);
                    Clipboard.SetDataObject(iData, true);
                }
                else if (dataformat == DataFormats.Rtf)
                {
                    IDataObject iData = new DataObject();
                    // Uses the box's Rtf rather than its Text, so the RTF backup keeps its
                    // formatting.
                    iData.SetData(DataFormats.Rtf, rTextBox.Rtf);
                    Clipboard.SetDataObject(iData, true);
                }

            }
            catch (Exception e)
            {
                //Get the title of the window that has the clipboard opened for us.
                string RemoteClipboardWindowsCaption = Win32.NativeMethods.GetOpenClipboardWindowText();
                SiAuto.Main.LogMessage("Get Window Text of process that has clipboard Locked:{0}", RemoteClipboardWindowsCaption);
                SiAuto.Main.LogException(e);
            }

        }



        #region TEST
        /// <summary>
        /// Serializes a new ClipObject. All its fields are static, and BinaryFormatter does not
        /// write static fields, so this exercises only the [Serializable] marking.
        /// </summary>
        private static void isSerializableTest()
        {
            IsSerializable(new ClipObject());
        }

        //Used to test if the object that's in the clipboard is serializable
        private static Boolean IsSerializable(Object obj)
        {
            // Serializes into a throwaway memory stream. Success returns true; any exception is
            // shown in a message box and returns false.
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter =
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                try
                {
                    formatter.Serialize(stream, obj);
                    return true;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Your object cannot be serialized. The reason is: " + e.ToString());
                    return false;
                }
            }
        }

        #endregion

    }

        #region TEST
        /// <summary>
        /// All state is static, so there is one clipboard cache per process, shared by every
        /// clipMonitor3 and every other caller.
        /// </summary>
        [Serializable()]
        public class ClipObject
        {
            //Storage for properties
            private static String clipboardString;
            private static String dataformat;
            /// <summary>
            /// Set true only when a data object comes back with no formats, and false when it has
            /// any. A null data object or an exception leaves it as it was.
            /// </summary>
            private static Boolean dataObjNull;

            public static bool NullProperty
            {
                get { return dataObjNull; }
            }




            /// <summary>
            /// Clipboard access needs an STA thread. On any exception the cached string and format
            /// are cleared; on a null data object they, and the null flag, keep their previous
            /// values.
            /// </summary>
            public static void GetFromClipboard()
            {

                try
                {
                    IDataObject dataObj = null;
                    dataObj = Clipboard.GetDataObject();      //THIS CAN THROW EXCEPTIONS    
     
                    if (dataObj == null)
                    {

                        Gurock.SmartInspect.SiAuto.Main.LogMessage("dataObj is null");
                    }
                    if (dataObj != null)
                    {
                        // GetFormats(false) lists only the formats stored natively, not those
                        // obtainable by conversion.
                        String[] formats = dataObj.GetFormats(false);
                        if (formats.Length == 0)
                        {
                        
                            Gurock.SmartInspect.SiAuto.Main.LogInt(Level.Verbose, "Formats available", formats.Length);
                            dataObjNull = true;
                        }
                        else
                        {

                            dataObjNull = false;
                            // UnicodeText is preferred. Plain Text is used only when no Unicode
                            // text is present.
                            if (dataObj.GetDataPresent(DataFormats.UnicodeText) == true)
                            {
                                // If GetData returns null, ToString throws NullReferenceException,
                                // which is caught below and clears the cache.
                                setClipboardString(dataObj.GetData(DataFormats.UnicodeText).ToString());
                                Gurock.SmartInspect.SiAuto.Main.LogString(Level.Verbose, "DataPresent", DataFormats.UnicodeText);
                                setDataFormat(DataFormats.UnicodeText);
                            }
                            else if (dataObj.GetDataPresent(DataFormats.Text) == true)
                            {
                                setClipboardString(dataObj.GetData(DataFormats.Text).ToString());
                                Gurock.SmartInspect.SiAuto.Main.LogString(Level.Verbose, "DataPresent", DataFormats.Text);
                                setDataFormat(DataFormats.Text);
                            }
                            else
                            {
                                // Formats exist but none of them is text, so the string and format
                                // are cleared and GetClipboardData falls through to its last
                                // branch.
                                Gurock.SmartInspect.SiAuto.Main.LogMessage("DataPresent No recognisable/Supported format present");
                                setClipboardString(null);
                                setDataFormat(null);
                            }
                        }
                    }
                }
                catch (NullReferenceException ne)
                {
                    setClipboardString(null);
                    setDataFormat(null);
                    SiAuto.Main.LogException(ne);
                }
                catch (System.Runtime.InteropServices.ExternalException ee)
                {
                    setClipboardString(null);
                    setDataFormat(null);
                    string RemoteClipboardWindowsCaption = Win32.NativeMethods.GetOpenClipboardWindowText();
                    SiAuto.Main.LogMessage("Get Window Text of process that has clipboard Locked:{0}", RemoteClipboardWindowsCaption);
                    SiAuto.Main.LogException(ee);
                }
                catch (Exception e)
                {
                    setClipboardString(null);
                    setDataFormat(null);
                    //Get the title of the window that has the clipboard opened for us.
                    string RemoteClipboardWindowsCaption = Win32.NativeMethods.GetOpenClipboardWindowText();
                    SiAuto.Main.LogMessage("Get Window Text of process that has clipboard Locked:{0}", RemoteClipboardWindowsCaption);
                    SiAuto.Main.LogException(e);

                }

            }

            /// <summary>
            /// Setter and getter pairs for the shared static cache. GetClipboardData also calls the
            /// setters directly to clear it.
            /// </summary>
            public static void setClipboardString(String clipstring)
            {
                clipboardString = clipstring;
            }
            public static String getClipboardString()
            {
                return clipboardString;
            }
            public static void setDataFormat(String dataf)
            {
                dataformat = dataf;
            }
            public static String getDataformat()
            {
                return dataformat;
            }

        }
        #endregion
}
