/*
 * Custom WinForms combo boxes and a toggle button. TextComboBox and ImageComboBox paint their own
 * items. ListComboBox looks up the native drop-down list window, and ListClickComboBox and
 * ColorComboBox subclass that window through NativeWindow to catch mouse messages before the list
 * box acts on them. ColorComboBox places a ToolStrip of color swatches inside that list window and
 * forwards mouse input to it. A clicked swatch's vdColor becomes the combo's Color, and
 * SelectionChangeCommitted is raised. ToolButton is a CheckBox shown as a flat button whose
 * checked state only code changes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using VectorDraw.Professional.vdObjects;
using System.Runtime.InteropServices;

namespace mm
{
    /// <summary>
    /// Paints owner-drawn items as plain text in system colors.
    /// </summary>
    class TextComboBox : ComboBox
    {
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // The highlight is shown only while the list is open, so the closed box draws its item
            // on the window color. When disabled, no background is filled.
            Boolean selected = (e.State.HasFlag(DrawItemState.Selected) && DroppedDown);
            if (Enabled)
                e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Window, e.Bounds);

            // Index is -1 when there is no item to draw, and then only the background is painted.
            if (e.Index > -1)
            {
                Color textcolor = (Enabled ? (selected ? SystemColors.HighlightText : SystemColors.WindowText) : SystemColors.GrayText);
                TextRenderer.DrawText(e.Graphics, Items[e.Index].ToString(), e.Font, new Point(e.Bounds.Left, e.Bounds.Top), textcolor);
            }
        }
    }

    /// <summary>
    /// Owner-drawn combo that draws a 16x16 image from ImageList before each item's text.
    /// </summary>
    class ImageComboBox : ComboBox
    {
        private ImageList imagelist;

        [Description("Images for the items.")]
        public ImageList ImageList
        {
            get
            {
                return imagelist;
            }
            set
            {
                imagelist = value;
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Boolean selected = (e.State.HasFlag(DrawItemState.Selected) && DroppedDown);
            if (Enabled)
                e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Window, e.Bounds);

            if (e.Index > -1)
            {
                // Images are matched to items by position. Items past the end of the image list
                // get text only, still indented by 18 pixels.
                if (imagelist != null && e.Index < imagelist.Images.Count)
                {
                    if( Enabled )
                        e.Graphics.DrawImage(imagelist.Images[e.Index], new Rectangle(e.Bounds.Left, e.Bounds.Top, 16, 16));
                    else
                        ControlPaint.DrawImageDisabled(e.Graphics, imagelist.Images[e.Index], e.Bounds.Left, e.Bounds.Top, Color.Transparent);
                }

                Color textcolor = (Enabled ? (selected ? SystemColors.HighlightText : SystemColors.WindowText) : SystemColors.GrayText);
                // Text starts 18 pixels in: the 16-pixel image plus a 2-pixel gap.
                TextRenderer.DrawText(e.Graphics, Items[e.Index].ToString(), e.Font, new Point(e.Bounds.Left + 18, e.Bounds.Top), textcolor);
            }
        }
    }

    /// <summary>
    /// Base for combos that need the native list box of their drop-down.
    /// </summary>
    class ListComboBox : ComboBox
    {
        /// <summary>
        /// Read through GetComboBoxInfo on every access. It is IntPtr.Zero until the combo's own
        /// handle exists.
        /// </summary>
        public IntPtr ListHandle
        {
            get
            {
                if (!IsHandleCreated) return IntPtr.Zero;
                NativeMethods.STRUCT_COMBOBOXINFO info = new NativeMethods.STRUCT_COMBOBOXINFO();
                // The Win32 call requires cbSize to hold the structure size before it fills the
                // other fields.
                info.cbSize = Marshal.SizeOf(info);
                NativeMethods.GetComboBoxInfo(Handle, out info);
                return info.hwndList;
            }
        }
    }

    class ListClickComboBox : ListComboBox
    {
        /// <summary>
        /// Subclasses the drop-down list box so its mouse messages are seen before the list box
        /// handles them.
        /// </summary>
        private ComboListBox list = new ComboListBox();

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Attached only once the combo handle exists, because ListHandle is zero before that.
            // Combo supplies the drop-down size used for hit tests.
            list.Combo = this;
            list.AssignHandle(ListHandle);
        }

        /// <summary>
        /// Subscriptions go straight to the inner list window, which passes the combo as sender.
        /// </summary>
        public event ListMouseDownHandler ListMouseDown
        {
            add { list.MouseDown += value; }
            remove { list.MouseDown -= value; }
        }

        public delegate void ListMouseDownHandler(object sender, ListMouseDownArgs e);

        // Invalidate
        public void InvalidateItem( Int32 index)
        {
            // Asks the list box for the item's rectangle, written into unmanaged memory. Only that
            // area is then invalidated with erase, so one item repaints instead of the whole list.
            if (IsHandleCreated)
            {
                NativeMethods.RECT r = new NativeMethods.RECT();
                IntPtr rect = Marshal.AllocCoTaskMem(Marshal.SizeOf(r));
                Marshal.StructureToPtr(r, rect, false);
                NativeMethods.SendMessage(list.Handle, NativeMethods.LB_GETITEMRECT, new IntPtr(index), rect);
                NativeMethods.InvalidateRect(list.Handle, rect, true);
                Marshal.FreeCoTaskMem(rect);
            }
        }

        /// <summary>
        /// A left press on the drop-down list, in list-client coordinates. Index is the item under
        /// the point, and setting Cancel keeps the press from reaching the list box.
        /// </summary>
        public class ListMouseDownArgs : MouseEventArgs
        {
            public bool Cancel = false;   // Ohitataanko normaali tapahtuma
            public int Index = -1;        // MouseDown tapahtumaa vastaava indeksi

            public ListMouseDownArgs(int x, int y, int index)
                : base(MouseButtons.Left, 1, x, y, 0)
            {
                Index = index;
            }
        }

        private class ComboListBox : NativeWindow
        {
            private const int WM_NCLBUTTONDBLCLK = 0xA3;

            public ComboBox Combo;

            public event ListMouseDownHandler MouseDown;

            protected override void WndProc(ref Message m)
            {
                // Double-clicks in both the client and non-client area are swallowed, so the list
                // box never acts on them.
                if (m.Msg == WM_NCLBUTTONDBLCLK || m.Msg == NativeMethods.WM_LBUTTONDBLCLK)
                    return;     // Do nothing

                // Paikallinen MouseDown tapahtuma
                if (m.Msg == NativeMethods.WM_LBUTTONDOWN && MouseDown != null)
                {
                    // Paikat
                    Byte[] arr = BitConverter.GetBytes(m.LParam.ToInt32());
                    // lParam packs x in the low 16 bits and y in the high 16 bits. Reading each as
                    // Int16 keeps negative coordinates negative.
                    int x = BitConverter.ToInt16(arr, 0);
                    int y = BitConverter.ToInt16(arr, 2);

                    // Only if in client area
                    if (x > 0 && y > 0 && x < Combo.DropDownWidth && y < Combo.DropDownHeight)
                    {
                        // LB_ITEMFROMPOINT goes straight to the default procedure, bypassing this
                        // WndProc, with the same packed point.
                        Message mm = new Message();
                        mm.HWnd = m.HWnd;
                        mm.Msg = NativeMethods.LB_ITEMFROMPOINT;
                        mm.LParam = m.LParam;
                      
                        DefWndProc(ref mm);     // Indeksi

                        // The low word of the result is the item index. The high word, which flags
                        // a point outside the items, is masked off.
                        int index = mm.Result.ToInt32() & 0xFFFF;
                        ListMouseDownArgs e = new ListMouseDownArgs(x, y, index);
                        MouseDown(Combo, e);
                        // A handler that sets Cancel ends processing here. Otherwise the list box
                        // receives the press as usual.
                        if (e.Cancel) 
                            return;
                    }
                }

                base.WndProc(ref m);
            }
        }
    }

    class ToolButton : CheckBox
    {
        /// <summary>
        /// Styling runs after the base creation step, so it replaces whatever was set on the
        /// control before creation.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            Appearance = Appearance.Button;
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            FlatAppearance.CheckedBackColor = Color.FromArgb(190, 205, 225);
            FlatAppearance.MouseDownBackColor = Color.FromArgb(190, 205, 225);
            FlatAppearance.MouseOverBackColor = Color.FromArgb(205, 220, 240);
            TabStop = false;
            AutoSize = false;
            // With AutoCheck off, a click does not toggle Checked. The owner sets it, so the
            // button mirrors state kept elsewhere.
            AutoCheck = false;
        }
    }


    /// <summary>
    /// Color picker whose drop-down list is covered by a grid of swatch buttons. Initialize must be
    /// called first, because SetDocument and opening the list both use the strip it creates.
    /// </summary>
    class ColorComboBox : ListComboBox
    {
        private ColorComboListBox list;
        private ColorToolStrip popup;
        /// <summary>
        /// Color of the last clicked swatch. The strip's ItemClicked handler writes it, and the
        /// subclassed list reads it when it sees the click.
        /// </summary>
        protected vdColor selectedcolor;
        protected vdColor color = new vdColor(vdColor.ColorType.ByLayer);

        public void Initialize(Boolean layercolor=false)
        {
            popup = new ColorToolStrip(this, layercolor);
            // The list is sized to the strip plus a 2-pixel margin: a 552x253 strip gives a
            // 554x255 list.
            DropDownWidth = popup.Width + 2;
            DropDownHeight = popup.Height + 2;
        }

        public void SetDocument(vdDocument document) 
        {
            popup.SetDocument(document);
        }

        public vdColor Color 
        {
            get { return color; }
            // The box repaints at once. Unlike a choice made in the list, setting the property
            // raises no SelectionChangeCommitted.
            set 
            {
                color = value;
                Invalidate();
                Update();
            }
        }

        protected override void OnDropDown(EventArgs e)
        {
            // The list window is subclassed on the first drop-down only, and ListHandle is read
            // then, once the handle exists.
            if (list == null) {
                list = new ColorComboListBox(this, ListHandle, popup);
            }
            // The strip is reparented into the native list window on every drop-down, so it covers
            // the list's client area.
            NativeMethods.SetParent(popup.Handle, ListHandle);
            base.OnDropDown(e);
            Invalidate(); 
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Rectangle b = e.Bounds;
            if (Enabled )
                e.Graphics.FillRectangle(SystemBrushes.Window, b);

            // Each item draws the current Color, not the item at e.Index, so the box always shows
            // the chosen color.
            PaintColor(e.Graphics, b, color);

            // Color name
            if (color != null) {
                // The label depends on the color kind, checked in order: by layer, by block,
                // foreground, indexed (shown as its index number), and otherwise the custom label.
                String colorname = "Oma";
                if (color.ByLayer)
                    colorname = "Taso";
                else if (color.ByBlock)
                    colorname = "Lohko";
                else if (color.IsForGround)
                    colorname = "M/V";
                else if (color.ByColorIndex)
                    colorname = color.ColorIndex.ToString();
                // Text starts 16 pixels in, after the swatch drawn by PaintColor.
                TextRenderer.DrawText(e.Graphics, colorname, e.Font, new Point(e.Bounds.Left + 16, e.Bounds.Top), SystemColors.WindowText);
            }
        }

        private class ColorComboListBox : NativeWindow
        {
            private ColorComboBox parent;
            private ColorToolStrip popup;

            public ColorComboListBox(ColorComboBox parent, IntPtr handle, ColorToolStrip popup)
            {
                this.parent = parent;
                this.popup = popup;
                AssignHandle(handle);
            }

            protected override void WndProc(ref Message m)
            {
                // The list box processes each message first. Mouse moves are then copied to the
                // strip so its buttons track hovering.
                base.WndProc(ref m);
                if (m.Msg == NativeMethods.WM_MOUSEMOVE)
                {
                    NativeMethods.SendMessage(popup.Handle, m.Msg, m.WParam, m.LParam);
                }
                else if (m.Msg == NativeMethods.WM_LBUTTONDOWN)
                {
                    // Paikat
                    Byte[] arr = BitConverter.GetBytes(m.LParam.ToInt32());
                    // Click point in list-client coordinates, compared directly with the strip's
                    // item bounds.
                    Point point = new Point(BitConverter.ToInt16(arr, 0), BitConverter.ToInt16(arr, 2));

                    Boolean clicked = false;
                    // PerformClick raises the strip's ItemClicked, which stores the swatch's color
                    // in parent.selectedcolor before it is read below. Disabled buttons, such as
                    // by-layer and by-block for layer colors, are skipped.
                    foreach (ToolStripItem item in popup.Items) {
                        if (item.Enabled && item.Bounds.Contains(point)) {
                            (item as ToolStripButton).PerformClick();
                            clicked = true;
                            break;
                        }                            
                    }

                    // SUORITA TOIMENPIDE
                    if (clicked) {
                        Boolean select = true;
                        vdColor ncolor = parent.selectedcolor;
                        // A true-color selection comes from the custom button. The dialog starts
                        // from and writes back into that button's Tag object, so it remembers the
                        // last choice. The combo then gets a new vdColor rather than the button's
                        // object.
                        if (ncolor.IsColorIndexOrTrueColor && !ncolor.ByColorIndex) {
                            select = ColorComboBox.ColorDialog(ref ncolor);
                            if (select)
                                ncolor = new vdColor(ncolor.SystemColor);
                        }
                        // A cancelled dialog leaves the combo's color unchanged and raises no
                        // event.
                        if (select && parent.color != ncolor) {
                            parent.color = ncolor;
                            parent.Update();
                            parent.Invalidate();
                            parent.OnSelectionChangeCommitted(EventArgs.Empty);
                        }
                    }
                    // The list closes after any left press, whether or not it hit a swatch.
                    parent.DroppedDown = false;
                }
            }
        }

        internal class ColorToolStripRenderer : ToolStripProfessionalRenderer
        {
            public ColorToolStripRenderer()
            {
                RoundedEdges = false;
            }

            /// <summary>
            /// Selected, pressed and checked buttons share the highlight fill. All others use the
            /// window color.
            /// </summary>
            protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
            {
                ToolStripButton button = e.Item as ToolStripButton;
                Brush background = SystemBrushes.Window;

                if (button.Selected || button.Pressed || button.Checked)
                    background = SystemBrushes.Highlight;
                e.Graphics.FillRectangle(background, new Rectangle(new Point(0, 0), e.Item.Size));
            }

            protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
            {
                e.Graphics.FillRectangle(SystemBrushes.Window, e.AffectedBounds);
            }

            protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
            {
            }
        }

        private class ColorToolStrip : ToolStrip
        {
            private const int WM_MOUSELEAVE = 0x2A3;

            private ToolStripButton layer;
            private ToolStripButton block;
            private ToolStripButton foreground;
            private ToolStripButton custom;
            private ColorComboBox parent;

            protected vdColor selectedcolor;

            public ColorToolStrip(ColorComboBox parent, Boolean layercolor=false)
            {
                this.parent = parent;
                Dock = DockStyle.None;
                Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
                GripMargin = new Padding(0, 0, 0, 0);
                GripStyle = ToolStripGripStyle.Hidden;
                LayoutStyle = ToolStripLayoutStyle.Flow;
                AutoSize = false;
                // 552x253 is 24 columns by 11 rows of 23-pixel cells. The first row is three
                // 69-pixel buttons plus 15 swatches (207 + 345 = 552), followed by ten rows of 24
                // index swatches.
                Size = new Size(552, 253);
                Padding = new Padding(0);
                Renderer = new ColorToolStripRenderer();

                ItemClicked += ColorStrip_ItemClicked;


                // First row: button 1 is by layer and button 2 is by block, both disabled when
                // picking a layer's own color. Button 9 is foreground, button 18 is a custom RGB
                // color, and the rest are index swatches.
                for (int i = 1; i < 19; i++)
                {
                    ToolStripButton button = new ToolStripButton();
                    button.AutoSize = false;
                    button.AutoToolTip = false;
                    button.Margin = new Padding(0);
                    button.Size = new Size(23, 23);
                    button.Text = null;

                    button.Paint += new PaintEventHandler(ColorButton_Paint);
                    if (i == 1) {
                        button.Image = mm.Properties.Resources.Layers; // Kuva ylimmäiseen oletus
                        button.Tag = new vdColor(vdColor.ColorType.ByLayer);
                        button.Size = new Size(69, 23);
                        button.Text = "Taso";
                        button.Enabled = !layercolor;
                        layer = button;
                    } else if (i == 2) {
                        button.Image = mm.Properties.Resources.InsertBlock; // Kuva toiseen oletus
                        button.Tag = new vdColor(vdColor.ColorType.TYPE_FROMBLOCK);
                        button.Size = new Size(69, 23);
                        button.Text = "Lohko";
                        button.Enabled = !layercolor;
                        block = button;
                    } else if (i == 9) {
                        button.Image = mm.Properties.Resources.Foreground; // Kuva 9:ään oletus
                        button.Tag = new vdColor(vdColor.ColorType.Foreground);
                        foreground = button;
                    } else if (i == 18) {
                        button.Image = mm.Properties.Resources.Rgb; // Kuva 18:aan oletus
                        button.Tag = new vdColor(System.Drawing.Color.Black);
                        button.Size = new Size(69, 23);
                        button.Text = "Oma";
                        custom = button;
                    } else {
                        vdColor color = new vdColor(vdColor.ColorType.Index);
                        // Positions 3 to 8 and 10 to 11 map to i - 3 (0 to 5, 7 and 8). Positions
                        // 12 to 17 map to 266 - i (254 down to 249).
                        color.ColorIndex = (Int16)((i > 11) ? (266 - i) : (i - 3));
                        button.Tag = color;
                        button.Name = "Color" + color.ColorIndex.ToString();
                    }
                    Items.Add(button);
                }


                // Each base offset yields one row of 24 swatches with indices j + colibase for j =
                // 10 to 240. For example, base 7 gives 17, 27, ..., 247, and base -1 gives 9, 19,
                // ..., 239.
                foreach (int colibase in new int[] { 7, 5, 3, 1, -1, 0, 2, 4, 6, 8 } )
                {
                    for (int j = 10; j < 250; j += 10)
                    {
                        ToolStripButton button = new ToolStripButton();
                        button.AutoSize = false;
                        button.AutoToolTip = false;
                        button.Margin = new Padding(0);
                        button.Size = new Size(23, 23);
                        button.Text = null;
                        button.Paint += new PaintEventHandler(ColorButton_Paint);

                        vdColor color = new vdColor(vdColor.ColorType.Index);
                        color.ColorIndex = (Int16)((j + colibase));
                        button.Tag = color;
                        button.Name = "Color" + color.ColorIndex.ToString();
                        Items.Add(button);
                    }
                }
            }

            public void SetDocument(vdDocument document) 
            {
                // Every item's color is tied to the document. Each item is cast as a button whose
                // Tag is a vdColor, which holds for the items built in the constructor.
                foreach( ToolStripItem item in Items )
                {
                    vdColor color = (item as ToolStripButton).Tag as vdColor;
                    color.SetUnRegisterDocument(document);
                }
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    foreach (ToolStripItem item in Items)
                        item.Dispose();
                }
                base.Dispose(disposing);
            }

            protected override void WndProc(ref Message m)
            {
                // Mouse-leave messages are dropped, so they cannot reset the hover state produced
                // by the forwarded mouse moves.
                if (m.Msg == WM_MOUSELEAVE)
                    return;     // Ignore mouse leave
                base.WndProc(ref m);
            }

            private void ColorButton_Paint(object sender, PaintEventArgs e)
            {
                // The four labeled buttons keep the default image and text painting. Every other
                // button gets its swatch drawn over it.
                if (sender == layer || sender == block || sender == foreground || sender == custom)
                    return;

                ToolStripButton button = sender as ToolStripButton;
                PaintColor(e.Graphics, new Rectangle(0, 0, button.Bounds.Width, button.Bounds.Height), button.Tag as vdColor);

            }

            private void ColorStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
            {
                // Stores the Tag object itself, so later changes to it, as the color dialog makes,
                // affect the button too.
                parent.selectedcolor = e.ClickedItem.Tag as vdColor;
            }
        }

        /// <summary>
        /// Displays a color dialog.
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static Boolean ColorDialog(ref vdColor color)
        {
            // Opens the full dialog at the color's current value. On OK it switches the color to
            // true color in place and returns true. On cancel it leaves the color unchanged and
            // returns false.
            Boolean returnvalue = false;

            System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog();
            dialog.Color = color.SystemColor;
            dialog.AnyColor = true;
            dialog.FullOpen = true;
            dialog.AllowFullOpen = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                color.ByColorIndex = false;
                color.SystemColor = dialog.Color;
                returnvalue = true;
            }
            dialog.Dispose();

            return returnvalue;
        }

        public static void PaintColor(Graphics graphics, Rectangle bounds, vdColor color)
        {
            if (color != null) {
                // Offsets that center a 16-pixel square, with x capped at y - 1 so a wide box
                // keeps the swatch at its left. For 23x23 both are 3. For 100x17, y is 0 and x
                // drops from 42 to -1.
                int y = (bounds.Height - 16) / 2;
                int x = (bounds.Width - 16) / 2;
                if (x > y)
                    x = y - 1;
                y += bounds.Top;
                x += bounds.Left;

                Image image = null;
                // By-layer, by-block and foreground draw their icon. All other colors draw an
                // 11-pixel fill inside a black frame drawn with a 12-pixel rectangle.
                if (color.ByLayer)
                    image = mm.Properties.Resources.Layers; 
                else if (color.ByBlock)
                    image = mm.Properties.Resources.InsertBlock; 
                else if (color.IsForGround)
                    image = mm.Properties.Resources.Foreground; 
                    
                // Kuvalla kirjoitetaan
                if (image != null) {
                    graphics.DrawImage(image, x, y);                 
                } else {
                    // Piirretään väri ja kehys
                    Brush brush = new SolidBrush(color.SystemColor);
                    graphics.FillRectangle(brush, x+3, y+3, 11, 11);
                    brush.Dispose();
                    Pen pen = new Pen(System.Drawing.Color.Black);
                    graphics.DrawRectangle(pen, x+2, y+2, 12, 12);
                    pen.Dispose();
                }
            }            
        }
    }
}
