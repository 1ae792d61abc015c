// Stand-in for the DotNetBar ribbon UI library (not the real library): colour tables of the renderer, kept as data (nothing is drawn from them), written from the program's calls.
using System.Collections.Generic;
using System.Drawing;

namespace DevComponents.DotNetBar.Rendering
{
    public class LinearGradientColorTable
    {
        public LinearGradientColorTable() { }
        public LinearGradientColorTable(Color start) { Start = start; }
        public LinearGradientColorTable(Color start, Color end) { Start = start; End = end; }
        public LinearGradientColorTable(Color start, Color end, int angle) { Start = start; End = end; GradientAngle = angle; }
        public static LinearGradientColorTable Empty { get { return new LinearGradientColorTable(); } }
        public Color Start { get; set; }
        public Color End { get; set; }
        public int GradientAngle { get; set; } = 90;
        public bool IsEmpty { get { return Start.IsEmpty && End.IsEmpty; } }
    }

    public class Office2007ButtonItemStateColorTable
    {
        public Color Text { get; set; }
        public LinearGradientColorTable Background { get; set; } = new LinearGradientColorTable();
        public LinearGradientColorTable InnerBorder { get; set; } = new LinearGradientColorTable();
        public LinearGradientColorTable OuterBorder { get; set; } = new LinearGradientColorTable();
    }

    public class Office2007ButtonItemColorTable
    {
        public string Name { get; set; } = "";
        public Office2007ButtonItemStateColorTable Default { get; set; } = new Office2007ButtonItemStateColorTable();
        public Office2007ButtonItemStateColorTable MouseOver { get; set; } = new Office2007ButtonItemStateColorTable();
        public Office2007ButtonItemStateColorTable MouseOverSplitInactive { get; set; } = new Office2007ButtonItemStateColorTable();
        public Office2007ButtonItemStateColorTable Pressed { get; set; } = new Office2007ButtonItemStateColorTable();
        public Office2007ButtonItemStateColorTable Checked { get; set; } = new Office2007ButtonItemStateColorTable();
        public Office2007ButtonItemStateColorTable Expanded { get; set; } = new Office2007ButtonItemStateColorTable();
    }

    public class Office2007RibbonTabItemStateColorTable
    {
        public Color Text { get; set; }
        public LinearGradientColorTable Background { get; set; } = new LinearGradientColorTable();
        public LinearGradientColorTable OuterBorder { get; set; } = new LinearGradientColorTable();
    }

    public class Office2007RibbonTabItemColorTable
    {
        public string Name { get; set; } = "";
        public Office2007RibbonTabItemStateColorTable Default { get; set; } = new Office2007RibbonTabItemStateColorTable();
        public Office2007RibbonTabItemStateColorTable MouseOver { get; set; } = new Office2007RibbonTabItemStateColorTable();
        public Office2007RibbonTabItemStateColorTable Selected { get; set; } = new Office2007RibbonTabItemStateColorTable();
        public Office2007RibbonTabItemStateColorTable SelectedMouseOver { get; set; } = new Office2007RibbonTabItemStateColorTable();
    }

    public class Office2007MenuColorTable
    {
        public LinearGradientColorTable Border { get; set; } = new LinearGradientColorTable();
    }

    public class Office2007RibbonColorTable
    {
        public LinearGradientColorTable OuterBorder { get; set; } = new LinearGradientColorTable();
        public LinearGradientColorTable TabsBackground { get; set; } = new LinearGradientColorTable();
        public LinearGradientColorTable PanelTopBackground { get; set; } = new LinearGradientColorTable();
        public LinearGradientColorTable PanelBottomBackground { get; set; } = new LinearGradientColorTable();
    }

    public class Office2007RibbonBarStateColorTable
    {
        public Color TitleText { get; set; }
        public LinearGradientColorTable TopBackground { get; set; } = new LinearGradientColorTable();
        public LinearGradientColorTable BottomBackground { get; set; } = new LinearGradientColorTable();
    }

    public class Office2007RibbonBarColorTable
    {
        public Office2007RibbonBarStateColorTable Default { get; set; } = new Office2007RibbonBarStateColorTable();
        public Office2007RibbonBarStateColorTable MouseOver { get; set; } = new Office2007RibbonBarStateColorTable();
    }

    /// <summary>Colours of one look: button tables (0 menus, 1 blue, 2 buttons, 3 orange) and tab tables.</summary>
    public class Office2007ColorTable
    {
        public Office2007ColorTable()
        {
            foreach (string n in new[] { "Default", "Blue", "Orange", "Magenta" })
            {
                ButtonItemColors.Add(new Office2007ButtonItemColorTable { Name = n });
                RibbonTabItemColors.Add(new Office2007RibbonTabItemColorTable { Name = n });
            }
        }
        public List<Office2007ButtonItemColorTable> ButtonItemColors { get; } = new List<Office2007ButtonItemColorTable>();
        public List<Office2007RibbonTabItemColorTable> RibbonTabItemColors { get; } = new List<Office2007RibbonTabItemColorTable>();
        public Office2007MenuColorTable Menu { get; set; } = new Office2007MenuColorTable();
        public Office2007RibbonColorTable RibbonControl { get; set; } = new Office2007RibbonColorTable();
        public Office2007RibbonBarColorTable RibbonBar { get; set; } = new Office2007RibbonBarColorTable();
    }

    public class BaseRenderer { }

    public class Office2007Renderer : BaseRenderer
    {
        public Office2007ColorTable ColorTable { get; set; } = new Office2007ColorTable();
    }

    public static class GlobalManager
    {
        /// <summary>The renderer shared by all controls; an Office 2007 one.</summary>
        public static BaseRenderer Renderer { get; set; } = new Office2007Renderer();
    }
}
