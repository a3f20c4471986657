/*
 * Removes loaded mail sources from the form's tree, checks or unchecks every node, and starts an
 * export of the checked items. The remove and select-all handlers share state through the
 * ImageIndex values of buttonRemoveAll and buttonSelectAll: select-all sets remove to 2 (remove
 * all) after checking and 0 after unchecking. Remove handles modes 1 and 2 and shows a prompt for
 * any other value. When a removed root matches what is being viewed, as recorded in m_ViewFile,
 * m_ViewType, m_ViewStoreID and m_ViewRootID, Preview.html in m_TempDirectory is rewritten as a
 * blank page and the item grid, labels and navigation buttons are reset. Export gathers checked
 * nodes through the Find helpers and applies the file and size limits held in CForLaunchUp. It
 * then assigns m_List and m_ListRoot just before opening ExportFileDialogMain, which is
 * constructed with no arguments.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Image = System.Drawing.Image;
using Rectangle = System.Drawing.Rectangle;

namespace BelsaNor
{    
    public partial class MainFormCustom : Form
    {
        /// <summary>
        /// Handles the remove button in three modes chosen by its ImageIndex. A confirmed removal
        /// also resets the preview and item list when a removed root matches the current view, and
        /// an empty tree sends the form back to its start panel. Every path is wrapped in try
        /// blocks, so an exception ends in an error message instead of leaving the click handler.
        /// </summary>
        private void buttonRemoveAll_Click(object sender, EventArgs e)
        {
            // The outer try mainly catches what the inner blocks do not. This includes a failure
            // of the MessageBox call inside an inner catch, which would otherwise escape the
            // handler.
            try
            {
                // ImageIndex selects the mode: 1 removes only the checked top-level sources, 2
                // removes everything, and any other value only asks the user to check something
                // first.
                if(buttonRemoveAll.ImageIndex == 1)
                {
                    // An error here jumps to the catch below. Nodes removed before the failure
                    // stay removed, and the button reset and empty-tree handling that follow the
                    // loop are skipped.
                    try
                    {
                        // Answering No changes nothing: the tree and both button ImageIndex values
                        // stay as they were, so the button remains in checked-removal mode for the
                        // next click.
                        if (MessageBox.Show(this, "Do you want to remove checked files?", "OST to PST Pro", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            TreeNodeCollection nodes = treeView1.Nodes;
                            // The loop walks the root collection from the end, so removing the
                            // current node does not shift the indexes still to be visited.
                            for (int i = nodes.Count; i > 0; i--)
                            {
                                // The Outlook branch can remove several roots in one pass, so the
                                // collection may already be empty before the counter runs out.
                                if (treeView1.Nodes.Count > 0)
                                {
                                    // nodes and treeView1.Nodes are the same live collection, so
                                    // each index is read again after earlier removals.
                                    TreeNode rootNode = nodes[i - 1];
                                    if (rootNode != null)
                                    {
                                        // Every root's Tag must be a FolderIdGetSet, or this cast
                                        // throws and the outer catch shows the error.
                                        FolderIdGetSet rootTag = (FolderIdGetSet)rootNode.Tag;
                                        // Only checked level-0 nodes are removed. Removing a root
                                        // also drops all of its child folders.
                                        if (rootNode.Level == 0 && rootNode.Checked == true)
                                        {
                                            // Type strings are compared exactly and
                                            // case-sensitively. A checked root whose Type matches
                                            // none of the listed values is left in the tree and
                                            // the loop moves on.
                                            if (rootTag.Type == "OST/PST")
                                            {
                                                // The preview is blanked only when the file being
                                                // removed is the one now shown. Otherwise the
                                                // current view stays as it is.
                                                if (m_ViewFile == rootTag.Path)
                                                {
                                                    // The old preview page is deleted and a blank HTML
                                                    // page written in its place, so the browser control
                                                    // shows nothing from the removed source.
                                                    if (File.Exists(m_TempDirectory + "\\Preview.html"))
                                                    {
                                                        // After this delete the existence test below
                                                        // succeeds, so the blank page is written whether or
                                                        // not an older page was there.
                                                        File.Delete(m_TempDirectory + "\\Preview.html");
                                                    }
                                                    // The path joins m_TempDirectory and the file name
                                                    // with a literal backslash, the same way as the
                                                    // Exists and Delete calls above, so all three refer
                                                    // to one file.
                                                    string filename = m_TempDirectory + "\\Preview.html";
                                                    if (!File.Exists(filename))
                                                    {
                                                        // The StreamWriter(string) constructor creates the
                                                        // file, or overwrites an existing one, using UTF-8.
                                                        // Close flushes the single line to disk before the
                                                        // page is navigated to.
                                                        StreamWriter sw = new StreamWriter(filename);
                                                        // The page is a minimal empty HTML document with no
                                                        // head, style or script, so it renders as a blank
                                                        // area.
                                                        sw.WriteLine("<!DOCTYPE html><html><body></body></html>");
                                                        sw.Close();
                                                    }
                                                    // FileInfo.FullName resolves the path against the
                                                    // current directory, so a relative m_TempDirectory
                                                    // still yields an absolute path for the file URI.
                                                    FileInfo fInfo = new FileInfo(filename);
                                                    // The browser calls go through Invoke so they run on
                                                    // the control's own thread. Navigation is set before
                                                    // Refresh and Show so the blank page is what gets
                                                    // redrawn.
                                                    wB.Invoke(new Action(() =>
                                                    {
                                                        wB.Url = new Uri("file:///" + fInfo.FullName);
                                                    }));
                                                    wB.Invoke(new Action(() =>
                                                    {
                                                        wB.Refresh();
                                                    }));
                                                    wB.Invoke(new Action(() =>
                                                    {
                                                        wB.Show();
                                                    }));
                                                    // The item grid, folder label, counter and
                                                    // back/forward buttons are reset together, so no
                                                    // state from the removed source is left on screen.
                                                    dataGridView1.Rows.Clear();
                                                    // The reset strings are literals repeated in every
                                                    // reset block of this method rather than shared, so
                                                    // a change to one label text has to be made in each
                                                    // copy.
                                                    labelViewedFolder.Text = "Viewed Folder :";
                                                    labelCountShow.Text = "0 to 0 items of 0";
                                                    buttonBack.Enabled = false;
                                                    buttonForward.Enabled = false;
                                                }
                                                //Remove all sub nodes - PST
                                                treeView1.Nodes.Remove(rootNode);
                                            }
                                            else if (rootTag.Type == "Outlook")
                                            {
                                                // Outlook-profile sources are matched by view type
                                                // alone. Any Outlook view is cleared when an Outlook
                                                // root is removed.
                                                if (m_ViewType == "Outlook")
                                                {
                                                    if (File.Exists(m_TempDirectory + "\\Preview.html"))
                                                    {
                                                        File.Delete(m_TempDirectory + "\\Preview.html");
                                                    }
                                                    string filename = m_TempDirectory + "\\Preview.html";
                                                    if (!File.Exists(filename))
                                                    {
                                                        StreamWriter sw = new StreamWriter(filename);
                                                        sw.WriteLine("<!DOCTYPE html><html><body></body></html>");
                                                        sw.Close();
                                                    }
                                                    FileInfo fInfo = new FileInfo(filename);
                                                    wB.Invoke(new Action(() =>
                                                    {
                                                        wB.Url = new Uri("file:///" + fInfo.FullName);
                                                    }));
                                                    wB.Invoke(new Action(() =>
                                                    {
                                                        wB.Refresh();
                                                    }));
                                                    wB.Invoke(new Action(() =>
                                                    {
                                                        wB.Show();
                                                    }));
                                                    dataGridView1.Rows.Clear();
                                                    labelViewedFolder.Text = "Viewed Folder :";
                                                    labelCountShow.Text = "0 to 0 items of 0";
                                                    buttonBack.Enabled = false;
                                                    buttonForward.Enabled = false;
                                                }

                                                // All Outlook roots are removed together, whether
                                                // checked or not. The roots are copied to a list
                                                // first because the tree collection cannot change
                                                // while it is being enumerated.
                                                List<TreeNode> rootNodes = new List<TreeNode>();
                                                // TreeView.Nodes holds only top-level nodes, so
                                                // every node read here has Level 0 and the filter
                                                // admits all of them.
                                                foreach(TreeNode tNode in treeView1.Nodes)
                                                {
                                                    if(tNode.Level == 0)
                                                    {
                                                        rootNodes.Add(tNode);
                                                    }
                                                }
                                                // rootNode is itself one of the roots gathered
                                                // above, so the list has at least one entry and this
                                                // test only matters for an empty tree.
                                                if(rootNodes.Count > 0)
                                                {
                                                    for (int j = 0; j < rootNodes.Count; j++)
                                                    {
                                                        // Each root's Tag is cast again here. A root whose
                                                        // Tag is some other type throws, and the pass stops
                                                        // with only the earlier Outlook roots removed.
                                                        if(((FolderIdGetSet)rootNodes[j].Tag).Type == "Outlook")
                                                        {
                                                            // rootNode has Type Outlook, so it is removed inside
                                                            // this loop and there is no separate Remove call for
                                                            // it after the branch.
                                                            treeView1.Nodes.Remove(rootNodes[j]);
                                                            // i drops by one for each root removed before the
                                                            // one in hand, since only those shift the roots
                                                            // still to visit. For example, with roots [a.pst,
                                                            // Outlook, Outlook] and i = 3, removing both
                                                            // Outlook roots leaves i = 2, so a.pst comes next.
                                                            if (j < rootNodes.IndexOf(rootNode))
                                                            {
                                                                i = i - 1;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else if (rootTag.Type == "MBOX File" || rootTag.Type == "MBOX Root Folder File")
                                            {
                                                // The two MBOX file kinds form one group, so a view
                                                // of either kind is compared with a root of either
                                                // kind before the store ids are checked.
                                                if(m_ViewType == "MBOX File" || m_ViewType == "MBOX Root Folder File")
                                                {
                                                    // MBOX file sources are matched to the current view
                                                    // by store id, while folder-based sources below use
                                                    // the root id.
                                                    if(rootTag.StoreId == m_ViewStoreID)
                                                    {
                                                        if (File.Exists(m_TempDirectory + "\\Preview.html"))
                                                        {
                                                            File.Delete(m_TempDirectory + "\\Preview.html");
                                                        }
                                                        string filename = m_TempDirectory + "\\Preview.html";
                                                        if (!File.Exists(filename))
                                                        {
                                                            StreamWriter sw = new StreamWriter(filename);
                                                            sw.WriteLine("<!DOCTYPE html><html><body></body></html>");
                                                            sw.Close();
                                                        }
                                                        FileInfo fInfo = new FileInfo(filename);
                                                        wB.Invoke(new Action(() =>
                                                        {
                                                            wB.Url = new Uri("file:///" + fInfo.FullName);
                                                        }));
                                                        wB.Invoke(new Action(() =>
                                                        {
                                                            wB.Refresh();
                                                        }));
                                                        wB.Invoke(new Action(() =>
                                                        {
                                                            wB.Show();
                                                        }));
                                                        dataGridView1.Rows.Clear();
                                                        labelViewedFolder.Text = "Viewed Folder :";
                                                        labelCountShow.Text = "0 to 0 items of 0";
                                                        buttonBack.Enabled = false;
                                                        buttonForward.Enabled = false;
                                                    }                                                    
                                                }
                                                //Remove all sub nodes - MBOX FILE                                            
                                                treeView1.Nodes.Remove(rootNode);
                                            }
                                            else if (rootTag.Type == "MBOX Folder" || rootTag.Type == "MBOX Root Folder")
                                            {
                                                // As with MBOX files, the two folder kinds are
                                                // grouped when matching the view type, and only then
                                                // is the root id compared.
                                                if(m_ViewType == "MBOX Folder" || m_ViewType == "MBOX Root Folder")
                                                {
                                                    // MBOX folder sources are matched by root id,
                                                    // because one root can cover many files.
                                                    if(rootTag.RootID == m_ViewRootID)
                                                    {
                                                        if (File.Exists(m_TempDirectory + "\\Preview.html"))
                                                        {
                                                            File.Delete(m_TempDirectory + "\\Preview.html");
                                                        }
                                                        string filename = m_TempDirectory + "\\Preview.html";
                                                        if (!File.Exists(filename))
                                                        {
                                                            StreamWriter sw = new StreamWriter(filename);
                                                            sw.WriteLine("<!DOCTYPE html><html><body></body></html>");
                                                            sw.Close();
                                                        }
                                                        FileInfo fInfo = new FileInfo(filename);
                                                        wB.Invoke(new Action(() =>
                                                        {
                                                            wB.Url = new Uri("file:///" + fInfo.FullName);
                                                        }));
                                                        wB.Invoke(new Action(() =>
                                                        {
                                                            wB.Refresh();
                                                        }));
                                                        wB.Invoke(new Action(() =>
                                                        {
                                                            wB.Show();
                                                        }));
                                                        dataGridView1.Rows.Clear();
                                                        labelViewedFolder.Text = "Viewed Folder :";
                                                        labelCountShow.Text = "0 to 0 items of 0";
                                                        buttonBack.Enabled = false;
                                                        buttonForward.Enabled = false;
                                                    }
                                                }
                                                //Remove all sub nodes - MBOX Folder
                                                treeView1.Nodes.Remove(rootNode);
                                            }
                                            else if (rootTag.Type == "EML Folder")
                                            {
                                                // The view type must also match, so a folder with
                                                // the same root id but a different format leaves the
                                                // preview alone.
                                                if(m_ViewType == "EML Folder" && rootTag.RootID == m_ViewRootID)
                                                {
                                                    if (File.Exists(m_TempDirectory + "\\Preview.html"))
                                                    {
                                                        File.Delete(m_TempDirectory + "\\Preview.html");
                                                    }
                                                    string filename = m_TempDirectory + "\\Preview.html";
                                                    if (!File.Exists(filename))
                                                    {
                                                        StreamWriter sw = new StreamWriter(filename);
                                                        sw.WriteLine("<!DOCTYPE html><html><body></body></html>");
                                                        sw.Close();
                                                    }
                                                    FileInfo fInfo = new FileInfo(filename);
                                                    wB.Invoke(new Action(() =>
                                                    {
                                                        wB.Url = new Uri("file:///" + fInfo.FullName);
                                                    }));
                                                    wB.Invoke(new Action(() =>
                                                    {
                                                        wB.Refresh();
                                                    }));
                                                    wB.Invoke(new Action(() =>
                                                    {
                                                        wB.Show();
                                                    }));
                                                    dataGridView1.Rows.Clear();
                                                    labelViewedFolder.Text = "Viewed Folder :";
                                                    labelCountShow.Text = "0 to 0 items of 0";
                                                    buttonBack.Enabled = false;
                                                    buttonForward.Enabled = false;
                                                }
                                                //remove node - EML folder
                                                treeView1.Nodes.Remove(rootNode);
                                            }
                                            else if (rootTag.Type == "MSG Folder")
                                            {
                                                // Same rule as the EML folder branch. Both the view
                                                // type and the root id must match before the view is
                                                // reset, but the node is removed either way.
                                                if(m_ViewType == "MSG Folder" && rootTag.RootID == m_ViewRootID)
                                                {
                                                    if (File.Exists(m_TempDirectory + "\\Preview.html"))
                                                    {
                                                        File.Delete(m_TempDirectory + "\\Preview.html");
                                                    }
                                                    string filename = m_TempDirectory + "\\Preview.html";
                                                    if (!File.Exists(filename))
                                                    {
                                                        StreamWriter sw = new StreamWriter(filename);
                                                        sw.WriteLine("<!DOCTYPE html><html><body></body></html>");
                                                        sw.Close();
                                                    }
                                                    FileInfo fInfo = new FileInfo(filename);
                                                    wB.Invoke(new Action(() =>
                                                    {
                                                        wB.Url = new Uri("file:///" + fInfo.FullName);
                                                    }));
                                                    wB.Invoke(new Action(() =>
                                                    {
                                                        wB.Refresh();
                                                    }));
                                                    wB.Invoke(new Action(() =>
                                                    {
                                                        wB.Show();
                                                    }));
                                                    dataGridView1.Rows.Clear();
                                                    labelViewedFolder.Text = "Viewed Folder :";
                                                    labelCountShow.Text = "0 to 0 items of 0";
                                                    buttonBack.Enabled = false;
                                                    buttonForward.Enabled = false;
                                                }
                                                //remove node - MSG folder
                                                treeView1.Nodes.Remove(rootNode);
                                            }
                                            else if (rootTag.Type == "EMLX Folder")
                                            {
                                                // EMLX folders follow the same pattern. A match on
                                                // both view type and root id resets the view, then
                                                // the root is removed unconditionally.
                                                if(m_ViewType == "EMLX Folder" && rootTag.RootID == m_ViewRootID)
                                                {
                                                    if (File.Exists(m_TempDirectory + "\\Preview.html"))
                                                    {
                                                        File.Delete(m_TempDirectory + "\\Preview.html");
                                                    }
                                                    string filename = m_TempDirectory + "\\Preview.html";
                                                    if (!File.Exists(filename))
                                                    {
                                                        StreamWriter sw = new StreamWriter(filename);
                                                        sw.WriteLine("<!DOCTYPE html><html><body></body></html>");
                                                        sw.Close();
                                                    }
                                                    FileInfo fInfo = new FileInfo(filename);
                                                    wB.Invoke(new Action(() =>
                                                    {
                                                        wB.Url = new Uri("file:///" + fInfo.FullName);
                                                    }));
                                                    wB.Invoke(new Action(() =>
                                                    {
                                                        wB.Refresh();
                                                    }));
                                                    wB.Invoke(new Action(() =>
                                                    {
                                                        wB.Show();
                                                    }));
                                                    dataGridView1.Rows.Clear();
                                                    labelViewedFolder.Text = "Viewed Folder :";
                                                    labelCountShow.Text = "0 to 0 items of 0";
                                                    buttonBack.Enabled = false;
                                                    buttonForward.Enabled = false;
                                                }
                                                //remove node - EMLX folder
                                                treeView1.Nodes.Remove(rootNode);
                                            }
                                            else if(rootTag.Type == "EML File")
                                            {
                                                // A single EML file is shown under the "EML Folder
                                                // Search" view type, so that is the type it is
                                                // compared with.
                                                if(m_ViewType == "EML Folder Search" && rootTag.RootID == m_ViewRootID)
                                                {
                                                    if (File.Exists(m_TempDirectory + "\\Preview.html"))
                                                    {
                                                        File.Delete(m_TempDirectory + "\\Preview.html");
                                                    }
                                                    string filename = m_TempDirectory + "\\Preview.html";
                                                    if (!File.Exists(filename))
                                                    {
                                                        StreamWriter sw = new StreamWriter(filename);
                                                        sw.WriteLine("<!DOCTYPE html><html><body></body></html>");
                                                        sw.Close();
                                                    }
                                                    FileInfo fInfo = new FileInfo(filename);
                                                    wB.Invoke(new Action(() =>
                                                    {
                                                        wB.Url = new Uri("file:///" + fInfo.FullName);
                                                    }));
                                                    wB.Invoke(new Action(() =>
                                                    {
                                                        wB.Refresh();
                                                    }));
                                                    wB.Invoke(new Action(() =>
                                                    {
                                                        wB.Show();
                                                    }));
                                                    dataGridView1.Rows.Clear();
                                                    labelViewedFolder.Text = "Viewed Folder :";
                                                    labelCountShow.Text = "0 to 0 items of 0";
                                                    buttonBack.Enabled = false;
                                                    buttonForward.Enabled = false;
                                                }
                                                // The root is removed whether or not the view was
                                                // reset, as in every single-removal branch. The
                                                // Outlook branch is the exception, since it removes
                                                // through its own list.
                                                treeView1.Nodes.Remove(rootNode);
                                            }
                                            else if(rootTag.Type == "EMLX File")
                                            {
                                                // A single EMLX file is compared with the "EMLX
                                                // Folder Search" view type.
                                                if(m_ViewType == "EMLX Folder Search" && rootTag.RootID == m_ViewRootID)
                                                {
                                                    if (File.Exists(m_TempDirectory + "\\Preview.html"))
                                                    {
                                                        File.Delete(m_TempDirectory + "\\Preview.html");
                                                    }
                                                    string filename = m_TempDirectory + "\\Preview.html";
                                                    if (!File.Exists(filename))
                                                    {
                                                        StreamWriter sw = new StreamWriter(filename);
                                                        sw.WriteLine("<!DOCTYPE html><html><body></body></html>");
                                                        sw.Close();
                                                    }
                                                    FileInfo fInfo = new FileInfo(filename);
                                                    wB.Invoke(new Action(() =>
                                                    {
                                                        wB.Url = new Uri("file:///" + fInfo.FullName);
                                                    }));
                                                    wB.Invoke(new Action(() =>
                                                    {
                                                        wB.Refresh();
                                                    }));
                                                    wB.Invoke(new Action(() =>
                                                    {
                                                        wB.Show();
                                                    }));
                                                    dataGridView1.Rows.Clear();
                                                    labelViewedFolder.Text = "Viewed Folder :";
                                                    labelCountShow.Text = "0 to 0 items of 0";
                                                    buttonBack.Enabled = false;
                                                    buttonForward.Enabled = false;
                                                }
                                                // Removing the root from treeView1.Nodes also
                                                // removes all its descendants, so no child folder of
                                                // this EMLX file stays in the tree.
                                                treeView1.Nodes.Remove(rootNode);
                                            }
                                            else if(rootTag.Type == "MSG File")
                                            {
                                                // A single MSG file is compared with the "MSG Folder
                                                // Search" view type.
                                                if(m_ViewType == "MSG Folder Search" && rootTag.RootID == m_ViewRootID)
                                                {
                                                    if (File.Exists(m_TempDirectory + "\\Preview.html"))
                                                    {
                                                        File.Delete(m_TempDirectory + "\\Preview.html");
                                                    }
                                                    string filename = m_TempDirectory + "\\Preview.html";
                                                    if (!File.Exists(filename))
                                                    {
                                                        StreamWriter sw = new StreamWriter(filename);
                                                        sw.WriteLine("<!DOCTYPE html><html><body></body></html>");
                                                        sw.Close();
                                                    }
                                                    FileInfo fInfo = new FileInfo(filename);
                                                    wB.Invoke(new Action(() =>
                                                    {
                                                        wB.Url = new Uri("file:///" + fInfo.FullName);
                                                    }));
                                                    wB.Invoke(new Action(() =>
                                                    {
                                                        wB.Refresh();
                                                    }));
                                                    wB.Invoke(new Action(() =>
                                                    {
                                                        wB.Show();
                                                    }));
                                                    dataGridView1.Rows.Clear();
                                                    labelViewedFolder.Text = "Viewed Folder :";
                                                    labelCountShow.Text = "0 to 0 items of 0";
                                                    buttonBack.Enabled = false;
                                                    buttonForward.Enabled = false;
                                                }
                                                // After this removal, the next iteration reads index
                                                // i - 2. Only the Outlook branch changes i by more
                                                // than the loop's own decrement.
                                                treeView1.Nodes.Remove(rootNode);
                                            }
                                        }
                                    }
                                }
                            }
                            // After a checked removal the buttons go back to the idle state, even
                            // if nothing was removed.
                            buttonRemoveAll.ImageIndex = 0;
                            // Setting buttonSelectAll back to 0 means its next click checks every
                            // node rather than unchecking, since that handler treats only 1 as the
                            // checked state.
                            buttonSelectAll.ImageIndex = 0;
                            // The button text is changed only on this path. Remove-all mode and
                            // the prompt mode leave the text unchanged.
                            buttonRemoveAll.Text = "Select to Remove";
                            // When the last source is gone, the form returns to its start screen
                            // and export is disabled until something is loaded again.
                            if (treeView1.Nodes.Count <= 0)
                            {
                                // This reset can repeat one already done by a branch above.
                                // Writing the blank page twice gives the same result, so no test
                                // for that is made.
                                if (File.Exists(m_TempDirectory + "\\Preview.html"))
                                {
                                    File.Delete(m_TempDirectory + "\\Preview.html");
                                }
                                string filename = m_TempDirectory + "\\Preview.html";
                                if (!File.Exists(filename))
                                {
                                    StreamWriter sw = new StreamWriter(filename);
                                    sw.WriteLine("<!DOCTYPE html><html><body></body></html>");
                                    sw.Close();
                                }
                                FileInfo fInfo = new FileInfo(filename);
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Url = new Uri("file:///" + fInfo.FullName);
                                }));
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Refresh();
                                }));
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Show();
                                }));
                                dataGridView1.Rows.Clear();
                                labelViewedFolder.Text = "Viewed Folder :";
                                labelCountShow.Text = "0 to 0 items of 0";
                                buttonBack.Enabled = false;
                                buttonForward.Enabled = false;
                                // Clear is called even though the count is already zero, so the
                                // empty state does not depend on the loop above.
                                treeView1.Nodes.Clear();
                                // This pair of visibility settings matches the remove-all path, so
                                // both ways of emptying the tree end on the same screen.
                                panelMainBack.Visible = true;
                                panelMainLower.Visible = false;
                                sToolStripMenuItem.Enabled = false;
                                toolStripMenuItemExport.Enabled = false;
                                // These two assignments repeat the ones just before the empty-tree
                                // test, so both ImageIndex values are 0 after this block either
                                // way.
                                buttonRemoveAll.ImageIndex = 0;
                                buttonSelectAll.ImageIndex = 0;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only the exception's own message is shown. It does not say which root
                        // was being processed when the failure happened.
                        MessageBox.Show(this, ex.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }                    
                }
                else if(buttonRemoveAll.ImageIndex == 2)
                {
                    // A failure here leaves the work only partly done. An error while writing the
                    // blank page comes before Clear, so the tree stays loaded and the buttons keep
                    // their indexes.
                    try
                    {
                        // Remove-all does not look at check states. It clears the preview and the
                        // whole tree at once.
                        if (MessageBox.Show(this, "Do you want to remove all the files?", "OST to PST Pro", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            if (File.Exists(m_TempDirectory + "\\Preview.html"))
                            {
                                File.Delete(m_TempDirectory + "\\Preview.html");
                            }
                            string filename = m_TempDirectory + "\\Preview.html";
                            if (!File.Exists(filename))
                            {
                                StreamWriter sw = new StreamWriter(filename);
                                sw.WriteLine("<!DOCTYPE html><html><body></body></html>");
                                sw.Close();
                            }
                            FileInfo fInfo = new FileInfo(filename);
                            wB.Invoke(new Action(() =>
                            {
                                wB.Url = new Uri("file:///" + fInfo.FullName);
                            }));
                            wB.Invoke(new Action(() =>
                            {
                                wB.Refresh();
                            }));
                            wB.Invoke(new Action(() =>
                            {
                                wB.Show();
                            }));
                            dataGridView1.Rows.Clear();
                            labelViewedFolder.Text = "Viewed Folder :";
                            labelCountShow.Text = "0 to 0 items of 0";
                            buttonBack.Enabled = false;
                            buttonForward.Enabled = false;

                            // The tree is cleared after the preview reset, so the preview never
                            // points to a source that is no longer loaded.
                            treeView1.Nodes.Clear();
                            panelMainBack.Visible = true;
                            panelMainLower.Visible = false;
                            // Save and export actions are turned off because there is nothing left
                            // to act on.
                            sToolStripMenuItem.Enabled = false;
                            toolStripMenuItemExport.Enabled = false;

                            // With both indexes at 0, the next select-all click checks everything,
                            // and the next remove click shows the check-at-least-one prompt.
                            buttonRemoveAll.ImageIndex = 0;
                            buttonSelectAll.ImageIndex = 0;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, ex.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    // This branch covers ImageIndex 0 and any value other than 1 or 2, and it
                    // removes nothing.
                    try
                    {
                        MessageBox.Show(this, "Please check at least one item to remove.", "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception ex)
                    {
                        // If the message in this catch also fails, the exception passes to the
                        // outer catch, which tries the same kind of message once more.
                        MessageBox.Show(this, ex.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(this, ex.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// Sets the check state on every node in the collection and, through recursion, on all of
        /// their descendants. Errors are swallowed, so a failure partway through leaves the tree
        /// partly changed.
        /// </summary>
        private void CheckUncheckTreeNode(TreeNodeCollection trNodeCollection, bool isCheck)
        {
            try
            {
                foreach (TreeNode node in trNodeCollection)
                {
                    // Setting Checked in code raises the tree's BeforeCheck and AfterCheck events
                    // for each node, so any handlers attached to them run once per node during
                    // this walk.
                    node.Checked = isCheck;
                    if (node.Nodes.Count > 0)
                    {
                        // Each call handles one collection, so the recursion goes as deep as the
                        // tree. For example, a root holding a folder that holds a subfolder gives
                        // three nested calls: roots, the root's children, then the folder's
                        // children.
                        this.CheckUncheckTreeNode(node.Nodes, isCheck);
                    }
                }
            }
            catch(Exception)
            {}
        }
        /// <summary>
        /// Toggles the check state of every node and sets both buttons to match. After a check,
        /// remove runs in remove-all mode; after an uncheck, it shows its prompt.
        /// </summary>
        private void buttonSelectAll_Click(object sender, EventArgs e)
        {
            // ImageIndex 1 means everything is checked, so a second click unchecks it all.
            bool isCheck = buttonSelectAll.ImageIndex != 1;
            // Every node at every level is set, not only the roots, so child folders always end up
            // in the same check state as their roots.
            this.CheckUncheckTreeNode(treeView1.Nodes, isCheck);
            // From index 1 the next value is 0. From 0, 2 or any other value it becomes 1.
            buttonSelectAll.ImageIndex = isCheck ? 1 : 0;
            // This handler sets only 2 or 0 on the remove button and never chooses checked-removal
            // mode 1.
            buttonRemoveAll.ImageIndex = isCheck ? 2 : 0;
        }

        /// <summary>
        /// Empty handler: clicking grid cell content does nothing here.
        /// </summary>
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        { }
        /// <summary>
        /// Empty handler: no custom drawing is done for this panel.
        /// </summary>
        private void panelTreeview_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Clicking this menu item does nothing in this handler, although the remove code above
        /// disables it when the tree becomes empty.
        /// </summary>
        private void sToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Checks that something is selected and applies the licence limits from CForLaunchUp
        /// unless the version is free or expired. It then places the selection in m_List and
        /// m_ListRoot and opens the export dialog modally.
        /// </summary>
        private void toolStripMenuItemExport_Click(object sender, EventArgs e)
        {
            try
            {
                // Both lists are cleared first, so any early return or exception below leaves no
                // selection from an earlier export run behind.
                m_List = null;
                m_ListRoot = null;

                List<TreeNode> tempListForAll = new List<TreeNode>();
                // tempListForAll gathers every checked node at any level. An empty result stops
                // the export here.
                FindCheckedNodes(tempListForAll, treeView1.Nodes);

                // A list count is never negative, so this test is true only when no checked node
                // was found.
                if(tempListForAll.Count <= 0)
                {
                    MessageBox.Show(this, "Please select at least one folder to continue.", "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Returning here leaves m_List and m_ListRoot null, as they were set at the
                    // start of the method.
                    return;
                }

                // This trial notice is informational only. The export still goes ahead afterwards.
                if (CForLaunchUp.m_bFreeVersion)
                {
                    // This notice comes before the limit checks, which free versions skip, so a
                    // free user sees it and then goes straight on to the export dialog.
                    MessageBox.Show(this, "Trial version allows to export 25 items per folder. \nTo export complete data, purchase the full license.", "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // FindCheckedNodesMboxFile fills tempListMBOX. Its entries are later added to the
                // file count but not to SizeRoot, which comes only from RootListForSize.
                List<TreeNode> tempListMBOX = new List<TreeNode>();
                FindCheckedNodesMboxFile(tempListMBOX, treeView1.Nodes);
                
                // Two root lists are built from the same tree by different searches. RootList
                // feeds the file count and RootListForSize feeds the size total.
                List<TreeNode> RootList = new List<TreeNode>();
                List<TreeNode> RootListForSize = new List<TreeNode>();
                FindRootNodesForFile(RootList, treeView1.Nodes);
                FindRootNodesForSize(RootListForSize, treeView1.Nodes);

                List<TreeNode> checkedRootFile = new List<TreeNode>();
                List<TreeNode> checkedRootFileSize = new List<TreeNode>();
                FindCheckedRootNodesFile(checkedRootFile, RootList);
                FindCheckedRootNodesFile(checkedRootFileSize, RootListForSize);
                // Checked MBOX nodes are added to the root files, so they count toward the
                // licence's file limit.
                checkedRootFile.AddRange(tempListMBOX);
                // SizeRoot is the combined size of the checked roots, compared with the licence's
                // remaining size below.
                long SizeRoot = FindCheckedRootNodesSize(RootListForSize);
                // This count starts as every checked root and is then reduced by the files the
                // licence has already used.
                int tempCountForLimitation = checkedRootFile.Count;

                // Free and expired licences skip the file and size checks entirely.
                if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                {
                    //No limitation in free version, withoulimitation in demokey also for now
                }
                else
                {
                    // A file the licence has already used, matched by RootID, is not counted a
                    // second time. Re-exporting it uses no more of the file allowance.
                    if(CForLaunchUp.m_UsedFiles.Count > 0)
                    {
                        // Each checked entry whose RootID is already in m_UsedFiles lowers the
                        // count by one. For example, 4 checked roots, 1 of them already used,
                        // leave a count of 3 to compare with the allowance.
                        foreach(TreeNode tNode in checkedRootFile)
                        {
                            // Every entry, including those added from tempListMBOX, must carry a
                            // FolderIdGetSet Tag, or this cast throws and the outer catch reports
                            // it.
                            FolderIdGetSet p1FSI = (FolderIdGetSet)tNode.Tag;
                            if(CForLaunchUp.m_UsedFiles.Contains(p1FSI.RootID))
                            {
                                tempCountForLimitation = tempCountForLimitation - 1;
                            }
                        }
                    }
                    // m_nTotalSize is in gigabytes and is turned into bytes here with long
                    // arithmetic, so it does not overflow int. For example, 2 gives 2,147,483,648.
                    long totalSizeInNodes = CForLaunchUp.m_nTotalSize * 1024L * 1024L * 1024L;
                    // Export is refused when the new files exceed the remaining file allowance or
                    // the checked size exceeds the remaining bytes. For example, with 5 files
                    // allowed and 3 used, checking 3 new files is refused.
                    if (tempCountForLimitation > (CForLaunchUp.m_nTotalFile - CForLaunchUp.m_UsedFiles.Count) || (totalSizeInNodes - CForLaunchUp.m_UsedSize) < SizeRoot)
                    {
                        // If no files or no bytes remain, only a plain refusal is shown, with no
                        // purchase offer.
                        if((CForLaunchUp.m_nTotalFile - CForLaunchUp.m_UsedFiles.Count) ==0 || (totalSizeInNodes - CForLaunchUp.m_UsedSize) == 0)
                        {
                            // Exactly zero remaining files or zero remaining bytes lead to this
                            // message. A positive remainder that is still too small goes on to the
                            // purchase prompt below.
                            MessageBox.Show(this, "License limits exceeded. Please upgrade the license.", "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // Returning here also leaves m_List and m_ListRoot null, so no
                            // selection is published when the limits are exceeded.
                            return;
                        }
                        // Each step is integer division, so each figure is rounded down. For
                        // example, 1.5 GB left shows as 1572864KB, 1536MB and 1GB.
                        long SizeOfLicenseKB = (totalSizeInNodes - CForLaunchUp.m_UsedSize) / 1024;
                        long SizeOfLicenseMB = SizeOfLicenseKB / 1024;
                        long SizeOfLicenseGB = SizeOfLicenseMB / 1024;

                        // The message shows the remaining file count and the remaining bytes in
                        // three units. For example, 5 files allowed with 3 used shows 2 files.
                        if (MessageBox.Show(this, "Currently your license has limit for " + (CForLaunchUp.m_nTotalFile - CForLaunchUp.m_UsedFiles.Count).ToString() + " files and ["
                            + SizeOfLicenseKB.ToString() + "KB= " + SizeOfLicenseMB.ToString() + "MB= " + SizeOfLicenseGB.ToString() + "GB].\nNeed to buy the license for additional files.\nDo you want to buy?", "OST to PST Pro", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            // Process.Start receives the purchase address as a file name, so the
                            // system's default handler opens it. The return value is not kept.
                            Process.Start("https://www.vendor-shop.example/buy-ost-to-pst.html");
                        }
                        // The method returns whether or not the user chooses to buy, so the export
                        // dialog never opens past a limit.
                        return;
                    }
                }                

                // The root lists are built again here, apart from the lists used for the licence
                // check, to fill m_ListRoot for the dialog.
                List<TreeNode> tempListForFile = new List<TreeNode>();
                List<TreeNode> tempListForFileSend = new List<TreeNode>();
                List<TreeNode> tempListForFileMBOX = new List<TreeNode>();
                FindRootNodesForFile(tempListForFile, treeView1.Nodes);
                // FindRootNodesForMBOX and FindRootNodesForSizeSend are called only here, and
                // their results reach the dialog only through m_ListRoot.
                FindRootNodesForMBOX(tempListForFileMBOX, treeView1.Nodes);
                FindRootNodesForSizeSend(tempListForFileSend, treeView1.Nodes);

                List<TreeNode> checkedRootFileForSend = new List<TreeNode>();
                List<TreeNode> checkedRootFileForSendTemp = new List<TreeNode>();
                List<TreeNode> checkedRootFileForSendTempMbox = new List<TreeNode>();
                // FindCheckedRootNodesFile is called three times, once for each root list. A node
                // present in more than one list appears in m_ListRoot more than once, since
                // AddRange does not remove duplicates.
                FindCheckedRootNodesFile(checkedRootFileForSend, tempListForFile);
                FindCheckedRootNodesFile(checkedRootFileForSendTemp, tempListForFileSend);
                FindCheckedRootNodesFile(checkedRootFileForSendTempMbox, tempListForFileMBOX);
                
                // m_List holds every checked node, and m_ListRoot holds the checked root files
                // from all three searches. Both are set only once all checks have passed.
                m_List = tempListForAll;//All nodes
                // m_ListRoot is a new list on each run, so it holds only roots found during this
                // call.
                m_ListRoot = new List<TreeNode>();//Files Nodes
                // The order in m_ListRoot is the file roots first, then the send-size roots, then
                // the MBOX roots.
                m_ListRoot.AddRange(checkedRootFileForSend);
                m_ListRoot.AddRange(checkedRootFileForSendTemp);
                m_ListRoot.AddRange(checkedRootFileForSendTempMbox);

                // m_PS is disposed before the export dialog opens modally, so it is not left open
                // while the export runs.
                if (m_PS != null)
                {
                    this.m_PS.Dispose();
                }
                // ShowDialog blocks until the export dialog closes. Any exception in this method
                // is shown in a message.
                ExportFileDialogMain dialog = new ExportFileDialogMain();
                // The DialogResult from ShowDialog is not read, so the method ends the same way
                // however the dialog is closed.
                dialog.ShowDialog();
                // A form shown with ShowDialog is hidden, not disposed, when it closes, so this
                // call releases it.
                dialog.Dispose();
            }
            catch(Exception ex)
            {
                // An exception before the assignments above leaves m_List and m_ListRoot null. An
                // exception after them, such as one from the dialog, leaves them set.
                MessageBox.Show(this, ex.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
