/*
 * Connects the undo and redo menu items and the object-snap and drawing-aid toggles of a CAD form
 * to its VectorDraw document, and keeps their enabled and checked state in step with it. The
 * constructor registers the undo, snap and aid action names with AddNonRepeatAction and subscribes
 * the undo and redo click handlers, which the finalizer detaches. MenuUpdate reads the undo
 * history, render mode, running zoom and orbit actions, snap mask and aid modes, and copies them
 * onto the toolbar and menus. Snap changes are made with undo recording suspended, and the
 * resulting mask is written through Utility.SettingWrite.
 */
using System;
using System.Drawing;
using System.Management;
using Microsoft.VisualBasic;

using VectorDraw.Geometry;
using VectorDraw.Professional.ActionUtilities;
using VectorDraw.Professional.Command;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.UndoRedo;

using DevComponents.DotNetBar;
using VectorDraw.Serialize;
using VectorDraw.Generics;


namespace mm
{
	class QuickCommands : Commands 
	{
		/// <summary>
		/// When non-null, the Undo item stays enabled without any undo history, and clicking it
		/// posts this string to the CAD control instead of undoing; it is set only through
		/// SetUndoCommand.
		/// </summary>
		string undocommand;
			
		public QuickCommands(MasterForm master):base(master)
		{
			Master.AddNonRepeatAction("MenuUndo");
			Master.AddNonRepeatAction("MenuRedo");
			Master.MenuUndo.Click += MenuUndo_Click;
			Master.MenuRedo.Click += MenuRedo_Click;			
			
			Master.AddNonRepeatAction("SnapCommon");			
			Master.AddNonRepeatAction("SnapAll");
			Master.AddNonRepeatAction("SnapNone");
			Master.AddNonRepeatAction("SnapEnd");
			Master.AddNonRepeatAction("SnapIntersection");
			Master.AddNonRepeatAction("SnapInsert");
			Master.AddNonRepeatAction("SnapNearest");
			Master.AddNonRepeatAction("SnapPerpendicular");			
			Master.AddNonRepeatAction("SnapCenter");
			Master.AddNonRepeatAction("SnapMiddle");			
			Master.AddNonRepeatAction("SnapFlat");
				
			Master.AddNonRepeatAction("AidNone");			
			Master.AddNonRepeatAction("AidOrtho");
			Master.AddNonRepeatAction("AidGrid");
			Master.AddNonRepeatAction("AidSnap");		
		}
		
		~QuickCommands()
		{
			Master.MenuUndo.Click -= MenuUndo_Click;
			Master.MenuRedo.Click -= MenuRedo_Click;
		}
		
		public override void MenuUpdate()
		{
			vdDocument document = Master.Document;
			vdSelection sel = Master.Selection;			
			
			bool idle = Master.Idle;
			
			bool firstselected = sel != null && sel.Count != 0;
			
			bool candoundo = false;
			bool candoredo = false;
			// Any exception while reading the undo history is swallowed, leaving both flags false.
			try
			{
				ModificationHistory mh = document.UndoHistory;
				candoundo = mh.CanUndo;
				candoredo = mh.CanRedo;
			}
			catch 
			{
			}

							// && binds tighter than ||, so a pending undocommand enables Undo even
							// while the form is not idle.
							Utility.MenuEnable(Master.MenuUndo, idle && candoundo || undocommand != null);
							Utility.MenuEnable(Master.MenuRedo, idle && candoredo);
			
		  Master.ViewTools.BeginUpdate();

			Master.ViewToolHome.Enabled = idle;
		
			//fix possible wrong redraw mode
			if (document.RenderMode < VectorDraw.Render.vdRender.Mode.Hide)
			{
				bool wire = document.RenderMode == VectorDraw.Render.vdRender.Mode.Wire2d;
				bool z001 = document.ActiveLayOut.World2ViewMatrix.Zdir.Is001() && document.ActiveLayOut.TwistAngle == 0;
					
				if (wire && !z001 || !wire && z001)
				{
					if (z001)
					{
						document.CommandAction.View3D("WIRE2D");
					}
					else
					{
						document.CommandAction.View3D("WIRE");
					}
				}
			}
			
			// Home is checked only for the untwisted plan view drawn in Wire2d.
			Master.ViewToolHome.Checked = document.RenderMode == VectorDraw.Render.vdRender.Mode.Wire2d
				&& document.ActiveLayOut.World2ViewMatrix.Zdir.Is001() && document.ActiveLayOut.TwistAngle == 0;
			Master.ViewTool3D.Enabled = Master.ViewToolHome.Enabled;
						
			bool pan = Master.Action("ZoomPan");
			bool panpaused = Master.ActionPaused("ZoomPan");
			// Pan stays enabled while it is the running action, even if it reports paused, so it
			// can still be clicked.
			Master.ViewToolPan.Enabled = !panpaused || pan;
			Master.ViewToolPan.Checked = pan;
					
			bool win = Master.Action("ZoomWindow"); 
			bool winpaused = Master.ActionPaused("ZoomWindow"); 
			// Zoom and zoom in/out are disabled only when both pan and zoom window are paused.
			Master.ViewToolZoom.Enabled = !panpaused || !winpaused;
			Master.ViewToolZoomWindow.Enabled = !winpaused || win;
			Master.ViewToolZoomWindow.Checked = win;
			Master.ViewToolZoomIn.Enabled = !panpaused || !winpaused;
			Master.ViewToolZoomOut.Enabled = !panpaused || !winpaused;
			
			bool orbit = Master.Action("ViewOrbit");
			Master.ViewToolOrbit.Enabled = idle || orbit;
			Master.ViewToolOrbit.Checked = orbit;
			
			document.ViewCube.Display = Master.ViewToolOrbit.Enabled ?
				VectorDraw.Professional.vdObjects.vdViewCube.ViewCubeDisplayFlags.Position|
				VectorDraw.Professional.vdObjects.vdViewCube.ViewCubeDisplayFlags.ShowViewCube |
				VectorDraw.Professional.vdObjects.vdViewCube.ViewCubeDisplayFlags.ShowCompass :
				VectorDraw.Professional.vdObjects.vdViewCube.ViewCubeDisplayFlags.MouseDown;
			// Repaints the top-right square where the view cube sits, 200 pixels scaled by
			// ScreenScale; with ScreenScale 1.25 that is a 250-pixel square starting at width
			// minus 250.
			int viewcubesize = Convert.ToInt32(Math.Ceiling(Master.ScreenScale * 200.0));
			document.Invalidate(new Rectangle(Master.CAD.Size.Width - viewcubesize, 0, viewcubesize,viewcubesize));
			
			OsnapMode snap = document.osnapMode;
			Master.ViewToolSnap.Checked = 0 != (int)snap;			
			
			// Checked only when the mask equals the common set exactly; any extra bit unchecks it.
			Utility.MenuCheck(Master.SnapCommon, snap == osnapmodecommon);
			Utility.MenuCheck(Master.SnapEnd, 0 != (int)( snap & OsnapMode.END));
			Utility.MenuCheck(Master.SnapIntersection, 0 != (int)( snap & OsnapMode.INT ));
			Utility.MenuCheck(Master.SnapInsert, 0 != (int)( snap& OsnapMode.INS));
			Utility.MenuCheck(Master.SnapNearest, 0 != (int)(snap & OsnapMode.NEA));
			Utility.MenuCheck(Master.SnapPerpendicular, 0 != (int)(snap& OsnapMode.PER));
			Utility.MenuCheck(Master.SnapCenter, 0 != (int)( snap& OsnapMode.CENCIR));
			Utility.MenuCheck(Master.SnapMiddle, 0 != (int)( snap& OsnapMode.MID));
			Utility.MenuCheck(Master.SnapFlat, Master.Flat);
			
			Master.ViewToolAid.Checked = document.OrthoMode | document.GridMode | document.SnapMode;
			
			Utility.MenuCheck(Master.AidOrtho, document.OrthoMode);
			Utility.MenuCheck(Master.AidGrid, document.GridMode);
			Utility.MenuCheck(Master.AidSnap, document.SnapMode);

		  Master.ViewTools.EndUpdate();	
		}
		
		/// <summary>
		/// Passing null returns Undo to ordinary history undo; MenuUpdate refreshes the menus at
		/// once.
		/// </summary>
		internal void SetUndoCommand(string value)
		{
				undocommand = value;
				MenuUpdate();
		}
	
		void MenuUndo_Click(object sender, EventArgs e)
		{
			vdDocument document = Master.Document;
			
			if (undocommand == null)
			{
				// The layer lock method is switched to Add for the undo and restored afterwards,
				// after the selection has been emptied and SelectionChanged raised; the restore is
				// skipped if a call throws.
				vdDocument.LockLayerMethodEnum lockmethod = document.LockLayerMethod;
				document.LockLayerMethod = vdDocument.LockLayerMethodEnum.Add;
				vdSelection sel = Master.Selection;
				Utility.SelectNone(sel);
				Master.SelectionChanged();
				document.CommandAction.Undo(null);
				document.Invalidate();
				document.Redraw(true);
				Master.MenuUpdate();
				document.LockLayerMethod = lockmethod;
			}
			else
			{
				document.PostCommandActionString(Master.CAD, undocommand);
			}
		}
		
		void MenuRedo_Click(object sender, EventArgs e)
		{
			vdDocument document = Master.Document;
			vdDocument.LockLayerMethodEnum lockmethod = document.LockLayerMethod;
			document.LockLayerMethod = vdDocument.LockLayerMethodEnum.Add;
			vdSelection sel = Master.Selection;
			Utility.SelectNone(sel);
			Master.SelectionChanged();
			document.CommandAction.Redo();
			document.Invalidate();
			document.Redraw(true);
			Master.MenuUpdate();
			document.LockLayerMethod = lockmethod;
		}
		
		/// <summary>
		/// The common set includes NODE, which SnapInsert toggles together with INS.
		/// </summary>
		private const OsnapMode osnapmodecommon = OsnapMode.END | OsnapMode.INT | OsnapMode.INS | OsnapMode.NODE; 
		private const OsnapMode osnapmodeall = OsnapMode.END | OsnapMode.INT | OsnapMode.NEA | OsnapMode.PER | OsnapMode.CENCIR | OsnapMode.MID | OsnapMode.INS | OsnapMode.NODE | OsnapMode.QUA; 

		void Snap(OsnapMode mode)
		{
			vdDocument document = Master.Document;
			// The PushEnable(false)/PopEnable pair keeps the snap change out of the undo history
			// and must stay paired.
			document.UndoHistory.PushEnable(false);
			// XOR flips each bit of mode on its own, so for CENCIR|QUA with only CENCIR set,
			// SnapCenter clears CENCIR and sets QUA; the menu check reads only CENCIR.
			document.osnapMode ^= mode;
			document.UndoHistory.PopEnable();
			document.Redraw(true);
			// Every snap method writes the whole mask as an int under this same section and key.
			Utility.SettingWrite("Käyttö","Tartunta",(int)document.osnapMode);
		}
		
		public void SnapEnd()
		{
			Snap(OsnapMode.END);
		}
		public void SnapIntersection()
		{
			Snap(OsnapMode.INT);
		}
		public void SnapInsert()
		{
			Snap(OsnapMode.INS|OsnapMode.NODE);
		}
		public void SnapNearest()
		{
			Snap(OsnapMode.NEA);
		}
		public void SnapPerpendicular()
		{
			Snap(OsnapMode.PER);
		}
		public void SnapCenter()
		{
			Snap(OsnapMode.CENCIR|OsnapMode.QUA);
		}
		public void SnapMiddle()
		{
			Snap(OsnapMode.MID);
		}
		public void SnapCommon()
		{
			vdDocument document = Master.Document;
			document.UndoHistory.PushEnable(false);
			// An exact common mask becomes None; any other mask, including a partial one, becomes
			// the common set.
			document.osnapMode = document.osnapMode == osnapmodecommon ? OsnapMode.None : osnapmodecommon;
			document.UndoHistory.PopEnable();
			document.Redraw(true);
			Utility.SettingWrite("Käyttö","Tartunta",(int)document.osnapMode);
		}
		public void SnapAll()
		{
			vdDocument document = Master.Document;
			document.UndoHistory.PushEnable(false);
			// Sets rather than toggles, and adds NEA, PER, CENCIR, MID and QUA to the common set.
			document.osnapMode = osnapmodeall;
			document.UndoHistory.PopEnable();
			document.Redraw(true);
			Utility.SettingWrite("Käyttö","Tartunta",(int)document.osnapMode);
		}
		public void SnapNone()
		{
			vdDocument document = Master.Document;
			document.UndoHistory.PushEnable(false);
			document.osnapMode = OsnapMode.None;
			document.UndoHistory.PopEnable();
			document.Redraw(true);
			// Unlike SnapAll, this also closes the snap menu.
			Master.SnapMenu.Close();
			Utility.SettingWrite("Käyttö","Tartunta",(int)document.osnapMode);
		}
		
		public void SnapFlat()
		{
			Master.Flat = ! Master.Flat;			
			// Flat is stored as 1 or 0 under its own key, apart from the snap mask.
			Utility.SettingWrite("Käyttö","Tasotartunta",Master.Flat ? 1 : 0);
		}
		
		/// <summary>
		/// Unlike the snap methods, the aid toggles do not suspend undo recording and are not
		/// written with SettingWrite.
		/// </summary>
		public void AidOrtho()
		{
			vdDocument document = Master.Document;
			document.OrthoMode = !document.OrthoMode;
			document.Redraw(true);
		}
		public void AidGrid()
		{
			vdDocument document = Master.Document;
			document.GridMode = !document.GridMode;
			document.Redraw(true);
		} 
		public void AidSnap()
		{
			vdDocument document = Master.Document;
			document.SnapMode = !document.SnapMode;
			document.Redraw(true);
		}
		/// <summary>
		/// Clears all three aids at once and closes the aid menu.
		/// </summary>
		public void AidNone()
		{
			vdDocument document = Master.Document;
			document.OrthoMode = false;
			document.GridMode = false;
			document.SnapMode = false;
			document.Redraw(true);
			Master.AidMenu.Close();
		}
	}
}
