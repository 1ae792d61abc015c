/*
 * Paints WinForms tool strips and menus in a flat style: plain white backgrounds, a light blue
 * fill for hovered items, a darker blue for pressed or checked ones, grey text for disabled items,
 * and a thin grey frame drawn only around drop-downs. The renderer creates one pen and four
 * brushes with the instance and uses them on every paint call, so it must stay undisposed while
 * any strip still draws with it. Check marks and the image margin are not drawn.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace mm
{
    internal class FlatRenderer : ToolStripRenderer, IDisposable
    {
         // IDisposable pattern implementation    
        private bool disposed = false;
        /// <summary>
        /// Releases the drawing objects once and suppresses the finalizer, because the resources
        /// are already gone after this call.
        /// </summary>
        public virtual void Dispose()
        {
            // public implementation of Dispose pattern callable by consumers.    
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Disposes the pen and brushes only on the Dispose() path; the disposed flag turns repeat
        /// calls into no-ops, and the Color fields are structs with nothing to release.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed) return;
            if (disposing) {
                if (border != null) border.Dispose();
                if (normal != null) normal.Dispose();
                if (selected != null) selected.Dispose();
                if (pressed != null) pressed.Dispose();
                if (separator != null) separator.Dispose();
            }
            disposed = true;
        }
        /// <summary>
        /// The finalizer path passes false, so the GDI+ wrappers are left to their own finalizers.
        /// </summary>
        ~FlatRenderer() { Dispose(false); } 
        private Color text = Color.FromArgb(0, 0, 0);
        private Color disabled = System.Drawing.Color.FromArgb(128, 128, 128);
        private Pen border = new Pen(Color.FromArgb(128, 128, 128));
        private Brush normal = new SolidBrush(Color.FromArgb(255, 255, 255));
        /// <summary>
        /// Hover colour, used for both buttons and menu items.
        /// </summary>
        private Brush selected = new SolidBrush(Color.FromArgb(205, 220, 240));
        /// <summary>
        /// Used for pressed buttons and for checked buttons and menu items, so it also stands in
        /// for the suppressed check mark.
        /// </summary>
        private Brush pressed = new SolidBrush(Color.FromArgb(190, 205, 225));
        private Brush separator = new SolidBrush(Color.FromArgb(160, 160, 160));

        protected override void OnRenderItemBackground(ToolStripItemRenderEventArgs e) { e.Graphics.FillRectangle(normal, e.Item.Bounds); }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e) {
            // Uses item-local coordinates, one pixel smaller than the item; a 23x22 button fills a
            // 22x21 area from 0,0.
            Rectangle rect = new Rectangle(0, 0, e.Item.Bounds.Width - 1, e.Item.Bounds.Height - 1);
            // Hovering takes precedence, so a checked button shows the pressed colour only while
            // the pointer is elsewhere.
            if (e.Item.Selected) { e.Graphics.FillRectangle(selected, rect); }
            else if (e.Item.Pressed || (e.Item is ToolStripButton) && ((e.Item as ToolStripButton).Checked)) { e.Graphics.FillRectangle(pressed, rect); }
            else e.Graphics.FillRectangle(normal, rect);
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            // Clears the whole item first so that unselected, unchecked items end up plain white.
            e.Graphics.FillRectangle(normal, e.Item.Bounds);
            // Pick the colour
            if (e.Item.Selected) {
                // Inset two pixels on the left and one on the right; a 100-wide item is filled
                // from x=2 across 97 pixels.
                e.Graphics.FillRectangle(selected, new Rectangle(2, 0, e.Item.Width - 3, e.Item.Height));
            }
            else if ((e.Item is ToolStripMenuItem) && ((e.Item as ToolStripMenuItem).Checked)) {
                e.Graphics.FillRectangle(pressed, new Rectangle(2, 0, e.Item.Width - 3, e.Item.Height));
            }
        }

        protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e) {
            // Enabled items draw their image unchanged and skip a null image; disabled items let
            // the base class draw its greyed version.
            if (e.Item.Enabled) { if (e.Image != null) { e.Graphics.DrawImage(e.Image, e.ImageRectangle); } }
            else base.OnRenderItemImage(e);
        }

        /// <summary>
        /// Left empty so no check glyph appears; checked state is shown by the pressed fill
        /// instead.
        /// </summary>
        protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e) { }

        /// <summary>
        /// The colour must be set before the base call, which does the actual text drawing.
        /// </summary>
        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e) { e.TextColor = (e.Item.Enabled) ? text : disabled; base.OnRenderItemText(e); }

        /// <summary>
        /// Empty so that menus get no separate image-margin band.
        /// </summary>
        protected override void OnRenderImageMargin(ToolStripRenderEventArgs e) { }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e) { e.Graphics.FillRectangle(normal, e.ToolStrip.ClientRectangle); }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            // Only drop-downs get a frame; width and height are reduced by one so the one-pixel
            // pen stays inside the control.
            if (e.ToolStrip is ToolStripDropDown) {
                Rectangle bounds = new Rectangle(0, 0, e.ToolStrip.Width - 1, e.ToolStrip.Height - 1);
                e.Graphics.DrawRectangle(border, bounds);
            }
        }

        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            int start = e.ToolStrip.Padding.Left;
            // A one-pixel line at y=3 that begins at the strip's left padding; with padding 2 and
            // an item 100 wide it covers x=2 across 98 pixels.
            Rectangle bounds = new System.Drawing.Rectangle(start, 3, e.Item.Bounds.Width - start, 1);
            e.Graphics.FillRectangle(separator, bounds);
        }
    }
}
