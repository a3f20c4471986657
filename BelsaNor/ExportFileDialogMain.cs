using System;
using System.IO;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;

namespace BelsaNor
{
    /// <summary>
    /// Exports the items of the checked folders into a new PST file in the destination folder,
    /// keeping the folder tree of the sources.
    /// </summary>
    public class ExportFileDialogMain : SelectedFoldersDialog
    {
        public ExportFileDialogMain()
            : base("Export to PST", "Export", false)
        {
        }

        protected override string Run(string destination)
        {
            string path = Path.Combine(destination, "Export_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".pst");
            int count = 0;
            using (PersonalStorage pst = PersonalStorage.Create(path))
            {
                foreach (TreeNode node in MainFormCustom.m_List)
                {
                    FolderInfo folder = pst.RootFolder;
                    foreach (string name in FolderNames(node))
                    {
                        folder = SubFolder(folder, name);
                    }
                    foreach (MapiMessage message in ReadItems(node))
                    {
                        folder.AddMessage(message);
                        count++;
                    }
                }
            }
            return count + " items exported to " + path;
        }

        /// <summary>The subfolder of that name, added when the folder has none.</summary>
        private static FolderInfo SubFolder(FolderInfo parent, string name)
        {
            foreach (FolderInfo folder in parent.GetSubFolders())
            {
                if (folder.DisplayName == name)
                {
                    return folder;
                }
            }
            return parent.AddSubFolder(name);
        }
    }
}
