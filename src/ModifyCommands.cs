/*
 * Runs the format toolbar and the selection and clipboard commands of the drawing editor.
 * MenuUpdate is polled to enable commands. When the document or selection has changed, it rebuilds
 * the line type, fill and weight lists and scans the selection to show the values the selected
 * entities share, leaving a control blank where they differ. Edits in those controls reach
 * DataUpdate through the event handlers. DataUpdate writes the values to every selected entity, or
 * to the document's active defaults when nothing is selected, inside one undo group and then
 * rescans. FormatPick and FormatReset load values into the controls and push them all at once, and
 * cut, copy and paste wrap the selection in a uniquely named block that a later paste can unwrap.
 */
using DevComponents.DotNetBar;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using VectorDraw.Actions;
using VectorDraw.Generics;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;
using VectorDraw.Serialize;



namespace mm
{
    /// <summary>
    /// Keeps the toolbar controls and the document in step. Two dirty flags decide how much
    /// MenuUpdate recomputes, and the updating flag stops the class's own writes to the controls
    /// from being read back as user edits.
    /// </summary>
    class ModifyCommands : Commands
    {

        // Member data

        bool            styleupdate = true;
        /// <summary>
        /// Set by DocumentChanged, SelectionChanged and DataUpdate, and cleared at the end of
        /// MenuUpdate, so the selection scan runs once per change. Like styleupdate above, which
        /// does the same for the line type, fill and weight lists, it starts true so the first
        /// MenuUpdate fills the controls.
        /// </summary>
        bool            selectionupdate = true;
        /// <summary>
        /// Last figure reported by the AfterAddItem hook during ClipboardPaste. It is reset to null
        /// before each paste, so a paste that adds nothing leaves it null.
        /// </summary>
        vdFigure        lastentity;
        /// <summary>
        /// True while this class writes into the controls itself. Value_Selected and
        /// Value_Validating return at once while it is set, so filling a combo box does not trigger
        /// DataUpdate and write the value back to the selection.
        /// </summary>
        bool            updating;
        /// <summary>
        /// Found flags: after a scan, each is true when at least one selected entity carries that
        /// property, or when nothing is selected. They are fields rather than locals because the
        /// enabling at the end of MenuUpdate reads them on every call, including calls that skip
        /// the scan and reuse the last result.
        /// </summary>
        bool            linefound;
        bool            colorfound;
        bool            weightfound;
        bool            hatchfound;
        bool            scalefound;
        bool            anglefound;
        bool            polyfound;
        bool            heightfound;
        bool            alignfound;



        // Overrides

        public ModifyCommands(MasterForm master) : base(master)
        {

            // Gives the color box the same row height as the weight box so the two drop-down lists
            // line up.
            Master.FormatColor.ItemHeight = Master.FormatWidth.ItemHeight;

            // ScreenScale sizes the fixed widths below for the display. At 1.5, for example, a 48
            // pixel label becomes Math.Truncate(72.0) = 72, and a height of 21 becomes 31 after
            // 31.5 is truncated.
            var scale = Master.ScreenScale;

            Master.FormatLineLabel.Width      = (int)Math.Truncate(48.0 * scale);
            Master.FormatFillLabel.Width      = (int)Math.Truncate(48.0 * scale);
            Master.FormatShapeLabel.Width     = (int)Math.Truncate(50.0 * scale);
            Master.FormatColorLabel.Width     = (int)Math.Truncate(48.0 * scale);
            Master.FormatScaleLabel.Width     = (int)Math.Truncate(48.0 * scale);
            Master.FormatHeightLabel.Width    = (int)Math.Truncate(50.0 * scale);
            Master.FormatWidthLabel.Width     = (int)Math.Truncate(48.0 * scale);
            Master.FormatAngleLabel.Width     = (int)Math.Truncate(48.0 * scale);
            Master.FormatAlignLabel.Width     = (int)Math.Truncate(48.0 * scale);

            Master.FormatClose.FixedSize    = new Size((int)Math.Truncate(68.0 * scale), (int)Math.Truncate(21.0 * scale));
            Master.FormatSpline.FixedSize   = new Size((int)Math.Truncate(84.0 * scale), (int)Math.Truncate(21.0 * scale));
            Master.FormatContainer4.FixedSize = new Size((int)Math.Truncate(153.0 * scale), (int)Math.Truncate(23.0 * scale));
            // The line and fill boxes take the container's scaled width so they stay aligned with
            // it.
            Master.FormatLine.Width     = Master.FormatContainer4.FixedSize.Width;
            Master.FormatFill.Width      = Master.FormatContainer4.FixedSize.Width;

            // Combo boxes and the close and spline buttons commit on a selection or click through
            // Value_Selected. The scale, angle and height text fields go through Value_Validating,
            // and Value_KeyDown adds Enter to commit and Escape to revert.
            Master.FormatLine       .SelectionChangeCommitted   += Value_Selected;
            Master.FormatColor      .SelectionChangeCommitted   += Value_Selected;
            Master.FormatWidth      .SelectionChangeCommitted   += Value_Selected;
            Master.FormatFill       .SelectionChangeCommitted   += Value_Selected;

            Master.FormatScale      .Validating                 += Value_Validating;
            Master.FormatScale      .KeyDown                    += Value_KeyDown;

            Master.FormatAngle      .Validating                 += Value_Validating;
            Master.FormatAngle      .KeyDown                    += Value_KeyDown;
            Master.FormatClose      .Click                      += Value_Selected;
            Master.FormatSpline     .Click                      += Value_Selected;

            Master.FormatHeight     .Validating                 += Value_Validating;
            Master.FormatHeight     .KeyDown                    += Value_KeyDown;

            Master.FormatAlign      .SelectionChangeCommitted   += Value_Selected;

            master.FormatColor.Initialize(false);

            Master.AddNonRepeatAction("SelectFilter");



        }

        ~ModifyCommands()
        {

            Master.FormatLine       .SelectionChangeCommitted   -= Value_Selected;

            Master.FormatColor      .SelectionChangeCommitted   -= Value_Selected;

            Master.FormatWidth      .SelectionChangeCommitted   -= Value_Selected;
            Master.FormatFill       .SelectionChangeCommitted   -= Value_Selected;

            Master.FormatScale      .Validating                 -= Value_Validating;
            Master.FormatScale      .KeyDown                    -= Value_KeyDown;

            Master.FormatAngle      .Validating                 -= Value_Validating;
            Master.FormatAngle      .KeyDown                    -= Value_KeyDown;
            Master.FormatClose      .Click                      -= Value_Selected;
            Master.FormatSpline     .Click                      -= Value_Selected;
            Master.FormatHeight     .Validating                 -= Value_Validating;
            Master.FormatHeight     .KeyDown                    -= Value_KeyDown;
            Master.FormatAlign      .SelectionChangeCommitted   -= Value_Selected;

        }

        /// <summary>
        /// Sets updating for the whole call so control writes are not taken as edits. It rebuilds
        /// the lists only when styleupdate is set and the shown values only when selectionupdate is
        /// set, then clears both flags.
        /// </summary>
        public override void MenuUpdate()
        {

            updating = true;

            var doc = Master.Document;
            var selection = Master.Selection;
            var idle = Master.Idle;
            var something = selection.Count != 0;

            Utility.MenuEnable(Master.SelectAll         , idle && selection.Count < doc.ActionLayout.Entities.Count);
            Utility.MenuEnable(Master.SelectNone        , idle && something);
            Utility.MenuEnable(Master.SelectFilter      , idle);
            Utility.MenuEnable(Master.ClipboardCut      , idle && something);
            Utility.MenuEnable(Master.ClipboardCopy     , idle && something);
            // Paste is offered only when the clipboard holds data in
            // vdDocument.ClipboardVDMLFormat.
            Utility.MenuEnable(Master.ClipboardPaste    , idle && Clipboard.ContainsData(vdDocument.ClipboardVDMLFormat));

            var scount = selection.Count;
            var acount = doc.ActiveLayOut.Entities.Count;

            Utility.MenuEnable(Master.SelectAll, idle && scount != acount);
            Utility.MenuEnable(Master.SelectNone, idle && something);
            // Filtering needs at least one entity in the active layout to choose from.
            Utility.MenuEnable(Master.SelectFilter, idle && acount != 0);

            if (styleupdate)
            {

                // The BeginUpdate/EndUpdate pair keeps the list from repainting while it is
                // rebuilt.
                Master.FormatLine.BeginUpdate();
                Master.FormatLine.Items.Clear();

                var byLayer = doc.LineTypes.ByLayer;
                var byBlock = doc.LineTypes.ByBlock;

                // Deleted line types are skipped, and so are the ByLayer and ByBlock entries,
                // because those two are inserted by hand at fixed positions.
                foreach (vdLineType line in doc.LineTypes)
                    if (!line.Deleted && line != byLayer && line != byBlock)
                        Master.FormatLine.Items.Add(line.Name);

                // Turning Sorted on sorts the names once. Turning it off again keeps that order
                // and lets the Insert calls below put the two fixed entries at indices 0 and 1
                // instead of having them sorted in. ValuesUpdate and DataUpdate rely on index 0
                // meaning ByLayer and index 1 meaning ByBlock.
                Master.FormatLine.Sorted = true;
                Master.FormatLine.Sorted = false;

                Master.FormatLine.Items.Insert(0, "Taso");    // Not localized name
                Master.FormatLine.Items.Insert(1, "Lohko");  // Not localized name

                Master.FormatLine.DropDownWidth = Utility.ListWidth(Master.FormatLine);
                Master.FormatLine.EndUpdate();

                Master.FormatFill.BeginUpdate();
                Master.FormatFill.Items.Clear();

                // Every hatch pattern in the document is listed by name and sorted the same way.
                // ValuesUpdate and DataUpdate find entries by name, not by index.
                foreach (vdHatchPattern hatch in doc.HatchPatterns)
                    Master.FormatFill.Items.Add(hatch.Name);

                Master.FormatFill.Sorted = true;
                Master.FormatFill.Sorted = false;

                Master.FormatFill.DropDownWidth = Utility.ListWidth(Master.FormatFill);
                Master.FormatFill.EndUpdate();

                Master.FormatWidth.BeginUpdate();
                Master.FormatWidth.Items.Clear();

                // The three special weights are left out of the loop and added as the first three
                // items. Each other weight becomes a millimetre label made from its integer value
                // over 100, so a value of 25 gives "0.25 mm". InvariantCulture keeps the dot as
                // the separator, which the Substring(0, 4) parse in DataUpdate depends on.
                foreach (VdConstLineWeight weight in Enum.GetValues(typeof(VdConstLineWeight)))
                    if (weight != VdConstLineWeight.LW_BYLAYER && weight != VdConstLineWeight.LW_BYBLOCK && weight != VdConstLineWeight.LW_DEFAULT)
                        Master.FormatWidth.Items.Add(((int)weight / 100.0).ToString("0.00", CultureInfo.InvariantCulture) + " mm");
                
                // Indices 0, 1 and 2 stand for LW_DEFAULT, LW_BYLAYER and LW_BYBLOCK in
                // ValuesUpdate and DataUpdate. This list is not re-sorted, so the remaining
                // weights keep their enum order.
                Master.FormatWidth.Items.Insert(0, "Oletus"); // Not localized name
                Master.FormatWidth.Items.Insert(1, "Taso"); // Not localized name
                Master.FormatWidth.Items.Insert(2, "Lohko"); // Not localized name

                Master.FormatWidth.DropDownWidth = Utility.ListWidth(Master.FormatWidth);
                Master.FormatWidth.EndUpdate();



            }

            if (selectionupdate)
            {

                // Start from the document's active settings. These are shown when nothing is
                // selected, and each one is replaced by the first selected entity that carries the
                // property.
                vdLineType  line    = doc.ActiveLineType;
                vdColor     color   = doc.ActivePenColor;
                VdConstLineWeight weight  = doc.ActiveLineWeight;
                vdHatchPattern hatch = doc.ActiveHatchProperties.HatchPattern;
                double      scale   = doc.LineTypeScale;
                // Angle and height have no document setting read here, so NaN means none until an
                // entity supplies a value.
                double      angle   = double.NaN;
                double      height  = double.NaN;
                // Close and spline are tri-state: Indeterminate marks a selection whose polylines
                // disagree.
                CheckState  close   = CheckState.Unchecked;
                CheckState  spline  = CheckState.Unchecked;
                VdConstHorJust align = doc.ActiveTextHorJustify;

                // Each same flag stays true while every entity checked so far matches the first
                // value found for that property.
                bool linesame = true;
                bool colorsame = true;
                bool weightsame = true;
                bool hatchsame = true;
                bool scalesame = true;
                bool anglesame = true;
                bool heightsame = true;
                bool alignsame = true;

                // With nothing selected, every format control is enabled and shows the defaults
                // above, so an edit changes the document's active values.
                if (!something)
                {

                    linefound = true;
                    colorfound = true;
                    weightfound = true;
                    hatchfound = true;
                    scalefound = true;
                    alignfound = true;
                    polyfound = true;
                    heightfound = true;
                    anglefound = true;

                }
                else
                {

                    // With a selection, a control becomes usable only when some selected entity
                    // has its property.
                    linefound   = false;
                    colorfound  = false;
                    weightfound = false;
                    hatchfound  = false;
                    scalefound  = false;
                    alignfound  = false;
                    polyfound   = false;
                    heightfound = false;
                    anglefound  = false;

                    var count = selection.Count;

                    for (var i = 0; i < count; i++)
                    {

                        // Reports scan progress for each entity; it is reset to 0 after the loop.
                        Master.Progress.Percent(Utility.Percent(i, count));

                        var entity = selection[i];

                        // Only these entity kinds take part in line type and weight.
                        if (entity is vdCurve || entity is vdDimension || entity is vdInsert || entity is vdLeader || entity is vd3DFace || entity is vdPolyface)
                        {

                            // Line

                            if (!linefound)
                            {

                                line = entity.LineType;
                                linefound = true;

                            }
                            else
                                if (linesame)
                                    if (entity.LineType != line)
                                        linesame = false;

                            // Weigth

                            if (!weightfound)
                            {

                                // A nonzero PenWidth counts as a mismatch even on the first
                                // entity, so the weight box is left blank. DataUpdate sets
                                // PenWidth to 0 whenever it writes a weight, which lets the entity
                                // match again.
                                weight = entity.LineWeight;
                                if (entity.PenWidth != 0.0)
                                    weightsame = false;
                                weightfound = true;

                            }
                            else
                                if (weightsame)
                                    if (entity.PenWidth != 0.0 || entity.LineWeight != weight)
                                        weightsame = false;

                        }

                        // Scale

                        if (entity is vdCurve || entity is vdDimension || entity is vdInsert || entity is vdLeader || entity is vd3DFace || entity is vdPolyface || entity is vdPolyhatch)
                        {

                            // Scale reads a different property for each kind: the hatch scale for
                            // a polyhatch with hatch properties, the X scale for an insert, and
                            // otherwise the line type scale. All of them feed the single scale
                            // box.
                            if (!scalefound)
                            {

                                if (entity is vdPolyhatch polyhatch && polyhatch.HatchProperties != null)
                                    scale = polyhatch.HatchProperties.HatchScale;

                                else if (entity is vdInsert insert)
                                {

                                    // An insert counts as having one scale only when X, Y and Z
                                    // are equal. Scales of 2, 2 and 1, for example, leave the box
                                    // blank.
                                    scale = insert.Xscale;

                                    if (insert.Yscale != scale)
                                        scalesame = false;

                                    if (insert.Zscale != scale)
                                        scalesame = false;

                                }
                                else
                                    scale = entity.LineTypeScale;

                                scalefound = true;

                            }
                            else
                            {

                                if (scalesame)
                                {

                                    // Later entities are compared through the same per-kind
                                    // property. Here a polyhatch without hatch properties always
                                    // counts as a mismatch.
                                    if (entity is vdPolyhatch &&
                                        ((entity as vdPolyhatch).HatchProperties == null ||
                                         (entity as vdPolyhatch).HatchProperties != null && (entity as vdPolyhatch).HatchProperties.HatchScale != scale))
                                        scalesame = false;

                                    else if (entity is vdInsert)
                                    {

                                        if ((entity as vdInsert).Xscale != scale)
                                            scalesame = false;

                                        if ((entity as vdInsert).Yscale != scale)
                                            scalesame = false;

                                        if ((entity as vdInsert).Zscale != scale)
                                            scalesame = false;

                                    }
                                    else
                                        if (entity.LineTypeScale != scale)
                                        scalesame = false;

                                }

                            }

                        }

                        // Color

                        if (!(entity is vdImage))
                        {

                            // Every kind except images has a color. A polyhatch with hatch
                            // properties contributes its fill color; other entities contribute
                            // their pen color.
                            if (!colorfound)
                            {

                                if (entity is vdPolyhatch && (entity as vdPolyhatch).HatchProperties != null)
                                    color = (entity as vdPolyhatch).HatchProperties.FillColor;
                                else
                                    color = entity.PenColor;

                                colorfound = true;

                            }
                            else
                            {

                                if (colorsame)
                                {

                                    // A polyhatch whose fill color matches still falls through to
                                    // the pen color test, so its pen color must match too.
                                    if (entity is vdPolyhatch && (entity as vdPolyhatch).HatchProperties != null && (entity as vdPolyhatch).HatchProperties.FillColor != color)
                                        colorsame = false;

                                    else if (entity.PenColor != color)
                                        colorsame = false;

                                }

                            }

                        }

                        // Angle

                        if (entity is vdPolyhatch || entity is vdInsert || entity is vdImage || entity is vdText || entity is vdMText || entity is vdLeader)
                        {

                            // anglefound is set first and taken back in the final else, so a
                            // leader without MText does not count as supplying an angle.
                            if (!anglefound)
                            {

                                anglefound = true;

                                if (entity is vdPolyhatch && (entity as vdPolyhatch).HatchProperties != null)
                                    angle = ((vdPolyhatch)entity).HatchProperties.HatchAngle;

                                else if (entity is vdInsert)
                                    angle = ((vdInsert)entity).Rotation;

                                else if (entity is vdImage)
                                    angle = ((vdImage)entity).Rotation;

                                else if (entity is vdText)
                                    angle = ((vdText)entity).Rotation;

                                else if (entity is vdMText)
                                    angle = ((vdMText)entity).Rotation;

                                else if (entity is vdLeader && (entity as vdLeader).LeaderMText != null)
                                    angle = ((vdLeader)entity).LeaderMText.Rotation;

                                else
                                    anglefound = false;

                            }
                            else
                            {

                                if (anglesame)
                                {

                                    if (entity is vdPolyhatch)
                                    {

                                        // A polyhatch without hatch properties breaks the match
                                        // once an angle has been found.
                                        if ((entity as vdPolyhatch).HatchProperties == null ||
                                            (entity as vdPolyhatch).HatchProperties != null && (entity as vdPolyhatch).HatchProperties.HatchAngle != angle)
                                            anglesame = false;

                                    }
                                    else if (entity is vdInsert && (entity as vdInsert).Rotation != angle)
                                        anglesame = false;

                                    else if (entity is vdImage && (entity as vdImage).Rotation != angle)
                                        anglesame = false;

                                    else if (entity is vdText && (entity as vdText).Rotation != angle)
                                        anglesame = false;

                                    else if (entity is vdMText && (entity as vdMText).Rotation != angle)
                                        anglesame = false;

                                    else if (entity is vdLeader)
                                        if ((entity as vdLeader).LeaderMText == null ||
                                            (entity as vdLeader).LeaderMText != null && (entity as vdLeader).LeaderMText.Rotation != angle)
                                            anglesame = false;

                                }

                            }

                        }

                        // Hatch

                        if (entity is vdPolyhatch && (entity as vdPolyhatch).HatchProperties != null)
                        {

                            // Only a polyhatch with hatch properties has a pattern. The first one
                            // found sets the pattern, and any different pattern afterwards clears
                            // hatchsame.
                            if (!hatchfound)
                            {

                                hatch = (entity as vdPolyhatch).HatchProperties.HatchPattern;
                                hatchfound = true;

                            }
                            else
                                if (hatchsame && (entity as vdPolyhatch).HatchProperties.HatchPattern != hatch)
                                hatchsame = false;

                        }

                        // Text height

                        if (entity is vdDimension || entity is vdText || entity is vdMText || entity is vdLeader)
                        {

                            // Dimensions supply TextHeight; text, MText and a leader's MText
                            // supply Height. A leader without MText undoes heightfound.
                            if (!heightfound)
                            {

                                heightfound = true;

                                if (entity is vdDimension)
                                    height = (entity as vdDimension).TextHeight;

                                else if (entity is vdText)
                                    height = (entity as vdText).Height;

                                else if (entity is vdMText)
                                    height = (entity as vdMText).Height;

                                else if (entity is vdLeader && (entity as vdLeader).LeaderMText != null)
                                    height = (entity as vdLeader).LeaderMText.Height;

                                else
                                    heightfound = false;

                            }
                            else
                            {

                                if (heightsame)
                                {

                                    // In this comparison a leader without MText is skipped,
                                    // whereas the angle and align checks count it as a mismatch.
                                    if (entity is vdDimension && (entity as vdDimension).TextHeight != height)
                                        heightsame = false;

                                    else if (entity is vdText && (entity as vdText).Height != height)
                                        heightsame = false;

                                    else if (entity is vdMText && (entity as vdMText).Height != height)
                                        heightsame = false;

                                    else if (entity is vdLeader && (entity as vdLeader).LeaderMText != null && (entity as vdLeader).LeaderMText.Height != height)
                                        heightsame = false;

                                }

                            }

                            // Text align

                            if (!alignfound)
                            {

                                // Align sits inside the text height block, so it sees the same
                                // kinds. A dimension enters here but reaches the final else, which
                                // undoes alignfound, so dimensions never set the alignment.
                                alignfound = true;

                                if (entity is vdText)
                                    align = (entity as vdText).HorJustify;

                                else if (entity is vdMText)
                                    align = (entity as vdMText).HorJustify;

                                else if (entity is vdLeader && (entity as vdLeader).LeaderMText != null)
                                    align = (entity as vdLeader).LeaderMText.HorJustify;

                                else
                                    alignfound = false;

                            }
                            else
                            {

                                if (alignsame)
                                {

                                    if (entity is vdText && (entity as vdText).HorJustify != align)
                                        alignsame = false;

                                    else if (entity is vdMText && (entity as vdMText).HorJustify != align)
                                        alignsame = false;

                                    else if (entity is vdLeader)
                                        if ((entity as vdLeader).LeaderMText == null ||
                                            (entity as vdLeader).LeaderMText != null && (entity as vdLeader).LeaderMText.HorJustify != align)
                                            alignsame = false;

                                }

                            }

                        }

                        // Polyline

                        if (entity is vdPolyline)
                        {

                            if (!polyfound)
                            {

                                // The first polyline sets both states. Flag must equal PlFlagCLOSE
                                // to count as closed, and any spline flag other than SFlagSTANDARD
                                // counts as a spline.
                                close = ((entity as vdPolyline).Flag == VdConstPlineFlag.PlFlagCLOSE) ? CheckState.Checked : CheckState.Unchecked;
                                spline = ((entity as vdPolyline).SPlineFlag == VdConstSplineFlag.SFlagSTANDARD) ? CheckState.Unchecked : CheckState.Checked;
                                polyfound = true;

                            }
                            else
                            {

                                // A later polyline that differs turns the state to Indeterminate.
                                // Indeterminate never equals a two-state value, so it stays that
                                // way for the rest of the scan.
                                if (close != (((entity as vdPolyline).Flag == VdConstPlineFlag.PlFlagCLOSE) ? CheckState.Checked : CheckState.Unchecked))
                                    close = CheckState.Indeterminate;

                                if (spline != (((entity as vdPolyline).SPlineFlag == VdConstSplineFlag.SFlagSTANDARD) ? CheckState.Unchecked : CheckState.Checked))
                                    spline = CheckState.Indeterminate;

                            }

                        }

                    }

                    // Clears the progress display after the scan.
                    Master.Progress.Percent(0);

                }

                // A property that no selected entity has is also marked as not same, so the step
                // below blanks its control and the found flags then disable it.
                if (!linefound)
                    linesame = false;

                if (!colorfound)
                    colorsame = false;

                if (!weightfound)
                    weightsame = false;

                if (!hatchfound)
                    hatchsame = false;

                if (!scalefound)
                    scalesame = false;

                if (!anglefound)
                    anglesame = false;

                if (!heightfound)
                    heightsame = false;

                if (!alignfound)
                    alignsame = false;

                // Mixed values become the blank markers ValuesUpdate understands: null, NaN,
                // vdLnWtInvalid or vdTextHorInvalid. For example, two selected lines weighted 25
                // and 50 give weightfound true and weightsame false, so the weight box is enabled
                // but shows nothing.
                if (!linesame)
                    line = null;

                if (!colorsame)
                    color = null;

                if (!weightsame)
                    weight = VdConstLineWeight.vdLnWtInvalid;

                if (!hatchsame)
                    hatch = null;

                if (!scalesame)
                    scale = double.NaN;

                if (!anglesame)
                    angle = double.NaN;

                if (!heightsame)
                    height = double.NaN;

                if (!alignsame)
                    align = VdConstHorJust.vdTextHorInvalid;



                ValuesUpdate(doc, line, color, weight, hatch, scale, angle, close, spline, height, align);

            }

            // Runs on every call: a control is usable only while the program is idle and the last
            // scan found its property.
            Utility.MenuEnable(Master.FormatLine    , idle && linefound);
            Utility.MenuEnable(Master.FormatColor    , idle && colorfound);
            Utility.MenuEnable(Master.FormatWidth    , idle && weightfound);
            Utility.MenuEnable(Master.FormatFill    , idle && hatchfound);
            Utility.MenuEnable(Master.FormatScale    , idle && scalefound);
            Utility.MenuEnable(Master.FormatAngle    , idle && anglefound);
            Utility.MenuEnable(Master.FormatClose    , idle && polyfound);
            Utility.MenuEnable(Master.FormatSpline    , idle && polyfound);
            Utility.MenuEnable(Master.FormatHeight    , idle && heightfound);
            Utility.MenuEnable(Master.FormatAlign    , idle && alignfound);

            // When Master.Action reports FormatPick, the item stays enabled even while not idle,
            // and it is shown as checked.
            bool checkvalue = Master.Action("FormatPick");
            Utility.MenuEnable(Master.FormatPick, idle | checkvalue);
            Utility.MenuCheck(Master.FormatPick, checkvalue);

            Utility.MenuEnable(Master.FormatReset    , idle);

            // Clearing both flags last means later calls skip the rebuild and the scan until
            // DocumentChanged, SelectionChanged or DataUpdate sets them again.
            updating = false;
            styleupdate = false;
            selectionupdate = false;

        }

        /// <summary>
        /// Writes one set of values into the controls and turns each blank marker into
        /// SelectedIndex -1 or an empty display. Callers set updating first so these writes are not
        /// read as edits.
        /// </summary>
        void ValuesUpdate(vdDocument doc, vdLineType line, vdColor color, VdConstLineWeight weight, vdHatchPattern hatch, double scale, double angle, CheckState close, CheckState spline, double height, VdConstHorJust align)
        {

            if (line == null)
                Master.FormatLine.SelectedIndex = -1;

            else if (line == doc.LineTypes.ByLayer)
                Master.FormatLine.SelectedIndex = 0;

            else if (line == doc.LineTypes.ByBlock)
                Master.FormatLine.SelectedIndex = 1;

            else
                Master.FormatLine.SelectedIndex = Master.FormatLine.Items.IndexOf(line.Name);

            // Tag remembers the shown text, as it does for the text fields below.
            Master.FormatLine.Tag = Master.FormatLine.Text;

            Master.FormatColor.Color        = color;

            if (weight == VdConstLineWeight.vdLnWtInvalid)
                Master.FormatWidth.SelectedIndex = -1;

            else if (weight == VdConstLineWeight.LW_DEFAULT)
                Master.FormatWidth.SelectedIndex = 0;

            else if (weight == VdConstLineWeight.LW_BYLAYER)
                Master.FormatWidth.SelectedIndex = 1;

            else if (weight == VdConstLineWeight.LW_BYBLOCK)
                Master.FormatWidth.SelectedIndex = 2;

            else
            {

                var value = ((int)weight / 100.0).ToString("0.00", CultureInfo.InvariantCulture) + " mm";
                var index = Master.FormatWidth.Items.IndexOf(value);

                // A weight without a matching label is appended so it can still be shown as
                // selected.
                if (index == -1)
                    index = Master.FormatWidth.Items.Add(value);

                Master.FormatWidth.SelectedIndex = index;
            }

            if (hatch == null)
                Master.FormatFill.SelectedIndex = -1;
            else
                Master.FormatFill.SelectedIndex = Master.FormatFill.Items.IndexOf(hatch.Name);

            // The formatted text, including whatever Utility.NumberFormat makes of a NaN, is also
            // stored in Tag. Value_KeyDown uses it for Escape, and Value_Validating uses it to
            // detect a real change.
            Master.FormatScale.Text = Utility.NumberFormat(Master, scale, Utility.NumberUnit.Scale);
            Master.FormatScale.Tag = Master.FormatScale.Text;

            Master.FormatAngle.Text = Utility.NumberFormat(Master, angle, Utility.NumberUnit.Angle);
            Master.FormatAngle.Tag = Master.FormatAngle.Text;

            Master.FormatHeight.Text = Utility.NumberFormat(Master, height, Utility.NumberUnit.Drawing);
            Master.FormatHeight.Tag = Master.FormatHeight.Text;

            // The buttons hold only Checked, so Indeterminate is shown as unchecked together with
            // a separate image.
            Master.FormatClose.Checked = (close == CheckState.Checked);

            if (close == CheckState.Indeterminate)
                Master.FormatClose.Image = Properties.Resources.InsertPolyCloseInd;
            else
                Master.FormatClose.Image = Properties.Resources.InsertPolyClose;

            Master.FormatSpline.Checked = (spline == CheckState.Checked);

            if (spline == CheckState.Indeterminate)
                Master.FormatSpline.Image = Properties.Resources.FormatSplineInd;
            else
                Master.FormatSpline.Image = Properties.Resources.FormatSpline;

            // Indices 0 to 2 are left, center and right; any other justification shows blank.
            if (align == VdConstHorJust.vdTextHorInvalid)
                Master.FormatAlign.SelectedIndex = -1;

            else if (align == VdConstHorJust.vdTextHorLeft)
                Master.FormatAlign.SelectedIndex = 0;

            else if (align == VdConstHorJust.vdTextHorCenter)
                Master.FormatAlign.SelectedIndex = 1;

            else if (align == VdConstHorJust.vdTextHorRight)
                Master.FormatAlign.SelectedIndex = 2;

            else
                Master.FormatAlign.SelectedIndex = -1;

        }

        /// <summary>
        /// Binds the color box to the new document and marks both the lists and the values stale,
        /// because line types and hatch patterns come from the document.
        /// </summary>
        public override void DocumentChanged()
        {

            Master.FormatColor.SetDocument(Master.Document);

            styleupdate = true;
            selectionupdate = true;

        }

        /// <summary>
        /// Only the shown values depend on the selection, so the lists are kept.
        /// </summary>
        public override void SelectionChanged()
        {

            selectionupdate = true;

        }



        // Member methods

        public void SelectAll()
        {
            var selection = Master.Selection;

            // Selection events, modify events and undo recording are switched off while every
            // entity is selected, narrowed by a filter with Visible set to 1, and highlighted with
            // grips. This keeps the highlighting from creating undo entries or a burst of
            // notifications. Each Push and PushEnable must be matched by the Pop calls below, in
            // reverse order.
            selection.FreezeEvents = true;

            selection.Document.FreezeModifyEvents.Push(true);
            selection.Document.UndoHistory.PushEnable(false);

            selection.Select(RenderSelect.SelectingMode.voSelectAll, null);

            var filter = new vdFilterObject();

            filter.Visible = 1;
            selection.FilterSelect(filter);

            foreach (vdFigure vdFigure in selection)
            {

                vdFigure.HighLight = true;
                vdFigure.ShowGrips = true;

            }

            foreach (vdFigure vdFigure in selection)
                vdFigure.HighLight = vdFigure.ShowGrips = true;

            selection.Document.UndoHistory.PopEnable();
            selection.Document.FreezeModifyEvents.Pop();

            selection.FreezeEvents = false;

            // Redraws once after the batch, then notifies Master.SelectionChanged once for the
            // whole change.
            selection.Invalidate();
            Master.SelectionChanged();

        }

        public void SelectNone()
        {

            // Clears the selection through the shared helper and then notifies the master.
            Utility.SelectNone(Master.Selection);
            Master.SelectionChanged();

        }

        public void SelectFilter()
        {

            SelectDialog.Execute(this);

        }

        public void ClipboardCut()
        {

            // The copy and the erase share one undo group, so a single undo brings the entities
            // back. BeginWCS before and UpdateUCS after bracket the work, as in every clipboard
            // command here.
            var doc = Master.Document;
            var u = Utility.UndoBegin(doc);

            Utility.BeginWCS(Master);

            // The selection is cloned into an MMCLIP_ block and copied as one insert at the origin
            // with rotation 0 and unit scales, which leaves the coordinates unchanged.
            // ClipboardPaste looks for exactly this shape.
            var block = MakeClipboardBlock();
            var base_p = new gPoint(0, 0, 0);
            Master.Document.CommandAction.CmdClipCopy(new vdInsert(Master.Document, block, base_p, 0, 1, 1, 1), base_p);

            // The originals are erased only after the copy, inside the same undo group.
            Master.Document.CommandAction.CmdErase(Master.Selection);

            Utility.UpdateUCS(Master);

            Utility.UndoEnd(doc, false, u);

            // The erased entities must not stay selected.
            Utility.SelectNone(Master.Selection);

        }

        public void ClipboardCopy()
        {

            // Same as ClipboardCut but without the erase, and so without an undo group.
            Utility.BeginWCS(Master);

            var block = MakeClipboardBlock();

            var base_p = new gPoint(0, 0, 0);
            Master.Document.CommandAction.CmdClipCopy(new vdInsert(Master.Document, block, base_p, 0, 1, 1, 1), base_p);

            Utility.UpdateUCS(Master);
            Utility.SelectNone(Master.Selection);

        }

        public void ClipboardPaste()
        {

            var doc = Master.Document;

            // The selection is cleared first so nothing stays selected alongside the pasted
            // entities.
            Utility.SelectNone(Master.Selection);

            var u = Utility.UndoBegin(doc);

            Utility.BeginWCS(Master);

            // Reset so that a paste which adds nothing leaves it null and the unwrapping is
            // skipped.
            lastentity = null;

            var base_p = new gPoint(0, 0, 0);

            // The hook is attached only around CmdClipPaste, so lastentity ends up as the last
            // figure that paste added.
            Master.CAD.AfterAddItem += Paste_AfterAddItem;
            var pasted = Master.Document.CommandAction.CmdClipPaste(base_p);
            Master.CAD.AfterAddItem -= Paste_AfterAddItem;

            if (lastentity != null)
            {

                // Content copied by this class arrives as an insert of a block that holds exactly
                // one insert of an MMCLIP_ block. That wrapper is exploded and deleted, its block
                // is removed from the document, and the inner MMCLIP_ block is cloned into the
                // document and inserted at the origin. Pasted content of any other shape is left
                // as it is.
                if (lastentity is vdInsert insert && insert.Block != null && insert.Block.Entities.Count == 1)
                {

                    var insert2 = insert.Block.Entities[0] as vdInsert;

                    if (insert2 != null && insert2.Block.Name.StartsWith("MMCLIP_"))
                    {

                        var name = insert.Block.Name;
                        // Explode yields the wrapper's contents, and entities[0] is the inner
                        // insert checked above.
                        var entities = insert.Explode();
                        insert.Deleted = true;

                        // The wrapper's block is found by the name saved before exploding and
                        // removed so it does not stay in the block table.
                        var temp = doc.Blocks.FindName(name);

                        if (temp != null)
                            doc.Blocks.RemoveItem(temp);

                        var insert3 = entities[0] as vdInsert;
                        // The inner block is cloned into this document before being added and
                        // inserted by name.
                        var block = insert3.Block.Clone(doc) as vdBlock;

                        doc.Blocks.AddItem(block);

                        doc.CommandAction.CmdInsert(block.Name, new gPoint(0, 0, 0), 1.0, 1.0, 0.0);

                    }

                }

            }

            Utility.UpdateUCS(Master);
            // Closing the group makes the whole paste, unwrapping included, a single undo step.
            Utility.UndoEnd(doc, false, u);

        }

        /// <summary>
        /// Builds a new block named by Utility.UniqueBlockName with the MMCLIP_ prefix and fills it
        /// with clones of every selected figure. The block is returned without being added to
        /// doc.Blocks. InsUnits is copied so the block carries the drawing's units.
        /// </summary>
        vdBlock MakeClipboardBlock()
        {

            var doc = Master.Document;

            var block = new vdBlock(doc, Utility.UniqueBlockName(doc, "MMCLIP_"));

            block.InsUnits = doc.InsUnits;

            foreach (vdFigure vdFigure in Master.Selection)
                block.Entities.AddItem(vdFigure.Clone(doc) as vdFigure);

            return block;

        }

        void Paste_AfterAddItem(Object obj)
        {

            // Called for each item added during a paste; only the last one is kept.
            lastentity = obj as vdFigure;

        }

        void Value_KeyDown(Object sender, KeyEventArgs e)
        {

            // Enter runs the same validation as leaving the field, committing the value without
            // moving focus. Escape restores the text that ValuesUpdate saved in Tag.
            // SuppressKeyPress stops the key from reaching the control.
            var control = sender as Control;

            if (e.KeyCode == Keys.Return)
            {

                Value_Validating(sender, new CancelEventArgs(false));
                e.SuppressKeyPress = true;

            }
            else if (e.KeyCode == Keys.Escape)
            {

                control.Text = control.Tag as string;
                e.SuppressKeyPress = true;

            }
            

        }

        void Value_Validating(Object sender, CancelEventArgs e)
        {

            // Ignores validation caused by the class's own writes to the controls.
            if (updating)
                return;

            var control = sender as Control;
            var doc = Master.Document;
            var selection = Master.Selection;
            var number = 0.0;

            // Each numeric field must parse through Utility.NumberValidate. In the weight box,
            // only text that is not one of its own labels is parsed.
            if (sender == Master.FormatWidth)
            {

                if (Master.FormatWidth.Items.IndexOf(Master.FormatWidth.Text) == -1)
                    e.Cancel = !Utility.NumberValidate(doc, Master.FormatWidth.Text, out number, double.NaN, Utility.NumberUnit.Neutral, true);

            }
            else if (sender == Master.FormatScale)
                e.Cancel = !Utility.NumberValidate(doc, Master.FormatScale.Text, out number, double.NaN, Utility.NumberUnit.Neutral, true);

            else if (sender == Master.FormatAngle)
                e.Cancel = !Utility.NumberValidate(doc, Master.FormatAngle.Text, out number, double.NaN, Utility.NumberUnit.Neutral, true);

            else if (sender == Master.FormatHeight)
                e.Cancel = !Utility.NumberValidate(doc, Master.FormatHeight.Text, out number, double.NaN, Utility.NumberUnit.Neutral, true);

            // On failure the text is selected for retyping and e.Cancel stays set, which in
            // WinForms keeps focus in the control.
            if (e.Cancel)
            {

                if (control is TextBox)
                    (control as TextBox).SelectAll();

                if (control is ComboBox)
                    (control as ComboBox).SelectAll();

                Utility.Beep();

                return;

            }

            // Nothing is written unless the text differs from what ValuesUpdate last showed, so
            // tabbing through an unchanged field does not touch the selection.
            if (!Utility.StringEqual(control.Text, control.Tag as string))
                DataUpdate(sender);

        }

        void Value_Selected(Object sender, EventArgs e)
        {

            if (updating)
                return;

            // A committed combo box choice or button click is applied at once.
            DataUpdate(sender);

        }

        void DataUpdate(Object sender)
        {

            // sender names the control that changed, and only its property is written. A null
            // sender, as passed by FormatPick and FormatReset, writes every property whose control
            // holds a value. All values are read from the controls first and then written inside
            // one undo group.
            var doc = Master.Document;
            var selection = Master.Selection;
            var count = selection.Count;

            #region Data values

            // Line

            var dataline = (sender == null || sender == Master.FormatLine) && Master.FormatLine.SelectedIndex != -1;
            // Indices 0 and 1 are the fixed ByLayer and ByBlock entries; any other index is looked
            // up by the shown name.
            vdLineType line = null;

            if (Master.FormatLine.SelectedIndex == 0)
                line = doc.LineTypes.ByLayer;
            else if (Master.FormatLine.SelectedIndex == 1)
                line = doc.LineTypes.ByBlock;
            else
                line = doc.LineTypes.FindName(Master.FormatLine.Text);

            // Weight

            var dataweight = (sender == null || sender == Master.FormatWidth) && Master.FormatWidth.SelectedIndex != -1;
            // Index 0 keeps LW_DEFAULT. Above 2, the label's first four characters are parsed and
            // multiplied by 100 before the cast to the enum, so "0.25 mm" gives 0.25 * 100 = 25.
            VdConstLineWeight weight = VdConstLineWeight.LW_DEFAULT;

            if (Master.FormatWidth.SelectedIndex == 1)
                weight = VdConstLineWeight.LW_BYLAYER;
            else if (Master.FormatWidth.SelectedIndex == 2)
                weight = VdConstLineWeight.LW_BYBLOCK;
            else if (Master.FormatWidth.SelectedIndex > 2)
                weight = (VdConstLineWeight)(int)(Utility.NumberValue(doc, Master.FormatWidth.Text.Substring(0, 4), Utility.NumberUnit.Drawing) * 100);

            // Typescale

            var datascale = (sender == null || sender == Master.FormatScale) && !Utility.StringEmpty(Master.FormatScale.Text);
            // A text field counts only when it is not empty, so a field left blank for a mixed
            // selection gives datascale false and the parsed number is not used.
            var scale = Utility.NumberValue(doc, Master.FormatScale.Text, Utility.NumberUnit.Scale);

            // Color

            var datacolor = Master.FormatColor.Color;
            // && binds tighter than ||, so a null sender always applies the color, while a color
            // box event applies it only when a color is chosen.
            var colorprogram = sender == null || sender == Master.FormatColor && datacolor != null;

            // Angle

            var dataangle = (sender == null || sender == Master.FormatAngle) && !Utility.StringEmpty(Master.FormatAngle.Text) && count != 0;
            // Angle, height, close and spline also need a selection, because the no-selection
            // branch below writes no document default for them.
            var angle = Utility.NumberValue(doc, Master.FormatAngle.Text, Utility.NumberUnit.Angle);

            // Fill

            var datafill = (sender == null || sender == Master.FormatFill) && Master.FormatFill.SelectedIndex != -1;
            vdHatchPattern fill = null;

            // The pattern is looked up by the shown name only when the fill box has a selection.
            if (datafill)
                fill = doc.HatchPatterns.FindName(Master.FormatFill.Text);

            // Height

            var dataheight = (sender == null || sender == Master.FormatHeight) && !Utility.StringEmpty(Master.FormatHeight.Text) && count != 0;
            var height = Utility.NumberValue(doc, Master.FormatHeight.Text, Utility.NumberUnit.Drawing);

            // Close

            var dataclose = (sender == null || sender == Master.FormatClose) && count != 0;
            VdConstPlineFlag close = Master.FormatClose.Checked ? VdConstPlineFlag.PlFlagOPEN : VdConstPlineFlag.PlFlagCLOSE;

            // Spline

            var dataspline = (sender == null || sender == Master.FormatSpline) && count != 0;
            VdConstSplineFlag spline = Master.FormatSpline.Checked ? VdConstSplineFlag.SFlagSTANDARD : VdConstSplineFlag.SFlagQUADRATIC;

            // Align

            var dataalign = (sender == null || sender == Master.FormatAlign);
            // Any index other than 1 or 2 gives left alignment. Unlike the combo boxes above,
            // dataalign does not look at SelectedIndex.
            var align = VdConstHorJust.vdTextHorLeft;

            if (Master.FormatAlign.SelectedIndex == 1)
                align = VdConstHorJust.vdTextHorCenter;

            else if (Master.FormatAlign.SelectedIndex == 2)
                align = VdConstHorJust.vdTextHorRight;

            #endregion

            // Update data

            var u = Utility.UndoBegin(doc);

            // With no selection, the values become the document's active defaults, which
            // MenuUpdate shows when nothing is selected. Scale and color also go to the active
            // hatch properties, matching how a polyhatch's scale and fill color are read.
            if (count == 0)
            {

                if (dataline)
                    doc.ActiveLineType = line;

                if (dataweight)
                {

                    // PenWidth is cleared before the weight is set, because MenuUpdate treats a
                    // nonzero PenWidth as a mixed weight.
                    doc.ActivePenWidth = 0.0;
                    doc.ActiveLineWeight = weight;

                }

                if (datascale)
                {

                    doc.LineTypeScale = scale;
                    doc.ActiveHatchProperties.HatchScale = scale;

                }

                if (colorprogram)
                {

                    doc.ActivePenColor = datacolor;
                    doc.ActiveHatchProperties.FillColor = datacolor;

                }

                if (datafill)
                {

                    doc.ActiveHatchProperties.HatchPattern = fill;
                    doc.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeSolid;

                }

                if (dataalign)
                    doc.ActiveTextHorJustify = align;

            }
            else
            {

                for (var i = 0; i < count; i++)
                {

                    // Progress is shown only for edits that touch more than one entity.
                    if (count > 1)
                        Master.Progress.Percent(Utility.Percent(i, count));

                    var entity = selection[i];

                    // Invalidating before and after Update lets both the old and the new extent of
                    // the entity be redrawn.
                    entity.Invalidate();

                    if (dataline)
                        entity.LineType = line;

                    if (dataweight)
                    {

                        entity.PenWidth = 0.0;
                        entity.LineWeight = weight;

                    }

                    // Scale goes to the same property MenuUpdate reads for each kind: all three
                    // insert axes, the hatch scale, or the line type scale.
                    if (datascale)
                        if (entity is vdInsert)
                        {

                            (entity as vdInsert).Xscale = scale;
                            (entity as vdInsert).Yscale = scale;
                            (entity as vdInsert).Zscale = scale;

                        }
                        else if (entity is vdPolyhatch)
                        {
                            if ((entity as vdPolyhatch).HatchProperties != null)
                                (entity as vdPolyhatch).HatchProperties.HatchScale = scale;
                        }

                        else
                            entity.LineTypeScale = scale;

                    // A polyhatch with hatch properties gets the color as both its fill color and
                    // its pen color.
                    if (colorprogram)
                    {

                        if (entity is vdPolyhatch && (entity as vdPolyhatch).HatchProperties != null)
                            (entity as vdPolyhatch).HatchProperties.FillColor = datacolor;

                        entity.PenColor = datacolor;

                    }

                    // The angle goes to the same per-kind property MenuUpdate reads; entities
                    // without a rotation are left unchanged.
                    if (dataangle)
                        if (entity is vdPolyhatch && (entity as vdPolyhatch).HatchProperties != null)
                            (entity as vdPolyhatch).HatchProperties.HatchAngle = angle;

                        else if (entity is vdImage)
                            angle = (entity as vdImage).Rotation = angle;

                        else if (entity is vdText)
                            angle = (entity as vdText).Rotation = angle;

                        else if (entity is vdMText)
                            angle = (entity as vdMText).Rotation = angle;

                        else if (entity is vdLeader && (entity as vdLeader).LeaderMText != null)
                            angle = (entity as vdLeader).LeaderMText.Rotation = angle;

                        else if (entity is vdInsert)
                            angle = (entity as vdInsert).Rotation = angle;

                    // Setting the pattern also switches the hatch to hatch fill mode.
                    if (datafill && entity is vdPolyhatch && (entity as vdPolyhatch).HatchProperties != null)
                    {

                        (entity as vdPolyhatch).HatchProperties.FillMode = VdConstFill.vdFillModeHatch;
                        (entity as vdPolyhatch).HatchProperties.HatchPattern = fill;

                    }

                    // Height goes to TextHeight for dimensions and to Height for text, MText and a
                    // leader's MText.
                    if (dataheight)
                        if (entity is vdDimension)
                            (entity as vdDimension).TextHeight = height;

                        else if (entity is vdText)
                            (entity as vdText).Height = height;

                        else if (entity is vdMText)
                            (entity as vdMText).Height = height;

                        else if (entity is vdLeader && (entity as vdLeader).LeaderMText != null)
                            (entity as vdLeader).LeaderMText.Height = height;

                    // Close and spline change polylines only; other entities ignore them.
                    if (dataclose)
                        if (entity is vdPolyline)
                            (entity as vdPolyline).Flag = close;

                    if (dataspline)
                        if (entity is vdPolyline)
                            (entity as vdPolyline).SPlineFlag = spline;

                    // Alignment is written to text and MText only. Leaders are left unchanged,
                    // even though MenuUpdate reads theirs.
                    if (dataalign)
                        if (entity is vdText)
                            (entity as vdText).HorJustify = align;

                        else if (entity is vdMText)
                            (entity as vdMText).HorJustify = align;

                    entity.Update();

                    entity.Invalidate();

                }

                if (count > 1)
                    Master.Progress.Percent(0);

            }

            // Closing the group makes the whole edit one undo step. Setting selectionupdate makes
            // the following MenuUpdate rescan, so the controls show what the selection now holds.
            Utility.UndoEnd(doc, false, u);

            selectionupdate = true;
            MenuUpdate();
        }

        /// <summary>
        /// Asks the user to pick an entity, loads its formatting into the controls and applies all
        /// of it with DataUpdate(null). The values go to the current selection, or to the document
        /// defaults when nothing is selected. Each value is read from the one picked entity, with
        /// no check for mixed values.
        /// </summary>
        public void FormatPick()
        {

            var doc = Master.Document;
            vdFigure entity = null;
            gPoint pnt = null;

            doc.Prompt("Osoita kappale, jonka muotoilu asetetaan.");
            doc.ActionUtility.getUserEntity(out entity, out pnt);
            doc.Prompt(null);

            if (entity != null)
            {

                // updating covers only the ValuesUpdate call, so the control writes are not taken
                // as edits.
                updating = true;

                var line = entity.LineType;
                var color = entity.PenColor;

                if (entity is vdPolyhatch && (entity as vdPolyhatch).HatchProperties != null)
                    color = (entity as vdPolyhatch).HatchProperties.FillColor;

                var weight = entity.LineWeight;
                vdHatchPattern fill = null;

                if (entity is vdPolyhatch && (entity as vdPolyhatch).HatchProperties != null)
                    fill = (entity as vdPolyhatch).HatchProperties.HatchPattern;

                // A polyhatch's hatch scale comes first, then an insert's X scale, and otherwise
                // the line type scale.
                var scale = entity.LineTypeScale;

                if (entity is vdPolyhatch && (entity as vdPolyhatch).HatchProperties != null)
                    scale = (entity as vdPolyhatch).HatchProperties.HatchScale;

                else if (entity is vdInsert)
                    scale = (entity as vdInsert).Xscale;

                var angle = double.NaN;

                if (entity is vdPolyhatch && (entity as vdPolyhatch).HatchProperties != null)
                    angle = (entity as vdPolyhatch).HatchProperties.HatchAngle;

                else if (entity is vdImage)
                    angle = (entity as vdImage).Rotation;

                else if (entity is vdText)
                    angle = (entity as vdText).Rotation;

                else if (entity is vdMText)
                    angle = (entity as vdMText).Rotation;

                else if (entity is vdInsert)
                    angle = (entity as vdInsert).Rotation;

                // Leaders are not read here, so picking one leaves the height as NaN.
                var height = double.NaN;

                if (entity is vdDimension)
                    height = (entity as vdDimension).TextHeight;

                else if (entity is vdText)
                    height = (entity as vdText).Height;

                else if (entity is vdMText)
                    height = (entity as vdMText).Height;

                var close = CheckState.Unchecked;
                var spline = CheckState.Unchecked;

                if (entity is vdPolyline)
                {

                    if ((entity as vdPolyline).Flag != VdConstPlineFlag.PlFlagCLOSE)
                        close = CheckState.Checked;

                    if ((entity as vdPolyline).SPlineFlag == VdConstSplineFlag.SFlagSTANDARD)
                        spline = CheckState.Checked;

                }

                // Only text and MText supply an alignment; any other pick leaves it invalid, which
                // shows blank.
                var align = VdConstHorJust.vdTextHorInvalid;

                if (entity is vdText)
                    align = (entity as vdText).HorJustify;

                else if (entity is vdMText)
                    align = (entity as vdMText).HorJustify;

                ValuesUpdate(doc, line, color, weight, fill, scale, angle, close, spline, height, align);

                updating = false;
                DataUpdate(null);

            }

        }

        /// <summary>
        /// Loads fixed defaults (ByLayer line type, color and weight, the SOLID pattern, scale 1,
        /// angle and height 0 and left alignment) and applies them all with DataUpdate(null).
        /// Angle, height, close and spline are written only when something is selected. DataUpdate
        /// ends in MenuUpdate, which clears updating again.
        /// </summary>
        public void FormatReset()
        {

            var doc = Master.Document;

            updating = true;

            ValuesUpdate(doc, doc.LineTypes.ByLayer, new vdColor(vdColor.ColorType.ByLayer), VdConstLineWeight.LW_BYLAYER, doc.HatchPatterns.FindName("SOLID"), 1.0, 0, CheckState.Checked, CheckState.Checked, 0, VdConstHorJust.vdTextHorLeft);

            updating = true;

            DataUpdate(null);

        }

    }

}
