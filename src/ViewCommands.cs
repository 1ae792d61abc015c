/*
 * Implements the view and layer commands for the VectorDraw document held by the master form.
 * These cover zoom, pan, standard views, shading styles, line-width and hatch display, and layer
 * operations such as pick, select, hide, lock and clean. MenuUpdate sets the enabled and checked
 * state of the menu items. It rebuilds the layout submenu, the layer combo list, the shown layer
 * and the all-locked flag only when the dirty flags set by DocumentChanged, LayoutChanged,
 * LayerChanged and SelectionChanged ask for it. The layer combo is owner-drawn with visibility,
 * lock and colour icons, and clicks on the icon columns toggle the layer instead of choosing it.
 * Most document edits sit between Utility.UndoBegin and UndoEnd so each becomes one undo group.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using VectorDraw.Geometry;
using VectorDraw.Render;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace mm
{
	/// <summary>
	/// Menu handler for view and layer commands; it also owns the tooltip and event wiring of the
	/// layer combo box on the master form.
	/// </summary>
	internal class ViewCommands : Commands, IDisposable
	{
		/// <summary>
		/// Lock-layer method passed to getUserEntity when LayerPick asks the user for a figure.
		/// </summary>
		private const vdDocument.LockLayerMethodEnum PickLockMethod = (vdDocument.LockLayerMethodEnum)118;
		/// <summary>
		/// Lock-layer method installed on the document during the interactive hide and entity-lock
		/// loops, and passed to GetEntityFromPoint there; the previous method is restored when each
		/// loop ends.
		/// </summary>
		private const vdDocument.LockLayerMethodEnum HideLockMethod = (vdDocument.LockLayerMethodEnum)127;
		/// <summary>
		/// Check mode passed to vdSelection.AddItem when LayerSelect adds figures.
		/// </summary>
		private const vdSelection.AddItemCheck SelectItemCheck = (vdSelection.AddItemCheck)3;

		/// <summary>
		/// Owner-drawn tooltip that shows a layer name in the dropped list when the name is wider
		/// than its row.
		/// </summary>
		private ToolTip layertooltip;
		private bool layerupdate = true;
		/// <summary>
		/// Set when an icon click toggled a layer while the list was open; Layer_DropDownClosed
		/// then runs the deferred MenuUpdate.
		/// </summary>
		private bool layerchanged = false;
		/// <summary>
		/// True only while MenuUpdate sets SelectedIndex, so Layer_SelectionChangeCommitted ignores
		/// that change.
		/// </summary>
		private bool layerignore = false;
		/// <summary>
		/// True while the layer dialog is open; MenuUpdate returns at once during that time.
		/// </summary>
		private bool layerdialog = false;
		/// <summary>
		/// Layer shown in the combo, or null when the selected figures lie on more than one layer.
		/// </summary>
		private vdLayer layeractive;
		private bool selectionupdate = true;
		private bool layoutupdate = true;
		private bool lockupdate = true;
		/// <summary>
		/// Cached result of the lock scan in MenuUpdate, valid until lockupdate is set again.
		/// </summary>
		private bool alllocked = false;

		public ViewCommands(MasterForm master) : base(master)
		{
			double scale = master.ScreenScale;
			// Fixed width of 90 pixels scaled by the screen scale; the height of 0 is passed
			// unchanged.
			Size size = new Size((int)(90f * scale), 0);
			master.ToggleUCS.FixedSize = size;
			layertooltip = new ToolTip();
			layertooltip.OwnerDraw = true;
			layertooltip.Popup += new PopupEventHandler(LayerToolTip_Popup);
			layertooltip.Draw += new DrawToolTipEventHandler(LayerToolTip_Draw);
			Master.LayerActive.DropDownClosed += new EventHandler(Layer_DropDownClosed);
			Master.LayerActive.DrawItem += new DrawItemEventHandler(Layer_DrawItem);
			Master.LayerActive.ListMouseDown += new ListClickComboBox.ListMouseDownHandler(Layer_ListMouseDown);
			Master.LayerActive.SelectionChangeCommitted += new EventHandler(Layer_SelectionChangeCommitted);
			Master.AddNonRepeatAction("LayerManage");
			Master.AddNonRepeatAction("ViewWidths");
			Master.AddNonRepeatAction("ViewFills");
		}

		public void Dispose()
		{
			if (layertooltip != null)
			{
				layertooltip.Dispose();
			}
		}

		/// <summary>
		/// Finalizer detaching the handlers attached in the constructor.
		/// </summary>
		~ViewCommands()
		{
			layertooltip.Popup -= new PopupEventHandler(LayerToolTip_Popup);
			layertooltip.Draw -= new DrawToolTipEventHandler(LayerToolTip_Draw);
			Master.LayerActive.DropDownClosed -= new EventHandler(Layer_DropDownClosed);
			Master.LayerActive.DrawItem -= new DrawItemEventHandler(Layer_DrawItem);
			Master.LayerActive.ListMouseDown -= new ListClickComboBox.ListMouseDownHandler(Layer_ListMouseDown);
			Master.LayerActive.SelectionChangeCommitted -= new EventHandler(Layer_SelectionChangeCommitted);
		}

		public override void MenuUpdate()
		{
			// While LayerManage runs its dialog the menus keep their state; LayerManage calls
			// LayerChanged afterwards so the next update rebuilds the list.
			if (layerdialog)
			{
				return;
			}
			vdDocument doc = Master.Document;
			vdSelection sel = Master.Selection;
			vdRender.Mode sha = doc.RenderMode;
			bool zup = doc.ActiveLayOut.World2ViewMatrix.Zdir.Is001();
			bool idl = Master.Idle;
			bool ask = sel != null && sel.Count > 0;

			Utility.MenuEnable(Master.ScreenRefresh, idl);
			Utility.MenuEnable(Master.ScreenLayout, idl);

			if (layoutupdate)
			{
				// Keeps the first sub-item and drops the layout buttons added by the previous
				// rebuild before adding the current ones.
				while (Master.ScreenLayout.SubItems.Count > 1)
				{
					Master.ScreenLayout.SubItems.RemoveAt(1);
				}
				foreach (vdLayout layout in Master.Document.LayOuts)
				{
					if (!layout.Deleted)
					{
						// Each button is named from the layout Id, shows the layout name and is
						// routed through Master.MenuClick with the tag LayoutPaper.
						DevComponents.DotNetBar.ButtonItem bi = new DevComponents.DotNetBar.ButtonItem("Layout" + layout.Id, layout.Name);
						bi.Image = Properties.Resources.ViewPaper;
						bi.Tag = "LayoutPaper";
						bi.Click += new EventHandler(Master.MenuClick);
						Master.ScreenLayout.SubItems.Add(bi);
					}
				}
				layoutupdate = false;
			}
			bool mod = doc.ActiveLayOut.IsModel;
			Master.ScreenLayout.Image = mod ? Properties.Resources.ViewModel32 : Properties.Resources.ViewPaper32;
			Utility.MenuCheck(Master.LayoutModel, mod);
			string name = doc.ActiveLayOut.Name;
			foreach (DevComponents.DotNetBar.ButtonItem bi in Master.ScreenLayout.SubItems)
			{
				if (bi != Master.LayoutModel)
				{
					// Checks only the layout button whose text equals the active layout name.
					Utility.MenuCheck(bi, Utility.StringEqual(bi.Text, name));
				}
			}

			Image img4ucs = Master.UCSView ? Properties.Resources.UCSView : Properties.Resources.UCSWorld;
			// The image and text are reassigned only when the UCS mode has changed since the last
			// update.
			if (Master.ToggleUCS.Image != img4ucs)
			{
				Master.ToggleUCS.Image = img4ucs;
				Master.ToggleUCS.Text = Master.UCSView ? "Näyttö" : "Luonto";
			}
			Utility.MenuEnable(Master.ToggleUCS, idl);

			// These menu items mirror the enabled and checked state of the matching view toolbar
			// tools.
			Utility.MenuEnable(Master.ViewHome, Master.ViewToolHome.Enabled);
			Utility.MenuCheck(Master.ViewHome, Master.ViewToolHome.Checked);
			Master.ViewTool3D.Enabled = Master.ViewHome.Enabled;

			Utility.MenuEnable(Master.ZoomPan, Master.ViewToolPan.Enabled);
			Utility.MenuCheck(Master.ZoomPan, Master.ViewToolPan.Checked);
			Utility.MenuEnable(Master.ZoomAll, Master.ViewToolZoom.Enabled);
			Utility.MenuEnable(Master.ZoomWindow, Master.ViewToolZoomWindow.Enabled);
			Utility.MenuCheck(Master.ZoomWindow, Master.ViewToolZoomWindow.Checked);
			Utility.MenuEnable(Master.ZoomIn, Master.ViewToolZoomIn.Enabled);
			Utility.MenuEnable(Master.ZoomOut, Master.ViewToolZoomOut.Enabled);

			Utility.MenuEnable(Master.ViewLook, idl);
			bool isOrbit = Master.Action("ViewOrbit");
			Utility.MenuEnable(Master.ViewOrbit, Master.ViewToolOrbit.Enabled);
			Utility.MenuCheck(Master.ViewOrbit, Master.ViewToolOrbit.Checked);

			Utility.MenuEnable(Master.StyleWire, idl);
			// Both Wireframe and Hiderline render modes count as the wire style.
			Utility.MenuCheck(Master.StyleWire, sha == vdRender.Mode.Wireframe || sha == vdRender.Mode.Hiderline);
			Utility.MenuEnable(Master.StyleShade, idl);
			Utility.MenuCheck(Master.StyleShade, sha == vdRender.Mode.Flat);
			Utility.MenuEnable(Master.StyleRender, idl);
			Utility.MenuCheck(Master.StyleRender, sha == vdRender.Mode.Rendered);

			Utility.MenuEnable(Master.ViewWidths, idl);
			Utility.MenuCheck(Master.ViewWidths, doc.LineWeightDisplay);
			Utility.MenuEnable(Master.ViewFills, idl);
			Utility.MenuCheck(Master.ViewFills, doc.GlobalRenderProperties.ShowHatches);

			// Rebuilds the combo list from non-deleted layers only when it is marked dirty;
			// BeginUpdate and EndUpdate keep it from repainting per item.
			if (layerupdate)
			{
				layeractive = doc.ActiveLayer;
				Master.LayerActive.BeginUpdate();
				Master.LayerActive.Items.Clear();
				foreach (vdLayer layer in doc.Layers)
				{
					if (!layer.Deleted)
					{
						Master.LayerActive.Items.Add(layer.Name);
					}
				}
				Master.LayerActive.EndUpdate();
				layerchanged = false;
				layerupdate = false;
			}
			// With nothing selected the active layer is shown. If all selected figures share one
			// layer, that layer is shown. Otherwise layeractive becomes null, e.g. two figures on
			// layers A and B give a blank combo.
			if (selectionupdate)
			{
				layeractive = doc.ActiveLayer;
				if (ask)
				{
					layeractive = sel[0].Layer;
					foreach (vdFigure fig in sel)
					{
						if (fig.Layer != layeractive)
						{
							layeractive = null;
							break;
						}
					}
				}
				selectionupdate = false;
			}
			// layerignore brackets the assignment so Layer_SelectionChangeCommitted takes no
			// action if this assignment raises it; IndexOf gives -1 when the name is not in the
			// list.
			layerignore = true;
			Master.LayerActive.SelectedIndex = layeractive == null ? -1 : Master.LayerActive.Items.IndexOf(layeractive.Name);
			layerignore = false;
			Utility.MenuEnable(Master.LayerActive, idl);
			Utility.MenuEnable(Master.LayerPick, idl);
			Utility.MenuEnable(Master.LayerSelect, idl);
			Utility.MenuEnable(Master.LayerManage, idl);
			bool isLayerHide = Master.Action("LayerHide");
			// Enabled while idle or while its own action runs, so it can be shown checked during
			// the interactive loop.
			Utility.MenuEnable(Master.LayerHide, idl || isLayerHide);
			Utility.MenuCheck(Master.LayerHide, isLayerHide);
			Utility.MenuEnable(Master.LayerAll, idl);
			Utility.MenuEnable(Master.LayerInvert, idl);
			Utility.MenuEnable(Master.LayerClean, idl && doc.ActiveLayOut.IsModel);
			Utility.MenuEnable(Master.LayerLock, idl);
			// alllocked is true only if every non-deleted layer except "_MERKINNÄT" is locked;
			// with no such layer it stays true.
			if (lockupdate)
			{
				alllocked = true;
				foreach (vdLayer layer in doc.Layers)
				{
					if (!layer.Deleted && !Utility.StringEqual(layer.Name, "_MERKINNÄT"))
					{
						alllocked = alllocked && layer.Lock;
					}
				}
				lockupdate = false;
			}
			Utility.MenuCheck(Master.LayerLock, alllocked);
			bool isLayerToggleEntityLock = Master.Action("LayerToggleEntityLock");
			Utility.MenuEnable(Master.LayerToggleEntityLock, idl || isLayerToggleEntityLock);
			Utility.MenuCheck(Master.LayerToggleEntityLock, isLayerToggleEntityLock);
		}

		/// <summary>
		/// Marks every cached menu part dirty so the next MenuUpdate rebuilds all of them.
		/// </summary>
		public override void DocumentChanged()
		{
			layerupdate = true;
			layoutupdate = true;
			lockupdate = true;
			selectionupdate = true;
		}

		public override void LayoutChanged()
		{
			layoutupdate = true;
		}

		public override void LayerChanged()
		{
			layerupdate = true;
			lockupdate = true;
		}

		public override void SelectionChanged()
		{
			selectionupdate = true;
		}

		public void ScreenRefresh()
		{
			// Refreshes the UCS display before regenerating all geometry.
			Utility.UpdateUCS(Master);
			Master.Document.CommandAction.RegenAll();
		}

		public void ScreenLayout()
		{
			LayoutModel();
		}

		public void LayoutModel()
		{
			vdDocument doc = Master.Document;
			// Switching the active layout is recorded as one undo group.
			int undo = Utility.UndoBegin(doc);
			doc.ActiveLayOut = doc.Model;
			Utility.UpdateUCS(Master);
			Utility.UndoEnd(doc, false, undo);
		}

		public void LayoutPaper(string parameter)
		{
			vdDocument doc = Master.Document;
			vdLayout layout = doc.LayOuts.FindName(parameter);
			int undo = Utility.UndoBegin(doc);
			doc.ActiveLayOut = layout;
			Utility.UpdateUCS(Master);
			Utility.UndoEnd(doc, false, undo);
		}

		public void ToggleUCS()
		{
			Master.UCSView = !Master.UCSView;
			Utility.UpdateUCS(Master);
		}

		public void ZoomAll()
		{
			Zoom(Master.Document, "E", null);
		}

		public void ZoomWindow()
		{
			// Closes the zoom menu and refreshes the menus before the interactive window zoom
			// starts.
			Master.ZoomMenu.Close();
			Master.MenuUpdate();
			Zoom(Master.Document, "W", null);
		}

		public void ZoomIn()
		{
			// Scale factors 1.25 and 0.8 multiply to 1, so one zoom in followed by one zoom out
			// restores the previous scale.
			Zoom(Master.Document, "S", 1.25);
		}

		public void ZoomOut()
		{
			Zoom(Master.Document, "S", 0.8);
		}

		public void ZoomLimits()
		{
			Zoom(Master.Document, "A", null);
		}

		public void ZoomPrevious()
		{
			Zoom(Master.Document, "P", null);
		}

		/// <summary>
		/// Forwards a zoom command letter and an optional value to CommandAction.Zoom.
		/// </summary>
		private static void Zoom(vdDocument doc, string parameter, object value)
		{
			doc.CommandAction.Zoom(parameter, value, null);
		}

		public void ZoomPan()
		{
			vdDocument doc = Master.Document;
			// Undo recording is switched off during the interactive pan; PopEnable restores the
			// earlier state.
			doc.UndoHistory.PushEnable(false);
			Master.MenuUpdate();
			doc.CommandAction.Pan();
			doc.UndoHistory.PopEnable();
		}

		public void PanLeft()
		{
			Pan(Master.Document, -1, 0);
		}

		public void PanRight()
		{
			Pan(Master.Document, 1, 0);
		}

		public void PanUp()
		{
			Pan(Master.Document, 0, 1);
		}

		public void PanDown()
		{
			Pan(Master.Document, 0, -1);
		}

		private static void Pan(vdDocument doc, int x, int y)
		{
			Size size = doc.ActionControl.ClientRectangle.Size;
			gPoint point = doc.ViewCenter;
			// Step size is the client aspect ratio times a sixth of ViewSize, used on both axes.
			// Example: a 1200×600 client with ViewSize 60 gives 2 × 10 = 20 units per step.
			double cor = ((double)size.Width / size.Height) * (doc.ViewSize / 6D);
			point.x += x * cor;
			point.y += y * cor;
			// Moving the view centre is kept out of the undo history.
			doc.UndoHistory.PushEnable(false);
			doc.ViewCenter = point;
			doc.UndoHistory.PopEnable();
			doc.Invalidate();
		}

		public void ViewHome()
		{
			vdDocument doc = Master.Document;
			int undo = Utility.UndoBegin(doc);
			// Switches to the world coordinate system before the view commands; UpdateUCS
			// afterwards refreshes the UCS display.
			Utility.BeginWCS(Master);
			// Home view: 2D wireframe shading, then the world view.
			doc.CommandAction.View3D("WIRE2D");
			doc.CommandAction.View3D("VWORLD");
			Utility.UpdateUCS(Master);
			Utility.UndoEnd(doc, false, undo);
		}

		public void View3D()
		{
			vdDocument doc = Master.Document;
			int undo = Utility.UndoBegin(doc);
			Utility.BeginWCS(Master);
			// 3D view: shaded mode, the VISE view, then a zoom to extents, all in one undo group.
			doc.CommandAction.View3D("SHADEON");
			doc.CommandAction.View3D("VISE");
			Utility.UpdateUCS(Master);
			Zoom(doc, "E", null);
			Utility.UndoEnd(doc, false, undo);
		}

		public void LookTop()
		{
			Look(Master, "VTOP");
		}

		public void LookBottom()
		{
			Look(Master, "VBOTTOM");
		}

		public void LookFront()
		{
			Look(Master, "VFRONT");
		}

		public void LookLeft()
		{
			Look(Master, "VLEFT");
		}

		public void LookBack()
		{
			Look(Master, "VBACK");
		}

		public void LookRight()
		{
			Look(Master, "VRIGHT");
		}

		public void LookSW()
		{
			Look(Master, "VISW");
		}

		public void LookNW()
		{
			Look(Master, "VINW");
		}

		public void LookNE()
		{
			Look(Master, "VINE");
		}

		public void LookSE()
		{
			Look(Master, "VISE");
		}

		/// <summary>
		/// Shared helper for the Look commands: sets the named view in WCS inside one undo group.
		/// </summary>
		private static void Look(MasterForm master, string parameter)
		{
			vdDocument doc = master.Document;
			int undo = Utility.UndoBegin(doc);
			Utility.BeginWCS(master);
			doc.CommandAction.View3D(parameter);
			Utility.UpdateUCS(master);
			Utility.UndoEnd(doc, false, undo);
		}

		public void ViewOrbit()
		{
			vdDocument doc = Master.Document;
			// Menus are refreshed before the interactive rotation; the rotation and redraw are one
			// undo group.
			Master.MenuUpdate();
			int undo = Utility.UndoBegin(doc);
			doc.ActionUtility.getUserDynamicRotEx(false);
			Master.Document.Redraw(false);
			Utility.UpdateUCS(Master);
			Utility.UndoEnd(doc, false, undo);
		}

		public void StyleWire()
		{
			Shade(Master.Document, "WIRE2D");
		}

		public void StyleHide()
		{
			Shade(Master.Document, "HIDE");
		}

		public void StyleShade()
		{
			Shade(Master.Document, "SHADEON");
		}

		public void StyleRender()
		{
			Shade(Master.Document, "SHADE");
		}

		/// <summary>
		/// Applies a shading mode as a single undo group.
		/// </summary>
		private static void Shade(vdDocument doc, string parameter)
		{
			int undo = Utility.UndoBegin(doc);
			doc.CommandAction.View3D(parameter);
			Utility.UndoEnd(doc, false, undo);
		}

		public void ViewWidths()
		{
			vdDocument doc = Master.Document;
			// Toggles line-weight display; Update and Invalidate make the change visible.
			doc.LineWeightDisplay = !doc.LineWeightDisplay;
			doc.Update();
			doc.Invalidate();
		}

		public void ViewFills()
		{
			vdDocument doc = Master.Document;
			doc.GlobalRenderProperties.ShowHatches = !doc.GlobalRenderProperties.ShowHatches;
			doc.Update();
			doc.Invalidate();
		}

		private void LayerToolTip_Popup(object sender, PopupEventArgs e)
		{
			// Tooltip size is the text measured in the combo font plus 6 by 5 pixels of padding,
			// matching the 3,2 text offset used in LayerToolTip_Draw.
			Size size = TextRenderer.MeasureText(layertooltip.GetToolTip(e.AssociatedControl), Master.LayerActive.Font);
			e.ToolTipSize = new Size(size.Width + 6, size.Height + 5);
		}

		private void LayerToolTip_Draw(object sender, DrawToolTipEventArgs e)
		{
			e.DrawBackground();
			e.DrawBorder();
			Rectangle rectangle = new Rectangle(3, 2, e.Bounds.Width, e.Bounds.Height);
			TextRenderer.DrawText(e.Graphics, e.ToolTipText, e.Font, rectangle, SystemColors.WindowText, TextFormatFlags.EndEllipsis);
		}

		private void Layer_DrawItem(object sender, DrawItemEventArgs e)
		{
			// Highlight is drawn only while the list is open, so the closed combo shows its text
			// unhighlighted.
			bool hilight = e.State.HasFlag(DrawItemState.Selected) && Master.LayerActive.DroppedDown;
			bool disabled = e.State.HasFlag(DrawItemState.Disabled);
			if (!disabled)
			{
				// Only the area from x+49 onward is filled; the first 49 pixels hold the icon
				// columns.
				e.Graphics.FillRectangle(hilight ? SystemBrushes.Highlight : SystemBrushes.Window, new Rectangle(e.Bounds.Left + 49, e.Bounds.Top, e.Bounds.Width - 49, e.Bounds.Height));
			}
			if (e.Index > -1)
			{
				// Icons are 16 pixels, centred vertically: a 20-pixel row gives top + 2.
				// Visibility sits at 0–15, lock at 16–31, colour at 32–47 and text from 52;
				// Layer_ListMouseDown hit-tests against these columns.
				int  left = e.Bounds.Left, top = e.Bounds.Top + (e.Bounds.Height - 16) / 2;
				String text = Master.LayerActive.GetItemText(Master.LayerActive.Items[e.Index]);
				vdLayer layer = Master.Document.Layers.FindName(text);
				if (layer != null)
				{
					// A frozen layer shows the not-visible icon.
					Bitmap bitVis = layer.Frozen ? Properties.Resources.VisibleNot : Properties.Resources.Visible;
					if (disabled)
					{
						ControlPaint.DrawImageDisabled(e.Graphics, bitVis, left, top, Color.Transparent);
					}
					else
					{
						e.Graphics.DrawImage(bitVis, left, top, 16, 16);
					}

					Bitmap bitLock = layer.Lock ? Properties.Resources.Lock : Properties.Resources.LockNot;
					if (disabled)
					{
						ControlPaint.DrawImageDisabled(e.Graphics, bitLock, left + 16, top, Color.Transparent);
					}
					else
					{
						e.Graphics.DrawImage(bitLock, left + 16, top, 16, 16);
					}
					ColorComboBox.PaintColor(e.Graphics, new Rectangle(left + 32, top, 16, 16), layer.PenColor);
				}

				StringFormat sf = new StringFormat();
				sf.Trimming = StringTrimming.EllipsisCharacter;
				sf.LineAlignment = StringAlignment.Near;
				sf.Alignment = StringAlignment.Near;
				Rectangle bounds = new Rectangle(e.Bounds.Left + 52, e.Bounds.Top, e.Bounds.Width - 52, e.Bounds.Height - 1);
				Color forecolor = disabled ? SystemColors.GrayText : hilight ? SystemColors.HighlightText : SystemColors.WindowText;
				TextRenderer.DrawText(e.Graphics, text, e.Font, bounds, forecolor, TextFormatFlags.EndEllipsis);
				// The tooltip is shown only when the cursor is inside the open list (below the
				// combo's own height) and the name is wider than its row. Every other case hides
				// it; the return after Show skips the Hide.
				if (hilight && Master.LayerActive.DroppedDown)
				{
					if (Master.LayerActive.PointToClient(Cursor.Position).Y > Master.LayerActive.Height)
					{
						if (TextRenderer.MeasureText(text, e.Font).Width > bounds.Width)
						{
							layertooltip.Show(text, Master.LayerActive, bounds.Left - 2, bounds.Bottom + 6);
							return;
						}
					}
					layertooltip.Hide(Master.LayerActive);
				}
			}
		}

		/// <summary>
		/// Hides the tooltip and runs any MenuUpdate deferred by icon clicks made while the list
		/// was open.
		/// </summary>
		private void Layer_DropDownClosed(object sender, EventArgs e)
		{
			layertooltip.Hide(Master.LayerActive);
			if (layerchanged)
			{
				Master.MenuUpdate();
				layerchanged = false;
			}
		}

		private void Layer_ListMouseDown(object sender, ListClickComboBox.ListMouseDownArgs e)
		{
			// X below 17 toggles Frozen, 17 to 32 toggles Lock, and anything below 50 cancels the
			// click so the item is not chosen. Example: X = 20 toggles the lock, X = 40 does
			// nothing and cancels, X = 60 selects normally.
			if (e.X < 33)
			{
				string text = Master.LayerActive.GetItemText(Master.LayerActive.Items[e.Index]);
				vdDocument doc = Master.Document;
				vdLayer layer = doc.Layers.FindName(text);
				// The selection is cleared before the layer state changes.
				Utility.SelectNone(Master.Selection);
				layer.Invalidate();
				if (e.X < 17)
				{
					layer.Frozen = !layer.Frozen;
				}
				else
				{
					layer.Lock = !layer.Lock;
				}
				doc.Update();
				doc.Invalidate();
				// The menu refresh is deferred until the list closes; only this row is repainted
				// now.
				layerchanged = true;
				Master.LayerActive.InvalidateItem(e.Index);
			}
			e.Cancel = e.X < 50;
		}

		/// <summary>
		/// Applies a layer chosen in the combo. With no selection, the layer is thawed, unlocked
		/// and made active. Otherwise every selected figure is moved onto it in one undo group and
		/// the selection is cleared.
		/// </summary>
		private void Layer_SelectionChangeCommitted(object sender, EventArgs e)
		{
			if (layerignore)
			{
				return;
			}
			vdDocument doc = Master.Document;
			vdSelection sel = Master.Selection;
			int count = sel.Count;
			vdLayer layer = doc.Layers.FindName(Master.LayerActive.SelectedItem.ToString());
			if (count == 0)
			{
				// Invalidating before and after the thaw makes both the old and the new drawing
				// state repaint.
				if (layer.Frozen)
				{
					layer.Invalidate();
					layer.Frozen = false;
					layer.Update();
					layer.Invalidate();
				}
				if (layer.Lock)
				{
					layer.Lock = false;
				}
				doc.ActiveLayer = layer;
				LayerChanged();
				return;
			}

			bool changed = false;
			int undo = Utility.UndoBegin(doc);
			if (count > 1)
			{
				// The wait indicator is used only for more than one figure, and percent progress
				// for every count other than one.
				Master.Progress.Wait(true);
			}
			// Redraw is disabled during the loop and the document is invalidated once at the end.
			Master.Document.DisableRedraw = true;
			if (layer.Frozen)
			{
				layer.Frozen = false;
			}
			if (layer.Lock)
			{
				layer.Lock = false;
			}
			for (int i = 0; i < count; i++)
			{
				if (count != 1)
				{
					Master.Progress.Percent(Utility.Percent(i, count));
				}
				vdFigure fig = sel[i];
				// Each figure is invalidated, moved, updated and invalidated again so its old and
				// new appearance both repaint.
				fig.Invalidate();
				fig.Layer = layer;
				fig.Update();
				fig.Invalidate();
				changed = true;
			}
			Master.Document.DisableRedraw = false;
			doc.Invalidate();
			if (count > 1)
			{
				Master.Progress.Wait(false);
			}
			// changed is set by the first loop pass, and count is at least one here, so it is
			// always true at this point.
			Utility.UndoEnd(doc, !changed, undo);
			if (count != 1)
			{
				Master.Progress.Percent(0);
			}
			Utility.SelectNone(sel);
			Master.MenuUpdate();
		}

		public void LayerPick()
		{
			vdDocument doc = Master.Document;
			Master.MenuUpdate();
			doc.Prompt("Osoita kappale, jonka kuvataso asetetaan.");
			vdFigure fig = null;
			gPoint gp = null;
			doc.ActionUtility.getUserEntity(out fig, out gp, PickLockMethod);
			doc.Prompt(null);
			if (fig != null)
			{
				// Selects the picked figure's layer in the combo and runs the commit handler
				// directly, so it activates the layer or moves the current selection exactly as a
				// user choice would.
				Master.LayerActive.SelectedIndex = Master.LayerActive.Items.IndexOf(fig.Layer.Name);
				Layer_SelectionChangeCommitted(null, null);
			}
		}

		public void LayerSelect()
		{
			// Acts only when a layer is chosen; it adds every non-deleted figure of the active
			// layout on that layer to the selection, highlighted and with grips.
			if (Master.LayerActive.SelectedIndex != -1)
			{
				vdDocument doc = Master.Document;
				vdLayer layer = doc.Layers.FindName(Master.LayerActive.SelectedItem.ToString());
				vdSelection sel = Master.Selection;
				vdEntities ents = Master.Document.ActiveLayOut.Entities;
				int count = ents.Count;
				bool hilight = false;
				Utility.LayerEnable(layer);
				// Selection events and undo recording are suspended during the bulk add and
				// restored afterwards.
				sel.FreezeEvents = true;
				sel.Document.UndoHistory.PushEnable(false);
				for (int i = 0; i < count; i++)
				{
					Master.Progress.Percent(Utility.Percent(i, count));
					vdFigure fig = ents[i];
					if (!fig.Deleted && fig.Layer == layer)
					{
						sel.AddItem(fig, true, SelectItemCheck);
						fig.HighLight = true;
						fig.ShowGrips = true;
						hilight = true;
					}
				}
				sel.Document.UndoHistory.PopEnable();
				sel.FreezeEvents = false;
				sel.Invalidate();
				if (hilight)
				{
					sel.Invalidate();
				}
				Master.Progress.Percent(0);
			}
		}

		public void LayerManage()
		{
			Utility.SelectNone(Master.Selection);
			// layerdialog stops MenuUpdate from touching the combo while the dialog is open;
			// LayerChanged afterwards rebuilds the list and lock flag.
			layerdialog = true;
			LayerDialog.Execute(Master);
			layerdialog = false;
			LayerChanged();
		}

		/// <summary>
		/// Interactive loop. Each picked figure freezes its layer, and for an insert also unlocks
		/// that layer and freezes the layers of the block's entities. Typing the step-back keyword
		/// undoes the most recent pick, and any other input ends the loop. The picks form a stack
		/// in list, and hidecount is its size.
		/// </summary>
		public void LayerHide()
		{
			vdDocument doc = Master.Document;
			Utility.SelectNone(Master.Selection);
			int undo = Utility.UndoBegin(doc);
			bool done = false;
			List<vdFigure> list = new List<vdFigure>();
			int hidecount = 0;
			vdDocument.LockLayerMethodEnum locker = doc.LockLayerMethod;
			doc.LockLayerMethod = HideLockMethod;
			while (!done)
			{
				object obj;
				// The step-back keyword and undo command are offered only after at least one pick,
				// when there is something to step back.
				if (hidecount == 0)
				{
					doc.Prompt("Osoita kappale, jonka kuvataso piilotetaan.");
					Master.SetUndoCommand(null);
					Master.MenuUpdate();
					obj = doc.ActionUtility.getUserPoint();
					doc.Prompt(null);
				}
				else
				{
					doc.Prompt("Osoita kappale, jonka kuvataso piilotetaan tai Peruuta.");
					doc.ActionUtility.SetAcceptedStringValues(new string[] { "Peruuta;P;p" }, null);
					Master.SetUndoCommand("P");
					Master.MenuUpdate();
					obj = doc.ActionUtility.getUserPoint();
					doc.Prompt(null);
				}

				if (obj != null && obj is gPoint)
				{
					gPoint point = obj as gPoint;
					// Outside UCS view mode the world point is transformed to view coordinates
					// before View2PixelI.
					if (!Master.UCSView)
					{
						point = doc.World2ViewMatrix.Transform(point);
					}
					Point screen = doc.ActiveRender.View2PixelI(point);
					int psize = doc.GlobalRenderProperties.PickSize;
					// A direct hit is tried first; otherwise an entity inside a block is searched,
					// and the result is discarded when no containing entity is returned.
					vdFigure fig = doc.ActiveLayOut.GetEntityFromPoint(screen, psize, false, HideLockMethod);
					if (fig == null)
					{
						vdFigure evec;
						Matrix mattri;
						fig = doc.ActiveLayOut.GetInnerEntityFromPoint(out mattri, out evec, screen, psize, false);
						if (evec == null)
						{
							fig = null;
						}
					}
					if (fig != null)
					{
						vdLayer layer = fig.Layer;
						layer.Frozen = true;
						if (fig is vdInsert)
						{
							fig.Layer.Lock = false;
							foreach (vdFigure fig_blk in (fig as vdInsert).Block.Entities)
							{
								vdLayer layer_blk = fig_blk.Layer;
								if (!layer_blk.Frozen)
								{
									layer_blk.Frozen = true;
								}
							}
						}
						doc.Invalidate();
						list.Add(fig);
						hidecount++;
					}
				}
				else if (obj is String)
				{
					// Step back pops the last picked figure and thaws its layer and every layer
					// used by its block's entities.
					hidecount--;
					vdFigure fig = list[hidecount];
					vdLayer layer = fig.Layer;
					layer.Frozen = false;
					if (fig is vdInsert)
					{
						foreach (vdFigure fig_blk in (fig as vdInsert).Block.Entities)
						{
							vdLayer layer_blk = fig_blk.Layer;
							if (layer_blk.Frozen)
							{
								layer_blk.Frozen = false;
							}
						}
					}
					doc.Invalidate();
					list.Remove(fig);
				}
				else
				{
					done = true;
				}
			}
			Master.SetUndoCommand(null);
			doc.LockLayerMethod = locker;
			// hidecount == 0 is passed to UndoEnd when every pick was stepped back or none was
			// made.
			Utility.UndoEnd(doc, hidecount == 0, undo);
		}

		public void LayerAll()
		{
			vdDocument doc = Master.Document;
			Utility.SelectNone(Master.Selection);
			int undo = Utility.UndoBegin(doc);
			foreach (vdLayer layer in doc.Layers)
			{
				// Thaws every layer in the collection, deleted ones included.
				layer.Frozen = false;
			}
			Utility.UndoEnd(doc, false, undo);
			doc.Update();
			doc.Invalidate();
		}

		public void LayerInvert()
		{
			vdDocument doc = Master.Document;
			Utility.SelectNone(Master.Selection);
			int undo = Utility.UndoBegin(doc);
			foreach (vdLayer layer in doc.Layers)
			{
				// Flips each layer's frozen flag: hidden layers become visible and visible ones
				// hidden.
				layer.Frozen = !layer.Frozen;
			}
			Utility.UndoEnd(doc, false, undo);
			doc.Update();
			doc.Invalidate();
		}

		/// <summary>
		/// After confirmation, runs three passes in one undo group. It erases the entities of each
		/// non-deleted layout and marks that layout deleted. It deletes model figures on frozen
		/// layers. It deletes frozen layers other than "0". Failures are caught and reported once
		/// at the end.
		/// </summary>
		public void LayerClean()
		{
			vdDocument doc = Master.Document;
			if (MessageBox.Show(Master, "Olet poistamassa kaikkia näkymättömiä kappaleita.\n\nTämä toiminto poistaa kaikki piilotetut kuvatasot\nja kaikki niiden kappaleet, sekä lisäksi asettelut.\n\nHaluatko varmasti suorittaa toiminnon?\n", "Siivoa piilotetut", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
			{
				int iter;
				int maxi;
				bool error = false;
				Master.Progress.Wait(true);
				Utility.SelectNone(Master.Selection);
				int undo = Utility.UndoBegin(doc);
				iter = 0;
				maxi = doc.LayOuts.Count;
				foreach (vdLayout layout in doc.LayOuts)
				{
					// Progress restarts from zero for each of the three passes.
					Master.Progress.Percent(Utility.Percent(iter++, maxi));
					if (!layout.Deleted)
					{
						try
						{
							layout.Entities.EraseAll();
							layout.Deleted = true;
						}
						catch
						{
							error = true;
						}
					}
				}
				iter = 0;
				maxi = doc.Model.Entities.Count;
				foreach (vdFigure fig in doc.Model.Entities)
				{
					Master.Progress.Percent(Utility.Percent(iter++, maxi));
					if (!fig.Deleted && fig.Layer.Frozen)
					{
						try
						{
							fig.Deleted = true;
						}
						catch
						{
							error = true;
						}
					}
				}
				iter = 0;
				maxi = doc.Layers.Count;
				vdLayer layer0 = doc.Layers.FindName("0");
				vdLayer active = doc.ActiveLayer;
				foreach (vdLayer layer in doc.Layers)
				{
					Master.Progress.Percent(Utility.Percent(iter++, maxi));
					if (!layer.Deleted && layer.Frozen && layer != layer0)
					{
						// The active layer is moved to "0" before it is deleted, so it never
						// refers to a deleted layer.
						if (layer == active)
						{
							doc.ActiveLayer = layer0;
						}
						try
						{
							layer.Deleted = true;
						}
						catch
						{
							error = true;
						}
					}
				}
				Master.Progress.Percent(0);
				Utility.UndoEnd(doc, false, undo);
				Master.Progress.Wait(false);
				doc.Invalidate();
				if (error)
				{
					MessageBox.Show(Master, "Joitakin piilotettuja osia ei voitu poistaa,\nosien keskinäisten riippuvuuksien johdosta.\n", "Siivoa piilotetut", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
		}

		/// <summary>
		/// value is true when every non-deleted layer except "_MERKINNÄT" is locked. Then each
		/// layer is set to the opposite, and "_MERKINNÄT" is always left unlocked. Example: all
		/// locked unlocks everything; any unlocked one locks all others.
		/// </summary>
		public void LayerLock()
		{
			vdDocument doc = Master.Document;
			Utility.SelectNone(Master.Selection);
			bool value = true;
			foreach (vdLayer layer in doc.Layers)
			{
				if (!layer.Deleted && !Utility.StringEqual(layer.Name, "_MERKINNÄT"))
				{
					value = value && layer.Lock;
				}
			}
			int undo = Utility.UndoBegin(doc);
			foreach (vdLayer layer in doc.Layers)
			{
				layer.Lock = !Utility.StringEqual(layer.Name, "_MERKINNÄT") && (!value);
			}
			Utility.UndoEnd(doc, false, undo);
			doc.Update();
			doc.Invalidate();
		}

		/// <summary>
		/// Same pick and step-back loop as LayerHide, but each pick moves the figure onto or off
		/// the locked "_TAUSTA" layer. Stepping back calls ToggleEntityLock again on the last
		/// figure, which reverses the move.
		/// </summary>
		public void LayerToggleEntityLock()
		{
			vdDocument doc = Master.Document;
			Utility.SelectNone(Master.Selection);
			int undo = Utility.UndoBegin(doc);
			bool done = false;
			List<vdFigure> list = new List<vdFigure>();
			int hidecount = 0;
			vdLayer lockerlay = Utility.LayerEnsure(doc, "_TAUSTA");
			lockerlay.Lock = true;
			Master.MenuUpdate();
			vdDocument.LockLayerMethodEnum locker = doc.LockLayerMethod;
			doc.LockLayerMethod = HideLockMethod;
			while (!done)
			{
				vdFigure fig;
				object obj;
				if (hidecount == 0)
				{
					doc.Prompt("Osoita kappale, jonka lukitus muutetaan.");
					Master.SetUndoCommand(null);
					Master.MenuUpdate();
					obj = doc.ActionUtility.getUserPoint();
					doc.Prompt(null);
				}
				else
				{
					doc.Prompt("Osoita kappale, jonka lukitus muutetaan tai Peruuta.");
					doc.ActionUtility.SetAcceptedStringValues(new string[] { "Peruuta;P;p" }, null);
					Master.SetUndoCommand("P");
					Master.MenuUpdate();
					obj = doc.ActionUtility.getUserPoint();
					doc.Prompt(null);
				}

				if (obj != null && obj is gPoint)
				{
					gPoint point = obj as gPoint;
					if (!Master.UCSView)
					{
						point = doc.World2ViewMatrix.Transform(point);
					}
					Point screen = doc.ActiveRender.View2PixelI(point);
					int psize = doc.GlobalRenderProperties.PickSize;
					fig = doc.ActiveLayOut.GetEntityFromPoint(screen, psize, false, HideLockMethod);
					if (fig == null)
					{
						vdFigure evec;
						Matrix mattri;
						fig = doc.ActiveLayOut.GetInnerEntityFromPoint(out mattri, out evec, screen, psize, false);
						if (evec == null)
						{
							fig = null;
						}
					}
					if (fig != null)
					{
						ToggleEntityLock(doc, fig, lockerlay);
						list.Add(fig);
						hidecount++;
					}
				}
				else if (obj is String)
				{
					hidecount--;
					fig = list[hidecount];
					ToggleEntityLock(doc, fig, lockerlay);
					list.RemoveAt(hidecount);
				}
				else
				{
					done = true;
				}
			}
			Master.SetUndoCommand(null);
			doc.LockLayerMethod = locker;
			Utility.UndoEnd(doc, hidecount == 0, undo);
		}

		/// <summary>
		/// Moves a figure between its own layer and hiddenlayer. Going to hiddenlayer records the
		/// current layer name in the MM_ORIGLAY property. Coming back restores that layer, or layer
		/// "0" when the name is empty or no longer found. Both ways end with a full regeneration.
		/// </summary>
		private void ToggleEntityLock(vdDocument doc, vdFigure fig, vdLayer hiddenlayer)
		{
			vdLayer zerolayer = doc.Layers.FindName("0");
			if (fig.Layer == hiddenlayer)
			{
				// vähän retuuttelua
				String origlayname = Utility.PropertyGet(fig, "MM_ORIGLAY", "");
				vdLayer origlayer = String.IsNullOrEmpty(origlayname) ? null : doc.Layers.FindName(origlayname);
				fig.Invalidate();
				fig.Layer = (origlayer != null) ? origlayer : zerolayer;
				fig.Update();
				fig.Invalidate();
			}
			else
			{
				// ensin mielenrauhaa muille
				hiddenlayer.Lock = true;
				Utility.PropertySet(fig, "MM_ORIGLAY", fig.Layer.Name);
				// pitää käydä läpi edestaksin jotta järjestys oikeasti tapahtuu
				fig.Invalidate();
				fig.Layer = hiddenlayer;
				fig.Update();
				fig.Invalidate();
				// After the move the figure's draw order in the active layout is changed with
				// ChangeOrder, then it is updated and invalidated again.
				Master.Document.ActiveLayOut.Entities.ChangeOrder(fig, true);
				fig.Update();
				fig.Invalidate();
			}
			doc.Invalidate();
			doc.CommandAction.RegenAll();
		}
	}
}
