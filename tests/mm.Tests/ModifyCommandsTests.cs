/*
 * Drives the Modify ribbon commands through the main form and checks what they do to the document:
 * select all and none, clipboard copy, cut and paste, the format toolbar, the polyline close and
 * spline toggles, and format pick and reset. Each test adds figures with a chosen colour and opens
 * the Modify tab so its update fills the format toolbar. It selects through a helper that also
 * refreshes the menus. Toolbar lists and text fields are driven through their protected handlers
 * by reflection, as a user's commit would be. With nothing selected, format edits and picks go to
 * the document's defaults instead of to figures.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using Xunit;

namespace mm.Tests
{
    public class ModifyCommandsTests
    {
        static T Add<T>(MasterForm master, T figure, short color = 7) where T : vdFigure
        {
            figure.SetUnRegisterDocument(master.Document);
            figure.setDocumentDefaults();
            // The colour is set after the defaults, so it overrides the document's active colour.
            figure.PenColor = new vdColor { ColorIndex = color };
            master.Document.Model.Entities.AddItem(figure);
            return figure;
        }
        // Opens the Modify tab, whose update fills the format toolbar.
        static void ModifyTab(MasterForm master) => master.Ribbon.Items.OfType<RibbonTabItem>().Single(t => t.Name == "ModifyTab").RaiseClick();
        static void Select(MasterForm master, params vdFigure[] figures)
        {
            // The old selection is cleared first. SelectionChanged and MenuUpdate then refresh the
            // toolbar to the new selection's shared values, and calling with no figures leaves
            // nothing selected.
            Utility.SelectNone(master.Selection);
            foreach (vdFigure f in figures) master.Selection.AddItem(f, true);
            master.SelectionChanged();
            master.MenuUpdate();
        }
        // Chooses a list entry as the user does (the change is committed by the list).
        static void Choose(ComboBox box, int index)
        {
            box.SelectedIndex = index;
            // SelectionChangeCommitted fires only for a user's choice, not for setting
            // SelectedIndex, so it is raised by reflection.
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { EventArgs.Empty });
        }
        static void Type(TextBox box, string text)
        {
            box.Text = text;
            // OnKeyDown is protected, so Enter is sent by reflection to commit the typed text.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Return) });
        }

        [Fact]
        public void SelectAllTakesVisibleFiguresAndSelectNoneDropsThem()
        {
            Ui.WithMaster(master =>
            {
                var hidden = master.Document.Layers.Add("H");
                // A frozen layer hides the figure placed on it.
                hidden.Frozen = true;
                var shown = Add(master, new vdLine(new gPoint(0, 0), new gPoint(1, 0)));
                Add(master, new vdLine(new gPoint(0, 1), new gPoint(1, 1))).Layer = hidden;
                ModifyTab(master);
                Ui.Command(master, "SelectAll");
                // Only the line on the shown layer is taken.
                Assert.Equal(new vdFigure[] { shown }, master.Selection.Cast<vdFigure>());
                Assert.True(shown.HighLight);
                Ui.Command(master, "SelectNone");
                Assert.Equal(0, master.Selection.Count);
                Assert.False(shown.HighLight);
            });
        }

        [Fact]
        public void ClipboardCopyCutAndPasteBringTheFiguresBackAsOneBlockAtTheOrigin()
        {
            Ui.WithMaster(master =>
            {
                var d = master.Document;
                var line = Add(master, new vdLine(new gPoint(1, 1), new gPoint(3, 1)));
                ModifyTab(master);
                Select(master, line);
                Ui.Command(master, "ClipboardCopy");
                // Copying leaves nothing selected and enables paste.
                Assert.Equal(0, master.Selection.Count);
                Assert.True(master.ClipboardPaste.Enabled);
                Ui.Command(master, "ClipboardPaste");
                var insert = Ui.Figures(master).OfType<vdInsert>().Single();
                Assert.StartsWith("MMCLIP_", insert.Block.Name);
                Assert.Same(insert.Block, d.Blocks.FindName(insert.Block.Name));
                // The insert sits at the origin and the copy keeps its own coordinates, so the
                // pasted line lands where the original was.
                Assert.Equal(0, insert.InsertionPoint.Distance3D(new gPoint()), 9);
                var copy = insert.Block.Entities.Cast<vdFigure>().OfType<vdLine>().Single();
                Assert.Equal(0, copy.EndPoint.Distance3D(new gPoint(3, 1)), 9);
                // No undeleted block named with the CLIPBOARD prefix is left behind.
                Assert.DoesNotContain(d.Blocks.Cast<vdBlock>(), b => !b.Deleted && b.Name.StartsWith("CLIPBOARD"));
                // A paste is one undo step.
                master.MenuUndo.RaiseClick();
                Assert.Empty(Ui.Figures(master).OfType<vdInsert>());
                Select(master, line);
                Ui.Command(master, "ClipboardCut");
                // Cut deletes the original. The earlier paste was undone, so this paste gives the
                // only insert.
                Assert.True(line.Deleted);
                Ui.Command(master, "ClipboardPaste");
                Assert.Single(Ui.Figures(master).OfType<vdInsert>());
            });
        }

        [Fact]
        public void FormatToolbarShowsSharedValuesAndAppliesEditsToSelectionOrDefaults()
        {
            Ui.WithMaster(master =>
            {
                var d = master.Document;
                d.LineTypes.Add("DASHED");
                var a = Add(master, new vdLine(new gPoint(0, 0), new gPoint(1, 0)), 3);
                var b = Add(master, new vdLine(new gPoint(0, 1), new gPoint(1, 1)), 3);
                var c = Add(master, new vdLine(new gPoint(0, 2), new gPoint(1, 2)), 4);
                ModifyTab(master);
                Select(master, a, b);
                // a and b share colour 3, so the field shows it.
                Assert.Equal(3, master.FormatColor.Color.ColorIndex);
                Select(master, a, c);
                // Mixed colours show blank; a chosen colour goes to every selected figure.
                Assert.Null(master.FormatColor.Color);
                master.FormatColor.Color = new vdColor { ColorIndex = 5 };
                // The colour choice is committed by reflection, as a user's pick would be.
                typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(master.FormatColor, new object[] { EventArgs.Empty });
                Assert.Equal(5, a.PenColor.ColorIndex);
                Assert.Equal(5, c.PenColor.ColorIndex);
                Choose(master.FormatLine, master.FormatLine.Items.IndexOf("DASHED"));
                Assert.Equal("DASHED", c.LineType.Name);
                Choose(master.FormatWidth, master.FormatWidth.Items.IndexOf("0.25 mm"));
                // The "0.25 mm" entry maps to lw_025.
                Assert.Equal(VdConstLineWeight.lw_025, a.LineWeight);
                Type(master.FormatScale, "2");
                Assert.Equal(2, c.LineTypeScale);
                // b is not selected, so it keeps colour 3.
                Assert.Equal(3, b.PenColor.ColorIndex);
                Select(master);
                // With nothing selected, the line type and scale go to the document's active line
                // type and line-type scale.
                Choose(master.FormatLine, master.FormatLine.Items.IndexOf("DASHED"));
                Assert.Equal("DASHED", d.ActiveLineType.Name);
                Type(master.FormatScale, "3");
                Assert.Equal(3, d.LineTypeScale);
            });
        }

        [Fact]
        public void FormatCloseAndSplineToggleTheSelectedPolyline()
        {
            Ui.WithMaster(master =>
            {
                var poly = Add(master, new vdPolyline(master.Document, new gPoints { new gPoint(0, 0), new gPoint(1, 0), new gPoint(1, 1) }));
                ModifyTab(master);
                Select(master, poly);
                Assert.False(master.FormatClose.Checked);
                // Each click toggles between closed and open, and the button's check follows the
                // flag.
                master.FormatClose.RaiseClick();
                Assert.Equal(VdConstPlineFlag.PlFlagCLOSE, poly.Flag);
                Assert.True(master.FormatClose.Checked);
                master.FormatClose.RaiseClick();
                Assert.Equal(VdConstPlineFlag.PlFlagOPEN, poly.Flag);
                // The spline button toggles between quadratic and standard.
                master.FormatSpline.RaiseClick();
                Assert.Equal(VdConstSplineFlag.SFlagQUADRATIC, poly.SPlineFlag);
                master.FormatSpline.RaiseClick();
                Assert.Equal(VdConstSplineFlag.SFlagSTANDARD, poly.SPlineFlag);
            });
        }

        [Fact]
        public void FormatPickCopiesThePickedFormatAndFormatResetPutsDefaultsBack()
        {
            Ui.WithMaster(master =>
            {
                var d = master.Document;
                var dashed = d.LineTypes.Add("DASHED");
                var sample = Add(master, new vdLine(new gPoint(0, 0), new gPoint(10, 0)), 3);
                sample.LineType = dashed;
                sample.LineTypeScale = 2;
                var target = Add(master, new vdLine(new gPoint(0, 10), new gPoint(10, 10)));
                ModifyTab(master);
                Select(master, target);
                // The point "5,0" lies on the sample line from (0,0) to (10,0), far from the
                // target at y=10, so the sample's format is the one copied.
                Ui.Command(master, "FormatPick", "5,0");
                Assert.Same(dashed, target.LineType);
                Assert.Equal(3, target.PenColor.ColorIndex);
                Assert.Equal(2, target.LineTypeScale);
                Select(master);
                // With nothing selected, the picked format goes into the document's active line
                // type and colour.
                Ui.Command(master, "FormatPick", "5,0");
                Assert.Same(dashed, d.ActiveLineType);
                Assert.Equal(3, d.ActivePenColor.ColorIndex);
                Select(master, target);
                Ui.Command(master, "FormatReset");
                // Reset returns the line type, colour and weight to ByLayer and the scale to 1.
                Assert.Same(d.LineTypes.ByLayer, target.LineType);
                Assert.True(target.PenColor.ByLayer);
                Assert.Equal(VdConstLineWeight.LW_BYLAYER, target.LineWeight);
                Assert.Equal(1, target.LineTypeScale);
            });
        }
    }
}
