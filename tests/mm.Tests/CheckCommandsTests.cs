/*
 * Tests the Check tab's jobs: removing overlapping duplicates, exploding single-use blocks, the
 * start actions chosen in a dialog or offered when a file opens, switching and scaling the content
 * unit, queries, orientation and flattening, layer colours, sketching, dimensions, style boxes and
 * texts. Run posts the prompt answers first and then fires the private ribbon button by name, so
 * the job consumes them in order. Answer arranges the reply to the next dialog through Ui.OnDialog
 * and hands back a function that reads that dialog's text afterwards. Deleted figures stay in the
 * model with Deleted set, so counts go through Live, and the undo checks rely on that.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using Xunit;

namespace mm.Tests
{
    /// <summary>The Check tab's jobs (CheckCommands), the start actions and the overlap search behind them.</summary>
    public class CheckCommandsTests
    {
        static T Add<T>(MasterForm m, T f) where T : vdFigure
        {
            // The figure is tied to the document and given its current defaults, such as layer and
            // colours, before it joins the model.
            f.SetUnRegisterDocument(m.Document);
            f.setDocumentDefaults();
            m.Document.Model.Entities.AddItem(f);
            return f;
        }

        static vdLine Line(MasterForm m, double x1, double y1, double x2, double y2, double z = 0) =>
            Add(m, new vdLine(new gPoint(x1, y1, z), new gPoint(x2, y2, z)));

        static List<T> Live<T>(MasterForm m) where T : vdFigure =>
            m.Document.Model.Entities.OfType<T>().Where(f => !f.Deleted).ToList();

        // Posts the answers to the prompts, then runs the ribbon button's job.
        static void Run(MasterForm m, string button, params string[] answers)
        {
            foreach (string a in answers) m.Document.PostCommandActionString(a);
            // Buttons are private fields of MasterForm, looked up by the given name; MenuCommand
            // receives the button object itself.
            m.MenuCommand(typeof(MasterForm).GetField(button, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m));
        }

        // Answers the next dialog or message box; the returned function gives its text (a
        // message box's message, else the texts of its boxes and labels).
        static Func<string> Answer(DialogResult result, Action<Form> fill = null)
        {
            string text = null;
            Ui.OnDialog(f =>
            {
                // A message box form keeps its message in a private msgbox_text field; other forms
                // give their title and the texts of their labels and text boxes.
                text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as string
                    ?? f.Text + ": " + string.Join(" ", Texts(f));
                fill?.Invoke(f);
                // Setting DialogResult closes the modal form with that answer.
                f.DialogResult = result;
            });
            // The text is filled only when the dialog shows, so the function must be called after
            // Run.
            return () => text;
        }

        /// <summary>
        /// Goes depth first through nested controls, each control's own text before its children's.
        /// </summary>
        static IEnumerable<string> Texts(Control c) =>
            c.Controls.Cast<Control>().SelectMany(x => (x is Label || x is TextBox ? new[] { x.Text } : new string[0]).Concat(Texts(x)));

        static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        // A block "name" holding one line from (0,0) to (10,0) (none when empty), inserted at each x.
        static vdBlock Block(MasterForm m, string name, bool empty, params double[] xs)
        {
            vdBlock b = m.Document.Blocks.Add(name);
            if (!empty) b.Entities.AddItem(new vdLine(new gPoint(0, 0), new gPoint(10, 0)));
            // Each insert lies at (x, 50) with rotation 0 and scale 1, so the block's line runs
            // from (x, 50) to (x + 10, 50).
            foreach (double x in xs) Add(m, new vdInsert(m.Document, b, new gPoint(x, 50), 0, 1, 1, 1));
            return b;
        }

        [Fact]
        public void PrepareOverkillRemovesOverlappingDuplicatesAndKeepsDistinctFigures()
        {
            Ui.WithMaster(master =>
            {
                // Thirty lines in a grid make the box tree branch; every third one has a shorter
                // copy lying on it, drawn the other way round.
                var keep = new List<vdFigure>();
                var dups = new List<vdFigure>();
                for (int i = 0; i < 30; i++)
                {
                    // Six columns 20 apart and five rows 7 apart; each line runs from (x, y) to (x
                    // + 10, y + 3), and its copy runs from that end back to its midpoint.
                    double x = i % 6 * 20, y = i / 6 * 7;
                    keep.Add(Line(master, x, y, x + 10, y + 3));
                    // i % 3 == 0 gives 10 of the 30 lines a copy.
                    if (i % 3 == 0) dups.Add(Line(master, x + 10, y + 3, x + 5, y + 1.5));
                }
                keep.Add(Line(master, 0, 1, 10, 4));                       // beside the first: boxes overlap
                var locked = Line(master, 200, 0, 210, 0);
                locked.Layer = master.Document.Layers.Add("Lukittu");
                locked.Layer.Lock = true;
                keep.Add(locked);
                dups.Add(Line(master, 200, 0, 210, 0));                    // its copy goes, not the locked one
                keep.Add(Add(master, new vdPolyline(master.Document, new gPoints(new[] { new gPoint(0, 100), new gPoint(10, 100), new gPoint(10, 110) }))));
                dups.Add(Line(master, 2, 100, 8, 100));                     // on the polyline's first segment
                keep.Add(Line(master, 0, 120, 10, 120));
                var arcs = new vdPolyline(master.Document, new gPoints(new[] { new gPoint(0, 120), new gPoint(10, 120) }));
                arcs.VertexList[0].Bulge = 1;                               // a half circle over that line's ends
                keep.Add(Add(master, arcs));
                keep.Add(Add(master, new vdCircle(master.Document, new gPoint(50, 50), 5)));
                // The arc of radius 5 from 0 to 1 radian lies on the circle, so the arc goes and
                // the circle stays.
                dups.Add(Add(master, new vdArc(master.Document, new gPoint(50, 50), 5, 0, 1)));
                keep.Add(Add(master, new vdArc(master.Document, new gPoint(50, 50), 6, 0, 1)));
                // The two arcs of radius 6 are equal; which of them is removed is not fixed, so
                // the test asks only that exactly one goes.
                var twin = Add(master, new vdArc(master.Document, new gPoint(50, 50), 6, 0, 1));
                var text = Answer(DialogResult.OK);
                Run(master, "PrepareOverkill");
                Assert.All(dups, f => Assert.True(f.Deleted));
                Assert.All(keep.Take(keep.Count - 2), f => Assert.False(f.Deleted));
                Assert.NotEqual(keep.Last().Deleted, twin.Deleted);           // one of two equal arcs goes
                // 13 copies (10 in the grid, the locked line's, the segment's and the arc) plus
                // one twin arc make 14.
                Assert.Equal("Poistettu " + (dups.Count + 1) + " kuvio(ta)?", text());
                // One undo restores all 51 figures: 37 kept, 13 copies and the twin.
                master.Document.CommandAction.Undo(null);
                Assert.Equal(keep.Count + dups.Count + 1, master.Document.Model.Entities.Cast<vdFigure>().Count(f => !f.Deleted));
            });
        }

        [Fact]
        public void PrepareBlocksExplodesSingleUseBlocksInPlaceAndDropsEmptyOnes()
        {
            Ui.WithMaster(master =>
            {
                // Kerran is inserted once at x 100, Kahdesti twice, and the empty Tyhjä once.
                Block(master, "Kerran", false, 100);
                Block(master, "Kahdesti", false, 0, 30);
                Block(master, "Tyhjä", true, 60);
                var text = Answer(DialogResult.OK);
                Run(master, "PrepareBlocks");
                // Kahdesti, used twice, keeps its inserts; Kerran is exploded and Tyhjä's insert
                // is dropped.
                Assert.Equal(new[] { "Kahdesti", "Kahdesti" }, Live<vdInsert>(master).Select(i => i.Block.Name));
                var line = Assert.Single(Live<vdLine>(master));
                // The exploded line now lies in the model at the insert's place: (0,0)–(10,0)
                // moved by (100,50) ends at (110,50).
                Assert.Equal(0, line.EndPoint.Distance3D(new gPoint(110, 50)), 9);
                Assert.Equal("Purettu 1 yksittäislohko(a)? ja poistettu 1 olematonta lohko(a)?", text());
            });
        }

        // The dialog's check boxes, as the stored defaults set them.
        static bool[] Choices(Form f) => new[] { Field<CheckBox>(f, "Blocks").Checked, Field<CheckBox>(f, "Overkill").Checked };

        [Fact]
        public void StartActionsRunTheChosenActionsInOneUndoStep()
        {
            Ui.WithMaster(master =>
            {
                Block(master, "Kerran", false, 100);
                // a and b are equal lines, so the overlap search removes exactly one of them.
                var a = Line(master, 0, 0, 10, 0);
                var b = Line(master, 0, 0, 10, 0);
                Form dialog = null;
                Func<string> message = null;
                // The first dialog is the start actions dialog: both boxes are ticked there, and a
                // second answer is set for the result message that follows it.
                Answer(DialogResult.OK, f =>
                {
                    dialog = f;
                    Field<CheckBox>(f, "Blocks").Checked = Field<CheckBox>(f, "Overkill").Checked = true;
                    message = Answer(DialogResult.OK);
                });
                Run(master, "StartActions");
                Assert.IsType<StartActionsDialog>(dialog);
                Assert.Empty(Live<vdInsert>(master));
                Assert.Equal(2, Live<vdLine>(master).Count);                // the block's line and one of a, b
                Assert.True(a.Deleted ^ b.Deleted);
                // Each chosen action adds one line to the message, the block result first.
                Assert.Equal("Purettu 1 yksittäislohko(a)? ja poistettu 0 olematonta lohko(a)?\nPoistettu 1 päällekkäistä kuvio(ta)?\n", message());
                // Both actions form one undo step: a single undo brings back the insert and both
                // lines.
                master.Document.CommandAction.Undo(null);
                Assert.Single(Live<vdInsert>(master));
                Assert.False(a.Deleted || b.Deleted);

                // Cancel does nothing.
                Answer(DialogResult.Cancel);
                Run(master, "StartActions");
                Assert.Single(Live<vdInsert>(master));
            });
        }

        [Fact]
        public void OpeningAFileWithAloitusOnOffersTheStartActionsWithTheirStoredDefaults()
        {
            string file = Path.Combine(Path.GetTempPath(), "tcheck-start.vdml");
            Ui.WithMaster(master =>
            {
                try
                {
                    Block(master, "Kerran", false, 100);
                    Line(master, 0, 0, 10, 0);
                    Line(master, 0, 0, 10, 0);
                    Assert.True(master.Document.SaveAs(file));
                    // Käyttö/Aloitus 1 turns the start actions on for opened files; Aloitus/Lohkot
                    // 1 and Päällekkäiset 0 are the defaults the dialog's boxes take.
                    Utility.SettingWrite("Käyttö", "Aloitus", 1);
                    Utility.SettingWrite("Aloitus", "Lohkot", 1);
                    Utility.SettingWrite("Aloitus", "Päällekkäiset", 0);
                    master.Document.UndoHistory.Clear();
                    Form start = null;
                    // OK to the start dialog as it stands, then OK to its result message.
                    Answer(DialogResult.OK, f => { start = f; Answer(DialogResult.OK); });
                    master.FileRecent1.Text = file;
                    // Opening goes through the first recent-file button, whose text holds the
                    // path.
                    Run(master, "FileRecent1");
                    Assert.Equal("Aloitustoimet", start.Text);
                    Assert.Equal(new[] { true, false }, Choices(start));
                    Assert.Empty(Live<vdInsert>(master));
                    // With only Blocks ticked, the block is exploded but both equal lines stay,
                    // three lines in all.
                    Assert.Equal(3, Live<vdLine>(master).Count);
                }
                finally
                {
                    // The finally block puts the settings back even when an assertion fails.
                    Utility.SettingWrite("Käyttö", "Aloitus", 0);
                    Utility.SettingWrite("Aloitus", "Päällekkäiset", 1);
                    File.Delete(file);
                }
            });
        }

        [Fact]
        public void ContentUnitSwitchesMetresAndMillimetresAndScalesTheContentOnlyWhenAsked()
        {
            Ui.WithMaster(master =>
            {
                vdDocument doc = master.Document;
                vdLayer lay0 = doc.Layers.FindName("0");
                // MM_AUTODST 2.5 on layer 0 is followed through the unit changes below.
                Utility.PropertySet(lay0, "MM_AUTODST", 2.5);
                var line = Line(master, 1, 2, 3, 2);
                var dim = Add(master, new vdDimension { DefPoint1 = new gPoint(0, 0), DefPoint2 = new gPoint(1, 0), LinePosition = new gPoint(0, 1) });
                dim.Style = doc.DimStyles.FindName("_VAKIO");
                // ScaleFactor 3 lets the test see that scaling sets it back to 1.
                dim.ScaleFactor = 3;
                Assert.Equal(vdDocument.InsUnitsEnum.InsUnitMeters, doc.InsUnits);

                // Metres to millimetres without scaling: coordinates stay (3 stays 3), but
                // MM_AUTODST becomes 2.5 × 1000 = 2500.
                Run(master, "ContentUnit");                                 // unit only
                Assert.Equal(vdDocument.InsUnitsEnum.InsUnitMillimeters, doc.InsUnits);
                Assert.Equal(3, line.EndPoint.x, 9);
                Assert.Equal(2500, Utility.PropertyGet(lay0, "MM_AUTODST"), 9);

                // Scaling to metres multiplies the content by 0.001 (3 → 0.003, 2 → 0.002), sets
                // the dimension's ScaleFactor to 1, leaves nothing selected and brings MM_AUTODST
                // back to 2.5.
                Run(master, "ContentScaleM");                               // back to metres, scaled
                Assert.Equal(vdDocument.InsUnitsEnum.InsUnitMeters, doc.InsUnits);
                Assert.Equal(0.003, line.EndPoint.x, 9);
                Assert.Equal(0.002, line.EndPoint.y, 9);
                Assert.Equal(1, dim.ScaleFactor);
                Assert.Equal(0, master.Selection.Count);
                Assert.Equal(2.5, Utility.PropertyGet(lay0, "MM_AUTODST"), 9);

                // Scaling to millimetres multiplies by 1000, back to 3.
                Run(master, "ContentScaleMM");
                Assert.Equal(3, line.EndPoint.x, 9);
            });
        }

        [Fact]
        public void ContentScaleScalesAllByTheTypedTrueLengthOfAMeasuredDistance()
        {
            Ui.WithMaster(master =>
            {
                var line = Line(master, 2, 0, 10, 0);
                // The points 0,0 and 10,0 measure 10; typing 25 scales by 25 / 10 = 2.5 about
                // (0,0), so 2 becomes 5 and 10 becomes 25.
                Run(master, "ContentScale", "0,0", "10,0", "25");
                Assert.Equal(5, line.StartPoint.x, 9);
                Assert.Equal(25, line.EndPoint.x, 9);
                // An empty answer keeps the measured 10, a factor of 1.
                Run(master, "ContentScale", "0,0", "10,0", "");              // Enter keeps the measured length
                Assert.Equal(25, line.EndPoint.x, 9);
            });
        }

        [Fact]
        public void QueryPositionLengthAreaAndInfoReportTheirValues()
        {
            Ui.WithMaster(master =>
            {
                var text = Answer(DialogResult.OK);                          // OK: "Merkintä", placed at (7,8)
                // Position 3,4,5, the info placed at 7,8, then an empty answer ends the command;
                // the info block holds the z as the text 5.000.
                Run(master, "QueryPosition", "3,4,5", "7,8", "");
                Assert.EndsWith("X-sijainti (m): 3.000 Y-sijainti (m): 4.000 Z-sijainti (m): 5.000", text());
                var info = Assert.Single(Live<vdInsert>(master));
                Assert.StartsWith("MMINFO_", info.Block.Name);
                Assert.Contains(info.Block.Entities.OfType<vdText>(), t => t.TextString == "5.000");
                Assert.Equal(7, info.InsertionPoint.x, 9);
                text = Answer(DialogResult.Cancel);
                // The path 0,0 → 3,0 → 3,4 is 3 + 4 = 7 long.
                Run(master, "QueryLength", "0,0", "3,0", "3,4", "");
                Assert.Contains("Kuljettu matka (m): 7.000", text());
                text = Answer(DialogResult.Cancel);
                // The same three points bound a right triangle of 3 × 4 / 2 = 6.
                Run(master, "QueryArea", "0,0", "3,0", "3,4", "");
                Assert.Contains("Rajattu ala (m2): 6.000", text());

                Line(master, 0, 0, 30, 40);
                // Zooming to all puts the line on screen, so the pick at its midpoint 15,20 can
                // hit it; its length is √(30² + 40²) = 50.
                master.MenuCommand(master.ZoomAll);
                text = Answer(DialogResult.Cancel);
                Run(master, "QueryInfo", "15,20");
                Assert.Contains("50.000", text());
                Add(master, new vdArc(master.Document, new gPoint(30, 0), 5, 0, Math.PI));
                text = Answer(DialogResult.Cancel);
                // 30,5 is the top of the half circle of radius 5 around (30,0).
                Run(master, "QueryInfo", "30,5");
                Assert.StartsWith("Kaari:", text());
            });
        }

        [Fact]
        public void QueryInlineConstructionLinesAndPenAreGoneWhenItEnds()
        {
            Ui.WithMaster(master =>
            {
                var pen = master.Document.ActivePenColor.ColorFlag;
                int drawn = 0;
                // Every vdInfinityLine added while the query runs is counted.
                master.CAD.AfterAddItem += o => drawn += o is vdInfinityLine ? 1 : 0;
                Run(master, "QueryInline", "0,0", "10,10", "10,0", "");
                // Two construction lines are drawn, yet afterwards the pen colour is as before,
                // none of them remains and no undo step is left.
                Assert.Equal(2, drawn);
                Assert.Equal(pen, master.Document.ActivePenColor.ColorFlag);
                Assert.Empty(master.Document.Model.Entities.OfType<vdInfinityLine>().Where(f => !f.Deleted));
                Assert.Equal(0, master.Document.UndoHistory.UndoStackLength);
            });
        }

        [Fact]
        public void QueryDimensionsRestoresOverriddenTextsOrSelectsThem()
        {
            Ui.WithMaster(master =>
            {
                // This dimension measures 4 but shows the overridden text 5; the second one has no
                // override.
                var dim = Add(master, new vdDimension { DefPoint1 = new gPoint(0, 0), DefPoint2 = new gPoint(4, 0), LinePosition = new gPoint(0, 1), dimText = "5" });
                Add(master, new vdDimension { DefPoint1 = new gPoint(0, 0), DefPoint2 = new gPoint(4, 0), LinePosition = new gPoint(0, 2) });
                var text = Answer(DialogResult.No);
                // No selects the one overridden dimension; Yes, on the next run, clears its text
                // to empty; with none left, the third run only reports that none was found.
                Run(master, "QueryDimensions");
                Assert.Contains("löytyi 1 kappaletta", text());
                Assert.Equal(new vdFigure[] { dim }, master.Selection.Cast<vdFigure>());
                Answer(DialogResult.Yes);
                Run(master, "QueryDimensions");
                Assert.Equal("", dim.dimText);
                text = Answer(DialogResult.OK);
                Run(master, "QueryDimensions");
                Assert.Contains("ei löytynyt", text());
            });
        }

        [Fact]
        public void PrepareOrientationTurnsAllAQuarterClockwiseAndFlattenPutsAllAtZeroLevel()
        {
            Ui.WithMaster(master =>
            {
                var line = Line(master, 0, 0, 10, 0, 5);
                // A quarter turn clockwise takes the end (10,0) to (0,−10).
                Run(master, "PrepareOrientation");
                Assert.Equal(0, line.EndPoint.x, 9);
                Assert.Equal(-10, line.EndPoint.y, 9);

                var circle = Add(master, new vdCircle(master.Document, new gPoint(5, 5, 3), 1));
                vdBlock b = Block(master, "Kerran", false, 0);
                ((vdLine)b.Entities[0]).EndPoint = new gPoint(10, 0, 7);
                // A circle whose extrusion points along x lies in another coordinate system, and
                // flattening names that in its message.
                Add(master, new vdCircle(master.Document, new gPoint(5, 5, 3), 1) { ExtrusionVector = new Vector(1, 0, 0) });
                var text = Answer(DialogResult.OK);
                Run(master, "PrepareFlatten");
                // All z values start at zero or above (5, 5, 3 and 7), so a zero sum means each
                // was brought to 0, including that of the line inside the block.
                Assert.Equal(0, line.StartPoint.z + line.EndPoint.z + circle.Center.z + ((vdLine)b.Entities[0]).EndPoint.z);
                Assert.Contains("poikkeava koordinaatisto", text());
            });
        }

        [Fact]
        public void LayerColoursAreRandomisedAndColouredFiguresMoveToColourLayers()
        {
            Ui.WithMaster(master =>
            {
                vdDocument doc = master.Document;
                var names = new[] { "A", "B", "C", "_MAASTO", "0" };
                // A, B, C and _MAASTO get colour index 7; layer 0 is left as it is.
                foreach (string n in names.Take(4)) (doc.Layers.FindName(n) ?? doc.Layers.Add(n)).PenColor = new vdColor(vdColor.ColorType.Index) { ColorIndex = 7 };
                Run(master, "PrepareRandomLayerColors");
                foreach (string n in names.Take(3))
                {
                    short c = doc.Layers.FindName(n).PenColor.ColorIndex;
                    // A random index lies in 10–249 with a last digit of 0 to 5.
                    Assert.True(c >= 10 && c <= 249 && c % 10 <= 5, n + ": " + c);
                }
                Assert.Equal(7, doc.Layers.FindName("_MAASTO").PenColor.ColorIndex);

                var red = Line(master, 0, 0, 1, 0);
                red.PenColor = new vdColor(System.Drawing.Color.FromArgb(255, 0, 0));
                var plain = Line(master, 0, 0, 1, 0);
                vdLayer layer = plain.Layer;
                // Only the coloured line moves: to a layer named after its colour in hex, which
                // takes that colour, while the line's own colour turns to by-layer.
                Run(master, "PrepareEntityColorLayers");
                Assert.Equal("Väri_FF0000", red.Layer.Name);
                Assert.Equal(System.Drawing.Color.FromArgb(255, 0, 0).ToArgb(), red.Layer.PenColor.AsSystemColor().ToArgb());
                Assert.True(red.PenColor.ByLayer);
                Assert.Same(layer, plain.Layer);
            });
        }

        [Fact]
        public void AnnotateDrawSketchesAPolylineByDraggingUntilEscape()
        {
            Ui.WithMaster(master =>
            {
                Line(master, 0, 0, 100, 100);
                master.MenuCommand(master.ZoomAll);
                // Press at (10,10), drag through (30,10) to (30,40), release, then Escape.
                var steps = new Queue<Action>(new Action[]
                {
                    () => Mouse(master, "OnMouseDown", 10, 10), () => Mouse(master, "OnMouseMove", 30, 10),
                    () => Mouse(master, "OnMouseMove", 30, 40), () => Mouse(master, "OnMouseUp", 30, 40),
                    () => master.Document.PostCommandActionString("\u001b"),
                });
                // The timer ticks on the UI thread while the command waits for input, firing one
                // step every 30 ms and stopping when all are done.
                var timer = new Timer { Interval = 30 };
                timer.Tick += (s, e) => { if (steps.Count > 0) steps.Dequeue()(); else timer.Stop(); };
                timer.Start();
                Run(master, "AnnotateDraw");
                timer.Dispose();
                var sketch = Assert.Single(Live<vdPolyline>(master));
                // Three vertices: the press at (10,10) and the two drag points; comparisons use 0
                // decimals to allow for pixel rounding.
                Assert.Equal(3, sketch.VertexList.Count);
                Assert.Equal(30, sketch.VertexList[2].x, 0);
                Assert.Equal(40, sketch.VertexList[2].y, 0);
            });
        }

        static void Mouse(MasterForm m, string method, double x, double y)
        {
            // The world point becomes pixel coordinates, truncated to integers for the event.
            gPoint p = m.Document.World2PixelMatrix.Transform(new gPoint(x, y));
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(m.CAD, new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)p.x, (int)p.y, 0) });
        }

        /// <summary>
        /// The circle of radius 5 at (15,0), added below, is what the radius and diameter cases
        /// pick at (20,0); the other cases measure their points: 10 across, 5 up, the 3-4-5
        /// triangle gives 5 aligned, the automatic one placed at 15,2 gives the vertical 5, and the
        /// angle between the x and y axes is 90.
        /// </summary>
        [Theory]
        [InlineData("DimensionHorz", 10, "0,0", "10,5", "5,8")]
        [InlineData("DimensionVert", 5, "0,0", "10,5", "15,2")]
        [InlineData("DimensionAligned", 5, "0,0", "3,4", "0,5")]
        [InlineData("DimensionAuto", 5, "0,0", "10,5", "15,2")]
        [InlineData("DimensionRadius", 5, "20,0", "30,10")]
        [InlineData("DimensionDiameter", 10, "20,0", "30,10")]
        [InlineData("DimensionAngle", 90, "0,0", "10,0", "0,10", "5,5")]
        public void DimensionCommandsAddTheirMeasure(string button, double measure, params string[] answers)
        {
            Ui.WithMaster(master =>
            {
                Add(master, new vdCircle(master.Document, new gPoint(15, 0), 5));
                master.MenuCommand(master.ZoomAll);
                Run(master, button, answers);
                var dim = Assert.Single(Live<vdDimension>(master));
                Assert.Equal(measure, dim.Measurement, 6);
            });
        }

        [Fact]
        public void ContinuousDimensionsRunFromTheFirstPointOrChainAndPUndoesTheLast()
        {
            Ui.WithMaster(master =>
            {
                // Continuous from the first point: 0,0 → 10,0 placed at 5,5 gives 10, 20,0 gives
                // 20 from 0,0, 30,0 is taken back by P and the empty answer ends it.
                Run(master, "DimensionAutoContinuous", "0,0", "10,0", "5,5", "20,0", "30,0", "P", "");
                Assert.Equal(new double[] { 10, 20 }, Live<vdDimension>(master).Select(d => Math.Round(d.Measurement, 6)));
                Assert.True(Live<vdDimension>(master).All(d => d.DefPoint1.x == 0));
                // One undo removes the whole series.
                master.Document.CommandAction.Undo(null);
                Assert.Empty(Live<vdDimension>(master));

                // The chained form measures from each last point: 0→10, 10→25 and 25→30 give 10,
                // 15 and 5.
                Run(master, "DimensionAutoContinuous2", "0,0", "10,0", "5,5", "25,0", "30,0", "");
                Assert.Equal(new double[] { 10, 15, 5 }, Live<vdDimension>(master).Select(d => Math.Round(d.Measurement, 6)));
            });
        }

        [Fact]
        public void StyleBoxesRestyleTheSelectionOrSetTheActiveStyle()
        {
            Ui.WithMaster(master =>
            {
                vdDocument doc = master.Document;
                // Opening the Check tab by its click, followed by MenuUpdate, fills the style
                // boxes the test picks from.
                Field<DevComponents.DotNetBar.RibbonTabItem>(master, "CheckTab").RaiseClick();
                var other = doc.DimStyles.Add("Toinen");
                var ts = doc.TextStyles.Add("Toinen");
                var dim = Add(master, new vdDimension { DefPoint1 = new gPoint(0, 0), DefPoint2 = new gPoint(4, 0), LinePosition = new gPoint(0, 1) });
                var txt = Add(master, new vdText { TextString = "a", InsertionPoint = new gPoint(0, 0) });
                master.MenuUpdate();
                // With nothing selected, the box sets the document's active dimension style.
                Commit(master.DimensionStyle, "Toinen");
                Assert.Same(other, doc.ActiveDimStyle);
                master.MenuUpdate();
                Assert.Equal("Toinen", master.DimensionStyle.SelectedItem);
                master.Selection.AddItem(dim, true);
                // With the dimension selected, the box restyles only it; the active style stays
                // Toinen, as checked below.
                Commit(master.DimensionStyle, "_VAKIO");
                Assert.Equal("_VAKIO", dim.Style.Name);
                master.Selection.AddItem(txt, true);
                Commit(master.TextStyle, "Toinen");
                Assert.Same(ts, txt.Style);
                Assert.Same(other, doc.ActiveDimStyle);

                // A selected dimension's style stays in the box however often the menus update.
                master.Selection.AddItem(dim, true);
                master.SelectionChanged();
                master.MenuUpdate();
                master.MenuUpdate();
                Assert.Equal("_VAKIO", master.DimensionStyle.SelectedItem);
            });
        }

        static void Commit(ComboBox box, string item)
        {
            // Setting SelectedIndex alone raises no SelectionChangeCommitted, which WinForms
            // raises only for a user's choice, so the handler is called by reflection.
            box.SelectedIndex = box.Items.IndexOf(item);
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void TextCommandsAddEditAndPointTexts()
        {
            Ui.WithMaster(master =>
            {
                Run(master, "TextInsert", "1,2", "Teksti");
                var text = Assert.Single(Live<vdText>(master));
                Assert.Equal("Teksti", text.TextString);
                master.Selection.AddItem(text, true);
                // TextEdit changes the selected text; one undo restores the old string.
                Run(master, "TextEdit", "Uusi");
                Assert.Equal("Uusi", text.TextString);
                master.Document.CommandAction.Undo(null);
                Assert.Equal("Teksti", text.TextString);

                // The | in the answer becomes the paragraph break \P of the multiline text.
                Run(master, "TextMultiline", "5,5", "A|B");
                Assert.Equal("A\\PB", Assert.Single(Live<vdMText>(master)).TextString);

                // An arrow from 0,0 to 10,10 with its text; its second vertex is the typed end
                // point.
                Run(master, "TextArrow", "0,0", "10,10", "Nuoli");
                var leader = Assert.Single(Live<vdLeader>(master));
                Assert.Equal("Nuoli", leader.LeaderMText.TextString);
                Assert.Equal(10, leader.VertexList[1].x, 9);
            });
        }
    }
}
