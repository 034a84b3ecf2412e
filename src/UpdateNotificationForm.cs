/*
 * Shows an update notice and leaves all update work to its owner, which receives each button click
 * as a public event with this form as sender and null event data. The owner sets the texts through
 * the Update methods and places the form with ReallyCenterToScreen. The user cannot close it from
 * its frame.
 */
namespace DesktopDialing
{
    using System.Drawing;
    using System.Windows.Forms;
    using Gurock.SmartInspect;

    public partial class UpdateNotificationForm : Form
    {
        /// <summary>
        /// Must be set to true before calling Close, because Close reports CloseReason.UserClosing
        /// and would otherwise be cancelled by the FormClosing handler.
        /// </summary>
        public bool reallyclose = false;

        public UpdateNotificationForm()
        {
            InitializeComponent();
            this.ControlBox = false;            // no buttons in upper left or right
            
        }

        public event System.EventHandler ondownloadInstallbutton_ClickEvent;
        public event System.EventHandler cancelUpdatebutton_ClickEvent;

        public FlatStyle FlatStyleDownloadButton
        {
            get { return downloadInstallbutton.FlatStyle; }
            set { downloadInstallbutton.FlatStyle = value; }
        }

        public System.IntPtr HandleDownloadButton
        {
            get { return downloadInstallbutton.Handle; }
        }

        /// <summary>
        /// Replaces the whole text, so the caller must pass text with the designer's {0}
        /// placeholder already filled in.
        /// </summary>
        public void UpdateAvailableLabel(string text, Color color)
        {
            AvailableLabel.Text = text;
            AvailableLabel.ForeColor = color;
        }

        public void UpdateStaticContentLabel(string text, Color color)
        {
            staticContentLabel.Text = text;
            staticContentLabel.ForeColor = color;
        }

        public void UpdateDownloadInstallbutton(string text)
        {
            downloadInstallbutton.Text = text;
        }
        private void downloadInstallbutton_Click(object sender, System.EventArgs e)
        {
            SiAuto.Main.EnterMethod(this, "UpdateNotification Form downloadInstallbutton_Click");

            try
            {
                if (ondownloadInstallbutton_ClickEvent != null)
                {
                    // Passes null instead of EventArgs, so subscribers must not read e.
                    ondownloadInstallbutton_ClickEvent(this, null);
                }
            }

            finally
            {
               
                SiAuto.Main.LeaveMethod(this, "UpdateNotification Form downloadInstallbutton_Click");
            }

        }

        private void cancelUpdatebutton_Click(object sender, System.EventArgs e)
        {
            SiAuto.Main.EnterMethod(this, "UpdateNotification Form cancelUpdatebutton_Click");

            try
            {
                if (cancelUpdatebutton_ClickEvent != null)
                {
                    cancelUpdatebutton_ClickEvent(this, null);
                }
            }

            finally
            {
                SiAuto.Main.LeaveMethod(this, "UpdateNotification Form cancelUpdatebutton_Click");
	
				SiAuto.Main.LogSeparator(Level.Verbose);
            }
        }

        // http://stackoverflow.com/questions/3032807/why-is-form-centertoscreen-placing-my-form-at-the-edge-of-the-screen
        public void ReallyCenterToScreen()
        {
            Rectangle screen = Screen.FromControl(this).WorkingArea;
            // Centers in the working area but never above or left of it: on a 1920-wide area at X
            // 0, a 344-wide form gets X 788, while a form wider than the area gets a negative
            // value that Math.Max clamps to 0.
            Location = new Point()
            {
                X = System.Math.Max(screen.X, screen.X + (screen.Width - this.Width) / 2),
                Y = System.Math.Max(screen.Y, screen.Y + (screen.Height - this.Height) / 2)
            };
        }

 		protected virtual void ThreadSafe(MethodInvoker method)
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

        private void UpdateNotificationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing && !reallyclose)
            {
                e.Cancel = true;
            }
        }
    }
}
