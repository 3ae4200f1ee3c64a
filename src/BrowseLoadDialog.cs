/*
 * Modal picker for an .olm archive path. The user types the path or browses for it. OK closes the
 * dialog only when the path names an existing file. After the dialog closes, the caller reads
 * CancelProcess to see whether to go on, and OLMFilePath for the chosen file. CancelProcess starts
 * true, so any close other than a validated OK counts as cancelled.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace GalreNor
{
    /// <summary>
    /// Asks for the .olm file to open.
    /// </summary>
    public class BrowseLoadDialog : Form
    {
        private TextBox txtPath;
        private Button btnBrowse;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Left true when the form is closed by the title bar, Escape or Cancel. Only a validated
        /// OK sets it to false.
        /// </summary>
        public bool CancelProcess = true;

        public string OLMFilePath
        {
            get { return txtPath.Text; }
            set { txtPath.Text = value; }
        }

        /// <summary>
        /// Recomputed on every read as a folder under the user's temp directory. Nothing here
        /// creates it.
        /// </summary>
        public string tempPath
        {
            get { return Path.Combine(Path.GetTempPath(), "GalreNor"); }
        }

        public BrowseLoadDialog()
        {
            Label lblPath = new Label();
            txtPath = new TextBox();
            btnBrowse = new Button();
            btnOK = new Button();
            btnCancel = new Button();
            lblPath.Location = new Point(12, 15);
            lblPath.Size = new Size(90, 20);
            lblPath.Text = "Outlook file:";
            txtPath.Location = new Point(105, 12);
            txtPath.Size = new Size(300, 20);
            btnBrowse.Location = new Point(411, 10);
            btnBrowse.Size = new Size(75, 25);
            btnBrowse.Text = "Browse";
            btnBrowse.Click += new EventHandler(btnBrowse_Click);
            btnOK.Location = new Point(330, 50);
            btnOK.Size = new Size(75, 25);
            btnOK.Text = "OK";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Location = new Point(411, 50);
            btnCancel.Size = new Size(75, 25);
            btnCancel.Text = "Cancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);
            ClientSize = new Size(498, 87);
            Controls.AddRange(new Control[] { lblPath, txtPath, btnBrowse, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Text = "Open Outlook File";
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // The filter only limits the browse dialog. A path typed into the box is not
                // checked for the .olm extension.
                dialog.Filter = "Outlook for Mac archive (*.olm)|*.olm";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtPath.Text = dialog.FileName;
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only existence is checked, so any existing file passes, whatever its type.
            if (string.IsNullOrEmpty(txtPath.Text) || !File.Exists(txtPath.Text))
            {
                MessageBox.Show(this, "Please select an existing Outlook for Mac (.olm) file.", Text);
                return;
            }
            // Cleared just before closing, so the caller sees false only after a successful check.
            CancelProcess = false;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            CancelProcess = true;
            Close();
        }
    }
}
