/*
 * Shows a modal dialog that activates the program's license in one of two ways. The automatic way
 * posts the license details to an activation server and takes the reply as the key. The manual way
 * opens an activation page in the browser and lets the user paste the key back. Execute evaluates
 * the license, fills the controls from License and shows the dialog. Both paths pass the fields
 * and key to License.Update, then reread License so Status shows the outcome.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Management;
using System.Net;
using System.Text;
using System.Web;
using System.Windows.Forms;

namespace mm
{
    class ActivationDialog : Form
    {
        /// <summary>
        /// Owner form used as parent for the dialog and every message box; may be null when shown
        /// standalone.
        /// </summary>
        MasterForm master;

        #region Constructors & Destructor

        public ActivationDialog()
        {
            // Required for Win Form Designer support
            InitializeComponent();
        }

        #endregion

        #region Methods

        public static void Execute(MasterForm master)
        {
            var d = new ActivationDialog();
            d.Text = Application.ProductName + " - aktivointi";
            // With no owner the dialog gets its own taskbar entry so it can still be found.
            d.ShowInTaskbar = master == null;
            d.master = master;

            // Evaluate runs before ReadLicense so the fields show the current license state.
            License.Evaluate();
            d.ReadLicense();

            d.ShowDialog(master);
            // A form shown with ShowDialog is not disposed on close, so it is disposed here.
            d.Dispose();
        }

        /// <summary>
        /// Copies License into the controls; called after each License.Update so Key and Status
        /// match the stored state.
        /// </summary>
        void ReadLicense()
        {
            Serial.Text = License.Serial;
            User.Text = License.User;
            Organisation.Text = License.Organisation;
            Email.Text = License.Email;

            Install.Text = License.Id;

            Key.Text = License.Key;
            Status.Text = License.Status;
        }

        void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Resets the manual path first: Key is locked again and only the first manual step stays
        /// available.
        /// </summary>
        void AutomaticButton_Click(object sender, EventArgs e)
        {
            Key.ReadOnly = true;
            ManualGoButton.Enabled = true;
            ManualActivateButton.Enabled = false;

            // The upload below is synchronous on the UI thread, so input is blocked until the end
            // of the method.
            this.Enabled = false;
            this.UseWaitCursor = true;
            this.Cursor = Cursors.WaitCursor;

            bool OK = false;

            ServicePointManager.Expect100Continue = true;
            // Sets TLS 1.2 process-wide for the HTTPS request.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            var WEB = new System.Net.WebClient();
            WEB.Encoding = System.Text.Encoding.UTF8;

            try
            {
                var form = new NameValueCollection
                {
                    { "serial", Serial.Text },
                    { "user", User.Text },
                    { "organisation", Organisation.Text },
                    { "email", Email.Text },
                    { "install", Install.Text },
                };

                // The response body, decoded as UTF-8, becomes the key text verbatim.
                var data = WEB.UploadValues("https://activation.example/activate.php", form);

                var dataString = System.Text.Encoding.UTF8.GetString(data);

                Key.Text = dataString;

                OK = true;
            }
            catch { }

            WEB.Dispose();

            // Runs even when the request threw, in which case Key keeps its previous text.
            License.Update(
                Serial.Text,
                User.Text,
                Organisation.Text,
                Email.Text,
                Key.Text);

            ReadLicense();

            // Three outcomes: the request failed, the request worked but License rejected the key,
            // or activation succeeded.
            if (!OK)
                MessageBox.Show(master, "Aktivointi epäonnistui. Verkkoyhteys on katkaistu tai estetty.", "Aktivoi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else if (License.Valid)
                MessageBox.Show(master, "Aktivointi onnistui. Ohjelma on täysin toiminnassa.", "Aktivoi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show(master, "Aktivointi epäonnistui. Tarkista tiedot ja yritä uudelleen.", "Aktivoi", MessageBoxButtons.OK, MessageBoxIcon.Error);

            this.UseWaitCursor = false;
            this.Cursor = Cursors.Default;
            this.Enabled = true;
        }

        /// <summary>
        /// First manual step: each field is URL-encoded, so a user "A B" is sent as "A+B". The page
        /// opens in the default browser, then Key is cleared and unlocked for pasting and the
        /// confirm button is enabled.
        /// </summary>
        void ManualGoButton_Click(object sender, EventArgs e)
        {
            var QUERY = "https://activation.example/aktivointi?" +
                "serial=" + HttpUtility.UrlEncode(Serial.Text) + "&" +
                "user=" + HttpUtility.UrlEncode(User.Text) + "&" +
                "organisation=" + HttpUtility.UrlEncode(Organisation.Text) + "&" +
                "email=" + HttpUtility.UrlEncode(Email.Text) + "&" +
                "install=" + HttpUtility.UrlEncode(Install.Text);

            System.Diagnostics.Process.Start(QUERY);

            Key.ReadOnly = false;
            Key.Text = "";
            ManualGoButton.Enabled = false;
            ManualActivateButton.Enabled = true;
        }

        void ManualActivateButton_Click(object sender, EventArgs e)
        {
            // An empty key shows a warning and leaves the license untouched.
            if (Utility.StringEmpty(Key.Text))
            {
                MessageBox.Show(master, "Kopioi ensin vahvistustunnus aktivointisivulta.", "Aktivoi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            this.Enabled = false;
            this.UseWaitCursor = true;
            this.Cursor = Cursors.WaitCursor;

            License.Update(
                Serial.Text,
                User.Text,
                Organisation.Text,
                Email.Text,
                Key.Text);

            ReadLicense();

            if (License.Valid)
            {
                MessageBox.Show(master, "Aktivointi onnistui. Ohjelma on täysin toiminnassa.", "Aktivoi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(master, "Aktivointi epäonnistui. Tarkista tiedot ja yritä uudelleen.", "Aktivoi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On rejection the key is selected and focused so it can be re-pasted at once.
                Key.SelectAll();
                Key.Focus();
            }

            this.UseWaitCursor = false;
            this.Cursor = Cursors.Default;
            this.Enabled = true;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// components holds designer-created resources and may be null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Places controls in a 5-column, 19-row table with content on even rows and 4-pixel spacer
        /// rows between. Key and Install start read-only and ManualActivateButton starts disabled.
        /// </summary>
        void InitializeComponent()
        {
            Key = new System.Windows.Forms.TextBox();
            Install = new System.Windows.Forms.TextBox();
            Email = new System.Windows.Forms.TextBox();
            Organisation = new System.Windows.Forms.TextBox();
            User = new System.Windows.Forms.TextBox();
            Serial = new System.Windows.Forms.TextBox();
            CloseButton = new System.Windows.Forms.Button();
            SerialLabel = new System.Windows.Forms.Label();
            UserLabel = new System.Windows.Forms.Label();
            OrganisationLabel = new System.Windows.Forms.Label();
            EmailLabel = new System.Windows.Forms.Label();
            InstallLabel = new System.Windows.Forms.Label();
            KeyLabel = new System.Windows.Forms.Label();
            StatusLabel = new System.Windows.Forms.Label();
            ActivationPanel = new System.Windows.Forms.TableLayoutPanel();
            Status = new System.Windows.Forms.Label();
            ManualGoButton = new mm.ToolButton();
            ManualLabel = new System.Windows.Forms.Label();
            AutomaticLabel = new System.Windows.Forms.Label();
            ManualActivateButton = new mm.ToolButton();
            AutomaticButton = new mm.ToolButton();
            this.ActivationPanel.SuspendLayout();
            this.SuspendLayout();
            // Key
            this.ActivationPanel.SetColumnSpan(this.Key, 3);
            this.Key.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Key.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Key.Location = new System.Drawing.Point(94, 162);
            this.Key.Margin = new System.Windows.Forms.Padding(0);
            this.Key.MinimumSize = new System.Drawing.Size(4, 21);
            this.Key.Name = "Key";
            this.Key.ReadOnly = true;
            this.Key.Size = new System.Drawing.Size(222, 23);
            this.Key.TabIndex = 14;
            this.Key.WordWrap = false;
            // Install
            this.ActivationPanel.SetColumnSpan(this.Install, 3);
            this.Install.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Install.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Install.Location = new System.Drawing.Point(94, 135);
            this.Install.Margin = new System.Windows.Forms.Padding(0);
            this.Install.MinimumSize = new System.Drawing.Size(4, 21);
            this.Install.Name = "Install";
            this.Install.ReadOnly = true;
            this.Install.Size = new System.Drawing.Size(222, 23);
            this.Install.TabIndex = 13;
            this.Install.WordWrap = false;
            // Email
            this.ActivationPanel.SetColumnSpan(this.Email, 3);
            this.Email.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Email.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Email.Location = new System.Drawing.Point(94, 108);
            this.Email.Margin = new System.Windows.Forms.Padding(0);
            this.Email.MinimumSize = new System.Drawing.Size(4, 21);
            this.Email.Name = "Email";
            this.Email.Size = new System.Drawing.Size(222, 23);
            this.Email.TabIndex = 12;
            this.Email.WordWrap = false;
            // Organisation
            this.ActivationPanel.SetColumnSpan(this.Organisation, 3);
            this.Organisation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Organisation.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Organisation.Location = new System.Drawing.Point(94, 81);
            this.Organisation.Margin = new System.Windows.Forms.Padding(0);
            this.Organisation.MinimumSize = new System.Drawing.Size(4, 21);
            this.Organisation.Name = "Organisation";
            this.Organisation.Size = new System.Drawing.Size(222, 23);
            this.Organisation.TabIndex = 11;
            this.Organisation.WordWrap = false;
            // User
            this.ActivationPanel.SetColumnSpan(this.User, 3);
            this.User.Dock = System.Windows.Forms.DockStyle.Fill;
            this.User.ForeColor = System.Drawing.SystemColors.WindowText;
            this.User.Location = new System.Drawing.Point(94, 54);
            this.User.Margin = new System.Windows.Forms.Padding(0);
            this.User.MinimumSize = new System.Drawing.Size(4, 21);
            this.User.Name = "User";
            this.User.Size = new System.Drawing.Size(222, 23);
            this.User.TabIndex = 10;
            this.User.WordWrap = false;
            // Serial
            this.ActivationPanel.SetColumnSpan(this.Serial, 2);
            this.Serial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Serial.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Serial.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Serial.Location = new System.Drawing.Point(94, 27);
            this.Serial.Margin = new System.Windows.Forms.Padding(0);
            this.Serial.MinimumSize = new System.Drawing.Size(4, 21);
            this.Serial.Name = "Serial";
            this.Serial.Size = new System.Drawing.Size(113, 23);
            this.Serial.TabIndex = 9;
            this.Serial.WordWrap = false;
            // CloseButton
            this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.CloseButton.Location = new System.Drawing.Point(262, 285);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(78, 25);
            this.CloseButton.TabIndex = 2;
            this.CloseButton.Text = "&Sulje";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // SerialLabel
            this.SerialLabel.AutoSize = true;
            this.SerialLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SerialLabel.Location = new System.Drawing.Point(0, 27);
            this.SerialLabel.Margin = new System.Windows.Forms.Padding(0);
            this.SerialLabel.Name = "SerialLabel";
            this.SerialLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.SerialLabel.Size = new System.Drawing.Size(94, 23);
            this.SerialLabel.TabIndex = 17;
            this.SerialLabel.Text = "Sarjanumero";
            this.SerialLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // UserLabel
            this.UserLabel.AutoSize = true;
            this.UserLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UserLabel.Location = new System.Drawing.Point(0, 54);
            this.UserLabel.Margin = new System.Windows.Forms.Padding(0);
            this.UserLabel.Name = "UserLabel";
            this.UserLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.UserLabel.Size = new System.Drawing.Size(94, 23);
            this.UserLabel.TabIndex = 17;
            this.UserLabel.Text = "Henkilö";
            this.UserLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // OrganisationLabel
            this.OrganisationLabel.AutoSize = true;
            this.OrganisationLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OrganisationLabel.Location = new System.Drawing.Point(0, 81);
            this.OrganisationLabel.Margin = new System.Windows.Forms.Padding(0);
            this.OrganisationLabel.Name = "OrganisationLabel";
            this.OrganisationLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.OrganisationLabel.Size = new System.Drawing.Size(94, 23);
            this.OrganisationLabel.TabIndex = 17;
            this.OrganisationLabel.Text = "Organisaatio";
            this.OrganisationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // EmailLabel
            this.EmailLabel.AutoSize = true;
            this.EmailLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EmailLabel.Location = new System.Drawing.Point(0, 108);
            this.EmailLabel.Margin = new System.Windows.Forms.Padding(0);
            this.EmailLabel.Name = "EmailLabel";
            this.EmailLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.EmailLabel.Size = new System.Drawing.Size(94, 23);
            this.EmailLabel.TabIndex = 17;
            this.EmailLabel.Text = "Sähköposti";
            this.EmailLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // InstallLabel
            this.InstallLabel.AutoSize = true;
            this.InstallLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InstallLabel.Location = new System.Drawing.Point(0, 135);
            this.InstallLabel.Margin = new System.Windows.Forms.Padding(0);
            this.InstallLabel.Name = "InstallLabel";
            this.InstallLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.InstallLabel.Size = new System.Drawing.Size(94, 23);
            this.InstallLabel.TabIndex = 17;
            this.InstallLabel.Text = "Asennustunnus";
            this.InstallLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // KeyLabel
            this.KeyLabel.AutoSize = true;
            this.KeyLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.KeyLabel.Location = new System.Drawing.Point(0, 162);
            this.KeyLabel.Margin = new System.Windows.Forms.Padding(0);
            this.KeyLabel.Name = "KeyLabel";
            this.KeyLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.KeyLabel.Size = new System.Drawing.Size(94, 23);
            this.KeyLabel.TabIndex = 17;
            this.KeyLabel.Text = "Vahvistustunnus";
            this.KeyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // StatusLabel
            this.StatusLabel.AutoSize = true;
            this.StatusLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StatusLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.StatusLabel.Location = new System.Drawing.Point(0, 0);
            this.StatusLabel.Margin = new System.Windows.Forms.Padding(0);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.StatusLabel.Size = new System.Drawing.Size(94, 23);
            this.StatusLabel.TabIndex = 17;
            this.StatusLabel.Text = "Tila";
            this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // ActivationPanel
            this.ActivationPanel.ColumnCount = 5;
            this.ActivationPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 94F));
            this.ActivationPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 109F));
            this.ActivationPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.ActivationPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 109F));
            this.ActivationPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.ActivationPanel.Controls.Add(this.Status, 0, 0);
            this.ActivationPanel.Controls.Add(this.ManualGoButton, 1, 16);
            this.ActivationPanel.Controls.Add(this.ManualLabel, 0, 16);
            this.ActivationPanel.Controls.Add(this.AutomaticLabel, 0, 14);
            this.ActivationPanel.Controls.Add(this.ManualActivateButton, 3, 16);
            this.ActivationPanel.Controls.Add(this.AutomaticButton, 1, 14);
            this.ActivationPanel.Controls.Add(this.SerialLabel, 0, 2);
            this.ActivationPanel.Controls.Add(this.UserLabel, 0, 4);
            this.ActivationPanel.Controls.Add(this.OrganisationLabel, 0, 6);
            this.ActivationPanel.Controls.Add(this.StatusLabel, 0, 0);
            this.ActivationPanel.Controls.Add(this.EmailLabel, 0, 8);
            this.ActivationPanel.Controls.Add(this.InstallLabel, 0, 10);
            this.ActivationPanel.Controls.Add(this.Key, 1, 12);
            this.ActivationPanel.Controls.Add(this.KeyLabel, 0, 12);
            this.ActivationPanel.Controls.Add(this.Install, 1, 10);
            this.ActivationPanel.Controls.Add(this.User, 1, 4);
            this.ActivationPanel.Controls.Add(this.Email, 1, 8);
            this.ActivationPanel.Controls.Add(this.Organisation, 1, 6);
            this.ActivationPanel.Controls.Add(this.Serial, 1, 2);
            this.ActivationPanel.Location = new System.Drawing.Point(24, 23);
            this.ActivationPanel.Name = "ActivationPanel";
            this.ActivationPanel.RowCount = 19;
            this.ActivationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.ActivationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.ActivationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.ActivationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.ActivationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.ActivationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.ActivationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.ActivationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.ActivationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.ActivationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.ActivationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.ActivationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.ActivationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.ActivationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.ActivationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.ActivationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.ActivationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.ActivationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.ActivationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.ActivationPanel.Size = new System.Drawing.Size(331, 256);
            this.ActivationPanel.TabIndex = 18;
            // Status
            this.Status.AutoSize = true;
            this.ActivationPanel.SetColumnSpan(this.Status, 3);
            this.Status.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Status.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.Status.Location = new System.Drawing.Point(94, 0);
            this.Status.Margin = new System.Windows.Forms.Padding(0);
            this.Status.Name = "Status";
            this.Status.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.Status.Size = new System.Drawing.Size(222, 23);
            this.Status.TabIndex = 23;
            this.Status.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // ManualGoButton
            this.ManualGoButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.ManualGoButton.AutoCheck = false;
            this.ManualGoButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ManualGoButton.FlatAppearance.BorderSize = 0;
            this.ManualGoButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ManualGoButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ManualGoButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.ManualGoButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ManualGoButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ManualGoButton.Image = global::mm.Properties.Resources.Info;
            this.ManualGoButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ManualGoButton.Location = new System.Drawing.Point(94, 216);
            this.ManualGoButton.Margin = new System.Windows.Forms.Padding(0);
            this.ManualGoButton.Name = "ManualGoButton";
            this.ManualGoButton.Size = new System.Drawing.Size(109, 23);
            this.ManualGoButton.TabIndex = 22;
            this.ManualGoButton.TabStop = false;
            this.ManualGoButton.Text = "       Käsittele";
            this.ManualGoButton.Click += new System.EventHandler(this.ManualGoButton_Click);
            // ManualLabel
            this.ManualLabel.AutoSize = true;
            this.ManualLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ManualLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ManualLabel.Location = new System.Drawing.Point(0, 216);
            this.ManualLabel.Margin = new System.Windows.Forms.Padding(0);
            this.ManualLabel.Name = "ManualLabel";
            this.ManualLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.ManualLabel.Size = new System.Drawing.Size(94, 23);
            this.ManualLabel.TabIndex = 21;
            this.ManualLabel.Text = "Manuaalinen";
            this.ManualLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // AutomaticLabel
            this.AutomaticLabel.AutoSize = true;
            this.AutomaticLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AutomaticLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.AutomaticLabel.Location = new System.Drawing.Point(0, 189);
            this.AutomaticLabel.Margin = new System.Windows.Forms.Padding(0);
            this.AutomaticLabel.Name = "AutomaticLabel";
            this.AutomaticLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.AutomaticLabel.Size = new System.Drawing.Size(94, 23);
            this.AutomaticLabel.TabIndex = 20;
            this.AutomaticLabel.Text = "Automaatti";
            this.AutomaticLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // ManualActivateButton
            this.ManualActivateButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.ManualActivateButton.AutoCheck = false;
            this.ManualActivateButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ManualActivateButton.Enabled = false;
            this.ManualActivateButton.FlatAppearance.BorderSize = 0;
            this.ManualActivateButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ManualActivateButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ManualActivateButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.ManualActivateButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ManualActivateButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ManualActivateButton.Image = global::mm.Properties.Resources.Lock;
            this.ManualActivateButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ManualActivateButton.Location = new System.Drawing.Point(207, 216);
            this.ManualActivateButton.Margin = new System.Windows.Forms.Padding(0);
            this.ManualActivateButton.Name = "ManualActivateButton";
            this.ManualActivateButton.Size = new System.Drawing.Size(109, 23);
            this.ManualActivateButton.TabIndex = 19;
            this.ManualActivateButton.TabStop = false;
            this.ManualActivateButton.Text = "       Vahvista";
            this.ManualActivateButton.Click += new System.EventHandler(this.ManualActivateButton_Click);
            // AutomaticButton
            this.AutomaticButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.AutomaticButton.AutoCheck = false;
            this.ActivationPanel.SetColumnSpan(this.AutomaticButton, 3);
            this.AutomaticButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AutomaticButton.FlatAppearance.BorderSize = 0;
            this.AutomaticButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.AutomaticButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.AutomaticButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.AutomaticButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.AutomaticButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.AutomaticButton.Image = global::mm.Properties.Resources.Lock;
            this.AutomaticButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AutomaticButton.Location = new System.Drawing.Point(94, 189);
            this.AutomaticButton.Margin = new System.Windows.Forms.Padding(0);
            this.AutomaticButton.Name = "AutomaticButton";
            this.AutomaticButton.Size = new System.Drawing.Size(222, 23);
            this.AutomaticButton.TabIndex = 18;
            this.AutomaticButton.TabStop = false;
            this.AutomaticButton.Text = "       Aktivoi automaattisesti";
            this.AutomaticButton.Click += new System.EventHandler(this.AutomaticButton_Click);
            // ActivationDialog
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(367, 333);
            this.Controls.Add(this.ActivationPanel);
            this.Controls.Add(this.CloseButton);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivationDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Aktivointi";
            this.ActivationPanel.ResumeLayout(false);
            this.ActivationPanel.PerformLayout();
            this.ResumeLayout(false);

        }



        internal Button CloseButton;
        internal TextBox Serial;
        internal Label Status;
        /// <summary>
        /// Editable only after ManualGoButton is clicked; AutomaticButton makes it read-only again.
        /// </summary>
        internal TextBox Key;
        internal TextBox Install;
        internal TextBox Email;
        internal TextBox Organisation;
        internal TextBox User;
        internal IContainer components;
        internal Label SerialLabel;
        internal Label UserLabel;
        internal Label OrganisationLabel;
        internal Label EmailLabel;
        internal Label InstallLabel;
        internal Label KeyLabel;
        internal Label StatusLabel;
        internal TableLayoutPanel ActivationPanel;
        internal ToolButton AutomaticButton;
        internal ToolButton ManualActivateButton;
        internal ToolButton ManualGoButton;
        internal Label ManualLabel;
        internal Label AutomaticLabel;





        #endregion

    }

}
