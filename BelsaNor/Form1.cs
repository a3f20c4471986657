/*
 * Lists the profiles that a Redemption RDOSession reports and hands the pick out through static
 * fields, not a dialog result. The form's Accept and Cancel buttons are OK and Cancel, so Enter
 * and Escape run the same handlers.
 */
using System;
using System.Windows.Forms;
using Redemption;

namespace BelsaNor
{
    /// <summary>
    /// The Outlook profile chooser that "Configure Outlook" opens. OK hands the chosen profile to
    /// MainFormCustom.m_ChoosedProfile and sets m_bProfileChosen; Cancel leaves it false.
    /// </summary>
    public class Form1 : Form
    {
        public static bool m_bProfileChosen = false;
        private System.Windows.Forms.Label labelProfile;
        private System.Windows.Forms.ComboBox comboBoxProfiles;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;

        public Form1()
        {
            InitializeComponent();
            // The flag is static and outlives earlier instances, so without this reset a previous
            // OK would still read as a choice.
            m_bProfileChosen = false;
            comboBoxProfiles.Items.AddRange(new RDOSession().Profiles.ToArray());
            // With no profiles nothing is selected, so OK only shows the prompt and the form stays
            // open.
            if (comboBoxProfiles.Items.Count > 0)
            {
                comboBoxProfiles.SelectedIndex = 0;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (comboBoxProfiles.SelectedItem == null)
            {
                MessageBox.Show(this, "Please select an Outlook profile.", "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            m_bProfileChosen = true;
            MainFormCustom.m_ChoosedProfile = (string)comboBoxProfiles.SelectedItem;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.labelProfile = new System.Windows.Forms.Label();
            this.comboBoxProfiles = new System.Windows.Forms.ComboBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelProfile
            // 
            this.labelProfile.Location = new System.Drawing.Point(12, 15);
            this.labelProfile.Name = "labelProfile";
            this.labelProfile.Size = new System.Drawing.Size(100, 20);
            this.labelProfile.Text = "Outlook profile:";
            // 
            // comboBoxProfiles
            // 
            this.comboBoxProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProfiles.Location = new System.Drawing.Point(115, 12);
            this.comboBoxProfiles.Name = "comboBoxProfiles";
            this.comboBoxProfiles.Size = new System.Drawing.Size(220, 21);
            this.comboBoxProfiles.TabIndex = 0;
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(179, 50);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 25);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(260, 50);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // Form1
            // 
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(350, 88);
            this.Controls.Add(this.labelProfile);
            this.Controls.Add(this.comboBoxProfiles);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configure Outlook";
            this.ResumeLayout(false);
        }
    }
}
