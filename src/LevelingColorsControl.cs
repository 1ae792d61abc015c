/*
 * Edits up to five height bands, each with an on/off toggle, a palette colour and a height in
 * metres, plus the millimetre gaps between neighbouring heights. Execute loads a Settings object
 * into the controls and must run first, because every handler reads Master; GetSettings and
 * GetHeightsAndColors read the state back. Value_Validating parses the boxes into the colorheight
 * fields, keeps gaps and heights consistent, checks that active heights strictly descend from slot
 * 0 to slot 4, and raises StateChanged. Height picking is a round trip: PickHeight_Click records a
 * slot and raises HeightPicking, and the host answers through SetHeightWorldPoint.
 * CreateLegendBlock builds a framed colour key block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.CommandActions;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace mm
{
    partial class LevelingColorsControl : UserControl
    {
        // Data

        private MasterForm Master = null;
        private vdDocument doc = null;

        /// <summary>
        /// Parsed heights in metres, one per slot. Slot 0 is meant to be the highest and slot 4 the
        /// lowest; ColoringHeightsOK enforces that order over the active slots. These fields, not
        /// the box texts, are what the gap arithmetic and GetHeightsAndColors use.
        /// </summary>
        private double colorheight0 = 0;
        private double colorheight1 = 0;
        private double colorheight2 = 0;
        private double colorheight3 = 0;
        private double colorheight4 = 0;

        /// <summary>
        /// Backing field for Mode; Height mode allows picking heights from the drawing, Distance
        /// mode does not.
        /// </summary>
        private Modes _mode = Modes.Height;

        /// <summary>
        /// Result of the last ColoringHeightsOK check: true only when at least two slots are active
        /// and their heights strictly descend.
        /// </summary>
        private bool valuesok = false;
        /// <summary>
        /// True when the last validation pass did not cancel for the field it was run for.
        /// </summary>
        private bool _validatingok = false;

        private vdLayer l0 = null;

        /// <summary>
        /// Selects whether the middle column is labelled as height or distance and whether the pick
        /// buttons can be enabled.
        /// </summary>
        public enum Modes { Height = 0, Distance = 1 };

        /// <summary>
        /// Persisted state of the panel. Heights are kept as the displayed text so they round-trip
        /// through Value_Validating; colours are palette indices.
        /// </summary>
        public class Settings
        {
            /// <summary>
            /// 1 means the slot is shown and used; any other value turns it off in Execute.
            /// </summary>
            public int ColorOn0 { get; set; } = 1;
            public int ColorOn1 { get; set; } = 1;
            public int ColorOn2 { get; set; } = 1;
            public int ColorOn3 { get; set; } = 1;
            public int ColorOn4 { get; set; } = 1;

            /// <summary>
            /// Defaults descend from "4" to "0", so a fresh panel passes the ordering check with a
            /// 1000 mm gap between every pair.
            /// </summary>
            public string ColorHeight0 { get; set; } = "4";
            public string ColorHeight1 { get; set; } = "3";
            public string ColorHeight2 { get; set; } = "2";
            public string ColorHeight3 { get; set; } = "1";
            public string ColorHeight4 { get; set; } = "0";

            /// <summary>
            /// Default palette indices 0 to 4, cast to short when turned into vdColor objects.
            /// </summary>
            public int ColorIndex0 { get; set; } = 0;
            public int ColorIndex1 { get; set; } = 1;
            public int ColorIndex2 { get; set; } = 2;
            public int ColorIndex3 { get; set; } = 3;
            public int ColorIndex4 { get; set; } = 4;
        }

        /// <summary>
        /// Raised with "GetHeightWorldPoint" after a pick slot is chosen; the host is expected to
        /// obtain a point and call SetHeightWorldPoint, with null to abandon the pick.
        /// </summary>
        public event Action<string> HeightPicking;

        /// <summary>
        /// Settings passed to Execute; the "Oletus" preset in ColoringSelect reads its colour
        /// indices back from here, so it must not be null when that preset is chosen.
        /// </summary>
        private Settings defaultsettings  = null;

        /// <summary>
        /// Raised with "StateChanged" at the end of every Value_Validating pass so the host can
        /// re-read ValuesOK and ValidatingOK.
        /// </summary>
        public event Action<string> StateChanged;

        /// <summary>
        /// Slot waiting for a picked point, or -1 when no pick is pending. SetHeightWorldPoint
        /// always resets it.
        /// </summary>
        int pickheight = -1;
        /// <summary>
        /// Only builds the designer controls; Execute must be called before the control is used.
        /// </summary>
        public LevelingColorsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the controls from settings and primes every derived value. Order matters: toggles
        /// are set first because Mode and the ordering check read them, heights are parsed before
        /// gaps are computed from them, and the final pass with a null sender validates everything
        /// and raises StateChanged. Always returns true.
        /// </summary>
        public bool Execute(MasterForm master, Settings settings, Modes mode)
        {
            Master = master;

            doc = Master.Document;
            l0 = doc.Layers.FindName("0");

            defaultsettings = settings;

            // Toggle state and its eye icon are set together; the designer default is checked.
            ColoringOn0.Checked = defaultsettings.ColorOn0 == 1;
            ColoringOn0.Image = ColoringOn0.Checked ? Properties.Resources.Visible : Properties.Resources.VisibleNot;

            ColoringOn1.Checked = defaultsettings.ColorOn1 == 1;
            ColoringOn1.Image = ColoringOn1.Checked ? Properties.Resources.Visible : Properties.Resources.VisibleNot;

            ColoringOn2.Checked = defaultsettings.ColorOn2 == 1;
            ColoringOn2.Image = ColoringOn2.Checked ? Properties.Resources.Visible : Properties.Resources.VisibleNot;

            ColoringOn3.Checked = defaultsettings.ColorOn3 == 1;
            ColoringOn3.Image = ColoringOn3.Checked ? Properties.Resources.Visible : Properties.Resources.VisibleNot;

            ColoringOn4.Checked = defaultsettings.ColorOn4 == 1;
            ColoringOn4.Image = ColoringOn4.Checked ? Properties.Resources.Visible : Properties.Resources.VisibleNot;

            // Tag keeps the last accepted text so Escape in Value_KeyDown can restore it.
            // Validating with this box as sender parses the text into colorheight0 and reformats
            // it; a parse failure would leave the field at its previous value.
            ColoringHeight0.Text = defaultsettings.ColorHeight0;
            ColoringHeight0.Tag = ColoringHeight0.Text;
            Value_Validating(ColoringHeight0, new CancelEventArgs());

            ColoringHeight1.Text = defaultsettings.ColorHeight1;
            ColoringHeight1.Tag = ColoringHeight1.Text;
            Value_Validating(ColoringHeight1, new CancelEventArgs());

            ColoringHeight2.Text = defaultsettings.ColorHeight2;
            ColoringHeight2.Tag = ColoringHeight2.Text;
            Value_Validating(ColoringHeight2, new CancelEventArgs());

            ColoringHeight3.Text = defaultsettings.ColorHeight3;
            ColoringHeight3.Tag = ColoringHeight3.Text;
            Value_Validating(ColoringHeight3, new CancelEventArgs());

            ColoringHeight4.Text = defaultsettings.ColorHeight4;
            ColoringHeight4.Tag = ColoringHeight4.Text;
            Value_Validating(ColoringHeight4, new CancelEventArgs());

            // Each gap is the upper height minus the lower one, shown in millimetres. Example:
            // heights 4 and 3 give a gap of 1 m, formatted as millimetres. The fit button for a
            // pair is enabled only when the gap is positive.
            double diff = colorheight0 - colorheight1;
            ColoringDiff01.Text = Utility.NumberFormat(master, diff, Utility.NumberUnit.mm);
            ColoringDiff01.Tag = ColoringDiff01.Text;
            ColoringFit01.Enabled = diff > 0;
            // Only the two middle gap boxes start enabled, the same state ColoringHeight_Enter
            // gives when ColoringHeight2 gains focus; that choice decides which height a gap edit
            // moves.
            ColoringDiff01.Enabled = false;

            diff = colorheight1 - colorheight2;
            ColoringDiff12.Text = Utility.NumberFormat(master, diff, Utility.NumberUnit.mm);
            ColoringDiff12.Tag = ColoringDiff12.Text;
            ColoringFit12.Enabled = diff > 0;
            ColoringDiff12.Enabled = true;

            diff = colorheight2 - colorheight3;
            ColoringDiff23.Text = Utility.NumberFormat(master, diff, Utility.NumberUnit.mm);
            ColoringDiff23.Tag = ColoringDiff23.Text;
            ColoringFit23.Enabled = diff > 0;
            ColoringDiff23.Enabled = true;

            diff = colorheight3 - colorheight4;
            ColoringDiff34.Text = Utility.NumberFormat(master, diff, Utility.NumberUnit.mm);
            ColoringDiff34.Tag = ColoringDiff34.Text;
            ColoringFit34.Enabled = diff > 0;
            ColoringDiff34.Enabled = false;
                  
            // Each colour box is bound to the document before its colour is set, and each colour
            // is an index-type vdColor attached to the document without being registered in it.
            ColoringColor0.Initialize(true);
            ColoringColor0.SetDocument(doc);
            vdColor mc = new vdColor(vdColor.ColorType.Index);
            mc.ColorIndex = (short)defaultsettings.ColorIndex0;
            mc.SetUnRegisterDocument(doc);
            ColoringColor0.Color = mc;

            ColoringColor1.Initialize(true);
            ColoringColor1.SetDocument(doc);
            mc = new vdColor(vdColor.ColorType.Index);
            mc.ColorIndex = (short)defaultsettings.ColorIndex1;
            mc.SetUnRegisterDocument(doc);
            ColoringColor1.Color = mc;

            ColoringColor2.Initialize(true);
            ColoringColor2.SetDocument(doc);
            mc = new vdColor(vdColor.ColorType.Index);
            mc.ColorIndex = (short)defaultsettings.ColorIndex2;
            mc.SetUnRegisterDocument(doc);
            ColoringColor2.Color = mc;

            ColoringColor3.Initialize(true);
            ColoringColor3.SetDocument(doc);
            mc = new vdColor(vdColor.ColorType.Index);
            mc.ColorIndex = (short)defaultsettings.ColorIndex3;
            mc.SetUnRegisterDocument(doc);
            ColoringColor3.Color = mc;

            ColoringColor4.Initialize(true);
            ColoringColor4.SetDocument(doc);
            mc = new vdColor(vdColor.ColorType.Index);
            mc.ColorIndex = (short)defaultsettings.ColorIndex4;
            mc.SetUnRegisterDocument(doc);
            ColoringColor4.Color = mc;

            // Set after the toggles are loaded, because the setter enables pick buttons from their
            // checked state.
            Mode = mode;
            
            ColorPanel.Visible = true;
            // A null sender validates every box without rewriting any text, updates the ordering
            // check and the fit-all button, and raises StateChanged.
            Value_Validating(null, new CancelEventArgs());
            return true;
        }

        /// <summary>
        /// Read by the host to decide whether the active heights form a usable descending sequence.
        /// </summary>
        public bool ValuesOK
        {
            get { return valuesok; }
            private set { valuesok = value; }
        }

        public bool ValidatingOK
        {
            get { return _validatingok; }
            private set { _validatingok = value; }
        }

        /// <summary>
        /// Picking from the drawing only makes sense for heights, so Distance mode disables every
        /// pick button.
        /// </summary>
        private bool AllowHeightPick
        {
            get { return _mode == Modes.Height; }
        }

        /// <summary>
        /// Changing the mode refreshes pick button availability and the column caption; it does not
        /// touch any stored height.
        /// </summary>
        public Modes Mode
        {
            get { return _mode; }
            set
            {
                _mode = value;

                HeightPick0.Enabled = AllowHeightPick && ColoringOn0.Checked;
                HeightPick1.Enabled = AllowHeightPick && ColoringOn1.Checked;
                HeightPick2.Enabled = AllowHeightPick && ColoringOn2.Checked;
                HeightPick3.Enabled = AllowHeightPick && ColoringOn3.Checked;
                HeightPick4.Enabled = AllowHeightPick && ColoringOn4.Checked;

                ColoringHeightLabel.Text = _mode == Modes.Height ? "Korko (m)" : "Etäisyys (m)";
            }
        }

        /// <summary>
        /// Receives the point the host picked after HeightPicking. Only its z value is used: it is
        /// stored in the pending slot's height, the box text and Tag are rewritten, and the one or
        /// two gaps touching that slot are recomputed. A null point, or no pending slot, changes no
        /// height.
        /// </summary>
        public void SetHeightWorldPoint(gPoint pt)
        {
            if (pt != null)
            {
                string elevs = Utility.NumberFormat(Master, pt.z, Utility.NumberUnit.m);
                double diff;
                
                // Example: with heights 4, 3, 2 and a pick of z = 3.5 for slot 1, gap 0–1 becomes
                // 0.5 m and gap 1–2 becomes 1.5 m, both shown in millimetres.
                if(pickheight == 0)
                {
                    ColoringHeight0.Text = elevs;
                    ColoringHeight0.Tag = ColoringHeight0.Text;
                    colorheight0 = pt.z;
                    diff = colorheight0 - colorheight1;
                    ColoringDiff01.Text = Utility.NumberFormat(Master, diff, Utility.NumberUnit.mm);
                    ColoringDiff01.Tag = ColoringDiff01.Text;
                    ColoringFit01.Enabled = diff > 0;
                }
                else if (pickheight == 1)
                {
                    ColoringHeight1.Text = elevs;
                    ColoringHeight1.Tag = ColoringHeight1.Text;
                    colorheight1 = pt.z;
                    diff = colorheight0 - colorheight1;
                    ColoringDiff01.Text = Utility.NumberFormat(Master, diff, Utility.NumberUnit.mm);
                    ColoringDiff01.Tag = ColoringDiff01.Text;
                    ColoringFit01.Enabled = diff > 0;
                    diff = colorheight1 - colorheight2;
                    ColoringDiff12.Text = Utility.NumberFormat(Master, diff, Utility.NumberUnit.mm);
                    ColoringDiff12.Tag = ColoringDiff12.Text;
                    ColoringFit12.Enabled = diff > 0;
                }
                else if (pickheight == 2)
                {
                    ColoringHeight2.Text = elevs;
                    ColoringHeight2.Tag = ColoringHeight2.Text;
                    colorheight2 = pt.z;
                    diff = colorheight1 - colorheight2;
                    ColoringDiff12.Text = Utility.NumberFormat(Master, diff, Utility.NumberUnit.mm);
                    ColoringDiff12.Tag = ColoringDiff12.Text;
                    ColoringFit12.Enabled = diff > 0;
                    diff = colorheight2 - colorheight3;
                    ColoringDiff23.Text = Utility.NumberFormat(Master, diff, Utility.NumberUnit.mm);
                    ColoringDiff23.Tag = ColoringDiff23.Text;
                    ColoringFit23.Enabled = diff > 0;
                }
                else if (pickheight == 3)
                {
                    ColoringHeight3.Text = elevs;
                    ColoringHeight3.Tag = ColoringHeight3.Text;
                    colorheight3 = pt.z;
                    diff = colorheight2 - colorheight3;
                    ColoringDiff23.Text = Utility.NumberFormat(Master, diff, Utility.NumberUnit.mm);
                    ColoringDiff23.Tag = ColoringDiff23.Text;
                    ColoringFit23.Enabled = diff > 0;
                    diff = colorheight3 - colorheight4;
                    ColoringDiff34.Text = Utility.NumberFormat(Master, diff, Utility.NumberUnit.mm);
                    ColoringDiff34.Tag = ColoringDiff34.Text;
                    ColoringFit34.Enabled = diff > 0;
                }
                else if (pickheight == 4)
                {
                    ColoringHeight4.Text = elevs;
                    ColoringHeight4.Tag = ColoringHeight4.Text;
                    colorheight4 = pt.z;
                    diff = colorheight3 - colorheight4;
                    ColoringDiff34.Text = Utility.NumberFormat(Master, diff, Utility.NumberUnit.mm);
                    ColoringDiff34.Tag = ColoringDiff34.Text;
                    ColoringFit34.Enabled = diff > 0;
                }
            }
            // The pick is consumed whether or not a point arrived, and a full validation pass
            // refreshes the ordering check and notifies the host.
            pickheight = -1;
            Value_Validating(null, new CancelEventArgs());
        }

        /// <summary>
        /// Linear interpolation of colour over ascending elevations. Values at or outside the ends
        /// clamp to the end colours. Otherwise the first segment that contains the elevation is
        /// found and each RGB channel is blended by the fraction lim, truncating to int. Example:
        /// elevs {0, 1}, colours R=0 and R=200, elevation 0.75 gives lim 0.75 and R = 0 + 200 *
        /// 0.75 = 150. Elevations must ascend; two equal adjacent values containing the elevation
        /// would divide by zero.
        /// </summary>
        private static Color GradientColor(double[] elevs, Color[] colors, double elevation)
        {
            int n = elevs.Length - 1;
            if (elevation <= elevs[0])
            {
                return colors[0];
            }
            else if (elevation >= elevs[n])
            {
                return colors[n];
            }
            // Starting values only matter if no segment matches, which the clamping above rules
            // out for ascending input.
            double elev0 = elevs[0]; double elev1 = elevs[1];
            Color col0 = colors[0]; Color col1 = colors[1];

            for (int i = 0; i < n; i++)
            {
                if (elevation >= elevs[i] && elevation <= elevs[i + 1])
                {
                    elev0 = elevs[i];
                    elev1 = elevs[i + 1];
                    col0 = colors[i];
                    col1 = colors[i + 1];
                    break;
                }
            }
            double lim = (elevation - elev0) / (elev1 - elev0);
            return Color.FromArgb((int)(col0.R + (col1.R - col0.R) * lim), (int)(col0.G + (col1.G - col0.G) * lim), (int)(col0.B + (col1.B - col0.B) * lim));
        }

        /// <summary>
        /// Euclidean distance in RGB space, ignoring alpha. Example: (0,0,0) to (3,4,0) is 5.
        /// </summary>
        private static double ColorDistance(Color col1, Color col2)
        {
            return Math.Sqrt((col1.R - col2.R) * (col1.R - col2.R) + (col1.G - col2.G) * (col1.G - col2.G) + (col1.B - col2.B) * (col1.B - col2.B));
        }

        /// <summary>
        /// Maps a colour to the palette entry closest in RGB. Returns 0 when the document has no
        /// palette. The search starts from the distance to the palette foreground with candidate
        /// index 6, and any entry strictly closer replaces it, so ties keep the earlier candidate.
        /// </summary>
        private static short GetNearestPaletteIndex(MasterForm master, Color color)
        {
            vdPalette pal = master.Document.Palette;
            if (pal == null)
            {
                return 0;
            }

            double dist = ColorDistance(pal.Forground, color);
            short idx = 6;
            for (short i = 0; i < pal.Count; i++)
            {
                double cand = ColorDistance(pal[i].AsSystemColor(), color);
                if (cand < dist)
                {
                    idx = i;
                    dist = cand;
                }
            }
            return idx;
        }

        /// <summary>
        /// Builds five palette indices that step evenly from color0 down to color4. The end colours
        /// are placed at 0 and 1 in reverse, so position 0.75 is three quarters of the way toward
        /// color0. Example: color0 R=200 and color4 R=0 give intermediate R values 150, 100 and 50
        /// before snapping to the palette.
        /// </summary>
        private short[] GetGradientIndicies(Color color0, Color color4)
        {
            double[] elevs = new double[] { 0.0, 1.0 };
            Color[] cols = new Color[] { color4, color0 };
            Color color1 = GradientColor(elevs, cols, 0.75);
            Color color2 = GradientColor(elevs, cols, 0.5);
            Color color3 = GradientColor(elevs, cols, 0.25);

            return new short[] { GetNearestPaletteIndex(Master, color0), GetNearestPaletteIndex(Master, color1), GetNearestPaletteIndex(Master, color2), GetNearestPaletteIndex(Master, color3), GetNearestPaletteIndex(Master, color4) };
        }

        /// <summary>
        /// Returns three parallel lists for the active slots only, in order 4 down to 0. When
        /// ValuesOK is true this order gives strictly ascending elevations, which GradientColor and
        /// CreateLegendBlock expect. Inactive slots are skipped entirely, so list lengths range
        /// from 0 to 5.
        /// </summary>
        public void GetHeightsAndColors(out List<double> elevations, out List<int> colorindicies, out List<Color> colors)
        {
            elevations = new List<double>();
            colorindicies = new List<int>();
            colors = new List<Color>();

            if(ColoringOn4.Checked)
            {
                elevations.Add(colorheight4);
                colorindicies.Add(ColoringColor4.Color.ColorIndex);
                colors.Add(ColoringColor4.Color.AsSystemColor());
            }

            if (ColoringOn3.Checked)
            {
                elevations.Add(colorheight3);
                colorindicies.Add(ColoringColor3.Color.ColorIndex);
                colors.Add(ColoringColor3.Color.AsSystemColor());
            }

            if (ColoringOn2.Checked)
            {
                elevations.Add(colorheight2);
                colorindicies.Add(ColoringColor2.Color.ColorIndex);
                colors.Add(ColoringColor2.Color.AsSystemColor());
            }

            if (ColoringOn1.Checked)
            {
                elevations.Add(colorheight1);
                colorindicies.Add(ColoringColor1.Color.ColorIndex);
                colors.Add(ColoringColor1.Color.AsSystemColor());
            }

            if (ColoringOn0.Checked)
            {
                elevations.Add(colorheight0);
                colorindicies.Add(ColoringColor0.Color.ColorIndex);
                colors.Add(ColoringColor0.Color.AsSystemColor());
            }

        }

        /// <summary>
        /// Builds a block of colour swatches with elevation labels, frames it, adds it to the
        /// document and starts its insertion. elevations must ascend and colors must have the same
        /// length. With slide false there is one swatch per colour; with slide true the range is
        /// resampled into a finer gradient and labels sit at each elevation's true position.
        /// </summary>
        public static void CreateLegendBlock(MasterForm master, double[] elevations, Color[] colors, bool slide)
        {
            vdDocument doc = master.Document;
            // The whole construction is wrapped in one undo group so a failed insertion can be
            // reported through UndoEnd.
            int undo = Utility.UndoBegin(doc);

            vdBlock block = new vdBlock();
            block.SetUnRegisterDocument(doc);
            block.InitializeProperties();
            block.setDocumentDefaults();

            // The "_VAKIO" text style must exist; its height h scales every dimension of the
            // legend.
            vdTextstyle ts = doc.TextStyles.FindName("_VAKIO");
            double h = ts.Height;
            vdColor vc = new vdColor(vdColor.ColorType.ByLayer);

            // Layer "0" is made active while entities are built so their document defaults come
            // from it; the original layer is restored before insertion.
            vdLayer orgl = doc.ActiveLayer;
            doc.ActiveLayer = doc.Layers.FindName("0");

            int num = elevations.Length;

            // Slide mode uses ten swatches per interval plus one. Example: 5 elevations give (5 -
            // 1) * 10 + 1 = 41 swatches.
            int nH = slide ? (num - 1) * 10 + 1 : num;

            List<Color> cols = new List<Color>(colors);
            List<short> colIdx = new List<short>();
            if(slide)
            {
                cols.Clear();
                // Swatches are sampled at equal steps so the first lands on the lowest elevation
                // and the last on the highest. Example: elevations 0 to 4 with 41 swatches give a
                // step of 4 / 40 = 0.1.
                double delev = (elevations[num - 1] - elevations[0]) / ((double)(nH - 1));

                for(int i = 0; i < nH; i++)
                {
                    Color col = GradientColor(elevations, colors, elevations[0] + i * delev);
                    cols.Add(col);
                    colIdx.Add(GetNearestPaletteIndex(master, col));
                }
            }

            // Plain swatches are 2h tall, gradient swatches h/2 tall; every swatch is 4h wide.
            double space = 2.0 * h;
            if (slide) { space /= 4.0; }
            double w = 4 * h;
            
            for (int i = 0; i < cols.Count; i++)
            {
                vd3DFace f = new vd3DFace();
                f.SetUnRegisterDocument(master.Document);
                f.InitializeProperties();
                f.setDocumentDefaults();
                // Swatch i fills the band from i * space to (i + 1) * space, so the lowest
                // elevation is at the bottom.
                f.VertexList[0] = new gPoint(0.0, i * space);
                f.VertexList[1] = new gPoint(0.0, i * space + space);
                f.VertexList[2] = new gPoint(w, i * space + space);
                f.VertexList[3] = new gPoint(w, i * space);
                f.PenColor = new vdColor();
                f.PenColor.ColorFlag = vdColor.ColorType.TrueColor;
                // Packs the colour as R in the low byte, then G, then B. Example: R=255, G=0, B=0
                // gives 255.
                int col = cols[i].R | (cols[i].G << 8) | (cols[i].B << 16);
                f.PenColor.TrueColor = (uint)col;
                f.Update();
                f.Invalidate();
                block.Entities.Add(f);
            }

            // In plain mode each label describes a band using the previous and next formatted
            // elevations. Example with elevations 1, 2, 3: the labels are "< 1", "1 ~ 2" and ">
            // 2", built from prevElev and elev as the loop advances.
            string prevElev = null;
            string elev = Utility.NumberFormat(master, elevations[0], Utility.NumberUnit.m);
            for (int i = 0; i < num; i++)
            {
                double elev0 = elevations[i];
                double lim0 = (elev0 - elevations[0]) / (elevations[num - 1] - elevations[0]);
                double elev1 = i < num - 1 ? elevations[i + 1] : double.NaN;

                vdText t = new vdText();
                t.SetUnRegisterDocument(doc);
                t.InitializeProperties();
                t.setDocumentDefaults();
                t.Style = ts;
                t.Height = h;
                t.HorJustify = VdConstHorJust.vdTextHorLeft;
                t.VerJustify = VdConstVerJust.VdTextVerBottom;
                t.PenColor = vc;
                if (!slide)
                {
                    // Labels start h to the right of the swatches and sit at the vertical middle
                    // of swatch i.
                    t.InsertionPoint = new gPoint(w + h, i * space + space / 2.0);
                    string elstr = "";
                    if (prevElev == null) { elstr = "< "; }
                    else if (i < num - 1) { elstr = elstr + prevElev + " ~ "; }
                    if (elev == null) { elstr = elstr + "> " + prevElev; }
                    else { elstr += elev; }
                    t.TextString = elstr;
                    prevElev = elev;
                    // elev becomes null one step before the end, which makes the last label take
                    // the "> previous" form.
                    elev = i == num - 2 ? null : Utility.NumberFormat(master, elev1, Utility.NumberUnit.m);

                }
                else
                {
                    // The tick height is the elevation's fraction of the full range times the
                    // column height. Example: with 41 swatches of h/2, the column is 20.5h tall
                    // and the middle elevation of five evenly spaced ones sits at 10.25h.
                    double posh = lim0 * space * nH;
                    vdLine l = new vdLine();
                    l.SetUnRegisterDocument(doc);
                    l.InitializeProperties();
                    l.setDocumentDefaults();
                    l.StartPoint = new gPoint(w, posh);
                    l.EndPoint = new gPoint(l.StartPoint.x + h / 2, l.StartPoint.y);
                    l.PenColor = vc;
                    l.Update();
                    block.Entities.Add(l);

                    t.InsertionPoint = new gPoint(w + h, posh);
                    t.TextString = Utility.NumberFormat(master, elev0, Utility.NumberUnit.m);
                }
                t.Update();
                block.Entities.AddItem(t);
            }


            // The frame spans everything added so far with an extra h/2 on every side, and is
            // inserted first so it sits beneath the swatches and labels.
            Box b = new Box(block.BoundingBox());
            vdRect r = new vdRect();
            r.SetUnRegisterDocument(doc);
            r.InitializeProperties();
            r.setDocumentDefaults();
            r.InsertionPoint = new gPoint(b.Left - h * 0.5, b.Bottom - h * 0.5);
            r.Height = b.Height + h;
            r.Width = b.Width + h;
            r.PenColor = vc;
            r.Update();

            block.Entities.InsertAt(0, r);

            block.Update();
            // The block origin is the lower-left corner of its bounds, so insertion is anchored
            // there.
            block.Origin = new gPoint(block.BoundingBox().Left, block.BoundingBox().Bottom);
            // A unique name with the "MMCOLINFO_" prefix lets repeated legends coexist as separate
            // blocks.
            block.Name = Utility.UniqueBlockName(doc, "MMCOLINFO_");
            doc.Blocks.AddItem(block);
            doc.ActiveLayer = orgl;

            // The undo group is closed with a flag that is true when the insert command did not
            // report success.
            bool inserted = doc.CommandAction.CmdInsert(block.Name);
            Utility.UndoEnd(doc, !inserted, undo);
        }

        /// <summary>
        /// Central check for every text box. For each box the text is parsed; the result only
        /// cancels when the sender is that box or the sender is null, so a null sender checks all
        /// boxes. When the sender box parses, its text is reformatted, Tag updated, and the linked
        /// heights or gaps recomputed. Afterwards the fit-all button, ValuesOK, focus on failure
        /// and ValidatingOK are updated and StateChanged is raised. A non-textbox sender cancels
        /// nothing and rewrites nothing.
        /// </summary>
        private void Value_Validating(object sender, CancelEventArgs e)
        {
            // Check activeControl for coloring validation
            Control active = sender as Control;

            // Uses Master, so Execute must have run before any event reaches this handler.
            vdDocument doc = Master.Document;
            e.Cancel = false;

            bool cur;
            double value;

            // Passing double.NaN to NumberValidate is how each box is parsed; only the boolean
            // result and the out value are used here.
            cur = Utility.NumberValidate(doc, ColoringHeight0.Text, out value, double.NaN, Utility.NumberUnit.m);
            if (sender == null || sender == ColoringHeight0) { e.Cancel = e.Cancel || !cur; }
            if (cur && sender == ColoringHeight0)
            {
                ColoringHeight0.Text = Utility.NumberFormat(Master, value, Utility.NumberUnit.m);
                ColoringHeight0.Tag = ColoringHeight0.Text;
                colorheight0 = value;
                value = colorheight0 - colorheight1;
                ColoringDiff01.Text = Utility.NumberFormat(Master, value, Utility.NumberUnit.mm);
                ColoringDiff01.Tag = ColoringDiff01.Text;
                ColoringFit01.Enabled = value > 0;
            }

            cur = Utility.NumberValidate(doc, ColoringHeight1.Text, out value, double.NaN, Utility.NumberUnit.m);
            if (sender == null || sender == ColoringHeight1) { e.Cancel = e.Cancel || !cur; }
            if (cur && sender == ColoringHeight1)
            {
                ColoringHeight1.Text = Utility.NumberFormat(Master, value, Utility.NumberUnit.m);
                ColoringHeight1.Tag = ColoringHeight1.Text;
                colorheight1 = value;
                value = colorheight0 - colorheight1;
                ColoringDiff01.Text = Utility.NumberFormat(Master, value, Utility.NumberUnit.mm);
                ColoringDiff01.Tag = ColoringDiff01.Text;
                ColoringFit01.Enabled = value > 0;
                value = colorheight1 - colorheight2;
                ColoringDiff12.Text = Utility.NumberFormat(Master, value, Utility.NumberUnit.mm);
                ColoringDiff12.Tag = ColoringDiff12.Text;
                ColoringFit12.Enabled = value > 0;
            }

            cur = Utility.NumberValidate(doc, ColoringHeight2.Text, out value, double.NaN, Utility.NumberUnit.m);
            if (sender == null || sender == ColoringHeight2) { e.Cancel = e.Cancel || !cur; }
            if (cur && sender == ColoringHeight2)
            {
                ColoringHeight2.Text = Utility.NumberFormat(Master, value, Utility.NumberUnit.m);
                ColoringHeight2.Tag = ColoringHeight2.Text;
                colorheight2 = value;
                value = colorheight1 - colorheight2;
                ColoringDiff12.Text = Utility.NumberFormat(Master, value, Utility.NumberUnit.mm);
                ColoringDiff12.Tag = ColoringDiff12.Text;
                ColoringFit12.Enabled = value > 0;
                value = colorheight2 - colorheight3;
                ColoringDiff23.Text = Utility.NumberFormat(Master, value, Utility.NumberUnit.mm);
                ColoringDiff23.Tag = ColoringDiff23.Text;
                ColoringFit23.Enabled = value > 0;
            }

            cur = Utility.NumberValidate(doc, ColoringHeight3.Text, out value, double.NaN, Utility.NumberUnit.m);
            if (sender == null || sender == ColoringHeight3) { e.Cancel = e.Cancel || !cur; }
            if (cur && sender == ColoringHeight3)
            {
                ColoringHeight3.Text = Utility.NumberFormat(Master, value, Utility.NumberUnit.m);
                ColoringHeight3.Tag = ColoringHeight3.Text;
                colorheight3 = value;
                value = colorheight2 - colorheight3;
                ColoringDiff23.Text = Utility.NumberFormat(Master, value, Utility.NumberUnit.mm);
                ColoringDiff23.Tag = ColoringDiff23.Text;
                ColoringFit23.Enabled = value > 0;
                value = colorheight3 - colorheight4;
                ColoringDiff34.Text = Utility.NumberFormat(Master, value, Utility.NumberUnit.mm);
                ColoringDiff34.Tag = ColoringDiff34.Text;
                ColoringFit34.Enabled = value > 0;
            }

            cur = Utility.NumberValidate(doc, ColoringHeight4.Text, out value, double.NaN, Utility.NumberUnit.m);
            if (sender == null || sender == ColoringHeight4) { e.Cancel = e.Cancel || !cur; }
            if (cur && sender == ColoringHeight4)
            {
                ColoringHeight4.Text = Utility.NumberFormat(Master, value, Utility.NumberUnit.m);
                ColoringHeight4.Tag = ColoringHeight4.Text;
                colorheight4 = value;
                value = colorheight3 - colorheight4;
                ColoringDiff34.Text = Utility.NumberFormat(Master, value, Utility.NumberUnit.mm);
                ColoringDiff34.Tag = ColoringDiff34.Text;
                ColoringFit34.Enabled = value > 0;
            }

            // Gap boxes move one end of their pair. Which end depends on which gap boxes
            // ColoringHeight_Enter left enabled: after focusing ColoringHeight1, Diff01 and Diff12
            // are enabled, so height 1 stays and height 0 = height 1 + gap; after focusing
            // ColoringHeight0 only Diff01 is enabled, so height 0 stays and height 1 = height 0 -
            // gap, which also changes gap 1–2.
            cur = Utility.NumberValidate(doc, ColoringDiff01.Text, out value, double.NaN, Utility.NumberUnit.mm);
            if (sender == null || sender == ColoringDiff01) { e.Cancel = e.Cancel || !cur; }
            if (cur && sender == ColoringDiff01)
            {
                ColoringDiff01.Text = Utility.NumberFormat(Master, value, Utility.NumberUnit.mm);
                ColoringDiff01.Tag = ColoringDiff01.Text;
                ColoringFit01.Enabled = value > 0;
                if(ColoringDiff12.Enabled)
                {
                    colorheight0 = colorheight1 + value;
                    ColoringHeight0.Text = Utility.NumberFormat(Master, colorheight0, Utility.NumberUnit.m);
                    ColoringHeight0.Tag = ColoringHeight0.Text;
                }
                else
                {
                    colorheight1 = colorheight0 - value;
                    ColoringHeight1.Text = Utility.NumberFormat(Master, colorheight1, Utility.NumberUnit.m);
                    ColoringHeight1.Tag = ColoringHeight1.Text;
                    ColoringDiff12.Text = Utility.NumberFormat(Master, colorheight1 - colorheight2, Utility.NumberUnit.mm);
                    ColoringDiff12.Tag = ColoringDiff12.Text;
                    ColoringFit12.Enabled = (colorheight1 - colorheight2) > 0;
                }
            }

            // Same rule for gap 1–2: if gap 2–3 is enabled, height 2 was the focused one and
            // height 1 moves up from it; otherwise height 2 moves down from height 1.
            cur = Utility.NumberValidate(doc, ColoringDiff12.Text, out value, double.NaN, Utility.NumberUnit.mm);
            if (sender == null || sender == ColoringDiff12) { e.Cancel = e.Cancel || !cur; }
            if (cur && sender == ColoringDiff12)
            {
                ColoringDiff12.Text = Utility.NumberFormat(Master, value, Utility.NumberUnit.mm);
                ColoringDiff12.Tag = ColoringDiff12.Text;
                ColoringFit12.Enabled = value > 0;
                if(ColoringDiff23.Enabled)
                {
                    colorheight1 = colorheight2 + value;
                    ColoringHeight1.Text = Utility.NumberFormat(Master, colorheight1, Utility.NumberUnit.m);
                    ColoringHeight1.Tag = ColoringHeight1.Text;
                    ColoringDiff01.Text = Utility.NumberFormat(Master, colorheight0 - colorheight1, Utility.NumberUnit.mm);
                    ColoringDiff01.Tag = ColoringDiff01.Text;
                    ColoringFit01.Enabled = (colorheight0 - colorheight1) > 0;
                }
                else
                {
                    colorheight2 = colorheight1 - value;
                    ColoringHeight2.Text = Utility.NumberFormat(Master, colorheight2, Utility.NumberUnit.m);
                    ColoringHeight2.Tag = ColoringHeight2.Text;
                    ColoringDiff23.Text = Utility.NumberFormat(Master, colorheight2 - colorheight3, Utility.NumberUnit.mm);
                    ColoringDiff23.Tag = ColoringDiff23.Text;
                    ColoringFit23.Enabled = (colorheight2 - colorheight3) > 0;
                }
            }

            // Same rule for gap 2–3: with gap 3–4 enabled, height 3 is fixed and height 2 moves;
            // otherwise height 3 moves down from height 2.
            cur = Utility.NumberValidate(doc, ColoringDiff23.Text, out value, double.NaN, Utility.NumberUnit.mm);
            if (sender == null || sender == ColoringDiff23) { e.Cancel = e.Cancel || !cur; }
            if (cur && sender == ColoringDiff23)
            {
                ColoringDiff23.Text = Utility.NumberFormat(Master, value, Utility.NumberUnit.mm);
                ColoringDiff23.Tag = ColoringDiff23.Text;
                ColoringFit23.Enabled = value > 0;
                if (ColoringDiff34.Enabled)
                {
                    colorheight2 = colorheight3 + value;
                    ColoringHeight2.Text = Utility.NumberFormat(Master, colorheight2, Utility.NumberUnit.m);
                    ColoringHeight2.Tag = ColoringHeight2.Text;
                    ColoringDiff12.Text = Utility.NumberFormat(Master, colorheight1 - colorheight2, Utility.NumberUnit.mm);
                    ColoringDiff12.Tag = ColoringDiff12.Text;
                    ColoringFit12.Enabled = (colorheight1 - colorheight2) > 0;
                }
                else
                {
                    colorheight3 = colorheight2 - value;
                    ColoringHeight3.Text = Utility.NumberFormat(Master, colorheight3, Utility.NumberUnit.m);
                    ColoringHeight3.Tag = ColoringHeight3.Text;
                    ColoringDiff34.Text = Utility.NumberFormat(Master, colorheight3 - colorheight4, Utility.NumberUnit.mm);
                    ColoringDiff34.Tag = ColoringDiff34.Text;
                    ColoringFit34.Enabled = (colorheight3 - colorheight4) > 0;
                }
            }

            // For the lowest pair the logic mirrors the top: with gap 2–3 enabled height 3 is
            // fixed and height 4 = height 3 - gap; otherwise height 4 is fixed and height 3 =
            // height 4 + gap.
            cur = Utility.NumberValidate(doc, ColoringDiff34.Text, out value, double.NaN, Utility.NumberUnit.mm);
            if (sender == null || sender == ColoringDiff34) { e.Cancel = e.Cancel || !cur; }
            if (cur && sender == ColoringDiff34)
            {
                ColoringDiff34.Text = Utility.NumberFormat(Master, value, Utility.NumberUnit.mm);
                ColoringDiff34.Tag = ColoringDiff34.Text;
                ColoringFit34.Enabled = value > 0;
                if (ColoringDiff23.Enabled)
                {
                    colorheight4 = colorheight3 - value;
                    ColoringHeight4.Text = Utility.NumberFormat(Master, colorheight4, Utility.NumberUnit.m);
                    ColoringHeight4.Tag = ColoringHeight4.Text;
                }
                else
                {
                    colorheight3 = colorheight4 + value;
                    ColoringHeight3.Text = Utility.NumberFormat(Master, colorheight3, Utility.NumberUnit.m);
                    ColoringHeight3.Tag = ColoringHeight3.Text;
                    ColoringDiff23.Text = Utility.NumberFormat(Master, colorheight2 - colorheight3, Utility.NumberUnit.mm);
                    ColoringDiff23.Tag = ColoringDiff23.Text;
                    ColoringFit23.Enabled = (colorheight2 - colorheight3) > 0;
                }
            }

            // Evenly spreading the middle heights only makes sense when the top is above the
            // bottom.
            ColoringFit04.Enabled = colorheight0 - colorheight4 > 0;
                
            // The ordering check runs on every pass, even when the field being validated failed to
            // parse, so it reflects the last accepted values.
            ValuesOK = ColoringHeightsOK();
           
            // On failure with a real sender, focus returns to the offending box with its text
            // selected and a beep. The cast assumes the sender is a TextBox, which holds because
            // only text box senders can set Cancel.
            if (e.Cancel && sender != null)
            {
                (active as TextBox).Focus();
                (active as TextBox).SelectAll();
                Utility.Beep();
                ValidatingOK = false;
            }
            else
            {
                ValidatingOK = true;
            }
            StateChanged?.Invoke("StateChanged");
        }

        /// <summary>
        /// Resets all height boxes to black, then marks in red every active box that is not
        /// strictly above the next active one. Inactive slots are skipped, so the comparison runs
        /// between consecutive active slots. The wrong index prevents adding a box twice. Example:
        /// active heights 5, 3, 3, 3 mark the second, third and fourth boxes once each. Fewer than
        /// two active slots return false.
        /// </summary>
        private bool ColoringHeightsOK()
        {
            ColoringHeight0.ForeColor = System.Drawing.Color.Black;
            ColoringHeight1.ForeColor = System.Drawing.Color.Black;
            ColoringHeight2.ForeColor = System.Drawing.Color.Black;
            ColoringHeight3.ForeColor = System.Drawing.Color.Black;
            ColoringHeight4.ForeColor = System.Drawing.Color.Black;
            
            List<TextBox> cand = new List<TextBox>();
            List<TextBox> wrongOnes = new List<TextBox>();
            List<double> els = new List<double>();
            if (ColoringOn0.Checked) { cand.Add(ColoringHeight0); els.Add(colorheight0); }
            if (ColoringOn1.Checked) { cand.Add(ColoringHeight1); els.Add(colorheight1); }
            if (ColoringOn2.Checked) { cand.Add(ColoringHeight2); els.Add(colorheight2); }
            if (ColoringOn3.Checked) { cand.Add(ColoringHeight3); els.Add(colorheight3); }
            if (ColoringOn4.Checked) { cand.Add(ColoringHeight4); els.Add(colorheight4); }

            int n = els.Count;
            if (n > 1)
            {
                int wrong = -1;
                for (int i = 0; i < n - 1; i++)
                {
                    // Equal heights count as wrong, because the order must be strictly descending.
                    if (els[i] <= els[i + 1])
                    {
                        if (wrong < i)
                        {
                            wrongOnes.Add(cand[i]);
                        }
                        wrongOnes.Add(cand[i + 1]);
                        wrong = i + 1;
                    }
                }
                foreach (TextBox tb in wrongOnes)
                {
                    tb.ForeColor = System.Drawing.Color.Red;
                }
                return wrongOnes.Count == 0;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Applies a colour preset by its displayed text. "Oletus" uses the Execute settings,
        /// "Perusvärit" indices 0 to 4, "Harmaasävyt" fixed palette indices, "Liukuväri" a gradient
        /// between the current top and bottom colours, and "Käänteiset" the current colours in
        /// reverse slot order. Any other text leaves idx0 at -1 and changes nothing.
        /// </summary>
        private void ColoringSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Pending text edits must pass first, so the preset does not run while a box holds
            // invalid input.
            if (!CheckValidation()) { return; }
            short idx0 = -1;
            short idx1 = -1;
            short idx2 = -1;
            short idx3 = -1;
            short idx4 = -1;
            if (ColoringSelect.Text == "Oletus")
            {
                idx0 = (short)defaultsettings.ColorIndex0;
                idx1 = (short)defaultsettings.ColorIndex1;
                idx2 = (short)defaultsettings.ColorIndex2;
                idx3 = (short)defaultsettings.ColorIndex3;
                idx4 = (short)defaultsettings.ColorIndex4;
            }
            else if (ColoringSelect.Text == "Perusvärit")
            {
                idx0 = 0;
                idx1 = 1;
                idx2 = 2;
                idx3 = 3;
                idx4 = 4;
            }
            else if (ColoringSelect.Text == "Harmaasävyt")
            {
                idx0 = 253;
                idx1 = 252;
                idx2 = 251;
                idx3 = 250;
                idx4 = 249;
            }
            else if (ColoringSelect.Text == "Liukuväri")
            {
                // The gradient is built from the colours currently chosen for slots 0 and 4, so
                // repeating it after changing those ends gives a new gradient.
                short[] idx = GetGradientIndicies(ColoringColor0.Color.AsSystemColor(), ColoringColor4.Color.AsSystemColor());
                idx0 = idx[0];
                idx1 = idx[1];
                idx2 = idx[2];
                idx3 = idx[3];
                idx4 = idx[4];
            }
            else if (ColoringSelect.Text == "Käänteiset")
            {
                // All five indices are read before any colour box is reassigned, so the swap uses
                // the original colours.
                idx0 = ColoringColor4.Color.ColorIndex;
                idx1 = ColoringColor3.Color.ColorIndex;
                idx2 = ColoringColor2.Color.ColorIndex;
                idx3 = ColoringColor1.Color.ColorIndex;
                idx4 = ColoringColor0.Color.ColorIndex;
              
            }
            // Each slot gets a new index-type vdColor attached to the document rather than a
            // changed shared object.
            if(idx0 > -1)
            {
                vdColor vc;
                vc = new vdColor(vdColor.ColorType.Index);
                vc.ColorIndex = idx0;
                vc.SetUnRegisterDocument(Master.Document);
                ColoringColor0.Color = vc;
                vc = new vdColor(vdColor.ColorType.Index);
                vc.ColorIndex = idx1;
                vc.SetUnRegisterDocument(Master.Document);
                ColoringColor1.Color = vc;
                vc = new vdColor(vdColor.ColorType.Index);
                vc.ColorIndex = idx2;
                vc.SetUnRegisterDocument(Master.Document);
                ColoringColor2.Color = vc;
                vc = new vdColor(vdColor.ColorType.Index);
                vc.ColorIndex = idx3;
                vc.SetUnRegisterDocument(Master.Document);
                ColoringColor3.Color = vc;
                vc = new vdColor(vdColor.ColorType.Index);
                vc.ColorIndex = idx4;
                vc.SetUnRegisterDocument(Master.Document);
                ColoringColor4.Color = vc;
            }
            // Clearing the selection lets the same preset be chosen again. The nested
            // SelectedIndexChanged this can trigger sees empty text, matches no preset and leaves
            // the colours alone.
            ColoringSelect.SelectedIndex = -1;
        }

        /// <summary>
        /// Marks Enter and Escape as input keys so Value_KeyDown receives them in the text box.
        /// </summary>
        private void Value_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape) { e.IsInputKey = true; }
        }

        /// <summary>
        /// Enter commits the box through Value_Validating; Escape restores the last accepted text
        /// from Tag and revalidates. Suppressing the key press stops the key from reaching the box
        /// as a character.
        /// </summary>
        private void Value_KeyDown(object sender, KeyEventArgs e)
        {
            Control control = sender as Control;
            if (e.KeyCode == Keys.Enter)
            {
                Value_Validating(sender, new CancelEventArgs(false));
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                control.Text = control.Tag as string;
                e.SuppressKeyPress = true;
                Value_Validating(sender, new CancelEventArgs());
            }
        }

        /// <summary>
        /// Enables only the gap boxes adjacent to the focused height, which tells Value_Validating
        /// that this height is the fixed end when one of those gaps is edited. Example: focusing
        /// ColoringHeight2 enables gaps 1–2 and 2–3 only.
        /// </summary>
        private void ColoringHeight_Enter(object sender, EventArgs e)
        {
            if (!CheckValidation()) { return; }

            // Linked textboxes, show textbox that belong to
            bool diff0en, diff1en, diff2en, diff3en;
            diff0en = diff1en = diff2en = diff3en = false;
            if (sender == ColoringHeight0) { diff0en = true; }
            else if (sender == ColoringHeight1) { diff0en = diff1en = true; }
            else if (sender == ColoringHeight2) { diff1en = diff2en = true; }
            else if (sender == ColoringHeight3) { diff2en = diff3en = true; }
            else if (sender == ColoringHeight4) { diff3en = true; }

            ColoringDiff01.Enabled = diff0en;
            ColoringDiff12.Enabled = diff1en;
            ColoringDiff23.Enabled = diff2en;
            ColoringDiff34.Enabled = diff3en;
        }

        /// <summary>
        /// Validates the focused control before another action runs. Returns false when it is a
        /// text box whose text fails, leaving focus there; otherwise returns true. With no focused
        /// control nothing is validated.
        /// </summary>
        private bool CheckValidation()
        {
            // Force to check validation
            // If ValidatingOK = false, block user!

            if (this.ActiveControl != null)
            {
                CancelEventArgs e = new CancelEventArgs();
                Value_Validating(ActiveControl, e);
                return !e.Cancel;
            }

            return true;
        }

        /// <summary>
        /// Toggles one slot, swaps its eye icon and enables or disables its colour, height and pick
        /// controls to match. The closing check reruns validation so ValuesOK and StateChanged
        /// reflect the changed set of active slots when a control has focus.
        /// </summary>
        private void ModifyButtons_Click(object sender, EventArgs e)
        {
            if (!CheckValidation()) { return; }

            if (sender == ColoringOn0)
            {
                ColoringOn0.Checked = !ColoringOn0.Checked;
                ColoringOn0.Image = ColoringOn0.Checked ? Properties.Resources.Visible : Properties.Resources.VisibleNot;
                ColoringColor0.Enabled = ColoringOn0.Checked;
                ColoringHeight0.Enabled = ColoringOn0.Checked;
                HeightPick0.Enabled = AllowHeightPick && ColoringOn0.Checked;
            }
            else if (sender == ColoringOn1)
            {
                ColoringOn1.Checked = !ColoringOn1.Checked;
                ColoringOn1.Image = ColoringOn1.Checked ? Properties.Resources.Visible : Properties.Resources.VisibleNot;
                ColoringColor1.Enabled = ColoringOn1.Checked;
                ColoringHeight1.Enabled = ColoringOn1.Checked;
                HeightPick1.Enabled = AllowHeightPick && ColoringOn1.Checked;
            }
            else if (sender == ColoringOn2)
            {
                ColoringOn2.Checked = !ColoringOn2.Checked;
                ColoringOn2.Image = ColoringOn2.Checked ? Properties.Resources.Visible : Properties.Resources.VisibleNot;
                ColoringColor2.Enabled = ColoringOn2.Checked;
                ColoringHeight2.Enabled = ColoringOn2.Checked;
                HeightPick2.Enabled = AllowHeightPick && ColoringOn2.Checked;
            }
            else if (sender == ColoringOn3)
            {
                ColoringOn3.Checked = !ColoringOn3.Checked;
                ColoringOn3.Image = ColoringOn3.Checked ? Properties.Resources.Visible : Properties.Resources.VisibleNot;
                ColoringColor3.Enabled = ColoringOn3.Checked;
                ColoringHeight3.Enabled = ColoringOn3.Checked;
                HeightPick3.Enabled = AllowHeightPick && ColoringOn3.Checked;
            }
            else if (sender == ColoringOn4)
            {
                ColoringOn4.Checked = !ColoringOn4.Checked;
                ColoringOn4.Image = ColoringOn4.Checked ? Properties.Resources.Visible : Properties.Resources.VisibleNot;
                ColoringColor4.Enabled = ColoringOn4.Checked;
                ColoringHeight4.Enabled = ColoringOn4.Checked;
                HeightPick4.Enabled = AllowHeightPick && ColoringOn4.Checked;
            }
            CheckValidation();
        }

        /// <summary>
        /// Records which slot the next picked point belongs to and asks the host for a point. The
        /// validation pass runs before the event so the host sees current state.
        /// </summary>
        private void PickHeight_Click(object sender, EventArgs e)
        {
            if (!CheckValidation()) { return; }
            if (sender == HeightPick0) { pickheight = 0; }
            else if (sender == HeightPick1) { pickheight = 1; }
            else if (sender == HeightPick2) { pickheight = 2; }
            else if (sender == HeightPick3) { pickheight = 3; }
            else if (sender == HeightPick4) { pickheight = 4; }

            Value_Validating(null, new CancelEventArgs());

            if (pickheight != -1)
            {
                HeightPicking?.Invoke("GetHeightWorldPoint");
            }
        }

        /// <summary>
        /// Makes all gaps equal. A pair button keeps its two heights and extends that gap up and
        /// down to the others. Example: Fit12 with heights 4, 3, 2.5 gives gap 0.5, so height 0 =
        /// 3.5, height 3 = 2.0 and height 4 = 1.5. Any other sender, such as ColoringFit04, keeps
        /// the top and bottom and spaces the middle evenly: 4 and 0 give 3, 2 and 1.
        /// </summary>
        public void ColoringFit_Click(object sender, EventArgs e)
        {
            if (!CheckValidation()) { return; }

            double diff;

            if (sender == ColoringFit01)
            {
                diff = colorheight0 - colorheight1;
                colorheight2 = colorheight1 - diff;
                colorheight3 = colorheight2 - diff;
                colorheight4 = colorheight3 - diff;
            }
            else if (sender == ColoringFit12)
            {
                diff = colorheight1 - colorheight2;
                colorheight0 = colorheight1 + diff;
                colorheight3 = colorheight2 - diff;
                colorheight4 = colorheight3 - diff;
            }
            else if (sender == ColoringFit23)
            {
                diff = colorheight2 - colorheight3;
                colorheight1 = colorheight2 + diff;
                colorheight0 = colorheight1 + diff;
                colorheight4 = colorheight3 - diff;
            }
            else if (sender == ColoringFit34)
            {
                diff = colorheight3 - colorheight4;
                colorheight2 = colorheight3 + diff;
                colorheight1 = colorheight2 + diff;
                colorheight0 = colorheight1 + diff;
            }
            else
            {
                diff = (colorheight0 - colorheight4) / 4;
                colorheight1 = colorheight0 - diff;
                colorheight2 = colorheight1 - diff;
                colorheight3 = colorheight2 - diff;
            }

            // Every box and Tag is rewritten from the fields, and all four gap boxes show the
            // single common gap.
            ColoringHeight0.Text = Utility.NumberFormat(Master, colorheight0, Utility.NumberUnit.m);
            ColoringHeight0.Tag = ColoringHeight0.Text;
            ColoringHeight1.Text = Utility.NumberFormat(Master, colorheight1, Utility.NumberUnit.m);
            ColoringHeight1.Tag = ColoringHeight1.Text;
            ColoringHeight2.Text = Utility.NumberFormat(Master, colorheight2, Utility.NumberUnit.m);
            ColoringHeight2.Tag = ColoringHeight2.Text;
            ColoringHeight3.Text = Utility.NumberFormat(Master, colorheight3, Utility.NumberUnit.m);
            ColoringHeight3.Tag = ColoringHeight3.Text;
            ColoringHeight4.Text = Utility.NumberFormat(Master, colorheight4, Utility.NumberUnit.m);
            ColoringHeight4.Tag = ColoringHeight4.Text;
            string diffs = Utility.NumberFormat(Master, diff, Utility.NumberUnit.mm);
            ColoringDiff01.Text = diffs;
            ColoringDiff01.Tag = ColoringDiff01.Text;
            ColoringFit01.Enabled = diff > 0;
            ColoringDiff12.Text = diffs;
            ColoringDiff12.Tag = ColoringDiff12.Text;
            ColoringFit12.Enabled = diff > 0;
            ColoringDiff23.Text = diffs;
            ColoringDiff23.Tag = ColoringDiff23.Text;
            ColoringFit23.Enabled = diff > 0;
            ColoringDiff34.Text = diffs;
            ColoringDiff34.Tag = ColoringDiff34.Text;
            ColoringFit34.Enabled = diff > 0;
            // A full pass rechecks the ordering and notifies the host.
            Value_Validating(null, new CancelEventArgs());
        }

        /// <summary>
        /// Snapshot of current control state in the same shape Execute accepts, so it can be stored
        /// and passed back later.
        /// </summary>
        public Settings GetSettings()
        {
            Settings s = new Settings();

            s.ColorOn0 = ColoringOn0.Checked ? 1 : 0;
            s.ColorOn1 = ColoringOn1.Checked ? 1 : 0;
            s.ColorOn2 = ColoringOn2.Checked ? 1 : 0;
            s.ColorOn3 = ColoringOn3.Checked ? 1 : 0;
            s.ColorOn4 = ColoringOn4.Checked ? 1 : 0;

            // Heights are taken as the displayed text, which Value_Validating has already
            // reformatted for accepted entries.
            s.ColorHeight0 = ColoringHeight0.Text;
            s.ColorHeight1 = ColoringHeight1.Text;
            s.ColorHeight2 = ColoringHeight2.Text;
            s.ColorHeight3 = ColoringHeight3.Text;
            s.ColorHeight4 = ColoringHeight4.Text;

            s.ColorIndex0 = ColoringColor0.Color.ColorIndex;
            s.ColorIndex1 = ColoringColor1.Color.ColorIndex;
            s.ColorIndex2 = ColoringColor2.Color.ColorIndex;
            s.ColorIndex3 = ColoringColor3.Color.ColorIndex;
            s.ColorIndex4 = ColoringColor4.Color.ColorIndex;

            return s;

        }
    }
}
