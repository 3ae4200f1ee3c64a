#pragma warning disable 1591

namespace GalreNor
{
    public partial class Form1
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.migrateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolbar = new System.Windows.Forms.ToolStrip();
            this.openButton = new System.Windows.Forms.ToolStripButton();
            this.ToolbarSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exportButton = new System.Windows.Forms.ToolStripButton();
            this.ToolbarSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.migrateButton = new System.Windows.Forms.ToolStripButton();
            this.ToolbarSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.activationButton = new System.Windows.Forms.ToolStripButton();
            this.ToolbarSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.buyButton = new System.Windows.Forms.ToolStripButton();
            this.ToolbarSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutButton = new System.Windows.Forms.ToolStripButton();
            this.ToolbarSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.exitButton = new System.Windows.Forms.ToolStripButton();
            this.folderTree = new System.Windows.Forms.TreeView();
            this.folderTreeImages = new System.Windows.Forms.ImageList(this.components);
            this.MessageList = new Vartika.FastObjectListView();
            this.serialColumn = new Vartika.OLVColumn();
            this.attachmentColumn = new Vartika.OLVColumn();
            this.typeColumn = new Vartika.OLVColumn();
            this.FromColumn = new Vartika.OLVColumn();
            this.SubjectColumn = new Vartika.OLVColumn();
            this.DateColumn = new Vartika.OLVColumn();
            this.itemImages = new System.Windows.Forms.ImageList(this.components);
            this.CcLabel = new System.Windows.Forms.Label();
            this.ccCaption = new System.Windows.Forms.Label();
            this.ToLabel = new System.Windows.Forms.Label();
            this.toCaption = new System.Windows.Forms.Label();
            this.subjectCaption = new System.Windows.Forms.Label();
            this.FromLabel = new System.Windows.Forms.Label();
            this.dateCaption = new System.Windows.Forms.Label();
            this.SubjectLabel = new System.Windows.Forms.Label();
            this.DateLabel = new System.Windows.Forms.Label();
            this.fromCaption = new System.Windows.Forms.Label();
            this.AttachmentList = new System.Windows.Forms.ListView();
            this.BodyBrowser = new System.Windows.Forms.WebBrowser();
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.logoBox = new System.Windows.Forms.PictureBox();
            this.mainSplitter = new System.Windows.Forms.SplitContainer();
            this.treeSplitter = new System.Windows.Forms.SplitContainer();
            this.mainMenu.SuspendLayout();
            this.toolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MessageList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoBox)).BeginInit();
            this.mainSplitter.Panel1.SuspendLayout();
            this.mainSplitter.Panel2.SuspendLayout();
            this.mainSplitter.SuspendLayout();
            this.treeSplitter.Panel1.SuspendLayout();
            this.treeSplitter.Panel2.SuspendLayout();
            this.treeSplitter.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.mainMenu.AutoSize = false;
            this.mainMenu.BackColor = System.Drawing.Color.DodgerBlue;
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu,
            this.toolsMenu});
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "menuStrip1";
            this.mainMenu.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.mainMenu.Size = new System.Drawing.Size(903, 30);
            this.mainMenu.TabIndex = 2;
            this.mainMenu.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openMenuItem,
            this.saveAsMenuItem,
            this.migrateMenuItem,
            this.exitMenuItem});
            this.fileMenu.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.fileMenu.Name = "fileToolStripMenuItem";
            this.fileMenu.Size = new System.Drawing.Size(67, 30);
            this.fileMenu.Text = "File";
            // 
            // openToolStripMenuItem
            // 
            this.openMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("openToolStripMenuItem.Image")));
            this.openMenuItem.Name = "openToolStripMenuItem";
            this.openMenuItem.Size = new System.Drawing.Size(178, 22);
            this.openMenuItem.Text = "Open Outlook File";
            this.openMenuItem.Click += new System.EventHandler(this.OnOpenFileMenuClick);
            // 
            // saveAsStellarOLMToolStripMenuItem
            // 
            this.saveAsMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("saveAsStellarOLMToolStripMenuItem.Image")));
            this.saveAsMenuItem.Name = "saveAsStellarOLMToolStripMenuItem";
            this.saveAsMenuItem.Size = new System.Drawing.Size(178, 22);
            this.saveAsMenuItem.Text = "Save As VartikaOLM";
            this.saveAsMenuItem.Click += new System.EventHandler(this.OnOpenExportClick);
            // 
            // migrateMenuItem
            // 
            this.migrateMenuItem.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringLookup.GetString(34222))));
            this.migrateMenuItem.Name = Resources2.StringLookup.GetString(34306);
            this.migrateMenuItem.Size = new System.Drawing.Size(178, 22);
            this.migrateMenuItem.Text = Resources2.StringLookup.GetString(34378);
            this.migrateMenuItem.Click += new System.EventHandler(this.OnOpenMigratorClick);
            // 
            // exitToolStripMenuItem
            // 
            this.exitMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("exitToolStripMenuItem.Image")));
            this.exitMenuItem.Name = "exitToolStripMenuItem";
            this.exitMenuItem.Size = new System.Drawing.Size(178, 22);
            this.exitMenuItem.Text = "Exit";
            this.exitMenuItem.Click += new System.EventHandler(this.OnExitMenuClick);
            // 
            // helpToolStripMenuItem
            // 
            this.toolsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpMenuItem});
            this.toolsMenu.ForeColor = System.Drawing.Color.Black;
            this.toolsMenu.Name = "helpToolStripMenuItem";
            this.toolsMenu.Size = new System.Drawing.Size(74, 30);
            this.toolsMenu.Text = "Tools";
            // 
            // activationToolStripMenuItem
            // 
            this.helpMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("activationToolStripMenuItem.Image")));
            this.helpMenuItem.Name = "activationToolStripMenuItem";
            this.helpMenuItem.Size = new System.Drawing.Size(147, 22);
            this.helpMenuItem.Text = "Close File";
            this.helpMenuItem.Click += new System.EventHandler(this.OpenHelpPage);
            // 
            // toolStrip1
            // 
            this.toolbar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toolbar.AutoSize = false;
            this.toolbar.BackColor = System.Drawing.Color.LightSkyBlue;
            this.toolbar.Dock = System.Windows.Forms.DockStyle.None;
            this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openButton,
            this.ToolbarSeparator1,
            this.exportButton,
            this.ToolbarSeparator2,
            this.migrateButton,
            this.ToolbarSeparator3,
            this.activationButton,
            this.ToolbarSeparator4,
            this.buyButton,
            this.ToolbarSeparator6,
            this.aboutButton,
            this.ToolbarSeparator5,
            this.exitButton});
            this.toolbar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolbar.Location = new System.Drawing.Point(0, 30);
            this.toolbar.Name = "toolStrip1";
            this.toolbar.Size = new System.Drawing.Size(903, 56);
            this.toolbar.Stretch = true;
            this.toolbar.TabIndex = 4;
            this.toolbar.Text = "toolStrip1";
            // 
            // picopen
            // 
            this.openButton.BackColor = System.Drawing.Color.Transparent;
            this.openButton.ForeColor = System.Drawing.Color.Black;
            this.openButton.Image = ((System.Drawing.Image)(resources.GetObject("picopen.Image")));
            this.openButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.openButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.openButton.Name = "picopen";
            this.openButton.Size = new System.Drawing.Size(79, 53);
            this.openButton.Text = "Open  File";
            this.openButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.openButton.Click += new System.EventHandler(this.OpenBrowseDialog);
            // 
            // toolStripSeparator1
            // 
            this.ToolbarSeparator1.Name = "toolStripSeparator1";
            this.ToolbarSeparator1.Size = new System.Drawing.Size(6, 56);
            // 
            // toolsavefile
            // 
            this.exportButton.BackColor = System.Drawing.Color.Transparent;
            this.exportButton.ForeColor = System.Drawing.Color.Black;
            this.exportButton.Image = ((System.Drawing.Image)(resources.GetObject("toolsavefile.Image")));
            this.exportButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.exportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exportButton.Name = "toolsavefile";
            this.exportButton.Size = new System.Drawing.Size(105, 53);
            this.exportButton.Text = "Save As File";
            this.exportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.exportButton.Visible = false;
            this.exportButton.Click += new System.EventHandler(this.OpenOlmExportDialog);
            // 
            // toolStripSeparator3
            // 
            this.ToolbarSeparator2.Name = "toolStripSeparator3";
            this.ToolbarSeparator2.Size = new System.Drawing.Size(6, 56);
            this.ToolbarSeparator2.Visible = false;
            // 
            // tbBtnDetails
            // 
            this.migrateButton.BackColor = System.Drawing.Color.Transparent;
            this.migrateButton.ForeColor = System.Drawing.Color.Black;
            this.migrateButton.Image = ((System.Drawing.Image)(resources.GetObject("tbBtnDetails.Image")));
            this.migrateButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.migrateButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.migrateButton.Name = "tbBtnDetails";
            this.migrateButton.Size = new System.Drawing.Size(72, 53);
            this.migrateButton.Text = "Details";
            this.migrateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.migrateButton.Click += new System.EventHandler(this.OpenGMailMigrator);
            // 
            // toolStripSeparator4
            // 
            this.ToolbarSeparator3.Name = "toolStripSeparator4";
            this.ToolbarSeparator3.Size = new System.Drawing.Size(6, 56);
            // 
            // tbBtnErrorLogs
            // 
            this.activationButton.BackColor = System.Drawing.Color.Transparent;
            this.activationButton.ForeColor = System.Drawing.Color.Black;
            this.activationButton.Image = ((System.Drawing.Image)(resources.GetObject("tbBtnErrorLogs.Image")));
            this.activationButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.activationButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.activationButton.Name = "tbBtnErrorLogs";
            this.activationButton.Size = new System.Drawing.Size(83, 53);
            this.activationButton.Text = "Error Logs";
            this.activationButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.activationButton.Click += new System.EventHandler(this.OnActivateClick);
            // 
            // toolStripSeparator16
            // 
            this.ToolbarSeparator4.Name = "toolStripSeparator16";
            this.ToolbarSeparator4.Size = new System.Drawing.Size(6, 56);
            // 
            // tbBtnPreviewBody
            // 
            this.buyButton.Image = ((System.Drawing.Image)(resources.GetObject("tbBtnPreviewBody.Image")));
            this.buyButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.buyButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buyButton.Name = "tbBtnPreviewBody";
            this.buyButton.Size = new System.Drawing.Size(89, 53);
            this.buyButton.Text = "Email Body";
            this.buyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buyButton.Click += new System.EventHandler(this.OnBuyClick);
            // 
            // toolStripSeparator5
            // 
            this.ToolbarSeparator6.Name = "toolStripSeparator5";
            this.ToolbarSeparator6.Size = new System.Drawing.Size(6, 56);
            // 
            // tbBtnAdvSearch
            // 
            this.aboutButton.BackColor = System.Drawing.Color.Transparent;
            this.aboutButton.ForeColor = System.Drawing.Color.Black;
            this.aboutButton.Image = ((System.Drawing.Image)(resources.GetObject("tbBtnAdvSearch.Image")));
            this.aboutButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.aboutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.aboutButton.Name = "tbBtnAdvSearch";
            this.aboutButton.Size = new System.Drawing.Size(74, 53);
            this.aboutButton.Text = "Mapping";
            this.aboutButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.aboutButton.Click += new System.EventHandler(this.ShowAboutDialog);
            // 
            // toolStripSeparator11
            // 
            this.ToolbarSeparator5.Name = "toolStripSeparator11";
            this.ToolbarSeparator5.Size = new System.Drawing.Size(6, 56);
            // 
            // tbBtnWebAcc
            // 
            this.exitButton.BackColor = System.Drawing.Color.Transparent;
            this.exitButton.ForeColor = System.Drawing.Color.Black;
            this.exitButton.Image = ((System.Drawing.Image)(resources.GetObject("tbBtnWebAcc.Image")));
            this.exitButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.exitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exitButton.Name = "tbBtnWebAcc";
            this.exitButton.Size = new System.Drawing.Size(90, 53);
            this.exitButton.Text = "Migrate to GMail";
            this.exitButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.exitButton.Click += new System.EventHandler(this.OnExitClick);
            // 
            // treeView1
            // 
            this.folderTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.folderTree.CheckBoxes = true;
            this.folderTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.folderTree.FullRowSelect = true;
            this.folderTree.HideSelection = false;
            this.folderTree.HotTracking = true;
            this.folderTree.ImageIndex = 0;
            this.folderTree.ImageList = this.folderTreeImages;
            this.folderTree.Location = new System.Drawing.Point(0, 0);
            this.folderTree.Name = "treeView1";
            this.folderTree.SelectedImageIndex = 0;
            this.folderTree.Size = new System.Drawing.Size(211, 488);
            this.folderTree.TabIndex = 0;
            this.folderTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.checkedChange);
            this.folderTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnFolderSelected);
            // 
            // treeviewimages
            // 
            this.folderTreeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeviewimages.ImageStream")));
            this.folderTreeImages.TransparentColor = System.Drawing.Color.Transparent;
            this.folderTreeImages.Images.SetKeyName(0, "tree_account.ico");
            this.folderTreeImages.Images.SetKeyName(1, "inbox.ico");
            this.folderTreeImages.Images.SetKeyName(2, "calendar.ico");
            this.folderTreeImages.Images.SetKeyName(3, "contact.ico");
            this.folderTreeImages.Images.SetKeyName(4, "tasks.ico");
            this.folderTreeImages.Images.SetKeyName(5, "note.ico");
            this.folderTreeImages.Images.SetKeyName(6, "journal.ico");
            this.folderTreeImages.Images.SetKeyName(7, "delitems.ico");
            this.folderTreeImages.Images.SetKeyName(8, "junk.ico");
            this.folderTreeImages.Images.SetKeyName(9, "msgsent.ico");
            this.folderTreeImages.Images.SetKeyName(10, "archive_icon.ico");
            this.folderTreeImages.Images.SetKeyName(11, "testrun1.ico");
            this.folderTreeImages.Images.SetKeyName(12, "fold.ico");
            this.folderTreeImages.Images.SetKeyName(13, "SKYPE.ico");
            this.folderTreeImages.Images.SetKeyName(14, "documentssss.ico");
            // 
            // objListView1
            // 
            this.MessageList.AllColumns.Add(this.serialColumn);
            this.MessageList.AllColumns.Add(this.attachmentColumn);
            this.MessageList.AllColumns.Add(this.typeColumn);
            this.MessageList.AllColumns.Add(this.FromColumn);
            this.MessageList.AllColumns.Add(this.SubjectColumn);
            this.MessageList.AllColumns.Add(this.DateColumn);
            this.MessageList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MessageList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.MessageList.CellEditUseWholeCell = false;
            this.MessageList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.serialColumn,
            this.attachmentColumn,
            this.typeColumn,
            this.FromColumn,
            this.SubjectColumn,
            this.DateColumn});
            this.MessageList.Cursor = System.Windows.Forms.Cursors.Default;
            this.MessageList.FullRowSelect = true;
            this.MessageList.GridLines = true;
            this.MessageList.HighlightBackgroundColor = System.Drawing.Color.Empty;
            this.MessageList.HighlightForegroundColor = System.Drawing.Color.Empty;
            this.MessageList.LargeImageList = this.itemImages;
            this.MessageList.Location = new System.Drawing.Point(0, 75);
            this.MessageList.Name = "objListView1";
            this.MessageList.ShowGroups = false;
            this.MessageList.Size = new System.Drawing.Size(663, 156);
            this.MessageList.SmallImageList = this.itemImages;
            this.MessageList.TabIndex = 0;
            this.MessageList.UseCompatibleStateImageBehavior = false;
            this.MessageList.View = System.Windows.Forms.View.Details;
            this.MessageList.VirtualMode = true;
            this.MessageList.SelectedIndexChanged += new System.EventHandler(this.OnMessageSelected);
            // 
            // olvColS
            // 
            this.serialColumn.AspectName = "Serial";
            this.serialColumn.Width = 1;
            // 
            // olvColSubject
            // 
            this.attachmentColumn.AspectName = "";
            this.attachmentColumn.HeaderImageKey = "paperclip.ico";
            this.attachmentColumn.Text = "";
            // 
            // olvColAttachment
            // 
            this.typeColumn.HeaderImageKey = "po.ico";
            this.typeColumn.Text = "";
            // 
            // olvColFrom
            // 
            this.FromColumn.AspectName = "From";
            this.FromColumn.Text = "From";
            this.FromColumn.Width = 260;
            // 
            // olvColTo
            // 
            this.SubjectColumn.AspectName = "Subject";
            this.SubjectColumn.Text = "Subject";
            this.SubjectColumn.Width = 260;
            // 
            // olvColDateTime
            // 
            this.DateColumn.AspectName = "Date";
            this.DateColumn.Text = "Sent";
            this.DateColumn.Width = 160;
            // 
            // filesImgList
            // 
            this.itemImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("filesImgList.ImageStream")));
            this.itemImages.TransparentColor = System.Drawing.Color.Transparent;
            this.itemImages.Images.SetKeyName(0, "filedarkblue.ico");
            this.itemImages.Images.SetKeyName(1, "po.ico");
            this.itemImages.Images.SetKeyName(2, "paperclip.ico");
            this.itemImages.Images.SetKeyName(3, "column_sorted.ico");
            this.itemImages.Images.SetKeyName(4, "calendar.ico");
            this.itemImages.Images.SetKeyName(5, "maillight.ico");
            this.itemImages.Images.SetKeyName(6, "mailread.ico");
            this.itemImages.Images.SetKeyName(7, Resources2.StringLookup.GetString(10586));
            // 
            // label12
            // 
            this.CcLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CcLabel.BackColor = System.Drawing.Color.Transparent;
            this.CcLabel.Location = new System.Drawing.Point(55, 59);
            this.CcLabel.Name = "label12";
            this.CcLabel.Size = new System.Drawing.Size(585, 13);
            this.CcLabel.TabIndex = 41;
            // 
            // label11
            // 
            this.ccCaption.AutoSize = true;
            this.ccCaption.BackColor = System.Drawing.Color.Transparent;
            this.ccCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ccCaption.Location = new System.Drawing.Point(2, 59);
            this.ccCaption.Name = "label11";
            this.ccCaption.Size = new System.Drawing.Size(26, 13);
            this.ccCaption.TabIndex = 40;
            this.ccCaption.Text = "CC:";
            // 
            // lbMCT
            // 
            this.ToLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ToLabel.BackColor = System.Drawing.Color.Transparent;
            this.ToLabel.Location = new System.Drawing.Point(55, 41);
            this.ToLabel.Name = "lbMCT";
            this.ToLabel.Size = new System.Drawing.Size(585, 13);
            this.ToLabel.TabIndex = 39;
            // 
            // label10
            // 
            this.toCaption.AutoSize = true;
            this.toCaption.BackColor = System.Drawing.Color.Transparent;
            this.toCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toCaption.Location = new System.Drawing.Point(2, 41);
            this.toCaption.Name = "label10";
            this.toCaption.Size = new System.Drawing.Size(26, 13);
            this.toCaption.TabIndex = 38;
            this.toCaption.Text = "To:";
            // 
            // label3
            // 
            this.subjectCaption.AutoSize = true;
            this.subjectCaption.BackColor = System.Drawing.Color.Transparent;
            this.subjectCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.subjectCaption.Location = new System.Drawing.Point(2, 23);
            this.subjectCaption.Name = "label3";
            this.subjectCaption.Size = new System.Drawing.Size(42, 13);
            this.subjectCaption.TabIndex = 34;
            this.subjectCaption.Text = "Subject:";
            // 
            // lbMMH
            // 
            this.FromLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FromLabel.BackColor = System.Drawing.Color.Transparent;
            this.FromLabel.Location = new System.Drawing.Point(50, 0);
            this.FromLabel.Name = "lbMMH";
            this.FromLabel.Size = new System.Drawing.Size(424, 13);
            this.FromLabel.TabIndex = 36;
            // 
            // label4
            // 
            this.dateCaption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dateCaption.AutoSize = true;
            this.dateCaption.BackColor = System.Drawing.Color.Transparent;
            this.dateCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dateCaption.Location = new System.Drawing.Point(497, 0);
            this.dateCaption.Name = "label4";
            this.dateCaption.Size = new System.Drawing.Size(38, 13);
            this.dateCaption.TabIndex = 32;
            this.dateCaption.Text = "Date:";
            // 
            // label5
            // 
            this.SubjectLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SubjectLabel.BackColor = System.Drawing.Color.Transparent;
            this.SubjectLabel.Location = new System.Drawing.Point(55, 23);
            this.SubjectLabel.Name = "label5";
            this.SubjectLabel.Size = new System.Drawing.Size(585, 13);
            this.SubjectLabel.TabIndex = 37;
            // 
            // label6
            // 
            this.DateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.DateLabel.AutoSize = true;
            this.DateLabel.BackColor = System.Drawing.Color.Transparent;
            this.DateLabel.Location = new System.Drawing.Point(541, 0);
            this.DateLabel.Name = "label6";
            this.DateLabel.Size = new System.Drawing.Size(55, 13);
            this.DateLabel.TabIndex = 33;
            this.DateLabel.Text = "Item Type";
            // 
            // label9
            // 
            this.fromCaption.AutoSize = true;
            this.fromCaption.BackColor = System.Drawing.Color.Transparent;
            this.fromCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fromCaption.Location = new System.Drawing.Point(2, 0);
            this.fromCaption.Name = "label9";
            this.fromCaption.Size = new System.Drawing.Size(54, 13);
            this.fromCaption.TabIndex = 35;
            this.fromCaption.Text = "From:";
            // 
            // listBox2
            // 
            this.AttachmentList.Alignment = System.Windows.Forms.ListViewAlignment.Left;
            this.AttachmentList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AttachmentList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.AttachmentList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AttachmentList.ForeColor = System.Drawing.Color.Black;
            this.AttachmentList.Location = new System.Drawing.Point(0, 75);
            this.AttachmentList.Name = "listBox2";
            this.AttachmentList.Size = new System.Drawing.Size(661, 40);
            this.AttachmentList.TabIndex = 0;
            this.AttachmentList.UseCompatibleStateImageBehavior = false;
            this.AttachmentList.View = System.Windows.Forms.View.SmallIcon;
            this.AttachmentList.SelectedIndexChanged += new System.EventHandler(this.OnAttachmentSelected);
            // 
            // wbDetails
            // 
            this.BodyBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BodyBrowser.Location = new System.Drawing.Point(0, 115);
            this.BodyBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.BodyBrowser.Name = "wbDetails";
            this.BodyBrowser.Size = new System.Drawing.Size(663, 138);
            this.BodyBrowser.TabIndex = 0;
            this.BodyBrowser.Url = new System.Uri("", System.UriKind.Relative);
            // 
            // sbrStatus
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 584);
            this.statusBar.Name = "sbrStatus";
            this.statusBar.Size = new System.Drawing.Size(903, 22);
            this.statusBar.TabIndex = 7;
            this.statusBar.Text = "sbrStatus";
            // 
            // pbarBanner
            // 
            this.logoBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.logoBox.Image = ((System.Drawing.Image)(resources.GetObject("pbarBanner.Image")));
            this.logoBox.Location = new System.Drawing.Point(0, 0);
            this.logoBox.Name = "pbarBanner";
            this.logoBox.Size = new System.Drawing.Size(663, 69);
            this.logoBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.logoBox.TabIndex = 8;
            this.logoBox.TabStop = false;
            // 
            // splitContainer1
            // 
            this.mainSplitter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainSplitter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mainSplitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.mainSplitter.Location = new System.Drawing.Point(12, 91);
            this.mainSplitter.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.mainSplitter.Panel1.Controls.Add(this.folderTree);
            // 
            // splitContainer1.Panel2
            // 
            this.mainSplitter.Panel2.Controls.Add(this.treeSplitter);
            this.mainSplitter.Size = new System.Drawing.Size(882, 490);
            this.mainSplitter.SplitterDistance = 213;
            this.mainSplitter.TabIndex = 9;
            // 
            // splitContainer2
            // 
            this.treeSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeSplitter.Location = new System.Drawing.Point(0, 0);
            this.treeSplitter.Name = "splitContainer2";
            this.treeSplitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.treeSplitter.Panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.treeSplitter.Panel1.Controls.Add(this.MessageList);
            this.treeSplitter.Panel1.Controls.Add(this.logoBox);
            // 
            // splitContainer2.Panel2
            // 
            this.treeSplitter.Panel2.Controls.Add(this.BodyBrowser);
            this.treeSplitter.Panel2.Controls.Add(this.CcLabel);
            this.treeSplitter.Panel2.Controls.Add(this.FromLabel);
            this.treeSplitter.Panel2.Controls.Add(this.ccCaption);
            this.treeSplitter.Panel2.Controls.Add(this.AttachmentList);
            this.treeSplitter.Panel2.Controls.Add(this.ToLabel);
            this.treeSplitter.Panel2.Controls.Add(this.fromCaption);
            this.treeSplitter.Panel2.Controls.Add(this.toCaption);
            this.treeSplitter.Panel2.Controls.Add(this.DateLabel);
            this.treeSplitter.Panel2.Controls.Add(this.subjectCaption);
            this.treeSplitter.Panel2.Controls.Add(this.SubjectLabel);
            this.treeSplitter.Panel2.Controls.Add(this.dateCaption);
            this.treeSplitter.Size = new System.Drawing.Size(663, 488);
            this.treeSplitter.SplitterDistance = 231;
            this.treeSplitter.TabIndex = 0;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(903, 606);
            this.Controls.Add(this.mainSplitter);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.toolbar);
            this.Controls.Add(this.mainMenu);
            this.ForeColor = System.Drawing.Color.Black;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Vartika";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GalreNor";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form1_Load);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MessageList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoBox)).EndInit();
            this.mainSplitter.Panel1.ResumeLayout(false);
            this.mainSplitter.Panel2.ResumeLayout(false);
            this.mainSplitter.ResumeLayout(false);
            this.treeSplitter.Panel1.ResumeLayout(false);
            this.treeSplitter.Panel2.ResumeLayout(false);
            this.treeSplitter.Panel2.PerformLayout();
            this.treeSplitter.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

#pragma warning restore 1591
