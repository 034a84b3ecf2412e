/*
 * Download progress window. A close reported as UserClosing is blocked until reallyclose is set,
 * and the Cancel button only raises onCancelbutton_ClickEvent for its subscriber to act on.
 * Callers update the byte label and the 0–100 progress bar, and wrap calls from other threads in
 * ThreadSafe.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Gurock.SmartInspect;

namespace DesktopDialing
{
    public partial class DownloadUpdatesForm : Form
    {
        public bool reallyclose = false;
        public event EventHandler onCancelbutton_ClickEvent;

        public DownloadUpdatesForm()
        {
            InitializeComponent();
            // Hiding the control box removes the title-bar close button.
            ControlBox = false;
        }

        public void UpdateBytesLabel(String text, Color color)
        {
            bytesLabel.Text = text;
            bytesLabel.ForeColor = color;
        }

        public void initProgressBar()
        {
            myProgressBar.Minimum = 0;
            myProgressBar.Maximum = 100;
            myProgressBar.Value = 0;
        }

        /// <summary>
        /// After initProgressBar the value must lie within 0–100, or ProgressBar throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void updateProgressBarValue(int value)
        {
            myProgressBar.Value = value;
        }

        public void ReallyCenterToScreen()
        {
            Rectangle screen = Screen.FromControl(this).WorkingArea;
            // Math.Max keeps the top-left corner inside the working area when the form is larger
            // than it. Example: a 344-wide form on a 1024-wide area at X 0 gets x = 340.
            int x = Math.Max(screen.X, screen.X + (screen.Width - Width) / 2);
            int y = Math.Max(screen.Y, screen.Y + (screen.Height - Height) / 2);
            Location = new Point(x, y);
        }

        #region " ThreadSafe "

        public virtual void ThreadSafe(MethodInvoker method)
        {
            if (InvokeRequired)
            {
                // Invoke runs the delegate on the UI thread and blocks until it finishes.
                Invoke(method);
            }
            else
            {
                method();
            }
        }
        #endregion       

        private void cancelButton_Click(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod(this, "DownloadUpdate Form cancelButton_Click");
            try {
                if (onCancelbutton_ClickEvent != null)
                {
                    onCancelbutton_ClickEvent(this, null);
                }

            } finally {
                SiAuto.Main.LeaveMethod(this, "DownloadUpdate Form cancelButton_Click");
            }
        }

        private void DownloadUpdatesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Close() called from code also reports UserClosing, so reallyclose must be set first
            // or the close is cancelled.
            if (e.CloseReason == CloseReason.UserClosing && !this.reallyclose)
            {
                e.Cancel = true;
            }
        }
    }
}
