// Stand-in for VectorDraw Professional (not the real library): small helpers (resources, file names, palette, view cube, pen style, printing, event arguments), written from the program's calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using VectorDraw.Geometry;

namespace VectorDraw.Serialize
{
    public static class Activator
    {
        public static string ResourcesDirectory { get; private set; }
        public static void SetResourcesDirectory(string dir) { ResourcesDirectory = dir; }
    }
}

namespace VectorDraw.Professional.Utilities
{
    /// <summary>File name helpers that accept both separators.</summary>
    public static class vdGlobals
    {
        static int LastSep(string f) => Math.Max(f.LastIndexOf('\\'), f.LastIndexOf('/'));
        public static string GetDirectoryName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) return "";
            int i = LastSep(fileName);
            return i < 0 ? "" : fileName.Substring(0, i);
        }
        public static string GetFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) return "";
            return fileName.Substring(LastSep(fileName) + 1);
        }
        public static string GetFileNameWithoutExtension(string fileName)
        {
            string n = GetFileName(fileName);
            int d = n.LastIndexOf('.');
            return d < 0 ? n : n.Substring(0, d);
        }
    }
}

namespace VectorDraw.Professional.vdEventArgs
{
    public class FilterOsnapEventArgs : EventArgs
    {
        public FilterOsnapEventArgs(OsnapPoint snap) { ObjectSnap = snap; }
        public OsnapPoint ObjectSnap { get; set; }
        public bool Cancel { get; set; }
    }

    public interface IViewCubeClickArgs
    {
        bool Cancel { get; set; }
        Vector PickVector { get; }
    }

    public class ViewCubeClickArgs : EventArgs, IViewCubeClickArgs
    {
        public ViewCubeClickArgs(Vector pick) { PickVector = pick; }
        public bool Cancel { get; set; }
        public Vector PickVector { get; private set; }
    }
}

namespace VectorDraw.Professional.vdObjects
{
    /// <summary>The 256 indexed colours (0 is black; 1..9 the basic colours; 10..249 hue rows; 250..255 greys).</summary>
    public class vdPalette
    {
        readonly List<Color> colors = new List<Color>();
        public vdPalette()
        {
            Color[] basic = { Color.Black, Color.FromArgb(255, 0, 0), Color.FromArgb(255, 255, 0), Color.FromArgb(0, 255, 0), Color.FromArgb(0, 255, 255),
                Color.FromArgb(0, 0, 255), Color.FromArgb(255, 0, 255), Color.FromArgb(255, 255, 255), Color.FromArgb(128, 128, 128), Color.FromArgb(192, 192, 192) };
            colors.AddRange(basic);
            double[] value = { 1.0, 0.8, 0.6, 0.5, 0.3 };
            for (int i = 10; i < 250; i++)
            {
                double h = (i / 10 - 1) * 15.0, v = value[(i % 10) / 2], s = (i % 2 == 0) ? 1.0 : 0.5;
                colors.Add(FromHsv(h, s, v));
            }
            foreach (int g in new[] { 51, 91, 132, 173, 214, 255 }) colors.Add(Color.FromArgb(g, g, g));
        }
        static Color FromHsv(double h, double s, double v)
        {
            double c = v * s, x = c * (1 - Math.Abs(h / 60 % 2 - 1)), m = v - c, r, g, b;
            if (h < 60) { r = c; g = x; b = 0; } else if (h < 120) { r = x; g = c; b = 0; } else if (h < 180) { r = 0; g = c; b = x; }
            else if (h < 240) { r = 0; g = x; b = c; } else if (h < 300) { r = x; g = 0; b = c; } else { r = c; g = 0; b = x; }
            return Color.FromArgb((int)Math.Round((r + m) * 255), (int)Math.Round((g + m) * 255), (int)Math.Round((b + m) * 255));
        }
        public Color Background { get; set; } = Color.White;
        public Color Forground { get; set; } = Color.Black;
        public int Count => colors.Count;
        public vdPaletteColor this[int index] => new vdPaletteColor(colors[index]);
        public Color GetColor(int index) => index == 7 ? Forground : index >= 0 && index < colors.Count ? colors[index] : Forground;
    }

    /// <summary>One entry of a palette.</summary>
    public class vdPaletteColor
    {
        public vdPaletteColor(Color c) { SystemColor = c; }
        public Color SystemColor { get; }
        public Color AsSystemColor() => SystemColor;
    }

    /// <summary>The navigation cube's settings (nothing is shown).</summary>
    public class vdViewCube
    {
        [Flags] public enum ViewCubeDisplayFlags { None = 0, Enable = 1, ShowViewCube = 2, ShowCompass = 4, Position = 8, MouseDown = 16, TopPlanView = 32, FrontPlanView = 64, Desktop = 128, UCSMenu = 256 }
        public enum CubeSize { Smallest, Small, Normal, Large }
        public enum CubeLocationFlag { TopRight, TopLeft, BottomRight, BottomLeft }
        public ViewCubeDisplayFlags Display { get; set; }
        public CubeSize Size { get; set; }
        public CubeLocationFlag Location { get; set; }
        public int Opacity { get; set; } = 100;
    }

    public class vdGdiPenStyle
    {
        public vdGdiPenStyle() { }
        /// <summary>
        /// The dashed and width arguments are ignored in this stub, which keeps only the colour
        /// with the given alpha, unlike the library's pen style, which also applies the dash and
        /// width settings.
        /// </summary>
        public vdGdiPenStyle(Color color, int alpha, bool dashed, int width) { this.color = Color.FromArgb(alpha, color); }
        public Color color { get; set; }
        public object LineType { get; set; }
    }

    /// <summary>Page margins in hundredths of an inch.</summary>
    public class MARGINS
    {
        public int Left, Right, Top, Bottom;
    }

    /// <summary>A print scale Numerator:Denumerator (paper mm : drawing units).</summary>
    public class PrintScaleValue
    {
        public double Numerator { get; set; } = 1.0;
        public double Denumerator { get; set; } = 1.0;
    }

    /// <summary>Print settings of a layout. Printing itself is inert: nothing is sent to a device.</summary>
    public partial class vdPrint : vdPrimary
    {
        public string PrinterName { get; set; } = "";
        public int Copies { get; set; } = 1;
        public bool LandScape { get; set; } = true;
        public bool OutInBlackWhite { get; set; }
        public bool PrintAsAPIWhenPossible { get; set; }
        public MARGINS margins { get; set; } = new MARGINS();
        public PrintScaleValue PrintScale { get; set; } = new PrintScaleValue();
        public Box PrintWindow { get; set; } = new Box(new gPoint(0, 0, 0), new gPoint(297, 210, 0));
        public string PaperName { get; set; } = "A4";
        /// <summary>
        /// Any paper name that does not start with A3 gets A4 dimensions in this stub, unlike the
        /// library, which takes the size from the selected paper.
        /// </summary>
        SizeF PaperMM => PaperName != null && PaperName.StartsWith("A3") ? new SizeF(420, 297) : new SizeF(297, 210);
        SizeF PrintableMM
        {
            get
            {
                SizeF p = PaperMM; if (!LandScape) p = new SizeF(p.Height, p.Width);
                return new SizeF(p.Width - (margins.Left + margins.Right) * 0.254f, p.Height - (margins.Top + margins.Bottom) * 0.254f);
            }
        }
        /// <summary>A print document for the named printer; null when no printer can be reached.</summary>
        public PrintDocument UpdatePrinterFromProperties()
        {
            try
            {
                var d = new PrintDocument();
                if (!string.IsNullOrEmpty(PrinterName)) d.PrinterSettings.PrinterName = PrinterName;
                return d.PrinterSettings.IsValid ? d : null;
            }
            catch (Exception) { return null; }
        }
        public void UpdatePropertiesFromPrinter(PrintDocument doc)
        {
            if (doc == null) return;
            PrinterName = doc.PrinterSettings.PrinterName;
            try { LandScape = doc.DefaultPageSettings.Landscape; PaperName = doc.DefaultPageSettings.PaperSize.PaperName; } catch (Exception) { }
        }
        /// <summary>
        /// The paper list is fixed to these two names in this stub, whatever the printer offers,
        /// unlike the library, which lists the papers of the selected printer.
        /// </summary>
        public IEnumerable<string> GetPapers() => new[] { "A4", "A3" };
        public void SelectPaper(string name) { PaperName = name; }
        public void PrintExtents()
        {
            Box b = Document == null ? null : Document.ExtentsForView();
            if (b != null) PrintWindow = b;
        }
        public void PrintScaleToFit()
        {
            SizeF p = PrintableMM;
            double w = PrintWindow.Max.x - PrintWindow.Min.x, h = PrintWindow.Max.y - PrintWindow.Min.y;
            double s = Math.Max(w / Math.Max(1e-9, p.Width), h / Math.Max(1e-9, p.Height));
            PrintScale.Numerator = 1.0;
            PrintScale.Denumerator = s > 0 ? s : 1.0;
        }
        public void CenterDrawingToPaper()
        {
            SizeF p = PaperMM; if (!LandScape) p = new SizeF(p.Height, p.Width);
            double s = PrintScale.Numerator / PrintScale.Denumerator;
            double w = (PrintWindow.Max.x - PrintWindow.Min.x) * s, h = (PrintWindow.Max.y - PrintWindow.Min.y) * s;
            int mx = (int)Math.Max(0, (p.Width - w) / 2 / 0.254), my = (int)Math.Max(0, (p.Height - h) / 2 / 0.254);
            margins = new MARGINS { Left = mx, Right = mx, Top = my, Bottom = my };
        }
        /// <summary>Printing is inert here: reports success without a device.</summary>
        public bool PrintOut() => true;
        /// <summary>A blank page image of the paper's proportions.</summary>
        public Image DrawToBitmap(float dpi, Rectangle area, bool print)
        {
            SizeF p = PaperMM; if (!LandScape) p = new SizeF(p.Height, p.Width);
            double k = Math.Min(area.Width / p.Width, area.Height / p.Height);
            var bmp = new Bitmap(Math.Max(1, (int)(p.Width * k)), Math.Max(1, (int)(p.Height * k)));
            using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.White);
            return bmp;
        }
    }
}
