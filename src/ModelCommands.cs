/*
 * Manages three section clipping planes and several model tools: trimming or splitting by plane,
 * walk mode, an IFC list, IFC polyface to polyline conversion, and point cloud import, export and
 * colouring. SectionClipsEnsure finds or creates the planes named clipx, clipy and clipz in the
 * active layout, and MenuUpdate calls it before writing their shared origin and XY angles into the
 * form's fields and enabling the menu items. Field edits come back through Value_KeyDown and
 * Value_Validating, which move or rotate the clips and then call MenuUpdate again; the updating
 * flag keeps the validating handler idle while MenuUpdate rewrites the fields. SectionClipsTrim
 * passes each enabled clip to CutByPlane, which deletes, shortens, explodes or slices entities on
 * the far side of the plane. ReplaceModifiedPointClouds then moves each trimmed point cloud's
 * contents into a new entity and deletes the original with its full data put back.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Render;
using VectorDraw.Actions;
using VectorDraw.Serialize;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.Utilities;
using VectorDraw.Professional.dmUtilities;

namespace mm
{
  /// <summary>
  /// Most command methods dereference clipx, clipy and clipz without a null check, so MenuUpdate
  /// (through SectionClipsEnsure) must have run before any of them is invoked.
  /// </summary>
  internal class ModelCommands: Commands, IDisposable
  {
    /// <summary>
    /// True only while MenuUpdate is writing the fields, so that Value_Validating ignores the text
    /// changes it makes.
    /// </summary>
    private Boolean updating= false;
    /// <summary>
    /// Refreshed by SectionClipsEnsure on every MenuUpdate, so they refer to the sections of the
    /// active layout as of the last refresh.
    /// </summary>
    private vdSectionClip clipx, clipy, clipz;
    /// <summary>
    /// Formatted values last written to the fields by MenuUpdate: origin coordinates x, y, z and
    /// the XY angles of the X and Y clip directions.
    /// </summary>
    private String x= "", y= "", z= "", rx= "", ry= "";

    public ModelCommands(MasterForm master): base(master)
    {
      // The same two handlers serve all five fields; Value_Validating tells the fields apart by
      // comparing sender with each one.
      Master.SectionClipX.Validating+= Value_Validating;
      Master.SectionClipX.KeyDown+= Value_KeyDown;
      Master.SectionClipY.Validating+= Value_Validating;
      Master.SectionClipY.KeyDown+= Value_KeyDown;
      Master.SectionClipZ.Validating+= Value_Validating;
      Master.SectionClipZ.KeyDown+= Value_KeyDown;
      Master.SectionClipXRotation.Validating+= Value_Validating;
      Master.SectionClipXRotation.KeyDown+= Value_KeyDown;
      Master.SectionClipYRotation.Validating+= Value_Validating;
      Master.SectionClipYRotation.KeyDown+= Value_KeyDown;

      // Label widths are scaled for the display, e.g. a ScreenScale of 1.5 gives (Int32)(96*1.5) =
      // 144 pixels.
      Double scale= master.ScreenScale;
      Master.SectionClipXLabel.Width= (Int32)(96*scale);
      Master.SectionClipYLabel.Width= (Int32)(96*scale);
      Master.SectionClipZLabel.Width= (Int32)(96*scale);

      // Registers these command names with the master form through AddNonRepeatAction.
      Master.AddNonRepeatAction("SectionClipXShow");
      Master.AddNonRepeatAction("SectionClipYShow");
      Master.AddNonRepeatAction("SectionClipZShow");
      Master.AddNonRepeatAction("IfcList");
      Master.AddNonRepeatAction("PointCloudImport");
      Master.AddNonRepeatAction("PointCloudExport");
      Master.AddNonRepeatAction("PointCloudColorize");
    }

    ~ModelCommands()
    {
      // Detaches the handlers attached in the constructor.
      Master.SectionClipX.Validating-= Value_Validating;
      Master.SectionClipX.KeyDown-= Value_KeyDown;
      Master.SectionClipY.Validating-= Value_Validating;
      Master.SectionClipY.KeyDown-= Value_KeyDown;
      Master.SectionClipZ.Validating-= Value_Validating;
      Master.SectionClipZ.KeyDown-= Value_KeyDown;
      Master.SectionClipXRotation.Validating-= Value_Validating;
      Master.SectionClipXRotation.KeyDown-= Value_KeyDown;
      Master.SectionClipYRotation.Validating-= Value_Validating;
      Master.SectionClipYRotation.KeyDown-= Value_KeyDown;
    }

    /// <summary>
    /// Disposes the clip objects held in the fields; a clip that was never found or created is
    /// skipped.
    /// </summary>
    public void Dispose()
    {
      if (clipx != null)
        clipx.Dispose();
      if (clipy != null)
        clipy.Dispose();
      if (clipz != null)
        clipz.Dispose();
    }

    public override void MenuUpdate()
    {
      // Set before any field text changes so that Validating events raised by these writes return
      // at once.
      updating= true;

      vdDocument doc= Master.Document;
      vdSelection selection= Master.Selection;
      Boolean idle= Master.Idle;
      Boolean any= selection.Count != 0;
      Boolean one= selection.Count == 1;
      Boolean idleany= idle && any;

      // These items are hidden on each refresh whatever the selection or idle state.
      Master.SectionClipsTrim.Visible= false;
      Master.PointCloudColorize.Visible= false;
      Master.PointCloudImport.Visible= false;
      Master.PointCloudExport.Visible= false;
      Master.ModelPointcloud.Visible= false;

      // Must run first, because the lines below read clipx, clipy and clipz.
      SectionClipsEnsure();

      // Each coordinate is read from a different clip; this is consistent because the edits in
      // this class give all three clips one common origin point.
      x= Utility.NumberFormat(Master, clipx.OriginPoint.x, Utility.NumberUnit.m);
      y= Utility.NumberFormat(Master, clipy.OriginPoint.y, Utility.NumberUnit.m);
      z= Utility.NumberFormat(Master, clipz.OriginPoint.z, Utility.NumberUnit.m);
      rx= Utility.NumberFormat(Master, clipx.Direction.Angle2DDirection(), Utility.NumberUnit.Angle);
      ry= Utility.NumberFormat(Master, clipy.Direction.Angle2DDirection(), Utility.NumberUnit.Angle);

      // Tag keeps the text as written, giving Value_Validating a baseline to detect an edit and
      // Value_KeyDown the value to restore on Escape.
      Master.SectionClipX.Text= x;
      Master.SectionClipX.Tag= Master.SectionClipX.Text;
      Master.SectionClipY.Text= y;
      Master.SectionClipY.Tag= Master.SectionClipY.Text;
      Master.SectionClipZ.Text= z;
      Master.SectionClipZ.Tag= Master.SectionClipZ.Text;
      Master.SectionClipXRotation.Text= rx;
      Master.SectionClipXRotation.Tag= Master.SectionClipXRotation.Text;
      Master.SectionClipYRotation.Text= ry;
      Master.SectionClipYRotation.Tag= Master.SectionClipYRotation.Text;
      Boolean xenable= clipx.Enable;
      Boolean yenable= clipy.Enable;
      Boolean zenable= clipz.Enable;
      // The X and Y position and rotation fields are enabled when either vertical clip is on,
      // because both clips share the XY origin and their directions are rotated together.
      Utility.MenuEnable(Master.SectionClipX, idle && (xenable || yenable));
      Utility.MenuEnable(Master.SectionClipY, idle && (xenable || yenable));
      Utility.MenuEnable(Master.SectionClipZ, idle && zenable);
      Utility.MenuEnable(Master.SectionClipXRotation, idle && (xenable || yenable));
      Utility.MenuEnable(Master.SectionClipYRotation, idle && (xenable || yenable));
      Utility.MenuEnable(Master.SectionClipXLabel, idle);
      Utility.MenuEnable(Master.SectionClipXShow, idle);
      Utility.MenuCheck(Master.SectionClipXShow, xenable);
      Master.SectionClipXShow.Image= Master.SectionClipXShow.Checked ? Properties.Resources.Visible : Properties.Resources.VisibleNot;
      Utility.MenuEnable(Master.SectionClipYLabel, idle);
      Utility.MenuEnable(Master.SectionClipYShow, idle);
      Utility.MenuCheck(Master.SectionClipYShow, yenable);
      Master.SectionClipYShow.Image= Master.SectionClipYShow.Checked ? Properties.Resources.Visible : Properties.Resources.VisibleNot;
      Utility.MenuEnable(Master.SectionClipZLabel, idle);
      Utility.MenuEnable(Master.SectionClipZShow, idle);
      Utility.MenuCheck(Master.SectionClipZShow, zenable);
      Master.SectionClipZShow.Image= Master.SectionClipZShow.Checked ? Properties.Resources.Visible : Properties.Resources.VisibleNot;
      Utility.MenuEnable(Master.SectionClipXReset, idle && xenable);
      Utility.MenuEnable(Master.SectionClipYReset, idle && yenable);
      Utility.MenuEnable(Master.SectionClipZReset, idle && zenable);
      // && binds tighter than ||, so the item is enabled when idle with the clip on, or whenever
      // its action is running; the check mark shows the running action.
      Boolean moviepickx= Master.Action("SectionClipXMove");
      Utility.MenuEnable(Master.SectionClipXMove, idle && xenable || moviepickx);
      Utility.MenuCheck(Master.SectionClipXMove, moviepickx);
      Boolean moviepicky= Master.Action("SectionClipYMove");
      Utility.MenuEnable(Master.SectionClipYMove, idle && yenable || moviepicky);
      Utility.MenuCheck(Master.SectionClipYMove, moviepicky);
      Boolean moviepickz= Master.Action("SectionClipZMove");
      Utility.MenuEnable(Master.SectionClipZMove, idle && zenable || moviepickz);
      Utility.MenuCheck(Master.SectionClipZMove, moviepickz);
      Utility.MenuEnable(Master.SectionClipXFlip, idle && xenable);
      Utility.MenuEnable(Master.SectionClipYFlip, idle && yenable);
      Utility.MenuEnable(Master.SectionClipZFlip, idle && zenable);
      Boolean pickx= Master.Action("SectionClipXPick");
      Utility.MenuEnable(Master.SectionClipXPick, idle && (xenable || yenable) || pickx);
      Utility.MenuCheck(Master.SectionClipXPick, pickx);
      Boolean picky= Master.Action("SectionClipYPick");
      Utility.MenuEnable(Master.SectionClipYPick, idle && (xenable || yenable) || picky);
      Utility.MenuCheck(Master.SectionClipYPick, picky);
      Boolean pickz= Master.Action("SectionClipZPick");
      Utility.MenuEnable(Master.SectionClipZPick, idle && zenable || pickz);
      Utility.MenuCheck(Master.SectionClipZPick, pickz);
      Boolean rotatex= Master.Action("SectionClipXRotate");
      Utility.MenuEnable(Master.SectionClipXRotate, idle && xenable || rotatex);
      Utility.MenuCheck(Master.SectionClipXRotate, rotatex);
      Boolean rotatey= Master.Action("SectionClipYRotate");
      Utility.MenuEnable(Master.SectionClipYRotate, idle && yenable || rotatey);
      Utility.MenuCheck(Master.SectionClipYRotate, rotatey);
      Boolean walk= Master.Action("WalkMode");
      Utility.MenuEnable(Master.WalkMode, idle || walk);
      Utility.MenuCheck(Master.WalkMode, walk);
      // The IFC list needs a loaded XBimModel.
      Utility.MenuEnable(Master.IfcList, idle && (Master.XBimModel != null));
      updating= false;
    }

    private void Value_KeyDown(Object sender, KeyEventArgs e)
    {
      // Return validates at once and Escape reverts to the Tag text; SuppressKeyPress keeps either
      // key from reaching the control.
      Control control= (Control)sender;
      if (e.KeyCode == Keys.Return)
      {
        // A fresh CancelEventArgs is passed, so a parse failure only beeps and selects the text;
        // it does not hold focus as a real Validating event would.
        Value_Validating(sender, new System.ComponentModel.CancelEventArgs(false));
        e.SuppressKeyPress= true;
      }
      else if (e.KeyCode == Keys.Escape)
      {
        // Tag holds the text last written by MenuUpdate, so Escape discards the user's edit.
        control.Text= (String)control.Tag;
        e.SuppressKeyPress= true;
      }
    }

    private void Value_Validating(Object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Skips the events raised while MenuUpdate rewrites the fields.
      if (updating)
        return;

      Control control= (Control)sender;
      // An unchanged field, for example one that merely loses focus, causes no work.
      if (Utility.StringEqual(control.Text, (String)control.Tag))
        return;

      vdDocument doc= Master.Document;
      vdSelection selection= Master.Selection;

      Double storedval= 0;
      // The edited field is parsed first; setting e.Cancel keeps focus in the field when this is a
      // real Validating event.
      if (sender == Master.SectionClipX)
        e.Cancel= !Utility.NumberValidate(doc, Master.SectionClipX.Text, out storedval, Double.NaN, Utility.NumberUnit.m);
      else if (sender == Master.SectionClipY)
        e.Cancel= !Utility.NumberValidate(doc, Master.SectionClipY.Text, out storedval, Double.NaN, Utility.NumberUnit.m);
      else if (sender == Master.SectionClipZ)
        e.Cancel= !Utility.NumberValidate(doc, Master.SectionClipZ.Text, out storedval, Double.NaN, Utility.NumberUnit.m);
      else if (sender == Master.SectionClipXRotation)
        e.Cancel= !Utility.NumberValidate(doc, Master.SectionClipXRotation.Text, out storedval, Double.NaN, Utility.NumberUnit.m);
      else if (sender == Master.SectionClipYRotation)
        e.Cancel= !Utility.NumberValidate(doc, Master.SectionClipYRotation.Text, out storedval, Double.NaN, Utility.NumberUnit.m);

      if (e.Cancel)
      {
        // On a bad value the text is selected for retyping and a beep signals the rejection.
        if (control is TextBox)
          (control as TextBox).SelectAll();
        if (control is ComboBox)
          (control as ComboBox).SelectAll();
        Utility.Beep();
        return;
      }

      if (!Utility.StringEqual(control.Text, (String)control.Tag))
      {
        // All three position fields are read together, so editing one coordinate rebuilds the
        // common origin and assigns it to every clip.
        if (control == Master.SectionClipX || control == Master.SectionClipY || control == Master.SectionClipZ)
        {          
          Double xval, yval, zval;
          Utility.NumberValidate(doc, Master.SectionClipX.Text, out xval, Double.NaN, Utility.NumberUnit.m);
          Utility.NumberValidate(doc, Master.SectionClipY.Text, out yval, Double.NaN, Utility.NumberUnit.m);
          Utility.NumberValidate(doc, Master.SectionClipZ.Text, out zval, Double.NaN, Utility.NumberUnit.m);

          // Each clip needs Update to pick up the new origin, and Invalidate redraws the view.
          gPoint point= new gPoint(xval, yval, zval);
          clipx.OriginPoint= point;
          clipy.OriginPoint= point;
          clipz.OriginPoint= point;
          clipx.Update();
          clipy.Update();
          clipz.Update();
          doc.Invalidate();
        }
        else if (control == Master.SectionClipXRotation || control == Master.SectionClipYRotation)
        {
          Double angle;
          vdSectionClip rotate, normal;
          // The edited clip becomes rotate and the other vertical clip becomes normal, which is
          // then set perpendicular to it.
          if (control == Master.SectionClipXRotation)
          {
            Utility.NumberValidate(doc, Master.SectionClipXRotation.Text, out angle, Double.NaN, Utility.NumberUnit.Angle);
            rotate= clipx;
            normal= clipy;
          }
          else
          {
            Utility.NumberValidate(doc, Master.SectionClipYRotation.Text, out angle, Double.NaN, Utility.NumberUnit.Angle);
            rotate= clipy;
            normal= clipx;
          }

          // The z sign of the cross product keeps which side the second clip faces; for the
          // defaults (-1,0,0)×(0,1,0) = (0,0,-1), so sign is 1.
          Vector cross= (Vector)rotate.Direction.Clone();
          cross.Cross(normal.Direction);
          Int32 sign= (cross.z > 0)? -1 : 1;

          // Unit XY direction from the angle; Math.Cos and Math.Sin take radians.
          Vector direction= new Vector();
          direction.x= 1*Math.Cos(angle);
          direction.y= 1*Math.Sin(angle);
          direction.z= 0;
          direction.Normalize();

          rotate.Direction= direction;
          // Rotating rotate by 90° in XY gives the other direction: with sign 1 and angle π,
          // rotate becomes (-1,0) and normal becomes (0,1), which are the default X and Y
          // directions.
          normal.Direction.x= sign*rotate.Direction.y;
          normal.Direction.y= (-sign)*rotate.Direction.x;
          clipx.Update();
          clipy.Update();
          doc.Invalidate();
        }

        // Reformats every field and refreshes each Tag, so a repeated Validating event with the
        // same text returns early.
        MenuUpdate();
      }
    }

    private void SectionClipsEnsure()
    {
      vdDocument doc= Master.Document;
      // Clips are found by name, so any clips saved with the drawing under these names are reused
      // rather than created again.
      clipx= doc.ActiveLayOut.Sections.FindName("clipx");
      clipy= doc.ActiveLayOut.Sections.FindName("clipy");
      clipz= doc.ActiveLayOut.Sections.FindName("clipz");

      if (clipx == null || clipy == null || clipz == null)
      {
        // New clips are placed at the midpoint of the bounding box of the ActionLayout's entities.
        Box selectionbox= doc.ActionLayout.Entities.GetBoundingBox(true, true);
        gPoint pt= selectionbox.MidPoint;

        Byte alpha= 63;
        // The clips are made without undo steps, so that opening the tab leaves the drawing unchanged.
        doc.UndoHistory.PushEnable(false);

        // Only the missing clips are created, each disabled and facing its default direction: X
        // toward -x, Y toward +y and Z toward -z.
        if (clipx == null)
        {
          clipx= new vdSectionClip("clipx", pt, new Vector(-1, 0, 0), false);
          clipx.SectionColor= System.Drawing.Color.Red;
          clipx.SectionAlphaBlending= alpha;
          clipx.Enable= false;
          doc.ActiveLayOut.Sections.Add(clipx);
          doc.ActiveLayOut.Sections.Update();
        }

        if (clipy == null)
        { 
          clipy= new vdSectionClip("clipy", pt, new Vector(0, 1, 0), false);
          clipy.SectionColor= System.Drawing.Color.Green;
          clipy.SectionAlphaBlending= alpha;
          clipy.Enable= false;
          doc.ActiveLayOut.Sections.Add(clipy);
          doc.ActiveLayOut.Sections.Update();
        }

        if (clipz == null)
        { 
          clipz= new vdSectionClip("clipz", pt, new Vector(0, 0, -1), false);
          clipz.SectionColor= System.Drawing.Color.Blue;
          clipz.SectionAlphaBlending= alpha;
          clipz.Enable= false;
          doc.ActiveLayOut.Sections.Add(clipz);
          doc.ActiveLayOut.Sections.Update();
        }
        // Restores the undo state that PushEnable saved.
        doc.UndoHistory.PopEnable();
      }
    }

    public void SectionClipXShow()
    {
      SectionClipShow(clipx);
    }
    public void SectionClipYShow()
    {
      SectionClipShow(clipy);
    }
    public void SectionClipZShow()
    {
      SectionClipShow(clipz);
    }

    /// <summary>
    /// Toggles visibility of one clip and refreshes the view and menus; the other clips stay as
    /// they are.
    /// </summary>
    private void SectionClipShow(vdSectionClip clip)
    {
      clip.Enable = !clip.Enable;
      Master.Document.Invalidate();
      MenuUpdate();
    }

    public void SectionClipXReset()
    {
      SectionClipReset(clipx);
    }

    public void SectionClipYReset()
    {
      SectionClipReset(clipy);
    }

    public void SectionClipZReset()
    {
      SectionClipReset(clipz);
    }

    /// <summary>
    /// Recomputes the centre of the drawing and moves the clips back to it and to their default
    /// directions.
    /// </summary>
    private void SectionClipReset(vdSectionClip clip)
    {
      vdDocument doc= Master.Document;
      Box selectionbox= doc.ActionLayout.Entities.GetBoundingBox(true, true);
      gPoint pt= selectionbox.MidPoint;

      // Resetting X or Y resets both vertical clips, since they share an origin and are rotated
      // together; the Z clip's elevation is kept, e.g. a centre of (10,20,5) with clipz at z=2
      // gives origin (10,20,2).
      if (clip == clipx || clip == clipy)
      {
        gPoint origin= new gPoint(pt.x, pt.y, clipz.OriginPoint.z);
        clipx.OriginPoint= origin;
        clipx.Direction= new Vector(-1, 0, 0);
        clipy.OriginPoint= origin;
        clipy.Direction= new Vector(0, 1, 0);
        clipz.OriginPoint= origin;
      }
      else if (clip == clipz)
      {
        // Resetting Z changes only the elevation and keeps the current X and Y origin coordinates.
        gPoint origin= new gPoint(clipx.OriginPoint.x, clipy.OriginPoint.y, pt.z);
        clipz.OriginPoint= origin;
        clipz.Direction= new Vector(0, 0, -1);
        clipx.OriginPoint= origin;
        clipy.OriginPoint= origin;
      }
      doc.Invalidate();
      MenuUpdate();
    }

    public void SectionClipXMove()
    {
      SectionClipMove(clipx);
    }

    public void SectionClipYMove()
    {
      SectionClipMove(clipy);
    }

    public void SectionClipZMove()
    {
      SectionClipMove(clipz);
    }

    /// <summary>
    /// Lets the user move one clip interactively and then copies its new origin to the other two.
    /// </summary>
    private void SectionClipMove(vdSectionClip clip)
    {
      // A disabled clip cannot be moved.
      if (clip == null || !clip.Enable)
        return;

      vdDocument doc= Master.Document;
      // A copy of the starting origin, restored if the pick is cancelled.
      Master.clippt= (gPoint)clip.OriginPoint.Clone();

      Boolean x= clip == clipx;
      Boolean y= clip == clipy;
      Boolean z= clip == clipz;
      // Exactly one flag is set, telling the master form which clip is being moved during the
      // pick.
      Master.clipxmove= x;
      Master.clipymove= y;
      Master.clipzmove= z;

      doc.Prompt("Siirrä leikkausta.");
      gPoint pt;
      // The picked point is not used here; on success the clip's OriginPoint as it stands after
      // the pick is what gets copied.
      StatusCode status= doc.ActionUtility.getUserPoint(out pt);
      doc.Prompt(null);

      // A cancelled or failed pick puts the clip back at its starting origin.
      if (status != StatusCode.Success)
      {
        clip.OriginPoint= Master.clippt;
        clip.Update();
        doc.Invalidate();
      }
      else
      {
        // Keeps the three clips on one common origin after a successful move.
        if (x)
        {
          clipy.OriginPoint= clipx.OriginPoint;
          clipz.OriginPoint= clipx.OriginPoint;
        }
        else if (y)
        {
          clipx.OriginPoint= clipy.OriginPoint;
          clipz.OriginPoint= clipy.OriginPoint;
        }
        else if (z)
        {
          clipx.OriginPoint= clipz.OriginPoint;
          clipy.OriginPoint= clipz.OriginPoint;
        }
      }

      // The flags are cleared for both outcomes.
      Master.clipxmove= false;
      Master.clipymove= false;
      Master.clipzmove= false;
      MenuUpdate();
    }

    public void SectionClipXFlip()
    {
      SectionClipFlip(clipx);
    }

    public void SectionClipYFlip()
    {
      SectionClipFlip(clipy);
    }

    public void SectionClipZFlip()
    {
      SectionClipFlip(clipz);
    }

    private void SectionClipFlip(vdSectionClip clip)
    {
      // A disabled clip is not flipped.
      if (clip == null || !clip.Enable)
        return;

      vdDocument doc= Master.Document;

      if (clip != null)
      {
        // Reversing the normal swaps the kept side, e.g. the default X direction (-1,0,0) becomes
        // (1,0,0).
        clip.Direction*= -1;
        clip.Update();
        doc.Invalidate();
      }
    }

    public void SectionClipXRotate()
    {
      // X and Y rotation share one routine because their directions are always rotated together.
      if (clipx != null && clipx.Enable)
        SectionClipRotate();
    }

    public void SectionClipYRotate()
    {
      if (clipy != null && clipy.Enable)
        SectionClipRotate();
    }

    /// <summary>
    /// Rotates the X and Y clips together. The master form rotates them from the starting
    /// directions clipxv/clipyv during the pick, and these are restored unless the pick succeeds.
    /// </summary>
    private void SectionClipRotate()
    {
      vdDocument doc= Master.Document;

      Master.clipxv= (Vector)clipx.Direction.Clone();
      Master.clipyv= (Vector)clipy.Direction.Clone();

      // The flag is raised only for the duration of the interactive pick below.
      Master.cliprotate= true;

      doc.Prompt("Kierrä leikkausta.");
      gPoint pt;
      StatusCode status= doc.ActionUtility.getUserPoint(out pt);
      doc.Prompt(null);
      if (status != StatusCode.Success)
      {
        clipx.Direction= Master.clipxv;
        clipx.Update();
        clipy.Direction= Master.clipyv;
        clipy.Update();
        doc.Invalidate();
      }

      Master.cliprotate= false;
    }

    public void SectionClipXPick()
    {
      // X and Y picks both choose the common vertical centre, so they pass false.
      SectionClipPick(false);
    }

    public void SectionClipYPick()
    {
      SectionClipPick(false);
    }

    public void SectionClipZPick()
    {
      SectionClipPick(true);
    }

    /// <summary>
    /// With z true the picked point sets the common elevation; otherwise it sets the common XY
    /// centre.
    /// </summary>
    private void SectionClipPick(Boolean z)
    {
      vdDocument doc= Master.Document;
      Boolean xenable= clipx.Enable;
      Boolean yenable= clipy.Enable;
      Boolean zenable= clipz.Enable;
      // All clips are switched off during the pick, so the whole model is drawn unclipped, and
      // their states are restored afterwards.
      clipx.Enable= false;
      clipy.Enable= false;
      clipz.Enable= false;
      doc.Invalidate();

      doc.Prompt(z ? "Poimi vaakaleikkauksen korko" : "Poimi pystyleikkausten keskipiste");
      gPoint pt;
      StatusCode status= doc.ActionUtility.getUserPoint(out pt);
      doc.Prompt(null);

      if (status == StatusCode.Success)
      {
        // The picked point is converted from user to world coordinates before its components are
        // copied to the clips.
        pt= doc.User2WorldMatrix.Transform(pt);
        if (z)
        {
          clipx.OriginPoint.z= pt.z;
          clipy.OriginPoint.z= pt.z;
          clipz.OriginPoint.z= pt.z;
        }
        else
        {
          clipx.OriginPoint.x= pt.x;
          clipy.OriginPoint.x= pt.x;
          clipz.OriginPoint.x= pt.x;
          clipx.OriginPoint.y= pt.y;
          clipy.OriginPoint.y= pt.y;
          clipz.OriginPoint.y= pt.y;
        }
      }
      // Restored whether the pick succeeded or not.
      clipx.Enable= xenable;
      clipy.Enable= yenable;
      clipz.Enable= zenable;
      doc.Invalidate();
    }

    public void SectionClipsTrim()
    {
      // Trims the model by every enabled clip within one undo step.
      vdDocument doc= Master.Document;

      // Stays true when no clip is enabled, so UndoEnd is told the step is empty.
      Boolean empty= true;
      Master.Progress.Wait(true);
      Int32 undo= Utility.UndoBegin(doc);
      Utility.BeginWCS(Master);


      // Shared by all three passes, so a point cloud cut by several clips has its original data
      // recorded only once.
      List<Tuple<vdPointCloud, gPoints, Int32Array>> modifiedpointclouds= new List<Tuple<vdPointCloud, gPoints, Int32Array>>(); ;

      // Clips are applied in the order X, Y, Z, each pass working on the result of the previous
      // one.
      if (clipx != null && clipx.Enable)
      {
        SectionClipTrim(clipx, ref modifiedpointclouds);
        empty= false;
      }
      Master.Progress.Percent(25);

      if (clipy != null && clipy.Enable)
      {
        SectionClipTrim(clipy, ref modifiedpointclouds);
        empty= false;
      }
      Master.Progress.Percent(50);

      if (clipz != null && clipz.Enable)
      {
        SectionClipTrim(clipz, ref modifiedpointclouds);
        empty= false;
      }
      Master.Progress.Percent(75);

      // Only runs when a point cloud was actually cut.
      if (modifiedpointclouds.Count > 0)
      {
        ReplaceModifiedPointClouds(doc, modifiedpointclouds);
      }

      // Pairs with BeginWCS above.
      Utility.UpdateUCS(Master);
      Utility.UndoEnd(doc, empty, undo);
      Master.Progress.Wait(false);

      doc.Update();
      doc.Invalidate();
      Master.Document.CommandAction.RegenAll();
    }

    private void SectionClipTrim(vdSectionClip clip, ref List<Tuple<vdPointCloud, gPoints, Int32Array>> modifiedpointclouds)
    {
      // trim is true, so parts on the far side are removed rather than kept as copies.
      CutByPlane(Master.Document, clip.OriginPoint, clip.Direction, true, ref modifiedpointclouds);
    }

    /// <summary>
    /// Keeps every part on the side where DistancePointToPlane is &gt;= 0; with trim the other side
    /// is deleted, and without trim it is kept as separate entities. Point clouds whose points
    /// change are recorded in modifiedpointclouds, and entities that cannot be cut directly are
    /// exploded, after which the whole pass runs again.
    /// </summary>
    public static void CutByPlane(vdDocument doc, gPoint planeorigin, Vector planedirection, Boolean trim, ref List<Tuple<vdPointCloud, gPoints, Int32Array>> modifiedpointclouds)
    {
      Boolean exploded= false;
      // The count is taken before the loop, so entities appended during this pass, such as split
      // line parts or outside point clouds, are not visited in the same pass.
      Int32 entcount= doc.ActiveLayOut.Entities.Count;
      for (Int32 i= 0; i < entcount; ++i)
      {
        vdFigure entity= doc.ActiveLayOut.Entities[i];
        // Deleted entities and those on frozen or locked layers are left alone, which also stops
        // exploded originals from being processed again in the next pass.
        if (entity.Deleted || entity.Layer.Frozen || entity.Layer.Lock)
          continue;

        if (trim)
        {
          vdInsert pointinsert= entity as vdInsert;
          // An insert with MM_PNT equal to 1 is handled as a single point: it is kept or deleted
          // by its insertion point alone and never split.
          if (pointinsert != null && Utility.PropertyGet(pointinsert, "MM_PNT", 0) == 1)
          {
            if (Globals.DistancePointToPlane(pointinsert.InsertionPoint, planedirection, planeorigin) >= 0)
              continue;
            else
              pointinsert.Deleted= true;
            continue;
          }
        }

        if (trim)
        {
          vdPoint point= entity as vdPoint;
          // With trim, a point entity is kept or deleted by its position; without trim, points
          // fall through to the bounding box tests below.
          if (point != null)
          {
            if (Globals.DistancePointToPlane(point.InsertionPoint, planedirection, planeorigin) >= 0)
              continue;
            else
              point.Deleted= true;
            continue;
          }
        }

        vdLine line= entity as vdLine;
        if (line != null)
        {
          // Line ends on the plane count as kept, since the test is >= 0.
          Boolean insidestart= Globals.DistancePointToPlane(line.StartPoint, planedirection, planeorigin) >= 0;
          Boolean insideend= Globals.DistancePointToPlane(line.EndPoint, planedirection, planeorigin) >= 0;

          if (!(insidestart && insideend))
          {
            // Both ends on the far side: deleted when trimming, kept unchanged when splitting.
            if (!insidestart && !insideend)
            {
              line.Deleted= trim;
            }
            else
            {
              gPoint p;
              // Only a single crossing point (result 1) shortens the line; any other result leaves
              // the endpoints as they are.
              Int32 intersection= Globals.Intersection3DSegmentPlane(line.StartPoint, line.EndPoint, planedirection, planeorigin, out p);
              if (intersection == 1) // Common point
              {
                // The clone is taken before the endpoints change, so it still spans the full
                // original line.
                vdLine insideline= trim ? null : (vdLine)line.Clone(doc);;

                // The original is cut at p and keeps its near-side part: a line from a kept start
                // to a far end gets EndPoint = p.
                if (!insidestart)
                  line.StartPoint= p;
                else
                  line.EndPoint= p;

                if (!trim)
                {
                  // The clone takes the other half, from p to the far-side end, and is added as a
                  // new entity.
                  if (insidestart)
                    insideline.StartPoint= p;
                  else
                    insideline.EndPoint= p;

                  insideline.Update();
                  doc.ActiveLayOut.Entities.Add(insideline);
                }
              }
            }

            line.Update();
          }
          continue;
        }

        // All eight corners of the bounding box are tested to decide whether the entity lies
        // wholly on one side.
        Box bounds= entity.BoundingBox;        
        Boolean p1= Globals.DistancePointToPlane(new gPoint(bounds.Min.x, bounds.Min.y, bounds.Min.z), planedirection, planeorigin) >= 0;
        Boolean p2= Globals.DistancePointToPlane(new gPoint(bounds.Max.x, bounds.Min.y, bounds.Min.z), planedirection, planeorigin) >= 0;
        Boolean p3= Globals.DistancePointToPlane(new gPoint(bounds.Min.x, bounds.Max.y, bounds.Min.z), planedirection, planeorigin) >= 0;
        Boolean p4= Globals.DistancePointToPlane(new gPoint(bounds.Max.x, bounds.Max.y, bounds.Min.z), planedirection, planeorigin) >= 0;
        Boolean p5= Globals.DistancePointToPlane(new gPoint(bounds.Min.x, bounds.Min.y, bounds.Max.z), planedirection, planeorigin) >= 0;
        Boolean p6= Globals.DistancePointToPlane(new gPoint(bounds.Max.x, bounds.Min.y, bounds.Max.z), planedirection, planeorigin) >= 0;
        Boolean p7= Globals.DistancePointToPlane(new gPoint(bounds.Min.x, bounds.Max.y, bounds.Max.z), planedirection, planeorigin) >= 0;
        Boolean p8= Globals.DistancePointToPlane(new gPoint(bounds.Max.x, bounds.Max.y, bounds.Max.z), planedirection, planeorigin) >= 0;

        Boolean allinside= p1 && p2 && p3 && p4 && p5 && p6 && p7 && p8;
        Boolean alloutside= !p1 && !p2 && !p3 && !p4 && !p5 && !p6 && !p7 && !p8;

        if (alloutside) // All corners outside - trim all
        {
          // When splitting, trim is false and the entity stays whole, since it lies entirely on
          // the far side.
          entity.Deleted= trim;
          continue;
        }
        
        if (allinside) // Or leave all corners inside untouched  
          continue;


        vdPointCloud pointcloud= entity as vdPointCloud;
        if (pointcloud != null)
        {
          gPoints newpointsinside= new gPoints();
          gPoints newpointsoutside= new gPoints();
          // Colors are carried per point only when the cloud has any; the inside and outside color
          // lists then stay index-aligned with their point lists.
          Boolean usecolors= pointcloud.Colors != null && pointcloud.Colors.Count > 0;
          Int32Array newcolorsinside= usecolors ? new Int32Array() : null;
          Int32Array newcolorsoutside= usecolors ? new Int32Array() : null;

          // The plane is moved into the cloud's ECS so it can be compared with the raw point
          // coordinates.
          gPoint ecsplaneorigin= TransformToECS(planeorigin, pointcloud.ECSMatrix);
          Vector ecsplanedirection= TransformToECS(planedirection, pointcloud.ECSMatrix);
          

          for (Int32 j= 0; j < pointcloud.points.Count; ++j)
          {
            gPoint point= new gPoint(pointcloud.points[j]);
            if (Globals.DistancePointToPlane(point, ecsplanedirection, ecsplaneorigin) >= 0)
            {
              newpointsinside.Add(point);
              if (usecolors)
                newcolorsinside.AddItem(pointcloud.Colors[j]);
            }
            else
            {
              if (!trim)
              {
                newpointsoutside.Add(point);
                if (usecolors)
                  newcolorsoutside.AddItem(pointcloud.Colors[j]);
              }
            }
          }

          // Process inside points only if there are any
          if (newpointsinside.Count > 0)
          {
            // Save the original pointcloud
            // First check that the original isn't already saved because multiple clips may modify it
            Boolean alreadysaved= false;
            foreach (Tuple<vdPointCloud, gPoints, Int32Array> tuple in modifiedpointclouds)
            {
              if (tuple.Item1 == pointcloud)
              {
                alreadysaved= true;
                break;
              }
            }

            // The first clip to touch a cloud copies its full points and colors; later clips find
            // the entry and leave it as it is.
            if (!alreadysaved)
            {
              gPoints pts= new gPoints();
              pts.AddRange(pointcloud.points);

              Int32Array cols= null;
              if (pointcloud.Colors != null)
              {
                cols= new Int32Array();
                cols.AddRange(pointcloud.Colors);
              }

              Tuple<vdPointCloud, gPoints, Int32Array> tuple= new Tuple<vdPointCloud, gPoints, Int32Array>(pointcloud, pts, cols);
              modifiedpointclouds.Add(tuple);
            }

            // The cloud now holds only the points on the kept side.
            pointcloud.points= newpointsinside;
            pointcloud.Colors= newcolorsinside;
            pointcloud.Update();
          }
          // With no point inside, the cloud is handled as wholly outside, as by the box test above:
          // the box can reach over an oblique plane that none of its points cross.
          else
          {
            entity.Deleted= trim;
            continue;
          }
          pointcloud.Update();

          // Create non-trim pointcloud if there are points outside of the clipping area
          if (!trim && newpointsoutside.Count > 0)
          {
            // The far-side points become a new cloud with the same layer and ECS, so they stay
            // where they were drawn.
            vdPointCloud outsidepc= new vdPointCloud(doc);
            outsidepc.PointSize= 1;
            outsidepc.digitQuality= 0;
            outsidepc.Layer= pointcloud.Layer;
            outsidepc.points= newpointsoutside;
            outsidepc.Colors= newcolorsoutside;
            outsidepc.ECSMatrix= new Matrix(pointcloud.ECSMatrix);
            outsidepc.Update();
            doc.ActiveLayOut.Entities.Add(outsidepc);
          }

          // A point cloud is never exploded or sliced.
          continue;
        }

        // Don't try to split these objects
        // The whole modelgeometry object would be gone after explode
        if (entity is vdPolyline || entity is vdText || entity is vdMText || entity is vdDimension
          || entity is vdPolyhatch || entity is vdRect || entity is vd3DFace || entity is vdLeader)
        {
          // These types are exploded and the original deleted; the pieces are cut in the next
          // pass.
          vdSelection tempselection= new vdSelection();
          tempselection.Add(entity);
          doc.CommandAction.CmdExplode(tempselection);

          entity.Deleted= true;
          exploded= true;
          continue;
        }

        vdCurve curve= entity as vdCurve;
        if (curve != null)
        {
          // A curve is replaced by a polyline through its sample points, which the next pass
          // explodes like any other polyline.
          gPoints curvesamples= curve.vdGetCurveSamplePoints();
          vdPolyline polyline= new vdPolyline(doc, curvesamples);
          if (polyline != null)
          {
            polyline.Layer= curve.Layer;
            doc.Model.Entities.AddItem(polyline); // Add directly to doc.Model - leave active layout for CmdSlice later
          }
          curve.Deleted= true;
          exploded= true;
          continue;
        }

        vdInsert insert= entity as vdInsert;
        if (insert != null)
        {
          // IFC inserts and plain block inserts are prepared differently before both are exploded.
          vdXProperty mmifctype= insert.XProperties.FindName("MMIFC_Type");
          if (mmifctype != null)
          {
            if (mmifctype.PropValue.ToString() == "IfcElementAssembly" || mmifctype.PropValue.ToString() == "IfcCurtainWall")
            {
              // Propagate the IfcElementAssembly/IfcCurtainWall ID to all the parent entities before exploding
              vdXProperty parentprop= insert.XProperties.FindName("MMIFC_ParentID");
              if (parentprop != null)
              {
                String parentid= parentprop.PropValue.ToString();
                foreach (vdFigure child in insert.Block.Entities)
                {
                  // Each child entity is assumed to already have an MMIFC_ParentID property;
                  // FindName result is used without a null check.
                  child.XProperties.FindName("MMIFC_ParentID").PropValue= parentid;
                }
              }
            }
          }
          else
          {
            // Copy attribute value to tag so it stays after explode
            for (Int32 j= 0; j < insert.Attributes.Count; ++j)
            {
              vdAttrib attr= insert.Attributes[j];
              attr.TagString= attr.ValueString;
            }
          }

          // The insert is exploded and deleted; its parts are handled in the rerun below.
          vdSelection selection= new vdSelection();
          selection.Add(entity);
          doc.CommandAction.CmdExplode(selection);

          entity.Deleted= true;

          exploded= true;
          continue;
        }

        vdPolyface polyface= entity as vdPolyface;
        if (polyface != null)
        {
          // The copy is taken before the original is sliced, so it still holds the whole polyface.
          vdPolyface newpolyface= trim ? null : (vdPolyface)polyface.Clone(doc);
          // The original and the copy are sliced with opposite normals; the copy is added only
          // when CmdSlice reports a slice.
          doc.CommandAction.CmdSlice(polyface, planeorigin, -1*(gPoint)planedirection, false);
          if (!trim)
          {
            Boolean sliced= doc.CommandAction.CmdSlice(newpolyface, planeorigin, planedirection, false);
            if (sliced)
              doc.Model.Entities.AddItem(newpolyface);
          }          
        }
      }

      // Explosions add entities that this pass did not reach, so the whole pass runs again; it
      // stops once a pass explodes nothing.
      if (exploded)
      {
        CutByPlane(doc, planeorigin, planedirection, trim, ref modifiedpointclouds);
        return;
      }
    }

    /// <summary>
    /// For each cut cloud, the trimmed contents move into a new entity, and the original gets back
    /// its full points and colors and is marked deleted.
    /// </summary>
    public static void ReplaceModifiedPointClouds(vdDocument doc, List<Tuple<vdPointCloud, gPoints, Int32Array>> modifiedpointclouds)
    {
      foreach (Tuple<vdPointCloud, gPoints, Int32Array> tuple in modifiedpointclouds)
      {
        vdPointCloud original= tuple.Item1;

        // Create a copy of the modified pointcloud
        vdPointCloud backupcopy= new vdPointCloud(doc);
        // The new cloud copies the trimmed points, colors, layer and ECS of the original.
        backupcopy.PointSize= 1;
        backupcopy.digitQuality= 0;
        backupcopy.Layer= original.Layer;

        gPoints pts= new gPoints();
        pts.AddRange(original.points);
        backupcopy.points= pts;

        Int32Array cols= null;
        if (original.Colors != null)
        {
          cols= new Int32Array();
          cols.AddRange(original.Colors); 
        }
        backupcopy.Colors= cols;

        backupcopy.ECSMatrix= new Matrix(original.ECSMatrix);
        backupcopy.Update();

        // Item2 and Item3 hold the data saved before the first cut; Item3 is null when the cloud
        // had no colors.
        original.points= tuple.Item2;
        original.Colors= tuple.Item3;
        original.Deleted= true;
        doc.ActiveLayOut.Entities.Add(backupcopy);
      }
    }

    // Point cloud points are in global wcs, but ecs matrix is in model wcs
    // So surrounding objects and point cloud points have to be transformed to model wcs before calculations
    private static gPoint TransformToECS(gPoint pt, Matrix ecsmatrix)
    {
      // The ECS matrix is copied before Invert so that the entity's own matrix is left unchanged.
      Matrix matrix= new Matrix(ecsmatrix);
      matrix.Invert();
      return matrix.Transform(pt);
    }
    private static Vector TransformToECS(Vector v, Matrix ecsmatrix)
    {
      // As for points, but TransformVector applies the inverted matrix to a copy of the direction.
      Matrix mat= new Matrix(ecsmatrix);
      mat.Invert();
      Vector vret= new Vector(v);
      mat.TransformVector(vret, true);
      return vret;
    }

    public void WalkMode()
    {
      vdDocument doc= Master.Document;
      Utility.BeginWCS(Master);
      // Perspective is switched on for the walk and back off afterwards, whatever it was before.
      doc.PerspectiveMod= vdRender.VdConstPerspectiveMod.PerspectON;
      doc.ActionUtility.getUserWalkThrough(-1);
      doc.PerspectiveMod= vdRender.VdConstPerspectiveMod.PerspectOFF;
      Utility.UpdateUCS(Master);
    }

    public void IfcList(String ifcid= null)
    {
      IfcDialog.Execute(Master, ifcid);
    }

    /// <summary>
    /// Converts each selected polyface into polylines held in a new block, and inserts that block
    /// into the active layout within one undo step.
    /// </summary>
    public void IfcAsPolylines()
    {
      vdDocument doc= Master.Document;
      Master.Progress.Wait(true);
      Int32 undo= Utility.UndoBegin(doc);
      vdSelection selection= Master.Selection;

      vdLayer polylinelayer= Utility.LayerEnsure(doc, "_MERKINNÄT");

      Double tolerance= 1e-8;
      tolerance= 1e-12;

      // Every selected figure advances the progress bar, including those that are not polyfaces
      // and are skipped.
      Int32 count= selection.Count;
      Int32 processed= 0;
      foreach (vdFigure figure in selection)
      {
        processed+= 1;
        Master.Progress.Percent((Int32)Utility.Percent(processed, count));

        vdPolyface polyface= figure as vdPolyface;
        if (polyface != null)
        {
          // Create a block for the polylines
          vdBlock block= new vdBlock();
          block.SetUnRegisterDocument(doc);
          block.InitializeProperties();
          block.setDocumentDefaults();

          // Process the polyface to polylines
          vdEntities polylines= polyface.ToPolylines(tolerance, true, null);

          // Make an effort at saving polyface color. Otherwise there is color 0
          // -> black in dark gui, but the polyline would be white in light gui.
          foreach (vdFigure polyline in polylines)
          {
            vdPolyline line= polyline as vdPolyline;
            line.HatchProperties= null; // .ToPolylines() results in crafted HatchProperties causing an assert.
            line.XProperties.RemoveAll();
            // The color index is read from FaceList[4] and clamped to 0..255, e.g. 300 becomes 255
            // and -3 becomes 0.
            if (polyface.FaceList.Count > 4)
            {
              Int16 colorindex= (Int16)Math.Min(Math.Max(polyface.FaceList[4], 0), 255);
              line.PenColor.ByColorIndex= true;
              line.PenColor.ColorIndex= colorindex;
            }

            // Place new polylines in new LineWork layer so that optionally delete-button deletes
            // everything in the 2D block.
            line.Layer= polylinelayer;

            block.Entities.AddItem(line);
          }

          block.Update();

          // Move block origin to the minimum corner of its bounds
          Box bounds= block.BoundingBox();
          // Block origin at the minimum corner of its bounds; inserting at that same point with
          // scale 1 and no rotation leaves the lines where the polyface was.
          block.Origin= new gPoint(bounds.Min);

          // A unique name with this prefix keeps repeated conversions from colliding.
          block.Name= Utility.UniqueBlockName(doc, "MMIFCPLINE_");

          // Add block to doc
          doc.Blocks.AddItem(block);

          // add insert to the active view
          vdInsert insert= new vdInsert(doc, block, block.Origin, 0, 1, 1, 1);
          insert.Layer= polylinelayer;
          insert.Update();
          doc.ActiveLayOut.Entities.AddItem(insert);
        }
      }

      // The selection is cleared once all figures are processed.
      Utility.SelectNone(selection);
      Master.Progress.Percent(0);
      Utility.UndoEnd(doc, false, undo);
      Master.Progress.Wait(false);
    }

    public void PointCloudImport()
    {
      OpenFileDialog openfile= new OpenFileDialog();
      // The filter offers a single entry, so index 0 is the only case handled below.
      String filter= "LAS/LAZ (*.las,*.laz)|*.las;*.laz";
      openfile.Filter= filter;
      openfile.FilterIndex= 1;
      openfile.Title= "Tuo";
      if(openfile.ShowDialog() == DialogResult.OK)
      {
        vdDocument doc= Master.Document;
        String filename= openfile.FileName;
        Int32 filterindex= openfile.FilterIndex - 1;

        String validtypes= String.Empty;
        Boolean success= false;
        Int32 totalcount= 0;

        Utility.SelectNone(Master.Selection);
        Int32 undo= Utility.UndoBegin(doc);
        vdPointCloud newpointcloud= new vdPointCloud(doc);
        newpointcloud.PointSize= 1;
        newpointcloud.digitQuality= 0;
        newpointcloud.Layer= Utility.LayerEnsure(Master.Document, "_PISTEPILVET");

        if (filterindex == 0)
        {
          Master.Progress.Wait(true);
          success= newpointcloud.ImportFromFile(filename, false);
          // In a millimetre document the cloud's ECS is scaled by 1000; PointCloudExport undoes
          // this with 0.001.
          if (success && Utility.UnitIsMM(doc))
          {
            newpointcloud.ECSMatrix.ScaleMatrix(1000, 1000, 1000);
            newpointcloud.Update();
          }
        }

        if (success && newpointcloud != null)
        {
          totalcount= newpointcloud.points.Count;
          doc.ActiveLayOut.Entities.AddItem(newpointcloud);
        }

        // A failed or empty import closes the undo step as empty.
        Utility.UndoEnd(doc, totalcount == 0, undo);

        Utility.BeginWCS(Master);
        // The view is changed and zoomed whether or not the import succeeded.
        doc.CommandAction.View3D("VISE");
        Utility.UpdateUCS(Master);
        doc.CommandAction.Zoom("E");

        Master.Progress.Percent(0);
        Master.Progress.Wait(false);

        if (success)
        {
          if (filterindex != -1)
            validtypes= "Tuotu " + totalcount.ToString() + " pisteen pistepilvi.";
          MessageBox.Show(Master, validtypes, "Tuo", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        else
          MessageBox.Show(Master, "Tiedostoa " + filename + " ei voi avata.", "Tuo", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      openfile.Dispose();
    }

    /// <summary>
    /// Writes the first selected entity to a file when it is a point cloud; any other selection
    /// reports failure.
    /// </summary>
    public void PointCloudExport()
    {
      SaveFileDialog savefile= new SaveFileDialog();
      savefile.Filter= "LAS (*.las)|*.las|LAZ (*.laz)|*.laz";
      savefile.FilterIndex= 1;
      savefile.Title= "Vie";
      if (savefile.ShowDialog() == DialogResult.OK)
      {
        vdDocument doc= Master.Document;
        Int32 totalcount= 0;

        Master.Progress.Wait(true);
        Boolean success= false;
        if (Master.Selection.Count != 0)
        {
          vdPointCloud pointcloud= Master.Selection[0] as vdPointCloud;
          if (pointcloud != null)
          {
            // Exporting a temporary copy lets the ECS be rescaled without changing the cloud in
            // the drawing.
            vdPointCloud temppointcloud= new vdPointCloud(doc);
            temppointcloud.Colors= pointcloud.Colors;
            Matrix m= new Matrix(pointcloud.ECSMatrix);
            // Reverses the 1000 scale applied on import in millimetre documents.
            if (Utility.UnitIsMM(doc))
              m.ScaleMatrix(0.001, 0.001, 0.001);
            temppointcloud.ECSMatrix= m;
            gPoints points= new gPoints();
            points.AddRange(pointcloud.points);
            temppointcloud.points= points;
            temppointcloud.Update();
            success= temppointcloud.ExportToFile(savefile.FileName);
            if (success)
              totalcount= temppointcloud.Count;
          }
        }
        Master.Progress.Percent(0);
        if (success)
          MessageBox.Show(Master, "Viety " + totalcount.ToString() + " pisteen pistepilvi.", "Vie", MessageBoxButtons.OK, MessageBoxIcon.Information);
        else
          MessageBox.Show(Master, "Tiedostoa " + savefile.FileName + " ei voi tallentaa.", "Tuo", MessageBoxButtons.OK, MessageBoxIcon.Information);
        Master.Progress.Wait(false);
      }
      savefile.Dispose();
    }

    /// <summary>
    /// Recolours the first selected point cloud by elevation, blue at its lowest point through
    /// green to red at its highest, by replacing it with a coloured clone in one undo step.
    /// </summary>
    public void PointCloudColorize()
    {
      vdSelection selection= Master.Selection;
      if (selection.Count != 0)
      {
        vdPointCloud pointcloud= selection[0] as vdPointCloud;
        if (pointcloud != null)
        {
          // The bounding box corners are moved into the cloud's ECS so their z values are
          // comparable with the raw point z values.
          gPoint a= TransformToECS(pointcloud.BoundingBox.Min, pointcloud.ECSMatrix);
          gPoint b= TransformToECS(pointcloud.BoundingBox.Max, pointcloud.ECSMatrix);

          Double elevationbottom= a.z;
          Double elevationtop= b.z;
          Double elevationdiff= elevationtop - elevationbottom;
          Double elevationmid= (elevationtop + elevationbottom)/2;

          // A flat cloud, with zero height, is left unchanged.
          if (elevationdiff > 0)
          {
            Double[] elevationranges=
            {
              elevationbottom,
              elevationmid,
              elevationtop
            };
            System.Drawing.Color[] colorranges=
            {
              System.Drawing.Color.Blue,
              System.Drawing.Color.Green,
              System.Drawing.Color.Red
            };

            Int32Array colors= new Int32Array();

            foreach (gPoint point in pointcloud.points)
            {
              colors.AddItem(GradientColor(elevationranges, colorranges, point.z));
            }

            Utility.SelectNone(selection);

            vdDocument doc= Master.Document;
            Int32 undo= Utility.UndoBegin(doc);
            // The clone carries the new colors; the original is deleted in the same undo step.
            vdPointCloud clone= (vdPointCloud)pointcloud.Clone(doc);
            clone.PointSize= 1;
            clone.digitQuality= 0;
            clone.Colors= colors;
            clone.Update();
            doc.ActiveLayOut.Entities.Add(clone);

            pointcloud.Invalidate();
            pointcloud.Deleted= true;
            pointcloud.Invalidate();

            Utility.UndoEnd(doc, false, undo);
          }
        }
      }
    }

    /// <summary>
    /// Interpolates linearly between the colors of the two elevation stops that enclose the value
    /// and returns the result packed as 0xRRGGBB; values outside the range get the end colors.
    /// </summary>
    private Int32 GradientColor(Double[] elevs, System.Drawing.Color[] colors, Double elevation)
    {
      Int32 count= elevs.Length - 1;

      // Clamping at both ends also keeps percent below within 0..1.
      if (elevation <= elevs[0])
        return (colors[0].R << 16 | colors[0].G << 8 | colors[0].B);
      if (elevation >= elevs[count])
        return (colors[count].R << 16 | colors[count].G << 8 | colors[count].B);

      Double elev1= elevs[0];
      Double elev2= elevs[1];
      System.Drawing.Color color1= colors[0];
      System.Drawing.Color color2= colors[1];

      // Finds the first pair of stops that encloses the elevation; a value exactly on a stop takes
      // the lower pair.
      for (Int32 i= 0; i < count; ++i)
      {
        if (elevation >= elevs[i] && elevation <= elevs[i + 1])
        {
          elev1= elevs[i];
          elev2= elevs[i + 1];
          color1= colors[i];
          color2= colors[i + 1];
          break;
        }
      }

      // With stops 0, 5, 10 and elevation 2.5, percent is 0.5 between blue (0,0,255) and green
      // (0,128,0), giving R 0, G 64 and B (Byte)127.5 = 127.
      Double percent= (elevation - elev1)/(elev2 - elev1);
      Byte R= (Byte)(color1.R + (color2.R - color1.R)*percent);
      Byte G= (Byte)(color1.G + (color2.G - color1.G)*percent);
      Byte B= (Byte)(color1.B + (color2.B - color1.B)*percent);
      // Red goes to bits 16-23, green to 8-15 and blue to 0-7, e.g. (0,64,127) gives 0x00407F.
      return (R << 16 | G << 8 | B);
    }
  }
}
