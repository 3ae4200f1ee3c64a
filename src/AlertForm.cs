/*
 * Loading dialog with no control box, so the Cancel button is the only way the user can react.
 * That button does not close the form: it raises Canceled, and the owner must stop the work and
 * close the dialog. The properties pass values straight through to the label and progress bar, so
 * the owner must set them from the UI thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalreNor
{
    /// <summary>
    /// Progress window shown while an archive or a folder is loaded.
    /// </summary>
    public class AlertForm : Form
    {
        private Label lblStatus;
        private Label lblMessage;
        private Label lblPercent;
        private ProgressBar progressBar;
        private Button btnCancel;

        /// <summary>
        /// The only notification from this form. With no subscriber, clicking Cancel does nothing.
        /// </summary>
        public event EventHandler<EventArgs> Canceled;

        public AlertForm()
        {
            lblMessage = new Label();
            lblStatus = new Label();
            lblPercent = new Label();
            progressBar = new ProgressBar();
            btnCancel = new Button();
            lblMessage.Location = new Point(12, 9);
            lblMessage.Size = new Size(360, 20);
            lblMessage.Text = "Please wait...";
            lblStatus.Location = new Point(12, 32);
            lblStatus.Size = new Size(360, 20);
            lblStatus.AutoEllipsis = true;
            progressBar.Location = new Point(12, 58);
            progressBar.Size = new Size(310, 20);
            lblPercent.Location = new Point(328, 60);
            lblPercent.Size = new Size(44, 20);
            btnCancel.Location = new Point(297, 88);
            btnCancel.Size = new Size(75, 25);
            btnCancel.Text = "Cancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);
            ClientSize = new Size(384, 124);
            Controls.AddRange(new Control[] { lblMessage, lblStatus, progressBar, lblPercent, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // Without a control box there is no close button, which leaves Cancel as the user's
            // only action.
            ControlBox = false;
            ShowInTaskbar = false;
            Text = "Loading";
        }

        public string prStatus
        {
            get { return lblStatus.Text; }
            set { lblStatus.Text = value; }
        }

        public string Message
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }

        public string ProgressPercent
        {
            get { return lblPercent.Text; }
            // The setter appends "%" but the getter returns the text with it, so setting "40"
            // reads back "40%".
            set { lblPercent.Text = value + "%"; }
        }

        public int ProgressValue
        {
            get { return progressBar.Value; }
            // ProgressBar rejects values outside Minimum..Maximum (0..100 by default) with an
            // ArgumentOutOfRangeException.
            set { progressBar.Value = value; }
        }

        public ProgressBarStyle ProgressStyle
        {
            get { return progressBar.Style; }
            // Marquee style fits loads whose total is unknown. Value then has no visible effect.
            set { progressBar.Style = value; }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (Canceled != null)
            {
                Canceled(this, e);
            }
        }
    }
}
