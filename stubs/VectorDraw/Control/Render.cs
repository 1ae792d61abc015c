// Stand-in for VectorDraw Professional (not the real library): render objects, inert (they keep their settings and draw nothing), written from the program's calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdObjects;

namespace VectorDraw.Render
{
    public enum PickEntityMode { Default, ImpliedWindows }

    /// <summary>A render target: keeps its view numbers and state flags; drawing calls do nothing.</summary>
    public class vdRender
    {
        /// <summary>Flat is the ShadeOn style, Rendered the Shade style and Hiderline the plain wire style (the ribbon checks its styles by these names).</summary>
        public enum Mode { Wire2d, Wireframe, Hide, Shade, ShadeOn, Render, DirectX9C, Rendered = Shade, Flat = ShadeOn, Hiderline = Wire2d }
        public enum ColorDisplay { TrueColor, RGBMode }
        public enum PolygonModeEnum { Default, FrontPolygonMode_and_BackPolygonMode_Lines }
        public enum RenderingQualityMode { Low, Medium, High }
        public enum VdConstPerspectiveMod { PerspectOFF = 0, PerspectON = 1 }

        public vdRender() { }
        public Graphics graphics { get; set; }
        public Point UpperLeft { get; set; }
        public int Width { get; set; } = 1;
        public int Height { get; set; } = 1;
        public double ViewSize { get; set; } = 1.0;
        public gPoint ViewCenter { get; set; } = new gPoint();
        public double PixelSize => ViewSize / Math.Max(1, Height);
        public vdPalette Palette { get; set; } = new vdPalette();
        public ColorDisplay ColorPalette { get; set; }
        public PolygonModeEnum PolygonMode { get; set; }
        public vdRenderGlobalProperties GlobalProperties { get; set; } = new vdRenderGlobalProperties();
        public bool IsOpenGLRender => false;
        public OpenGLContext OpenGLRender => null;
        readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();
        bool Flag(string name, bool value) { bool old; if (!flags.TryGetValue(name, out old)) old = true; flags[name] = value; return old; }
        public bool EnableCoordCorrection(bool on) => Flag("coord", on);
        public bool EnableDepthBuffer(bool on) => Flag("depth", on);
        public bool EnableBufferId(bool on) => Flag("id", on);
        public bool EnableLighting(bool on) => Flag("light", on);
        public bool EnableColorBuffer(bool on) => Flag("color", on);
        public bool EnableTexture(bool on) => Flag("texture", on);
        readonly Stack<vdGdiPenStyle> pens = new Stack<vdGdiPenStyle>();
        readonly Stack<Matrix> matrices = new Stack<Matrix>();
        public void PushPenstyle(vdGdiPenStyle pen) => pens.Push(pen);
        public void PopPenstyle() { if (pens.Count > 0) pens.Pop(); }
        public void PushMatrix(Matrix m) => matrices.Push(m);
        public void PushToViewMatrix() => matrices.Push(new Matrix());
        public void PopMatrix() { if (matrices.Count > 0) matrices.Pop(); }
        public void Init() { }
        public void StartDraw(bool clear) { }
        public void EndDraw() { }
        public void Clear(Color color) { }
        public void Lock() { }
        public void UnLock() { }
        public void Invalidate() { }
        public void Invalidate(Rectangle rect, bool now) { }
        /// <summary>
        /// Draws nothing in this stub, and neither does DrawString below, unlike the library's
        /// render, which draws on its target.
        /// </summary>
        public void DrawLine(object sender, gPoint p1, gPoint p2) { }
        public void DrawString(object sender, grTextStyle style, object color, string text, Box box) { }
        /// <summary>View point to pixel: the view centre is the middle of the render area, ViewSize its height.</summary>
        public gPoint View2PixelD(gPoint p)
        {
            double s = Height / ViewSize;
            return new gPoint(Width / 2.0 + (p.x - ViewCenter.x) * s, Height / 2.0 - (p.y - ViewCenter.y) * s, 0);
        }
        public Point View2PixelI(gPoint p) { gPoint d = View2PixelD(p); return new Point((int)Math.Round(d.x), (int)Math.Round(d.y)); }
    }

    /// <summary>The hardware context of a render; there is none here.</summary>
    public class OpenGLContext
    {
        public void Flush(int wait) { }
        public void LockTovdRender() { }
        public void UnlockTovdRender() { }
    }

    public class GDIPlusRender : vdRender
    {
        public GDIPlusRender() { }
        public GDIPlusRender(vdRender from) { }
    }

    /// <summary>The control's render: the render the actions draw on is ActionRender.</summary>
    public class MultiRender : vdRender
    {
        public vdRender ActionRender { get; set; }
        public MultiRender() { ActionRender = this; }
    }

    public class VportMultiRender : MultiRender { }

    /// <summary>The render an action draws on.</summary>
    public class ActionWrapperRender : vdRender
    {
        public vdRender ControlRender { get; set; }
        public Box DrawingExtents { get; set; } = new Box();
        public Matrix CurrentMatrix { get; set; } = new Matrix();
        public RenderBounds ClipBounds { get; set; } = new RenderBounds();
        public VdConstPerspectiveMod PerspectiveMod { get; set; }
        internal Point MousePixel;
        /// <summary>The cursor's last position in pixels of the control.</summary>
        public Point MousePosition() => new Point(MousePixel.X + UpperLeft.X, MousePixel.Y + UpperLeft.Y);
        /// <summary>
        /// Always null here, as is GetNearestPixel3dProjection below, whereas the library projects
        /// the pixel to a 3D point of the drawing.
        /// </summary>
        public gPoint GetPixel3dProjection(Point pixel, int bufferId) => null;
        public gPoint GetNearestPixel3dProjection(Point pixel, int pixelRadius, bool onlyVisible) => null;
    }

    /// <summary>The visible area of a render in view coordinates.</summary>
    public class RenderBounds : Box
    {
        public bool Contains(gPoint p) => PointInBox2D(p);
    }

    /// <summary>Text measuring: a box as wide as the text at unit height.</summary>
    public class grTextStyle
    {
        public Box GetBaseTextBox(string text, object options)
        {
            int n = text == null ? 0 : text.Length;
            // Width is a fixed 0.8 units per character at height 1 in this stub, unlike the
            // library, which measures the text with its font's glyphs; for example, "ABCDE" gives
            // a box from (0,0) to (4,1).
            return new Box(new gPoint(0, 0, 0), new gPoint(n * 0.8, 1.0, 0));
        }
    }

    public class RenderSelect
    {
        public enum SelectingMode { voSelectAll, voSelectVisible }
    }

    /// <summary>The document's display settings; kept, never used to draw.</summary>
    public class vdRenderGlobalProperties
    {
        [Flags] public enum ActionFlags { None = 0, Icons = 1 }
        [Flags] public enum DynamicRotFlags { None = 0, On = 1, FullViewPerspective = 2 }
        [Flags] public enum SelectionPreviewFlags { None = 0, Objects = 1, RenderObjects = 2, Experimental = 4 }
        public enum Wire2dUseFontOutLinesFlag { Never, Always }
        public static double ScaledPixelValue { get; set; } = 1.0;
        public ActionFlags ActionProperties { get; set; }
        public int AxisSize { get; set; } = 12;
        public int CrossSize { get; set; } = 12;
        public string CustomRenderTypeName { get; set; }
        public DynamicRotFlags DynamicRotFlag { get; set; }
        public Color EdgeColor { get; set; } = Color.Black;
        public float EdgePenWidth { get; set; }
        public vdRender.RenderingQualityMode LineDrawQualityMode { get; set; }
        public Size MaxRenderingScreenSize { get; set; }
        public int OpenGlAntializing { get; set; }
        public int OpenGlAntializingWidth { get; set; }
        public double OpenglCoordCorrectionLimit { get; set; }
        public int OsnapSize { get; set; } = 10;
        public int PickSize { get; set; } = 8;
        public vdRender.RenderingQualityMode RenderingQuality { get; set; }
        public Color RubberBandColor { get; set; } = Color.Gray;
        public SelectionPreviewFlags SelectionPreview { get; set; }
        public bool ShowHatches { get; set; } = true;
        public bool ShowQuickText { get; set; }
        public bool StrechText { get; set; }
        public int TimerBreakForDraw { get; set; }
        public Wire2dUseFontOutLinesFlag Wire2dUseFontOutLines { get; set; }
        public void ResetOpenGLContext() { }
    }
}
