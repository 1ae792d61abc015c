// Stand-in for VectorDraw Professional (not the real library): the drawing control, a plain WinForms control that passes mouse and keys to the waiting action, written from the program's calls.
using System;
using System.Drawing;
using System.Windows.Forms;
using VectorDraw.Actions;
using VectorDraw.Geometry;
using VectorDraw.Professional.Actions;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;

namespace VectorDraw.Professional.Control
{
    public delegate void ActionStartEventHandler(object sender, string actionName, ref bool cancel);
    public delegate void ActionEndEventHandler(object sender, string actionName);
    public delegate void ActionDrawEventHandler(object sender, object action, bool isHideMode, ref bool cancel);
    public delegate void vdMouseEventHandler(MouseEventArgs e, ref bool cancel);
    public delegate void KeyDownEventHandler(KeyEventArgs e, ref bool cancel);
    public delegate void KeyPressEventHandler(KeyPressEventArgs e, ref bool cancel);
    public delegate void AfterOpenDocumentEventHandler(object sender);
    public delegate void AfterAddItemEventHandler(object obj);
    public delegate void AfterModifyObjectEventHandler(object sender, string propertyname);
    public delegate void DrawOverAllEventHandler(object sender, vdRender render, ref bool cancel);
    public delegate void GripSelectionModifiedEventHandler(object sender, vdLayout layout, vdSelection gripSelection);
    public delegate void FilterActionPointEventHandler(object sender, object action, ref gPoint pt);
    public delegate void PromptEventHandler(object sender, ref string prompt);
    public delegate void ProgressEventHandler(object sender, long percent, string jobDescription);
    public delegate void NoFileFindEventHandler(object sender, ref string fileName, ref bool success);
    public delegate void GetOpenFileFilterFormatEventHandler(ref string openFilter);

    /// <summary>Touch input settings (kept only).</summary>
    public class TouchGestureSettings { public TouchGestureActions Actions { get; set; } = TouchGestureActions.Pan | TouchGestureActions.Zoom; }
    public class InputDeviceManager { public TouchGestureSettings TouchGesture { get; } = new TouchGestureSettings(); }

    /// <summary>
    /// The drawing control: paints a plain background (rendering is inert). A left click gives the waiting
    /// action a point (pixel to world through the current view, with object snap), a right click answers
    /// Enter, Escape cancels, mouse moves update the action's position.
    /// </summary>
    public class VectorDrawBaseControl : UserControl
    {
        vdDocument document;

        public VectorDrawBaseControl()
        {
            SetStyle(ControlStyles.Selectable, true);
            BackColor = Color.White;
        }

        public event ActionStartEventHandler ActionStart;
        public event ActionEndEventHandler ActionEnd;
        public event ActionDrawEventHandler ActionDraw;
        public event vdMouseEventHandler vdMouseDown;
        public event vdMouseEventHandler vdMouseUp;
        public event vdMouseEventHandler vdMouseDoubleClick;
        public event KeyDownEventHandler vdKeyDown;
        public event KeyPressEventHandler vdKeyPress;
        public event AfterOpenDocumentEventHandler AfterOpenDocument;
        public event AfterAddItemEventHandler AfterAddItem;
        public event AfterModifyObjectEventHandler AfterModifyObject;
        public event DrawOverAllEventHandler DrawOverAll;
        public event GripSelectionModifiedEventHandler GripSelectionModified;
        public event FilterActionPointEventHandler FilterActionPoint;
        public event PromptEventHandler Prompt;
        public event ProgressEventHandler Progress;
        public event NoFileFindEventHandler NoFileFind;
        public event GetOpenFileFilterFormatEventHandler GetOpenFileFilterFormat;

        /// <summary>The control's document (made on first use).</summary>
        public vdDocument ActiveDocument
        {
            get { EnsureDocument(); return document; }
            set { document = value; if (value != null) value.ActionControl = this; }
        }
        public VectorDrawBaseControl BaseControl => this;
        public void EnsureDocument() { if (document == null) ActiveDocument = new vdDocument(); }
        public bool DisableVdrawDxf { get; set; }
        public bool EnableAutoGripOn { get => ActiveDocument.EnableAutoGripOn; set => ActiveDocument.EnableAutoGripOn = value; }
        public InputDeviceManager inputDeviceManager { get; } = new InputDeviceManager();

        // ---- raising (used by the document) ----
        internal void RaiseActionStart(object sender, string name, ref bool cancel) => ActionStart?.Invoke(sender, name, ref cancel);
        internal void RaiseActionEnd(object sender, string name) => ActionEnd?.Invoke(sender, name);
        internal bool RaiseActionDraw(object action, bool hide) { bool cancel = false; ActionDraw?.Invoke(this, action, hide, ref cancel); return !cancel; }
        internal void RaisePrompt(object sender, ref string prompt) => Prompt?.Invoke(sender, ref prompt);
        internal void RaiseProgress(object sender, long percent, string job) => Progress?.Invoke(sender, percent, job);
        internal void RaiseAfterAddItem(object item) => AfterAddItem?.Invoke(item);
        internal void RaiseAfterModifyObject(object sender, string name) => AfterModifyObject?.Invoke(sender, name);
        internal void RaiseAfterOpenDocument() => AfterOpenDocument?.Invoke(this);
        internal void RaiseGripSelectionModified(vdLayout layout, vdSelection sel) => GripSelectionModified?.Invoke(this, layout, sel);
        internal void RaiseNoFileFind(object sender, ref string file, ref bool success) => NoFileFind?.Invoke(sender, ref file, ref success);
        internal void RaiseGetOpenFileFilterFormat(ref string filter) => GetOpenFileFilterFormat?.Invoke(ref filter);
        internal bool RaiseDrawOverAll(vdRender render) { bool cancel = false; DrawOverAll?.Invoke(this, render, ref cancel); return !cancel; }

        BaseAction Waiting => document?.ActiveAction;

        /// <summary>A pixel to the user coordinates of the waiting action (snapped, then FilterActionPoint).</summary>
        gPoint UserPoint(BaseAction a, Point pixel, bool snap)
        {
            gPoint w = document.PixelToWorld(pixel);
            if (snap) w = document.Snap(w);
            FilterActionPoint?.Invoke(this, a, ref w);
            return document.World2UserMatrix.Transform(w);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (document != null)
            {
                document.SetCursor(e.Location);
                BaseAction a = Waiting;
                if (a != null && !a.IsFinished) a.MoveTo(UserPoint(a, e.Location, false), e.Location);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
            bool cancel = false;
            vdMouseDown?.Invoke(e, ref cancel);
            BaseAction a = Waiting;
            if (!cancel && a == null && document != null && e.Button == MouseButtons.Left && !document.MoveGrip(e.Location))
            {
                // No command waits: a click toggles the figure under the cursor in the grip selection and shows or hides its grips.
                vdSelection grips = document.GetGripSelection();
                vdFigure f = document.ActiveLayOut.GetEntityFromPoint(e.Location, 4, true);
                if (f == null) { grips.ShowGrips(false); grips.RemoveAll(); }
                else if (grips.IndexOf(f) >= 0) { f.ShowGrips = false; grips.RemoveItem(f); }
                else { grips.AddItem(f, true); f.ShowGrips = true; }
                RaiseGripSelectionModified(document.ActiveLayOut, grips);
            }
            if (cancel || a == null || a.IsFinished) return;
            if (e.Button == MouseButtons.Left) a.Click(UserPoint(a, e.Location, true), e.Location);
            else if (e.Button == MouseButtons.Right) a.KeyDown(new KeyEventArgs(Keys.Return));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            bool cancel = false;
            vdMouseUp?.Invoke(e, ref cancel);
            BaseAction a = Waiting;
            if (!cancel && a != null) a.Release(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            bool cancel = false;
            vdMouseDoubleClick?.Invoke(e, ref cancel);
        }

        /// <summary>The wheel zooms about the cursor by MouseWheelZoomScale.</summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (document == null || e.Delta == 0) return;
            vdDocument d = document;
            double k = d.MouseWheelZoomScale > 0 ? d.MouseWheelZoomScale : 1.2;
            if (e.Delta < 0) k = 1 / k;
            gPoint at = d.Pixel2ViewMatrix.Transform(new gPoint(e.X, e.Y, 0));
            gPoint c = d.ViewCenter;
            d.ViewSize = d.ViewSize / k;
            d.ViewCenter = new gPoint(at.x + (c.x - at.x) / k, at.y + (c.y - at.y) / k, c.z);
            Invalidate();
        }

        protected override bool IsInputKey(Keys keyData) => true;

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            bool cancel = false;
            vdKeyDown?.Invoke(e, ref cancel);
            if (cancel) { e.Handled = true; return; }
            BaseAction a = Waiting;
            // Only Escape and Return are passed to the waiting action in this stub, so typed text
            // never reaches it, unlike the library, whose actions also accept typed input such as
            // coordinates.
            if (a != null && (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Return)) { a.KeyDown(e); e.Handled = true; }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            bool cancel = false;
            vdKeyPress?.Invoke(e, ref cancel);
            if (cancel) e.Handled = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Color back = document != null ? document.Palette.Background : BackColor;
            e.Graphics.Clear(back);
        }

        protected override void OnPaintBackground(PaintEventArgs e) { }
    }
}
