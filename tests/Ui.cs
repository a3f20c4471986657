/*
 * Test helpers that build a fresh main window, reach its private controls through reflection,
 * click them, and answer the modal dialogs they open from a timer that polls the open forms.
 * NewMainWindow resets the program's statics and the shared folder Work, so each test starts from
 * it, and the assembly attribute stops tests running in parallel over that shared state. Store,
 * Mails and Profile write XML store files into Work for a test to open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using BelsaNor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelviNia.Tests
{
    /// <summary>
    /// Drives the program as a user would: a main window made as Program.Main makes it, clicks on
    /// its controls, answers to the dialogs they open, and store files written for a test.
    /// </summary>
    internal static class Ui
    {
        public static readonly string Work = Path.Combine(Path.GetTempPath(), "PelviNiaTests");

        /// <summary>
        /// The compiler fills file with this source file's path, so two steps up give the
        /// repository root: for root/tests/Ui.cs the result is root.
        /// </summary>
        public static string RepoRoot([CallerFilePath] string file = "")
        {
            return Path.GetDirectoryName(Path.GetDirectoryName(file));
        }

        /// <summary>A new main window, shown, with the program's static state as at its start.</summary>
        public static MainFormCustom NewMainWindow()
        {
            // These statics outlive a window within the test process, so each is set back to its
            // start value before the form is built.
            MainFormCustom.m_ViewType = "";
            MainFormCustom.m_ViewFile = "";
            MainFormCustom.m_ChoosedProfile = "";
            MainFormCustom.m_ToremoveNode = null;
            MainFormCustom.m_List = null;
            MainFormCustom.m_ListRoot = null;
            CForLaunchUp.m_bFreeVersion = true;
            CForLaunchUp.m_nTotalFile = 0;
            CForLaunchUp.m_nTotalSize = 0;
            CForLaunchUp.m_UsedFiles.Clear();
            CForLaunchUp.m_UsedSize = 0;
            // Removed so Preview reads only what this test made the program write; File.Delete
            // does nothing when the file is absent.
            File.Delete(Path.Combine(MainFormCustom.m_TempDirectory, "Preview.html"));
            if (Directory.Exists(Work))
            {
                Directory.Delete(Work, true);
            }
            Directory.CreateDirectory(Work);
            MainFormCustom form = new MainFormCustom();
            // Showing and pumping once lets the form's load handlers run before a test inspects
            // its controls.
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Get<T>(object form, string name)
        {
            // Type.GetField does not return private fields declared on a base class, so the search
            // climbs the inheritance chain; the name must exist somewhere in it.
            Type type = form.GetType();
            while (type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance) == null)
            {
                type = type.BaseType;
            }
            return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        public static string Text(Form form, string name)
        {
            return Get<Control>(form, name).Text;
        }

        public static TreeView Tree(MainFormCustom form)
        {
            return Get<TreeView>(form, "treeView1");
        }

        public static TreeNode Node(MainFormCustom form, params string[] path)
        {
            // Each name picks exactly one child of the previous level by its text, so Single
            // throws on no match or duplicates; an empty path gives null.
            TreeNodeCollection nodes = Tree(form).Nodes;
            TreeNode node = null;
            foreach (string name in path)
            {
                node = nodes.Cast<TreeNode>().Single(n => n.Text == name);
                nodes = node.Nodes;
            }
            return node;
        }

        /// <summary>
        /// Clicks the named button or menu item and answers the modal dialogs it opens, each in
        /// turn by the next answer. Gives the texts of the message boxes that showed.
        /// </summary>
        public static List<string> Click(Form form, string name, params Action<Form>[] answers)
        {
            // A ToolStripItem is clicked through PerformClick; anything else is cast to Button,
            // which throws for other controls.
            object control = Get<object>(form, name);
            return Answering(() =>
            {
                if (control is ToolStripItem)
                {
                    ((ToolStripItem)control).PerformClick();
                }
                else
                {
                    Press((Button)control);
                }
            }, answers);
        }

        public static List<string> Answering(Action action, params Action<Form>[] answers)
        {
            List<string> messages = new List<string>();
            // Answers are used in order, one per dialog that appears; a dialog beyond the queue
            // gets Ok.
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            // Dialogs already answered, so one still closing on a later tick is not answered
            // twice.
            HashSet<Form> seen = new HashSet<Form>();
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            // A Windows Forms timer ticks on the UI thread, also inside the nested loop of a modal
            // ShowDialog that action is blocked in.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                if (watch.Elapsed.TotalSeconds > 60)
                {
                    // A dialog that the answers left open: close them all so the test fails, not hangs.
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        messages.Add("left open: " + open.Text);
                        open.Close();
                    }
                }
                // The last match is taken as the newest dialog; WaitForm is excluded so it never
                // takes an answer.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !seen.Contains(f) && !(f is WaitForm));
                if (dialog != null)
                {
                    seen.Add(dialog);
                    // Message boxes keep their text in a private msgbox_text field; other dialogs
                    // add no message.
                    FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        messages.Add((string)text.GetValue(dialog));
                    }
                    Action<Form> answer = queue.Count > 0 ? queue.Dequeue() : Ok;
                    // The answer runs after this tick returns, from the dialog's own loop; an
                    // exception is logged with the left open prefix so the check after action
                    // fails.
                    dialog.BeginInvoke((Action)(() =>
                    {
                        try
                        {
                            answer(dialog);
                        }
                        catch (Exception ex)
                        {
                            messages.Add("left open: " + ex);
                        }
                    }));
                }
            };
            timer.Start();
            try
            {
                action();
                Assert.DoesNotContain(messages, m => m.StartsWith("left open: "));
                for (int i = 0; i < 5; i++)
                {
                    Application.DoEvents();
                }
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            // Each answer given must have been used; a leftover means an expected dialog never
            // showed.
            Assert.Empty(queue);
            return messages;
        }

        /// <summary>Clicks the button as the mouse does, also before its dialog has taken the focus.</summary>
        public static void Press(Button button)
        {
            // Calls the protected OnClick directly, raising Click without going through
            // PerformClick.
            typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { EventArgs.Empty });
        }

        public static void Ok(Form dialog)
        {
            Close(dialog, DialogResult.OK);
        }

        public static void Yes(Form dialog)
        {
            Close(dialog, DialogResult.Yes);
        }

        public static void No(Form dialog)
        {
            Close(dialog, DialogResult.No);
        }

        private static void Close(Form dialog, DialogResult result)
        {
            dialog.DialogResult = result;
            dialog.Close();
        }

        /// <summary>Fills the export or extraction dialog's destination and starts it.</summary>
        public static Action<Form> Destination(string folder)
        {
            return dialog =>
            {
                Get<TextBox>(dialog, "textBoxDestination").Text = folder;
                Press(Get<Button>(dialog, "buttonStart"));
            };
        }

        /// <summary>Picks the file in the open-file dialog (Mono's own) and opens it.</summary>
        public static Action<Form> OpenFile(string path)
        {
            return dialog =>
            {
                // Only a control of exactly type ComboBox counts, and the last one gets the path
                // as text.
                dialog.Controls.OfType<ComboBox>().Last(c => c.GetType() == typeof(ComboBox)).Text = path;
                Press(dialog.Controls.OfType<Button>().Single(b => b.Text == "Open"));
            };
        }

        public static void AddFile(MainFormCustom form, string path)
        {
            Click(form, "toolStripMenuItemAddFile", OpenFile(path));
        }

        /// <summary>A folder of mails, each from its own sender to Ann, with one attachment "a.txt".</summary>
        public static XElement Mails(string name, int count, params XElement[] subFolders)
        {
            // For count 2 this gives Mail 1 and Mail 2 from Sender 1 and Sender 2; the recipient
            // address is lower case for odd numbers and upper case for even ones, and attachments
            // hold file 1 and file 2 in base64.
            return new XElement("Folder", new XAttribute("Name", name), new XAttribute("ContainerClass", "IPF.Note"),
                Enumerable.Range(1, count).Select(i => new XElement("Message",
                    new XAttribute("MessageClass", "IPM.Note"), new XAttribute("Subject", "Mail " + i),
                    new XAttribute("SenderName", "Sender " + i), new XAttribute("SenderEmailAddress", "sender" + i + "@example.com"),
                    new XAttribute("Date", "2026-01-02T03:04:05"),
                    new XElement("Recipient", new XAttribute("Name", "Ann"), new XAttribute("EmailAddress", i % 2 == 0 ? "ANN@example.com" : "ann@example.com")),
                    new XElement("Body", "Body " + i),
                    new XElement("Attachment", new XAttribute("Name", "a.txt"), Convert.ToBase64String(Encoding.UTF8.GetBytes("file " + i))))),
                subFolders);
        }

        public static string Store(string fileName, params XElement[] folders)
        {
            // fileName may include subfolders of Work; the store is named after the file without
            // extension, so profiles/Work/Store0.pst gives Store0.
            string path = Path.Combine(Work, fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            new XElement("Store", new XAttribute("Name", Path.GetFileNameWithoutExtension(fileName)), folders).Save(path);
            return path;
        }

        /// <summary>Points the Outlook stand-in at a profile "Work" with the sample store and these stores.</summary>
        public static void Profile(params XElement[][] stores)
        {
            string folder = Path.Combine(Work, "profiles", "Work");
            Directory.CreateDirectory(folder);
            // File.Copy throws if the file already exists, so Profile runs at most once after each
            // NewMainWindow empties Work.
            File.Copy(Path.Combine(RepoRoot(), "stubs", "profiles", "Outlook", "Mailbox.pst"), Path.Combine(folder, "Mailbox.pst"));
            for (int i = 0; i < stores.Length; i++)
            {
                Store(Path.Combine("profiles", "Work", "Store" + i + ".pst"), stores[i]);
            }
            // Set for the whole process and not cleared, so it stays in force for later tests.
            Environment.SetEnvironmentVariable("OUTLOOK_PROFILES", Path.Combine(Work, "profiles"));
        }

        public static string Preview()
        {
            return File.ReadAllText(Path.Combine(MainFormCustom.m_TempDirectory, "Preview.html"));
        }

        /// <summary>Selects the node as a click does, which lists its folder.</summary>
        public static void Select(MainFormCustom form, TreeNode node)
        {
            // Setting SelectedNode raises the tree's selection events as a click would; Answering
            // gives any dialog they open Ok.
            Answering(() => Tree(form).SelectedNode = node);
        }

        /// <summary>Double-clicks the grid row that shows this subject (or name).</summary>
        public static void DoubleClickRow(MainFormCustom form, string text)
        {
            DataGridView grid = Get<DataGridView>(form, "dataGridView1");
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells.Cast<DataGridViewCell>().Any(c => (string)c.Value == text));
            MethodInfo onDoubleClick = typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance);
            // Raised for column 1 of the first row with a cell equal to text.
            Answering(() => onDoubleClick.Invoke(grid, new object[] { new DataGridViewCellEventArgs(1, row.Index) }));
        }
    }
}
