/*
 * Gives the export and extraction jobs one modal WinForms dialog. A derived class supplies Run.
 * The user picks an existing destination folder, by Browse or by typing it, and Start calls Run,
 * then RecordUsedRoots, shows the returned text and closes with DialogResult.OK. When Run throws,
 * only the exception's message is shown and the dialog stays open, so a failed job records
 * nothing. ReadItems, Limit, OpenFolder and FolderNames are helpers for the derived Run methods:
 * ReadItems turns a tree node's FolderIdGetSet tag into MapiMessage objects read from an Outlook
 * profile through Redemption, from an OLM file, or from any other file through PersonalStorage.
 * The trial flag CForLaunchUp.m_bFreeVersion is read both by the item cap and by the usage record.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Olm;
using Aspose.Email.Storage.Pst;
using Redemption;

namespace BelsaNor
{
    /// <summary>
    /// The dialog shared by the export and extraction jobs: it asks for a destination folder, runs
    /// the job on the checked folders of MainFormCustom and shows the job's result.
    /// </summary>
    public abstract class SelectedFoldersDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelDestination;
        private System.Windows.Forms.TextBox textBoxDestination;
        private System.Windows.Forms.Button buttonBrowse;
        /// <summary>
        /// Protected so a derived Run can read Checked; the constructor hides it when
        /// showOpenFolder is false.
        /// </summary>
        protected System.Windows.Forms.CheckBox checkBoxOpenFolder;
        private System.Windows.Forms.Button buttonStart;
        private System.Windows.Forms.Button buttonCancel;

        protected SelectedFoldersDialog(string title, string startText, bool showOpenFolder)
        {
            // Must come first: the controls set below are null until InitializeComponent creates
            // them.
            InitializeComponent();
            this.Text = title;
            this.buttonStart.Text = startText;
            this.checkBoxOpenFolder.Visible = showOpenFolder;
        }

        /// <summary>Runs the job into the destination folder and returns the message to show.</summary>
        protected abstract string Run(string destination);

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = textBoxDestination.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    textBoxDestination.Text = dialog.SelectedPath;
                }
            }
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            string destination = textBoxDestination.Text;
            // The folder must already exist; the dialog never creates it, and an empty text is
            // rejected before Directory.Exists is asked.
            if (string.IsNullOrEmpty(destination) || !Directory.Exists(destination))
            {
                MessageBox.Show(this, "Please select a destination folder.", "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                string message = Run(destination);
                // Runs only after Run returned without an exception, so usage is recorded only for
                // a job that finished.
                RecordUsedRoots();
                MessageBox.Show(this, message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Tells the caller of ShowDialog that the job ran; Cancel closes without setting a
                // result.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>A licensed run counts each source file once, by its root id, and adds its size.</summary>
        private static void RecordUsedRoots()
        {
            // A trial run records no usage at all.
            if (CForLaunchUp.m_bFreeVersion)
            {
                return;
            }
            // Walks every root in MainFormCustom.m_ListRoot, not just the roots whose folders the
            // job read.
            foreach (TreeNode node in MainFormCustom.m_ListRoot)
            {
                FolderIdGetSet tag = (FolderIdGetSet)node.Tag;
                // Each RootID is counted once across runs: with roots A and B where A is already
                // in m_UsedFiles, only B is added and only B's size is summed.
                if (CForLaunchUp.m_UsedFiles.Contains(tag.RootID))
                {
                    continue;
                }
                CForLaunchUp.m_UsedFiles.Add(tag.RootID);
                // For an Outlook root the path is the profile name handed to Logon, so it is
                // normally no file: the root is still listed but adds 0 bytes.
                if (File.Exists(tag.Path))
                {
                    CForLaunchUp.m_UsedSize += new FileInfo(tag.Path).Length;
                }
            }
        }

        /// <summary>
        /// The items of a checked folder, read from its source: 25 at most in the trial, all
        /// otherwise.
        /// </summary>
        protected static List<MapiMessage> ReadItems(TreeNode node)
        {
            FolderIdGetSet tag = (FolderIdGetSet)node.Tag;
            List<MapiMessage> messages = new List<MapiMessage>();
            // The tag picks the reader: Type "Outlook" means an Outlook profile, otherwise a path
            // ending in .olm is read as OLM, and any other path is opened as a PersonalStorage.
            if (tag.Type == "Outlook")
            {
                RDOSession session = new RDOSession();
                try
                {
                    // Logs on by profile name, then the store and folder are looked up by the ids
                    // saved in the tag.
                    session.Logon(tag.Path);
                    RDOItems items = session.GetStoreFromID(tag.StoreId).GetFolderFromID(tag.FolderId).Items;
                    int count = Limit(items.Count);
                    // Every item passes through this one temporary file, which each SaveAs
                    // overwrites; that works only because each item is loaded before the next one
                    // is saved.
                    string itemPath = Path.Combine(MainFormCustom.m_TempDirectory, "Item.msg");
                    // Redemption numbers items from 1; with 40 items in the trial, count is 25 and
                    // items 1 to 25 are read.
                    for (int i = 1; i <= count; i++)
                    {
                        items[i].SaveAs(itemPath, rdoSaveAsType.olMSG);
                        messages.Add(MapiMessage.Load(itemPath));
                    }
                }
                finally
                {
                    // Logs off even when an item fails; the exception still leaves ReadItems, so
                    // no partial list is returned.
                    session.Logoff();
                }
            }
            else if (tag.Path.EndsWith(".olm", StringComparison.OrdinalIgnoreCase))
            {
                using (OlmStorage olm = OlmStorage.FromFile(tag.Path))
                {
                    // An OLM root node stands for no folder, so it has no items.
                    OlmFolder folder = MainFormCustom.FindOlmFolder(olm, tag.RootID + tag.FolderId);
                    if (folder == null)
                    {
                        return messages;
                    }
                    // Reads from the first message; the count is capped by Limit.
                    foreach (OlmMessageInfo info in folder.EnumerateMessages(0, Limit(folder.MessageCount)))
                    {
                        messages.Add(olm.ExtractMapiMessage(info));
                    }
                }
            }
            else
            {
                // Opened with writable false, since the items are only read.
                using (PersonalStorage pst = PersonalStorage.FromFile(tag.Path, false))
                {
                    FolderInfo folder;
                    // An id that names no folder gives an empty list rather than an error.
                    if (pst.TryToGetFolderById(tag.FolderId, out folder))
                    {
                        foreach (MessageInfo info in folder.GetContents(0, Limit(folder.ContentCount)))
                        {
                            messages.Add(pst.ExtractMessage(info.EntryIdString));
                        }
                    }
                }
            }
            return messages;
        }

        private static int Limit(int count)
        {
            // The trial cap: 40 items give 25, while 10 items stay 10.
            return CForLaunchUp.m_bFreeVersion ? Math.Min(count, 25) : count;
        }

        /// <summary>Opens the folder in the file manager, when the machine has one.</summary>
        protected static void OpenFolder(string folder)
        {
            try
            {
                Process.Start(folder);
            }
            catch (Exception)
            {
                // Without a file manager the files are still written; only the window stays shut.
            }
        }

        /// <summary>The node texts from the root of the tree down to the node.</summary>
        protected static List<string> FolderNames(TreeNode node)
        {
            List<string> names = new List<string>();
            for (TreeNode current = node; current != null; current = current.Parent)
            {
                // Inserting at the front puts the root first: a node "Inbox" under "Mailbox" gives
                // ["Mailbox", "Inbox"].
                names.Insert(0, current.Text);
            }
            return names;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelDestination = new System.Windows.Forms.Label();
            this.textBoxDestination = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.checkBoxOpenFolder = new System.Windows.Forms.CheckBox();
            this.buttonStart = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelDestination
            // 
            this.labelDestination.AutoSize = true;
            this.labelDestination.Location = new System.Drawing.Point(12, 15);
            this.labelDestination.Name = "labelDestination";
            this.labelDestination.Size = new System.Drawing.Size(97, 13);
            this.labelDestination.TabIndex = 0;
            this.labelDestination.Text = "Destination folder:";
            // 
            // textBoxDestination
            // 
            this.textBoxDestination.Location = new System.Drawing.Point(12, 34);
            this.textBoxDestination.Name = "textBoxDestination";
            this.textBoxDestination.Size = new System.Drawing.Size(300, 20);
            this.textBoxDestination.TabIndex = 1;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(318, 32);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.TabIndex = 2;
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // checkBoxOpenFolder
            // 
            this.checkBoxOpenFolder.AutoSize = true;
            this.checkBoxOpenFolder.Location = new System.Drawing.Point(12, 64);
            this.checkBoxOpenFolder.Name = "checkBoxOpenFolder";
            this.checkBoxOpenFolder.Size = new System.Drawing.Size(151, 17);
            this.checkBoxOpenFolder.TabIndex = 3;
            this.checkBoxOpenFolder.Text = "Open the folder when done";
            this.checkBoxOpenFolder.UseVisualStyleBackColor = true;
            // 
            // buttonStart
            // 
            this.buttonStart.Location = new System.Drawing.Point(237, 94);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(75, 23);
            this.buttonStart.TabIndex = 4;
            this.buttonStart.Text = "Start";
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(318, 94);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // SelectedFoldersDialog
            // 
            this.AcceptButton = this.buttonStart;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(405, 129);
            this.Controls.Add(this.labelDestination);
            this.Controls.Add(this.textBoxDestination);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.checkBoxOpenFolder);
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectedFoldersDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
