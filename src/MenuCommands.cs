/*
 * Drives the File menu of a CAD main window: it enables and fills menu items, and opens, saves,
 * purges and closes documents through the shared VectorDraw document on Master. Opening picks a
 * reader by file extension (IFC, GEO, PDF, or the document's own Open), then adjusts DWG/DXF
 * content, records the file in a ten-slot recent list kept in settings, and reloads a background
 * model named on layer "0". The undo stack length serves as the "unsaved changes" flag: open and
 * save both clear it on success, and FileOpen asks to save while it is non-zero. Names of
 * referenced files that cannot be found are collected in one shared string during an open and
 * shown once it ends.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.CommandActions;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.Utilities;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using vdxFcnv;

namespace mm
{
    class MenuCommands : Commands
    {
        /// <summary>
        /// Message text listing referenced files that could not be found during the current open;
        /// it is reset at the start of each open and filled by FileOpen_NoFileFind, by the IFC
        /// reader through its ref parameter and by the background model lookup. Empty means nothing
        /// is missing.
        /// </summary>
        private string missing = "";

        public MenuCommands(MasterForm master) : base(master)
        {
            // The handlers fill the missing-file list and replace the open dialog's filter; the
            // finalizer detaches both.
            Master.CAD.NoFileFind += FileOpen_NoFileFind;

            Master.CAD.GetOpenFileFilterFormat += FileOpen_GetOpenFileFilterFormat;

            // Each File command, including all ten recent-file slots, is registered by name with
            // AddNonRepeatAction.
            Master.AddNonRepeatAction("FileNew");
            Master.AddNonRepeatAction("FileOpen");
            Master.AddNonRepeatAction("FileRecover");

            Master.AddNonRepeatAction("FileRecent");
            Master.AddNonRepeatAction("FileRecent1");
            Master.AddNonRepeatAction("FileRecent2");
            Master.AddNonRepeatAction("FileRecent3");
            Master.AddNonRepeatAction("FileRecent4");
            Master.AddNonRepeatAction("FileRecent5");
            Master.AddNonRepeatAction("FileRecent6");
            Master.AddNonRepeatAction("FileRecent7");
            Master.AddNonRepeatAction("FileRecent8");
            Master.AddNonRepeatAction("FileRecent9");
            Master.AddNonRepeatAction("FileRecent10");

            Master.AddNonRepeatAction("FileSave");
            Master.AddNonRepeatAction("FileSaveAs");
            Master.AddNonRepeatAction("FileSaveBackground");
            Master.AddNonRepeatAction("FileSaveBackgrounds");
            Master.AddNonRepeatAction("FileSaveBackgroundModel");

            Master.AddNonRepeatAction("FilePrint");

            Master.AddNonRepeatAction("FilePurge");
            Master.AddNonRepeatAction("FileDeleteXProps");
            Master.AddNonRepeatAction("FileXRefs");

            Master.AddNonRepeatAction("FileSettings");
            Master.AddNonRepeatAction("FileHelp");
            Master.AddNonRepeatAction("FileAbout");
            Master.AddNonRepeatAction("FileClose");

            // These items and tabs start hidden; MenuUpdate later sets their enabled state but
            // never their visibility.
            Master.FileSaveBackground.Visible = false;
            Master.FileSaveBackgrounds.Visible = false;
            Master.FileSaveBackgroundModel.Visible = false;
            Master.SurveyTab.Visible = false;
            Master.GroundTab.Visible = false;

        }

        ~MenuCommands()
        {
            Master.CAD.NoFileFind -= FileOpen_NoFileFind;

            Master.CAD.GetOpenFileFilterFormat -= FileOpen_GetOpenFileFilterFormat;
        }

        public override void MenuUpdate()
        {
            vdDocument doc = Master.Document;
            vdSelection sel = Master.Selection;
            bool idle = Master.Idle;
            bool isSel = sel.Count != 0;

            Utility.MenuEnable(Master.FileNew, idle);

            Utility.MenuEnable(Master.FileOpen, idle);

            Utility.MenuEnable(Master.FileRecover, idle);

            // The recent-file submenu is rebuilt from settings on every update, so entries written
            // by FileRemember appear without further work. Slot i in section "Tiedostot" fills
            // SubItems[i - 1], and an empty slot hides its item.
            int recents = 0;
            for (int i = 1; i <= 10; i++)
            {
                var item = Master.FileRecent.SubItems[i - 1];
                item.Text = Utility.SettingRead("Tiedostot", i.ToString(), "");
                item.Visible = !Utility.StringEmpty(item.Text);
                if (item.Visible)
                    recents++;
            }

            // The parent submenu is enabled only when at least one slot holds a name and the
            // window is idle; the ten items follow only the idle state.
            Utility.MenuEnable(Master.FileRecent, recents > 0 && idle);
            Utility.MenuEnable(Master.FileRecent1, idle);
            Utility.MenuEnable(Master.FileRecent2, idle);
            Utility.MenuEnable(Master.FileRecent3, idle);
            Utility.MenuEnable(Master.FileRecent4, idle);
            Utility.MenuEnable(Master.FileRecent5, idle);
            Utility.MenuEnable(Master.FileRecent6, idle);
            Utility.MenuEnable(Master.FileRecent7, idle);
            Utility.MenuEnable(Master.FileRecent8, idle);
            Utility.MenuEnable(Master.FileRecent9, idle);
            Utility.MenuEnable(Master.FileRecent10, idle);

            Utility.MenuEnable(Master.FileSave, idle);
            Utility.MenuEnable(Master.FileSaveAs, idle);
            Utility.MenuEnable(Master.FileSaveBackground, idle);
            Utility.MenuEnable(Master.FileSaveBackgrounds, idle);
            // Saving the background model is offered only while an XBimModel is loaded, which
            // FileOpen sets when layer "0" names one.
            Utility.MenuEnable(Master.FileSaveBackgroundModel, idle && Master.XBimModel != null);

            Utility.MenuEnable(Master.FilePrint, idle);

            Utility.MenuEnable(Master.FilePurge, idle);
            Utility.MenuEnable(Master.FileDeleteXProps, idle);
            Utility.MenuEnable(Master.FileXRefs, idle);

            Utility.MenuEnable(Master.FileSettings, idle);
            Utility.MenuEnable(Master.FileHelp, idle);
            Utility.MenuEnable(Master.FileAbout, idle);
            Utility.MenuEnable(Master.FileClose, idle);
        }

        public void FileNew()
        {
            var handle = Master.Handle;

            string parameters = "@" + handle.ToInt64().ToString();

            Process addin = new Process();
            addin.StartInfo.WorkingDirectory = Application.StartupPath;
            addin.StartInfo.FileName = Path.GetFileName(Application.ExecutablePath);
            addin.StartInfo.Arguments = parameters;
            addin.Start();
        }

        /// <summary>
        /// Shared body of FileOpen, FileRecover and FileRecent. An empty filename makes it show the
        /// open dialog. recover switches the document's open flags to All for this call and sets
        /// them back to None at the end, also when the user cancels.
        /// </summary>
        private void FileOpen(string filename, bool recover)
        {
            vdDocument doc = Master.Document;

            DialogResult res = DialogResult.OK;
            if (recover)
            {
                doc.Openflags = vdDocument.OpenFlagsEnum.All;
            }
            // A non-zero undo stack means unsaved changes. Yes saves first, and if the stack is
            // still non-zero afterwards the save did not go through, so the open is cancelled; No
            // discards the changes and goes on.
            if (doc.UndoHistory.UndoStackLength != 0)
            {
                res = MessageBox.Show(Master, "Tallennetaanko muutokset nykyiseen tiedostoon ?", "Uusi", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (res == DialogResult.Yes)
                {
                    FileSave();
                    if (doc.UndoHistory.UndoStackLength != 0)
                        res = DialogResult.Cancel;
                }
            }
            if (res != DialogResult.Cancel)
            {
                if (Utility.StringEmpty(filename))
                    filename = (string)doc.GetOpenFileNameDlg(0, "", 0);
                if (!Utility.StringEmpty(filename))
                {
                    Master.Progress.Wait(true);

                    // Cleared here so that the list shown at the end holds only files missed by
                    // this open.
                    missing = "";

                    doc.Groups.IgnoreGroups = true;
                    doc.DisableRedraw = true;

                    bool success = false;
                    // Relative references in the opened file are looked up from the current
                    // directory. If it cannot be set, e.g. the name has no directory part, success
                    // stays false, no reader runs and the error message is shown.
                    try // work folder to doc folder
                    {
                        Directory.SetCurrentDirectory(Path.GetDirectoryName(filename));
                        success = true;
                    }
                    catch (Exception)
                    { }

                    if (success)
                    {
                        success = false;
                        // IFC files go through BuildingModel only; unlike the other branches, a
                        // failed IFC read gets no fallback to doc.Open.
                        bool ifc =
                            Path.GetExtension(filename).Equals(".IFC", StringComparison.InvariantCultureIgnoreCase) ||
                            Path.GetExtension(filename).Equals(".IFCXML", StringComparison.InvariantCultureIgnoreCase) ||
                            Path.GetExtension(filename).Equals(".IFCZIP", StringComparison.InvariantCultureIgnoreCase);
                        if (ifc)
                        {
                            success = BuildingModel.ModelRead(Master, doc, filename, ref missing);
                            if (success)
                                doc.FileName = filename;
                        }
                        else if (Path.GetExtension(filename).Equals(".GEO", StringComparison.InvariantCultureIgnoreCase))
                        {
                            success = SBGGeo.ModelRead(Master, doc, filename);
                            // As for a PDF: the survey is now a drawing, saved as a .vdml beside the
                            // .geo file rather than over it or over the New.vdcl template.
                            if (success)
                            {
                                // A survey file like "C:\a\site.geo" is given the name
                                // "C:\a\site.vdml" with version VDML, so a later FileSave writes a
                                // drawing next to it; on failure the name is cleared.
                                doc.FileName = Path.GetDirectoryName(filename) + "\\" + Path.GetFileNameWithoutExtension(filename) + ".vdml";
                                doc.Version = "VDML";
                            }
                            else
                                doc.FileName = "";
                        }
                        else if (Path.GetExtension(filename).Equals(".PDF", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Only PDFs with more than one page go through the template and attach
                            // path; for a one-page PDF success is still false, so it is opened
                            // directly with doc.Open below.
                            int pages = ConversionUtilities.PDFGetPageCount(doc, filename);
                            if (pages > 1)
                            {
                                try
                                {
                                    doc.ActionScaleMode = ActionGetTranfromSelection.ScaleModeFlag.NoScale;
                                    doc.EnableAutoGripOn = true;

                                    // The template is loaded before attaching so the pages land in
                                    // a document with the template's layouts; any exception in
                                    // this block makes the attach count as failed.
                                    doc.TryOpen(Application.StartupPath + "\\New.vdcl"); // background pdf needs ribbon and layouts
                                    Application.UseWaitCursor = true;

                                    success = doc.CommandAction.cmdAttachAllPDFPages(filename, new gPoint(), 2.0, true, true, "All");

                                    Application.UseWaitCursor = false;
                                }
                                catch (Exception)
                                {
                                    success = false;
                                }
                            }
                            if (!success)
                            {
                                success = doc.Open(filename);
                            }
                            // On failure the document is reset to the New.vdcl template and titled
                            // untitled, so a half-loaded PDF is not left on screen. The name is
                            // cleared so that a save does not overwrite the template.
                            if (!success)
                            {
                                Master.Progress.Percent(0);
                                doc.ClearAll();

                                doc.TryOpen(Application.StartupPath + "\\New.vdcl"); // background pdf needs ribbon and layouts
                                doc.FileName = "";

                                // Settings are refreshed for the template so the window matches
                                // the document now shown.
                                Master.Settings.Update(false, true, false);

                                Master.Text = Program.Caption + " - Nimetön";
                            }
                            else
                            {
                                // Zooming to extents after an update shows the whole PDF at once.
                                doc.CommandAction.Zoom("E", null, null);
                                doc.Update();
                                doc.Invalidate();

                                // Same renaming rule as for GEO: "plan.pdf" becomes "plan.vdml" in
                                // the same folder, typed VDML.
                                doc.FileName = Path.GetDirectoryName(filename) + "\\" + Path.GetFileNameWithoutExtension(filename) + ".vdml";
                                doc.Version = "VDML";

                                // The PDF import layers get local names, but each rename is
                                // skipped when a layer with the new name already exists, so two
                                // layers never share a name.
                                var pdf_layer = doc.Layers.FindName("PDF_Geometry");
                                if (pdf_layer != null)
                                {
                                    string new_name = "PDF_Viivat";
                                    var rename_layer = doc.Layers.FindName(new_name);
                                    if (rename_layer == null)
                                        pdf_layer.Name = new_name;
                                }
                                pdf_layer = doc.Layers.FindName("PDF_Solid Fills");
                                if (pdf_layer != null)
                                {
                                    string new_name = "PDF_Täytöt";
                                    var rename_layer = doc.Layers.FindName(new_name);
                                    if (rename_layer == null)
                                        pdf_layer.Name = new_name;
                                }
                                pdf_layer = doc.Layers.FindName("PDF_Text");
                                if (pdf_layer != null)
                                {
                                    string new_name = "PDF_Tekstit";
                                    var rename_layer = doc.Layers.FindName(new_name);
                                    if (rename_layer == null)
                                        pdf_layer.Name = new_name;
                                }
                                pdf_layer = doc.Layers.FindName("PDF_Images");
                                if (pdf_layer != null)
                                {
                                    string new_name = "PDF_Kuvat";
                                    var rename_layer = doc.Layers.FindName(new_name);
                                    if (rename_layer == null)
                                        pdf_layer.Name = new_name;
                                }
                            }
                        }
                        // Fallback for every non-IFC format whose own reader did not succeed,
                        // including GEO and a PDF whose attach and direct open both failed; it
                        // also is the only reader for every other extension.
                        if (!success && !ifc)
                        {
                            success = doc.Open(filename);
                        }
                    }

                    if (success)
                    {
                        // Post-processing for DWG/DXF only. The test is on the name's last three
                        // letters, so any name ending in "dwg" or "dxf" matches, whatever precedes
                        // them.
                        if (filename.ToUpper().EndsWith("DWG") || filename.ToUpper().EndsWith("DXF"))
                        {
                            // A font file whose path makes Path.GetFileName throw is replaced by
                            // "Arial"; the returned name itself is not used.
                            foreach (vdTextstyle ts in doc.TextStyles)
                            {
                                try
                                {
                                    Path.GetFileName(ts.FontFile);
                                }
                                catch
                                {
                                    ts.FontFile = "Arial";
                                }
                            }

                            doc.DimStyles.ModifyDimTextHeight();
                            foreach (vdDimstyle ds in doc.DimStyles)
                            {
                                ds.EnableExtLineFixedLength = false;
                            }
                            // Dimension user blocks are cleared in the model and then in every
                            // layout; entities flagged Deleted are skipped.
                            foreach (vdFigure fig in doc.Model.Entities)
                            {
                                if (!fig.Deleted)
                                {
                                    if (fig is vdDimension)
                                        (fig as vdDimension).UserBlock = null;
                                }
                            }
                            foreach (vdLayout lay in doc.LayOuts)
                            {
                                foreach (vdFigure fig in lay.Entities)
                                {
                                    if (!fig.Deleted)
                                    {
                                        if (fig is vdDimension)
                                            (fig as vdDimension).UserBlock = null;
                                    }
                                }
                            }

                            // Every layer is switched on, and one that was off is frozen first so
                            // it still stays hidden. Layers carrying the MM_GROUNDLEVEL property
                            // get pen alpha 127, about half of 255.
                            foreach (vdLayer lay in doc.Layers)
                            {
                                if (!lay.On)
                                    lay.Frozen = true; // all invisible layer should have frozen state...
                                lay.On = true;

                                var xp = lay.XProperties.FindName("MM_GROUNDLEVEL");
                                if (xp != null)
                                    lay.PenColor.AlphaBlending = 127;
                            }
                        }

                        Master.Settings.Update(false, true, false);

                        // Clearing the undo history here makes the freshly loaded document count
                        // as unchanged for the next save prompt.
                        doc.UndoHistory.Clear();
                    }

                    // Redraw is turned back on after success and after failure alike.
                    doc.DisableRedraw = false;
                    doc.Invalidate();

                    if (success)
                    {
                        FileRemember(filename);

                        // The caption uses doc.FileName, so for PDF and GEO it shows the derived
                        // .vdml name, while the recent list above stores the name that was opened.
                        Master.Text = Program.Caption + " - " + Path.GetFileName(doc.FileName);
                        Master.Refresh();

                        // Any background model from the previous document is disposed before the
                        // new document's one is looked up.
                        if (Master.XBimModel != null)
                        {
                            Master.XBimModel.Dispose(); Master.XBimModel = null;
                        }

                        var iL = Master.Document.Layers.FindName("0");

                        // Layer "0" may carry, in MMIFC_FILE, the path of a background model. The
                        // stored path is tried first, then a file with the same name in the opened
                        // file's folder; a null Filename on the result counts as not loaded.
                        string BGJson = Utility.PropertyGet(iL, "MMIFC_FILE", "");
                        if (!string.IsNullOrEmpty(BGJson))
                        {
                            string BGFile = Path.GetFileName(BGJson);
                            XBimModel B = new XBimModel(Master, BGJson);
                            if (B.Filename == null)
                            {
                                string work_dir = Path.GetDirectoryName(filename);
                                B = new XBimModel(Master, Path.Combine(work_dir, BGFile));
                            }

                            if (B.Filename != null)
                            {
                                Master.XBimModel = B;
                            }
                            else
                            {
                                // A background model that cannot be found is added to the same
                                // missing list as other references, upper-cased and only once.
                                if (Utility.StringEmpty(missing))
                                    missing = "Liitetiedostoja puuttuu:\n";
                                if (!missing.Contains(" - " + BGFile.ToUpper() + "\n"))
                                    missing = missing + " - " + BGFile.ToUpper() + "\n";
                            }
                        }

                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                    }

                    Master.Progress.Wait(false);

                    if (!success)
                    {
                        MessageBox.Show(Master, "Tiedostoa " + filename + " ei pysty avamaan.\n", "Avaa", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        if (!Utility.StringEmpty(missing))
                            MessageBox.Show(Master, missing, "Avaa", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // When the "Aloitus" value in section "Käyttö" is non-zero,
                        // StartActionsDialog is shown after every successful open.
                        if (Utility.SettingRead("Käyttö", "Aloitus", 0) != 0)
                            StartActionsDialog.Execute(Master, false);
                    }
                }
            }
            if (recover)
            {
                doc.Openflags = vdDocument.OpenFlagsEnum.None;
            }
        }

        /// <summary>
        /// Called by the CAD control for each referenced file it cannot locate. Only the bare file
        /// name is kept, upper-cased, after a header line that is added the first time; a name
        /// already listed is not added again. fileName and success are left as they were, so the
        /// control's own outcome stands.
        /// </summary>
        void FileOpen_NoFileFind(object sender, ref string fileName, ref bool success)
        {
            string filename = Path.GetFileName(fileName);

            if (Utility.StringEmpty(missing))
                missing = "Liitetiedostoja puuttuu:\n";
            if (!missing.Contains(" - " + filename.ToUpper() + "\n"))
                missing = missing + " - " + filename.ToUpper() + "\n";
        }

        void FileOpen_GetOpenFileFilterFormat(ref string openFilter)
        {
            // Replaces the control's open-dialog filter with description|pattern pairs. The first
            // pair lists every supported extension, and some extensions such as *.gt, *.pih and
            // *.geo are reachable only through it or through the last "all files" pair.
            openFilter = "Kaikki tuetut tiedostot|" +
                            "*.vdml;*.vdcl;*.vdf;*.dwg;*.dxf;*.ifc;*.ifcxml;*.ifczip;*.gt;*.pih;*.geo;*.dgn;*.pdf;*.emf;*.wmf;*.bmp;*.gif;*.jpg;*.tif;*.png;*.skp|" +
                         "mMies/mMestari (*.vdml;*.vdcl;*.vdf)|" +
                            "*.vdml;*.vdcl;*.vdf|" +
                         "AutoCAD (*.dwg;*.dxf)|" +
                            "*.dwg;*.dxf|" +
                         "Tietomallit (*.ifc;*.ifcxml;*.ifczip)|" +
                            "*.ifc;*.ifcxml;*.ifczip|" +
                         "MicroStation (*.dgn)|" +
                            "*.dgn|" +
                         "Adobe PDF (*.pdf)|" +
                            "*.pdf|" +
                         "Trimble/Google SketchUp (*.skp)|" +
                            "*.skp|" +
                         "Kuvatiedostot (*.wmf;*.emf;*.bmp;*.gif;*.jpg;*.tif;*.png)|" +
                            "*.wmf;*.emf;*.bmp;*.gif;*.jpg;*.tif;*.png|" +
                         "Kaikki tiedostot|" +
                            "*.*||";
        }

        public void FileOpen()
        {
            FileOpen("", false);
        }

        public void FileRecover()
        {
            FileOpen("", true);
        }

        /// <summary>
        /// parameter is the full path held in the recent slot; it is passed to FileOpen as-is.
        /// </summary>
        public void FileRecent(string parameter)
        {
            FileOpen(parameter, false);
        }

        /// <summary>
        /// Moves filename to slot 1 of the ten recent slots. If it is already listed, its old place
        /// is removed; otherwise the last slot drops off. Example: A..J with C opened gives
        /// C,A,B,D..J, and with K opened gives K,A..I with J gone. Matching is an exact,
        /// case-sensitive string compare, and all ten slots are written back.
        /// </summary>
        public static void FileRemember(string filename)
        {
            List<string> recents = new List<string>(10);

            for (int i = 1; i <= 10; i++)
            {
                recents.Add(Utility.SettingRead("Tiedostot", i.ToString(), ""));
            }

            int remove = 9;
            if (recents.Contains(filename))
                remove = recents.IndexOf(filename);

            recents.RemoveAt(remove);
            recents.Insert(0, filename);
            for (int i = 1; i <= 10; i++)
            {
                Utility.SettingWrite("Tiedostot", i.ToString(), recents[i - 1]);
            }
        }

        public void FileSave()
        {
            vdDocument doc = Master.Document;

            // A document without a name has nowhere to go, so the Save As dialog is used instead.
            if (Utility.StringEmpty(doc.FileName))
            {
                FileSaveAs();
                return;
            }

            Master.Progress.Wait(true);

            // Dimension text heights are adjusted before writing DWG/DXF, as FileOpen does after
            // reading them.
            if (doc.FileName.ToUpper().EndsWith("DWG") || doc.FileName.ToUpper().EndsWith("DXF"))
            {
                doc.DimStyles.ModifyDimTextHeight();
            }

            bool success = doc.SaveAs(doc.FileName);

            // After a successful save the selection is cleared and the undo stack emptied, which
            // marks the document unchanged for FileOpen's prompt.
            if (success)
            {
                Utility.SelectNone(Master.Selection);
                doc.UndoHistory.Clear();

                GC.Collect();
                GC.WaitForPendingFinalizers();
            }

            Master.Progress.Wait(false);

            // A failed save falls through to Save As, so the user can pick another name or format.
            if (!success)
                FileSaveAs();
        }

        public void FileSaveAs()
        {
            vdDocument doc = Master.Document;

            bool valid_path = true;
            string filename = doc.FileName;
            string version = doc.Version;

            // Filter entries and saveformat must stay in the same order: FilterIndex n, counted
            // from 1, selects saveformat[n - 1].
            string savefilter =
                "mMies/mMestari VDML|*.vdml|" +
                "mMies/mMestari VDCL|*.vdcl|" +
                "mMies/mMestari VDF|*.vdf|" +
                "Autocad 2018 DWG|*.dwg|" +
                "Autocad 2013 DWG|*.dwg|" +
                "Autocad 2010 DWG|*.dwg|" +
                "Autocad 2007 DWG|*.dwg|" +
                "Autocad 2004 DWG|*.dwg|" +
                "Autocad 2000 DWG|*.dwg|" +
                "Autocad R14 DWG|*.dwg|" +
                "Autocad R12 DWG|*.dwg|" +
                "Autocad 2018 DXF|*.dxf|" +
                "Autocad 2013 DXF|*.dxf|" +
                "Autocad 2010 DXF|*.dxf|" +
                "Autocad 2007 DXF|*.dxf|" +
                "Autocad 2004 DXF|*.dxf|" +
                "Autocad 2000 DXF|*.dxf|" +
                "Autocad R14 DXF|*.dxf|" +
                "Autocad R12 DXF|*.dxf|" +
                "Autocad DWF|*.dwf|" +
                "Microstation DGN|*.dgn|" +
                "Windows WMF|*.wmf|" +
                "Adobe PDF|*.pdf";
            string[] saveformat = new [] {
                "VDML",
                "VDCL",
                "VDF500",
                "DWG2018",
                "DWG2013",
                "DWG2010",
                "DWG2007",
                "DWG2004",
                "DWG2000",
                "DWG14",
                "DWG12",
                "DXF2018",
                "DXF2013",
                "DXF2010",
                "DXF2007",
                "DXF2004",
                "DXF2000",
                "DXF14",
                "DXF12",
                "DWF",
                "DGN",
                "WMF",
                "PDF"
            };

            // doc.Version holds DWG versions with a DXF prefix, so the prefix is switched back to
            // find the DWG entry. Example: "a.dwg" with version "DXF2013" becomes "DWG2013", found
            // at index 4, giving FilterIndex 5, "Autocad 2013 DWG". An unknown version gives index
            // -1, raised to 0, so the VDML entry is preselected.
            if (filename.ToUpper().EndsWith("DWG") && version.ToUpper().StartsWith("DXF"))
                version = version.Replace("DXF", "DWG");

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.RestoreDirectory = true;
            sfd.InitialDirectory = vdGlobals.GetDirectoryName(filename);
            sfd.FileName = vdGlobals.GetFileNameWithoutExtension(filename);
            sfd.Filter = savefilter;
            sfd.FilterIndex = (Math.Max(Array.IndexOf(saveformat, version), 0) + 1);
            sfd.Title = "Tallenna nimellä";

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                // If reading the chosen name throws, a placeholder text takes its place in the
                // error message and nothing is saved.
                try
                {
                    filename = sfd.FileName;
                }
                catch (Exception)
                {
                    filename = "[Liian pitkä tiedosto/hakemistonimi]";
                    valid_path = false;
                }

                if (valid_path)
                {
                    // Names ending in GT or PIH are refused: nothing is written and the error
                    // message is shown.
                    if (filename.ToUpper().EndsWith("GT") || filename.ToUpper().EndsWith("PIH"))
                    {
                        valid_path = false;
                    }
                    else
                    {
                        version = saveformat[sfd.FilterIndex - 1];
                        if (version.ToUpper().StartsWith("DWG"))
                            version = version.Replace("DWG", "DXF");
                    }
                }

                if (valid_path)
                {
                    Master.Progress.Wait(true);

                    doc.Version = version;

                    // This test reads the document's name before SaveAs, so it reflects the file
                    // the document came from, not the one chosen in the dialog.
                    if (doc.FileName.ToUpper().EndsWith("DWG") || doc.FileName.ToUpper().EndsWith("DXF"))
                    {
                        doc.DimStyles.ModifyDimTextHeight();
                    }

                    // valid_path now carries the save result, so a failed save also ends in the
                    // error message below.
                    valid_path = doc.SaveAs(filename);
                    if (valid_path)
                    {
                        Utility.SelectNone(Master.Selection);
                        doc.UndoHistory.Clear();

                        FileRemember(filename);
                        Master.Text = Program.Caption + " - " + Path.GetFileName(filename);

                        Master.Ribbon.Refresh();

                        // The working directory follows the saved file, matching FileOpen, so
                        // relative references resolve from the new folder; failure is ignored.
                        try
                        {
                            Directory.SetCurrentDirectory(Path.GetDirectoryName(doc.FileName));
                        }
                        catch (Exception)
                        { }

                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                    }

                    Master.Progress.Wait(false);
                }

                if (!valid_path)
                {
                    MessageBox.Show(Master, "Tiedostoa " + filename + " ei pysty tallentamaan.\n", "Tallenna", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        public void FilePrint()
        {
            PrintDialog.Execute(Master);
        }

        /// <summary>
        /// Calls doc.Purge until a pass returns 0, so items left unused by an earlier pass are also
        /// removed, and returns the sum of all passes, e.g. passes of 5, 2 and 0 give 7. A document
        /// with nothing to purge returns 0 after a single pass.
        /// </summary>
        public static int Purge(vdDocument doc)
        {
            int ret = 0;
            bool finished = false;
            while (!finished)
            {
                var i = doc.Purge();
                finished = i == 0;
                ret += i;
            }
            return ret;
        }

        public void FilePurge()
        {
            vdDocument doc = Master.Document;

            Master.Progress.Wait(true);

            int nMessagesCount = Purge(doc);

            Master.Progress.Wait(false);

            MessageBox.Show(Master, "Siivottu " + nMessagesCount.ToString() + " käyttämätöntä määritystä.", "Siivoa määrittelyt", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Flags as Deleted every property whose name does not start with "MM_" or "VD_" and counts
        /// them; the prefix test is case-sensitive. Properties already flagged are neither touched
        /// nor counted again, and the entries are flagged, not removed from the collection.
        /// </summary>
        private static int DeleteXProps(vdXProperties xprops)
        {
            int ret = 0;
            foreach (vdXProperty xp in xprops)
            {
                if (!xp.Deleted)
                {
                    if (!xp.Name.StartsWith("MM_") && !xp.Name.StartsWith("VD_"))
                    {
                        xp.Deleted = true;
                        ret++;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Walks every place the document keeps extended properties and returns the total flagged
        /// by the overload above; entities already flagged Deleted are skipped in the model,
        /// layouts and blocks alike.
        /// </summary>
        public static int DeleteXProps(vdDocument doc)
        {
            int ret = 0;

            int count = doc.LayOuts.Count;

            var qe = doc.Model.Entities;
            var qp = doc.Model.XProperties;

            ret += DeleteXProps(qp);

            // The loop runs count + 1 times: the first pass covers model entities, and each pass
            // then switches qe to the next layout and clears that layout's own properties. With
            // two layouts: i = 0 does model entities, then takes layout 0; i = 1 does layout 0's
            // entities, then takes layout 1; i = 2 does layout 1's entities only.
            for (int i = 0; i <= count; i++)
            {
                foreach (vdFigure fig in qe)
                {
                    if (!fig.Deleted)
                    {
                        qp = fig.XProperties;
                        ret += DeleteXProps(qp);
                    }
                }

                if (i < count)
                {
                    qe = doc.LayOuts[i].Entities;
                    qp = doc.LayOuts[i].XProperties;
                    ret += DeleteXProps(qp);
                }
            }

            foreach (vdLayer lay in doc.Layers)
            {
                qp = lay.XProperties;
                ret += DeleteXProps(qp);
            }

            // Blocks are cleared both on the block itself and on each entity in its definition.
            foreach (vdBlock blk in doc.Blocks)
            {
                qp = blk.XProperties;
                ret += DeleteXProps(qp);

                qe = blk.Entities;

                foreach (vdFigure fig in qe)
                {
                    if (!fig.Deleted)
                    {
                        qp = fig.XProperties;
                        ret += DeleteXProps(qp);
                    }
                }
            }

            foreach (vdDimstyle ds in doc.DimStyles)
            {
                qp = ds.XProperties;
                ret += DeleteXProps(qp);
            }

            foreach (vdTextstyle ts in doc.TextStyles)
            {
                qp = ts.XProperties;
                ret += DeleteXProps(qp);
            }

            foreach (vdLineType lt in doc.LineTypes)
            {
                qp = lt.XProperties;
                ret += DeleteXProps(qp);
            }

            foreach (vdMultilineStyle ms in doc.MultilineStyles)
            {
                qp = ms.XProperties;
                ret += DeleteXProps(qp);
            }

            foreach (vdImageDef id in doc.Images)
            {
                qp = id.XProperties;
                ret += DeleteXProps(qp);
            }

            foreach (vdHatchPattern hp in doc.HatchPatterns)
            {
                qp = hp.XProperties;
                ret += DeleteXProps(qp);
            }

            return ret;
        }

        public void FileDeleteXProps()
        {
            vdDocument doc = Master.Document;

            Master.Progress.Wait(true);

            // The count shown to the user is the number of properties flagged by DeleteXProps.
            int nMessagesCount = DeleteXProps(doc);

            Master.Progress.Wait(false);

            MessageBox.Show(Master, "Siivottu " + nMessagesCount.ToString() + " sovellustietoa.", "Siivoa sovellustiedot", MessageBoxButtons.OK);
        }

        public void FileXRefs()
        {
            BlockDialog.Execute(Master, true);
        }

        public void FileSettings()
        {
            SettingsDialog.Execute(Master);
        }

        public void FileHelp()
        {
            // The help PDF is expected next to the executable and opened through the shell; a
            // missing file or other failure of Process.Start is ignored without a message.
            string startup = Application.StartupPath + "\\mMies Ohje.pdf";

            try
            {
                Process.Start(startup);
            }
            catch (Exception)
            {
            }
        }

        public void FileAbout()
        {
            AboutDialog.Execute(Master);
        }

        public void FileClose()
        {
            // Closing the main form goes through the form's normal close path.
            Master.Close();
        }
    }
}
