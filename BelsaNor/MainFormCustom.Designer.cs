namespace BelsaNor
{
    partial class MainFormCustom
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItemConfigureOutlook = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.sToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.emailAddressesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelMainBack = new System.Windows.Forms.Panel();
            this.panelMainLower = new System.Windows.Forms.Panel();
            this.panelTreeview = new System.Windows.Forms.Panel();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.contextMenuStripRemove = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmsRemove1 = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonSelectAll = new System.Windows.Forms.Button();
            this.buttonRemoveAll = new System.Windows.Forms.Button();
            this.imageListRemove = new System.Windows.Forms.ImageList(this.components);
            this.labelViewedFolder = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.ColumnFrom = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSubject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelCountShow = new System.Windows.Forms.Label();
            this.buttonBack = new System.Windows.Forms.Button();
            this.buttonForward = new System.Windows.Forms.Button();
            this.wB = new System.Windows.Forms.WebBrowser();
            this.buttonExport = new System.Windows.Forms.Button();
            this.buttonAttachment = new System.Windows.Forms.Button();
            this.buttonEmail = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.panelMainLower.SuspendLayout();
            this.panelTreeview.SuspendLayout();
            this.contextMenuStripRemove.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemConfigureOutlook,
            this.toolStripMenuItemAddFile,
            this.toolStripMenuItemExport,
            this.sToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1000, 24);
            // 
            // toolStripMenuItemConfigureOutlook
            // 
            this.toolStripMenuItemConfigureOutlook.Name = "toolStripMenuItemConfigureOutlook";
            this.toolStripMenuItemConfigureOutlook.Text = "Configure Outlook";
            this.toolStripMenuItemConfigureOutlook.Click += new System.EventHandler(this.toolStripMenuItemConfigureOutlook_Click);
            // 
            // toolStripMenuItemAddFile
            // 
            this.toolStripMenuItemAddFile.Name = "toolStripMenuItemAddFile";
            this.toolStripMenuItemAddFile.Text = "Add File";
            this.toolStripMenuItemAddFile.Click += new System.EventHandler(this.toolStripMenuItemAddFile_Click);
            // 
            // toolStripMenuItemExport
            // 
            this.toolStripMenuItemExport.Enabled = false;
            this.toolStripMenuItemExport.Name = "toolStripMenuItemExport";
            this.toolStripMenuItemExport.Text = "Export";
            this.toolStripMenuItemExport.Click += new System.EventHandler(this.toolStripMenuItemExport_Click);
            // 
            // sToolStripMenuItem
            // 
            this.sToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.emailAddressesToolStripMenuItem});
            this.sToolStripMenuItem.Enabled = false;
            this.sToolStripMenuItem.Name = "sToolStripMenuItem";
            this.sToolStripMenuItem.Text = "Save";
            this.sToolStripMenuItem.Click += new System.EventHandler(this.sToolStripMenuItem_Click);
            // 
            // emailAddressesToolStripMenuItem
            // 
            this.emailAddressesToolStripMenuItem.Name = "emailAddressesToolStripMenuItem";
            this.emailAddressesToolStripMenuItem.Text = "Email Addresses";
            this.emailAddressesToolStripMenuItem.Click += new System.EventHandler(this.emailAddressesToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // panelMainBack
            // 
            this.panelMainBack.BackgroundImage = global::PelviNia.Properties.Resources.ost_to_pst_pro;
            this.panelMainBack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelMainBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMainBack.Name = "panelMainBack";
            this.panelMainBack.Location = new System.Drawing.Point(0, 24);
            this.panelMainBack.Size = new System.Drawing.Size(1000, 591);
            // 
            // panelMainLower
            // 
            this.panelMainLower.Controls.Add(this.labelViewedFolder);
            this.panelMainLower.Controls.Add(this.dataGridView1);
            this.panelMainLower.Controls.Add(this.labelCountShow);
            this.panelMainLower.Controls.Add(this.buttonBack);
            this.panelMainLower.Controls.Add(this.buttonForward);
            this.panelMainLower.Controls.Add(this.wB);
            this.panelMainLower.Controls.Add(this.buttonExport);
            this.panelMainLower.Controls.Add(this.buttonAttachment);
            this.panelMainLower.Controls.Add(this.buttonEmail);
            this.panelMainLower.Controls.Add(this.panelTreeview);
            this.panelMainLower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMainLower.Name = "panelMainLower";
            this.panelMainLower.Location = new System.Drawing.Point(0, 24);
            this.panelMainLower.Size = new System.Drawing.Size(1000, 591);
            this.panelMainLower.Visible = false;
            // 
            // panelTreeview
            // 
            this.panelTreeview.Controls.Add(this.treeView1);
            this.panelTreeview.Controls.Add(this.buttonSelectAll);
            this.panelTreeview.Controls.Add(this.buttonRemoveAll);
            this.panelTreeview.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelTreeview.Name = "panelTreeview";
            this.panelTreeview.Size = new System.Drawing.Size(260, 591);
            this.panelTreeview.Paint += new System.Windows.Forms.PaintEventHandler(this.panelTreeview_Paint);
            // 
            // treeView1
            // 
            this.treeView1.CheckBoxes = true;
            this.treeView1.ContextMenuStrip = this.contextMenuStripRemove;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.HideSelection = false;
            this.treeView1.Name = "treeView1";
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            // 
            // contextMenuStripRemove
            // 
            this.contextMenuStripRemove.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmsRemove1});
            this.contextMenuStripRemove.Name = "contextMenuStripRemove";
            // 
            // cmsRemove1
            // 
            this.cmsRemove1.Name = "cmsRemove1";
            this.cmsRemove1.Text = "Remove";
            this.cmsRemove1.Click += new System.EventHandler(this.cmsRemove1_Click);
            // 
            // imageListRemove
            // 
            this.imageListRemove.Images.AddRange(new System.Drawing.Image[] {
            global::PelviNia.Properties.Resources.home,
            global::PelviNia.Properties.Resources.home,
            global::PelviNia.Properties.Resources.home});
            // 
            // buttonSelectAll
            // 
            this.buttonSelectAll.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonSelectAll.ImageIndex = 0;
            this.buttonSelectAll.ImageList = this.imageListRemove;
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.Size = new System.Drawing.Size(260, 28);
            this.buttonSelectAll.TabIndex = 1;
            this.buttonSelectAll.Text = "Select All";
            this.buttonSelectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
            // 
            // buttonRemoveAll
            // 
            this.buttonRemoveAll.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonRemoveAll.ImageIndex = 0;
            this.buttonRemoveAll.ImageList = this.imageListRemove;
            this.buttonRemoveAll.Name = "buttonRemoveAll";
            this.buttonRemoveAll.Size = new System.Drawing.Size(260, 28);
            this.buttonRemoveAll.TabIndex = 2;
            this.buttonRemoveAll.Text = "Select to Remove";
            this.buttonRemoveAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonRemoveAll.Click += new System.EventHandler(this.buttonRemoveAll_Click);
            // 
            // labelViewedFolder
            // 
            this.labelViewedFolder.Location = new System.Drawing.Point(270, 8);
            this.labelViewedFolder.Name = "labelViewedFolder";
            this.labelViewedFolder.Size = new System.Drawing.Size(500, 18);
            this.labelViewedFolder.Text = "Viewed Folder :";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnFrom,
            this.ColumnSubject,
            this.ColumnDate});
            this.dataGridView1.Location = new System.Drawing.Point(270, 30);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(720, 250);
            this.dataGridView1.TabIndex = 3;
            this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            // 
            // ColumnFrom
            // 
            this.ColumnFrom.HeaderText = "From";
            this.ColumnFrom.Name = "ColumnFrom";
            // 
            // ColumnSubject
            // 
            this.ColumnSubject.HeaderText = "Subject";
            this.ColumnSubject.Name = "ColumnSubject";
            // 
            // ColumnDate
            // 
            this.ColumnDate.HeaderText = "Date";
            this.ColumnDate.Name = "ColumnDate";
            // 
            // labelCountShow
            // 
            this.labelCountShow.Location = new System.Drawing.Point(270, 290);
            this.labelCountShow.Name = "labelCountShow";
            this.labelCountShow.Size = new System.Drawing.Size(300, 18);
            this.labelCountShow.Text = "0 to 0 items of 0";
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBack.Enabled = false;
            this.buttonBack.Location = new System.Drawing.Point(830, 285);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(75, 25);
            this.buttonBack.TabIndex = 4;
            this.buttonBack.Text = "Back";
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonForward
            // 
            this.buttonForward.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonForward.Enabled = false;
            this.buttonForward.Location = new System.Drawing.Point(915, 285);
            this.buttonForward.Name = "buttonForward";
            this.buttonForward.Size = new System.Drawing.Size(75, 25);
            this.buttonForward.TabIndex = 5;
            this.buttonForward.Text = "Forward";
            this.buttonForward.Click += new System.EventHandler(this.buttonForward_Click);
            // 
            // wB
            // 
            this.wB.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wB.Location = new System.Drawing.Point(270, 318);
            this.wB.Name = "wB";
            this.wB.Size = new System.Drawing.Size(720, 230);
            this.wB.TabIndex = 6;
            // 
            // buttonExport
            // 
            this.buttonExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonExport.Location = new System.Drawing.Point(270, 556);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(120, 28);
            this.buttonExport.TabIndex = 7;
            this.buttonExport.Text = "Export to PST";
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // buttonAttachment
            // 
            this.buttonAttachment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAttachment.Location = new System.Drawing.Point(400, 556);
            this.buttonAttachment.Name = "buttonAttachment";
            this.buttonAttachment.Size = new System.Drawing.Size(120, 28);
            this.buttonAttachment.TabIndex = 8;
            this.buttonAttachment.Text = "Attachments";
            this.buttonAttachment.Click += new System.EventHandler(this.buttonAttachment_Click);
            // 
            // buttonEmail
            // 
            this.buttonEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonEmail.Location = new System.Drawing.Point(530, 556);
            this.buttonEmail.Name = "buttonEmail";
            this.buttonEmail.Size = new System.Drawing.Size(120, 28);
            this.buttonEmail.TabIndex = 9;
            this.buttonEmail.Text = "Email Addresses";
            this.buttonEmail.Click += new System.EventHandler(this.buttonEmail_Click);
            // 
            // MainFormCustom
            // 
            this.ClientSize = new System.Drawing.Size(1000, 615);
            this.Controls.Add(this.panelMainLower);
            this.Controls.Add(this.panelMainBack);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainFormCustom";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "OST to PST Pro";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panelMainLower.ResumeLayout(false);
            this.panelTreeview.ResumeLayout(false);
            this.contextMenuStripRemove.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemConfigureOutlook;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddFile;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemExport;
        private System.Windows.Forms.ToolStripMenuItem sToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem emailAddressesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.Panel panelMainBack;
        private System.Windows.Forms.Panel panelMainLower;
        private System.Windows.Forms.Panel panelTreeview;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripRemove;
        private System.Windows.Forms.ToolStripMenuItem cmsRemove1;
        private System.Windows.Forms.Button buttonSelectAll;
        private System.Windows.Forms.Button buttonRemoveAll;
        private System.Windows.Forms.ImageList imageListRemove;
        private System.Windows.Forms.Label labelViewedFolder;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnFrom;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSubject;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDate;
        private System.Windows.Forms.Label labelCountShow;
        private System.Windows.Forms.Button buttonBack;
        private System.Windows.Forms.Button buttonForward;
        private System.Windows.Forms.WebBrowser wB;
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.Button buttonAttachment;
        private System.Windows.Forms.Button buttonEmail;
    }
}
