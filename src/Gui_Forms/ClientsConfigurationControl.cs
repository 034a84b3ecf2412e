/*
 * Keeps six call-handling options (key, Alt and mouse interception, the intercept toggle, delayed
 * key sending and its delay) in step between the controls laid out in the designer part and
 * Properties.Settings.Default. On construction each option is read from settings into a static
 * field and then pushed into its control. After that, every change event writes the control's
 * state back through a setter that updates the field and saves the settings at once. The handlers
 * are wired before loading, so pushing a loaded value that differs from the control's default
 * fires its handler and saves again. The send-key-after option also decides whether the delay box
 * and the intercept toggle can be used.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Gurock.SmartInspect;
using MouseKeyboardActivityMonitor;


namespace DesktopDialing.Gui_Forms
{
    /// <summary>
    /// Event data carrying one integer, fixed when the object is constructed.
    /// </summary>
    public class IdentifierArgs : EventArgs
    {
        public IdentifierArgs(int value)
        {
            identifier = value;
        }

        public int identifier { get; private set; }
    }

    public partial class ClientsConfigurationControl : UserControl
    {
        /// <summary>
        /// Static, so every instance of this control shares one copy of each option; each field
        /// mirrors the same-named entry of Properties.Settings.Default once its get or set method
        /// has run.
        /// </summary>
        private static bool InterceptKey;
        private static bool InterceptMouse;
        private static bool KeyToggle;
        private static bool SendKeyAfter;
        /// <summary>
        /// Delay in milliseconds; the delay box has a maximum of 2000 and the default minimum of 0,
        /// so the UI can only produce values in 0..2000.
        /// </summary>
        private static Int32 KeyAfterDelay;
        private static bool InterceptAlt;
        private static bool debugMode;


        /// <summary>
        /// Each get method copies one stored setting into its static field without touching the
        /// control; the matching update method is what shows it.
        /// </summary>
        private static void getInterceptKey()
        {
            InterceptKey = Properties.Settings.Default.InterceptKey;
        }

        /// <summary>
        /// Each set method updates the field, writes the setting and calls Save, so every single
        /// change is persisted immediately.
        /// </summary>
        private static void setInterceptKey(bool value)
        {
            InterceptKey = value;
            Properties.Settings.Default.InterceptKey = InterceptKey;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Setting Checked raises CheckedChanged only when the value differs, so this may call back
        /// into the handler and therefore into setInterceptKey.
        /// </summary>
        private void updateTheCheckBoxInterceptKey(bool value)
        {
            checkBoxInterceptKey.Checked = value;
        }

        private static void getInterceptMouse()
        {
            InterceptMouse = Properties.Settings.Default.InterceptMouse;
        }

        private static void setInterceptMouse(bool value)
        {
            InterceptMouse = value;
            Properties.Settings.Default.InterceptMouse = InterceptMouse;
            Properties.Settings.Default.Save();
        }

        private void updateTheCheckBoxInterceptMouse(bool value)
        {
            checkBoxInterceptMouse.Checked = value;
        }

        private static void getKeyToggle()
        {
            KeyToggle = Properties.Settings.Default.KeyToggle;
        }

        private static void setKeyToggle(bool value)
        {
            KeyToggle = value;
            Properties.Settings.Default.KeyToggle = KeyToggle;
            Properties.Settings.Default.Save();
        }

        private void updateTheCheckBoxKeyToggle(bool value)
        {
            checkBoxKeyToggle.Checked = value;
        }

        private static void getSendKeyAfter()
        {
            SendKeyAfter = Properties.Settings.Default.SendKeyAfter;
        }

        private static void setSendKeyAfter(bool value)
        {
            SendKeyAfter = value;
            Properties.Settings.Default.SendKeyAfter = SendKeyAfter;
            Properties.Settings.Default.Save();
        }

        private void updateTheCheckBoxSendKeyAfter(bool value)
        {
            checkBoxSendKeyAfter.Checked = value;
        }

        private static void getKeyAfterDelay()
        {
            KeyAfterDelay = Properties.Settings.Default.KeyAfterDelay;
        }

        private static void setKeyAfterDelay(Int32 value)
        {
            KeyAfterDelay = value;
            Properties.Settings.Default.KeyAfterDelay = KeyAfterDelay;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// The stored delay must lie within the box's 0..2000 range, because NumericUpDown throws
        /// ArgumentOutOfRangeException for a value outside it. A differing value raises
        /// ValueChanged, which writes it straight back to settings.
        /// </summary>
        private void updateTheKeyAfterDelayNumeric(Int32 value)
        {
            numericUpDownDelay.Value = value;
        }

        private static void getInterceptAlt()
        {
            InterceptAlt = Properties.Settings.Default.InterceptAlt;
        }

        private static void setInterceptAlt(bool value)
        {
            InterceptAlt = value;
            Properties.Settings.Default.InterceptAlt = InterceptAlt;
            Properties.Settings.Default.Save();
        }

        private void updateTheCheckBoxInterceptAlt(bool value)
        {
            checkBoxInterceptAlt.Checked = value;
        }





        /// <summary>
        /// InitializeComponent must run first: it creates the controls the update methods write to
        /// and wires the change handlers that loading may trigger.
        /// </summary>
        public ClientsConfigurationControl()
        {
            SiAuto.Main.LogSeparator(Level.Debug);
            SiAuto.Main.LogMessage("Clients Configuration ctor");
            SiAuto.Main.LogSeparator(Level.Debug);
            SiAuto.Main.EnterMethod(this, "ClientsConfigurationControl Constructor");
            try
            {
                InitializeComponent();
                LoadDefaultSettings();
            }
            finally { SiAuto.Main.LeaveMethod(this, "ClientsConfigurationControl Constructor"); }


        }


        private void checkArgs()
        {
            SiAuto.Main.EnterMethod(this, "checkArgs");
            try
            {
                string[] args = Environment.GetCommandLineArgs();
                if (args.Length > 1)
                {
                    if ((args[1]) == "/debug")
                    {
                        debugMode = true;
                    }
                }
                else
                {
                    debugMode = false;
                }
                
            }
            finally { SiAuto.Main.LogBool("debugMode", debugMode); SiAuto.Main.LeaveMethod(this, "checkArgs"); }


        }

        /// <summary>
        /// Loads the options pairwise, reading each setting and then pushing it into its control.
        /// The order matters because KeyToggle is loaded before SendKeyAfter. If SendKeyAfter is
        /// stored true, checking it fires its handler, which unchecks the toggle and persists
        /// KeyToggle as false. For example, stored KeyToggle true and SendKeyAfter true ends with
        /// the toggle unchecked and disabled.
        /// </summary>
        public void LoadDefaultSettings()
        {
            SiAuto.Main.EnterMethod(this, "LoadDefaultSettings");
            try
            {
                getInterceptKey();
                updateTheCheckBoxInterceptKey(InterceptKey);
                getInterceptAlt();
                updateTheCheckBoxInterceptAlt(InterceptAlt);
                getInterceptMouse();
                updateTheCheckBoxInterceptMouse(InterceptMouse);
                getKeyToggle();
                updateTheCheckBoxKeyToggle(KeyToggle);
                getSendKeyAfter();
                // If SendKeyAfter is stored false, the checkbox is already unchecked, so no event
                // fires and the delay box and toggle keep the enabled state set in the designer.
                updateTheCheckBoxSendKeyAfter(SendKeyAfter);
                getKeyAfterDelay();
                updateTheKeyAfterDelayNumeric(KeyAfterDelay);
            }
            finally { SiAuto.Main.LeaveMethod(this, "LoadDefaultSettings"); }




        }

        private void OverrideSettings()
        {
            SiAuto.Main.EnterMethod(this, "OverrideSettings");
            try
            {
                checkBoxInterceptKey.Checked = true;
                checkBoxInterceptAlt.Checked = true;
                checkBoxKeyToggle.Checked = false;
                checkBoxSendKeyAfter.Checked = true;
                checkBoxInterceptMouse.Checked = true;
                numericUpDownDelay.Value = 400;

            }
            finally
            {
                SiAuto.Main.LogBool("Intercept Key Enabled", checkBoxInterceptKey.Checked);
                SiAuto.Main.LogBool("Intercept Alt Enabled", checkBoxInterceptAlt.Checked);
                SiAuto.Main.LogBool("Key Toggle Enabled", checkBoxKeyToggle.Checked);
                SiAuto.Main.LogBool("Send Key After Enabled", checkBoxSendKeyAfter.Checked);
                SiAuto.Main.LogString("Send Key After Delay", numericUpDownDelay.Value.ToString());
                SiAuto.Main.LogBool("Intercept Mouse Enabled", checkBoxInterceptMouse.Checked);
                SiAuto.Main.LeaveMethod(this, "OverrideSettings");
            }

        }

        /// <summary>
        /// Convert.ToInt32 rounds the decimal Value, which is already whole because the box uses
        /// its default of zero decimal places, so 400 stays 400. Logging sits in finally so the
        /// value is recorded even if saving throws.
        /// </summary>
        private void numericUpDownDelay_ValueChanged(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod(this, "numericUpDownDelay_ValueChanged");
            try
            {
                setKeyAfterDelay(Convert.ToInt32(numericUpDownDelay.Value));
            }
            finally { SiAuto.Main.LogInt(Level.Debug, "numericUpDownDelay.Value", Convert.ToInt32(numericUpDownDelay.Value)); SiAuto.Main.LeaveMethod(this, "numericUpDownDelay_ValueChanged"); }
        }

        /// <summary>
        /// Writes the checkbox state straight through to the setting, and the two branches differ
        /// only in the value passed. The mouse, toggle and Alt handlers below follow the same
        /// pattern.
        /// </summary>
        private void checkBoxInterceptKey_CheckedChanged(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod(this, "checkBoxInterceptKey_CheckedChanged");
            try
            {
                if (checkBoxInterceptKey.Checked)
                {
                    setInterceptKey(true);
                }
                else
                {
                    setInterceptKey(false);
                }
            }
            finally { SiAuto.Main.LogBool(Level.Debug, "InterceptKey", checkBoxInterceptKey.Checked); SiAuto.Main.LeaveMethod(this, "checkBoxInterceptKey_CheckedChanged"); }
        }

        /// <summary>
        /// Besides persisting the option, this keeps the dependent controls consistent. The delay
        /// box is usable only while delayed sending is on, and the intercept toggle is forced off
        /// and locked while it is on.
        /// </summary>
        private void checkBoxSendKeyAfter_CheckedChanged(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod(this, "checkBoxSendKeyAfter_CheckedChanged");
            try
            {
                if (checkBoxSendKeyAfter.Checked)
                {
                    setSendKeyAfter(true);
                    numericUpDownDelay.Enabled = true;
                    /// because send keys after does not work with intercept toggle yet
                    updateTheCheckBoxKeyToggle(false);
                    checkBoxKeyToggle.Enabled = false;

                }
                else
                {
                    setSendKeyAfter(false);
                    numericUpDownDelay.Enabled = false;
                    // Re-enables the toggle but leaves it unchecked; whatever state it had before
                    // is not restored.
                    checkBoxKeyToggle.Enabled = true;

                }
            }
            finally { SiAuto.Main.LogBool(Level.Debug, "SendKeyAfter", checkBoxSendKeyAfter.Checked); SiAuto.Main.LeaveMethod(this, "checkBoxSendKeyAfter_CheckedChanged"); }
        }

        private void checkBoxInterceptMouse_CheckedChanged(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod(this, "checkBoxInterceptMouse_CheckedChanged");
            try
            {
                if (checkBoxInterceptMouse.Checked)
                {
                    setInterceptMouse(true);
                }
                else
                {
                    setInterceptMouse(false);
                }
            }
            finally { SiAuto.Main.LogBool(Level.Debug, "InterceptMouse", checkBoxInterceptMouse.Checked); SiAuto.Main.LeaveMethod(this, "checkBoxInterceptMouse_CheckedChanged"); }



        }

        private void checkBoxKeyToggle_CheckedChanged(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod(this, "checkBoxKeyToggle_CheckedChanged");
            try
            {
                if (checkBoxKeyToggle.Checked)
                {
                    setKeyToggle(true);
                }
                else
                {
                    setKeyToggle(false);
                }
            }
            finally { SiAuto.Main.LogBool(Level.Debug, "KeyToggle", checkBoxKeyToggle.Checked); SiAuto.Main.LeaveMethod(this, "checkBoxKeyToggle_CheckedChanged"); }

        }

        /// <summary>
        /// As with the other handlers, the finally block logs the checkbox state, which matches the
        /// saved value unless Save threw.
        /// </summary>
        private void checkBoxInterceptAlt_CheckedChanged(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod(this, "checkBoxInterceptAlt_CheckedChanged");
            try
            {
                if (checkBoxInterceptAlt.Checked)
                {
                    setInterceptAlt(true);
                }
                else
                {
                    setInterceptAlt(false);
                }
            }
            finally { SiAuto.Main.LogBool(Level.Debug, "InterceptAlt", checkBoxInterceptAlt.Checked); SiAuto.Main.LeaveMethod(this, "checkBoxInterceptAlt_CheckedChanged"); }
        }

    }
}
