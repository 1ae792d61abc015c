/*
 * Lets the user pick two clean-up actions for the opened drawing, or, when opened from the
 * settings, store those picks as the defaults. Execute builds the form and sets its two check
 * boxes from the stored settings, which count as on when never written. After OK it either writes
 * the settings back, or runs the block and overlap commands of CheckCommands inside one undo group
 * while the progress wait is shown. It then reports the counts in a message box.
 */
using System;
using System.Windows.Forms;
using VectorDraw.Professional.vdObjects;

namespace mm
{
    /// <summary>
    /// Aloitustoimet: puretaan yksittäislohkot ja poistetaan päällekkäiset viivat ja kaaret
    /// avatusta kuvasta. Asetuksista avattuna dialogi tallentaa vain oletusvalinnat.
    /// </summary>
    internal class StartActionsDialog : Form
    {
        private CheckBox Blocks;
        private CheckBox Overkill;
        private Button OKButton;
        private Button CloseButton;

        public StartActionsDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the dialog with the stored default choices. With settings, OK stores the choices
        /// as the defaults; otherwise OK runs the chosen actions on the document as one undo step.
        /// </summary>
        public static bool Execute(MasterForm master, bool settings)
        {
            var dialog = new StartActionsDialog();
            dialog.Text = settings ? "Aloitustoimien oletukset" : "Aloitustoimet";
            dialog.Blocks.Checked = (Utility.SettingRead("Aloitus", "Lohkot", 1) != 0);
            dialog.Overkill.Checked = (Utility.SettingRead("Aloitus", "Päällekkäiset", 1) != 0);
            bool ok = dialog.ShowDialog(master) == DialogResult.OK;
            bool blocks = dialog.Blocks.Checked;
            bool overkill = dialog.Overkill.Checked;
            dialog.Dispose();
            // Cancel, or closing the dialog, returns false and changes nothing in either mode.
            if (!ok) return false;

            if (settings)
            {
                Utility.SettingWrite("Aloitus", "Lohkot", blocks ? 1 : 0);
                Utility.SettingWrite("Aloitus", "Päällekkäiset", overkill ? 1 : 0);
                return true;
            }
            // OK with neither box checked still returns true, but it opens no undo group, shows no
            // progress and shows no message.
            if (!blocks && !overkill) return true;

            Utility.SelectNone(master.Selection);
            vdDocument doc = master.Document;
            master.Progress.Wait(true);
            // The value from UndoBegin goes back to UndoEnd, so that the block and overlap changes
            // undo together as one step.
            int undo = Utility.UndoBegin(doc);
            // The message gets one line per chosen action, so with both boxes checked it has two
            // lines, the block counts first and then the overlap count.
            string message = "";
            if (blocks)
            {
                int removedcount;
                int emptycount;
                CheckCommands.PrepareAllBlocks(master, out removedcount, out emptycount);
                message += "Purettu " + removedcount.ToString() +
                    " yksittäislohko(a)? ja poistettu " + emptycount.ToString() +
                    " olematonta lohko(a)?\n";
            }
            if (overkill)
            {
                int removedcount;
                CheckCommands.PrepareAllOverkill(master, out removedcount);
                message += "Poistettu " + removedcount.ToString() + " päällekkäistä kuvio(ta)?\n";
            }
            Utility.UndoEnd(doc, false, undo);
            master.Progress.Wait(false);
            master.Progress.Percent(0);
            MessageBox.Show(master, message, "Aloitustoimet", MessageBoxButtons.OK);
            return true;
        }

        private void InitializeComponent()
        {
            this.Blocks = new CheckBox();
            this.Overkill = new CheckBox();
            this.OKButton = new Button();
            this.CloseButton = new Button();
            this.SuspendLayout();
            this.Blocks.AutoSize = true;
            this.Blocks.Location = new System.Drawing.Point(16, 16);
            this.Blocks.Name = "Blocks";
            this.Blocks.TabIndex = 0;
            this.Blocks.Text = "Pura yksittäislohkot ja poista tyhjät lohkot";
            this.Overkill.AutoSize = true;
            this.Overkill.Location = new System.Drawing.Point(16, 44);
            this.Overkill.Name = "Overkill";
            this.Overkill.TabIndex = 1;
            this.Overkill.Text = "Poista päällekkäiset viivat ja kaaret";
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.FlatStyle = FlatStyle.System;
            this.OKButton.Location = new System.Drawing.Point(170, 84);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(78, 25);
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "OK";
            this.CloseButton.DialogResult = DialogResult.Cancel;
            this.CloseButton.FlatStyle = FlatStyle.System;
            this.CloseButton.Location = new System.Drawing.Point(256, 84);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(78, 25);
            this.CloseButton.TabIndex = 3;
            this.CloseButton.Text = "&Peruuta";
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.CancelButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(350, 125);
            this.Controls.Add(this.Blocks);
            this.Controls.Add(this.Overkill);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.CloseButton);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StartActionsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
