/*
 * Shows a modal report of an unhandled exception and then ends the application. Execute creates
 * the form, whose constructor sets the hand icon and plays the error sound. It then fills the
 * read-only text box, stores a mailto URI in mail, shows the dialog and exits once it closes. The
 * two links either pass the report to the mail handler or copy it to the clipboard, and both close
 * the dialog when they succeed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Media;
using System.Diagnostics;
using System.ComponentModel;
namespace mm
{
	/// <summary>
	/// Sovellusvirhedialogin sisältävä luokka.
	/// Tätä on tarkoitus käyttää globaalina virhedialogina.
	/// </summary>
	internal class ErrorDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.PictureBox InfoIcon;
		private System.Windows.Forms.Label InfoLabel;
		private System.Windows.Forms.LinkLabel SendLink;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button CloseButton;
		private System.Windows.Forms.TextBox ErrorText;
		private System.Windows.Forms.LinkLabel CopyLink;
		private System.Windows.Forms.TableLayoutPanel ErrorPanel;

		private string mail = "";
		/// <summary>
		/// Rakentaja, en jostain ihmeen syystä saanut laitettua tätä
		/// 'static'-tyyppiseksi. 
		/// </summary>
		public ErrorDialog()
		{

			InitializeComponent();
			this.InfoIcon.Image = System.Drawing.SystemIcons.Hand.ToBitmap();

			// Narku soi myös kun tulee virhe
			SystemSounds.Hand.Play();

		}
		/// <summary>
		/// Suorittaa dialogin. Tämä funktio on käytännössä dialogin rajapinta 
		/// ulkomaailmaan.
		/// </summary>
		/// <param name="e">Virheen aiheuttanut exceptio</param>
		public static void Execute( Exception e )
		{
			ErrorDialog dlg = new ErrorDialog();
			dlg.Text = Program.Name;

			// Haetaan vikaa itse virhettä. Exception on melkoinen mötikkä.

			while  ( e.InnerException != null ) e = e.InnerException;

			// Kootaan virheilmoitus

			string msg = "Sovellus: " + Program.Name +
				"\r\nVersio: " + Application.ProductVersion.ToString() +
				"\r\nVirhe: " + e.Message +
				"\r\nSuoritus: " + e.StackTrace.Trim();

			

			// The report is built from the innermost exception's message and trimmed stack trace.
			// In the mail body it is escaped by Uri.EscapeDataString, so line breaks and
			// ampersands survive in the mailto query.
			dlg.ErrorText.Text =  msg;
			dlg.mail = "mailto:tuki@ohjelmisto.example?subject=Virheilmoitus&body=" + Uri.EscapeDataString( msg );

			// Näytetään dialogi
			dlg.ShowDialog();
			// The application exits however the dialog was closed: by OK, Escape (CloseButton is
			// the CancelButton) or a link.
			dlg.Dispose();

			// Ääh... siinä se oli? Oikein ei saa mitään aikaiseksi ilman yhtä sekavaa
			// vääryyttä...

			Application.Exit();
		}
		/// <summary>
		/// Suoritetaan kun käyttäjä haluaa lähettää virheilmoituksen sähköpostin perolle.
		/// </summary>
		private void SendLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				Process.Start( this.mail );
				this.Close();
			} 
			catch
			{
				// If the mail handler cannot be started, the dialog stays open, so the report can
				// still be copied.
				Cursor = Cursors.Default;
				SystemSounds.Beep.Play();
			}
		
		}
		/// <summary>
		/// Suoritetaan kun käyttäjä haluaa kopioda virheilmoituksen leikepöydälle.
		/// </summary>
		private void CopyLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Selecting all first makes Copy take the whole report, not just the user's selection.
			ErrorText.SelectAll();
			ErrorText.Copy();
			this.Close();
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.InfoIcon = new System.Windows.Forms.PictureBox();
			this.InfoLabel = new System.Windows.Forms.Label();
			this.SendLink = new System.Windows.Forms.LinkLabel();
			this.label1 = new System.Windows.Forms.Label();
			this.CloseButton = new System.Windows.Forms.Button();
			this.ErrorText = new System.Windows.Forms.TextBox();
			this.CopyLink = new System.Windows.Forms.LinkLabel();
			this.ErrorPanel = new System.Windows.Forms.TableLayoutPanel();
			((System.ComponentModel.ISupportInitialize)(this.InfoIcon)).BeginInit();
			this.ErrorPanel.SuspendLayout();
			this.SuspendLayout();
			this.InfoIcon.Dock = System.Windows.Forms.DockStyle.Top;
			this.InfoIcon.Location = new System.Drawing.Point(0, 0);
			this.InfoIcon.Margin = new System.Windows.Forms.Padding(0);
			this.InfoIcon.Name = "InfoIcon";
			this.InfoIcon.Size = new System.Drawing.Size(32, 32);
			this.InfoIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.InfoIcon.TabIndex = 8;
			this.InfoIcon.TabStop = false;
			this.InfoLabel.AutoSize = true;
			this.ErrorPanel.SetColumnSpan(this.InfoLabel, 3);
			this.InfoLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.InfoLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.InfoLabel.Location = new System.Drawing.Point(48, 0);
			this.InfoLabel.Margin = new System.Windows.Forms.Padding(0);
			this.InfoLabel.Name = "InfoLabel";
			this.InfoLabel.Size = new System.Drawing.Size(288, 36);
			this.InfoLabel.TabIndex = 1;
			this.InfoLabel.Text = "Sovellus kohtasi odottamattoman virhetilanteen \r\nja se on pakko sulkea. Pahoittel" +
	"emme häiriötä.";
			this.SendLink.AutoSize = true;
			this.SendLink.LinkArea = new System.Windows.Forms.LinkArea(0, 35);
			this.SendLink.Location = new System.Drawing.Point(62, 220);
			this.SendLink.Margin = new System.Windows.Forms.Padding(0);
			this.SendLink.Name = "SendLink";
			this.SendLink.Size = new System.Drawing.Size(118, 21);
			this.SendLink.TabIndex = 4;
			this.SendLink.TabStop = true;
			this.SendLink.Text = "Lähetä sähköpostilla.";
			this.SendLink.UseCompatibleTextRendering = true;
			this.SendLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SendLink_LinkClicked);
			this.label1.AutoSize = true;
			this.ErrorPanel.SetColumnSpan(this.label1, 3);
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.label1.Location = new System.Drawing.Point(48, 51);
			this.label1.Margin = new System.Windows.Forms.Padding(0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(288, 32);
			this.label1.TabIndex = 2;
			this.label1.Text = "Autathan meitä parantamaan sovellusta ja estämään\r\nvastaavan virhetilanteen tois" +
	"tumisen tulevaisuudessa.\r\n";
			this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CloseButton.Location = new System.Drawing.Point(274, 235);
			this.CloseButton.Margin = new System.Windows.Forms.Padding(0);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new System.Drawing.Size(78, 25);
			this.CloseButton.TabIndex = 0;
			this.CloseButton.Text = "OK";
			this.CloseButton.UseVisualStyleBackColor = true;
			this.ErrorPanel.SetColumnSpan(this.ErrorText, 3);
			this.ErrorText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ErrorText.Location = new System.Drawing.Point(48, 91);
			this.ErrorText.Margin = new System.Windows.Forms.Padding(0);
			this.ErrorText.Multiline = true;
			this.ErrorText.Name = "ErrorText";
			this.ErrorText.ReadOnly = true;
			this.ErrorText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.ErrorText.Size = new System.Drawing.Size(288, 104);
			this.ErrorText.TabIndex = 3;
			this.CopyLink.AutoSize = true;
			this.CopyLink.LinkArea = new System.Windows.Forms.LinkArea(0, 35);
			this.CopyLink.Location = new System.Drawing.Point(62, 239);
			this.CopyLink.Margin = new System.Windows.Forms.Padding(0);
			this.CopyLink.Name = "CopyLink";
			this.CopyLink.Size = new System.Drawing.Size(117, 21);
			this.CopyLink.TabIndex = 5;
			this.CopyLink.TabStop = true;
			this.CopyLink.Text = "Kopioi leikepöydälle.";
			this.CopyLink.UseCompatibleTextRendering = true;
			this.CopyLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.CopyLink_LinkClicked);
			this.ErrorPanel.ColumnCount = 6;
			this.ErrorPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.ErrorPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
			this.ErrorPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 118F));
			this.ErrorPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 92F));
			this.ErrorPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 78F));
			this.ErrorPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.ErrorPanel.Controls.Add(this.InfoLabel, 2, 0);
			this.ErrorPanel.Controls.Add(this.ErrorText, 2, 4);
			this.ErrorPanel.Controls.Add(this.InfoIcon, 0, 0);
			this.ErrorPanel.Controls.Add(this.label1, 2, 2);
			this.ErrorPanel.Location = new System.Drawing.Point(16, 16);
			this.ErrorPanel.Name = "ErrorPanel";
			this.ErrorPanel.RowCount = 6;
			this.ErrorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
			this.ErrorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.ErrorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.ErrorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this.ErrorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 104F));
			this.ErrorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.ErrorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.ErrorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.ErrorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.ErrorPanel.Size = new System.Drawing.Size(342, 203);
			this.ErrorPanel.TabIndex = 9;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.CancelButton = this.CloseButton;
			this.ClientSize = new System.Drawing.Size(368, 275);
			this.Controls.Add(this.ErrorPanel);
			this.Controls.Add(this.CloseButton);
			this.Controls.Add(this.CopyLink);
			this.Controls.Add(this.SendLink);
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ErrorDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Sovellusvirhe";
			this.TopMost = true;
			((System.ComponentModel.ISupportInitialize)(this.InfoIcon)).EndInit();
			this.ErrorPanel.ResumeLayout(false);
			this.ErrorPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
