/*
 * Moves and rotates every drawing entity, or in image mode scales and rotates the first image, so
 * that point A1 lands on B1 and the direction A1→A2 lines up with B1→B2, with DZ as the height
 * offset. Execute is the only entry point: it fills the nine fields from the selected points or
 * from properties on layer 0, then shows the dialog in a loop. Each pick button closes the dialog
 * so a point can be picked in the drawing, and the loop then shows it again. Value_Validating
 * parses all fields into the double fields that Execute later uses. Each TextBox Tag keeps its
 * last accepted text, and the changed flag drives the named save list, which lives in the
 * "Helmert" settings section and can be exchanged with .ini files.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace mm
{
    partial class HelmertDialog : Form
    {
        /// <summary>
        /// Owner form; it supplies the document, number formatting and the progress indicator.
        /// </summary>
        MasterForm          master;
        /// <summary>
        /// True in image-placement mode. This hides the save panel, shows the B pick buttons,
        /// applies a scale and disables the length error.
        /// </summary>
        bool                imgscale;
        /// <summary>
        /// Which point Execute should let the user pick after the dialog closes: 1 = A1, 2 = A2, 3
        /// = B1, 4 = B2. Zero means no pick, so a close ends the loop.
        /// </summary>
        int                 pick = 0;
        /// <summary>
        /// Last parsed values of the text fields; Value_Validating refreshes all nine on every
        /// call, whoever the sender is.
        /// </summary>
        double              a1n;
        double              a1e;
        double              b1n;
        double              b1e;
        double              a2n;
        double              a2e;
        double              b2n;
        double              b2e;
        double              dz;
        /// <summary>
        /// True when the fields or the name differ from the last loaded or saved set; Save is
        /// enabled only while it is set.
        /// </summary>
        bool                changed = true;

        public HelmertDialog()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Returns true only when the user confirmed with OK and the transform was applied; an
        /// empty active layout just beeps and returns false.
        /// </summary>
        public static bool Execute(MasterForm master, bool imagescale)
        {
            bool r = false;
            VectorDraw.Professional.vdObjects.vdDocument doc = master.Document;

            // With no entities there is nothing to transform, so the dialog is never shown.
            if(doc.ActiveLayOut.Entities.Count != 0)
            {
                HelmertDialog dialog = new HelmertDialog();

                // The save-list controls are only offered for the full transform, and the B pick
                // buttons only for image placement.
                dialog.SavePanel.Visible = !imagescale;
                dialog.Text = imagescale ? "Kuvan asemointi" : "Helmert -koordinaatistomuunnos";
                dialog.B1Pick.Visible = imagescale;
                dialog.B2Pick.Visible = imagescale;
                dialog.master = master;
                dialog.imgscale = imagescale;

                // Null loads the stored names and leaves the combo text empty, so no saved set is
                // selected at start.
                dialog.SaveListUpdate(null);

                // Preselected point blocks become the input points in the order A1, A2, B1, B2; p
                // counts how many were taken.
                VectorDraw.Professional.vdCollections.vdSelection sel = master.Selection;
                int c = sel.Count;
                int p = 0;

                for(int i = 0; i < c; i++)
                {
                    VectorDraw.Professional.vdPrimaries.vdFigure e = sel[i];

                    // Only live inserts carrying the MM_PNT extended property count as points; any
                    // other selected figure is skipped.
                    if(!e.Deleted && 
                       e is VectorDraw.Professional.vdFigures.vdInsert && 
                       e.XProperties.FindName("MM_PNT") != null)
                    {
                        VectorDraw.Geometry.gPoint point = (e as VectorDraw.Professional.vdFigures.vdInsert).InsertionPoint;

                        if(p == 0)
                        {
                            // Y is shown as N and X as E throughout, so the N fields carry
                            // northing and the E fields easting.
                            dialog.A1N.Text = Utility.NumberFormat(master, point.y, Utility.NumberUnit.m);
                            dialog.A1E.Text = Utility.NumberFormat(master, point.x, Utility.NumberUnit.m);
                            ++p;
                        }
                        else if(p == 1)
                        {
                            dialog.A2N.Text = Utility.NumberFormat(master, point.y, Utility.NumberUnit.m);
                            dialog.A2E.Text = Utility.NumberFormat(master, point.x, Utility.NumberUnit.m);
                            ++p;

                            // In the full transform only the two source points come from the
                            // selection; image mode goes on to take B1 and B2 as well.
                            if(imagescale) continue;
                            else           break;
                        }
                        else if(p == 2)
                        {
                            dialog.B1N.Text = Utility.NumberFormat(master, point.y, Utility.NumberUnit.m);
                            dialog.B1E.Text = Utility.NumberFormat(master, point.x, Utility.NumberUnit.m);
                            ++p;
                        }
                        else
                        {
                            dialog.B2N.Text = Utility.NumberFormat(master, point.y, Utility.NumberUnit.m);
                            dialog.B2E.Text = Utility.NumberFormat(master, point.x, Utility.NumberUnit.m);
                            ++p;

                            break;
                        }
                    }
                }

                // Layer 0 holds the parameters stored by the previous run, and every missing value
                // falls back to 0.0.
                VectorDraw.Professional.vdPrimaries.vdLayer layer0 = doc.Layers.FindName("0");

                // Each block fills only the points the selection did not supply: with p = 1, for
                // example, A1 keeps the selected point while A2, B1 and B2 come from layer 0.
                if(p < 1)
                {
                    dialog.A1N.Text = Utility.NumberFormat(master, Utility.PropertyGet(layer0, "MM_HLMA1N", 0.0), Utility.NumberUnit.m);
                    dialog.A1E.Text = Utility.NumberFormat(master, Utility.PropertyGet(layer0, "MM_HLMA1E", 0.0), Utility.NumberUnit.m);
                }

                if(p < 2)
                {
                    dialog.A2N.Text = Utility.NumberFormat(master, Utility.PropertyGet(layer0, "MM_HLMA2N", 0.0), Utility.NumberUnit.m);
                    dialog.A2E.Text = Utility.NumberFormat(master, Utility.PropertyGet(layer0, "MM_HLMA2E", 0.0), Utility.NumberUnit.m);
                }

                if(p < 3)
                {
                    dialog.B1N.Text = Utility.NumberFormat(master, Utility.PropertyGet(layer0, "MM_HLMB1N", 0.0), Utility.NumberUnit.m);
                    dialog.B1E.Text = Utility.NumberFormat(master, Utility.PropertyGet(layer0, "MM_HLMB1E", 0.0), Utility.NumberUnit.m);
                }

                if(p < 4)
                {
                    dialog.B2N.Text = Utility.NumberFormat(master, Utility.PropertyGet(layer0, "MM_HLMB2N", 0.0), Utility.NumberUnit.m);
                    dialog.B2E.Text = Utility.NumberFormat(master, Utility.PropertyGet(layer0, "MM_HLMB2E", 0.0), Utility.NumberUnit.m);
                }

                // In the full transform B1 and B2 are always taken from layer 0, even when the
                // selection filled them.
                if(!imagescale)
                {
                    dialog.B1N.Text = Utility.NumberFormat(master, Utility.PropertyGet(layer0, "MM_HLMB1N", 0.0), Utility.NumberUnit.m);
                    dialog.B1E.Text = Utility.NumberFormat(master, Utility.PropertyGet(layer0, "MM_HLMB1E", 0.0), Utility.NumberUnit.m);
                    dialog.B2N.Text = Utility.NumberFormat(master, Utility.PropertyGet(layer0, "MM_HLMB2N", 0.0), Utility.NumberUnit.m);
                    dialog.B2E.Text = Utility.NumberFormat(master, Utility.PropertyGet(layer0, "MM_HLMB2E", 0.0), Utility.NumberUnit.m);
                }

                dialog.DZ.Text = Utility.NumberFormat(master, Utility.PropertyGet(doc.Layers.FindName("0"), "MM_HLMDZ", 0.0), Utility.NumberUnit.m);

                // Snapshot the shown text as the last accepted value; Escape restores it and
                // Value_Validating compares against it to set changed.
                dialog.A1N.Tag = dialog.A1N.Text;
                dialog.A1E.Tag = dialog.A1E.Text;
                dialog.B1N.Tag = dialog.B1N.Text;
                dialog.B1E.Tag = dialog.B1E.Text;
                dialog.A2N.Tag = dialog.A2N.Text;
                dialog.A2E.Tag = dialog.A2E.Text;
                dialog.B2N.Tag = dialog.B2N.Text;
                dialog.B2E.Tag = dialog.B2E.Text;
                dialog.DZ.Tag = dialog.DZ.Text;

                // Focus starts on B1N, so the first value typed is a target coordinate.
                dialog.ActiveControl = dialog.B1N;

                bool ok = false;

                // The dialog is shown again after every pick, so the user can fill points from the
                // drawing one by one until they choose OK or Cancel.
                while(!ok)
                {
                    // A null sender validates every field, which fills the double fields and the
                    // error display before the form appears.
                    dialog.Value_Validating(null, new System.ComponentModel.CancelEventArgs());
                    if(dialog.ShowDialog(master) == DialogResult.OK)
                    {
                        ok = true;
                        r  = true;
                    }
                    else
                    {
                        // A pick button closes the form without setting OK, so the cancel path
                        // checks pick to tell a pick from a real Cancel.
                        if(dialog.pick == 1)
                        {
                            doc.Prompt("Pisteen A1 sijainti");
                            // getUserPoint returns the point in user coordinates; it is turned
                            // into world coordinates before it is written to the fields.
                            VectorDraw.Actions.StatusCode code = doc.ActionUtility.getUserPoint(out VectorDraw.Geometry.gPoint point);
                            doc.Prompt(null);

                            if(code != VectorDraw.Actions.StatusCode.Cancel)
                            {
                                point = doc.User2WorldMatrix.Transform(point);

                                dialog.A1N.Text = Utility.NumberFormat(master, point.y, Utility.NumberUnit.m);
                                // Tag is updated as well, so a later Escape keeps the picked value
                                // instead of the older text.
                                dialog.A1N.Tag  = dialog.A1N.Text;
                                dialog.A1E.Text = Utility.NumberFormat(master, point.x, Utility.NumberUnit.m);
                                dialog.A1E.Tag  = dialog.A1E.Text;
                            }
                        }
                        else if(dialog.pick == 2)
                        {
                            doc.Prompt("Pisteen A2 sijainti");
                            VectorDraw.Actions.StatusCode code = doc.ActionUtility.getUserPoint(out VectorDraw.Geometry.gPoint point);
                            doc.Prompt(null);

                            if(code != VectorDraw.Actions.StatusCode.Cancel)
                            {
                                point = doc.User2WorldMatrix.Transform(point);

                                dialog.A2N.Text = Utility.NumberFormat(master, point.y, Utility.NumberUnit.m);
                                dialog.A2N.Tag  = dialog.A2N.Text;
                                dialog.A2E.Text = Utility.NumberFormat(master, point.x, Utility.NumberUnit.m);
                                dialog.A2E.Tag  = dialog.A2E.Text;
                            }
                        }
                        else if(dialog.pick == 3)
                        {
                            doc.Prompt("Pisteen B1 sijainti");
                            VectorDraw.Actions.StatusCode code = doc.ActionUtility.getUserPoint(out VectorDraw.Geometry.gPoint point);
                            doc.Prompt(null);

                            if(code != VectorDraw.Actions.StatusCode.Cancel)
                            {
                                point = doc.User2WorldMatrix.Transform(point);

                                dialog.B1N.Text = Utility.NumberFormat(master, point.y, Utility.NumberUnit.m);
                                dialog.B1N.Tag  = dialog.B1N.Text;
                                dialog.B1E.Text = Utility.NumberFormat(master, point.x, Utility.NumberUnit.m);
                                dialog.B1E.Tag  = dialog.B1E.Text;
                            }
                        }
                        else if(dialog.pick == 4)
                        {
                            doc.Prompt("Pisteen B2 sijainti");
                            VectorDraw.Actions.StatusCode code = doc.ActionUtility.getUserPoint(out VectorDraw.Geometry.gPoint point);
                            doc.Prompt(null);

                            if(code != VectorDraw.Actions.StatusCode.Cancel)
                            {
                                point = doc.User2WorldMatrix.Transform(point);

                                dialog.B2N.Text = Utility.NumberFormat(master, point.y, Utility.NumberUnit.m);
                                dialog.B2N.Tag  = dialog.B2N.Text;
                                dialog.B2E.Text = Utility.NumberFormat(master, point.x, Utility.NumberUnit.m);
                                dialog.B2E.Tag  = dialog.B2E.Text;
                            }
                        }
                        else ok = true;

                        // Reset so that a plain Cancel on the next showing ends the loop.
                        dialog.pick = 0;
                    }
                }

                if(r)
                {
                    // The whole transform and the stored properties form one undo step, closed by
                    // UndoEnd at the end.
                    int undoBegin = Utility.UndoBegin(doc);

                    master.Progress.Wait(true);

                    // a is the source anchor A1 at height 0, and b is the target B1 raised by dz,
                    // so the move also shifts heights by dz.
                    VectorDraw.Geometry.gPoint a = new VectorDraw.Geometry.gPoint(dialog.a1e, dialog.a1n, 0.0);
                    VectorDraw.Geometry.gPoint b = new VectorDraw.Geometry.gPoint(dialog.b1e, dialog.b1n, dialog.dz);
                    // o is the origin that scaling and rotation are done about. The scale s
                    // computed below is the ratio of the B1–B2 length to the A1–A2 length: A1
                    // (0,0), A2 (0,10), B1 (100,200), B2 (100,220) give s = 20 / 10 = 2.
                    VectorDraw.Geometry.gPoint o = new VectorDraw.Geometry.gPoint(0.0, 0.0, 0.0);

                    //kerroin asemoinnille kuvasta
                    double s = Math.Sqrt((dialog.b2e - dialog.b1e) * (dialog.b2e - dialog.b1e) + (dialog.b2n - dialog.b1n) * (dialog.b2n - dialog.b1n)) /
                               Math.Sqrt((dialog.a2e - dialog.a1e) * (dialog.a2e - dialog.a1e) + (dialog.a2n - dialog.a1n) * (dialog.a2n - dialog.a1n));

                    // The rotation is the target direction angle minus the source direction angle,
                    // both measured with GetAngle from the first point of each pair; two parallel
                    // segments give k = 0.
                    double k = new VectorDraw.Geometry.gPoint(dialog.b2e, dialog.b2n).GetAngle(b) - new VectorDraw.Geometry.gPoint(dialog.a2e, dialog.a2n).GetAngle(a);

                    // When a model is loaded it gets an equivalent matrix that maps p to R(p − A1)
                    // + B1, with R a rotation about Z by k.
                    if(master.XBimModel != null)
                    {
                        bool isMM   = master.XBimModel.UnitIsMM();
                        bool inMM   = Utility.UnitIsMM(doc);
                        // Coordinates are rescaled only when the model's unit and the drawing's
                        // unit differ: a drawing in metres and a model in millimetres turn 12.5
                        // into 12500.
                        double fact = isMM ? 1000.0 : 0.001;

                        Xbim.Common.Geometry.XbimMatrix3D xbimMatrix = new Xbim.Common.Geometry.XbimMatrix3D();

                        xbimMatrix.RotateAroundZAxis(k);

                        Xbim.Common.Geometry.XbimPoint3D t1 = new Xbim.Common.Geometry.XbimPoint3D(isMM == inMM ? a.x : a.x * fact, isMM == inMM ? a.y : a.y * fact, isMM == inMM ? a.z : a.z * fact);
                        Xbim.Common.Geometry.XbimPoint3D t2 = new Xbim.Common.Geometry.XbimPoint3D(isMM == inMM ? b.x : b.x * fact, isMM == inMM ? b.y : b.y * fact, isMM == inMM ? b.z : b.z * fact);
                        Xbim.Common.Geometry.XbimPoint3D ts = new Xbim.Common.Geometry.XbimPoint3D(-t1.X, -t1.Y, -t1.Z);

                        // Rotating −A1 and adding B1 gives the translation part, so A1 itself maps
                        // exactly onto B1.
                        ts = xbimMatrix.Transform(ts);

                        xbimMatrix.OffsetX = ts.X + t2.X;
                        xbimMatrix.OffsetY = ts.Y + t2.Y;
                        xbimMatrix.OffsetZ = ts.Z + t2.Z;

                        master.XBimModel.TransformHelmertMatrix(xbimMatrix);
                    }

                    // Redraw stays off while entities are moved, and the lock mode is opened so
                    // entities on locked layers move too; both are restored afterwards.
                    doc.DisableRedraw = true;

                    VectorDraw.Professional.vdObjects.vdDocument.LockLayerMethodEnum lockMethod = doc.LockLayerMethod;
                    doc.LockLayerMethod = VectorDraw.Professional.vdObjects.vdDocument.LockLayerMethodEnum.EnableAll;

                    // The selection object is reused as the set of entities to transform, so it is
                    // emptied first and emptied again afterwards.
                    Utility.SelectNone(sel);

                    foreach(VectorDraw.Professional.vdPrimaries.vdFigure e in doc.ActiveLayOut.Entities)
                    {
                        if(!e.Deleted)
                        {
                            if(imagescale)
                            {
                                // In image mode only the first live vdImage is transformed; all
                                // other entities keep their place.
                                if(!(e is VectorDraw.Professional.vdFigures.vdImage)) continue;

                                sel.AddItem(e, true, VectorDraw.Professional.vdCollections.vdSelection.AddItemCheck.None);

                                break;
                            }

                            sel.AddItem(e, true, VectorDraw.Professional.vdCollections.vdSelection.AddItemCheck.None);
                        }

                    }

                    // The flag is held only while the move, scale and rotate commands run.
                    if(master.XBimModel != null)
                    {
                        master.XBimModel.HelmertExecuting = true;
                    }

                    Utility.BeginWCS(master);
                    // The order matters: move A1 to the origin, scale (image mode only), rotate
                    // about the origin, then move the origin to B1. Rotating before the first move
                    // would turn entities about the wrong centre.
                    doc.CommandAction.CmdMove(sel, a, o);

                    if(imagescale)
                    {
                        doc.CommandAction.CmdScale(sel, o, s);
                    }

                    doc.CommandAction.CmdRotate(sel, o, k);
                    doc.CommandAction.CmdMove(sel, o, b);
                    doc.CommandAction.Zoom("E", null, null);
                    Utility.UpdateUCS(master);

                    if(master.XBimModel != null)
                    {
                        master.XBimModel.HelmertExecuting = false;
                    }

                    Utility.SelectNone(sel);
                    doc.LockLayerMethod = lockMethod;
                    doc.DisableRedraw   = false;
                    doc.Invalidate();

                    // Store the accepted parameters on layer 0 so the next run starts from them.
                    Utility.PropertySet(layer0, "MM_HLMA1N", dialog.a1n);
                    Utility.PropertySet(layer0, "MM_HLMA1E", dialog.a1e);
                    Utility.PropertySet(layer0, "MM_HLMB1N", dialog.b1n);
                    Utility.PropertySet(layer0, "MM_HLMB1E", dialog.b1e);
                    Utility.PropertySet(layer0, "MM_HLMA2N", dialog.a2n);
                    Utility.PropertySet(layer0, "MM_HLMA2E", dialog.a2e);
                    Utility.PropertySet(layer0, "MM_HLMB2N", dialog.b2n);
                    Utility.PropertySet(layer0, "MM_HLMB2E", dialog.b2e);
                    Utility.PropertySet(layer0, "MM_HLMDZ", dialog.dz);

                    master.Progress.Wait(false);
                    
                    Utility.UndoEnd(doc, false, undoBegin);
                }

                dialog.Dispose();
            }
            else
            {
                Utility.Beep();
            }

            return r;
        }

        /// <summary>
        /// Parses every field into its double field on each call. Only the sender's field, or every
        /// field when sender is null, decides e.Cancel, and only the sender's valid field is
        /// reformatted and accepted into its Tag. The method also refreshes the length error and
        /// the enabled state of the Save, Delete and Revert buttons.
        /// </summary>
        void Value_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Control        s = sender as Control;
            bool           v;
            VectorDraw.Professional.vdObjects.vdDocument doc = master.Document;

            v = Utility.NumberValidate(doc, A1N.Text, out a1n, double.NaN, Utility.NumberUnit.m, false);
            if(sender == null || sender == A1N) e.Cancel = e.Cancel || !v;
            if(v && sender == A1N)
            {
                A1N.Text = Utility.NumberFormat(master, a1n, Utility.NumberUnit.m);
                // Reformatting may change the text, for example "5" may become a formatted
                // "5.000", so changed is compared after formatting against the previous accepted
                // text.
                changed  = Utility.StringEqual(A1N.Tag.ToString(), A1N.Text) ? changed : true;
                A1N.Tag  = A1N.Text;
            }

            v = Utility.NumberValidate(doc, A1E.Text, out a1e, double.NaN, Utility.NumberUnit.m, false);
            if(sender == null || sender == A1E) e.Cancel = e.Cancel || !v;
            if(v && sender == A1E)
            {
                A1E.Text = Utility.NumberFormat(master, a1e, Utility.NumberUnit.m);
                changed  = Utility.StringEqual(A1E.Tag.ToString(), A1E.Text) ? changed : true;
                A1E.Tag  = A1E.Text;
            }

            v = Utility.NumberValidate(doc, B1N.Text, out b1n, double.NaN, Utility.NumberUnit.m, false);
            if(sender == null || sender == B1N) e.Cancel = e.Cancel || !v;
            if(v && sender == B1N)
            {
                B1N.Text = Utility.NumberFormat(master, b1n, Utility.NumberUnit.m);
                changed  = Utility.StringEqual(B1N.Tag.ToString(), B1N.Text) ? changed : true;
                B1N.Tag  = B1N.Text;
            }

            v = Utility.NumberValidate(doc, B1E.Text, out b1e, double.NaN, Utility.NumberUnit.m, false);
            if(sender == null || sender == B1E) e.Cancel = e.Cancel || !v;
            if(v && sender == B1E)
            {
                B1E.Text = Utility.NumberFormat(master, b1e, Utility.NumberUnit.m);
                changed = Utility.StringEqual(B1E.Tag.ToString(), B1E.Text) ? changed : true;
                B1E.Tag = B1E.Text;
            }

            v = Utility.NumberValidate(doc, A2N.Text, out a2n, double.NaN, Utility.NumberUnit.m, false);
            if(sender == null || sender == A2N) e.Cancel = e.Cancel || !v;
            if(v && sender == A2N)
            {
                A2N.Text = Utility.NumberFormat(master, a2n, Utility.NumberUnit.m);
                changed  = Utility.StringEqual(A2N.Tag.ToString(), A2N.Text) ? changed : true;
                A2N.Tag  = A2N.Text;
            }

            v = Utility.NumberValidate(doc, A2E.Text, out a2e, double.NaN, Utility.NumberUnit.m, false);
            if(sender == null || sender == A2E) e.Cancel = e.Cancel || !v;
            if(v && sender == A2E)
            {
                A2E.Text = Utility.NumberFormat(master, a2e, Utility.NumberUnit.m);
                changed  = Utility.StringEqual(A2E.Tag.ToString(),A2E.Text) ? changed : true;
                A2E.Tag  = A2E.Text;
            }

            v = Utility.NumberValidate(doc, B2N.Text, out b2n, double.NaN, Utility.NumberUnit.m, false);
            if(sender == null || sender == B2N) e.Cancel = e.Cancel || !v;
            if(v && sender == B2N)
            {
                B2N.Text = Utility.NumberFormat(master, b2n, Utility.NumberUnit.m);
                changed  = Utility.StringEqual(B2N.Tag.ToString(), B2N.Text) ? changed : true;
                B2N.Tag  = B2N.Text;
            }

            v = Utility.NumberValidate(doc, B2E.Text, out b2e, double.NaN, Utility.NumberUnit.m, false);
            if(sender == null || sender == B2E) e.Cancel = e.Cancel || !v;
            if(v && sender == B2E)
            {
                B2E.Text = Utility.NumberFormat(master, b2e, Utility.NumberUnit.m);
                changed = Utility.StringEqual(B2E.Tag.ToString(),  B2E.Text) ? changed : true;
                B2E.Tag = B2E.Text;
            }

            v = Utility.NumberValidate(doc, DZ.Text, out dz, double.NaN, Utility.NumberUnit.m, false);
            if(sender == null || sender == DZ) e.Cancel = e.Cancel || !v;
            if(v && sender == DZ)
            {
                DZ.Text = Utility.NumberFormat(master, dz, Utility.NumberUnit.m);
                changed = Utility.StringEqual(DZ.Tag.ToString(), DZ.Text) ? changed : true;
                DZ.Tag  = DZ.Text;
            }

            double error;

            try
            {
                // The error is the difference between the A1–A2 length and the B1–B2 length:
                // lengths of 100.00 and 100.03 show 0.03. Image mode shows NaN, because there the
                // lengths differ on purpose and are scaled.
                error = imgscale ? double.NaN : Math.Abs(Math.Sqrt((a1e - a2e) * (a1e - a2e) + (a1n - a2n) * (a1n - a2n)) - 
                                                         Math.Sqrt((b1e - b2e) * (b1e - b2e) + (b1n - b2n) * (b1n - b2n)));
            }
            catch
            {
                // Any exception while computing also gives NaN rather than stopping validation.
                error = double.NaN;
            }
            
            E.Text = Utility.NumberFormat(master, error, Utility.NumberUnit.m);

            // Only a field the user is editing gets its text selected and a beep; whole-form
            // checks with a null sender stay silent.
            if(e.Cancel && sender != null)
            {
                (s as TextBox).SelectAll();
                Utility.Beep();
            }

            // Saving needs valid input, a change since the last load or save, and a name in the
            // combo box.
            Save.Enabled   = !e.Cancel && changed && !Utility.StringEmpty(SaveList.Text);
            Delete.Enabled = true;
            Revert.Enabled =  !e.Cancel;
        }
        /// <summary>
        /// Validates the focused control before a button acts, so a half-typed bad value blocks the
        /// action; with no focused control it returns true.
        /// </summary>
        bool CheckValidation()
        {
            if(ActiveControl != null)
            {
                System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();

                Value_Validating(ActiveControl, e);

                return !e.Cancel;
            }

            return true;
        }

        void Value_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Marking Return and Escape as input keys lets the TextBox receive them in KeyDown
            // instead of having the form treat them as OK and Cancel.
            if(e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape) e.IsInputKey = true;
        }
        void Value_KeyDown(object sender, KeyEventArgs e)
        {
            Control span = sender as Control;

            if(e.KeyCode == Keys.Return)
            {
                // Return accepts the value in place; the key press is suppressed so the TextBox
                // does not handle it further.
                Value_Validating(sender, new System.ComponentModel.CancelEventArgs(false));
                e.SuppressKeyPress = true;
            }
            else if(e.KeyCode == Keys.Escape)
            {
                // Escape restores the last accepted text from Tag and validates again so the
                // double field and the error follow.
                span.Text = span.Tag as string;
                e.SuppressKeyPress = true;
                Value_Validating(sender, new System.ComponentModel.CancelEventArgs());
            }
        }
        /// <summary>
        /// Each pick button sets pick and closes; Execute then asks for the point and shows the
        /// dialog again. An invalid focused field keeps the dialog open.
        /// </summary>
        void A1Pick_Click(object sender, EventArgs e)
        {
            if(CheckValidation()) { pick = 1; Close(); }
        }
        void A2Pick_Click(object sender, EventArgs e)
        {
            if(CheckValidation()) { pick = 2; Close(); }
        }
        void B1Pick_Click(object sender, EventArgs e)
        {
            if(CheckValidation()) { pick = 3; Close(); }
        }
        void B2Pick_Click(object sender, EventArgs e)
        {
            if(CheckValidation()) { pick = 4; Close(); }
        }
        /// <summary>
        /// Rebuilds the combo from the stored names, read as one string split on NUL characters;
        /// value keeps that text in the box, and null clears both selection and text.
        /// </summary>
        void SaveListUpdate(string value)
        {
            SaveList.BeginUpdate();
            SaveList.Items.Clear();

            string[] items = null;
            string   e     = Utility.SettingRead("Helmert", null, null);

            if(!Utility.StringEmpty(e))
            {
                items = e.Split('\0');
                SaveList.Items.AddRange(items);
            }

            if(value != null) SaveList.Text = value;
            else
            {
                SaveList.SelectedIndex = -1;
                SaveList.Text = "";
            }

            SaveList.EndUpdate();
        }
        /// <summary>
        /// Loads a stored set by name. The set is nine comma-separated texts in the order A1N, A1E,
        /// A2N, A2E, B1N, B1E, B2N, B2E, DZ, the same order Save_Click writes. Any other count is
        /// refused with a beep.
        /// </summary>
        void SaveListSelect(object sender, EventArgs e)
        {
            if(!CheckValidation()) return;

            string  name  = SaveList.SelectedItem.ToString();

            if(!Utility.StringEmpty(name))
            {
                string   data = Utility.SettingRead("Helmert", name, null);
                string[] items = null;
                bool     load  = !Utility.StringEmpty(data);

                if(load)
                {
                    items   = data.Split(',');
                    load    = items.Length == 9;
                }

                if(load)
                {
                    // A different name from the last loaded or saved one, or any field that
                    // differs from the stored text, marks the current values as changed, and the
                    // user is then asked before they are overwritten.
                    if(SaveList.Tag == null || !Utility.StringEqual(SaveList.Tag.ToString(), name)) changed = true;
                    else if(!Utility.StringEqual(A1N.Text, items[0])) changed = true;
                    else if(!Utility.StringEqual(A1E.Text, items[1])) changed = true;
                    else if(!Utility.StringEqual(A2N.Text, items[2])) changed = true;
                    else if(!Utility.StringEqual(A2E.Text, items[3])) changed = true;
                    else if(!Utility.StringEqual(B1N.Text, items[4])) changed = true;
                    else if(!Utility.StringEqual(B1E.Text, items[5])) changed = true;
                    else if(!Utility.StringEqual(B2N.Text, items[6])) changed = true;
                    else if(!Utility.StringEqual(B2E.Text, items[7])) changed = true;
                    else if(!Utility.StringEqual(DZ.Text,  items[8])) changed = true;
                    
                    if(changed)
                    {
                        load = MessageBox.Show(master, "Ylikirjoitetaanko nykyiset?", "Avaus", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                    }
                }

                if(load)
                {
                    A1N.Text = items[0];
                    A1E.Text = items[1];
                    A2N.Text = items[2];
                    A2E.Text = items[3];
                    B1N.Text = items[4];
                    B1E.Text = items[5];
                    B2N.Text = items[6];
                    B2E.Text = items[7];
                    DZ.Text  = items[8];

                    // Loaded texts become the accepted values, so Escape returns to them and no
                    // change is pending.
                    A1N.Tag = A1N.Text;
                    A1E.Tag = A1E.Text;
                    B1N.Tag = B1N.Text;
                    B1E.Tag = B1E.Text;
                    A2N.Tag = A2N.Text;
                    A2E.Tag = A2E.Text;
                    B2N.Tag = B2N.Text;
                    B2E.Tag = B2E.Text;
                    DZ.Tag  = DZ.Text;

                    SaveList.Tag = name;
                    changed      = false;

                    // A null sender validates the loaded texts and fills the double fields and the
                    // error display.
                    Value_Validating(null, new System.ComponentModel.CancelEventArgs());
                }
                else Utility.Beep();
            }

            Save.Enabled = changed && !Utility.StringEmpty(SaveList.Text);
        }
        /// <summary>
        /// Typing a name other than the last loaded or saved one marks changed, so Save can be
        /// enabled for the new name.
        /// </summary>
        void SaveList_TextUpdate(object sender, EventArgs e)
        {
            if(SaveList.Text == null ||
                SaveList.Tag == null ||
               !Utility.StringEqual(SaveList.Text, SaveList.Tag.ToString()))
                changed = true;

            // The sender is the combo box, which matches no field, so this call only refreshes the
            // double fields, the error and the button states.
            Value_Validating(sender, new System.ComponentModel.CancelEventArgs());
        }
        void Save_Click(object sender, EventArgs e)
        {
            if(!CheckValidation()) return;

            string name = SaveList.Text;

            if(!Utility.StringEmpty(name))
            {
                if(MessageBox.Show(master, "Tallenna nimellä " + name + "?", "Tallenna", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    VectorDraw.Professional.vdObjects.vdDocument doc = master.Document;
                    // Values are stored as the shown texts, not as numbers, in the nine-field
                    // order that SaveListSelect expects.
                    string data = A1N.Text + "," + A1E.Text + "," + A2N.Text + "," + A2E.Text + "," + B1N.Text + "," + B1E.Text + "," + B2N.Text + "," + B2E.Text + "," + DZ.Text;
                    Utility.SettingWrite("Helmert", name, data);
                    SaveList.Tag = name;
                    changed      = false;
                    // Reloading with the name keeps it shown in the combo after the list is
                    // rebuilt.
                    SaveListUpdate(name);
                }
                else SaveListUpdate(null);
            }
            else SaveListUpdate(null);
        }
        void Delete_Click(object sender, EventArgs e)
        {
            if(!CheckValidation()) return;

            // A typed name is used when nothing is selected in the list.
            string name = (SaveList.SelectedItem == null) ? SaveList.Text : SaveList.SelectedItem.ToString();

            if(!Utility.StringEmpty(name))
            {
                string data = Utility.SettingRead("Helmert", name, null);
                bool ok     = !Utility.StringEmpty(data);

                // The user is asked only when something is stored under the name, and the entry is
                // removed only when it also has the nine fields; every other outcome, a No answer
                // included, ends in the beep and message branch.
                if(ok) ok = MessageBox.Show(master, "Poistetaanko " + name + " ?", "Poisto", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

                if(ok)
                {
                    string[] items = data.Split(',');

                    ok = (items.Length == 9);
                }

                if(ok)
                {
                    // Writing null under the name, then reloading the list, takes it off the
                    // combo; changed is set because the shown values no longer match a stored set.
                    Utility.SettingWrite("Helmert", name, null);
                    SaveListUpdate(null);
                    changed = true;
                }
                else
                {
                    Utility.Beep();
                    MessageBox.Show(master, "Ei tallennettua Helmert-muunnosta.", "Poista", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            else MessageBox.Show(master, "Ei tallennettua Helmert-muunnosta.", "Poista", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        void Import_Click(object sender, EventArgs e)
        {
            var dialog = new OpenFileDialog();

            dialog.Filter      = "Asetustiedosto|*.ini";
            dialog.FilterIndex = 1;
            dialog.Title       = "Tuo";

            if(dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                master.Progress.Wait(true);

                int    count = 0;
                string data;
                char[] b = new char[2048];
                // With a null key, GetPrivateProfileString returns the key names of the section as
                // NUL-separated strings in the buffer, and l is the number of characters copied.
                int    l = NativeMethods.GetPrivateProfileString("Helmert", null, "", b, 2048u, dialog.FileName);
                data   = new string(b, 0, l);
                string[] items = null;

                if(!Utility.StringEmpty(data)) items = data.Split('\0');

                if(items != null)
                {
                    foreach(string item in items)
                    {
                        if(!Utility.StringEmpty(item))
                        {
                            b = new char[2048];
                            // Each key's value is read into a fresh buffer and written to the
                            // settings under the same name; count gives the number of entries
                            // copied.
                            l = NativeMethods.GetPrivateProfileString("Helmert", item, "", b, 2048u, dialog.FileName);
                            data = new string(b, 0, l);

                            Utility.SettingWrite("Helmert", item, data);

                            ++count;
                        }
                    }
                }

                MessageBox.Show(master, "Tuotu " + count.ToString() + " Helmert-tallennetta.", "Tuo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                
                master.Progress.Percent(0);
                master.Progress.Wait(false);
            }

            dialog.Dispose();
            // The list is reloaded even when the file dialog was cancelled.
            SaveListUpdate(null);
        }
        void Export_Click(object sender, EventArgs e)
        {
            var dialog = new SaveFileDialog();

            dialog.Filter      = "Asetustiedosto|*.ini";
            dialog.FilterIndex = 1;
            dialog.Title       = "Vie";

            if(dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                int    count = 0;
                string item;
                string data;

                master.Progress.Wait(true);

                // The stored names come back NUL-separated; each one's nine-field text is written
                // to the chosen .ini file under the Helmert section.
                data   = Utility.SettingRead("Helmert", null, null);

                if(!Utility.StringEmpty(data))
                {
                    string[] items = data.Split('\0');

                    foreach(string name in items)
                    {
                        if(!Utility.StringEmpty(name))
                        {
                            item = Utility.SettingRead("Helmert", name, null);

                            NativeMethods.WritePrivateProfileString("Helmert", name, item, dialog.FileName);

                            ++count;
                        }
                    }
                }

                bool save = true;

                master.Progress.Percent(0);

                if(save)
                {
                    MessageBox.Show(master, "Viety " + count.ToString() + " Helmert-tallennetta.", "Vie", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show(master, "Tiedostoa " + dialog.FileName + " ei voi tallentaa.", "Vie", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                master.Progress.Wait(false);
            }

            dialog.Dispose();
        }
        /// <summary>
        /// Sets all nine fields and their Tags to a formatted zero, then validates the whole form
        /// so the double fields, error and buttons follow.
        /// </summary>
        void Clear_Click(object sender, EventArgs e)
        {
            if(!CheckValidation()) return;

            VectorDraw.Professional.vdObjects.vdDocument doc = master.Document;

            A1N.Text = Utility.NumberFormat(master, 0.0, Utility.NumberUnit.m);
            A1E.Text = Utility.NumberFormat(master, 0.0, Utility.NumberUnit.m);
            B1N.Text = Utility.NumberFormat(master, 0.0, Utility.NumberUnit.m);
            B1E.Text = Utility.NumberFormat(master, 0.0, Utility.NumberUnit.m);
            A2N.Text = Utility.NumberFormat(master, 0.0, Utility.NumberUnit.m);
            A2E.Text = Utility.NumberFormat(master, 0.0, Utility.NumberUnit.m);
            B2N.Text = Utility.NumberFormat(master, 0.0, Utility.NumberUnit.m);
            B2E.Text = Utility.NumberFormat(master, 0.0, Utility.NumberUnit.m);

            A1N.Tag = A1N.Text;
            A1E.Tag = A1E.Text;
            B1N.Tag = B1N.Text;
            B1E.Tag = B1E.Text;
            A2N.Tag = A2N.Text;
            A2E.Tag = A2E.Text;
            B2N.Tag = B2N.Text;
            B2E.Tag = B2E.Text;

            DZ.Text = Utility.NumberFormat(master, 0.0, Utility.NumberUnit.m);
            DZ.Tag  = DZ.Text;

            Value_Validating(null, new System.ComponentModel.CancelEventArgs());
        }
        /// <summary>
        /// Swaps the source and target points, so the same set describes the opposite transform. DZ
        /// changes sign by toggling a leading minus: "1.500" becomes "-1.500" and "-1.500" becomes
        /// "1.500".
        /// </summary>
        void Revert_Click(object sender, EventArgs e)
        {
            if(!CheckValidation()) return;

            string t = "";

            t = A1N.Text; A1N.Text = B1N.Text; B1N.Text = t;
            t = A1E.Text; A1E.Text = B1E.Text; B1E.Text = t;
            t = A2N.Text; A2N.Text = B2N.Text; B2N.Text = t;
            t = A2E.Text; A2E.Text = B2E.Text; B2E.Text = t;

            t = DZ.Text;
            t = t.StartsWith("-") ? t.Substring(1) : "-" + t;

            // The swapped texts become the accepted values, so Escape does not undo the swap.
            A1N.Tag = A1N.Text;
            A1E.Tag = A1E.Text;
            B1N.Tag = B1N.Text;
            B1E.Tag = B1E.Text;
            A2N.Tag = A2N.Text;
            A2E.Tag = A2E.Text;
            B2N.Tag = B2N.Text;
            B2E.Tag = B2E.Text;

            DZ.Text = t;
            DZ.Tag  = DZ.Text;

            // Validation with a null sender refreshes the double fields that Execute reads.
            Value_Validating(null, new System.ComponentModel.CancelEventArgs());
        }
        /// <summary>
        /// OK closes only when the focused field is valid; Execute uses the double fields that
        /// validation last filled.
        /// </summary>
        void OKButton_Click(object sender, EventArgs e)
        {
            if(!CheckValidation()) return;

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
