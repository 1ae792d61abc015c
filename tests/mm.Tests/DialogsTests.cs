/*
 * Drives the program's dialogs end to end: each test opens a dialog through a menu command, a
 * right click in the drawing or the crash handler, then answers it and every box it raises through
 * reflection on private fields and protected event methods. OnForms polls the open forms on a
 * timer and hands each newly shown form to the next scripted step. The check it returns must be
 * called after the menu command returns, because the command only returns once the modal dialog
 * has closed. Drawing input that a dialog asks for is queued beforehand with
 * PostCommandActionString. Afterwards each test checks settings, layers, blocks, selection or undo
 * history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using Xunit;

namespace mm.Tests
{
    public class DialogsTests
    {
        /// <summary>
        /// The method is found on Control but MethodInfo.Invoke dispatches virtually, so a button's
        /// or check box's own OnClick override runs, including its effect on Checked or on the
        /// form's DialogResult. A renamed member makes the lookup return null and the test fails
        /// with a NullReferenceException at run time.
        /// </summary>
        internal static void Click(Control c) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });

        /// <summary>
        /// Searches only the runtime type, so a private field declared in a base class of the form
        /// is not found; designer fields on the form class itself are.
        /// </summary>
        internal static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>
        /// The caller passes the event args object, so it can read results back afterwards, as the
        /// block test does with CancelEventArgs.Cancel after OnValidating.
        /// </summary>
        internal static void Raise(Control c, string method, EventArgs e) =>
            c.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });

        /// <summary>Adds a figure to the drawing as the program makes them: on the active layer, with the document's defaults.</summary>
        internal static T Add<T>(MasterForm master, T fig) where T : vdFigure
        {
            // The document is bound first so that setDocumentDefaults has a document to take the
            // defaults from; the figure enters Model.Entities only after that.
            fig.SetUnRegisterDocument(master.Document);
            fig.setDocumentDefaults();
            master.Document.Model.Entities.AddItem(fig);
            return fig;
        }

        /// <summary>
        /// Works only on a message box whose type declares a private msgbox_text field, such as the
        /// ones Ui.OnDialog and OnForms hand over here.
        /// </summary>
        internal static string MessageText(Form box) => Field<string>(box, "msgbox_text");

        internal static void RightClick(MasterForm master, gPoint world)
        {
            // World coordinates go through the document's World2PixelMatrix; the pixel position is
            // truncated to int for the mouse event.
            gPoint p = master.Document.World2PixelMatrix.Transform(world);
            // A single right-button press with no wheel delta is delivered straight to the CAD
            // control, so no real cursor or focus is needed.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(master.CAD, new object[] { new MouseEventArgs(MouseButtons.Right, 1, (int)p.x, (int)p.y, 0) });
        }

        /// <summary>
        /// Hands each form that shows (again) to the next step, in order; the main window is passed over.
        /// A step that fails closes its form (and any later one); the returned check rethrows that failure
        /// and asserts that every step ran.
        /// </summary>
        internal static Action OnForms(params Action<Form>[] steps)
        {
            // Forms already visible when OnForms is called are marked handled and never receive a
            // step.
            var handled = new HashSet<Form>(Application.OpenForms.Cast<Form>().Where(f => f.Visible));   // forms open before are not ours
            int next = 0;
            Exception error = null;
            // A Windows Forms timer ticks on the UI thread, and it keeps ticking while a modal
            // dialog runs its own message loop.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // A snapshot, because a step can open or close forms and so change OpenForms while
                // it is being walked.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f is MasterForm || !f.Visible || handled.Contains(f)) continue;
                    handled.Add(f);
                    // Once a form is hidden it leaves the handled set, so the same instance shown
                    // again receives the next step; the settings test relies on this after picking
                    // a base point.
                    f.VisibleChanged += (o, a) => { if (!f.Visible) handled.Remove(f); };   // shown again: the next step
                    // next advances only when a step is handed out; after the first error or once
                    // the steps run out, step is null and the form is treated as unexpected.
                    Action<Form> step = error == null && next < steps.Length ? steps[next++] : null;
                    // Run after this tick, so that a dialog the step opens is reached too.
                    f.BeginInvoke((MethodInvoker)(() =>
                    {
                        // Any failure, including an unexpected form, is kept as the first error
                        // and the form gets DialogResult.Abort, which closes a modal form.
                        try { if (step == null) throw new Exception("unexpected form " + f.Text); step(f); }
                        catch (Exception x) { error = error ?? x; f.DialogResult = DialogResult.Abort; }
                    }));
                    // At most one form is taken per tick, so forms reach the steps one at a time.
                    return;
                }
            };
            timer.Start();
            return () =>
            {
                // The timer is stopped first so that no later tick touches forms of the next test.
                timer.Stop(); timer.Dispose();
                // The prefix is the number of steps handed out when the check ran.
                if (error != null) throw new Exception("step " + next + ": " + error.Message, error);
                Assert.Equal(steps.Length, next);
            };
        }

        [Fact]
        public void SettingsAreWrittenAndBasePointIsPickedInTheDrawing()
        {
            Ui.WithMaster(master =>
            {
                // Queued before the dialog opens, so when BasePick hands over to the drawing the
                // point 5,6 is read from the queue and the dialog then shows again for the second
                // step.
                master.Document.PostCommandActionString("5,6");
                var answered = OnForms(settings =>
                {
                    Click(Field<Control>(settings, "IfcProxy"));
                    Field<TextBox>(settings, "MarginUp").Text = "15";
                    Click(Field<Control>(settings, "BasePick"));
                }, settings => Click(Field<Control>(settings, "OKButton")));
                try
                {
                    // Returns only after the dialog has closed, so the step checks must come after
                    // it.
                    master.MenuCommand(master.FileSettings);
                    answered();
                    Assert.Equal(0, Utility.SettingRead("IFC", "Korvikkeet", 1));
                    Assert.Equal(1, Utility.SettingRead("IFC", "Ovet", 0));
                    Assert.Equal("15", Utility.SettingRead("Kuva", "Ylä", ""));
                    // Compared to 9 decimals, so the base point must equal (5,6,0) apart from
                    // rounding.
                    Assert.Equal(0, master.Document.BasePoint.Distance3D(new gPoint(5, 6, 0)), 9);
                }
                finally { Utility.SettingWrite("IFC", "Korvikkeet", 1); Utility.SettingWrite("Kuva", "Ylä", "10"); }
            });
        }

        /// <summary>
        /// Answers the message box the print command shows and records its text; the single entity
        /// afterwards shows the drawing was left as it was.
        /// </summary>
        [Fact]
        public void PrintWithoutPrinterSaysSoAndChangesNothing()
        {
            // No printer is installed here (a printer-less machine): the dialog is not shown.
            Ui.WithMaster(master =>
            {
                Add(master, new vdLine(new gPoint(0, 0), new gPoint(500, 300)));
                string message = null;
                Ui.OnDialog(box => { message = MessageText(box); box.DialogResult = DialogResult.OK; });
                master.MenuCommand(master.FilePrint);
                Assert.Equal("Tulostimeen ei saada yhteyttä.", message);
                Assert.Single(master.Document.Model.Entities);
            });
        }

        [Fact]
        public void LayerDialogCreatesRenamesHidesAndDeletesLayersAsOneUndoStep()
        {
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                // Talo gets one line, so deleting the layer also raises the question about its
                // figures.
                var talo = doc.Layers.Add("Talo");
                var line = Add(master, new vdLine(new gPoint(0, 0), new gPoint(5, 0)));
                line.Layer = talo;
                // With the history empty, the single Undo further down must reverse every change
                // made in the dialog.
                doc.UndoHistory.Clear();
                var asked = new List<string>();
                var answered = OnForms(dialog =>
                {
                    // A new layer starts with the name Uusi; Validating commits the rename to
                    // Piha.
                    Click(Field<Control>(dialog, "LayerNew"));
                    var name = Field<TextBox>(dialog, "LayerName");
                    Assert.Equal("Uusi", name.Text);
                    name.Text = "Piha";
                    Raise(name, "OnValidating", new System.ComponentModel.CancelEventArgs());
                    Click(Field<Control>(dialog, "LayerVisible"));
                    var list = Field<ListView>(dialog, "LayerList");
                    // Clears the new layer's selection so that only Talo is selected for deletion.
                    list.SelectedItems.Clear();
                    list.Items.Cast<ListViewItem>().Single(i => i.Text == "Talo").Selected = true;
                    Click(Field<Control>(dialog, "LayerDelete"));
                    Click(Field<Control>(dialog, "CloseButton"));
                }, sure => { asked.Add(MessageText(sure)); sure.DialogResult = DialogResult.Yes; },
                   figures => { asked.Add(MessageText(figures)); figures.DialogResult = DialogResult.Yes; });
                master.MenuCommand(master.LayerManage);
                answered();
                // Two questions were answered in order: the confirmation, then the one about
                // figures on Talo.
                Assert.Equal(2, asked.Count);
                Assert.StartsWith("Tasolla Talo on kappaleita", asked[1]);
                Assert.True(doc.Layers.FindName("Piha").Frozen);
                Assert.True(talo.Deleted);
                Assert.True(line.Deleted);
                // One Undo removes Piha and restores Talo and its line, so the whole dialog
                // session is a single undo step.
                doc.UndoHistory.Undo();
                Assert.Null(doc.Layers.FindName("Piha"));
                Assert.False(talo.Deleted);
                Assert.False(line.Deleted);
            });
        }

        [Fact]
        public void LayerDialogRefusesATakenOrEmptyNameAndKeepsTheOldOne()
        {
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                var talo = doc.Layers.Add("Talo");
                var asked = new List<string>();
                var answered = OnForms(dialog =>
                {
                    var list = Field<ListView>(dialog, "LayerList");
                    list.SelectedItems.Clear();
                    list.Items.Cast<ListViewItem>().Single(i => i.Text == "Talo").Selected = true;
                    var name = Field<TextBox>(dialog, "LayerName");
                    // "0" is already taken by another layer and "" is empty; both are refused with
                    // the same message, as checked below.
                    foreach (string refused in new[] { "0", "" })
                    {
                        name.Text = refused;
                        Raise(name, "OnValidating", new System.ComponentModel.CancelEventArgs());
                    }
                    // Escape keeps the old name, so the selected item still reads Talo.
                    Raise(name, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                    Assert.Equal("Talo", list.SelectedItems[0].Text);
                    Click(Field<Control>(dialog, "CloseButton"));
                }, taken => { asked.Add(MessageText(taken)); taken.DialogResult = DialogResult.OK; },
                   empty => { asked.Add(MessageText(empty)); empty.DialogResult = DialogResult.OK; });
                master.MenuCommand(master.LayerManage);
                answered();
                Assert.All(asked, m => Assert.Equal("Nimi on jo varattu toiselle (ehkä poistetulle) kuvatasolle", m));
                Assert.Equal("Talo", talo.Name);
                // Exactly one layer named 0 shows the refused rename created no duplicate.
                Assert.Single(doc.Layers.Cast<vdLayer>(), l => l.Name == "0");
            });
        }

        [Fact]
        public void SelectDialogSelectsByClassAndLengthAndPicksValueFromDrawing()
        {
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                var shortline = Add(master, new vdLine(new gPoint(0, 0), new gPoint(5, 0)));
                var longline = Add(master, new vdLine(new gPoint(0, 10), new gPoint(20, 10)));
                Add(master, new vdCircle(doc, new gPoint(50, 50), 10));
                doc.UndoHistory.Clear();
                // Queued for ValuePick: (2.5,0) lies on the short line from (0,0) to (5,0), and
                // its length 5 becomes the picked value.
                doc.PostCommandActionString("2.5,0");
                string picked = null;
                var answered = OnForms(dialog =>
                {
                    Field<ComboBox>(dialog, "Class").SelectedItem = "Viivat";
                    Field<ComboBox>(dialog, "Property").SelectedItem = "Pituus";
                    Field<ComboBox>(dialog, "Oper").SelectedItem = "Suurempi";
                    Field<ComboBox>(dialog, "Value").Text = "10";
                    // Length greater than 10 matches only the 20-long line.
                    Click(Field<Control>(dialog, "SelectButton"));
                    Assert.Equal(new vdFigure[] { longline }, master.Selection.Cast<vdFigure>());
                    Click(Field<Control>(dialog, "ValuePick"));
                }, dialog =>
                {
                    picked = Field<ComboBox>(dialog, "Value").Text;
                    Field<ComboBox>(dialog, "Oper").SelectedItem = "Pienempi";
                    Field<ComboBox>(dialog, "Value").Text = "30";
                    Click(Field<Control>(dialog, "FilterButton"));
                    Field<ComboBox>(dialog, "Class").SelectedItem = "(Kaikki kappaleet)";
                    // With the class set to all figures, Select ends with three figures selected,
                    // as checked below.
                    Click(Field<Control>(dialog, "SelectButton"));
                    Click(Field<Control>(dialog, "CloseButton"));
                });
                master.MenuCommand(master.SelectFilter);
                answered();
                Assert.Equal(5, Utility.NumberValue(doc, picked, Utility.NumberUnit.m), 9);
                Assert.Equal(3, master.Selection.Count);
                // Selecting adds nothing to the undo history.
                Assert.Equal(0, doc.UndoHistory.UndoStackLength);
            });
        }

        [Fact]
        public void BlockDialogDeletesBlockAndIsUndoneAsOneStep()
        {
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                var block = doc.Blocks.Add("Kivi");
                // The circle goes into the block's own entities, not into the model.
                block.Entities.AddItem(new vdCircle(doc, new gPoint(0, 0), 1));
                doc.UndoHistory.Clear();
                string asked = null;
                var answered = OnForms(dialog =>
                {
                    var list = Field<ListView>(dialog, "BlockList");
                    list.Items.Cast<ListViewItem>().Single(i => i.Text == "Kivi").Selected = true;
                    Click(Field<Control>(dialog, "BlockDelete"));
                    // The list empties as soon as the only block is deleted.
                    Assert.Empty(list.Items);
                    Click(Field<Control>(dialog, "CloseButton"));
                }, sure => { asked = MessageText(sure); sure.DialogResult = DialogResult.Yes; });
                master.MenuCommand(master.InsertBlock);
                answered();
                // The confirmation counts one block.
                Assert.StartsWith("Poistetaanko 1 osio(ta)?", asked);
                Assert.True(block.Deleted);
                Assert.Empty(doc.Model.Entities);
                doc.UndoHistory.Undo();
                // A single Undo brings the deleted block back.
                Assert.False(block.Deleted);
            });
        }

        [Fact]
        public void BlockDialogRefusesATakenOrEmptyName()
        {
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                var kaivo = doc.Blocks.Add("Kaivo");
                doc.Blocks.Add("Putki");
                var refused = new List<bool>();
                var answered = OnForms(dialog =>
                {
                    var list = Field<ListView>(dialog, "BlockList");
                    list.Items.Cast<ListViewItem>().Single(i => i.Text == "Kaivo").Selected = true;
                    var name = Field<TextBox>(dialog, "BlockName");
                    // Putki is taken by another block and "" is empty; each must set Cancel.
                    foreach (string taken in new[] { "Putki", "" })
                    {
                        name.Text = taken;
                        var e = new System.ComponentModel.CancelEventArgs();
                        Raise(name, "OnValidating", e);
                        refused.Add(e.Cancel);
                    }
                    // Escape leaves the name Kaivo, and Putki stays the only block with that name.
                    Raise(name, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                    Click(Field<Control>(dialog, "CloseButton"));
                });
                master.MenuCommand(master.InsertBlock);
                answered();
                Assert.Equal(new[] { true, true }, refused);
                Assert.Equal("Kaivo", kaivo.Name);
                Assert.Single(doc.Blocks.Cast<vdBlock>(), b => b.Name == "Putki");
            });
        }

        [Fact]
        public void AboutShowsLicenceAndActivationWithoutKeyLeavesProgramLocked()
        {
            // Program.Main opens the main window only when License.Valid; without a licence it ends
            // at the activation dialog. Here the same dialog is reached from About.
            Ui.WithMaster(master =>
            {
                string status = null, install = null, activation = null, nokey = null;
                var answered = OnForms(about =>
                {
                    // Clicking opens the activation dialog modally, so the click returns only
                    // after the second and third steps have run.
                    Click(Field<Control>(about, "ActivateButton"));
                    status = Field<Label>(about, "StatusLabel").Text;
                    Click(Field<Control>(about, "OKButton"));
                }, dialog =>
                {
                    install = Field<Control>(dialog, "Install").Text;
                    activation = Field<Control>(dialog, "Status").Text;
                    // With no key entered, manual activation raises the message answered by the
                    // third step.
                    Click(Field<Control>(dialog, "ManualActivateButton"));
                    Click(Field<Control>(dialog, "CloseButton"));
                }, empty => { nokey = MessageText(empty); empty.DialogResult = DialogResult.OK; });
                master.MenuCommand(master.FileAbout);
                answered();
                // No licence is valid in the test run, so the labels show License.Status and the
                // installation shows License.Id.
                Assert.False(License.Valid);
                Assert.Equal(License.Status, status);
                Assert.Equal(License.Status, activation);
                Assert.Equal(License.Id, install);
                Assert.StartsWith("Kopioi ensin vahvistustunnus", nokey);
            });
        }

        [Fact]
        public void CrashInWindowShowsInnermostErrorThenEndsProgram()
        {
            Ui.Run(() =>
            {
                // Application.Exit first asks the open windows; this one refuses, so the test run goes on.
                var guard = new Form { ShowInTaskbar = false };
                bool exit = false;
                // Records whether the close came from Application.Exit and always cancels it,
                // keeping the window open.
                FormClosingEventHandler refuse = (o, e) => { exit = e.CloseReason == CloseReason.ApplicationExitCall; e.Cancel = true; };
                guard.FormClosing += refuse;
                guard.Show();
                Exception crash = null;
                // Wraps an inner exception in an outer one so the dialog's innermost message can
                // be told apart.
                try { try { throw new InvalidOperationException("sisempi"); } catch (Exception x) { throw new Exception("ulompi", x); } }
                catch (Exception x) { crash = x; }
                string text = null;
                Ui.OnDialog(dialog => { text = Field<TextBox>(dialog, "ErrorText").Text; dialog.DialogResult = DialogResult.Cancel; });
                var program = typeof(MasterForm).Assembly.GetType("mm.Program");
                try
                {
                    program.GetMethod("OnGuiUnhandedException", BindingFlags.NonPublic | BindingFlags.Static)
                        .Invoke(null, new object[] { null, new System.Threading.ThreadExceptionEventArgs(crash) });
                }
                finally
                {
                    // Resets the static quitting flag the handler set, and removes the guard, even
                    // if the handler throws.
                    program.GetField("quitting", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
                    guard.FormClosing -= refuse;
                    guard.Dispose();
                }
                Assert.StartsWith("Sovellus: mMestari", text);
                // The error text shows the inner message, followed by the Suoritus line.
                Assert.Contains("Virhe: sisempi\r\nSuoritus: ", text);
                // True only if the handler called Application.Exit.
                Assert.True(exit);
            });
        }

        [Fact]
        public void RightClickInfoOfPolylineInsertsCheckedRowsAsBlock()
        {
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                // Closed 10 by 5 rectangle, so its area is 50 square units.
                var wall = Add(master, new vdPolyline(doc, new gPoints(new[] { new gPoint(0, 0), new gPoint(10, 0), new gPoint(10, 5), new gPoint(0, 5) })));
                wall.Flag = VectorDraw.Professional.Constants.VdConstPlineFlag.PlFlagCLOSE;
                // The drawing input the insert started by AddButton will read, in this order.
                doc.PostCommandActionString("50,50");
                doc.PostCommandActionString("");
                var answered = OnForms(info =>
                {
                    var table = Field<TableLayoutPanel>(info, "InfoTable");
                    // Finds the row whose label in column 1 is Korkeus (mm): and clicks the
                    // control in column 0 of that row to uncheck it.
                    int row = Enumerable.Range(0, table.RowCount).Single(r => table.GetControlFromPosition(1, r)?.Text == "Korkeus (mm):");
                    Raise(table.GetControlFromPosition(0, row), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    Click(Field<Control>(info, "AddButton"));
                });
                // (10,2) lies on the rectangle's right edge from (10,0) to (10,5).
                DialogsTests.RightClick(master, new gPoint(10, 2));
                answered();
                var texts = doc.Model.Entities.OfType<vdInsert>().Single().Block.Entities.OfType<vdText>().Select(t => t.TextString).ToList();
                Assert.Contains("Pinta-ala (m2):", texts);
                // The area appears formatted in square metres, and the unchecked height row and
                // the layer row are left out of the block.
                Assert.Contains(Utility.NumberFormat(master, 50, Utility.NumberUnit.m2), texts);
                Assert.Contains("Pituus (m):", texts);
                Assert.DoesNotContain("Korkeus (mm):", texts);
                Assert.DoesNotContain("Kuvataso:", texts);
            });
        }
    }
}
