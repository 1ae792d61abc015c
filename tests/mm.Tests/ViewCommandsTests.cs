/*
 * Tests of the view and layer commands run from the ribbon: zoom and pan, view directions and
 * styles, the UCS toggle, layouts, and the layer pick, hide, invert, lock, clean and per-figure
 * lock commands. Most commands run through Ui.Command, which queues answers separated by | before
 * the command starts, so picks and typed points are given as text. Line and TwoLayers build the
 * figures in code first, and the two layers' lines at y = 0 and y = 10 can be picked at 5,0 and
 * 5,10. Dialogs are answered through Ui.OnDialog, armed before the command that opens them.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;
using Xunit;

namespace mm.Tests
{
    public class ViewCommandsTests
    {
        // Posts the answers (separated by '|') for the coming prompts, then runs the ribbon button
        // (a button field of the window, or an item named after a command that has no field).
        static vdLine Line(MasterForm master, double x1, double y1, double x2, double y2, vdLayer layer = null)
        {
            // Attached to the document and given its defaults before being added, so it takes the
            // current layer and pen unless a layer is passed.
            var line = new vdLine(new gPoint(x1, y1), new gPoint(x2, y2));
            line.SetUnRegisterDocument(master.Document);
            line.setDocumentDefaults();
            if (layer != null) line.Layer = layer;
            master.Document.Model.Entities.AddItem(line);
            return line;
        }
        // Two layers A and B with a line each (A: y=0, B: y=10), seen from above around them.
        static (vdLayer, vdLayer, vdLine, vdLine) TwoLayers(MasterForm master)
        {
            var d = master.Document;
            vdLayer a = d.Layers.Add("A"), b = d.Layers.Add("B");
            var la = Line(master, 0, 0, 10, 0, a);
            var lb = Line(master, 0, 10, 10, 10, b);
            // ZoomAll has to run through its name, which gives a view that includes both lines.
            Ui.Command(master, "ZoomAll");
            return (a, b, la, lb);
        }

        [Fact]
        public void ZoomButtonsFitExtentsScaleWindowAndGoBack()
        {
            Ui.WithMaster(master =>
            {
                var d = master.Document;
                Line(master, 0, 0, 100, 50);
                Ui.Command(master, "ZoomAll");
                // The line from (0, 0) to (100, 50) has its extents centred on (50, 25).
                Assert.Equal(50, d.ViewCenter.x, 6);
                Assert.Equal(25, d.ViewCenter.y, 6);
                double size = d.ViewSize;
                Ui.Command(master, "ZoomIn");
                // ZoomIn divides the view size by 1.25, and ZoomOut multiplies it back.
                Assert.Equal(size / 1.25, d.ViewSize, 6);
                Ui.Command(master, "ZoomOut");
                Assert.Equal(size, d.ViewSize, 6);
                // The window corners (10, 10) and (30, 20) give the centre (20, 15).
                Ui.Command(master, "ZoomWindow", "10,10|30,20");
                Assert.Equal(20, d.ViewCenter.x, 6);
                Assert.Equal(15, d.ViewCenter.y, 6);
                // ZoomPrevious returns to the extents view that came before the window.
                Ui.Command(master, "ZoomPrevious");
                Assert.Equal(50, d.ViewCenter.x, 6);
                Assert.Equal(size, d.ViewSize, 6);
                Ui.Command(master, "ZoomWindow", "10,10|30,20");
                // ZoomLimits also recentres on x = 50 after a window zoom.
                Ui.Command(master, "ZoomLimits");
                Assert.Equal(50, d.ViewCenter.x, 6);
            });
        }

        [Fact]
        public void PanStepsBySixthOfViewAndDragPansWithoutUndo()
        {
            Ui.WithMaster(master =>
            {
                var d = master.Document;
                var client = d.ActionControl.ClientRectangle.Size;
                // A sixth of the view size scaled by the client's width-to-height ratio. For
                // example, a 600 × 400 client with a view size of 60 gives 1.5 × 60 / 6 = 15.
                double step = (double)client.Width / client.Height * d.ViewSize / 6;
                int undo = d.UndoHistory.UndoStackLength;
                Ui.Command(master, "PanLeft");
                // The empty drawing's view starts centred at x = 0, so one PanLeft moves the
                // centre to -step.
                Assert.Equal(-step, d.ViewCenter.x, 6);
                Ui.Command(master, "PanUp");
                Assert.Equal(step, d.ViewCenter.y, 6);
                // A drag from 0,0 to 10,0 moves the centre 10 units the opposite way.
                Ui.Command(master, "ZoomPan", "0,0|10,0");
                Assert.Equal(-step - 10, d.ViewCenter.x, 6);
                // Neither the pan steps nor the drag added an undo step.
                Assert.Equal(undo, d.UndoHistory.UndoStackLength);
            });
        }

        [Fact]
        public void ViewDirectionsHomeStylesAndDisplayTogglesSetTheView()
        {
            Ui.WithMaster(master =>
            {
                var d = master.Document;
                Line(master, 0, 0, 100, 50);
                Ui.Command(master, "LookFront");
                Assert.Equal(-1, d.ActiveLayOut.ViewDir.y, 6);
                Ui.Command(master, "LookNE");
                // Every component of the north-east view direction is positive.
                Assert.True(d.ActiveLayOut.ViewDir.x > 0 && d.ActiveLayOut.ViewDir.y > 0 && d.ActiveLayOut.ViewDir.z > 0);
                // Each view change is one undo step.
                master.MenuUndo.RaiseClick();
                Assert.Equal(-1, d.ActiveLayOut.ViewDir.y, 6);
                master.MenuCommand(master.ViewTool3D);
                // ViewTool3D turns on shading and looks from positive x, negative y and above.
                Assert.Equal(vdRender.Mode.ShadeOn, d.RenderMode);
                Assert.True(d.ActiveLayOut.ViewDir.x > 0 && d.ActiveLayOut.ViewDir.y < 0 && d.ActiveLayOut.ViewDir.z > 0);
                // The empty answer ends the orbit command.
                Ui.Command(master, "ViewOrbit", "");
                Ui.Command(master, "ViewHome");
                // Home returns to plan view (direction +z) with Wire2d and checks the Home button.
                Assert.Equal(vdRender.Mode.Wire2d, d.RenderMode);
                Assert.Equal(1, d.ActiveLayOut.ViewDir.z, 6);
                Assert.True(master.ViewToolHome.Checked);
                Ui.Command(master, "StyleRender");
                Assert.Equal(vdRender.Mode.Shade, d.RenderMode);
                Assert.True(master.StyleRender.Checked);
                Ui.Command(master, "StyleHide");
                Assert.Equal(vdRender.Mode.Hide, d.RenderMode);
                Ui.Command(master, "StyleShade");
                Assert.Equal(vdRender.Mode.ShadeOn, d.RenderMode);
                Assert.True(master.StyleShade.Checked);
                Ui.Command(master, "StyleWire");
                Assert.Equal(vdRender.Mode.Wire2d, d.RenderMode);
                Assert.True(master.StyleWire.Checked);
                // The current states are recorded, so the toggles are checked as inversions
                // whatever the window starts with.
                bool widths = d.LineWeightDisplay, fills = d.GlobalRenderProperties.ShowHatches;
                Ui.Command(master, "ViewWidths");
                Ui.Command(master, "ViewFills");
                Assert.Equal(!widths, d.LineWeightDisplay);
                Assert.Equal(!fills, d.GlobalRenderProperties.ShowHatches);
                Assert.Equal(!widths, master.ViewWidths.Checked);
            });
        }

        [Fact]
        public void ToggleUcsSwitchesBetweenViewAndWorldCoordinatesAndRefreshKeepsIt()
        {
            Ui.WithMaster(master =>
            {
                var d = master.Document;
                Assert.True(master.UCSView);
                Ui.Command(master, "LookFront");
                // In the view UCS of a front view, user y is world z.
                Assert.Equal(2, d.User2WorldMatrix.Transform(new gPoint(1, 2, 0)).z, 6);
                Ui.Command(master, "ToggleUCS");
                Assert.False(master.UCSView);
                Assert.Equal("Luonto", master.ToggleUCS.Text);
                // With the world UCS, user y stays world y.
                Assert.Equal(2, d.User2WorldMatrix.Transform(new gPoint(1, 2, 0)).y, 6);
                Ui.Command(master, "ToggleUCS");
                Assert.Equal("Näyttö", master.ToggleUCS.Text);
                // A screen refresh puts back the UCS that the toggle chose.
                d.UCS("WORLD");
                Ui.Command(master, "ScreenRefresh");
                Assert.Equal(2, d.User2WorldMatrix.Transform(new gPoint(1, 2, 0)).z, 6);
            });
        }

        [Fact]
        public void LayoutMenuListsPaperLayoutsAndSwitchesToThemAndBack()
        {
            Ui.WithMaster(master =>
            {
                var d = master.Document;
                d.LayOuts.Add("Paperi");
                master.MenuUpdate();
                // MenuUpdate lists the new layout by name as a button under ScreenLayout.
                var item = master.ScreenLayout.SubItems.OfType<ButtonItem>().Single(i => i.Text == "Paperi");
                master.MenuCommand(item);
                Assert.Equal("Paperi", d.ActiveLayOut.Name);
                // The item is looked up again after the switch, and it is the one checked.
                Assert.True(master.ScreenLayout.SubItems.OfType<ButtonItem>().Single(i => i.Text == "Paperi").Checked);
                Ui.Command(master, "LayoutModel");
                Assert.True(d.ActiveLayOut.IsModel);
                Assert.True(master.LayoutModel.Checked);
            });
        }

        [Fact]
        public void LayerPickMakesLayerActiveOrMovesSelectionAndLayerSelectSelectsIt()
        {
            Ui.WithMaster(master =>
            {
                var d = master.Document;
                var (a, b, la, lb) = TwoLayers(master);
                // The pick at 5,10 hits B's line, so B becomes the active layer.
                Ui.Command(master, "LayerPick", "5,10");
                Assert.Same(b, d.ActiveLayer);
                Ui.Command(master, "LayerSelect");
                // LayerSelect selects the figures on the active layer, here only B's line.
                Assert.Equal(new vdFigure[] { lb }, master.Selection.Cast<vdFigure>());
                Utility.SelectNone(master.Selection);
                // B is locked and A's line is selected, so the next pick moves the selection
                // instead of changing the active layer.
                b.Lock = true;
                master.Selection.AddItem(la, true);
                Ui.Command(master, "LayerPick", "5,10");
                // The selected line moved to the picked layer, which was unlocked for it, and the
                // selection was emptied.
                Assert.Same(b, la.Layer);
                Assert.False(b.Lock);
                Assert.Equal(0, master.Selection.Count);
            });
        }

        [Fact]
        public void LayerHideFreezesPickedLayersUndoesWithPeruutaAndIsOneUndoStep()
        {
            Ui.WithMaster(master =>
            {
                var (a, b, la, lb) = TwoLayers(master);
                // Picks A's line, then B's; P takes back the last pick, B, and Escape ends, so
                // only A is frozen.
                Ui.Command(master, "LayerHide", "5,0|5,10|P|\u001b");
                Assert.True(a.Frozen);
                Assert.False(b.Frozen);
                // One click on Undo thaws A, so the whole command made one undo step.
                master.MenuUndo.RaiseClick();
                Assert.False(a.Frozen);
            });
        }

        [Fact]
        public void LayerInvertAllAndLockChangeEveryLayer()
        {
            Ui.WithMaster(master =>
            {
                var d = master.Document;
                var (a, b, la, lb) = TwoLayers(master);
                a.Frozen = true;
                // Invert flips every layer: A, which was frozen, thaws, while B and 0 freeze.
                Ui.Command(master, "LayerInvert");
                Assert.False(a.Frozen);
                Assert.True(b.Frozen && d.Layers.FindName("0").Frozen);
                Ui.Command(master, "LayerAll");
                Assert.DoesNotContain(d.Layers.Cast<vdLayer>(), l => l.Frozen);
                Ui.Command(master, "LayerLock");
                // Lock locks every layer except _MERKINNÄT, and its button shows as checked.
                Assert.True(a.Lock && b.Lock && d.Layers.FindName("0").Lock);
                Assert.False(d.Layers.FindName("_MERKINNÄT").Lock);
                Assert.True(master.LayerLock.Checked);
                // Pressed again, Lock unlocks every layer.
                Ui.Command(master, "LayerLock");
                Assert.DoesNotContain(d.Layers.Cast<vdLayer>(), l => l.Lock);
            });
        }

        [Fact]
        public void LayerListEyeAndLockIconsToggleTheLayerAndCancelTheChoice()
        {
            Ui.WithMaster(master =>
            {
                var (a, b, la, lb) = TwoLayers(master);
                master.MenuUpdate();
                // A click in the dropped list, as the list window reports it: x 0-16 is the eye, 17-32 the lock.
                var list = typeof(ListClickComboBox).GetField("list", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(master.LayerActive);
                var down = (Delegate)list.GetType().GetField("MouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(list);
                Func<int, ListClickComboBox.ListMouseDownArgs> click = x =>
                {
                    // An event for a click at x on the row of layer A.
                    var e = new ListClickComboBox.ListMouseDownArgs(x, 1, master.LayerActive.Items.IndexOf("A"));
                    down.DynamicInvoke(master.LayerActive, e);
                    return e;
                };
                // A click on the eye freezes A and cancels the choice, so A is not made the
                // current layer.
                Assert.True(click(5).Cancel);
                Assert.True(a.Frozen);
                click(20);
                Assert.True(a.Lock);
                // A second click on the eye thaws A again.
                click(5);
                Assert.False(a.Frozen || b.Frozen || b.Lock);
                // At x = 60, past both icons, the click is not cancelled and chooses the layer as
                // usual.
                Assert.False(click(60).Cancel);
            });
        }

        [Fact]
        public void LayerCleanDeletesHiddenLayersTheirFiguresAndLayoutsAfterYes()
        {
            Ui.WithMaster(master =>
            {
                var d = master.Document;
                var (a, b, la, lb) = TwoLayers(master);
                var paper = d.LayOuts.Add("Paperi");
                // A is both active and frozen, so cleaning must also pick a new active layer.
                d.ActiveLayer = a;
                a.Frozen = true;
                // Armed before the command, so the confirmation box it opens is answered No and
                // nothing changes.
                Ui.OnDialog(box => box.DialogResult = DialogResult.No);
                Ui.Command(master, "LayerClean");
                Assert.False(la.Deleted || a.Deleted);
                Ui.OnDialog(box => box.DialogResult = DialogResult.Yes);
                Ui.Command(master, "LayerClean");
                // After Yes the frozen layer, its line and the added paper layout are deleted, and
                // layer 0 becomes active.
                Assert.True(la.Deleted && a.Deleted && paper.Deleted);
                Assert.False(lb.Deleted || b.Deleted);
                Assert.Equal("0", d.ActiveLayer.Name);
            });
        }

        [Fact]
        public void LayerToggleEntityLockMovesFigureToLockedBackgroundLayerAndBack()
        {
            Ui.WithMaster(master =>
            {
                var (a, b, la, lb) = TwoLayers(master);
                // Picks A's line and B's, P takes back B's, Escape ends: only A's line moves.
                Ui.Command(master, "LayerToggleEntityLock", "5,0|5,10|P|\u001b");
                vdLayer tausta = la.Layer;
                Assert.Equal("_TAUSTA", tausta.Name);
                Assert.True(tausta.Lock);
                Assert.Equal(8, tausta.PenColor.ColorIndex);
                // The figure keeps the name of its former layer in MM_ORIGLAY.
                Assert.Equal("A", Utility.PropertyGet(la, "MM_ORIGLAY", ""));
                Assert.Same(b, lb.Layer);
                // The command on a figure already on _TAUSTA moves it back to the layer saved in
                // MM_ORIGLAY.
                Ui.Command(master, "LayerToggleEntityLock", "5,0|\u001b");
                Assert.Same(a, la.Layer);
            });
        }
    }
}
