/*
 * Offers two buttons for switching clipboard monitoring on and off, but performs neither action
 * itself. Each click is relayed as an event to whatever subscribed, and the subscriber reports the
 * resulting registration state back through isMonitorRegisteredEvent_Handler. That handler enables
 * exactly one of the two buttons, so the user can only request the opposite of the current state.
 */
using System;
using System.Windows.Forms;
using System.Collections.Concurrent;
using Gurock.SmartInspect;

namespace DesktopDialing.Gui_Forms
{
    public partial class ClipboardControl : UserControl
    {
        /// <summary>
        /// Only builds the controls; both buttons start enabled until the first registration report
        /// arrives.
        /// </summary>
        public ClipboardControl()
        {
            SiAuto.Main.LogSeparator(Level.Debug);
            SiAuto.Main.LogMessage("ClipboardControl ctor");
            SiAuto.Main.LogSeparator(Level.Debug);
            SiAuto.Main.EnterMethod(this, "ClipboardControl constructor");
            try
            {
                InitializeComponent();
            }
            finally { SiAuto.Main.LeaveMethod(this, "ClipboardControl constructor"); }

        }

        public event EventHandler onEnableMonitorButton_Click;
        public event EventHandler onDisableMonitorButton_Click;

        private void EnableMonitorButton_Click(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod(this, "Notify Main Form - EnableMonitorButton_Click");
            try
            {
                // Raising the event with no subscribers would throw, hence the null check. The
                // EventArgs passed is null, so subscribers must not read it.
                if (onEnableMonitorButton_Click != null)
                {
                    onEnableMonitorButton_Click(this, null);
                }
            }
            finally { SiAuto.Main.LeaveMethod(this, "Notify Main Form - EnableMonitorButton_Click"); }
        }

        private void DisableMonitorButton_Click(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod(this, "Notify Main Form - DisableMonitorButton_Click");
            try
            {
                if (onDisableMonitorButton_Click != null)
                {
                    onDisableMonitorButton_Click(this, null);
                }
            }
            finally { SiAuto.Main.LeaveMethod(this, "Notify Main Form - DisableMonitorButton_Click"); }


        }

        /// <summary>
        /// Sets control properties directly, so it must be called on the thread that created the
        /// controls. e must not be null, because its value is read in both the body and the finally
        /// block.
        /// </summary>
        public void isMonitorRegisteredEvent_Handler(object sender, MonitorRegisteredArgs e)
        {
            SiAuto.Main.EnterMethod(this, "isMonitorRegisteredEvent_Handler");

            try
            {

                if (e.MonitorRegisteredValue == true)
                {
                    EnableMonitorButton.Enabled = false;
                    DisableMonitorButton.Enabled = true;
                }
                else
                {
                    EnableMonitorButton.Enabled = true;
                    DisableMonitorButton.Enabled = false;
                }
            }
            finally { SiAuto.Main.LogBool("Monitor Registered", e.MonitorRegisteredValue); SiAuto.Main.LeaveMethod(this, "isMonitorRegisteredEvent_Handler"); }

        }
    }
}
