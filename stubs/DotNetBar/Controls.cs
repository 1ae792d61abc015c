// Stand-in for the DotNetBar ribbon UI library (not the real library): the controls that show items, written from the program's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>Places items' views in a row (or a container's column) inside the control that holds them.</summary>
    static class ItemLayout
    {
        const int Gap = 2;

        /// <summary>Lays out the items from area's corner; stretching items share the row's spare width. Returns the used size.</summary>
        internal static Size Arrange(Control host, IEnumerable<BaseItem> items, Rectangle area, bool stretch)
        {
            var shown = Measure(host, items);
            if (stretch)
            {
                int total = 0, n = 0;
                foreach (BaseItem it in shown)
                {
                    if (it.Stretches) { it.Width0 = 16; n++; }
                    total += it.Width0 + Gap;
                }
                if (n > 0)
                    foreach (BaseItem it in shown)
                        if (it.Stretches) it.Width0 += Math.Max(0, area.Width - total) / n;
            }
            return Place(host, shown, area.Location, false, Gap);
        }

        static List<BaseItem> Measure(Control host, IEnumerable<BaseItem> items)
        {
            var shown = new List<BaseItem>();
            foreach (BaseItem it in items)
            {
                it.host = host;
                if (!it.Visible) { Hide(it); continue; }
                shown.Add(it);
                var c = it as ItemContainer;
                if (c != null)
                {
                    bool vertical = c.LayoutOrientation == eOrientation.Vertical;
                    int w = 0, h = 0;
                    foreach (BaseItem s in Measure(host, c.SubItems))
                        if (vertical) { w = Math.Max(w, s.Rect.Width); h += s.Rect.Height + c.ItemSpacing; }
                        else { h = Math.Max(h, s.Rect.Height); w += s.Rect.Width + c.ItemSpacing; }
                    if (vertical) h = Math.Max(0, h - c.ItemSpacing); else w = Math.Max(0, w - c.ItemSpacing);
                    c.Rect = new Rectangle(c.Rect.Location, c.Fixed(new Size(Math.Max(w, c.MinimumSize.Width), Math.Max(h, c.MinimumSize.Height))));
                    continue;
                }
                Control v = it.View;
                if (v != null && v.Parent != host) host.Controls.Add(v);
                it.RecalcSize();
            }
            return shown;
        }

        static Size Place(Control host, List<BaseItem> shown, Point at, bool vertical, int gap)
        {
            int x = at.X, y = at.Y, w = 0, h = 0;
            foreach (BaseItem it in shown)
            {
                it.Rect = new Rectangle(new Point(x, y), it.Rect.Size);
                var c = it as ItemContainer;
                if (c != null)
                {
                    var subs = new List<BaseItem>();
                    foreach (BaseItem s in c.SubItems) if (s.Visible) subs.Add(s);
                    Place(host, subs, it.Rect.Location, c.LayoutOrientation == eOrientation.Vertical, c.ItemSpacing);
                }
                else
                {
                    Control v = it.View;
                    if (v != null)
                    {
                        if (v.Bounds != it.Rect) v.Bounds = it.Rect;
                        if (it.hiddenByLayout || it.view != null) v.Visible = true;
                        it.hiddenByLayout = false;
                    }
                }
                if (vertical) { y += it.Rect.Height + gap; w = Math.Max(w, it.Rect.Width); h = y - at.Y; }
                else { x += it.Rect.Width + gap; h = Math.Max(h, it.Rect.Height); w = x - at.X; }
            }
            return vertical ? new Size(w, Math.Max(0, h - gap)) : new Size(Math.Max(0, w - gap), h);
        }

        static void Hide(BaseItem it)
        {
            if (it is ItemContainer) { foreach (BaseItem s in it.SubItems) { s.host = it.host; Hide(s); } return; }
            Control v = it.view ?? (it as ControlContainerItem)?.Control;
            if (v != null && v.Parent == it.host) { v.Visible = false; it.hiddenByLayout = true; }
        }
    }

    /// <summary>A control that shows a row of items.</summary>
    public class ItemControl : Control, ISupportInitialize
    {
        bool arranging;
        internal Size used;

        public ItemControl() { Items = new SubItemsCollection(this); }
        public SubItemsCollection Items { get; }
        public eDotNetBarStyle Style { get; set; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        internal virtual IEnumerable<BaseItem> LaidOutItems { get { return Items; } }
        internal virtual Rectangle ItemArea { get { return ClientRectangle; } }
        internal virtual bool StretchItems { get { return false; } }
        internal virtual void Arranged() { }

        public void BeginInit() { }
        public void EndInit() { PerformLayout(); }
        public void RecalcLayout() { PerformLayout(); }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (arranging) return;
            arranging = true;
            try { used = ItemLayout.Arrange(this, LaidOutItems, ItemArea, StretchItems); Arranged(); }
            finally { arranging = false; }
        }
        protected override void OnVisibleChanged(EventArgs e) { base.OnVisibleChanged(e); if (Visible) PerformLayout(); }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); PerformLayout(); }
    }

    /// <summary>A group of the ribbon: items in a row, its title below them; as wide as its items.</summary>
    public class RibbonBar : ItemControl
    {
        const int Pad = 3;
        public RibbonBar() { Size = new Size(100, 90); }
        /// <summary>
        /// AutoOverflowEnabled is only stored in this stub; items that don't fit are not gathered
        /// behind an overflow button as in DotNetBar, and Arranged just widens the bar to its
        /// items.
        /// </summary>
        public bool AutoOverflowEnabled { get; set; }
        public bool ContainerControlProcessDialogKey { get; set; }
        public bool DragDropSupport { get; set; }
        public bool TitleVisible { get; set; } = true;
        public ElementStyle TitleStyle { get; } = new ElementStyle();
        public ElementStyle TitleStyleMouseOver { get; } = new ElementStyle();
        public ElementStyle BackgroundMouseOverStyle { get; } = new ElementStyle();

        int TitleHeight { get { return TitleVisible ? Font.Height + 4 : 0; } }
        internal override Rectangle ItemArea { get { return new Rectangle(Pad, Pad, Math.Max(0, Width - 2 * Pad), Math.Max(0, Height - 2 * Pad - TitleHeight)); } }

        /// <summary>Height that shows the items and the title.</summary>
        public int GetAutoSizeHeight()
        {
            PerformLayout();
            return used.Height + 2 * Pad + TitleHeight;
        }
        internal override void Arranged()
        {
            int w = Math.Max(used.Width, BaseItem.TextSize(Text, Font).Width) + 2 * Pad;
            if (Dock != DockStyle.Fill && Dock != DockStyle.Top && Dock != DockStyle.Bottom && Width != w) Width = w;
            Invalidate();
        }
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); PerformLayout(); }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (TitleVisible)
                TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(0, Height - TitleHeight, Width, TitleHeight), SystemColors.GrayText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            e.Graphics.DrawLine(SystemPens.ControlDark, Width - 1, Pad, Width - 1, Height - Pad);
        }
    }

    /// <summary>A bar of items in one row (the program's command prompt strip); stretching items fill the spare width.</summary>
    public class Bar : ItemControl
    {
        int padLeft = 1, padTop = 1, padRight = 1, padBottom = 1;
        public Bar() { Size = new Size(200, 26); }
        public int PaddingLeft { get { return padLeft; } set { padLeft = value; PerformLayout(); } }
        public int PaddingTop { get { return padTop; } set { padTop = value; PerformLayout(); } }
        public int PaddingRight { get { return padRight; } set { padRight = value; PerformLayout(); } }
        public int PaddingBottom { get { return padBottom; } set { padBottom = value; PerformLayout(); } }
        public eBarType BarType { get; set; }
        public bool Stretch { get; set; }
        /// <summary>
        /// The docking, floating, auto-hide, maximizing and customizing flags from here down are
        /// only stored in this stub, so the bar never docks, floats or hides itself the way a
        /// DotNetBar Bar can.
        /// </summary>
        public bool CanAutoHide { get; set; }
        public bool CanCustomize { get; set; }
        public bool CanDockBottom { get; set; }
        public bool CanDockLeft { get; set; }
        public bool CanDockRight { get; set; }
        public bool CanDockTab { get; set; }
        public bool CanDockTop { get; set; }
        public bool CanMaximizeFloating { get; set; }
        public bool CanMove { get; set; }
        public bool CanReorderTabs { get; set; }
        public bool CanUndock { get; set; }
        public eDoubleClickBarBehavior DoubleClickBehavior { get; set; }
        public bool HideFloatingInactive { get; set; }
        public bool IsMaximized { get; set; }
        public bool RoundCorners { get; set; }
        public bool SaveLayoutChanges { get; set; }
        internal override Rectangle ItemArea { get { return new Rectangle(padLeft, padTop, Math.Max(0, Width - padLeft - padRight), Math.Max(0, Height - padTop - padBottom)); } }
        internal override bool StretchItems { get { return true; } }
    }

    /// <summary>The ribbon's top row: its quick-access items and its tabs.</summary>
    public class RibbonStrip : ItemControl
    {
        internal RibbonStrip(RibbonControl ribbon)
        {
            Ribbon = ribbon;
            QuickToolbarItems = new SubItemsCollection(this);
            Height = Font.Height + 12;
        }
        internal RibbonControl Ribbon { get; }
        public SubItemsCollection QuickToolbarItems { get; }
        internal override IEnumerable<BaseItem> LaidOutItems
        {
            get { foreach (BaseItem i in QuickToolbarItems) yield return i; foreach (BaseItem i in Items) yield return i; }
        }
        internal override Rectangle ItemArea { get { return new Rectangle(2, 2, Width - 4, Height - 4); } }
    }

    /// <summary>The ribbon: a strip of tabs over the selected tab's panel.</summary>
    public class RibbonControl : ContainerControl
    {
        bool expanded = true, updating;
        int fullHeight;

        public RibbonControl()
        {
            RibbonStrip = new RibbonStrip(this) { Dock = DockStyle.Top };
            Controls.Add(RibbonStrip);
            Size = new Size(400, 120);
        }
        public RibbonStrip RibbonStrip { get; }
        public SubItemsCollection Items { get { return RibbonStrip.Items; } }
        public SubItemsCollection QuickToolbarItems { get { return RibbonStrip.QuickToolbarItems; } }
        public eDotNetBarStyle Style { get; set; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public bool CaptionVisible { get; set; }
        public bool CanCustomize { get; set; }
        public bool AutoExpand { get; set; } = true;
        public event EventHandler ExpandedChanged;

        public RibbonTabItem SelectedRibbonTabItem
        {
            get { foreach (BaseItem i in Items) if (i is RibbonTabItem && ((RibbonTabItem)i).Checked) return (RibbonTabItem)i; return null; }
            set { if (value != null) value.Checked = true; }
        }

        /// <summary>False shows only the strip of tabs.</summary>
        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (expanded == value) return;
                expanded = value;
                if (!value) { fullHeight = Height; Height = RibbonStrip.Height; }
                else if (fullHeight > 0) Height = fullHeight;
                UpdatePanels();
                ExpandedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal void SelectTab(RibbonTabItem tab)
        {
            foreach (BaseItem i in Items)
                if (i != tab && i is RibbonTabItem) ((RibbonTabItem)i).Checked = false;
            UpdatePanels();
        }

        /// <summary>Shows the panel of the checked tab (the first visible tab when none is) and hides the others.</summary>
        internal void UpdatePanels()
        {
            if (updating) return;
            updating = true;
            try
            {
                RibbonTabItem sel = SelectedRibbonTabItem;
                if (sel == null)
                    foreach (BaseItem i in Items)
                        if (i is RibbonTabItem && i.Visible) { sel = (RibbonTabItem)i; sel.Checked = true; break; }
                foreach (BaseItem i in Items)
                {
                    RibbonPanel p = (i as RibbonTabItem)?.Panel;
                    if (p == null) continue;
                    bool show = expanded && i == sel;
                    if (p.Visible != show) p.Visible = show;
                    if (show) foreach (Control c in p.Controls) c.PerformLayout();
                }
            }
            finally { updating = false; }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != RibbonStrip) RibbonStrip.SendToBack();
            UpdatePanels();
        }
        protected override void OnLayout(LayoutEventArgs e)
        {
            UpdatePanels();
            base.OnLayout(e);
        }
    }

    public class PanelControl : ContainerControl
    {
        public ElementStyle Style { get; } = new ElementStyle();
        public ElementStyle StyleMouseDown { get; } = new ElementStyle();
        public ElementStyle StyleMouseOver { get; } = new ElementStyle();
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public Color CanvasColor { get; set; }
    }

    /// <summary>The area under a ribbon tab that holds its ribbon bars.</summary>
    public class RibbonPanel : PanelControl
    {
        public RibbonPanel() { Dock = DockStyle.Fill; }
    }

    /// <summary>Chooses the application's look; the look is not drawn by this stand-in.</summary>
    public class StyleManager : Component
    {
        public StyleManager() { }
        public StyleManager(IContainer container) { container?.Add(this); }
        public eStyle ManagerStyle { get; set; }
        public Color ManagerColorTint { get; set; }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>A round progress indicator: a wedge filled to Value percent, or a turning wedge while IsRunning.</summary>
    public class CircularProgress : Control
    {
        int value, turn;
        bool running;

        public CircularProgress() { DoubleBuffered = true; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public bool FocusCuesEnabled { get; set; }
        public Color PieBorderDark { get; set; }
        public Color PieBorderLight { get; set; }
        public Color SpokeBorderDark { get; set; }
        public Color SpokeBorderLight { get; set; }
        /// <summary>
        /// ProgressBarType and the pie and spoke border colours are ignored in this stub, which
        /// always draws a filled wedge, whereas DotNetBar draws the chosen progress style.
        /// </summary>
        public eCircularProgressType ProgressBarType { get; set; }
        public Color ProgressColor { get; set; } = Color.DarkSlateGray;
        public string ProgressTextFormat { get; set; } = "{0}%";
        public bool ProgressTextVisible { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public int Value { get { return value; } set { this.value = Math.Max(0, Math.Min(100, value)); Invalidate(); } }
        /// <summary>
        /// Setting IsRunning starts no timer in this stub: the turning wedge advances 30 degrees
        /// only on each repaint, so it moves only when something else invalidates the control,
        /// unlike DotNetBar's control, which animates by itself.
        /// </summary>
        public bool IsRunning { get { return running; } set { running = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int d = Math.Min(ClientSize.Width, ClientSize.Height) - 2;
            if (d <= 0) return;
            var r = new Rectangle((ClientSize.Width - d) / 2, (ClientSize.Height - d) / 2, d, d);
            using (var b = new SolidBrush(ProgressColor))
            {
                if (running) { e.Graphics.FillPie(b, r, turn - 90, 45); turn = (turn + 30) % 360; }
                else if (value > 0) e.Graphics.FillPie(b, r, -90, value * 3.6f);
            }
            if (ProgressTextVisible && !running && value > 0 && !string.IsNullOrEmpty(ProgressTextFormat))
                TextRenderer.DrawText(e.Graphics, string.Format(ProgressTextFormat, value), Font, r, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
