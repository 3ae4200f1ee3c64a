/*
 * Uploads mail messages from an extracted OLM archive to an IMAP mailbox, folder by folder. The
 * caller sets the archive data, temp directory, tree view and product through the public
 * properties before the form loads. Load then configures an OlmExtractor from them. Start
 * validates the inputs and connects on a separate thread while the UI thread keeps pumping
 * messages. A BackgroundWorker then walks the checked folders, resolves or creates a matching IMAP
 * folder, selects it, and appends each converted message as a temporary EML file. The shared
 * fields imapClient, targetFolderInfo, imapDefaultFolder and failedCount carry state between these
 * steps.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Imap;
using SevenZip;
using Olm;

namespace GalreNor
{
    public partial class GMailMigrator : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set only to an empty string here, so the login error message in btnStart_Click appends
        /// nothing from it.
        /// </summary>
        private string Presentation;
        private string UserName;
        private string Password;
        private string ImportImapSecurity;
        private string ImportImapServer;
        private string ImportImapPort;
        /// <summary>
        /// Written by the connect thread and polled by ConnectToImap on the UI thread to end its
        /// wait loop.
        /// </summary>
        private bool connected;
        /// <summary>
        /// Counts messages that failed to convert or append; it is not reset anywhere in this
        /// class, so it accumulates over every run on this form instance.
        /// </summary>
        private int failedCount;
        /// <summary>
        /// IMAP folder resolved for the OLM folder being processed;
        /// Write2StoreRootWithFolderStructure skips messages while it is null.
        /// </summary>
        private Aspose.Email.Clients.Imap.ImapFolderInfo targetFolderInfo;
        private OlmExtractor olmReader;
        private Aspose.Email.Clients.Imap.ImapClient imapClient;
        private string productTitle;
        /// <summary>
        /// Folder listing from the last successful connect, kept as the fallback source for a
        /// folder named exactly "INBOX".
        /// </summary>
        private Aspose.Email.Clients.Imap.ImapFolderInfoCollection imapFolders;
        /// <summary>
        /// Parent folder that CreateFolderIfNotExists nests uploaded folders under; starts as
        /// "INBOX" and is replaced with the server's own spelling of the inbox name after
        /// connecting.
        /// </summary>
        private string imapDefaultFolder;
        /// <summary>
        /// Flat list of every descendant of the tree view's first root node, filled on Load and
        /// searched by CheckTreeViewNode.
        /// </summary>
        private List<System.Windows.Forms.TreeNode> treeNodes;
        private string SoftwaresType;
        private Product product;
        private string _SERVER;
        private Lisense license;
        private TreeView tvFolders;
        private string TempPath;
        private string destinationStoreName;
        private string sourceOstPath;
        private List<clsFolderList> fldrList;
        private List<OLMFolderInfo> listofFolders;
        private List<OLMFileInfo> listofFiles;
        private SevenZip.SevenZipExtractor zipExtractor;

        /// <summary>
        /// Compared case-insensitively with "free" in BGW_DoWork; a null value makes that
        /// comparison throw, and the per-folder catch then ends that folder's upload.
        /// </summary>
        public string SoftwareAs
        {
            get
            {
                return SoftwaresType;
            }
            set
            {
                SoftwaresType = value;
            }
        }

        /// <summary>
        /// get product detail
        /// </summary>
        public Product ProductInfo
        {
            get
            {
                return product;
            }
            set
            {
                product = value;
            }
        }

        /// <summary>
        /// Whatever the caller assigns is overwritten with "Demo" when the form loads.
        /// </summary>
        public string SERVER
        {
            get
            {
                return _SERVER;
            }
            set
            {
                _SERVER = value;
            }
        }

        /// <summary>
        /// lisense infomation
        /// </summary>
        public Lisense LicenseInfo
        {
            get
            {
                return license;
            }
            set
            {
                license = value;
            }
        }

        /// <summary>
        /// Selected treeview from form 
        /// </summary>
        public TreeView treeView
        {
            get
            {
                return tvFolders;
            }
            set
            {
                tvFolders = value;
            }
        }

        /// <summary>
        /// Used both as the OlmExtractor base directory and as the directory for the temporary EML
        /// files written by WriteEmailToStore.
        /// </summary>
        public string tempPath
        {
            get
            {
                return TempPath;
            }
            set
            {
                TempPath = value;
            }
        }


        public string DestinationStoreName
        {
            get
            {
                return destinationStoreName;
            }
            set
            {
                destinationStoreName = value;
            }
        }


        public string SourceOSTPath
        {
            get
            {
                return sourceOstPath;
            }
            set
            {
                sourceOstPath = value;
            }
        }

        public List<clsFolderList> FolderList
        {
            get
            {
                return fldrList;
            }
            set
            {
                fldrList = value;
            }
        }

        /// <summary>
        /// BGW_DoWork does nothing when this is null; each entry's TreeNode must be set because its
        /// Checked state decides whether the folder is uploaded.
        /// </summary>
        public List<OLMFolderInfo> olmfolderInfo
        {
            get
            {
                return listofFolders;
            }
            set
            {
                listofFolders = value;
            }
        }

        /// <summary>
        /// Searched by GetFolderList for each folder's message entries, so it must be non-null by
        /// the time migration starts.
        /// </summary>
        public List<OLMFileInfo> olmfileInfo
        {
            get
            {
                return listofFiles;
            }
            set
            {
                listofFiles = value;
            }
        }

        public SevenZip.SevenZipExtractor zipfile
        {
            get
            {
                return zipExtractor;
            }
            set
            {
                zipExtractor = value;
            }
        }

        /// <summary>
        /// Sets defaults: port "993", "INBOX" as the parent folder, and an initial client that
        /// connect_Thread disposes before creating a connected one.
        /// </summary>
        public GMailMigrator()
            : base()
        {
            InitializeComponent();
            Presentation = "";
            UserName = "";
            Password = "";
            ImportImapSecurity = "";
            ImportImapServer = "";
            ImportImapPort = "993";
            imapClient = new Aspose.Email.Clients.Imap.ImapClient();
            imapDefaultFolder = "INBOX";
            treeNodes = new List<System.Windows.Forms.TreeNode>();
        }

        /// <summary>
        /// Runs once when the form is shown and needs ProductInfo, treeView and the OLM properties
        /// already assigned, since it dereferences them directly.
        /// </summary>
        private void GMailMigrator_Load(object sender, System.EventArgs e)
        {
            productTitle = ProductInfo.pd_title;
            label9.Enabled = true;
            txtImapServer.Enabled = true;
            label6.Enabled = true;
            cmbEncryption.Enabled = true;
            SERVER = "Demo";
            // Flattens the tree once so CheckTreeViewNode can do a linear search instead of
            // recursing on every lookup.
            BuildTreeNodeList(treeNodes, treeView.Nodes[0]);
            // The extractor must get its directory, file list, folder list and archive before
            // BGW_DoWork calls LoadMessageFromArchive and ConvertToMapiMessage.
            olmReader = new OlmExtractor();
            olmReader.SetBaseDirectory(tempPath);
            olmReader.SetFileInfos(olmfileInfo);
            olmReader.SetFolderInfos(olmfolderInfo);
            olmReader.SetArchiveExtractor(zipfile);
        }

        /// <summary>
        /// Appends all descendants of Node in depth-first pre-order, leaving Node itself out; for a
        /// root with children A (child A1) and B, the list becomes A, A1, B.
        /// </summary>
        public void BuildTreeNodeList(List<System.Windows.Forms.TreeNode> Nodes, System.Windows.Forms.TreeNode Node)
        {
            foreach (System.Windows.Forms.TreeNode n in Node.Nodes)
            {
                Nodes.Add(n);
                BuildTreeNodeList(Nodes, n);
            }
        }

        /// <summary>
        /// Returns the Checked state of the first flattened node whose FullPath equals File
        /// exactly, and false when no node matches; both branches stop at that first match.
        /// </summary>
        private bool CheckTreeViewNode(string File)
        {
            bool flag = false;
            foreach (System.Windows.Forms.TreeNode t1 in treeNodes)
            {
                if (t1.FullPath == File)
                {
                    if (t1.Checked)
                    {
                        flag = true;
                        break;
                    }
                    else
                    {
                        flag = false;
                        break;
                    }
                }
            }
            return flag;
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void button3_Click(object sender, System.EventArgs e)
        {
            Close();
        }



        //This function is responsible for validating email address.
        private bool IsEmailAdrValid(string checkEmail)
        {
            try
            {
                System.Net.Mail.MailAddress adr = new System.Net.Mail.MailAddress(checkEmail);
                return (adr.Address == checkEmail);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Copies the arguments into fields because the thread entry point takes no parameters.
        /// Disabling btnStart during the wait prevents a second click from starting another
        /// connection.
        /// </summary>
        private void ConnectToImap(string UserName, string Password, string ImportImapSecurity, string ImportImapServer, string ImportImapPort)
        {
            this.UserName = UserName;
            this.Password = Password;
            this.ImportImapSecurity = ImportImapSecurity;
            this.ImportImapServer = ImportImapServer;
            this.ImportImapPort = ImportImapPort;
            connected = false;
            Presentation = "";
            System.Threading.Thread connectThread = new System.Threading.Thread(connect_Thread);
            connectThread.Start();
            btnStart.Enabled = false;
            // Polls every 100 ms with DoEvents so the form stays responsive. The loop ends either
            // when connected turns true or when the thread finishes, which covers failures because
            // connect_Thread swallows exceptions.
            while (connected == false && connectThread.IsAlive)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
            btnStart.Enabled = true;
        }

        /// <summary>
        /// Disposes the previous client before connect creates a fresh one, so every attempt starts
        /// from a new client; any exception leaves connected false and simply ends the thread.
        /// </summary>
        private void connect_Thread()
        {
            try
            {
                imapClient.Dispose();
                imapClient = null;
                connected = connect(UserName, Password, ImportImapServer, ImportImapSecurity, ImportImapPort);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Runs on the connect thread, so status label updates go through btnStart.Invoke when
        /// needed. A non-numeric port makes int.Parse throw, which the outer catch reports with the
        /// exception message and returns false.
        /// </summary>
        private bool connect(string userMail, string password, string ImportImapServer, string Security, string ImportImapPort)
        {
            connected = false;
            try
            {
                imapClient = new Aspose.Email.Clients.Imap.ImapClient();
                imapClient.Host = ImportImapServer;
                imapClient.Username = userMail;
                imapClient.Password = password;
                imapClient.Port = int.Parse(ImportImapPort);
                // Maps the combo box text to a SecurityOptions value; any unlisted text, including
                // "SSL", falls back to Auto.
                if (Security == "SSL")
                {
                    imapClient.SecurityOptions = Aspose.Email.Clients.SecurityOptions.Auto;
                }
                else if (Security == "Nothing")
                {
                    imapClient.SecurityOptions = Aspose.Email.Clients.SecurityOptions.None;
                }
                else if (Security == "Ssl2Only")
                {
                    imapClient.SecurityOptions = Aspose.Email.Clients.SecurityOptions.SSLAuto;
                }
                else if (Security == "Ssl3Only")
                {
                    imapClient.SecurityOptions = Aspose.Email.Clients.SecurityOptions.SSLExplicit;
                }
                else if (Security == "TlsOnly")
                {
                    imapClient.SecurityOptions = Aspose.Email.Clients.SecurityOptions.SSLImplicit;
                }
                else
                {
                    imapClient.SecurityOptions = Aspose.Email.Clients.SecurityOptions.Auto;

                }
                try
                {
                    if (this.btnStart.InvokeRequired)
                    {
                        this.btnStart.Invoke(new MethodInvoker(delegate
                        {
                            this.lblStatus.Text = "srOpenConnection";
                        }));
                    }
                    else
                    {
                        lblStatus.Text = "srOpenConnection";
                    }
                    // Listing folders is the first server round-trip, so a login or connection
                    // failure surfaces here and is reported by the inner catch.
                    imapFolders = imapClient.ListFolders();
                    // Unless the server equals one of the two special values, the loop stores the
                    // server's actual spelling of the inbox: a listing containing "Inbox" sets
                    // imapDefaultFolder to "Inbox". If several names match case-insensitively, the
                    // last one wins.
                    if (ImportImapServer != "mail.mailhost.example" && ImportImapServer != "INBOX")
                    {
                        if (imapFolders.Count > 0)
                        {
                            foreach (ImapFolderInfo obj in imapFolders)
                            {
                                if (obj.Name.ToLower() == "inbox")
                                {
                                    imapDefaultFolder = obj.Name;
                                }
                            }
                        }
                    }
                    if (this.btnStart.InvokeRequired)
                    {
                        this.btnStart.Invoke(new MethodInvoker(delegate
                        {
                            this.lblStatus.Text = "srConnectedAndLoggedInSuccessfully";
                        }));
                    }
                    else
                    {
                        lblStatus.Text = "srConnectedAndLoggedInSuccessfully";
                    }
                    // Set only after the listing succeeded; connected is also assigned by
                    // connect_Thread from the return value.
                    connected = true;
                }
                catch (System.Exception ex)
                {
                    if (this.btnStart.InvokeRequired)
                    {
                        this.btnStart.Invoke(new MethodInvoker(delegate
                        {
                            this.lblStatus.Text = "srProblemInContacting " + ex.Message;
                        }));
                    }
                    else
                    {
                        lblStatus.Text = "srProblemInContacting " + ex.Message;
                    }
                    connected = false;
                }
            }
            catch (System.Exception er)
            {
                if (this.btnStart.InvokeRequired)
                {
                    this.btnStart.Invoke(new MethodInvoker(delegate
                    {
                        this.lblStatus.Text = "srProblemInContacting " + er.Message;
                    }));
                }
                else
                {
                    lblStatus.Text = "srProblemInContacting " + er.Message;
                }
                connected = false;
            }
            return connected;
        }

        /// <summary>
        /// Builds the IMAP folder path from an OLM tree path. A leading backslash is stripped only
        /// when the name is longer than two characters. Backslashes become "/", and for ordinary
        /// servers the path is nested under imapDefaultFolder. For example, "\Work\Reports" becomes
        /// "INBOX/Work/Reports".
        /// </summary>
        private Aspose.Email.Clients.Imap.ImapFolderInfo CreateFolderIfNotExists(string foldername, string rootfolder)
        {
            try
            {
                Aspose.Email.Clients.Imap.ImapFolderInfo targetFolder = null;
                foldername = foldername.Replace("/", "/");
                if (foldername.Length > 2)
                {
                    string FirstletterOffolder = foldername.Substring(0, 1);
                    if (FirstletterOffolder == "\\")
                    {
                        foldername = foldername.Substring(1);
                    }
                }

                if (ImportImapServer == "mail.mailhost.example")
                {
                    foldername = foldername.Replace('\\', '/');
                }
                else if (ImportImapServer == "INBOX")
                {
                    foldername = foldername.Replace('\\', '/');
                }
                else
                {
                    foldername = imapDefaultFolder + "/" + foldername.Replace('\\', '/');
                }
                // Creates the folder only when it is missing, then reads its info either way, so
                // repeated runs reuse existing folders. Any server error returns null to the
                // caller.
                if (imapClient.ExistFolder(foldername))
                {
                    targetFolder = imapClient.GetFolderInfo(foldername);
                }
                else
                {
                    imapClient.CreateFolder(foldername);
                    targetFolder = imapClient.GetFolderInfo(foldername);
                }
                return targetFolder;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// When creation or lookup yields null or throws, falls back to a cached folder named
        /// exactly "INBOX" (case-sensitive); the result stays null if the listing is missing or has
        /// no such folder.
        /// </summary>
        private Aspose.Email.Clients.Imap.ImapFolderInfo CheckFolderDetail(string foldername, string rootfolder)
        {
            Aspose.Email.Clients.Imap.ImapFolderInfo targetFolder = null;
            try
            {
                targetFolder = CreateFolderIfNotExists(foldername, rootfolder);
                if (targetFolder == null && imapFolders != null)
                {
                    foreach (ImapFolderInfo im in imapFolders)
                    {
                        if (im.Name == "INBOX")
                        {
                            targetFolder = im;
                            break;
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                if (imapFolders != null)
                {
                    foreach (ImapFolderInfo im in imapFolders)
                    {
                        if (im.Name == "INBOX")
                        {
                            targetFolder = im;
                            break;
                        }
                    }
                }
            }
            return targetFolder;
        }

        /// <summary>
        /// Collects archive entries whose FolderPath equals foldername exactly and whose file name
        /// contains "message_" in any case; other files in the same folder are ignored.
        /// </summary>
        private List<ArchiveFileInfo> GetFolderList(string foldername)
        {
            List<ArchiveFileInfo> archiveFiles = new List<ArchiveFileInfo>();
            foreach (OLMFileInfo file in olmfileInfo)
            {
                if (foldername == file.FolderPath && file.FileName.ToLower().Contains("message_"))
                {
                    archiveFiles.Add(file.entry);
                }
            }
            return archiveFiles;

        }


        /// <summary>
        /// Validates the fields in order and focuses the first empty one. ConnectToImap blocks,
        /// with message pumping, until the connection attempt ends, so connected is settled when it
        /// is read below.
        /// </summary>
        private void btnStart_Click(object sender, System.EventArgs e)
        {
            if (string.IsNullOrEmpty(txtUserName.Text))
            {
                MessageBox.Show("Username missing!", productTitle);
                txtUserName.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtPassword.Text))
            {
                MessageBox.Show("Password missing!", productTitle);
                txtPassword.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtImapServer.Text))
            {
                MessageBox.Show(this,"Imap Server Address missing! \n \nEmail provider's IMAP server, IMAP server for Gmail is imap.gmail.com, IMAP server for Outlook.com is imap-mail.outlook.com.", Application.ProductName, MessageBoxButtons.OK);
                txtImapServer.Focus();
                return;
            }
            if (string.IsNullOrEmpty(cmbEncryption.Text))
            {
                MessageBox.Show("Security method  missing!", productTitle);
                cmbEncryption.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtImapPort.Text))
            {
                MessageBox.Show("Port missing!", productTitle);
                txtImapPort.Focus();
                return;
            }
            label3.Visible = true;
            ConnectToImap(txtUserName.Text, txtPassword.Text, cmbEncryption.Text, txtImapServer.Text, txtImapPort.Text);
            if (connected == true)
            {
                label3.Text = "Migration in progress......";
                
                // Locks the connection fields and enables the progress group before the worker
                // starts, so the credentials cannot change during the upload.
                groupBox2.Enabled = false;
                groupBox1.Enabled = true;
                try
                {
                    System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
                    worker.DoWork += new System.ComponentModel.DoWorkEventHandler(BGW_DoWork);
                    worker.RunWorkerAsync();
                }
                catch (System.Exception)
                {
                }
            }
            else
            {
                label3.Text = "Click start >>>";
                MessageBox.Show("Error logging into IMAP server : " + Presentation + "\r\r   Please check Username/Password/Imap/Security and start again.", productTitle);
                return;
            }
        }

        // send all mails in existing Imap folders
        private void BGW_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            if (olmfolderInfo != null)
            {
                try
                {
                    if (button3.InvokeRequired)
                    {
                        button3.Invoke(new MethodInvoker(delegate
                        {
                            button3.Enabled = false;
                        }));
                    }
                    else
                    {
                        button3.Enabled = false;
                    }
                    foreach (OLMFolderInfo objFOLDER in olmfolderInfo)
                    {
                        if (objFOLDER.TreeNode.Checked)
                        {
                            // Removes each listed segment wherever it occurs in the tree path, not
                            // only at the start; for example "Mailboxes\Inbox\Projects" becomes
                            // "Projects".
                            string foldername = objFOLDER.FolderTreePath;
                            foldername = foldername.Replace(@"Mailboxes\", "");
                            foldername = foldername.Replace(@"Inbox\", "");
                            foldername = foldername.Replace("[OutlookData]", "");
                            foldername = foldername.Replace("com.apple.mail", "");
                            foldername = foldername.Replace(@"Logi-Account\", "");
                            foldername = foldername.Replace(@"Accounts\", "");
                            foldername = foldername.Replace(@"Gmail - ", "");
                            // Skips folders whose source path contains "OutlookData" and folders
                            // whose cleaned name is empty, such as a path made only of removed
                            // segments.
                            if (!objFOLDER.FolderPath.Contains(@"OutlookData") & !String.IsNullOrEmpty(foldername))
                            {
                                // May set targetFolderInfo to null; SelectFolder then throws
                                // inside the swallowed catch below, and
                                // Write2StoreRootWithFolderStructure skips every message of this
                                // folder.
                                targetFolderInfo = CheckFolderDetail(foldername, "");
                                string folderpath = objFOLDER.FolderPath;
                                try
                                {
                                    imapClient.SelectFolder(targetFolderInfo.Name);
                                    // Subscribing makes the uploaded folder show up in IMAP
                                    // clients that list only subscribed folders; a failure here
                                    // does not stop the upload.
                                    imapClient.SubscribeFolder(imapClient.CurrentFolder.Name);
                                }
                                catch (System.Exception)
                                {
                                }
                                try
                                {
                                    List<ArchiveFileInfo> archiveFiles = GetFolderList(folderpath);

                                    if (this.btnStart.InvokeRequired)
                                    {
                                        this.btnStart.Invoke(new MethodInvoker(delegate
                                        {
                                            // Adding one keeps Maximum at least 1 and above every
                                            // value folderCounter can reach in this folder.
                                            progressBar1.Maximum = archiveFiles.Count + 1;
                                            lblStatus.Text = "Exporting Folder " + foldername + "...";
                                        }));
                                    }
                                    else
                                    {
                                        progressBar1.Maximum = archiveFiles.Count + 1;
                                        lblStatus.Text = "Exporting Folder " + foldername + "...";
                                    }


                                    if (archiveFiles.Count > 0)
                                    {
                                        int folderCounter = 0;
                                        int TotalCounter = archiveFiles.Count;
                                        foreach (ArchiveFileInfo entries in archiveFiles)
                                        {
                                            // Only entries whose type is "mail" go on to
                                            // conversion and counting; other types are loaded and
                                            // then ignored.
                                            OLMMessageInfo messageInfo = olmReader.LoadMessageFromArchive(entries);

                                            if (messageInfo.messagetype == "mail")
                                            {
                                                // Unless SoftwareAs is "free" in any case, the loop
                                                // stops once folderCounter exceeds 29, which means
                                                // after 30 counted messages in this folder.
                                                if (SoftwareAs.ToLower() != "free" && folderCounter > 29)
                                                {
                                                    break;
                                                }
                                                try
                                                {
                                                    MapiMessage MapiMsg = olmReader.ConvertToMapiMessage(messageInfo);
                                                    // Messages whose class contains any of these
                                                    // substrings in any case are not uploaded, but they
                                                    // still advance folderCounter below.
                                                    if (!MapiMsg.MessageClass.ToLower().Contains("appoint") && !MapiMsg.MessageClass.ToLower().Contains("meeting") && !MapiMsg.MessageClass.ToLower().Contains("activity") && !MapiMsg.MessageClass.ToLower().Contains("report") && !MapiMsg.MessageClass.ToLower().Contains("postitem") && !MapiMsg.MessageClass.ToLower().Contains("contact"))
                                                    {
                                                        Write2StoreRootWithFolderStructure(MapiMsg.MessageClass, MapiMsg);
                                                    }
                                                    // The counter advances for every converted mail,
                                                    // uploaded or not. A conversion failure skips this
                                                    // step and only raises failedCount, so the progress
                                                    // bar can finish below its maximum.
                                                    folderCounter++;
                                                    if (this.btnStart.InvokeRequired)
                                                    {
                                                        // Invoke runs the delegate synchronously, so the
                                                        // captured folderCounter still holds the value for
                                                        // this message when the label is set.
                                                        this.btnStart.Invoke(new MethodInvoker(delegate
                                                        {
                                                            progressBar1.Value = folderCounter;
                                                            if (MapiMsg.Subject != null)
                                                            {
                                                                lblStatus.Text = "Exporting " + folderCounter + "/" + TotalCounter + "   " + MapiMsg.Subject + "...";
                                                            }
                                                        }));
                                                    }
                                                    else if (MapiMsg.Subject != null)
                                                    {
                                                        lblStatus.Text = "Exporting " + folderCounter + "/" + TotalCounter + "   " + MapiMsg.Subject + "...";
                                                    }
                                                }
                                                catch
                                                {
                                                    failedCount++;
                                                }
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    // Restores the UI after all folders are processed; the summary reports the
                    // total failedCount, including failures from earlier runs on this form.
                    if (button3.InvokeRequired)
                    {
                        button3.Invoke(new MethodInvoker(delegate
                        {
                            button3.Enabled = true;
                            progressBar1.Value = 0;
                            btnCancel.Text = "Close";
                            lblStatus.Text = failedCount > 0 ? "Completed... mails not uploaded: " + failedCount : "Completed...";
                        }));
                    }
                    else
                    {
                        button3.Enabled = true;
                        progressBar1.Value = 0;
                        btnCancel.Text = "Close";
                        lblStatus.Text = failedCount > 0 ? "Completed... mails not uploaded: " + failedCount : "Completed...";
                    }
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// Does nothing when no target folder was resolved. Otherwise it passes the message to
        /// WriteEmailToStore, and any exception is suppressed so the calling loop continues.
        /// </summary>
        private void Write2StoreRootWithFolderStructure(string messageClass, MapiMessage msg)
        {
            try
            {
                if (targetFolderInfo != null)
                {

                    try
                    {
                        if (messageClass == "PR_MESSAGE_CLASS : IPM.Post" || messageClass == "User")
                        {
                            WriteEmailToStore(msg);
                        }
                        else
                        {
                            WriteEmailToStore(msg);
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Saves the message as an EML file in tempPath, appends it to the folder currently
        /// selected on the client (set in BGW_DoWork), and deletes the file in finally whether the
        /// append worked or not. Only append failures add to failedCount; a failed save is dropped
        /// without counting.
        /// </summary>
        private void WriteEmailToStore(MapiMessage mapimsg)
        {
            try
            {
                string msgPath = tempPath + "\\" + GetUniqueFileName()+".eml";
                mapimsg.Save(msgPath, Aspose.Email.SaveOptions.DefaultEml);
                try
                {
                    imapClient.AppendMessage(imapClient.CurrentFolder.Name, msgPath);
                }
                catch (System.Exception)
                {
                    failedCount++;
                }
                finally
                {
                    System.IO.File.Delete(msgPath);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// XORs the four 32-bit words of a new GUID into one value and formats it as uppercase hex
        /// without leading zeros, giving one to eight characters. For example, words 0x1, 0x2, 0x4
        /// and 0x8 combine to 0xF, which gives "F".
        /// </summary>
        public string GetUniqueFileName()
        {
            byte[] u1 = System.Guid.NewGuid().ToByteArray();
            uint u = System.BitConverter.ToUInt32(u1, 0);
            u = u ^ System.BitConverter.ToUInt32(u1, 4);
            u = u ^ System.BitConverter.ToUInt32(u1, 8);
            u = u ^ System.BitConverter.ToUInt32(u1, 12);
            return u.ToString("X");
        }
    }
}
