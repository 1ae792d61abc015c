namespace mm
{
    partial class AboutDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ActivateButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.Logo = new System.Windows.Forms.PictureBox();
            this.MadeInFinland = new System.Windows.Forms.PictureBox();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.OrganisationLabel = new System.Windows.Forms.Label();
            this.UserLabel = new System.Windows.Forms.Label();
            this.SerialLabel = new System.Windows.Forms.Label();
            this.VersionLabel = new System.Windows.Forms.Label();
            this.ProgramLabel = new System.Windows.Forms.Label();
            this.CopyrightLabelA = new System.Windows.Forms.Label();
            this.CopyrightLabelB = new System.Windows.Forms.Label();
            this.LicenseLabel = new System.Windows.Forms.Label();
            this.SidePanel = new System.Windows.Forms.Panel();
            this.Link = new System.Windows.Forms.LinkLabel();
            this.AboutPanel = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.Logo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MadeInFinland)).BeginInit();
            this.SidePanel.SuspendLayout();
            this.AboutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ActivateButton
            // 
            this.ActivateButton.Enabled = false;
            this.ActivateButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ActivateButton.Location = new System.Drawing.Point(354, 331);
            this.ActivateButton.Name = "ActivateButton";
            this.ActivateButton.Size = new System.Drawing.Size(78, 25);
            this.ActivateButton.TabIndex = 3;
            this.ActivateButton.Text = "&Aktivoi…";
            this.ActivateButton.UseVisualStyleBackColor = true;
            this.ActivateButton.Click += new System.EventHandler(this.ActivateButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Enabled = false;
            this.OKButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OKButton.Location = new System.Drawing.Point(438, 331);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(78, 25);
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // Logo
            // 
            this.Logo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(51)))), ((int)(((byte)(130)))));
            this.Logo.Image = global::mm.Properties.Resources.mm_menu44;
            this.Logo.Location = new System.Drawing.Point(44, 43);
            this.Logo.Name = "Logo";
            this.Logo.Size = new System.Drawing.Size(48, 48);
            this.Logo.TabIndex = 3;
            this.Logo.TabStop = false;
            // 
            // MadeInFinland
            // 
            this.MadeInFinland.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MadeInFinland.Image = global::mm.Properties.Resources.avainlippu;
            this.MadeInFinland.Location = new System.Drawing.Point(265, 210);
            this.MadeInFinland.Margin = new System.Windows.Forms.Padding(0);
            this.MadeInFinland.Name = "MadeInFinland";
            this.AboutPanel.SetRowSpan(this.MadeInFinland, 4);
            this.MadeInFinland.Size = new System.Drawing.Size(104, 88);
            this.MadeInFinland.TabIndex = 2;
            this.MadeInFinland.TabStop = false;
            // 
            // StatusLabel
            // 
            this.StatusLabel.AutoSize = true;
            this.StatusLabel.BackColor = System.Drawing.Color.Transparent;
            this.StatusLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StatusLabel.Location = new System.Drawing.Point(42, 248);
            this.StatusLabel.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.StatusLabel.Size = new System.Drawing.Size(223, 19);
            this.StatusLabel.TabIndex = 1;
            // 
            // OrganisationLabel
            // 
            this.OrganisationLabel.AutoEllipsis = true;
            this.OrganisationLabel.AutoSize = true;
            this.OrganisationLabel.BackColor = System.Drawing.Color.Transparent;
            this.OrganisationLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OrganisationLabel.Location = new System.Drawing.Point(42, 210);
            this.OrganisationLabel.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.OrganisationLabel.Name = "OrganisationLabel";
            this.OrganisationLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.OrganisationLabel.Size = new System.Drawing.Size(223, 19);
            this.OrganisationLabel.TabIndex = 1;
            // 
            // UserLabel
            // 
            this.UserLabel.AutoEllipsis = true;
            this.UserLabel.AutoSize = true;
            this.UserLabel.BackColor = System.Drawing.Color.Transparent;
            this.UserLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UserLabel.Location = new System.Drawing.Point(42, 229);
            this.UserLabel.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.UserLabel.Name = "UserLabel";
            this.UserLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.UserLabel.Size = new System.Drawing.Size(223, 19);
            this.UserLabel.TabIndex = 1;
            // 
            // SerialLabel
            // 
            this.SerialLabel.AutoSize = true;
            this.SerialLabel.BackColor = System.Drawing.Color.Transparent;
            this.SerialLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SerialLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SerialLabel.Location = new System.Drawing.Point(42, 191);
            this.SerialLabel.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.SerialLabel.Name = "SerialLabel";
            this.SerialLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.SerialLabel.Size = new System.Drawing.Size(223, 19);
            this.SerialLabel.TabIndex = 1;
            // 
            // VersionLabel
            // 
            this.VersionLabel.AutoSize = true;
            this.VersionLabel.BackColor = System.Drawing.Color.Transparent;
            this.AboutPanel.SetColumnSpan(this.VersionLabel, 2);
            this.VersionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VersionLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.VersionLabel.Location = new System.Drawing.Point(42, 70);
            this.VersionLabel.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.AboutPanel.SetRowSpan(this.VersionLabel, 2);
            this.VersionLabel.Size = new System.Drawing.Size(327, 20);
            this.VersionLabel.TabIndex = 1;
            this.VersionLabel.Text = " ";
            // 
            // ProgramLabel
            // 
            this.ProgramLabel.AutoSize = true;
            this.ProgramLabel.BackColor = System.Drawing.Color.Transparent;
            this.ProgramLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProgramLabel.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ProgramLabel.ForeColor = System.Drawing.Color.Navy;
            this.ProgramLabel.Location = new System.Drawing.Point(39, 43);
            this.ProgramLabel.Margin = new System.Windows.Forms.Padding(0);
            this.ProgramLabel.Name = "ProgramLabel";
            this.ProgramLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.ProgramLabel.Size = new System.Drawing.Size(226, 27);
            this.ProgramLabel.TabIndex = 1;
            this.ProgramLabel.Text = " ";
            // 
            // CopyrightLabelA
            // 
            this.CopyrightLabelA.AutoSize = true;
            this.CopyrightLabelA.BackColor = System.Drawing.Color.Transparent;
            this.AboutPanel.SetColumnSpan(this.CopyrightLabelA, 2);
            this.CopyrightLabelA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CopyrightLabelA.ForeColor = System.Drawing.SystemColors.GrayText;
            this.CopyrightLabelA.Location = new System.Drawing.Point(42, 97);
            this.CopyrightLabelA.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.CopyrightLabelA.Name = "CopyrightLabelA";
            this.CopyrightLabelA.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.CopyrightLabelA.Size = new System.Drawing.Size(327, 20);
            this.CopyrightLabelA.TabIndex = 1;
            this.CopyrightLabelA.Text = "Copyright © Telvenia Oy. Kaikki oikeudet pidätetään.";
            // 
            // CopyrightLabelB
            // 
            this.CopyrightLabelB.AutoSize = true;
            this.CopyrightLabelB.BackColor = System.Drawing.Color.Transparent;
            this.AboutPanel.SetColumnSpan(this.CopyrightLabelB, 2);
            this.CopyrightLabelB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CopyrightLabelB.ForeColor = System.Drawing.SystemColors.GrayText;
            this.CopyrightLabelB.Location = new System.Drawing.Point(42, 117);
            this.CopyrightLabelB.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.CopyrightLabelB.Name = "CopyrightLabelB";
            this.CopyrightLabelB.Size = new System.Drawing.Size(327, 51);
            this.CopyrightLabelB.TabIndex = 1;
            this.CopyrightLabelB.Text = "Osittainen copyright © Matti Esimerkki && Liisa Malli,\r\nVectorDraw Corporation, Open Des" +
    "ign Alliance ja \r\nxBIM Open Source Initiative, sekä muut toimittajat.";
            // 
            // LicenseLabel
            // 
            this.LicenseLabel.AutoSize = true;
            this.LicenseLabel.BackColor = System.Drawing.Color.Transparent;
            this.LicenseLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LicenseLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.LicenseLabel.Location = new System.Drawing.Point(42, 171);
            this.LicenseLabel.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.LicenseLabel.Name = "LicenseLabel";
            this.LicenseLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.LicenseLabel.Size = new System.Drawing.Size(223, 20);
            this.LicenseLabel.TabIndex = 1;
            this.LicenseLabel.Text = "Käyttöoikeus:";
            this.LicenseLabel.Visible = false;
            // 
            // SidePanel
            // 
            this.SidePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(51)))), ((int)(((byte)(130)))));
            this.SidePanel.Controls.Add(this.Link);
            this.SidePanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.SidePanel.Location = new System.Drawing.Point(0, 0);
            this.SidePanel.Name = "SidePanel";
            this.SidePanel.Size = new System.Drawing.Size(137, 312);
            this.SidePanel.TabIndex = 4;
            // 
            // Link
            // 
            this.Link.AutoSize = true;
            this.Link.BackColor = System.Drawing.Color.Transparent;
            this.Link.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Link.LinkColor = System.Drawing.Color.White;
            this.Link.Location = new System.Drawing.Point(27, 335);
            this.Link.Name = "Link";
            this.Link.Size = new System.Drawing.Size(83, 15);
            this.Link.TabIndex = 5;
            this.Link.TabStop = true;
            this.Link.Text = "www.vendor.example";
            this.Link.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Link_LinkClicked);
            // 
            // AboutPanel
            // 
            this.AboutPanel.ColumnCount = 4;
            this.AboutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 39F));
            this.AboutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 226F));
            this.AboutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 104F));
            this.AboutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.AboutPanel.Controls.Add(this.SerialLabel, 1, 9);
            this.AboutPanel.Controls.Add(this.MadeInFinland, 2, 10);
            this.AboutPanel.Controls.Add(this.OrganisationLabel, 1, 10);
            this.AboutPanel.Controls.Add(this.UserLabel, 1, 11);
            this.AboutPanel.Controls.Add(this.StatusLabel, 1, 12);
            this.AboutPanel.Controls.Add(this.CopyrightLabelA, 1, 5);
            this.AboutPanel.Controls.Add(this.VersionLabel, 1, 2);
            this.AboutPanel.Controls.Add(this.LicenseLabel, 1, 8);
            this.AboutPanel.Controls.Add(this.ProgramLabel, 1, 1);
            this.AboutPanel.Controls.Add(this.CopyrightLabelB, 1, 6);
            this.AboutPanel.Location = new System.Drawing.Point(137, 0);
            this.AboutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.AboutPanel.Name = "AboutPanel";
            this.AboutPanel.RowCount = 15;
            this.AboutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.AboutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.AboutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.AboutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.AboutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.AboutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.AboutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.AboutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.AboutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.AboutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 19F));
            this.AboutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 19F));
            this.AboutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 19F));
            this.AboutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 19F));
            this.AboutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.AboutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 14F));
            this.AboutPanel.Size = new System.Drawing.Size(391, 312);
            this.AboutPanel.TabIndex = 5;
            // 
            // AboutDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.CancelButton = this.OKButton;
            this.ClientSize = new System.Drawing.Size(528, 312);
            this.Controls.Add(this.AboutPanel);
            this.Controls.Add(this.ActivateButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.Logo);
            this.Controls.Add(this.SidePanel);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.AboutDialog_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.Logo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MadeInFinland)).EndInit();
            this.SidePanel.ResumeLayout(false);
            this.SidePanel.PerformLayout();
            this.AboutPanel.ResumeLayout(false);
            this.AboutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label LicenseLabel;
        private System.Windows.Forms.Label CopyrightLabelB;
        private System.Windows.Forms.Label VersionLabel;
        private System.Windows.Forms.Label ProgramLabel;
        private System.Windows.Forms.Label SerialLabel;
        private System.Windows.Forms.Label CopyrightLabelA;
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.Label OrganisationLabel;
        private System.Windows.Forms.Label UserLabel;
        private System.Windows.Forms.Button ActivateButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.PictureBox MadeInFinland;
        private System.Windows.Forms.PictureBox Logo;
        private System.Windows.Forms.Panel SidePanel;
        private System.Windows.Forms.LinkLabel Link;
        private System.Windows.Forms.TableLayoutPanel AboutPanel;
    }
}
