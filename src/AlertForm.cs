/*
 * Progress dialog whose write-only properties each set one control. Its Cancel button only raises
 * Canceled and does not close the form, so the subscriber decides what to stop and when to close
 * the dialog.
 */
using System;
using System.Windows.Forms;

namespace GarnoTor
{
    public partial class AlertForm : Form
    {
        public event EventHandler<EventArgs> Canceled;

        public AlertForm()
        {
            InitializeComponent();
        }

        public string prStatus
        {
            set { labelStatus.Text = value; }
        }

        public string Message
        {
            set { labelMessage.Text = value; }
        }

        public string ProgressPercent
        {
            set { labelPercent.Text = value; }
        }

        public string trailMessage1
        {
            set { labelTrail.Text = value; }
        }

        public ProgressBarStyle ProgressStyle
        {
            set { progressBar1.Style = value; }
        }

        public int ProgressMaximumValue
        {
            set { progressBar1.Maximum = value; }
        }

        /// <summary>
        /// Must lie between the bar's Minimum and Maximum or ProgressBar throws, so set
        /// ProgressMaximumValue first.
        /// </summary>
        public int ProgressValue
        {
            set { progressBar1.Value = value; }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Copied to a local so that a handler removed between the null check and the call
            // cannot cause a null invocation.
            EventHandler<EventArgs> ea = Canceled;
            if (ea != null)
            {
                ea(this, e);
            }
        }
    }
}
