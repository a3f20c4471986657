/*
 * Tests of removing sources from the tree, either one at a time through cmsRemove1 after a right
 * click, or by checking roots and pressing buttonRemoveAll. They cover files and Outlook stores
 * mixed in either order. They also check that removing the viewed source blanks the preview, grid
 * and labels, and that buttonSelectAll toggles every check box. RightClick raises the right-click
 * event on a node, and Roots lists the root captions in tree order.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelsaNor;
using Xunit;

namespace PelviNia.Tests
{
    public class RemoveTests
    {
        private static void RightClick(MainFormCustom form, TreeNode node)
        {
            // TreeView.OnNodeMouseClick is protected, so it is called by reflection. It raises
            // NodeMouseClick with the right button, one click at 0,0, as a real click on the node
            // would, before cmsRemove1 is clicked.
            typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Ui.Tree(form), new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Right, 1, 0, 0) });
        }

        private static string[] Roots(MainFormCustom form)
        {
            return Ui.Tree(form).Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        [Fact]
        public void RemoveOnAFileAsksFirstAndRemovesItOnYes()
        {
            using (MainFormCustom form = Ui.NewMainWindow())
            {
                Ui.AddFile(form, Ui.Store("a.pst", Ui.Mails("Inbox", 1)));
                Ui.AddFile(form, Ui.Store("b.pst", Ui.Mails("Inbox", 1)));
                RightClick(form, Ui.Node(form, "b.pst"));
                // Answering No keeps both files; only the start of the prompt is checked.
                Assert.StartsWith("Do you want to remove the selected file?", Ui.Click(form, "cmsRemove1", Ui.No).Single());
                Assert.Equal(new[] { "a.pst", "b.pst" }, Roots(form));

                RightClick(form, Ui.Node(form, "b.pst"));
                Ui.Click(form, "cmsRemove1", Ui.Yes);
                Assert.Equal(new[] { "a.pst" }, Roots(form));
                // The caption count drops along with the root.
                Assert.Equal("Remove All [1]", Ui.Text(form, "buttonRemoveAll"));
            }
        }

        [Fact]
        public void RemoveOnAnOutlookStoreRemovesEveryOutlookRoot()
        {
            using (MainFormCustom form = Ui.NewMainWindow())
            {
                Ui.Profile(new[] { Ui.Mails("Inbox", 1) });
                OutlookTests.ConfigureOutlook(form);
                Ui.AddFile(form, Ui.Store("a.pst", Ui.Mails("Inbox", 1)));
                // A right click on Store0 removes the Outlook roots, while the a.pst added after
                // them stays.
                RightClick(form, Ui.Node(form, "Store0"));
                Ui.Click(form, "cmsRemove1", Ui.Yes);
                Assert.Equal(new[] { "a.pst" }, Roots(form));
            }
        }

        [Fact]
        public void RemovingTheViewedSourceBlanksThePreviewAndTheGrid()
        {
            using (MainFormCustom form = Ui.NewMainWindow())
            {
                Ui.AddFile(form, Ui.Store("a.pst", Ui.Mails("Inbox", 3)));
                Ui.Select(form, Ui.Node(form, "a.pst", "Inbox"));
                Ui.DoubleClickRow(form, "Mail 2");
                Assert.Contains("Mail 2", Ui.Preview());

                RightClick(form, Ui.Node(form, "a.pst"));
                Ui.Click(form, "cmsRemove1", Ui.Yes);
                // After removal the preview holds an empty HTML page, and the grid and labels
                // reset. With no roots left, panelMainBack shows again.
                Assert.Equal("<!DOCTYPE html><html><body></body></html>", Ui.Preview().Trim());
                Assert.Empty(Ui.Get<DataGridView>(form, "dataGridView1").Rows);
                Assert.Equal("Viewed Folder :", Ui.Text(form, "labelViewedFolder"));
                Assert.Equal("0 to 0 items of 0", Ui.Text(form, "labelCountShow"));
                Assert.True(Ui.Get<Panel>(form, "panelMainBack").Visible);
            }
        }

        [Fact]
        public void RemoveWithNothingCheckedAsksToCheckFirst()
        {
            using (MainFormCustom form = Ui.NewMainWindow())
            {
                Ui.AddFile(form, Ui.Store("a.pst", Ui.Mails("Inbox", 1)));
                // Only the Inbox below the root is checked. Remove All counts checked roots, so it
                // reports nothing to remove and the tree keeps a.pst.
                Ui.Node(form, "a.pst", "Inbox").Checked = true;
                Assert.Equal(new[] { "Please check at least one item to remove." }, Ui.Click(form, "buttonRemoveAll"));
                Assert.Single(Ui.Tree(form).Nodes);
            }
        }

        [Fact]
        public void RemoveCheckedRemovesExactlyTheCheckedFileAndOutlookStore()
        {
            using (MainFormCustom form = Ui.NewMainWindow())
            {
                Ui.Profile();
                OutlookTests.ConfigureOutlook(form);
                Ui.AddFile(form, Ui.Store("a.pst", Ui.Mails("Inbox", 1)));
                Ui.AddFile(form, Ui.Store("b.pst", Ui.Mails("Inbox", 1)));
                // Mailbox is the first root here, ahead of a.pst and b.pst.
                Ui.Node(form, "a.pst").Checked = true;
                Ui.Node(form, "Mailbox").Checked = true;
                // ImageIndex 1 marks that something is checked; after unchecking it returns to 0,
                // as the last test shows.
                Assert.Equal(1, Ui.Get<Button>(form, "buttonRemoveAll").ImageIndex);
                Ui.Click(form, "buttonRemoveAll", Ui.Yes);
                Assert.Equal(new[] { "b.pst" }, Roots(form));
            }
        }

        [Fact]
        public void RemoveCheckedAlsoRemovesACheckedFileJustBeforeAnOutlookRoot()
        {
            using (MainFormCustom form = Ui.NewMainWindow())
            {
                Ui.Profile();
                // The file is added before Outlook is configured, so a.pst sits just before the
                // Outlook root, the order the previous test leaves uncovered.
                Ui.AddFile(form, Ui.Store("a.pst", Ui.Mails("Inbox", 1)));
                OutlookTests.ConfigureOutlook(form);
                Ui.Node(form, "a.pst").Checked = true;
                Ui.Node(form, "Mailbox").Checked = true;
                Ui.Click(form, "buttonRemoveAll", Ui.Yes);
                Assert.Empty(Roots(form));
                Assert.True(Ui.Get<Panel>(form, "panelMainBack").Visible);
            }
        }

        [Fact]
        public void SelectAllThenRemoveRemovesEverythingAndSelectAllTwiceUnchecks()
        {
            using (MainFormCustom form = Ui.NewMainWindow())
            {
                Ui.AddFile(form, Ui.Store("a.pst", Ui.Mails("Inbox", 1, Ui.Mails("Old", 1))));
                Ui.AddFile(form, Ui.Store("b.pst", Ui.Mails("Inbox", 1)));
                // The first click checks every node down to the nested Old folder; the second
                // unchecks them all, roots included.
                Ui.Click(form, "buttonSelectAll");
                Assert.True(Ui.Node(form, "a.pst", "Inbox", "Old").Checked);
                Ui.Click(form, "buttonSelectAll");
                Assert.False(Ui.Node(form, "a.pst", "Inbox", "Old").Checked);
                Assert.False(Ui.Node(form, "b.pst").Checked);
                Assert.Equal(0, Ui.Get<Button>(form, "buttonRemoveAll").ImageIndex);

                Ui.Click(form, "buttonSelectAll");
                // With everything checked, the prompt is the remove-all wording rather than the
                // single-file one.
                Assert.Equal("Do you want to remove all the files?", Ui.Click(form, "buttonRemoveAll", Ui.Yes).Single());
                Assert.Empty(Roots(form));
                Assert.True(Ui.Get<Panel>(form, "panelMainBack").Visible);
                // Export is disabled once no source remains.
                Assert.False(Ui.Get<ToolStripMenuItem>(form, "toolStripMenuItemExport").Enabled);
            }
        }
    }
}
