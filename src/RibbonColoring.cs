/*
 * Restyles the shared DotNetBar Office 2007 renderer with a flat palette of white, greys and light
 * blues, and adjusts ribbon split buttons so they keep black text and do not hot-track.
 * SetStyleColors edits the color table objects of GlobalManager.Renderer in place, so the change
 * reaches whatever that renderer draws. It must run while that renderer is an Office2007Renderer.
 * PrepareRibbon walks a ribbon's tabs, panels and bars to find split buttons and hooks
 * SplitButtonExpand to them. The two container item classes make a hosted control's own size
 * become the item's layout size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;

namespace mm {
    static class RibbonColoring
    {
        private static Color basic = Color.LightGray;
        private static Color text = Color.Black;
        private static Color group = Color.DarkGray;
        /// <summary>
        /// Assigned to the backgrounds and borders that should get no fill of their own.
        /// </summary>
        private static LinearGradientColorTable none = LinearGradientColorTable.Empty;
        /// <summary>
        /// Each single-color table below gives a flat fill with no gradient; they are shared by
        /// several states, so editing one recolors all of them.
        /// </summary>
        private static LinearGradientColorTable back = new LinearGradientColorTable(Color.White);
        private static LinearGradientColorTable border = new LinearGradientColorTable(Color.FromArgb(128, 128, 128));
        private static LinearGradientColorTable normal = new LinearGradientColorTable(Color.FromArgb(241, 241, 241));
        private static LinearGradientColorTable selected = new LinearGradientColorTable(Color.FromArgb(205, 220, 240));
        private static LinearGradientColorTable pressed = new LinearGradientColorTable(Color.FromArgb(190, 205, 225));
        public static void SetStyleColors()
        {
            // The cast throws InvalidCastException if the global renderer is not an
            // Office2007Renderer.
            DevComponents.DotNetBar.Rendering.Office2007ColorTable t = ((Office2007Renderer)GlobalManager.Renderer).ColorTable;

            // The tab and button color schemes are picked by position in the library's lists; a
            // different index restyles a different scheme entry.
            DevComponents.DotNetBar.Rendering.Office2007RibbonTabItemColorTable tab = t.RibbonTabItemColors[0];
            DevComponents.DotNetBar.Rendering.Office2007ButtonItemColorTable menu = t.ButtonItemColors[0];
            DevComponents.DotNetBar.Rendering.Office2007ButtonItemColorTable button = t.ButtonItemColors[2];

            t.Menu.Border = border;

            t.RibbonControl.OuterBorder = border; 
            t.RibbonControl.TabsBackground = back;
            t.RibbonControl.PanelTopBackground = normal;
            t.RibbonControl.PanelBottomBackground = normal;

            // Default and mouse-over states get the same title color and no backgrounds, so
            // hovering a ribbon group changes nothing visible.
            t.RibbonBar.Default.TitleText = group; 
            t.RibbonBar.Default.TopBackground = none;
            t.RibbonBar.Default.BottomBackground = none;

            t.RibbonBar.MouseOver.TitleText = group;
            t.RibbonBar.MouseOver.TopBackground = none;
            t.RibbonBar.MouseOver.BottomBackground = none;

            // Tab text is black in every state. Unselected tabs use the white strip color as their
            // border so they blend in, and only selected tabs get the grey outline.
            tab.Default.Text = text;
            tab.Default.Background = back;
            tab.Default.OuterBorder = back;
            tab.MouseOver.Text = text;
            tab.MouseOver.Background = normal;
            tab.MouseOver.OuterBorder = back;
            tab.Selected.Text = text;
            tab.Selected.Background = normal;
            tab.Selected.OuterBorder = border;
            tab.SelectedMouseOver.Text = text;
            tab.SelectedMouseOver.Background = normal;
            tab.SelectedMouseOver.OuterBorder = border;

            // Menu entries are transparent at rest, light blue on hover, and a darker blue when
            // pressed, checked or expanded.
            menu.Default.Text = text;
            menu.Default.Background = none;
            menu.Default.InnerBorder = none;
            menu.Default.OuterBorder = none;
            menu.MouseOver.Text = text;
            menu.MouseOver.Background = selected;
            menu.MouseOver.InnerBorder = selected;
            menu.MouseOver.OuterBorder = selected;
            menu.Pressed.Text = text;
            menu.Pressed.Background = pressed;
            menu.Pressed.InnerBorder = pressed;
            menu.Pressed.OuterBorder = pressed;
            menu.Checked.Text = text;
            menu.Checked.Background = pressed;
            menu.Checked.InnerBorder = pressed;
            menu.Checked.OuterBorder = pressed;
            // No Background is assigned for this state, so it keeps whatever the table already
            // held.
            menu.MouseOverSplitInactive.Text = text;
            menu.MouseOverSplitInactive.InnerBorder = normal;
            menu.MouseOverSplitInactive.OuterBorder = selected;
            menu.Expanded.Text = text;
            menu.Expanded.Background = pressed;
            menu.Expanded.InnerBorder = pressed;
            menu.Expanded.OuterBorder = pressed;
        }
        public static void PrepareRibbon(RibbonControl ribbon)
        {
            // Only direct ribbon items, RibbonBars placed directly in a tab panel's Controls, and
            // top-level bar items are visited; nested items are not. Call it once per ribbon,
            // because each call attaches SplitButtonExpand again.
            foreach (BaseItem item in ribbon.Items)
            {
                RibbonTabItem tab = item as RibbonTabItem;
                if (tab != null)
                {
                    foreach (Control control in tab.Panel.Controls)
                    {
                        RibbonBar bar = control as RibbonBar;
                        if (bar != null)
                        {
                            foreach (BaseItem barItem in bar.Items)
                            {
                                ButtonItem split = barItem as ButtonItem;
                                if (split != null && split.SplitButton)
                                {
                                    // Keeps the text black on hover and turns off the hover
                                    // highlight for split buttons.
                                    split.HotForeColor = RibbonColoring.text;
                                    split.HotTrackingStyle = eHotTrackingStyle.None;
                                    split.ExpandChange += RibbonColoring.SplitButtonExpand;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs on every ExpandChange of a split button. A checked button is collapsed again at
        /// once, so it never stays open, and its text color is reset to black after each change.
        /// </summary>
        private static void SplitButtonExpand(object sender, EventArgs e)
        {
            if (((ButtonItem)sender).Checked) ((ButtonItem)sender).Expanded = false;
            ((ButtonItem)sender).ForeColor = RibbonColoring.text;
        }
    }

    public class AdjustedControlContainerItem : ControlContainerItem
    {
        //Ensures that the autosize height becomes the container height
        public override void RecalcSize()
        {
            // While layout is suspended the item keeps its old rectangle.
            if (SuspendLayout) return;
            base.RecalcSize();
            // The base class computes the size first, then the height is replaced by the control's
            // height. For example, a computed 22 with a 40-pixel control gives 40. Without a
            // control the computed height stays.
            if (base.Control != null && m_Rect.Height != base.Control.Height)
                m_Rect.Height = base.Control.Height;
        }
    }
    public class TightAdjustedControlContainerItem : AdjustedControlContainerItem
    {
        //Ensures that the autosize width becomes the container width
        public override void RecalcSize()
        {
            if (SuspendLayout) return;
            // The base call has already matched the height, so after this both dimensions follow
            // the hosted control.
            base.RecalcSize();
            if (base.Control != null && m_Rect.Width != base.Control.Width)
                m_Rect.Width = base.Control.Width;
        }
    }
}
