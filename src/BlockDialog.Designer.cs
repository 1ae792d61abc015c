namespace mm
 {
  partial class BlockDialog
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

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.InheritanceDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
    [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
    private void InitializeComponent()
     {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BlockDialog));
      System.Windows.Forms.GroupBox PreviewGroup;
      this.BlockPreview = new System.Windows.Forms.PictureBox();
      System.Windows.Forms.GroupBox LayerGroup;
      this.BlockPath = new System.Windows.Forms.TextBox();
      this.BlockBind = new mm.ToolButton();
      this.BlockInserts = new System.Windows.Forms.TextBox();
      this.BlockSelect = new mm.ToolButton();
      this.NameLabel = new System.Windows.Forms.Label();
      this.PathLabel = new System.Windows.Forms.Label();
      this.BlockName = new System.Windows.Forms.TextBox();
      this.InsertLabel = new System.Windows.Forms.Label();
      this.CloseButton = new System.Windows.Forms.Button();
      this.OKButton = new System.Windows.Forms.Button();
      this.Images = new System.Windows.Forms.ImageList(this.components);
      this.BlockList = new System.Windows.Forms.ListView();
      this.ListColumn = new System.Windows.Forms.ColumnHeader();
      this.BlockDelete = new mm.ToolButton();
      this.BlockAdd = new mm.ToolButton();
      this.ListXrefs = new mm.ToolButton();
      this.ListBlocks = new mm.ToolButton();
      this.SelectInvert = new mm.ToolButton();
      this.SelectAll = new mm.ToolButton();
      this.LayerPanel = new System.Windows.Forms.TableLayoutPanel();
      this.BottomPanel = new System.Windows.Forms.TableLayoutPanel();
      PreviewGroup = new System.Windows.Forms.GroupBox();
      LayerGroup = new System.Windows.Forms.GroupBox();
      PreviewGroup.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.BlockPreview)).BeginInit();
      LayerGroup.SuspendLayout();
      this.LayerPanel.SuspendLayout();
      this.BottomPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // PreviewGroup
      // 
      PreviewGroup.Controls.Add(this.BlockPreview);
      PreviewGroup.ForeColor = System.Drawing.SystemColors.GrayText;
      PreviewGroup.Location = new System.Drawing.Point(397, 121);
      PreviewGroup.Margin = new System.Windows.Forms.Padding(0);
      PreviewGroup.Name = "PreviewGroup";
      PreviewGroup.Padding = new System.Windows.Forms.Padding(0);
      PreviewGroup.Size = new System.Drawing.Size(252, 195);
      PreviewGroup.TabIndex = 115;
      PreviewGroup.TabStop = false;
      PreviewGroup.Text = "Esikatselu";
      // 
      // BlockPreview
      // 
      this.BlockPreview.BackColor = System.Drawing.Color.Black;
      this.BlockPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.BlockPreview.Location = new System.Drawing.Point(9, 20);
      this.BlockPreview.Name = "BlockPreview";
      this.BlockPreview.Size = new System.Drawing.Size(234, 165);
      this.BlockPreview.TabIndex = 2;
      this.BlockPreview.TabStop = false;
      // 
      // LayerGroup
      // 
      LayerGroup.Controls.Add(this.LayerPanel);
      LayerGroup.ForeColor = System.Drawing.SystemColors.GrayText;
      LayerGroup.Location = new System.Drawing.Point(397, 13);
      LayerGroup.Margin = new System.Windows.Forms.Padding(0);
      LayerGroup.Name = "LayerGroup";
      LayerGroup.Padding = new System.Windows.Forms.Padding(0);
      LayerGroup.Size = new System.Drawing.Size(252, 101);
      LayerGroup.TabIndex = 109;
      LayerGroup.TabStop = false;
      LayerGroup.Text = "Ominaisuudet";
      // 
      // BlockPath
      // 
      this.LayerPanel.SetColumnSpan(this.BlockPath, 5);
      this.BlockPath.Dock = System.Windows.Forms.DockStyle.Fill;
      this.BlockPath.ForeColor = System.Drawing.SystemColors.WindowText;
      this.BlockPath.Location = new System.Drawing.Point(45, 48);
      this.BlockPath.Margin = new System.Windows.Forms.Padding(0);
      this.BlockPath.MinimumSize = new System.Drawing.Size(4, 21);
      this.BlockPath.Name = "BlockPath";
      this.BlockPath.ReadOnly = true;
      this.BlockPath.Size = new System.Drawing.Size(190, 23);
      this.BlockPath.TabIndex = 14;
      this.BlockPath.WordWrap = false;
      // 
      // BlockBind
      // 
      this.BlockBind.Appearance = System.Windows.Forms.Appearance.Button;
      this.BlockBind.AutoCheck = false;
      this.BlockBind.Dock = System.Windows.Forms.DockStyle.Fill;
      this.BlockBind.FlatAppearance.BorderSize = 0;
      this.BlockBind.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.BlockBind.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.BlockBind.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
      this.BlockBind.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.BlockBind.ForeColor = System.Drawing.SystemColors.ControlText;
      this.BlockBind.Location = new System.Drawing.Point(180, 24);
      this.BlockBind.Margin = new System.Windows.Forms.Padding(0);
      this.BlockBind.Name = "BlockBind";
      this.BlockBind.Size = new System.Drawing.Size(55, 23);
      this.BlockBind.TabIndex = 13;
      this.BlockBind.TabStop = false;
      this.BlockBind.Text = "Yhdistä";
      this.BlockBind.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.BlockBind.Click += new System.EventHandler(this.BlockBind_Click);
      // 
      // BlockInserts
      // 
      this.BlockInserts.Dock = System.Windows.Forms.DockStyle.Fill;
      this.BlockInserts.ForeColor = System.Drawing.SystemColors.WindowText;
      this.BlockInserts.Location = new System.Drawing.Point(45, 24);
      this.BlockInserts.Margin = new System.Windows.Forms.Padding(0);
      this.BlockInserts.MinimumSize = new System.Drawing.Size(4, 21);
      this.BlockInserts.Name = "BlockInserts";
      this.BlockInserts.ReadOnly = true;
      this.BlockInserts.Size = new System.Drawing.Size(70, 23);
      this.BlockInserts.TabIndex = 11;
      this.BlockInserts.WordWrap = false;
      // 
      // BlockSelect
      // 
      this.BlockSelect.Appearance = System.Windows.Forms.Appearance.Button;
      this.BlockSelect.AutoCheck = false;
      this.BlockSelect.Dock = System.Windows.Forms.DockStyle.Fill;
      this.BlockSelect.FlatAppearance.BorderSize = 0;
      this.BlockSelect.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.BlockSelect.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.BlockSelect.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
      this.BlockSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.BlockSelect.ForeColor = System.Drawing.SystemColors.ControlText;
      this.BlockSelect.Image = ((System.Drawing.Image)(resources.GetObject("BlockSelect.Image")));
      this.BlockSelect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.BlockSelect.Location = new System.Drawing.Point(116, 24);
      this.BlockSelect.Margin = new System.Windows.Forms.Padding(0);
      this.BlockSelect.Name = "BlockSelect";
      this.BlockSelect.Size = new System.Drawing.Size(63, 23);
      this.BlockSelect.TabIndex = 12;
      this.BlockSelect.TabStop = false;
      this.BlockSelect.Text = "Valitse";
      this.BlockSelect.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.BlockSelect.Click += new System.EventHandler(this.BlockSelect_Click);
      // 
      // NameLabel
      // 
      this.NameLabel.AutoSize = true;
      this.NameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.NameLabel.ForeColor = System.Drawing.SystemColors.GrayText;
      this.NameLabel.Location = new System.Drawing.Point(0, 0);
      this.NameLabel.Margin = new System.Windows.Forms.Padding(0);
      this.NameLabel.Name = "NameLabel";
      this.NameLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.NameLabel.Size = new System.Drawing.Size(45, 23);
      this.NameLabel.TabIndex = 7;
      this.NameLabel.Text = "Nimi";
      this.NameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PathLabel
      // 
      this.PathLabel.AutoSize = true;
      this.PathLabel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PathLabel.ForeColor = System.Drawing.SystemColors.GrayText;
      this.PathLabel.Location = new System.Drawing.Point(0, 48);
      this.PathLabel.Margin = new System.Windows.Forms.Padding(0);
      this.PathLabel.Name = "PathLabel";
      this.PathLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.PathLabel.Size = new System.Drawing.Size(45, 23);
      this.PathLabel.TabIndex = 13;
      this.PathLabel.Text = "Lähde";
      this.PathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // BlockName
      // 
      this.LayerPanel.SetColumnSpan(this.BlockName, 5);
      this.BlockName.Dock = System.Windows.Forms.DockStyle.Fill;
      this.BlockName.ForeColor = System.Drawing.SystemColors.WindowText;
      this.BlockName.Location = new System.Drawing.Point(45, 0);
      this.BlockName.Margin = new System.Windows.Forms.Padding(0);
      this.BlockName.MinimumSize = new System.Drawing.Size(4, 21);
      this.BlockName.Name = "BlockName";
      this.BlockName.Size = new System.Drawing.Size(190, 23);
      this.BlockName.TabIndex = 9;
      this.BlockName.WordWrap = false;
      this.BlockName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Name_KeyDown);
      this.BlockName.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Name_PreviewKeyDown);
      this.BlockName.Validating += new System.ComponentModel.CancelEventHandler(this.Name_Validating);
      // 
      // InsertLabel
      // 
      this.InsertLabel.AutoSize = true;
      this.InsertLabel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.InsertLabel.ForeColor = System.Drawing.SystemColors.GrayText;
      this.InsertLabel.Location = new System.Drawing.Point(0, 24);
      this.InsertLabel.Margin = new System.Windows.Forms.Padding(0);
      this.InsertLabel.Name = "InsertLabel";
      this.InsertLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.InsertLabel.Size = new System.Drawing.Size(45, 23);
      this.InsertLabel.TabIndex = 10;
      this.InsertLabel.Text = "Lisätty";
      this.InsertLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // CloseButton
      // 
      this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.CloseButton.Location = new System.Drawing.Point(564, 330);
      this.CloseButton.Name = "CloseButton";
      this.CloseButton.Size = new System.Drawing.Size(86, 25);
      this.CloseButton.TabIndex = 113;
      this.CloseButton.Text = "&Sulje";
      this.CloseButton.UseVisualStyleBackColor = true;
      // 
      // OKButton
      // 
      this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.OKButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.OKButton.Location = new System.Drawing.Point(480, 330);
      this.OKButton.Name = "OKButton";
      this.OKButton.Size = new System.Drawing.Size(78, 25);
      this.OKButton.TabIndex = 112;
      this.OKButton.Text = "Lisää";
      this.OKButton.UseVisualStyleBackColor = true;
      // 
      // Images
      // 
      this.Images.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
      this.Images.ImageSize = new System.Drawing.Size(13, 16);
      this.Images.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // BlockList
      // 
      this.BlockList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ListColumn});
      this.BlockList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      this.BlockList.HideSelection = false;
      this.BlockList.Location = new System.Drawing.Point(16, 16);
      this.BlockList.Name = "BlockList";
      this.BlockList.OwnerDraw = true;
      this.BlockList.ShowGroups = false;
      this.BlockList.ShowItemToolTips = true;
      this.BlockList.Size = new System.Drawing.Size(365, 299);
      this.BlockList.SmallImageList = this.Images;
      this.BlockList.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.BlockList.TabIndex = 0;
      this.BlockList.UseCompatibleStateImageBehavior = false;
      this.BlockList.View = System.Windows.Forms.View.Details;
      this.BlockList.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.BlockList_DrawItem);
      this.BlockList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.BlockList_ItemSelectionChanged);
      // 
      // ListColumn
      // 
      this.ListColumn.Text = "";
      // 
      // BlockDelete
      // 
      this.BlockDelete.Appearance = System.Windows.Forms.Appearance.Button;
      this.BlockDelete.AutoCheck = false;
      this.BlockDelete.Dock = System.Windows.Forms.DockStyle.Fill;
      this.BlockDelete.FlatAppearance.BorderSize = 0;
      this.BlockDelete.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.BlockDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.BlockDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
      this.BlockDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.BlockDelete.Image = ((System.Drawing.Image)(resources.GetObject("BlockDelete.Image")));
      this.BlockDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.BlockDelete.Location = new System.Drawing.Point(301, 0);
      this.BlockDelete.Margin = new System.Windows.Forms.Padding(0);
      this.BlockDelete.Name = "BlockDelete";
      this.BlockDelete.Size = new System.Drawing.Size(63, 23);
      this.BlockDelete.TabIndex = 6;
      this.BlockDelete.TabStop = false;
      this.BlockDelete.Text = "Poista";
      this.BlockDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.BlockDelete.Click += new System.EventHandler(this.BlockDelete_Click);
      // 
      // BlockAdd
      // 
      this.BlockAdd.Appearance = System.Windows.Forms.Appearance.Button;
      this.BlockAdd.AutoCheck = false;
      this.BlockAdd.Dock = System.Windows.Forms.DockStyle.Fill;
      this.BlockAdd.FlatAppearance.BorderSize = 0;
      this.BlockAdd.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.BlockAdd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.BlockAdd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
      this.BlockAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.BlockAdd.Image = ((System.Drawing.Image)(resources.GetObject("BlockAdd.Image")));
      this.BlockAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.BlockAdd.Location = new System.Drawing.Point(233, 0);
      this.BlockAdd.Margin = new System.Windows.Forms.Padding(0);
      this.BlockAdd.Name = "BlockAdd";
      this.BlockAdd.Size = new System.Drawing.Size(67, 23);
      this.BlockAdd.TabIndex = 5;
      this.BlockAdd.TabStop = false;
      this.BlockAdd.Text = "Uusi...";
      this.BlockAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.BlockAdd.Click += new System.EventHandler(this.BlockAdd_Click);
      // 
      // ListXrefs
      // 
      this.ListXrefs.Appearance = System.Windows.Forms.Appearance.Button;
      this.ListXrefs.AutoCheck = false;
      this.ListXrefs.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ListXrefs.FlatAppearance.BorderSize = 0;
      this.ListXrefs.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.ListXrefs.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.ListXrefs.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
      this.ListXrefs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ListXrefs.Image = ((System.Drawing.Image)(resources.GetObject("ListXrefs.Image")));
      this.ListXrefs.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.ListXrefs.Location = new System.Drawing.Point(116, 0);
      this.ListXrefs.Margin = new System.Windows.Forms.Padding(0);
      this.ListXrefs.Name = "ListXrefs";
      this.ListXrefs.Size = new System.Drawing.Size(69, 23);
      this.ListXrefs.TabIndex = 4;
      this.ListXrefs.TabStop = false;
      this.ListXrefs.Text = "Liitteet";
      this.ListXrefs.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.ListXrefs.Click += new System.EventHandler(this.List_Click);
      // 
      // ListBlocks
      // 
      this.ListBlocks.Appearance = System.Windows.Forms.Appearance.Button;
      this.ListBlocks.AutoCheck = false;
      this.ListBlocks.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ListBlocks.FlatAppearance.BorderSize = 0;
      this.ListBlocks.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.ListBlocks.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.ListBlocks.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
      this.ListBlocks.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ListBlocks.Image = ((System.Drawing.Image)(resources.GetObject("ListBlocks.Image")));
      this.ListBlocks.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.ListBlocks.Location = new System.Drawing.Point(48, 0);
      this.ListBlocks.Margin = new System.Windows.Forms.Padding(0);
      this.ListBlocks.Name = "ListBlocks";
      this.ListBlocks.Size = new System.Drawing.Size(67, 23);
      this.ListBlocks.TabIndex = 3;
      this.ListBlocks.TabStop = false;
      this.ListBlocks.Text = "Lohkot";
      this.ListBlocks.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.ListBlocks.Click += new System.EventHandler(this.List_Click);
      // 
      // SelectInvert
      // 
      this.SelectInvert.Appearance = System.Windows.Forms.Appearance.Button;
      this.SelectInvert.AutoCheck = false;
      this.SelectInvert.Dock = System.Windows.Forms.DockStyle.Fill;
      this.SelectInvert.FlatAppearance.BorderSize = 0;
      this.SelectInvert.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.SelectInvert.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.SelectInvert.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
      this.SelectInvert.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.SelectInvert.Image = ((System.Drawing.Image)(resources.GetObject("SelectInvert.Image")));
      this.SelectInvert.Location = new System.Drawing.Point(24, 0);
      this.SelectInvert.Margin = new System.Windows.Forms.Padding(0);
      this.SelectInvert.Name = "SelectInvert";
      this.SelectInvert.Size = new System.Drawing.Size(23, 23);
      this.SelectInvert.TabIndex = 118;
      this.SelectInvert.TabStop = false;
      this.SelectInvert.Click += new System.EventHandler(this.Select_Click);
      // 
      // SelectAll
      // 
      this.SelectAll.Appearance = System.Windows.Forms.Appearance.Button;
      this.SelectAll.AutoCheck = false;
      this.SelectAll.Dock = System.Windows.Forms.DockStyle.Fill;
      this.SelectAll.FlatAppearance.BorderSize = 0;
      this.SelectAll.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.SelectAll.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.SelectAll.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
      this.SelectAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.SelectAll.Image = ((System.Drawing.Image)(resources.GetObject("SelectAll.Image")));
      this.SelectAll.Location = new System.Drawing.Point(0, 0);
      this.SelectAll.Margin = new System.Windows.Forms.Padding(0);
      this.SelectAll.Name = "SelectAll";
      this.SelectAll.Size = new System.Drawing.Size(23, 23);
      this.SelectAll.TabIndex = 117;
      this.SelectAll.TabStop = false;
      this.SelectAll.Click += new System.EventHandler(this.Select_Click);
      // 
      // LayerPanel
      // 
      this.LayerPanel.ColumnCount = 7;
      this.LayerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 45F));
      this.LayerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
      this.LayerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
      this.LayerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 63F));
      this.LayerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
      this.LayerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 55F));
      this.LayerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.LayerPanel.Controls.Add(this.BlockPath, 1, 4);
      this.LayerPanel.Controls.Add(this.NameLabel, 0, 0);
      this.LayerPanel.Controls.Add(this.BlockBind, 5, 2);
      this.LayerPanel.Controls.Add(this.InsertLabel, 0, 2);
      this.LayerPanel.Controls.Add(this.BlockSelect, 3, 2);
      this.LayerPanel.Controls.Add(this.BlockInserts, 1, 2);
      this.LayerPanel.Controls.Add(this.PathLabel, 0, 4);
      this.LayerPanel.Controls.Add(this.BlockName, 1, 0);
      this.LayerPanel.Location = new System.Drawing.Point(8, 20);
      this.LayerPanel.Name = "LayerPanel";
      this.LayerPanel.RowCount = 6;
      this.LayerPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
      this.LayerPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
      this.LayerPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
      this.LayerPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
      this.LayerPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
      this.LayerPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.LayerPanel.Size = new System.Drawing.Size(238, 75);
      this.LayerPanel.TabIndex = 119;
      // 
      // BottomPanel
      // 
      this.BottomPanel.ColumnCount = 12;
      this.BottomPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
      this.BottomPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
      this.BottomPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
      this.BottomPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
      this.BottomPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 67F));
      this.BottomPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
      this.BottomPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 69F));
      this.BottomPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 48F));
      this.BottomPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 67F));
      this.BottomPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
      this.BottomPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 63F));
      this.BottomPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.BottomPanel.Controls.Add(this.SelectAll, 0, 0);
      this.BottomPanel.Controls.Add(this.BlockDelete, 10, 0);
      this.BottomPanel.Controls.Add(this.SelectInvert, 2, 0);
      this.BottomPanel.Controls.Add(this.BlockAdd, 8, 0);
      this.BottomPanel.Controls.Add(this.ListBlocks, 4, 0);
      this.BottomPanel.Controls.Add(this.ListXrefs, 6, 0);
      this.BottomPanel.Location = new System.Drawing.Point(16, 316);
      this.BottomPanel.Name = "BottomPanel";
      this.BottomPanel.RowCount = 2;
      this.BottomPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
      this.BottomPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.BottomPanel.Size = new System.Drawing.Size(380, 33);
      this.BottomPanel.TabIndex = 119;
      // 
      // BlockDialog
      // 
      this.AcceptButton = this.OKButton;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(665, 370);
      this.Controls.Add(this.BottomPanel);
      this.Controls.Add(PreviewGroup);
      this.Controls.Add(this.CloseButton);
      this.Controls.Add(this.OKButton);
      this.Controls.Add(LayerGroup);
      this.Controls.Add(this.BlockList);
      this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "BlockDialog";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Kuvalohkot ja liitetiedostot";
      PreviewGroup.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.BlockPreview)).EndInit();
      LayerGroup.ResumeLayout(false);
      this.LayerPanel.ResumeLayout(false);
      this.LayerPanel.PerformLayout();
      this.BottomPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.ListView BlockList;
    private System.Windows.Forms.TextBox BlockName;
    private System.Windows.Forms.Button CloseButton;
    private System.Windows.Forms.Button OKButton;
    private System.Windows.Forms.ImageList Images;
    private System.Windows.Forms.ColumnHeader ListColumn;
    private System.Windows.Forms.TextBox BlockPath;
    private System.Windows.Forms.TextBox BlockInserts;
    private System.Windows.Forms.PictureBox BlockPreview;
    private ToolButton SelectAll;
    private ToolButton SelectInvert;
    private ToolButton ListBlocks;
    private ToolButton ListXrefs;
    private ToolButton BlockAdd;
    private ToolButton BlockDelete;
    private System.Windows.Forms.Label NameLabel;
    private System.Windows.Forms.Label InsertLabel;
    private System.Windows.Forms.Label PathLabel;
    private ToolButton BlockSelect;
    private ToolButton BlockBind;
    private System.Windows.Forms.TableLayoutPanel LayerPanel;
    private System.Windows.Forms.TableLayoutPanel BottomPanel;
   }
 }
