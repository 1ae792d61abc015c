/*
 * Drives the main form's Model ribbon commands as a user would and checks their effect on the
 * document: section clips, trimming at a clip, point-cloud export, import and colouring, and
 * turning a polyface into an outline block. Figures go straight into the model through Add.
 * Clicking the Model tab makes its update create the three clips. Commands run through the shared
 * UI helper with typed input. A command that waits for mouse input is fed by Later, which has to
 * be queued before the command starts, since its steps run on timer ticks while the command waits.
 * Ribbon fields and file dialogs are driven through reflection and dialog hooks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using Xunit;

namespace mm.Tests
{
    public class ModelCommandsTests
    {
        /// <summary>
        /// Registering the figure and applying the document's defaults before adding it gives it
        /// the document's layer, colour and line type, as a user-drawn figure would have.
        /// </summary>
        static T Add<T>(MasterForm master, T figure) where T : vdFigure
        {
            figure.SetUnRegisterDocument(master.Document);
            figure.setDocumentDefaults();
            master.Document.Model.Entities.AddItem(figure);
            return figure;
        }
        // Opens the Model tab (its update makes the three section clips at the middle of the extents).
        static (vdSectionClip, vdSectionClip, vdSectionClip) Clips(MasterForm master)
        {
            // Single fails the test at once if the tab is missing or found twice; the clips are
            // then looked up by name in the active layout's sections.
            master.Ribbon.Items.OfType<RibbonTabItem>().Single(t => t.Name == "ModelTab").RaiseClick();
            var s = master.Document.ActiveLayOut.Sections;
            return (s.FindName("clipx"), s.FindName("clipy"), s.FindName("clipz"));
        }
        // Types a value in a ribbon field and presses Enter.
        static void Type(TextBox box, string text)
        {
            box.Text = text;
            // OnKeyDown is protected, so it is reached by reflection; setting Text alone does not
            // commit, and the field acts on the Enter key.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Return) });
        }
        // Runs the steps one by one on later timer ticks, while a command waits for input.
        static void Later(params Action[] steps)
        {
            var queue = new Queue<Action>(steps);
            var timer = new Timer { Interval = 30 };
            // Each tick runs at most one step, and the timer stops and disposes itself once the
            // queue is empty. A Windows Forms timer ticks on the UI thread's message loop, so the
            // steps run while the waiting command keeps that loop going.
            timer.Tick += (s, e) => { if (queue.Count > 0) queue.Dequeue()(); if (queue.Count == 0) { timer.Stop(); timer.Dispose(); } };
            timer.Start();
        }
        /// <summary>
        /// The pointer goes to x across the drawing control at half its height; the tests below
        /// vary only x.
        /// </summary>
        static void MouseTo(MasterForm master, int x) =>
            typeof(Control).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(master.CAD, new object[] { new MouseEventArgs(MouseButtons.None, 0, x, master.CAD.Height / 2, 0) });
        // Answers the next file dialog with the path, and the message box that follows with OK.
        static void AnswerFile(string path)
        {
            Ui.OnDialog(form =>
            {
                // The message-box handler is registered first, so it is already waiting when the
                // click below opens the box.
                Ui.OnDialog(box => box.DialogResult = DialogResult.OK);
                // Only a control whose type is exactly ComboBox is taken, not a subclass, and the
                // path goes into the last such box.
                form.Controls.OfType<ComboBox>().Last(c => c.GetType() == typeof(ComboBox)).Text = path;
                form.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            });
        }
        /// <summary>
        /// Two parallel 10-unit lines give extents 0..10 in x and y, so the clips start at 5.
        /// </summary>
        static void Square(MasterForm master)
        {
            Add(master, new vdLine(new gPoint(0, 0), new gPoint(10, 0)));
            Add(master, new vdLine(new gPoint(0, 10), new gPoint(10, 10)));
        }

        [Fact]
        public void SectionClipsShowTakeTypedPositionAndAngleResetFlipAndPick()
        {
            Ui.WithMaster(master =>
            {
                Square(master);
                int undo = master.Document.UndoHistory.UndoStackLength;
                var (x, y, z) = Clips(master);
                Assert.Equal(undo, master.Document.UndoHistory.UndoStackLength); // the clips are made without an undo step
                Assert.Equal(5, x.OriginPoint.x, 9);
                Assert.False(x.Enable || y.Enable || z.Enable);
                Ui.Command(master, "SectionClipXShow");
                Assert.True(x.Enable);
                Assert.True(master.SectionClipX.Enabled);
                // The field shows the clip position with three decimals.
                Assert.Equal("5.000", master.SectionClipX.Text);
                Type(master.SectionClipX, "3");
                // Typing 3 in the X field moves clip z's origin too, because the three clips keep
                // a common origin point.
                Assert.Equal(3, z.OriginPoint.x, 9);
                Type(master.SectionClipXRotation, "90");
                // A rotation of 90 turns x's direction to +y and y's to +x, keeping the two
                // perpendicular.
                Assert.Equal(1, x.Direction.y, 9);
                Assert.Equal(1, y.Direction.x, 9);
                Ui.Command(master, "SectionClipXReset");
                // Reset puts the origin back at the middle (5) and the directions back to -x for
                // clip x and +y for clip y.
                Assert.Equal(5, y.OriginPoint.x, 9);
                Assert.Equal(-1, x.Direction.x, 9);
                Assert.Equal(1, y.Direction.y, 9);
                Ui.Command(master, "SectionClipXFlip");
                Assert.Equal(1, x.Direction.x, 9);
                // A picked point sets the shared origin's x and y, and the clip stays shown.
                Ui.Command(master, "SectionClipXPick", "2,3");
                Assert.Equal(2, z.OriginPoint.x, 9);
                Assert.Equal(3, x.OriginPoint.y, 9);
                Assert.True(x.Enable);
                Ui.Command(master, "SectionClipZShow");
                // A Z pick sets only the height: z becomes 7 while x keeps the 2 from the earlier
                // pick.
                Ui.Command(master, "SectionClipZPick", "0,0,7");
                Assert.Equal(7, x.OriginPoint.z, 9);
                Assert.Equal(2, x.OriginPoint.x, 9);
            });
        }

        [Fact]
        public void SectionClipMoveAndRotateFollowTheMouseAndEscapeRestores()
        {
            Ui.WithMaster(master =>
            {
                Square(master);
                var (x, y, z) = Clips(master);
                Ui.Command(master, "SectionClipXShow");
                // The pointer goes three quarters across, so r is 0.5 of the half width.
                int half = master.CAD.Size.Width / 2, at = half + half / 2;
                double r = (at - half) / (double)half;
                // The offset from the centre maps to .11*10^r-.11 of the model size along the direction.
                Later(() => MouseTo(master, at), () => master.Document.PostCommandActionString("1,1"));
                Ui.Command(master, "SectionClipXMove");
                // With r = 0.5, .11 * 10^0.5 - .11 is about 0.2379. Times the model size 10 that
                // is about 2.379, and since the clip looks along -x the origin goes from 5 to
                // about 2.621.
                double moved = 5 - (.11 * Math.Pow(10, r) - .11) * 10;
                Assert.Equal(moved, x.OriginPoint.x, 9);
                Assert.Equal(moved, y.OriginPoint.x, 9);
                // Escape after moving to the left edge puts back the origin the command started
                // from, which is the moved value.
                Later(() => MouseTo(master, 0), () => master.Document.PostCommandActionString("\u001b"));
                Ui.Command(master, "SectionClipXMove");
                Assert.Equal(moved, x.OriginPoint.x, 9);
                // Half way to the edge turns the vertical clips a quarter turn; clip y stays perpendicular.
                Later(() => MouseTo(master, at), () => master.Document.PostCommandActionString("1,1"));
                Ui.Command(master, "SectionClipXRotate");
                // With r > 0 the quarter turn leaves clip x looking along -y; multiplying by the
                // sign ties the check to the side of centre the pointer was on.
                Assert.Equal(-1, x.Direction.y * Math.Sign(r), 9);
                Assert.Equal(0, x.Direction.Dot(y.Direction), 9);
                Later(() => MouseTo(master, 0), () => master.Document.PostCommandActionString("\u001b"));
                Ui.Command(master, "SectionClipXRotate");
                // Escape puts back the direction from the finished rotate, not the direction from
                // the reset.
                Assert.Equal(-1, x.Direction.y, 9);
                // Walk mode given empty input leaves the view with perspective off.
                Ui.Command(master, "WalkMode", "");
                Assert.Equal(VectorDraw.Render.vdRender.VdConstPerspectiveMod.PerspectOFF, master.Document.PerspectiveMod);
            });
        }

        [Fact]
        public void SectionClipsTrimCutsEverythingBeyondTheEnabledPlaneInOneUndoStep()
        {
            Ui.WithMaster(master =>
            {
                // The figures cover each kind the trim handles: a line across x=5, one point on
                // each side, a circle wholly beyond, and a polyline, arc and cloud that straddle
                // the plane.
                var line = Add(master, new vdLine(new gPoint(0, 0), new gPoint(10, 0)));
                var near = Add(master, new vdPoint(master.Document, new gPoint(2, 5)));
                var far = Add(master, new vdPoint(master.Document, new gPoint(8, 5)));
                var circle = Add(master, new vdCircle(master.Document, new gPoint(8, 8), 1));
                var poly = Add(master, new vdPolyline(master.Document, new gPoints { new gPoint(0, 2), new gPoint(10, 2) }));
                var arc = Add(master, new vdArc(master.Document, new gPoint(5, 10), 1, 0, Math.PI));
                var cloud = Add(master, new vdPointCloud(master.Document) { points = new gPoints { new gPoint(1, 1), new gPoint(9, 1) } });
                var (x, y, z) = Clips(master);
                Ui.Command(master, "SectionClipXShow");
                // Clip x at x=5 looks along -x: the side x <= 5 stays.
                master.MenuCommand(master.SectionClipsTrim);
                // The crossing line is shortened in place and keeps its object.
                Assert.Equal(5, line.EndPoint.x, 9);
                Assert.False(near.Deleted);
                // Figures that straddle the plane or lie beyond it are deleted, and any part on
                // the kept side comes back as new figures; the circle leaves nothing.
                Assert.True(far.Deleted && circle.Deleted && poly.Deleted && arc.Deleted && cloud.Deleted);
                var rest = Ui.Figures(master).Where(f => f != line && f != near).ToArray();
                Assert.All(rest, f => Assert.True(f.BoundingBox.Max.x <= 5 + 1e-9));
                Assert.Contains(rest, f => f is vdLine l && l.StartPoint.y == 2 && Math.Abs(l.Length() - 5) < 1e-9);
                Assert.Equal(new[] { 1.0 }, rest.OfType<vdPointCloud>().Single().points.Select(p => p.x));
                // The top half of the arc around (5,10) runs from (6,10) to (4,10). Its kept part
                // returns as line segments above y=10, one of them ending at x=5.
                Assert.Contains(rest, f => f is vdLine l && l.StartPoint.y > 10 && Math.Abs(Math.Max(l.StartPoint.x, l.EndPoint.x) - 5) < 1e-9);
                // A single undo reverses the whole trim, including the deletions and the cloud's
                // lost point.
                master.MenuUndo.RaiseClick();
                Assert.Equal(10, line.EndPoint.x, 9);
                Assert.False(circle.Deleted || cloud.Deleted);
                Assert.Equal(2, cloud.points.Count);
            });
        }

        [Fact]
        public void PointCloudExportImportsBackInMetresAndColorizeGradesByHeight()
        {
            // A unique temporary name keeps runs apart, and the finally block deletes the file
            // even when the test fails.
            string file = Path.Combine(Path.GetTempPath(), "mm-tview-" + Guid.NewGuid().ToString("N") + ".las");
            try
            {
                Ui.WithMaster(master =>
                {
                    var d = master.Document;
                    // Millimetre document units make the scaling to metres on export visible.
                    d.InsUnits = vdDocument.InsUnitsEnum.InsUnitMillimeters;
                    var cloud = Add(master, new vdPointCloud(d) { points = new gPoints { new gPoint(1000, 2000, 0), new gPoint(3000, 2000, 2500), new gPoint(2000, 4000, 5000), new gPoint(2000, 3000, 10000) } });
                    master.Selection.AddItem(cloud, true);
                    AnswerFile(file);
                    Ui.Command(master, "PointCloudExport");
                    // The file holds metres.
                    var check = new vdPointCloud();
                    // A bare cloud read straight from the file shows the 10000 mm top as 10.
                    Assert.True(check.ImportFromFile(file, false));
                    Assert.Equal(10, check.BoundingBox.Max.z, 6);
                    AnswerFile(file);
                    // Import scales back to the document's millimetres and puts the cloud on its
                    // own layer.
                    Ui.Command(master, "PointCloudImport");
                    var read = Ui.Figures(master).OfType<vdPointCloud>().Single(c => c != cloud);
                    Assert.Equal("_PISTEPILVET", read.Layer.Name);
                    Assert.Equal(4, read.Count);
                    Assert.Equal(4000, read.BoundingBox.Max.y, 6);
                    Assert.Equal(10000, read.BoundingBox.Max.z, 6);
                    master.Selection.AddItem(read, true);
                    Ui.Command(master, "PointCloudColorize");
                    // Colorize replaces the selected cloud with a new coloured one and deletes the
                    // original.
                    Assert.True(read.Deleted);
                    var colored = Ui.Figures(master).OfType<vdPointCloud>().Single(c => c != cloud);
                    // Blue at the bottom, green in the middle, red at the top, blended in between.
                    Assert.Equal(new[] { 0x0000FF, 0x00407F, 0x008000, 0xFF0000 }, colored.Colors.Cast<int>());
                });
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void IfcAsPolylinesTurnsSelectedPolyfaceIntoOutlineBlockAtItsCorner()
        {
            Ui.WithMaster(master =>
            {
                // The polyface is a 2 by 1 rectangle at height 2, with its lowest corner at
                // (1,1,2).
                var face = new vdPolyface(master.Document) { VertexList = new gPoints { new gPoint(1, 1, 2), new gPoint(3, 1, 2), new gPoint(3, 2, 2), new gPoint(1, 2, 2) } };
                face.AddFace(1, 2, 3, 4, 5);
                Add(master, face);
                master.Selection.AddItem(face, true);
                Ui.Command(master, "IfcAsPolylines");
                var insert = Ui.Figures(master).OfType<vdInsert>().Single();
                Assert.Equal("_MERKINNÄT", insert.Layer.Name);
                Assert.StartsWith("MMIFCPLINE_", insert.Block.Name);
                // The block is inserted at the face's corner (1,1,2), so its contents sit relative
                // to that point.
                Assert.Equal(0, insert.InsertionPoint.Distance3D(new gPoint(1, 1, 2)), 9);
                var outline = insert.Block.Entities.Cast<vdFigure>().OfType<vdPolyline>().Single();
                Assert.Equal(5, outline.PenColor.ColorIndex);
                // The outline's length is 2 + 1 + 2 + 1 = 6, so it goes all the way round the
                // rectangle.
                Assert.Equal(6, outline.Length(), 9);
                // The command leaves nothing selected.
                Assert.Equal(0, master.Selection.Count);
            });
        }
    }
}
