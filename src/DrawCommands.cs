/*
 * Implements the drawing and editing commands of a CAD document held by the master form. Each
 * public method runs as a named action: it prompts through the document's action utility or calls
 * a built-in command action, and most wrap their changes in an undo group with Utility.UndoBegin
 * and Utility.UndoEnd. MenuUpdate recomputes which menu items are enabled and checked from the
 * idle flag, the current selection and the actions running. Insert commands share InsertBegin and
 * InsertEnd, which pass the undo group number through a field. Most modify commands work on
 * Master.Selection and clear it when they finish.
 */
using DevComponents.DotNetBar;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VectorDraw.Actions;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Serialize;

namespace mm
{
    /// <summary>
    /// Piirtoon liittyvät ohjelman komennot
    /// </summary>
    class DrawCommands : Commands
    {
        /// <summary>
        /// Figure most recently reported by the AfterAddItem event, stored only while InsertImage
        /// has InsertImage_AfterAddItem attached; InsertImage reads it right after the image
        /// command returns.
        /// </summary>
        vdFigure lastentity;
        /// <summary>
        /// Holds a value only after InsertBegin(true); the matching InsertEnd(true, ...) must run
        /// before another grouped insert begins, because a second InsertBegin(true) overwrites it.
        /// </summary>
        int insertundo; // the undo group that InsertBegin opens for InsertEnd
        /// <summary>
        /// Konstruktori, joka alustaa ohjelman muuttujat
        /// </summary>
        /// <param name="master">Niin kutsuttu MasterForm-ikkuna</param>
        public DrawCommands(MasterForm master) : base(master)
        {
            // These three commands are registered with Master as non-repeat actions; no other
            // command in this class is registered here.
            Master.AddNonRepeatAction("InsertImage");
            Master.AddNonRepeatAction("InsertBlock");
            Master.AddNonRepeatAction("ModifyScaleImage");
        }
        /// <summary>
        /// Päälle/Pois-tilojen päivitys
        /// </summary>
        public override void MenuUpdate()
        {
            vdDocument document = Master.Document;
            vdSelection selection = Master.Selection;
            bool idle = Master.Idle;
            // enable is true when anything is selected; rw adds the idle condition and gates the
            // modify commands that need a selection to act on.
            bool enable = selection.Count != 0;
            bool rw = idle && enable;
            // Shape tests on the selection; each one needs an exact count, so selecting three
            // curves makes both curve predicates false.
            bool selection_single_curve = selection.Count == 1 && selection[0] is vdCurve;
            bool selection_dual_curve = selection.Count == 2 && selection[0] is vdCurve && selection[1] is vdCurve;
            bool selection_single_polyline = selection.Count == 1 && selection[0] is vdPolyline;
            bool selection_single_line = selection.Count == 1 && selection[0] is vdLine;
            // Lists the same four types that ModifyAsPolyline accepts, so the menu item and the
            // command agree on what can be converted.
            bool selection_entity_line = selection.Count == 1 && (selection[0] is vdLine || selection[0] is vdRect || selection[0] is vdCircle || selection[0] is vdArc);
            // Piste
            bool insert_point = Master.Action("InsertPoint");
            Utility.MenuEnable(Master.InsertPoint, idle || insert_point);
            Utility.MenuCheck(Master.InsertPoint, insert_point);
            // Suora
            bool insert_line = Master.Action("InsertLine");
            Utility.MenuEnable(Master.InsertLine, idle || insert_line);
            Utility.MenuCheck(Master.InsertLine, insert_line);
            // Murtoviiva
            bool insert_poly = Master.Action("InsertPoly") || Master.Action("InsertRect");
            Utility.MenuEnable(Master.InsertPoly, idle || insert_poly);
            Utility.MenuCheck(Master.InsertPoly, insert_poly, true);
            // Hiding the split arrow while a group action runs means the button acts as a plain
            // button until the action ends.
            Master.InsertPoly.SplitButton = !insert_poly;
            // Suorakulmio
            bool insert_rect = Master.Action("InsertRect");
            Utility.MenuEnable(Master.InsertRect, idle || insert_rect);
            Utility.MenuCheck(Master.InsertRect, insert_rect);
            // Täyttö
            bool insert_fill = Master.Action("InsertFill");
            // Fill needs an idle program with exactly one curve selected, or must already be
            // running; the running case keeps the item enabled for the duration of the action.
            Utility.MenuEnable(Master.InsertFill, (idle && selection_single_curve) || insert_fill);
            Utility.MenuCheck(Master.InsertFill, insert_fill);
            // Ikuinen viiva tai puolisuora
            bool insert_xline = Master.Action("InsertXLine") || Master.Action("InsertXRay");
            // Same parent and child pattern as the polyline group: XLine stays active while either
            // the infinite-line or the ray action runs.
            Utility.MenuEnable(Master.InsertXLine, idle || insert_xline);
            Utility.MenuCheck(Master.InsertXLine, insert_xline, true);
            Master.InsertXLine.SplitButton = !insert_xline;
            // Puolisuora
            bool insert_xray = Master.Action("InsertXRay");
            Utility.MenuEnable(Master.InsertXRay, idle || insert_xray);
            Utility.MenuCheck(Master.InsertXRay, insert_xray);
            // Ympyrä
            bool insert_circle = Master.Action("InsertCircleCR") || Master.Action("InsertCircle2P") || Master.Action("InsertCircle3P");
            Utility.MenuEnable(Master.InsertCircleCR, idle || insert_circle);
            Utility.MenuCheck(Master.InsertCircleCR, insert_circle, true);
            Master.InsertCircleCR.SplitButton = !insert_circle;
            // Kahden pisteen ympyrä
            bool insert_circle2p = Master.Action("InsertCircle2P");
            Utility.MenuEnable(Master.InsertCircle2P, idle || insert_circle2p);
            Utility.MenuCheck(Master.InsertCircle2P, insert_circle2p);
            // Kolmen pisteen ympyrä
            bool insert_circle3p = Master.Action("InsertCircle3P");
            Utility.MenuEnable(Master.InsertCircle3P, idle || insert_circle3p);
            Utility.MenuCheck(Master.InsertCircle3P, insert_circle3p);
            // Kaari tai ellipsi
            bool insert_arc = Master.Action("InsertArcCE") || Master.Action("InsertArc3P") || Master.Action("InsertEllipse");
            Utility.MenuEnable(Master.InsertArcCE, idle || insert_arc);
            Utility.MenuCheck(Master.InsertArcCE, insert_arc, true);
            Master.InsertArcCE.SplitButton = !insert_arc;
            // Kolmen pisteen kaari
            bool insert_arc3p = Master.Action("InsertArc3P");
            Utility.MenuEnable(Master.InsertArc3P, idle || insert_arc3p);
            Utility.MenuCheck(Master.InsertArc3P, insert_arc3p);
            // Ellipsi
            bool insert_ellipse = Master.Action("InsertEllipse");
            Utility.MenuEnable(Master.InsertEllipse, idle || insert_ellipse);
            Utility.MenuCheck(Master.InsertEllipse, insert_ellipse);
            // Kuva
            bool insert_image = Master.Action("InsertImage");
            Utility.MenuEnable(Master.InsertImage, idle || insert_image);
            Utility.MenuCheck(Master.InsertImage, insert_image);
            // Lohko
            bool insert_block = Master.Action("InsertBlock");
            // Unlike the other insert items, InsertBlock has no running-action term, so it is
            // enabled only while the program is idle.
            Utility.MenuEnable(Master.InsertBlock, idle);
            Utility.MenuCheck(Master.InsertBlock, insert_block);
            // Siirto
            bool modify_move = Master.Action("ModifyMove") || Master.Action("ModifyMoveMirror");
            // A selection is required unless a move or move-mirror action is already under way.
            Utility.MenuEnable(Master.ModifyMove, rw || modify_move);
            Utility.MenuCheck(Master.ModifyMove, modify_move, true);
            // Siirto ja kopiointi symmetrialla
            bool modify_mirror = Master.Action("ModifyMoveMirror");
            Utility.MenuEnable(Master.ModifyMoveMirror, rw || modify_mirror);
            Utility.MenuCheck(Master.ModifyMoveMirror, modify_mirror);
            // Kopiointi
            bool modify_copy = Master.Action("ModifyCopy") || Master.Action("ModifyCopyMirror");
            Utility.MenuEnable(Master.ModifyCopy, rw || modify_copy);
            Utility.MenuCheck(Master.ModifyCopy, modify_copy, true);
            // Kopiointi symmetrialla
            bool modify_mirror2 = Master.Action("ModifyCopyMirror");
            Utility.MenuEnable(Master.ModifyCopyMirror, rw || modify_mirror2);
            Utility.MenuCheck(Master.ModifyCopyMirror, modify_mirror2);
            // Poisto
            Utility.MenuEnable(Master.ModifyErase, rw);
            // Kierto
            bool modify_rotate = Master.Action("ModifyRotate");
            Utility.MenuEnable(Master.ModifyRotate, rw || modify_rotate);
            Utility.MenuCheck(Master.ModifyRotate, modify_rotate);
            // Skaalaus
            bool modify_scale = Master.Action("ModifyScale");
            Utility.MenuEnable(Master.ModifyScale, rw || modify_scale);
            Utility.MenuCheck(Master.ModifyScale, modify_scale);
            // Purku
            Utility.MenuEnable(Master.ModifyExplode, idle && enable);
            // Katkominen, katkaisu ja jako
            bool modify_break = Master.Action("ModifyMeasure") || Master.Action("ModifyDivide") || Master.Action("ModifyBreak");
            // The break group is enabled by any single curve, but its measure and divide children
            // below need a single polyline or line specifically.
            Utility.MenuEnable(Master.ModifyBreak, (idle && selection_single_curve) || modify_break);
            Utility.MenuCheck(Master.ModifyBreak, modify_break, true);
            Master.ModifyBreak.SplitButton = !modify_break;
            // Katkaisu
            bool modify_measure = Master.Action("ModifyMeasure");
            // ModifySlice itself accepts any curve but only cuts polylines and lines, which is the
            // set this condition enables.
            Utility.MenuEnable(Master.ModifyMeasure, (idle && (selection_single_polyline || selection_single_line)) || modify_measure);
            Utility.MenuCheck(Master.ModifyMeasure, modify_measure);
            // Jako
            bool modify_divide = Master.Action("ModifyDivide");
            Utility.MenuEnable(Master.ModifyDivide, (idle && (selection_single_polyline || selection_single_line)) || modify_divide);
            Utility.MenuCheck(Master.ModifyDivide, modify_divide);
            // Käännä murtoviiva
            Utility.MenuEnable(Master.ModifyReverse, selection_single_polyline);
            // Muuta murtoviivaksi
            Utility.MenuEnable(Master.ModifyAsPolyline, selection_entity_line);
            // Pidennä murtoviivaa
            bool modify_extenddistance = Master.Action("ModifyExtendDistance");
            // Enabled for a single polyline regardless of idle; the check mark reflects whether
            // ModifyExtendDistance is the running action.
            Utility.MenuEnable(Master.ModifyExtendDistance, selection_single_polyline);
            Utility.MenuCheck(Master.ModifyExtendDistance, modify_extenddistance);
            // Liitä murtoviivaksi tai pyöristä nurkka
            bool modify_fillet = Master.Action("ModifyJoin") || Master.Action("ModifyFillet");
            // Join accepts any non-empty selection and filters the figures itself; the fillet
            // child needs exactly two curves.
            Utility.MenuEnable(Master.ModifyJoin, rw || modify_fillet);
            Utility.MenuCheck(Master.ModifyJoin, modify_fillet, true);
            Master.ModifyJoin.SplitButton = !modify_fillet;
            // Pyöristä nurkka murtoviivaksi
            bool modify_fillet2 = Master.Action("ModifyFillet");
            Utility.MenuEnable(Master.ModifyFillet, (idle && selection_dual_curve) || modify_fillet2);
            Utility.MenuCheck(Master.ModifyFillet, modify_fillet2);
            // Rajaaminen
            bool modify_trim = Master.Action("ModifyTrim");
            Utility.MenuEnable(Master.ModifyTrim, rw || modify_trim);
            Utility.MenuCheck(Master.ModifyTrim, modify_trim);
            // Jatkaminen
            bool modify_extend2 = Master.Action("ModifyExtend");
            Utility.MenuEnable(Master.ModifyExtend, rw || modify_extend2);
            Utility.MenuCheck(Master.ModifyExtend, modify_extend2);
            // Eri siirtymä
            bool modify_offset = Master.Action("ModifyOffset");
            Utility.MenuEnable(Master.ModifyOffset, (idle && selection_single_curve) || modify_offset);
            Utility.MenuCheck(Master.ModifyOffset, modify_offset);
            // Piirtojärjestys
            Utility.MenuEnable(Master.ModifyFront, idle && enable);
            Utility.MenuEnable(Master.ModifyBack, idle && enable);
            // Kuvan skaalaus
            bool isimagefiglet = false;
            foreach (vdFigure item in selection) if (item is vdImage) { isimagefiglet = true; break; }
            Utility.MenuEnable(Master.ModifyScaleImage, idle && isimagefiglet);
        }
        /// <summary>
        /// Lisäysprosessin aloitus
        /// </summary>
        /// <param name="undogroup"></param>
        void InsertBegin(bool undogroup)
        {
            // Clears the selection first, so every insert starts with nothing selected.
            Utility.SelectNone(Master.Selection);
            vdDocument document = Master.Document;
            // The group number is kept in insertundo because InsertEnd closes the group in a
            // separate call.
            if (undogroup) insertundo = Utility.UndoBegin(document);
            // Runs on every insert, grouped or not, before the drawing command starts.
            Utility.LayerEnable(document.ActiveLayer);
        }
        /// <summary>
        /// Lisäysprosessin loppu
        /// </summary>
        /// <param name="undogroup"></param>
        /// <param name="cancel"></param>
        void InsertEnd(bool undogroup, bool cancel)
        {
            // There are three outcomes. A grouped insert closes its group with the cancel flag. An
            // ungrouped cancelled insert undoes a single step through CommandAction. An ungrouped
            // insert that was not cancelled does nothing further.
            vdDocument document = Master.Document;
            // A cancelled group is undone only when it holds a change, so the step before it stays.
            if (undogroup) Utility.UndoEnd(document, cancel, insertundo);
            else if (cancel) // Peruuta toiminto
                document.CommandAction.Undo(null);
        }
        /// <summary>
        /// Piirrä piste
        /// </summary>
        public void InsertPoint()
        {
            // Ungrouped: each point placed by CmdPoint is its own undo step.
            InsertBegin(false);
            while (Master.Document.CommandAction.CmdPoint());
            InsertEnd(false, false);
        }
        /// <summary>
        /// Piirrä suora
        /// </summary>
        public void InsertLine()
        {
            InsertBegin(false);
            Master.Document.CommandAction.CmdLine();
            InsertEnd(false, false);
        }
        /// <summary>
        /// Piirrä murtoviiva
        /// </summary>
        public void InsertPoly()
        {
            // If the rectangle child is paused, starting the polyline cancels the running action
            // and returns without drawing anything.
            if (Master.ActionPaused("InsertRect")) { Master.CancelAction(); return; } // Poistu aliohjelmasta
            InsertBegin(false);
            Master.Document.CommandAction.CmdPolyLine();
            // Resets the undo keyword registered with Master; InsertPolyLevels sets it to "P"
            // while it prompts.
            Master.SetUndoCommand(null);
            InsertEnd(false, false);
        }
        /// <summary>
        /// Piirrä murtoviiva, jonka jokaiselle pisteelle annetaan korko
        /// </summary>
        public void InsertPolyLevels()
        {
            // Hieman erilainen versio murtoviivan piirtokomennosta
            // Järjestelmän piirtokomento ei osannut asettaa murtoviiva jokaiselle pisteelle yksilöllisiä zetakoordinaatteja.
            vdDocument document = Master.Document;
            // Builds the polyline by hand in its own undo group instead of using InsertBegin. The
            // entity is added to the layout at once and grows as points are picked, so the partial
            // line stays visible. If it ends with fewer than two vertices, it is flagged deleted
            // and the group is cancelled.
            Utility.SelectNone(Master.Selection);
            int undo = Utility.UndoBegin(document);
            gPoint lastpoint, point;
            // Holds world coordinates; the whole list is reassigned to line.VertexList after every
            // change.
            Vertexes points = new Vertexes();
            vdPolyline line = new vdPolyline(document);
            line.Layer = document.ActiveLayer;
            document.ActiveLayOut.Entities.AddItem(line);
            bool done = false;
            bool ok;
            // Each pass asks for one vertex. ok turns false when a keyword removed a vertex
            // instead of adding one, and done ends the loop on Close, Cancel or a non-point
            // result.
            while (!done)
            {
                ok = true;
                // With no vertices yet, the start point is asked for. This also happens after
                // Peruuta removes the only vertex, so the user picks a new start point.
                if (points.Count == 0)
                {
                    document.Prompt("Murtoviivan aloituspiste:");
                    // Only a Cancel status stops drawing here; any other status goes on to add the
                    // returned point.
                    done = (document.ActionUtility.getUserPoint(out point) == StatusCode.Cancel);
                    document.Prompt(null);
                }
                else
                {
                    // The last vertex is stored in world coordinates; it is converted to user
                    // coordinates because getUserRefPoint takes its rubber-band base in user
                    // space.
                    lastpoint = document.World2UserMatrix.Transform(points[points.Count - 1]);
                    document.Prompt("Murtoviivan taitepiste tai Sulje tai Peruuta:");
                    // The second entry lists Peruuta with the aliases P and p; the switch below
                    // compares the returned text only with "Sulje" and "Peruuta".
                    document.ActionUtility.SetAcceptedStringValues(new string[] { "Sulje", "Peruuta;P;p" });
                    Master.SetUndoCommand("P");
                    // The rubber band is drawn in the active layer's pen colour during this one
                    // pick, and the old colour is restored straight after, whatever the pick
                    // returned.
                    System.Drawing.Color color = document.GlobalRenderProperties.RubberBandColor;
                    document.GlobalRenderProperties.RubberBandColor = document.ActiveLayer.PenColor.SystemColor; // asetetaan kumiviivaväri samaksi kuin muodostettavalla figurilla
                    object obj = document.ActionUtility.getUserRefPoint(lastpoint);
                    document.GlobalRenderProperties.RubberBandColor = color;
                    document.Prompt(null);
                    point = null;
                    // The pick returns either a point, a keyword string, or something else; only
                    // the last case ends the loop.
                    gPoint gpoint = obj as gPoint;
                    if (gpoint != null)
                        point = gpoint; // suora asetus ei menisi läpi
                    else
                    {
                        string text = obj as string;
                        if (text != null)
                        {
                            switch (text)
                            {
                                // Closing adds no vertex. If only one point exists, the polyline
                                // still has one vertex and is deleted at the end.
                                case "Sulje": // Sulje murtoviiva
                                    line.Flag = VdConstPlineFlag.PlFlagCLOSE;
                                    line.Update();
                                    line.Invalidate();
                                    done = true;
                                    break;
                                // Removes the newest vertex and sets ok to false, so the next pass
                                // asks for a point again; with one point left, removal empties the
                                // list and the next pass asks for a start point.
                                case "Peruuta": // Peruuta murtoviivan edellinen taitepiste
                                    points.RemoveAt(points.Count - 1);
                                    line.VertexList = points;
                                    line.Update();
                                    line.Invalidate();
                                    ok = false;
                                    break;
                            }
                        }
                        else
                        {
                            // Any non-point, non-string result, such as a cancelled pick, finishes
                            // the polyline with the vertices gathered so far.
                            done = true;
                        }
                    }
                }
                // A new vertex is transformed from user to world coordinates and a copy is stored,
                // so later edits to its z do not touch the picked point.
                if (ok && !done)
                {
                    gPoint worldpoint = document.User2WorldMatrix.Transform(point);
                    points.Add(new gPoint(worldpoint));
                    line.VertexList = points;
                    line.Update();
                    line.Invalidate();
                    // The elevation prompt shows the vertex's current world z and passes it as the
                    // default value. For example, a point at z 0 shows that value; typing 12.5
                    // sets this vertex's z to 12.5, and any status other than TRUE leaves z as
                    // picked.
                    double z = worldpoint.z;
                    document.Prompt("Pisteen korko (" + Utility.NumberFormat(Master, z, Utility.NumberUnit.Neutral) + ")");
                    document.ActionUtility.SetAcceptedStringValues(null, z);
                    StatusCode code = document.ActionUtility.getUserDouble(out z);
                    document.Prompt(null);
                    if (code == StatusCode.TRUE)
                    {
                        points[points.Count - 1].z = z;
                        line.VertexList = points;
                        line.Update();
                        line.Invalidate();
                    }
                }
            }
            // At least two vertices are needed for a visible line. Cancelling right after the
            // start point leaves one vertex, so the line is flagged deleted and UndoEnd receives
            // cancel = true.
            ok = line.VertexList.Count > 1;
            if (!ok)
                line.Deleted = true;
            Utility.UndoEnd(document, !ok, undo);
        }
        /// <summary>
        /// Piirrä suorakulmio
        /// </summary>
        public void InsertRect()
        {
            InsertBegin(false);
            Master.Document.CommandAction.CmdRect();
            InsertEnd(false, false);
        }
        /// <summary>
        /// Piirrä hatch-alue
        /// </summary>
        public void InsertFill()
        {
            // Only the first selected figure is used. If it is not a curve, the method returns
            // before any undo group is opened.
            vdSelection Sel = Master.Selection;
            if (Sel.Count > 0)
            {
                // The boundary is a clone of the selected curve, so the original figure stays
                // unchanged and separate from the hatch.
                vdCurves poly = new vdCurves();
                if (Sel[0] is vdCurve)
                    poly.AddItem(((vdCurve)Sel[0]).Clone(Master.Document) as vdCurve);
                else return;
                // Grouped, so creating the hatch and setting its properties undo as one step.
                InsertBegin(true);
                vdPolyhatch hatch = new vdPolyhatch();
                // The hatch is tied to the document and given its defaults before it is added to
                // the layout.
                hatch.SetUnRegisterDocument(Master.Document);
                hatch.setDocumentDefaults();
                Master.Document.ActiveLayOut.Entities.AddItem(hatch);
                hatch.PolyCurves.AddItem(poly);
                // Undo recording is switched off while the property object is replaced and set;
                // the PushEnable/PopEnable pair must stay balanced.
                Master.Document.UndoHistory.PushEnable(false);
                hatch.HatchProperties = new vdHatchProperties();
                // Starts from the document's active hatch settings, then forces a solid fill with
                // no drawn boundary.
                hatch.HatchProperties.CopyFrom(Master.Document.ActiveHatchProperties);
                hatch.HatchProperties.FillMode = VdConstFill.VdFillModeSolid;
                hatch.HatchProperties.DrawBoundary = false;
                Master.Document.UndoHistory.PopEnable();
                hatch.Update();
                hatch.Invalidate();
                InsertEnd(true, false);
            }
        }
        /// <summary>
        /// Piirrä ikuinen viiva
        /// </summary>
        public void InsertXLine()
        {
            // A paused ray child cancels the running action instead of starting a new infinite
            // line.
            if (Master.ActionPaused("InsertXRay")) { Master.CancelAction(); return; } // Poistu aliohjelmasta
            InsertBegin(false);
            Master.Document.CommandAction.CmdXLine();
            InsertEnd(false, false);
        }
        /// <summary>
        /// Piirrä puolisuora
        /// </summary>
        public void InsertXRay()
        {
            InsertBegin(false);
            bool ok = Master.Document.CommandAction.CmdRay();
            InsertEnd(false, false);
        }
        /// <summary>
        /// Piirrä ympyrä
        /// </summary>
        public void InsertCircleCR()
        {
            // Either paused circle child cancels the running action and returns.
            if (Master.ActionPaused("InsertCircle2P") || Master.ActionPaused("InsertCircle3P")) { Master.CancelAction(); return; } // Poistu aliohjelmasta
            InsertBegin(false);
            Master.Document.CommandAction.CmdCircle();
            InsertEnd(false, false);
        }
        /// <summary>
        /// Piirrä kehäpisteympyrä
        /// </summary>
        public void InsertCircle2P()
        {
            InsertBegin(false);
            Master.Document.CommandAction.CmdCircle("2P");
            InsertEnd(false, false);
        }
        /// <summary>
        /// Piirrä kolmen pisteen ympyrä
        /// </summary>
        public void InsertCircle3P()
        {
            InsertBegin(false);
            Master.Document.CommandAction.CmdCircle("3P");
            InsertEnd(false, false);
        }
        /// <summary>
        /// Piirrä kaari
        /// </summary>
        public void InsertArcCE()
        {
            // A paused three-point arc or ellipse cancels the running action instead of starting a
            // centre arc.
            if (Master.ActionPaused("InsertArc3P") || Master.ActionPaused("InsertEllipse")) { Master.CancelAction(); return; } // Poistu aliohjelmasta
            InsertBegin(false);
            Master.Document.CommandAction.CmdArc();
            InsertEnd(false, false);
        }
        /// <summary>
        /// Piirrä kolmen pisteen kaari
        /// </summary>
        public void InsertArc3P()
        {
            InsertBegin(false);
            Master.Document.CommandAction.CmdArc("3P");
            InsertEnd(false, false);
        }
        /// <summary>
        /// Piirrä ellipsi
        /// </summary>
        public void InsertEllipse()
        {
            InsertBegin(false);
            Master.Document.CommandAction.CmdEllipse();
            InsertEnd(false, false);
        }
        /// <summary>
        /// Stores the item reported by AfterAddItem; it becomes null if the item is not a vdFigure.
        /// </summary>
        void InsertImage_AfterAddItem(object obj)
        {
            lastentity = obj as vdFigure;
        }
        /// <summary>
        /// Liitä kuva
        /// </summary>
        public void InsertImage()
        {
            // Grouped, so the image and its scaling undo together, and a cancel removes both.
            InsertBegin(true);
            vdDocument document = Master.Document;
            #region Katso DrawCommands::InsertImage_AfterAddItem
            // The handler is attached only for the duration of CmdImage, so lastentity is the
            // figure that command added. Detaching with a new delegate instance works because
            // delegates with the same target and method compare equal.
            Master.CAD.AfterAddItem += new VectorDraw.Professional.Control.AfterAddItemEventHandler(InsertImage_AfterAddItem);
            bool ok = document.CommandAction.CmdImage("");
            Master.CAD.AfterAddItem -= new VectorDraw.Professional.Control.AfterAddItemEventHandler(InsertImage_AfterAddItem);
            #endregion
            // The new image is scaled about its insertion point through a temporary selection with
            // events frozen, so Master.Selection is not used; CmdScale runs between
            // Utility.BeginWCS and Utility.UpdateUCS.
            if (ok) // Katso myös MainForm::CAD_AfterAddItem
            {
                vdImage image = lastentity as vdImage;
                vdSelection sell = new vdSelection();
                sell.FreezeEvents = true;
                sell.AddItem(image);
                Utility.BeginWCS(Master);
                ok = document.CommandAction.CmdScale(sell, image.InsertionPoint); // Jos skaalaus peruutetaan niin kuvaa ei luoda
                Utility.UpdateUCS(Master);
                // Empties the temporary selection once scaling is done.
                sell.RemoveAll();
            }
            // cancel is true when either the image command or the scale returned false, and it is
            // passed to UndoEnd for the group opened in InsertBegin.
            InsertEnd(true, !ok);
        }
        /// <summary>
        /// Liitä lohko
        /// </summary>
        public void InsertBlock()
        {
            // Ungrouped; BlockDialog.Execute does the block insertion.
            InsertBegin(false);
            BlockDialog.Execute(Master, false);
            InsertEnd(false, false);
        }
        /// <summary>
        /// Rajaa pistepilvet käyttäjän osoittamalla suorakulmiolla
        /// </summary>
        public void ModifyTrimArea()
        {
            // Asks for two corners of a rectangle in view space and trims point clouds to it
            // inside one undo group, then regenerates the whole drawing.
            vdDocument document = Master.Document;
            Utility.SelectNone(Master.Selection);
            document.Prompt("Ensimmäinen nurkka");
            object obj = document.ActionUtility.getUserPoint();
            document.Prompt(null);
            if (obj != null)
            {
                gPoint first = obj as gPoint;
                if (first != null)
                {
                    // When the view is not a UCS view, the picked point is converted from world to
                    // view coordinates because getUserRectViewCS takes its first corner in view
                    // space.
                    if (!Master.UCSView) first = document.World2ViewMatrix.Transform(first);
                    document.Prompt("Toinen nurkka");
                    Box box;
                    StatusCode code = document.ActionUtility.getUserRectViewCS(first, out box);
                    document.Prompt(null);
                    // Only a Done status trims; any other result leaves the document untouched.
                    if (code == StatusCode.Done)
                    {
                        // Flattening z to zero makes the rectangle purely 2D in view space before
                        // TrimArea converts its corners to world space.
                        box.Min.z = 0.0;
                        box.Max.z = 0.0;
                        int undo = Utility.UndoBegin(document);
                        TrimArea(box);
                        Utility.UndoEnd(document, false, undo);
                        document.Update();
                        document.Invalidate();
                        Master.Document.CommandAction.RegenAll();
                    }

                }
            }
        }
        /// <summary>
        /// Leikkaa pistepilvi
        /// </summary>
        /// <param name="areabox_v"></param>
        void TrimArea(Box areabox_v)
        {
            // areabox_v on näkymäkoordinaateissa
            vdDocument document = Master.Document;
            // The corners are taken in the order Min, UpperLeft, Max, LowerRight, which walks the
            // rectangle perimeter. Each CutByPlane call gets one corner and the edge vector to the
            // next corner, so the four calls cover the four sides.
            gPoint minV = document.View2WorldMatrix.Transform(areabox_v.Min);
            gPoint minW = document.View2WorldMatrix.Transform(areabox_v.UpperLeft);
            gPoint maxV = document.View2WorldMatrix.Transform(areabox_v.Max);
            gPoint maxW = document.View2WorldMatrix.Transform(areabox_v.LowerRight);
            // Reunatasojen leikkaustiedot
            List<Tuple<vdPointCloud, gPoints, Int32Array>> infoList = new List<Tuple<vdPointCloud, gPoints, Int32Array>>();
            Master.Progress.Wait(true);
            // Results from all four cuts accumulate in infoList, which is passed by ref, and are
            // applied together afterwards.
            ModelCommands.CutByPlane(document, minV, new Vector(minV, minW), true, ref infoList);
            // Progress steps by 20 after each side; the wait state is turned off only after the
            // replacement.
            Master.Progress.Percent(20);
            ModelCommands.CutByPlane(document, minW, new Vector(minW, maxV), true, ref infoList);
            Master.Progress.Percent(40);
            ModelCommands.CutByPlane(document, maxV, new Vector(maxV, maxW), true, ref infoList);
            Master.Progress.Percent(60);
            ModelCommands.CutByPlane(document, maxW, new Vector(maxW, minV), true, ref infoList);
            Master.Progress.Percent(80);
            // Korvaa pistepilvet
            if (infoList.Count > 0) ModelCommands.ReplaceModifiedPointClouds(document, infoList);
            Master.Progress.Wait(false);
        }
        /// <summary>
        /// Siirrä kappaletta
        /// </summary>
        public void ModifyMove()
        {
            // A paused move-mirror child cancels the running action instead of starting a move.
            if (Master.ActionPaused("ModifyMoveMirror")) { Master.CancelAction(); return; } // Poistu aliohjelmasta
            vdSelection Sel = Master.Selection;
            Master.Document.CommandAction.CmdMove(Sel);
            Utility.SelectNone(Sel);
        }
        /// <summary>
        /// Siirrä kappaletta symmetrialla
        /// </summary>
        public void ModifyMoveMirror()
        {
            vdSelection Sel = Master.Selection;
            // The last argument is "NO" here and "YES" in ModifyCopyMirror; this is the only
            // difference between the two mirror commands.
            Master.Document.CommandAction.CmdMirror(Sel, null, null, "NO");
            Utility.SelectNone(Sel);
        }
        /// <summary>
        /// Kopioi kappaletta
        /// </summary>
        public void ModifyCopy()
        {
            // A paused copy-mirror child cancels the running action instead of starting a copy.
            if (Master.ActionPaused("ModifyCopyMirror")) { Master.CancelAction(); return; } // Poistu aliohjelmasta
            vdSelection Sel = Master.Selection;
            if (Sel.Count > 0)
            {
                Master.Document.Prompt("Lähtöpiste");
                gPoint userpoint = null;
                // The base point is asked for once. If the prompt is cancelled, userpoint stays
                // null and is still passed to CmdCopy.
                Master.Document.ActionUtility.getUserPoint(out userpoint);
                Master.Document.Prompt(null);
                while (Master.Document.CommandAction.CmdCopy(Sel, userpoint));
                Utility.SelectNone(Sel);
            }
        }
        /// <summary>
        /// Kopioi kappaletta symmetrialla
        /// </summary>
        public void ModifyCopyMirror()
        {
            vdSelection Sel = Master.Selection;
            Master.Document.CommandAction.CmdMirror(Sel, null, null, "YES");
            Utility.SelectNone(Sel);
        }
        /// <summary>
        /// Poista kappaletta
        /// </summary>
        public void ModifyErase()
        {
            vdSelection Sel = Master.Selection;
            // The confirmation shows the selection count. Answering No keeps the selection.
            if (MessageBox.Show(Master, "Poistetaanko " + Sel.Count.ToString() + " kappale(tta)?\t", "Poista", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) // Kysytään luvat poistamiselle
            {
                Master.Document.CommandAction.CmdErase(Sel);
                Utility.SelectNone(Sel);
            }
            // Runs whether or not anything was erased.
            Master.SelectionChanged();
        }
        /// <summary>
        /// Kierrä kappaletta
        /// </summary>
        public void ModifyRotate()
        {
            vdSelection Sel = Master.Selection;
            Master.Document.CommandAction.CmdRotate(Sel);
            Utility.SelectNone(Sel);
        }
        /// <summary>
        /// Skaalaa kappaletta
        /// </summary>
        public void ModifyScale()
        {
            // The base point is taken in user coordinates and the factor is measured as a distance
            // from that base; both prompts must succeed for anything to change.
            vdSelection Sel = Master.Selection;
            if (Sel.Count > 0)
            {
                vdDocument document = Master.Document;
                document.Prompt("Lähtöpiste");
                object obj = document.ActionUtility.getUserPoint();
                document.Prompt(null);
                if (obj is gPoint)
                {
                    document.Prompt("Skaalauskerroin");
                    gPoint base_point = (gPoint)obj;
                    object obj2 = document.ActionUtility.getUserDist(base_point);
                    document.Prompt(null);
                    if (obj2 is double)
                    {
                        double scale = (double)obj2;
                        // The base point is converted to world coordinates because Transformby
                        // works on the entities' world geometry.
                        base_point = document.User2WorldMatrix.Transform(base_point);
                        // The matrix is built as translate by minus base, uniform scale, translate
                        // back, so the base point stays fixed. For example, with base (10,0,0) and
                        // factor 2, the point (12,0,0) goes to (2,0,0), then (4,0,0), then
                        // (14,0,0).
                        Matrix matrix = new Matrix();
                        matrix.TranslateMatrix(-base_point.x, -base_point.y, -base_point.z);
                        matrix.ScaleMatrix(scale, scale, scale);
                        matrix.TranslateMatrix(base_point.x, base_point.y, base_point.z);
                        int undo = Utility.UndoBegin(document);
                        Sel.Invalidate();
                        // The count is cached once; each entity is transformed in place and
                        // progress is reported per item, then reset to zero.
                        for (int counter = Sel.Count, k = 0; k < counter; k++)
                        {
                            Master.Progress.Percent(Utility.Percent(k, counter));
                            Sel[k].Transformby(matrix);
                        }
                        Master.Progress.Percent(0);
                        Sel.Invalidate();
                        Utility.UndoEnd(document, false, undo);
                    }
                }
                // The selection is cleared even when either prompt was cancelled.
                Utility.SelectNone(Sel);
            }
        }
        /// <summary>
        /// Pura kappaletta
        /// </summary>
        public void ModifyExplode()
        {
            // Prepares inserts before CmdExplode breaks them up, and runs the preparation and the
            // explode in one undo group.
            vdSelection Sel = Master.Selection;
            int counter = Sel.Count;
            if (counter > 0)
            {
                int undo = Utility.UndoBegin(Master.Document);
                // Loop selection
                for (int i = 0; i < counter; i++)
                {
                    if (Sel[i] is vdInsert)
                    {
                        vdInsert insert = (vdInsert)Sel[i];
                        // For inserts whose MMIFC_Type is IfcElementAssembly or IfcCurtainWall,
                        // the insert's MMIFC_ParentID is copied into every entity of its block
                        // before exploding. Inserts with another type are left as they are.
                        vdXProperty xproperty = insert.XProperties.FindName("MMIFC_Type");
                        if(xproperty != null)
                        {
                            if (xproperty.PropValue.ToString() == "IfcElementAssembly" || xproperty.PropValue.ToString() == "IfcCurtainWall")
                            {
                                xproperty = insert.XProperties.FindName("MMIFC_ParentID");
                                if (xproperty != null) // Siirretään vanhemman tunniste purettaville figuureille
                                {
                                    string parentid = xproperty.PropValue.ToString();
                                    foreach (vdFigure figure in insert.Block.Entities)
                                    {
                                        figure.XProperties.FindName("MMIFC_ParentID").PropValue = parentid;
                                    }
                                }
                            }
                        }else// Muunnetaan attribuuttien arvot tunnisteiksi
                        {
                            // Inserts with no MMIFC_Type have each attribute's tag set to its
                            // value, so the value carries through as the tag after exploding.
                            for (int j = 0; j < insert.Attributes.Count; j++)
                            {
                                vdAttrib block = insert.Attributes[j];
                                block.TagString = block.ValueString;
                            }
                        }
                    }
                }
                // Explodes the whole selection, including figures that are not inserts.
                Master.Document.CommandAction.CmdExplode(Sel);
                Utility.UndoEnd(Master.Document, false, undo);
                Utility.SelectNone(Sel);
                Master.Document.Invalidate();
            }
        }
        /// <summary>
        /// Muuta murtoviiva
        /// </summary>
        public void ModifyAsPolyline()
        {
            // Accepts exactly one line, rectangle, circle or arc; the loop runs at most once.
            vdSelection Sel = Master.Selection;
            int counter = Sel.Count;
            if (counter == 1)
            {
                if (Sel[0] is vdLine || Sel[0] is vdRect || Sel[0] is vdCircle || Sel[0] is vdArc)
                {
                    int undo = Utility.UndoBegin(Master.Document);
                    for (int i = 0; i < counter; i++)
                    {
                        vdFigure fig = Sel[i];
                        vdPolyline poly = null;
                        if (fig is vdCurve)
                        {
                            // The curve is replaced by a polyline through its sample points; the
                            // new polyline takes no layer or other properties from the original
                            // here.
                            gPoints points = Geometry.GetCurveSamplePoints(fig as vdCurve);
                            poly = new vdPolyline(Master.Document, points);
                        }
                        if (poly != null)
                        {
                            // Invalidating once before and once after the deletion flag marks the
                            // figure's area for repaint in both states.
                            fig.Invalidate();
                            fig.Deleted = true;
                            fig.Invalidate();
                            Master.Document.ActiveLayOut.Entities.AddItem(poly);
                        }
                    }
                    Utility.UndoEnd(Master.Document, false, undo);
                    Utility.SelectNone(Sel);
                    Master.Document.Invalidate();
                }
            }
        }
        /// <summary>
        /// Käännä murtoviiva
        /// </summary>
        public void ModifyReverse()
        {
            // Acts only when a single polyline is selected.
            vdSelection Sel = Master.Selection;
            int counter = Sel.Count;
            if (counter == 1 && Sel[0] is vdPolyline)
            {
                int undo = Utility.UndoBegin(Master.Document);
                for (int i = 0; i < counter; i++)
                {
                    vdPolyline poly = Sel[i] as vdPolyline;
                    if (poly != null)
                    {
                        // The clone is reversed and its vertices and widths are copied back, so
                        // the original polyline object stays in the document with reversed
                        // direction.
                        vdPolyline line = (vdPolyline)poly.Clone(Master.Document);
                        line.Reverse();
                        poly.VertexList = line.VertexList;
                        poly.Widths = line.Widths;
                        poly.Update();
                    }
                }
                Utility.UndoEnd(Master.Document, false, undo);
                Utility.SelectNone(Sel);
                Master.Document.Invalidate();
            }
        }
        /// <summary>
        /// Liitä murtoviivaksi tai pyöristä nurkka
        /// </summary>
        public void ModifyJoin()
        {
            // A paused fillet child cancels the running action instead of starting a join.
            if (Master.ActionPaused("ModifyFillet")) { Master.CancelAction(); return; } // Poistu aliohjelmasta
            // Liitä murtoviivaksi
            vdSelection sel = Master.Selection;
            if (sel.Count != 0)
            {
                vdDocument document = Master.Document;
                Master.Progress.Wait(true);
                int undo = Utility.UndoBegin(document);
                int n = sel.Count;
                vdEntities list = new vdEntities();
                // Candidates are lines, arcs and open polylines not yet deleted; closed polylines
                // are skipped.
                for (int i = 0; i < n; i++)
                {
                    vdFigure fig = sel[i];
                    if (!fig.Deleted)
                        if (fig is vdLine || fig is vdArc || (fig is vdPolyline && ((vdPolyline)fig).Flag != VdConstPlineFlag.PlFlagCLOSE))
                            list.AddItem(fig);
                }
                bool changed = false;
                n = list.Count;
                // n is a local that grows inside the loop, so both loop bounds see polylines
                // appended during the pass.
                for (int i = 0; i < n; i++)
                {
                    Master.Progress.Percent(Utility.Percent(i, n));
                    vdFigure fig = list[i];
                    if (!fig.Deleted)
                    {
                        // Each remaining candidate seeds a new polyline, which then tries to
                        // absorb every later candidate within the tolerance.
                        vdPolyline line = new vdPolyline();
                        line.SetUnRegisterDocument(document);
                        line.setDocumentDefaults();
                        line.JoinEntity(fig as vdCurve, Master.Settings.Tolerance);
                        bool joined = false;
                        for (int j = i + 1; j < n; j++)
                        {
                            vdFigure fig2 = list[j];
                            if (!fig2.Deleted)
                            {
                                // A figure absorbed into the new polyline is flagged deleted, so
                                // later passes skip it.
                                if (line.JoinEntity(fig2 as vdCurve, Master.Settings.Tolerance))
                                {
                                    fig2.Invalidate();
                                    fig2.Deleted = true;
                                    fig2.Invalidate();
                                    joined = true;
                                }
                            }
                        }
                        // The seed figure is deleted only if at least one other figure was joined;
                        // otherwise the new polyline is disposed and the seed stays.
                        if (joined)
                        {
                            fig.Invalidate();
                            fig.Deleted = true;
                            fig.Invalidate();
                            if (line.VertexList.Count > 1)
                                if (((gPoint)line.VertexList[0]).Distance2D((gPoint)line.VertexList[line.VertexList.Count - 1]) <= Master.Settings.Tolerance)
                                {
                                    line.VertexList.RemoveItem(line.VertexList.Last());
                                    line.Flag = VdConstPlineFlag.PlFlagCLOSE;
                                }
                            // The result takes the seed figure's layer.
                            line.Layer = fig.Layer;
                            Master.Document.ActiveLayOut.Entities.AddItem(line);
                            line.Invalidate();
                            // An open result is added to the candidate list, so a later pass can
                            // join it with more figures; a closed one is final.
                            if (line.Flag == VdConstPlineFlag.PlFlagOPEN)
                            {
                                list.AddItem(line);
                                n++;
                            }
                            changed = true;
                        }
                        else
                            line.Dispose();
                    }
                }
                // If nothing was joined, the group is cancelled and a beep is given.
                Utility.UndoEnd(document, !changed, undo);
                if (!changed)
                    Utility.Beep();
                Master.Progress.Wait(false);
                Master.Progress.Percent(0);
                Utility.SelectNone(Master.Selection);
                document.Invalidate();
            }
        }
        /// <summary>
        /// Pyöristä nurkka murtoviivaksi
        /// </summary>
        public void ModifyFillet()
        {
            vdSelection sel = Master.Selection;
            // Needs exactly two curves, both tested as vdCurve.
            if (sel.Count == 2 && sel[0] is vdCurve && sel[1] is vdCurve)
            {
                gPoints points = new gPoints(2);
                // The curves are intersected with both extended; the fillet runs only when there
                // is exactly one intersection, which serves as the pick point on both curves. Two
                // crossing lines qualify, while a line through a circle gives two points and
                // nothing happens.
                if (sel[0].IntersectWith(sel[1], VdConstInters.VdIntExtendBoth, points) && points.Count == 1)
                {
                    Master.Document.CommandAction.CmdFilletRadius(new object[] { sel[0], points[0] }, new object[] { sel[1], points[0] });
                    Utility.SelectNone(sel);
                }
            }
        }
        /// <summary>
        /// katkominen
        /// </summary>
        public void ModifyBreak()
        {
            // A paused measure or divide child cancels the running action instead of starting a
            // break.
            if (Master.ActionPaused("ModifyMeasure") || Master.ActionPaused("ModifyDivide")) { Master.CancelAction(); return; } // Poistu aliohjelmasta
            vdSelection sel = Master.Selection;
            if (sel.Count == 1 && sel[0] is vdCurve)
            {
                Master.Document.CommandAction.CmdBreak(sel[0]);
                Utility.SelectNone(sel);
            }
        }
        /// <summary>
        /// katkaisu
        /// </summary>
        public void ModifyMeasure()
        {
            // Measure mode cuts the curve into pieces of a fixed length.
            ModifySlice(false);
        }
        /// <summary>
        /// jako
        /// </summary>
        public void ModifyDivide()
        {
            // Divide mode cuts the curve into a given number of equal pieces.
            ModifySlice(true);
        }
        /// <summary>
        /// Shared by measure and divide. It asks for a length or a count, cuts each selected
        /// polyline or line into new figures, and deletes the original, all in one undo group.
        /// </summary>
        void ModifySlice(bool divide)
        {
            vdSelection sel = Master.Selection;
            if (sel.Count == 1 && sel[0] is vdCurve)
            {
                double len = 0;
                int div = 0;
                bool ok = false;
                if (divide)
                {
                    Master.Document.Prompt("Osien määrä");
                    // Divide needs more than one piece; 0, 1 or a failed prompt does nothing.
                    if (Master.Document.ActionUtility.getUserInt(out div) == StatusCode.TRUE)
                        ok = div > 1;
                    Master.Document.Prompt(null);
                }
                else
                {
                    Master.Document.Prompt("Katkomispituus");
                    object obj = Master.Document.ActionUtility.getUserDist(null);
                    Master.Document.Prompt(null);
                    if (obj is double)
                    {
                        len = (double)obj;
                        // Measure needs a positive length; zero or a cancelled prompt does
                        // nothing.
                        ok = len > Double.Epsilon;
                    }
                }
                if (ok)
                {
                    Master.Progress.Wait(true);
                    int undo = Utility.UndoBegin(Master.Document);
                    int n = sel.Count;
                    int c = 0;
                    bool changed = false;
                    for (int k = 0; k < n; k++)
                    {
                        // Jaa murtoviivaksi
                        if (sel[k] is vdPolyline)
                        {
                            c++;
                            Master.Progress.Percent(Utility.Percent(k, n));
                            vdPolyline poly = (vdPolyline)sel[k];
                            // A spline polyline is first flattened to its sample points and its
                            // spline flag cleared, so the measurement works on straight segments.
                            if (poly.SPlineFlag != VdConstSplineFlag.SFlagNONE)
                            {
                                gPoints points = poly.GetSamplePoints(0, 0);
                                poly.VertexList = new Vertexes(points);
                                poly.SPlineFlag = VdConstSplineFlag.SFlagNONE;
                            }
                            if (divide)
                                len = poly.Length() / div;
                            gPoints measures = poly.geomMeasure(len);
                            if (measures != null)
                            {
                                // Each consecutive pair of measure points yields one new polyline.
                                // Both points are inserted into the original as vertices, so their
                                // indices can be found, and the vertices between them are copied.
                                for (int i = 1; i < measures.Count; i++)
                                {
                                    vdPolyline poly2 = new vdPolyline();
                                    poly2.SetUnRegisterDocument(Master.Document);
                                    poly2.InitializeProperties();
                                    poly2.setDocumentDefaults();
                                    Master.Document.ActiveLayOut.Entities.AddItem(poly2);
                                    double param1 = poly.getParamAtPoint(measures[i - 1]);
                                    double param2 = poly.getParamAtPoint(measures[i]);
                                    poly.InsertPointAtParam(param1);
                                    poly.InsertPointAtParam(param2);
                                    int index1 = poly.VertexList.FindVertexPoint(poly.getPointAtParam(param1));
                                    int index2 = poly.VertexList.FindVertexPoint(poly.getPointAtParam(param2));
                                    int n2 = poly.VertexList.Count;
                                    // An end index of zero means the piece ends at the first
                                    // vertex, as on a closed polyline, so it maps to the vertex
                                    // count; j % n2 then wraps the last copy back to vertex 0.
                                    if (index2 == 0) index2 = n2;
                                    for (int j = index1; j <= index2; j++)
                                        poly2.VertexList.Add(new Vertex(poly.VertexList[j % n2]));
                                }
                                // The original is deleted only if measure points came back;
                                // otherwise changed stays false.
                                changed = true;
                                poly.Invalidate();
                                poly.Deleted = true;
                                poly.Update();
                                poly.Invalidate();
                            }
                        }
                        else
                        {
                            // Jaa viivaksi
                            vdLine line = sel[k] as vdLine;
                            if(line != null)
                            {
                                c++;
                                Master.Progress.Percent(Utility.Percent(k, n));
                                double total = line.Length();
                                if (divide)
                                    len = total / div;
                                // Pieces are stepped along the unit direction from the start
                                // point. testi is the running length and testi2 counts the pieces.
                                Vector dir = new Vector(line.StartPoint, line.EndPoint);
                                dir.Normalize();
                                gPoint p1 = line.StartPoint;
                                gPoint p2;
                                double testi = 0;
                                int testi2 = 0;
                                do
                                {
                                    vdLine line2 = new vdLine();
                                    line2.SetUnRegisterDocument(Master.Document);
                                    line2.InitializeProperties();
                                    line2.setDocumentDefaults();
                                    testi2 ++;
                                    testi += len;
                                    line2.StartPoint = new gPoint(p1);
                                    // In measure mode with a total of 10 and a length of 4, the
                                    // pieces end at 4 and 8. The third step reaches 12, so it ends
                                    // at the endpoint (8 to 10), and the fourth step starts at the
                                    // endpoint and stops. In divide mode with 4 parts, the length
                                    // is 2.5; the fourth step ends at the endpoint because testi2
                                    // equals div, and the fifth stops.
                                    if (testi < total)
                                        p2 = p1 + len * (gPoint)dir;
                                    else if (testi == total || (divide ? testi2 == div : !p1.AreEqual(line.EndPoint)))
                                        p2 = new gPoint(line.EndPoint);
                                    else p2 = null;
                                    // A piece is added to the layout only when it has an end
                                    // point; the last piece object, created when the loop stops,
                                    // is never added.
                                    if (p2 != null)
                                    {
                                        line2.EndPoint = new gPoint(p2);
                                        Master.Document.ActiveLayOut.Entities.AddItem(line2);
                                    }
                                    p1 = p2;
                                } while (p1 != null);
                                changed = true;
                                line.Invalidate();
                                line.Deleted = true;
                                line.Update();
                                line.Invalidate();
                            }
                        }
                    }
                    // Beeps when the selected curve is neither a polyline nor a line; changed then
                    // stays false and the group is cancelled.
                    if (n != c)
                        Utility.Beep();
                    Utility.UndoEnd(Master.Document, !changed, undo);
                    Utility.SelectNone(sel);
                    Master.Progress.Wait(false);
                    Master.Progress.Percent(0);
                }
            }
        }
        /// <summary>
        /// Rajaa kuvio toisen mukaan
        /// </summary>
        public void ModifyTrim()
        {
            vdSelection sel = Master.Selection;
            // The selection goes straight to the built-in trim command and is cleared when the
            // command returns.
            Master.Document.CommandAction.CmdTrim(sel, null, true);
            Utility.SelectNone(sel);
        }
        /// <summary>
        /// Jatka kuvio toisen mukaan
        /// </summary>
        public void ModifyExtend()
        {
            vdSelection sel = Master.Selection;
            // Same pattern as trimming, using the built-in extend command.
            Master.Document.CommandAction.CmdExtend(sel, null, true);
            Utility.SelectNone(sel);
        }
        /// <summary>
        /// Pidennä murtoviiva pisteestä määräetäisyydelle
        /// </summary>
        public void ModifyExtendDistance()
        {
            vdSelection sel = Master.Selection;
            if (sel != null && sel.Count == 1 && sel[0] is vdPolyline)
            {
                vdPolyline poly = (sel[0] as vdPolyline);
                // n1 is the index of the last vertex. The test requires zero bulge at vertex 0 and
                // vertex n1 - 1, so the first and last segments are straight.
                int n1 = poly.VertexList.Count - 1;
                if (poly.VertexList[n1 - 1].Bulge == 0.0 && poly.VertexList[0].Bulge == 0.0) // not working with pline segments
                {
                    vdDocument document = Master.Document;
                    // The last extension length is stored as a property of layer "0" and offered
                    // as the default the next time, starting at 0.0.
                    vdLayer layer0 = document.Layers.FindName("0"); // Jatkoetäisyys tallennetaan taso nollaan
                    // Hae etäisyys
                    double distance = Utility.PropertyGet(layer0, "MM_EXTDST", 0.0);
                    document.Prompt("Pituus (" + Utility.NumberFormat(Master, distance, Utility.NumberUnit.Neutral) + ")");
                    document.ActionUtility.SetAcceptedStringValues(null, distance);
                    // The cancel flag is reset before the prompt; if Master reports a cancellation
                    // during it, the result is discarded, so nothing is extended.
                    Master.UserActionStarted = true;
                    Master.UserActionCanceled = false;
                    object obj = document.ActionUtility.getUserDist();
                    if (Master.UserActionCanceled)
                    {
                        obj = null;
                        Master.UserActionCanceled = false;
                    }
                    Master.UserActionStarted = false;
                    document.Prompt(null);
                    // The length must be positive before the end point is asked for.
                    if (obj is double && (double)obj > 0.0)
                    {
                        document.Prompt("Osoita jatkettava pää");
                        object obj2 = document.ActionUtility.getUserPoint();
                        document.Prompt(null);
                        if (obj2 is gPoint)
                        {
                            gPoint m = obj2 as gPoint;
                            if (!Master.UCSView) m = document.World2ViewMatrix.Transform(m);
                            // The picked point and both end vertices are compared in pixel
                            // coordinates, and the nearer end is extended.
                            gPoint m2 = document.View2PixelMatrix.Transform(m);
                            gPoint p1 = document.World2PixelMatrix.Transform(poly.VertexList[0]);
                            gPoint p2 = document.World2PixelMatrix.Transform(poly.VertexList[n1]);
                            int undo = Utility.UndoBegin(document);
                            distance = (double)obj;
                            // The new length is saved only after an end has been picked, inside
                            // the same undo group as the change.
                            Utility.PropertySet(layer0, "MM_EXTDST", distance); // Tallenna jatkettu arvo
                            Vertexes vertices = new Vertexes(poly.VertexList);
                            if (m2.Distance2D(p1) < m2.Distance2D(p2))
                            {
                                // The start is extended along the direction from vertex 1 to
                                // vertex 0. For example, with vertices (0,0) and (10,0) and a
                                // length of 5, a new first vertex (-5,0) is added with zero bulge.
                                Vector vector = new Vector(vertices[1], vertices[0]);
                                vector.Normalize();
                                vector *= distance;
                                gPoint m3 = new gPoint(vertices[0]);
                                m3 += (gPoint)vector;
                                Vertexes vertices2 = new Vertexes();
                                vertices2.Add(m3);
                                vertices2.AddRange(vertices);
                                vertices2[0].Bulge = 0.0;
                                poly.VertexList = vertices2;
                            }
                            else
                            {
                                // The end is extended along the direction from the second-last
                                // vertex to the last. Clearing the bulge of the old last vertex
                                // keeps the added segment straight.
                                Vector vector2 = new Vector(vertices[n1 - 1], vertices[n1]);
                                vector2.Normalize();
                                vector2 *= distance;
                                gPoint m3 = new gPoint(vertices[n1]);
                                m3 += (gPoint)vector2;
                                Vertexes vertices2 = new Vertexes(vertices);
                                vertices2.Add(m3);
                                vertices2[n1].Bulge = 0.0;
                                poly.VertexList = vertices2;
                            }
                            poly.Update();
                            Utility.UndoEnd(document, false, undo);
                        }
                    }
                    // The selection is cleared even if either prompt was cancelled, but only when
                    // the end segments are straight.
                    Utility.SelectNone(sel);
                }
            }
        }
        /// <summary>
        /// Tee eri siirtymäiset kuviot
        /// </summary>
        public void ModifyOffset()
        {
            vdSelection sel = Master.Selection;
            if (sel.Count == 1 && sel[0] is vdCurve)
            {
                // Needs exactly one curve; the built-in offset command does the rest.
                Master.Document.CommandAction.CmdOffset(sel[0]);
                Utility.SelectNone(sel);
            }
        }
        /// <summary>
        /// Tuo edemmäs
        /// </summary>
        public void ModifyFront()
        {
            // Moves the selection towards the front of the drawing order.
            ModifyOrder(false);
        }
        /// <summary>
        /// Vie kauemmaksi
        /// </summary>
        public void ModifyBack()
        {
            // Moves the selection towards the back of the drawing order.
            ModifyOrder(true);
        }
        /// <summary>
        /// Viennin/tuonnin tapahtuminen
        /// </summary>
        /// <param name="back"></param>
        void ModifyOrder(bool back)
        {
            // Each selected entity is moved in the active layout's entity order, with back
            // choosing the direction, and redrawn; all moves share one undo group.
            vdSelection sel = Master.Selection;
            int n = sel.Count;
            if (n != 0)
            {
                int undo = Utility.UndoBegin(Master.Document);
                for (int i = 0; i < n; i++)
                {
                    sel[i].Invalidate();
                    Master.Document.ActiveLayOut.Entities.ChangeOrder(sel[i], back);
                    sel[i].Update();
                    sel[i].Invalidate();
                }
                // The selection is cleared before the undo group is closed.
                Utility.SelectNone(sel);
                Utility.UndoEnd(Master.Document, false, undo);
            }
        }
        /// <summary>
        /// Skaalaa kuva
        /// </summary>
        public void ModifyScaleImage()
        {
            // No selection check here; MenuUpdate enables this item only when an image is
            // selected, and HelmertDialog.Execute does the scaling.
            HelmertDialog.Execute(Master, true);
        }

    }
}
