using System;
using System.IO;
using System.Windows.Forms;
using Aspose.Email.Mapi;

namespace BelsaNor
{
    /// <summary>
    /// Saves the attachments of the items of the checked folders under the destination folder, in
    /// subfolders named after the source folders.
    /// </summary>
    public class ExtractAttachments : SelectedFoldersDialog
    {
        /// <summary>Whether the destination folder is opened when the extraction is done.</summary>
        public static bool m_BoolFolderOpen;

        public ExtractAttachments()
            : base("Extract Attachments", "Extract", true)
        {
            this.checkBoxOpenFolder.CheckedChanged += new System.EventHandler(this.checkBoxOpenFolder_CheckedChanged);
        }

        private void checkBoxOpenFolder_CheckedChanged(object sender, EventArgs e)
        {
            m_BoolFolderOpen = this.checkBoxOpenFolder.Checked;
        }

        protected override string Run(string destination)
        {
            int count = 0;
            foreach (TreeNode node in MainFormCustom.m_List)
            {
                string folder = destination;
                foreach (string name in FolderNames(node))
                {
                    folder = Path.Combine(folder, CleanName(name));
                }
                foreach (MapiMessage message in ReadItems(node))
                {
                    foreach (MapiAttachment attachment in message.Attachments)
                    {
                        Directory.CreateDirectory(folder);
                        File.WriteAllBytes(FreePath(folder, CleanName(attachment.LongFileName)), attachment.BinaryData);
                        count++;
                    }
                }
            }
            if (m_BoolFolderOpen)
            {
                OpenFolder(destination);
            }
            return count + " attachments saved to " + destination;
        }

        /// <summary>The name with the characters that file names cannot hold replaced by '_'.</summary>
        private static string CleanName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                name = "Attachment";
            }
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            return name;
        }

        /// <summary>"a.txt" in the folder, or "a (1).txt", "a (2).txt", ... when it is taken.</summary>
        private static string FreePath(string folder, string fileName)
        {
            string path = Path.Combine(folder, fileName);
            string baseName = Path.GetFileNameWithoutExtension(fileName);
            string extension = Path.GetExtension(fileName);
            for (int i = 1; File.Exists(path); i++)
            {
                path = Path.Combine(folder, baseName + " (" + i + ")" + extension);
            }
            return path;
        }
    }
}
