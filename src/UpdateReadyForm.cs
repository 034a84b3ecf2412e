/*
 * Tells the user a downloaded update is ready and offers one button to close the program and run
 * the installer. The click is re-raised as installCloseButton_ClickEvent and every close attempt
 * as formClosedEvent, both with null event data, so the owner does the actual work. On load the
 * button is switched to the system flat style and, when HelperFunctions.IsVista() returns true,
 * sent BCM_SETSHIELD through a native SendMessage call.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DesktopDialing.Win32;
using Microsoft.Win32;
using Gurock.SmartInspect;

namespace DesktopDialing
{
    public partial class UpdateReadyForm : Form
    {
        // http://stackoverflow.com/questions/2362363/is-there-a-net-equivalent-of-bcm-setshield
        int BCM_SETSHIELD = 0x160C;

        public UpdateReadyForm()
        {
            InitializeComponent();
           

        }
        // http://stackoverflow.com/questions/3032807/why-is-form-centertoscreen-placing-my-form-at-the-edge-of-the-screen
        public void ReallyCenterToScreen()
        {
            // Uses the same centering as the notification form, clamped so the form never starts
            // above or left of the working area.
            Rectangle screen = Screen.FromControl(this).WorkingArea;
            Location = new Point()
            {
                X = System.Math.Max(screen.X, screen.X + (screen.Width - this.Width) / 2),
                Y = System.Math.Max(screen.Y, screen.Y + (screen.Height - this.Height) / 2)
            };
        }

        /// <summary>
        /// Invoke blocks the calling thread until the UI thread has run the method; this version is
        /// public, so the owner can call it from worker threads.
        /// </summary>
        public virtual void ThreadSafe(MethodInvoker method)
        {
            if (InvokeRequired)
            {
                Invoke(method);
            }

            else
            {
                method();
            }
        }

        public event System.EventHandler installCloseButton_ClickEvent;
        private void installCloseButton_Click(object sender, System.EventArgs e)
        {
            SiAuto.Main.EnterMethod(this, "UpdateReady Form installCloseButton_Click");

			try
            {
                if (installCloseButton_ClickEvent != null)
                {
                     installCloseButton_ClickEvent(this, null); 
                }
            }

            finally
            {
               SiAuto.Main.LeaveMethod(this, "UpdateReady Form installCloseButton_Click");
	           
            }
        }

        public void UpdateStaticContentLabel(string text, Color color)
        {
            staticContentLabel.Text = text;
            staticContentLabel.ForeColor = color;
        }

        public event System.EventHandler formClosedEvent;
        private void UpdateReadyForm_FormClosing(object sender, FormClosingEventArgs e)
        {
           SiAuto.Main.EnterMethod(this, "UpdateReady Form UpdateReadyForm_FormClosing");

            // Raised on every close attempt, whatever the reason, before the form closes; the
            // close itself is never cancelled here.
            if (formClosedEvent != null)
            {
                formClosedEvent(this, null);
            }
            SiAuto.Main.LeaveMethod(this, "UpdateReady Form UpdateReadyForm_FormClosing");
        }

        private void UpdateReadyForm_Load(object sender, System.EventArgs e)
        {

            this.installCloseButton.FlatStyle = FlatStyle.System;   // needed to make the MS UAC support work

            // On other systems the button keeps the system style but gets no message.
            if (HelperFunctions.IsVista())
            {
                // http://stackoverflow.com/questions/3952412/make-uac-shield-icon-appear-on-a-button
                NativeMethods.SendMessage(installCloseButton.Handle, BCM_SETSHIELD, IntPtr.Zero, new IntPtr(1));
            }

        }

        }
}
