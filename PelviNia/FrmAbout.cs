/*
 * Shows a fixed-size About dialog with product and contact details. InitializeComponent builds and
 * lays out the controls and wires three link labels and the OK button to the handlers below. Each
 * handler either closes the form or hands an address to the shell through Process.Start, and
 * swallows any exception so that a failed launch leaves the dialog open without showing an error.
 */
namespace PelviNia
{
    public class FrmAbout : System.Windows.Forms.Form
    {
        /// <summary>
        /// Disposed in Dispose when set; InitializeComponent never assigns it, so it stays null and
        /// Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblProductTitleV;
        private System.Windows.Forms.LinkLabel lnkSupportV;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lblCompanyV;
        private System.Windows.Forms.LinkLabel lnkSalesV;
        private System.Windows.Forms.Label lblCopyrightV;
        private System.Windows.Forms.LinkLabel lnkWebsiteV;
        private System.Windows.Forms.Panel pnlAboutMainV;
        private System.Windows.Forms.PictureBox picProductIconV;
        private System.Windows.Forms.PictureBox picCompanyLogoV;

        public FrmAbout()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wired to the OK button's Click event in InitializeComponent.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Wired to the website link label; the shell opens the address with whatever handler is
        /// registered for it.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("https://www.vendor.example/");
            }
            catch (System.Exception)
            {
            }
        }

        private void linkLabel2_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The mailto scheme makes the shell open the default mail client addressed to
                // sales.
                System.Diagnostics.Process.Start("mailto:Sales@vendor.example");
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Same as the sales handler but wired to the support link label.
        /// </summary>
        private void linkLabel3_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("mailto:Support@vendor.example");
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false the call comes from finalization, so managed components must
            // not be touched.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // Runs in both cases so the form releases its own window resources.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAbout));
            this.lblProductTitleV = new System.Windows.Forms.Label();
            this.lnkSupportV = new System.Windows.Forms.LinkLabel();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblCompanyV = new System.Windows.Forms.Label();
            this.lnkSalesV = new System.Windows.Forms.LinkLabel();
            this.lblCopyrightV = new System.Windows.Forms.Label();
            this.lnkWebsiteV = new System.Windows.Forms.LinkLabel();
            this.pnlAboutMainV = new System.Windows.Forms.Panel();
            this.picProductIconV = new System.Windows.Forms.PictureBox();
            this.picCompanyLogoV = new System.Windows.Forms.PictureBox();
            this.pnlAboutMainV.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picProductIconV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCompanyLogoV)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.lblProductTitleV.Location = new System.Drawing.Point(3, 66);
            this.lblProductTitleV.MaximumSize = new System.Drawing.Size(384, 13);
            this.lblProductTitleV.MinimumSize = new System.Drawing.Size(384, 13);
            this.lblProductTitleV.Name = "label2";
            this.lblProductTitleV.Size = new System.Drawing.Size(384, 13);
            this.lblProductTitleV.TabIndex = 2;
            this.lblProductTitleV.Text = "Obveza for OST to PST Ver 26.0";
            this.lblProductTitleV.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // linkLabel3
            // 
            this.lnkSupportV.ActiveLinkColor = System.Drawing.Color.CornflowerBlue;
            this.lnkSupportV.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.lnkSupportV.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lnkSupportV.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.lnkSupportV.Location = new System.Drawing.Point(3, 196);
            this.lnkSupportV.MaximumSize = new System.Drawing.Size(384, 13);
            this.lnkSupportV.MinimumSize = new System.Drawing.Size(384, 13);
            this.lnkSupportV.Name = "linkLabel3";
            this.lnkSupportV.Size = new System.Drawing.Size(384, 13);
            this.lnkSupportV.TabIndex = 12;
            this.lnkSupportV.TabStop = true;
            this.lnkSupportV.Text = "Support@vendor.example";
            this.lnkSupportV.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lnkSupportV.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel3_LinkClicked);
            // 
            // button1
            // 
            this.btnOk.BackColor = System.Drawing.Color.White;
            this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.SteelBlue;
            this.btnOk.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightSteelBlue;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Location = new System.Drawing.Point(160, 228);
            this.btnOk.MaximumSize = new System.Drawing.Size(70, 27);
            this.btnOk.MinimumSize = new System.Drawing.Size(70, 27);
            this.btnOk.Name = "button1";
            this.btnOk.Size = new System.Drawing.Size(70, 27);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.button1_Click);
            // 
            // label3
            // 
            this.lblCompanyV.Location = new System.Drawing.Point(3, 95);
            this.lblCompanyV.MaximumSize = new System.Drawing.Size(384, 13);
            this.lblCompanyV.MinimumSize = new System.Drawing.Size(384, 13);
            this.lblCompanyV.Name = "label3";
            this.lblCompanyV.Size = new System.Drawing.Size(384, 13);
            this.lblCompanyV.TabIndex = 3;
            this.lblCompanyV.Text = "Example Apps Pvt Ltd";
            this.lblCompanyV.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // linkLabel2
            // 
            this.lnkSalesV.ActiveLinkColor = System.Drawing.Color.CornflowerBlue;
            this.lnkSalesV.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.lnkSalesV.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lnkSalesV.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.lnkSalesV.Location = new System.Drawing.Point(3, 171);
            this.lnkSalesV.MaximumSize = new System.Drawing.Size(384, 13);
            this.lnkSalesV.MinimumSize = new System.Drawing.Size(384, 13);
            this.lnkSalesV.Name = "linkLabel2";
            this.lnkSalesV.Size = new System.Drawing.Size(384, 13);
            this.lnkSalesV.TabIndex = 11;
            this.lnkSalesV.TabStop = true;
            this.lnkSalesV.Text = "Sales@vendor.example";
            this.lnkSalesV.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lnkSalesV.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // label4
            // 
            this.lblCopyrightV.Location = new System.Drawing.Point(3, 121);
            this.lblCopyrightV.MaximumSize = new System.Drawing.Size(384, 20);
            this.lblCopyrightV.MinimumSize = new System.Drawing.Size(384, 20);
            this.lblCopyrightV.Name = "label4";
            this.lblCopyrightV.Size = new System.Drawing.Size(384, 20);
            this.lblCopyrightV.TabIndex = 4;
            this.lblCopyrightV.Text = "Copyright (C) 2026";
            this.lblCopyrightV.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // linkLabel1
            // 
            this.lnkWebsiteV.ActiveLinkColor = System.Drawing.Color.RoyalBlue;
            this.lnkWebsiteV.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.lnkWebsiteV.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lnkWebsiteV.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.lnkWebsiteV.Location = new System.Drawing.Point(6, 146);
            this.lnkWebsiteV.MaximumSize = new System.Drawing.Size(381, 13);
            this.lnkWebsiteV.MinimumSize = new System.Drawing.Size(381, 13);
            this.lnkWebsiteV.Name = "linkLabel1";
            this.lnkWebsiteV.Size = new System.Drawing.Size(381, 13);
            this.lnkWebsiteV.TabIndex = 10;
            this.lnkWebsiteV.TabStop = true;
            this.lnkWebsiteV.Text = "www.vendor.example";
            this.lnkWebsiteV.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lnkWebsiteV.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // panel1
            // 
            this.pnlAboutMainV.Controls.Add(this.lblProductTitleV);
            this.pnlAboutMainV.Controls.Add(this.lnkSupportV);
            this.pnlAboutMainV.Controls.Add(this.btnOk);
            this.pnlAboutMainV.Controls.Add(this.lblCompanyV);
            this.pnlAboutMainV.Controls.Add(this.picProductIconV);
            this.pnlAboutMainV.Controls.Add(this.lnkSalesV);
            this.pnlAboutMainV.Controls.Add(this.lblCopyrightV);
            this.pnlAboutMainV.Controls.Add(this.lnkWebsiteV);
            this.pnlAboutMainV.Location = new System.Drawing.Point(13, 52);
            this.pnlAboutMainV.MaximumSize = new System.Drawing.Size(390, 275);
            this.pnlAboutMainV.MinimumSize = new System.Drawing.Size(390, 275);
            this.pnlAboutMainV.Name = "panel1";
            this.pnlAboutMainV.Size = new System.Drawing.Size(390, 275);
            this.pnlAboutMainV.TabIndex = 21;
            // 
            // pictureBox2
            // 
            this.picProductIconV.BackgroundImage = global::PelviNia.Properties.Resources.obveza_favicon_48x48;
            this.picProductIconV.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picProductIconV.Location = new System.Drawing.Point(179, 14);
            this.picProductIconV.MaximumSize = new System.Drawing.Size(32, 32);
            this.picProductIconV.MinimumSize = new System.Drawing.Size(32, 32);
            this.picProductIconV.Name = "pictureBox2";
            this.picProductIconV.Size = new System.Drawing.Size(32, 32);
            this.picProductIconV.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picProductIconV.TabIndex = 8;
            this.picProductIconV.TabStop = false;
            // 
            // pictureBox1
            // 
            this.picCompanyLogoV.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picCompanyLogoV.Dock = System.Windows.Forms.DockStyle.Left;
            this.picCompanyLogoV.Image = global::PelviNia.Properties.Resources.kernel1;
            this.picCompanyLogoV.Location = new System.Drawing.Point(0, 0);
            this.picCompanyLogoV.MaximumSize = new System.Drawing.Size(100, 40);
            this.picCompanyLogoV.MinimumSize = new System.Drawing.Size(100, 40);
            this.picCompanyLogoV.Name = "pictureBox1";
            this.picCompanyLogoV.Size = new System.Drawing.Size(100, 40);
            this.picCompanyLogoV.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picCompanyLogoV.TabIndex = 20;
            this.picCompanyLogoV.TabStop = false;
            this.picCompanyLogoV.Visible = false;
            // 
            // FrmAbout
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(419, 356);
            this.Controls.Add(this.pnlAboutMainV);
            this.Controls.Add(this.picCompanyLogoV);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Obveza for OST to PST";
            this.pnlAboutMainV.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picProductIconV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCompanyLogoV)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
