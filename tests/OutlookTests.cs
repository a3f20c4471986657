/*
 * Tests of loading an Outlook profile into a MainFormCustom window through
 * toolStripMenuItemConfigureOutlook and its chooser window, then browsing, paging and previewing
 * the profile's stores. ConfigureOutlook is the shared step that accepts the chooser with
 * buttonOk; ExportTests and RemoveTests use it too. Cancelling the chooser leaves nothing loaded.
 * Once a profile is loaded, a second attempt is refused.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BelsaNor;
using Xunit;

namespace PelviNia.Tests
{
    public class OutlookTests
    {
        internal static void ConfigureOutlook(MainFormCustom form)
        {
            // Nothing in the chooser is changed before buttonOk is pressed, so the profile it
            // starts with is taken.
            Ui.Click(form, "toolStripMenuItemConfigureOutlook", chooser => Ui.Press(Ui.Get<Button>(chooser, "buttonOk")));
        }

        [Fact]
        public void ChoosingTheSampleProfileFillsTheTreeAndListsTheFirstStore()
        {
            using (MainFormCustom form = Ui.NewMainWindow())
            {
                // With no target given, SetEnvironmentVariable sets the variable for the whole
                // process, so it stays set for later tests in the same process; pointing it at
                // stubs/profiles makes "Outlook" the only profile offered.
                Environment.SetEnvironmentVariable("OUTLOOK_PROFILES", Path.Combine(Ui.RepoRoot(), "stubs", "profiles"));
                object[] profiles = null;
                Ui.Click(form, "toolStripMenuItemConfigureOutlook", chooser =>
                {
                    // The items are read before buttonOk is pressed, while the chooser is still
                    // open.
                    profiles = Ui.Get<ComboBox>(chooser, "comboBoxProfiles").Items.Cast<object>().ToArray();
                    Ui.Press(Ui.Get<Button>(chooser, "buttonOk"));
                });

                Assert.Equal(new object[] { "Outlook" }, profiles);
                TreeView tree = Ui.Tree(form);
                Assert.Equal(new[] { "Mailbox" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("Projects", Ui.Node(form, "Mailbox", "Inbox", "Projects").Text);
                // As with an added file, the store's root is selected and expanded; it has no
                // items of its own, so the label reads 0 of 0.
                Assert.Same(tree.Nodes[0], tree.SelectedNode);
                Assert.True(tree.Nodes[0].IsExpanded);
                Assert.Equal("Viewed Folder : Mailbox", Ui.Text(form, "labelViewedFolder"));
                Assert.Equal("0 to 0 items of 0", Ui.Text(form, "labelCountShow"));
                // panelMainLower shows, export is enabled, and the Remove All caption counts the
                // store as one root.
                Assert.True(Ui.Get<Panel>(form, "panelMainLower").Visible);
                Assert.True(Ui.Get<ToolStripMenuItem>(form, "toolStripMenuItemExport").Enabled);
                Assert.Equal("Remove All [1]", Ui.Text(form, "buttonRemoveAll"));
            }
        }

        [Fact]
        public void AFolderOf2500ItemsPagesForwardAndBackByThousands()
        {
            using (MainFormCustom form = Ui.NewMainWindow())
            {
                Ui.Profile(new[] { Ui.Mails("Big", 2500) });
                ConfigureOutlook(form);
                Ui.Select(form, Ui.Node(form, "Store0", "Big"));
                // The first page shows 1000 of the 2500 rows, and buttonBack starts disabled.
                Assert.Equal("1 to 1000 items of 2500", Ui.Text(form, "labelCountShow"));
                Assert.Equal(1000, Ui.Get<DataGridView>(form, "dataGridView1").Rows.Count);
                Assert.False(Ui.Get<Button>(form, "buttonBack").Enabled);

                Ui.Click(form, "buttonForward");
                Assert.Equal("1001 to 2000 items of 2500", Ui.Text(form, "labelCountShow"));
                Ui.Click(form, "buttonForward");
                Assert.Equal("2001 to 2500 items of 2500", Ui.Text(form, "labelCountShow"));
                // The last page begins at Mail 2001 and holds the remaining 500 items.
                Assert.Equal("Mail 2001", Ui.Get<DataGridView>(form, "dataGridView1").Rows[0].Cells[1].Value);
                Assert.False(Ui.Get<Button>(form, "buttonForward").Enabled);

                Ui.Click(form, "buttonBack");
                Assert.Equal("1001 to 2000 items of 2500", Ui.Text(form, "labelCountShow"));
                Ui.Click(form, "buttonBack");
                Assert.Equal("1 to 1000 items of 2500", Ui.Text(form, "labelCountShow"));
                Assert.False(Ui.Get<Button>(form, "buttonBack").Enabled);
            }
        }

        [Fact]
        public void DoubleClickingAMailAContactAndATaskPreviewsEach()
        {
            using (MainFormCustom form = Ui.NewMainWindow())
            {
                Ui.Profile();
                ConfigureOutlook(form);
                Ui.Select(form, Ui.Node(form, "Mailbox", "Inbox"));
                Ui.DoubleClickRow(form, "Budget");
                Assert.Contains("Budget", Ui.Preview());
                Assert.Contains("The budget plan is attached.", Ui.Preview());

                Ui.Select(form, Ui.Node(form, "Mailbox", "Contacts"));
                // The grid columns change with the folder kind: for Contacts the first header is
                // Name.
                Assert.Equal("Name", Ui.Get<DataGridView>(form, "dataGridView1").Columns[0].HeaderText);
                Ui.DoubleClickRow(form, "Carol White");
                Assert.Contains("White Inc", Ui.Preview());

                Ui.Select(form, Ui.Node(form, "Mailbox", "Tasks"));
                Ui.DoubleClickRow(form, "Send the report");
                Assert.Contains("Send the report", Ui.Preview());
                Assert.Contains("InProgress", Ui.Preview());
            }
        }

        [Fact]
        public void ASecondProfileIsRefusedAndCancelLoadsNothing()
        {
            using (MainFormCustom form = Ui.NewMainWindow())
            {
                Ui.Profile();
                Ui.Click(form, "toolStripMenuItemConfigureOutlook", chooser => Ui.Press(Ui.Get<Button>(chooser, "buttonCancel")));
                // Cancelling leaves Form1.m_bProfileChosen false and the window as it was before
                // any source was added.
                Assert.False(Form1.m_bProfileChosen);
                Assert.Empty(Ui.Tree(form).Nodes);
                Assert.True(Ui.Get<Panel>(form, "panelMainBack").Visible);

                ConfigureOutlook(form);
                // After a profile is loaded, the menu item yields just this message and adds no
                // second root.
                Assert.Equal(new[] { "Outlook profile already exists." }, Ui.Click(form, "toolStripMenuItemConfigureOutlook"));
                Assert.Single(Ui.Tree(form).Nodes);
            }
        }
    }
}
