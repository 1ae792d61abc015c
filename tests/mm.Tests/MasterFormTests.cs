/*
 * Drives the main form as a user would. Clicks, keys and typed text reach the drawing control
 * through its protected On… handlers, called by reflection, and mouse positions are given as
 * drawing points turned into pixels. The tests cover ribbon and menu commands, right clicks,
 * selection, keyboard pans and zooms with their undo steps, the command bar, the overlay tools,
 * the busy state, INI settings, IFC-linked figures, info label grips, snapping and whether shown
 * ribbon buttons have commands. Prompts are answered by handlers registered before the command, or
 * by points posted ahead to the document.
 */
using System;
using System.Diagnostics;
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
    public class MasterFormTests
    {
        /// <summary>
        /// Reads a private instance field, looking on the object's type and then on each base type.
        /// The loop has no end test: a name found on no level ends in an exception once BaseType
        /// gives null, and a field of another type fails the cast.
        /// </summary>
        static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); ; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null) return (T)f.GetValue(o);
            }
        }
        /// <summary>
        /// Calls a protected Control handler such as OnMouseDown by reflection, so the control
        /// reacts as to real input without any window message.
        /// </summary>
        static void On(Control c, string method, EventArgs e) =>
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        /// <summary>
        /// Turns a drawing point into the control's pixel with the document's world-to-pixel
        /// matrix, rounded to whole pixels, for a single click with no wheel delta.
        /// </summary>
        static MouseEventArgs Mouse(MasterForm master, MouseButtons button, gPoint world)
        {
            gPoint p = master.Document.World2PixelMatrix.Transform(world);
            return new MouseEventArgs(button, 1, (int)Math.Round(p.x), (int)Math.Round(p.y), 0);
        }
        /// <summary>
        /// DoEvents after the key lets work queued by the handler run before the test goes on.
        /// </summary>
        static void Key(MasterForm master, Keys key) { On(master.CAD, "OnKeyDown", new KeyEventArgs(key)); Application.DoEvents(); }
        /// <summary>Types on the drawing (the command bar takes the keys) and presses Enter unless told not to.</summary>
        static void Type(MasterForm master, string text, bool enter = true)
        {
            // The text reaches the drawing control one character at a time as KeyPress events.
            foreach (char c in text) On(master.CAD, "OnKeyPress", new KeyPressEventArgs(c));
            if (enter) Key(master, Keys.Return);
        }
        /// <summary>
        /// Adds a line from (0,0) to (10,0) and zooms to it, so the view centre becomes (5,0), the
        /// value the tests check to see that a zoom-all ran.
        /// </summary>
        static vdLine Line(MasterForm master)
        {
            var line = new vdLine(new gPoint(0, 0), new gPoint(10, 0));
            // The document is given before setDocumentDefaults so the defaults come from it.
            line.SetUnRegisterDocument(master.Document);
            line.setDocumentDefaults();
            master.Document.Model.Entities.AddItem(line);
            master.MenuCommand(master.ZoomAll);
            return line;
        }

        [Fact]
        public void RibbonAndMenuClicksReachMenuClickAndRunTheirCommand()
        {
            Ui.WithMaster(master =>
            {
                Line(master);
                // The centre is moved far off so the ribbon's ZoomAll shows itself by bringing x
                // back to 5.
                master.Document.ViewCenter = new gPoint(500, 500);
                // Single makes sure exactly one ribbon control is named ZoomAll.
                var button = (Button)master.Ribbon.Controls.Find("ZoomAll", true).Single();
                button.PerformClick();
                Application.DoEvents(); // the command runs from the message queue
                Assert.Equal(5, master.Document.ViewCenter.x, 6);

                // An empty layer for FilePurge to remove.
                master.Document.Layers.Add("Tyhjä");
                master.Menu.Expanded = true;
                // The expanded menu's items live in its private popup strip.
                var popup = Field<ContextMenuStrip>(master.Menu, "popup");
                string message = null;
                // The purge's message box is answered OK, and its text is read from its private
                // field.
                Ui.OnDialog(f => { message = Field<string>(f, "msgbox_text"); f.DialogResult = DialogResult.OK; });
                popup.Items.Find("FilePurge", true).Single().PerformClick();
                Application.DoEvents();
                Assert.StartsWith("Siivottu", message);
                Assert.Null(master.Document.Layers.FindName("Tyhjä"));
            });
        }

        [Fact]
        public void RightClickShowsTheFiguresInfoOrRepeatsTheLastCommand()
        {
            Ui.WithMaster(master =>
            {
                Line(master); // ZoomAll is remembered for repeating
                master.Document.ViewCenter = new gPoint(500, 500);
                // A right click on empty space far from the line repeats the last command, the
                // ZoomAll run by Line, so the centre returns to x 5.
                On(master.CAD, "OnMouseDown", Mouse(master, MouseButtons.Right, new gPoint(480, 480)));
                Application.DoEvents();
                Assert.Equal(5, master.Document.ViewCenter.x, 6);

                Form shown = null;
                Ui.OnDialog(f => { shown = f; f.DialogResult = DialogResult.Cancel; });
                // A right click on the line opens its info dialog; with no DoEvents in between,
                // the dialog has already been shown when the handler returns.
                On(master.CAD, "OnMouseDown", Mouse(master, MouseButtons.Right, new gPoint(5, 0)));
                Assert.IsType<InfoDialog>(shown);
            });
        }

        [Fact]
        public void ClickSelectsWithHighlightAndClickOnEmptySpaceClears()
        {
            Ui.WithMaster(master =>
            {
                var line = Line(master);
                // A click on the line's middle selects it alone and highlights it; a click 3 units
                // off the line clears both.
                On(master.CAD, "OnMouseDown", Mouse(master, MouseButtons.Left, new gPoint(5, 0)));
                Assert.Same(line, master.Selection.Cast<vdFigure>().Single());
                Assert.True(line.HighLight);
                On(master.CAD, "OnMouseDown", Mouse(master, MouseButtons.Left, new gPoint(5, 3)));
                Assert.Equal(0, master.Selection.Count);
                Assert.False(line.HighLight);
            });
        }

        [Fact]
        public void KeysRunShortcutsAndArrowPansAndZoomsFoldIntoOneUndoStepEach()
        {
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                Line(master);
                // The drawing control gets focus before the keys are sent.
                master.ActiveControl = master.CAD;
                doc.ViewCenter = new gPoint(500, 500);
                // Home zooms to everything; Ctrl+A then selects all, here the one line.
                Key(master, Keys.Home);
                Assert.Equal(5, doc.ViewCenter.x, 6);
                Key(master, Keys.A | Keys.Control);
                Assert.Equal(1, master.Selection.Count);

                // The history is emptied so the two undos below meet only the pans and zooms.
                doc.UndoHistory.Clear();
                var size = master.CAD.ClientRectangle.Size;
                // One arrow step is a sixth of ViewSize scaled by the client's width over height;
                // a 600 by 400 client with ViewSize 12 gives 600 / 400 × 12 / 6 = 3.
                double step = (double)size.Width / size.Height * doc.ViewSize / 6;
                // Two Left presses move the centre two steps toward −x and one Up press one step
                // toward +y, starting from (5,0).
                foreach (var k in new[] { Keys.Left, Keys.Left, Keys.Up }) Key(master, k);
                Assert.Equal(5 - 2 * step, doc.ViewCenter.x, 6);
                Assert.Equal(step, doc.ViewCenter.y, 6);
                double viewsize = doc.ViewSize;
                // Each PageUp divides ViewSize by 1.25.
                Key(master, Keys.PageUp);
                Key(master, Keys.PageUp);
                Assert.Equal(viewsize / 1.25 / 1.25, doc.ViewSize, 6);

                // The first undo takes back both zooms as one step, the second all three pans, and
                // then nothing is left to undo.
                master.MenuUndo.RaiseClick();
                Assert.Equal(viewsize, doc.ViewSize, 6); // both zooms at once
                master.MenuUndo.RaiseClick();
                Assert.Equal(5, doc.ViewCenter.x, 6); // all three pans at once
                Assert.Equal(0, doc.ViewCenter.y, 6);
                Assert.False(doc.UndoHistory.CanUndo);
            });
        }

        [Fact]
        public void CommandBarShowsThePromptTakesTypedInputAndItsButtonsAnswer()
        {
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                master.MenuCommand(master.ZoomAll);
                var bar = master.CommandBar;
                string label() => Field<LabelItem>(bar, "PromptLabel").Text;
                string track = null, prompt3 = null;
                bool manual1 = false, manual3 = true, buttons = false;
                // The eight handlers answer the polyline command's prompts in turn. The first
                // takes (0,0) and the second 6, which the first vertex gets as its z. The Undo
                // button takes back the (10,0) vertex, and the Close button ends the closed
                // polyline.
                QuickCommandsTests.OnPrompts(master,
                    p =>
                    {
                        // Moving the mouse to (3,4) fills the tracking box with that pixel's point
                        // as x,y,z.
                        On(master.CAD, "OnMouseMove", Mouse(master, MouseButtons.None, new gPoint(3, 4)));
                        track = Field<TextBox>(bar, "TrackText").Text;
                        // A typed absolute point sets ManualCoordinates.
                        Type(master, "0,0");
                        manual1 = bar.ManualCoordinates;
                    },
                    p => { Type(master, "9", false); Field<ButtonItem>(bar, "EscButton").RaiseClick(); Type(master, "6"); }, // Esc clears the typed text only
                    p =>
                    {
                        // By the third prompt the bar shows the vertex prompt along with its Undo
                        // and Close buttons.
                        prompt3 = label();
                        buttons = Field<LabelItem>(bar, "UndoButton").Visible && Field<LabelItem>(bar, "CloseButton").Visible;
                        // After the relative point "@10,0", ManualCoordinates reads false.
                        Type(master, "@10,0");
                        manual3 = bar.ManualCoordinates;
                    },
                    p => Type(master, ""),
                    p => Field<LabelItem>(bar, "UndoButton").RaiseClick(),
                    p => Type(master, "0,10"),
                    p => Type(master, ""),
                    p => Field<LabelItem>(bar, "CloseButton").RaiseClick());
                // The command is run by name through a ButtonItem that isn't on the ribbon.
                master.MenuCommand(new ButtonItem("InsertPolyLevels"));
                // The tracked point matches (3,4) only to one decimal because of pixel rounding,
                // while z is exactly 0.
                var xyz = track.Split(',').Select(double.Parse).ToArray(); // the pixel's point
                Assert.Equal(3, xyz[0], 1);
                Assert.Equal(4, xyz[1], 1);
                Assert.Equal(0, xyz[2], 9);
                Assert.True(manual1);
                Assert.False(manual3);
                Assert.True(buttons);
                Assert.Equal("Murtoviivan taitepiste:", prompt3);
                // The new polyline is the model's last figure, with just (0,0) and (0,10) left
                // after the undone vertex.
                var poly = (vdPolyline)doc.Model.Entities.Cast<vdFigure>().Last();
                Assert.Equal(new[] { 0.0, 0, 0, 10 }, poly.VertexList.SelectMany(v => new[] { v.x, v.y }));
                Assert.Equal(6, poly.VertexList[0].z, 9);
                Assert.Equal(VectorDraw.Professional.Constants.VdConstPlineFlag.PlFlagCLOSE, poly.Flag);

                // Esc on an empty box cancels the command; the bar hides once no prompt follows.
                int count = doc.Model.Entities.Count;
                // Esc at the first prompt with nothing typed cancels InsertLine, so no figure is
                // added.
                QuickCommandsTests.OnPrompts(master, p => Field<ButtonItem>(bar, "EscButton").RaiseClick());
                master.MenuCommand(master.InsertLine);
                Assert.Equal(count, doc.Model.Entities.Count);
                // The bar hides some time after the command ends, so the test waits up to 2
                // seconds for it.
                var watch = Stopwatch.StartNew();
                while (bar.Visible && watch.ElapsedMilliseconds < 2000) Application.DoEvents();
                Assert.False(bar.Visible);
            });
        }

        [Fact]
        public void ZoomKeyWhileALineWaitsKeepsTheCommandBarAndItsTypedPoint()
        {
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                master.MenuCommand(master.ZoomAll);
                var bar = master.CommandBar;
                double viewsize = 0;
                bool visible = false;
                string prompt = null, label = null;
                // The first point is posted ahead, so the handler for the first prompt has nothing
                // to do.
                doc.PostCommandActionString("0,0");
                QuickCommandsTests.OnPrompts(master,
                    p => { },
                    p =>
                    {
                        // At the second-point prompt the handler zooms with PageUp, waits 200 ms,
                        // records the bar's state and then types the end point.
                        prompt = p;
                        viewsize = doc.ViewSize;
                        master.ActiveControl = master.CAD;
                        Key(master, Keys.PageUp);
                        var watch = Stopwatch.StartNew();
                        while (watch.ElapsedMilliseconds < 200) Application.DoEvents(); // a hidden bar hides by then
                        visible = bar.Visible;
                        label = Field<LabelItem>(bar, "PromptLabel").Text;
                        Type(master, "10,0");
                        doc.PostCommandActionString(""); // ends the line command
                    });
                master.MenuCommand(master.InsertLine);
                // The zoom happened once, the bar stayed with its prompt unchanged, and the single
                // line reached x 10.
                Assert.Equal(viewsize / 1.25, doc.ViewSize, 6);
                Assert.True(visible);
                Assert.Equal(prompt, label);
                var line = Assert.IsType<vdLine>(Assert.Single(Ui.Figures(master)));
                Assert.Equal(10, line.EndPoint.x, 9);
            });
        }

        [Fact]
        public void OverlayButtonsRunTheirCommandsShowOnHoverAndKeepTheirMenuOpen()
        {
            Ui.WithMaster(master =>
            {
                Line(master);
                master.Document.ViewCenter = new gPoint(500, 500);
                // Clicking the overlay zoom tool runs zoom all, bringing the centre back to x 5.
                On(master.ViewToolZoom, "OnClick", EventArgs.Empty);
                Application.DoEvents();
                Assert.Equal(5, master.Document.ViewCenter.x, 6);

                var home = master.ViewToolOrbit;
                // The middle of ViewToolOrbit, turned from its own coordinates into the drawing
                // control's through screen coordinates.
                var over = master.CAD.PointToClient(home.PointToScreen(new System.Drawing.Point(home.Width / 2, home.Height / 2)));
                // Hovering there shows the tool, and moving 300 pixels lower hides it.
                On(master.CAD, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, over.X, over.Y, 0));
                Assert.True(home.Visible);
                On(master.CAD, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, over.X, over.Y + 300, 0));
                Assert.False(home.Visible);

                // Snapping is switched off first, so END is the only mode after the next click.
                master.MenuCommand(master.SnapNone);
                // The snap tool opens SnapMenu; choosing END keeps it open, while choosing
                // SnapNone closes it.
                On(master.ViewToolSnap, "OnClick", EventArgs.Empty);
                Assert.True(master.SnapMenu.Visible);
                master.SnapEnd.PerformClick();
                Application.DoEvents();
                Assert.Equal(VectorDraw.Geometry.OsnapMode.END, master.Document.osnapMode);
                Assert.True(master.SnapMenu.Visible);
                master.SnapNone.PerformClick();
                Application.DoEvents();
                Assert.Equal(VectorDraw.Geometry.OsnapMode.None, master.Document.osnapMode);
                Assert.False(master.SnapMenu.Visible);
            });
        }

        [Fact]
        public void WaitingDisablesTheToolsUntilEveryWaitHasEnded()
        {
            Ui.WithMaster(master =>
            {
                // Waits are counted: two starts and one end leave the form busy, with the tools
                // disabled and the progress shown, until the second end.
                master.Progress.Wait(true);
                master.Progress.Wait(true);
                master.Progress.Wait(false);
                // MenuUpdate brings Idle and the tools' state up to date after each change.
                master.MenuUpdate();
                Assert.False(master.Idle);
                Assert.False(master.ViewToolHome.Enabled);
                Assert.True(master.Progress.Visible);
                master.Progress.Wait(false);
                master.MenuUpdate();
                Assert.True(master.Idle);
                Assert.True(master.ViewToolHome.Enabled);
                Assert.False(master.Progress.Visible);
            });
        }

        [Fact]
        public void IniSettingsRoundTripThroughTheProgramsSettingFunctions()
        {
            Ui.Run(() =>
            {
                // The values are written to and read back from the program's INI file.
                Utility.SettingWrite("Testi", "Merkki", "2,5 mm");
                Utility.SettingWrite("Testi", "Kerta", 3);
                // Writing the same key again replaces its value, so only one Kerta= line is left
                // in the file.
                Utility.SettingWrite("Testi", "Kerta", 2); // written again, kept once
                Utility.SettingWrite("Testi", "Työ", @"C:\Työ\Piirros=1.vdml");
                Assert.Equal("2,5 mm", Utility.SettingRead("Testi", "Merkki", "500"));
                Assert.Equal(2, Utility.SettingRead("TESTI", "kerta", 0)); // names in any case
                // A value holding '=' and non-ASCII letters comes back whole.
                Assert.Equal(@"C:\Työ\Piirros=1.vdml", Utility.SettingRead("Testi", "TYÖ", ""));
                Assert.Equal("oletus", Utility.SettingRead("Testi", "Puuttuu", "oletus"));
                Assert.Equal(7, Utility.SettingRead("Testi", "Merkki", 7)); // not a number: the default
                Assert.Equal(7, Utility.SettingRead("Puuttuu", "Kerta", 7));
                // The file is read raw to check its byte order mark and that Kerta is stored only
                // once.
                byte[] data = System.IO.File.ReadAllBytes(Program.IniFile);
                Assert.True(data[0] == 0xFF && data[1] == 0xFE); // stays UTF-16
                string text = System.Text.Encoding.Unicode.GetString(data);
                Assert.Single(text.Split('\n'), l => l.StartsWith("Kerta="));
            });
        }

        [Fact]
        public void MovingAnIfcLinkedFigureFlagsItAndTheDrawingReopensWithItsBackgroundModel()
        {
            // A temp path without extension; the IFC file and the drawing are this name plus .ifc
            // and .vdml.
            string name = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "tfile-" + Guid.NewGuid().ToString("N"));
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                // A single triangle, its first vertex repeated in the face; it is not added to the
                // model, because ModelWriteGround takes the figures themselves.
                vdPolyface Ground(double x)
                {
                    var pf = new vdPolyface(doc);
                    pf.setDocumentDefaults();
                    pf.VertexList = new gPoints(new[] { new gPoint(x, 0, 1), new gPoint(x + 10, 0, 2), new gPoint(x + 10, 5, 3) });
                    pf.FaceList = new Int32Array(new[] { 1, 2, 3, 1, 0 });
                    return pf;
                }
                Assert.True(BuildingModel.ModelWriteGround(master, new[] { Ground(0), Ground(20) }, name + ".ifc"));
                master.FileRecent1.Text = name + ".ifc";
                master.MenuCommand(master.FileRecent1);
                Assert.NotNull(master.XBimModel);
                var figs = doc.Model.Entities.OfType<vdPolyface>().ToArray();
                // The first read figure is selected, and the base and target points are posted
                // ahead so ModifyMove moves it 5 along x with no prompts left to answer.
                master.Selection.AddItem(figs[0], true);
                doc.PostCommandActionString("0,0");
                doc.PostCommandActionString("5,0");
                master.MenuCommand(master.ModifyMove);
                // Only the moved figure gets MMIFC_CHNGD = 1.
                Assert.Equal(1, Utility.PropertyGet(figs[0], "MMIFC_CHNGD", 0));
                Assert.Null(figs[1].XProperties.FindName("MMIFC_CHNGD"));

                // Saved and opened again, the drawing brings its background model back.
                master.Document.SaveAs(name + ".vdml");
                master.Document.UndoHistory.Clear();
                // The saved drawing is then opened as a recent file.
                master.FileRecent1.Text = name + ".vdml";
                master.MenuCommand(master.FileRecent1);
                // The drawing reopens with its model from the stored .ifc path, and the moved
                // figure keeps its flag.
                Assert.Equal(name + ".ifc", master.XBimModel?.Filename);
                Assert.Equal(1, Utility.PropertyGet(doc.Model.Entities.OfType<vdPolyface>().First(), "MMIFC_CHNGD", 0));
            });
        }

        [Fact]
        public void InfoLabelGripsMoveTheLabelOrScaleItAndTheGripMoveKeepsTheWindowBusy()
        {
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                // The label is an insert of a block named MMINFO_1 holding a 4 by 2 frame from
                // (0,0); inserted at (10,10) at scale 1, the frame spans (10,10) to (14,12).
                var block = doc.Blocks.Add("MMINFO_1");
                var frame = new vdRect { Width = 4, Height = 2, InsertionPoint = new gPoint(0, 0) };
                block.Entities.AddItem(frame);
                var label = new vdInsert { Block = block, InsertionPoint = new gPoint(10, 10), Xscale = 1, Yscale = 1, Zscale = 1 };
                label.SetUnRegisterDocument(doc);
                label.setDocumentDefaults();
                doc.Model.Entities.AddItem(label);
                master.MenuCommand(master.ZoomAll);
                On(master.CAD, "OnMouseDown", Mouse(master, MouseButtons.Left, new gPoint(12, 11))); // selects it, grips shown

                string prompt = null;
                bool idle = true;
                // The grip move's prompt handler records the prompt and Idle, then answers with
                // the target (20,20).
                QuickCommandsTests.OnPrompts(master, p => { prompt = p; idle = master.Idle; doc.PostCommandActionString("20,20"); });
                On(master.CAD, "OnMouseDown", Mouse(master, MouseButtons.Left, new gPoint(10, 10))); // the frame's first corner moves the label
                Assert.Equal("Osoita kohdesijainti", prompt);
                // The form is busy during the grip move and idle again once it ends.
                Assert.False(idle);
                Assert.True(master.Idle);
                Assert.Equal(20, label.InsertionPoint.x, 9);
                Assert.Equal(20, label.InsertionPoint.y, 9);

                // The frame now spans (20,20) to (24,22); dragging its far corner to (26,22) gives
                // dx 2 and dy 0, so the scale is (4 + 2 + 2 + 0) / (4 + 2) = 8/6 in x and in y,
                // and the insertion point stays.
                doc.PostCommandActionString("26,22");
                On(master.CAD, "OnMouseDown", Mouse(master, MouseButtons.Left, new gPoint(24, 22))); // the opposite corner scales it
                Assert.Equal(8 / 6.0, label.Xscale, 9); // (w + dx + h + dy) / (w + h)
                Assert.Equal(8 / 6.0, label.Yscale, 9);
                Assert.Equal(20, label.InsertionPoint.x, 9);
            });
        }

        [Fact]
        public void PicksDoNotSnapToTheAttributesOfSurveyPoints()
        {
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                // Two inserts of PISTE at x 0 and 20, each with an attribute "101" at (x + 2, 1);
                // only the insert at x 0 is marked as a survey point with MM_PNT = 1.
                var block = doc.Blocks.Add("PISTE");
                foreach (double x in new[] { 0.0, 20 })
                {
                    var ins = new vdInsert { Block = block, InsertionPoint = new gPoint(x, 0), Xscale = 1, Yscale = 1, Zscale = 1 };
                    ins.SetUnRegisterDocument(doc);
                    ins.setDocumentDefaults();
                    ins.Attributes.AddItem(new vdAttrib { InsertionPoint = new gPoint(x + 2, 1), TextString = "101", Height = 0.5 });
                    if (x == 0) Utility.PropertySet(ins, "MM_PNT", 1); // a survey point
                    doc.Model.Entities.AddItem(ins);
                }
                master.MenuCommand(master.ZoomAll);
                // Only insertion snapping is on.
                master.MenuCommand(master.SnapNone);
                master.MenuCommand(master.SnapInsert);
                // Draws a line whose first point is a click near the given point and whose second
                // is (50,50), then returns where the first point landed.
                gPoint Pick(gPoint near)
                {
                    QuickCommandsTests.OnPrompts(master, p => QuickCommandsTests.Click(master, near), p => doc.PostCommandActionString("50,50"), p => doc.PostCommandActionString(""));
                    master.MenuCommand(master.InsertLine);
                    return doc.Model.Entities.OfType<vdLine>().Last().StartPoint;
                }
                // Near the plain insert's attribute the pick snaps to (22,1); near the survey
                // point's attribute it lands more than 0.05 from (2,1).
                Assert.True(Pick(new gPoint(22.1, 1.1)).Distance2D(new gPoint(22, 1)) < 1e-9);
                Assert.True(Pick(new gPoint(2.1, 1.1)).Distance2D(new gPoint(2, 1)) > 0.05);
                // Snapping is switched off again.
                master.MenuCommand(master.SnapNone);
            });
        }

        // A button on a shown tab opens its menu, has a handler of its own, or runs (through MenuClick) the
        // method of its name or tag in one of the command groups.
        [Fact]
        public void EveryShownRibbonButtonHasACommand()
        {
            Ui.WithMaster(master =>
            {
                // Command groups: the values of the form's private commands dictionary plus its
                // quickcommands object.
                var groups = Field<System.Collections.IDictionary>(master, "commands").Values.Cast<object>().Concat(new[] { Field<object>(master, "quickcommands") });
                // Every visible item, then recursively its visible sub-items; a hidden item leaves
                // out its whole branch.
                System.Collections.Generic.IEnumerable<BaseItem> Shown(SubItemsCollection items) =>
                    items.Cast<BaseItem>().Where(i => i.Visible).SelectMany(i => new[] { i }.Concat(Shown(i.SubItems)));
                // A button counts if it has sub-items, a Click handler other than MenuClick, or a
                // public method on one of the groups named by its string Tag, or by its Name when
                // the Tag is not a string. A missing Click field makes the middle test false.
                bool Runs(ButtonItem b) => b.SubItems.Count > 0
                    || Field<EventHandler>(b, "Click")?.GetInvocationList().Any(h => h.Method.Name != "MenuClick") == true
                    || groups.Any(g => g.GetType().GetMethod(b.Tag as string ?? b.Name) != null);
                // Buttons on the ribbon bars of the visible tabs.
                var buttons = master.Ribbon.Items.OfType<RibbonTabItem>().Where(t => t.Visible)
                    .SelectMany(t => t.Panel.Controls.OfType<RibbonBar>().SelectMany(b => Shown(b.Items))).OfType<ButtonItem>();
                // Buttons without a command are listed by name, so a failure names them in its
                // message.
                Assert.Empty(buttons.Where(b => !Runs(b)).Select(b => b.Name));
            });
        }
    }
}
