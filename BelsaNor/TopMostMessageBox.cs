using System.Drawing;
using System.Windows.Forms;

namespace BelsaNor
{
    /// <summary>
    /// A message box that stands above every other window: it is owned by a hidden top-most form,
    /// so it also shows above the program when called from a worker thread.
    /// </summary>
    public static class TopMostMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (Form topMostForm = new Form())
            {
                topMostForm.FormBorderStyle = FormBorderStyle.None;
                topMostForm.ShowInTaskbar = false;
                topMostForm.StartPosition = FormStartPosition.Manual;
                topMostForm.Size = new Size(1, 1);
                topMostForm.Location = new Point(-100, -100);
                topMostForm.TopMost = true;
                topMostForm.Show();
                return MessageBox.Show(topMostForm, text, caption, buttons, icon);
            }
        }
    }
}
