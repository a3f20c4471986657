using System.Windows.Forms;

namespace BelsaNor
{
    /// <summary>
    /// A small modal "please wait" form; the number picks its text (1: loading the Outlook
    /// profile). The worker that does the loading closes it through Invoke.
    /// </summary>
    public class WaitForm : Form
    {
        private System.Windows.Forms.Label labelWait;

        public WaitForm(int nType)
        {
            InitializeComponent();
            labelWait.Text = nType == 1 ? "Loading the Outlook profile, please wait..." : "Please wait...";
            // The worker may finish before ShowDialog: Invoke needs the handle from the start.
            CreateHandle();
        }

        private void InitializeComponent()
        {
            this.labelWait = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelWait
            // 
            this.labelWait.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelWait.Name = "labelWait";
            this.labelWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // WaitForm
            // 
            this.ClientSize = new System.Drawing.Size(300, 70);
            this.ControlBox = false;
            this.Controls.Add(this.labelWait);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "WaitForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "OST to PST Pro";
            this.ResumeLayout(false);
        }
    }
}
