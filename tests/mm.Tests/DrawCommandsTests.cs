/*
 * Drives the drawing program's insert and modify commands on a MasterForm and checks the figures
 * they leave in the active layout. Each test runs inside Ui.WithMaster and builds figures with
 * Add, Poly and Select. It then starts a command either through Ui.Command, with a ribbon item and
 * '|'-separated answers, or through MenuCommand, with Ui.OnDialog setting up how a dialog is
 * filled in and closed. Commands without a ribbon field get a new ButtonItem carrying the
 * command's name. Assertions cover figure types, lengths, coordinates, deleted flags, selection,
 * drawing order, undo stack length and values kept as properties of layer "0".
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using Xunit;

namespace mm.Tests
{
    public class DrawCommandsTests
    {
        // Posts the answers (separated by '|') for the coming prompts, then runs the ribbon button.
        static BaseItem Button(MasterForm master, string name) =>
            (BaseItem)typeof(MasterForm).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(master);
        /// <summary>
        /// Attaches the figure to the master's document, gives it the document's defaults and
        /// appends it to the active layout's entities. It returns the same object so a test can
        /// build, add and keep a reference in one expression.
        /// </summary>
        static T Add<T>(MasterForm master, T figure) where T : vdFigure
        {
            figure.SetUnRegisterDocument(master.Document);
            figure.setDocumentDefaults();
            master.Document.ActiveLayOut.Entities.AddItem(figure);
            return figure;
        }
        /// <summary>
        /// Adds each figure to the master's selection in argument order, so commands that read the
        /// selection find these figures already picked.
        /// </summary>
        static void Select(MasterForm master, params vdFigure[] figures)
        {
            foreach (vdFigure f in figures) master.Selection.AddItem(f, true);
        }
        /// <summary>
        /// Reads xy as flat x,y pairs, so an odd count throws at xy[i + 1]. For example,
        /// (0,0,1,0,1,1) gives the three vertices (0,0), (1,0) and (1,1). The polyline is left
        /// open; tests set Flag themselves when they need it closed.
        /// </summary>
        static vdPolyline Poly(MasterForm master, params double[] xy)
        {
            var v = new Vertexes();
            for (int i = 0; i < xy.Length; i += 2) v.Add(new gPoint(xy[i], xy[i + 1]));
            return Add(master, new vdPolyline(master.Document) { VertexList = v });
        }

        [Theory]
        [InlineData("InsertPoint", "1,2|\u001b", "vdPoint", 0)]
        [InlineData("InsertLine", "0,0|3,4|", "vdLine", 5)]
        [InlineData("InsertPoly", "0,0|4,0|4,3|", "vdPolyline", 7)]
        [InlineData("InsertRect", "0,0|4,3", "vdRect", 14)]
        [InlineData("InsertXLine", "0,0|1,1|", "vdInfinityLine:XLine", 0)]
        [InlineData("InsertXRay", "0,0|1,0|", "vdInfinityLine:Ray", 0)]
        [InlineData("InsertCircleCR", "0,0|2", "vdCircle", 4 * Math.PI)]
        [InlineData("InsertCircle2P", "0,0|4,0", "vdCircle", 4 * Math.PI)]
        [InlineData("InsertCircle3P", "2,0|0,2|-2,0", "vdCircle", 4 * Math.PI)]
        [InlineData("InsertArcCE", "0,0|2,0|0,2", "vdArc", Math.PI)]
        [InlineData("InsertArc3P", "2,0|0,2|-2,0", "vdArc", 2 * Math.PI)]
        [InlineData("InsertEllipse", "0,0|3,0|1", "vdEllipse", 0)]
        public void InsertButtonsDrawTheirFigure(string button, string answers, string type, double length)
        {
            Ui.WithMaster(master =>
            {
                int before = Ui.Figures(master).Length;
                Ui.Command(master, Button(master, button), answers);
                // The new figure is taken to be the last one listed, and the count check below
                // confirms that exactly one was added.
                vdFigure f = Ui.Figures(master).Last();
                Assert.Equal(before + 1, Ui.Figures(master).Length);
                // Infinity lines get ':' and their InfinityType appended, so an XLine and a Ray
                // compare as different expectations.
                Assert.Equal(type, f.GetType().Name + (f is vdInfinityLine x ? ":" + x.InfinityType : ""));
                // A length of 0 skips the check; this covers points, unbounded lines and the
                // ellipse.
                if (length > 0) Assert.Equal(length, ((vdCurve)f).Length(), 6);
            });
        }

        [Theory]
        [InlineData("ModifyMove", "0,0|5,5", 1, "5,5,15,5")]
        [InlineData("ModifyRotate", "0,0|90", 1, "0,0,0,10")]
        [InlineData("ModifyScale", "2,0|3", 1, "-4,0,26,0")]
        [InlineData("ModifyMoveMirror", "0,0|0,1", 1, "0,0,-10,0")]
        [InlineData("ModifyCopy", "0,0|0,5|0,10|\u001b", 3, "0,10,10,10")]
        [InlineData("ModifyCopyMirror", "0,0|0,1", 2, "0,0,-10,0")]
        public void TransformButtonsMoveOrCopyTheSelection(string button, string answers, int lines, string last)
        {
            // Each case transforms the line (0,0)-(10,0). Scale about 2,0 by 3 maps x to
            // (x-2)*3+2, giving -4 and 26. Mirroring across the y axis sends the end to -10. Copy
            // places two copies, 5 and 10 up, before the escape ends it, which makes 3 lines.
            // Copy-mirror keeps the original, which makes 2 lines.
            Ui.WithMaster(master =>
            {
                Select(master, Add(master, new vdLine(new gPoint(0, 0), new gPoint(10, 0))));
                Ui.Command(master, Button(master, button), answers);
                var all = Ui.Figures(master).OfType<vdLine>().ToArray();
                Assert.Equal(lines, all.Length);
                double[] e = last.Split(',').Select(double.Parse).ToArray();
                vdLine l = all.Last();
                // Rounding to 9 decimals absorbs floating error, such as cos 90° not being exactly
                // 0 after the rotation. Adding 0.0 turns a negative zero into a positive one.
                Assert.Equal(e, new[] { l.StartPoint.x, l.StartPoint.y, l.EndPoint.x, l.EndPoint.y }.Select(v => Math.Round(v, 9) + 0.0));
                // Every transform is expected to leave the selection empty once it ends.
                Assert.Equal(0, master.Selection.Count);
            });
        }

        [Fact]
        public void EraseAsksFirstAndDeletesOnlyOnYes()
        {
            Ui.WithMaster(master =>
            {
                var line = Add(master, new vdLine(new gPoint(0, 0), new gPoint(1, 0)));
                Select(master, line);
                // The first answer is No, and the line must survive; only the later Yes may delete
                // it.
                Ui.OnDialog(f => f.DialogResult = DialogResult.No);
                master.MenuCommand(master.ModifyErase);
                Assert.False(line.Deleted);
                Ui.OnDialog(f => f.DialogResult = DialogResult.Yes);
                master.MenuCommand(master.ModifyErase);
                Assert.True(line.Deleted);
            });
        }

        [Fact]
        public void ExplodeSplitsFiguresAndPassesAttributesAndIfcParentOn()
        {
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                // Three vertices explode into 2 lines, and each block insert into 1 line, so 4
                // lines in all.
                var poly = Poly(master, 0, 0, 1, 0, 1, 1);
                vdBlock blk = doc.Blocks.Add("B");
                var part = new vdLine(new gPoint(0, 0), new gPoint(1, 0));
                // The block's line starts with an empty parent ID. Only its copy exploded from the
                // IfcElementAssembly insert, placed at x=5, is expected to receive that insert's
                // "P1".
                part.XProperties.Add("MMIFC_ParentID").PropValue = "";
                blk.Entities.AddItem(part);
                var assembly = Add(master, new vdInsert(doc, blk, new gPoint(5, 0), 0, 1, 1, 1));
                assembly.XProperties.Add("MMIFC_Type").PropValue = "IfcElementAssembly";
                assembly.XProperties.Add("MMIFC_ParentID").PropValue = "P1";
                var plain = Add(master, new vdInsert(doc, blk, new gPoint(9, 0), 0, 1, 1, 1));
                var attrib = new vdAttrib { TagString = "NRO", ValueString = "42" };
                plain.Attributes.AddItem(attrib);
                Select(master, poly, assembly, plain);
                master.MenuCommand(master.ModifyExplode);
                Assert.True(poly.Deleted && assembly.Deleted && plain.Deleted);
                var lines = Ui.Figures(master).OfType<vdLine>().ToArray();
                Assert.Equal(4, lines.Length);
                Assert.Equal("P1", lines.Single(l => l.StartPoint.x == 5).XProperties.FindName("MMIFC_ParentID").PropValue);
                // After exploding, the attribute's TagString holds its former value "42".
                Assert.Equal("42", attrib.TagString);
            });
        }

        [Fact]
        public void AsPolylineReplacesACircleAndReverseTurnsAPolyline()
        {
            Ui.WithMaster(master =>
            {
                var circle = Add(master, new vdCircle(master.Document, new gPoint(0, 0), 1));
                // The circle is put on its own layer so the check below can show that the new
                // polyline goes to the active layer instead.
                circle.Layer = master.Document.Layers.Add("KAARET");
                Select(master, circle);
                master.MenuCommand(master.ModifyAsPolyline);
                Assert.True(circle.Deleted);
                var poly = Ui.Figures(master).OfType<vdPolyline>().Single();
                // 2π is the length of a unit circle, checked to 1 decimal only.
                Assert.Equal(2 * Math.PI, poly.Length(), 1);
                Assert.Same(master.Document.ActiveLayer, poly.Layer);

                var p = Poly(master, 0, 0, 1, 0, 1, 1);
                Select(master, p);
                master.MenuCommand(master.ModifyReverse);
                // The vertices (0,0), (1,0), (1,1) have x+y of 0, 1 and 2, so the reversed order
                // reads 2, 1, 0.
                Assert.Equal(new[] { 2.0, 1, 0 }, p.VertexList.Cast<Vertex>().Select(v => v.x + v.y));
            });
        }

        [Fact]
        public void JoinMakesOneClosedPolylineAndRollsBackWhenNothingJoins()
        {
            Ui.WithMaster(master =>
            {
                // The lines a, b and c form a closed 3-4-5 triangle with perimeter 12. The line
                // far touches none of them, so it must stay as it is.
                var a = Add(master, new vdLine(new gPoint(0, 0), new gPoint(4, 0)));
                var b = Add(master, new vdLine(new gPoint(4, 0), new gPoint(4, 3)));
                var c = Add(master, new vdLine(new gPoint(4, 3), new gPoint(0, 0)));
                var far = Add(master, new vdLine(new gPoint(50, 50), new gPoint(60, 50)));
                Select(master, a, b, c, far);
                master.MenuCommand(master.ModifyJoin);
                var joined = Ui.Figures(master).OfType<vdPolyline>().Single();
                Assert.Equal(VectorDraw.Professional.Constants.VdConstPlineFlag.PlFlagCLOSE, joined.Flag);
                Assert.Equal(3, joined.VertexList.Count);
                Assert.Equal(12, joined.Length(), 6);
                Assert.False(far.Deleted);

                // Joining far alone finds nothing to join. An unchanged undo stack length shows
                // that the command left no undo entry behind.
                int undo = master.Document.UndoHistory.UndoStackLength;
                Select(master, far);
                master.MenuCommand(master.ModifyJoin);
                Assert.False(far.Deleted);
                Assert.Equal(undo, master.Document.UndoHistory.UndoStackLength);
            });
        }

        [Theory]
        [InlineData("ModifyMeasure", "3", false, "3,3,3,1")]
        [InlineData("ModifyDivide", "4", false, "2.5,2.5,2.5,2.5")]
        [InlineData("ModifyMeasure", "4", true, "4,4,4,4,4")]
        [InlineData("ModifyDivide", "4", true, "5,5,5,5")]
        public void MeasureAndDivideCutLinesAndPolylines(string button, string answer, bool polyline, string pieces)
        {
            // The line has length 10. Measuring by 3 leaves 3,3,3 and a remainder of 1, and
            // dividing into 4 gives 2.5 each. The polyline (0,0)-(10,0)-(10,10) has length 20, so
            // measuring by 4 gives five pieces of 4, and dividing into 4 gives 5 each.
            Ui.WithMaster(master =>
            {
                vdCurve curve = polyline ? (vdCurve)Poly(master, 0, 0, 10, 0, 10, 10) : Add(master, new vdLine(new gPoint(0, 0), new gPoint(10, 0)));
                Select(master, curve);
                Ui.Command(master, Button(master, button), answer);
                Assert.True(curve.Deleted);
                Assert.Equal(pieces, string.Join(",", Ui.Figures(master).OfType<vdCurve>().Select(f => Math.Round(f.Length(), 9))));
            });
        }

        [Fact]
        public void ExtendDistanceLengthensTheNearerEndAndRemembersTheDistance()
        {
            Ui.WithMaster(master =>
            {
                var p = Poly(master, 0, 0, 10, 0);
                Select(master, p);
                // The distance is 5, and the pick 9,0 is nearer the end at x=10, so that end
                // reaches 15.
                Ui.Command(master, master.ModifyExtendDistance, "5|9,0");
                Assert.Equal(15, p.VertexList.Last().x, 9);
                // The distance is kept on layer "0" under MM_EXTDST, which is what lets the empty
                // answer below reuse it.
                Assert.Equal(5, Utility.PropertyGet(master.Document.Layers.FindName("0"), "MM_EXTDST"));
                Select(master, p);
                // An empty distance answer reuses the 5. The pick 1,0 is nearer the start, so that
                // end moves to -5.
                Ui.Command(master, master.ModifyExtendDistance, "|1,0");
                Assert.Equal(-5, p.VertexList[0].x, 9);
                // Starting from 2 vertices, a count of 4 means each extension added a vertex.
                Assert.Equal(4, p.VertexList.Count);
            });
        }

        [Fact]
        public void FrontAndBackChangeTheDrawingOrder()
        {
            Ui.WithMaster(master =>
            {
                var a = Add(master, new vdLine(new gPoint(0, 0), new gPoint(1, 0)));
                var b = Add(master, new vdLine(new gPoint(0, 1), new gPoint(1, 1)));
                var entities = master.Document.ActiveLayOut.Entities;
                Select(master, b);
                master.MenuCommand(master.ModifyBack);
                // Drawing order is the order in the layout's entity list, so back moves b before a
                // and front moves it after.
                Assert.True(entities.IndexOf(b) < entities.IndexOf(a));
                Select(master, b);
                master.MenuCommand(master.ModifyFront);
                Assert.True(entities.IndexOf(b) > entities.IndexOf(a));
            });
        }

        [Fact]
        public void OffsetAddsAParallelCopyOnThePickedSide()
        {
            Ui.WithMaster(master =>
            {
                var line = Add(master, new vdLine(new gPoint(0, 0), new gPoint(10, 0)));
                Select(master, line);
                // Offset distance 2, with the pick 5,-7 below the line, so the copy lies at y=-2
                // and keeps its length of 10.
                Ui.Command(master, master.ModifyOffset, "2|5,-7");
                vdLine copy = Ui.Figures(master).OfType<vdLine>().Last();
                Assert.NotSame(line, copy);
                Assert.Equal(-2, copy.StartPoint.y, 9);
                Assert.Equal(10, copy.Length(), 9);
            });
        }

        [Fact]
        public void FillMakesASolidHatchOfTheSelectedCurve()
        {
            Ui.WithMaster(master =>
            {
                var rect = Poly(master, 0, 0, 4, 0, 4, 3, 0, 3);
                rect.Flag = VectorDraw.Professional.Constants.VdConstPlineFlag.PlFlagCLOSE;
                Select(master, rect);
                master.MenuCommand(master.InsertFill);
                var hatch = Ui.Figures(master).OfType<vdPolyhatch>().Single();
                Assert.Equal(VectorDraw.Professional.Constants.VdConstFill.VdFillModeSolid, hatch.HatchProperties.FillMode);
                // The closed 4 by 3 rectangle gives a solid hatch whose mesh area is 12, and the
                // source polyline is kept.
                Assert.Equal(12, hatch.ToMesh(0).Area(), 6);
                Assert.False(rect.Deleted);
            });
        }

        // Trim, extend, fillet and break are left plain by the drawing engine's stand-in: they only have to reach it and end.
        [Fact]
        public void TrimExtendFilletAndBreakReachTheirEdits()
        {
            Ui.WithMaster(master =>
            {
                var a = Add(master, new vdLine(new gPoint(0, 0), new gPoint(10, 0)));
                var b = Add(master, new vdLine(new gPoint(5, -5), new gPoint(5, 5)));
                var started = new System.Collections.Generic.List<string>();
                // Records the name of each action the CAD control starts. The filtered list must
                // show the four edits in button order.
                master.CAD.ActionStart += (object sender, string action, ref bool cancel) => started.Add(action);
                foreach (string button in new[] { "ModifyTrim", "ModifyExtend", "ModifyFillet", "ModifyBreak" })
                {
                    Select(master, a);
                    if (button != "ModifyBreak") Select(master, b);
                    // Fillet is run with null answers, while the other three get a single escape.
                    Ui.Command(master, Button(master, button), button == "ModifyFillet" ? null : "\u001b");
                }
                var edits = new[] { "Trim", "Extend", "Fillet", "Break" }.Select(n => "BaseAction_Action" + n).ToArray();
                Assert.Equal(edits, started.Where(edits.Contains));
                // The two lines are expected to remain as the only figures, and the master to be
                // idle once all four commands end.
                Assert.Equal(2, Ui.Figures(master).Length);
                Assert.True(master.Idle);
            });
        }

        // The program has no button for this command: it runs through MenuCommand by its name.
        [Fact]
        public void PolyLevelsGivesEachVertexItsOwnHeight()
        {
            Ui.WithMaster(master =>
            {
                // The closed polyline's vertex heights come out as 5, 0 and 7.
                Ui.Command(master, new ButtonItem("InsertPolyLevels"), "0,0|5|10,0,0||10,10|7|20,20||P|Sulje");
                var poly = Ui.Figures(master).OfType<vdPolyline>().Single();
                Assert.Equal(VectorDraw.Professional.Constants.VdConstPlineFlag.PlFlagCLOSE, poly.Flag);
                Assert.Equal(new[] { 5.0, 0, 7 }, poly.VertexList.Cast<Vertex>().Select(v => v.z));

                int undo = master.Document.UndoHistory.UndoStackLength;
                // A single point followed by escape must add no polyline and leave the undo stack
                // length unchanged.
                Ui.Command(master, new ButtonItem("InsertPolyLevels"), "0,0||\u001b");
                Assert.Single(Ui.Figures(master).OfType<vdPolyline>());
                Assert.Equal(undo, master.Document.UndoHistory.UndoStackLength);
            });
        }

        [Fact]
        public void ImageIsPlacedAndScaledAndACancelledInsertRemovesOnlyItsOwnImage()
        {
            // The path gets a .png extension so the image is saved and read as PNG. The finally
            // block deletes the file whatever the tests do.
            string file = System.IO.Path.GetTempFileName() + ".png";
            using (var bmp = new System.Drawing.Bitmap(20, 10)) bmp.Save(file);
            try
            {
                Ui.WithMaster(master =>
                {
                    // The 20 by 10 bitmap placed at 5,5 with scale 3 has width 20*3 = 60.
                    Ui.Command(master, master.InsertImage, file + "|5,5|3");
                    var image = Ui.Figures(master).OfType<vdImage>().Single();
                    Assert.Equal(60, image.Width, 9);
                    Assert.Equal(5, image.InsertionPoint.x, 9);
                    // Escaping at the scale prompt, and at the first prompt, must each leave just
                    // the first image.
                    Ui.Command(master, master.InsertImage, file + "|5,5|\u001b");
                    Assert.Single(Ui.Figures(master).OfType<vdImage>());
                    Ui.Command(master, master.InsertImage, "\u001b");
                    Assert.Single(Ui.Figures(master).OfType<vdImage>());
                });
            }
            finally { System.IO.File.Delete(file); }
        }

        [Fact]
        public void BlockDialogRenamesAndInsertsTheChosenBlock()
        {
            Ui.WithMaster(master =>
            {
                vdBlock blk = master.Document.Blocks.Add("KAIVO");
                blk.Entities.AddItem(new vdCircle(master.Document, new gPoint(0, 0), 1));
                Ui.OnDialog(form =>
                {
                    // The handler selects KAIVO in the list and checks that the name box follows
                    // the selection. It then renames the block to KAIVO2 and confirms the name
                    // with Return before closing with OK.
                    var list = (ListView)form.Controls.Find("BlockList", true)[0];
                    list.Items.Cast<ListViewItem>().Single(i => i.Text == "KAIVO").Selected = true;
                    var name = form.Controls.Find("BlockName", true)[0];
                    Assert.Equal("KAIVO", name.Text);
                    name.Text = "KAIVO2";
                    // OnKeyDown is protected, so reflection is the way to raise it with a Return
                    // key from outside the control.
                    typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(name, new object[] { new KeyEventArgs(Keys.Return) });
                    form.DialogResult = DialogResult.OK;
                });
                // Insertion point 3,4, scale 2 and rotation 90, which is expected back as π/2
                // radians.
                Ui.Command(master, master.InsertBlock, "3,4|2|90");
                var insert = Ui.Figures(master).OfType<vdInsert>().Single();
                Assert.Same(blk, insert.Block);
                Assert.Equal("KAIVO2", blk.Name);
                Assert.Equal(3, insert.InsertionPoint.x, 9);
                Assert.Equal(2, insert.Xscale, 9);
                Assert.Equal(Math.PI / 2, insert.Rotation, 9);
            });
        }

        [Fact]
        public void ScaleImageMovesScalesAndTurnsTheImageFromTwoPointPairs()
        {
            Ui.WithMaster(master =>
            {
                var image = Add(master, new vdImage { InsertionPoint = new gPoint(0, 0), Width = 100, Height = 50 });
                Select(master, image);
                Ui.OnDialog(form =>
                {
                    // Each entry is a control name and the text to put in it. The A pair is (0,0)
                    // and (0,100) in image coordinates; the B pair is (2000,1000) and (2200,1000)
                    // as N,E.
                    foreach (var f in new[] { "A1N:0", "A1E:0", "A2N:0", "A2E:100", "B1N:2000", "B1E:1000", "B2N:2200", "B2E:1000" })
                        form.Controls.Find(f.Split(':')[0], true)[0].Text = f.Split(':')[1];
                    ((Button)form.Controls.Find("OKButton", true)[0]).PerformClick();
                });
                master.MenuCommand(master.ModifyScaleImage);
                // E maps to x and N maps to y, so A1 lands on B1 at (1000,2000). A 100-long east
                // vector becomes a 200-long north vector, which gives scale 2 (width 200) and a
                // turn of π/2.
                Assert.Equal(1000, image.InsertionPoint.x, 6);
                Assert.Equal(2000, image.InsertionPoint.y, 6);
                Assert.Equal(200, image.Width, 6);
                Assert.Equal(Math.PI / 2, image.Rotation, 6);
                // The second target point's N value is kept on layer "0" under MM_HLMB2N.
                Assert.Equal(2200, Utility.PropertyGet(master.Document.Layers.FindName("0"), "MM_HLMB2N"));
            });
        }

        // No button starts this command in the program: it runs through MenuCommand by its name.
        [Fact]
        public void TrimAreaKeepsOnlyWhatIsInsideTheRectangle()
        {
            Ui.WithMaster(master =>
            {
                // Only (1,1) and (5,5) lie inside the rectangle from -1,-1 to 6,6.
                var cloud = new vdPointCloud(master.Document) { points = new gPoints { new gPoint(1, 1), new gPoint(5, 5), new gPoint(20, 20) } };
                Add(master, cloud);
                var line = Add(master, new vdLine(new gPoint(0, 0), new gPoint(10, 0)));
                var point = Add(master, new vdPoint { InsertionPoint = new gPoint(20, 0) });
                Ui.Command(master, new ButtonItem("ModifyTrimArea"), "-1,-1|6,6");
                // The kept cloud with 2 points is a new figure, since the original cloud is
                // deleted. The point at 20,0 is deleted, and the line is cut at x=6.
                Assert.Equal(2, Ui.Figures(master).OfType<vdPointCloud>().Single().Count);
                Assert.True(cloud.Deleted && point.Deleted);
                Assert.Equal(6, line.EndPoint.x, 9);

                // In a view turned 45 degrees the cuts are oblique: a cloud whose box reaches into the
                // rectangle while both its points lie left of it is trimmed away.
                var turn = new Matrix();
                turn.RotateZMatrix(Math.PI / 4);
                master.Document.World2ViewMatrix = turn;
                // View2WorldMatrix maps view coordinates to world ones. The test places the cloud
                // and the far corner in view coordinates, so in the view the rectangle spans 0 to
                // 10 on both axes.
                var v2w = master.Document.View2WorldMatrix;
                var left = Add(master, new vdPointCloud(master.Document) { points = new gPoints { v2w.Transform(new gPoint(-1, 1)), v2w.Transform(new gPoint(-1, 9)) } });
                gPoint corner = v2w.Transform(new gPoint(10, 10));
                // Invariant formatting keeps the decimal point in the coordinates whatever culture
                // the test runs under.
                Ui.Command(master, new ButtonItem("ModifyTrimArea"), FormattableString.Invariant($"0,0|{corner.x},{corner.y}"));
                Assert.True(left.Deleted);
            });
        }
    }
}
