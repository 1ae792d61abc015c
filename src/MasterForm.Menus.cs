/*
 * Hosts the main drawing window: it routes ribbon, menu and control clicks to command objects by
 * method name, and tracks which commands are running so that menus, the close box and form closing
 * react to them. Each click is queued with BeginInvoke and then runs in MenuCommand. MenuCommand
 * finds a public method of that name on the quick commands, then on the current tab's commands,
 * then on any registered set. It keeps a stack of running actions around the call. Drawing-control
 * events keep the command sets and the UI state in step, and draw overlays such as a rotation
 * cross and a scale bar.
 */
namespace mm
{
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Web;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.UndoRedo;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdToolBars;
using VectorDraw.Render;
using Xbim.Ifc;
using Xbim.Ifc2x3.Extensions;
using DevComponents.DotNetBar;
using VectorDraw.Professional.Control;

internal partial class MasterForm : System.Windows.Forms.Form
{
  /// <summary>
  /// Command sets keyed by ribbon tab name, plus "Menu"; TabClick and MenuUpdate look entries up by
  /// the tab item's Name, so each key must equal a tab's Name. The quick commands are kept apart
  /// and are not in this dictionary.
  /// </summary>
  Dictionary<string, Commands> commands = new Dictionary<string, Commands>(9);
  /// <summary>
  /// Stack of the command method names now running; the last entry is the innermost. MenuCommand
  /// pushes before the call and pops in its finally block.
  /// </summary>
  List<string> actions = new List<string>(2);
  /// <summary>
  /// Action names that are never stored as the repeatable last action.
  /// </summary>
  List<string> nonrepeatactions = new List<string>();
  /// <summary>
  /// Screen scale factor, set in the constructor from PointNumber's width relative to 96.
  /// </summary>
  double scale = 1.0;

  public MasterForm(long old = 0)
  {
    Visible = false;
    Text = Program.Caption + " - Nimetön";

    InitializeComponent();

    RibbonColoring.SetStyleColors();
    RibbonColoring.PrepareRibbon(Ribbon);
    // Example: if PointNumber is 120 wide, the factor is 1.25, and it sizes the ribbon on the next
    // line.
    scale = PointNumber.Width / 96.0;
    Ribbon.AutoSize = false;
    Ribbon.Height = (int)(ViewScreen.GetAutoSizeHeight() / scale) + (int)(Ribbon.RibbonStrip.Height * scale);

    quickcommands = new QuickCommands(this);
    menucommands = new MenuCommands(this);
    commands.Add("Menu", menucommands);
    viewcommands = new ViewCommands(this);
    commands.Add("ViewTab", viewcommands);
    commands.Add("ModelTab", new ModelCommands(this));
    commands.Add("CheckTab", new CheckCommands(this));
    commands.Add("DrawTab", new DrawCommands(this));
    commands.Add("ModifyTab", new ModifyCommands(this));
    commands.Add("CalcTab", new CalcCommands(this));

    // The view tab is the starting tab, so MenuUpdate first refreshes the "ViewTab" command set.
    lasttab = ViewTab;

    Settings = new Settings(this);

    vdDocument Doc = CAD.ActiveDocument;
    Doc.OnFilterOsnap += new vdDocument.FilterOsnapEventHandler(CAD_OnFilterOsnap);
    Doc.OnGetGripPoints += new vdDocument.GetGripPointsEventHandler(CAD_OnGetGripPoints);
    Doc.OnMoveGripPointsAt += new vdDocument.MoveGripPointsAtEventHandler(CAD_OnMoveGripPointsAt);
    Doc.OnViewCubeClick += new vdDocument.ViewCubeClickEventHandler(CAD_OnViewCubeClick);
    Doc.OnActionJobLoop += new vdDocument.ActionJobLoopEventHandler(CAD_OnActionJobLoop);
    Doc.OnUndoStoreValue += new vdDocument.UndoStoreValueEventHandler(CAD_OnUndoStoreValue);
    Doc.OnAfterUndoStoreValue += new vdDocument.AfterUndoStoreValueEventHandler(Doc_OnAfterUndoStoreValue);
    Doc.OnFigureMouseOver += new vdDocument.FigureMouseOverEventHandler(CAD_OnFigureMouseOver);
    // Clearing the undo history here means setup steps do not count as unsaved changes;
    // FormClosing asks to save only when the undo stack is non-empty.
    Doc.UndoHistory.Clear();

    CommandBar = new CommandBar(this);
    Progress = new Progress(this);

    ViewTools.Initialize(this);

    FlatRenderer Renderer = new FlatRenderer();
    SnapMenu.Renderer = Renderer;
    AidMenu.Renderer = Renderer;
    ZoomMenu.Renderer = Renderer;

    // The minimum width is the view tools' width plus 232 pixels; CAD_DrawOverAll derives the
    // scale bar's maximum length from this width.
    var size = MinimumSize;
    size.Width = ViewTools.Bounds.Width + 232;
    MinimumSize = size;

    MenuUpdate();
    Refresh();

    // The argument is a handle of another window whose placement is copied; zero means open
    // maximized.
    if (old == 0) WindowState = FormWindowState.Maximized;
    else {
      var hwnd = new System.IntPtr(old);
      NativeMethods.WINDOWPLACEMENT wp = new NativeMethods.WINDOWPLACEMENT();
      wp.length = Marshal.SizeOf(wp);
      if (NativeMethods.GetWindowPlacement(hwnd, ref wp)) {
        System.Drawing.Rectangle normalbounds = new System.Drawing.Rectangle(wp.rcNormalPosition.X, wp.rcNormalPosition.Y, wp.rcNormalPosition.Size.Width - wp.rcNormalPosition.X, wp.rcNormalPosition.Size.Height - wp.rcNormalPosition.Y);
        // In Win32, showCmd 3 means maximized. For any other state, the window's current on-screen
        // rectangle replaces the stored normal position.
        if (wp.showCmd != 3) {
          NativeMethods.RECT r;
          if (NativeMethods.GetWindowRect(hwnd, out r)) {
            normalbounds.X = r.left;
            normalbounds.Y = r.top;
            normalbounds.Width = r.right - r.left;
            normalbounds.Height = r.bottom - r.top;
          }
        }
        Bounds = normalbounds;
        // showCmd 1 is the normal Win32 state; every other state, including minimized, opens
        // maximized.
        WindowState = wp.showCmd == 1 ? FormWindowState.Normal : FormWindowState.Maximized;
      }
      else WindowState = FormWindowState.Maximized;
    }
  }

  void MasterForm_Activated(object sender, EventArgs e)
  {
    MenuUpdate();
  }

  void MasterForm_FormClosing(object sender, FormClosingEventArgs e)
  {
    // While exactly one command is running, closing is refused with a beep. The exceptions are
    // when that command is FileClose itself or when the program is quitting.
    if (actions.Count != 0) {
      if (actions.Count == 1 && actions[0] != "FileClose" && !Program.Quitting) {
        Utility.Beep();
        e.Cancel = true;
        return;
      }
    }
    // A non-empty undo stack counts as unsaved work. Cancel keeps the form open, Yes saves through
    // the menu commands, and No closes without saving.
    if (CAD.ActiveDocument.UndoHistory.UndoStackLength != 0) {
      var r = MessageBox.Show(this, "Tallennetaan muutokset nykyiseen tiedostoon ?", "Lopetus", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
      if (r == DialogResult.Cancel) {
        e.Cancel = true;
        return;
      } else if (r == DialogResult.Yes) {
        menucommands.FileSave();
      }
    }
  }

  void MasterForm_FormClosed(object sender, FormClosedEventArgs e)
  {
    // When the last open form closes, the application exits.
    if (Application.OpenForms.Count == 0) {
      Application.Exit();
    }
  }

  void MasterForm_Resize(object sender, EventArgs e)
  {
    // While busy, the close box is disabled again after a resize; MenuUpdate re-enables it once
    // Idle is true.
    if (IsHandleCreated && !Idle) Utility.EnableCloseBox(this, false);
  }

  public vdDocument Document { get { return CAD.ActiveDocument; } }
  public vdSelection Selection { get { return CAD.ActiveDocument.GetGripSelection(); } }

  /// <summary>
  /// Idle is true when there is no progress wait, no menu action and no control-started action, and
  /// no command loop is open. One exception: while CAD_ActionEnd sets actionending, a single
  /// still-open loop is accepted, so its MenuUpdate sees the ending action as finished.
  /// </summary>
  public bool Idle { get { return !Progress.Waiting && !Action(null) && !autoaction && (Document.CommandAction.OpenLoops == 0 || (actionending && Document.CommandAction.OpenLoops == 1)); } }
  /// <summary>
  /// With null, this reports whether any command runs. With a name, it is true only when that name
  /// is the innermost running action.
  /// </summary>
  public bool Action(string action) { if (action == null) return actions.Count != 0; else return actions.Count != 0 && actions[actions.Count - 1] == action; }
  /// <summary>
  /// A paused action is on the stack but not on top, meaning another command started while it was
  /// running.
  /// </summary>
  public bool ActionPaused(string action) { return !Action(action) && actions.Contains(action); }
  public void CancelAction() { if (CAD.ActiveDocument.CommandAction.OpenLoops != 0) CAD.ActiveDocument.CommandAction.Cancel1(); }
  public bool UserActionStarted { get; set; }
  public bool UserActionCanceled { get; set; }

  public void SetUndoCommand(string value) { quickcommands.SetUndoCommand(value); }

  public double ScreenScale { get { return scale; } set { scale = value; } }
  public bool UCSView { get; set; }
  public XBimModel XBimModel { get; set; }
  public bool Flat { get; set; }

  /// <summary>
  /// Enables the close box only when idle, then refreshes the quick commands and the current tab's
  /// command set.
  /// </summary>
  internal void MenuUpdate()
  {
    Utility.EnableCloseBox(this, Idle);
    quickcommands.MenuUpdate();
    commands[lasttab.Name].MenuUpdate();
  }

  void MenuOpen(object sender, DevComponents.DotNetBar.PopupOpenEventArgs e)
  {
    commands["Menu"].MenuUpdate();
  }

  void TabClick(object sender, System.EventArgs e)
  {
    // Re-clicking the current tab or a non-tab sender does nothing; otherwise the new tab's
    // commands are refreshed before it becomes the current tab.
    if (sender is RibbonTabItem && sender != lasttab) {
      RibbonTabItem tabitem = sender as RibbonTabItem;
      commands[tabitem.Name].MenuUpdate();
      lasttab = tabitem;
    }
  }

  internal void MenuClick(object sender, System.EventArgs e)
  {
    // Validate commits the focused control's pending value. If it fails, the click is rejected
    // with a beep.
    if (!Validate()) {
      Utility.Beep();
      return;
    }

    // The command is posted to the message queue so it runs after the click event handler has
    // returned.
    BeginInvoke(new MenuCommandDelegate(MenuCommand), sender);
  }

  internal void MenuMouseUp(object sender, MouseEventArgs e)
  {
    // Disabled items are ignored on mouse-up.
    if ((sender as DevComponents.DotNetBar.BaseItem).Enabled) MenuClick(sender, e);
  }

  internal void MenuCommand(object sender)
  {
    string action = null;
    string param = null;
    // A null sender replays the last repeatable command; the idle right-click on empty space in
    // CAD_vdMouseDown uses this.
    if (sender == null) sender = lastaction;
    if (sender is DevComponents.DotNetBar.BaseItem) {
      DevComponents.DotNetBar.BaseItem item = sender as DevComponents.DotNetBar.BaseItem;
      action = item.Name;
      // The IFC list always passes its Tag as the parameter, using an empty string when the Tag is
      // not a string, so its method is always called with one argument.
      if (item == IfcList) {
        param = item.Tag as string;
        if (param == null) param = "";
      } else if (item.Tag is string) {
        action = item.Tag as string;
        if (!Utility.StringEmpty(item.Text)) param = item.Text;
      }
    } else if (sender is Control) {
      Control ctrl = sender as Control;
      action = ctrl.Name;
      if (ctrl.Tag is string) {
        action = ctrl.Tag as string;
        if (!Utility.StringEmpty(ctrl.Text)) param = ctrl.Text;
      }
    } else if (sender is ToolStripItem) {
      ToolStripItem item = sender as ToolStripItem;
      action = item.Name;
      if (item.Tag is string) {
        action = item.Tag as string;
      }
    }
    if (action == null) return;
    // Choosing the command that is already innermost toggles it off: the open drawing command loop
    // is cancelled and nothing new starts.
    if (actions.Count > 0 && action == actions[actions.Count - 1]) {
      CancelAction();
      return;
    }
    // The method is looked up by exact name among public methods: first on the quick commands,
    // then on the current tab's set, then on every registered set in dictionary order. The first
    // match wins, and a name found nowhere is ignored.
    Commands obj = quickcommands;
    MethodInfo method = obj.GetType().GetMethod(action);
    if (method == null) {
      obj = commands[lasttab.Name];
      method = obj.GetType().GetMethod(action);
    }
    if (method == null) {
      foreach (KeyValuePair<string, Commands> item in commands) {
        obj = item.Value;
        method = obj.GetType().GetMethod(action);
        if (method != null) break;
      }
    }
    if (method == null) return;
    // The action is pushed before the call, so the MenuUpdate below and any nested clicks see it
    // as running.
    actions.Add(action);
    MenuUpdate();
    try {
      if (param == null) method.Invoke(obj, null);
      else method.Invoke(obj, new object[] { param });
      // Only an outermost command that is not in the non-repeat list becomes the repeatable last
      // action. A call that throws leaves the previous one in place.
      lastaction = actions.Count == 1 && !nonrepeatactions.Contains(action) ? sender : lastaction;
    }
    finally {
      actions.RemoveAt(actions.Count - 1);
    }
    // After FileClose no final refresh is done.
    if (sender != FileClose) MenuUpdate();
  }

  public void AddNonRepeatAction(string action)
  {
    nonrepeatactions.Add(action);
  }

  void CAD_ActionStart(object sender, string actionName, ref bool cancel)
  {
    // Grip moves and window selection started by the control itself, not by a menu command, are
    // marked as auto actions so Idle turns false. They are refused outright while a progress wait
    // is shown.
    if (!Action(null)) {
      if (actionName == "BaseAction_ActionGetRectFromPointSelectDCS" || actionName == "BaseAction_CmdMoveGripPoints") {
        if (Progress.Waiting) {
          cancel = true;
          return;
        }
        MenuUpdate();
        if (actionName == "BaseAction_CmdMoveGripPoints") Document.Prompt("Osoita kohdesijainti");
        autoaction = true;
      }
    }
    // Free orbit is refused when the orbit view tool is disabled.
    if (!ViewToolOrbit.Enabled && actionName == "BaseAction_ActionDynamicRot") {
      cancel = true;
      return;
    }
    if (!Action(null)) {
      // At the start of a rotation, the screen position of the rotation origin is recorded for the
      // cross drawn in CAD_DrawOverAll. The code also notes whether the rotation came from the
      // view cube.
      if (actionName == "BaseAction_ActionDynamicRot" || actionName == "BaseAction_ActionDynamicRotScreenCube" || actionName == "BaseAction_ActionUserDynamicRot") {
        cubeaction = actionName == "BaseAction_ActionDynamicRotScreenCube";
        rotorg_px = GetRotOriginPixel();
      }
    }
    // These editing actions run with selection preview off; the previous value is saved here and
    // restored in CAD_ActionEnd.
    if (actionName == "BaseAction_ActionTrim" || actionName == "BaseAction_ActionExtend" || actionName == "BaseAction_ActionFillet" || actionName == "BaseAction_ActionBreak" || actionName == "BaseAction_ActionOffset" || actionName == "BaseAction_ActionExTrim") {
      beforeactionselectionpreview = Document.GlobalRenderProperties.SelectionPreview;
      Document.GlobalRenderProperties.SelectionPreview = 0;
    }
  }

  void CAD_ActionEnd(object sender, string actionName)
  {
    if (!Action(null)) {
      if (actionName == "BaseAction_ActionGetRectFromPointSelectDCS" || actionName == "BaseAction_CmdMoveGripPoints" || actionName == "BaseAction_ActionDynamicRot" || actionName == "BaseAction_ActionDynamicRotScreenCube") {
        // Rotations never set autoaction, so only the grip-move and selection cases clear it.
        if (actionName != "BaseAction_ActionDynamicRot" && actionName != "BaseAction_ActionDynamicRotScreenCube") autoaction = false;
        if (actionName == "BaseAction_CmdMoveGripPoints") Document.Prompt(null);
        else if (actionName == "BaseAction_ActionDynamicRot" || actionName == "BaseAction_ActionDynamicRotScreenCube") {
          var count = Document.UndoHistory.UndoStackCollection.Count;
          Utility.UpdateUCS(this);
          // When the UCS update added exactly one undo entry, the top two entries are swapped, so
          // the new entry ends up under the one that was on top before.
          if (Document.UndoHistory.UndoStackCollection.Count == count + 1) {
            PropertyValue value1 = Document.UndoHistory.UndoStackCollection.Pop();
            PropertyValue value2 = Document.UndoHistory.UndoStackCollection.Pop();
            Document.UndoHistory.UndoStackCollection.Push(value1);
            Document.UndoHistory.UndoStackCollection.Push(value2);
          }
          rotorg_px = null;
          cubeaction = false;
          Document.Redraw(true);
        }
        // The flag lets Idle accept the one loop still open while this MenuUpdate runs.
        actionending = true;
        MenuUpdate();
        actionending = false;
        return;
      }
    }
    if (actionName == "BaseAction_ActionUserDynamicRot") {
      rotorg_px = null;
      cubeaction = false;
      return;
    }
    if (actionName == "BaseAction_ActionTrim" || actionName == "BaseAction_ActionExtend" || actionName == "BaseAction_ActionFillet" || actionName == "BaseAction_ActionBreak" || actionName == "BaseAction_ActionOffset" || actionName == "BaseAction_ActionExTrim") {
      Document.GlobalRenderProperties.SelectionPreview = beforeactionselectionpreview;
    }
  }

  void CAD_vdMouseDown(MouseEventArgs e, ref bool cancel)
  {
    if (e.Button == MouseButtons.Right) {
      // Ctrl+right-click suppresses the control's own right-click handling.
      if ((ModifierKeys & Keys.Control) != Keys.None) cancel = true;
      if (Idle) {
        vdDocument Doc = CAD.ActiveDocument;
        vdFigure fig = Doc.ActiveLayOut.GetEntityFromPoint(e.Location, Doc.GlobalRenderProperties.PickSize, false);
        vdFigure inner = null;
        if (fig is vdInsert) {
          vdBlock blk = (fig as vdInsert).Block;
          // For inserts whose block name starts with "MMCONTOUR_", the entity inside the block is
          // picked. An inner polyline is shown in the info dialog in place of the whole insert.
          if (blk != null && blk.Name != null && blk.Name.StartsWith("MMCONTOUR_")) {
            Matrix m;
            vdFigure infig;
            inner = Doc.ActiveLayOut.GetInnerEntityFromPoint(out m, out infig, e.Location, Doc.GlobalRenderProperties.PickSize, false);
          }
        }
        if (inner != null && inner is vdPolyline) {
          InfoDialog.Info(this, inner);
        }
        else if (fig != null) {
          InfoDialog.Info(this, fig);
        }
        else MenuClick(null, null);
        cancel = true;
      }
      // A right-click also marks a running user action as cancelled and hides the rotation cross.
      if (UserActionStarted) UserActionCanceled = true;
      rotorg_px = null;
    }
    else if (e.Button == MouseButtons.Left && Action("ViewOrbit")) rotorg_px = GetRotOriginPixel();
  }

  void CAD_vdMouseDoubleClick(MouseEventArgs e, ref bool cancel)
  {
    // Double-clicks in the drawing are always suppressed.
    cancel = true;
  }

  void CAD_AfterOpenDocument(object sender)
  {
    foreach (KeyValuePair<string, Commands> item in commands) item.Value.DocumentChanged();
  }

  /// <summary>
  /// Adding a layer, layout, or text or dimension style tells every registered command set to
  /// refresh its lists; the quick commands are not notified.
  /// </summary>
  void CAD_AfterAddItem(object obj)
  {
    if (obj is vdLayer) {
      foreach (KeyValuePair<string, Commands> item in commands) item.Value.LayerChanged();
    }
    else if (obj is vdLayout) {
      foreach (KeyValuePair<string, Commands> item in commands) item.Value.LayoutChanged();
    }
    else if (obj is vdTextstyle || obj is vdDimstyle) {
      foreach (KeyValuePair<string, Commands> item in commands) item.Value.StyleChanged();
    }
  }

  void CAD_AfterModifyObject(object sender, string propertyname)
  {
    // Changes to a layout's world-to-view matrix are copied to the shared intersection view
    // matrix.
    if (sender is vdLayout && Utility.StringEqual(propertyname, "WORLD2VIEWMATRIX")) Globals.IntersectionViewMatrix = CAD.ActiveDocument.World2ViewMatrix;
    vdInsert insert = sender as vdInsert;
    if (insert == null) {
      if (sender is vdLayer) {
        // Layers only trigger a refresh for name, deletion or lock changes; styles only for name
        // or deletion changes.
        if (Utility.StringEqual(propertyname, "NAME") || Utility.StringEqual(propertyname, "DELETED") || Utility.StringEqual(propertyname, "LOCK")) {
          foreach (KeyValuePair<string, Commands> item in commands) item.Value.LayerChanged();
        }
      }
      else if (sender is vdLayout) {
        foreach (KeyValuePair<string, Commands> item in commands) item.Value.LayoutChanged();
      }
      else if (sender is vdTextstyle || sender is vdDimstyle) {
        if (Utility.StringEqual(propertyname, "NAME") || Utility.StringEqual(propertyname, "DELETED")) {
          foreach (KeyValuePair<string, Commands> item in commands) item.Value.StyleChanged();
        }
      }
    }
    // Geometry edits to figures that carry an IFC id get a changed marker, set only once. Edits
    // made while the Helmert transform runs are not marked.
    if (XBimModel != null && !XBimModel.HelmertExecuting) {
      if (sender is vdPolyface || sender is vdInsert) {
        vdFigure owner = sender as vdFigure;
        if (owner.XProperties.FindName("MMIFC_ID") != null && owner.XProperties.FindName("MMIFC_CHNGD") == null) {
          if (Utility.StringEqual(propertyname, "VertexList") || Utility.StringEqual(propertyname, "InsertionPoint") || Utility.StringEqual(propertyname, "Rotation") || Utility.StringEqual(propertyname, "Xscale") || Utility.StringEqual(propertyname, "Yscale") || Utility.StringEqual(propertyname, "Zscale") || Utility.StringEqual(propertyname, "ExtrusionVector")) {
            Utility.PropertySet(owner, "MMIFC_CHNGD", 1);
          }
        }
      }
    }
  }

  void CAD_DrawOverAll(object sender, vdRender render, ref bool cancel)
  {
    vdDocument doc = CAD.ActiveDocument;
    // Overlays are drawn only in model space and not in the multi-viewport render.
    if (doc.ActiveLayOut == doc.Model && !(render is VectorDraw.Render.VportMultiRender)) {
      bool rotcenter = rotorg_px != null;
      bool centeraxis = false;
      if (Settings.Axis) {
        doc.ActiveLayOut.DrawCCSAxis(render, true, true, true, true, System.Drawing.Color.Red, System.Drawing.Color.Green, System.Drawing.Color.Blue, false, false);
        // The scale bar is drawn only while the axis setting is on and no rotation cross is
        // showing.
        centeraxis = rotorg_px == null;
      }

      // In perspective mode, neither the cross nor the scale bar is drawn.
      if (doc.PerspectiveMod != vdRender.VdConstPerspectiveMod.PerspectON && (rotcenter || centeraxis)) {
        // Depth, lighting, texture and the other render states are switched off for flat line
        // drawing; each previous value is kept and restored in reverse order at the end.
        bool correction = render.EnableCoordCorrection(false);
        bool depthbuffer = render.EnableDepthBuffer(false);
        bool bufferid = render.EnableBufferId(false);
        bool lighting = render.EnableLighting(false);
        bool color = render.EnableColorBuffer(true);
        bool texture = render.EnableTexture(false);
        vdRender.PolygonModeEnum polymode = render.PolygonMode;
        render.PolygonMode = vdRender.PolygonModeEnum.FrontPolygonMode_and_BackPolygonMode_Lines;
        vdRender.ColorDisplay palette = render.ColorPalette;
        render.ColorPalette = vdRender.ColorDisplay.RGBMode;

        Matrix pixel2view = doc.Pixel2ViewMatrix;
        Matrix view2world = doc.View2WorldMatrix;

        // The rotation cross has 30-pixel arms around the recorded origin. Each pixel end point
        // goes through the pixel-to-view and view-to-world transforms.
        if (rotcenter) {
          int d = 30;
          gPoint sp = new gPoint(rotorg_px.x - d, rotorg_px.y);
          sp = pixel2view.Transform(sp);
          sp = view2world.Transform(sp);
          gPoint ep = new gPoint(rotorg_px.x + d, rotorg_px.y);
          ep = pixel2view.Transform(ep);
          ep = view2world.Transform(ep);
          gPoint ep2 = new gPoint(rotorg_px.x, rotorg_px.y - d);
          ep2 = pixel2view.Transform(ep2);
          ep2 = view2world.Transform(ep2);
          gPoint sp2 = new gPoint(rotorg_px.x, rotorg_px.y + d);
          sp2 = pixel2view.Transform(sp2);
          sp2 = view2world.Transform(sp2);
          vdGdiPenStyle pen = new vdGdiPenStyle(render.Palette.Forground, 255, false, 25);
          render.PushPenstyle(pen);
          render.DrawLine(null, sp, ep);
          render.DrawLine(null, ep2, sp2);
          render.PopPenstyle();
        }
        if (centeraxis) {
          try {
            bool millims = Utility.UnitIsMM(doc);
            int vw = render.Width;
            int vh = render.Height;
            double vp = render.PixelSize;
            // The bar may be up to aw pixels long, which is the minimum form width less 200. Its
            // label must be longer than the drawing length that 100 pixels cover.
            int aw = MinimumSize.Width - 200;
            int dw = 100;
            gPoint je = new gPoint(vw - 20, vh - 20);
            gPoint bs = null;
            double drawsiz = aw * vp;
            double txtsiz = dw * vp;
            double mul = 0;
            string text = "";
            double unit_value = 0;
            string unit_text = "";
            // The branches choose the label unit from how much one 100-pixel label length covers
            // in drawing units, using separate thresholds for millimetre drawings. Outside the
            // range, a fixed "over" or "under" text is drawn with no length.
            if (txtsiz > 99999999999 && millims) {
              text = "> 100000 km";
              bs = new gPoint(vw - 20 - aw, vh - 20);
            }
            else if (txtsiz > 99999999 && !millims) {
              text = "> 100000 km";
              bs = new gPoint(vw - 20 - aw, vh - 20);
            }
            else if (txtsiz > 500000 && millims) {
              unit_text = " km"; unit_value = 1000000;
            }
            else if (txtsiz > 500000 && !millims) {
              unit_text = " km"; unit_value = 1000;
            }
            else if (txtsiz > 500) {
              unit_text = millims ? " m" : " km"; unit_value = 1000;
            }
            else if (txtsiz > 0.5) {
              unit_text = millims ? " mm" : " m"; unit_value = 1;
            }
            else if (txtsiz > 0.0005) {
              unit_text = millims ? " µm" : " mm"; unit_value = 0.001;
            }
            else {
              text = millims ? "< 1 µm" : "< 1 mm";
              bs = new gPoint(vw - 20 - dw, vh - 20);
            }
            if (unit_value > 0) {
              double txtsizu = txtsiz / unit_value;
              double drawsizu = drawsiz / unit_value;
              // The bar length is the first 1-2-5 step that is longer than the label length and
              // shorter than the maximum bar. Only the first ten steps are tried for units below
              // 1000.
              int[] arr = { 1, 2, 5, 10, 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000, 20000, 50000, 100000 };
              int len = unit_value < 1000 ? 10 : arr.Length;
              for (int i = 0; i < len; ++i) {
                int p = arr[i];
                if (p < drawsizu && p > txtsizu) {
                  mul = unit_value * p;
                  if (millims) mul /= 1000;
                  text = p.ToString() + unit_text;
                  break;
                }
              }
            }
            // Example for a millimetre drawing at 2 mm per pixel with aw 400: txtsiz is 200, so
            // the unit is mm. Step 500 fits between 200 and 800, giving the text "500 mm". mul
            // becomes 0.5, and wt is 0.5 / 2 × 1000 = 250 pixels. The bar therefore ends 20 pixels
            // from the bottom-right corner.
            if (mul > 0) {
              double wt = mul / vp;
              if (millims) wt *= 1000;
              bs = new gPoint(vw - 20 - wt, vh - 20);
            }
            if (bs != null) {
              gPoint sp = new gPoint(bs);
              sp.x -= 5;
              sp = pixel2view.Transform(sp);
              gPoint ep = new gPoint(je.x, je.y);
              ep = pixel2view.Transform(ep);
              ep = view2world.Transform(ep);
              gPoint sp2 = new gPoint(bs.x, bs.y);
              sp2 = pixel2view.Transform(sp2);
              sp2 = view2world.Transform(sp2);
              gPoint ep2 = new gPoint(je.x, je.y - 5);
              ep2 = pixel2view.Transform(ep2);
              ep2 = view2world.Transform(ep2);
              gPoint sp3 = new gPoint(je.x, je.y + 5);
              sp3 = pixel2view.Transform(sp3);
              sp3 = view2world.Transform(sp3);
              gPoint ep3 = new gPoint(bs.x, bs.y - 5);
              ep3 = pixel2view.Transform(ep3);
              ep3 = view2world.Transform(ep3);
              gPoint sp4 = new gPoint(bs.x, bs.y + 5);
              sp4 = pixel2view.Transform(sp4);
              sp4 = view2world.Transform(sp4);
              vdGdiPenStyle pen = new vdGdiPenStyle(render.Palette.Forground, 255, false, 25);
              render.PushPenstyle(pen);
              // The bar is a horizontal line with 10-pixel end ticks at both ends.
              render.DrawLine(null, ep, sp2);
              render.DrawLine(null, ep2, sp3);
              render.DrawLine(null, ep3, sp4);
              render.PopPenstyle();
              // Draw text
              grTextStyle ts = new grTextStyle();
              Box box = ts.GetBaseTextBox(text, null);
              // The label is scaled to a height of 10 pixels, and its right edge sits 10 pixels
              // left of the bar start.
              double txtscl = 10 * vp / box.Height;
              gPoint tp = new gPoint(box.Min);
              tp = doc.View2PixelMatrix.Transform(tp);
              gPoint tp2 = new gPoint(box.Max);
              tp2 = doc.View2PixelMatrix.Transform(tp2);
              gPoint ins = new gPoint(bs.x - (tp2.x - tp.x) * txtscl - 10, bs.y - 7);
              ins = pixel2view.Transform(ins);
              VectorDraw.Geometry.Matrix sm = new VectorDraw.Geometry.Matrix();
              sm.ScaleMatrix(txtscl, txtscl, txtscl);
              sm.TranslateMatrix(ins);
              render.PushToViewMatrix();
              render.PushMatrix(sm);
              render.PushPenstyle(pen);
              render.DrawString(this, ts, null, text, box);
              render.PopPenstyle();
              render.PopMatrix();
              render.PopMatrix();
            }
          }
          catch (Exception) { }
        }

        if (render.OpenGLRender != null) render.OpenGLRender.Flush(-1);
        render.ColorPalette = palette;
        render.PolygonMode = polymode;
        render.EnableTexture(texture);
        render.EnableColorBuffer(color);
        render.EnableLighting(lighting);
        render.EnableDepthBuffer(depthbuffer);
        render.EnableBufferId(bufferid);
        render.EnableCoordCorrection(correction);
      }
    }
    // The control's default overall drawing is always cancelled, so only the overlays above
    // appear.
    cancel = true;
  }

  /// <summary>
  /// Returns the rotation origin in action-render pixels. It falls back to the view centre when no
  /// origin is found, and returns null when the active render is not a multi-render.
  /// </summary>
  gPoint GetRotOriginPixel()
  {
    MultiRender m = CAD.ActiveDocument.ActiveRender as MultiRender;
    if (m == null) return null;
    gPoint o = GetRotOrigin(CAD.ActiveDocument.ActiveActionRender);
    if (o == null) o = new gPoint(m.ActionRender.ViewCenter);
    return m.ActionRender.View2PixelD(o);
  }
}
}
