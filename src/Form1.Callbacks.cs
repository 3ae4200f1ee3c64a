/*
 * Supplies Form1's small UI helpers and the state objects behind its callbacks, and reads Windows
 * shell icons for files and folders. The state classes each keep an owner Form1 plus one or two
 * values, and their methods change that form's tree, message list, attachment list or progress
 * window. When the load dialog closes without cancelling, its handler records the extracted folder
 * and source path, clears the tree, shows a marquee progress window and starts a background worker
 * that runs RunLoadWork. IconReader builds SHGetFileInfo flags, clones the returned icon and frees
 * the shell handle through User32.DestroyIcon.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SevenZip;

namespace GalreNor
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Delegate type for a native function that takes a process handle and reports its answer
        /// through the out bool, returning success as bool.
        /// </summary>
        private delegate bool IsWow64ProcessDelegate([System.Runtime.InteropServices.In] IntPtr handle, out bool isWow64Process);

        void BindTreeImages()
        {
            // Tree nodes pick their icons by index into folderTreeImages, so the list must be
            // bound before nodes with image indexes are shown.
            folderTree.ImageList = folderTreeImages;
        }

        internal void UpdateActivationState()
        {
            // When software_activation returns false, the deactivated status and title are shown
            // and the activation button stays visible; otherwise the button is hidden.
            if (!software_activation())
            {
                activationStatus = product.pd_deActivate;
                this.Text = product.pd_title + product.frm1_deActivate;

                activationButton.Visible = true;
            }
            else
            {
                activationStatus = product.pd_activate;
                this.Text = product.pd_title + product.frm1_activate;
                activationButton.Visible = false;
            }

        }

        void SetProgressBlocks()
        {
            progressForm.ProgressStyle = ProgressBarStyle.Blocks;
        }

        void BeginTreeUpdate()
        {
            // Pair with EndTreeUpdate; between the two calls the tree does not repaint, so a large
            // batch of node adds draws once.
            folderTree.BeginUpdate();
        }

        void EndTreeUpdate()
        {
            folderTree.EndUpdate();
        }

        void ResetMessageList()
        {
            // The tree is disabled while the message list is emptied, and EnableAndExpandTree
            // turns it back on.
            folderTree.Enabled = false;
            MessageList.ClearObjects();
        }

        void SetHeadersEnglish()
        {
            // Each SetHeaders method fills the same three grid columns from the product resources
            // for one language.
            FromColumn.Text = product.olm_grid_header_from_eng;
            SubjectColumn.Text = product.olm_grid_header_to_eng;
            DateColumn.Text = product.olm_grid_header_date_eng;
        }

        void SetHeadersFrench()
        {
            FromColumn.Text = product.olm_grid_header_from_fr;
            SubjectColumn.Text = product.olm_grid_header_to_fr;
            DateColumn.Text = product.olm_grid_header_date_fr;
        }

        void SetHeadersGerman()
        {
            FromColumn.Text = product.olm_grid_header_from_ge;
            SubjectColumn.Text = product.olm_grid_header_to_ge;
            DateColumn.Text = product.olm_grid_header_date_eng;
        }

        void SetHeadersItalian()
        {
            FromColumn.Text = product.olm_grid_header_from_it;
            SubjectColumn.Text = product.olm_grid_header_to_it;
            DateColumn.Text = product.olm_grid_header_date_eng;
        }

        void SetHeadersSpanish()
        {
            FromColumn.Text = product.olm_grid_header_from_sp;
            SubjectColumn.Text = product.olm_grid_header_to_sp;
            DateColumn.Text = product.olm_grid_header_date_eng;
        }

        void EnableAndExpandTree()
        {
            folderTree.Enabled = true;
            // Re-enables the tree disabled by ResetMessageList and expands every node at every
            // depth.
            folderTree.ExpandAll();
        }
        static void HandleEmptyFormClosed(object o, FormClosedEventArgs arg)
        {

        }

        /// <summary>
        /// Carries the browse dialog and the main form into the handler that runs when that dialog
        /// closes.
        /// </summary>
        private sealed class BrowseDialogState
        {
            public BrowseLoadDialog loadDialog;
            public Form1 owner;

            public void OnLoadDialogClosed(object o, FormClosedEventArgs arg)
            {
                // Nothing is loaded when the dialog is gone or was cancelled, so the current tree
                // and state stay as they were.
                if (loadDialog != null && !loadDialog.CancelProcess)
                {
                    owner.ExtractFolder = loadDialog.tempPath;
                    // The reader works from the folder the dialog extracted to, so its base
                    // directory is set before any loading starts.
                    owner.olmReader.SetBaseDirectory(owner.ExtractFolder);

                    owner.RootFolderPath = loadDialog.OLMFilePath;
                    owner.destinationStoreName = Path.GetFileName(owner.RootFolderPath);
                    // The store name is the file name with ".olm" removed, so
                    // "C:\Mail\Archive.olm" gives "Archive"; Replace drops every occurrence of
                    // ".olm", not only the extension.
                    owner.destinationStoreName = owner.destinationStoreName.Replace(".olm", "");

                    owner.isCancelled = false;

                    owner.folderTree.Nodes.Clear();
                    // The tree and the folder list start empty, so the new load does not mix with
                    // folders from an earlier file.
                    owner.olmfolderInfo = new List<OLMFolderInfo>();

                    try
                    {
                        owner.IsTreeReady = false;

                        // A fresh worker is made for each load; progress reports go to
                        // OnProgressChanged, the end of the load to OnLoadCompleted, and the work
                        // itself to RunLoadWork.
                        owner.ImportWorker = new BackgroundWorker();

                        owner.ImportWorker.WorkerReportsProgress = true;
                        owner.ImportWorker.WorkerSupportsCancellation = true;

                        owner.ImportWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(owner.OnLoadCompleted);
                        owner.ImportWorker.ProgressChanged += new ProgressChangedEventHandler(owner.OnProgressChanged);
                        owner.ImportWorker.DoWork += new DoWorkEventHandler(owner.RunLoadWork);

                        if (!owner.ImportWorker.IsBusy)
                        {
                            owner.progressForm = new AlertForm();
                            owner.progressForm.ProgressStyle = ProgressBarStyle.Marquee;
                            owner.progressForm.StartPosition = FormStartPosition.CenterScreen;
                            // Cancelling the progress window calls OnFormClosing, which is how a
                            // user stops the running load.
                            owner.progressForm.Canceled += new EventHandler<EventArgs>(owner.OnFormClosing);
                            owner.progressForm.Show();

                            // The progress window is shown before the worker starts, so it is
                            // already on screen when the first progress report arrives.
                            owner.ImportWorker.RunWorkerAsync();
                        }

                        loadDialog = null;
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Holds the node to expand and select once the tree has been filled.
        /// </summary>
        private sealed class ExpandNodeAction
        {
            public TreeNode treeNode;
            public Form1 owner;

            public void ExpandSelectedNode()
            {
                // The progress bar is reset to zero even when there is no node to expand.
                owner.progressForm.ProgressValue = 0;
                if (treeNode != null)
                {
                    // Expands the node's whole subtree, then selects it so that it is the tree's
                    // current node.
                    treeNode.ExpandAll();
                    owner.folderTree.SelectedNode = treeNode;
                }
            }
        }

        /// <summary>
        /// Adds the root node and hands it on through expandStep, whose ExpandSelectedNode later
        /// expands and selects that same node.
        /// </summary>
        private sealed class AddTreeNodeAction
        {
            public ExpandNodeAction expandStep;
            public int imageIndex;

            public void AddNode()
            {
                // The root node's key and text are both the full source path, with the same image
                // for its normal and selected states.
                expandStep.treeNode = expandStep.owner.folderTree.Nodes.Add(expandStep.owner.RootFolderPath, expandStep.owner.RootFolderPath, imageIndex, imageIndex);
                expandStep.treeNode.Checked = true;
            }
        }

        /// <summary>
        /// Carries an exception so that its message can be shown as the progress window's status
        /// text.
        /// </summary>
        private sealed class ErrorContext
        {
            public Exception error;
            public Form1 owner;

            public void ShowError()
            {
                owner.progressForm.prStatus = error.Message;
            }
        }

        /// <summary>
        /// Carries one archive entry so that its name can be shown as the current status while
        /// entries are handled.
        /// </summary>
        private sealed class ArchiveStatusUpdater
        {
            public SevenZip.ArchiveFileInfo fileInfo;
            public Form1 owner;

            public void ShowFileName()
            {
                owner.progressForm.prStatus = fileInfo.FileName;
            }
        }

        /// <summary>
        /// Places one folder path into the tree under parentNodes and stores the deepest node it
        /// reaches in folderInfo.TreeNode.
        /// </summary>
        private sealed class FolderNodeContext
        {
            public TreeNode currentNode;
            public string currentKey;
            public Form1 owner;
            public TreeNode parentNodes;
            public string folderPath;
            public char separator;
            public OLMFolderInfo folderInfo;

            public void BuildFolderTree()
            {
                owner.progressForm.prStatus = folderPath;
                // Empty parts, from leading, trailing or doubled separators, are skipped, so
                // "/Inbox//Work/" gives only Inbox and Work.
                foreach (string part in folderPath.Split(new[] { separator }))
                {
                    if (part != "")
                    {
                        // The key grows by the whole path so far, ending in the separator; with
                        // '/' and currentKey starting null or empty, "/Inbox/Work" gives "Inbox/"
                        // and then "Inbox/Work/".
                        currentKey = currentKey + part + separator;
                        // Find searches every level under parentNodes, and because the key holds
                        // the full path, a match is that same folder and not a same-named folder
                        // elsewhere.
                        TreeNode[] found = parentNodes.Nodes.Find(currentKey, true);
                        if (found.Length == 0)
                        {
                            // With no current node yet, the first new part is added straight under
                            // parentNodes; later parts are added under the node made or found for
                            // the part before.
                            if (currentNode == null)
                            {
                                int iconIndex = owner.GetNodeIconIndex(part, part);
                                currentNode = parentNodes.Nodes.Add(currentKey, part, iconIndex, iconIndex);
                                currentNode.Checked = true;
                            }
                            else
                            {
                                int iconIndex = owner.GetNodeIconIndex(part, part);
                                currentNode = currentNode.Nodes.Add(currentKey, part, iconIndex, iconIndex);
                                currentNode.Checked = true;
                            }
                        }
                        else
                        {
                            // An existing node is reused, so paths sharing a prefix branch from
                            // one shared node and no duplicate is made.
                            currentNode = found[0];
                        }
                    }
                }
                // When every part is empty, currentNode keeps the value it had before the loop.
                folderInfo.TreeNode = currentNode;
            }
        }

        private sealed class AboutDialogContext
        {
            public DialogWindows.ModalForm dialog;

            /// <summary>
            /// Drops the dialog reference once the about dialog has closed.
            /// </summary>
            public void OnDialogClosed(object o, FormClosedEventArgs arg)
            {
                dialog = null;
            }
        }

        private sealed class ActivationClosedHandler
        {
            public ActivationForm activationForm;
            public Form1 owner;

            public void OnActivationClosed(object o, FormClosedEventArgs arg)
            {
                // The main form is enabled again as soon as the activation form closes.
                activationForm = null;
                owner.Enabled = true;
            }
        }

        private sealed class DialogClosedEnabler
        {
            public DialogWindows.ModalForm dialog;
            public Form1 owner;

            public void OnDialogClosed(object o, FormClosedEventArgs arg)
            {
                dialog = null;
                // Enables the main form again when the modal dialog closes.
                owner.Enabled = true;
            }
        }

        private sealed class AddMessageStepOne
        {
            public clsMessageHeader header;
            public Form1 owner;

            public void AddMessageToList()
            {
                // The header goes into both the visible list and MessageHeaders, keeping the two
                // in step, and its subject becomes the progress status.
                owner.MessageList.AddObject(header);
                owner.MessageHeaders.Add(header);
                owner.progressForm.prStatus = header.szSubject;
            }
        }

        private sealed class AddMessageStepTwo
        {
            public clsMessageHeader header;
            public Form1 owner;

            public void AddMessageToList()
            {
                // Same steps as AddMessageStepOne: list, header collection, then status text.
                owner.MessageList.AddObject(header);
                owner.MessageHeaders.Add(header);
                owner.progressForm.prStatus = header.szSubject;
            }
        }

        private sealed class AddMessageStepThree
        {
            public clsMessageHeader header;
            public Form1 owner;

            public void AddMessageToList()
            {
                // Same steps as AddMessageStepOne: list, header collection, then status text.
                owner.MessageList.AddObject(header);
                owner.MessageHeaders.Add(header);
                owner.progressForm.prStatus = header.szSubject;
            }
        }

        private sealed class AddMessageStepFour
        {
            public clsMessageHeader header;
            public Form1 owner;

            public void AddMessageToList()
            {
                // Same steps as AddMessageStepOne: list, header collection, then status text.
                owner.MessageList.AddObject(header);
                owner.MessageHeaders.Add(header);
                owner.progressForm.prStatus = header.szSubject;
            }
        }

        private sealed class AddMessageStepFive
        {
            public clsMessageHeader header;
            public Form1 owner;

            public void AddMessageToList()
            {
                // Same steps as AddMessageStepOne: list, header collection, then status text.
                owner.MessageList.AddObject(header);
                owner.MessageHeaders.Add(header);
                owner.progressForm.prStatus = header.szSubject;
            }
        }

        private sealed class AttachmentState
        {
            public string folderName;
            public string iconPath;
            public Form1 owner;

            public void AddFolderItem()
            {
                // The item's text is folderName, and the value returned by FileIcons.AddFileIcon
                // for iconPath selects its image.
                owner.AttachmentList.Items.Add(folderName, owner.FileIcons.AddFileIcon(iconPath));
            }
        }

        private sealed class ExportOptionsResetter
        {
            public OLMExportOptions options;

            /// <summary>
            /// Clears the export options reference when the form it is attached to closes.
            /// </summary>
            public void ClearOptions(object o, FormClosedEventArgs arg)
            {
                options = null;
            }
        }

        private sealed class DialogClosedEnableHandler
        {
            public DialogWindows.ModalForm dialog;
            public Form1 owner;

            public void OnDialogClosedEnable(object o, FormClosedEventArgs arg)
            {
                // Drops the dialog reference and enables the main form once the dialog closes.
                dialog = null;
                owner.Enabled = true;
            }
        }
    }
    ///<summary>
    /// Gets an icon that Windows Explorer uses depending on the action that we want to implement.
    ///</summary>
    public class IconReader
    {
        ///<summary>
        /// Options to specify the size of icons to return.
        ///</summary>
        public enum IconSize
        {
            /// <summary>
            /// Specify large icon - 32 pixels by 32 pixels
            /// </summary>
            Large = 0,
            /// <summary>
            /// Specify small icon - 16 pixels by 16 pixels
            /// </summary>
            Small = 1
        }

        /// <summary>
        /// Options to specify whether folders should be in the open or closed state.
        /// </summary>
        public enum FolderType
        {
            /// <summary>
            /// Specify open folder.
            /// </summary>
            Open = 0,
            /// <summary>
            /// Specify closed folder.
            /// </summary>
            Closed = 1
        }

        /// <summary>
        /// Returns an icon for a given file - indicated by the name parameter.
        /// </summary>
        /// <param name="name">Pathname for file.</param>
        /// <param name="size">Large or small icon.</param>
        /// <param name="linkOverlay">Whether to include the link icon.</param>
        /// <returns>System.Drawing.Icon</returns>
        public static System.Drawing.Icon GetFileIcon(string name, IconSize size, 
                                                        bool linkOverlay)
        {
            // The struct is filled in by SHGetFileInfo; only hIcon is read afterwards.
            Shell32.SHFILEINFO shfi = new Shell32.SHFILEINFO();
            // With SHGFI_USEFILEATTRIBUTES the shell picks the icon from the name and the Normal
            // attribute, so the file does not have to exist.
            uint flags = (uint)Shell32.FileInfoFlags.SHGFI_ICON | (uint)Shell32.FileInfoFlags.SHGFI_USEFILEATTRIBUTES;
            if (linkOverlay == true) flags += (uint)Shell32.FileInfoFlags.SHGFI_LINKOVERLAY;
            /* Check the size specified for return. */
            if (IconSize.Small == size)
            {
                // Exactly one of the size flags is added, chosen by the size argument.
                flags += (uint)Shell32.FileInfoFlags.SHGFI_SMALLICON;
            }
            else
            {
                flags += (uint)Shell32.FileInfoFlags.SHGFI_LARGEICON;
            }

            // Passing the struct size tells the shell how much it may write into shfi.
            Shell32.SHGetFileInfo(name,
                (uint)FileAttributes.Normal,
                ref shfi,
                (uint)System.Runtime.InteropServices.Marshal.SizeOf(shfi),
                flags);

            // Copy (clone) the returned icon to a new object, thus allowing us to clean-up properly
            System.Drawing.Icon icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(shfi.hIcon).Clone();
            // The clone keeps its own copy of the icon, so freeing the shell's handle here leaves
            // the returned icon usable.
            User32.DestroyIcon(shfi.hIcon);     // Cleanup
            return icon;
        }
        /// <summary>
        /// Used to access system folder icons.
        /// </summary>
        /// <param name="size">Specify large or small icons.</param>
        /// <param name="folderType">Specify open or closed `FolderType.</param>
        /// <returns>System.Drawing.Icon</returns>
        public static System.Drawing.Icon GetFolderIcon(IconSize size,FolderType folderType)
        {
            // The open-folder flag is added only for FolderType.Open; Closed adds nothing, so the
            // plain folder icon is returned.
            uint flags = (uint)Shell32.FileInfoFlags.SHGFI_ICON | (uint)Shell32.FileInfoFlags.SHGFI_USEFILEATTRIBUTES;

            if (FolderType.Open == folderType)
            {
                flags += (uint)Shell32.FileInfoFlags.SHGFI_OPENICON;
            }

            if (IconSize.Small == size)
            {
                flags += (uint)Shell32.FileInfoFlags.SHGFI_SMALLICON;
            }
            else
            {
                flags += (uint)Shell32.FileInfoFlags.SHGFI_LARGEICON;
            }

            // Get the folder icon
            Shell32.SHFILEINFO shfi = new Shell32.SHFILEINFO();
            // The name is null and the Directory attribute is passed, so together with
            // SHGFI_USEFILEATTRIBUTES the result is the generic folder icon.
            Shell32.SHGetFileInfo(null,
                Convert.ToUInt32(FileAttributes.Directory),
                    ref shfi,
                    (uint)System.Runtime.InteropServices.Marshal.SizeOf(shfi),
                    flags);

            // The Icon made here is not kept; the clone on the next line is what gets returned.
            System.Drawing.Icon.FromHandle(shfi.hIcon);  // Load the icon from an HICON handle

            // Now clone the icon, so that it can be successfully stored in an ImageList
            System.Drawing.Icon icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(shfi.hIcon).Clone();

            // Frees the shell's icon handle once the clone has been made, so the handle is not
            // left open.
            User32.DestroyIcon(shfi.hIcon);     // Cleanup
            return icon;
        }
    }

    /// <summary>
    /// For interop calls for icon management.
    /// </summary>
    public class User32
    {
        /// <summary>
        /// For destroying icon handles
        /// </summary>
        /// <param name="hIcon">Input icon handle - usually from shfi.hIcon</param>
        /// <returns>int</returns>
        [DllImport("User32.dll")]

        public static extern int DestroyIcon(IntPtr hIcon);
    }
}
