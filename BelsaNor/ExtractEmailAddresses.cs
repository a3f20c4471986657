using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Aspose.Email.Mapi;

namespace BelsaNor
{
    /// <summary>
    /// Writes the sender and recipient addresses of the items of the checked folders, each once,
    /// to EmailAddresses.csv in the destination folder.
    /// </summary>
    public class ExtractEmailAddresses : SelectedFoldersDialog
    {
        /// <summary>Whether the destination folder is opened when the extraction is done.</summary>
        public static bool m_BoolFolderOpen;

        private List<string> lines;
        private HashSet<string> seen;

        public ExtractEmailAddresses()
            : base("Extract Email Addresses", "Extract", true)
        {
            this.checkBoxOpenFolder.CheckedChanged += new System.EventHandler(this.checkBoxOpenFolder_CheckedChanged);
        }

        private void checkBoxOpenFolder_CheckedChanged(object sender, EventArgs e)
        {
            m_BoolFolderOpen = this.checkBoxOpenFolder.Checked;
        }

        protected override string Run(string destination)
        {
            lines = new List<string>();
            seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            lines.Add("Name,Email Address");
            foreach (TreeNode node in MainFormCustom.m_List)
            {
                foreach (MapiMessage message in ReadItems(node))
                {
                    AddAddress(message.SenderName, message.SenderEmailAddress);
                    foreach (MapiRecipient recipient in message.Recipients)
                    {
                        AddAddress(recipient.DisplayName, recipient.EmailAddress);
                    }
                }
            }
            string path = Path.Combine(destination, "EmailAddresses.csv");
            File.WriteAllLines(path, lines);
            if (m_BoolFolderOpen)
            {
                OpenFolder(destination);
            }
            return seen.Count + " " + MainFormCustom.m_Choosed + " addresses saved to " + path;
        }

        /// <summary>Adds a line for the address unless it is empty or already listed in any case.</summary>
        private void AddAddress(string name, string address)
        {
            if (string.IsNullOrEmpty(address) || !seen.Add(address))
            {
                return;
            }
            lines.Add(Quote(name) + "," + Quote(address));
        }

        private static string Quote(string field)
        {
            return "\"" + (field ?? "").Replace("\"", "\"\"") + "\"";
        }
    }
}
