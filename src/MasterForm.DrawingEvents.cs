/*
 * Handles events raised by the CAD control and its active document. It picks a rotation origin,
 * filters picked points, object snaps and mouse-over hits, and draws custom grips for info-label
 * inserts. It also applies view cube clicks, drags and rotates section clips, maps keyboard
 * shortcuts and regroups pan and zoom undo records. Shared form state links the handlers: the clip
 * flags together with clippt, clipxv and clipyv drive the clip dragging, and manualpan is raised
 * around a keyboard pan so the undo handler groups it like an ActionPan.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using VectorDraw.Geometry;
using VectorDraw.Actions;
using VectorDraw.Professional;
using VectorDraw.Professional.Actions;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.UndoRedo;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.ActionUtility;
using VectorDraw.Professional.vdEventArgs;
using VectorDraw.Professional.Constants;
using VectorDraw.Render;
using DevComponents.DotNetBar;

namespace mm
{
	internal partial class MasterForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns null only for a null render. In cube mode it works from the view center and
		/// drawing extents. Otherwise it first tries the 3D point under the mouse when dynamic
		/// rotation is on, then falls back to the same extents logic. Extents are transformed by
		/// CurrentMatrix so their midpoint is compared with ViewCenter and ClipBounds in view
		/// coordinates.
		/// </summary>
		private gPoint GetRotOrigin(ActionWrapperRender awrender)
		{
			gPoint rotorigin = null;

			if (awrender == null) return rotorigin;

			if (cubeaction)
			{
				rotorigin = new gPoint(awrender.ViewCenter);
				Box box = new Box(awrender.DrawingExtents);
				box.TransformBy(awrender.CurrentMatrix);
				// Without perspective, rotate around the extents' midpoint when it is visible;
				// otherwise keep the screen center but take the midpoint's depth.
				if (awrender.PerspectiveMod == vdRender.VdConstPerspectiveMod.PerspectOFF)
				{
					if (awrender.ClipBounds.Contains(box.MidPoint))
					{
						rotorigin = box.MidPoint;
					}
					else
					{
						rotorigin.z = box.MidPoint.z;
					}
				}
				else
				{
					// With perspective: if the box straddles the center depth, z becomes half of
					// ZMin (ZMin -10, ZMax 4, z 0 gives -5). If the box lies wholly below that
					// depth, its midpoint is used. If ZMin is not below z, the view center is
					// kept.
					if (box.ZMin < rotorigin.z)
					{
						if (box.ZMax > rotorigin.z)
						{
							rotorigin.z = box.ZMin * 0.5;
						}
						else
						{
							rotorigin = box.MidPoint;
						}
					}
				}

				return rotorigin;
			}

			if (awrender.GlobalProperties.DynamicRotFlag == vdRenderGlobalProperties.DynamicRotFlags.On && awrender.ControlRender != null)
			{
				Point screenpt = awrender.MousePosition();
				// The mouse position is made relative to the control's upper-left corner before
				// projecting.
				screenpt.X -= awrender.UpperLeft.X;
				screenpt.Y -= awrender.UpperLeft.Y;
				gPoint ept = awrender.GetPixel3dProjection(screenpt, -1);
				if (ept == null)
				{
					// When no exact 3D hit exists, take the nearest one within 6 scaled pixels.
					ept = awrender.GetNearestPixel3dProjection(screenpt, (int)(6 * vdRenderGlobalProperties.ScaledPixelValue), false);
				}
				if (ept != null)
				{
					// The hit is transformed into view coordinates to match the fallback origins
					// below.
					rotorigin = awrender.CurrentMatrix.Transform(ept);
				}
			}

			// Falls through when dynamic rotation is off or nothing lies under the cursor.
			if (rotorigin != null) return rotorigin; //dynamic rotation

			rotorigin = new gPoint(awrender.ViewCenter);
			Box xbox = new Box(awrender.DrawingExtents);
			xbox.TransformBy(awrender.CurrentMatrix);
			if (awrender.PerspectiveMod != vdRender.VdConstPerspectiveMod.PerspectON)
			{
				if (awrender.ClipBounds.Contains(xbox.MidPoint))
				{
					rotorigin = xbox.MidPoint;
				}
				else
				{
					rotorigin.z = xbox.MidPoint.z;
				}
			}
			else
			{
				if (xbox.ZMin < rotorigin.z)
				{
					if (xbox.ZMax > rotorigin.z)
					{
						rotorigin.z = xbox.ZMin * 0.5;
					}
					else
					{
						rotorigin = xbox.MidPoint;
					}
				}
			}

			return rotorigin;
		}
		/// <summary>
		/// Typed coordinates arrive in user space and are converted to world space. Otherwise, in
		/// flat mode with 2D wireframe viewed along (0,0,1), z is zeroed so picks stay on the
		/// plane.
		/// </summary>
		private void CAD_FilterActionPoint(object sender, object action, ref gPoint pt)
		{
			vdDocument doc = CAD.ActiveDocument;
			if (CommandBar.ManualCoordinates)
			{
				pt = doc.User2WorldMatrix.Transform(pt);
			}
			else
			{
				if (Flat && doc.RenderMode == vdRender.Mode.Wire2d && doc.ActiveLayOut.ViewDir.Is001())
				{
					pt.z = 0;
				}
			}
		}
		/// <summary>
		/// Notifies every registered command set.
		/// </summary>
		public void SelectionChanged()
		{
			foreach (KeyValuePair<string,Commands> c in commands)
			{
				c.Value.SelectionChanged();
			}
		}
		/// <summary>
		/// Only when idle: mirrors each entity's grip state into its highlight, then refreshes
		/// commands and menus.
		/// </summary>
		private void CAD_GripSelectionModified(object sender, vdLayout layout, vdSelection gripSelection)
		{
			if (Idle)
			{
				if (layout != null && gripSelection != null)
				{
					// Modify events are frozen and undo is disabled so the highlight changes are
					// not recorded. Each Push must be matched by the Pop below.
					gripSelection.Document.FreezeModifyEvents.Push(true); //stop attribute Modify event, clean attribute 
					gripSelection.Document.UndoHistory.PushEnable(false);
					foreach (vdFigure ent in layout.Entities)
					{
						if (ent.ShowGrips != ent.HighLight)
						{
							ent.HighLight = ent.ShowGrips;
							ent.Invalidate();
						}
					}
					gripSelection.Document.FreezeModifyEvents.Pop();
					gripSelection.Document.UndoHistory.PopEnable();
				}

				SelectionChanged();
				MenuUpdate();
			}
		}

		private void CAD_OnFilterOsnap(object sender, FilterOsnapEventArgs args)
		{
			// Cancels snaps to attributes of an insert whose MM_PNT property is 1. The default of
			// 0 keeps snapping for inserts that lack the property.
			OsnapPoint snap = args.ObjectSnap;
			if (snap != null)
			{
				vdFigure fig = snap.ObjectSnap as vdFigure;
				vdAttribs attribs = fig?.Owner as vdAttribs;
				vdInsert insert = attribs?.Owner as vdInsert;
				if (insert != null && Utility.PropertyGet(insert, "MM_PNT", 0) == 1)
				{
					args.Cancel = true;
				}
			}
		}
		private void CAD_OnMoveGripPointsAt(object sender, Int32Array Indexes, double dx, double dy, double dz, ref bool cancel)
		{
			// Default grip movement is always cancelled for MMINFO_ and MMCOLINFO_ inserts and
			// replaced here. Empty indices or a zero move change nothing.
			vdInsert insert = sender as vdInsert;
			if (insert != null && (insert.Block.Name.StartsWith("MMINFO_") || insert.Block.Name.StartsWith("MMCOLINFO_")))
			{
				cancel = true;

				if (Indexes == null || Indexes.Count == 0 || (dx == 0 && dy == 0 && dz == 0)) return;

				gPoints gpnts = insert.GetGripPoints();
				Matrix trans = new Matrix();
				trans.TranslateMatrix(dx, dy, dz);
				insert.ECSMatrix.GetInvertion().Transform(gpnts);
				// When every grip moves together, the whole insert is translated.
				if (Indexes.Count == gpnts.Count)
				{
					insert.Transformby(trans);
				}
				else
				{
					foreach (int pi in Indexes)
					{
						switch (pi)
						{
							// Index 0 is the first frame corner from CAD_OnGetGripPoints and moves
							// the insert.
							case 0:
								insert.Transformby(trans);
								break;
							case 1:
								// Grip 1 scales X and Y uniformly by the ratio of summed sizes.
								// For example, w 10, h 5, thickness 0 and dx 3 give 18/15 = 1.2.
								// Abs keeps the factor positive when a drag crosses over.
								double w = insert.BoundingBox.Width;
								double h = insert.BoundingBox.Height;
								double th = insert.BoundingBox.ZMax - insert.BoundingBox.ZMin;
								double scale = (w + dx + h + dy + th + dz) / (w + h + th);
								scale = Math.Abs(scale);
								insert.Xscale *= scale;
								insert.Yscale *= scale;
								break;
						}
					}
				}
				insert.Update();
			}
		}
		/// <summary>
		/// Replaces the default grips with two opposite corners of the frame: vertices 0 and 2 of
		/// the vdRect that is the block's first entity, mapped to world by ECSMatrix. Their order
		/// gives the indices 0 and 1 handled above. Because cancel is already set, a block without
		/// that rect shows no grips.
		/// </summary>
		private void CAD_OnGetGripPoints(object sender, gPoints gripPoints, ref bool cancel)
		{
			vdInsert insert = sender as vdInsert;
			if (insert != null && (insert.Block.Name.StartsWith("MMINFO_") || insert.Block.Name.StartsWith("MMCOLINFO_")))
			{
				cancel = true;
				vdRect frame = insert.Block.Entities[0] as vdRect;
				if (frame == null) return;
				gPoint ps = frame.AsPolyline().VertexList[0]; ps = insert.ECSMatrix.Transform(ps);
				gripPoints.Add(ps);
				gPoint pe = frame.AsPolyline().VertexList[2]; pe = insert.ECSMatrix.Transform(pe);
				gripPoints.Add(pe);
			}
		}
		private void CAD_OnViewCubeClick(object sender, IViewCubeClickArgs args)
		{
			// Replaces the control's own cube handling. The view direction change, zoom extents
			// and UCS update sit between UndoBegin and UndoEnd so they undo as one step.
			args.Cancel = true;
			Vector dir = args.PickVector;
			int undodepth = Utility.UndoBegin(Document);
			Matrix newmatrix = new Matrix(Document.World2ViewMatrix);
			newmatrix.SetToViewDirection(dir, 0);
			Document.World2ViewMatrix = newmatrix;
			Document.CommandAction.Zoom("E", null, null);
			Utility.UpdateUCS(this);
			Utility.UndoEnd(Document, false, undodepth);
			MenuUpdate();
		}

		/// <summary>
		/// Runs on each loop of a point action while a clip is dragged or rotated. The action is
		/// used as an ActionGetPoint. Only one clip moves, checked in x, y, z order.
		/// </summary>
		private void CAD_OnActionJobLoop(object sender, object action, ref bool cancel)
		{
			if (clipxmove || clipymove || clipzmove)
			{
				vdSectionClip clip = null;
				if (clipxmove)
				{
					clip = Document.ActiveLayOut.Sections.FindName("clipx");
				}
				else if (clipymove)
				{
					clip = Document.ActiveLayOut.Sections.FindName("clipy");
				}
				else if (clipzmove)
				{
					clip = Document.ActiveLayOut.Sections.FindName("clipz");
				}
				ActionGetPoint ac = action as ActionGetPoint;
				gPoint mpnt = ac.MouseLocation;
				Size windowsize = CAD.Size;
				// Offset is the cursor's horizontal pixel distance from the control's center.
				double Offset = ac.GdiMousePos.X - windowsize.Width / 2;
				if (mpnt != null && clip != null)
				{
					Box bx = Document.ActiveLayOut.Entities.GetBoundingBox(true,false);
					// The z clip moves across the extents' thickness; the x and y clips move
					// across the larger of height and width.
					double scale = clipzmove ? bx.Thickness : Math.Max(bx.Height, bx.Width);
					int sign = Offset > 0 ? 1 : -1;
					// r runs 0..1 from center to edge and is mapped to 0.11*(10^r-1), which gives
					// fine steps near the center and 0.99 at the edge. A quarter width gives about
					// 0.238 of scale.
					double r = Math.Abs(Offset) / (windowsize.Width / 2);
					r = sign * ((.11 * Math.Pow(10, r)) - .11);
					// The origin is measured from clippt along the clip direction rather than from
					// the current origin, so repeated loops do not accumulate.
					clip.OriginPoint = clippt + ((r * scale) * (gPoint)clip.Direction);

					clip.Update();
					SectionClipX.Text = Utility.NumberFormat(this, clip.OriginPoint.x, Utility.NumberUnit.m);
					SectionClipY.Text = Utility.NumberFormat(this, clip.OriginPoint.y, Utility.NumberUnit.m);
					SectionClipZ.Text = Utility.NumberFormat(this, clip.OriginPoint.z, Utility.NumberUnit.m);
					// Update repaints the fields at once while the drag is still running.
					SectionClipX.Update();
					SectionClipY.Update();
					SectionClipZ.Update();
					Document.Invalidate();
				}
			}
			else if (cliprotate)
			{
				vdSectionClip clipx = Document.ActiveLayOut.Sections.FindName("clipx");
				vdSectionClip clipy = Document.ActiveLayOut.Sections.FindName("clipy");
				ActionGetPoint ac = action as ActionGetPoint;
				gPoint mpnt = ac.MouseLocation;
				Size windowsize = CAD.Size;
				double Offset = ac.GdiMousePos.X - windowsize.Width / 2;
				if (mpnt != null && clipx != null && clipy != null)
				{
					// The sign of the cross product of the stored x and y directions keeps clipy
					// at the same handedness. For x (1,0) and y (0,1), sign is -1, so clipy
					// becomes clipx turned +90°.
					Vector perr = new Vector(clipxv); perr.Cross(clipyv);
					int sign = perr.z > 0 ? -1 : 1;
					Vector xy = new Vector();
					// theta spans -π..π across the control's width and rotates the stored clipxv
					// about Z.
					double theta = Math.PI * Offset / (windowsize.Width / 2);
					xy.x = (clipxv.x * Math.Cos(theta) - (clipxv.y * Math.Sin(theta)));
					xy.y = (clipxv.x * Math.Sin(theta) + (clipxv.y * Math.Cos(theta)));
					xy.z = 0;
					xy.Normalize();
					clipx.Direction = xy;
					clipx.Update();
					clipy.Direction.x = sign * clipx.Direction.y;
					clipy.Direction.y = (-sign) * clipx.Direction.x;
					clipy.Update();

					double xr = clipx.Direction.Angle2DDirection();
					double yr = clipy.Direction.Angle2DDirection();
					SectionClipXRotation.Text = Utility.NumberFormat(this, xr, Utility.NumberUnit.Angle);
					SectionClipYRotation.Text = Utility.NumberFormat(this, yr, Utility.NumberUnit.Angle);
					SectionClipXRotation.Update();
					SectionClipYRotation.Update();
					Document.Invalidate();
				}
			}
		}

		private void CAD_vdKeyDown(KeyEventArgs e, ref bool cancel)
		{
			// Keys are handled when idle, or during an open command loop while the command bar is
			// not editing text. Each shortcut returns once handled.
			if (Idle || (CAD.ActiveDocument.CommandAction.OpenLoops > 0 && !CommandBar.TextEdit))
			{
				if (ActiveControl == CAD) // Don't propagate shortcuts from text editor
				{
					if (e.Control && e.KeyCode == Keys.A)
					{
						MenuClick(SelectAll, null);
						return;
					}
					if (e.Control && e.KeyCode == Keys.X)
					{
						MenuClick(ClipboardCut, null);
						return;
					}
					if (e.Control && e.KeyCode == Keys.C)
					{
						MenuClick(ClipboardCopy, null);
						return;
					}
					if (e.Control && e.KeyCode == Keys.V)
					{
						MenuClick(ClipboardPaste, null);
						return;
					}
					if (e.Control && e.KeyCode == Keys.N)
					{
						MenuClick(FileNew, null);
						return;
					}
					if (e.Control && e.KeyCode == Keys.O)
					{
						MenuClick(FileOpen, null);
						return;
					}
					if (e.Control && e.KeyCode == Keys.S)
					{
						MenuClick(FileSave, null);
						return;
					}
					if (e.Control && e.KeyCode == Keys.P)
					{
						MenuClick(FilePrint, null);
						return;
					}
					if (e.KeyCode == Keys.F5)
					{
						MenuClick(ScreenRefresh, null);
						return;
					}
					if (e.KeyCode == Keys.Delete)
					{
						MenuClick(ModifyErase, null);
						return;
					}
					if (e.KeyCode == Keys.PageUp)
					{
						viewcommands.ZoomIn();
						return;
					}
					if (e.KeyCode == Keys.PageDown)
					{
						viewcommands.ZoomOut();
						return;
					}
					if (e.KeyCode == Keys.Home)
					{
						MenuClick(ZoomAll, null);
						return;
					}
					if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
					{
						Size s = CAD.ClientRectangle.Size;
						gPoint c = new gPoint(Document.ViewCenter);
						// Arrow keys pan by aspect ratio times ViewSize/6. An 800x400 control with
						// ViewSize 60 moves 20 units.
						double k = ((double)s.Width / (double)s.Height) * (Document.ViewSize / 6);
						if (e.KeyCode == Keys.Left)
						{
							c.x -= k;
						}
						else if (e.KeyCode == Keys.Right)
						{
							c.x += k;
						}
						else if (e.KeyCode == Keys.Up)
						{
							c.y += k;
						}
						else if (e.KeyCode == Keys.Down)
						{
							c.y -= k;
						}
						// manualpan is raised only around the ViewCenter change so
						// Doc_OnAfterUndoStoreValue groups it as a pan.
						manualpan = true;
						Document.ViewCenter = c;
						manualpan = false;
						Document.Invalidate();
						quickcommands.MenuUpdate();
					}
				}
			}
		}
		private void CAD_MouseMove(object sender, MouseEventArgs e)
		{
			// With Autofocus on, hovering gives the CAD control keyboard focus.
			if (Settings.Autofocus)
			{
				ActiveControl = CAD;
			}
		}
		private void CAD_OnUndoStoreValue(object sender, bool isRedo, object propObject, string propName, object value, ref bool Cancel)
		{
			string name = propObject.ToString().ToLower();
			string prop = propName.ToLower();

			// Refuses undo records for the section clips, so dragging them leaves no undo history.
			if (name == "clipx" || name == "clipy" || name == "clipz")
			{
				Cancel = true;
			}
		}
		private void Doc_OnAfterUndoStoreValue(object sender, bool isRedo, object propObject, string propName, object value)
		{
			// Runs after each undo record is stored, ignoring redo. It regroups pan and zoom
			// records.
			if (isRedo) return;

			string prop = propName.ToLower();
			string name = propObject.ToString().ToLower();
			object action = null;

			vdLayout layout = propObject as vdLayout;
			if (layout != null && layout.Actions.Count > 0)
			{
				action = layout.Actions.Peek();
			}

			// A pan's ViewCenter record is popped to inspect the group below it. If a group ends
			// there and that group, up to its start, holds only ViewCenter records, the new record
			// is slipped inside it so consecutive pans undo together. Otherwise the record is
			// wrapped in its own group.
			if (prop == "viewcenter" && (action is ActionPan || manualpan))
			{
				int count = Document.UndoHistory.UndoStackCollection.Count;
				if (count > 1)
				{
					bool isToolMoves = true;
					PropertyValue cpv = Document.UndoHistory.UndoStackCollection.Pop();
					PropertyValue vpv = Document.UndoHistory.UndoStackCollection.Peek();
					if (vpv.PropertyName.ToLower() == "group" && !(bool)vpv.Value)
					{
						foreach (PropertyValue pv in Document.UndoHistory.UndoStackCollection)
						{
							if (pv.PropertyName.ToLower() == "group")
							{
								if ((bool)pv.Value)
								{
									break;
								}
								continue;
							}
							else
							{
								if (pv.PropertyName.ToLower() != "viewcenter")
								{
									isToolMoves = false;
									break;
								}
							}
						}

						if (isToolMoves)
						{
							PropertyValue pvg = Document.UndoHistory.UndoStackCollection.Pop();
							Document.UndoHistory.UndoStackCollection.Push(cpv);
							Document.UndoHistory.UndoStackCollection.Push(pvg);
						}
						else
						{
							Document.UndoHistory.UndoStackCollection.Push(cpv);
							Document.UndoHistory.MakeGroup(1);
						}
					}
					else
					{
						Document.UndoHistory.UndoStackCollection.Push(cpv);
						Document.UndoHistory.MakeGroup(1);
					}
				}
				else
				{
					Document.UndoHistory.MakeGroup(1);
				}

				if (action is ActionPan) quickcommands.MenuUpdate();
			}
			else if (prop == "group" && !(bool)value && name == "zoom")
			{
				Stack<PropertyValue> added = new Stack<PropertyValue>();
				int count = Document.UndoHistory.UndoStackCollection.Count;
				for (int i = 0; i < count; i++)
				{
					PropertyValue val = Document.UndoHistory.UndoStackCollection.Pop();
					if (val.PropertyName.ToLower() == "group" && (bool)val.Value)
					{
						added.Push(val);
						if (Document.UndoHistory.UndoStackCollection.Count > 0)
						{
							val = Document.UndoHistory.UndoStackCollection.Pop();
							if (val.PropertyName.ToLower() == "group" && !(bool)val.Value && val.ObjectOfProperty.ToString().ToLower() == "zoom")
							{
								added.Pop(); //remove first group start
								break;
							}
							else
							{
								added.Push(val);
								break;
							}
						}
						break;
					}
					else
					{
						added.Push(val);
					}
				}
				// Enumerating the Stack from its top pushes the deepest record first, restoring
				// the original order.
				foreach (PropertyValue val in added)
				{
					Document.UndoHistory.UndoStackCollection.Push(val);
				}
				quickcommands.MenuUpdate();
			}
		}
		private void CAD_OnFigureMouseOver(object sender, VectorDraw.Professional.vdPrimaries.vdFigure.FigureMouseEventArgs args)
		{
			if (args != null && args.Entity != null)
			{
				// On the _TAUSTA layer, buttonless mouse moves are ignored. A pressed button
				// returns early and also skips the point cloud check.
				if (args.Entity.Layer.Name == "_TAUSTA")
				{
					if (args.MouseButtons != vdFigure.FigureMouseEventArgs.FigureMouseButtons.None) return;
					if (args.MouseAction == vdFigure.FigureMouseEventArgs.FigureMouseAction.MouseMove)
					{
						args.Cancel = true;
					}
				}
				// Point clouds never react to plain mouse moves.
				if (args.Entity is vdPointCloud && args.MouseAction == vdFigure.FigureMouseEventArgs.FigureMouseAction.MouseMove)
				{
					args.Cancel = true;
				}
			}
		}
		private void Ribbon_ExpandedChanged(object sender, EventArgs e)
		{
			// Keeps the view tool buttons 15 pixels below the CAD control's top after the ribbon
			// changes size.
			ViewToolHome.Top = CAD.Top + 15;
			ViewTool3D.Top = ViewToolHome.Top;
			ViewToolOrbit.Top = ViewToolHome.Top;
			ViewToolZoom.Top = ViewToolHome.Top;
			ViewToolZoomMenu.Top = ViewToolHome.Top;
			ViewToolPan.Top = ViewToolHome.Top;
			ViewToolSnap.Top = ViewToolHome.Top;
			ViewToolAid.Top = ViewToolHome.Top;
		}

		protected override void Dispose(bool disposing)
		{
			// Managed members are disposed only when disposing, and the base class is called last.
			if (disposing)
			{
				if (viewcommands != null)
				{
					viewcommands.Dispose();
				}
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
