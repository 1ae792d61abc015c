namespace mm
{
    partial class LevelingColorsControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LevelingColorsControl));
            this.ColorPanel = new System.Windows.Forms.TableLayoutPanel();
            this.ColoringDiffLabel = new System.Windows.Forms.Label();
            this.ColoringSelect = new mm.TextComboBox();
            this.ColoringHeightLabel = new System.Windows.Forms.Label();
            this.ColoringDiff34 = new System.Windows.Forms.TextBox();
            this.ColoringColorLabel = new System.Windows.Forms.Label();
            this.ColoringFit34 = new mm.ToolButton();
            this.ColoringFit04 = new mm.ToolButton();
            this.ColoringFit23 = new mm.ToolButton();
            this.ColoringDiff23 = new System.Windows.Forms.TextBox();
            this.ColoringFit12 = new mm.ToolButton();
            this.ColoringDiff12 = new System.Windows.Forms.TextBox();
            this.ColoringFit01 = new mm.ToolButton();
            this.HeightPick1 = new mm.ToolButton();
            this.HeightPick0 = new mm.ToolButton();
            this.ColoringOn1 = new mm.ToolButton();
            this.ColoringOn0 = new mm.ToolButton();
            this.ColoringColor1 = new mm.ColorComboBox();
            this.ColoringDiff01 = new System.Windows.Forms.TextBox();
            this.ColoringHeight0 = new System.Windows.Forms.TextBox();
            this.ColoringHeight1 = new System.Windows.Forms.TextBox();
            this.ColoringColor0 = new mm.ColorComboBox();
            this.ColoringOn2 = new mm.ToolButton();
            this.ColoringColor2 = new mm.ColorComboBox();
            this.ColoringHeight2 = new System.Windows.Forms.TextBox();
            this.HeightPick2 = new mm.ToolButton();
            this.ColoringColor3 = new mm.ColorComboBox();
            this.ColoringOn3 = new mm.ToolButton();
            this.ColoringHeight3 = new System.Windows.Forms.TextBox();
            this.HeightPick3 = new mm.ToolButton();
            this.ColoringOn4 = new mm.ToolButton();
            this.ColoringColor4 = new mm.ColorComboBox();
            this.ColoringHeight4 = new System.Windows.Forms.TextBox();
            this.HeightPick4 = new mm.ToolButton();
            this.ColorPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ColorPanel
            // 
            this.ColorPanel.ColumnCount = 11;
            this.ColorPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.ColorPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.ColorPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.ColorPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.ColorPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 93F));
            this.ColorPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.ColorPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.ColorPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.ColorPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.ColorPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.ColorPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.ColorPanel.Controls.Add(this.ColoringDiffLabel, 8, 0);
            this.ColorPanel.Controls.Add(this.ColoringSelect, 2, 20);
            this.ColorPanel.Controls.Add(this.ColoringHeightLabel, 4, 0);
            this.ColorPanel.Controls.Add(this.ColoringDiff34, 8, 15);
            this.ColorPanel.Controls.Add(this.ColoringColorLabel, 2, 0);
            this.ColorPanel.Controls.Add(this.ColoringFit34, 10, 15);
            this.ColorPanel.Controls.Add(this.ColoringFit04, 4, 20);
            this.ColorPanel.Controls.Add(this.ColoringFit23, 10, 11);
            this.ColorPanel.Controls.Add(this.ColoringDiff23, 8, 11);
            this.ColorPanel.Controls.Add(this.ColoringFit12, 10, 7);
            this.ColorPanel.Controls.Add(this.ColoringDiff12, 8, 7);
            this.ColorPanel.Controls.Add(this.ColoringFit01, 10, 3);
            this.ColorPanel.Controls.Add(this.HeightPick1, 6, 5);
            this.ColorPanel.Controls.Add(this.HeightPick0, 6, 2);
            this.ColorPanel.Controls.Add(this.ColoringOn1, 0, 5);
            this.ColorPanel.Controls.Add(this.ColoringOn0, 0, 2);
            this.ColorPanel.Controls.Add(this.ColoringColor1, 2, 5);
            this.ColorPanel.Controls.Add(this.ColoringDiff01, 8, 3);
            this.ColorPanel.Controls.Add(this.ColoringHeight0, 4, 2);
            this.ColorPanel.Controls.Add(this.ColoringHeight1, 4, 5);
            this.ColorPanel.Controls.Add(this.ColoringColor0, 2, 2);
            this.ColorPanel.Controls.Add(this.ColoringOn2, 0, 9);
            this.ColorPanel.Controls.Add(this.ColoringColor2, 2, 9);
            this.ColorPanel.Controls.Add(this.ColoringHeight2, 4, 9);
            this.ColorPanel.Controls.Add(this.HeightPick2, 6, 9);
            this.ColorPanel.Controls.Add(this.ColoringColor3, 2, 13);
            this.ColorPanel.Controls.Add(this.ColoringOn3, 0, 13);
            this.ColorPanel.Controls.Add(this.ColoringHeight3, 4, 13);
            this.ColorPanel.Controls.Add(this.HeightPick3, 6, 13);
            this.ColorPanel.Controls.Add(this.ColoringOn4, 0, 17);
            this.ColorPanel.Controls.Add(this.ColoringColor4, 2, 17);
            this.ColorPanel.Controls.Add(this.ColoringHeight4, 4, 17);
            this.ColorPanel.Controls.Add(this.HeightPick4, 6, 17);
            this.ColorPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ColorPanel.Location = new System.Drawing.Point(0, 0);
            this.ColorPanel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ColorPanel.Name = "ColorPanel";
            this.ColorPanel.RowCount = 21;
            this.ColorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.ColorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.ColorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.ColorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.ColorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.ColorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.ColorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.ColorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.ColorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.ColorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.ColorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.ColorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.ColorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.ColorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.ColorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.ColorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.ColorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.ColorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.ColorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.ColorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.ColorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.ColorPanel.Size = new System.Drawing.Size(301, 184);
            this.ColorPanel.TabIndex = 38;
            // 
            // ColoringDiffLabel
            // 
            this.ColoringDiffLabel.AutoSize = true;
            this.ColoringDiffLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringDiffLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ColoringDiffLabel.Location = new System.Drawing.Point(213, 0);
            this.ColoringDiffLabel.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringDiffLabel.Name = "ColoringDiffLabel";
            this.ColoringDiffLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.ColoringDiffLabel.Size = new System.Drawing.Size(60, 23);
            this.ColoringDiffLabel.TabIndex = 43;
            this.ColoringDiffLabel.Text = "Ero (mm)";
            this.ColoringDiffLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ColoringSelect
            // 
            this.ColoringSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColoringSelect.FormattingEnabled = true;
            this.ColoringSelect.Items.AddRange(new object[] {
            "Oletus",
            "Perusvärit",
            "Harmaasävyt",
            "Liukuväri",
            "Käänteiset"});
            this.ColoringSelect.Location = new System.Drawing.Point(24, 156);
            this.ColoringSelect.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringSelect.Name = "ColoringSelect";
            this.ColoringSelect.Size = new System.Drawing.Size(70, 23);
            this.ColoringSelect.TabIndex = 48;
            this.ColoringSelect.SelectedIndexChanged += new System.EventHandler(this.ColoringSelect_SelectedIndexChanged);
            // 
            // ColoringHeightLabel
            // 
            this.ColoringHeightLabel.AutoSize = true;
            this.ColoringHeightLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringHeightLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ColoringHeightLabel.Location = new System.Drawing.Point(95, 0);
            this.ColoringHeightLabel.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringHeightLabel.Name = "ColoringHeightLabel";
            this.ColoringHeightLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.ColoringHeightLabel.Size = new System.Drawing.Size(93, 23);
            this.ColoringHeightLabel.TabIndex = 42;
            this.ColoringHeightLabel.Text = "Korko (m)";
            this.ColoringHeightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ColoringDiff34
            // 
            this.ColoringDiff34.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringDiff34.Location = new System.Drawing.Point(213, 117);
            this.ColoringDiff34.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringDiff34.MinimumSize = new System.Drawing.Size(4, 21);
            this.ColoringDiff34.Name = "ColoringDiff34";
            this.ColorPanel.SetRowSpan(this.ColoringDiff34, 3);
            this.ColoringDiff34.Size = new System.Drawing.Size(60, 23);
            this.ColoringDiff34.TabIndex = 33;
            this.ColoringDiff34.WordWrap = false;
            this.ColoringDiff34.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Value_KeyDown);
            this.ColoringDiff34.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Value_PreviewKeyDown);
            this.ColoringDiff34.Validating += new System.ComponentModel.CancelEventHandler(this.Value_Validating);
            // 
            // ColoringColorLabel
            // 
            this.ColoringColorLabel.AutoSize = true;
            this.ColoringColorLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringColorLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ColoringColorLabel.Location = new System.Drawing.Point(24, 0);
            this.ColoringColorLabel.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringColorLabel.Name = "ColoringColorLabel";
            this.ColoringColorLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.ColoringColorLabel.Size = new System.Drawing.Size(70, 23);
            this.ColoringColorLabel.TabIndex = 41;
            this.ColoringColorLabel.Text = "Väri";
            this.ColoringColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ColoringFit34
            // 
            this.ColoringFit34.Appearance = System.Windows.Forms.Appearance.Button;
            this.ColoringFit34.AutoCheck = false;
            this.ColoringFit34.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringFit34.FlatAppearance.BorderSize = 0;
            this.ColoringFit34.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ColoringFit34.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ColoringFit34.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.ColoringFit34.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ColoringFit34.Image = ((System.Drawing.Image)(resources.GetObject("ColoringFit34.Image")));
            this.ColoringFit34.Location = new System.Drawing.Point(274, 117);
            this.ColoringFit34.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringFit34.Name = "ColoringFit34";
            this.ColoringFit34.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.ColorPanel.SetRowSpan(this.ColoringFit34, 3);
            this.ColoringFit34.Size = new System.Drawing.Size(27, 23);
            this.ColoringFit34.TabIndex = 45;
            this.ColoringFit34.TabStop = false;
            this.ColoringFit34.Click += new System.EventHandler(this.ColoringFit_Click);
            // 
            // ColoringFit04
            // 
            this.ColoringFit04.Appearance = System.Windows.Forms.Appearance.Button;
            this.ColoringFit04.AutoCheck = false;
            this.ColoringFit04.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringFit04.FlatAppearance.BorderSize = 0;
            this.ColoringFit04.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ColoringFit04.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ColoringFit04.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.ColoringFit04.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ColoringFit04.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ColoringFit04.Image = ((System.Drawing.Image)(resources.GetObject("ColoringFit04.Image")));
            this.ColoringFit04.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ColoringFit04.Location = new System.Drawing.Point(95, 156);
            this.ColoringFit04.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringFit04.Name = "ColoringFit04";
            this.ColoringFit04.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.ColoringFit04.Size = new System.Drawing.Size(93, 28);
            this.ColoringFit04.TabIndex = 46;
            this.ColoringFit04.TabStop = false;
            this.ColoringFit04.Text = "      Sovita";
            this.ColoringFit04.Click += new System.EventHandler(this.ColoringFit_Click);
            // 
            // ColoringFit23
            // 
            this.ColoringFit23.Appearance = System.Windows.Forms.Appearance.Button;
            this.ColoringFit23.AutoCheck = false;
            this.ColoringFit23.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringFit23.FlatAppearance.BorderSize = 0;
            this.ColoringFit23.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ColoringFit23.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ColoringFit23.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.ColoringFit23.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ColoringFit23.Image = ((System.Drawing.Image)(resources.GetObject("ColoringFit23.Image")));
            this.ColoringFit23.Location = new System.Drawing.Point(274, 91);
            this.ColoringFit23.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringFit23.Name = "ColoringFit23";
            this.ColoringFit23.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.ColorPanel.SetRowSpan(this.ColoringFit23, 3);
            this.ColoringFit23.Size = new System.Drawing.Size(27, 23);
            this.ColoringFit23.TabIndex = 44;
            this.ColoringFit23.TabStop = false;
            this.ColoringFit23.Click += new System.EventHandler(this.ColoringFit_Click);
            // 
            // ColoringDiff23
            // 
            this.ColoringDiff23.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringDiff23.Location = new System.Drawing.Point(213, 91);
            this.ColoringDiff23.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringDiff23.MinimumSize = new System.Drawing.Size(4, 21);
            this.ColoringDiff23.Name = "ColoringDiff23";
            this.ColorPanel.SetRowSpan(this.ColoringDiff23, 3);
            this.ColoringDiff23.Size = new System.Drawing.Size(60, 23);
            this.ColoringDiff23.TabIndex = 32;
            this.ColoringDiff23.WordWrap = false;
            this.ColoringDiff23.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Value_KeyDown);
            this.ColoringDiff23.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Value_PreviewKeyDown);
            this.ColoringDiff23.Validating += new System.ComponentModel.CancelEventHandler(this.Value_Validating);
            // 
            // ColoringFit12
            // 
            this.ColoringFit12.Appearance = System.Windows.Forms.Appearance.Button;
            this.ColoringFit12.AutoCheck = false;
            this.ColoringFit12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringFit12.FlatAppearance.BorderSize = 0;
            this.ColoringFit12.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ColoringFit12.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ColoringFit12.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.ColoringFit12.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ColoringFit12.Image = ((System.Drawing.Image)(resources.GetObject("ColoringFit12.Image")));
            this.ColoringFit12.Location = new System.Drawing.Point(274, 65);
            this.ColoringFit12.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringFit12.Name = "ColoringFit12";
            this.ColoringFit12.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.ColorPanel.SetRowSpan(this.ColoringFit12, 3);
            this.ColoringFit12.Size = new System.Drawing.Size(27, 23);
            this.ColoringFit12.TabIndex = 43;
            this.ColoringFit12.TabStop = false;
            this.ColoringFit12.Click += new System.EventHandler(this.ColoringFit_Click);
            // 
            // ColoringDiff12
            // 
            this.ColoringDiff12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringDiff12.Location = new System.Drawing.Point(213, 65);
            this.ColoringDiff12.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringDiff12.MinimumSize = new System.Drawing.Size(4, 21);
            this.ColoringDiff12.Name = "ColoringDiff12";
            this.ColorPanel.SetRowSpan(this.ColoringDiff12, 3);
            this.ColoringDiff12.Size = new System.Drawing.Size(60, 23);
            this.ColoringDiff12.TabIndex = 31;
            this.ColoringDiff12.WordWrap = false;
            this.ColoringDiff12.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Value_KeyDown);
            this.ColoringDiff12.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Value_PreviewKeyDown);
            this.ColoringDiff12.Validating += new System.ComponentModel.CancelEventHandler(this.Value_Validating);
            // 
            // ColoringFit01
            // 
            this.ColoringFit01.Appearance = System.Windows.Forms.Appearance.Button;
            this.ColoringFit01.AutoCheck = false;
            this.ColoringFit01.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringFit01.FlatAppearance.BorderSize = 0;
            this.ColoringFit01.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ColoringFit01.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ColoringFit01.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.ColoringFit01.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ColoringFit01.Image = ((System.Drawing.Image)(resources.GetObject("ColoringFit01.Image")));
            this.ColoringFit01.Location = new System.Drawing.Point(274, 39);
            this.ColoringFit01.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringFit01.Name = "ColoringFit01";
            this.ColoringFit01.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.ColorPanel.SetRowSpan(this.ColoringFit01, 3);
            this.ColoringFit01.Size = new System.Drawing.Size(27, 23);
            this.ColoringFit01.TabIndex = 42;
            this.ColoringFit01.TabStop = false;
            this.ColoringFit01.Click += new System.EventHandler(this.ColoringFit_Click);
            // 
            // HeightPick1
            // 
            this.HeightPick1.Appearance = System.Windows.Forms.Appearance.Button;
            this.HeightPick1.AutoCheck = false;
            this.HeightPick1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HeightPick1.FlatAppearance.BorderSize = 0;
            this.HeightPick1.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.HeightPick1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.HeightPick1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.HeightPick1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.HeightPick1.Image = ((System.Drawing.Image)(resources.GetObject("HeightPick1.Image")));
            this.HeightPick1.Location = new System.Drawing.Point(189, 52);
            this.HeightPick1.Margin = new System.Windows.Forms.Padding(0);
            this.HeightPick1.Name = "HeightPick1";
            this.HeightPick1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.ColorPanel.SetRowSpan(this.HeightPick1, 3);
            this.HeightPick1.Size = new System.Drawing.Size(23, 23);
            this.HeightPick1.TabIndex = 41;
            this.HeightPick1.TabStop = false;
            this.HeightPick1.Click += new System.EventHandler(this.PickHeight_Click);
            // 
            // HeightPick0
            // 
            this.HeightPick0.Appearance = System.Windows.Forms.Appearance.Button;
            this.HeightPick0.AutoCheck = false;
            this.HeightPick0.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HeightPick0.FlatAppearance.BorderSize = 0;
            this.HeightPick0.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.HeightPick0.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.HeightPick0.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.HeightPick0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.HeightPick0.Image = ((System.Drawing.Image)(resources.GetObject("HeightPick0.Image")));
            this.HeightPick0.Location = new System.Drawing.Point(189, 26);
            this.HeightPick0.Margin = new System.Windows.Forms.Padding(0);
            this.HeightPick0.Name = "HeightPick0";
            this.HeightPick0.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.ColorPanel.SetRowSpan(this.HeightPick0, 2);
            this.HeightPick0.Size = new System.Drawing.Size(23, 23);
            this.HeightPick0.TabIndex = 40;
            this.HeightPick0.TabStop = false;
            this.HeightPick0.Click += new System.EventHandler(this.PickHeight_Click);
            // 
            // ColoringOn1
            // 
            this.ColoringOn1.Appearance = System.Windows.Forms.Appearance.Button;
            this.ColoringOn1.AutoCheck = false;
            this.ColoringOn1.Checked = true;
            this.ColoringOn1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ColoringOn1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringOn1.FlatAppearance.BorderSize = 0;
            this.ColoringOn1.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ColoringOn1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ColoringOn1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.ColoringOn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ColoringOn1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ColoringOn1.Image = global::mm.Properties.Resources.Visible;
            this.ColoringOn1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ColoringOn1.Location = new System.Drawing.Point(0, 52);
            this.ColoringOn1.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringOn1.Name = "ColoringOn1";
            this.ColorPanel.SetRowSpan(this.ColoringOn1, 3);
            this.ColoringOn1.Size = new System.Drawing.Size(23, 23);
            this.ColoringOn1.TabIndex = 42;
            this.ColoringOn1.TabStop = false;
            this.ColoringOn1.Click += new System.EventHandler(this.ModifyButtons_Click);
            // 
            // ColoringOn0
            // 
            this.ColoringOn0.Appearance = System.Windows.Forms.Appearance.Button;
            this.ColoringOn0.AutoCheck = false;
            this.ColoringOn0.Checked = true;
            this.ColoringOn0.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ColoringOn0.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringOn0.FlatAppearance.BorderSize = 0;
            this.ColoringOn0.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ColoringOn0.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ColoringOn0.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.ColoringOn0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ColoringOn0.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ColoringOn0.Image = global::mm.Properties.Resources.Visible;
            this.ColoringOn0.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ColoringOn0.Location = new System.Drawing.Point(0, 26);
            this.ColoringOn0.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringOn0.Name = "ColoringOn0";
            this.ColorPanel.SetRowSpan(this.ColoringOn0, 2);
            this.ColoringOn0.Size = new System.Drawing.Size(23, 23);
            this.ColoringOn0.TabIndex = 41;
            this.ColoringOn0.TabStop = false;
            this.ColoringOn0.Click += new System.EventHandler(this.ModifyButtons_Click);
            // 
            // ColoringColor1
            // 
            this.ColoringColor1.Color = null;
            this.ColoringColor1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringColor1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.ColoringColor1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColoringColor1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ColoringColor1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ColoringColor1.IntegralHeight = false;
            this.ColoringColor1.Location = new System.Drawing.Point(24, 52);
            this.ColoringColor1.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringColor1.MaxDropDownItems = 10;
            this.ColoringColor1.Name = "ColoringColor1";
            this.ColorPanel.SetRowSpan(this.ColoringColor1, 3);
            this.ColoringColor1.Size = new System.Drawing.Size(70, 24);
            this.ColoringColor1.TabIndex = 41;
            this.ColoringColor1.TabStop = false;
            // 
            // ColoringDiff01
            // 
            this.ColoringDiff01.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringDiff01.Location = new System.Drawing.Point(213, 39);
            this.ColoringDiff01.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringDiff01.MinimumSize = new System.Drawing.Size(4, 21);
            this.ColoringDiff01.Name = "ColoringDiff01";
            this.ColorPanel.SetRowSpan(this.ColoringDiff01, 3);
            this.ColoringDiff01.Size = new System.Drawing.Size(60, 23);
            this.ColoringDiff01.TabIndex = 30;
            this.ColoringDiff01.WordWrap = false;
            this.ColoringDiff01.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Value_KeyDown);
            this.ColoringDiff01.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Value_PreviewKeyDown);
            this.ColoringDiff01.Validating += new System.ComponentModel.CancelEventHandler(this.Value_Validating);
            // 
            // ColoringHeight0
            // 
            this.ColoringHeight0.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringHeight0.Location = new System.Drawing.Point(95, 26);
            this.ColoringHeight0.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringHeight0.MinimumSize = new System.Drawing.Size(4, 21);
            this.ColoringHeight0.Name = "ColoringHeight0";
            this.ColorPanel.SetRowSpan(this.ColoringHeight0, 2);
            this.ColoringHeight0.Size = new System.Drawing.Size(93, 23);
            this.ColoringHeight0.TabIndex = 25;
            this.ColoringHeight0.WordWrap = false;
            this.ColoringHeight0.Enter += new System.EventHandler(this.ColoringHeight_Enter);
            this.ColoringHeight0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Value_KeyDown);
            this.ColoringHeight0.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Value_PreviewKeyDown);
            this.ColoringHeight0.Validating += new System.ComponentModel.CancelEventHandler(this.Value_Validating);
            // 
            // ColoringHeight1
            // 
            this.ColoringHeight1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringHeight1.Location = new System.Drawing.Point(95, 52);
            this.ColoringHeight1.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringHeight1.MinimumSize = new System.Drawing.Size(4, 21);
            this.ColoringHeight1.Name = "ColoringHeight1";
            this.ColorPanel.SetRowSpan(this.ColoringHeight1, 3);
            this.ColoringHeight1.Size = new System.Drawing.Size(93, 23);
            this.ColoringHeight1.TabIndex = 26;
            this.ColoringHeight1.WordWrap = false;
            this.ColoringHeight1.Enter += new System.EventHandler(this.ColoringHeight_Enter);
            this.ColoringHeight1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Value_KeyDown);
            this.ColoringHeight1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Value_PreviewKeyDown);
            this.ColoringHeight1.Validating += new System.ComponentModel.CancelEventHandler(this.Value_Validating);
            // 
            // ColoringColor0
            // 
            this.ColoringColor0.Color = null;
            this.ColoringColor0.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringColor0.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.ColoringColor0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColoringColor0.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ColoringColor0.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ColoringColor0.IntegralHeight = false;
            this.ColoringColor0.Location = new System.Drawing.Point(24, 26);
            this.ColoringColor0.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringColor0.MaxDropDownItems = 10;
            this.ColoringColor0.Name = "ColoringColor0";
            this.ColorPanel.SetRowSpan(this.ColoringColor0, 2);
            this.ColoringColor0.Size = new System.Drawing.Size(70, 24);
            this.ColoringColor0.TabIndex = 40;
            this.ColoringColor0.TabStop = false;
            // 
            // ColoringOn2
            // 
            this.ColoringOn2.Appearance = System.Windows.Forms.Appearance.Button;
            this.ColoringOn2.AutoCheck = false;
            this.ColoringOn2.Checked = true;
            this.ColoringOn2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ColoringOn2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringOn2.FlatAppearance.BorderSize = 0;
            this.ColoringOn2.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ColoringOn2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ColoringOn2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.ColoringOn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ColoringOn2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ColoringOn2.Image = global::mm.Properties.Resources.Visible;
            this.ColoringOn2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ColoringOn2.Location = new System.Drawing.Point(0, 78);
            this.ColoringOn2.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringOn2.Name = "ColoringOn2";
            this.ColorPanel.SetRowSpan(this.ColoringOn2, 3);
            this.ColoringOn2.Size = new System.Drawing.Size(23, 23);
            this.ColoringOn2.TabIndex = 42;
            this.ColoringOn2.TabStop = false;
            this.ColoringOn2.Click += new System.EventHandler(this.ModifyButtons_Click);
            // 
            // ColoringColor2
            // 
            this.ColoringColor2.Color = null;
            this.ColoringColor2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringColor2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.ColoringColor2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColoringColor2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ColoringColor2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ColoringColor2.IntegralHeight = false;
            this.ColoringColor2.Location = new System.Drawing.Point(24, 78);
            this.ColoringColor2.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringColor2.MaxDropDownItems = 10;
            this.ColoringColor2.Name = "ColoringColor2";
            this.ColorPanel.SetRowSpan(this.ColoringColor2, 3);
            this.ColoringColor2.Size = new System.Drawing.Size(70, 24);
            this.ColoringColor2.TabIndex = 41;
            this.ColoringColor2.TabStop = false;
            // 
            // ColoringHeight2
            // 
            this.ColoringHeight2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringHeight2.Location = new System.Drawing.Point(95, 78);
            this.ColoringHeight2.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringHeight2.MinimumSize = new System.Drawing.Size(4, 21);
            this.ColoringHeight2.Name = "ColoringHeight2";
            this.ColorPanel.SetRowSpan(this.ColoringHeight2, 3);
            this.ColoringHeight2.Size = new System.Drawing.Size(93, 23);
            this.ColoringHeight2.TabIndex = 27;
            this.ColoringHeight2.WordWrap = false;
            this.ColoringHeight2.Enter += new System.EventHandler(this.ColoringHeight_Enter);
            this.ColoringHeight2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Value_KeyDown);
            this.ColoringHeight2.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Value_PreviewKeyDown);
            this.ColoringHeight2.Validating += new System.ComponentModel.CancelEventHandler(this.Value_Validating);
            // 
            // HeightPick2
            // 
            this.HeightPick2.Appearance = System.Windows.Forms.Appearance.Button;
            this.HeightPick2.AutoCheck = false;
            this.HeightPick2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HeightPick2.FlatAppearance.BorderSize = 0;
            this.HeightPick2.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.HeightPick2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.HeightPick2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.HeightPick2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.HeightPick2.Image = ((System.Drawing.Image)(resources.GetObject("HeightPick2.Image")));
            this.HeightPick2.Location = new System.Drawing.Point(189, 78);
            this.HeightPick2.Margin = new System.Windows.Forms.Padding(0);
            this.HeightPick2.Name = "HeightPick2";
            this.HeightPick2.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.ColorPanel.SetRowSpan(this.HeightPick2, 3);
            this.HeightPick2.Size = new System.Drawing.Size(23, 23);
            this.HeightPick2.TabIndex = 41;
            this.HeightPick2.TabStop = false;
            this.HeightPick2.Click += new System.EventHandler(this.PickHeight_Click);
            // 
            // ColoringColor3
            // 
            this.ColoringColor3.Color = null;
            this.ColoringColor3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringColor3.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.ColoringColor3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColoringColor3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ColoringColor3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ColoringColor3.IntegralHeight = false;
            this.ColoringColor3.Location = new System.Drawing.Point(24, 104);
            this.ColoringColor3.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringColor3.MaxDropDownItems = 10;
            this.ColoringColor3.Name = "ColoringColor3";
            this.ColorPanel.SetRowSpan(this.ColoringColor3, 3);
            this.ColoringColor3.Size = new System.Drawing.Size(70, 24);
            this.ColoringColor3.TabIndex = 41;
            this.ColoringColor3.TabStop = false;
            // 
            // ColoringOn3
            // 
            this.ColoringOn3.Appearance = System.Windows.Forms.Appearance.Button;
            this.ColoringOn3.AutoCheck = false;
            this.ColoringOn3.Checked = true;
            this.ColoringOn3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ColoringOn3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringOn3.FlatAppearance.BorderSize = 0;
            this.ColoringOn3.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ColoringOn3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ColoringOn3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.ColoringOn3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ColoringOn3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ColoringOn3.Image = global::mm.Properties.Resources.Visible;
            this.ColoringOn3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ColoringOn3.Location = new System.Drawing.Point(0, 104);
            this.ColoringOn3.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringOn3.Name = "ColoringOn3";
            this.ColorPanel.SetRowSpan(this.ColoringOn3, 3);
            this.ColoringOn3.Size = new System.Drawing.Size(23, 23);
            this.ColoringOn3.TabIndex = 42;
            this.ColoringOn3.TabStop = false;
            this.ColoringOn3.Click += new System.EventHandler(this.ModifyButtons_Click);
            // 
            // ColoringHeight3
            // 
            this.ColoringHeight3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringHeight3.Location = new System.Drawing.Point(95, 104);
            this.ColoringHeight3.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringHeight3.MinimumSize = new System.Drawing.Size(4, 21);
            this.ColoringHeight3.Name = "ColoringHeight3";
            this.ColorPanel.SetRowSpan(this.ColoringHeight3, 3);
            this.ColoringHeight3.Size = new System.Drawing.Size(93, 23);
            this.ColoringHeight3.TabIndex = 28;
            this.ColoringHeight3.WordWrap = false;
            this.ColoringHeight3.Enter += new System.EventHandler(this.ColoringHeight_Enter);
            this.ColoringHeight3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Value_KeyDown);
            this.ColoringHeight3.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Value_PreviewKeyDown);
            this.ColoringHeight3.Validating += new System.ComponentModel.CancelEventHandler(this.Value_Validating);
            // 
            // HeightPick3
            // 
            this.HeightPick3.Appearance = System.Windows.Forms.Appearance.Button;
            this.HeightPick3.AutoCheck = false;
            this.HeightPick3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HeightPick3.FlatAppearance.BorderSize = 0;
            this.HeightPick3.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.HeightPick3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.HeightPick3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.HeightPick3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.HeightPick3.Image = ((System.Drawing.Image)(resources.GetObject("HeightPick3.Image")));
            this.HeightPick3.Location = new System.Drawing.Point(189, 104);
            this.HeightPick3.Margin = new System.Windows.Forms.Padding(0);
            this.HeightPick3.Name = "HeightPick3";
            this.HeightPick3.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.ColorPanel.SetRowSpan(this.HeightPick3, 3);
            this.HeightPick3.Size = new System.Drawing.Size(23, 23);
            this.HeightPick3.TabIndex = 41;
            this.HeightPick3.TabStop = false;
            this.HeightPick3.Click += new System.EventHandler(this.PickHeight_Click);
            // 
            // ColoringOn4
            // 
            this.ColoringOn4.Appearance = System.Windows.Forms.Appearance.Button;
            this.ColoringOn4.AutoCheck = false;
            this.ColoringOn4.Checked = true;
            this.ColoringOn4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ColoringOn4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringOn4.FlatAppearance.BorderSize = 0;
            this.ColoringOn4.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ColoringOn4.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ColoringOn4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.ColoringOn4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ColoringOn4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ColoringOn4.Image = global::mm.Properties.Resources.Visible;
            this.ColoringOn4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ColoringOn4.Location = new System.Drawing.Point(0, 130);
            this.ColoringOn4.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringOn4.Name = "ColoringOn4";
            this.ColorPanel.SetRowSpan(this.ColoringOn4, 2);
            this.ColoringOn4.Size = new System.Drawing.Size(23, 23);
            this.ColoringOn4.TabIndex = 42;
            this.ColoringOn4.TabStop = false;
            this.ColoringOn4.Click += new System.EventHandler(this.ModifyButtons_Click);
            // 
            // ColoringColor4
            // 
            this.ColoringColor4.Color = null;
            this.ColoringColor4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringColor4.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.ColoringColor4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColoringColor4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ColoringColor4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ColoringColor4.IntegralHeight = false;
            this.ColoringColor4.Location = new System.Drawing.Point(24, 130);
            this.ColoringColor4.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringColor4.MaxDropDownItems = 10;
            this.ColoringColor4.Name = "ColoringColor4";
            this.ColorPanel.SetRowSpan(this.ColoringColor4, 2);
            this.ColoringColor4.Size = new System.Drawing.Size(70, 24);
            this.ColoringColor4.TabIndex = 41;
            this.ColoringColor4.TabStop = false;
            // 
            // ColoringHeight4
            // 
            this.ColoringHeight4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColoringHeight4.Location = new System.Drawing.Point(95, 130);
            this.ColoringHeight4.Margin = new System.Windows.Forms.Padding(0);
            this.ColoringHeight4.MinimumSize = new System.Drawing.Size(4, 21);
            this.ColoringHeight4.Name = "ColoringHeight4";
            this.ColorPanel.SetRowSpan(this.ColoringHeight4, 2);
            this.ColoringHeight4.Size = new System.Drawing.Size(93, 23);
            this.ColoringHeight4.TabIndex = 29;
            this.ColoringHeight4.WordWrap = false;
            this.ColoringHeight4.Enter += new System.EventHandler(this.ColoringHeight_Enter);
            this.ColoringHeight4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Value_KeyDown);
            this.ColoringHeight4.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Value_PreviewKeyDown);
            this.ColoringHeight4.Validating += new System.ComponentModel.CancelEventHandler(this.Value_Validating);
            // 
            // HeightPick4
            // 
            this.HeightPick4.Appearance = System.Windows.Forms.Appearance.Button;
            this.HeightPick4.AutoCheck = false;
            this.HeightPick4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HeightPick4.FlatAppearance.BorderSize = 0;
            this.HeightPick4.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.HeightPick4.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.HeightPick4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.HeightPick4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.HeightPick4.Image = ((System.Drawing.Image)(resources.GetObject("HeightPick4.Image")));
            this.HeightPick4.Location = new System.Drawing.Point(189, 130);
            this.HeightPick4.Margin = new System.Windows.Forms.Padding(0);
            this.HeightPick4.Name = "HeightPick4";
            this.HeightPick4.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.ColorPanel.SetRowSpan(this.HeightPick4, 2);
            this.HeightPick4.Size = new System.Drawing.Size(23, 23);
            this.HeightPick4.TabIndex = 41;
            this.HeightPick4.TabStop = false;
            this.HeightPick4.Click += new System.EventHandler(this.PickHeight_Click);
            // 
            // LevelingColorsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ColorPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "LevelingColorsControl";
            this.Size = new System.Drawing.Size(301, 184);
            this.ColorPanel.ResumeLayout(false);
            this.ColorPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel ColorPanel;
        private System.Windows.Forms.Label ColoringDiffLabel;
        private TextComboBox ColoringSelect;
        private System.Windows.Forms.Label ColoringHeightLabel;
        private System.Windows.Forms.TextBox ColoringDiff34;
        private System.Windows.Forms.Label ColoringColorLabel;
        private ToolButton ColoringFit34;
        private ToolButton ColoringFit04;
        private ToolButton ColoringFit23;
        private System.Windows.Forms.TextBox ColoringDiff23;
        private ToolButton ColoringFit12;
        private System.Windows.Forms.TextBox ColoringDiff12;
        private ToolButton ColoringFit01;
        private ToolButton HeightPick1;
        private ToolButton HeightPick0;
        private ToolButton ColoringOn1;
        private ToolButton ColoringOn0;
        private ColorComboBox ColoringColor1;
        private System.Windows.Forms.TextBox ColoringDiff01;
        private System.Windows.Forms.TextBox ColoringHeight0;
        private System.Windows.Forms.TextBox ColoringHeight1;
        private ColorComboBox ColoringColor0;
        private ToolButton ColoringOn2;
        private ColorComboBox ColoringColor2;
        private System.Windows.Forms.TextBox ColoringHeight2;
        private ToolButton HeightPick2;
        private ColorComboBox ColoringColor3;
        private ToolButton ColoringOn3;
        private System.Windows.Forms.TextBox ColoringHeight3;
        private ToolButton HeightPick3;
        private ToolButton ColoringOn4;
        private ColorComboBox ColoringColor4;
        private System.Windows.Forms.TextBox ColoringHeight4;
        private ToolButton HeightPick4;
    }
}
