/*
 * Tests that open store files into a MainFormCustom window and check the folder tree, the item
 * count label, paging through the grid, the preview of double-clicked items, and the refusal of a
 * file that is not a store. The stores come from Ui.Store, except in one test that copies the
 * sample Mailbox.pst kept under stubs/profiles/Outlook. The paging tests expect pages of 1000
 * items, with buttonForward and buttonBack refilling dataGridView1 each time.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BelsaNor;
using Xunit;

namespace PelviNia.Tests
{
    public class FileTests
    {
        [Fact]
        public void AddFileShowsThePstFoldersAndSelectsTheFirstSource()
        {
            using (MainFormCustom form = Ui.NewMainWindow())
            {
                string pst = Ui.Store("a.pst", Ui.Mails("Inbox", 2, Ui.Mails("Projects", 1)), Ui.Mails("Sent", 0));
                Ui.AddFile(form, pst);

                // Only the folders directly under the root are its children; Projects stays nested
                // under Inbox.
                TreeNode root = Ui.Tree(form).Nodes.Cast<TreeNode>().Single();
                Assert.Equal("a.pst", root.Text);
                Assert.Equal(new[] { "Inbox", "Sent" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("Projects", Ui.Node(form, "a.pst", "Inbox", "Projects").Text);
                // Adding a file selects and expands its root, and the label counts the root's own
                // items, which here is none.
                Assert.Same(root, Ui.Tree(form).SelectedNode);
                Assert.True(root.IsExpanded);
                Assert.Equal("0 to 0 items of 0", Ui.Text(form, "labelCountShow"));
                // panelMainBack hides once a source is loaded.
                Assert.False(Ui.Get<Panel>(form, "panelMainBack").Visible);
                Assert.True(Ui.Get<ToolStripMenuItem>(form, "sToolStripMenuItem").Enabled);

                Ui.AddFile(form, Ui.Store("b.ost", Ui.Mails("Inbox", 1)));
                // The Remove All caption counts the loaded roots, and adding the second file
                // leaves the selection on the first.
                Assert.Equal("Remove All [2]", Ui.Text(form, "buttonRemoveAll"));
                Assert.Same(root, Ui.Tree(form).SelectedNode);
            }
        }

        [Fact]
        public void APstFolderOf2500ItemsPagesWithItsOwnCountAfterGoingBack()
        {
            using (MainFormCustom form = Ui.NewMainWindow())
            {
                Ui.AddFile(form, Ui.Store("a.pst", Ui.Mails("Inbox", 0, Ui.Mails("Big", 2500, Ui.Mails("Old", 1)))));
                Ui.Select(form, Ui.Node(form, "a.pst", "Inbox", "Big"));
                // Pages hold 1000 items, so 2500 items give 1-1000, 1001-2000 and 2001-2500, and
                // buttonForward is disabled on the last page.
                Assert.Equal("1 to 1000 items of 2500", Ui.Text(form, "labelCountShow"));
                Ui.Click(form, "buttonForward");
                Assert.Equal("1001 to 2000 items of 2500", Ui.Text(form, "labelCountShow"));
                Ui.Click(form, "buttonForward");
                Assert.Equal("2001 to 2500 items of 2500", Ui.Text(form, "labelCountShow"));
                Assert.False(Ui.Get<Button>(form, "buttonForward").Enabled);

                Ui.Click(form, "buttonBack");
                Assert.Equal("1001 to 2000 items of 2500", Ui.Text(form, "labelCountShow"));
                // Row 0, column 1 of the grid shows the first item of the page, so going back
                // reloads rows 1001 to 2000 instead of keeping the last page's rows.
                Assert.Equal("Mail 1001", Ui.Get<DataGridView>(form, "dataGridView1").Rows[0].Cells[1].Value);
                Ui.Click(form, "buttonBack");
                Assert.Equal("1 to 1000 items of 2500", Ui.Text(form, "labelCountShow"));
                // Paging must not add tree nodes: a.pst keeps its one Inbox, and Big keeps its one
                // Old subfolder.
                Assert.Single(Ui.Node(form, "a.pst").Nodes);
                Assert.Single(Ui.Node(form, "a.pst", "Inbox", "Big").Nodes);
            }
        }

        [Fact]
        public void DoubleClickingEachKindOfPstItemPreviewsItsFields()
        {
            using (MainFormCustom form = Ui.NewMainWindow())
            {
                string pst = Path.Combine(Ui.Work, "Mailbox.pst");
                // The test opens the copy in Ui.Work, not the file under stubs.
                File.Copy(Path.Combine(Ui.RepoRoot(), "stubs", "profiles", "Outlook", "Mailbox.pst"), pst);
                Ui.AddFile(form, pst);
                // Each row gives the folder to select, the row text to double-click, and then the
                // strings the preview must contain. The row text itself is checked too, because
                // Skip(1) keeps it. Contacts appears twice: once for a contact, and once for Team,
                // whose preview must show two addresses.
                string[][] cases =
                {
                    new[] { "Inbox", "Budget", "Bob Stone", "ann@example.com", "The budget plan is attached." },
                    new[] { "Contacts", "Carol White", "White Inc", "555-0101" },
                    new[] { "Tasks", "Send the report", "InProgress", "Yes" },
                    new[] { "Calendar", "Budget review", "Room 4", "Bring the figures." },
                    new[] { "Journal", "Call with Carol", "Agreed on the dates." },
                    new[] { "Contacts", "Team", "bob@example.com", "carol@example.com" },
                };
                foreach (string[] item in cases)
                {
                    Ui.Select(form, Ui.Node(form, "Mailbox.pst", item[0]));
                    Ui.DoubleClickRow(form, item[1]);
                    foreach (string field in item.Skip(1))
                    {
                        Assert.Contains(field, Ui.Preview());
                    }
                }
            }
        }

        [Fact]
        public void AnOlmFileListsAndPagesItsFolders()
        {
            using (MainFormCustom form = Ui.NewMainWindow())
            {
                Ui.AddFile(form, Ui.Store("mac.olm", Ui.Mails("Inbox", 3, Ui.Mails("Big", 1500))));
                Ui.Select(form, Ui.Node(form, "mac.olm", "Inbox"));
                Assert.Equal("1 to 3 items of 3", Ui.Text(form, "labelCountShow"));
                Ui.Select(form, Ui.Node(form, "mac.olm", "Inbox", "Big"));
                // The label names only the selected folder, not its path.
                Assert.Equal("Viewed Folder : Big", Ui.Text(form, "labelViewedFolder"));
                // An OLM file pages like a PST: 1500 items give two pages, 1-1000 and 1001-1500.
                Assert.Equal("1 to 1000 items of 1500", Ui.Text(form, "labelCountShow"));
                Ui.Click(form, "buttonForward");
                Assert.Equal("1001 to 1500 items of 1500", Ui.Text(form, "labelCountShow"));
                Assert.Equal("Mail 1001", Ui.Get<DataGridView>(form, "dataGridView1").Rows[0].Cells[1].Value);
                Ui.Click(form, "buttonBack");
                Assert.Equal("1 to 1000 items of 1500", Ui.Text(form, "labelCountShow"));
            }
        }

        [Fact]
        public void AFileThatIsNotAStoreIsRefusedAndLeavesTheTree()
        {
            using (MainFormCustom form = Ui.NewMainWindow())
            {
                Ui.AddFile(form, Ui.Store("a.pst", Ui.Mails("Inbox", 1)));
                string bad = Path.Combine(Ui.Work, "bad.pst");
                // This is plain text, not XML with a Store root, so StoreFile.Load fails, and its
                // message, which begins with the file name, is the one shown.
                File.WriteAllText(bad, "not a store");
                string message = Ui.Click(form, "toolStripMenuItemAddFile", Ui.OpenFile(bad), Ui.Ok).Single();
                Assert.Contains("bad.pst is not a valid store file", message);
                // The refused file leaves no node behind, and a.pst stays the only root.
                Assert.Equal(new[] { "a.pst" }, Ui.Tree(form).Nodes.Cast<TreeNode>().Select(n => n.Text));
            }
        }
    }
}
