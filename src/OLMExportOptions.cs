/*
 * Save As dialog that writes the mails of the checked OLM folders as .eml files. Start reads the
 * tree check marks on the UI thread and passes the destination and the checked folders to a
 * BackgroundWorker. The worker builds an OlmExtractor over the shared file and folder lists and
 * the archive. For each folder it loads the message entries, converts each mail to a MapiMessage
 * and saves it. Progress travels as object[] {new maximum or null, status text}. The caller must
 * set the public properties before Start. Closing the form asks the worker to cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Olm;

namespace GalreNor
{
    /// <summary>
    /// Save As: the mails of the checked OLM folders written as .eml files under
    /// destination\store name\folder tree path\ (the sibling of GMailMigrator).
    /// </summary>
    public class OLMExportOptions : Form
    {
        public Lisense License { get; set; }
        public Product ProductInfo { get; set; }
        public List<OLMFolderInfo> olmfolderInfo { get; set; }
        public List<OLMFileInfo> olmfileInfo { get; set; }
        /// <summary>
        /// Handed to the extractor and used from the worker thread during the run.
        /// </summary>
        public SevenZip.SevenZipExtractor zipfile { get; set; }
        public string DestinationStoreName { get; set; }
        /// <summary>
        /// Must not be null, since DoWork calls ToLower on it.
        /// </summary>
        public string SoftwareAs { get; set; }
        /// <summary>
        /// The base directory given to the extractor.
        /// </summary>
        public string tempPath { get; set; }

        private GroupBox groupBox2;
        private Label label1;
        private TextBox txtDestination;
        private Button btnBrowse;
        private Button btnStart;
        private GroupBox groupBox1;
        private Label lblStatus;
        private ProgressBar progressBar1;
        private Button btnCancel;
        private BackgroundWorker worker;

        public OLMExportOptions()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Font font = new Font(Vartika.MineriaUI.Global.MyFontName, 10.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            groupBox2 = new GroupBox { Text = "Destination", Font = font, ForeColor = Color.Gray, Location = new Point(6, 6), Size = new Size(426, 110) };
            label1 = new Label { Text = "Save the checked folders' mails (.eml) in:", ForeColor = SystemColors.ControlText, Location = new Point(6, 24), Size = new Size(414, 20) };
            txtDestination = new TextBox { Name = "txtDestination", Location = new Point(9, 47), Size = new Size(300, 23) };
            btnBrowse = new Button { Name = "btnBrowse", Text = "Browse...", ForeColor = SystemColors.ControlText, Location = new Point(315, 45), Size = new Size(105, 27) };
            btnStart = new Button { Name = "btnStart", Text = "Start", BackColor = Color.Gray, ForeColor = Color.White, FlatStyle = FlatStyle.Flat, Location = new Point(301, 75), Size = new Size(119, 30) };
            groupBox2.Controls.AddRange(new Control[] { label1, txtDestination, btnBrowse, btnStart });

            groupBox1 = new GroupBox { Text = "Status", Font = font, ForeColor = Color.Gray, Location = new Point(6, 122), Size = new Size(426, 130) };
            lblStatus = new Label { Name = "lblStatus", Text = "Click start >>>", Location = new Point(6, 24), Size = new Size(414, 34) };
            progressBar1 = new ProgressBar { Name = "progressBar1", Location = new Point(6, 60), Size = new Size(414, 20) };
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", BackColor = Color.Gray, ForeColor = Color.White, FlatStyle = FlatStyle.Flat, Location = new Point(301, 86), Size = new Size(119, 37) };
            groupBox1.Controls.AddRange(new Control[] { lblStatus, progressBar1, btnCancel });

            worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            worker.DoWork += BGW_DoWork;
            worker.ProgressChanged += BGW_ProgressChanged;
            worker.RunWorkerCompleted += BGW_RunWorkerCompleted;
            btnBrowse.Click += btnBrowse_Click;
            btnStart.Click += btnStart_Click;
            btnCancel.Click += btnCancel_Click;

            Text = "Save As";
            Name = "OLMExportOptions";
            ClientSize = new Size(438, 258);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            FormClosing += OLMExportOptions_FormClosing;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = txtDestination.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtDestination.Text = dialog.SelectedPath;
                }
            }
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // Whitespace-only input counts as missing. The message title falls back to the form
            // caption when ProductInfo is unset.
            if (string.IsNullOrEmpty(txtDestination.Text.Trim()))
            {
                MessageBox.Show(this, "Destination folder missing!", ProductInfo != null ? ProductInfo.pd_title : Text);
                txtDestination.Focus();
                return;
            }
            // Guards against starting a second run while one is still active.
            if (worker.IsBusy)
            {
                return;
            }
            // the tree belongs to this (the UI) thread: read its check marks here
            List<OLMFolderInfo> checkedFolders = new List<OLMFolderInfo>();
            foreach (OLMFolderInfo objFOLDER in olmfolderInfo)
            {
                if (objFOLDER.TreeNode != null && objFOLDER.TreeNode.Checked)
                {
                    checkedFolders.Add(objFOLDER);
                }
            }
            // Never re-enabled after the run completes, so each dialog performs one run.
            groupBox2.Enabled = false;
            lblStatus.Text = "Saving in progress......";
            // DoWork unpacks this array by position: [0] is the path and [1] is the folder list.
            worker.RunWorkerAsync(new object[] { txtDestination.Text.Trim(), checkedFolders });
        }

        // save the mails of the checked folders, one .eml file a mail
        private void BGW_DoWork(object sender, DoWorkEventArgs e)
        {
            string destination = (string)((object[])e.Argument)[0];
            List<OLMFolderInfo> checkedFolders = (List<OLMFolderInfo>)((object[])e.Argument)[1];
            OlmExtractor olmReader = new OlmExtractor();
            olmReader.SetBaseDirectory(tempPath);
            olmReader.SetFileInfos(olmfileInfo);
            olmReader.SetFolderInfos(olmfolderInfo);
            olmReader.SetArchiveExtractor(zipfile);
            // Counts mails that failed to save. BGW_RunWorkerCompleted reports the count.
            e.Result = 0;

            foreach (OLMFolderInfo objFOLDER in checkedFolders)
            {
                List<SevenZip.ArchiveFileInfo> archiveFiles = new List<SevenZip.ArchiveFileInfo>();
                foreach (OLMFileInfo file in olmfileInfo)
                {
                    // A file belongs to the folder only on an exact FolderPath match and when its
                    // lower-cased name contains "message_".
                    if (objFOLDER.FolderPath == file.FolderPath && file.FileName.ToLower().Contains("message_"))
                    {
                        archiveFiles.Add(file.entry);
                    }
                }
                // Folders with no message entries are skipped without a progress report.
                if (archiveFiles.Count == 0)
                {
                    continue;
                }
                // Parts are joined as they are. A folder tree path "Inbox\Work" gives
                // destination\store\Inbox\Work\.
                string folderPath = destination + "\\" + DestinationStoreName + "\\" + objFOLDER.FolderTreePath + "\\";
                // Sets the bar's maximum to the entry count plus one and resets the value to 0.
                // For example, 10 entries give a maximum of 11.
                worker.ReportProgress(0, new object[] { archiveFiles.Count + 1, "Exporting Folder " + objFOLDER.FolderTreePath + "..." });

                // folderCounter counts mails saved in this folder. fileNumber drives the file
                // names. Both restart at 0 for each folder.
                int folderCounter = 0;
                int fileNumber = 0;
                foreach (SevenZip.ArchiveFileInfo entries in archiveFiles)
                {
                    // Checked before each entry, so a cancel ends the whole run, including any
                    // remaining folders.
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    OLMMessageInfo messageInfo = olmReader.LoadMessageFromArchive(entries);
                    // Entries of any other message type are skipped and counted neither as saved
                    // nor as failed.
                    if (messageInfo.messagetype == "mail")
                    {
                        // When SoftwareAs is not "free" in any case, the folder is left after its
                        // 30th saved mail. The next folder starts again from 0.
                        if (SoftwareAs.ToLower() != "free" && folderCounter > 29)
                        {
                            break;
                        }
                        try
                        {
                            MapiMessage MapiMsg = olmReader.ConvertToMapiMessage(messageInfo);
                            Directory.CreateDirectory(folderPath);
                            string msgPath;
                            // Probes for the first unused number, so files from earlier runs are
                            // kept. For example, if 1.eml and 2.eml exist, the mail is saved as
                            // 3.eml.
                            do
                            {
                                fileNumber++;
                                msgPath = folderPath + fileNumber + ".eml";
                            } while (File.Exists(msgPath));
                            MapiMsg.Save(msgPath, Aspose.Email.SaveOptions.DefaultEml);
                            folderCounter++;
                            // A null first element keeps the maximum set at the folder start.
                            worker.ReportProgress(folderCounter, new object[] { null, "Exporting " + folderCounter + "/" + archiveFiles.Count + "   " + MapiMsg.Subject + "..." });
                        }
                        catch
                        {
                            // Any failure in converting, creating the folder or saving counts as
                            // one failure, and the loop goes on.
                            e.Result = (int)e.Result + 1;
                        }
                    }
                }
            }
        }

        private void BGW_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Worker events can still arrive after the form has closed and been disposed.
            if (IsDisposed)
            {
                return;
            }
            object[] state = (object[])e.UserState;
            if (state[0] != null)
            {
                progressBar1.Maximum = (int)state[0];
            }
            // Clamped so that a value above the maximum cannot throw.
            progressBar1.Value = Math.Min(e.ProgressPercentage, progressBar1.Maximum);
            lblStatus.Text = (string)state[1];
        }

        private void BGW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }
            progressBar1.Value = 0;
            btnCancel.Text = "Close";
            // Error and Cancelled are tested before Result is read, because reading Result throws
            // in those cases.
            lblStatus.Text = e.Error != null ? "Error: " + e.Error.Message : e.Cancelled ? "Cancelled..." : (int)e.Result > 0 ? "Completed... mails not saved: " + e.Result : "Completed...";
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosing, which cancels a running worker.
            Close();
        }

        private void OLMExportOptions_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (worker.IsBusy)
            {
                // CancelAsync only sets the flag, and the worker stops at its next entry. Later
                // events are dropped by the IsDisposed checks.
                worker.CancelAsync();
            }
        }
    }
}
