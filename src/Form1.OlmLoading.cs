/*
 * Loads an OLM archive into the folder tree on a background worker, and also holds the form's
 * menu, dialog, closing and check-box handlers. RunLoadWork clears the extraction folder and adds
 * a root node for the archive path. ProcessOlmFile then opens the archive with SevenZip, records
 * each entry as folder or file info, and builds tree nodes from the folder entries. Tree and
 * progress-form changes go through folderTree.Invoke because the loading runs off the UI thread.
 * The call order matters: OpenOlmFile sets ArchiveExtractor, ReadOLMFile lists it into
 * olmfolderInfo, and ExtractFolderInfo then walks that list.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using DialogWindows;
using Resources2;
using Olm;
using Aspose.Email;
using Vartika;
using SevenZip;
using System.ComponentModel;

namespace GalreNor
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// DoWork handler that keeps the worker in loadWorker and rebuilds the tree. Load
        /// exceptions are shown in a message box and swallowed, so the progress reset, expansion
        /// and IsTreeReady = true still run after a failure.
        /// </summary>
        void RunLoadWork(object sender, DoWorkEventArgs e)
        {
            loadWorker = sender as BackgroundWorker;
            System.Threading.Thread.Sleep(500);
            EraseDirectory(ExtractFolder, true);
            TreeNode RootNode = null;
            // The root node is added only when RootFolderPath names an existing file. Otherwise
            // RootNode stays null and the later expand and select step is skipped.
            if (File.Exists(RootFolderPath))
            {
                folderTree.Invoke((MethodInvoker)delegate ()
                {
                    RootNode = folderTree.Nodes.Add(RootFolderPath);
                    RootNode.Checked = true;
                });
            }
            try
            {
                // The Aspose license is applied before any archive content is processed.
                ApplyAsposeLicense();
                ProcessOlmFile(RootFolderPath, RootNode);
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message);
            }
            folderTree.Invoke((MethodInvoker)delegate ()
            {
                progressForm.ProgressValue = 0;
                if (RootNode != null)
                {
                    RootNode.ExpandAll();
                    folderTree.SelectedNode = RootNode;
                }
            });
            folderTree.Invoke((MethodInvoker)delegate ()
            {
                progressForm.ProgressStyle = ProgressBarStyle.Blocks;
            });
            IsTreeReady = true;
        }
        /// <summary>
        /// Runs the load steps in the order they depend on, then hands the open extractor to
        /// olmReader so later reads reuse the same archive.
        /// </summary>
        private void ProcessOlmFile(string olmFilePath, TreeNode rootNode)
        {
            OpenOlmFile(olmFilePath);
            ReadOLMFile();
            ExtractFolderInfo(rootNode);
            olmReader.SetArchiveExtractor(ArchiveExtractor);
        }

        public void OpenOlmFile(string filename)
        {
            try
            {
                olmReader = new OlmExtractor();
                string programFolder = Path.GetDirectoryName(Application.ExecutablePath);
                // Picks the native 7-Zip library that matches the OS bitness. SevenZipBase needs
                // the path set before the SevenZipExtractor below is constructed.
                if (IsOS64Bit())
                {
                    SevenZipBase.SetLibraryPath(programFolder + @"\libray\7z64.dll");
                }
                else
                {
                    SevenZipBase.SetLibraryPath(programFolder + @"\libray\7z86.dll");
                }
                ArchiveExtractor = new SevenZipExtractor(filename);
            }
            catch (Exception e)
            {
                // Shows the error text in the progress form, then rethrows so the caller's catch
                // in RunLoadWork reports it.
                folderTree.Invoke((MethodInvoker)delegate ()
                {
                    progressForm.prStatus = e.Message;
                });
                throw;
            }
        }
        public  void ReadOLMFile()
        {
            try
            {
                if (!System.IO.Directory.Exists(ExtractFolder))
                {
                    System.IO.Directory.CreateDirectory(ExtractFolder);
                }
                // If opening failed and ArchiveExtractor was never set, no entries are listed and
                // both info lists stay as they were.
                if (ArchiveExtractor != null)
                {
                    int unreadEntries = 0;
                    foreach (ArchiveFileInfo entry in ArchiveExtractor.ArchiveFileData)
                    {
                        try
                        {
                            OLMFolderInfo folderinfo;
                            OLMFileInfo fileinfo;
                            // Entries are sorted by IsDirectory: folders go to olmfolderInfo for
                            // the tree, files go to olmfileInfo with their parent path split off.
                            if (entry.IsDirectory)
                            {
                                folderinfo = new OLMFolderInfo();
                                folderinfo.FolderPath = entry.FileName;
                                folderinfo.entry = entry;
                                olmfolderInfo.Add(folderinfo);
                            }
                            else
                            {
                                fileinfo = new OLMFileInfo();
                                fileinfo.FullFilePath = entry.FileName;
                                fileinfo.entry = entry;
                                string filename = Path.GetFileName(entry.FileName);
                                fileinfo.FileName = filename;
                                // Removes every occurrence of "\" + file name to get the parent
                                // path, e.g. "Accounts\Inbox\msg.xml" with name "msg.xml" gives
                                // "Accounts\Inbox".
                                fileinfo.FolderPath = fileinfo.FullFilePath.Replace(@"\" + filename, "");
                                olmfileInfo.Add(fileinfo);
                            }
                        }
                        catch (Exception)
                        {
                            // A failing entry is counted and skipped, so one bad entry does not
                            // stop the listing of the rest.
                            unreadEntries++;
                        }
                        // The status is updated once per entry, including entries that failed.
                        folderTree.Invoke((MethodInvoker)delegate ()
                        {
                            progressForm.prStatus = entry.FileName;
                        });
                    }
                    if (unreadEntries > 0)
                        MessageBox.Show(unreadEntries + " entries of the archive could not be read and are not shown.");
                }
            }
            catch { throw; }
        }


        /// <summary>
        /// Normalizes each folder entry into a tree path and creates its nodes. For example,
        /// "Accounts/Mail/Inbox" becomes "Accounts\Mail\Inbox" and then "Accounts\Inbox".
        /// "Accounts/Calendar/Work" becomes "Accounts\\Work", and AddFolderNodes skips the
        /// resulting empty segment.
        /// </summary>
        public void ExtractFolderInfo(TreeNode RootNode)
        {
            string FolderPath;
            foreach (OLMFolderInfo info in olmfolderInfo)
            {
                FolderPath = info.FolderPath;
                FolderPath = FolderPath.Replace('/', '\\');
                FolderPath = FolderPath.Replace(@"\Mail", "");
                FolderPath = FolderPath.Replace(@"\Contacts", "");
                FolderPath = FolderPath.Replace(@"\Calendar", @"\");
                // The normalized path is stored on the info so later code can match the entry to
                // its tree location.
                info.FolderTreePath = FolderPath;
                AddFolderNodes(RootNode, FolderPath, '\\', info);
            }
        }
        /// <summary>
        /// Maps a folder name, or a substring of its path, to an image-list index. Comparisons are
        /// exact and case-sensitive, branches are tested top to bottom, the first match wins, and
        /// anything unmatched gets 0. For example, "Inbox" gives 2 and "Drafts" gives 8.
        /// </summary>
        private int GetNodeIconIndex(string folderName, string path)
        {
            int idx = 0;
            if (folderName == "Mail1" || folderName == "3I_Mail2")
            {
                idx = 5;
            }
            else if (folderName == "Contacts" || folderName == "6KContacts")
            {
                idx = 12;
            }
            else if (folderName == "DeletedItems")
            {
                idx = 3;
            }
            else if (folderName == "Drafts")
            {
                idx = 8;
            }
            else if (folderName == "Inbox")
            {
                idx = 2;
            }
            else if (folderName == "Notes")
            {
                idx = 10;
            }
            else if (folderName == "Outbox")
            {
                idx = 6;
            }
            else if (folderName == "SentItems" || folderName == "Rg8ASent_Items" || path.Contains("\\" + "Mail" + "\\") || path.Contains(@"\Mail\Sent_Items"))
            {
                idx = 4;
            }
            else if (folderName == "Tasks" || path.Contains(@"\Tasks") || path.Contains(@"\Tasks"))
            {
                idx = 3;
            }
            else if (folderName == "Calendar" || path.Contains(@"\Appointments") || path.Contains(@"\Appointments"))
            {
                idx = 9;
            }
            else if (folderName == "Conversation Actions" || path.Contains(@"\ZCSuggested Contacts\Version 1.0") || path.Contains(@"\ZCOnversation Actions\Version 1.0"))
            {
                idx = 7;
            }
            else if (folderName == "Wastebasket")
            {
                idx = 0;
            }
            else if (folderName == "Search Folders" || folderName == "Corrupt Items" || folderName == @"\Search Folders" || path.Contains(@"\Search Folders") || path.Contains(@"\Corrupt Items"))
            {
                idx = 13;
            }
            else if (folderName == "Sync Issues")
            {
                idx = 0;
            }
            else if(folderName== "Account data")
            {
                idx = 0;
            }
            else if(folderName== "Outlook Data" )
            {
                idx = 0;
            }
            else
            {
                idx = 0;
            }
            return idx;
        }

        /// <summary>
        /// Splits the path on the separator and walks the segments, creating only the nodes that
        /// are missing. Each node's key is the accumulated path with a trailing separator, e.g.
        /// "Accounts\" and then "Accounts\Inbox\". The deepest node reached is stored in
        /// folderinfo.TreeNode, which stays null when the path has no non-empty segments.
        /// </summary>
        void AddFolderNodes(TreeNode root, string path, char separator, OLMFolderInfo folderinfo)
        {
            TreeNode[] children;
            TreeNode lastNode;
            int idx;
            string workingPath;

            folderTree.Invoke((MethodInvoker)delegate ()
            {
                progressForm.prStatus = path;
            });
            lastNode = null;
            workingPath = string.Empty;

            foreach (string folder in path.Split(separator))
            {
                // Empty segments from leading, trailing or doubled separators are ignored and do
                // not extend the key.
                if (folder != "")
                {
                    workingPath = workingPath + folder + separator;

                    // Each segment is handled in its own UI-thread call. lastNode, children and
                    // idx are captured locals, so each call sees the node left by the previous
                    // segment.
                    folderTree.Invoke((MethodInvoker)delegate ()
                    {
                        // Find searches the whole subtree under root by key, so a folder reached
                        // through several entries is created once and then reused.
                        children = root.Nodes.Find(workingPath, true);
                        if (children.Length == 0)
                        {
                            // The first new segment attaches directly to root. Later ones attach
                            // under the node of the previous segment, whether that node was found
                            // or newly created.
                            if (lastNode == null)
                            {
                                idx = GetNodeIconIndex(folder, folder);
                                lastNode = root.Nodes.Add(
                                    workingPath, folder, idx, idx);
                                lastNode.Checked = true;
                            }
                            else
                            {
                                idx = GetNodeIconIndex(folder, folder);
                                lastNode = lastNode.Nodes.Add(
                                    workingPath, folder, idx, idx);
                                lastNode.Checked = true;
                            }
                        }
                        else
                        {
                            lastNode = children[0];
                        }
                    });

                }
            }
            // Links the archive folder entry to its tree node for later lookups when a node is
            // selected or checked.
            folderinfo.TreeNode = lastNode;
        }

        /// <summary>
        /// Builds the Aspose license from an embedded string: it is decrypted, then decompressed,
        /// and the text is fed as UTF-8 bytes in a stream to SetLicense. Errors are only shown, so
        /// loading continues even when licensing fails.
        /// </summary>
        void ApplyAsposeLicense()
        {
            try
            {
                string lic = "ASPOSE_LICENSE_PLACEHOLDER";
                Aspose.Email.License license = new Aspose.Email.License();
                lic = DecryptString(lic);
                string reground = DecompressBase64(lic);
                System.IO.Stream stream = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(reground));
                stream.Seek(0, System.IO.SeekOrigin.Begin);
                license.SetLicense(stream);
                stream.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Worker progress callback: it sets a fixed message and shows the reported percentage as
        /// text.
        /// </summary>
        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                progressForm.Message = "Please wait file extracting and check all folders.";
                progressForm.ProgressPercent = e.ProgressPercentage.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Restores the form after a message load: it re-enables input and the message list, resets
        /// the cursor and closes the progress form.
        /// </summary>
        private void OnLoadCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                this.Enabled = true;
                this.Cursor = Cursors.Default;
                MessageList.Enabled = true;
                progressForm.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Tree-load counterpart that re-enables the folder tree instead of the message list.
        /// </summary>
        private void OnTreeLoadCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Default;
                folderTree.Enabled = true;
                progressForm.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Requests cooperative cancellation from whichever workers support it. CancelRequested and
        /// CancelAsync only signal the workers, which must check them themselves. The progress form
        /// is closed in every case.
        /// </summary>
        private void OnFormClosing(object sender, EventArgs e)
        {
            if (ImportWorker != null && ImportWorker.WorkerSupportsCancellation)
            {
                CancelRequested = true;
                ImportWorker.CancelAsync();
            }
            if (extractWorker != null && extractWorker.WorkerSupportsCancellation)
            {
                CancelRequested = true;
                extractWorker.CancelAsync();
            }
            progressForm.Close();
        }
        private void OnExitClick(object sender, EventArgs e)
        {
            ConfirmExit();
        }
        private void ConfirmExit()
        {
            // The application exits only when the user answers Yes.
            if (MessageBox.Show("Are you sure want to close this software?", "Quit", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Application.Exit();
            }
        }
        /// <summary>
        /// Shows a modal dialog with the license and product details, and disposes it after
        /// ShowDialog returns.
        /// </summary>
        private void ShowAboutDialog(object sender, EventArgs e)
        {
            ModalForm dialog = null;
            if (dialog == null)
            {
                dialog = new ModalForm();
                dialog.ShowLicense(license);
                dialog.ShowProduct(product);
                dialog.StartPosition = FormStartPosition.CenterScreen;
                dialog.ShowDialog();
                dialog.Dispose();
            }
        }
        private void OnBuyClick(object sender, EventArgs e)
        {
            OpenInBrowser(product.pd_buyurl);
        }
        /// <summary>
        /// Disables this form while the activation dialog is open and passes in the current license
        /// and product. The FormClosed handler re-enables the form once the dialog closes.
        /// </summary>
        private void OnActivateClick(object sender, EventArgs e)
        {
            ActivationForm activationForm = null;
            if (activationForm == null)
            {
                this.Enabled = false;
                activationForm = new ActivationForm();
                activationForm.Owner = this;
                activationForm.CurrentLicense = license;
                activationForm.CurrentProduct = product;
                activationForm.StartPosition = FormStartPosition.CenterScreen;
                activationForm.FormClosed += delegate
                {
                    this.Enabled = true;
                };
                activationForm.ShowDialog();
                activationForm.Dispose();
            }
        }
        /// <summary>
        /// Same disable and re-enable pattern as activation, but the dialog shows only the license.
        /// </summary>
        private void ShowLicenseDialog(object sender, EventArgs e)
        {
            ModalForm dialog = null;
            if (dialog == null)
            {
                this.Enabled = false;
                dialog = new ModalForm();
                dialog.Owner = this;
                dialog.ShowLicense(license);
                dialog.StartPosition = FormStartPosition.CenterScreen;
                dialog.FormClosed += delegate
                {
                    this.Enabled = true;
                };
                dialog.ShowDialog();
                dialog.Dispose();
            }
        }

        /// <summary>
        /// Copies a node's new check state to all of its descendants. BeginTreeUpdate and
        /// EndTreeUpdate run on the UI thread around the cascade.
        /// </summary>
        private void checkedChange(object sender, TreeViewEventArgs e)
        {
            folderTree.Invoke(new MethodInvoker(BeginTreeUpdate));
            if (e.Node.Checked)
            {
                SetChildrenChecked(e.Node, true);
            }
            else
            {
                SetChildrenChecked(e.Node, false);
            }
            folderTree.Invoke(new MethodInvoker(EndTreeUpdate));
        }
        /// <summary>
        /// Walks the subtree depth-first, setting each child before recursing into it, so every
        /// descendant ends with the given state. A leaf node returns false immediately.
        /// </summary>
        private bool SetChildrenChecked(TreeNode node, bool isChecked)
        {
            if (node.Nodes.Count > 0)
            {
                foreach(TreeNode tn in node.Nodes)
                {
                    tn.Checked = isChecked;
                    if(SetChildrenChecked( tn,  isChecked))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
