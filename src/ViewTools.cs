/*
 * Manages ViewToolButtons drawn on top of a VectorDraw CAD view on a MasterForm. Initialize hooks
 * the CAD control's events. Mouse movement picks the hovered button and shows it, mouse-down is
 * cancelled while a button is hovered, and losing focus drops a hover kept by an open menu.
 * Scrolling pans the view directly, and DrawOverAll paints the buttons onto the render surface.
 * Bounds is the union of the button rectangles in CAD client coordinates, and it is the region
 * repainted by Invalidate. Initialize must be called before any of this works; Dispose unhooks the
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Render;

namespace mm {
    class ViewTools : Component
    {
        protected override void Dispose(bool disposing)
        {
            ViewTools.hovered = null;
            if (this.master != null)
            {
                this.master.CAD.MouseMove -= this.CAD_MouseMove;
                this.master.CAD.vdMouseDown -= this.CAD_vdMouseDown;
                this.master.CAD.LostFocus -= this.CAD_LostFocus;
                this.master.CAD.DrawOverAll -= this.CAD_DrawOverAll;
                // Unhooks from the document active now, which may differ from the one hooked in
                // Initialize.
                if (this.master.CAD.ActiveDocument != null)
                    this.master.CAD.ActiveDocument.OnScroll -= this.CAD_OnScroll;
            }
            this.master = null;
            base.Dispose(disposing);
        }
        private MasterForm master;
        private Rectangle bounds;
        public void Initialize(MasterForm masterform)
        {
            // Initialize also expects CAD.ActiveDocument to be set, since it subscribes to its
            // scroll event.
            if (masterform == null) throw (new System.NullReferenceException());
            this.master = masterform;
            this.master.CAD.MouseMove += this.CAD_MouseMove;
            this.master.CAD.vdMouseDown += this.CAD_vdMouseDown;
            this.master.CAD.LostFocus += this.CAD_LostFocus;
            this.master.CAD.DrawOverAll += this.CAD_DrawOverAll;
            this.master.CAD.ActiveDocument.OnScroll += this.CAD_OnScroll;
            this.Invalidate();
        }
        private List<ViewToolButton> tools = new List<ViewToolButton>();
        /// <summary>
        /// When true, Invalidate may repaint. BeginUpdate clears it and EndUpdate sets it again,
        /// then repaints and recomputes Bounds.
        /// </summary>
        private bool updating = true;
        internal static ViewToolButton hovered = null;
        public Rectangle Bounds { get { return this.bounds; } }
        public void BeginUpdate()
        {
            this.updating = false;
        }
        public void EndUpdate()
        {
            this.updating = true;
            this.Invalidate();
            this.Update();
        }
        internal void Invalidate()
        {
            if (!this.updating) return;
            if (this.master == null) return;
            if (this.master.CAD.ActiveDocument != null && this.master.CAD.ActiveDocument.ActiveRender != null)
                this.master.CAD.ActiveDocument.ActiveRender.Invalidate(this.bounds, true);
        }
        internal void Update()
        {
            bool first = true;
            foreach (ViewToolButton tool in this.tools)
            {
                // Button bounds are unioned and then offset by the CAD control's position. For
                // example, a button at (410,20) with the CAD control at (400,10) gives (10,10).
                if (first) this.bounds = tool.Bounds;
                else this.bounds = Rectangle.Union(this.bounds, tool.Bounds);
                first = false;
            }
            if (this.master != null) this.bounds.Offset(-this.master.CAD.Left, -this.master.CAD.Top);
        }
        internal void Add(ViewToolButton tool)
        {
            this.tools.Add(tool);
            this.Update();
        }
        internal void Remove(ViewToolButton tool)
        {
            this.tools.Remove(tool);
            this.Update();
        }
        /// <summary>
        /// Returns the first enabled button whose screen rectangle holds the point, so disabled
        /// buttons never become hovered.
        /// </summary>
        private ViewToolButton Find(Point screenpoint)
        {
            foreach (ViewToolButton tool in this.tools)
            {
                if (tool.RectangleToScreen(tool.ClientRectangle).Contains(screenpoint) && tool.Enabled)
                {
                    return tool;
                }
            }
            return null;
        }
        /// <summary>
        /// Moves the view center by the scroll delta itself and cancels the library's own
        /// scrolling.
        /// </summary>
        private void CAD_OnScroll(object sender, ref double cx, ref double cy, ref bool cancel)
        {
            vdRender render = sender as vdRender;
            this.master.CAD.ActiveDocument.ViewCenter = this.master.CAD.ActiveDocument.ViewCenter + new gPoint(cx, cy);
            render.Invalidate();
            cancel = true;
        }
        private void CAD_DrawOverAll(object sender, vdRender render, ref bool cancel)
        {
            // Unlocks the render, and its OpenGL layer first when present, so GDI Graphics can
            // draw. It relocks in reverse order afterwards. cancel is set in every case.
            if (!(render is VportMultiRender))
            {
                if (render.IsOpenGLRender) render.OpenGLRender.UnlockTovdRender();
                render.UnLock();
                Graphics g = render.graphics;
                foreach (ViewToolButton b in this.tools)
                {
                    Rectangle r = this.master.CAD.RectangleToClient(b.RectangleToScreen(b.ClientRectangle));
                    // Only buttons inside the clip area are drawn. Checked buttons get their
                    // checked back color.
                    if (g.ClipBounds.IntersectsWith(r))
                    {
                        if (b.Checked)
                        {
                            SolidBrush brush = new SolidBrush(b.FlatAppearance.CheckedBackColor);
                            g.FillRectangle(brush, r);
                            brush.Dispose();
                        }
                        // Centers the image with a 1-pixel nudge. For example, a 24-pixel-wide
                        // rectangle and a 16-pixel image give x = left + 5.
                        int x = r.Left + (r.Width - b.Image.Width) / 2 + 1;
                        int y = r.Top + (r.Height - b.Image.Height) / 2 + 1;
                        g.DrawImage(b.Image, x, y, b.Image.Width, b.Image.Height);
                    }
                }
                render.Lock();
                if (render.IsOpenGLRender) render.OpenGLRender.LockTovdRender();
            }
            cancel = true;
        }
        private void CAD_MouseMove(object sender, MouseEventArgs e)
        {
            ViewToolButton found = this.Find(this.master.CAD.PointToScreen(e.Location));
            // When the hover changes, the previous button stays visible only if checked, and the
            // new one is shown.
            if (found != ViewTools.hovered)
            {
                if (ViewTools.hovered != null) ViewTools.hovered.Visible = ViewTools.hovered.Checked;
                ViewTools.hovered = found;
                if (ViewTools.hovered != null) ViewTools.hovered.Visible = true;
            }
        }
        private void CAD_vdMouseDown(MouseEventArgs e, ref bool cancel)
        {
            // Keeps a click on a tool button from also acting on the drawing.
            cancel = ViewTools.hovered != null;
        }
        private void CAD_LostFocus(object sender, EventArgs e)
        {
            // Acts only while a menu is open, dropping the hover and clearing MenuOpened.
            if (ViewTools.hovered != null && ViewToolButton.MenuOpened)
            {
                ViewTools.hovered.Visible = ViewTools.hovered.Checked;
                ViewTools.hovered = null;
                ViewToolButton.MenuOpened = false;
            }            
        }
    }
}
