/*
 * Drives the main window's file menu commands (save, open, recent files, attachments, blocks,
 * purge, close) on the UI thread through Ui.WithMaster. Each dialog or message box a command will
 * open is answered by a handler registered with Ui.OnDialog before the command runs. Handlers that
 * register further handlers chain the answers in the order the forms appear. AnswerFile fills the
 * file dialog's filter and name boxes and presses its button, while Answer reads a message box's
 * private text and closes it with a result. Line adds a figure as an undo step, so the document
 * counts as changed. All test files share one temporary directory.
 */
using System;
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
    public class FileCommandsTests
    {
        /// <summary>
        /// Created once when the class is first used; the GUID in the name keeps parallel or
        /// repeated runs apart, so the fixed file names below can't collide between runs.
        /// </summary>
        static readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "mm-file-" + Guid.NewGuid().ToString("N"))).FullName;
        static string Temp(string name) => Path.Combine(dir, name);

        /// <summary>Answers the file dialog (the Mono form): file name, the filter entry (1-based) and Save/Open.</summary>
        internal static void AnswerFile(Form f, string path, int filter = 0)
        {
            var all = f.Controls.Cast<Control>().ToList();
            // Only controls whose exact type is ComboBox are kept, which drops derived combo
            // types. The first one found is treated as the filter list and the second as the name
            // box, following their order in Controls.
            var combos = all.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ToList();
            // The filter is 1-based, so 2 selects index 1. A filter of 0 leaves the dialog's
            // preselected entry untouched.
            if (filter > 0) combos[0].SelectedIndex = filter - 1;
            combos[1].Text = path;
            // First throws if the dialog has neither a Save nor an Open button, which fails the
            // test instead of leaving the command waiting.
            all.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
        }

        /// <summary>The text of a message box; the box is answered with the result.</summary>
        static string Answer(Form f, DialogResult result)
        {
            // GetField returns null when the form has no such private field, so this throws when
            // the handler meets a form that is not a message box.
            string text = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
            // Setting DialogResult on a modal form closes it, which lets the command that showed
            // it continue with this answer.
            f.DialogResult = result;
            return text;
        }

        /// <summary>
        /// Only non-public instance fields are found. A wrong name throws on null, and a wrong T
        /// throws InvalidCastException.
        /// </summary>
        static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        static vdLine Line(MasterForm master, double x)
        {
            // The add is wrapped in one undo group, so the undo stack grows. The tests use a
            // non-zero UndoStackLength to mean unsaved changes.
            int undo = Utility.UndoBegin(master.Document);
            // The end point lies 10 to the right of and 5 above the start: for example, x = 100
            // gives an end x of 110, which the open test checks.
            var line = new vdLine(new gPoint(x, 0), new gPoint(x + 10, 5));
            master.Document.Model.Entities.AddItem(line);
            Utility.UndoEnd(master.Document, false, undo);
            return line;
        }

        /// <summary>
        /// Erased figures can stay in the collection flagged as Deleted, so they are filtered out
        /// before the lines are counted.
        /// </summary>
        static vdLine[] Lines(MasterForm master) => master.Document.Model.Entities.Cast<vdFigure>().Where(f => !f.Deleted).OfType<vdLine>().ToArray();

        [Fact]
        public void SaveAsWritesChosenFormatAndOpenReadsItBackAfterAskingAboutUnsavedChanges()
        {
            string file = Temp("piirros.vdcl");
            Ui.WithMaster(master =>
            {
                Line(master, 100);
                Assert.NotEqual(0, master.Document.UndoHistory.UndoStackLength);
                // Filter entry 2 is the format that gives Version "VDCL" after saving.
                Ui.OnDialog(f => AnswerFile(f, file, 2));
                master.MenuCommand(master.FileSaveAs);
                Assert.True(File.Exists(file));
                Assert.Equal("VDCL", master.Document.Version);
                // A successful save empties the undo stack, the title shows the file name, and
                // recent slot 1 holds the full path.
                Assert.Equal(0, master.Document.UndoHistory.UndoStackLength);
                Assert.EndsWith(" - piirros.vdcl", master.Text);
                Assert.Equal(file, Utility.SettingRead("Tiedostot", "1", ""));

                // Makes the document dirty again, so opening must first ask about saving.
                Line(master, 500);
                string asked = null;
                Form start = null;
                // Turns on the start actions offer after opening. The finally block turns it off
                // again so other tests open without it.
                Utility.SettingWrite("Käyttö", "Aloitus", 1); // start actions are offered after opening
                try
                {
                    // Chained answers: the save question is answered No, then the file dialog gets
                    // the path, then the start actions dialog is cancelled. Each inner handler is
                    // registered while the previous form is still open, so it waits for the next
                    // new form.
                    Ui.OnDialog(f =>
                    {
                        asked = Answer(f, DialogResult.No);
                        Ui.OnDialog(g => { Ui.OnDialog(h => { start = h; h.DialogResult = DialogResult.Cancel; }); AnswerFile(g, file); });
                    });
                    master.MenuCommand(master.FileOpen);
                }
                finally { Utility.SettingWrite("Käyttö", "Aloitus", 0); }
                Assert.StartsWith("Tallennetaanko muutokset", asked);
                Assert.IsType<StartActionsDialog>(start);
                // Only the first line remains, because answering No discarded the second one (x =
                // 500). Its end x is 100 + 10 = 110.
                var line = Assert.Single(Lines(master));
                Assert.Equal(110, line.EndPoint.x, 6);
                Assert.Equal(file, master.Document.FileName);
                Assert.Equal(0, master.Document.UndoHistory.UndoStackLength);
            });
        }

        [Fact]
        public void SaveWritesTheDrawingsFileOrFallsBackToSaveAs()
        {
            string file = Temp("tallenna.vdml");
            Ui.WithMaster(master =>
            {
                // With a file name already set, Save writes straight to it without showing a
                // dialog.
                master.Document.FileName = file;
                Line(master, 0);
                master.MenuCommand(master.FileSave);
                Assert.True(File.Exists(file));
                Assert.Equal(0, master.Document.UndoHistory.UndoStackLength);

                // A file the document can't write: Save falls back to Save As, cancelled here, so the changes stay unsaved.
                master.Document.FileName = Temp("tallenna.dwg");
                Line(master, 50);
                bool shown = false;
                // Cancelling the fallback Save As dialog must leave no file behind and keep the
                // undo stack non-empty.
                Ui.OnDialog(f => { shown = true; f.Controls.OfType<Button>().First(b => b.Text == "Cancel").PerformClick(); });
                master.MenuCommand(master.FileSave);
                Assert.True(shown);
                Assert.False(File.Exists(Temp("tallenna.dwg")));
                Assert.NotEqual(0, master.Document.UndoHistory.UndoStackLength);
            });
        }

        [Fact]
        public void SaveAsPreselectsDwgAsDxfVersionAndReportsWhatItCantWrite()
        {
            Ui.WithMaster(master =>
            {
                master.Document.FileName = Temp("vanha.dwg");
                // The current drawing is a DWG at the 2013 version, which Save As should reflect
                // in its preselected filter.
                master.Document.Version = "DXF2013";
                int preselected = -1;
                string message = null;
                Ui.OnDialog(f =>
                {
                    // Read as soon as the dialog opens, before AnswerFile changes it. This is the
                    // first exact ComboBox, the same one AnswerFile uses for the filter.
                    preselected = f.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox)).SelectedIndex;
                    // Registered before the click, so the warning that follows the save is caught
                    // and its text kept.
                    Ui.OnDialog(g => message = Answer(g, DialogResult.OK));
                    AnswerFile(f, Temp("uusi.dwg"), 9);
                });
                master.MenuCommand(master.FileSaveAs);
                // 4 is 0-based, so the fifth filter entry was preselected for a DXF2013 document
                // named .dwg.
                Assert.Equal(4, preselected); // "Autocad 2013 DWG"
                // Entry 9 becomes index 8. The version changes to DXF2000 even though the warning
                // says the DWG file itself could not be written.
                Assert.Equal("DXF2000", master.Document.Version); // entry 9, "Autocad 2000 DWG", kept as DXF
                Assert.StartsWith("Tiedostoa " + Temp("uusi.dwg") + " ei pysty tallentamaan", message);

                // GT and PIH are refused before anything is written.
                Ui.OnDialog(f => { Ui.OnDialog(g => message = Answer(g, DialogResult.OK)); AnswerFile(f, Temp("mittaus.gt"), 23); });
                master.MenuCommand(master.FileSaveAs);
                Assert.Equal("DXF2000", master.Document.Version);
                Assert.StartsWith("Tiedostoa " + Temp("mittaus.gt") + " ei pysty tallentamaan", message);
                Assert.False(File.Exists(Temp("mittaus.gt")));
            });
        }

        [Fact]
        public void RecentListKeepsTenNewestFirstAndItsMenuEntryOpensTheFile()
        {
            Ui.WithMaster(master =>
            {
                // Remembering A to J fills the ten slots newest first as J,I,…,A. Remembering E
                // again moves it to the front without a duplicate, and K then pushes out A, the
                // oldest entry.
                foreach (string n in "ABCDEFGHIJ".Select(c => c.ToString())) MenuCommands.FileRemember(n);
                MenuCommands.FileRemember("E");
                MenuCommands.FileRemember("K");
                Assert.Equal("K,E,J,I,H,G,F,D,C,B", string.Join(",", Enumerable.Range(1, 10).Select(i => Utility.SettingRead("Tiedostot", i.ToString(), ""))));

                string file = Temp("viimeisin.vdml");
                Line(master, 7);
                master.Document.SaveAs(file);
                master.Document.Model.Entities.RemoveAll();
                master.Document.UndoHistory.Clear();
                // Empties all ten slots, so only the file remembered next is listed and the
                // visibility checks are exact.
                for (int i = 1; i <= 10; i++) Utility.SettingWrite("Tiedostot", i.ToString(), "");
                MenuCommands.FileRemember(file);
                // Opening the menu rereads the recent entries from the settings; closing it again
                // keeps later clicks from reaching an open menu.
                master.Menu.Expanded = true; // the File menu opens: its recent entries are read again
                master.Menu.Expanded = false;
                Assert.Equal(file, master.FileRecent1.Text);
                Assert.True(master.FileRecent1.Visible);
                Assert.False(master.FileRecent2.Visible);
                master.MenuCommand(master.FileRecent1);
                // The drawing comes back from disk after the entities were removed, proving the
                // recent entry opened the file.
                Assert.Equal(7, Assert.Single(Lines(master)).StartPoint.x, 6);
                Assert.EndsWith(" - viimeisin.vdml", master.Text);
                // Clears the recent list again so that the INI shared by later tests starts empty.
                for (int i = 1; i <= 10; i++) Utility.SettingWrite("Tiedostot", i.ToString(), "");
            });
        }

        [Fact]
        public void OpenFailuresReportAndAMultiPagePdfThatCantAttachResetsToTheTemplate()
        {
            string dwg = Temp("rikki.dwg"), pdf = Temp("sivut.pdf"), ok = Temp("palauta.vdml");
            // Text that is not a drawing, under a .dwg name, so opening it fails.
            File.WriteAllText(dwg, "not a drawing");
            // A minimal text with two Page objects, so the PDF counts as multi-page.
            File.WriteAllText(pdf, "%PDF-1.4\n1 0 obj << /Type /Page >> endobj\n2 0 obj << /Type /Page >> endobj\n%%EOF\n");
            Ui.WithMaster(master =>
            {
                Line(master, 3);
                master.Document.SaveAs(ok);
                master.Document.UndoHistory.Clear();
                string message = null;
                Ui.OnDialog(f => message = Answer(f, DialogResult.OK));
                // Setting the item's text directly makes the recent entry open that path without a
                // file dialog.
                master.FileRecent1.Text = dwg;
                master.MenuCommand(master.FileRecent1);
                Assert.Equal("Tiedostoa " + dwg + " ei pysty avamaan.\n", message);
                // The failed open leaves the current drawing untouched, with its one line.
                Assert.Single(Lines(master));

                Ui.OnDialog(f => message = Answer(f, DialogResult.OK));
                master.FileRecent1.Text = pdf;
                master.MenuCommand(master.FileRecent1);
                Assert.Equal("Tiedostoa " + pdf + " ei pysty avamaan.\n", message);
                // After the PDF failure the drawing is reset to the template: no lines and the
                // unnamed title.
                Assert.Empty(Lines(master));
                Assert.EndsWith(" - Nimetön", master.Text);
                // The drawing is unnamed, not named after the template: Save asks for a name (cancelled here).
                Assert.Equal("", master.Document.FileName);
                bool asked = false;
                Ui.OnDialog(f => { asked = true; f.Controls.OfType<Button>().First(b => b.Text == "Cancel").PerformClick(); });
                master.MenuCommand(master.FileSave);
                Assert.True(asked);

                // Recover opens with all open flags and leaves them off afterwards.
                Ui.OnDialog(f => AnswerFile(f, ok));
                // The saved drawing comes back after recovery, and Openflags must be back to None.
                master.MenuCommand(master.FileRecover);
                Assert.Single(Lines(master));
                Assert.Equal(vdDocument.OpenFlagsEnum.None, master.Document.Openflags);
            });
        }

        [Fact]
        public void OpenReadsASurveyGeoFileAndSaveWritesAVdmlBesideIt()
        {
            string geo = Temp("mittaus.geo"), vdml = Temp("mittaus.vdml");
            // Four points, where P4 has a space before its comma, and one line L1 through P1 and
            // P2. Each point is given as its name, two coordinates, a height and a code.
            string text = "PointList\nbegin\n Point 'P1',100.5,200.25,10,'/a'\n Point 'P2',101,210,11,'/b'\n Point 'P3',105,205,12,'/c'\n Point 'P4' ,106,206,13,'/d'\nend\n" +
                "LineList\nbegin\n Line 'L1',0,'/m'\n begin\n  PointList\n  begin\n   Point 'P1',100.5,200.25,10,'/m'\n   Point 'P2',101,210,11,'/m'\n  end\n end\nend\n";
            File.WriteAllText(geo, text);
            Ui.WithMaster(master =>
            {
                Ui.OnDialog(f => AnswerFile(f, geo));
                master.MenuCommand(master.FileOpen);
                var figures = Ui.Figures(master);
                var points = figures.OfType<vdPoint>().ToArray();
                Assert.Equal(4, points.Length);
                Assert.Equal("P4", points[3].XProperties.FindName("MM_SBGNR").PropValue);
                Assert.False(Application.UseWaitCursor);
                // The first coordinate goes to y and the second to x: 100.5 becomes y and 200.25
                // becomes x.
                Assert.Equal(200.25, points[0].InsertionPoint.x, 9); // easting is x, northing y
                Assert.Equal(100.5, points[0].InsertionPoint.y, 9);
                Assert.Equal(12, points[2].InsertionPoint.z, 9);
                var pline = Assert.Single(figures.OfType<vdPolyline>());
                Assert.Equal(2, pline.VertexList.Count);
                Assert.Equal(210, pline.VertexList[1].x, 9);
                Assert.Equal(101, pline.VertexList[1].y, 9);
                // The line is placed on a layer of its own, whose exact name is checked here.
                Assert.Equal("_03 Pinta 3", pline.Layer.Name);
                Assert.EndsWith(" - mittaus.vdml", master.Text);
                // Opening a .geo names the document with the same base name and a .vdml extension,
                // so Save writes beside the source and leaves the .geo as it was.
                Assert.Equal(vdml, Path.GetFullPath(master.Document.FileName));

                master.MenuCommand(master.FileSave);
                Assert.True(File.Exists(vdml));
                Assert.Equal(text, File.ReadAllText(geo));

                // A malformed number fails the open rather than dropping its section and reading on.
                string bad = Temp("virhe.geo");
                // The digit 1 becomes the letter O in P2's first coordinate, so that number can't
                // be parsed.
                File.WriteAllText(bad, text.Replace("101,210,11,'/b'", "1O1,210,11,'/b'"));
                string message = null;
                Ui.OnDialog(f => message = Answer(f, DialogResult.OK));
                master.FileRecent1.Text = bad;
                master.MenuCommand(master.FileRecent1);
                Assert.Equal("Tiedostoa " + bad + " ei pysty avamaan.\n", message);
            });
        }

        [Fact]
        public void OpenListsEachMissingAttachmentAndBackgroundModelOnce()
        {
            string file = Temp("liitteet.vdml");
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                // The two references differ only in folder and letter case, and the IFC path
                // points to a folder that doesn't exist.
                doc.Blocks.Add("osa").ExternalReferencePath = Path.Combine(dir, "a", "osa.vdml");
                doc.Blocks.Add("osa2").ExternalReferencePath = Path.Combine(dir, "b", "OSA.vdml");
                Utility.PropertySet(doc.Layers.FindName("0"), "MMIFC_FILE", Path.Combine(dir, "puuttuu", "Malli.ifc"));
                doc.SaveAs(file);
                doc.UndoHistory.Clear();
                string message = null;
                Ui.OnDialog(f => message = Answer(f, DialogResult.OK));
                master.FileRecent1.Text = file;
                master.MenuCommand(master.FileRecent1);
                // Names are listed once each in upper case without folders, so both references
                // reduce to the single OSA.VDML entry, followed by MALLI.IFC.
                Assert.Equal("Liitetiedostoja puuttuu:\n - OSA.VDML\n - MALLI.IFC\n", message);
                Assert.Null(master.XBimModel);
            });
        }

        [Fact]
        public void XRefsAttachesADrawingAndInsertsItAsOneUndoStep()
        {
            string part = Temp("osa.vdml");
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                Line(master, 0);
                doc.SaveAs(part);
                doc.Model.Entities.RemoveAll();
                doc.UndoHistory.Clear();
                // Answers posted before the command: the insertion point 100,0, then two empty
                // answers.
                foreach (string a in new[] { "100,0", "", "" }) doc.PostCommandActionString(a);
                Ui.OnDialog(dlg =>
                {
                    Ui.OnDialog(f => AnswerFile(f, part));
                    // Control.OnClick is protected, so it is invoked through reflection to raise
                    // BlockAdd's Click. The file dialog that opens is answered by the handler
                    // registered just before.
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Field<Control>(dlg, "BlockAdd"), new object[] { EventArgs.Empty });
                    Field<Button>(dlg, "OKButton").PerformClick();
                });
                master.MenuCommand(master.FileXRefs);
                var insert = doc.Model.Entities.Cast<vdFigure>().OfType<vdInsert>().Single();
                Assert.True(insert.Block.IsXref);
                Assert.Equal(part, insert.Block.ExternalReference.FileName);
                Assert.Equal(10, Assert.IsType<vdLine>(insert.Block.Entities[0]).EndPoint.x, 9);
                Assert.Equal(100, insert.InsertionPoint.x, 9);
                // One undo removes both the insert and the block definition, so the attach and the
                // insert formed a single undo step.
                master.MenuUndo.RaiseClick();
                Assert.Empty(doc.Model.Entities.Cast<vdFigure>());
                Assert.Null(doc.Blocks.FindName("osa"));
            });
        }

        [Fact]
        public void NewBlockFromADrawingFileHoldsItsFiguresIsListedAgainAndInserted()
        {
            string part = Temp("kaivo.vdml");
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                var ring = new vdCircle(doc, new gPoint(5, 5), 1);
                doc.Model.Entities.AddItem(ring);
                // The drawing's base point becomes the block's origin, checked at 5 below.
                doc.BasePoint = new gPoint(5, 5);
                doc.SaveAs(part);
                doc.Model.Entities.RemoveAll();
                doc.UndoHistory.Clear();
                Ui.OnDialog(dlg =>
                {
                    Ui.OnDialog(f => AnswerFile(f, part));
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Field<Control>(dlg, "BlockAdd"), new object[] { EventArgs.Empty });
                    // The dialog is cancelled after adding, so the second run of the command has
                    // to list the block again from the document.
                    dlg.DialogResult = DialogResult.Cancel;
                });
                master.MenuCommand(master.InsertBlock);
                Ui.OnDialog(dlg =>
                {
                    var item = Field<ListView>(dlg, "BlockList").Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == "kaivo");
                    // If the block is missing, cancelling ends the command, so the Single check
                    // below fails instead of the test timing out.
                    if (item == null) dlg.DialogResult = DialogResult.Cancel;
                    else { item.Selected = true; Field<Button>(dlg, "OKButton").PerformClick(); }
                });
                // Runs the command again with three typed answers, the first placing the insert at
                // 100,0.
                Ui.Command(master, master.InsertBlock, "100,0|1|0");
                var insert = doc.Model.Entities.Cast<vdFigure>().OfType<vdInsert>().Single();
                Assert.False(insert.Block.IsXref);
                Assert.Equal(5, insert.Block.Origin.x, 9);
                Assert.Equal(1, insert.Block.Entities.Cast<vdFigure>().OfType<vdCircle>().Single().Radius, 9);
                Assert.Equal(100, insert.InsertionPoint.x, 9);
            });
        }

        [Fact]
        public void PurgeRemovesUnusedDefinitionsUntilNoneAreLeft()
        {
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                doc.Layers.Add("Tyhjä1");
                doc.Layers.Add("Tyhjä2");
                doc.Blocks.Add("KÄYTTÄMÄTÖN");
                string message = null;
                Ui.OnDialog(f => message = Answer(f, DialogResult.OK));
                master.MenuCommand(master.FilePurge);
                // The count is the message's second word: for example, "Siivottu 3 …" gives 3. At
                // least 3 are expected, because the template may bring more unused items.
                int count = int.Parse(message.Split(' ')[1]);
                Assert.True(count >= 3, message);
                Assert.Null(doc.Layers.FindName("Tyhjä1"));
                Assert.Null(doc.Blocks.FindName("KÄYTTÄMÄTÖN"));
                Assert.NotNull(doc.Layers.FindName("0"));
                Ui.OnDialog(f => message = Answer(f, DialogResult.OK));
                master.MenuCommand(master.FilePurge);
                // A second purge finds nothing left, so the count is 0.
                Assert.Equal("Siivottu 0 käyttämätöntä määritystä.", message);
            });
        }

        [Fact]
        public void DeleteXPropsRemovesOtherApplicationsDataAndKeepsOwn()
        {
            Ui.WithMaster(master =>
            {
                var doc = master.Document;
                string message = null;
                // A first run clears whatever properties the template brought, so the count below
                // covers only the five set here.
                Ui.OnDialog(f => Answer(f, DialogResult.OK));
                master.MenuCommand(master.FileDeleteXProps); // whatever the template brought
                var line = Line(master, 0);
                // Of the five properties, the ones starting MM_ and VD_ are kept. ACAD_X, VIERAS
                // and TOINEN are removed, which makes 3.
                Utility.PropertySet(line, "ACAD_X", 1);
                Utility.PropertySet(line, "MM_OMA", 2);
                Utility.PropertySet(doc.Layers.FindName("0"), "VIERAS", "a");
                var block = doc.Blocks.Add("LOHKO");
                Utility.PropertySet(block, "VD_OMA", 3);
                Utility.PropertySet(block, "TOINEN", 4.5);
                Ui.OnDialog(f => message = Answer(f, DialogResult.OK));
                master.MenuCommand(master.FileDeleteXProps);
                Assert.Equal("Siivottu 3 sovellustietoa.", message);
                Assert.True(line.XProperties.FindName("ACAD_X").Deleted);
                Assert.False(line.XProperties.FindName("MM_OMA").Deleted);
                Assert.False(block.XProperties.FindName("VD_OMA").Deleted);
                Assert.True(block.XProperties.FindName("TOINEN").Deleted);
            });
        }

        [Fact]
        public void CloseAsksAboutUnsavedChangesAndCancelKeepsTheWindowAndYesSavesFirst()
        {
            string file = Temp("lopetus.vdml");
            // Closing the main window could otherwise end the UI thread's message loop that later
            // tests depend on.
            var guard = new Form(); // another open form, so that closing the main window does not end the test's message loop
            // Created on the UI thread, since the form's handle belongs to the thread that creates
            // it.
            Ui.Run(() => guard.CreateControl());
            try
            {
                Ui.WithMaster(master =>
                {
                    Line(master, 1);
                    string asked = null;
                    // Cancel on the question keeps the window open and undisposed.
                    Ui.OnDialog(f => asked = Answer(f, DialogResult.Cancel));
                    master.MenuCommand(master.FileClose);
                    Assert.Equal("Tallennetaan muutokset nykyiseen tiedostoon ?", asked);
                    Assert.False(master.IsDisposed);
                    Assert.True(master.Visible);

                    // Yes saves first. The document has no name, so a file dialog follows and is
                    // answered with the path.
                    Ui.OnDialog(f => { Answer(f, DialogResult.Yes); Ui.OnDialog(g => AnswerFile(g, file)); });
                    master.MenuCommand(master.FileClose);
                    // Lets the close queued by the command run before the window is checked as
                    // disposed.
                    Application.DoEvents();
                    Assert.True(master.IsDisposed);
                    Assert.True(File.Exists(file));
                });
            }
            finally { Ui.Run(() => guard.Dispose()); }
        }
    }
}
