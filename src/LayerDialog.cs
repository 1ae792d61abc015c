//
//	Layer dialog.
//

using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace mm
{
	class LayerDialog : Form
	{
		/// <summary>
		/// Set while LayerList_ItemSelectionChanged copies the selection's values into the edit
		/// controls. Value_Selected and Name_Validating ignore events while it is set, so those
		/// programmatic changes are not written back to the layers.
		/// </summary>
		bool updating = false;
		/// <summary>
		/// The owner form. Its Document supplies the layers, line types and active layer, and the
		/// undo history. Execute assigns it before ShowDialog, and LayerDialog_Load reads it.
		/// </summary>
		MasterForm master;

		private IContainer components;
		private ListView LayerList;
		private TextBox LayerName;
		private TextComboBox LayerWidth;
		private TextComboBox LayerLine;
		private Button CloseButton;
		private ImageList Images;
		private ColorComboBox LayerColor;
		private ColumnHeader ListColumn;
		private ToolButton SelectAll;
		private ToolButton SelectInvert;
		private ToolButton LayerDelete;
		private ToolButton LayerNew;
		private Label NameLabel;
		private Label StatusLabel;
		private Label LineLabel;
		private Label ColorLabel;
		private Label WidthLabel;
		private ToolButton LayerVisible;
		private ToolButton LayerLocked;
		private ToolButton LayerActive;
		private TableLayoutPanel LayerPanel;
		private TableLayoutPanel BottomPanel;


		/// <summary>
		/// Groups all edits made in the dialog into one undo step. If the undo stack length is
		/// unchanged after the dialog closes, nothing was recorded, so UndoEnd is told to cancel
		/// the group. It returns true in every case.
		/// </summary>
		public static bool Execute(MasterForm master)
		{
			int undoBegin = Utility.UndoBegin(master.Document);
			int undoLength = master.Document.UndoHistory.UndoStackLength;

			LayerDialog dialog = new LayerDialog();
			dialog.master = master;
			dialog.ShowDialog(master);
			dialog.Dispose();

			master.Document.Update();
			master.Document.Invalidate();

			bool undoCancel = (undoLength == master.Document.UndoHistory.UndoStackLength);
			Utility.UndoEnd(master.Document, undoCancel, undoBegin);

			return true;
		}


		public LayerDialog()
		{
			// The InitializeComponent() call is required for Windows Forms designer support.
			InitializeComponent();
		}


		/// <summary>
		/// Fills the three value lists and the layer list from the document. The active layer
		/// starts selected and focused, and it is drawn in SelectAll's font, which marks it apart
		/// from rows in the list's own font.
		/// </summary>
		private void LayerDialog_Load(object sender, EventArgs e)
		{
			VectorDraw.Professional.vdObjects.vdDocument doc = this.master.Document;

			// Line types.
  		    this.LayerLine.BeginUpdate();
			this.LayerLine.Items.Clear();
			vdLineType ByLayer = doc.LineTypes.ByLayer;
			vdLineType ByBlock = doc.LineTypes.ByBlock;
			vdLineType Solid = doc.LineTypes.Solid;
			vdLineType Invisible = doc.LineTypes.Invisible;
			foreach (vdLineType item in doc.LineTypes)
			{
				// ByLayer and ByBlock are left out because a layer's own line type is chosen here.
				// This also means LayerLine.Items.IndexOf returns -1 for them later.
				if (!item.Deleted && item != ByLayer && item != ByBlock)
				{
					this.LayerLine.Items.Add(item.Name);
				}
			}
			// Switching Sorted on sorts the names once. Switching it off again keeps that order
			// without keeping the list sorted afterwards.
			this.LayerLine.Sorted = true;
			this.LayerLine.Sorted = false;
			this.LayerLine.DropDownWidth = Utility.ListWidth(this.LayerLine);
			this.LayerLine.EndUpdate();

			// Colors.
			this.LayerColor.Initialize(true);
			this.LayerColor.SetDocument(doc);

			// Line widths.
  		    this.LayerWidth.BeginUpdate();
			this.LayerWidth.Items.Clear();
			foreach (VdConstLineWeight item in Enum.GetValues(typeof(VdConstLineWeight)))
			{
                // Each remaining weight is shown in hundredths as millimetres. For example, an
                // enum value of 25 gives "0.25 mm". The same format is rebuilt in
                // LayerList_ItemSelectionChanged to find the matching entry, so both places must
                // stay the same.
                if (item != VdConstLineWeight.LW_DEFAULT && item != VdConstLineWeight.LW_BYLAYER && item != VdConstLineWeight.LW_BYBLOCK)
				{
					this.LayerWidth.Items.Add(((double)item/100).ToString("0.00", CultureInfo.InvariantCulture) + " mm");
				}
			}
			// The "Oletus" entry sits at index 0 and stands for LW_DEFAULT. DataUpdate compares
			// against it by text, and the selection refresh selects index 0 for LW_DEFAULT.
			this.LayerWidth.Items.Insert(0, "Oletus");
			this.LayerWidth.DropDownWidth = Utility.ListWidth(this.LayerWidth);
			this.LayerWidth.EndUpdate();

			// Layers.
			this.LayerList.BeginUpdate();
			this.LayerList.Items.Clear();
			foreach (vdLayer item in this.master.Document.Layers)
			{
				if (!item.Deleted)
				{
					ListViewItem list = this.LayerList.Items.Add(item.Name, 0);

					list.Tag = item;

					if (this.master.Document.ActiveLayer == item)
					{
						list.Font = this.SelectAll.Font;
						list.Selected = true;
						list.Focused = true;
					}
				}
			}
  		    this.LayerList.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
			this.LayerList.EndUpdate();
		}


		/// <summary>
		/// Writes the edit controls' values to every selected layer. A null sender applies every
		/// property; otherwise only the property of the control that raised the change is applied.
		/// It ends by refreshing the controls from the layers.
		/// </summary>
		private void DataUpdate(object sender)
		{
			bool updName = (sender == null || sender == this.LayerName);
			bool updVisible = (sender == null || sender == this.LayerVisible);
			bool updLocked = (sender == null || sender == this.LayerLocked);
			bool updActive = (sender == null || sender == this.LayerActive);
			bool updLine = (sender == null || sender == this.LayerLine);
			bool updColor = (sender == null || sender == this.LayerColor);
			bool updWidth = (sender == null || sender == this.LayerWidth);

			int listIn = 0;
			int listCount = this.LayerList.SelectedItems.Count;
			while (listIn < listCount)
			{
				ListViewItem listItem = this.LayerList.SelectedItems[listIn];
				vdLayer layer = (vdLayer) listItem.Tag;

				if (updName)
				{
					layer.Name = this.LayerName.Text;
					listItem.Text = layer.Name;

 		    		this.LayerList.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
				}

				if (updVisible)
				{
					layer.Frozen = !this.LayerVisible.Checked;
				}

				if (updLocked)
				{
					layer.Lock = this.LayerLocked.Checked;
				}

				// Making a layer active: the row whose text equals the previous active layer's
				// name gets the normal font back, and the new row gets SelectAll's font.
				if (updActive)
				{
					String oldActive = this.master.Document.ActiveLayer.Name;
					layer.Document.ActiveLayer = layer;
					for (int ii = 0; ii < this.LayerList.Items.Count; ii++)
					{
						if (Utility.StringEqual(this.LayerList.Items[ii].Text, oldActive))
						{
							this.LayerList.Items[ii].Font = this.LayerList.Font;
							this.LayerList.RedrawItems(ii, ii, true);
						}
					}
					listItem.Font = this.SelectAll.Font;
				}

				if (updLine)
				{
					layer.LineType = this.master.Document.LineTypes.FindName(this.LayerLine.Text);
				}

				if (updColor)
				{
					// The alpha blending is saved and restored so that picking a colour does not
					// change the layer's transparency.
					byte alpha = layer.PenColor.AlphaBlending;
					layer.PenColor = this.LayerColor.Color;
					layer.PenColor.AlphaBlending = alpha;
				}

				if (updWidth)
				{
					if (Utility.StringEqual(this.LayerWidth.Text, "Oletus"))
					{
						layer.LineWeight = VdConstLineWeight.LW_DEFAULT;
					}			
					else
					{
						// The first four characters are parsed as the number, for example "0.25"
						// from "0.25 mm". That number times 100 is cast to the enum, so "0.25"
						// gives 25.
						layer.LineWeight = (VdConstLineWeight) ((int) (Utility.NumberValue(this.master.Document, this.LayerWidth.Text.Substring(0, 4), Utility.NumberUnit.Drawing)*100));
					}
				}

				// Rows are repainted so that the visibility, lock and colour marks drawn by
				// LayerList_DrawItem follow the change. A name change skips this because the list
				// is re-sorted below.
				if ((updVisible || updLocked || updColor || updActive) && !updName)
				{
					int listIndex = this.LayerList.Items.IndexOf(listItem);
					this.LayerList.RedrawItems(listIndex, listIndex, true);
				}

				listIn++;
			}

			// Renaming can change a row's sorted position. The focused item is kept across Sort.
			if (updName)
			{
				// Re-sort.
				ListViewItem focused = this.LayerList.FocusedItem;
				this.LayerList.Sort();
				focused.Focused = true;
			}

			// Passing a null sender skips the name validation in the handler and only reloads the
			// controls.
			this.LayerList_ItemSelectionChanged(null, null);
		}


		/// <summary>
		/// Paints three 16-pixel marks over the left 48 pixels of the row: the visibility icon, the
		/// lock icon, then a colour swatch.
		/// </summary>
		private void LayerList_DrawItem(object sender, DrawListViewItemEventArgs e)
		{
			// The default drawing.
			e.DrawDefault = true;

			// Determine some drawing dimensions.
			Rectangle item = e.Item.Bounds;

			// Test only necessary part of the clip area for update.
			if (e.Graphics.ClipBounds.IntersectsWith(new Rectangle(item.Left, item.Top, 48, 16)))
			{
				// Draw some extra features.
				vdLayer layer = (vdLayer) e.Item.Tag;

				Bitmap visible = (layer.Frozen ? Properties.Resources.VisibleNot : Properties.Resources.Visible);
  				e.Graphics.DrawImage(visible, new Point(item.Left, item.Top));

				Bitmap locked = (layer.Lock ? Properties.Resources.Lock : Properties.Resources.LockNot);
				e.Graphics.DrawImage(locked, new Point(item.Left+16, item.Top));

				ColorComboBox.PaintColor(e.Graphics, new Rectangle(item.Left+32, item.Top, 16, 16), layer.PenColor);

				// Avoid drawing twice.
				e.Graphics.ExcludeClip(item);
			}
		}


		/// <summary>
		/// Shows the common values of the selected layers in the edit controls. A property that
		/// differs across the selection is shown as indeterminate, empty or unselected. When called
		/// by the list and the pending name edit fails validation, the controls are left unchanged.
		/// </summary>
		private void LayerList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			if (sender != null && !ValidateName())
			{
				return;
			}

			// Get selected status & data.
			this.updating = true;

			bool active = false;

			String name = "";

			// With nothing selected, these defaults show Visible unchecked and Locked unchecked.
			// All controls except the list are disabled.
			bool frozen = true;
			bool locked = false;

			vdLineType line = null;
			// -100 marks a mixed or missing width. The code below maps it to no selection in
			// LayerWidth.
			VdConstLineWeight width = (VdConstLineWeight) (-100);
			vdColor color = null;

			// These flags stay true while all selected layers agree on the property. They turn
			// false as soon as one layer differs.
			bool diffFrozen = true;
			bool diffLocked = true;
			bool diffColor = true;

			int listCount = this.LayerList.SelectedItems.Count;
			if (listCount != 0)
			{
				vdLayer layer = (vdLayer) this.LayerList.SelectedItems[0].Tag;

				active = (this.master.Document.ActiveLayer == layer);
				name = layer.Name;
				frozen = layer.Frozen;
				locked = layer.Lock;
				line = layer.LineType;
				width = layer.LineWeight;
				color = layer.PenColor;

				for (int ii = 1; ii < listCount; ii++)
				{
					layer = (vdLayer) this.LayerList.SelectedItems[ii].Tag;

					// The name is blanked for multiple selections. LayerName is enabled only when
					// exactly one layer is selected.
					name = "";
					if (frozen != layer.Frozen)
					{
						diffFrozen = false;
					}
					if (locked != layer.Lock)
					{
						diffLocked = false;
					}
					if (line != layer.LineType)
					{
						line = null;
					}
					if (width != layer.LineWeight)
					{
						width = (VdConstLineWeight) (-100);
					}
					if (color != layer.PenColor)
					{
						diffColor = false;
					}
				}
			}

			this.LayerName.Text = name;
			this.LayerName.Tag = name;
			Utility.MenuEnable(this.LayerName, (listCount == 1));

			this.LayerVisible.CheckState = (diffFrozen ? (frozen ? CheckState.Unchecked : CheckState.Checked) : CheckState.Indeterminate);
			Utility.MenuEnable(this.LayerVisible, (listCount != 0));

			this.LayerLocked.CheckState = (diffLocked ? (locked ? CheckState.Checked : CheckState.Unchecked) : CheckState.Indeterminate);
			Utility.MenuEnable(this.LayerLocked, (listCount != 0));

			if (this.LayerActive.Checked != ((listCount == 1) && active))
			{
				this.LayerActive.Checked = ((listCount == 1) && active);
			}
			// Active can only be set, not cleared, so it is enabled only for a single layer that
			// is not already active.
			Utility.MenuEnable(this.LayerActive, (listCount == 1) && !active);

			this.LayerLine.SelectedIndex = (line != null ? this.LayerLine.Items.IndexOf(line.Name) : -1);
			Utility.MenuEnable(this.LayerLine, (listCount != 0));

			this.LayerColor.Color = (diffColor ? color : null);
			Utility.MenuEnable(this.LayerColor, (listCount != 0));

			if (width == VdConstLineWeight.LW_DEFAULT)
			{
				this.LayerWidth.SelectedIndex = 0;
			}
			else if (width != (VdConstLineWeight) (-100))
			{
				String widthStr = ((double)width/100).ToString("0.00", CultureInfo.InvariantCulture) + " mm";
				this.LayerWidth.SelectedIndex = this.LayerWidth.Items.IndexOf(widthStr);
			}
			else
			{
				this.LayerWidth.SelectedIndex = -1;
			}
			Utility.MenuEnable(this.LayerWidth, (listCount != 0));

			Utility.MenuEnable(this.LayerDelete, (listCount != 0));

			this.updating = false;
		}


		/// <summary>
		/// Return and Escape are marked as input keys so they reach Name_KeyDown. Otherwise the
		/// form would treat them as dialog keys and press CloseButton, which is both AcceptButton
		/// and CancelButton.
		/// </summary>
		private void Name_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape)
			{
				e.IsInputKey = true;
			}
		}


		private void Name_KeyDown(object sender, KeyEventArgs e)
		{
			Control control = sender as Control;

			if (e.KeyCode == Keys.Return)
			{
				Name_Validating(sender, new CancelEventArgs(false));
				e.SuppressKeyPress = true;
			}
			else if (e.KeyCode == Keys.Escape)
			{
				// Tag holds the name shown at the last refresh, so Escape restores it.
				control.Text = control.Tag as String;
				e.SuppressKeyPress = true;
			}
		}


		/// <summary>
		/// Tries the new name on the first selected layer. If the assignment throws, focus stays in
		/// the box with the text selected and an error is shown. On success, when the text differs
		/// from the last shown name, DataUpdate refreshes the list text and order.
		/// </summary>
		private void Name_Validating(object sender, CancelEventArgs e)
		{
			if (this.updating || !this.Visible)
				return;

			if (sender == this.LayerName)
			{
		    	try
				{
					(this.LayerList.SelectedItems[0].Tag as vdLayer).Name = this.LayerName.Text;
				}
				catch
				{
					e.Cancel = true;
					this.LayerName.SelectAll();
					Utility.Beep();
					MessageBox.Show(this.master, "Nimi on jo varattu toiselle (ehkä poistetulle) kuvatasolle", "Nimi", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			if (!e.Cancel && !Utility.StringEqual(this.LayerName.Text, this.LayerName.Tag as String))
			{
				DataUpdate(sender);
			}
		}

		/// <summary>
		/// Returns false only when the name box has focus, its text was changed and
		/// Utility.CheckValidation rejects it. Every action handler checks this first, so a pending
		/// invalid name blocks other edits.
		/// </summary>
		private bool ValidateName()
		{
			if (this.ActiveControl == this.LayerName && !Utility.StringEqual(this.LayerName.Text, this.LayerName.Tag as String) && !Utility.CheckValidation(this.LayerName))
			{
				return false;
			}

			return true;
		}


		/// <summary>
		/// Handles clicks on the three state buttons and committed selections in the three combo
		/// boxes. The buttons have AutoCheck off, so their Checked state is toggled here before
		/// DataUpdate reads it. Active is only ever set to true.
		/// </summary>
		private void Value_Selected(object sender, EventArgs e)
		{
			if (this.updating)
				return;

			if (!ValidateName())
				return;

			if (sender == this.LayerVisible)
			{
				this.LayerVisible.Checked = !this.LayerVisible.Checked;
			}
			else if (sender == this.LayerLocked)
			{
				this.LayerLocked.Checked = !this.LayerLocked.Checked;
			}
			else if (sender == this.LayerActive)
			{
				this.LayerActive.Checked = true;
			}

			DataUpdate(sender);
		}


		private void Select_Click(object sender, EventArgs e)
		{
			if (!ValidateName())
				return;

			this.LayerList.BeginUpdate();

			int listIn = 0;
			int listCount = this.LayerList.Items.Count;
			while (listIn < listCount)
			{
				// SelectAll selects every row; SelectInvert flips each row's selection.
				this.LayerList.Items[listIn].Selected = (sender == this.SelectAll || !this.LayerList.Items[listIn].Selected);
				listIn++;
			}

			this.LayerList.EndUpdate();
		}


		/// <summary>
		/// The selection is cleared first so the new layer ends up the only one selected. The name
		/// tries "Uusi", then "Uusi1", "Uusi2" and so on until FindName finds no layer with it.
		/// Focus moves to the name box so the layer can be renamed at once.
		/// </summary>
		private void LayerNew_Click(object sender, EventArgs e)
		{
			if (!ValidateName())
				return;

			this.LayerList.BeginUpdate();

			this.LayerList.SelectedItems.Clear();

			String newName = "Uusi";
			int index = 0;
            while (this.master.Document.Layers.FindName(newName) != null)
            {
                newName = "Uusi" + (++index).ToString();
            }
			vdLayer layer = this.master.Document.Layers.Add(newName);
			ListViewItem list = this.LayerList.Items.Add(layer.Name, 0);
			list.Tag = layer;
			list.Selected = true;
			list.Focused = true;

			LayerName.Focus();

			this.LayerList.EndUpdate();
		}


		/// <summary>
		/// For each selected layer, the code sets Deleted and then checks whether it held,
		/// swallowing any exception. If not, it reports the active layer or the default layer.
		/// Otherwise it asks whether to delete the layer's referencing figures and then retries.
		/// Rows are removed only for layers actually deleted.
		/// </summary>
		private void LayerDelete_Click(object sender, EventArgs e)
		{
			if (!ValidateName())
				return;

			if (MessageBox.Show(this.master, "Poistetaanko " + this.LayerList.SelectedItems.Count.ToString() + " kuvataso(a)?\t", "Poista", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
			{
				this.LayerList.BeginUpdate();

				foreach (ListViewItem item in this.LayerList.SelectedItems)
				{
					try
					{
						(item.Tag as vdLayer).Deleted = true;
					}
					catch
					{
					}

					if ((item.Tag as vdLayer).Deleted)
					{
						item.Remove();
					}
					else if ((vdLayer) item.Tag == this.master.Document.ActiveLayer)
					{
						MessageBox.Show(this.master, "Aktiivista tasoa (" + (item.Tag as vdLayer).Name + ") ei voi poistaa.", "Poista", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else if (this.master.Document.Layers.IsDefault((item.Tag as vdLayer)))
					{
						MessageBox.Show(this.master, "0-tasoa ei voi poistaa.", "Poista", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else if (MessageBox.Show(this.master, "Tasolla " + (item.Tag as vdLayer).Name + " on kappaleita. Poistetaanko kuvataso silti?", "Poista", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
					{
						var figs = (item.Tag as vdLayer).GetReferenceObjects();
						foreach (vdFigure it2 in figs)
						{
							it2.Deleted = true;
						}

						try
						{
							(item.Tag as vdLayer).Deleted = true;
						}
						catch
						{
						}

						if ((item.Tag as vdLayer).Deleted)
						{
							item.Remove();
						}
					}
				}

				this.LayerList.EndUpdate();
			}
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Builds the layout. The state buttons' Click events and the combo boxes'
		/// SelectionChangeCommitted events all go to Value_Selected; LayerName's key and validation
		/// events go to the Name handlers; the list is owner-drawn and sorted ascending.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			GroupBox LayerGroup;
			ComponentResourceManager resources = new ComponentResourceManager(typeof(LayerDialog));
			this.WidthLabel = new Label();
			this.NameLabel = new Label();
			this.LayerName = new TextBox();
			this.ColorLabel = new Label();
			this.StatusLabel = new Label();
			this.LineLabel = new Label();
			this.CloseButton = new Button();
			this.Images = new ImageList(this.components);
			this.LayerList = new ListView();
			this.ListColumn = new ColumnHeader();
			this.LayerNew = new ToolButton();
			this.LayerDelete = new ToolButton();
			this.SelectInvert = new ToolButton();
			this.SelectAll = new ToolButton();
			this.LayerWidth = new TextComboBox();
			this.LayerColor = new ColorComboBox();
			this.LayerLine = new TextComboBox();
			this.LayerLocked = new ToolButton();
			this.LayerActive = new ToolButton();
			this.LayerVisible = new ToolButton();
			this.LayerPanel = new TableLayoutPanel();
			this.BottomPanel = new TableLayoutPanel();
			LayerGroup = new GroupBox();
			LayerGroup.SuspendLayout();
			this.LayerPanel.SuspendLayout();
			this.BottomPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// LayerGroup
			//
			LayerGroup.Controls.Add(this.LayerPanel);
			LayerGroup.ForeColor = SystemColors.GrayText;
			LayerGroup.Location = new Point(389, 13);
			LayerGroup.Margin = new Padding(0);
			LayerGroup.Name = "LayerGroup";
			LayerGroup.Padding = new Padding(0);
			LayerGroup.Size = new Size(268, 138);
			LayerGroup.TabIndex = 107;
			LayerGroup.TabStop = false;
			LayerGroup.Text = "Ominaisuudet";
			//
			// WidthLabel
			//
			this.WidthLabel.AutoSize = true;
			this.WidthLabel.Dock = DockStyle.Fill;
			this.WidthLabel.ForeColor = SystemColors.GrayText;
			this.WidthLabel.Location = new Point(118, 87);
			this.WidthLabel.Margin = new Padding(0);
			this.WidthLabel.Name = "WidthLabel";
			this.WidthLabel.Padding = new Padding(0, 0, 0, 3);
			this.WidthLabel.Size = new Size(66, 23);
			this.WidthLabel.TabIndex = 118;
			this.WidthLabel.Text = "Leveys";
			this.WidthLabel.TextAlign = ContentAlignment.MiddleRight;
			//
			// NameLabel
			//
			this.NameLabel.AutoSize = true;
			this.NameLabel.Dock = DockStyle.Fill;
			this.NameLabel.ForeColor = SystemColors.GrayText;
			this.NameLabel.Location = new Point(0, 0);
			this.NameLabel.Margin = new Padding(0);
			this.NameLabel.Name = "NameLabel";
			this.NameLabel.Padding = new Padding(0, 0, 0, 3);
			this.NameLabel.Size = new Size(37, 23);
			this.NameLabel.TabIndex = 114;
			this.NameLabel.Text = "Nimi";
			this.NameLabel.TextAlign = ContentAlignment.MiddleRight;
			//
			// LayerName
			//
			this.LayerPanel.SetColumnSpan(this.LayerName, 5);
			this.LayerName.Dock = DockStyle.Fill;
			this.LayerName.ForeColor = SystemColors.WindowText;
			this.LayerName.Location = new Point(37, 0);
			this.LayerName.Margin = new Padding(0);
			this.LayerName.MinimumSize = new Size(4, 21);
			this.LayerName.Name = "LayerName";
			this.LayerName.Size = new Size(220, 23);
			this.LayerName.TabIndex = 9;
			this.LayerName.WordWrap = false;
			this.LayerName.KeyDown += new KeyEventHandler(this.Name_KeyDown);
			this.LayerName.PreviewKeyDown += new PreviewKeyDownEventHandler(this.Name_PreviewKeyDown);
			this.LayerName.Validating += new CancelEventHandler(this.Name_Validating);
			//
			// ColorLabel
			//
			this.ColorLabel.AutoSize = true;
			this.ColorLabel.Dock = DockStyle.Fill;
			this.ColorLabel.ForeColor = SystemColors.GrayText;
			this.ColorLabel.Location = new Point(0, 87);
			this.ColorLabel.Margin = new Padding(0);
			this.ColorLabel.Name = "ColorLabel";
			this.ColorLabel.Padding = new Padding(0, 0, 0, 3);
			this.ColorLabel.Size = new Size(37, 23);
			this.ColorLabel.TabIndex = 117;
			this.ColorLabel.Text = "Väri";
			this.ColorLabel.TextAlign = ContentAlignment.MiddleRight;
			//
			// StatusLabel
			//
			this.StatusLabel.AutoSize = true;
			this.StatusLabel.Dock = DockStyle.Fill;
			this.StatusLabel.ForeColor = SystemColors.GrayText;
			this.StatusLabel.Location = new Point(0, 29);
			this.StatusLabel.Margin = new Padding(0);
			this.StatusLabel.Name = "StatusLabel";
			this.StatusLabel.Padding = new Padding(0, 0, 0, 3);
			this.StatusLabel.Size = new Size(37, 23);
			this.StatusLabel.TabIndex = 115;
			this.StatusLabel.Text = "Tila";
			this.StatusLabel.TextAlign = ContentAlignment.MiddleRight;
			//
			// LineLabel
			//
			this.LineLabel.AutoSize = true;
			this.LineLabel.Dock = DockStyle.Fill;
			this.LineLabel.ForeColor = SystemColors.GrayText;
			this.LineLabel.Location = new Point(0, 58);
			this.LineLabel.Margin = new Padding(0);
			this.LineLabel.Name = "LineLabel";
			this.LineLabel.Padding = new Padding(0, 0, 0, 3);
			this.LineLabel.Size = new Size(37, 23);
			this.LineLabel.TabIndex = 116;
			this.LineLabel.Text = "Viiva";
			this.LineLabel.TextAlign = ContentAlignment.MiddleRight;
			//
			// CloseButton
			//
			this.CloseButton.DialogResult = DialogResult.Cancel;
			this.CloseButton.FlatStyle = FlatStyle.System;
			this.CloseButton.Location = new Point(580, 317);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new Size(78, 25);
			this.CloseButton.TabIndex = 0;
			this.CloseButton.Text = "&Sulje";
			this.CloseButton.UseVisualStyleBackColor = true;
			//
			// Images
			//
			this.Images.ColorDepth = ColorDepth.Depth8Bit;
			this.Images.ImageSize = new Size(45, 16);
			this.Images.TransparentColor = Color.Transparent;
			//
			// LayerList
			//
			this.LayerList.Columns.AddRange(new ColumnHeader[] { this.ListColumn });
			this.LayerList.HeaderStyle = ColumnHeaderStyle.None;
			this.LayerList.HideSelection = false;
			this.LayerList.LabelWrap = false;
			this.LayerList.Location = new Point(16, 16);
			this.LayerList.Name = "LayerList";
			this.LayerList.OwnerDraw = true;
			this.LayerList.ShowGroups = false;
			this.LayerList.ShowItemToolTips = true;
			this.LayerList.Size = new Size(357, 299);
			this.LayerList.SmallImageList = this.Images;
			this.LayerList.Sorting = SortOrder.Ascending;
			this.LayerList.TabIndex = 1;
			this.LayerList.UseCompatibleStateImageBehavior = false;
			this.LayerList.View = View.Details;
			this.LayerList.DrawItem += new DrawListViewItemEventHandler(this.LayerList_DrawItem);
			this.LayerList.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.LayerList_ItemSelectionChanged);
			//
			// ListColumn
			//
			this.ListColumn.Text = "";
			this.ListColumn.Width = 0;
			//
			// LayerNew
			//
			this.LayerNew.Appearance = Appearance.Button;
			this.LayerNew.AutoCheck = false;
			this.LayerNew.FlatAppearance.BorderSize = 0;
			this.LayerNew.FlatAppearance.CheckedBackColor = Color.FromArgb(190, 205, 225);
			this.LayerNew.FlatAppearance.MouseDownBackColor = Color.FromArgb(190, 205, 225);
			this.LayerNew.FlatAppearance.MouseOverBackColor = Color.FromArgb(205, 220, 240);
			this.LayerNew.FlatStyle = FlatStyle.Flat;
			this.LayerNew.Image = (Image) resources.GetObject("LayerNew.Image");
			this.LayerNew.ImageAlign = ContentAlignment.MiddleLeft;
			this.LayerNew.Location = new Point(299, 0);
			this.LayerNew.Margin = new Padding(0);
			this.LayerNew.Name = "LayerNew";
			this.LayerNew.Size = new Size(58, 23);
			this.LayerNew.TabIndex = 113;
			this.LayerNew.TabStop = false;
			this.LayerNew.Text = "      Uusi";
			this.LayerNew.Click += new EventHandler(this.LayerNew_Click);
			//
			// LayerDelete
			//
			this.LayerDelete.Appearance = Appearance.Button;
			this.LayerDelete.AutoCheck = false;
			this.LayerDelete.FlatAppearance.BorderSize = 0;
			this.LayerDelete.FlatAppearance.CheckedBackColor = Color.FromArgb(190, 205, 225);
			this.LayerDelete.FlatAppearance.MouseDownBackColor = Color.FromArgb(190, 205, 225);
			this.LayerDelete.FlatAppearance.MouseOverBackColor = Color.FromArgb(205, 220, 240);
			this.LayerDelete.FlatStyle = FlatStyle.Flat;
			this.LayerDelete.Image = (Image) resources.GetObject("LayerDelete.Image");
			this.LayerDelete.ImageAlign = ContentAlignment.MiddleLeft;
			this.LayerDelete.Location = new Point(229, 0);
			this.LayerDelete.Margin = new Padding(0);
			this.LayerDelete.Name = "LayerDelete";
			this.LayerDelete.Size = new Size(69, 23);
			this.LayerDelete.TabIndex = 112;
			this.LayerDelete.TabStop = false;
			this.LayerDelete.Text = "      Poista";
			this.LayerDelete.Click += new EventHandler(this.LayerDelete_Click);
			//
			// SelectInvert
			//
			this.SelectInvert.Appearance = Appearance.Button;
			this.SelectInvert.AutoCheck = false;
			this.SelectInvert.FlatAppearance.BorderSize = 0;
			this.SelectInvert.FlatAppearance.CheckedBackColor = Color.FromArgb(190, 205, 225);
			this.SelectInvert.FlatAppearance.MouseDownBackColor = Color.FromArgb(190, 205, 225);
			this.SelectInvert.FlatAppearance.MouseOverBackColor = Color.FromArgb(205, 220, 240);
			this.SelectInvert.FlatStyle = FlatStyle.Flat;
			this.SelectInvert.Image = (Image) resources.GetObject("SelectInvert.Image");
			this.SelectInvert.ImageAlign = ContentAlignment.MiddleLeft;
			this.SelectInvert.Location = new Point(66, 0);
			this.SelectInvert.Margin = new Padding(0);
			this.SelectInvert.Name = "SelectInvert";
			this.SelectInvert.Size = new Size(77, 23);
			this.SelectInvert.TabIndex = 111;
			this.SelectInvert.TabStop = false;
			this.SelectInvert.Text = "      Käännä";
			this.SelectInvert.Click += new EventHandler(this.Select_Click);
			//
			// SelectAll
			//
			this.SelectAll.Appearance = Appearance.Button;
			this.SelectAll.AutoCheck = false;
			this.SelectAll.FlatAppearance.BorderSize = 0;
			this.SelectAll.FlatAppearance.CheckedBackColor = Color.FromArgb(190, 205, 225);
			this.SelectAll.FlatAppearance.MouseDownBackColor = Color.FromArgb(190, 205, 225);
			this.SelectAll.FlatAppearance.MouseOverBackColor = Color.FromArgb(205, 220, 240);
			this.SelectAll.FlatStyle = FlatStyle.Flat;
			this.SelectAll.Image = (Image) resources.GetObject("SelectAll.Image");
			this.SelectAll.ImageAlign = ContentAlignment.MiddleLeft;
			this.SelectAll.Location = new Point(0, 0);
			this.SelectAll.Margin = new Padding(0);
			this.SelectAll.Name = "SelectAll";
			this.SelectAll.Size = new Size(65, 23);
			this.SelectAll.TabIndex = 110;
			this.SelectAll.TabStop = false;
			this.SelectAll.Text = "      Kaikki";
			this.SelectAll.Click += new EventHandler(this.Select_Click);
			//
			// LayerWidth
			//
			this.LayerWidth.Dock = DockStyle.Fill;
			this.LayerWidth.DrawMode = DrawMode.OwnerDrawVariable;
			this.LayerWidth.DropDownStyle = ComboBoxStyle.DropDownList;
			this.LayerWidth.FlatStyle = FlatStyle.System;
			this.LayerWidth.ForeColor = SystemColors.WindowText;
			this.LayerWidth.IntegralHeight = false;
			this.LayerWidth.Location = new Point(185, 87);
			this.LayerWidth.Margin = new Padding(0);
			this.LayerWidth.MaxDropDownItems = 10;
			this.LayerWidth.Name = "LayerWidth";
			this.LayerWidth.Size = new Size(72, 23);
			this.LayerWidth.TabIndex = 13;
			this.LayerWidth.TabStop = false;
			this.LayerWidth.SelectionChangeCommitted += new EventHandler(this.Value_Selected);
			//
			// LayerColor
			//
			this.LayerColor.Color = null;
			this.LayerColor.Dock = DockStyle.Fill;
			this.LayerColor.DrawMode = DrawMode.OwnerDrawVariable;
			this.LayerColor.DropDownStyle = ComboBoxStyle.DropDownList;
			this.LayerColor.FlatStyle = FlatStyle.System;
			this.LayerColor.ForeColor = SystemColors.WindowText;
			this.LayerColor.IntegralHeight = false;
			this.LayerColor.Location = new Point(37, 87);
			this.LayerColor.Margin = new Padding(0);
			this.LayerColor.MaxDropDownItems = 10;
			this.LayerColor.Name = "LayerColor";
			this.LayerColor.Size = new Size(80, 23);
			this.LayerColor.TabIndex = 12;
			this.LayerColor.TabStop = false;
			this.LayerColor.SelectionChangeCommitted += new EventHandler(this.Value_Selected);
			//
			// LayerLine
			//
			this.LayerPanel.SetColumnSpan(this.LayerLine, 5);
			this.LayerLine.Dock = DockStyle.Fill;
			this.LayerLine.DrawMode = DrawMode.OwnerDrawVariable;
			this.LayerLine.DropDownStyle = ComboBoxStyle.DropDownList;
			this.LayerLine.FlatStyle = FlatStyle.System;
			this.LayerLine.ForeColor = SystemColors.WindowText;
			this.LayerLine.IntegralHeight = false;
			this.LayerLine.Location = new Point(37, 58);
			this.LayerLine.Margin = new Padding(0);
			this.LayerLine.MaxDropDownItems = 10;
			this.LayerLine.Name = "LayerLine";
			this.LayerLine.Size = new Size(220, 23);
			this.LayerLine.TabIndex = 11;
			this.LayerLine.TabStop = false;
			this.LayerLine.SelectionChangeCommitted += new EventHandler(this.Value_Selected);
			//
			// LayerLocked
			//
			this.LayerLocked.Appearance = Appearance.Button;
			this.LayerLocked.AutoCheck = false;
			this.LayerLocked.Dock = DockStyle.Fill;
			this.LayerLocked.FlatAppearance.BorderSize = 0;
			this.LayerLocked.FlatAppearance.CheckedBackColor = Color.FromArgb(190, 205, 225);
			this.LayerLocked.FlatAppearance.MouseDownBackColor = Color.FromArgb(190, 205, 225);
			this.LayerLocked.FlatAppearance.MouseOverBackColor = Color.FromArgb(205, 220, 240);
			this.LayerLocked.FlatStyle = FlatStyle.Flat;
			this.LayerLocked.ForeColor = SystemColors.ControlText;
			this.LayerLocked.Image = Properties.Resources.Lock;
			this.LayerLocked.ImageAlign = ContentAlignment.MiddleLeft;
			this.LayerLocked.Location = new Point(118, 29);
			this.LayerLocked.Margin = new Padding(0);
			this.LayerLocked.Name = "LayerLocked";
			this.LayerLocked.Size = new Size(66, 23);
			this.LayerLocked.TabIndex = 120;
			this.LayerLocked.TabStop = false;
			this.LayerLocked.Text = "      Lukko";
			this.LayerLocked.Click += new EventHandler(this.Value_Selected);
			//
			// LayerActive
			//
			this.LayerActive.Appearance = Appearance.Button;
			this.LayerActive.AutoCheck = false;
			this.LayerActive.Dock = DockStyle.Fill;
			this.LayerActive.FlatAppearance.BorderSize = 0;
			this.LayerActive.FlatAppearance.CheckedBackColor = Color.FromArgb(190, 205, 225);
			this.LayerActive.FlatAppearance.MouseDownBackColor = Color.FromArgb(190, 205, 225);
			this.LayerActive.FlatAppearance.MouseOverBackColor = Color.FromArgb(205, 220, 240);
			this.LayerActive.FlatStyle = FlatStyle.Flat;
			this.LayerActive.ForeColor = SystemColors.ControlText;
			this.LayerActive.ImageAlign = ContentAlignment.MiddleLeft;
			this.LayerActive.Location = new Point(185, 29);
			this.LayerActive.Margin = new Padding(0);
			this.LayerActive.Name = "LayerActive";
			this.LayerActive.Size = new Size(72, 23);
			this.LayerActive.TabIndex = 121;
			this.LayerActive.TabStop = false;
			this.LayerActive.Text = "Aktiivi";
			this.LayerActive.TextAlign = ContentAlignment.MiddleCenter;
			this.LayerActive.Click += new EventHandler(this.Value_Selected);
			//
			// LayerVisible
			//
			this.LayerVisible.Appearance = Appearance.Button;
			this.LayerVisible.AutoCheck = false;
			this.LayerVisible.Dock = DockStyle.Fill;
			this.LayerVisible.FlatAppearance.BorderSize = 0;
			this.LayerVisible.FlatAppearance.CheckedBackColor = Color.FromArgb(190, 205, 225);
			this.LayerVisible.FlatAppearance.MouseDownBackColor = Color.FromArgb(190, 205, 225);
			this.LayerVisible.FlatAppearance.MouseOverBackColor = Color.FromArgb(205, 220, 240);
			this.LayerVisible.FlatStyle = FlatStyle.Flat;
			this.LayerVisible.ForeColor = SystemColors.ControlText;
			this.LayerVisible.Image = Properties.Resources.Visible;
			this.LayerVisible.ImageAlign = ContentAlignment.MiddleLeft;
			this.LayerVisible.Location = new Point(37, 29);
			this.LayerVisible.Margin = new Padding(0);
			this.LayerVisible.Name = "LayerVisible";
			this.LayerVisible.Size = new Size(80, 23);
			this.LayerVisible.TabIndex = 119;
			this.LayerVisible.TabStop = false;
			this.LayerVisible.Text = "      Näkyvä";
			this.LayerVisible.Click += new EventHandler(this.Value_Selected);
			//
			// LayerPanel
			//
			this.LayerPanel.ColumnCount = 7;
			this.LayerPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 37F));
			this.LayerPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
			this.LayerPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1F));
			this.LayerPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 66F));
			this.LayerPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1F));
			this.LayerPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 72F));
			this.LayerPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
			this.LayerPanel.Controls.Add(this.LayerLine, 1, 4);
			this.LayerPanel.Controls.Add(this.LayerWidth, 5, 6);
			this.LayerPanel.Controls.Add(this.WidthLabel, 3, 6);
			this.LayerPanel.Controls.Add(this.LayerColor, 1, 6);
			this.LayerPanel.Controls.Add(this.NameLabel, 0, 0);
			this.LayerPanel.Controls.Add(this.LayerName, 1, 0);
			this.LayerPanel.Controls.Add(this.LayerActive, 5, 2);
			this.LayerPanel.Controls.Add(this.LayerLocked, 3, 2);
			this.LayerPanel.Controls.Add(this.StatusLabel, 0, 2);
			this.LayerPanel.Controls.Add(this.LineLabel, 0, 4);
			this.LayerPanel.Controls.Add(this.LayerVisible, 1, 2);
			this.LayerPanel.Controls.Add(this.ColorLabel, 0, 6);
			this.LayerPanel.Location = new Point(2, 18);
			this.LayerPanel.Name = "LayerPanel";
			this.LayerPanel.RowCount = 8;
			this.LayerPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
			this.LayerPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 6F));
			this.LayerPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
			this.LayerPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 6F));
			this.LayerPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
			this.LayerPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 6F));
			this.LayerPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
			this.LayerPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
			this.LayerPanel.Size = new Size(262, 116);
			this.LayerPanel.TabIndex = 114;
			//
			// BottomPanel
			//
			this.BottomPanel.ColumnCount = 8;
			this.BottomPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 65F));
			this.BottomPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1F));
			this.BottomPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 77F));
			this.BottomPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 86F));
			this.BottomPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 69F));
			this.BottomPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1F));
			this.BottomPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 58F));
			this.BottomPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
			this.BottomPanel.Controls.Add(this.SelectAll, 0, 0);
			this.BottomPanel.Controls.Add(this.LayerNew, 6, 0);
			this.BottomPanel.Controls.Add(this.SelectInvert, 2, 0);
			this.BottomPanel.Controls.Add(this.LayerDelete, 4, 0);
			this.BottomPanel.Location = new Point(16, 318);
			this.BottomPanel.Name = "BottomPanel";
			this.BottomPanel.RowCount = 2;
			this.BottomPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
			this.BottomPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
			this.BottomPanel.Size = new Size(379, 33);
			this.BottomPanel.TabIndex = 114;
			//
			// LayerDialog
			//
			this.AcceptButton = this.CloseButton;
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.CancelButton = this.CloseButton;
			this.ClientSize = new Size(673, 357);
			this.Controls.Add(this.BottomPanel);
			this.Controls.Add(this.CloseButton);
			this.Controls.Add(LayerGroup);
			this.Controls.Add(this.LayerList);
			this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LayerDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Kuvatasot";
			this.Load += new EventHandler(this.LayerDialog_Load);
			LayerGroup.ResumeLayout(false);
			this.LayerPanel.ResumeLayout(false);
			this.LayerPanel.PerformLayout();
			this.BottomPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
