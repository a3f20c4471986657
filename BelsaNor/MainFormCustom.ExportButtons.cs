/*
 * Three button handlers on the main form turn the tree view's check marks into a selection and
 * open a modal dialog: PST export, attachment extraction or email address extraction. Each one
 * collects the checked folders and stops if there are none. It then shows a notice in the free
 * version. For a paid license that has not expired, it measures the chosen root files and their
 * size against the quota held in CForLaunchUp. Only when every check passes does it fill the
 * shared fields m_List and m_ListRoot, dispose m_PS and show the dialog, and any exception along
 * the way ends in an error message box.
 */
using Aspose.Email.Storage.Pst;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace BelsaNor
{
    public partial class MainFormCustom : System.Windows.Forms.Form
    {
        /// <summary>
        /// Opens ExportFileDialogMain once the selection passes its checks. The two handlers below
        /// repeat these steps line for line, so a change to the quota rules here has to be made in
        /// all three.
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            try
            {
                // Both shared selection fields are cleared first and assigned again only after
                // every check has passed, so each early return below leaves them null instead of
                // holding an earlier selection.
                m_List = null;

                m_ListRoot = null;
                List<System.Windows.Forms.TreeNode> m_Temp = new List<System.Windows.Forms.TreeNode>();
                // m_Temp gathers the checked nodes from the whole tree; an empty result ends the
                // handler before any license logic runs.
                FindCheckedNodes(m_Temp, treeView1.Nodes);
                if (m_Temp.Count <= 0)
                {
                    MessageBox.Show(this, "Please select at least one folder to continue.", "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The free version only gets a notice here and then goes on to the dialog; the
                // per-folder cap the message mentions is not applied in this method.
                if (CForLaunchUp.m_bFreeVersion)
                {
                    MessageBox.Show(this, "Trial version allows to export 25 items per folder. \nTo export complete data, purchase the full license.", "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                List<System.Windows.Forms.TreeNode> m_TempMbox = new List<System.Windows.Forms.TreeNode>();

                // Checked mbox nodes are gathered on their own and later appended to the checked
                // file roots, so each one adds one to the file count.
                FindCheckedNodesMboxFile(m_TempMbox, treeView1.Nodes);
                List<System.Windows.Forms.TreeNode> m_RootNode = new List<System.Windows.Forms.TreeNode>();
                List<System.Windows.Forms.TreeNode> m_SubRootNode = new List<System.Windows.Forms.TreeNode>();
                // Root nodes are gathered with two different finders; the first list feeds the
                // file count and the second feeds the byte total.
                FindRootNodesForFile(m_RootNode, treeView1.Nodes);
                FindRootNodesForSize(m_SubRootNode, treeView1.Nodes);
                List<System.Windows.Forms.TreeNode> m_CheckedRootNode = new List<System.Windows.Forms.TreeNode>();
                List<System.Windows.Forms.TreeNode> m_SubCheckedRootNode = new List<System.Windows.Forms.TreeNode>();
                // m_CheckedRootNode is narrowed to the checked file roots, then extended with the
                // mbox nodes, and its length becomes the starting file count.
                FindCheckedRootNodesFile(m_CheckedRootNode, m_RootNode);
                FindCheckedRootNodesFile(m_SubCheckedRootNode, m_SubRootNode);
                m_CheckedRootNode.AddRange(m_TempMbox);
                // nFileSize is whatever FindCheckedRootNodesSize returns for the size-root list;
                // only the byte check below uses it.
                long nFileSize = FindCheckedRootNodesSize(m_SubRootNode);
                int nFileCount = m_CheckedRootNode.Count;
                // Quota checks run only for a paid license that has not expired. Free and expired
                // runs skip directly to building the selection.
                if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                {
                    // Roots already recorded in m_UsedFiles have counted against the quota before,
                    // so each checked root whose RootID appears there is taken off the count.
                    // Example: three checked roots, one already used, gives nFileCount 2.
                    if (CForLaunchUp.m_UsedFiles.Count > 0)
                    {
                        foreach (System.Windows.Forms.TreeNode Node in m_CheckedRootNode)
                        {
                            // Every node in m_CheckedRootNode is cast to FolderIdGetSet, including
                            // the mbox nodes added above. Each Tag must hold that type, or the
                            // cast throws and the catch shows its message.
                            FolderIdGetSet GetIdVal = (FolderIdGetSet)Node.Tag;
                            if (CForLaunchUp.m_UsedFiles.Contains(GetIdVal.RootID))
                            {
                                nFileCount--;
                            }
                        }
                    }
                    // m_nTotalSize is in gigabytes; multiplying by three long 1024 literals gives
                    // bytes in long arithmetic. Example: 2 becomes 2,147,483,648.
                    long nTotalSizeBytes = CForLaunchUp.m_nTotalSize * 1024L * 1024L * 1024L;
                    // The run is blocked when the new files exceed the files left (m_nTotalFile
                    // minus the used count), or when the bytes left are fewer than nFileSize.
                    // Example: a limit of 5 files with 4 used leaves 1, so 2 new files are
                    // blocked.
                    if ((nFileCount > (CForLaunchUp.m_nTotalFile - CForLaunchUp.m_UsedFiles.Count)) || ((nTotalSizeBytes - CForLaunchUp.m_UsedSize) < nFileSize))
                    {
                        // If either allowance is exactly zero, only a short limit message is shown
                        // and no purchase offer follows.
                        if (((CForLaunchUp.m_nTotalFile - CForLaunchUp.m_UsedFiles.Count) == 0) || ((nTotalSizeBytes - CForLaunchUp.m_UsedSize) == 0))
                        {
                            MessageBox.Show(this, "License limits exceeded. Please upgrade the license.", "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        // The bytes left are shown in three units by repeated integer division,
                        // which truncates. Example: 1,610,612,736 bytes gives 1,572,864 KB, 1,536
                        // MB and 1 GB.
                        long nSizeTemKb = (nTotalSizeBytes - CForLaunchUp.m_UsedSize) / 1024;
                        long nSizeTemMb = nSizeTemKb / 1024;
                        long nSizeTemGb = nSizeTemMb / 1024;
                        if (MessageBox.Show(this, "Currently your license has limit for " + (CForLaunchUp.m_nTotalFile - CForLaunchUp.m_UsedFiles.Count).ToString() + " files and [" + nSizeTemKb.ToString() + "KB= " + nSizeTemMb.ToString() + "MB= " + nSizeTemGb.ToString() + "GB].\nNeed to buy the license for additional files.\nDo you want to buy?", "OST to PST Pro", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            // Opens the purchase page through the shell when the user answers Yes.
                            Process.Start("https://www.vendor.example/buy.html");

                        }
                        // Whatever the answer, the handler returns, so a selection over the limit
                        // never reaches the dialog.
                        return;
                    }
                }
                // A second set of root lists is built from the tree, with separate finders for
                // count, mbox and size roots. These lists, not the ones used in the quota test,
                // make up m_ListRoot.
                List<System.Windows.Forms.TreeNode> m_TempUpdateByRootNodeCount = new List<System.Windows.Forms.TreeNode>();
                List<System.Windows.Forms.TreeNode> m_TempUpdateByRootNodeSize = new List<System.Windows.Forms.TreeNode>();
                List<System.Windows.Forms.TreeNode> m_TempUpdateByRootNodeMbox = new List<System.Windows.Forms.TreeNode>();

                FindRootNodesForFile(m_TempUpdateByRootNodeCount, treeView1.Nodes);
                FindRootNodesForMBOX(m_TempUpdateByRootNodeMbox, treeView1.Nodes);

                FindRootNodesForSizeSend(m_TempUpdateByRootNodeSize, treeView1.Nodes);

                List<System.Windows.Forms.TreeNode> m_CheckedRootNodeCount = new List<System.Windows.Forms.TreeNode>();
                List<System.Windows.Forms.TreeNode> m_CheckedRootNodeSize = new List<System.Windows.Forms.TreeNode>();
                List<System.Windows.Forms.TreeNode> m_CheckedRootNodeMbox = new List<System.Windows.Forms.TreeNode>();

                FindCheckedRootNodesFile(m_CheckedRootNodeCount, m_TempUpdateByRootNodeCount);
                FindCheckedRootNodesFile(m_CheckedRootNodeSize, m_TempUpdateByRootNodeSize);
                FindCheckedRootNodesFile(m_CheckedRootNodeMbox, m_TempUpdateByRootNodeMbox);

                // m_List takes the checked nodes gathered at the start.
                m_List = m_Temp;

                // m_ListRoot joins the checked count roots, then the size roots, then the mbox
                // roots, in that order.
                m_ListRoot = new List<System.Windows.Forms.TreeNode>();
                m_ListRoot.AddRange(m_CheckedRootNodeCount);
                m_ListRoot.AddRange(m_CheckedRootNodeSize);
                m_ListRoot.AddRange(m_CheckedRootNodeMbox);
                // m_PS is disposed, if set, before the dialog opens.
                if (m_PS != null)
                {
                    m_PS.Dispose();
                }
                // ShowDialog blocks until the dialog closes. A form shown this way is not disposed
                // when it closes, so Dispose is called explicitly afterward.
                ExportFileDialogMain dialog = new ExportFileDialogMain();
                dialog.ShowDialog();
                dialog.Dispose();
            }
            catch (Exception ex)
            {
                // Any exception from the tree walks, the Tag casts, the quota arithmetic or the
                // dialog ends up here and is shown as an error box with its message.
                MessageBox.Show(this, ex.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// Follows the same path as buttonExport_Click. It also resets
        /// ExtractAttachments.m_BoolFolderOpen and sets m_Choosed to "Attachment", then opens the
        /// ExtractAttachments dialog.
        /// </summary>
        private void buttonAttachment_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The static flag on ExtractAttachments is reset before each run, so a value left
                // by an earlier dialog does not carry into this one.
                ExtractAttachments.m_BoolFolderOpen = false;
                m_List = null;
                // m_Choosed is assigned before the selection checks, so it keeps this value even
                // when the handler returns early.
                m_Choosed = "Attachment";
                m_ListRoot = null;
                List<System.Windows.Forms.TreeNode> m_Temp = new List<System.Windows.Forms.TreeNode>();
                FindCheckedNodes(m_Temp, treeView1.Nodes);
                if (m_Temp.Count <= 0)
                {
                    MessageBox.Show(this, "Please select at least one folder to continue.", "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The attachment notice is only informational; the run continues to the dialog.
                if (CForLaunchUp.m_bFreeVersion)
                {
                    MessageBox.Show(this, "Trial version allows to extract attachments from 25 items per folder. \nTo extract complete data, purchase the full license.", "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                List<System.Windows.Forms.TreeNode> m_TempMbox = new List<System.Windows.Forms.TreeNode>();

                FindCheckedNodesMboxFile(m_TempMbox, treeView1.Nodes);
                List<System.Windows.Forms.TreeNode> m_RootNode = new List<System.Windows.Forms.TreeNode>();
                List<System.Windows.Forms.TreeNode> m_SubRootNode = new List<System.Windows.Forms.TreeNode>();
                FindRootNodesForFile(m_RootNode, treeView1.Nodes);
                FindRootNodesForSize(m_SubRootNode, treeView1.Nodes);
                List<System.Windows.Forms.TreeNode> m_CheckedRootNode = new List<System.Windows.Forms.TreeNode>();
                List<System.Windows.Forms.TreeNode> m_SubCheckedRootNode = new List<System.Windows.Forms.TreeNode>();
                FindCheckedRootNodesFile(m_CheckedRootNode, m_RootNode);
                FindCheckedRootNodesFile(m_SubCheckedRootNode, m_SubRootNode);
                m_CheckedRootNode.AddRange(m_TempMbox);
                long nFileSize = FindCheckedRootNodesSize(m_SubRootNode);
                int nFileCount = m_CheckedRootNode.Count;
                // The quota test matches the export handler: the file count after discounting used
                // roots, and the bytes left against nFileSize.
                if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                {
                    if (CForLaunchUp.m_UsedFiles.Count > 0)
                    {
                        foreach (System.Windows.Forms.TreeNode Node in m_CheckedRootNode)
                        {
                            FolderIdGetSet GetIdVal = (FolderIdGetSet)Node.Tag;
                            if (CForLaunchUp.m_UsedFiles.Contains(GetIdVal.RootID))
                            {
                                nFileCount--;
                            }
                        }
                    }
                    long nTotalSizeBytes = CForLaunchUp.m_nTotalSize * 1024L * 1024L * 1024L;
                    if ((nFileCount > (CForLaunchUp.m_nTotalFile - CForLaunchUp.m_UsedFiles.Count)) || ((nTotalSizeBytes - CForLaunchUp.m_UsedSize) < nFileSize))
                    {
                        // A zero allowance of either kind stops the run with no purchase prompt.
                        if (((CForLaunchUp.m_nTotalFile - CForLaunchUp.m_UsedFiles.Count) == 0) || ((nTotalSizeBytes - CForLaunchUp.m_UsedSize) == 0))
                        {
                            MessageBox.Show(this, "License limits exceeded. Please upgrade the license.", "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        // With 536,870,912 bytes left, this yields 524,288 KB, 512 MB and 0 GB,
                        // because each step truncates.
                        long nSizeTemKb = (nTotalSizeBytes - CForLaunchUp.m_UsedSize) / 1024;
                        long nSizeTemMb = nSizeTemKb / 1024;
                        long nSizeTemGb = nSizeTemMb / 1024;
                        if (MessageBox.Show(this, "Currently your license has limit for " + (CForLaunchUp.m_nTotalFile - CForLaunchUp.m_UsedFiles.Count).ToString() + " files and [" + nSizeTemKb.ToString() + "KB= " + nSizeTemMb.ToString() + "MB= " + nSizeTemGb.ToString() + "GB].\nNeed to buy the license for additional files.\nDo you want to buy?", "OST to PST Pro", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            Process.Start("https://www.vendor.example/buy.html");

                        }
                        // Both answers to the prompt end the handler here.
                        return;
                    }
                }
                List<System.Windows.Forms.TreeNode> m_TempUpdateByRootNodeCount = new List<System.Windows.Forms.TreeNode>();
                List<System.Windows.Forms.TreeNode> m_TempUpdateByRootNodeSize = new List<System.Windows.Forms.TreeNode>();
                List<System.Windows.Forms.TreeNode> m_TempUpdateByRootNodeMbox = new List<System.Windows.Forms.TreeNode>();
                // Root lists are gathered again after the check instead of reusing the earlier
                // ones, and they feed m_ListRoot.
                FindRootNodesForFile(m_TempUpdateByRootNodeCount, treeView1.Nodes);
                FindRootNodesForMBOX(m_TempUpdateByRootNodeMbox, treeView1.Nodes);
                FindRootNodesForSizeSend(m_TempUpdateByRootNodeSize, treeView1.Nodes);

                List<System.Windows.Forms.TreeNode> m_CheckedRootNodeCount = new List<System.Windows.Forms.TreeNode>();
                List<System.Windows.Forms.TreeNode> m_CheckedRootNodeSize = new List<System.Windows.Forms.TreeNode>();
                List<System.Windows.Forms.TreeNode> m_CheckedRootNodeMbox = new List<System.Windows.Forms.TreeNode>();
                FindCheckedRootNodesFile(m_CheckedRootNodeCount, m_TempUpdateByRootNodeCount);
                FindCheckedRootNodesFile(m_CheckedRootNodeSize, m_TempUpdateByRootNodeSize);
                FindCheckedRootNodesFile(m_CheckedRootNodeMbox, m_TempUpdateByRootNodeMbox);
                // The shared fields are filled only now, after every check has passed.
                m_List = m_Temp;
                m_ListRoot = new List<System.Windows.Forms.TreeNode>();
                m_ListRoot.AddRange(m_CheckedRootNodeCount);
                m_ListRoot.AddRange(m_CheckedRootNodeSize);
                m_ListRoot.AddRange(m_CheckedRootNodeMbox);
                if (m_PS != null)
                {
                    m_PS.Dispose();
                }
                // ExtractAttachments is shown modally and disposed once it closes.
                ExtractAttachments dialog = new ExtractAttachments();
                dialog.ShowDialog();
                dialog.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// The third copy of the flow, for email address extraction. It resets
        /// ExtractEmailAddresses.m_BoolFolderOpen, sets m_Choosed to "Email" and opens
        /// ExtractEmailAddresses.
        /// </summary>
        private void buttonEmail_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The static flag on ExtractEmailAddresses is cleared before each run, in the same
                // way as the attachment handler's flag.
                ExtractEmailAddresses.m_BoolFolderOpen = false;
                m_List = null;
                m_ListRoot = null;
                m_Choosed = "Email";
                List<System.Windows.Forms.TreeNode> m_Temp = new List<System.Windows.Forms.TreeNode>();
                FindCheckedNodes(m_Temp, treeView1.Nodes);
                // No checked node means no dialog and no license check.
                if (m_Temp.Count <= 0)
                {
                    MessageBox.Show(this, "Please select at least one folder to continue.", "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (CForLaunchUp.m_bFreeVersion)
                {
                    MessageBox.Show(this, "Trial version allows to extract email addresses from 25 items per folder. \nTo extract complete data, purchase the full license.", "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                List<System.Windows.Forms.TreeNode> m_TempMbox = new List<System.Windows.Forms.TreeNode>();
                FindCheckedNodesMboxFile(m_TempMbox, treeView1.Nodes);

                List<System.Windows.Forms.TreeNode> m_RootNode = new List<System.Windows.Forms.TreeNode>();
                List<System.Windows.Forms.TreeNode> m_SubRootNode = new List<System.Windows.Forms.TreeNode>();
                FindRootNodesForFile(m_RootNode, treeView1.Nodes);
                FindRootNodesForSize(m_SubRootNode, treeView1.Nodes);

                List<System.Windows.Forms.TreeNode> m_CheckedRootNode = new List<System.Windows.Forms.TreeNode>();
                List<System.Windows.Forms.TreeNode> m_SubCheckedRootNode = new List<System.Windows.Forms.TreeNode>();
                FindCheckedRootNodesFile(m_CheckedRootNode, m_RootNode);
                FindCheckedRootNodesFile(m_SubCheckedRootNode, m_SubRootNode);
                // Appending the mbox nodes makes each checked mbox file count as one file against
                // the quota.
                m_CheckedRootNode.AddRange(m_TempMbox);
                long nFileSize = FindCheckedRootNodesSize(m_SubRootNode);
                int nFileCount = m_CheckedRootNode.Count;
                if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                {
                    // An empty m_UsedFiles skips the discount loop, so nFileCount stays the number
                    // of checked file roots plus mbox nodes.
                    if (CForLaunchUp.m_UsedFiles.Count > 0)
                    {
                        foreach (System.Windows.Forms.TreeNode Node in m_CheckedRootNode)
                        {
                            FolderIdGetSet GetIdVal = (FolderIdGetSet)Node.Tag;
                            if (CForLaunchUp.m_UsedFiles.Contains(GetIdVal.RootID))
                            {
                                nFileCount--;
                            }
                        }
                    }
                    long nTotalSizeBytes = CForLaunchUp.m_nTotalSize * 1024L * 1024L * 1024L;
                    // Either limit alone is enough to block the run: too many new files, or too
                    // few bytes left for nFileSize.
                    if ((nFileCount > (CForLaunchUp.m_nTotalFile - CForLaunchUp.m_UsedFiles.Count)) || ((nTotalSizeBytes - CForLaunchUp.m_UsedSize) < nFileSize))
                    {
                        if (((CForLaunchUp.m_nTotalFile - CForLaunchUp.m_UsedFiles.Count) == 0) || ((nTotalSizeBytes - CForLaunchUp.m_UsedSize) == 0))
                        {
                            MessageBox.Show(this, "License limits exceeded. Please upgrade the license.", "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        // The KB, MB and GB figures in the prompt come from the same remaining
                        // byte count, divided by 1024 at each step.
                        long nSizeTemKb = (nTotalSizeBytes - CForLaunchUp.m_UsedSize) / 1024;
                        long nSizeTemMb = nSizeTemKb / 1024;
                        long nSizeTemGb = nSizeTemMb / 1024;
                        if (MessageBox.Show(this, "Currently your license has limit for " + (CForLaunchUp.m_nTotalFile - CForLaunchUp.m_UsedFiles.Count).ToString() + " files and [" + nSizeTemKb.ToString() + "KB= " + nSizeTemMb.ToString() + "MB= " + nSizeTemGb.ToString() + "GB].\nNeed to buy the license for additional files.\nDo you want to buy?", "OST to PST Pro", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            Process.Start("https://www.vendor.example/buy.html");

                        }
                        // The handler returns after the prompt, leaving m_List and m_ListRoot
                        // null.
                        return;
                    }
                }

                List<System.Windows.Forms.TreeNode> m_TempUpdateByRootNodeCount = new List<System.Windows.Forms.TreeNode>();
                List<System.Windows.Forms.TreeNode> m_TempUpdateByRootNodeSize = new List<System.Windows.Forms.TreeNode>();
                List<System.Windows.Forms.TreeNode> m_TempUpdateByRootNodeMbox = new List<System.Windows.Forms.TreeNode>();
                FindRootNodesForFile(m_TempUpdateByRootNodeCount, treeView1.Nodes);
                FindRootNodesForMBOX(m_TempUpdateByRootNodeMbox, treeView1.Nodes);
                FindRootNodesForSizeSend(m_TempUpdateByRootNodeSize, treeView1.Nodes);

                List<System.Windows.Forms.TreeNode> m_CheckedRootNodeCount = new List<System.Windows.Forms.TreeNode>();
                List<System.Windows.Forms.TreeNode> m_CheckedRootNodeSize = new List<System.Windows.Forms.TreeNode>();
                List<System.Windows.Forms.TreeNode> m_CheckedRootNodeMbox = new List<System.Windows.Forms.TreeNode>();
                FindCheckedRootNodesFile(m_CheckedRootNodeCount, m_TempUpdateByRootNodeCount);
                FindCheckedRootNodesFile(m_CheckedRootNodeSize, m_TempUpdateByRootNodeSize);
                FindCheckedRootNodesFile(m_CheckedRootNodeMbox, m_TempUpdateByRootNodeMbox);
                // From here on the selection is stored in the shared fields and the dialog is
                // opened.
                m_List = m_Temp;
                m_ListRoot = new List<System.Windows.Forms.TreeNode>();
                m_ListRoot.AddRange(m_CheckedRootNodeCount);
                m_ListRoot.AddRange(m_CheckedRootNodeSize);
                m_ListRoot.AddRange(m_CheckedRootNodeMbox);
                // m_PS is disposed, if set, before the email dialog is shown.
                if (m_PS != null)
                {
                    m_PS.Dispose();
                }
                // ExtractEmailAddresses is shown modally, then disposed once it closes.
                ExtractEmailAddresses dialog = new ExtractEmailAddresses();
                dialog.ShowDialog();
                dialog.Dispose();
            }
            catch (Exception ex)
            {
                // Errors from any step above are reported in a message box instead of leaving the
                // handler.
                MessageBox.Show(this, ex.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

    }

}
