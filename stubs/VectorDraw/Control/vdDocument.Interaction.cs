// Stand-in for VectorDraw Professional (not the real library): the document's interactive side (prompts, waiting actions, view state, events), written from the program's calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using VectorDraw.Actions;
using VectorDraw.Geometry;
using VectorDraw.Professional.ActionUtilities;
using VectorDraw.Professional.CommandActions;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdEventArgs;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;

namespace VectorDraw.Professional.vdObjects
{
    public partial class vdDocument
    {
        /// <summary>The figures picked while no command waits (the grip selection).</summary>
        public VectorDraw.Professional.vdCollections.vdSelection GetGripSelection() => Selections.FindName("VDGRIPSET") ?? Selections.Add("VDGRIPSET");
        public delegate void FilterOsnapEventHandler(object sender, FilterOsnapEventArgs args);
        public delegate void GetGripPointsEventHandler(object sender, gPoints gripPoints, ref bool cancel);
        public delegate void MoveGripPointsAtEventHandler(object sender, Int32Array Indexes, double dx, double dy, double dz, ref bool cancel);
        public delegate void ViewCubeClickEventHandler(object sender, IViewCubeClickArgs args);
        public delegate void ActionJobLoopEventHandler(object sender, object action, ref bool cancel);
        public delegate void UndoStoreValueEventHandler(object sender, bool isRedo, object propObject, string propName, object value, ref bool Cancel);
        public delegate void AfterUndoStoreValueEventHandler(object sender, bool isRedo, object propObject, string propName, object value);
        public delegate void FigureMouseOverEventHandler(object sender, vdFigure.FigureMouseEventArgs args);
        public delegate void ScrollEventHandler(object sender, ref double cx, ref double cy, ref bool cancel);

        public event FilterOsnapEventHandler OnFilterOsnap;
        public event GetGripPointsEventHandler OnGetGripPoints;
        public event MoveGripPointsAtEventHandler OnMoveGripPointsAt;
        public event ViewCubeClickEventHandler OnViewCubeClick;
        public event ActionJobLoopEventHandler OnActionJobLoop;
        public event UndoStoreValueEventHandler OnUndoStoreValue;
        public event AfterUndoStoreValueEventHandler OnAfterUndoStoreValue;
        public event FigureMouseOverEventHandler OnFigureMouseOver;
        public event ScrollEventHandler OnScroll;

        public enum MouseLogicEnum { Normal, AutoCADStyle, Touch }
        public static MouseLogicEnum MouseLogic { get; set; }

        // ---- raising the document's and the control's events (for the model side too) ----

        /// <summary>Asks OnUndoStoreValue whether a value may be stored; true means cancelled.</summary>
        internal bool RaiseUndoStoreValue(bool isRedo, object propObject, string propName, object value)
        {
            bool cancel = false;
            OnUndoStoreValue?.Invoke(this, isRedo, propObject, propName, value, ref cancel);
            return cancel;
        }
        internal void RaiseAfterUndoStoreValue(bool isRedo, object propObject, string propName, object value) =>
            OnAfterUndoStoreValue?.Invoke(this, isRedo, propObject, propName, value);
        /// <summary>Grip points of a figure; false when a handler cancelled the default ones.</summary>
        internal bool RaiseGetGripPoints(object figure, gPoints grips)
        {
            bool cancel = false;
            OnGetGripPoints?.Invoke(figure, grips, ref cancel);
            return !cancel;
        }
        internal bool RaiseMoveGripPointsAt(object figure, Int32Array indexes, double dx, double dy, double dz)
        {
            bool cancel = false;
            OnMoveGripPointsAt?.Invoke(figure, indexes, dx, dy, dz, ref cancel);
            return !cancel;
        }
        /// <summary>True when the snap point may be used.</summary>
        internal bool RaiseFilterOsnap(OsnapPoint snap)
        {
            if (OnFilterOsnap == null) return true;
            var a = new FilterOsnapEventArgs(snap);
            OnFilterOsnap(this, a);
            return !a.Cancel;
        }
        internal void RaiseViewCubeClick(Vector pick)
        {
            var a = new ViewCubeClickArgs(pick);
            OnViewCubeClick?.Invoke(this, a);
            if (!a.Cancel) { World2ViewMatrix = ViewMatrixFor(pick); CommandAction.Zoom("E"); }
        }
        internal bool RaiseFigureMouseOver(vdFigure.FigureMouseEventArgs args) { OnFigureMouseOver?.Invoke(this, args); return args == null || !args.Cancel; }
        internal bool RaiseScroll(object render, ref double cx, ref double cy)
        {
            bool cancel = false;
            OnScroll?.Invoke(render, ref cx, ref cy, ref cancel);
            return !cancel;
        }
        object lastAddRaised;
        internal void RaiseAfterAddItem(object item) { lastAddRaised = item; ActionControl?.RaiseAfterAddItem(item); }
        /// <summary>Adds a figure to a list (the active layout's by default) and makes sure AfterAddItem was raised for it.</summary>
        internal void AddFigure(vdFigure f, VectorDraw.Professional.vdCollections.vdEntities list = null)
        {
            lastAddRaised = null;
            (list ?? ActiveLayOut.Entities).AddItem(f);
            f.Update();
            if (lastAddRaised != f) RaiseAfterAddItem(f);
        }
        internal void RaiseAfterModifyObject(object sender, string propertyName) => ActionControl?.RaiseAfterModifyObject(sender, propertyName);
        internal void RaiseAfterOpenDocument() => ActionControl?.RaiseAfterOpenDocument();
        internal void RaiseProgress(long percent, string job) => ActionControl?.RaiseProgress(this, percent, job);
        /// <summary>A referenced file is missing: the handlers may give another name; true when they did.</summary>
        internal bool RaiseNoFileFind(ref string fileName)
        {
            bool success = false;
            ActionControl?.RaiseNoFileFind(this, ref fileName, ref success);
            return success;
        }

        // ---- the control, the actions and the prompts ----

        /// <summary>The drawing control this document belongs to (null for a document without one).</summary>
        public VectorDrawBaseControl ActionControl { get; internal set; }
        /// <summary>The layout the actions work in: the active layout.</summary>
        public vdLayout ActionLayout => ActiveLayOut;
        public ActionGetTranfromSelection.ScaleModeFlag ActionScaleMode { get; set; }

        vdActionUtility actionUtility;
        vdCommandAction commandAction;
        public vdActionUtility ActionUtility => actionUtility ?? (actionUtility = new vdActionUtility(this));
        public vdCommandAction CommandAction => commandAction ?? (commandAction = new vdCommandAction(this));

        readonly Queue<string> posted = new Queue<string>();
        /// <summary>The last point the user gave (user coordinates), for "@dx,dy".</summary>
        internal gPoint LastUserPoint { get; set; }
        string prompt;
        public string ActivePrompt => prompt;
        /// <summary>The text last given to Prompt, as given (the handlers may change what is shown).</summary>
        internal string PromptText { get; private set; }

        /// <summary>Shows a prompt through the control's Prompt event (null clears it).</summary>
        public void Prompt(string text)
        {
            PromptText = text;
            string p = text;
            ActionControl?.RaisePrompt(this, ref p);
            prompt = p;
        }

        /// <summary>A typed answer: goes to the waiting prompt, or waits for the next one. "\u001b" cancels.</summary>
        public void PostCommandActionString(VectorDrawBaseControl control, string text) => posted.Enqueue(text ?? "");
        public void PostCommandActionString(string text) => posted.Enqueue(text ?? "");

        /// <summary>The action that waits for input, or null.</summary>
        internal BaseAction ActiveAction
        {
            get
            {
                vdLayout l = ActiveLayOut;
                return l != null && l.Actions.Count > 0 ? l.Actions.Peek() : null;
            }
        }

        /// <summary>Starts an action: ActionStart (which may refuse it), then it waits on the layout's action stack.</summary>
        public void ActionAdd(BaseAction action)
        {
            if (action == null || action.Started) return;
            action.Started = true;
            action.doc = this;
            if (action.Layout == null) action.Layout = ActiveLayOut;
            bool cancel = false;
            ActionControl?.RaiseActionStart(this, action.ActionName, ref cancel);
            if (cancel) { action.Result = BaseAction.Reply.Cancel; action.Ended = true; return; }
            action.Layout.Actions.Push(action);
        }

        /// <summary>Waits for the action's answer, pumping window messages; posted strings are handed to it in order.</summary>
        internal void RunAction(BaseAction action, bool end = true)
        {
            ActionAdd(action);
            while (!action.IsFinished)
            {
                if (action.Moved)
                {
                    // The job loop event follows the cursor: it is raised once for each move, before
                    // an answer typed after that move.
                    action.Moved = false;
                    bool cancel = false;
                    OnActionJobLoop?.Invoke(this, action, ref cancel);
                    if (cancel) { action.CancelAction(); break; }
                }
                if (posted.Count > 0 && ActiveAction == action) { action.Input(posted.Dequeue()); continue; }
                Application.DoEvents();
                if (!action.IsFinished && posted.Count == 0) Thread.Sleep(5);
            }
            if (end) EndAction(action);
        }

        internal void EndAction(BaseAction action)
        {
            if (action.Ended) return;
            action.Ended = true;
            action.Hide();
            if (action.Result == BaseAction.Reply.Point && action.ResultPoint != null) LastUserPoint = new gPoint(action.ResultPoint);
            vdLayout l = action.Layout;
            if (l != null && l.Actions.Contains(action))
            {
                var keep = new Stack<BaseAction>();
                while (l.Actions.Count > 0) { BaseAction a = l.Actions.Pop(); if (a == action) break; keep.Push(a); }
                while (keep.Count > 0) l.Actions.Push(keep.Pop());
            }
            ActionControl?.RaiseActionEnd(this, action.ActionName);
        }

        /// <summary>
        /// A click on a grip of a selected insert (no command waiting) moves the grip: the action
        /// "CmdMoveGripPoints" waits for its new place, then OnMoveGripPointsAt gets the offset; unless a
        /// handler cancels, the insert moves by it. False when no grip is under the pixel.
        /// </summary>
        internal bool MoveGrip(Point pixel)
        {
            gPoint at = World2ViewMatrix.Transform(PixelToWorld(pixel));
            double tol = GlobalRenderProperties.PickSize * PixelSize;
            foreach (vdFigure f in GetGripSelection())
            {
                var ins = f as VectorDraw.Professional.vdFigures.vdInsert;
                if (ins == null || ins.Deleted || !ins.ShowGrips) continue;
                gPoints grips = ins.GetGripPoints();
                for (int i = 0; i < grips.Count; i++)
                {
                    if (Dist2D(at, World2ViewMatrix.Transform(grips[i])) > tol) continue;
                    var a = new UserAction("CmdMoveGripPoints", grips[i], ActiveLayOut);
                    RunAction(a);
                    if (a.Result == BaseAction.Reply.Point)
                    {
                        gPoint to = User2WorldMatrix.Transform(a.ResultPoint);
                        double dx = to.x - grips[i].x, dy = to.y - grips[i].y, dz = to.z - grips[i].z;
                        if (RaiseMoveGripPointsAt(ins, new Int32Array(new[] { i }), dx, dy, dz)) { var m = new Matrix(); m.TranslateMatrix(dx, dy, dz); ins.Transformby(m); ins.Update(); }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>Draws a figure on the action render: inert here.</summary>
        public void ActionDrawFigure(vdFigure figure) { }

        // ---- display settings (kept, not drawn) ----

        vdRenderGlobalProperties renderProperties;
        public vdRenderGlobalProperties GlobalRenderProperties { get => renderProperties ?? (renderProperties = new vdRenderGlobalProperties()); set => renderProperties = value; }
        public vdRender.Mode RenderMode { get; set; } = vdRender.Mode.Wire2d;
        public vdRender.VdConstPerspectiveMod PerspectiveMod { get; set; }
        public OsnapMode osnapMode { get; set; }
        public bool OsnapModePreserve { get; set; }
        public OsnapTrackFlag OsnapTrack { get; set; }
        public double MouseWheelZoomScale { get; set; } = 1.2;
        public bool DisableRedraw { get; set; }
        public bool EnableToolTips { get; set; } = true;
        public bool EnableAutoGripOn { get; set; }
        public bool ShowUCSAxis { get; set; }
        public PickEntityMode EntitySelectMode { get; set; }
        vdViewCube viewCube;
        public vdViewCube ViewCube => viewCube ?? (viewCube = new vdViewCube());
        vdPalette palette;
        public vdPalette Palette { get => palette ?? (palette = new vdPalette()); set => palette = value; }
        MultiRender render;
        /// <summary>The control's render, kept in step with the view (its pixel mapping is the document's).</summary>
        public vdRender ActiveRender
        {
            get
            {
                if (render == null) render = new MultiRender();
                Size s = ClientSize;
                render.Width = s.Width; render.Height = s.Height;
                render.ViewCenter = ViewCenter; render.ViewSize = ViewSize;
                render.GlobalProperties = GlobalRenderProperties; render.Palette = Palette;
                return render;
            }
        }
        ActionWrapperRender actionRender;
        public ActionWrapperRender ActiveActionRender
        {
            get
            {
                if (actionRender == null) actionRender = new ActionWrapperRender { ControlRender = ActiveRender };
                Size s = ClientSize;
                actionRender.Width = s.Width; actionRender.Height = s.Height;
                actionRender.ViewCenter = ViewCenter; actionRender.ViewSize = ViewSize;
                actionRender.PerspectiveMod = PerspectiveMod;
                actionRender.CurrentMatrix = World2ViewMatrix;
                actionRender.GlobalProperties = GlobalRenderProperties;
                actionRender.MousePixel = cursorPixel;
                return actionRender;
            }
        }

        /// <summary>Redraws the control: it paints a plain background.</summary>
        public void Redraw(bool now) { if (!DisableRedraw) ActionControl?.Invalidate(); }
        public void Invalidate() { if (!DisableRedraw) ActionControl?.Invalidate(); }
        public void Invalidate(Rectangle area) { if (!DisableRedraw) ActionControl?.Invalidate(area); }

        /// <summary>Shows the open-file dialog with the control's filter (GetOpenFileFilterFormat); null when cancelled.</summary>
        public object GetOpenFileNameDlg(int flags, string fileName, int filterIndex)
        {
            string filter = "Drawings (*.vdml;*.vdcl;*.vdf)|*.vdml;*.vdcl;*.vdf|All files (*.*)|*.*";
            ActionControl?.RaiseGetOpenFileFilterFormat(ref filter);
            using (var dlg = new OpenFileDialog { Filter = filter, FileName = fileName ?? "" })
                return dlg.ShowDialog() == DialogResult.OK ? dlg.FileName : null;
        }

        // ---- view state (kept on the active layout) ----

        internal Size ClientSize
        {
            get
            {
                Size s = ActionControl != null ? ActionControl.ClientSize : Size.Empty;
                return s.Width > 0 && s.Height > 0 ? s : new Size(800, 600);
            }
        }
        /// <summary>The middle of the view, in view coordinates.</summary>
        public gPoint ViewCenter { get => ActiveLayOut.ViewCenter; set => ActiveLayOut.ViewCenter = value; }
        /// <summary>The height of the view in drawing units.</summary>
        public double ViewSize { get => ActiveLayOut.ViewSize; set => ActiveLayOut.ViewSize = value; }
        /// <summary>The view's rotation (world to view); the layout's.</summary>
        public new Matrix World2ViewMatrix { get => ActiveLayOut.World2ViewMatrix; set => ActiveLayOut.World2ViewMatrix = value == null ? new Matrix() : new Matrix(value); }
        public Matrix View2WorldMatrix => World2ViewMatrix.GetInvertion();
        /// <summary>View to pixel: the view centre at the middle of the control, ViewSize its height, y down.</summary>
        public Matrix View2PixelMatrix
        {
            get
            {
                Size s = ClientSize;
                double k = s.Height / Math.Max(1e-12, ViewSize);
                gPoint c = ViewCenter;
                var m = new Matrix();
                m.A00 = k; m.A03 = s.Width / 2.0 - c.x * k;
                m.A11 = -k; m.A13 = s.Height / 2.0 + c.y * k;
                return m;
            }
        }
        public Matrix Pixel2ViewMatrix => View2PixelMatrix.GetInvertion();
        public Matrix World2PixelMatrix => View2PixelMatrix * World2ViewMatrix;
        /// <summary>The user coordinate system (UCS) to world.</summary>
        public Matrix User2WorldMatrix { get => new Matrix(ActiveLayOut.UCSMatrix); set => ActiveLayOut.UCSMatrix = value == null ? new Matrix() : new Matrix(value); }
        public Matrix World2UserMatrix => ActiveLayOut.UCSMatrix.GetInvertion();
        /// <summary>"WORLD": the world axes; "VIEW": the view's axes.</summary>
        public void UCS(string name)
        {
            string n = (name ?? "").Trim().ToUpperInvariant();
            if (n == "VIEW") { Matrix m = View2WorldMatrix; m.Offset = new gPoint(); User2WorldMatrix = m; }
            else User2WorldMatrix = new Matrix();
        }

        gPoint cursorWorld;
        /// <summary>The cursor position in user coordinates.</summary>
        public gPoint CCS_CursorPos() => World2UserMatrix.Transform(cursorWorld ?? View2WorldMatrix.Transform(ViewCenter));

        /// <summary>A pixel of the control to world (on the view plane through the view centre).</summary>
        internal gPoint PixelToWorld(Point p)
        {
            gPoint v = Pixel2ViewMatrix.Transform(new gPoint(p.X, p.Y, 0));
            v.z = 0;
            return View2WorldMatrix.Transform(v);
        }
        internal void SetCursor(Point p) { cursorWorld = PixelToWorld(p); cursorPixel = p; }
        Point cursorPixel;
        /// <summary>The size of a pixel in drawing units.</summary>
        internal double PixelSize => ViewSize / ClientSize.Height;

        internal static Matrix ViewMatrixFor(Vector dir)
        {
            var m = new Matrix();
            if (dir != null && dir.Length > 0) m.SetToViewDirection(dir, 0);
            return m;
        }

        readonly Stack<Tuple<gPoint, double, Matrix>> previousViews = new Stack<Tuple<gPoint, double, Matrix>>();
        internal void PushView() => previousViews.Push(Tuple.Create(ViewCenter, ViewSize, new Matrix(World2ViewMatrix)));
        internal bool PopView()
        {
            if (previousViews.Count == 0) return false;
            var v = previousViews.Pop();
            World2ViewMatrix = v.Item3; ViewCenter = v.Item1; ViewSize = v.Item2;
            return true;
        }

        /// <summary>Fits a world box into the view (its projection on the view plane).</summary>
        internal void ZoomToBox(Box world)
        {
            if (world == null || world.IsEmpty) return;
            Matrix w2v = World2ViewMatrix;
            var b = new Box();
            foreach (double x in new[] { world.Min.x, world.Max.x })
                foreach (double y in new[] { world.Min.y, world.Max.y })
                    foreach (double z in new[] { world.Min.z, world.Max.z })
                        b.AddPoint(w2v.Transform(new gPoint(x, y, z)));
            Size s = ClientSize;
            double size = Math.Max(b.Height, b.Width * s.Height / s.Width);
            gPoint c = b.MidPoint;
            c.z = 0;
            ViewCenter = c;
            if (size > 1e-12) ViewSize = size;
        }

        /// <summary>The bounding box of the active layout's visible entities (world), or null.</summary>
        internal Box ExtentsForView()
        {
            Box b = ActiveLayOut.Entities.GetBoundingBox(false, false);
            return b == null || b.IsEmpty ? null : b;
        }

        // ---- picking ----

        /// <summary>The nearest visible entity of the active layout within tol (world units, measured in the view plane).</summary>
        internal vdFigure PickEntity(gPoint world, double tol, bool allowLocked = true)
        {
            Matrix w2v = World2ViewMatrix;
            gPoint pv = w2v.Transform(world);
            vdFigure best = null;
            double bestd = double.MaxValue;
            foreach (vdFigure f in ActiveLayOut.Entities)
            {
                if (f == null || f.Deleted) continue;
                vdLayer layer = f.Layer;
                if (layer != null && (layer.Frozen || !layer.On)) continue;
                if (!allowLocked && layer != null && layer.Lock) continue;
                double d = FigureDistance(f, pv, w2v);
                if (d <= tol && d < bestd) { best = f; bestd = d; }
            }
            return best;
        }

        /// <summary>Distance (in the view plane) from a view point to a figure's outline, or to its box for other figures.</summary>
        internal static double FigureDistance(vdFigure f, gPoint pv, Matrix w2v)
        {
            gPoints pts = null;
            var curve = f as VectorDraw.Professional.vdFigures.vdCurve;
            try { if (curve != null) pts = curve.vdGetCurveSamplePoints(); } catch (Exception) { pts = null; }
            if (pts != null && pts.Count > 0)
            {
                double best = double.MaxValue;
                gPoint prev = null;
                foreach (gPoint p in pts)
                {
                    gPoint q = w2v.Transform(p);
                    best = Math.Min(best, prev == null ? Dist2D(pv, q) : SegDist(pv, prev, q));
                    prev = q;
                }
                return best;
            }
            Box b = f.BoundingBox;
            if (b == null || b.IsEmpty) return double.MaxValue;
            var vb = new Box();
            foreach (double x in new[] { b.Min.x, b.Max.x })
                foreach (double y in new[] { b.Min.y, b.Max.y })
                    foreach (double z in new[] { b.Min.z, b.Max.z })
                        vb.AddPoint(w2v.Transform(new gPoint(x, y, z)));
            double dx = Math.Max(0, Math.Max(vb.Min.x - pv.x, pv.x - vb.Max.x));
            double dy = Math.Max(0, Math.Max(vb.Min.y - pv.y, pv.y - vb.Max.y));
            return Math.Sqrt(dx * dx + dy * dy);
        }
        static double Dist2D(gPoint a, gPoint b) => Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        static double SegDist(gPoint p, gPoint a, gPoint b)
        {
            double dx = b.x - a.x, dy = b.y - a.y, l = dx * dx + dy * dy;
            double t = l <= 0 ? 0 : Math.Max(0, Math.Min(1, ((p.x - a.x) * dx + (p.y - a.y) * dy) / l));
            return Dist2D(p, new gPoint(a.x + t * dx, a.y + t * dy));
        }

        /// <summary>
        /// The object snap for a click (world) on the figures under the cursor, as osnapMode asks and OnFilterOsnap
        /// accepts: the nearest end, middle, crossing, quadrant, insertion or node point near the cursor; else, on a curve under
        /// the cursor, its centre (circles and arcs) or the foot of the perpendicular from the last point given; else
        /// the nearest point on such a curve; else the point itself. Middles, crossings, feet and nearest points are plan geometry.
        /// </summary>
        internal gPoint Snap(gPoint world)
        {
            OsnapMode mode = osnapMode;
            if (mode == OsnapMode.NONE) return world;
            Matrix w2v = World2ViewMatrix;
            gPoint pv = w2v.Transform(world);
            double tol = GlobalRenderProperties.OsnapSize * PixelSize;
            gPoint best = world;
            double bestd = tol;
            int bestRank = 3;
            // Rank 0: a point near the cursor (d its distance); 1: centre or foot, 2: nearest point (d the distance of the curve or segment).
            void Try(gPoint p, OsnapMode m, vdFigure on, int rank = 0, double d = -1)
            {
                if (d < 0) d = Dist2D(pv, w2v.Transform(p));
                if (d > tol || rank > bestRank || rank == bestRank && d > bestd || !RaiseFilterOsnap(new OsnapPoint(p, m, on))) return;
                best = new gPoint(p); bestd = d; bestRank = rank;
            }
            gPoint last = LastUserPoint == null ? null : User2WorldMatrix.Transform(LastUserPoint);
            var curves = new List<vdCurve>();
            foreach (vdFigure f in ActiveLayOut.Entities)
            {
                double fd;
                if (f == null || f.Deleted || (fd = FigureDistance(f, pv, w2v)) > tol) continue;
                foreach (var c in SnapCandidates(f, mode)) Try(c.Item1, c.Item2, f);
                // An insert's attributes snap at their insertion points too.
                if (f is VectorDraw.Professional.vdFigures.vdInsert ins && (mode & OsnapMode.INS) != 0)
                    foreach (VectorDraw.Professional.vdFigures.vdAttrib at in ins.Attributes) if (!at.Deleted) Try(at.InsertionPoint, OsnapMode.INS, at);
                if (!(f is vdCurve curve)) continue;
                if ((mode & OsnapMode.INT) != 0)
                    foreach (vdCurve other in curves) { var x = new gPoints(); curve.IntersectWith(other, VdConstInters.VdIntOnBothOperands, x); foreach (gPoint p in x) Try(p, OsnapMode.INT, curve); }
                curves.Add(curve);
                if ((mode & OsnapMode.CEN) != 0 && curve is vdCircle) Try(curve.Center, OsnapMode.CEN, curve, 1, fd);
                // The points at 0, 90, 180 and 270 degrees of a circle, or those of them on an arc.
                if ((mode & OsnapMode.QUA) != 0 && curve is vdCircle)
                    foreach (Seg s in Segs.Of(curve, false))
                        for (int k = 0; k < 4 && !s.Line; k++)
                        {
                            var q = new gPoint(s.C.x + s.R * Math.Cos(k * Math.PI / 2), s.C.y + s.R * Math.Sin(k * Math.PI / 2), s.C.z);
                            if (s.OnArc(q)) Try(q, OsnapMode.QUA, curve);
                        }
                if ((mode & (OsnapMode.PER | OsnapMode.NEA)) == 0) continue;
                foreach (Seg s in Segs.Of(curve, false))
                {
                    double near = s.Nearest(world, out double sd);
                    if ((mode & OsnapMode.NEA) != 0) Try(s.At(near), OsnapMode.NEA, curve, 2, sd);
                    // The foot inside the segment, or anywhere on a full circle.
                    double t = last == null ? -1 : s.Nearest(last, out double _);
                    if ((mode & OsnapMode.PER) != 0 && (t > 1e-9 && t < 1 - 1e-9 || t >= 0 && Math.Abs(s.Sweep) >= 2 * Math.PI - 1e-9)) Try(s.At(t), OsnapMode.PER, curve, 1, sd);
                }
            }
            return best;
        }

        static IEnumerable<Tuple<gPoint, OsnapMode>> SnapCandidates(vdFigure f, OsnapMode mode)
        {
            var list = new List<Tuple<gPoint, OsnapMode>>();
            var curve = f as VectorDraw.Professional.vdFigures.vdCurve;
            gPoints pts = null;
            try { if (curve != null) pts = curve.vdGetCurveSamplePoints(); } catch (Exception) { }
            if (pts != null && pts.Count > 0 && !(curve is VectorDraw.Professional.vdFigures.vdCircle && !(curve is VectorDraw.Professional.vdFigures.vdArc)))
            {
                var poly = curve as VectorDraw.Professional.vdFigures.vdPolyline;
                IEnumerable<gPoint> ends = poly != null ? (IEnumerable<gPoint>)poly.VertexList : new[] { pts[0], pts[pts.Count - 1] };
                if ((mode & OsnapMode.END) != 0) foreach (gPoint p in ends) list.Add(Tuple.Create(new gPoint(p), OsnapMode.END));
                // The middle of each line or arc segment; of the whole curve for the sampled ones (ellipses, splines).
                if ((mode & OsnapMode.MID) != 0 && (curve is vdEllipse || poly != null && poly.SPlineFlag != VdConstSplineFlag.SFlagNONE)) list.Add(Tuple.Create(new gPoint(pts[pts.Count / 2]), OsnapMode.MID));
                else if ((mode & OsnapMode.MID) != 0) foreach (Seg s in Segs.Of(curve, false)) list.Add(Tuple.Create(s.At(0.5), OsnapMode.MID));
            }
            if (curve == null && (mode & (OsnapMode.INS | OsnapMode.NODE)) != 0 && f.InsertionPoint != null)
                list.Add(Tuple.Create(new gPoint(f.InsertionPoint), (mode & OsnapMode.INS) != 0 ? OsnapMode.INS : OsnapMode.NODE));
            return list;
        }
    }
}
