using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace mm
{
    partial class HelmertDialog
    {
        private IContainer components = null;

        private Button CloseButton;
        private Button OKButton;
        private TextBox DZ;
        private TextBox B2N;
        private TextBox B2E;
        private TextBox B1N;
        private TextBox B1E;
        private TextBox A1N;
        private TextBox A1E;
        private TextBox A2N;
        private TextBox A2E;
        private TextBox E;
        private System.Windows.Forms.Label A1NLabel;
        private System.Windows.Forms.Label A1Label;
        private ToolButton A1Pick;
        private System.Windows.Forms.Label A1ELabel;
        private ToolTip Tooltip;
        private ToolButton A2Pick;
        private System.Windows.Forms.Label DZLabel;
        private System.Windows.Forms.Label A2ELabel;
        private System.Windows.Forms.Label A2Label;
        private System.Windows.Forms.Label B1NLabel;
        private System.Windows.Forms.Label B1ELabel;
        private System.Windows.Forms.Label B2NLabel;
        private System.Windows.Forms.Label B1Label;
        private System.Windows.Forms.Label B2ELabel;
        private System.Windows.Forms.Label B2Label;
        private ToolButton Clear;
        private ToolButton Revert;
        private System.Windows.Forms.Label ErrorLabel;
        private System.Windows.Forms.Label A2NLabel;
        private TableLayoutPanel HelmertPanel;
        private TableLayoutPanel BottomPanel;
        private TableLayoutPanel SavePanel;
        private ToolButton Export;
        private ToolButton Import;
        private TextComboBox SaveList;
        private ToolButton Save;
        private ToolButton Delete;
        private ToolButton B2Pick;
        private ToolButton B1Pick;

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(HelmertDialog));
            this.E = new TextBox();
            this.DZ = new TextBox();
            this.A1N = new TextBox();
            this.B1E = new TextBox();
            this.A1E = new TextBox();
            this.B1N = new TextBox();
            this.A2N = new TextBox();
            this.B2E = new TextBox();
            this.A2E = new TextBox();
            this.B2N = new TextBox();
            this.CloseButton = new Button();
            this.OKButton = new Button();
            this.A1NLabel = new System.Windows.Forms.Label();
            this.A1Label = new System.Windows.Forms.Label();
            this.A1ELabel = new System.Windows.Forms.Label();
            this.DZLabel = new System.Windows.Forms.Label();
            this.A2ELabel = new System.Windows.Forms.Label();
            this.A2Label = new System.Windows.Forms.Label();
            this.B1NLabel = new System.Windows.Forms.Label();
            this.B1ELabel = new System.Windows.Forms.Label();
            this.B2NLabel = new System.Windows.Forms.Label();
            this.B1Label = new System.Windows.Forms.Label();
            this.B2ELabel = new System.Windows.Forms.Label();
            this.B2Label = new System.Windows.Forms.Label();
            this.Tooltip = new ToolTip(this.components);
            this.Export = new mm.ToolButton();
            this.Import = new mm.ToolButton();
            this.Save = new mm.ToolButton();
            this.Delete = new mm.ToolButton();
            this.Clear = new mm.ToolButton();
            this.Revert = new mm.ToolButton();
            this.A1Pick = new ToolButton();
            this.A2Pick = new ToolButton();
            this.B1Pick = new ToolButton();
            this.B2Pick = new ToolButton();
            this.ErrorLabel = new System.Windows.Forms.Label();
            this.A2NLabel = new System.Windows.Forms.Label();
            this.HelmertPanel = new TableLayoutPanel();
            this.BottomPanel = new TableLayoutPanel();
            this.SavePanel = new TableLayoutPanel();
            this.SaveList = new mm.TextComboBox();
            this.HelmertPanel.SuspendLayout();
            this.BottomPanel.SuspendLayout();
            this.SavePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // E
            // 
            this.E.Dock = DockStyle.Fill;
            this.E.Location = new System.Drawing.Point(257, 124);
            this.E.Margin = new Padding(0);
            this.E.MinimumSize = new System.Drawing.Size(4, 21);
            this.E.Name = "E";
            this.E.ReadOnly = true;
            this.E.Size = new System.Drawing.Size(99, 23);
            this.E.TabIndex = 13;
            this.E.TextAlign = HorizontalAlignment.Right;
            this.E.WordWrap = false;
            // 
            // DZ
            // 
            this.DZ.Dock = DockStyle.Fill;
            this.DZ.Location = new System.Drawing.Point(59, 124);
            this.DZ.Margin = new Padding(0);
            this.DZ.MinimumSize = new System.Drawing.Size(4, 21);
            this.DZ.Name = "DZ";
            this.DZ.Size = new System.Drawing.Size(99, 23);
            this.DZ.TabIndex = 12;
            this.DZ.TextAlign = HorizontalAlignment.Right;
            this.DZ.WordWrap = false;
            this.DZ.KeyDown += new KeyEventHandler(Value_KeyDown);
            this.DZ.PreviewKeyDown += new PreviewKeyDownEventHandler(Value_PreviewKeyDown);
            this.DZ.Validating += new CancelEventHandler(Value_Validating);
            // 
            // A1N
            // 
            this.A1N.Dock = DockStyle.Fill;
            this.A1N.Location = new System.Drawing.Point(59, 0);
            this.A1N.Margin = new Padding(0);
            this.A1N.MinimumSize = new System.Drawing.Size(4, 21);
            this.A1N.Name = "A1N";
            this.A1N.Size = new System.Drawing.Size(99, 23);
            this.A1N.TabIndex = 4;
            this.A1N.TextAlign = HorizontalAlignment.Right;
            this.A1N.WordWrap = false;
            this.A1N.KeyDown += new KeyEventHandler(Value_KeyDown);
            this.A1N.PreviewKeyDown += new PreviewKeyDownEventHandler(Value_PreviewKeyDown);
            this.A1N.Validating += new CancelEventHandler(Value_Validating);
            // 
            // B1E
            // 
            this.B1E.Dock = DockStyle.Fill;
            this.B1E.Location = new System.Drawing.Point(257, 25);
            this.B1E.Margin = new Padding(0);
            this.B1E.MinimumSize = new System.Drawing.Size(4, 21);
            this.B1E.Name = "B1E";
            this.B1E.Size = new System.Drawing.Size(99, 23);
            this.B1E.TabIndex = 9;
            this.B1E.TextAlign = HorizontalAlignment.Right;
            this.B1E.WordWrap = false;
            this.B1E.KeyDown += new KeyEventHandler(Value_KeyDown);
            this.B1E.PreviewKeyDown += new PreviewKeyDownEventHandler(Value_PreviewKeyDown);
            this.B1E.Validating += new CancelEventHandler(Value_Validating);
            // 
            // A1E
            // 
            this.A1E.Dock = DockStyle.Fill;
            this.A1E.Location = new System.Drawing.Point(59, 25);
            this.A1E.Margin = new Padding(0);
            this.A1E.MinimumSize = new System.Drawing.Size(4, 21);
            this.A1E.Name = "A1E";
            this.A1E.Size = new System.Drawing.Size(99, 23);
            this.A1E.TabIndex = 5;
            this.A1E.TextAlign = HorizontalAlignment.Right;
            this.A1E.WordWrap = false;
            this.A1E.KeyDown += new KeyEventHandler(Value_KeyDown);
            this.A1E.PreviewKeyDown += new PreviewKeyDownEventHandler(Value_PreviewKeyDown);
            this.A1E.Validating += new CancelEventHandler(Value_Validating);
            // 
            // B1N
            // 
            this.B1N.Dock = DockStyle.Fill;
            this.B1N.Location = new System.Drawing.Point(257, 0);
            this.B1N.Margin = new Padding(0);
            this.B1N.MinimumSize = new System.Drawing.Size(4, 21);
            this.B1N.Name = "B1N";
            this.B1N.Size = new System.Drawing.Size(99, 23);
            this.B1N.TabIndex = 8;
            this.B1N.TextAlign = HorizontalAlignment.Right;
            this.B1N.WordWrap = false;
            this.B1N.KeyDown += new KeyEventHandler(Value_KeyDown);
            this.B1N.PreviewKeyDown += new PreviewKeyDownEventHandler(Value_PreviewKeyDown);
            this.B1N.Validating += new CancelEventHandler(Value_Validating);
            // 
            // A2N
            // 
            this.A2N.Dock = DockStyle.Fill;
            this.A2N.Location = new System.Drawing.Point(59, 58);
            this.A2N.Margin = new Padding(0);
            this.A2N.MinimumSize = new System.Drawing.Size(4, 21);
            this.A2N.Name = "A2N";
            this.A2N.Size = new System.Drawing.Size(99, 23);
            this.A2N.TabIndex = 6;
            this.A2N.TextAlign = HorizontalAlignment.Right;
            this.A2N.WordWrap = false;
            this.A2N.KeyDown += new KeyEventHandler(Value_KeyDown);
            this.A2N.PreviewKeyDown += new PreviewKeyDownEventHandler(Value_PreviewKeyDown);
            this.A2N.Validating += new CancelEventHandler(Value_Validating);
            // 
            // B2E
            // 
            this.B2E.Dock = DockStyle.Fill;
            this.B2E.Location = new System.Drawing.Point(257, 83);
            this.B2E.Margin = new Padding(0);
            this.B2E.MinimumSize = new System.Drawing.Size(4, 21);
            this.B2E.Name = "B2E";
            this.B2E.Size = new System.Drawing.Size(99, 23);
            this.B2E.TabIndex = 11;
            this.B2E.TextAlign = HorizontalAlignment.Right;
            this.B2E.WordWrap = false;
            this.B2E.KeyDown += new KeyEventHandler(Value_KeyDown);
            this.B2E.PreviewKeyDown += new PreviewKeyDownEventHandler(Value_PreviewKeyDown);
            this.B2E.Validating += new CancelEventHandler(Value_Validating);
            // 
            // A2E
            // 
            this.A2E.Dock = DockStyle.Fill;
            this.A2E.Location = new System.Drawing.Point(59, 83);
            this.A2E.Margin = new Padding(0);
            this.A2E.MinimumSize = new System.Drawing.Size(4, 21);
            this.A2E.Name = "A2E";
            this.A2E.Size = new System.Drawing.Size(99, 23);
            this.A2E.TabIndex = 7;
            this.A2E.TextAlign = HorizontalAlignment.Right;
            this.A2E.WordWrap = false;
            this.A2E.KeyDown += new KeyEventHandler(Value_KeyDown);
            this.A2E.PreviewKeyDown += new PreviewKeyDownEventHandler(Value_PreviewKeyDown);
            this.A2E.Validating += new CancelEventHandler(Value_Validating);
            // 
            // B2N
            // 
            this.B2N.Dock = DockStyle.Fill;
            this.B2N.Location = new System.Drawing.Point(257, 58);
            this.B2N.Margin = new Padding(0);
            this.B2N.MinimumSize = new System.Drawing.Size(4, 21);
            this.B2N.Name = "B2N";
            this.B2N.Size = new System.Drawing.Size(99, 23);
            this.B2N.TabIndex = 10;
            this.B2N.TextAlign = HorizontalAlignment.Right;
            this.B2N.WordWrap = false;
            this.B2N.KeyDown += new KeyEventHandler(Value_KeyDown);
            this.B2N.PreviewKeyDown += new PreviewKeyDownEventHandler(Value_PreviewKeyDown);
            this.B2N.Validating += new CancelEventHandler(Value_Validating);
            // 
            // CloseButton
            // 
            this.CloseButton.DialogResult = DialogResult.Cancel;
            this.CloseButton.FlatStyle = FlatStyle.System;
            this.CloseButton.Location = new System.Drawing.Point(295, 225);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(78, 25);
            this.CloseButton.TabIndex = 1;
            this.CloseButton.Text = "&Peruuta";
            this.CloseButton.UseVisualStyleBackColor = true;
            // 
            // OKButton
            // 
            this.OKButton.FlatStyle = FlatStyle.System;
            this.OKButton.Location = new System.Drawing.Point(211, 225);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(78, 25);
            this.OKButton.TabIndex = 0;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // A1NLabel
            // 
            this.A1NLabel.AutoSize = true;
            this.A1NLabel.Dock = DockStyle.Fill;
            this.A1NLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.A1NLabel.Location = new System.Drawing.Point(29, 0);
            this.A1NLabel.Margin = new Padding(0);
            this.A1NLabel.Name = "A1NLabel";
            this.A1NLabel.Padding = new Padding(0, 0, 0, 3);
            this.A1NLabel.Size = new System.Drawing.Size(30, 23);
            this.A1NLabel.TabIndex = 4;
            this.A1NLabel.Text = "N";
            this.A1NLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // A1Label
            // 
            this.A1Label.AutoSize = true;
            this.A1Label.Dock = DockStyle.Fill;
            this.A1Label.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.A1Label.ForeColor = System.Drawing.SystemColors.GrayText;
            this.A1Label.Location = new System.Drawing.Point(0, 0);
            this.A1Label.Margin = new Padding(0);
            this.A1Label.Name = "A1Label";
            this.A1Label.Padding = new Padding(0, 0, 0, 3);
            this.A1Label.Size = new System.Drawing.Size(29, 23);
            this.A1Label.TabIndex = 4;
            this.A1Label.Text = "A1";
            this.A1Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // A1ELabel
            // 
            this.A1ELabel.AutoSize = true;
            this.A1ELabel.Dock = DockStyle.Fill;
            this.A1ELabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.A1ELabel.Location = new System.Drawing.Point(29, 25);
            this.A1ELabel.Margin = new Padding(0);
            this.A1ELabel.Name = "A1ELabel";
            this.A1ELabel.Padding = new Padding(0, 0, 0, 3);
            this.A1ELabel.Size = new System.Drawing.Size(30, 23);
            this.A1ELabel.TabIndex = 4;
            this.A1ELabel.Text = "E";
            this.A1ELabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DZLabel
            // 
            this.DZLabel.AutoSize = true;
            this.HelmertPanel.SetColumnSpan(this.DZLabel, 2);
            this.DZLabel.Dock = DockStyle.Fill;
            this.DZLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.DZLabel.Location = new System.Drawing.Point(0, 124);
            this.DZLabel.Margin = new Padding(0);
            this.DZLabel.Name = "DZLabel";
            this.DZLabel.Padding = new Padding(0, 0, 0, 3);
            this.DZLabel.Size = new System.Drawing.Size(59, 23);
            this.DZLabel.TabIndex = 4;
            this.DZLabel.Text = "Korotus";
            this.DZLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // A2ELabel
            // 
            this.A2ELabel.AutoSize = true;
            this.A2ELabel.Dock = DockStyle.Fill;
            this.A2ELabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.A2ELabel.Location = new System.Drawing.Point(29, 83);
            this.A2ELabel.Margin = new Padding(0);
            this.A2ELabel.Name = "A2ELabel";
            this.A2ELabel.Padding = new Padding(0, 0, 0, 3);
            this.A2ELabel.Size = new System.Drawing.Size(30, 23);
            this.A2ELabel.TabIndex = 4;
            this.A2ELabel.Text = "E";
            this.A2ELabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // A2Label
            // 
            this.A2Label.AutoSize = true;
            this.A2Label.Dock = DockStyle.Fill;
            this.A2Label.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.A2Label.ForeColor = System.Drawing.SystemColors.GrayText;
            this.A2Label.Location = new System.Drawing.Point(0, 58);
            this.A2Label.Margin = new Padding(0);
            this.A2Label.Name = "A2Label";
            this.A2Label.Padding = new Padding(0, 0, 0, 3);
            this.A2Label.Size = new System.Drawing.Size(29, 23);
            this.A2Label.TabIndex = 4;
            this.A2Label.Text = "A2";
            this.A2Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // B1NLabel
            // 
            this.B1NLabel.AutoSize = true;
            this.B1NLabel.Dock = DockStyle.Fill;
            this.B1NLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.B1NLabel.Location = new System.Drawing.Point(221, 0);
            this.B1NLabel.Margin = new Padding(0);
            this.B1NLabel.Name = "B1NLabel";
            this.B1NLabel.Padding = new Padding(0, 0, 0, 3);
            this.B1NLabel.Size = new System.Drawing.Size(36, 23);
            this.B1NLabel.TabIndex = 4;
            this.B1NLabel.Text = "N";
            this.B1NLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // B1ELabel
            // 
            this.B1ELabel.AutoSize = true;
            this.B1ELabel.Dock = DockStyle.Fill;
            this.B1ELabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.B1ELabel.Location = new System.Drawing.Point(221, 25);
            this.B1ELabel.Margin = new Padding(0);
            this.B1ELabel.Name = "B1ELabel";
            this.B1ELabel.Padding = new Padding(0, 0, 0, 3);
            this.B1ELabel.Size = new System.Drawing.Size(36, 23);
            this.B1ELabel.TabIndex = 4;
            this.B1ELabel.Text = "E";
            this.B1ELabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // B2NLabel
            // 
            this.B2NLabel.AutoSize = true;
            this.B2NLabel.Dock = DockStyle.Fill;
            this.B2NLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.B2NLabel.Location = new System.Drawing.Point(221, 58);
            this.B2NLabel.Margin = new Padding(0);
            this.B2NLabel.Name = "B2NLabel";
            this.B2NLabel.Padding = new Padding(0, 0, 0, 3);
            this.B2NLabel.Size = new System.Drawing.Size(36, 23);
            this.B2NLabel.TabIndex = 4;
            this.B2NLabel.Text = "N";
            this.B2NLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // B1Label
            // 
            this.B1Label.AutoSize = true;
            this.B1Label.Dock = DockStyle.Fill;
            this.B1Label.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.B1Label.ForeColor = System.Drawing.SystemColors.GrayText;
            this.B1Label.Location = new System.Drawing.Point(192, 0);
            this.B1Label.Margin = new Padding(0);
            this.B1Label.Name = "B1Label";
            this.B1Label.Padding = new Padding(0, 0, 0, 3);
            this.B1Label.Size = new System.Drawing.Size(29, 23);
            this.B1Label.TabIndex = 4;
            this.B1Label.Text = "B1";
            this.B1Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // B2ELabel
            // 
            this.B2ELabel.AutoSize = true;
            this.B2ELabel.Dock = DockStyle.Fill;
            this.B2ELabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.B2ELabel.Location = new System.Drawing.Point(221, 83);
            this.B2ELabel.Margin = new Padding(0);
            this.B2ELabel.Name = "B2ELabel";
            this.B2ELabel.Padding = new Padding(0, 0, 0, 3);
            this.B2ELabel.Size = new System.Drawing.Size(36, 23);
            this.B2ELabel.TabIndex = 4;
            this.B2ELabel.Text = "E";
            this.B2ELabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // B2Label
            // 
            this.B2Label.AutoSize = true;
            this.B2Label.Dock = DockStyle.Fill;
            this.B2Label.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.B2Label.ForeColor = System.Drawing.SystemColors.GrayText;
            this.B2Label.Location = new System.Drawing.Point(192, 58);
            this.B2Label.Margin = new Padding(0);
            this.B2Label.Name = "B2Label";
            this.B2Label.Padding = new Padding(0, 0, 0, 3);
            this.B2Label.Size = new System.Drawing.Size(29, 23);
            this.B2Label.TabIndex = 4;
            this.B2Label.Text = "B2";
            this.B2Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Export
            // 
            this.Export.Appearance = Appearance.Button;
            this.Export.AutoCheck = false;
            this.Export.Dock = DockStyle.Fill;
            this.Export.FlatAppearance.BorderSize = 0;
            this.Export.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
            this.Export.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
            this.Export.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
            this.Export.FlatStyle = FlatStyle.Flat;
            this.Export.Image = (System.Drawing.Image)(resources.GetObject("Export.Image"));
            this.Export.Location = new System.Drawing.Point(332, 0);
            this.Export.Margin = new Padding(0);
            this.Export.Name = "Export";
            this.Export.Size = new System.Drawing.Size(23, 23);
            this.Export.TabIndex = 17;
            this.Export.TabStop = false;
            this.Tooltip.SetToolTip(this.Export, "Vie");
            this.Export.Click += new System.EventHandler(this.Export_Click);
            // 
            // Import
            // 
            this.Import.Appearance = Appearance.Button;
            this.Import.AutoCheck = false;
            this.Import.Dock = DockStyle.Fill;
            this.Import.FlatAppearance.BorderSize = 0;
            this.Import.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
            this.Import.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
            this.Import.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
            this.Import.FlatStyle = FlatStyle.Flat;
            this.Import.Image = (System.Drawing.Image)(resources.GetObject("Import.Image"));
            this.Import.Location = new System.Drawing.Point(308, 0);
            this.Import.Margin = new Padding(0);
            this.Import.Name = "Import";
            this.Import.Size = new System.Drawing.Size(23, 23);
            this.Import.TabIndex = 17;
            this.Import.TabStop = false;
            this.Tooltip.SetToolTip(this.Import, "Tuo");
            this.Import.Click += new System.EventHandler(this.Import_Click);
            // 
            // Save
            // 
            this.Save.Appearance = Appearance.Button;
            this.Save.AutoCheck = false;
            this.Save.Dock = DockStyle.Fill;
            this.Save.FlatAppearance.BorderSize = 0;
            this.Save.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
            this.Save.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
            this.Save.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
            this.Save.FlatStyle = FlatStyle.Flat;
            this.Save.Image = (System.Drawing.Image)(resources.GetObject("Save.Image"));
            this.Save.Location = new System.Drawing.Point(260, 0);
            this.Save.Margin = new Padding(0);
            this.Save.Name = "Save";
            this.Save.Size = new System.Drawing.Size(23, 23);
            this.Save.TabIndex = 3;
            this.Save.TabStop = false;
            this.Tooltip.SetToolTip(this.Save, "Tallenna");
            this.Save.Click += new System.EventHandler(this.Save_Click);
            // 
            // Delete
            // 
            this.Delete.Appearance = Appearance.Button;
            this.Delete.AutoCheck = false;
            this.Delete.Dock = DockStyle.Fill;
            this.Delete.FlatAppearance.BorderSize = 0;
            this.Delete.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
            this.Delete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
            this.Delete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
            this.Delete.FlatStyle = FlatStyle.Flat;
            this.Delete.Image = (System.Drawing.Image)(resources.GetObject("Delete.Image"));
            this.Delete.Location = new System.Drawing.Point(284, 0);
            this.Delete.Margin = new Padding(0);
            this.Delete.Name = "Delete";
            this.Delete.Size = new System.Drawing.Size(23, 23);
            this.Delete.TabIndex = 3;
            this.Delete.TabStop = false;
            this.Tooltip.SetToolTip(this.Delete, "Poista");
            this.Delete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // Clear
            // 
            this.Clear.Appearance = Appearance.Button;
            this.Clear.AutoCheck = false;
            this.Clear.Dock = DockStyle.Fill;
            this.Clear.FlatAppearance.BorderSize = 0;
            this.Clear.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
            this.Clear.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
            this.Clear.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
            this.Clear.FlatStyle = FlatStyle.Flat;
            this.Clear.Image = (System.Drawing.Image)(resources.GetObject("Clear.Image"));
            this.Clear.Location = new System.Drawing.Point(0, 0);
            this.Clear.Margin = new Padding(0);
            this.Clear.Name = "Clear";
            this.Clear.Size = new System.Drawing.Size(23, 23);
            this.Clear.TabIndex = 3;
            this.Clear.TabStop = false;
            this.Tooltip.SetToolTip(this.Clear, "Tyhjennä");
            this.Clear.Click += new System.EventHandler(this.Clear_Click);
            // 
            // Revert
            // 
            this.Revert.Appearance = Appearance.Button;
            this.Revert.AutoCheck = false;
            this.Revert.Dock = DockStyle.Fill;
            this.Revert.FlatAppearance.BorderSize = 0;
            this.Revert.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
            this.Revert.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
            this.Revert.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
            this.Revert.FlatStyle = FlatStyle.Flat;
            this.Revert.Image = (System.Drawing.Image)(resources.GetObject("Revert.Image"));
            this.Revert.Location = new System.Drawing.Point(24, 0);
            this.Revert.Margin = new Padding(0);
            this.Revert.Name = "Revert";
            this.Revert.Size = new System.Drawing.Size(23, 23);
            this.Revert.TabIndex = 3;
            this.Revert.TabStop = false;
            this.Tooltip.SetToolTip(this.Revert, "Käännä");
            this.Revert.Click += new System.EventHandler(this.Revert_Click);
            // 
            // A1Pick
            // 
            this.A1Pick.Appearance = Appearance.Button;
            this.A1Pick.AutoCheck = false;
            this.A1Pick.Dock = DockStyle.Fill;
            this.A1Pick.FlatAppearance.BorderSize = 0;
            this.A1Pick.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
            this.A1Pick.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
            this.A1Pick.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
            this.A1Pick.FlatStyle = FlatStyle.Flat;
            this.A1Pick.Image = global::mm.Properties.Resources.Select;
            this.A1Pick.Location = new System.Drawing.Point(0, 25);
            this.A1Pick.Margin = new Padding(0);
            this.A1Pick.Name = "A1Pick";
            this.A1Pick.Padding = new Padding(0, 0, 0, 3);
            this.A1Pick.Size = new System.Drawing.Size(29, 23);
            this.A1Pick.TabIndex = 3;
            this.A1Pick.TabStop = false;
            this.Tooltip.SetToolTip(this.A1Pick, "Poimi");
            this.A1Pick.Click += new System.EventHandler(this.A1Pick_Click);
            // 
            // A2Pick
            // 
            this.A2Pick.Appearance = Appearance.Button;
            this.A2Pick.AutoCheck = false;
            this.A2Pick.Dock = DockStyle.Fill;
            this.A2Pick.FlatAppearance.BorderSize = 0;
            this.A2Pick.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
            this.A2Pick.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
            this.A2Pick.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
            this.A2Pick.FlatStyle = FlatStyle.Flat;
            this.A2Pick.Image = global::mm.Properties.Resources.Select;
            this.A2Pick.Location = new System.Drawing.Point(0, 83);
            this.A2Pick.Margin = new Padding(0);
            this.A2Pick.Name = "A2Pick";
            this.A2Pick.Padding = new Padding(0, 0, 0, 3);
            this.A2Pick.Size = new System.Drawing.Size(29, 23);
            this.A2Pick.TabIndex = 3;
            this.A2Pick.TabStop = false;
            this.Tooltip.SetToolTip(this.A2Pick, "Poimi");
            this.A2Pick.Click += new System.EventHandler(this.A2Pick_Click);
            // 
            // B1Pick
            // 
            this.B1Pick.Appearance = Appearance.Button;
            this.B1Pick.AutoCheck = false;
            this.B1Pick.Dock = DockStyle.Fill;
            this.B1Pick.FlatAppearance.BorderSize = 0;
            this.B1Pick.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
            this.B1Pick.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
            this.B1Pick.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
            this.B1Pick.FlatStyle = FlatStyle.Flat;
            this.B1Pick.Image = global::mm.Properties.Resources.Select;
            this.B1Pick.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.B1Pick.Location = new System.Drawing.Point(192, 25);
            this.B1Pick.Margin = new Padding(0);
            this.B1Pick.Name = "B1Pick";
            this.B1Pick.Padding = new Padding(0, 0, 0, 3);
            this.B1Pick.Size = new System.Drawing.Size(29, 23);
            this.B1Pick.TabIndex = 18;
            this.B1Pick.TabStop = false;
            this.Tooltip.SetToolTip(this.B1Pick, "Poimi");
            this.B1Pick.Click += new System.EventHandler(this.B1Pick_Click);
            // 
            // B2Pick
            // 
            this.B2Pick.Appearance = Appearance.Button;
            this.B2Pick.AutoCheck = false;
            this.B2Pick.Dock = DockStyle.Fill;
            this.B2Pick.FlatAppearance.BorderSize = 0;
            this.B2Pick.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
            this.B2Pick.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
            this.B2Pick.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
            this.B2Pick.FlatStyle = FlatStyle.Flat;
            this.B2Pick.Image = global::mm.Properties.Resources.Select;
            this.B2Pick.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.B2Pick.Location = new System.Drawing.Point(192, 83);
            this.B2Pick.Margin = new Padding(0);
            this.B2Pick.Name = "B2Pick";
            this.B2Pick.Padding = new Padding(0, 0, 0, 3);
            this.B2Pick.Size = new System.Drawing.Size(29, 23);
            this.B2Pick.TabIndex = 19;
            this.B2Pick.TabStop = false;
            this.Tooltip.SetToolTip(this.B2Pick, "Poimi");
            this.B2Pick.Click += new System.EventHandler(this.B2Pick_Click);
            // 
            // ErrorLabel
            // 
            this.ErrorLabel.AutoSize = true;
            this.HelmertPanel.SetColumnSpan(this.ErrorLabel, 2);
            this.ErrorLabel.Dock = DockStyle.Fill;
            this.ErrorLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ErrorLabel.Location = new System.Drawing.Point(192, 124);
            this.ErrorLabel.Margin = new Padding(0);
            this.ErrorLabel.Name = "ErrorLabel";
            this.ErrorLabel.Padding = new Padding(0, 0, 0, 3);
            this.ErrorLabel.Size = new System.Drawing.Size(65, 23);
            this.ErrorLabel.TabIndex = 4;
            this.ErrorLabel.Text = "Virhe";
            this.ErrorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // A2NLabel
            // 
            this.A2NLabel.AutoSize = true;
            this.A2NLabel.Dock = DockStyle.Fill;
            this.A2NLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.A2NLabel.Location = new System.Drawing.Point(29, 58);
            this.A2NLabel.Margin = new Padding(0);
            this.A2NLabel.Name = "A2NLabel";
            this.A2NLabel.Padding = new Padding(0, 0, 0, 3);
            this.A2NLabel.Size = new System.Drawing.Size(30, 23);
            this.A2NLabel.TabIndex = 4;
            this.A2NLabel.Text = "N";
            this.A2NLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // HelmertPanel
            // 
            this.HelmertPanel.ColumnCount = 8;
            this.HelmertPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 29F));
            this.HelmertPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            this.HelmertPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 99F));
            this.HelmertPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 34F));
            this.HelmertPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 29F));
            this.HelmertPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 36F));
            this.HelmertPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 99F));
            this.HelmertPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 7F));
            this.HelmertPanel.Controls.Add(this.B2Pick, 4, 6);
            this.HelmertPanel.Controls.Add(this.B1Pick, 4, 2);
            this.HelmertPanel.Controls.Add(this.A1Label, 0, 0);
            this.HelmertPanel.Controls.Add(this.E, 6, 8);
            this.HelmertPanel.Controls.Add(this.A1NLabel, 1, 0);
            this.HelmertPanel.Controls.Add(this.A1N, 2, 0);
            this.HelmertPanel.Controls.Add(this.B2Label, 4, 4);
            this.HelmertPanel.Controls.Add(this.B1Label, 4, 0);
            this.HelmertPanel.Controls.Add(this.B1NLabel, 5, 0);
            this.HelmertPanel.Controls.Add(this.DZ, 2, 8);
            this.HelmertPanel.Controls.Add(this.A2Label, 0, 4);
            this.HelmertPanel.Controls.Add(this.B1N, 6, 0);
            this.HelmertPanel.Controls.Add(this.ErrorLabel, 4, 8);
            this.HelmertPanel.Controls.Add(this.B2ELabel, 5, 6);
            this.HelmertPanel.Controls.Add(this.A1Pick, 0, 2);
            this.HelmertPanel.Controls.Add(this.B1E, 6, 2);
            this.HelmertPanel.Controls.Add(this.DZLabel, 0, 8);
            this.HelmertPanel.Controls.Add(this.A1ELabel, 1, 2);
            this.HelmertPanel.Controls.Add(this.B2E, 6, 6);
            this.HelmertPanel.Controls.Add(this.A1E, 2, 2);
            this.HelmertPanel.Controls.Add(this.B1ELabel, 5, 2);
            this.HelmertPanel.Controls.Add(this.A2ELabel, 1, 6);
            this.HelmertPanel.Controls.Add(this.A2E, 2, 6);
            this.HelmertPanel.Controls.Add(this.A2NLabel, 1, 4);
            this.HelmertPanel.Controls.Add(this.A2N, 2, 4);
            this.HelmertPanel.Controls.Add(this.A2Pick, 0, 6);
            this.HelmertPanel.Controls.Add(this.B2NLabel, 5, 4);
            this.HelmertPanel.Controls.Add(this.B2N, 6, 4);
            this.HelmertPanel.Location = new System.Drawing.Point(16, 55);
            this.HelmertPanel.Margin = new Padding(22);
            this.HelmertPanel.Name = "HelmertPanel";
            this.HelmertPanel.RowCount = 10;
            this.HelmertPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            this.HelmertPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 2F));
            this.HelmertPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            this.HelmertPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.HelmertPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            this.HelmertPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 2F));
            this.HelmertPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            this.HelmertPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 18F));
            this.HelmertPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            this.HelmertPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            this.HelmertPanel.Size = new System.Drawing.Size(363, 155);
            this.HelmertPanel.TabIndex = 14;
            // 
            // BottomPanel
            // 
            this.BottomPanel.ColumnCount = 4;
            this.BottomPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 23F));
            this.BottomPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1F));
            this.BottomPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 23F));
            this.BottomPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 108F));
            this.BottomPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.BottomPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.BottomPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.BottomPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.BottomPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.BottomPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.BottomPanel.Controls.Add(this.Clear, 0, 0);
            this.BottomPanel.Controls.Add(this.Revert, 2, 0);
            this.BottomPanel.Location = new System.Drawing.Point(16, 226);
            this.BottomPanel.Name = "BottomPanel";
            this.BottomPanel.RowCount = 2;
            this.BottomPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            this.BottomPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            this.BottomPanel.Size = new System.Drawing.Size(155, 32);
            this.BottomPanel.TabIndex = 15;
            // 
            // SavePanel
            // 
            this.SavePanel.ColumnCount = 10;
            this.SavePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 259F));
            this.SavePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1F));
            this.SavePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 23F));
            this.SavePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1F));
            this.SavePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 23F));
            this.SavePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1F));
            this.SavePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 23F));
            this.SavePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1F));
            this.SavePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 23F));
            this.SavePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
            this.SavePanel.Controls.Add(this.Export, 8, 0);
            this.SavePanel.Controls.Add(this.Import, 6, 0);
            this.SavePanel.Controls.Add(this.SaveList, 0, 0);
            this.SavePanel.Controls.Add(this.Save, 2, 0);
            this.SavePanel.Controls.Add(this.Delete, 4, 0);
            this.SavePanel.Location = new System.Drawing.Point(16, 16);
            this.SavePanel.Name = "SavePanel";
            this.SavePanel.RowCount = 2;
            this.SavePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            this.SavePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 4F));
            this.SavePanel.Size = new System.Drawing.Size(359, 28);
            this.SavePanel.TabIndex = 17;
            // 
            // SaveList
            // 
            this.SaveList.Dock = DockStyle.Fill;
            this.SaveList.DrawMode = DrawMode.OwnerDrawVariable;
            this.SaveList.DropDownWidth = 359;
            this.SaveList.FormattingEnabled = true;
            this.SaveList.Location = new System.Drawing.Point(0, 0);
            this.SaveList.Margin = new Padding(0);
            this.SaveList.Name = "SaveList";
            this.SaveList.Size = new System.Drawing.Size(259, 24);
            this.SaveList.Sorted = true;
            this.SaveList.TabIndex = 17;
            this.SaveList.TextUpdate += new System.EventHandler(this.SaveList_TextUpdate);
            this.SaveList.SelectedValueChanged += new System.EventHandler(this.SaveListSelect);
            // 
            // HelmertDialog
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.CancelButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(388, 265);
            this.Controls.Add(this.SavePanel);
            this.Controls.Add(this.BottomPanel);
            this.Controls.Add(this.HelmertPanel);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.OKButton);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HelmertDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Helmert -koordinaatistomuunnos";
            this.HelmertPanel.ResumeLayout(false);
            this.HelmertPanel.PerformLayout();
            this.BottomPanel.ResumeLayout(false);
            this.SavePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
