// Stand-in for the DotNetBar ribbon UI library (not the real library): the items (buttons, labels, containers), written from the program's calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Models ribbon items as components, each shown through a lazily created WinForms control (its
    /// view) that the View getter builds, wires to the item's Click and mouse events and fills
    /// through UpdateView. Property setters call Changed, which refreshes an existing view and asks
    /// the hosting control to lay out again. SubItemsCollection attaches each added item to its
    /// owner, detaches removed ones, and then re-lays out either the owning item or the owning
    /// control. PopupItem shows its visible sub-items as a ContextMenuStrip built by Fill:
    /// containers are flattened, hosted controls are skipped and labels become plain text. A
    /// PopupOpen handler can cancel the open, and closing the menu resets Expanded. ButtonItem
    /// treats a press within 14 pixels of a split button's right edge as the arrow, so that click
    /// only toggles the menu. RibbonTabItem checks itself when clicked and then asks the ribbon to
    /// select it.
    /// </summary>
    public enum eBarType { Toolbar, StatusBar }
    public enum eButtonStyle { Default, TextOnlyAlways, ImageAndText }
    public enum eImagePosition { Left, Right, Top, Bottom }
    public enum eOrientation { Horizontal, Vertical }
    public enum eCornerType { Inherit, Square, Rounded }
    public enum eDotNetBarStyle { OfficeXP, Office2007, Office2010, StyleManagerControlled }
    public enum eStyle { Office2007Blue, Office2007Silver, Office2007Black, Office2010Silver, Office2010Blue }
    public enum eDoubleClickBarBehavior { None }
    public enum eHotTrackingStyle { None, Default }
    public enum eMenuVisibility { VisibleAlways, VisibleIfRecentlyUsed }
    public enum eCircularProgressType { Wedge }

    public class PopupOpenEventArgs : EventArgs { public bool Cancel { get; set; } }
    public delegate void PopupOpenEventHandler(object sender, PopupOpenEventArgs e);

    /// <summary>Look of an element; kept as data only.</summary>
    public class ElementStyle
    {
        public eCornerType CornerType { get; set; }
        public string Class { get; set; } = "";
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public Color TextColor { get; set; }
    }

    /// <summary>Items of a control or of an item; adding or removing re-lays out the owner.</summary>
    public class SubItemsCollection : Collection<BaseItem>
    {
        readonly object owner;
        internal SubItemsCollection(object owner) { this.owner = owner; }
        public BaseItem this[string name] { get { foreach (BaseItem i in this) if (i.Name == name) return i; return null; } }
        public bool Contains(string name) { return this[name] != null; }
        public void AddRange(BaseItem[] items) { foreach (BaseItem i in items) Add(i); }
        protected override void InsertItem(int index, BaseItem item) { base.InsertItem(index, item); item.Attach(owner); Changed(); }
        protected override void SetItem(int index, BaseItem item) { this[index].Detach(); base.SetItem(index, item); item.Attach(owner); Changed(); }
        protected override void RemoveItem(int index) { BaseItem i = this[index]; base.RemoveItem(index); i.Detach(); Changed(); }
        protected override void ClearItems() { var old = new List<BaseItem>(this); base.ClearItems(); foreach (BaseItem i in old) i.Detach(); Changed(); }
        void Changed()
        {
            if (owner is BaseItem) ((BaseItem)owner).OnSubItemsChanged();
            else if (owner is Control) ((Control)owner).PerformLayout();
        }
    }

    /// <summary>
    /// An item is a component, not a control: the control holding it (ribbon bar, bar, ribbon strip)
    /// shows it as a plain WinForms control (its view) and places it by <see cref="m_Rect"/>.
    /// </summary>
    public class BaseItem : Component
    {
        string text = "";
        bool enabled = true, visible = true;
        protected internal Rectangle m_Rect;
        internal Control host, view;
        internal object owner;
        internal bool hiddenByLayout;

        public BaseItem() { SubItems = new SubItemsCollection(this); }

        public string Name { get; set; } = "";
        public string Text { get { return text; } set { text = value ?? ""; Changed(); } }
        public object Tag { get; set; }
        public bool Enabled { get { return enabled; } set { if (enabled != value) { enabled = value; Changed(); } } }
        public bool Visible { get { return visible; } set { if (visible != value) { visible = value; Changed(); } } }
        public bool BeginGroup { get; set; }
        public string Tooltip { get; set; } = "";
        public SubItemsCollection SubItems { get; }
        public BaseItem Parent { get; private set; }
        /// <summary>While set, derived RecalcSize overrides keep the previous size.</summary>
        public bool SuspendLayout { get; set; }
        public Rectangle DisplayRectangle { get { return m_Rect; } }
        internal Rectangle Rect { get { return m_Rect; } set { m_Rect = value; } }
        internal int Width0 { get { return m_Rect.Width; } set { m_Rect.Width = value; } }

        public event EventHandler Click;
        public event EventHandler MouseEnter;
        public event EventHandler MouseLeave;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;

        /// <summary>Computes the item's size into m_Rect from its view.</summary>
        public virtual void RecalcSize()
        {
            Control v = View;
            m_Rect.Size = v == null ? Size.Empty : MeasureView(v);
        }
        public void Refresh() { Changed(); }
        public void RaiseClick() { OnClick(EventArgs.Empty); }
        protected virtual void OnClick(EventArgs e) { Click?.Invoke(this, e); }
        protected virtual void OnMouseUp(MouseEventArgs e) { MouseUp?.Invoke(this, e); }
        internal void OnMenuMouseUp(MouseEventArgs e) { OnMouseUp(e); }

        internal virtual Size MeasureView(Control v) { return v.GetPreferredSize(Size.Empty); }
        internal virtual bool Stretches { get { return false; } }
        internal virtual Control CreateView() { return null; }
        internal virtual void UpdateView() { view.Name = Name; view.Text = Text; view.Enabled = Enabled; }
        internal virtual void OnSubItemsChanged() { Changed(); }
        internal virtual void OnViewClick() { OnClick(EventArgs.Empty); }

        /// <summary>The control that shows the item; made on first layout.</summary>
        internal virtual Control View
        {
            get
            {
                if (view == null && (view = CreateView()) != null)
                {
                    view.Click += (s, e) => OnViewClick();
                    view.MouseDown += (s, e) => MouseDown?.Invoke(this, e);
                    view.MouseUp += (s, e) => OnMouseUp(e);
                    view.MouseEnter += (s, e) => MouseEnter?.Invoke(this, e);
                    view.MouseLeave += (s, e) => MouseLeave?.Invoke(this, e);
                    UpdateView();
                }
                return view;
            }
        }
        protected void Changed()
        {
            if (view != null) UpdateView();
            if (host != null) host.PerformLayout();
        }
        internal virtual void Attach(object owner)
        {
            this.owner = owner;
            Parent = owner as BaseItem;
        }
        internal virtual void Detach()
        {
            Control v = view ?? (this as ControlContainerItem)?.Control;
            if (v != null && host != null && v.Parent == host) host.Controls.Remove(v);
            if (this is ItemContainer) foreach (BaseItem i in SubItems) i.Detach();
            host = null; owner = null; Parent = null;
        }
        internal static Size TextSize(string text, Font font)
        {
            return string.IsNullOrEmpty(text) ? Size.Empty : TextRenderer.MeasureText(text, font);
        }
    }

    public class ImageItem : BaseItem
    {
        Size fixedSize;
        /// <summary>Size used instead of the measured one when not empty.</summary>
        public Size FixedSize { get { return fixedSize; } set { fixedSize = value; Changed(); } }
        internal Size Fixed(Size measured)
        {
            return new Size(fixedSize.Width > 0 ? fixedSize.Width : measured.Width, fixedSize.Height > 0 ? fixedSize.Height : measured.Height);
        }
    }

    /// <summary>An item whose sub-items drop down as a menu.</summary>
    public class PopupItem : ImageItem
    {
        bool expanded;
        ContextMenuStrip popup, last;

        public event PopupOpenEventHandler PopupOpen;
        public event EventHandler PopupClose;
        public event EventHandler ExpandChange;

        /// <summary>True while the sub-items are shown; setting it opens or closes the menu.</summary>
        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (value == expanded) return;
                if (value) { OpenPopup(); return; }
                expanded = false;
                ContextMenuStrip p = popup;
                popup = null;
                if (p != null) { p.Close(); PopupClose?.Invoke(this, EventArgs.Empty); }
                ExpandChange?.Invoke(this, EventArgs.Empty);
            }
        }

        void OpenPopup()
        {
            var e = new PopupOpenEventArgs();
            PopupOpen?.Invoke(this, e);
            if (e.Cancel) return;
            expanded = true;
            ExpandChange?.Invoke(this, EventArgs.Empty);
            if (!expanded || SubItems.Count == 0) return;
            last?.Dispose();
            var menu = last = new ContextMenuStrip();
            Fill(menu.Items, SubItems);
            popup = menu;
            menu.Closed += (s, a) => { if (popup == menu) Expanded = false; };
            Control v = view;
            if (v != null && v.IsHandleCreated && v.Visible) menu.Show(v, new Point(0, v.Height));
            else menu.Show(Cursor.Position);
        }

        /// <summary>Menu entries for the items; containers are flattened, labels become plain text.</summary>
        static void Fill(ToolStripItemCollection dst, IEnumerable<BaseItem> items)
        {
            foreach (BaseItem it in items)
            {
                if (!it.Visible) continue;
                if (it.BeginGroup && dst.Count > 0) dst.Add(new ToolStripSeparator());
                if (it is ItemContainer) { Fill(dst, it.SubItems); continue; }
                if (it is ControlContainerItem) continue;
                Image img = (it as ButtonItem)?.Image ?? (it as LabelItem)?.Image;
                if (it is LabelItem) { dst.Add(new ToolStripLabel(it.Text, img) { Name = it.Name }); continue; }
                var mi = new ToolStripMenuItem(it.Text, img) { Name = it.Name, Enabled = it.Enabled, ToolTipText = it.Tooltip };
                if (it is ButtonItem) mi.Checked = ((ButtonItem)it).Checked;
                if (it.SubItems.Count > 0) Fill(mi.DropDownItems, it.SubItems);
                else
                {
                    BaseItem item = it;
                    mi.MouseUp += (s, e) => item.OnMenuMouseUp(e);
                    mi.Click += (s, e) => item.RaiseClick();
                }
                dst.Add(mi);
            }
        }
    }

    public class ButtonItem : PopupItem
    {
        bool check, split;
        Image image;
        eImagePosition imagePosition;
        Color foreColor;
        bool splitHit;

        public ButtonItem() { }
        public ButtonItem(string name) { Name = name; }
        public ButtonItem(string name, string text) { Name = name; Text = text; }

        public bool Checked { get { return check; } set { if (check != value) { check = value; Changed(); OnCheckedChanged(); } } }
        public Image Image { get { return image; } set { image = value; Changed(); } }
        public eImagePosition ImagePosition { get { return imagePosition; } set { imagePosition = value; Changed(); } }
        /// <summary>A split button runs its command from the main part and drops its menu from the arrow.</summary>
        public bool SplitButton { get { return split; } set { split = value; Changed(); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; Changed(); } }
        public eButtonStyle ButtonStyle { get; set; }
        public bool AutoCheckOnClick { get; set; }
        public bool AutoExpandOnClick { get; set; }
        public Color HotForeColor { get; set; }
        public eHotTrackingStyle HotTrackingStyle { get; set; }
        public int ImagePaddingHorizontal { get; set; }
        public int ImagePaddingVertical { get; set; }
        public int SubItemsExpandWidth { get; set; }
        public bool RibbonWordWrap { get; set; }

        internal virtual void OnCheckedChanged() { }
        protected override void OnClick(EventArgs e)
        {
            if (AutoCheckOnClick) Checked = !Checked;
            base.OnClick(e);
        }
        // A press on a split button's arrow only drops its menu.
        protected override void OnMouseUp(MouseEventArgs e) { if (!splitHit) base.OnMouseUp(e); }
        internal override void OnViewClick()
        {
            if (SubItems.Count > 0 && (!SplitButton || splitHit || AutoExpandOnClick)) Expanded = !Expanded;
            else OnClick(EventArgs.Empty);
            splitHit = false;
        }
        internal override Control CreateView()
        {
            var b = new Button { AutoSize = false, FlatStyle = FlatStyle.Flat, UseMnemonic = true };
            b.FlatAppearance.BorderColor = Color.FromArgb(205, 205, 205);
            b.MouseDown += (s, e) => splitHit = SplitButton && e.X >= b.Width - 14;
            return b;
        }
        string ViewText { get { return SubItems.Count > 0 ? Text + " \u25BE" : Text; } }
        internal override void UpdateView()
        {
            base.UpdateView();
            var b = (Button)view;
            b.Text = ViewText;
            b.Image = image;
            b.TextImageRelation = imagePosition == eImagePosition.Top ? TextImageRelation.ImageAboveText
                : imagePosition == eImagePosition.Bottom ? TextImageRelation.TextAboveImage
                : imagePosition == eImagePosition.Right ? TextImageRelation.TextBeforeImage : TextImageRelation.ImageBeforeText;
            b.BackColor = check ? Color.FromArgb(190, 205, 225) : SystemColors.Control;
            b.ForeColor = foreColor.IsEmpty ? SystemColors.ControlText : foreColor;
        }
        internal override Size MeasureView(Control v)
        {
            Size t = TextSize(ViewText, v.Font), i = image == null ? Size.Empty : image.Size;
            bool vertical = imagePosition == eImagePosition.Top || imagePosition == eImagePosition.Bottom;
            var s = vertical ? new Size(Math.Max(t.Width, i.Width), t.Height + i.Height) : new Size(t.Width + i.Width, Math.Max(t.Height, i.Height));
            return Fixed(new Size(Math.Max(22, s.Width + 12), Math.Max(22, s.Height + 8)));
        }
    }

    public class LabelItem : BaseItem
    {
        Image image;
        Color backColor, foreColor;
        int width, padLeft, padRight, padTop, padBottom;
        bool stretch;

        public Image Image { get { return image; } set { image = value; Changed(); } }
        public Color BackColor { get { return backColor; } set { backColor = value; Changed(); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; Changed(); } }
        /// <summary>Fixed width; 0 sizes the label to its text.</summary>
        public int Width { get { return width > 0 ? width : m_Rect.Width; } set { width = value; Changed(); } }
        public int PaddingLeft { get { return padLeft; } set { padLeft = value; Changed(); } }
        public int PaddingRight { get { return padRight; } set { padRight = value; Changed(); } }
        public int PaddingTop { get { return padTop; } set { padTop = value; Changed(); } }
        public int PaddingBottom { get { return padBottom; } set { padBottom = value; Changed(); } }
        public bool Stretch { get { return stretch; } set { stretch = value; Changed(); } }
        internal override bool Stretches { get { return stretch; } }

        internal override Control CreateView() { return new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft, ImageAlign = ContentAlignment.MiddleLeft }; }
        internal override void UpdateView()
        {
            base.UpdateView();
            var l = (Label)view;
            l.Image = image;
            l.Padding = new Padding(padLeft + (image == null ? 0 : image.Width), padTop, padRight, padBottom);
            l.BackColor = backColor.IsEmpty ? Color.Transparent : backColor;
            l.ForeColor = foreColor.IsEmpty ? SystemColors.ControlText : foreColor;
        }
        internal override Size MeasureView(Control v)
        {
            Size t = TextSize(Text, v.Font), i = image == null ? Size.Empty : image.Size;
            var s = new Size(t.Width + i.Width + padLeft + padRight, Math.Max(t.Height, i.Height) + padTop + padBottom);
            return new Size(width > 0 ? width : s.Width, Math.Max(16, s.Height));
        }
    }

    /// <summary>Groups items in a row or column; it has no control of its own.</summary>
    public class ItemContainer : ImageItem
    {
        eOrientation orientation;
        public eOrientation LayoutOrientation { get { return orientation; } set { orientation = value; Changed(); } }
        public int ItemSpacing { get; set; } = 2;
        public Size MinimumSize { get; set; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ElementStyle TitleStyle { get; } = new ElementStyle();
        internal override void OnSubItemsChanged() { if (host != null) host.PerformLayout(); }
        public override void RecalcSize() { }
    }

    /// <summary>Hosts an ordinary control among the items.</summary>
    public class ControlContainerItem : ImageItem
    {
        Control control;
        bool stretch;
        public ControlContainerItem() { }
        public ControlContainerItem(string name) { Name = name; }
        public Control Control
        {
            get { return control; }
            set
            {
                if (control == value) return;
                if (control != null && host != null && control.Parent == host) host.Controls.Remove(control);
                control = value;
                if (host != null) host.PerformLayout();
            }
        }
        public bool AllowItemResize { get; set; } = true;
        public eMenuVisibility MenuVisibility { get; set; }
        public bool Stretch { get { return stretch; } set { stretch = value; Changed(); } }
        internal override bool Stretches { get { return stretch; } }
        internal override Control View { get { return control; } }
        internal override void UpdateView() { }
        public override void RecalcSize() { m_Rect.Size = control == null ? Size.Empty : Fixed(control.Size); }
    }

    /// <summary>A tab of the ribbon; selecting it shows its panel.</summary>
    public class RibbonTabItem : ButtonItem
    {
        RibbonPanel panel;
        public RibbonPanel Panel { get { return panel; } set { panel = value; Ribbon?.UpdatePanels(); } }
        internal RibbonControl Ribbon { get { return (owner as RibbonStrip)?.Ribbon; } }
        internal override void OnCheckedChanged() { if (Checked) Ribbon?.SelectTab(this); }
        internal override void Attach(object owner) { base.Attach(owner); Ribbon?.UpdatePanels(); }
        protected override void OnClick(EventArgs e)
        {
            Checked = true;
            base.OnClick(e);
        }
        internal override void UpdateView()
        {
            base.UpdateView();
            if (view.Font.Bold != Checked) view.Font = new Font(view.Font, Checked ? FontStyle.Bold : FontStyle.Regular);
        }
    }
}
