using System.Drawing;
using System.Windows.Forms;
using mm.Properties;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Geometry;
using System.ComponentModel;
using System;

namespace mm
{
	partial class SelectDialog
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private IContainer components;
		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectDialog));
      VectorDraw.Professional.vdObjects.vdColor vdColor1 = new VectorDraw.Professional.vdObjects.vdColor();
      this.CloseButton = new System.Windows.Forms.Button();
      this.PropertyTitle = new System.Windows.Forms.Label();
      this.OperTitle = new System.Windows.Forms.Label();
      this.ValueTitle = new System.Windows.Forms.Label();
      this.SelectedTitle = new System.Windows.Forms.Label();
      this.Tooltip = new System.Windows.Forms.ToolTip(this.components);
      this.ValuePick = new mm.ToolButton();
      this.SelectPanel = new System.Windows.Forms.TableLayoutPanel();
      this.Oper = new mm.ImageComboBox();
      this.OperImages = new System.Windows.Forms.ImageList(this.components);
      this.Property2 = new mm.TextComboBox();
      this.Property = new mm.TextComboBox();
      this.Value = new mm.TextComboBox();
      this.Class = new mm.TextComboBox();
      this.ValueColor = new mm.ColorComboBox();
      this.ConditionBox = new System.Windows.Forms.GroupBox();
      this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
      this.SelectionBox = new System.Windows.Forms.GroupBox();
      this.SelectionPanel = new System.Windows.Forms.TableLayoutPanel();
      this.ReleaseLabel = new System.Windows.Forms.Label();
      this.SelectLabel = new System.Windows.Forms.Label();
      this.UpdateHitsButton = new mm.ToolButton();
      this.SelectedTotal = new System.Windows.Forms.Label();
      this.FilterButton = new mm.ToolButton();
      this.SelectButton = new mm.ToolButton();
      this.ReleaseButton = new mm.ToolButton();
      this.FilterLabel = new System.Windows.Forms.Label();
      this.SelectPanel.SuspendLayout();
      this.ConditionBox.SuspendLayout();
      this.SelectionBox.SuspendLayout();
      this.SelectionPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // CloseButton
      // 
      this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CloseButton.Location = new System.Drawing.Point(327, 287);
      this.CloseButton.Name = "CloseButton";
      this.CloseButton.Size = new System.Drawing.Size(78, 25);
      this.CloseButton.TabIndex = 0;
      this.CloseButton.Text = "&Sulje";
      this.CloseButton.UseVisualStyleBackColor = true;
      // 
      // PropertyTitle
      // 
      this.PropertyTitle.AutoSize = true;
      this.PropertyTitle.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PropertyTitle.ForeColor = System.Drawing.SystemColors.GrayText;
      this.PropertyTitle.Location = new System.Drawing.Point(0, 29);
      this.PropertyTitle.Margin = new System.Windows.Forms.Padding(0);
      this.PropertyTitle.Name = "PropertyTitle";
      this.PropertyTitle.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.PropertyTitle.Size = new System.Drawing.Size(125, 23);
      this.PropertyTitle.TabIndex = 13;
      this.PropertyTitle.Text = "Ominaisuus";
      this.PropertyTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // OperTitle
      // 
      this.OperTitle.AutoSize = true;
      this.OperTitle.Dock = System.Windows.Forms.DockStyle.Fill;
      this.OperTitle.ForeColor = System.Drawing.SystemColors.GrayText;
      this.OperTitle.Location = new System.Drawing.Point(126, 29);
      this.OperTitle.Margin = new System.Windows.Forms.Padding(0);
      this.OperTitle.Name = "OperTitle";
      this.OperTitle.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.OperTitle.Size = new System.Drawing.Size(105, 23);
      this.OperTitle.TabIndex = 14;
      this.OperTitle.Text = "Vertailu";
      this.OperTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // ValueTitle
      // 
      this.ValueTitle.AutoSize = true;
      this.SelectPanel.SetColumnSpan(this.ValueTitle, 2);
      this.ValueTitle.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ValueTitle.ForeColor = System.Drawing.SystemColors.GrayText;
      this.ValueTitle.Location = new System.Drawing.Point(232, 29);
      this.ValueTitle.Margin = new System.Windows.Forms.Padding(0);
      this.ValueTitle.Name = "ValueTitle";
      this.ValueTitle.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.ValueTitle.Size = new System.Drawing.Size(115, 23);
      this.ValueTitle.TabIndex = 15;
      this.ValueTitle.Text = "          Arvo";
      this.ValueTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // SelectedTitle
      // 
      this.SelectedTitle.AutoSize = true;
      this.SelectedTitle.Dock = System.Windows.Forms.DockStyle.Fill;
      this.SelectedTitle.ForeColor = System.Drawing.SystemColors.GrayText;
      this.SelectedTitle.Location = new System.Drawing.Point(124, 0);
      this.SelectedTitle.Margin = new System.Windows.Forms.Padding(0);
      this.SelectedTitle.Name = "SelectedTitle";
      this.SelectedTitle.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.SelectedTitle.Size = new System.Drawing.Size(123, 23);
      this.SelectedTitle.TabIndex = 16;
      this.SelectedTitle.Text = "Valittuna";
      this.SelectedTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // ValuePick
      // 
      this.ValuePick.Appearance = System.Windows.Forms.Appearance.Button;
      this.ValuePick.AutoCheck = false;
      this.ValuePick.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ValuePick.FlatAppearance.BorderSize = 0;
      this.ValuePick.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.ValuePick.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.ValuePick.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
      this.ValuePick.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ValuePick.Image = global::mm.Properties.Resources.Select;
      this.ValuePick.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.ValuePick.Location = new System.Drawing.Point(347, 29);
      this.ValuePick.Margin = new System.Windows.Forms.Padding(0);
      this.ValuePick.Name = "ValuePick";
      this.ValuePick.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.ValuePick.Size = new System.Drawing.Size(23, 23);
      this.ValuePick.TabIndex = 33;
      this.ValuePick.TabStop = false;
      this.ValuePick.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.ValuePick.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.Tooltip.SetToolTip(this.ValuePick, "Poimi");
      this.ValuePick.Click += new System.EventHandler(this.ValuePick_Click);
      // 
      // SelectPanel
      // 
      this.SelectPanel.ColumnCount = 8;
      this.SelectPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
      this.SelectPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
      this.SelectPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 105F));
      this.SelectPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
      this.SelectPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 55F));
      this.SelectPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
      this.SelectPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
      this.SelectPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 41F));
      this.SelectPanel.Controls.Add(this.Oper, 2, 4);
      this.SelectPanel.Controls.Add(this.Property2, 0, 6);
      this.SelectPanel.Controls.Add(this.PropertyTitle, 0, 2);
      this.SelectPanel.Controls.Add(this.Property, 0, 4);
      this.SelectPanel.Controls.Add(this.OperTitle, 2, 2);
      this.SelectPanel.Controls.Add(this.Value, 4, 4);
      this.SelectPanel.Controls.Add(this.Class, 0, 0);
      this.SelectPanel.Controls.Add(this.ValueTitle, 4, 2);
      this.SelectPanel.Controls.Add(this.ValuePick, 6, 2);
      this.SelectPanel.Controls.Add(this.ValueColor, 4, 6);
      this.SelectPanel.Location = new System.Drawing.Point(9, 20);
      this.SelectPanel.Name = "SelectPanel";
      this.SelectPanel.RowCount = 8;
      this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
      this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
      this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
      this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
      this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
      this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
      this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
      this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.SelectPanel.Size = new System.Drawing.Size(377, 108);
      this.SelectPanel.TabIndex = 28;
      // 
      // Oper
      // 
      this.Oper.Dock = System.Windows.Forms.DockStyle.Fill;
      this.Oper.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.Oper.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.Oper.FormattingEnabled = true;
      this.Oper.ImageList = this.OperImages;
      this.Oper.Items.AddRange(new object[] {
            "Yhtäsuuri",
            "Erisuuri",
            "Kaikki"});
      this.Oper.Location = new System.Drawing.Point(126, 53);
      this.Oper.Margin = new System.Windows.Forms.Padding(0);
      this.Oper.Name = "Oper";
      this.Oper.Size = new System.Drawing.Size(105, 24);
      this.Oper.TabIndex = 29;
      this.Oper.SelectedIndexChanged += new System.EventHandler(this.Oper_SelectedIndexChanged);
      // 
      // OperImages
      // 
      this.OperImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("OperImages.ImageStream")));
      this.OperImages.TransparentColor = System.Drawing.Color.Transparent;
      this.OperImages.Images.SetKeyName(0, "OpEqual.png");
      this.OperImages.Images.SetKeyName(1, "OpNonEq.png");
      // 
      // Property2
      // 
      this.Property2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.Property2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.Property2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.Property2.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.Property2.Location = new System.Drawing.Point(0, 78);
      this.Property2.Margin = new System.Windows.Forms.Padding(0);
      this.Property2.MaxDropDownItems = 10;
      this.Property2.Name = "Property2";
      this.Property2.Size = new System.Drawing.Size(125, 24);
      this.Property2.Sorted = true;
      this.Property2.TabIndex = 29;
      this.Property2.SelectedIndexChanged += new System.EventHandler(this.Property2_SelectedIndexChanged);
      // 
      // Property
      // 
      this.Property.Dock = System.Windows.Forms.DockStyle.Fill;
      this.Property.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.Property.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.Property.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.Property.Location = new System.Drawing.Point(0, 53);
      this.Property.Margin = new System.Windows.Forms.Padding(0);
      this.Property.MaxDropDownItems = 10;
      this.Property.Name = "Property";
      this.Property.Size = new System.Drawing.Size(125, 24);
      this.Property.Sorted = true;
      this.Property.TabIndex = 2;
      this.Property.SelectedIndexChanged += new System.EventHandler(this.Property_SelectedIndexChanged);
      // 
      // Value
      // 
      this.SelectPanel.SetColumnSpan(this.Value, 3);
      this.Value.Dock = System.Windows.Forms.DockStyle.Fill;
      this.Value.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.Value.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.Value.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.Value.Items.AddRange(new object[] {
            "mmPiste"});
      this.Value.Location = new System.Drawing.Point(232, 53);
      this.Value.Margin = new System.Windows.Forms.Padding(0);
      this.Value.MaxDropDownItems = 10;
      this.Value.Name = "Value";
      this.Value.Size = new System.Drawing.Size(138, 24);
      this.Value.Sorted = true;
      this.Value.TabIndex = 3;
      this.Value.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Value_KeyDown);
      this.Value.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Value_PreviewKeyDown);
      this.Value.Validating += new System.ComponentModel.CancelEventHandler(this.Value_Validating);
      // 
      // Class
      // 
      this.Class.Dock = System.Windows.Forms.DockStyle.Fill;
      this.Class.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.Class.DropDownHeight = 190;
      this.Class.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.Class.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.Class.IntegralHeight = false;
      this.Class.Items.AddRange(new object[] {
            "(Kaikki kappaleet)",
            "Viivat",
            "Suorakulmiot",
            "Murtoviivat",
            "Kaaret",
            "Ympyrät",
            "Ellipsit",
            "Tekstit",
            "Nuolet",
            "Mitoitukset",
            "Täytöt",
            "Kuvat",
            "Lohkot"});
      this.Class.Location = new System.Drawing.Point(0, 0);
      this.Class.Margin = new System.Windows.Forms.Padding(0);
      this.Class.MaxDropDownItems = 10;
      this.Class.Name = "Class";
      this.Class.Size = new System.Drawing.Size(125, 24);
      this.Class.TabIndex = 1;
      this.Class.SelectedIndexChanged += new System.EventHandler(this.Class_SelectedIndexChanged);
      // 
      // vdColor1
      // 
      vdColor1.AlphaBlending = ((byte)(255));
      vdColor1.Ambient = 0.2D;
      ((VectorDraw.Professional.vdObjects.vdBaseObject)(vdColor1)).aunits = ((VectorDraw.Geometry.AUnits)(null));
      vdColor1.Blue = ((byte)(255));
      vdColor1.ByBlock = false;
      vdColor1.ByColorIndex = false;
      vdColor1.ByLayer = false;
      vdColor1.ColorFlag = ((VectorDraw.Professional.vdObjects.vdColor.ColorType)(((VectorDraw.Professional.vdObjects.vdColor.ColorType.TrueColorMask | VectorDraw.Professional.vdObjects.vdColor.ColorType.TrueColor)
                  | VectorDraw.Professional.vdObjects.vdColor.ColorType.UseTransparent)));
      vdColor1.ColorIndex = ((short)(0));
      vdColor1.Diffuse = 1D;
      vdColor1.Green = ((byte)(255));
      vdColor1.IsBackGround = false;
      vdColor1.IsForGround = false;
      ((VectorDraw.Professional.vdObjects.vdBaseObject)(vdColor1)).lunits = ((VectorDraw.Geometry.LUnits)(null));
      vdColor1.MaterialImage = ((VectorDraw.Professional.vdPrimaries.vdImageDef)(null));
      vdColor1.MaterialMatrix = ((VectorDraw.Geometry.Matrix)(null));
      vdColor1.Metallic = 0D;
      vdColor1.OldColorIndex = ((short)(1));
      vdColor1.Palette = ((VectorDraw.Professional.vdObjects.vdPalette)(null));
      vdColor1.PredefinedType = VectorDraw.Professional.vdObjects.vdColor.MaterialType.PlasticGlossy;
      vdColor1.Red = ((byte)(255));
      vdColor1.Reflection = 0D;
      vdColor1.Refraction = 1D;
      vdColor1.Roughness = 0.05D;
      vdColor1.Specular = 0.75D;
      ((VectorDraw.Professional.vdObjects.vdBaseObject)(vdColor1)).SupportUndoWrite = true;
      vdColor1.SystemColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      vdColor1.Transmit = 1D;
      vdColor1.TrueColor = ((uint)(16777215u));
      this.ValueColor.Color = vdColor1;
      this.SelectPanel.SetColumnSpan(this.ValueColor, 3);
      this.ValueColor.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ValueColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.ValueColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ValueColor.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.ValueColor.IntegralHeight = false;
      this.ValueColor.Location = new System.Drawing.Point(232, 78);
      this.ValueColor.Margin = new System.Windows.Forms.Padding(0);
      this.ValueColor.MaxDropDownItems = 10;
      this.ValueColor.Name = "ValueColor";
      this.ValueColor.Size = new System.Drawing.Size(138, 24);
      this.ValueColor.TabIndex = 30;
      this.ValueColor.TabStop = false;
      // 
      // ConditionBox
      // 
      this.ConditionBox.Controls.Add(this.SelectPanel);
      this.ConditionBox.ForeColor = System.Drawing.SystemColors.GrayText;
      this.ConditionBox.Location = new System.Drawing.Point(16, 13);
      this.ConditionBox.Name = "ConditionBox";
      this.ConditionBox.Size = new System.Drawing.Size(388, 132);
      this.ConditionBox.TabIndex = 29;
      this.ConditionBox.TabStop = false;
      this.ConditionBox.Text = "Ehdot";
      // 
      // SelectionBox
      // 
      this.SelectionBox.Controls.Add(this.SelectionPanel);
      this.SelectionBox.ForeColor = System.Drawing.SystemColors.GrayText;
      this.SelectionBox.Location = new System.Drawing.Point(16, 157);
      this.SelectionBox.Name = "SelectionBox";
      this.SelectionBox.Size = new System.Drawing.Size(388, 116);
      this.SelectionBox.TabIndex = 30;
      this.SelectionBox.TabStop = false;
      this.SelectionBox.Text = "Valinnat";
      // 
      // SelectionPanel
      // 
      this.SelectionPanel.ColumnCount = 8;
      this.SelectionPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 123F));
      this.SelectionPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
      this.SelectionPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 123F));
      this.SelectionPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
      this.SelectionPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 123F));
      this.SelectionPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
      this.SelectionPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
      this.SelectionPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
      this.SelectionPanel.Controls.Add(this.ReleaseLabel, 2, 3);
      this.SelectionPanel.Controls.Add(this.SelectLabel, 0, 3);
      this.SelectionPanel.Controls.Add(this.UpdateHitsButton, 0, 0);
      this.SelectionPanel.Controls.Add(this.SelectedTotal, 4, 0);
      this.SelectionPanel.Controls.Add(this.FilterButton, 4, 2);
      this.SelectionPanel.Controls.Add(this.SelectButton, 0, 2);
      this.SelectionPanel.Controls.Add(this.ReleaseButton, 2, 2);
      this.SelectionPanel.Controls.Add(this.SelectedTitle, 2, 0);
      this.SelectionPanel.Controls.Add(this.FilterLabel, 4, 3);
      this.SelectionPanel.Location = new System.Drawing.Point(8, 20);
      this.SelectionPanel.Name = "SelectionPanel";
      this.SelectionPanel.RowCount = 4;
      this.SelectionPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
      this.SelectionPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
      this.SelectionPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
      this.SelectionPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
      this.SelectionPanel.Size = new System.Drawing.Size(378, 91);
      this.SelectionPanel.TabIndex = 31;
      // 
      // ReleaseLabel
      // 
      this.ReleaseLabel.AutoSize = true;
      this.ReleaseLabel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ReleaseLabel.ForeColor = System.Drawing.SystemColors.GrayText;
      this.ReleaseLabel.Location = new System.Drawing.Point(124, 62);
      this.ReleaseLabel.Margin = new System.Windows.Forms.Padding(0);
      this.ReleaseLabel.Name = "ReleaseLabel";
      this.ReleaseLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.ReleaseLabel.Size = new System.Drawing.Size(123, 29);
      this.ReleaseLabel.TabIndex = 32;
      this.ReleaseLabel.Text = "( )";
      this.ReleaseLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // SelectLabel
      // 
      this.SelectLabel.AutoSize = true;
      this.SelectLabel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.SelectLabel.ForeColor = System.Drawing.SystemColors.GrayText;
      this.SelectLabel.Location = new System.Drawing.Point(0, 62);
      this.SelectLabel.Margin = new System.Windows.Forms.Padding(0);
      this.SelectLabel.Name = "SelectLabel";
      this.SelectLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.SelectLabel.Size = new System.Drawing.Size(123, 29);
      this.SelectLabel.TabIndex = 31;
      this.SelectLabel.Text = "( )";
      this.SelectLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // UpdateHitsButton
      // 
      this.UpdateHitsButton.Appearance = System.Windows.Forms.Appearance.Button;
      this.UpdateHitsButton.AutoCheck = false;
      this.UpdateHitsButton.Dock = System.Windows.Forms.DockStyle.Fill;
      this.UpdateHitsButton.FlatAppearance.BorderSize = 0;
      this.UpdateHitsButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.UpdateHitsButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.UpdateHitsButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
      this.UpdateHitsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.UpdateHitsButton.ForeColor = System.Drawing.SystemColors.ControlText;
      this.UpdateHitsButton.Image = ((System.Drawing.Image)(resources.GetObject("UpdateHitsButton.Image")));
      this.UpdateHitsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.UpdateHitsButton.Location = new System.Drawing.Point(0, 0);
      this.UpdateHitsButton.Margin = new System.Windows.Forms.Padding(0);
      this.UpdateHitsButton.Name = "UpdateHitsButton";
      this.UpdateHitsButton.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.UpdateHitsButton.Size = new System.Drawing.Size(123, 23);
      this.UpdateHitsButton.TabIndex = 35;
      this.UpdateHitsButton.TabStop = false;
      this.UpdateHitsButton.Text = "      Laske osumat";
      this.UpdateHitsButton.Click += new System.EventHandler(this.UpdateHitsButton_Click);
      // 
      // SelectedTotal
      // 
      this.SelectedTotal.AutoSize = true;
      this.SelectedTotal.Dock = System.Windows.Forms.DockStyle.Fill;
      this.SelectedTotal.ForeColor = System.Drawing.SystemColors.GrayText;
      this.SelectedTotal.Location = new System.Drawing.Point(248, 0);
      this.SelectedTotal.Margin = new System.Windows.Forms.Padding(0);
      this.SelectedTotal.Name = "SelectedTotal";
      this.SelectedTotal.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.SelectedTotal.Size = new System.Drawing.Size(123, 23);
      this.SelectedTotal.TabIndex = 31;
      this.SelectedTotal.Text = " /";
      this.SelectedTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // FilterButton
      // 
      this.FilterButton.Appearance = System.Windows.Forms.Appearance.Button;
      this.FilterButton.AutoCheck = false;
      this.FilterButton.Dock = System.Windows.Forms.DockStyle.Fill;
      this.FilterButton.FlatAppearance.BorderSize = 0;
      this.FilterButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.FilterButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.FilterButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
      this.FilterButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.FilterButton.ForeColor = System.Drawing.SystemColors.ControlText;
      this.FilterButton.Image = ((System.Drawing.Image)(resources.GetObject("FilterButton.Image")));
      this.FilterButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.FilterButton.Location = new System.Drawing.Point(248, 39);
      this.FilterButton.Margin = new System.Windows.Forms.Padding(0);
      this.FilterButton.Name = "FilterButton";
      this.FilterButton.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.FilterButton.Size = new System.Drawing.Size(123, 23);
      this.FilterButton.TabIndex = 36;
      this.FilterButton.TabStop = false;
      this.FilterButton.Text = "      Suodata valintaa";
      this.FilterButton.Click += new System.EventHandler(this.FilterButton_Click);
      // 
      // SelectButton
      // 
      this.SelectButton.Appearance = System.Windows.Forms.Appearance.Button;
      this.SelectButton.AutoCheck = false;
      this.SelectButton.Dock = System.Windows.Forms.DockStyle.Fill;
      this.SelectButton.FlatAppearance.BorderSize = 0;
      this.SelectButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.SelectButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.SelectButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
      this.SelectButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.SelectButton.ForeColor = System.Drawing.SystemColors.ControlText;
      this.SelectButton.Image = ((System.Drawing.Image)(resources.GetObject("SelectButton.Image")));
      this.SelectButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.SelectButton.Location = new System.Drawing.Point(0, 39);
      this.SelectButton.Margin = new System.Windows.Forms.Padding(0);
      this.SelectButton.Name = "SelectButton";
      this.SelectButton.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.SelectButton.Size = new System.Drawing.Size(123, 23);
      this.SelectButton.TabIndex = 34;
      this.SelectButton.TabStop = false;
      this.SelectButton.Text = "      Lisää valintaan";
      this.SelectButton.Click += new System.EventHandler(this.SelectButton_Click);
      // 
      // ReleaseButton
      // 
      this.ReleaseButton.Appearance = System.Windows.Forms.Appearance.Button;
      this.ReleaseButton.AutoCheck = false;
      this.ReleaseButton.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ReleaseButton.FlatAppearance.BorderSize = 0;
      this.ReleaseButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.ReleaseButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
      this.ReleaseButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
      this.ReleaseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ReleaseButton.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ReleaseButton.Image = ((System.Drawing.Image)(resources.GetObject("ReleaseButton.Image")));
      this.ReleaseButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.ReleaseButton.Location = new System.Drawing.Point(124, 39);
      this.ReleaseButton.Margin = new System.Windows.Forms.Padding(0);
      this.ReleaseButton.Name = "ReleaseButton";
      this.ReleaseButton.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.ReleaseButton.Size = new System.Drawing.Size(123, 23);
      this.ReleaseButton.TabIndex = 35;
      this.ReleaseButton.TabStop = false;
      this.ReleaseButton.Text = "      Poista valinnasta";
      this.ReleaseButton.Click += new System.EventHandler(this.ReleaseButton_Click);
      // 
      // FilterLabel
      // 
      this.FilterLabel.AutoSize = true;
      this.FilterLabel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.FilterLabel.ForeColor = System.Drawing.SystemColors.GrayText;
      this.FilterLabel.Location = new System.Drawing.Point(248, 62);
      this.FilterLabel.Margin = new System.Windows.Forms.Padding(0);
      this.FilterLabel.Name = "FilterLabel";
      this.FilterLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.FilterLabel.Size = new System.Drawing.Size(123, 29);
      this.FilterLabel.TabIndex = 37;
      this.FilterLabel.Text = "( )";
      this.FilterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // SelectDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.CancelButton = this.CloseButton;
      this.ClientSize = new System.Drawing.Size(420, 327);
      this.Controls.Add(this.SelectionBox);
      this.Controls.Add(this.ConditionBox);
      this.Controls.Add(this.CloseButton);
      this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
						((byte)(0)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SelectDialog";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Valitse";
      this.SelectPanel.ResumeLayout(false);
      this.SelectPanel.PerformLayout();
      this.ConditionBox.ResumeLayout(false);
      this.SelectionBox.ResumeLayout(false);
      this.SelectionPanel.ResumeLayout(false);
      this.SelectionPanel.PerformLayout();
      this.ResumeLayout(false);

		}
	}
}
