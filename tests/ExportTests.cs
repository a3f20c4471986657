/*
 * xUnit tests that run the export, attachment and address-list jobs of a MainFormCustom window
 * from its buttons and menu items. They check the messages, the files written under Ui.Work and
 * the license counters in CForLaunchUp. Most start from WindowWithInboxChecked, so one Inbox
 * folder below the a.pst root is the source. Trial runs show the trial notice first and process
 * only 25 of 30 items. The licensed runs first set the static CForLaunchUp fields, which drops
 * both that notice and the cap.
 */
using System.IO;
using System.Linq;
using BelsaNor;
using Xunit;

namespace PelviNia.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// Common start of the trial notices; each test appends its own job's wording.
        /// </summary>
        private const string Trial = "Trial version allows to ";

        /// <summary>
        /// Checks the Inbox folder, not the a.pst root; 30 items is above the trial cap of 25.
        /// </summary>
        private static MainFormCustom WindowWithInboxChecked(int items)
        {
            MainFormCustom form = Ui.NewMainWindow();
            Ui.AddFile(form, Ui.Store("a.pst", Ui.Mails("Inbox", items)));
            Ui.Node(form, "a.pst", "Inbox").Checked = true;
            return form;
        }

        [Fact]
        public void EachJobWithNothingCheckedAsksForAFolder()
        {
            using (MainFormCustom form = Ui.NewMainWindow())
            {
                Ui.AddFile(form, Ui.Store("a.pst", Ui.Mails("Inbox", 1)));
                // Both export controls, the attachment button and both address-list controls give
                // the same single message when nothing is checked.
                foreach (string control in new[] { "buttonExport", "toolStripMenuItemExport", "buttonAttachment", "buttonEmail", "emailAddressesToolStripMenuItem" })
                {
                    Assert.Equal(new[] { "Please select at least one folder to continue." }, Ui.Click(form, control));
                }
            }
        }

        [Fact]
        public void ExportWritesAPstOf25ItemsInTheTrialThatAddFileOpensAgain()
        {
            using (MainFormCustom form = WindowWithInboxChecked(30))
            {
                string output = Directory.CreateDirectory(Path.Combine(Ui.Work, "out")).FullName;
                string[] messages = Ui.Click(form, "buttonExport", Ui.Ok, Ui.Destination(output), Ui.Ok).ToArray();
                // 30 items go in and 25 come out: messages[0] is the trial notice and messages[1]
                // the result.
                Assert.StartsWith(Trial + "export 25 items per folder.", messages[0]);
                Assert.StartsWith("25 items exported to " + output, messages[1]);

                // The single .pst written keeps the source under its own file name, so the folder
                // path is the new file, then a.pst, then Inbox, which holds the 25 items.
                string pst = Directory.GetFiles(output, "*.pst").Single();
                Ui.AddFile(form, pst);
                Ui.Select(form, Ui.Node(form, Path.GetFileName(pst), "a.pst", "Inbox"));
                Assert.Equal("1 to 25 items of 25", Ui.Text(form, "labelCountShow"));
            }
        }

        [Fact]
        public void AttachmentsAreSavedPerFolderWithoutOverwriting()
        {
            using (MainFormCustom form = WindowWithInboxChecked(30))
            {
                string output = Directory.CreateDirectory(Path.Combine(Ui.Work, "out")).FullName;
                string[] messages = Ui.Click(form, "buttonAttachment", Ui.Ok, Ui.Destination(output), Ui.Ok).ToArray();
                Assert.StartsWith(Trial + "extract attachments from 25 items", messages[0]);
                string folder = Path.Combine(output, "a.pst", "Inbox");
                Assert.Equal(25, Directory.GetFiles(folder).Length);
                // The attachments share the name a.txt, so the first keeps it and each later one
                // gets " (n)" for its n-th repeat, the 25th being "a (24).txt"; 25 files means
                // none was overwritten.
                Assert.Equal("file 1", File.ReadAllText(Path.Combine(folder, "a.txt")));
                Assert.Equal("file 25", File.ReadAllText(Path.Combine(folder, "a (24).txt")));
            }
        }

        [Fact]
        public void EmailAddressesAreWrittenOnceEach()
        {
            using (MainFormCustom form = WindowWithInboxChecked(30))
            {
                string output = Directory.CreateDirectory(Path.Combine(Ui.Work, "out")).FullName;
                Ui.Click(form, "emailAddressesToolStripMenuItem", Ui.Ok, Ui.Destination(output), Ui.Ok);
                string[] lines = File.ReadAllLines(Path.Combine(output, "EmailAddresses.csv"));
                Assert.Equal("Name,Email Address", lines[0]);
                Assert.Equal(27, lines.Length);
                Assert.Single(lines, l => l.ToLower().Contains("ann@example.com"));
                Assert.Contains("\"Sender 25\",\"sender25@example.com\"", lines);
            }
        }

        [Fact]
        public void AnOutlookFolderExportsAndExtractsToo()
        {
            using (MainFormCustom form = Ui.NewMainWindow())
            {
                Ui.Profile(new[] { Ui.Mails("Inbox", 30) });
                OutlookTests.ConfigureOutlook(form);
                Ui.Node(form, "Store0", "Inbox").Checked = true;
                string output = Directory.CreateDirectory(Path.Combine(Ui.Work, "out")).FullName;
                // An Outlook store is capped at 25 like a file, and buttonEmail writes the same
                // 27-line list as the menu item.
                Assert.StartsWith("25 items exported", Ui.Click(form, "toolStripMenuItemExport", Ui.Ok, Ui.Destination(output), Ui.Ok)[1]);
                Ui.Click(form, "buttonEmail", Ui.Ok, Ui.Destination(output), Ui.Ok);
                Assert.Equal(27, File.ReadAllLines(Path.Combine(output, "EmailAddresses.csv")).Length);
            }
        }

        [Fact]
        public void ALicensedRunPastTheFileQuotaIsRefused()
        {
            using (MainFormCustom form = WindowWithInboxChecked(1))
            {
                // These fields are static, so they hold for the next click. With a one-file quota
                // and other.pst already recorded, a.pst would be a second file, so each job is
                // refused.
                CForLaunchUp.m_bFreeVersion = false;
                CForLaunchUp.m_nTotalFile = 1;
                CForLaunchUp.m_nTotalSize = 1;
                CForLaunchUp.m_UsedFiles.Add("other.pst");
                foreach (string control in new[] { "buttonExport", "buttonAttachment", "buttonEmail" })
                {
                    Assert.Equal(new[] { "License limits exceeded. Please upgrade the license." }, Ui.Click(form, control));
                    Assert.Null(MainFormCustom.m_List);
                }
            }
        }

        [Fact]
        public void ALicensedRunRecordsItsRootWhichIsNotCountedAgain()
        {
            using (MainFormCustom form = WindowWithInboxChecked(30))
            {
                CForLaunchUp.m_bFreeVersion = false;
                CForLaunchUp.m_nTotalFile = 1;
                CForLaunchUp.m_nTotalSize = 1;
                string pst = Path.Combine(Ui.Work, "a.pst");
                string output = Directory.CreateDirectory(Path.Combine(Ui.Work, "out")).FullName;
                // A licensed run shows no trial notice, so there is a single message and all 30
                // items are exported.
                Assert.StartsWith("30 items exported", Ui.Click(form, "buttonExport", Ui.Destination(output), Ui.Ok).Single());
                Assert.Equal(new[] { pst }, CForLaunchUp.m_UsedFiles);
                // The full source path and its length in bytes are what get recorded.
                Assert.Equal(new FileInfo(pst).Length, CForLaunchUp.m_UsedSize);

                Assert.StartsWith("30 attachments saved", Ui.Click(form, "buttonAttachment", Ui.Destination(output), Ui.Ok).Single());
                // A second job on the same a.pst adds no entry, so a recorded root is not counted
                // against m_nTotalFile twice.
                Assert.Single(CForLaunchUp.m_UsedFiles);
            }
        }
    }
}
