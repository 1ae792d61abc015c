/*
 * Configures the VectorDraw CAD control held by MasterForm and keeps a few stored preferences for
 * other code to read. The constructor sets library-wide tolerances and behaviour flags, loads
 * New.vdcl from the startup folder as a template, blanks its file name, runs Update with settings
 * and document on, then clears the undo history so that setup cannot be undone. Update reads
 * values through Utility.SettingRead and writes them onto the active document. Its flags pick the
 * work: settings for user preferences, document for styles, line types, hatches, layers and modes,
 * and unit to record the changes as one undo step instead of pausing undo.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using VectorDraw.Actions;
using VectorDraw.Geometry;
using VectorDraw.Professional.Actions;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.CommandActions;

namespace mm
{
    class Settings
    {
        /// <summary>
        /// Owner of the CAD control every method works on; assigned once in the constructor.
        /// </summary>
        public readonly MasterForm Master;
        /// <summary>
        /// Decimal places used for linear units when the document is in meters; PrecisionMM is used
        /// for any other unit.
        /// </summary>
        public short PrecisionM { get; private set; } = 3;
        public short PrecisionMM { get; private set; } = 0;
        public bool Axis { get; private set; } = false;
        public bool Autofocus { get; private set; } = false;
        /// <summary>
        /// Stays at its previous value whenever the stored tolerance fails validation in Update.
        /// </summary>
        public double Tolerance { get; private set; } = 1.0;
        public Settings(MasterForm master)
        {
            Master = master;
            // One epsilon of 1e-6 is used for every geometric comparison; these are static library
            // globals, so they affect all documents in the process.
            double geomEquality = 0.000001;
            VectorDraw.Geometry.Globals.DefaultAngularEquality = geomEquality;
            VectorDraw.Geometry.Globals.DefaultAreaEquality = geomEquality;
            VectorDraw.Geometry.Globals.DefaultBulgeEquality = geomEquality;
            VectorDraw.Geometry.Globals.DefaultCompareZEquality = geomEquality;
            VectorDraw.Geometry.Globals.DefaultIntersectEquality = geomEquality;
            VectorDraw.Geometry.Globals.DefaultLinearEquality = geomEquality;
            VectorDraw.Geometry.Globals.DefaultPointEquality = geomEquality;
            VectorDraw.Geometry.Globals.DefaultPointOnPlaneEquality = geomEquality;
            VectorDraw.Geometry.Globals.DefaultScaleEquality = geomEquality;
            VectorDraw.Geometry.Globals.DefaultVectorEquality = geomEquality;
            VectorDraw.Actions.BaseAction.DoEventsWithWin32API = true;
            VectorDraw.Actions.BaseAction.OsnapCrossPointsAddvalue = OsnapPoints.OsnapCrossPointsAddenum.None;
            VectorDraw.Geometry.PlineOperations.UseAdvancedAlgorithm = PlineOperations.AdvancedAlgorithm.None;
            Master.CAD.inputDeviceManager.TouchGesture.Actions = TouchGestureActions.Zoom | TouchGestureActions.Pan;
            // Auto-grips are off at control level here but switched on for the document below.
            Master.CAD.EnableAutoGripOn = false;
            Master.CAD.DisableVdrawDxf = false; // EXTREMELY IMPORTANT - activate to 'debug' by allowing regular but much SLOWER DXF file reading

            // A document must exist before ActiveDocument is read on the next line.
            Master.CAD.EnsureDocument();
            vdDocument doc = Master.CAD.ActiveDocument;
            doc.ActionScaleMode = ActionGetTranfromSelection.ScaleModeFlag.AsIsWithFormulaSupport;
            doc.EnableAutoGripOn = true; // enable grips only when something is selected 
            // Loads the template file next to the executable to pick up default styles and
            // settings.
            doc.TryOpen(Application.StartupPath + "\\New.vdcl"); // setup defaut settings from vdcl
            // Blanks the name so the loaded template does not become the document's file name.
            doc.FileName = "";
            // unit is false, so Update pauses undo recording instead of opening an undo step; the
            // next line then drops anything recorded by TryOpen.
            Update(true, true, false);
            doc.UndoHistory.Clear();
        }
         /// <summary>
         /// Must run against an existing active document. The settings and document flags choose
         /// which blocks run, while the units and text-style sizing always run.
         /// </summary>
         public void Update(bool settings, bool document, bool unit)
        {
            vdDocument doc = Master.CAD.ActiveDocument;
            int undo = 0;
            // Every branch is matched at the end of this method: UndoBegin pairs with UndoEnd
            // using the returned value, and PushEnable(false) pairs with PopEnable, which restores
            // the earlier recording state.
            if (unit) undo = Utility.UndoBegin(doc);
            else doc.UndoHistory.PushEnable(false);

            // *** UNITS ***
            double tolerance = 0.0;
            // Tolerance changes only when NumberValidate accepts the stored text, which is read in
            // mm with a default of "1".
            if (Utility.NumberValidate(doc, Utility.SettingRead("Kuva", "Toleranssi", "1"), out tolerance, 1, Utility.NumberUnit.mm, false))
                Tolerance = tolerance;

            PrecisionM = (short)Utility.SettingRead("Kuva", "Metri", 3);
            PrecisionMM = (short)Utility.SettingRead("Kuva", "Milli", 0);
            doc.lunits.UType = LUnits.LUnitType.Decimal;
            // A meters document gets PrecisionM decimals (3 by default) and any other unit gets
            // PrecisionMM (0 by default).
            doc.lunits.Precision = (doc.InsUnits == vdDocument.InsUnitsEnum.InsUnitMeters) ? PrecisionM : PrecisionMM;
            // A stored 1 selects degrees and any other value selects grads; the direction below
            // likewise maps 0 to counter-clockwise and anything else to clockwise.
            doc.aunits.UType = (Utility.SettingRead("Kuva", "Kulmayksikkö", 1) == 1) ? AUnits.AUnitType.Degrees : AUnits.AUnitType.Grads;
            doc.aunits.AngleBase = 0.0;
            doc.aunits.Direction = (Utility.SettingRead("Kuva", "Kulmasuunta", 0) == 0) ? AUnits.AngleDirection.CounterClockwise : AUnits.AngleDirection.Clockwise;
            doc.aunits.Precision = (short)Utility.SettingRead("Kuva", "Kulma", 4);

            // *** TEXT ***
            double height = Utility.NumberValue(doc, Utility.SettingRead("Kuva", "Merkki", "500"), Utility.NumberUnit.mm);
            // The _VAKIO text style is copied from Program.Defaults only when document is true;
            // without it, a missing style just skips the height update.
            vdTextstyle txtEmphasized = doc.TextStyles.FindName("_VAKIO");
            if ((document) && (txtEmphasized == null))
            {
                txtEmphasized = (vdTextstyle)Program.Defaults.Document.TextStyles.FindName("_VAKIO").Clone(doc);
                doc.TextStyles.AddItem(txtEmphasized);
            }
            if (txtEmphasized != null)
            {
                txtEmphasized.Height = height; doc.ActiveTextStyle = txtEmphasized;
            }

            vdDimstyle dimEmphasized = doc.DimStyles.FindName("_VAKIO");
            if ((document) && (dimEmphasized == null))
            {
                dimEmphasized = (vdDimstyle)Program.Defaults.Document.DimStyles.FindName("_VAKIO").Clone(doc);
                doc.DimStyles.AddItem(dimEmphasized);
            }
            if (dimEmphasized != null)
            {
                // Dimension sizes follow the text height read above; with the default 500 mm, text
                // and arrows get 500, TextDist 50, ExtLineDist1 250 and ExtLineDist2 50.
                dimEmphasized.TextHeight = height; dimEmphasized.ArrowSize = height;
                dimEmphasized.TextDist = height * .1; dimEmphasized.ExtLineDist1 = height * .5; dimEmphasized.ExtLineDist2 = height * .1;
                // Copies the unit precisions set above, so the units section must run before this
                // one.
                dimEmphasized.DecimalPrecision = doc.lunits.Precision; dimEmphasized.DimAdec = doc.aunits.Precision; dimEmphasized.DimAunit = doc.aunits.UType;
                // Only _VAKIO becomes the active dimension style; _NUOLI below gets the same sizes
                // but is not activated.
                doc.ActiveDimStyle = dimEmphasized;
            }
            dimEmphasized = doc.DimStyles.FindName("_NUOLI");
            if ((document) && (dimEmphasized == null))
            {
                dimEmphasized = (vdDimstyle)Program.Defaults.Document.DimStyles.FindName("_NUOLI").Clone(doc);
                doc.DimStyles.AddItem(dimEmphasized);
            }
            if (dimEmphasized != null)
            {
                dimEmphasized.TextHeight = height; dimEmphasized.ArrowSize = height;
                dimEmphasized.TextDist = height * .1; dimEmphasized.ExtLineDist1 = height * .5; dimEmphasized.ExtLineDist2 = height * .1;
                dimEmphasized.DecimalPrecision = doc.lunits.Precision; dimEmphasized.DimAdec = doc.aunits.Precision; dimEmphasized.DimAunit = doc.aunits.UType;
            }

            // *** UCS ***
            if (document)
            {
                // UCSView is set before UpdateUCS so the UCS update sees it.
                Master.UCSView = true; Utility.UpdateUCS(Master);
            }

            if (document)
            {
                // *** SETTINGS ***
                doc.EnableActiveLayerFrozen = true;
                doc.GlobalRenderProperties.ShowHatches = true;
                doc.LineWeightDisplay = true;
                doc.AltTTFFont = Master.Font;
                doc.BackupOnSave = true;
                doc.DisableZoomOnResize = true;
                doc.EdgeExtendTrim = true;
                doc.EnableFullCircleArc = true;
                doc.EnableToolTips = false;
                doc.EnableUrls = false;
                doc.EntitySelectMode = VectorDraw.Render.PickEntityMode.ImpliedWindows;
                doc.GlobalRenderProperties.Wire2dUseFontOutLines = VectorDraw.Render.vdRenderGlobalProperties.Wire2dUseFontOutLinesFlag.Always;
                doc.GlobalRenderProperties.OpenGlAntializing = 4;
                doc.GlobalRenderProperties.OpenGlAntializingWidth = 1;
                doc.GlobalRenderProperties.ActionProperties = VectorDraw.Render.vdRenderGlobalProperties.ActionFlags.Icons;
                doc.GlobalRenderProperties.StrechText = false;
                doc.GlobalRenderProperties.ShowQuickText = false;
                doc.GlobalRenderProperties.AxisSize = 32;
                doc.PenCapsSquare = false;
                doc.ViewCube.Display = 
                    vdViewCube.ViewCubeDisplayFlags.Enable | 
                    vdViewCube.ViewCubeDisplayFlags.TopPlanView | 
                    vdViewCube.ViewCubeDisplayFlags.FrontPlanView | 
                    vdViewCube.ViewCubeDisplayFlags.Desktop |
                    vdViewCube.ViewCubeDisplayFlags.UCSMenu; 
                doc.ViewCube.Size = vdViewCube.CubeSize.Smallest;
                doc.ViewCube.Location = vdViewCube.CubeLocationFlag.BottomRight;
                doc.ViewCube.Opacity = 100;
                doc.Groups.IgnoreGroups = true;

                // Remaps two render modes: Render becomes Shade and DirectX9C becomes Wire2d.
                if (doc.RenderMode == VectorDraw.Render.vdRender.Mode.Render) doc.RenderMode = VectorDraw.Render.vdRender.Mode.Shade;
                if (doc.RenderMode == VectorDraw.Render.vdRender.Mode.DirectX9C) doc.RenderMode = VectorDraw.Render.vdRender.Mode.Wire2d;
                doc.GlobalRenderProperties.LineDrawQualityMode = VectorDraw.Render.vdRender.RenderingQualityMode.High;
                // Edges are drawn black only in ShadeOn mode and are transparent otherwise.
                doc.GlobalRenderProperties.EdgeColor = (doc.RenderMode == VectorDraw.Render.vdRender.Mode.ShadeOn) ? Color.Black : Color.Transparent;
                doc.GlobalRenderProperties.EdgePenWidth = 0.0f;

                Size size = Screen.PrimaryScreen.Bounds.Size;
                // Width and height are maximised separately across all screens; screens of
                // 1920x1080 and 1280x1440 give 1920x1440.
                foreach (var scr in Screen.AllScreens) { size.Width = Math.Max(size.Width, scr.Bounds.Width); size.Height = Math.Max(size.Height, scr.Bounds.Height); }
                doc.GlobalRenderProperties.MaxRenderingScreenSize = size; 
                // Called after the new maximum size is set so the context is rebuilt with it.
                doc.GlobalRenderProperties.ResetOpenGLContext();

                vdLayout model = doc.Model;
                doc.ProjectionTrimExtend = vdDocument.ProjectionTrimExtendEnum.ExtendAndTrim;
                model.MouseElevation = 0;
                if (doc.World2UserMatrix.Zdir.Is001()) doc.World2UserMatrix.A23 = 0; // set elevation to 0 in 2d (happens when using import from dwg and dxf)

                // *** MODES ***
                doc.OsnapTrack = OsnapTrackFlag.None;
                doc.OsnapModePreserve = true;
                doc.osnapMode = (OsnapMode)Utility.SettingRead("Käyttö", "Tartunta", 0);
                // The XOR runs only after the flag is found set, so it always clears the flag; the
                // same pattern clears Perpendicular, Tangent and Apparent below.
                if ((doc.osnapMode & OsnapMode.VirtualIntersection) != 0) doc.osnapMode ^= OsnapMode.VirtualIntersection;
                if (((doc.osnapMode & OsnapMode.Midpoint) != 0) || ((doc.osnapMode & OsnapMode.Center) != 0)) // minimize the risk of cad getting stuck
                {
                    // Midpoint and Center are kept together: if either is stored, both are
                    // switched on.
                    doc.osnapMode |= OsnapMode.Midpoint; doc.osnapMode |= OsnapMode.Center;
                }
                if ((doc.osnapMode & OsnapMode.Perpendicular) != 0) doc.osnapMode ^= OsnapMode.Perpendicular;
                if ((doc.osnapMode & OsnapMode.Tangent) != 0) doc.osnapMode ^= OsnapMode.Tangent;
                if ((doc.osnapMode & OsnapMode.Apparent) != 0) doc.osnapMode ^= OsnapMode.Apparent;
                // Writes the cleaned-up mask back so the stored value matches what the document
                // uses.
                Utility.SettingWrite("Käyttö", "Tartunta", (int)doc.osnapMode);
                model.OrthoMode = false;
                model.GridMode = false;
                model.SnapMode = false;
                model.PerspectiveMod = 0;
                model.SnapAngle = 0.0;
                model.SnapBase = new gPoint(0.0, 0.0, 0.0);
                model.SnapIso = 0;
                model.SnapStyle = 0;
                model.CurveResolution = 1500;
                model.DisableShowPrinterPaper = true;
                doc.ExtraGrips = 0; // no grips for vector, pline, arc,...
                doc.GripBlock = vdDocument.VdConstGripBlock.NoBlockIfSelected2;
                doc.ActiveLineType = doc.LineTypes.ByLayer;
                doc.ActiveLineWeight = VdConstLineWeight.LW_BYLAYER;
                // The hatch fill colour below copies this ByLayer colour, so this line must come
                // first.
                doc.ActivePenColor = new vdColor(vdColor.ColorType.ByLayer); // default to by layer
                doc.ActivePenWidth = 0;
                doc.ActiveTextHorJustify = VdConstHorJust.vdTextHorLeft;
                doc.ActiveTextVerJustify = VdConstVerJust.vdTextVerBaseline;
                doc.ActiveThickness = 0;
                doc.FileProperties.Author = License.User;
                doc.FileProperties.Title = "mMies / mMestari -tiedosto";
                doc.FileProperties.SaveImagePreview = true;
                doc.FileProperties.DoublePrecision = 17;

                // *** DEFAULT LINETYPES ***
                vdLineType lnTyp = doc.LineTypes.FindName("_JATKUVA");
                // Each line type is added only when missing, so an existing definition with the
                // same name keeps its own pattern. _JATKUVA comes from Solid, the others from the
                // named defaults DASHED, DASHDOT and DOT.
                if (lnTyp == null)
                {
                    lnTyp = (vdLineType)Program.Defaults.Document.LineTypes.Solid.Clone(doc);
                    lnTyp.Name = "_JATKUVA";
                    doc.LineTypes.AddItem(lnTyp);
                }
                lnTyp = doc.LineTypes.FindName("_KATKO");
                if (lnTyp == null)
                {
                    vdLineType line = (vdLineType)Program.Defaults.Document.LineTypes.FindName("DASHED").Clone(doc);
                    line.Name = "_KATKO";
                    doc.LineTypes.AddItem(line);
                }
                lnTyp = doc.LineTypes.FindName("_PISTEKATKO");
                if (lnTyp == null)
                {
                    vdLineType line = (vdLineType)Program.Defaults.Document.LineTypes.FindName("DASHDOT").Clone(doc);
                    line.Name = "_PISTEKATKO";
                    doc.LineTypes.AddItem(line);
                }
                lnTyp = doc.LineTypes.FindName("_PISTE");
                if (lnTyp == null)
                {
                    vdLineType line = (vdLineType)Program.Defaults.Document.LineTypes.FindName("DOT").Clone(doc);
                    line.Name = "_PISTE";
                    doc.LineTypes.AddItem(line);
                }

                // *** HATCHES ***
                vdHatchPattern h = doc.HatchPatterns.FindName("_KIINTEÄ");
                if (h == null)
                {
                    h = (vdHatchPattern)Program.Defaults.Document.HatchPatterns.FindName("SOLID").Clone(doc);
                    h.Name = "_KIINTEÄ";
                    doc.HatchPatterns.AddItem(h);
                }
                // _KIINTEÄ becomes the active pattern with solid fill and no boundary; _VIIVOITUS
                // below is only added, not activated.
                doc.ActiveHatchProperties.HatchPattern = h;
                doc.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeSolid;
                doc.ActiveHatchProperties.DrawBoundary = false;
                doc.ActiveHatchProperties.FillColor = doc.ActivePenColor;
                h = doc.HatchPatterns.FindName("_VIIVOITUS");
                if (h == null)
                {
                    h = (vdHatchPattern)Program.Defaults.Document.HatchPatterns.FindName("U10_135").Clone(doc);                   
                    h.Name = "_VIIVOITUS";
                    doc.HatchPatterns.AddItem(h);
                }

                // *** LAYOUTS / LAYERS ***
                vdLayer layer = doc.Layers.FindName("_MERKINNÄT");
                if (layer == null)
                {
                    layer = (vdLayer)Program.Defaults.Document.Layers.FindName("_MERKINNÄT").Clone(doc);
                    doc.Layers.AddItem(layer);
                }
                // The annotation layer is unfrozen and unlocked before it becomes active, since an
                // existing copy may have been frozen or locked.
                layer.Frozen = false;
                layer.Lock = false;
                doc.ActiveLayer = layer;
                // When Lukitus is non-zero (default 1), every layer except _MERKINNÄT is locked,
                // using Utility.StringEqual for the name match.
                if (Utility.SettingRead("Käyttö", "Lukitus", 1) != 0)
                {
                    foreach (vdLayer lay in doc.Layers)
                    {
                        lay.Lock = Utility.StringEqual(lay.Name, "_MERKINNÄT") ? false : true;
                    }
                }
            }

            // *** VIEW ***
            if ((document) || (settings)) {
                // One value from Verkko (default "1000" mm) sets both grid and snap spacing on
                // both axes.
                double scale = Utility.NumberValue(doc, Utility.SettingRead("Kuva", "Verkko", "1000"), Utility.NumberUnit.mm);
                doc.GridSpaceX = scale;
                doc.GridSpaceY = scale;
                doc.SnapSpaceX = scale;
                doc.SnapSpaceY = scale;
                doc.Palette.Background = ((Utility.SettingRead("Käyttö", "Musta", 1) != 0)) ? Color.Black : Color.White;
                doc.ShowUCSAxis = false;
                Axis = (Utility.SettingRead("Käyttö", "Akselit", 1) != 0);
                // A non-zero Osoitin gives 24 and zero gives 12; the crosshair, pick box and osnap
                // marker all share it.
                int size = (Utility.SettingRead("Käyttö", "Osoitin", 1) != 0) ? 24 : 12;
                doc.GlobalRenderProperties.CrossSize = size;
                doc.GlobalRenderProperties.PickSize = size;
                doc.GlobalRenderProperties.OsnapSize = size;
                doc.GlobalRenderProperties.DynamicRotFlag = VectorDraw.Render.vdRenderGlobalProperties.DynamicRotFlags.FullViewPerspective;
                doc.GlobalRenderProperties.OpenglCoordCorrectionLimit = 0.0;
                doc.GlobalRenderProperties.TimerBreakForDraw = 30;
                bool opengl = (Utility.SettingRead("Käyttö", "Kiihdytys", 0) != 0); 
                // With Kiihdytys non-zero, the opengllist renderer is used at medium quality;
                // otherwise the type name is empty and quality is high.
                doc.GlobalRenderProperties.CustomRenderTypeName = (opengl) ? "opengllist" : "";
                doc.GlobalRenderProperties.RenderingQuality = (opengl) ? VectorDraw.Render.vdRender.RenderingQualityMode.Medium : VectorDraw.Render.vdRender.RenderingQualityMode.High;
            }
            // SETTINGS
            if (settings) {
                // Runs only for settings updates; the constructor reaches it because it passes
                // settings as true.
                Master.Flat = Utility.SettingRead("Käyttö", "Tasotartunta", 1) != 0;
                bool preselect = Utility.SettingRead("Käyttö", "Esivalinta", 1) != 0;
                doc.GlobalRenderProperties.SelectionPreview = VectorDraw.Render.vdRenderGlobalProperties.SelectionPreviewFlags.Objects | VectorDraw.Render.vdRenderGlobalProperties.SelectionPreviewFlags.RenderObjects | 
                    ((preselect) ? VectorDraw.Render.vdRenderGlobalProperties.SelectionPreviewFlags.Experimental : 0);

                // MouseLogic is a static on vdDocument, so this choice applies beyond the active
                // document.
                vdDocument.MouseLogic = (Utility.SettingRead("Käyttö", "Kosketus", 0) != 0) ? vdDocument.MouseLogicEnum.Touch : vdDocument.MouseLogicEnum.Normal;
                Autofocus = (Utility.SettingRead("Käyttö", "Aktivoi", 0) != 0);
                int index = Utility.SettingRead("Käyttö", "Rulla", 0);
                // Clamps the stored index to 0..3 before mapping it to a zoom step; 7 becomes 3
                // (0.66) and -1 becomes 0 (1.2).
                index = Math.Max(Math.Min(index, 3), 0);
                if (index == 0) doc.MouseWheelZoomScale = 1.2;
                else if (index == 1) doc.MouseWheelZoomScale = 1.33;
                else if (index == 2) doc.MouseWheelZoomScale = 0.8;
                else if (index == 3) doc.MouseWheelZoomScale = 0.66;
            }
            if ((document) || (settings))
            {
                doc.IgnoreLockLayers = (Utility.SettingRead("Käyttö", "Täyslukko", 0) != 0);
                // Locked-layer fading is 50 or 0, and external references get the same value.
                doc.LockLayerFadeEffect = (byte)((Utility.SettingRead("Käyttö", "Häivytys", 1) != 0) ? 50 : 0);
                doc.XrefFadeEffect = doc.LockLayerFadeEffect;
            }
            // A units-only update skips the redraw.
            if ((settings) || (document)) doc.Redraw(true);
            // Closes whichever undo mode was opened at the start of the method.
            if (unit) Utility.UndoEnd(doc, false, undo); else doc.UndoHistory.PopEnable();
        }
    }
}
