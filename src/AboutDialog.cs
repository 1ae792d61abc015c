/*
 * Shows an about window with the program name, version, bitness and the license details read from
 * License. Execute builds the dialog, turns it from a borderless, topmost form into a fixed
 * dialog, sizes it, fills the license labels, shows it modally and disposes it. The activate
 * button opens ActivationDialog and then refreshes the labels. The Paint handler draws a border
 * only while the form is borderless.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

namespace mm
{
    internal partial class AboutDialog : Form
    {
        MasterForm master;

        public AboutDialog()
        {
            InitializeComponent();
            ProgramLabel.Text = Program.Name;
            VersionLabel.Text = Program.Version + " " + (IntPtr.Size == 8 ? "64" : "32") + "-bittinen";
        }

        public static void Execute(MasterForm master)
        {
            AboutDialog dialog = new AboutDialog();
            dialog.Text = "Tietoja sovelluksesta " + Program.Name;
            dialog.master = master;
            dialog.TopMost = false;
            // Activation is disabled when the serial starts with "5" or "6".
            dialog.ActivateButton.Enabled = ! (License.Serial.StartsWith("5") || License.Serial.StartsWith("6"));
            dialog.OKButton.Enabled = true;
            dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
            // Adds the frame width to a client width of 137 + 391 + 2 = 530 with the designer
            // sizes.
            dialog.Width = 2 + dialog.SidePanel.Width + dialog.AboutPanel.Width + dialog.Width - dialog.ClientSize.Width;
            // Scales the panel height by 370/312, so the designer's 312 gives a client height of
            // 370.
            dialog.Height = (int)Math.Floor(370.0 * dialog.AboutPanel.Height / 312) + dialog.Height - dialog.ClientSize.Height;
            dialog.UpdateInfo();
            dialog.ShowDialog(master);
            dialog.Dispose();
        }

        /// <summary>
        /// Shows the license label, which starts hidden, and repaints each label right away.
        /// </summary>
        public void UpdateInfo()
        {
            LicenseLabel.Visible = true;
            LicenseLabel.Refresh();
            SerialLabel.Text = License.Serial;
            SerialLabel.Refresh();
            OrganisationLabel.Text = License.Organisation;
            OrganisationLabel.Refresh();
            UserLabel.Text = License.User;
            UserLabel.Refresh();
            StatusLabel.Text = License.Status;
            StatusLabel.Refresh();
        }

        private void Link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://www.vendor.example");
        }

        private void ActivateButton_Click(object sender, EventArgs e)
        {
            ActivationDialog.Execute(master);
            UpdateInfo();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void AboutDialog_Paint(object sender, PaintEventArgs e)
        {
            if (FormBorderStyle == System.Windows.Forms.FormBorderStyle.None)
            {
                // The size minus one keeps the right and bottom edges inside the client area.
                Rectangle border = new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
                Pen pen = new Pen(SidePanel.BackColor);
                e.Graphics.DrawRectangle(pen, border);
                pen.Dispose();
            }
        }
    }
}
