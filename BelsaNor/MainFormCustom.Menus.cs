/*
 * Handles three menu actions of the main form and the tree-selection bookkeeping they rely on:
 * loading a mail profile into the tree, removing a top-level tree entry, and starting
 * email-address extraction for the checked folders. Static fields carry state between handlers and
 * dialogs. A right-click on a root node stores it in m_ToremoveNode, and the context-menu handler
 * then consumes and clears it. Profile loading runs on a worker thread while a modal wait dialog
 * blocks the UI thread; the worker closes that dialog when it finishes. Extraction first checks
 * the checked roots against the license counters, then fills m_List and m_ListRoot before opening
 * its modal dialog.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace BelsaNor
{
    public partial class MainFormCustom : Form
    {
        /// <summary>
        /// Adds a mail profile as a new root of treeView1, allowing only one root with the
        /// "Outlook" tag at a time. It does nothing while m_bLoadingProfile is set, so a second
        /// click during a load cannot start a second worker.
        /// </summary>
        private void toolStripMenuItemConfigureOutlook_Click(object sender, EventArgs e)
        {
            try
            {
                // The click arguments are kept in a static so other members of the form can see
                // which click started the current action.
                MainFormCustom.m_ClickArgs = e;
                // m_bLoadingProfile is set by the worker thread below and cleared on both its
                // success and failure paths, so this guard lifts once the load ends either way.
                if (!this.m_bLoadingProfile)
                {
                    bool profileExists = false;
                    // Only top-level nodes are scanned (Parent == null), and every root's Tag is
                    // assumed to be a FolderIdGetSet; a root with any other Tag type would throw
                    // on the cast and end up in the outer catch.
                    if (this.treeView1.Nodes.Count > 0)
                    {
                        foreach (TreeNode treeNode in this.treeView1.Nodes)
                        {
                            if (treeNode.Parent == null && ((FolderIdGetSet)treeNode.Tag).Type == "Outlook")
                            {
                                profileExists = true;
                                break;
                            }
                        }
                    }
                    // An existing profile root blocks the load before the chooser dialog opens, so
                    // the user never picks a second profile.
                    if (profileExists)
                    {
                        MessageBox.Show(this, "Outlook profile already exists.", "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        // The lower panel is shown before the chooser opens; if nothing ends up in
                        // the tree, the check after loading shows the empty-state panel again.
                        this.panelMainBack.Visible = false;
                        this.panelMainLower.Visible = true;
                        // Form1 is modal. After it closes, Form1.m_bProfileChosen and
                        // MainFormCustom.m_ChoosedProfile carry the user's choice. A cancelled
                        // dialog or an empty profile name skips the load.
                        new Form1().ShowDialog();
                        if (Form1.m_bProfileChosen && MainFormCustom.m_ChoosedProfile != "")
                        {
                            // The wait dialog is created on the UI thread so its handle belongs to
                            // that thread, and the worker reaches it only through Invoke.
                            WaitForm progressDialog = new WaitForm(1);
                            // The load runs on a new, non-background thread so the UI thread is
                            // free to run the modal wait dialog. Every UI change inside the worker
                            // goes through Invoke on the control it touches.
                            new Thread(delegate ()
                            {
                                try
                                {
                                    // Set inside the worker so the flag covers exactly the time
                                    // the load takes; the click guard above reads it.
                                    this.m_bLoadingProfile = true;
                                    // Whether the tree was empty is captured before ConfRedemption
                                    // adds nodes. Only a tree that started empty gets the
                                    // automatic select, view and expand of its first root;
                                    // otherwise only the Remove All counter is refreshed.
                                    bool wasEmpty = this.treeView1.Nodes.Count == 0;
                                    this.ConfRedemption();
                                    // Example: with no roots before, ConfRedemption adds one, so
                                    // wasEmpty is true and Nodes[0] is the new profile root, which
                                    // gets selected and opened. With two file roots already
                                    // present, the else branch only updates the counter to the new
                                    // root count.
                                    if (wasEmpty)
                                    {
                                        if (this.treeView1.Nodes.Count > 0)
                                        {
                                            // Nodes.Count can still be 0 here if ConfRedemption
                                            // added nothing, which is why the inner check comes
                                            // before indexing Nodes[0].
                                            this.treeView1.Invoke(new Action(delegate
                                            {
                                                this.treeView1.SelectedNode = this.treeView1.Nodes[0];
                                            }));
                                            // ViewNode reads the node from this static, so
                                            // the static must be assigned before the call.
                                            MainFormCustom.m_SelectArgs = new TreeViewEventArgs(this.treeView1.Nodes[0]);
                                            this.ViewNode();
                                            this.buttonRemoveAll.Invoke(new Action(delegate ()
                                            {
                                                // The button text is rebuilt from funToGetRootCount,
                                                // so for three top-level nodes it reads "Remove All
                                                // [3]".
                                                this.buttonRemoveAll.Text = "Remove All [" + this.funToGetRootCount().ToString() + "]";
                                            }));
                                            // Expanding happens after ViewNode, so the first root
                                            // is both displayed and opened in the tree once
                                            // loading ends.
                                            this.ExpandingNode(this.treeView1.Nodes[0]);
                                        }
                                    }
                                    else
                                    {
                                        this.buttonRemoveAll.Invoke(new Action(delegate ()
                                        {
                                            this.buttonRemoveAll.Text = "Remove All [" + this.funToGetRootCount().ToString() + "]";
                                        }));
                                    }
                                    // The flag is cleared before the dialog is closed, so a click
                                    // that arrives as soon as the dialog goes away is no longer
                                    // blocked.
                                    this.m_bLoadingProfile = false;
                                    progressDialog.Invoke(new Action(delegate ()
                                    {
                                        progressDialog.Close();
                                    }));
                                    return;
                                }
                                catch (Exception)
                                {
                                    // The failure path mirrors the success path: the flag is
                                    // cleared and the dialog is closed, so the UI thread's
                                    // ShowDialog below returns instead of waiting forever.
                                    this.m_bLoadingProfile = false;
                                    progressDialog.Invoke(new Action(delegate ()
                                    {
                                        progressDialog.Close();
                                    }));
                                    return;
                                }
                            }).Start();
                            // ShowDialog blocks the UI thread here until the worker closes the
                            // dialog through Invoke, so the tree checks that follow see the
                            // finished load.
                            progressDialog.ShowDialog();
                        }
                        // Also runs when the chooser was cancelled; if the tree is still empty,
                        // the start panel comes back and the lower panel hides again.
                        if (this.treeView1.Nodes.Count <= 0)
                        {
                            this.panelMainBack.Visible = true;
                            this.panelMainLower.Visible = false;
                        }
                        else
                        {
                            // Save and export menu items are enabled only once the tree has at
                            // least one root; the remove handler disables them again when the last
                            // root goes.
                            this.sToolStripMenuItem.Enabled = true;
                            this.toolStripMenuItemExport.Enabled = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Removes the root node stored by the right-click handler after a Yes/No prompt, choosing
        /// the prompt and the preview reset by the Type string in the node's FolderIdGetSet tag.
        /// When the removed source is the one currently being viewed, the preview, grid, labels and
        /// navigation buttons are cleared first. A Type that matches no branch removes nothing.
        /// </summary>
        private void cmsRemove1_Click(object sender, EventArgs e)
        {
            // m_boolRemoving stays true for the whole handler and is reset at its end, including
            // after a caught exception, because the catch block does not rethrow.
            MainFormCustom.m_boolRemoving = true;
            try
            {
                // m_ToremoveNode is null unless a root node was right-clicked since the last
                // removal; a null node skips straight to the panel and counter update.
                if (MainFormCustom.m_ToremoveNode != null)
                {
                    // Every branch below reads this tag: Path for the prompt and the OST/PST
                    // match, RootID or StoreId to decide whether the removed source is the one on
                    // screen.
                    FolderIdGetSet folderIdGetSet = (FolderIdGetSet)MainFormCustom.m_ToremoveNode.Tag;
                    // OST/PST roots are matched against the viewed file by full path equality, so
                    // the view is reset only when m_ViewFile is exactly this root's Path.
                    if (folderIdGetSet.Type == "OST/PST")
                    {
                        if (MessageBox.Show(this, "Do you want to remove the selected file?\n" + folderIdGetSet.Path, "OST to PST Pro", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // Only when this file is the one on screen are the preview and grid
                            // reset; removing a file that is not being viewed leaves the current
                            // view untouched.
                            if (MainFormCustom.m_ViewFile == folderIdGetSet.Path)
                            {
                                // The old preview is deleted and then rewritten as an empty HTML
                                // page, so the browser control loads a blank document instead of
                                // the removed file's last message.
                                if (File.Exists(MainFormCustom.m_TempDirectory + "\\Preview.html"))
                                {
                                    File.Delete(MainFormCustom.m_TempDirectory + "\\Preview.html");
                                }
                                string previewPath = MainFormCustom.m_TempDirectory + "\\Preview.html";
                                if (!File.Exists(previewPath))
                                {
                                    // Because the file was just deleted, this writes a fresh empty
                                    // page in most cases; the Exists check keeps an existing file
                                    // if the delete did not take effect.
                                    StreamWriter streamWriter = new StreamWriter(previewPath);
                                    streamWriter.WriteLine("<!DOCTYPE html><html><body></body></html>");
                                    streamWriter.Close();
                                }
                                FileInfo fInfo = new FileInfo(previewPath);
                                // Navigation, refresh and show are three separate Invoke calls, so
                                // they run in this order on the control's thread.
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Url = new Uri("file:///" + fInfo.FullName);
                                }));
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Refresh();
                                }));
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Show();
                                }));
                                // The grid rows, folder label, item counter and back/forward
                                // buttons are reset to their empty state, matching the blank
                                // preview.
                                this.dataGridView1.Rows.Clear();
                                this.labelViewedFolder.Text = "Viewed Folder :";
                                this.labelCountShow.Text = "0 to 0 items of 0";
                                this.buttonBack.Enabled = false;
                                this.buttonForward.Enabled = false;
                            }
                            // Only the right-clicked root is removed; its child nodes go with it.
                            this.treeView1.Nodes.Remove(MainFormCustom.m_ToremoveNode);
                        }
                    }
                    else if (folderIdGetSet.Type == "Outlook")
                    {
                        // Removing a profile removes every top-level node whose tag Type is
                        // "Outlook", not only the right-clicked one.
                        if (MessageBox.Show(this, "Do you want to remove Outlook Profile?", "OST to PST Pro", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // The view is reset whenever any profile content is on screen
                            // (m_ViewType is "Outlook"), with no ID comparison, because all
                            // profile roots are removed together.
                            if (MainFormCustom.m_ViewType == "Outlook")
                            {
                                if (File.Exists(MainFormCustom.m_TempDirectory + "\\Preview.html"))
                                {
                                    File.Delete(MainFormCustom.m_TempDirectory + "\\Preview.html");
                                }
                                string previewPath = MainFormCustom.m_TempDirectory + "\\Preview.html";
                                if (!File.Exists(previewPath))
                                {
                                    StreamWriter streamWriter = new StreamWriter(previewPath);
                                    streamWriter.WriteLine("<!DOCTYPE html><html><body></body></html>");
                                    streamWriter.Close();
                                }
                                FileInfo fInfo = new FileInfo(previewPath);
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Url = new Uri("file:///" + fInfo.FullName);
                                }));
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Refresh();
                                }));
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Show();
                                }));
                                this.dataGridView1.Rows.Clear();
                                this.labelViewedFolder.Text = "Viewed Folder :";
                                this.labelCountShow.Text = "0 to 0 items of 0";
                                this.buttonBack.Enabled = false;
                                this.buttonForward.Enabled = false;
                            }
                            // Roots are copied into a separate list first, so removing nodes does
                            // not change the collection that is being enumerated.
                            List<TreeNode> rootNodes = new List<TreeNode>();
                            foreach (TreeNode treeNode in this.treeView1.Nodes)
                            {
                                // Nodes holds the tree's top-level nodes, so each of them has
                                // Level 0 and all of them are gathered here.
                                if (treeNode.Level == 0)
                                {
                                    rootNodes.Add(treeNode);
                                }
                            }
                            if (rootNodes.Count > 0)
                            {
                                for (int i = 0; i < rootNodes.Count; i++)
                                {
                                    FolderIdGetSet rootTag = (FolderIdGetSet)rootNodes[i].Tag;
                                    // For example, with roots [profile, file A, profile], the loop
                                    // removes both profile roots and leaves only file A.
                                    if (rootTag.Type == "Outlook")
                                    {
                                        this.treeView1.Nodes.Remove(rootNodes[i]);
                                    }
                                }
                            }
                        }
                    }
                    else if (folderIdGetSet.Type == "MBOX Folder" || folderIdGetSet.Type == "MBOX Root Folder"
                        || folderIdGetSet.Type == "MBOX Root Folder File")
                    {
                        // The three MBOX folder-type tags share one prompt and one reset rule.
                        if (MessageBox.Show(this, "Do you want to remove the selected folder/file ?\n" + folderIdGetSet.Path, "OST to PST Pro", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // The view is reset only when an MBOX folder view is open and it
                            // belongs to the same root (RootID equals m_ViewRootID); an MBOX File
                            // view is handled in its own branch.
                            if (MainFormCustom.m_ViewType == "MBOX Folder" || MainFormCustom.m_ViewType == "MBOX Root Folder")
                            {
                                // RootID ties the removed root to the viewed folder, so removing a
                                // different MBOX root leaves the current view in place.
                                if (folderIdGetSet.RootID == MainFormCustom.m_ViewRootID)
                                {
                                    if (File.Exists(MainFormCustom.m_TempDirectory + "\\Preview.html"))
                                    {
                                        File.Delete(MainFormCustom.m_TempDirectory + "\\Preview.html");
                                    }
                                    string previewPath = MainFormCustom.m_TempDirectory + "\\Preview.html";
                                    if (!File.Exists(previewPath))
                                    {
                                        StreamWriter streamWriter = new StreamWriter(previewPath);
                                        streamWriter.WriteLine("<!DOCTYPE html><html><body></body></html>");
                                        streamWriter.Close();
                                    }
                                    FileInfo fInfo = new FileInfo(previewPath);
                                    this.wB.Invoke(new Action(delegate ()
                                    {
                                        this.wB.Url = new Uri("file:///" + fInfo.FullName);
                                    }));
                                    this.wB.Invoke(new Action(delegate ()
                                    {
                                        this.wB.Refresh();
                                    }));
                                    this.wB.Invoke(new Action(delegate ()
                                    {
                                        this.wB.Show();
                                    }));
                                    this.dataGridView1.Rows.Clear();
                                    this.labelViewedFolder.Text = "Viewed Folder :";
                                    this.labelCountShow.Text = "0 to 0 items of 0";
                                    this.buttonBack.Enabled = false;
                                    this.buttonForward.Enabled = false;
                                }
                            }
                            // The node is removed whether or not the view was reset.
                            this.treeView1.Nodes.Remove(MainFormCustom.m_ToremoveNode);
                        }
                    }
                    else if (folderIdGetSet.Type == "MBOX File")
                    {
                        // A single MBOX file root is matched against the view by StoreId instead
                        // of RootID.
                        if (MessageBox.Show(this, "Do you want to remove the selected folder/file ?\n" + folderIdGetSet.Path, "OST to PST Pro", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // Both conditions must hold: the current view is of type "MBOX File"
                            // and its store is this node's StoreId.
                            if (MainFormCustom.m_ViewType == "MBOX File" && folderIdGetSet.StoreId == MainFormCustom.m_ViewStoreID)
                            {
                                if (File.Exists(MainFormCustom.m_TempDirectory + "\\Preview.html"))
                                {
                                    File.Delete(MainFormCustom.m_TempDirectory + "\\Preview.html");
                                }
                                string previewPath = MainFormCustom.m_TempDirectory + "\\Preview.html";
                                if (!File.Exists(previewPath))
                                {
                                    StreamWriter streamWriter = new StreamWriter(previewPath);
                                    streamWriter.WriteLine("<!DOCTYPE html><html><body></body></html>");
                                    streamWriter.Close();
                                }
                                FileInfo fInfo = new FileInfo(previewPath);
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Url = new Uri("file:///" + fInfo.FullName);
                                }));
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Refresh();
                                }));
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Show();
                                }));
                                this.dataGridView1.Rows.Clear();
                                this.labelViewedFolder.Text = "Viewed Folder :";
                                this.labelCountShow.Text = "0 to 0 items of 0";
                                this.buttonBack.Enabled = false;
                                this.buttonForward.Enabled = false;
                            }
                            // The removal happens after the view reset, so the grid never shows
                            // items from a node that is already gone from the tree.
                            this.treeView1.Nodes.Remove(MainFormCustom.m_ToremoveNode);
                        }
                    }
                    else if (folderIdGetSet.Type == "EML Folder")
                    {
                        // EML, MSG and EMLX folder roots follow the same pattern: confirm with the
                        // path, reset the view if its type and RootID match, then remove the node.
                        if (MessageBox.Show(this, "Do you want to remove the selected Folder for EML?\n" + folderIdGetSet.Path, "OST to PST Pro", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // Both the view type and the RootID must match; a view of a different
                            // EML root leaves the preview in place.
                            if (MainFormCustom.m_ViewType == "EML Folder" && folderIdGetSet.RootID == MainFormCustom.m_ViewRootID)
                            {
                                if (File.Exists(MainFormCustom.m_TempDirectory + "\\Preview.html"))
                                {
                                    File.Delete(MainFormCustom.m_TempDirectory + "\\Preview.html");
                                }
                                string previewPath = MainFormCustom.m_TempDirectory + "\\Preview.html";
                                if (!File.Exists(previewPath))
                                {
                                    StreamWriter streamWriter = new StreamWriter(previewPath);
                                    streamWriter.WriteLine("<!DOCTYPE html><html><body></body></html>");
                                    streamWriter.Close();
                                }
                                FileInfo fInfo = new FileInfo(previewPath);
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Url = new Uri("file:///" + fInfo.FullName);
                                }));
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Refresh();
                                }));
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Show();
                                }));
                                this.dataGridView1.Rows.Clear();
                                this.labelViewedFolder.Text = "Viewed Folder :";
                                this.labelCountShow.Text = "0 to 0 items of 0";
                                this.buttonBack.Enabled = false;
                                this.buttonForward.Enabled = false;
                            }
                            // Removes the EML folder root after a Yes answer; with No, the tree
                            // and the view stay unchanged.
                            this.treeView1.Nodes.Remove(MainFormCustom.m_ToremoveNode);
                        }
                    }
                    else if (folderIdGetSet.Type == "MSG Folder")
                    {
                        // The MSG folder branch shows the same kind of prompt, with the MSG
                        // wording and this root's path.
                        if (MessageBox.Show(this, "Do you want to remove the selected Folder for MSG?\n" + folderIdGetSet.Path, "OST to PST Pro", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // Requires an "MSG Folder" view of this exact root before resetting
                            // the preview and grid.
                            if (MainFormCustom.m_ViewType == "MSG Folder" && folderIdGetSet.RootID == MainFormCustom.m_ViewRootID)
                            {
                                if (File.Exists(MainFormCustom.m_TempDirectory + "\\Preview.html"))
                                {
                                    File.Delete(MainFormCustom.m_TempDirectory + "\\Preview.html");
                                }
                                string previewPath = MainFormCustom.m_TempDirectory + "\\Preview.html";
                                if (!File.Exists(previewPath))
                                {
                                    StreamWriter streamWriter = new StreamWriter(previewPath);
                                    streamWriter.WriteLine("<!DOCTYPE html><html><body></body></html>");
                                    streamWriter.Close();
                                }
                                FileInfo fInfo = new FileInfo(previewPath);
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Url = new Uri("file:///" + fInfo.FullName);
                                }));
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Refresh();
                                }));
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Show();
                                }));
                                this.dataGridView1.Rows.Clear();
                                this.labelViewedFolder.Text = "Viewed Folder :";
                                this.labelCountShow.Text = "0 to 0 items of 0";
                                this.buttonBack.Enabled = false;
                                this.buttonForward.Enabled = false;
                            }
                            this.treeView1.Nodes.Remove(MainFormCustom.m_ToremoveNode);
                        }
                    }
                    else if (folderIdGetSet.Type == "EMLX Folder")
                    {
                        // The EMLX folder branch uses the EMLX wording and the same
                        // confirm-then-remove order.
                        if (MessageBox.Show(this, "Do you want to remove the selected Folder for EMLX?\n" + folderIdGetSet.Path, "OST to PST Pro", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // Requires an "EMLX Folder" view whose RootID equals this root's
                            // RootID.
                            if (MainFormCustom.m_ViewType == "EMLX Folder" && folderIdGetSet.RootID == MainFormCustom.m_ViewRootID)
                            {
                                if (File.Exists(MainFormCustom.m_TempDirectory + "\\Preview.html"))
                                {
                                    File.Delete(MainFormCustom.m_TempDirectory + "\\Preview.html");
                                }
                                string previewPath = MainFormCustom.m_TempDirectory + "\\Preview.html";
                                if (!File.Exists(previewPath))
                                {
                                    StreamWriter streamWriter = new StreamWriter(previewPath);
                                    streamWriter.WriteLine("<!DOCTYPE html><html><body></body></html>");
                                    streamWriter.Close();
                                }
                                FileInfo fInfo = new FileInfo(previewPath);
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Url = new Uri("file:///" + fInfo.FullName);
                                }));
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Refresh();
                                }));
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Show();
                                }));
                                this.dataGridView1.Rows.Clear();
                                this.labelViewedFolder.Text = "Viewed Folder :";
                                this.labelCountShow.Text = "0 to 0 items of 0";
                                this.buttonBack.Enabled = false;
                                this.buttonForward.Enabled = false;
                            }
                            this.treeView1.Nodes.Remove(MainFormCustom.m_ToremoveNode);
                        }
                    }
                    else if (folderIdGetSet.Type == "EML File")
                    {
                        // File-type EML roots reuse the EML folder prompt text but compare against
                        // a different view type below.
                        if (MessageBox.Show(this, "Do you want to remove the selected Folder for EML?\n" + folderIdGetSet.Path, "OST to PST Pro", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // For file-type roots the matching view type is "EML Folder Search",
                            // not "EML Folder"; an "EML Folder" view of the same RootID is not
                            // reset by this branch.
                            if (MainFormCustom.m_ViewType == "EML Folder Search" && folderIdGetSet.RootID == MainFormCustom.m_ViewRootID)
                            {
                                if (File.Exists(MainFormCustom.m_TempDirectory + "\\Preview.html"))
                                {
                                    File.Delete(MainFormCustom.m_TempDirectory + "\\Preview.html");
                                }
                                string previewPath = MainFormCustom.m_TempDirectory + "\\Preview.html";
                                if (!File.Exists(previewPath))
                                {
                                    StreamWriter streamWriter = new StreamWriter(previewPath);
                                    streamWriter.WriteLine("<!DOCTYPE html><html><body></body></html>");
                                    streamWriter.Close();
                                }
                                FileInfo fInfo = new FileInfo(previewPath);
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Url = new Uri("file:///" + fInfo.FullName);
                                }));
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Refresh();
                                }));
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Show();
                                }));
                                this.dataGridView1.Rows.Clear();
                                this.labelViewedFolder.Text = "Viewed Folder :";
                                this.labelCountShow.Text = "0 to 0 items of 0";
                                this.buttonBack.Enabled = false;
                                this.buttonForward.Enabled = false;
                            }
                            this.treeView1.Nodes.Remove(MainFormCustom.m_ToremoveNode);
                        }
                    }
                    else if (folderIdGetSet.Type == "EMLX File")
                    {
                        // EMLX file roots pair with the "EMLX Folder Search" view type in the same
                        // way.
                        if (MessageBox.Show(this, "Do you want to remove the selected Folder for EMLX?\n" + folderIdGetSet.Path, "OST to PST Pro", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // Reset only when an "EMLX Folder Search" view of this RootID is on
                            // screen.
                            if (MainFormCustom.m_ViewType == "EMLX Folder Search" && folderIdGetSet.RootID == MainFormCustom.m_ViewRootID)
                            {
                                if (File.Exists(MainFormCustom.m_TempDirectory + "\\Preview.html"))
                                {
                                    File.Delete(MainFormCustom.m_TempDirectory + "\\Preview.html");
                                }
                                string previewPath = MainFormCustom.m_TempDirectory + "\\Preview.html";
                                if (!File.Exists(previewPath))
                                {
                                    StreamWriter streamWriter = new StreamWriter(previewPath);
                                    streamWriter.WriteLine("<!DOCTYPE html><html><body></body></html>");
                                    streamWriter.Close();
                                }
                                FileInfo fInfo = new FileInfo(previewPath);
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Url = new Uri("file:///" + fInfo.FullName);
                                }));
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Refresh();
                                }));
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Show();
                                }));
                                this.dataGridView1.Rows.Clear();
                                this.labelViewedFolder.Text = "Viewed Folder :";
                                this.labelCountShow.Text = "0 to 0 items of 0";
                                this.buttonBack.Enabled = false;
                                this.buttonForward.Enabled = false;
                            }
                            this.treeView1.Nodes.Remove(MainFormCustom.m_ToremoveNode);
                        }
                    }
                    else if (folderIdGetSet.Type == "MSG File")
                    {
                        // MSG file roots pair with the "MSG Folder Search" view type.
                        if (MessageBox.Show(this, "Do you want to remove the selected Folder for MSG?\n" + folderIdGetSet.Path, "OST to PST Pro", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // Reset only when an "MSG Folder Search" view of this RootID is on
                            // screen.
                            if (MainFormCustom.m_ViewType == "MSG Folder Search" && folderIdGetSet.RootID == MainFormCustom.m_ViewRootID)
                            {
                                if (File.Exists(MainFormCustom.m_TempDirectory + "\\Preview.html"))
                                {
                                    File.Delete(MainFormCustom.m_TempDirectory + "\\Preview.html");
                                }
                                string previewPath = MainFormCustom.m_TempDirectory + "\\Preview.html";
                                if (!File.Exists(previewPath))
                                {
                                    StreamWriter streamWriter = new StreamWriter(previewPath);
                                    streamWriter.WriteLine("<!DOCTYPE html><html><body></body></html>");
                                    streamWriter.Close();
                                }
                                FileInfo fInfo = new FileInfo(previewPath);
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Url = new Uri("file:///" + fInfo.FullName);
                                }));
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Refresh();
                                }));
                                this.wB.Invoke(new Action(delegate ()
                                {
                                    this.wB.Show();
                                }));
                                this.dataGridView1.Rows.Clear();
                                this.labelViewedFolder.Text = "Viewed Folder :";
                                this.labelCountShow.Text = "0 to 0 items of 0";
                                this.buttonBack.Enabled = false;
                                this.buttonForward.Enabled = false;
                            }
                            this.treeView1.Nodes.Remove(MainFormCustom.m_ToremoveNode);
                        }
                    }
                }
                // Runs after any removal, or none: an empty tree shows the start panel and
                // disables save and export again, and a non-empty tree only gets its counter
                // refreshed.
                if (this.treeView1.Nodes.Count <= 0)
                {
                    this.panelMainBack.Visible = true;
                    this.panelMainLower.Visible = false;
                    this.sToolStripMenuItem.Enabled = false;
                    this.toolStripMenuItemExport.Enabled = false;
                }
                else
                {
                    // Example: after removing one of three roots, the button reads "Remove All
                    // [2]".
                    this.buttonRemoveAll.Invoke(new Action(delegate ()
                    {
                        this.buttonRemoveAll.Text = "Remove All [" + this.funToGetRootCount().ToString() + "]";
                    }));
                }
                // Cleared so a later context-menu click without a new right-click removes nothing.
                MainFormCustom.m_ToremoveNode = null;
            }
            catch (Exception ex)
            {
                // Logging and the error box are wrapped in their own try so that a failure while
                // reporting does not escape the event handler.
                try
                {
                    this.WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                    MessageBox.Show(this, ex.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                catch (Exception)
                {
                }
            }
            // Reached on both the normal and the exception path, since the catch above handles
            // everything.
            MainFormCustom.m_boolRemoving = false;
        }

        /// <summary>
        /// Records the target for the context-menu remove. Only right-clicks on top-level nodes
        /// update it; right-clicking a child leaves the previous value, which may be null or an
        /// earlier root.
        /// </summary>
        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Level 0 limits removal to whole sources; subfolders cannot be chosen for removal.
            if (e.Button == MouseButtons.Right && e.Node.Level == 0)
            {
                MainFormCustom.m_ToremoveNode = e.Node;
            }
        }

        /// <summary>
        /// Counts the nodes in treeView1.Nodes that have Level 0; it is used for the "Remove All
        /// [n]" caption.
        /// </summary>
        public int funToGetRootCount()
        {
            int count = 0;
            foreach (TreeNode treeNode in this.treeView1.Nodes)
            {
                // Each node in this collection is top-level, so the count equals Nodes.Count.
                if (treeNode.Level == 0)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Empty handler; clicking a grid cell does nothing here.
        /// </summary>
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Starts email-address extraction for the checked tree nodes. It checks the selection,
        /// then, for licensed and unexpired copies, checks the checked roots against the remaining
        /// file count and size quota. Only after those checks does it fill m_List and m_ListRoot
        /// and open the extraction dialog.
        /// </summary>
        private void emailAddressesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Statics from any earlier run are reset first, so a run that stops at a check
                // below leaves m_List and m_ListRoot null instead of holding the previous
                // selection.
                ExtractEmailAddresses.m_BoolFolderOpen = false;
                MainFormCustom.m_List = null;
                MainFormCustom.m_ListRoot = null;
                // m_Choosed records which action is running; "Email" marks address extraction.
                MainFormCustom.m_Choosed = "Email";
                List<TreeNode> checkedNodes = new List<TreeNode>();
                // FindCheckedNodes fills the list from the whole tree; an empty result stops the
                // run with a prompt before any license work.
                this.FindCheckedNodes(checkedNodes, this.treeView1.Nodes);
                if (checkedNodes.Count <= 0)
                {
                    MessageBox.Show(this, "Please select at least one folder to continue.", "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // In the free version the notice is informational only; the run continues and
                    // the quota check below is skipped.
                    if (CForLaunchUp.m_bFreeVersion)
                    {
                        MessageBox.Show(this, "Trial version allows to extract email addresses from 25 items per folder. \nTo extract complete data, purchase the full license.", "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    // Checked MBOX file nodes are collected separately and later appended to the
                    // checked file roots, so they count toward the file limit.
                    List<TreeNode> checkedMboxFiles = new List<TreeNode>();
                    this.FindCheckedNodesMboxFile(checkedMboxFiles, this.treeView1.Nodes);
                    List<TreeNode> fileRoots = new List<TreeNode>();
                    List<TreeNode> sizeRoots = new List<TreeNode>();
                    // Two root lists are built, one for file-counted sources and one for
                    // size-counted sources, and then narrowed to the checked ones.
                    this.FindRootNodesForFile(fileRoots, this.treeView1.Nodes);
                    this.FindRootNodesForSize(sizeRoots, this.treeView1.Nodes);
                    List<TreeNode> checkedFileRoots = new List<TreeNode>();
                    List<TreeNode> checkedSizeRoots = new List<TreeNode>();
                    // The same FindCheckedRootNodesFile filter is used for both lists, since it
                    // only keeps checked entries from the list it is given.
                    this.FindCheckedRootNodesFile(checkedFileRoots, fileRoots);
                    this.FindCheckedRootNodesFile(checkedSizeRoots, sizeRoots);
                    checkedFileRoots.AddRange(checkedMboxFiles);
                    // Total size of the checked size-counted roots, compared below with the
                    // remaining byte quota.
                    long checkedSize = this.FindCheckedRootNodesSize(sizeRoots);
                    int fileCount = checkedFileRoots.Count;
                    // Quota enforcement applies only to a licensed, unexpired copy; free and
                    // expired copies skip straight to the export lists.
                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                    {
                        // Roots already listed in m_UsedFiles are not counted again. Example:
                        // three checked roots with one RootID already used gives fileCount 2.
                        if (CForLaunchUp.m_UsedFiles.Count > 0)
                        {
                            foreach (object obj in checkedFileRoots)
                            {
                                TreeNode treeNode = (TreeNode)obj;
                                FolderIdGetSet folderIdGetSet = (FolderIdGetSet)treeNode.Tag;
                                // m_UsedFiles is matched by RootID, so a root is treated as used
                                // by its identity, not by its path.
                                if (CForLaunchUp.m_UsedFiles.Contains(folderIdGetSet.RootID))
                                {
                                    fileCount--;
                                }
                            }
                        }
                        // m_nTotalSize is in gigabytes and becomes bytes here; with 5 it gives 5 *
                        // 1024 * 1024 * 1024 = 5368709120. The long literals keep the product in
                        // 64-bit arithmetic.
                        long totalSize = CForLaunchUp.m_nTotalSize * 1024L * 1024L * 1024L;
                        // Blocks when the new files exceed the remaining file slots, or when the
                        // checked size exceeds the remaining bytes. Example: 10 allowed, 9 used,
                        // fileCount 2 gives 2 > 1, which blocks.
                        if (fileCount > CForLaunchUp.m_nTotalFile - CForLaunchUp.m_UsedFiles.Count || totalSize - CForLaunchUp.m_UsedSize < checkedSize)
                        {
                            // With no file slots or no bytes left, only the upgrade notice is
                            // shown; otherwise the message states what remains and offers to buy.
                            if (CForLaunchUp.m_nTotalFile - CForLaunchUp.m_UsedFiles.Count == 0 || totalSize - CForLaunchUp.m_UsedSize == 0L)
                            {
                                MessageBox.Show(this, "License limits exceeded. Please upgrade the license.", "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                // The remaining bytes are shown as whole KB, MB and GB by integer
                                // division. Example: 5 GB allowed and 2147483648 used leaves
                                // 3221225472 bytes, shown as 3145728 KB, 3072 MB and 3 GB.
                                long remainingKB = (totalSize - CForLaunchUp.m_UsedSize) / 1024L;
                                long remainingMB = remainingKB / 1024L;
                                long remainingGB = remainingMB / 1024L;
                                // A Yes answer opens the purchase page in the default browser;
                                // either answer ends the run without extracting.
                                if (MessageBox.Show(this, string.Concat(new string[]
                                {
                                    "Currently your license has limit for ",
                                    (CForLaunchUp.m_nTotalFile - CForLaunchUp.m_UsedFiles.Count).ToString(),
                                    " files and [",
                                    remainingKB.ToString(),
                                    "KB= ",
                                    remainingMB.ToString(),
                                    "MB= ",
                                    remainingGB.ToString(),
                                    "GB].\nNeed to buy the license for additional files.\nDo you want to buy?"
                                }), "OST to PST Pro", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                                {
                                    Process.Start("https://www.vendor.example/buy-ost-to-pst.html");
                                }
                            }
                            // The run ends here whenever a limit is exceeded, so m_List and
                            // m_ListRoot stay null.
                            return;
                        }
                    }
                    // The root lists are rebuilt for the dialog: file roots, MBOX roots and size
                    // roots found with the Send variant, each narrowed to its checked entries.
                    List<TreeNode> exportFileRoots = new List<TreeNode>();
                    List<TreeNode> exportSizeRoots = new List<TreeNode>();
                    List<TreeNode> exportMboxRoots = new List<TreeNode>();
                    // These lists are separate from the quota lists above. MBOX roots come from
                    // FindRootNodesForMBOX instead of the checked MBOX file nodes.
                    this.FindRootNodesForFile(exportFileRoots, this.treeView1.Nodes);
                    this.FindRootNodesForMBOX(exportMboxRoots, this.treeView1.Nodes);
                    this.FindRootNodesForSizeSend(exportSizeRoots, this.treeView1.Nodes);
                    List<TreeNode> checkedExportFileRoots = new List<TreeNode>();
                    List<TreeNode> checkedExportSizeRoots = new List<TreeNode>();
                    List<TreeNode> checkedExportMboxRoots = new List<TreeNode>();
                    this.FindCheckedRootNodesFile(checkedExportFileRoots, exportFileRoots);
                    this.FindCheckedRootNodesFile(checkedExportSizeRoots, exportSizeRoots);
                    this.FindCheckedRootNodesFile(checkedExportMboxRoots, exportMboxRoots);
                    // m_List holds every checked node, and m_ListRoot holds the checked roots of
                    // all three kinds in file, size, MBOX order.
                    MainFormCustom.m_List = checkedNodes;
                    MainFormCustom.m_ListRoot = new List<TreeNode>();
                    MainFormCustom.m_ListRoot.AddRange(checkedExportFileRoots);
                    MainFormCustom.m_ListRoot.AddRange(checkedExportSizeRoots);
                    MainFormCustom.m_ListRoot.AddRange(checkedExportMboxRoots);
                    // An existing m_PS is disposed before the dialog opens; the field keeps its
                    // reference afterwards.
                    if (this.m_PS != null)
                    {
                        this.m_PS.Dispose();
                    }
                    // The dialog is modal, so the statics filled above keep this selection until
                    // it closes.
                    new ExtractEmailAddresses().ShowDialog();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
