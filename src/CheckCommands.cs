/*
 * Implements the check, preparation, dimensioning and text commands that the master form runs,
 * with public methods named after its menu items. MenuUpdate sets those items' enabled and checked
 * states and refills the two style combo boxes, using the styleupdate and selectionupdate flags
 * that DocumentChanged, StyleChanged and SelectionChanged raise. The styleignore flag keeps the
 * combo-box event handlers from restyling figures when MenuUpdate moves the combo boxes itself.
 * Whole-document edits are bracketed by Utility.UndoBegin and UndoEnd and temporarily switch
 * LockLayerMethod to EnableAll so locked layers are edited too. Interactive dimension and leader
 * commands find the figure a library command created by catching it in lastentity through the
 * AfterAddItem event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xbim.Common.Geometry;
using VectorDraw.Actions;
using VectorDraw.Geometry;
using VectorDraw.Professional.ActionUtilities;
using VectorDraw.Professional.CommandActions;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace mm
{
	/// <summary>
	/// Tarkastus- ja valmistelutyökalut.
	/// </summary>
	class CheckCommands : Commands
	{
		// Dimension styles or text styles cannot be changed by setting
		// the value. Instead, this flag is set which causes the command
		// to apply the new style to selected figures. To avoid infinite
		// recursion, the command checks this flag before continuing.
		bool styleignore;

		// These flags indicate that either document styles or selected
		// figures have changed and the new style lists need to be constructed.
		bool styleupdate = true;
		/// <summary>
		/// Both flags start true, so the first MenuUpdate call fills and positions the combo boxes.
		/// MenuUpdate clears them at its end.
		/// </summary>
		bool selectionupdate = true;

		// Last figure added by a drawing command.
		vdFigure lastentity;

		// The style of active dimension or text entity is needed for filling
		// style list boxes before any selection change has been triggered.
		vdDimstyle dimstyle;
		/// <summary>
		/// Either field is null when the selection mixes figures of different styles. MenuUpdate
		/// then sets the combo's SelectedIndex to -1, leaving it blank.
		/// </summary>
		vdTextstyle txtstyle;

		/// <summary>
		/// Scales the two preparation buttons by the display factor, attaches the two style
		/// combo-box handlers and registers StartActions with the master form.
		/// </summary>
		public CheckCommands(MasterForm master)
			: base(master)
		{
			// Set custom button size which changes with display setting.
			double s = master.ScreenScale;
			System.Drawing.Size size;
			// Sizes are truncated by the int cast. At ScreenScale 1.5 the blocks button becomes
			// 135 by 108 pixels and the overkill button 120 by 108.
			size = new System.Drawing.Size((int)(90 * s), (int)(72 * s));
			master.PrepareBlocks.FixedSize = size;
			size = new System.Drawing.Size((int)(80 * s), (int)(72 * s));
			master.PrepareOverkill.FixedSize = size;

			// The handlers react only to committed user choices. MenuUpdate's own SelectedIndex
			// writes are screened out inside them by styleignore.
			Master.DimensionStyle.SelectionChangeCommitted += new EventHandler(this.DimensionStyle_SelectionChangeCommitted);
			Master.TextStyle.SelectionChangeCommitted += new EventHandler(this.TextStyle_SelectionChangeCommitted);

			Master.AddNonRepeatAction("StartActions");
		}

		/// <summary>
		/// Detaches the handlers that the constructor attached. New delegate instances still remove
		/// them, because C# delegates to the same method and target compare equal.
		/// </summary>
		~CheckCommands()
		{
			Master.DimensionStyle.SelectionChangeCommitted -= new EventHandler(this.DimensionStyle_SelectionChangeCommitted);
			Master.TextStyle.SelectionChangeCommitted -= new EventHandler(this.TextStyle_SelectionChangeCommitted);
		}

		/// <summary>
		/// Enables or disables and checks or unchecks commands.
		/// </summary>
		public override void MenuUpdate()
		{
			vdDocument doc = Master.Document;
			vdSelection sel = Master.Selection;
			bool idle = Master.Idle;
			// any is reused below for TextEdit's enable test and for the style scans.
			bool any = sel.Count != 0;

			Utility.MenuEnable(Master.StartActions, idle);

			// Perustoiminnot
			bool yksikkom = doc.InsUnits == vdDocument.InsUnitsEnum.InsUnitMeters;
			// The unit button shows the icon of the current unit. ContentScaleMM is enabled only
			// while the unit is meters and ContentScaleM only while it is not, so each scale
			// button offers the other unit.
			System.Drawing.Image img =
				(yksikkom) ? Properties.Resources.UnitM : Properties.Resources.UnitMM;
			// The image is assigned only when it differs, so repeated MenuUpdate calls leave an
			// unchanged button alone.
			if (Master.ContentUnit.Image != img)
				Master.ContentUnit.Image = img;
			Utility.MenuEnable(Master.ContentUnit, idle);
			Utility.MenuEnable(Master.ContentScaleMM, idle && yksikkom);
			Utility.MenuEnable(Master.ContentScaleM, idle && !yksikkom);
			// Each interactive command stays enabled while it is the running action, even when the
			// form is not idle. Its item is checked while Master.Action reports it running.
			bool on = Master.Action("ContentScale");
			Utility.MenuEnable(Master.ContentScale, idle || on);
			Utility.MenuCheck(Master.ContentScale, on);
			on = Master.Action("QueryPosition");
			Utility.MenuEnable(Master.QueryPosition, idle || on);
			Utility.MenuCheck(Master.QueryPosition, on);
			on = Master.Action("QueryLength");
			Utility.MenuEnable(Master.QueryLength, idle || on);
			Utility.MenuCheck(Master.QueryLength, on);
			on = Master.Action("QueryArea");
			Utility.MenuEnable(Master.QueryArea, idle || on);
			Utility.MenuCheck(Master.QueryArea, on);
			on = Master.Action("QueryInfo");
			Utility.MenuEnable(Master.QueryInfo, idle || on);
			Utility.MenuCheck(Master.QueryInfo, on);
			on = Master.Action("QueryInline");
			Utility.MenuEnable(Master.QueryInline, idle || on);
			Utility.MenuCheck(Master.QueryInline, on);
			// These commands run to completion in one call, so they only need the idle test.
			Utility.MenuEnable(Master.QueryDimensions, idle);
			Utility.MenuEnable(Master.PrepareBlocks, idle);
			Utility.MenuEnable(Master.PrepareOverkill, idle);
			Utility.MenuEnable(Master.PrepareOrientation, idle);
			Utility.MenuEnable(Master.PrepareFlatten, idle);
			// The shared PrepareColors item is checked while either of the two color commands
			// runs.
			on = Master.Action("PrepareRandomLayerColors") ||
				Master.Action("PrepareEntityColorLayers");
			Utility.MenuEnable(Master.PrepareColors, idle || on);
			Utility.MenuCheck(Master.PrepareColors, on);
			on = Master.Action("PrepareRandomLayerColors");
			Utility.MenuEnable(Master.PrepareRandomLayerColors, idle || on);
			Utility.MenuCheck(Master.PrepareRandomLayerColors, on);
			on = Master.Action("PrepareEntityColorLayers");
			Utility.MenuEnable(Master.PrepareEntityColorLayers, idle || on);
			Utility.MenuCheck(Master.PrepareEntityColorLayers, on);

			// Tarkista
			on = Master.Action("AnnotateDraw");
			Utility.MenuEnable(Master.AnnotateDraw, idle || on);
			Utility.MenuCheck(Master.AnnotateDraw, on);

			// Mittaa
			on = Master.Action("DimensionAligned");
			Utility.MenuEnable(Master.DimensionAligned, idle || on);
			Utility.MenuCheck(Master.DimensionAligned, on);
			// DimensionAuto is shown as running when any of its horizontal, vertical or continuous
			// variants runs. DimensionAuto itself uses this to cancel a paused variant. Only this
			// MenuCheck call passes the extra true argument.
			on = Master.Action("DimensionAuto") ||
				Master.Action("DimensionHorz") ||
				Master.Action("DimensionVert") ||
				Master.Action("DimensionAutoContinuous") ||
				Master.Action("DimensionAutoContinuous2");
			Utility.MenuEnable(Master.DimensionAuto, idle || on);
			Utility.MenuCheck(Master.DimensionAuto, on, true);
			on = Master.Action("DimensionHorz");
			Utility.MenuEnable(Master.DimensionHorz, idle || on);
			Utility.MenuCheck(Master.DimensionHorz, on);
			on = Master.Action("DimensionVert");
			Utility.MenuEnable(Master.DimensionVert, idle || on);
			Utility.MenuCheck(Master.DimensionVert, on);
			on = Master.Action("DimensionAutoContinuous");
			Utility.MenuEnable(Master.DimensionAutoContinuous, idle || on);
			Utility.MenuCheck(Master.DimensionAutoContinuous, on);
			on = Master.Action("DimensionAutoContinuous2");
			Utility.MenuEnable(Master.DimensionAutoContinuous2, idle || on);
			Utility.MenuCheck(Master.DimensionAutoContinuous2, on);
			on = Master.Action("DimensionRadius");
			Utility.MenuEnable(Master.DimensionRadius, idle || on);
			Utility.MenuCheck(Master.DimensionRadius, on);
			on = Master.Action("DimensionDiameter");
			Utility.MenuEnable(Master.DimensionDiameter, idle || on);
			Utility.MenuCheck(Master.DimensionDiameter, on);
			on = Master.Action("DimensionAngle");
			Utility.MenuEnable(Master.DimensionAngle, idle || on);
			Utility.MenuCheck(Master.DimensionAngle, on);

			// Dimension style, jonka voi vaihtaa suoraan
			Utility.MenuEnable(Master.DimensionStyle, idle);
			// The item list is rebuilt only after a document or style change. Deleted styles are
			// skipped, so the combo is searched by name below rather than by position in
			// DimStyles.
			if (styleupdate)
			{
				Master.DimensionStyle.BeginUpdate();
				Master.DimensionStyle.Items.Clear();
				foreach (vdDimstyle ds in doc.DimStyles)
					if (!ds.Deleted)
						Master.DimensionStyle.Items.Add(ds.Name);
				Master.DimensionStyle.EndUpdate();
			}

			// The dimension style of the active dimension style object is used
			// to peek the correct current style from the combo-box in case the
			// command panel has not been active or the selection has changed.
			if (selectionupdate || styleupdate || !any)
			{
				dimstyle = doc.ActiveDimStyle;
				// One dimension style is selected to show in the combo-box as the
				// current style if there is just one style in the selection or if
				// there are multiple dimension entities whose styles are the same.
				// The current style is cleared if the selection holds dimensions
				// with different styles.
				bool first = true;
				if (any)
				{
					// Only dimensions count, and other figures are skipped. Example: dimensions
					// with styles A, A, B set dimstyle to A, keep it at the second, then set null
					// at the third and stop. A selection without dimensions keeps ActiveDimStyle.
					foreach (vdFigure fig in sel)
					{
						if (fig is vdDimension)
						{
							vdDimension dim = fig as vdDimension;
							if(first)
							{
								// Process first dimension in selection
								dimstyle = dim.Style;
								first = false;
							}
							else if (dim.Style != dimstyle)
							{
								// Process different dimension style in selection
								dimstyle = null;
								break;
							}
						}
					}
				}
			}

			// Set combo-box to show the style of selected objects. Flag is needed
			// because Text property of combo-box is read-only and ignoring the style
			// change event for some other reasons cannot be count upon.
			styleignore = true;
			// IndexOf gives -1 when the name is not in the list, which blanks the combo just as a
			// mixed selection does.
			Master.DimensionStyle.SelectedIndex =
				(dimstyle == null) ? -1 : Master.DimensionStyle.Items.IndexOf(dimstyle.Name);
			styleignore = false;

			// Mittaa/Merkinnät
			on = Master.Action("TextInsert");
			Utility.MenuEnable(Master.TextInsert, idle || on);
			Utility.MenuCheck(Master.TextInsert, on);
			on = Master.Action("TextMultiline");
			Utility.MenuEnable(Master.TextMultiline, idle || on);
			Utility.MenuCheck(Master.TextMultiline, on);
			on = Master.Action("TextArrow");
			Utility.MenuEnable(Master.TextArrow, idle || on);
			Utility.MenuCheck(Master.TextArrow, on);
			on = Master.Action("TextEdit");
			// TextEdit needs exactly one selected figure, and it must be a single-line or
			// multiline text. Alternatively it stays enabled while it is the running action.
			Utility.MenuEnable(Master.TextEdit, (idle && any && sel.Count == 1 &&
				(sel[0] is vdText || sel[0] is vdMText)) || on);
			Utility.MenuCheck(Master.TextEdit, on);

			// Text style, jonka voi vaihtaa suoraan
			Utility.MenuEnable(Master.TextStyle, idle);
			// Built the same way as the dimension style list, with deleted text styles left out.
			if (styleupdate)
			{
				Master.TextStyle.BeginUpdate();
				Master.TextStyle.Items.Clear();
				foreach (vdTextstyle ts in doc.TextStyles)
					if (!ts.Deleted)
						Master.TextStyle.Items.Add(ts.Name);
				Master.TextStyle.EndUpdate();
			}

			// The text style of the active text style object is used
			// to peek the correct current style from the combo-box in case the
			// command panel has not been active or the selection has changed.
			if (selectionupdate || styleupdate || !any)
			{
				txtstyle = doc.ActiveTextStyle;
				// One text style is selected to show in the combo-box as the
				// current style if there is just one style in the selection or if
				// there are multiple text entities whose styles are the same.
				// The current style is cleared if the selection holds texts with
				// different styles.
				bool first = true;
				if (any)
				{
					// vdText and vdMText share txtstyle. A selection mixing single-line and
					// multiline text with one common style therefore still shows that style, and
					// all other figures are ignored.
					foreach (vdFigure fig in sel)
					{
						if (fig is vdText)
						{
							vdText txt = fig as vdText;
							if(first)
							{
								// Process first text in selection
								txtstyle = txt.Style;
								first = false;
							}
							else if (txt.Style != txtstyle)
							{
								// Process different text style in selection
								txtstyle = null;
								break;
							}
						}
						else if (fig is vdMText)
						{
							vdMText txt = fig as vdMText;
							if(first)
							{
								// Process first text in selection
								txtstyle = txt.Style;
								first = false;
							}
							else if (txt.Style != txtstyle)
							{
								// Process different text style in selection
								txtstyle = null;
								break;
							}
						}
					}
				}
			}

			// Set combo-box to show the style of selected objects. Flag is needed
			// because Text property of combo-box is read-only and ignoring the style
			// change event for some other reasons cannot be count upon.
			styleignore = true;
			// Example: one selected text in style "X" selects X's index, and two texts in
			// different styles set index -1.
			Master.TextStyle.SelectedIndex =
				(txtstyle == null) ? -1 : Master.TextStyle.Items.IndexOf(txtstyle.Name);
			styleignore = false;

			// Both lists are now up to date.
			styleupdate = false;
			selectionupdate = false;
		}
		
		/// <summary>
		/// Invalidates the style list boxes.
		/// </summary>
		public override void DocumentChanged()
		{
			// Only the style lists are flagged. The selection scan in MenuUpdate reruns too,
			// because it also tests styleupdate.
			styleupdate = true;
		}

		/// <summary>
		/// Invalidates the style list boxes.
		/// </summary>
		public override void StyleChanged()
		{
			// Called when styles change, so newly added or deleted styles appear in both combo
			// boxes on the next MenuUpdate.
			styleupdate = true;
		}

		/// <summary>
		/// Invalidates the style list boxes.
		/// </summary>
		public override void SelectionChanged()
		{
			// The style item lists are kept. The next MenuUpdate only works out again which style
			// the new selection shows.
			selectionupdate = true;
		}

		/// <summary>
		/// Avaa aloitusvalikon.
		/// </summary>
		public void StartActions()
		{
			// The second argument is passed as false here.
			StartActionsDialog.Execute(Master, false);
		}

		/// <summary>
		/// Vaihtaa mittayksikön metrien ja millimetrien välillä.
		/// </summary>
		/// <param name="scale">
		/// Jos tosi, sisältö skaalataan uuteen yksikköön.
		/// </param>
		private void ContentUnit(bool scale)
		{
			// Toggles InsUnits between meters and millimeters inside one undo group. yksikkom
			// records the unit before the toggle, so every factor below is 1000 when leaving
			// meters and 0.001 when leaving millimeters. The stored distance properties are
			// rescaled in both modes.
			vdDocument doc = Master.Document;
			int undo = Utility.UndoBegin(doc);
			bool yksikkom = doc.InsUnits == vdDocument.InsUnitsEnum.InsUnitMeters;
			doc.InsUnits = (yksikkom) ?
				vdDocument.InsUnitsEnum.InsUnitMillimeters : vdDocument.InsUnitsEnum.InsUnitMeters;
			Master.Settings.Update(false, false, true);

			if (scale)
			{
				// Scaling path. The selection is emptied and then filled with every undeleted
				// active-layout entity, so the scale applies to all content and not to a user
				// selection.
				Utility.SelectNone(Master.Selection);
				// Locked layers are unlocked for the operation so their figures scale too. The
				// saved method is restored after the dimension reset below.
				vdDocument.LockLayerMethodEnum lock0 = doc.LockLayerMethod;
				doc.LockLayerMethod = vdDocument.LockLayerMethodEnum.EnableAll;
				vdSelection sel = Master.Selection;
				foreach (vdFigure fig in doc.ActiveLayOut.Entities)
					if (!fig.Deleted)
						sel.AddItem(fig, true, vdSelection.AddItemCheck.None);
				// If a model is loaded, HelmertExecuting is true only while CmdScale runs.
				if (Master.XBimModel != null)
					Master.XBimModel.HelmertExecuting = true;
				// CmdScale runs between Utility.BeginWCS and Utility.UpdateUCS, the same bracket
				// ContentScale uses.
				Utility.BeginWCS(Master);
				// Scales about the origin. Leaving meters, a 2.5-unit line becomes 2500 units,
				// matching 2.5 m written in millimeters. Leaving millimeters multiplies by 0.001.
				doc.CommandAction.CmdScale(
					sel,
					new gPoint(0.0, 0.0, 0.0),
					(yksikkom) ? 1000.0 : 0.001,
					true);
				Utility.UpdateUCS(Master);
				Utility.SelectNone(sel);
				if (Master.XBimModel != null)
					Master.XBimModel.HelmertExecuting = false;
				// Limits is recomputed from the scaled model's bounding box before zooming to
				// extents.
				doc.Limits = doc.Model.Entities.GetBoundingBox(false, true);
				doc.CommandAction.Zoom("E", null, null);

				// Reset the scale factor of the default dimension styles.
				foreach (vdFigure p in doc.ActiveLayOut.Entities)
				{
					if (!p.Deleted && p is vdDimension)
					{
						// Only dimensions whose style is named _VAKIO or _NUOLI get ScaleFactor
						// 1.0. Dimensions in other styles keep their factor.
						if ((p as vdDimension).Style.Name == "_VAKIO" || (p as vdDimension).Style.Name == "_NUOLI")
							(p as vdDimension).ScaleFactor = 1.0;
					}
				}

				doc.LockLayerMethod = lock0;
				doc.Update();
			}
			else
			{
				// Unscaled content is handled by the model transformation.
				if (Master.XBimModel != null)
				{
					// The factor is the reverse of the scaling path's: 0.001 when leaving meters,
					// 1000 when leaving millimeters. The matrix goes to the model's
					// TransformHelmertMatrix.
					XbimMatrix3D m = default(XbimMatrix3D);
					m.Scale(yksikkom ? 0.001 : 1000.0);
					Master.XBimModel.TransformHelmertMatrix(m);
				}
			}

			// Scale the stored distance properties to the new unit
			string[] props =
			{
				"MM_AUTODST", "MM_CRDAH", "MM_CRDHH", "MM_CTLDST", "MM_CTLPLN",
				"MM_CTLHGT", "MM_HLMA1N", "MM_HLMA1E", "MM_HLMA2N", "MM_HLMA2E",
				"MM_HLMB1N", "MM_HLMB1E", "MM_HLMB2N", "MM_HLMB2E", "MM_HLMDZ",
				"MM_HLM3DA1N", "MM_HLM3DA1E", "MM_HLM3DA1Z", "MM_HLM3DA2N", "MM_HLM3DA2E", "MM_HLM3DA2Z",
				"MM_HLM3DA3N", "MM_HLM3DA3E", "MM_HLM3DA3Z", "MM_HLM3DA4N", "MM_HLM3DA4E", "MM_HLM3DA4Z",
				"MM_HLM3DA5N", "MM_HLM3DA5E", "MM_HLM3DA5Z", "MM_HLM3DB1N", "MM_HLM3DB1E", "MM_HLM3DB1Z",
				"MM_HLM3DB2N", "MM_HLM3DB2E", "MM_HLM3DB2Z", "MM_HLM3DB3N", "MM_HLM3DB3E", "MM_HLM3DB3Z",
				"MM_HLM3DB4N", "MM_HLM3DB4E", "MM_HLM3DB4Z", "MM_HLM3DB5N", "MM_HLM3DB5E", "MM_HLM3DB5Z",
				"MM_LVLHGT", "MM_ORGDST", "MM_PTCHGT"
			};
			// The properties are read from and written back to layer "0". The factor s is the same
			// as the geometry factor and applies whether or not content was scaled.
			vdLayer lay0 = doc.Layers.FindName("0");
			double s = (yksikkom) ? 1000.0 : 0.001;
			for(int i = 0 ; i < props.Length ; ++i)
			{
				string prop = props[i];
				vdXProperty xprop = lay0.XProperties.FindName(prop);
				// Missing, deleted, null, non-double, NaN and zero values are left as they are.
				// Example: 12.5 stored while in meters becomes 12500 after switching to
				// millimeters.
				if (xprop != null && !xprop.Deleted && xprop.PropValue != null)
				{
					object value = xprop.PropValue;
					if (value is double)
					{
						double dvalue = (double)value;
						if (!double.IsNaN(dvalue) && dvalue != 0.0)
						{
							Utility.PropertySet(lay0, prop, dvalue * s);
						}
					}
				}
			}

			doc.Invalidate();
			Utility.UndoEnd(doc, false, undo);
		}

		/// <summary>
		/// Vaihtaa mittayksikön skaalaamatta sisältöä.
		/// </summary>
		public void ContentUnit() { ContentUnit(false); }

		/// <summary>
		/// Vaihtaa mittayksikön metreihin ja skaalaa sisältöä.
		/// </summary>
		public void ContentScaleM() { ContentUnit(true); }

		/// <summary>
		/// Vaihtaa mittayksikön millimetreihin ja skaalaa sisältöä.
		/// </summary>
		public void ContentScaleMM() { ContentUnit(true); }

		/// <summary>
		/// Tunnettu etäisyys ja oikea vastaava etäisyys skaalauksen määrittämiseen.
		/// </summary>
		public void ContentScale()
		{
			// Asks for a measured distance s0 in the drawing and then for its true length s1, and
			// scales every undeleted active-layout entity about the origin by s1/s0.
			Utility.SelectNone(Master.Selection);
			vdDocument doc = Master.Document;
			doc.Prompt("Osoita tunnettu välimatka kuvasta.");
			object value = doc.ActionUtility.getUserDist(null);
			doc.Prompt(null);
			// A null distance, as when the pick is cancelled, ends the command without the second
			// prompt.
			if (value != null)
			{
				double s0 = (double)value;
				double s1 = 0.0;
				string txt = Utility.NumberFormat(Master, s0, Utility.NumberUnit.Drawing);
				// No keywords are registered, and s0's text is passed as the second argument
				// before the numeric prompt.
				doc.ActionUtility.SetAcceptedStringValues(new string[] { }, s0.ToString());
				doc.Prompt("Anna oikea matka (" + txt + ")");
				if (doc.ActionUtility.getUserDouble(out s1) == StatusCode.Success)
				{
					// An answer equal to s0 (factor 1) or zero does nothing. Example: measured 4.0
					// with true length 10.0 gives factor 2.5.
					if (s1 != s0 && s1 != 0.0)
					{
						Master.Progress.Wait(true);
						int undo = Utility.UndoBegin(doc);
						// Redraw is suspended during the bulk edit and turned back on before the
						// single Invalidate.
						doc.DisableRedraw = true;
						vdDocument.LockLayerMethodEnum lock0 = doc.LockLayerMethod;
						// Locked layers are unlocked temporarily so every figure scales by the
						// same factor.
						doc.LockLayerMethod = vdDocument.LockLayerMethodEnum.EnableAll;
						vdSelection sel = Master.Selection;
						foreach (vdFigure fig in doc.ActiveLayOut.Entities)
							if (!fig.Deleted)
								sel.AddItem(fig, true, vdSelection.AddItemCheck.None);
						Utility.BeginWCS(Master);
						doc.CommandAction.CmdScale(
							sel,
							new gPoint(0.0, 0.0, 0.0),
							s1 / s0,
							true);
						doc.CommandAction.Zoom("E", null, null);
						Utility.UpdateUCS(Master);
						Utility.SelectNone(sel);
						doc.LockLayerMethod = lock0;
						doc.DisableRedraw = false;
						doc.Invalidate();
						Utility.UndoEnd(doc, false, undo);
						Master.Progress.Wait(false);
						Master.Progress.Percent(0);
					}
				}
				doc.Prompt(null);
			}
		}

		/// <summary>
		/// Ilmoittaa osoitetun pisteen sijainnin.
		/// </summary>
		public void QueryPosition()
		{
			vdDocument doc = Master.Document;
			doc.Prompt("Osoita piste, jonka sijainti ilmoitetaan.");
			gPoint pos = null;
			doc.ActionUtility.getUserPoint(out pos);
			doc.Prompt(null);
			if (pos != null)
			{
				// The picked point goes through User2WorldMatrix, so the dialog reports world
				// coordinates even under a user coordinate system.
				gPoint posw = doc.User2WorldMatrix.Transform(pos);
				InfoDialog dlg = new InfoDialog(doc, "Osoitettu piste");
				dlg.Add("X-sijainti (m)", Utility.NumberFormat(Master, posw.x, Utility.NumberUnit.m), true);
				dlg.Add("Y-sijainti (m)", Utility.NumberFormat(Master, posw.y, Utility.NumberUnit.m), true);
				dlg.Add("Z-sijainti (m)", Utility.NumberFormat(Master, posw.z, Utility.NumberUnit.m), true);
				dlg.Execute(Master);
				dlg.Dispose();
			}
		}

		/// <summary>
		/// Ilmoittaa osoitettujen pisteiden kautta kuljetun matkan.
		/// </summary>
		public void QueryLength() { QueryPolyline(false); }

		/// <summary>
		/// Ilmoittaa osoitettujen pisteiden rajaaman pinta-alan.
		/// </summary>
		public void QueryArea() { QueryPolyline(true); }

		/// <summary>
		/// Laskee osoitettujen pisteiden kautta kuljetun matkan tai rajatun alan.
		/// </summary>
		/// <param name="checkarea">
		/// Jos tosi niin lasketaan alue, muutoin matka.
		/// </param>
		private void QueryPolyline(bool checkarea)
		{
			vdDocument doc = Master.Document;
			InfoDialog dlg = new InfoDialog(doc, "Osoitetut pisteet");
			double area;
			double dist;
			// CmdArea with the "P" option yields area and distance together. Its bool result
			// decides whether any dialog appears, and checkarea picks which value is listed.
			bool any = doc.CommandAction.CmdArea("P", null, out area, out dist);
			if (any)
			{
				if (checkarea)
				{
					// Math.Abs drops any sign, so an area of -12.0 is shown as 12.0.
					dlg.Add("Rajattu ala (m2)", Utility.NumberFormat(
						Master, Math.Abs(area), Utility.NumberUnit.m2), true);
				}
				else
				{
					dlg.Add("Kuljettu matka (m)", Utility.NumberFormat(
						Master, Math.Abs(dist), Utility.NumberUnit.m), true);
				}
			}
			if (any)
			{
				dlg.Execute(Master);
				dlg.Dispose();
			}
			// Redraws in both cases, including when CmdArea returned false.
			doc.Invalidate();
		}

		/// <summary>
		/// Tarkastelee osoitetun kappaleen tietoja.
		/// </summary>
		public void QueryInfo()
		{
			vdDocument doc = Master.Document;
			vdFigure fig = null;
			vdSelection sel = Master.Selection;
			// With a selection, the last selected figure is shown without prompting. Otherwise the
			// user picks one, and a cancelled pick leaves fig null so nothing is shown.
			if (sel.Count != 0)
			{
				fig = sel[sel.Count - 1];
			}
			else
			{
				doc.Prompt("Osoita kappale, jonka tiedot ilmoitetaan.");
				gPoint pos = null;
				doc.ActionUtility.getUserEntity(out fig, out pos);
				doc.Prompt(null);
			}
			if (fig != null)
			{
				InfoDialog.Info(Master, fig);
			}
		}

		/// <summary>
		/// Piirtää apuviivoja.
		/// </summary>
		public void QueryInline()
		{
			vdDocument doc = Master.Document;
			int undo = Utility.UndoBegin(doc);
			// The active pen color is set to foreground before CmdXLine runs and is not put back
			// afterwards.
			doc.ActivePenColor = new vdColor(vdColor.ColorType.Foreground);
			doc.CommandAction.CmdXLine(null);
			Utility.UndoEnd(doc, true, undo);
		}

		/// <summary>
		/// Etsii mitoitukset, joiden mittatekstiä on muokattu, ja tarvittaessa palauttaa ne.
		/// </summary>
		public void QueryDimensions()
		{
			// Collects dimensions with a non-empty dimText on unlocked, unfrozen layers into a
			// separate selection whose events are frozen. Master.Selection stays empty unless the
			// user declines the reset.
			Utility.SelectNone(Master.Selection);
			vdSelection sel = new vdSelection();
			sel.FreezeEvents = true;
			vdDocument doc = Master.Document;
			int progress = 0;
			// The progress total is the entity count of the active layout, and the same total is
			// reused in the reset loop.
			int progresscount = doc.ActiveLayOut.Entities.Count;
			int count = 0;

			foreach (vdFigure fig in doc.ActiveLayOut.Entities)
			{
				Master.Progress.Percent(Utility.Percent(progress++, progresscount));
				if (!fig.Deleted &&
					!fig.Layer.Lock &&
					!fig.Layer.Frozen &&
					fig is vdDimension &&
					!Utility.StringEmpty(((vdDimension)fig).dimText))
				{
					++count;
					sel.AddItem(fig, false, vdSelection.AddItemCheck.None);
				}
			}
			Master.Progress.Percent(0);
			if (count > 0)
			{
				DialogResult athr = MessageBox.Show(Master,
					"Mitoituksia, joiden mittatekstiä on muokattu\n" +
					"jälkikäteen, löytyi " + count.ToString() + " kappaletta." +
					"\n\n" +
					"Haluatko palauttaa tekstit mittoja vastaaviksi?\n",
					"Tarkasta mitoitukset", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if (athr == DialogResult.Yes)
				{
					Master.Progress.Wait(true);
					int undo = Utility.UndoBegin(doc);
					progress = 0;
					// Yes: each found dimension's dimText is set to an empty string. Invalidate
					// before and after Update repaints both the old and the new text areas.
					foreach (vdFigure fig in sel)
					{
						Master.Progress.Percent(Utility.Percent(progress++, progresscount));
						fig.Invalidate();
						((vdDimension)fig).dimText = "";
						fig.Update();
						fig.Invalidate();
					}
					Utility.UndoEnd(doc, false, undo);
					Master.Progress.Wait(false);
					Master.Progress.Percent(0);
				}
				else
				{
					// No: the found dimensions get grips and are added to the master selection.
					// The flags make AddRange skip deleted and duplicate figures.
					sel.ShowGrips(true);
					Master.Selection.AddRange(sel, vdSelection.AddItemCheck.DeletedFigures |
						vdSelection.AddItemCheck.DublicateFigures);
				}
			}
			else
				MessageBox.Show(Master,
					"Mitoituksia, joiden mittatekstiä olisi muokattu\n" +
					"jälkikäteen, ei löytynyt.",
					"Tarkasta mitoitukset", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Purkaa vain kerran käytetyt lohkot ja poistaa tyhjät lohkot.
		/// </summary>
		/// <param name="totalcount">Purettujen lohkojen määrä.</param>
		/// <param name="emptycount">Poistettujen tyhjien lohkojen määrä.</param>
		static public void PrepareAllBlocks(MasterForm master, out int totalcount, out int emptycount)
		{
			// Runs passes over the model until a pass explodes nothing. Each pass deletes inserts
			// of empty blocks, and explodes inserts whose block has none of the MM_PNT, MM_PLN and
			// MM_CTL properties and is referenced exactly once. Example: if block A holds the only
			// insert of block B and A is inserted once, pass one explodes A, pass two finds the B
			// insert now in the model and explodes it, and pass three ends.
			vdDocument doc = master.Document;
			doc.DisableRedraw = true;
			vdDocument.LockLayerMethodEnum lock0 = doc.LockLayerMethod;
			// Layers are unlocked for the whole run so inserts on locked layers can be exploded
			// and deleted.
			doc.LockLayerMethod = vdDocument.LockLayerMethodEnum.EnableAll;
			totalcount = 0;
			emptycount = 0;
			bool nomore = false;
			while (!nomore)
			{
				nomore = true;
				// Exploded parts are collected here and appended after the pass, so Model.Entities
				// is not changed while it is being enumerated.
				vdEntities newents = new vdEntities();
				int progresscount = doc.ActiveLayOut.Entities.Count;
				int progress = 0;
				foreach (vdFigure orig in doc.Model.Entities)
				{
					master.Progress.Percent(Utility.Percent(progress++, progresscount));
					if (orig is vdInsert && !(orig as vdInsert).Deleted)
					{
						vdInsert ins = (vdInsert)orig;
						int usecount = 0;
						vdBlock blok = ins.Block;

						if (blok.Entities.Count == 0)
						{
							ins.Deleted = true;
							// emptycount counts insert figures, not blocks: three inserts of one
							// empty block add 3.
							++emptycount;
						}
						else if (blok.XProperties.FindName("MM_PNT") == null &&
							blok.XProperties.FindName("MM_PLN") == null &&
							blok.XProperties.FindName("MM_CTL") == null)
						{
							// References are counted across the model, every layout and the parts
							// already exploded in this pass. Each loop stops once usecount exceeds
							// 1, since only the value 1 matters.
							foreach (vdFigure fig in doc.Model.Entities)
							{
								if (!fig.Deleted && fig is vdInsert && (fig as vdInsert).Block == blok)
									++usecount;
								if (usecount > 1)
									break;
							}
							foreach (vdLayout lay in doc.LayOuts)
							{
								if (usecount > 1)
									break;
								foreach (vdFigure fig in lay.Entities)
								{
									if (!fig.Deleted && fig is vdInsert && (fig as vdInsert).Block == blok)
										++usecount;
									if (usecount > 1)
										break;
								}
							}
							// Inserts produced by earlier explosions in this pass count too,
							// because they are not yet in Model.Entities.
							foreach (vdFigure fig in newents)
							{
								if (usecount > 1)
									break;
								if (!fig.Deleted && fig is vdInsert && (fig as vdInsert).Block == blok)
									++usecount;
							}
							if (usecount == 1)
							{
								// nomore = false niin voidaan mahdollisesti purkaa uudestaan kun
								// purkamisen tuloksena syntyy uusia yksittäislohkoja.
								nomore = false;
								++totalcount;
								vdEntities explored = ((vdFigure)ins).Explode();
								if (explored != null)
								{
									foreach (vdFigure expfig in explored)
									{
										newents.AddItem(expfig);
										// Attribute definitions from the exploded insert get their
										// value text copied into TagString.
										if (expfig is vdAttribDef)
										{
											vdAttribDef vex = (vdAttribDef)expfig;
											vex.TagString = vex.ValueString.ToString();
										}
									}
								}
								// The exploded insert is deleted and its parts replace it once the
								// pass ends.
								ins.Deleted = true;
							}
						}
					}
				}
				foreach (vdFigure newfig in newents)
				{
					doc.Model.Entities.AddItem(newfig);
				}
			}
			// The original lock method and redraw are restored only after every pass.
			doc.LockLayerMethod = lock0;
			doc.DisableRedraw = false;
			doc.Update();
			doc.Invalidate();
		}

		/// <summary>
		/// Purkaa yksittäislohkot ja poistaa tyhjät lohkot.
		/// </summary>
		public void PrepareBlocks()
		{
			// Runs PrepareAllBlocks in one undo group with the progress wait state, then reports
			// both counts.
			Utility.SelectNone(Master.Selection);
			vdDocument doc = Master.Document;
			Master.Progress.Wait(true);
			int undo = Utility.UndoBegin(doc);
			int removedcount;
			int emptycount;
			PrepareAllBlocks(Master, out removedcount, out emptycount);
			Utility.UndoEnd(doc, false, undo);
			Master.Progress.Wait(false);
			Master.Progress.Percent(0);
			MessageBox.Show(Master,
				"Purettu " + removedcount.ToString() +
				" yksittäislohko(a)? ja poistettu " + emptycount.ToString() +
				" olematonta lohko(a)?",
				"Pura yksittäislohkot",
				MessageBoxButtons.OK);
		}

		/// <summary>
		/// Poistaa päällekkäiset viivat ja kaaret.
		/// </summary>
		static public void PrepareAllOverkill(MasterForm master, out int removedcount)
		{
			// Removes linework that lies on other linework in the active layout. Lines and
			// bulge-free, non-spline polylines form one group, arcs and circles another, and each
			// group is indexed in its own AABBTree. Each unmarked figure is compared only with
			// tree entries overlapping its box, and CompareLines or CompareArcs marks the covered
			// figure. Marked figures are deleted only after all comparisons, so list indices stay
			// valid throughout.
			vdDocument doc = master.Document;
			doc.DisableRedraw = true;
			List<vdFigure> lines = new List<vdFigure>();
			List<vdFigure> arcs = new List<vdFigure>();
			double defaulttol = master.Settings.Tolerance;

			int progresscount = doc.ActiveLayOut.Entities.Count;
			int progress = 0;

			AABBTree lineq = new AABBTree();
			AABBTree arcq = new AABBTree();

			for (int i = 0; i < doc.ActiveLayOut.Entities.Count; i++)
			{
				master.Progress.Percent(Utility.Percent(progress++, progresscount));
				vdFigure fig = doc.ActiveLayOut.Entities[i];
				// Figures on frozen layers are not collected at all. Locked-layer figures are
				// collected so they can cause others to be removed, but the compare methods never
				// mark them.
				if (!fig.Deleted && !fig.Layer.Frozen)
				{
					if (fig is vdLine || fig is vdPolyline ||
						fig is vdArc || fig is vdCircle)
					{
						gPoint min = fig.BoundingBox.Min;
						gPoint max = fig.BoundingBox.Max;
						// Boxes use x and y only, widened by Settings.Tolerance. With tolerance
						// 0.01, a line from (0,0) to (10,0) is stored under x -0.01..10.01 and y
						// -0.01..0.01.
						AABB box = new AABB(new double[][]
						{
							new double[] { min.x - defaulttol, max.x + defaulttol },
							new double[] { min.y - defaulttol, max.y + defaulttol }
						});

						if (fig is vdLine)
						{
							vdLine line = (vdLine)fig;
							lines.Add(line);
							// The stored value is the figure's index in lines, which OverlapValues
							// returns later.
							lineq.Add(box, lines.Count - 1, "volume");
						}
						else if (fig is vdPolyline)
						{
							vdPolyline line = (vdPolyline)fig;
							// Spline polylines are left out because their curve does not follow
							// the straight segments between vertices. Polylines with arc segments
							// are left out for the same reason.
							if (line.SPlineFlag == VdConstSplineFlag.SFlagNONE && !HasBulge(line))
							{
								lines.Add(line);
								lineq.Add(box, lines.Count - 1, "volume");
							}
						}
						else if (fig is vdArc)
						{
							vdArc arc = (vdArc)fig;
							arcs.Add(arc);
							arcq.Add(box, arcs.Count - 1, "volume");
						}
						else if (fig is vdCircle)
						{
							vdCircle circ = (vdCircle)fig;
							arcs.Add(circ);
							arcq.Add(box, arcs.Count - 1, "volume");
						}
					}
				}
			}

			// Bool lists parallel to lines and arcs mark the figures to delete. All entries start
			// false.
			List<bool> deletedlines = new List<bool>(new bool[lines.Count]);
			List<bool> deletedarcs = new List<bool>(new bool[arcs.Count]);

			// The progress total now covers both groups, and progress keeps counting from the line
			// loop into the arc loop.
			progresscount = lines.Count + arcs.Count;
			progress = 0;

			for (int i = 0; i < lines.Count; i++)
			{
				master.Progress.Percent(Utility.Percent(progress++, progresscount));
				if (!deletedlines[i])
				{
					gPoint min = lines[i].BoundingBox.Min;
					gPoint max = lines[i].BoundingBox.Max;
					AABB box = new AABB(new double[][]
					{
						new double[] { min.x, max.x },
						new double[] { min.y, max.y }
					});

					// The query box is the figure's own unwidened box, matched against the widened
					// tree boxes. The result includes i itself, which the i != j test skips.
					List<int> subset = lineq.OverlapValues(box, "BFS", true, false);
					foreach (int j in subset)
					{
						// deletedlines[i] is tested on each candidate, so once i is marked the
						// rest of its candidates are skipped. A marked j is never compared again.
						if (i != j && !deletedlines[i] && !deletedlines[j])
							CompareLines(i, j, lines, ref deletedlines);
					}
				}
			}

			for (int i = 0; i < arcs.Count; i++)
			{
				master.Progress.Percent(Utility.Percent(progress++, progresscount));
				if (!deletedarcs[i])
				{
					gPoint min = arcs[i].BoundingBox.Min;
					gPoint max = arcs[i].BoundingBox.Max;
					AABB box = new AABB(new double[][]
					{
						new double[] { min.x, max.x },
						new double[] { min.y, max.y }
					});

					List<int> subset = arcq.OverlapValues(box, "BFS", true, false);
					foreach (int j in subset)
					{
						if (i != j && !deletedarcs[i] && !deletedarcs[j])
							CompareArcs(i, j, arcs, ref deletedarcs);
					}
				}
			}

			progress = 0;
			removedcount = 0;
			// Only now are marked figures deleted and counted, each at most once.
			for (int i = 0; i < lines.Count; i++)
			{
				master.Progress.Percent(Utility.Percent(progress++, progresscount));
				if (deletedlines[i])
				{
					lines[i].Deleted = true;
					++removedcount;
				}
			}
			for (int i = 0; i < arcs.Count; i++)
			{
				master.Progress.Percent(Utility.Percent(progress++, progresscount));
				if (deletedarcs[i])
				{
					arcs[i].Deleted = true;
					++removedcount;
				}
			}

			doc.DisableRedraw = false;
			doc.Update();
			doc.Invalidate();
		}

		static private bool CompareLines(int i, int j, List<vdFigure> lines, ref List<bool> deletedlines)
		{
			// Marks whichever of lines i and j lies wholly on the other. A figure on a locked
			// layer is never marked, and if both are locked nothing is compared. Returns whether
			// either is marked.
			bool lock1 = lines[i].Layer.Lock;
			bool lock2 = lines[j].Layer.Lock;
			if (lock1 && lock2)
				return false;

			// Line
			vdLine f1 = lines[i] as vdLine;
			vdPolyline p1 = lines[i] as vdPolyline;
			vdLine f2 = lines[j] as vdLine;
			vdPolyline p2 = lines[j] as vdPolyline;
			if (f1 != null && f2 != null)
			{
				gPoint pfs = f1.StartPoint;
				gPoint pfe = f1.EndPoint;
				gPoint pss = f2.StartPoint;
				gPoint pse = f2.EndPoint;
				// Line i is marked when both its endpoints lie on line j, otherwise j when both of
				// j's lie on i. Example: i from (2,0) to (5,0) and j from (0,0) to (10,0) marks i.
				// For identical lines the one at index i is marked.
				if (!lock1 && PointOnLine(pss, pse, pfs) && PointOnLine(pss, pse, pfe))
				{
					// Remove drawn 1 because of drawn 2
					deletedlines[i] = true;
				}
				else if (!lock2 && PointOnLine(pfs, pfe, pss) && PointOnLine(pfs, pfe, pse))
				{
					// Remove drawn 2 because of drawn 1
					deletedlines[j] = true;
				}
			}

			// Unoptimized for different number of vertexes
			if (f1 != null && p2 != null)
			{
				if (!lock1)
				{
					// Line i is marked if a single segment of polyline j holds both of its
					// endpoints.
					for (int v = 0; v < p2.VertexList.Count - 1; v++)
					{
						if (PointOnLine(p2.VertexList[v], p2.VertexList[v + 1], f1.StartPoint) &&
							PointOnLine(p2.VertexList[v], p2.VertexList[v + 1], f1.EndPoint))
						{
							// Remove drawn 1 because of drawn 2
							deletedlines[i] = true;
							break;
						}
					}
				}
				// Otherwise polyline j is marked when every one of its vertices lies on line i.
				if (!lock2 && !deletedlines[i])
				{
					bool samenok = true;
					foreach (gPoint point in p2.VertexList)
					{
						if (!PointOnLine(f1.StartPoint, f1.EndPoint, point))
						{
							samenok = false;
							break;
						}
					}
					deletedlines[j] = samenok;
				}
			}

			// Unoptimized for different number of vertexes and algorithm duplication
			if (p1 != null && f2 != null)
			{
				// Mirror of the previous case: polyline i is tested against line j by its
				// vertices, and line j against the segments of polyline i.
				if (!lock1)
				{
					bool samenok = true;
					foreach (gPoint point in p1.VertexList)
					{
						if (!PointOnLine(f2.StartPoint, f2.EndPoint, point))
						{
							samenok = false;
							break;
						}
					}
					deletedlines[i] = samenok;
				}
				if (!lock2 && !deletedlines[i])
				{
					for (int v = 0; v < p1.VertexList.Count - 1; v++)
					{
						if (PointOnLine(p1.VertexList[v], p1.VertexList[v + 1], f2.StartPoint) &&
							PointOnLine(p1.VertexList[v], p1.VertexList[v + 1], f2.EndPoint))
						{
							// Remove drawn 2 because of drawn 1
							deletedlines[j] = true;
							break;
						}
					}
				}
			}

			// Unoptimized for different number of vertexes and reset loops not forwarding
			if (p1 != null && p2 != null)
			{
				// Polyline i is marked when each vertex lies on some segment of j. lastindexok
				// moves to the next segment when a vertex coincides with a segment's end, and
				// after the first match a scan stops at the first segment missing the vertex.
				// Example: j (0,0),(10,0),(10,10) and i (2,0),(10,0),(10,5): (10,0) ends segment
				// 0, so (10,5) is searched from segment 1 and found, and i is marked.
				bool samenok = true;
				bool madecheck = false;
				int lastindexok = 0;
				if (!lock1)
				{
					for (int v1 = 0; v1 < p1.VertexList.Count; v1++)
					{
						bool foundok = false;
						gPoint point1 = p1.VertexList[v1];

						// This speedups but do not necessarily work if there are reset points
						for (int v2i = lastindexok; v2i < p2.VertexList.Count - 1; v2i++)
						{
							if (PointOnLine(p2.VertexList[v2i], p2.VertexList[v2i + 1], point1))
							{
								foundok = true;
								madecheck = true;

								// Do not iterate matched point pairs again
								if (SamePoint(p2.VertexList[v2i + 1], point1))
									++lastindexok;
							}
							if (madecheck)
							{
								// Assume that there are no reset points
								if (!foundok)
									break;
							}
						}
						if (!foundok)
						{
							samenok = false;
							break;
						}
					}
					deletedlines[i] = samenok;
				}
				// The same test with the roles swapped, run only when i was not marked, so at most
				// one of a pair is marked.
				if (!lock2 && !deletedlines[i])
				{
					samenok = true;
					madecheck = false;
					lastindexok = 0;
					for (int v2 = 0; v2 < p2.VertexList.Count; v2++)
					{
						bool foundok = false;
						gPoint point2 = p2.VertexList[v2];

						// This speedups but do not necessarily work if there are reset points
						for (int v1i = lastindexok; v1i < p1.VertexList.Count - 1; v1i++)
						{
							if (PointOnLine(p1.VertexList[v1i], p1.VertexList[v1i + 1], point2))
							{
								foundok = true;
								madecheck = true;

								// Do not iterate matched point pairs again
								if (SamePoint(p1.VertexList[v1i + 1], point2))
									++lastindexok;
							}
							if (madecheck)
							{
								// Assume that there are no reset points
								if (!foundok)
									break;
							}
						}
						if (!foundok)
						{
							samenok = false;
							break;
						}
					}
					deletedlines[j] = samenok;
				}
			}

			return deletedlines[i] || deletedlines[j];
		}

		static private bool CompareArcs(int i, int j, List<vdFigure> arcs, ref List<bool> deletedarcs)
		{
			// Two arcs match when AreSegmentEqual holds and their ECS matrices are equal. An arc
			// lying on a circle of the same radius and center, within 0.00001, in the same ECS is
			// marked, and the circle never is. Matching circles mark index i unless its layer is
			// locked, otherwise j.
			bool lock1 = arcs[i].Layer.Lock;
			bool lock2 = arcs[j].Layer.Lock;
			if (lock1 && lock2)
				return false;

			// Arc
			vdArc f1 = arcs[i] as vdArc;
			vdCircle c1 = arcs[i] as vdCircle;
			vdArc f2 = arcs[j] as vdArc;
			vdCircle c2 = arcs[j] as vdCircle;
			double prec = 0.00001;
			if (f1 != null && f2 != null)
			{
				if (f1.AreSegmentEqual(f2) &&
					f1.ECSMatrix.Equals(f2.ECSMatrix))
				{
					if (!lock1)
						deletedarcs[i] = true;
					else if (!lock2)
						deletedarcs[j] = true;
				}
			}
			else if (!lock1 && f1 != null && c2 != null)
			{
				if (Math.Abs(f1.Radius - c2.Radius) < prec &&
					f1.Center.AreEqual(c2.Center, prec) &&
					f1.ECSMatrix.Equals(c2.ECSMatrix))
				{
					deletedarcs[i] = true;
				}
			}
			else if (!lock2 && c1 != null && f2 != null)
			{
				if (Math.Abs(f2.Radius - c1.Radius) < prec &&
					f2.Center.AreEqual(c1.Center, prec) &&
					c1.ECSMatrix.Equals(f2.ECSMatrix))
				{
					deletedarcs[j] = true;
				}
			}
			else if (c1 != null && c2 != null &&
				Math.Abs(c1.Radius - c2.Radius) < prec &&
				c1.Center.AreEqual(c2.Center, prec) &&
				c1.ECSMatrix.Equals(c2.ECSMatrix))
			{
				if (!lock1)
					deletedarcs[i] = true;
				else if (!lock2)
					deletedarcs[j] = true;
			}
			return deletedarcs[i] || deletedarcs[j];
		}

		static private bool HasBulge(vdPolyline pline)
		{
			// True when any vertex has a non-zero bulge, that is an arc segment. An empty vertex
			// list gives false.
			foreach (Vertex v in pline.VertexList)
				if (v.Bulge != 0.0)
					return true;
			return false;
		}

		static private bool PointOnLine(gPoint point1, gPoint point2, gPoint point)
		{
			// The point must lie within 0.00001 of the infinite line, and the distances to both
			// ends must sum to the segment length, which rejects points beyond either end.
			// Example: segment (0,0)-(10,0) and point (12,0) gives line distance 0, but 12 + 2 -
			// 10 = 4, so false.
			double prec = 0.00001;
			if (Math.Abs(Globals.distPointFromLine(point, point1, point2, false)) > prec)
				return false;
			if (Math.Abs(point.Distance3D(point1) + point.Distance3D(point2) - point1.Distance3D(point2)) > prec)
				return false;
			return true;
		}

		static private bool SamePoint(gPoint point1, gPoint point2)
		{
			// Compares each axis with an inclusive bound, so points differing by exactly 0.00001
			// in x still count as the same.
			double prec = 0.00001;
			return (Math.Abs(point1.x - point2.x) <= prec &&
				Math.Abs(point1.y - point2.y) <= prec &&
				Math.Abs(point1.z - point2.z) <= prec);
		}

		/// <summary>
		/// Poistaa päällekkäiset viivat.
		/// </summary>
		public void PrepareOverkill()
		{
			// Runs PrepareAllOverkill in one undo group with the progress wait state, then reports
			// how many figures were deleted.
			Utility.SelectNone(Master.Selection);
			vdDocument doc = Master.Document;
			Master.Progress.Wait(true);
			int undo = Utility.UndoBegin(doc);
			int removedcount;
			PrepareAllOverkill(Master, out removedcount);
			Utility.UndoEnd(doc, false, undo);
			Master.Progress.Wait(false);
			Master.Progress.Percent(0);
			MessageBox.Show(Master,
				"Poistettu " + removedcount.ToString() + " kuvio(ta)?",
				"Poista päällekkäisiä",
				MessageBoxButtons.OK);
		}

		/// <summary>
		/// Piirtää vapaalla kädellä merkintöjä.
		/// </summary>
		public void AnnotateDraw()
		{
			// Clears the selection and refreshes the menus, then turns off object snap, ortho,
			// grid and snap and disables their menu items while sketching. Every one of these is
			// restored after the loop.
			Utility.SelectNone(Master.Selection);
			Master.MenuUpdate();
			vdDocument doc = Master.Document;

			// Disable object snapping methods
			OsnapMode osnap = doc.osnapMode;
			doc.osnapMode = OsnapMode.NONE;
			bool ortho = doc.OrthoMode;
			doc.OrthoMode = false;
			bool grid = doc.GridMode;
			doc.GridMode = false;
			bool snap = doc.SnapMode;
			doc.SnapMode = false;

			// Disable conflicting object snapping menu items
			Utility.MenuEnable(Master.SnapCommon, false);
			Utility.MenuEnable(Master.SnapAll, false);
			Utility.MenuEnable(Master.SnapNone, false);
			Utility.MenuEnable(Master.SnapCenter, false);
			Utility.MenuEnable(Master.SnapEnd, false);
			Utility.MenuEnable(Master.SnapInsert, false);
			Utility.MenuEnable(Master.SnapIntersection, false);
			Utility.MenuEnable(Master.SnapMiddle, false);
			Utility.MenuEnable(Master.SnapNearest, false);
			Utility.MenuEnable(Master.SnapNone, false);
			Utility.MenuEnable(Master.SnapPerpendicular, false);
			Utility.MenuEnable(Master.SnapFlat, false);
			Utility.MenuEnable(Master.AidGrid, false);
			Utility.MenuEnable(Master.AidOrtho, false);
			Utility.MenuEnable(Master.AidSnap, false);
			Utility.MenuEnable(Master.AidNone, false);

			// Start command implementation
			int undo = Utility.UndoBegin(doc);
			Utility.LayerEnable(doc.ActiveLayer);
			// MouseLogic is a static document setting. It is switched to AutoCADStyle only for the
			// sketch loop and restored afterwards.
			vdDocument.MouseLogicEnum mouse = vdDocument.MouseLogic;
			vdDocument.MouseLogic = vdDocument.MouseLogicEnum.AutoCADStyle;
			bool cancel = true;
			bool done = false;

			// Each round waits for a start point and then a stroke, and cancelling either ends the
			// loop. cancel stays true unless at least one stroke was finished, and it is passed to
			// UndoEnd.
			while (!done)
			{
				ActionSketchStart aoints = new ActionSketchStart();
				doc.ActionAdd(aoints);
				if (aoints.WaitToFinish() == StatusCode.Success)
				{
					ActionSketchDraw asketch = 
						new ActionSketchDraw(Master.Settings.Tolerance, (gPoint)aoints.Value, doc.ActiveLayOut);
					doc.ActionAdd(asketch);
					if (asketch.WaitToFinish() == StatusCode.Success)
					{
						// A new polyline takes the finished stroke's vertices and is moved from
						// user to world coordinates. Its setup happens between PushEnable(false)
						// and PopEnable on the undo history.
						vdPolyline sknaus = new vdPolyline();
						doc.UndoHistory.PushEnable(false);
						sknaus.SetUnRegisterDocument(doc);
						sknaus.InitializeProperties();
						sknaus.setDocumentDefaults();

						sknaus.VertexList = (asketch.Entity as vdPolyline).VertexList;
						sknaus.Transformby(doc.User2WorldMatrix);
						doc.UndoHistory.PopEnable();

						// The polyline goes in through ActionLayout and ActionDrawFigure, the same
						// route TextArrow uses for its leader.
						doc.ActionLayout.Entities.AddItem(sknaus);
						doc.ActionDrawFigure(sknaus);

						cancel = false;
					}
					else
						done = true;
				}
				else
					done = true;
			}

			vdDocument.MouseLogic = mouse;
			Utility.UndoEnd(doc, cancel, undo);

			// Enable object snapping methods
			Utility.MenuEnable(Master.SnapCommon, true);
			Utility.MenuEnable(Master.SnapAll, true);
			Utility.MenuEnable(Master.SnapNone, true);
			Utility.MenuEnable(Master.SnapCenter, true);
			Utility.MenuEnable(Master.SnapEnd, true);
			Utility.MenuEnable(Master.SnapInsert, true);
			Utility.MenuEnable(Master.SnapIntersection, true);
			Utility.MenuEnable(Master.SnapMiddle, true);
			Utility.MenuEnable(Master.SnapNearest, true);
			Utility.MenuEnable(Master.SnapNone, true);
			Utility.MenuEnable(Master.SnapPerpendicular, true);
			Utility.MenuEnable(Master.SnapFlat, true);
			Utility.MenuEnable(Master.AidGrid, true);
			Utility.MenuEnable(Master.AidOrtho, true);
			Utility.MenuEnable(Master.AidSnap, true);
			Utility.MenuEnable(Master.AidNone, true);

			doc.osnapMode = osnap;
			doc.OrthoMode = ortho;
			doc.GridMode = grid;
			doc.SnapMode = snap;
		}

		/// <summary>
		/// Kääntää sisältöä neljänneskierroksen myötäpäivään.
		/// </summary>
		public void PrepareOrientation()
		{
			// Rotates every undeleted active-layout entity by -π/2 about the origin, so a point at
			// (1,0) moves to (0,-1), and then zooms to extents. Locked layers are enabled during
			// the rotation.
			vdDocument doc = Master.Document;
			Master.Progress.Wait(true);
			int undo = Utility.UndoBegin(doc);

			doc.DisableRedraw = true;
			vdDocument.LockLayerMethodEnum lock0 = doc.LockLayerMethod;
			doc.LockLayerMethod = vdDocument.LockLayerMethodEnum.EnableAll;
			vdSelection sel = Master.Selection;
			foreach (vdFigure fig in doc.ActiveLayOut.Entities)
				if (!fig.Deleted)
					sel.AddItem(fig, true, vdSelection.AddItemCheck.None);
			doc.CommandAction.CmdRotate(sel, new gPoint(0.0, 0.0, 0.0), (Math.PI * -0.5));
			doc.CommandAction.Zoom("E", null, null);
			Utility.SelectNone(sel);
			doc.LockLayerMethod = lock0;
			doc.DisableRedraw = false;
			doc.Invalidate();

			Utility.UndoEnd(doc, false, undo);
			Master.Progress.Wait(false);
			Master.Progress.Percent(0);
		}

		/// <summary>
		/// Tasoittaa koko sisällön korkeusasemaan nolla.
		/// </summary>
		public void PrepareFlatten()
		{
			// Flattens every block definition, then each model entity, with locked layers enabled
			// only for the model pass. Each result is folded into ok separately, so a failure does
			// not stop the pass, and one warning appears if any figure failed.
			Utility.SelectNone(Master.Selection);
			vdDocument doc = Master.Document;
			Master.Progress.Wait(true);
			int undo = Utility.UndoBegin(doc);

			doc.DisableRedraw = true;

			bool ok = true;
			int progresscount = doc.Blocks.Count;
			int progress = 0;
			foreach (vdBlock blk in doc.Blocks)
			{
				Master.Progress.Percent(Utility.Percent(progress++, progresscount));
				bool sub = Flatten(blk);
				ok &= sub;
			}

			vdDocument.LockLayerMethodEnum lock0 = doc.LockLayerMethod;
			doc.LockLayerMethod = vdDocument.LockLayerMethodEnum.EnableAll;
			progresscount = doc.ActiveLayOut.Entities.Count;
			progress = 0;
			foreach (vdFigure fig in doc.Model.Entities)
			{
				Master.Progress.Percent(Utility.Percent(progress++, progresscount));
				bool sub = Flatten(fig);
				ok &= sub;
			}
			doc.LockLayerMethod = lock0;

			doc.DisableRedraw = false;
			doc.Update();
			doc.Invalidate();
			Utility.UndoEnd(doc, false, undo);
			Master.Progress.Wait(false);
			Master.Progress.Percent(0);
			if(!ok)
				MessageBox.Show(Master,
					"Joitakin kappaleita ei voitu tasoittaa,\n" +
					"koska niillä on poikkeava koordinaatisto.",
					"Litistä tasokuvaksi",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Rekursiivinen tasoitusmetodi, joka nollaa kappaleiden korkeusasemat.
		/// </summary>
		private bool Flatten(vdPrimary entity)
		{
			// ok is false for a figure whose ECS z axis is not vertical, or when a nested hatch
			// curve or block entity reports false. The coordinates are zeroed in either case. The
			// type tests form one chain, so each entity takes the first branch that matches.
			bool ok = true;
			vdFigure fig = entity as vdFigure;
			if (fig != null)
			{
				// Kappaleen koordinaatiston z-akselin on oltava pystysuora.
				ok = ((gPoint)fig.ECSMatrix.Zdir).x == 0.0 && ((gPoint)fig.ECSMatrix.Zdir).y == 0.0;
			}
			vdCurve crv = entity as vdCurve;
			// Thickness is cleared for every curve type before the type-specific handling.
			if (crv != null && crv.Thickness != 0.0)
			{
				crv.Thickness = 0.0;
			}
			vdLine line = entity as vdLine;
			if (line != null)
			{
				if (line.StartPoint.z != 0.0)
					line.StartPoint = new gPoint(line.StartPoint.x, line.StartPoint.y, 0.0);
				if (line.EndPoint.z != 0.0)
					line.EndPoint = new gPoint(line.EndPoint.x, line.EndPoint.y, 0.0);
			}
			else
			{
				vdPolyline pline = entity as vdPolyline;
				if (pline != null)
				{
					// A new Vertexes built from the list has each point's z set to 0. It is
					// assigned back only when some z was non-zero.
					Vertexes verts = new Vertexes(pline.VertexList);
					bool ok2 = false;
					foreach(gPoint pt in verts)
						if (pt.z != 0.0)
						{
							pt.z = 0.0;
							ok2 = true;
						}
					if (ok2)
						pline.VertexList = verts;
				}
				else
				{
					vdPoint p = entity as vdPoint;
					if (p != null)
					{
						if (p.InsertionPoint.z != 0.0)
							p.InsertionPoint = new gPoint(p.InsertionPoint.x, p.InsertionPoint.y, 0.0);
					}
					else
					{
						vdText txt = entity as vdText;
						if (txt != null)
						{
							if (txt.InsertionPoint.z != 0.0)
								txt.InsertionPoint = new gPoint(txt.InsertionPoint.x, txt.InsertionPoint.y, 0.0);
						}
						else
						{
							vd3DFace f3 = entity as vd3DFace;
							if (f3 != null)
							{
								// For 3D faces, leaders, multilines, polyfaces and image clip
								// boundaries, the rebuilt point list is assigned back whenever it
								// has any points.
								gPoints f3p = new gPoints();
								f3p.AddRange(f3.VertexList);
								bool ok2 = false;
								foreach (gPoint pt in f3p)
								{
									if (pt.z != 0.0)
										pt.z = 0.0;
									ok2 = true;
								}
								if (ok2)
									f3.VertexList = f3p;
							}
							else
							{
								vdArc arc = entity as vdArc;
								if (arc != null)
								{
									if (arc.Center.z != 0.0)
										arc.Center = new gPoint(arc.Center.x, arc.Center.y, 0.0);
								}
								else
								{
									vdCircle circ = entity as vdCircle;
									if (circ != null)
									{
										if (circ.Center.z != 0.0)
											circ.Center = new gPoint(circ.Center.x, circ.Center.y, 0.0);
									}
									else
									{
										vdDimension dim = entity as vdDimension;
										if (dim != null)
										{
											// All four definition points of a dimension are
											// flattened separately.
											if (dim.DefPoint1.z != 0.0)
												dim.DefPoint1 = new gPoint(dim.DefPoint1.x, dim.DefPoint1.y, 0.0);
											if (dim.DefPoint2.z != 0.0)
												dim.DefPoint2 = new gPoint(dim.DefPoint2.x, dim.DefPoint2.y, 0.0);
											if (dim.DefPoint3.z != 0.0)
												dim.DefPoint3 = new gPoint(dim.DefPoint3.x, dim.DefPoint3.y, 0.0);
											if (dim.DefPoint4.z != 0.0)
												dim.DefPoint4 = new gPoint(dim.DefPoint4.x, dim.DefPoint4.y, 0.0);
										}
										else
										{
											vdEllipse elips = entity as vdEllipse;
											if (elips != null)
											{
												if (elips.Center.z != 0.0)
													elips.Center = new gPoint(elips.Center.x, elips.Center.y, 0.0);
											}
											else
											{
												vdImage img = entity as vdImage;
												if (img != null)
												{
													if (img.InsertionPoint.z != 0.0)
														img.InsertionPoint = new gPoint(img.InsertionPoint.x, img.InsertionPoint.y, 0.0);
													gPoints clip = new gPoints();
													clip.AddRange(img.ClipBoundary);
													bool ok2 = false;
													foreach (gPoint pt in clip)
													{
														if (pt.z != 0.0)
															pt.z = 0.0;
														ok2 = true;
													}
													if (ok2)
														img.ClipBoundary = clip;
												}
												else
												{
													vdInfinityLine iline = entity as vdInfinityLine;
													if (iline != null)
													{
														if (iline.BasePoint.z != 0.0)
															iline.BasePoint = new gPoint(iline.BasePoint.x, iline.BasePoint.y, 0.0);
													}
													else
													{
														vdInsert ins = entity as vdInsert;
														if (ins != null)
														{
															if (ins.InsertionPoint.z != 0.0)
																ins.InsertionPoint = new gPoint(ins.InsertionPoint.x, ins.InsertionPoint.y, 0.0);
														}
														else
														{
															vdLeader lead = entity as vdLeader;
															if (lead != null)
															{
																Vertexes verts = new Vertexes(lead.VertexList);
																bool ok2 = false;
																foreach (gPoint pt in verts)
																{
																	if (pt.z != 0.0)
																		pt.z = 0.0;
																	ok2 = true;
																}
																if (ok2)
																	lead.VertexList = verts;
															}
															else
															{
																vdMText mtxt = entity as vdMText;
																if (mtxt != null)
																{
																	if (mtxt.InsertionPoint.z != 0.0)
																		mtxt.InsertionPoint = new gPoint(mtxt.InsertionPoint.x, mtxt.InsertionPoint.y, 0.0);
																}
																else
																{
																	vdMultiline multl = entity as vdMultiline;
																	if (multl != null)
																	{
																		Vertexes verts = new Vertexes(multl.VertexList);
																		bool ok2 = false;
																		foreach (gPoint pt in verts)
																		{
																			if (pt.z != 0.0)
																				pt.z = 0.0;
																			ok2 = true;
																		}
																		if (ok2)
																			multl.VertexList = verts;
																	}
																	else
																	{
																		vdPolyface face = entity as vdPolyface;
																		if (face != null)
																		{
																			gPoints fp = new gPoints();
																			fp.AddRange(face.VertexList);
																			bool ok2 = false;
																			foreach (gPoint pt in fp)
																			{
																				if (pt.z != 0.0)
																					pt.z = 0.0;
																				ok2 = true;
																			}
																			if (ok2)
																				face.VertexList = fp;
																		}
																		else
																		{
																			vdRect rect = entity as vdRect;
																			if (rect != null)
																			{
																				if (rect.InsertionPoint.z != 0.0)
																					rect.InsertionPoint = new gPoint(rect.InsertionPoint.x, rect.InsertionPoint.y, 0.0);
																			}
																			else
																			{
																				vdPolyhatch hatch = entity as vdPolyhatch;
																				if (hatch != null)
																				{
																					// Hatches recurse into each curve of each boundary
																					// loop, and blocks into their entities, folding each
																					// child result into ok.
																					foreach (vdCurves crvs in hatch.PolyCurves)
																						foreach (vdCurve crv2 in crvs.Items)
																						{
																							bool sub = Flatten(crv2);
																							ok &= sub;
																						}
																				}
																				else
																				{
																					vdBlock blok = entity as vdBlock;
																					if (blok != null)
																					{
																						foreach (vdFigure fig2 in blok.Entities)
																						{
																							bool sub = Flatten(fig2);
																							ok &= sub;
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return ok;
		}

		/// <summary>
		/// Antaa tasoille satunnaiset värit lukuun ottamatta vakiotasoja.
		/// </summary>
		public void PrepareRandomLayerColors()
		{
			// Gives every layer a random indexed pen color except layer "0", the listed names, and
			// layers with a non-empty MM_GROUNDLEVEL property. A new Random is made on each run,
			// so repeated runs differ.
			vdDocument doc = Master.Document;
			string[] exceptions =
			{
				"_KAIVUU", "_KORKEUSKÄYRÄT", "_MAASTO", "_MERKINNÄT",
				"_MITTAPISTEET", "_PISTEPILVET", "_POIKKILEIKKAUKSET",
				"_RUUDUKKO", "_TARKE_SUUNNITELTU", "_TARKE_TOTEUTUNUT",
				"_TAUSTA", "_TULOSTEET", "_TÄYTTÖ", "_VAAITUS", "_VÄRITYS", "_YHDISTE"
			};
			Random rnd = new Random();
			int undo = Utility.UndoBegin(Master.Document);
			Master.Progress.Wait(true);
			int progresscount = doc.Layers.Count;
			int progress = 0;
			foreach (vdLayer lay in doc.Layers)
			{
				++progress;
				Master.Progress.Percent(Utility.Percent(progress, progresscount));
				bool overridden = Utility.PropertyGet(lay, "MM_GROUNDLEVEL", "") != "";
				if (lay.Name != "0" && !overridden)
				{
					// Tarvitaan satunnaisvärit
					bool doit = true;
					foreach (string exc in exceptions)
					{
						if (lay.Name == exc)
						{
							doit = false;
							break;
						}
					}
					if (doit)
					{
						// Väri-indeksi väliltä 10-249, jonka viimeinen numero on enintään 5.
						short ix = (short)rnd.Next(10, 250);
						if (ix % 10 > 5)
							ix -= 5;
						vdColor clr = new vdColor(vdColor.ColorType.Index);
						clr.ColorIndex = ix;
						lay.PenColor = clr;
						lay.Invalidate();
					}
				}
			}
			Master.Progress.Wait(false);
			Master.Progress.Percent(0);
			Utility.UndoEnd(Master.Document, false, undo);
		}

		/// <summary>
		/// Siirtää värilliset kappaleet värin mukaan nimettyihin tasoihin, joiden väriä ne käyttävät.
		/// </summary>
		public void PrepareEntityColorLayers()
		{
			// Moves every model figure with an explicit indexed or true color to a layer named
			// "Väri_" plus its RGB in uppercase hex, then sets the figure's color ByLayer.
			// Example: (255,0,0) goes to Väri_FF0000. A missing layer is created with the figure's
			// color, and colors with equal RGB share one layer.
			vdDocument doc = Master.Document;
			int undo = Utility.UndoBegin(Master.Document);
			Master.Progress.Wait(true);
			int progresscount = doc.Model.Entities.Count;
			int progress = 0;
			foreach (vdFigure fig in doc.Model.Entities)
			{
				++progress;
				Master.Progress.Percent(Utility.Percent(progress, progresscount));
				if (fig.PenColor.ColorFlag == vdColor.ColorType.Index ||
					fig.PenColor.ColorFlag == vdColor.ColorType.TrueColor)
				{
					System.Drawing.Color cdr = fig.PenColor.AsSystemColor();
					string name = "Väri_" +
						cdr.R.ToString("X2") + cdr.G.ToString("X2") + cdr.B.ToString("X2");
					vdLayer lay = doc.Layers.FindName(name);
					if (lay == null)
					{
						lay = doc.Layers.Add(name);
						lay.PenColor = fig.PenColor;
					}
					fig.Layer = lay;
					fig.PenColor.ByLayer = true;
				}
			}
			Master.Progress.Wait(false);
			Master.Progress.Percent(0);
			Utility.UndoEnd(Master.Document, false, undo);
		}

		/// <summary>
		/// Piirretään kohdistettuja mittoja.
		/// </summary>
		public void DimensionAligned()
		{
			// Like the other drawing commands, calls Utility.LayerEnable on the active layer
			// before starting the library's dimension command.
			Utility.LayerEnable(Master.Document.ActiveLayer);
			vdCommandAction.DimAligned(Master.Document);
		}

		/// <summary>
		/// Piirretään kiinteitä mittoja vapaissa kulmissa.
		/// </summary>
		public void DimensionAuto()
		{
			// If a horizontal, vertical or continuous dimension action is paused, choosing
			// DimensionAuto cancels it instead of starting a new automatic dimension.
			if (Master.ActionPaused("DimensionHorz") ||
				Master.ActionPaused("DimensionVert") ||
				Master.ActionPaused("DimensionAutoContinuous") ||
				Master.ActionPaused("DimensionAutoContinuous2"))
			{
				Master.CancelAction();
				return;
			}
			Utility.LayerEnable(Master.Document.ActiveLayer);
			vdCommandAction.DimRotatedAuto(Master.Document);
		}

		/// <summary>
		/// Piirretään jatkuvia mittoja vapaissa kulmissa.
		/// </summary>
		public void DimensionAutoContinuous() { Continuous(DimType.Auto); }

		/// <summary>
		/// Piirretään jatkuvia pisteiden välisiä mittoja vapaissa kulmissa.
		/// </summary>
		public void DimensionAutoContinuous2() { Continuous2(DimType.Auto); }

		/// <summary>
		/// Piirretään kiinteitä mittoja vaakakulmissa.
		/// </summary>
		public void DimensionHorz()
		{
			Utility.LayerEnable(Master.Document.ActiveLayer);
			vdCommandAction.DimRotatedHor(Master.Document);
		}
		public void DimensionHorzContinuous() { Continuous(DimType.Horz); }
		public void DimensionHorzContinuous2() { Continuous2(DimType.Horz); }

		/// <summary>
		/// Piirretään kiinteitä mittoja pystykulmissa.
		/// </summary>
		public void DimensionVert()
		{
			Utility.LayerEnable(Master.Document.ActiveLayer);
			vdCommandAction.DimRotatedVer(Master.Document);
		}
		public void DimensionVertContinuous() { Continuous(DimType.Vert); }
		public void DimensionVertContinuous2() { Continuous2(DimType.Vert); }

		/// <summary>
		/// Asettaa piirrettävän mitan tekstin mitan suuntaiseksi ja viivan yläpuolelle.
		/// </summary>
		private void Continuous_ActionDraw(
			object sender,
			object action,
			bool isHideMode,
			ref bool cancel)
		{
			// Attached to Master.CAD.ActionDraw only while Continuous draws its first dimension.
			// It gives that preview aligned text above the line, matching the later dimensions.
			ActionDimension dim = action as ActionDimension;
			if (dim == null)
				return;
			vdDimension fig = dim.Entity as vdDimension;
			if (fig == null)
				return;
			fig.TextHorRotation = VdConstDimTextHorRot.TextAligned;
			fig.TextVerJust = VdConstDimTextVerJust.VdTextVerJustAbove;
		}

		/// <summary>
		/// Piirretään jatkuvia kiinteitä mittoja annettua tyyppiä olevissa kulmissa.
		/// </summary>
		private void Continuous(DimType dimtype)
		{
			// The first dimension comes from the library command. Every later pick adds a
			// dimension from that first dimension's DefPoint1 to the picked point, with the line
			// stacked farther out each time. The keyword removes the newest dimension, and any
			// other result ends the loop.
			vdDocument doc = Master.Document;
			int undo = Utility.UndoBegin(doc);
			Utility.LayerEnable(doc.ActiveLayer);

			VdConstDimType dimtypet = VdConstDimType.dim_Rotated;
			// Vert starts at rotation π/2. Horz and Auto start at 0, and Auto takes its real
			// rotation from the first dimension drawn.
			double rast = (dimtype == DimType.Vert) ? Math.PI / 2.0 : 0.0;

			List<vdDimension> fig2 = new List<vdDimension>();
			int index = 0;
			object idx = null;
			gPoint pt2 = null;
			gPoint pt3 = null;
			gPoint pt4 = null;
			bool done = false;
			bool cancel = true;
			bool horz = true;
			while (!done)
			{
				if (index == 0)
				{
					lastentity = null;
					// The handlers are attached only around the library call, so only the figure
					// it adds sets lastentity. Clearing lastentity first means a cancelled first
					// dimension leaves it null and ends the loop.
					Master.CAD.ActionDraw += this.Continuous_ActionDraw;
					Master.CAD.AfterAddItem += this.Draw_AfterAddItem;
					if (dimtype == DimType.Auto)
						doc.CommandAction.CmdDimAR(null);
					else
						doc.CommandAction.CmdDim(
							dimtypet, null, null, rast);
					Master.CAD.AfterAddItem -= this.Draw_AfterAddItem;
					Master.CAD.ActionDraw -= this.Continuous_ActionDraw;
					if (lastentity != null)
					{
						vdDimension fig = lastentity as vdDimension;
						rast = fig.Rotation;
						// Stacking is along y when the rotation is exactly 0 and along x for every
						// other rotation.
						horz = rast == 0.0;

						pt2 = fig.DefPoint1;
						pt3 = fig.DefPoint2;
						pt4 = fig.LinePosition;
						// The captured points are turned into user coordinates because the
						// follow-up dimensions are built in user space and moved to world space at
						// the end.
						pt2 = doc.World2UserMatrix.Transform(pt2);
						pt3 = doc.World2UserMatrix.Transform(pt3);
						pt4 = doc.World2UserMatrix.Transform(pt4);

						fig.Update();
						fig.Invalidate();
						fig2.Add(fig);
						++index;
						cancel = false;
					}
					else
					{
						done = true;
					}
				}
				else
				{
					doc.Prompt("Seuraava päätepiste tai Peruuta");
					doc.ActionUtility.SetAcceptedStringValues(new string[] { "Peruuta;P;p" }, null);
					Master.SetUndoCommand("P");
					// Rubber-bands from pt2. A gPoint adds a dimension, a string means an accepted
					// keyword was typed, and anything else ends the command.
					idx = doc.ActionUtility.getUserRefPoint(pt2);
					doc.Prompt(null);
					Master.SetUndoCommand(null);
					if (idx is gPoint)
					{
						gPoint pt3b = (gPoint)idx;
						vdDimension fig = new vdDimension();
						fig.SetUnRegisterDocument(doc);
						fig.setDocumentDefaults();
						fig.dimType = dimtypet;
						fig.DefPoint1 = pt2;
						fig.DefPoint2 = pt3b;
						fig.LinePosition = pt4;
						// Each dimension sits index × TextHeight × 1.75 beyond the first. With
						// TextHeight 2.5, the third dimension (index 2) sits 8.75 further out.
						if (horz)
							fig.LinePosition.y += index * fig.TextHeight * 1.75;
						else
							fig.LinePosition.x += index * fig.TextHeight * 1.75;
						fig.Rotation = rast;
						fig.TextHorRotation = VdConstDimTextHorRot.TextAligned;
						fig.TextVerJust = VdConstDimTextVerJust.VdTextVerJustAbove;
						fig.Transformby(doc.User2WorldMatrix);

						doc.ActiveLayOut.Entities.AddItem(fig);
						fig.Update();
						fig.Invalidate();
						fig2.Add(fig);
						++index;
					}
					else if (idx is string)
					{
						// Removing the first dimension brings index back to 0, so the next round
						// starts again with the library command.
						--index;
						vdDimension fig = fig2[index];
						fig.Invalidate();
						fig.Deleted = true;
						fig.Update();
						fig.Invalidate();
						fig2.Remove(fig);
					}
					else
					{
						done = true;
					}
				}
			}

			Utility.UndoEnd(doc, cancel, undo);
		}

		/// <summary>
		/// Piirretään ketjumittoja, joissa kukin mitta alkaa edellisen päätepisteestä.
		/// </summary>
		private void Continuous2(DimType dimtype)
		{
			// Chain dimensions. Each new dimension starts where the previous one ended and runs to
			// the picked point, sharing the first dimension's LinePosition and rotation. The
			// keyword removes the newest link and steps the start point back.
			vdDocument doc = Master.Document;
			int undo = Utility.UndoBegin(doc);
			Utility.LayerEnable(doc.ActiveLayer);

			VdConstDimType dimtypet = VdConstDimType.dim_Rotated;
			double rast = (dimtype == DimType.Vert) ? Math.PI / 2.0 : 0.0;

			List<vdDimension> fig2 = new List<vdDimension>();
			int index = 0;
			object idx = null;
			gPoint pt2 = null;
			gPoint pt3 = null;
			bool done = false;
			bool cancel = true;
			while (!done)
			{
				if (index == 0)
				{
					lastentity = null;
					Master.CAD.AfterAddItem += this.Draw_AfterAddItem;
					if (dimtype == DimType.Auto)
						doc.CommandAction.CmdDimAR(null);
					else
						doc.CommandAction.CmdDim(
							dimtypet, null, null, rast);
					Master.CAD.AfterAddItem -= this.Draw_AfterAddItem;
					if (lastentity != null)
					{
						vdDimension fig = lastentity as vdDimension;
						// Seuraava mitta alkaa toisesta mittapisteestä
						rast = fig.Rotation;
						// The chain continues from the first dimension's second definition point,
						// in user coordinates.
						pt2 = fig.DefPoint2;
						pt3 = fig.LinePosition;
						pt2 = doc.World2UserMatrix.Transform(pt2);
						pt3 = doc.World2UserMatrix.Transform(pt3);

						fig.Update();
						fig.Invalidate();
						fig2.Add(fig);
						++index;
						cancel = false;
					}
					else
					{
						done = true;
					}
				}
				else
				{
					Master.SetUndoCommand("P");
					doc.Prompt("Seuraava päätepiste/etäisyys tai Peruuta");
					doc.ActionUtility.SetAcceptedStringValues(new string[] { "Peruuta;P;p" }, null);
					idx = doc.ActionUtility.getUserRefPoint(pt2);
					doc.Prompt(null);
					Master.SetUndoCommand(null);
					if (idx is gPoint)
					{
						gPoint pt3b = (gPoint)idx;
						vdDimension fig = new vdDimension();
						fig.SetUnRegisterDocument(doc);
						fig.setDocumentDefaults();
						fig.dimType = dimtypet;
						fig.DefPoint1 = pt2;
						fig.DefPoint2 = pt3b;
						fig.LinePosition = pt3;
						fig.Rotation = rast;
						fig.Transformby(doc.User2WorldMatrix);

						doc.ActiveLayOut.Entities.AddItem(fig);
						fig.Invalidate();
						fig.Update();

						// pt2 advances to the picked point so the next link starts where this one
						// ended.
						pt2 = pt3b;
						fig2.Add(fig);
						++index;
					}
					else if (idx is string)
					{
						--index;
						vdDimension fig = fig2[index];
						fig.Invalidate();
						fig.Deleted = true;
						fig.Invalidate();
						fig.Update();
						// After removing the last link, pt2 goes back to the previous link's
						// DefPoint2 in user coordinates. Example: first A to B, then links B-C and
						// C-D; removing C-D makes pt2 C again.
						if (index != 0)
							pt2 = doc.World2UserMatrix.Transform(fig2[index - 1].DefPoint2);
						fig2.Remove(fig);
					}
					else
					{
						done = true;
					}
				}
			}

			Utility.UndoEnd(doc, cancel, undo);
		}

		/// <summary>
		/// Piirretään säteen mitoituksia.
		/// </summary>
		public void DimensionRadius()
		{
			Utility.LayerEnable(Master.Document.ActiveLayer);
			vdCommandAction.DimRadial(Master.Document);
		}

		/// <summary>
		/// Piirretään halkaisijan mitoituksia.
		/// </summary>
		public void DimensionDiameter()
		{
			Utility.LayerEnable(Master.Document.ActiveLayer);
			vdCommandAction.DimDiameter(Master.Document);
		}

		/// <summary>
		/// Piirretään kulman mitoituksia.
		/// </summary>
		public void DimensionAngle()
		{
			Utility.LayerEnable(Master.Document.ActiveLayer);
			vdCommandAction.DimAngular(Master.Document);
		}

		/// <summary>
		/// Tallentaa viimeksi lisätyn kappaleen.
		/// </summary>
		private void Draw_AfterAddItem(object obj)
		{
			// Any added object that is not a vdFigure sets lastentity to null through the as cast.
			lastentity = obj as vdFigure;
		}

		/// <summary>
		/// Vaihtaa valittujen mitoitusten tyylin tai nykyisen mittatyylin.
		/// </summary>
		private void DimensionStyle_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			// MenuUpdate sets styleignore around its own SelectedIndex writes, so those writes do
			// not restyle the selection.
			if (styleignore)
				return;

			vdDocument doc = Master.Document;
			vdSelection sel = Master.Selection;
			int count = sel.Count;
			// The style is found by the combo's text. With nothing selected, it only becomes the
			// document's active dimension style.
			vdDimstyle style = doc.DimStyles.FindName(Master.DimensionStyle.SelectedItem.ToString());
			if (count == 0)
			{
				// Nothing selected: set current style
				doc.ActiveDimStyle = style;
				return;
			}

			// empty turns true once any dimension was restyled. UndoEnd receives its negation, so
			// a selection without dimensions passes true.
			bool empty = false;
			int undo = Utility.UndoBegin(doc);
			// Progress is shown only when more than one figure is selected.
			if (count > 1)
				Master.Progress.Wait(true);
			Master.Document.DisableRedraw = true;
			for (int i = 0; i < count; ++i)
			{
				if (count != 1)
				{
					Master.Progress.Percent(Utility.Percent(i, count));
				}
				if (sel[i] is vdDimension)
				{
					vdDimension dim = sel[i] as vdDimension;
					dim.Invalidate();
					dim.Style = style;
					dim.Update();
					dim.Invalidate();
					empty = true;
				}
			}
			Master.Document.DisableRedraw = false;
			doc.Invalidate();
			Utility.UndoEnd(doc, !empty, undo);
			if (count > 1)
				Master.Progress.Wait(false);
			if (count != 1)
				Master.Progress.Percent(0);
			// The selection is cleared once the styles are applied.
			Utility.SelectNone(sel);
		}

		/// <summary>
		/// Piirretään yksirivistä tekstiä.
		/// </summary>
		public void TextInsert()
		{
			Utility.LayerEnable(Master.Document.ActiveLayer);
			// Starts the library's single-line text command after enabling the active layer.
			Master.Document.CommandAction.CmdText(null, null, 0.0);
		}

		/// <summary>
		/// Piirretään monirivistä tekstiä.
		/// </summary>
		public void TextMultiline()
		{
			Utility.LayerEnable(Master.Document.ActiveLayer);
			Master.Document.CommandAction.CmdMText(null, 0.0, null);
		}

		/// <summary>
		/// Piirretään nuoli ja sen päähän teksti.
		/// </summary>
		public void TextArrow()
		{
			// Two picks define a leader, drawn with a red rubber band whose previous color is
			// restored afterwards. The leader gets an arrow and a style cloned from the active
			// dimension style. A multiline text placed beside the leader's last vertex then
			// becomes its LeaderMText. cancel is false only when both the leader and the text were
			// created.
			vdDocument doc = Master.Document;
			int undo = Utility.UndoBegin(doc);
			Utility.LayerEnable(doc.ActiveLayer);
			bool cancel = true;

			lastentity = null;
			gPoint pi = null;
			gPoint pn = null;
			doc.Prompt("Aloituspiste");
			if (doc.ActionUtility.getUserPoint(out pi) == StatusCode.Success)
			{
				doc.Prompt("Lopetuspiste");

				System.Drawing.Color clr0 = doc.ActiveLayOut.Render.GlobalProperties.RubberBandColor;
				System.Drawing.Color clr1 = System.Drawing.Color.Red;
				doc.ActiveLayOut.Render.GlobalProperties.RubberBandColor = clr1;

				if (doc.ActionUtility.getUserRefPoint(pi, out pn) == StatusCode.Success)
				{
					Vertexes verts = new Vertexes();
					verts.Add(pi);
					verts.Add(pn);

					// The handler is attached around the add so the new leader ends up in
					// lastentity, which the steps below read.
					Master.CAD.AfterAddItem += this.Draw_AfterAddItem;
					vdLeader fig2 = new vdLeader();
					doc.UndoHistory.PushEnable(false);
					fig2.SetUnRegisterDocument(doc);
					fig2.InitializeProperties();
					fig2.setDocumentDefaults();
					fig2.VertexList = verts;
					fig2.Update();
					fig2.Transformby(doc.User2WorldMatrix);
					doc.User2WorldMatrix.TransformVector(fig2.HorizontalDirection);
					doc.UndoHistory.PopEnable();
					doc.ActionLayout.Entities.AddItem(fig2);
					doc.ActionDrawFigure(fig2);
					Master.CAD.AfterAddItem -= this.Draw_AfterAddItem;
				}

				doc.Prompt(null);
				doc.ActiveLayOut.Render.GlobalProperties.RubberBandColor = clr0;
			}
			doc.Prompt(null);

			if (lastentity != null)
			{
				vdLeader fig = lastentity as vdLeader;
				fig.LeaderType = vdLeader.DimLeaderType.LeaderWithArrow;

				// The style of the new leader is a copy of the active dimension style.
				vdDimstyle ds =
					(vdDimstyle)doc.ActiveDimStyle.Clone(doc);
				// Arrow size and text distance are zeroed and the text is centered vertically, on
				// the clone only.
				ds.ArrowSize = 0.0;
				ds.TextVerJust = VdConstDimTextVerJust.VdTextVerJustCenter;
				ds.TextDist = 0.0;
				fig.Style = ds;

				fig.Update();
				fig.Invalidate();

				// The text height is the active text style's height, or the dimension style's text
				// height when that is 0. With height 2.0, off is 1.0 and the text starts 1.0 right
				// and 1.0 up from the leader's end.
				double hh0 = (doc.ActiveTextStyle.Height == 0.0) ?
					doc.ActiveDimStyle.TextHeight : doc.ActiveTextStyle.Height;
				double off = hh0 * 0.5;

				lastentity = null;
				Master.CAD.AfterAddItem += this.Draw_AfterAddItem;
				gPoint wrkpt = new gPoint();
				wrkpt.x = ((gPoint)fig.VertexList.Last()).x;
				wrkpt.y = ((gPoint)fig.VertexList.Last()).y;
				wrkpt.z = ((gPoint)fig.VertexList.Last()).z;
				// The last vertex is read in world coordinates and turned into user coordinates so
				// the offset is applied in user x and y.
				wrkpt = doc.World2UserMatrix.Transform(wrkpt);
				wrkpt.x += off;
				wrkpt.y += off;
				Master.Document.CommandAction.CmdMText(null, 0.0, wrkpt, hh0, 100, 1000);
				Master.CAD.AfterAddItem -= this.Draw_AfterAddItem;
				if (lastentity != null)
				{
					fig.LeaderMText = lastentity as vdMText;
					fig.LeaderMText.BackgroundMaskBorder = true;
					// The background mask uses the same offset as the placement and is bordered in
					// the active layer's pen color.
					fig.LeaderMText.BackGroundMaskOffset = off;
					fig.LeaderMText.BackGroundMaskBorderColor = doc.ActiveLayer.PenColor;
					// The insertion point is set back from wrkpt in world coordinates after
					// CmdMText.
					fig.LeaderMText.InsertionPoint.x = doc.User2WorldMatrix.Transform(wrkpt).x;
					fig.LeaderMText.InsertionPoint.y = doc.User2WorldMatrix.Transform(wrkpt).y;
					fig.LeaderMText.BoundingBox.AddWidth(off);
					fig.LeaderMText.Update();
					fig.LeaderMText.Invalidate();
					fig.Update();
					fig.Invalidate();
					cancel = false;
				}
			}
			Utility.UndoEnd(doc, cancel, undo);
		}

		/// <summary>
		/// Komento tekstin muokkaamiseen.
		/// </summary>
		public void TextEdit()
		{
			// Only the first selected figure is edited. The text is compared before and after
			// CmdEditTxT, and unchanged text, or a figure that is not text, passes cancel true to
			// UndoEnd. The selection is cleared afterwards.
			if (Master.Selection.Count > 0)
			{
				string txt0 = "";
				string txt1 = "";
				if (Master.Selection[0] is vdText)
					txt0 = (Master.Selection[0] as vdText).TextString;
				else if (Master.Selection[0] is vdMText)
					txt0 = (Master.Selection[0] as vdMText).TextString;
				int undo = Utility.UndoBegin(Master.Document);
				Master.Document.CommandAction.CmdEditTxT(Master.Selection[0]);
				if (Master.Selection[0] is vdText)
					txt1 = (Master.Selection[0] as vdText).TextString;
				else if (Master.Selection[0] is vdMText)
					txt1 = (Master.Selection[0] as vdMText).TextString;
				bool cancel = txt1 == txt0;
				Utility.UndoEnd(Master.Document, cancel, undo);
				Utility.SelectNone(Master.Selection);
			}
		}

		/// <summary>
		/// Vaihtaa valittujen tekstien tyylin tai nykyisen tekstityylin.
		/// </summary>
		private void TextStyle_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			// Works like the dimension style handler, applied to single-line and multiline texts.
			if (styleignore)
				return;

			vdDocument doc = Master.Document;
			vdSelection sel = Master.Selection;
			int count = sel.Count;
			// With nothing selected, the chosen style only becomes the document's active text
			// style.
			vdTextstyle style = doc.TextStyles.FindName(Master.TextStyle.SelectedItem.ToString());
			if (count == 0)
			{
				// Nothing selected: set current style
				doc.ActiveTextStyle = style;
				return;
			}

			// empty turns true once any text was restyled, and UndoEnd receives its negation.
			bool empty = false;
			int undo = Utility.UndoBegin(doc);
			if (count > 1)
				Master.Progress.Wait(true);
			Master.Document.DisableRedraw = true;
			for (int i = 0; i < count; ++i)
			{
				if (count != 1)
				{
					Master.Progress.Percent(Utility.Percent(i, count));
				}
				if (sel[i] is vdText)
				{
					vdText txt = sel[i] as vdText;
					txt.Invalidate();
					txt.Style = style;
					txt.Update();
					txt.Invalidate();
					empty = true;
				}
				else if (sel[i] is vdMText)
				{
					vdMText txt = sel[i] as vdMText;
					txt.Invalidate();
					txt.Style = style;
					txt.Update();
					txt.Invalidate();
					empty = true;
				}
			}
			Master.Document.DisableRedraw = false;
			doc.Invalidate();
			Utility.UndoEnd(doc, !empty, undo);
			if (count > 1)
				Master.Progress.Wait(false);
			if (count != 1)
				Master.Progress.Percent(0);
			Utility.SelectNone(sel);
		}

		/// <summary>
		/// Selects the first-dimension command in Continuous and Continuous2: Auto uses CmdDimAR,
		/// while Horz and Vert use CmdDim at rotation 0 and π/2.
		/// </summary>
		private enum DimType
		{
			Auto,
			Horz,
			Vert
		}
	}
}
