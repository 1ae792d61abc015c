/*
 * Tests of the main window's quick commands: undo and redo, the snap and aid toggles, flat
 * snapping and the render mode that MenuUpdate keeps in step with the view. Each test opens a
 * window through Ui.WithMaster and drives commands in one of two ways. Either it posts typed
 * answers before MenuCommand, or it scripts them with OnPrompts, which reacts to each prompt the
 * running command shows, and Click, which feeds a left mouse press at a world point. Tests that
 * write snap settings put them back at the end, so that later windows start from a known mask.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;
using Xunit;

namespace mm.Tests
{
    public class QuickCommandsTests
    {

        /// <summary>Runs each step (with the prompt's text) once the command waits at its next prompt.</summary>
        internal static void OnPrompts(MasterForm master, params Action<string>[] steps)
        {
            // Index of the step for the next prompt that has text; the lambda captures it, so it
            // advances from one prompt event to the next.
            int next = 0;
            // Declared as null first so that the lambda can name itself when it unsubscribes.
            VectorDraw.Professional.Control.PromptEventHandler h = null;
            h = (object sender, ref string prompt) =>
            {
                // Prompts with no text are skipped and do not use up a step.
                if (string.IsNullOrEmpty(prompt)) return;
                var step = steps[next++];
                // A ref parameter cannot be used inside the lambda queued below, so its text is
                // copied to a local.
                string text = prompt;
                // After the last step the handler detaches, so later prompts in the same test
                // reach no step, and a later OnPrompts call starts with a fresh handler.
                if (next == steps.Length) master.CAD.Prompt -= h;
                // Queued with BeginInvoke, so the step runs after the prompt event has returned
                // rather than from inside it.
                master.BeginInvoke((MethodInvoker)(() => step(text)));
            };
            // The tests call OnPrompts before MenuCommand, which returns only after the command
            // has ended, so the handler must already be attached when the first prompt appears.
            master.CAD.Prompt += h;
        }

        /// <summary>A left click on the drawing at a world point, as the mouse gives it.</summary>
        internal static void Click(MasterForm master, gPoint world)
        {
            // The pixel is rounded to whole numbers below, so a click lands within half a pixel of
            // the world point; the nearest-point snap test therefore compares x only to one
            // decimal.
            gPoint p = master.Document.World2PixelMatrix.Transform(world);
            // OnMouseDown is protected on Control, so it is called through reflection on the CAD
            // control, as a press there would call it, without moving the screen's pointer.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(master.CAD, new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(p.x), (int)Math.Round(p.y), 0) });
        }

        [Fact]
        public void UndoAndRedoButtonsStepTheDrawingAndFollowTheHistory()
        {
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                Assert.False(master.MenuUndo.Enabled);
                // Two points and an empty answer, which ends the line command after one segment.
                foreach (string a in new[] { "0,0", "10,0", "" }) doc.PostCommandActionString(a);
                master.MenuCommand(master.InsertLine);
                var line = Assert.Single(Ui.Figures(master));
                Assert.True(master.MenuUndo.Enabled);
                Assert.False(master.MenuRedo.Enabled);
                // The line is selected before Undo, so the test can check that Undo empties the
                // selection.
                master.Selection.AddItem(line, true, VectorDraw.Professional.vdCollections.vdSelection.AddItemCheck.None);
                // Recorded so that the test can check that Undo leaves the layer lock method as it
                // was.
                var lockmethod = doc.LockLayerMethod;

                master.MenuUndo.RaiseClick();
                Assert.Empty(Ui.Figures(master));
                Assert.Equal(0, master.Selection.Count);
                Assert.False(master.MenuUndo.Enabled);
                Assert.True(master.MenuRedo.Enabled);
                Assert.Equal(lockmethod, doc.LockLayerMethod);

                master.MenuRedo.RaiseClick();
                // Assert.Same: Redo brings back the very object that Undo removed, not a new line.
                Assert.Same(line, Assert.Single(Ui.Figures(master)));
                Assert.True(master.MenuUndo.Enabled);
                Assert.False(master.MenuRedo.Enabled);
            });
        }

        [Fact]
        public void UndoDuringContinuousMarkingTakesBackTheLastMarkCopiedFromTheDefaults()
        {
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                master.Ribbon.Items.OfType<DevComponents.DotNetBar.RibbonTabItem>().Single(t => t.Name == "CalcTab").RaiseClick();
                Utility.PropertySet(doc.Layers.FindName("0"), "MM_CCM", 1);
                // Two points are queued before the command starts; the first two scripted prompts
                // below do nothing and leave them to be read as the first two marks.
                doc.PostCommandActionString("10,20");
                doc.PostCommandActionString("30,40");
                bool enabled = false;
                // At the third prompt the menus are updated, Undo's state is recorded and Undo is
                // clicked while the command still runs. At the fourth prompt Escape is posted,
                // which ends the command.
                OnPrompts(master, p => { }, p => { },
                    p => { master.MenuUpdate(); enabled = master.MenuUndo.Enabled; master.MenuUndo.RaiseClick(); },
                    p => doc.PostCommandActionString("\u001b"));
                master.MenuCommand(master.MarkCount);
                Assert.True(enabled); // the running command's undo word enables Undo
                // Of the marks at 10,20 and 30,40 only the first remains, so Undo took back the
                // last mark.
                var mark = Assert.Single(Ui.Figures(master).OfType<vdInsert>());
                Assert.Equal(10, mark.InsertionPoint.x, 9);
                // The mark's block has the same, non-empty entity count as MM_MARK in the Defaults
                // drawing, so its content came from there.
                Assert.Equal(Program.Defaults.Document.Blocks.FindName("MM_MARK").Entities.Count, mark.Block.Entities.Count);
                Assert.True(mark.Block.Entities.Count > 0);
            });
        }

        [Fact]
        public void SnapItemsToggleModesAreSavedWithoutUndoAndTheNextWindowStartsWithThem()
        {
            // The mask that SnapCommon sets, used below as both a result and a starting state.
            OsnapMode common = OsnapMode.END | OsnapMode.INT | OsnapMode.INS | OsnapMode.NODE;
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                // Runs one menu item, then checks both the document's mask and the saved setting;
                // the fallback -1 makes a missing setting fail.
                void Check(ToolStripMenuItem item, OsnapMode expected)
                {
                    master.MenuCommand(item);
                    Assert.Equal(expected, doc.osnapMode);
                    Assert.Equal((int)expected, Utility.SettingRead("Käyttö", "Tartunta", -1));
                }
                Check(master.SnapNone, OsnapMode.None);
                Assert.False(master.ViewToolSnap.Checked);
                // Traced: None, then End on gives END, Middle adds MID, End again takes END away
                // and leaves MID.
                Check(master.SnapEnd, OsnapMode.END);
                Check(master.SnapMiddle, OsnapMode.END | OsnapMode.MID);
                Assert.True(master.SnapEnd.Checked && master.SnapMiddle.Checked && master.ViewToolSnap.Checked);
                Assert.False(master.SnapCommon.Checked);
                Check(master.SnapEnd, OsnapMode.MID);
                // Common replaces the mask rather than adding to it: MID is gone afterwards.
                Check(master.SnapCommon, common);
                Assert.True(master.SnapCommon.Checked);
                // Insert turns off INS and NODE together, leaving END|INT from the common mask.
                Check(master.SnapInsert, OsnapMode.END | OsnapMode.INT);
                Check(master.SnapCommon, common);
                // Common pressed when the mask already equals it clears the mask to None.
                Check(master.SnapCommon, OsnapMode.None);
                Check(master.SnapAll, common | OsnapMode.NEA | OsnapMode.PER | OsnapMode.CENCIR | OsnapMode.MID | OsnapMode.QUA);
                Check(master.SnapNone, OsnapMode.None);
                Check(master.SnapCenter, OsnapMode.CENCIR | OsnapMode.QUA);
                // None of the toggles above was recorded as an undo step.
                Assert.Equal(0, doc.UndoHistory.UndoStackLength);
            });
            // A new window reads the saved mask; centre snapping brings the midpoint with it.
            Ui.WithMaster(master => Assert.Equal(OsnapMode.CENCIR | OsnapMode.QUA | OsnapMode.MID, master.Document.osnapMode));
            // The window above left CENCIR|QUA as its saved mask, and this value includes MID, so
            // the second window saved its mask again.
            Assert.Equal((int)(OsnapMode.CENCIR | OsnapMode.QUA | OsnapMode.MID), Utility.SettingRead("Käyttö", "Tartunta", -1));
            // Reset to no snapping, so that later tests' windows start without snap modes.
            Utility.SettingWrite("Käyttö", "Tartunta", 0);
        }

        [Fact]
        public void FlatSnapPinsSnappedPicksToZeroInPlanViewOnlyWhileOn()
        {
            // Written before the window opens, so the window starts with flat snapping on, as the
            // next assertion checks.
            Utility.SettingWrite("Käyttö", "Tasotartunta", 1);
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                Assert.True(master.Flat);
                // A line at z = 5, so that a snapped endpoint shows whether z is pinned.
                doc.Model.Entities.AddItem(new vdLine(new gPoint(0, 0, 5), new gPoint(10, 0, 5)));
                master.MenuCommand(master.ZoomAll);
                master.MenuCommand(master.SnapNone);
                master.MenuCommand(master.SnapEnd);
                // Clicks at (x, 0) with only END snapping on, types 20,20 as the second point and
                // ends; the snapped start point is returned.
                gPoint Draw(double x)
                {
                    OnPrompts(master, p => Click(master, new gPoint(x, 0)), p => doc.PostCommandActionString("20,20"), p => doc.PostCommandActionString(""));
                    master.MenuCommand(master.InsertLine);
                    return ((vdLine)Ui.Figures(master).Last()).StartPoint;
                }
                // The click at x = 10 snaps to the end (10, 0, 5), and with flat snapping on its z
                // becomes 0.
                gPoint flat = Draw(10);
                Assert.Equal(10, flat.x, 9);
                Assert.Equal(0, flat.z, 9);

                master.MenuCommand(master.SnapFlat);
                Assert.False(master.Flat);
                Assert.Equal(0, Utility.SettingRead("Käyttö", "Tasotartunta", -1));
                // With flat snapping off, the end (0, 0, 5) keeps its z of 5.
                Assert.Equal(5, Draw(0).z, 9);
            });
            // Both settings are put back for later tests: flat snapping on and the snap mask
            // empty.
            Utility.SettingWrite("Käyttö", "Tasotartunta", 1);
            Utility.SettingWrite("Käyttö", "Tartunta", 0);
        }

        [Fact]
        public void SnapItemsSnapAClickToTheMiddleCrossingNearestPointFootCentreAndQuadrant()
        {
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                // A horizontal line from 0 to 10, a vertical one at x = 2 crossing it at (2, 0), a
                // circle at (15, 0) and an arc at (25, 0), both of radius 2. The arc runs from 10
                // degrees to -10 degrees (350), so its sweep holds the quadrants at 90, 180 and
                // 270 degrees but not the one at 0.
                foreach (vdFigure f in new vdFigure[] { new vdLine(new gPoint(0, 0), new gPoint(10, 0)), new vdLine(new gPoint(2, -3), new gPoint(2, 3)), new vdCircle { Center = new gPoint(15, 0), Radius = 2 }, new vdArc { Center = new gPoint(25, 0), Radius = 2, StartAngle = Math.PI / 18, EndAngle = -Math.PI / 18 } })
                {
                    // Attached to the document and given its defaults before being added, as
                    // figures made in code need.
                    f.SetUnRegisterDocument(doc);
                    f.setDocumentDefaults();
                    doc.Model.Entities.AddItem(f);
                }
                master.MenuCommand(master.ZoomAll);
                // A line from the typed point to the click, with only the given snap on: its end.
                gPoint Draw(ToolStripMenuItem snap, string from, double x, double y)
                {
                    master.MenuCommand(master.SnapNone);
                    master.MenuCommand(snap);
                    OnPrompts(master, p => doc.PostCommandActionString(from), p => Click(master, new gPoint(x, y)), p => doc.PostCommandActionString(""));
                    master.MenuCommand(master.InsertLine);
                    return ((vdLine)Ui.Figures(master).Last()).EndPoint;
                }
                void Check(double x, double y, gPoint p) { Assert.Equal(x, p.x, 9); Assert.Equal(y, p.y, 9); }
                // A click just off (5, 0) snaps to the midpoint of the 0 to 10 line.
                Check(5, 0, Draw(master.SnapMiddle, "0,-20", 5.05, 0.05));
                // A click near the crossing of the two lines snaps to (2, 0).
                Check(2, 0, Draw(master.SnapIntersection, "0,-20", 2.05, 0.05));
                gPoint nearest = Draw(master.SnapNearest, "0,-20", 7.3, 0.1);
                Assert.Equal(7.3, nearest.x, 1); // the clicked pixel's
                Assert.Equal(0, nearest.y, 9);
                // Center also takes the quadrant points near the cursor: of a circle, and of an arc only those within its sweep.
                Check(15, 0, Draw(master.SnapCenter, "20,-20", 16.45, 1.45));
                // Near the circle's top quadrant the click snaps to (15, 2).
                Check(15, 2, Draw(master.SnapCenter, "20,-20", 15.05, 1.95));
                // The arc's quadrant at 90 degrees lies inside its sweep, so the click takes it.
                Check(25, 2, Draw(master.SnapCenter, "20,-20", 24.95, 1.95));
                // The click is near (27, 0), the arc's quadrant at 0 degrees, which lies outside
                // the sweep, so the arc's centre is taken instead.
                Check(25, 0, Draw(master.SnapCenter, "20,-20", 26.99, 0.05));
                // From 6,4 the foot of the perpendicular on the y = 0 line is (6, 0), whatever the
                // click's x.
                Check(6, 0, Draw(master.SnapPerpendicular, "6,4", 3.5, 0.1));
            });
            // Clears the saved snap mask that the snap items wrote.
            Utility.SettingWrite("Käyttö", "Tartunta", 0);
        }

        [Fact]
        public void AidItemsToggleOrthoGridAndSnapAndNoneClearsThem()
        {
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                master.MenuCommand(master.AidOrtho);
                master.MenuCommand(master.AidGrid);
                Assert.True(doc.OrthoMode && doc.GridMode && !doc.SnapMode);
                // ViewToolAid is checked while any aid is on.
                Assert.True(master.AidOrtho.Checked && master.AidGrid.Checked && !master.AidSnap.Checked && master.ViewToolAid.Checked);
                master.MenuCommand(master.AidOrtho);
                master.MenuCommand(master.AidSnap);
                Assert.True(!doc.OrthoMode && doc.GridMode && doc.SnapMode);
                master.MenuCommand(master.AidNone);
                // AidNone turns every aid off and unchecks both the items and ViewToolAid.
                Assert.False(doc.OrthoMode || doc.GridMode || doc.SnapMode);
                Assert.False(master.AidGrid.Checked || master.ViewToolAid.Checked);
            });
        }

        [Fact]
        public void MenuUpdateKeepsWireModeInStepWithThePlanView()
        {
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                // Set directly, with no menu command, so that the next MenuUpdate has to correct
                // it.
                doc.RenderMode = vdRender.Mode.Wireframe;
                master.MenuUpdate();
                // In plan view MenuUpdate turns Wireframe into Wire2d and checks Home.
                Assert.Equal(vdRender.Mode.Wire2d, doc.RenderMode);
                Assert.True(master.ViewToolHome.Checked);

                // After this 3D view command the view is no longer plan, so MenuUpdate switches to
                // Wireframe and clears the Home check.
                doc.CommandAction.View3D("VISE");
                master.MenuUpdate();
                Assert.Equal(vdRender.Mode.Wireframe, doc.RenderMode);
                Assert.False(master.ViewToolHome.Checked);

                doc.RenderMode = vdRender.Mode.Hide; // shaded modes are left as they are
                master.MenuUpdate();
                Assert.Equal(vdRender.Mode.Hide, doc.RenderMode);
            });
        }
    }
}
