/*
 * Tests the Calc tab of the main form: count, line, area and wall marks, the ribbon fields that
 * set a figure's or layer's calculation, picking, the totals report, the orbit and the freehand
 * sketch. Each test runs inside Ui.WithMaster and answers prompts through Ui.Command. It reaches
 * protected WinForms handlers (OnKeyDown, OnClick, mouse events) by reflection, since they can't
 * be raised from outside. Calculation settings live as properties such as MM_CLC, MM_LEN and
 * MM_ELE on figures and layers, and Utility.PropertyGet reads them back.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using Xunit;

namespace mm.Tests
{
    public class CalcCommandsTests
    {
        // Opens the Calc tab as a click on it does, so that its totals are shown in the ribbon.
        static void Open(MasterForm master) => master.Ribbon.Items.OfType<RibbonTabItem>().Single(t => t.Name == "CalcTab").RaiseClick();
        // The totals follow a change of the selection: "Select none" shows those of the active layer.
        static void Refresh(MasterForm master) => master.MenuCommand(master.SelectNone);
        // Types a text into a ribbon field and presses Enter.
        static void Enter(Control control, string text)
        {
            control.Text = text;
            // OnKeyDown is protected, so it is called by reflection; the Return key is what makes
            // the field apply the typed text.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new KeyEventArgs(Keys.Return) });
        }
        /// <summary>
        /// Click and Mouse reach the protected OnClick and mouse handlers by name in the same way.
        /// </summary>
        static void Click(Control c) => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        static void Mouse(Control c, string method, MouseEventArgs e) => typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        /// <summary>
        /// Expected ribbon texts are built with Utility.NumberFormat, so their decimals and unit
        /// match the texts they are compared with.
        /// </summary>
        static string M(MasterForm master, double v, Utility.NumberUnit unit) => Utility.NumberFormat(master, v, unit);

        [Fact]
        public void CountMarksArePlacedOneAtATimeOrContinuouslyWithUndo()
        {
            Ui.WithMaster(master =>
            {
                Open(master);
                // One count mark at (10,20) is an insert of block MM_MARK at scale 0.5 with MM_CLC
                // 1, so it is counted.
                Ui.Command(master, master.MarkCount, "10,20");
                var mark = Ui.Figures(master).OfType<vdInsert>().Single();
                Assert.Equal("MM_MARK", mark.Block.Name);
                Assert.Equal(0.5, mark.Xscale, 9);
                Assert.Equal(1, Utility.PropertyGet(mark, "MM_CLC", 0));

                // Turning on continuous marking checks the menu item and stores MM_CCM 1 on layer
                // 0.
                master.MenuCommand(master.MarkContinuous);
                Assert.True(master.MarkContinuous.Checked);
                Assert.Equal(1, Utility.PropertyGet(master.Document.Layers.FindName("0"), "MM_CCM", 0));
                // In continuous mode one command takes many points: 1,1 and 2,2 are placed, P
                // takes back 2,2, 3,3 is placed and Escape ends it, so the x values read 10 (the
                // first mark), 1 and 3.
                Ui.Command(master, master.MarkCount, "1,1|2,2|P|3,3|\u001b");
                Assert.Equal(new[] { 10.0, 1, 3 }, Ui.Figures(master).OfType<vdInsert>().Select(f => f.InsertionPoint.x));
                // Before the first mark P is no answer: the drawing keeps its last mark.
                Ui.Command(master, master.MarkCount, "P|\u001b");
                Assert.Equal(3, Ui.Figures(master).OfType<vdInsert>().Count());
                // Three counted marks give 3 pieces once the totals are refreshed.
                Refresh(master);
                Assert.Equal(M(master, 3, Utility.NumberUnit.Pcs), master.ResultCount.Text);
            });
        }

        [Fact]
        public void LineAndAreaMarksLieAtTheLayerElevationAndAreTotalled()
        {
            Ui.WithMaster(master =>
            {
                Open(master);
                // The typed elevation is stored as MM_ELE on the active layer, and the marks made
                // after it take it as their z.
                Enter(master.ResultElevation, "2.5");
                Assert.Equal(2.5, Utility.PropertyGet(master.Document.ActiveLayer, "MM_ELE"));
                // The line mark 0,0 → 10,0 → 10,5, ended by an empty answer, is 15 m long, and
                // each of its vertices lies at z 2.5.
                Ui.Command(master, master.MarkLine, "0,0|10,0|10,5|");
                var line = Ui.Figures(master).OfType<vdPolyline>().Single();
                Assert.All(line.VertexList.Cast<Vertex>(), v => Assert.Equal(2.5, v.z));
                // The closed 4 × 3 area mark gives 12 m² and a 14 m perimeter; with the polyline
                // that makes 2 pieces and 15 + 14 = 29 m of length.
                Ui.Command(master, master.MarkArea, "0,0|4,0|4,3|0,3|C");
                var area = Ui.Figures(master).OfType<vdPolyhatch>().Single();
                Assert.Equal(1, Utility.PropertyGet(area, "MM_CLC", 0));
                Refresh(master);
                Assert.Equal(M(master, 2, Utility.NumberUnit.Pcs), master.ResultCount.Text);
                Assert.Equal(M(master, 15 + 14, Utility.NumberUnit.m), master.ResultLength.Text);
                Assert.Equal(M(master, 12, Utility.NumberUnit.m2), master.ResultArea.Text);
            });
        }

        [Fact]
        public void WallMarkOutlinesThePathByItsWidth()
        {
            Ui.WithMaster(master =>
            {
                Open(master);
                // Width 1, then the path 0,0 → 10,0 → 20,20; P takes back 20,20, 10,5 is added and
                // Escape ends, leaving the path 0,0 → 10,0 → 10,5 as one closed outline of six
                // vertices.
                Ui.Command(master, master.MarkWall, "1|0,0|10,0|20,20|P|10,5|\u001b");
                var wall = Ui.Figures(master).OfType<vdPolyline>().Single();
                Assert.Equal(VectorDraw.Professional.Constants.VdConstPlineFlag.PlFlagCLOSE, wall.Flag);
                Assert.Equal(6, wall.VertexList.Count);
                // The undo depth is read before the refresh, so the check below sees only what
                // computing the totals leaves.
                int undo = master.Document.UndoHistory.UndoStackLength;
                Refresh(master);
                // 14 m² is 10 × 1 plus 5 × 1, less the 1 × 1 corner the two legs of the band
                // share.
                Assert.Equal(M(master, 14, Utility.NumberUnit.m2), master.ResultArea.Text);
                // Taking the outline's area leaves no undo step.
                Assert.Equal(undo, master.Document.UndoHistory.UndoStackLength);
            });
        }

        [Fact]
        public void RibbonControlsSetTheCalculationOfTheSelection()
        {
            Ui.WithMaster(master =>
            {
                Open(master);
                var line = new vdLine(new gPoint(0, 0), new gPoint(10, 0));
                master.Document.ActiveLayOut.Entities.AddItem(line);
                // The line has no calculation set yet; selecting all (only this line) shows its 10
                // m, since the totals follow the selection.
                master.MenuCommand(master.SelectAll);
                Assert.Equal(M(master, 10, Utility.NumberUnit.m), master.ResultLength.Text);
                // Each control below applies to the selected line: include sets MM_CLC 1, the
                // minus button MM_LEN −1, height 2500 becomes a thickness of 2.5, elevation 3 sets
                // z and the category moves it to layer SEINÄT.
                master.CategoryInclude.RaiseClick();
                master.ResultLengthMinus.RaiseClick();
                Enter(master.ResultHeight, "2500");
                Enter(master.ResultElevation, "3");
                Enter(master.CategoryList, "SEINÄT");
                Assert.Equal(1, Utility.PropertyGet(line, "MM_CLC", 0));
                Assert.Equal(-1, Utility.PropertyGet(line, "MM_LEN", 0));
                Assert.Equal(2.5, line.Thickness);
                Assert.Equal(3, line.StartPoint.z);
                Assert.Equal("SEINÄT", line.Layer.Name);
                // The minus setting makes the length −10 m, while the wall area stays positive: 10
                // × 2.5 = 25 m².
                Assert.Equal(M(master, -10, Utility.NumberUnit.m), master.ResultLength.Text);
                Assert.Equal(M(master, 25, Utility.NumberUnit.m2), master.ResultWall.Text);
            });
        }

        [Fact]
        public void CategoryWithNoNameIsRefused()
        {
            Ui.WithMaster(master =>
            {
                Open(master);
                int layers = master.Document.Layers.Count;
                Enter(master.CategoryList, "");
                Assert.Equal(layers, master.Document.Layers.Count);
            });
        }

        [Fact]
        public void PickCopiesAFiguresCalculationToTheActiveLayer()
        {
            Ui.WithMaster(master =>
            {
                Open(master);
                var doc = master.Document;
                var line = new vdLine(new gPoint(0, 0), new gPoint(10, 0));
                // The line is set up by hand, outside any command, on its own layer PUTKET with
                // MM_CLC 1 and MM_LEN −1.
                line.SetUnRegisterDocument(doc);
                line.setDocumentDefaults();
                line.Layer = doc.Layers.Add("PUTKET");
                Utility.PropertySet(line, "MM_CLC", 1);
                Utility.PropertySet(line, "MM_LEN", -1);
                doc.ActiveLayOut.Entities.AddItem(line);
                // Picking at 5,0 hits the line: its layer becomes active and takes the line's
                // calculation, so the layer totals read −10 m.
                Ui.Command(master, master.ResultPick, "5,0");
                Assert.Same(line.Layer, doc.ActiveLayer);
                Assert.Equal(1, Utility.PropertyGet(doc.ActiveLayer, "MM_CLC", 0));
                Assert.Equal(-1, Utility.PropertyGet(doc.ActiveLayer, "MM_LEN", 0));
                Refresh(master);
                Assert.Equal(M(master, -10, Utility.NumberUnit.m), master.ResultLength.Text);
            });
        }

        [Fact]
        public void ReportListsTheTotalsByLayerOrByFigureAndInsertsThemAsAnInfoBlock()
        {
            Ui.WithMaster(master =>
            {
                Open(master);
                var doc = master.Document;
                // The layer's name keeps its braces in the report (asserted below), and pen colour
                // index 1 shows as red there.
                doc.ActiveLayer = doc.Layers.Add("Alue {1}");
                doc.ActiveLayer.PenColor = new VectorDraw.Professional.vdObjects.vdColor { ColorIndex = 1 };
                foreach (double y in new[] { 0.0, 1 })
                {
                    var line = new vdLine(new gPoint(0, y), new gPoint(10, y));
                    line.SetUnRegisterDocument(doc);
                    line.setDocumentDefaults();
                    Utility.PropertySet(line, "MM_CLC", 1);
                    doc.ActiveLayOut.Entities.AddItem(line);
                }
                string grouped = null, detail = null;
                System.Drawing.Color colour = System.Drawing.Color.Empty;
                // Registered before the command, this handler runs when the report dialog opens:
                // it reads the by-layer text, switches to the by-figure view with CalcDetail,
                // reads that text and the colour of its first data row, then inserts the report
                // with ListInsert.
                Ui.OnDialog(form =>
                {
                    var text = (RichTextBox)form.Controls.Find("ListText", true)[0];
                    grouped = text.Text;
                    Click(form.Controls.Find("CalcDetail", true)[0]);
                    detail = text.Text;
                    // The first row after the title and the heading names the first figure's layer in its colour.
                    text.Select(detail.IndexOf('\n', detail.IndexOf('\n') + 1) + 1, 1);
                    colour = text.SelectionColor;
                    Click(form.Controls.Find("ListInsert", true)[0]);
                });
                // The answer 100,100 places the inserted report, which lands as an MMINFO_ block
                // insert at x 100.
                Ui.Command(master, master.CategoryReport, "100,100|");
                string total = "\t" + M(master, 2, Utility.NumberUnit.Pcs) + "\t" + M(master, 20, Utility.NumberUnit.m) + "\t";
                Assert.Contains(total, grouped);
                Assert.Contains("Alue {1}\t", grouped);
                Assert.Equal(System.Drawing.Color.Red.ToArgb(), colour.ToArgb());
                string[] rows = detail.Split('\n');
                // By figure, each 10 m line has its own row of 1 piece and 10 m, and the single
                // total row begins with Yhteens.
                Assert.Equal(2, rows.Count(l => l.Contains("\t" + M(master, 1, Utility.NumberUnit.Pcs) + "\t" + M(master, 10, Utility.NumberUnit.m) + "\t")));
                Assert.StartsWith("Yhteens", rows.Single(l => l.Contains(total)));
                var info = Ui.Figures(master).OfType<vdInsert>().Single();
                Assert.StartsWith("MMINFO_", info.Block.Name);
                Assert.Equal(100, info.InsertionPoint.x, 9);
            });
        }

        // The Calc tab's orbit runs the View tab's orbit command (no button of its own: it runs by its name).
        [Fact]
        public void CalcViewOrbitRunsTheOrbit()
        {
            Ui.WithMaster(master =>
            {
                Open(master);
                var started = new System.Collections.Generic.List<string>();
                // Every action that starts on the CAD control is recorded by name.
                master.CAD.ActionStart += (object sender, string name, ref bool cancel) => started.Add(name);
                Ui.Command(master, new ButtonItem("CalcViewOrbit"), "");
                Assert.Contains("BaseAction_ActionUserDynamicRot", started);
                Assert.True(master.Idle);
            });
        }

        // The sketch actions serve the Check tab's freehand drawing: a move farther than the tolerance adds a vertex, a shorter one moves the last.
        [Fact]
        public void SketchFollowsTheCursorUntilTheButtonIsReleased()
        {
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                // A pixel is a quarter of the tolerance (0.001) here.
                doc.ViewCenter = new gPoint(0.01, 0);
                doc.ViewSize = master.CAD.ClientSize.Height * 0.00025;
                Action stroke = null;
                // The command below runs its own input loop, so the stroke is queued with
                // BeginInvoke and queues itself again until the sketch action is active.
                stroke = () =>
                {
                    if (!(doc.ActiveLayOut.OverAllActiveAction is ActionSketchDraw)) { master.BeginInvoke(stroke); return; }
                    // From the start point 0, a move to 0.01 adds a vertex; 0.0105 is only 0.0005
                    // (two pixels) away, so it moves that vertex; 0.02 is 0.0095 away, so it adds
                    // another, giving 0, 0.0105, 0.02.
                    foreach (double x in new[] { 0.01, 0.0105, 0.02 })
                    {
                        gPoint p = doc.World2PixelMatrix.Transform(new gPoint(x, 0));
                        Mouse(master.CAD, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, (int)p.x, (int)p.y, 0));
                    }
                    Mouse(master.CAD, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    doc.PostCommandActionString("\u001b");
                };
                master.BeginInvoke(stroke);
                Ui.Command(master, master.AnnotateDraw, "0,0");
                var poly = Ui.Figures(master).OfType<vdPolyline>().Single();
                // Rounding to 0.0005, two pixels, takes up the truncation of the pixel coordinates
                // to integers.
                Assert.Equal(new[] { 0, 0.0105, 0.02 }, poly.VertexList.Cast<Vertex>().Select(v => Math.Round(v.x / 0.0005) * 0.0005));
            });
        }
    }
}
