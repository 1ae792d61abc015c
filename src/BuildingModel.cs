/*
 * Converts between IFC building models and VectorDraw drawings in both directions. For import,
 * ModelRead opens an IFC2X3 or IFC4 file with Xbim and builds triangulated geometry through the
 * shared Xbim3DModelContext. DrawElements then turns each product into one coloured polyface, or
 * into a block insert for grids and annotations, on a layer named after the product's presentation
 * layer or type. For export, CreateandInitModel builds an IFC2X3 store first, then the site,
 * building and element factories add to it, each in its own transaction; ModelWriteGround uses
 * these to write terrain triangulations. Problem and Error collect messages in static lists that
 * ModelRead hands out and clears at the end, so one import must finish before the next starts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using VectorDraw.Geometry;
using VectorDraw.Generics;
using VectorDraw.Professional.CommandActions;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Common.Step21;
using Xbim.Common.XbimExtensions;
using Xbim.Ifc;
using Xbim.Ifc2x3.GeometricConstraintResource;
using Xbim.Ifc2x3.GeometricModelResource;
using Xbim.Ifc2x3.GeometryResource;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.Ifc2x3.PresentationAppearanceResource;
using Xbim.Ifc2x3.PresentationDefinitionResource;
using Xbim.Ifc2x3.PresentationOrganizationResource;
using Xbim.Ifc2x3.PresentationResource;
using Xbim.Ifc2x3.ProductExtension;
using Xbim.Ifc2x3.RepresentationResource;
using Xbim.Ifc2x3.TopologyResource;
using Xbim.Ifc2x3.UtilityResource;
using Xbim.Ifc4.Interfaces;
using Xbim.IO;
using Xbim.ModelGeometry.Scene;

namespace mm
{
  internal static class BuildingModel
  {
    /// <summary>
    /// Set in ModelRead before DrawElements runs, and read by DrawElements and DrawPolyface to get
    /// the shape instances and triangulated geometry of each product.
    /// </summary>
    private static Xbim3DModelContext context;
    /// <summary>
    /// Set at the start of ModelRead. ReportProgress, DrawElements and the failure handlers all
    /// read it, so none of them may run before ModelRead has stored the form.
    /// </summary>
    private static MasterForm Master;
    /// <summary>
    /// Null means no problems so far. The first Problem call creates the list with a heading line.
    /// ModelRead joins the entries into its ref parameter and then sets the list back to null, so
    /// each import starts empty.
    /// </summary>
    private static List<string> problems;
    /// <summary>
    /// Handled like problems, except that ModelRead shows the joined text in a message box. Every
    /// shown call to Error also sets success to false.
    /// </summary>
    private static List<string> errors;
    /// <summary>
    /// Type name prefixes to leave out, rebuilt from the settings on each ModelRead. DrawElements
    /// tests them with StartsWith, so one entry covers a whole family: IfcFlow matches
    /// IfcFlowSegment as well as IfcFlowTerminal.
    /// </summary>
    private static List<string> skiptypes;

    /// <summary>
    /// Records a non-fatal import message. The list is created with a heading as its first entry,
    /// and exact duplicates are dropped, so an unsupported annotation type met a hundred times is
    /// listed only once.
    /// </summary>
    private static void Problem(string description)
    {
      if (problems == null)
      {
        problems = new List<string>();
        problems.Add("Ongelmia tietomallin avauksessa:\n");
      }
      if (!problems.Contains(description))
      {
        problems.Add(description);
      }
    }

    /// <summary>
    /// Records an import failure in the same way as Problem, with its own heading and the same rule
    /// of dropping duplicates.
    /// </summary>
    private static void Error(string description)
    {
      if (errors == null)
      {
        errors = new List<string>();
        errors.Add("Virheitä tietomallin avauksessa:\n");
      }
      if (!errors.Contains(description))
      {
        errors.Add(description);
      }
    }

    /// <summary>
    /// Progress callback handed to CreateContext. Only the percentage is passed on to the form;
    /// userState is ignored.
    /// </summary>
    public static void ReportProgress(int percentProgress, object userState) { Master.Progress.Percent(percentProgress); }

    // Tietomallin avaus
    public static bool ModelRead(MasterForm master, vdDocument doc, string from, ref string missing)
    {
      // Stored before anything else, because the progress callback and both exception handlers
      // below read the static field.
      Master = master;

      // A setting of 0 excludes a category and the default of 1 keeps it, so with no saved
      // settings nothing is skipped. The list is rebuilt on every call, so a change in the
      // settings takes effect at the next import.
      skiptypes = new List<string>();
      if (Utility.SettingRead("IFC", "Raudoitus", 1) == 0)
      {
        skiptypes.Add("IfcReinforcing");
      }

      if (Utility.SettingRead("IFC", "Kiinnikkeet", 1) == 0)
      {
        skiptypes.Add("IfcFastener");
        skiptypes.Add("IfcMechanicalFastener");
      }

      if (Utility.SettingRead("IFC", "Portaat", 1) == 0)
      {
        skiptypes.Add("IfcStair");
        skiptypes.Add("IfcRailing");
      }
      if (Utility.SettingRead("IFC", "Ovet", 1) == 0)
      {
        skiptypes.Add("IfcDoor");
        skiptypes.Add("IfcWindow");
      }

      if (Utility.SettingRead("IFC", "Korvikkeet", 1) == 0)
      {
        skiptypes.Add("IfcBuildingElementProxy");
      }

      if (Utility.SettingRead("IFC", "Sisustus", 1) == 0)
      {
        // IfcFurni is a bare prefix. It matches IfcFurnishingElement as well as any other type
        // name that begins with it.
        skiptypes.Add("IfcFurni");
        skiptypes.Add("IfcSystemFurnitureElement");
      }

      if (Utility.SettingRead("IFC", "Lvis", 1) == 0)
      {
        // Building services types. Several entries are prefixes, such as IfcAir, IfcElectric,
        // IfcFlow and IfcHeat, so each one also removes every type whose name begins with it.
        skiptypes.Add("IfcActuator");
        skiptypes.Add("IfcAir");
        skiptypes.Add("IfcAlarm");
        skiptypes.Add("IfcAudio");
        skiptypes.Add("IfcBoiler");
        skiptypes.Add("IfcBurner");
        skiptypes.Add("IfcCable");
        skiptypes.Add("IfcChiller");
        skiptypes.Add("IfcCoil");
        skiptypes.Add("IfcCommunications");
        skiptypes.Add("IfcCondenser");
        skiptypes.Add("IfcDistributionControlElement");
        skiptypes.Add("IfcDistributionElement");
        skiptypes.Add("IfcDistributionFlowElement");
        skiptypes.Add("IfcDuct");
        skiptypes.Add("IfcElectric");
        skiptypes.Add("IfcEngine");
        skiptypes.Add("IfcEvaporat");
        skiptypes.Add("IfcFan");
        skiptypes.Add("IfcFilter");
        skiptypes.Add("IfcFlow");
        skiptypes.Add("IfcHeat");
        skiptypes.Add("IfcHumidifier");
        skiptypes.Add("IfcInterceptor");
        skiptypes.Add("IfcJunctionBox");
        skiptypes.Add("IfcLamp");
        skiptypes.Add("IfcLight");
        skiptypes.Add("IfcMedicalDevice");
        skiptypes.Add("IfcOutlet");
        skiptypes.Add("IfcPipe");
        skiptypes.Add("IfcProtectiveDevice");
        skiptypes.Add("IfcPump");
        skiptypes.Add("IfcSanitaryTerminal");
        skiptypes.Add("IfcSensor");
        skiptypes.Add("IfcSolarDevice");
        skiptypes.Add("IfcSpaceHeater");
        skiptypes.Add("IfcStackTerminal");
        skiptypes.Add("IfcSwitchingDevice");
        skiptypes.Add("IfcTank");
        skiptypes.Add("IfcTransformer");
        skiptypes.Add("IfcTubeBundle");
        skiptypes.Add("IfcValve");
        skiptypes.Add("IfcWasteTerminal");
      }

      // Stays true only if neither the schema check nor the model drawing fails. It decides
      // whether the view is set up at the end; the message reporting further down runs either way.
      bool success = true;
      try
      {
        string schema = "";
        // Only the schema version is read here, so an unsupported file is refused before the full
        // model is opened.
        IfcStore.GetIfcSchemaVersion(from, out schema);
        switch (schema)
        {
          case "IFC2X3":
          case "IFC4":
            {
              // The store is disposed in the finally block below only after drawing has finished,
              // because DrawElements and the geometry context still read from it.
              IfcStore model = IfcStore.Open(from);
              try
              {
                IIfcProject project = model.Instances.FirstOrDefault<IIfcProject>();
                context = new Xbim3DModelContext(model);
                // Triangulates the whole model before anything is drawn. DrawPolyface later reads
                // this geometry back per shape instance, so this call must come before
                // DrawElements. Progress is reported through ReportProgress.
                context.CreateContext(ReportProgress, true);
                try
                {
                  doc.ActionScaleMode = ActionGetTranfromSelection.ScaleModeFlag.GetTranfromGetDistance;
                  doc.EnableAutoGripOn = true;
                  // Loads the New.vdcl template from the program folder, so the drawing has the
                  // template's settings before any entity is added.
                  doc.TryOpen(Application.StartupPath + "\\New.vdcl");
                  Application.UseWaitCursor = true;

                  // Assume metric length unit, check how it is set in context.

                  string lengthunit;
                  // The unit assignment classes differ between the two schemas, so each branch
                  // casts to its own type. Only the FullName of the length unit is carried on.
                  if (schema == "IFC2X3")
                  {
                    Xbim.Ifc2x3.MeasureResource.IfcUnitAssignment unit = project.UnitsInContext as Xbim.Ifc2x3.MeasureResource.IfcUnitAssignment;
                    Xbim.Ifc2x3.MeasureResource.IfcNamedUnit lunit = unit.LengthUnit;
                    lengthunit = lunit.FullName;
                  }
                  else
                  {
                    Xbim.Ifc4.MeasureResource.IfcUnitAssignment unit = project.UnitsInContext as Xbim.Ifc4.MeasureResource.IfcUnitAssignment;
                    Xbim.Ifc4.MeasureResource.IfcNamedUnit lunit = unit.LengthUnit;
                    lengthunit = lunit.FullName;
                  }
                  // METRE gives a metre drawing. Every other unit gives millimetres, and only a
                  // unit that is neither metre nor millimetre is reported. For example, CENTIMETRE
                  // is drawn as if it were millimetres and adds one problem line.
                  bool lengthunitisok = Utility.StringEqual(lengthunit, "METRE");
                  bool lengthunitis1000 = Utility.StringEqual(lengthunit, "MILLIMETRE");
                  doc.InsUnits = lengthunitisok ? vdDocument.InsUnitsEnum.InsUnitMeters : vdDocument.InsUnitsEnum.InsUnitMillimeters;
                  if (!(lengthunitis1000 || lengthunitisok))
                    Problem("Tunnistamaton pituusyksikkö " + lengthunit + ".");

                  // Drawing happens inside this try, so a failure resets the document to the
                  // template instead of leaving a partial model on screen.
                  DrawElements(doc, model);
                  doc.Update();
                  doc.Invalidate();
                  Application.UseWaitCursor = false;
                }
                catch (Exception exc)
                {
                  Master.Progress.Percent(0);
                  // When drawing fails, the document is reset to the empty template and the
                  // caption is reset. This way a half-imported model is never left on screen, and
                  // the name is cleared so that a save does not overwrite the template.
                  doc.ClearAll();
                  doc.TryOpen(Application.StartupPath + "\\New.vdcl");
                  doc.FileName = "";
                  Master.Settings.Update(false, true, false);
                  Master.Text = Program.Caption + " - Nimetön";

                  // Take inner exceptions to the output
                  while (exc.InnerException != null)
                  {
                    exc = exc.InnerException;
                  }
                  Error("Virhe: " + exc.Message + "\r\nSuoritus: " + exc.StackTrace.Trim());
                  success = false;
                }
              }
              finally
              {
                // Runs whether or not drawing succeeded. The null-conditional call handles the
                // case where no store object exists.
                model?.Dispose();
              }
            }
            break;
          default:
            // Any schema other than the two above ends the import at this point, without the file
            // ever being opened as a model.
            Error("IFC tiedoston versio on " + schema + "\r\nVain versiot IFC2X3 ja IFC4 tuettu.");
            success = false;
            break;
        }
      }
      catch (Exception exc)
      {
        // Take inner exceptions to the output
        while (exc.InnerException != null)
        {
          exc = exc.InnerException;
        }
        // Catches failures that happen before drawing starts, such as reading the schema, opening
        // the store or building the context. Unlike the inner handler, it does not reset the
        // document. DoEvents lets the form repaint the cleared progress bar.
        Error("Virhe: " + exc.Message);
        Master.Progress.Percent(0);
        Application.DoEvents();
        success = false;
      }

      // Finish
      if (success)
      {
        // Runs only after a successful import. It switches to world coordinates, turns on shaded
        // and visual styles, zooms to the extents, and stores the source file path on layer 0 as
        // MMIFC_FILE.
        Utility.BeginWCS(Master);
        doc.CommandAction.View3D("SHADEON");
        doc.CommandAction.View3D("VISE");
        Utility.UpdateUCS(Master);
        doc.CommandAction.Zoom("E", null, null);
        vdLayer layer = doc.Layers.FindName("0");
        Utility.PropertySet(layer, "MMIFC_FILE", from);
      }

      // missing is assigned only when problems were recorded; otherwise the caller's value is left
      // as it was. Each entry, the heading included, ends with its own line break.
      if (problems != null)
      {
        string missingtext = "";
        foreach (string prob in problems)
        {
          missingtext += prob + "\r\n";
        }
        missing = missingtext;
        problems = null;
      }
      // Errors are shown right away in a message box rather than returned to the caller, and the
      // list is cleared so the next import starts empty.
      if (errors != null)
      {
        string errortext = "";
        foreach (string err in errors)
        {
          errortext += err + "\r\n";
        }
        MessageBox.Show(errortext, "IFC tuonti");
        errors = null;
      }

      return success;
    }

    // Maastomallin tallennus
    public static bool ModelWriteGround(MasterForm master, vdPolyface[] triangulations, string file)
    {
      // Builds a new store, adds one site and one building, and writes each triangulation as a
      // proxy element named after its layer. A failed save returns false.
      using (IfcStore model = CreateandInitModel("Maastomalli"))
      {
        if (model != null)
        { 
          // The site is attached to the project as its main site, and the building is attached to
          // that site. Both names are empty.
          IfcSite site = CreateSite(model, "", true);
          IfcBuilding building = CreateBuilding(model, site, "");

          foreach (vdPolyface polyface in triangulations)
          {
            // The shape is created in its own transaction before the proxy is. Only the linking of
            // the shape and the containment below share one transaction.
            IfcProductDefinitionShape groundshape = CreateProductDefinitionShape(model, master, polyface);
            IfcBuildingElementProxy row = CreateBuildingElementProxy(model, polyface.Layer.Name);
            // Each proxy gets its own IfcRelContainedInSpatialStructure to the building, so n
            // triangulations give n relations rather than one shared relation.
            using (var trRow = model.BeginTransaction("Add BuildingElementProxy to Building"))
            {
              row.Representation = groundshape;
              IfcRelContainedInSpatialStructure rel = model.Instances.New<IfcRelContainedInSpatialStructure>();
              rel.RelatingStructure = building;
              rel.RelatedElements.Add(row);
              trRow.Commit();
            }
          }
          try
          {
            // Written to the file header: the program name, the version, and 64- or 32-bit,
            // depending on whether the pointer size is 8 bytes.
            model.Header.FileName.OriginatingSystem = Program.Name + " " + Program.Version + " " + (IntPtr.Size == 8 ? "64" : "32") + "-bittinen";
            model.SaveAs(file, IfcStorageType.Ifc);
          }
          catch
          {
            return false;
          }
        }
      }
      return true;
    }

    // Rakennustekniikan åmoduulin luonti
    public static IfcStore CreateandInitModel(string projectname)
    {
      // The application and version values identify this program in the model that IfcStore.Create
      // builds. The editor name fields are left empty.
      var xbimEditorCredentials = new XbimEditorCredentials
      {
        ApplicationDevelopersName = "Telvenia Oy",
        ApplicationFullName = Program.Name,
        ApplicationIdentifier = "mmies.exe",
        ApplicationVersion = Program.Version + " " + (IntPtr.Size == 8 ? "64" : "32") + "-bittinen",
        EditorsFamilyName = "",
        EditorsGivenName = "",
        EditorsOrganisationName = ""
      };

      // first we need to create a model for the project
      var model = IfcStore.Create(xbimEditorCredentials, IfcSchemaVersion.Ifc2X3, XbimStoreType.EsentDatabase);

      // Begin a transaction as all changes to a model are transactional
      using (var txn = model.BeginTransaction("Initialise Model"))
      {
        // Initialize sets up the project units. Both CreateProductDefinitionShape overloads later
        // take the first IfcGeometricRepresentationContext in the model, and they fail if there is
        // none.
        IfcProject project = model.Instances.New<IfcProject>();
        project.Initialize(ProjectUnits.SIUnitsUK);
        project.Name = projectname;
        project.OwnerHistory.ChangeAction = IfcChangeActionEnum.NOCHANGE;

        txn.Commit();
      }
      return model;
    }

    // Rakennustekniikan tontin (arkin tonttiin rinnastuva paikka) luonti
    public static IfcSite CreateSite(IfcStore model, string name, bool mainsite)
    {
      // Everything is created in one transaction, so the site, its placement and its link to the
      // project are committed together.
      using (var txn = model.BeginTransaction("Create Site"))
      {
        // Create the site
        var site = model.Instances.New<IfcSite>();
        site.Name = name;
        site.CompositionType = IfcElementCompositionEnum.ELEMENT;

        // Create The local placement
        var lp = model.Instances.New<IfcLocalPlacement>();

        site.ObjectPlacement = lp;
        var ax3d = model.Instances.New<IfcAxis2Placement3D>();
        lp.RelativePlacement = ax3d;
        // the object will live at the project coordinate system origin
        ax3d.Location = model.Instances.New<IfcCartesianPoint>(p => p.SetXYZ(0, 0, 0));

        if (mainsite)
        {
          // Only a main site is attached to the first project found. Any other site is returned
          // without a link to anything, and the caller must relate it.
          var project = model.Instances.OfType<IfcProject>().FirstOrDefault();
          project?.AddSite(site);
        }
        txn.Commit();
        return site;
      }
    }

    // Rakennustekniikan rakennuksen luonti
    public static IfcBuilding CreateBuilding(IfcStore model, IfcSite site, string name)
    {
      using (var txn = model.BeginTransaction("Create Building"))
      {
        //Create the Building
        var building = model.Instances.New<IfcBuilding>();
        building.Name = name;
        building.CompositionType = IfcElementCompositionEnum.ELEMENT;

        //Create the Building Local placement
        var lp = model.Instances.New<IfcLocalPlacement>();

        building.ObjectPlacement = lp;
        // it is at the site position so does not need a further translation
        var ax3da = model.Instances.New<IfcAxis2Placement3D>();

        
        lp.RelativePlacement = ax3da;
        // the object will live at the site local placement origin
        ax3da.Location = model.Instances.New<IfcCartesianPoint>(p => p.SetXYZ(0, 0, 0));

        // Without a site, the building hangs directly under the project, if the model has one;
        // otherwise it is returned without a link.
        if (site != null)
          site.AddBuilding(building);
        else
        {
          var project = model.Instances.OfType<IfcProject>().FirstOrDefault();
          project?.AddBuilding(building);
        }
        txn.Commit();
        return building;
      }
    }

    // Rakennustekniikan kerroksen luonti
    public static IfcBuildingStorey CreateBuildingStorey(IfcStore model, IfcBuilding building, string name)
    {
      using (var txn = model.BeginTransaction("Create BuildingStorey"))
      {
        // Create the building storey
        var buildingStorey = model.Instances.New<IfcBuildingStorey>();
        buildingStorey.Name = name;
        buildingStorey.CompositionType = IfcElementCompositionEnum.ELEMENT;

        //Create the Building Local placement
        var lp = model.Instances.New<IfcLocalPlacement>();

        buildingStorey.ObjectPlacement = lp;
        // it is at the puilding position so does not need a further translation
        var ax3da = model.Instances.New<IfcAxis2Placement3D>();

        lp.RelativePlacement = ax3da;
        // the object will live at the site local placement origin
        ax3da.Location = model.Instances.New<IfcCartesianPoint>(p => p.SetXYZ(0, 0, 0));

        // The storey is tied to its building through a new IfcRelAggregates. With a null building,
        // the storey is returned unrelated.
        if (building != null)
        {
          var rel = model.Instances.New<IfcRelAggregates>();
          rel.RelatingObject = building;
          rel.RelatedObjects.Add(buildingStorey);
        }
        txn.Commit();
        return buildingStorey;
      }
    }

    // Rakennustekniikan tuoteosan luonti
    public static IfcBuildingElementProxy CreateBuildingElementProxy(IfcStore model, string name)
    {
      // The placement has no PlacementRelTo, so its origin is the absolute project origin, not the
      // site or building placement. The geometry supplied later must therefore already be in
      // project coordinates.
      using (var txn = model.BeginTransaction("Create BuildingElementProxy"))
      {
        var buildingelementproxy = model.Instances.New<IfcBuildingElementProxy>();
        buildingelementproxy.Name = name;

        //Create the local placement
        var lp = model.Instances.New<IfcLocalPlacement>();

        buildingelementproxy.ObjectPlacement = lp;

        var ax3d = model.Instances.New<IfcAxis2Placement3D>();
        lp.RelativePlacement = ax3d;
        // the object will live at the site local placement origin
        ax3d.Location = model.Instances.New<IfcCartesianPoint>(p => p.SetXYZ(0, 0, 0));

        txn.Commit();
        return buildingelementproxy;
      }
    }

    // Rakennustekniikan merkinnän luonti
    public static IfcAnnotation CreateAnnotation(IfcStore model, string name)
    {
      // Built like the proxy element: an origin placement with no parent, created and committed in
      // its own transaction.
      using (var txn = model.BeginTransaction("Create Annotation"))
      {
        var stuff = model.Instances.New<IfcAnnotation>();
        stuff.Name = name;

        //Create the local placement
        var lp = model.Instances.New<IfcLocalPlacement>();

        stuff.ObjectPlacement = lp;

        var ax3d = model.Instances.New<IfcAxis2Placement3D>();
        lp.RelativePlacement = ax3d;
        // the object will live at the site local placement origin
        ax3d.Location = model.Instances.New<IfcCartesianPoint>(p => p.SetXYZ(0, 0, 0));

        txn.Commit();
        return stuff;
      }
    }

    // Rakennustekniikan kolmioverkon geometrian luonti
    public static IfcProductDefinitionShape CreateProductDefinitionShape(IfcStore model, MasterForm master, vdPolyface triangulation)
    {
      // Coordinates are written in millimetres. A millimetre drawing passes its values through
      // unchanged; any other unit is multiplied by 1000, so the point (1.2, 3.4, 0.5) becomes
      // (1200, 3400, 500).
      using (var txn = model.BeginTransaction("Create ProductDefinitionShape"))
      {
        bool mm = Utility.UnitIsMM(master.Document);

        List<IfcCartesianPoint> polyfacePoints = new List<IfcCartesianPoint>();
        foreach (gPoint p in triangulation.VertexList)
        {
          IfcCartesianPoint point = model.Instances.New<IfcCartesianPoint>();
          point.X = mm ? p.x : (p.x * 1000.0);
          point.Y = mm ? p.y : (p.y * 1000.0);
          point.Z = mm ? p.z : (p.z * 1000.0);
          polyfacePoints.Add(point);
        }
        IfcClosedShell closedshell = model.Instances.New<IfcClosedShell>();
        // The face list holds five integers per face: four 1-based vertex indices, which may be
        // negative to hide an edge, then a colour index. The bound Count - 4 skips any incomplete
        // record at the end, and Math.Abs removes the hidden-edge sign.
        for (int i = 0; i < triangulation.FaceList.Count - 4; i += 5)
        {
          IfcPolyLoop polyloop = model.Instances.New<IfcPolyLoop>();
          polyloop.Polygon.Add(polyfacePoints[Math.Abs(triangulation.FaceList[i]) - 1]);
          polyloop.Polygon.Add(polyfacePoints[Math.Abs(triangulation.FaceList[i + 1]) - 1]);
          polyloop.Polygon.Add(polyfacePoints[Math.Abs(triangulation.FaceList[i + 2]) - 1]);
          // A face counts as a triangle when its fourth index equals its first index. It then gets
          // three loop points, otherwise four.
          if (Math.Abs(triangulation.FaceList[i]) != Math.Abs(triangulation.FaceList[i + 3]))
          {
            // Not degraded
            polyloop.Polygon.Add(polyfacePoints[Math.Abs(triangulation.FaceList[i + 3]) - 1]);
          }

          // Each face becomes an IfcFace with a single outer bound. All faces share one
          // IfcClosedShell, which forms the outer shell of the brep.
          IfcFaceOuterBound faceouterbound = model.Instances.New<IfcFaceOuterBound>();
          faceouterbound.Bound = polyloop;
          IfcFace face = model.Instances.New<IfcFace>();
          face.Bounds.Add(faceouterbound);
          closedshell.CfsFaces.Add(face);
        }
        IfcFacetedBrep facetedbrep = model.Instances.New<IfcFacetedBrep>();
        facetedbrep.Outer = closedshell;
        // Takes the first geometric representation context in the model. Every call sets its
        // precision to 1e-8 and clears its identifier, which changes the one context that all
        // representations share.
        IfcGeometricRepresentationContext drcontext = model.Instances.OfType<IfcGeometricRepresentationContext>().FirstOrDefault();
        drcontext.Precision = Math.Pow(10, -8.0);
        drcontext.ContextIdentifier = null;
        IfcShapeRepresentation groundpolyfacerepr = model.Instances.New<IfcShapeRepresentation>();
        groundpolyfacerepr.RepresentationIdentifier = "Body";
        groundpolyfacerepr.RepresentationType = "Brep";
        groundpolyfacerepr.ContextOfItems = drcontext;
        groundpolyfacerepr.Items.Add(facetedbrep);

        IfcProductDefinitionShape groundshape = model.Instances.New<IfcProductDefinitionShape>();
        groundshape.Representations.Add(groundpolyfacerepr);

        txn.Commit();
        return groundshape;
      }
    }

    // Rakennustekniikan merkinnän geometrian luonti
    public static IfcProductDefinitionShape CreateProductDefinitionShape(IfcStore model, MasterForm master, vdInsert insert)
    {
      // Explodes the insert and converts only lines, texts, polylines, rays, circles and ellipses
      // into annotation items, using the same millimetre scaling as the triangulation export.
      // Infinity lines that are not rays, and all other figures, are left out.
      using (var txn = model.BeginTransaction("Create ProductDefinitionShape"))
      {
        bool mm = Utility.UnitIsMM(master.Document);

        List<IfcCartesianPoint> lines = new List<IfcCartesianPoint>();
        IfcGeometricRepresentationContext drcontext = model.Instances.OfType<IfcGeometricRepresentationContext>().FirstOrDefault();
        drcontext.Precision = Math.Pow(10, -8.0);
        drcontext.ContextIdentifier = null;
        IfcShapeRepresentation marking = model.Instances.New<IfcShapeRepresentation>();
        marking.RepresentationIdentifier = "FootPrint";
        marking.RepresentationType = "Annotation2D";
        marking.ContextOfItems = drcontext;
        vdEntities entities = insert.Explode();
        foreach (vdFigure fig in entities)
        {
          if (fig is vdLine)
          {
            vdLine line = fig as vdLine;
            // A line becomes a two-point IfcPolyline, because the representation type used here is
            // Annotation2D.
            IfcPolyline polyline = model.Instances.New<IfcPolyline>();
            gPoint start = line.StartPoint;
            IfcCartesianPoint p0 = model.Instances.New<IfcCartesianPoint>();
            p0.X = mm ? start.x : (start.x * 1000.0);
            p0.Y = mm ? start.y : (start.y * 1000.0);
            p0.Z = mm ? start.z : (start.z * 1000.0);
            polyline.Points.Add(p0);
            gPoint end = line.EndPoint;
            IfcCartesianPoint p1 = model.Instances.New<IfcCartesianPoint>();
            p1.X = mm ? end.x : (end.x * 1000.0);
            p1.Y = mm ? end.y : (end.y * 1000.0);
            p1.Z = mm ? end.z : (end.z * 1000.0);
            polyline.Points.Add(p1);
            marking.Items.Add(polyline);
          }
          else if (fig is vdText)
          {
            vdText text = fig as vdText;
            IfcTextLiteralWithExtent itext = model.Instances.New<IfcTextLiteralWithExtent>();
            itext.Literal = text.TextString;
            IfcPlanarExtent extent = model.Instances.New<IfcPlanarExtent>();
            extent.SizeInY = text.Height;
            itext.Extent = extent;
            // The text is anchored middle-left at its insertion point. The extent sets only its
            // height, through SizeInY.
            IfcBoxAlignment align = new IfcBoxAlignment("middle-left");
            itext.BoxAlignment = align;
            IfcAxis2Placement3D axispoint = model.Instances.New<IfcAxis2Placement3D>();
            IfcDirection axisdir = model.Instances.New<IfcDirection>();
            IfcDirection refdir = model.Instances.New<IfcDirection>();
            IfcCartesianPoint p0 = model.Instances.New<IfcCartesianPoint>();
            // The axis is the text's extrusion vector. The reference direction is the ECS X axis,
            // obtained by transforming (1, 0, 0) with the text's ECS matrix, so a rotated text
            // keeps its rotation.
            Vector ec = text.ExtrusionVector;
            axisdir.SetXYZ(ec.x, ec.y, ec.z);
            ec = new Vector(1, 0, 0);
            text.ECSMatrix.TransformVector(ec, true);
            refdir.SetXYZ(ec.x, ec.y, ec.z);
            gPoint ip = text.InsertionPoint;
            p0.SetXYZ(mm ? ip.x : (ip.x * 1000.0), mm ? ip.y : (ip.y * 1000.0), mm ? ip.z : (ip.z * 1000.0));
            axispoint.Axis = axisdir;
            axispoint.RefDirection = refdir;
            axispoint.Location = p0;
            itext.Placement = axispoint;
            marking.Items.Add(itext);
          }
          else if (fig is vdPolyline)
          {
            vdPolyline p = fig as vdPolyline;
            IfcPolyline polyline = model.Instances.New<IfcPolyline>();
            foreach (gPoint v in p.VertexList)
            {
              IfcCartesianPoint p0 = model.Instances.New<IfcCartesianPoint>();
              p0.X = mm ? v.x : (v.x * 1000.0);
              p0.Y = mm ? v.y : (v.y * 1000.0);
              p0.Z = mm ? v.z : (v.z * 1000.0);
              polyline.Points.Add(p0);
            }
            // A closed polyline with at least three vertices gets its first vertex appended again,
            // so the IFC polyline ends where it started. A closed square of four vertices
            // therefore becomes five points.
            if (p.VertexList.Count > 2 && p.Flag == VdConstPlineFlag.PlFlagCLOSE)
            {
              gPoint v = p.VertexList[0];
              IfcCartesianPoint p0 = model.Instances.New<IfcCartesianPoint>();
              p0.X = mm ? v.x : (v.x * 1000.0);
              p0.Y = mm ? v.y : (v.y * 1000.0);
              p0.Z = mm ? v.z : (v.z * 1000.0);
              polyline.Points.Add(p0);
            }
            marking.Items.Add(polyline);
          }
          else if (fig is vdInfinityLine)
          {
            vdInfinityLine iline = fig as vdInfinityLine;
            gPoint bp = iline.BasePoint;
            Vector dir = iline.Direction;
            // Only rays are written, as an IfcLine from the base point along the direction. The
            // IfcVector gets an orientation but no magnitude.
            if (iline.InfinityType == vdInfinityLine.InfinityTypes.Ray)
            {
              IfcLine ray = model.Instances.New<IfcLine>();
              IfcCartesianPoint p0 = model.Instances.New<IfcCartesianPoint>();
              p0.X = mm ? bp.x : (bp.x * 1000.0);
              p0.Y = mm ? bp.y : (bp.y * 1000.0);
              p0.Z = mm ? bp.z : (bp.z * 1000.0);
              ray.Pnt = p0;
              IfcDirection ifcdir = model.Instances.New<IfcDirection>();
              ifcdir.SetXYZ(dir.x, dir.y, dir.z);
              IfcVector ifcvec = model.Instances.New<IfcVector>();
              ifcvec.Orientation = ifcdir;
              ray.Dir = ifcvec;
              marking.Items.Add(ray);
            }
          }
          else if (fig is vdCircle)
          {
            vdCircle circle = fig as vdCircle;
            // The position carries the centre, the extrusion vector as its axis and the ECS X axis
            // as its reference direction, so the circle lies in its own plane.
            IfcCircle ifccirc = model.Instances.New<IfcCircle>();
            IfcAxis2Placement3D axispoint = model.Instances.New<IfcAxis2Placement3D>();
            gPoint c = circle.Center;
            IfcCartesianPoint p0 = model.Instances.New<IfcCartesianPoint>();
            p0.X = mm ? c.x : (c.x * 1000.0);
            p0.Y = mm ? c.y : (c.y * 1000.0);
            p0.Z = mm ? c.z : (c.z * 1000.0);
            axispoint.Location = p0;
            Vector ev = circle.ExtrusionVector;
            IfcDirection nor = model.Instances.New<IfcDirection>();
            nor.SetXYZ(ev.x, ev.y, ev.z);
            axispoint.Axis = nor;
            ev = new Vector(1, 0, 0);
            circle.ECSMatrix.TransformVector(ev, true);
            nor = model.Instances.New<IfcDirection>();
            nor.SetXYZ(ev.x, ev.y, ev.z);
            axispoint.RefDirection = nor;
            ifccirc.Position = axispoint;
            // The radius is scaled with the same rule as the points, so a 0.5 m radius becomes
            // 500.
            ifccirc.Radius = (mm ? circle.Radius : (circle.Radius * 1000.0));
            marking.Items.Add(ifccirc);
          }
          else if (fig is vdEllipse)
          {
            vdEllipse ellipse = fig as vdEllipse;
            IfcEllipse ifcell = model.Instances.New<IfcEllipse>();
            IfcAxis2Placement3D axispoint = model.Instances.New<IfcAxis2Placement3D>();
            gPoint c = ellipse.Center;
            IfcCartesianPoint p0 = model.Instances.New<IfcCartesianPoint>();
            p0.X = mm ? c.x : (c.x * 1000.0);
            p0.Y = mm ? c.y : (c.y * 1000.0);
            p0.Z = mm ? c.z : (c.z * 1000.0);
            axispoint.Location = p0;
            Vector ev = ellipse.ExtrusionVector;
            IfcDirection axis = model.Instances.New<IfcDirection>();
            axis.SetXYZ(ev.x, ev.y, ev.z);
            axispoint.Axis = axis;
            ev = new Vector(1, 0, 0);
            ellipse.ECSMatrix.TransformVector(ev, true);
            IfcDirection refdir = model.Instances.New<IfcDirection>();
            refdir.SetXYZ(ev.x, ev.y, ev.z);
            axispoint.RefDirection = refdir;
            ifcell.Position = axispoint;
            // The major and minor lengths become SemiAxis1 and SemiAxis2, scaled like every other
            // length. The orientation comes from the ECS in the same way as for circles.
            ifcell.SemiAxis1 = (mm ? ellipse.MajorLength : (ellipse.MajorLength * 1000.0));
            ifcell.SemiAxis2 = (mm ? ellipse.MinorLength : (ellipse.MinorLength * 1000.0));
            marking.Items.Add(ifcell);
          }
        }

        IfcProductDefinitionShape pshape = model.Instances.New<IfcProductDefinitionShape>();
        pshape.Representations.Add(marking);

        txn.Commit();
        return pshape;
      }
    }

    // Maastomallin ajaminen
    private static void DrawElements(vdDocument doc, IfcStore model)
    {
      // Ignore types
      List<string> ignoretypes = new List<string>
      {
        "IfcBuilding", "IfcBuildingStorey", "IfcElementAssembly", "IfcCurtainWall", "IfcSpace", "IfcOpeningElement", "IfcPort"
      };

      // Draw everything
      vdLayer originallayer = doc.Layers.FindName("0");
      // The placement tree maps placement entity labels to matrices for grids and annotations. Its
      // WorldCoordinateSystem is also applied to every shape instance in DrawPolyface.
      XbimPlacementTree placementtree = new XbimPlacementTree(model, true);
      // Materialised into a list so that its count can drive the progress percentage, which
      // advances one product at a time.
      List<IIfcProduct> products = model.Instances.OfType<IIfcProduct>().Select<IIfcProduct, IIfcProduct>(product => product).ToList();
      int allcount = products.Count;
      int donecount = 0;
      foreach (IIfcProduct product in products)
      {
        ++donecount;
        Master.Progress.Percent(Utility.Percent(donecount, allcount));

        // The global id and the entity label are concatenated below into the MMIFC_ID property of
        // the drawn entity.
        string productglobalid = product.GlobalId.Value.ToString();
        string productlabel = product.EntityLabel.ToString();
        string type = product.ExpressType.Name;
        string layername = GetLayerName(product, type);

        // Skip one type or multiple types at once, minding subtypes, if needed
        bool skip = skiptypes.Any<string>(t => type.StartsWith(t));
        // ignoretypes need an exact match, unlike the skiptypes prefixes. IfcBuilding therefore
        // does not also hide IfcBuildingElementProxy, although that name begins with IfcBuilding.
        if (!skip)
          skip = ignoretypes.Any<string>(t => type.Equals(t));

        if (!skip)
        {
          // A layer is created the first time its name appears and is reused by later products
          // with the same name.
          vdLayer layer = doc.Layers.FindName(layername);
          if (layer == null)
          {
            layer = new vdLayer();
            layer.SetUnRegisterDocument(doc);
            layer.setDocumentDefaults();
            layer.Name = layername;
            doc.Layers.Add(layer);
          }

          // Grids and annotations are drawn as blocks made of lines and texts; every other product
          // is drawn from its triangulated shape.
          if (type == "IfcGrid" || type == "IfcAnnotation")
          {
            vdBlock block = null;
            if (type == "IfcGrid")
            {
              block = DrawGridBlock(doc, product as IIfcGrid, placementtree);
            }
            else
            {
              block = DrawAnnotationBlock(doc, product as IIfcAnnotation, placementtree);
            }
            block.Update();
            // A block with no entities, such as a grid whose axes are not polylines, is neither
            // added to the document nor inserted.
            if (block.Entities.Count > 0)
            {
              doc.Blocks.AddItem(block);
              // Inserted at the origin with scale 1 and no rotation, because the block contents
              // were already transformed to world coordinates.
              vdInsert insert = new vdInsert(doc, block, new gPoint(), 0, 1, 1, 1);
              insert.Layer = layer;
              Utility.PropertySet(insert, "MMIFC_ID", productglobalid + productlabel);
              insert.Update();
              doc.Model.Entities.AddItem(insert);
            }
          }
          else
          {
            // Layer 0 is made active again before each solid product is drawn, whatever was active
            // before.
            doc.ActiveLayer = originallayer;

            // Shape instances whose representation type is OpeningsAndAdditionsIncluded are left
            // out, and Distinct drops repeated instances. A product with no remaining instances
            // draws nothing.
            IEnumerable<XbimShapeInstance> productShape = context.ShapeInstancesOf(product).Where(p => p.RepresentationType != XbimGeometryRepresentationType.OpeningsAndAdditionsIncluded).Distinct();
            if (productShape.Any<XbimShapeInstance>())
            {
              bool inpolyface = true;   // Always, possibly DrawBrep instead for adjacent different colours surfaces
              if (inpolyface)
              {
                // Add a polyface
                vdPolyface polyface = DrawPolyface(doc, model, productShape, type, placementtree);
                polyface.Layer = layer;
                Utility.PropertySet(polyface, "MMIFC_ID", productglobalid + productlabel);
                polyface.Update();
                doc.ActiveLayOut.Entities.AddItem(polyface);
              }
            }

            // A layer that no entity references is marked deleted. This test runs only on the
            // solid path, not for grid or annotation layers.
            layer.Deleted = layer.GetReferenceObjects().Count == 0;
          }
        }
      }
      // The progress bar goes back to 0 once every product has been handled.
      Master.Progress.Percent(0);
    }

    // Polyfacen ajaminen
    private static vdPolyface DrawPolyface(vdDocument doc, IfcStore model, IEnumerable<XbimShapeInstance> productShape, string type, XbimPlacementTree placementtree)
    {
      // Merges every shape instance of one product into one polyface. In turn, each instance is
      // triangulated in world coordinates, has the edges between coplanar triangles hidden, is
      // given a colour, and is merged in.
      vdPolyface polyface = new vdPolyface();
      polyface.SetUnRegisterDocument(doc);
      polyface.InitializeProperties();
      polyface.setDocumentDefaults();
      polyface.Layer = doc.Layers.FindName("0");
      polyface.PenColor.ByColorIndex = true;
      polyface.Update();

      // colour and alpha are declared outside the loop, so a colour found for one shape instance
      // is kept for later instances of the same product that have no style of their own.
      IIfcColourRgb colour = null;
      double alpha = 1;

      IEnumerable<IIfcSurfaceStyle> styles = model.Instances.OfType<IIfcSurfaceStyle>();

      foreach (XbimShapeInstance shape in productShape)
      {
        vdPolyface polyface2 = new vdPolyface();

        // Color, for the first surface shading
        if (shape.HasStyle)
        {
          int stylelabel = shape.StyleLabel;
          IIfcSurfaceStyle surfacestyle = styles.Where<IIfcSurfaceStyle>(s => s.EntityLabel.Equals(stylelabel)).Select<IIfcSurfaceStyle, IIfcSurfaceStyle>(s => s).FirstOrDefault();
          if (surfacestyle != null)
          {
            // Only the first style element is inspected, and only a rendering style gives a
            // colour. A style whose first element is of another kind leaves colour and alpha
            // unchanged.
            IIfcSurfaceStyleElementSelect surfacestyleelementselect = surfacestyle.Styles.First();
            if (surfacestyleelementselect is IIfcSurfaceStyleRendering rendering)
            {
              try
              {
                if (rendering != null)
                {
                  colour = rendering.SurfaceColour;
                  // Opacity is 1 minus transparency, clamped to the range 0.5 to 1. A transparency
                  // of 0.3 gives 0.7, 0.8 gives 0.5, and 0.005 gives 0.995, which rounds up to 1.
                  // NaN also becomes 1.
                  double transp = (rendering.Transparency.HasValue ? (double)rendering.Transparency.Value : 0.0);
                  alpha = 1 - transp;
                  if (double.IsNaN(alpha) || alpha > 0.99) alpha = 1.0;
                  else if (alpha < 0.5) alpha = 0.5;
                }
              }
              catch
              {
              }
            }
          }
        }

        // The instance transformation is applied first, then the world coordinate system of the
        // placement tree.
        XbimMatrix3D shapetransform = shape.Transformation;
        shapetransform *= placementtree.WorldCoordinateSystem;
        XbimShapeGeometry shapedata = context.ShapeGeometry(shape);
        // The shape geometry arrives as a byte array. It is read back with Xbim's
        // ReadShapeTriangulation extension and transformed into world coordinates before its
        // points are copied.
        byte[] shapegeom = ((IXbimShapeGeometryData)shapedata).ShapeData;
        using (MemoryStream stream = new MemoryStream(shapegeom))
        using (BinaryReader reader = new BinaryReader(stream))
        {
          XbimShapeTriangulation sp = reader.ReadShapeTriangulation();
          XbimShapeTriangulation triangulation = sp.Transform(shapetransform);
          gPoints polyfaceVs = new gPoints();
          foreach (XbimPoint3D pt in triangulation.Vertices)
          {
            gPoint p = new gPoint(pt.X, pt.Y, pt.Z);
            polyfaceVs.Add(p);
          }

          // Each triangle a, b, c becomes the record a+1, b+1, c+1, a+1, 0. The indices move to
          // 1-based, the fourth slot repeats the first vertex to mark a triangle, and the colour
          // slot starts at 0. Indices 0, 4, 2 become 1, 5, 3, 1, 0.
          Int32Array polyfaceIs = new Int32Array();
          foreach (XbimFaceTriangulation face in triangulation.Faces)
          {
            int ntri = face.TriangleCount;
            int j = 0;
            for (int n = 0; n < ntri; n++)
            {
              polyfaceIs.AddItem(face.Indices[j] + 1);
              polyfaceIs.AddItem(face.Indices[j + 1] + 1);
              polyfaceIs.AddItem(face.Indices[j + 2] + 1);
              polyfaceIs.AddItem(face.Indices[j] + 1);
              polyfaceIs.AddItem(0);
              j += 3;
            }
          }
          polyface2.VertexList = polyfaceVs;
          polyface2.FaceList = polyfaceIs;
          polyface2.Update();

          // Degrade triangles. Has also doubles, but ignore that
          Int32Array faces = polyface2.FaceList;
          int fcount = faces.Count;
          // Every pair of triangles is compared, so the cost grows with the square of the count.
          // The check runs only below 10000 entries, which means fewer than 2000 triangles; larger
          // shapes keep all of their edges visible.
          if (fcount < 10000)
          {
            gPoints vs = polyface2.VertexList;
            // The inner loop starts at the next record, so each unordered pair of triangles is
            // compared only once.
            for (int i = 0; i < fcount; i += 5)
            {
              for (int j = i + 5; j < fcount; j += 5)
              {
                int[] trii = new[] { Math.Abs(faces[i]), Math.Abs(faces[i + 1]), Math.Abs(faces[i + 2]) };
                int[] trij = new[] { Math.Abs(faces[j]), Math.Abs(faces[j + 1]), Math.Abs(faces[j + 2]) };
                int ii, jj;
                bool common = CommonEdge(trii, trij, out ii, out jj);
                if (common)
                {
                  // When two triangles share an edge and lie in the same or opposite plane, the
                  // index that starts the shared edge is negated in both. It is negated only while
                  // still positive, so a later match cannot make the edge visible again.
                  bool same = SameNormal(vs, trii, trij);
                  if (same)
                  {
                    // Hide edge
                    if (faces[i + ii] > 0) faces[i + ii] *= -1;
                    if (faces[j + jj] > 0) faces[j + jj] *= -1;
                  }
                }
              }
            }
            polyface2.Update();
          }

          // Color
          XbimColourMap colourMap = new XbimColourMap();
          XbimColour xbimColour = null;
          vdColor vdcolor = new vdColor(Color.Gray);
          // A rendering colour from the file wins. Otherwise the first matching type rule decides,
          // so IfcWallStandardCase turns orange through the IfcWall prefix, and any type not
          // listed stays gray.
          if (colour != null)
          {
            xbimColour = new XbimColour(colour, 1, 1, 0, 1, 0);
          }
          if (xbimColour != null)
          {
            // Each component is scaled from the range 0..1 to 0..255 and floored. An alpha of 0.7
            // gives 178, and a red of 0.5 gives 127.
            vdcolor = new vdColor(Color.FromArgb((int)Math.Floor(alpha * 255.0), (int)Math.Floor(xbimColour.Red* 255), (int)Math.Floor(xbimColour.Green * 255), (int)Math.Floor(xbimColour.Blue * 255)));
          }
          else if (type == "IfcSlab")
          {
            vdcolor = new vdColor(Color.DarkGray);
          }
          else if (type.StartsWith("IfcStructural"))
          {
            vdcolor = new vdColor(Color.Purple);
          }
          else if (type == "IfcBeam")
          {
            vdcolor = new vdColor(Color.Yellow);
          }
          else if (type.StartsWith("IfcFlow"))
          {
            vdcolor = new vdColor(Color.Cyan);
          }
          else if (type.EndsWith("Fastener"))
          {
            vdcolor = new vdColor(Color.Coral);
          }
          else if (type == "IfcFooting")
          {
            vdcolor = new vdColor(Color.DarkOrange);
          }
          else if (type == "IfcOpeningElement")
          {
            vdcolor = new vdColor(Color.Red);
          }
          else if (type.StartsWith("IfcWall"))
          {
            vdcolor = new vdColor(Color.Orange);
          }
          else if (type == "IfcPlate")
          {
            vdcolor = new vdColor(Color.Brown);
          }
          else if (type.StartsWith("IfcReinforcing"))
          {
            vdcolor = new vdColor(Color.Pink);
          }
          else if (type == "IfcRoof")
          {
            vdcolor = new vdColor(Color.DarkGray);
          }
          else if (type == "IfcWindow")
          {
            vdcolor = new vdColor(Color.Blue);
          }
          else
          {
            vdcolor = new vdColor(Color.Gray);
          }
          vdcolor.ColorFlag = vdColor.ColorType.vdcBYPALETTE | vdColor.ColorType.vdcBYACAD | vdColor.ColorType.vdcBRGBCOLOR | vdColor.ColorType.vdcHASRGB;
          vdcolor.Palette = doc.Palette;
          vdcolor.Update();

          // Round colors to items in use. That is, colors in pens mess around, if the colors are not
          // rounded by hand. Do this because polyface does not draw brep.
          if (vdcolor.ColorIndex == 6) vdcolor.ColorIndex = 254;
          short colorindex = vdcolor.ColorIndex;

          // Color piece of the polyface from the pen color
          polyface2.PenColor.ByColorIndex = true;
          // A translucent piece gets -1 as its face colour, and its alpha goes to the pen colour
          // of the whole polyface. A window without transparency of its own gets the fixed alpha
          // 127, about half of 255.
          if (alpha < 1.0)
          {
            colorindex = -1;  // Same color index can not be used in polyface colors, if color is not full transparent
            vdcolor.AlphaBlending = (byte)Math.Floor(alpha * 255.0);
            polyface.PenColor = vdcolor;
          }
          else if (type == "IfcWindow")
          {
            // Window, perhaps others too
            colorindex = -1;  // Same transparency treatment
            vdcolor.AlphaBlending = 127;
            polyface.PenColor = vdcolor;
          }
          // Counting the faces before the merge lets the loop below reach only the new records. It
          // starts at the colour slot of the first new face, facecount + 4, and steps by 5; with
          // 10 entries already present, slots 14, 19 and so on are set.
          int facecount = polyface.FaceList.Count;
          polyface.MergePolyface(polyface2);
          for (int i = facecount + 4; i < polyface.FaceList.Count; i += 5)
          {
            polyface.FaceList[i] = colorindex;
          }
          polyface.Update();
        }
      }
      return polyface;
    }

    // Sivujen vertailua kolmioissa
    private static bool CommonEdge(int[] trii, int[] trij, out int ii, out int jj)
    {
      // Reports whether two triangles share an edge, and for each triangle gives the record
      // position where that edge starts. Triangles with a repeated vertex never match.
      if (IsTriangle(trii) && IsTriangle(trij))
      {
        bool first = false;
        int firstii = 0, firstjj = 0;
        for (int i = 0; i < 3; ++i)
        {
          for (int j = 0; j < 3; ++j)
          {
            if (trii[i] == trij[j])
            {
              if (!first)
              {
                firstii = i; firstjj = j;
                first = true;
                // This break leaves only the inner loop, so the second shared vertex is looked for
                // from the next position of trii onward.
                break;
              }
              else
              {
                // The sum of the two matched positions, minus 1, indexes the table. Positions 0
                // and 1 give slot 0, which is the edge starting at 0; positions 0 and 2 give slot
                // 1, which maps to 2, the closing edge from 2 back to 0; positions 1 and 2 give
                // slot 2, which maps to 1.
                int[] mm = new[] { 0, 2, 1 };
                ii = mm[firstii + i - 1];
                jj = mm[firstjj + j - 1];
                return true;
              }
            }
          }
        }
      }
      ii = -1;
      jj = -1;
      return false;
    }

    /// <summary>
    /// True only when all three indices differ, so a record such as 4, 4, 7 is never treated as a
    /// triangle.
    /// </summary>
    private static bool IsTriangle(int[] tri) { return tri[0] != tri[1] && tri[0] != tri[2] && tri[1] != tri[2]; }

    private static bool SameNormal(gPoints vertexlist, int[] trii, int[] trij)
    {
      // The indices are 1-based, hence the - 1. Both normals come from the three vertices in
      // record order.
      Vector ni = Vector.NormalVector(vertexlist[trii[0] - 1], vertexlist[trii[1] - 1], vertexlist[trii[2] - 1]);
      Vector nj = Vector.NormalVector(vertexlist[trij[0] - 1], vertexlist[trij[1] - 1], vertexlist[trij[2] - 1]);
      Vector nii = nj * -1.0;
      // Either the same or the reversed normal, within 0.01, counts as the same plane. Coplanar
      // triangles with opposite winding therefore still have their shared edge hidden.
      bool same1 = ni.Equals(nii, 0.01);
      bool same2 = ni.Equals(nj, 0.01);
      return same1 || same2;
    }

    // Rasterin ajaminen
    private static vdBlock DrawGridBlock(vdDocument doc, IIfcGrid grid, XbimPlacementTree placementtree)
    {
      IIfcObjectPlacement op = grid.ObjectPlacement;
      // The placement tree is indexed by the placement's entity label, and the grid's matrix is
      // then multiplied by the world coordinate system.
      XbimMatrix3D transformmatrix = placementtree[op.EntityLabel];
      transformmatrix *= placementtree.WorldCoordinateSystem;
      Matrix ecs = new Matrix();
      // The Xbim matrix is copied transposed: each of its rows becomes a column of the VectorDraw
      // matrix, and the offsets go into the fourth column.
      ecs.A00 = transformmatrix.M11; ecs.A01 = transformmatrix.M21; ecs.A02 = transformmatrix.M31; ecs.A03 = transformmatrix.OffsetX;
      ecs.A10 = transformmatrix.M12; ecs.A11 = transformmatrix.M22; ecs.A12 = transformmatrix.M32; ecs.A13 = transformmatrix.OffsetY;
      ecs.A20 = transformmatrix.M13; ecs.A21 = transformmatrix.M23; ecs.A22 = transformmatrix.M33; ecs.A23 = transformmatrix.OffsetZ;
      ecs.A30 = transformmatrix.M14; ecs.A31 = transformmatrix.M24; ecs.A32 = transformmatrix.M34; ecs.A33 = transformmatrix.M44;

      IItemSet<IIfcGridAxis> ua = grid.UAxes;
      IItemSet<IIfcGridAxis> va = grid.VAxes;
      IItemSet<IIfcGridAxis> wa = grid.WAxes;

      // The U, V and W axes are gathered into one list and drawn the same way, in that order.
      List<IIfcGridAxis> axes = new List<IIfcGridAxis>();
      if (ua.Any<IIfcGridAxis>())
      {
        foreach (IIfcGridAxis axis in ua)
        {
          axes.Add(axis);
        }
      }
      if (va.Any<IIfcGridAxis>())
      {
        foreach (IIfcGridAxis axis in va)
        {
          axes.Add(axis);
        }
      }
      if (wa.Any<IIfcGridAxis>())
      {
        foreach (IIfcGridAxis axis in wa)
        {
          axes.Add(axis);
        }
      }
      // The block name is the global id followed by the entity label, the same pair that the
      // inserts store in MMIFC_ID.
      vdBlock block = new vdBlock(doc, grid.GlobalId.ToString() + grid.EntityLabel.ToString());
      vdLayer originallayer = doc.Layers.FindName("0");
      foreach (IIfcGridAxis axis in axes)
      {
        // An axis with no tag or an empty tag gets an empty label text.
        string gridaxis = (axis.AxisTag.HasValue && axis.AxisTag.Value != (Xbim.Ifc4.MeasureResource.IfcLabel)(string)null) ? axis.AxisTag.Value.ToString() : "";

        // Axis lines and text
        gPoint w0 = null;
        gPoint w1 = null;
        IIfcCurve curve = axis.AxisCurve;
        // Only polyline axis curves are drawn; an axis with any other curve type adds nothing to
        // the block.
        if (curve != null && curve.ExpressType.Name == typeof(IfcPolyline).Name)
        {
          IItemSet<IIfcCartesianPoint> points = (curve as IIfcPolyline).Points;
          // Only the first two points of the polyline are used, as the line's start and end. A
          // missing Z, which reads as NaN, becomes 0.
          int k = 1;
          foreach (IIfcCartesianPoint point in points)
          {
            if (k > 2) break;
            if (k == 1) w0 = new gPoint(point.X, point.Y, !double.IsNaN(point.Z) ? point.Z : 0.0);
            if (k == 2) w1 = new gPoint(point.X, point.Y, !double.IsNaN(point.Z) ? point.Z : 0.0);
            ++k;
          }
          vdLine line = new vdLine();
          line.SetUnRegisterDocument(doc);
          line.InitializeProperties();
          line.setDocumentDefaults();
          line.StartPoint = w0;
          line.EndPoint = w1;
          line.Layer = originallayer;
          // The line is built in grid coordinates and then moved to world coordinates with the
          // grid's matrix.
          line.Transformby(ecs);
          line.Update();
          block.Entities.AddItem(line);

          vdText text = new vdText();
          text.SetUnRegisterDocument(doc);
          text.InitializeProperties();
          text.setDocumentDefaults();
          text.TextString = gridaxis;
          // The tag is written at both ends of the axis with a fixed height of 1000. The rotation
          // is set back to 0 after the transform, so the label stays horizontal however the grid
          // is turned.
          text.Height = 1000.0;
          text.InsertionPoint = w0;
          text.Layer = originallayer;
          text.Transformby(ecs);
          text.Rotation = 0.0;
          text.Update();
          block.Entities.AddItem(text);
          text = new vdText();
          text.SetUnRegisterDocument(doc);
          text.InitializeProperties();
          text.setDocumentDefaults();
          text.TextString = gridaxis;
          text.Height = 1000.0;
          text.InsertionPoint = w1;
          text.Layer = originallayer;
          text.Transformby(ecs);
          text.Rotation = 0.0;
          text.Update();
          block.Entities.AddItem(text);
        }
      }
      block.Update();
      return block;
    }

    // Merkinnän ajaminen
    private static vdBlock DrawAnnotationBlock(vdDocument doc, IIfcAnnotation annotation, XbimPlacementTree placementtree)
    {
      IIfcObjectPlacement op = annotation.ObjectPlacement;
      // Built the same way as the grid matrix: the placement looked up by entity label, then the
      // world coordinate system, copied transposed.
      XbimMatrix3D transformmatrix = placementtree[op.EntityLabel];
      transformmatrix *= placementtree.WorldCoordinateSystem;
      Matrix ecs = new Matrix();
      ecs.A00 = transformmatrix.M11; ecs.A01 = transformmatrix.M21; ecs.A02 = transformmatrix.M31; ecs.A03 = transformmatrix.OffsetX;
      ecs.A10 = transformmatrix.M12; ecs.A11 = transformmatrix.M22; ecs.A12 = transformmatrix.M32; ecs.A13 = transformmatrix.OffsetY;
      ecs.A20 = transformmatrix.M13; ecs.A21 = transformmatrix.M23; ecs.A22 = transformmatrix.M33; ecs.A23 = transformmatrix.OffsetZ;
      ecs.A30 = transformmatrix.M14; ecs.A31 = transformmatrix.M24; ecs.A32 = transformmatrix.M34; ecs.A33 = transformmatrix.M44;

      // Only representations that have items are used, and their items are flattened into one
      // sequence.
      IEnumerable<IIfcRepresentation> reps = annotation.Representation.Representations.Where<IIfcRepresentation>(r => r.Items.Count != 0);
      IEnumerable<IIfcRepresentationItem> items = reps.SelectMany<IIfcRepresentation, IIfcRepresentationItem>(r => r.Items);
      vdBlock block = new vdBlock(doc, annotation.GlobalId.ToString() + annotation.EntityLabel.ToString());
      foreach (IIfcRepresentationItem item in items)
      {
        // A geometric curve set is opened up so that each of its elements is drawn on its own;
        // every other item is drawn directly. Items that cannot be drawn return null and are
        // skipped.
        if (item is IIfcGeometricCurveSet)
        {
          IIfcGeometricCurveSet set = item as IIfcGeometricCurveSet;
          foreach (IIfcGeometricSetSelect element in set.Elements)
          {
            vdFigure fig = DrawAnnotationItem(doc, element as IIfcGeometricRepresentationItem, ecs);
            if (fig != null) block.Entities.AddItem(fig);
          }
        }
        else
        {
          vdFigure fig = DrawAnnotationItem(doc, item as IIfcGeometricRepresentationItem, ecs);
          if (fig != null) block.Entities.AddItem(fig);
        }
      }
      return block;
    }

    // Merkinnän geometria-alkion ajaminen
    private static vdFigure DrawAnnotationItem(vdDocument doc, IIfcGeometricRepresentationItem item, Matrix placement)
    {
      // IIfcTextLiteralWithExtent is tested before IIfcTextLiteral because it is the more specific
      // type; in the reverse order it would get the fixed height of 200.
      if (item is IIfcTextLiteralWithExtent)
      {
        vdText text = new vdText();
        text.SetUnRegisterDocument(doc);
        text.InitializeProperties();
        text.setDocumentDefaults();
        text.TextString = (item as IIfcTextLiteralWithExtent).Literal.Value.ToString();
        text.Height = (double)(item as IIfcTextLiteralWithExtent).Extent.SizeInY;
        // The item's own axis placement is applied first and the object placement second, so the
        // text is placed in its local frame and then moved to world coordinates.
        Matrix transformmatrix = AxisPlacement((item as IIfcTextLiteral).Placement as IIfcPlacement);
        text.Transformby(transformmatrix);
        vdLayer originallayer = doc.Layers.FindName("0");
        text.Layer = originallayer;
        text.Transformby(placement);
        text.Update();
        return text;
      }
      else if (item is IIfcTextLiteral)
      {
        vdText text = new vdText();
        text.SetUnRegisterDocument(doc);
        text.InitializeProperties();
        text.setDocumentDefaults();
        text.TextString = (item as IIfcTextLiteral).Literal.Value.ToString();
        // A text without an extent has no height of its own, so it gets a fixed height of 200.
        text.Height = 200.0;
        Matrix transformmatrix = AxisPlacement((item as IIfcTextLiteral).Placement as IIfcPlacement);
        text.Transformby(transformmatrix);
        vdLayer originallayer = doc.Layers.FindName("0");
        text.Layer = originallayer;
        text.Transformby(placement);
        text.Update();
        return text;
      }
      else if (item is IIfcAnnotationFillArea)  // The only one set type combination in samples
      {
        // Fill areas are not drawn, only reported, and the method returns null for them.
        Problem("Merkintätyyppi IfcAnnotationFillArea on tunnistamaton.");
      }
      else if (item is IIfcPolyline)
      {
        IItemSet<IIfcCartesianPoint> points = (item as IIfcPolyline).Points;
        vdPolyline line = new vdPolyline();
        line.SetUnRegisterDocument(doc);
        line.InitializeProperties();
        line.setDocumentDefaults();
        foreach (IIfcCartesianPoint point in points)
        {
          // Every point becomes a vertex, and a missing Z, which reads as NaN, becomes 0, so 2D
          // polylines lie on the plane Z = 0.
          line.AppendVertex(new Vertex(point.X, point.Y, !double.IsNaN(point.Z) ? point.Z : 0.0));
        }
        vdLayer originallayer = doc.Layers.FindName("0");
        line.Layer = originallayer;
        line.Transformby(placement);
        line.Update();
        return line;
      }
      else if (item is IIfcLine)
      {
        vdInfinityLine ray = new vdInfinityLine();
        ray.SetUnRegisterDocument(doc);
        ray.InitializeProperties();
        ray.setDocumentDefaults();
        // An IfcLine is drawn as a ray that starts at its point and runs along the orientation of
        // its direction vector.
        ray.InfinityType = vdInfinityLine.InfinityTypes.Ray;
        IIfcCartesianPoint pnt = (item as IIfcLine).Pnt;
        ray.BasePoint = new gPoint(pnt.X, pnt.Y, pnt.Z);
        IIfcDirection dir = (item as IIfcLine).Dir.Orientation;
        ray.Direction = new Vector(dir.X, dir.Y, dir.Z);
        vdLayer originallayer = doc.Layers.FindName("0");
        ray.Layer = originallayer;
        ray.Transformby(placement);
        ray.Update();
        return ray;
      }
      else if (item is IIfcCircle)
      {
        vdCircle circle = new vdCircle();
        circle.SetUnRegisterDocument(doc);
        circle.InitializeProperties();
        circle.setDocumentDefaults();
        // The circle is built at the origin with the item's radius, and its axis placement then
        // moves it into place, followed by the object placement.
        circle.Center.SetValue(0, 0, 0);
        circle.Radius = (double)((item as IIfcCircle).Radius.Value);
        Matrix transformmatrix = AxisPlacement((item as IIfcCircle).Position as IIfcPlacement);
        circle.Transformby(transformmatrix);
        vdLayer originallayer = doc.Layers.FindName("0");
        circle.Layer = originallayer;
        circle.Transformby(placement);
        circle.Update();
        return circle;
      }
      else if (item is IIfcEllipse)
      {
        vdEllipse ellipse = new vdEllipse();
        ellipse.SetUnRegisterDocument(doc);
        ellipse.InitializeProperties();
        ellipse.setDocumentDefaults();
        ellipse.Center.SetValue(0, 0, 0);
        // The semi-axes are set as the major and minor lengths before fixMajorMinorLength is
        // called, and the two placements then move the ellipse into place.
        ellipse.MajorLength = (double)((item as IIfcEllipse).SemiAxis1);
        ellipse.MinorLength = (double)((item as IIfcEllipse).SemiAxis2);
        ellipse.fixMajorMinorLength();
        Matrix transformmatrix = AxisPlacement((item as IIfcEllipse).Position as IIfcPlacement);
        ellipse.Transformby(transformmatrix);
        vdLayer originallayer = doc.Layers.FindName("0");
        ellipse.Layer = originallayer;
        ellipse.Transformby(placement);
        ellipse.Update();
        return ellipse;
      }
      else if (item is IIfcTrimmedCurve)
      {
        Problem("Merkintätyyppi IfcTrimmedCurve on tunnistamaton.");
      }
      else
      {
        // Any other item type is reported by its EXPRESS name, and the method returns null.
        string type = item.ExpressType.Name;
        Problem("Merkintätyyppi " + type + " on tunnistamaton.");
      }
      return null;
    }

    // Palauta ominaisuusjoukot
    public static string PropertySets(IIfcObjectDefinition o)
    {
      // Builds a readable text listing of all property sets: each set's name on its own line, then
      // its properties indented by two spaces per level.
      string ret = "";
      IEnumerable<IIfcPropertySet> psets = null;
      // Property sets live on the schema-specific object classes, so the object is tried as an
      // IFC2X3 IfcObject and then as an IFC4 one. Anything else returns an empty string.
      IfcObject o1 = o as IfcObject;
      Xbim.Ifc4.Kernel.IfcObject o4 = o as Xbim.Ifc4.Kernel.IfcObject;
      if (o1 != null)
        psets = o1.PropertySets;
      else if (o4 != null)
        psets = o4.PropertySets;
      if (psets != null)
        foreach (IIfcPropertySet pset in psets)
        {
          ret += !pset.Name.HasValue ? "Nimetön\n" : pset.Name.ToString() + "\n";
          if (pset.HasProperties.Count > 0)
          {
            foreach (IIfcProperty prop in pset.HasProperties)
            {
              ret += Property(prop, 1);
            }
          }
        }
      return ret;
    }

    private static string Property(IIfcProperty prop, int indent)
    {
      IIfcComplexProperty cprop = prop as IIfcComplexProperty;
      IIfcSimpleProperty sprop = prop as IIfcSimpleProperty;
      string ret = "";
      if (cprop != null)
      {
        // The indent is two spaces per level, so a complex property at level 1 starts with 2
        // spaces and its children start with 4.
        ret = "".PadRight(indent * 2) + cprop.Name.ToString() + "\n";
        foreach (IIfcProperty cprop2 in cprop.HasProperties)
        {
          // An extra empty line follows each child that is not a single value, which separates
          // nested groups in the listing.
          ret += Property(cprop2, indent + 1) + ((cprop2 is IIfcPropertySingleValue) ? "" : "\n");
        }
      }
      else if (sprop != null)
      {
        if (sprop is IIfcPropertySingleValue)
        {
          IIfcPropertySingleValue sinprop = sprop as IIfcPropertySingleValue;
          if (sinprop.NominalValue != null)
          {
            string val = Convert.ToString(sinprop.NominalValue); // gives units like ".area."
            // Values that format as an empty string or as 0 are left out entirely, so a property
            // with value 0 does not appear in the listing.
            if (val != "" && val != "0")
            {
              ret += "".PadRight(indent * 2) + sinprop.Name.ToString() + " = " + val + "\n";
            }
          }
        }
        else if (sprop is IIfcPropertyBoundedValue)
        {
          IIfcPropertyBoundedValue prop2 = sprop as IIfcPropertyBoundedValue;
          // Written as name = lower - upper. A missing bound leaves its side empty, so a property
          // with only an upper bound of 3 reads as name =  - 3.
          string lower = prop2.LowerBoundValue == null ? "" : Convert.ToString(prop2.LowerBoundValue); // gives units like ".area."
          string upper = prop2.UpperBoundValue == null ? "" : Convert.ToString(prop2.UpperBoundValue); // gives units like ".area."
          string name = prop2.Name == (Xbim.Ifc4.MeasureResource.IfcIdentifier)(string)null ? "" : prop2.Name.ToString();
          ret += "".PadRight(indent * 2) + name + " = " + lower + " - " + upper + "\n";
        }
        else if (sprop is IIfcPropertyEnumeratedValue)
        {
          IIfcPropertyEnumeratedValue prop2 = sprop as IIfcPropertyEnumeratedValue;
          string val = "";
          // Only the first enumeration value is shown; any further values are ignored.
          if (prop2.EnumerationValues.Count > 0 && prop2.EnumerationValues[0] != null)
          {
            val = Convert.ToString(prop2.EnumerationValues[0]); // gives units like ".area."
          }
          string name = prop2.Name == (Xbim.Ifc4.MeasureResource.IfcIdentifier)(string)null ? "" : prop2.Name.ToString();
          ret += "".PadRight(indent * 2) + name + " = " + val + "\n";
        }
        else if (sprop is IIfcPropertyListValue)
        {
          // List, reference and table values are only reported as problems and add no text.
          Problem("Ominaisuus IfcPropertyListValue on tunnistamaton.");
        }
        else if (sprop is IIfcPropertyReferenceValue)
        {
          Problem("Ominaisuus IfcPropertyReferenceValue on tunnistamaton.");
        }
        else if (sprop is IIfcPropertyTableValue)
        {
          Problem("Ominaisuus IfcPropertyTableValue on tunnistamaton.");
        }
      }
      return ret;
    }

    // Suomenkielinen käsite
    public static string TypeFin(string type, bool single)
    {
      // Maps a type name to a Finnish label, singular or plural as asked. Several types share one
      // label.
      string fin = "";
      switch (type)
      {
        case "IfcAnnotation":
          fin = single ? "Merkintä" : "Merkinnät";
          break;
        case "IfcBeam":
          fin = single ? "Palkki" : "Palkit";
          break;
        case "IfcBuilding":
          fin = single ? "Rakennus" : "Rakennukset";
          break;
        case "IfcBuildingStorey":
          fin = single ? "Kerros" : "Kerrokset";
          break;
        case "IfcColumn":
          fin = single ? "Pilari" : "Pilarit";
          break;
        case "IfcCurtainWall":
          fin = single ? "Seinä" : "Seinät";
          break;
        case "IfcDoor":
          fin = single ? "Ovi tai ikkuna" : "Ovet ja ikkunat";
          break;
        case "IfcElementAssembly":
          fin = single ? "Kokoonpano" : "Kokoonpanot";
          break;
        case "IfcFastener":
          fin = single ? "Täydentävä osa" : "Täydentävät osat";
          break;
        case "IfcFooting":
          fin = single ? "Perustus" : "Perustukset";
          break;
        case "IfcFurnishingElement":
          fin = single ? "Täydentävä osa" : "Täydentävät osat";
          break;
        case "IfcGrid":
          fin = single ? "Moduuliverkko" : "Moduuliverkot";
          break;
        case "IfcMechanicalFastener":
          fin = single ? "Täydentävä osa" : "Täydentävät osat";
          break;
        case "IfcPlate":
          fin = single ? "Täydentävä osa" : "Täydentävät osat";
          break;
        case "IfcRailing":
          fin = single ? "Täydentävä osa" : "Täydentävät osat";
          break;
        case "IfcReinforcingBar":
          fin = single ? "Täydentävä osa" : "Täydentävät osat";
          break;
        case "IfcReinforcingMesh":
          fin = single ? "Täydentävä osa" : "Täydentävät osat";
          break;
        case "IfcRoof":
          fin = single ? "Katto" : "Katot";
          break;
        case "IfcSite":
          fin = single ? "Tontti" : "Tontit";
          break;
        case "IfcSlab":
          fin = single ? "Laatta" : "Laatat";
          break;
        case "IfcStair":
          fin = single ? "Porras" : "Portaat";
          break;
        case "IfcWall":
          fin = single ? "Seinä" : "Seinät";
          break;
        case "IfcWallStandardCase":
          fin = single ? "Seinä" : "Seinät";
          break;
        case "IfcWindow":
          fin = single ? "Ovi tai ikkuna" : "Ovet ja ikkunat";
          break;
      }
      if (fin == "")
      {
        // Types that are not listed fall back by prefix: building services names get one label,
        // and everything else gets the label of the supplementary parts.
        if (type.StartsWith("IfcFlow") || type.StartsWith("IfcPipe") || type.StartsWith("IfcElectric") || type.Equals("IfcValve"))
        {
          fin = single ? "Talotekniikka" : "Talotekniikat";
        }
        else
        {
          fin = single ? "Täydentävä osa" : "Täydentävät osat";
        }
      }
      return fin;
    }

    // Suomenkielinen sivullinen
    public static string GetLayerName(IIfcObjectDefinition o, string type)
    {
      string ret = "";
      IIfcProduct product = o as IIfcProduct;
      // Objects that are not products get the fixed name _Ifc.
      if (product == null) return "_Ifc";
      IIfcPresentationLayerAssignment pla = null;
      if (product.Representation != null && product.Representation.Representations != null && product.Representation.Representations.Count > 0)
      {
        // Only the first representation and its first layer assignment are checked.
        pla = product.Representation.Representations.First().LayerAssignments.FirstOrDefault();
      }
      if (pla != null)
      {
        ret = (string)pla.Name;
      }
      if (String.IsNullOrWhiteSpace(ret))
      {
        // Without a usable presentation layer name, the name is _Ifc followed by the plural label,
        // so an IfcBeam lands on the layer _IfcPalkit.
        ret = "_Ifc" + TypeFin(type, false);
      }

      return ret;
    }

    // Rakennustekniikan elementin sijoitus
    private static Matrix Placement(IIfcObjectPlacement objectplacement)
    {
      // Composes a local placement with its parent chain by recursion. The local matrix is
      // multiplied by the parent's result. A null placement gives an identity matrix, and any
      // placement type other than IfcLocalPlacement is reported and also gives identity.
      Matrix transformmatrix = new Matrix();
      if (objectplacement != null)
      {
        if (objectplacement.ExpressType.Name == "IfcLocalPlacement")
        {
          IIfcPlacement plac = (objectplacement as IIfcLocalPlacement).RelativePlacement as IIfcPlacement;
          if (plac != null)
          {
            transformmatrix = AxisPlacement(plac);
          }
          IIfcObjectPlacement parent = (objectplacement as IIfcLocalPlacement).PlacementRelTo;
          if (parent != null)
          {
            transformmatrix *= Placement(parent);
          }
        }
        else
        {
          Problem("Sijoitustapa " + objectplacement.ExpressType.Name + " on tunnistamaton.");
        }
      }
      return transformmatrix;
    }

    // Kohtaa tasossa tai avaruudessa
    private static Matrix AxisPlacement(IIfcPlacement axisplacement)
    {
      int n;
      // xy starts as the default Z axis (0, 0, 1). Up to three direction ratios overwrite it, and
      // a ratio that does not parse becomes 0.
      double[] xy = new[] { 0.0, 0.0, 1.0 };

      // Z
      if (axisplacement is IIfcAxis2Placement3D && (axisplacement as IIfcAxis2Placement3D).Axis != null)
      {
        n = 0;
        foreach (Xbim.Ifc4.MeasureResource.IfcReal axis in (axisplacement as IIfcAxis2Placement3D).Axis.DirectionRatios)
        {
          double.TryParse(axis.Value.ToString(), out xy[n]);
          ++n;
          if (n > 2) break;
        }
      }
      // xy always has three entries at this point, so the values come from the array and the
      // default point is never used.
      Vector zy = new Vector(AsPoint(xy, new gPoint(0, 0, 1)));

      // X
      xy = new[] { 1.0, 0.0, 0.0 };
      if (axisplacement is IIfcAxis2Placement3D && (axisplacement as IIfcAxis2Placement3D).RefDirection != null)
      {
        n = 0;
        foreach (Xbim.Ifc4.MeasureResource.IfcReal axis in (axisplacement as IIfcAxis2Placement3D).RefDirection.DirectionRatios)
        {
          double.TryParse(axis.Value.ToString(), out xy[n]);
          ++n;
          if (n > 2) break;
        }
      }
      else if (axisplacement is IIfcAxis2Placement2D && (axisplacement as IIfcAxis2Placement2D).RefDirection != null)
      {
        n = 0;
        foreach (Xbim.Ifc4.MeasureResource.IfcReal axis in (axisplacement as IIfcAxis2Placement2D).RefDirection.DirectionRatios)
        {
          double.TryParse(axis.Value.ToString(), out xy[n]);
          ++n;
          if (n > 2) break;
        }
      }
      Vector xx = new Vector(AsPoint(xy, new gPoint(1, 0, 0)));

      // Location
      xy = new[] { 0.0, 0.0, 0.0 };
      n = 0;
      // Up to three coordinates are read, so a 2D location (5, 3) becomes (5, 3, 0).
      foreach (Xbim.Ifc4.MeasureResource.IfcLengthMeasure loc in axisplacement.Location.Coordinates)
      {
        double.TryParse(loc.Value.ToString(), out xy[n]);
        ++n;
        if (n > 2) break;
      }
      gPoint location = AsPoint(xy);

      // Transform
      Matrix transformmatrix = new Matrix();
      // The ECS built from the Z and X axes is applied first, and the translation to the location
      // comes after it.
      transformmatrix.ApplyECS2WCS(zy, xx);
      transformmatrix.TranslateMatrix(location);
      return transformmatrix;
    }

    // Kohtaa avaruudessa
    private static Matrix AxisPlacement(IIfcAxis2Placement3D axisplacement)
    {
      // Unlike the overload above, it has no default axes: Axis and RefDirection must both be
      // present, and any ratio that is missing or cannot be parsed stays 0.
      int n;
      double[] xy = new[] { 0.0, 0.0, 0.0 };

      // Z
      n = 0;
      foreach (Xbim.Ifc4.MeasureResource.IfcReal axis in axisplacement.Axis.DirectionRatios)
      {
        double.TryParse(axis.Value.ToString(), out xy[n]);
        ++n;
        if (n > 2) break;
      }
      Vector zy = new Vector(AsPoint(xy, new gPoint(0, 0, 1)));

      // X
      xy = new[] { 0.0, 0.0, 0.0 };
      n = 0;
      foreach (Xbim.Ifc4.MeasureResource.IfcReal axis in axisplacement.RefDirection.DirectionRatios)
      {
        double.TryParse(axis.Value.ToString(), out xy[n]);
        ++n;
        if (n > 2) break;
      }
      Vector xx = new Vector(AsPoint(xy, new gPoint(1, 0, 0)));

      // Location
      xy = new[] { 0.0, 0.0, 0.0 };
      n = 0;
      foreach (Xbim.Ifc4.MeasureResource.IfcLengthMeasure loc in ((IIfcPlacement)axisplacement).Location.Coordinates)
      {
        double.TryParse(loc.Value.ToString(), out xy[n]);
        ++n;
        if (n > 2) break;
      }
      gPoint location = AsPoint(xy);

      // Transform
      Matrix transformmatrix = new Matrix();
      transformmatrix.ApplyECS2WCS(zy, xx);
      transformmatrix.TranslateMatrix(location);
      return transformmatrix;
    }

    // Muunna parametri vektoriksi
    private static gPoint AsPoint(object value, gPoint defaultvalue = null)
    {
      // A three-element array gives a point, and a two-element array gives a point with Z = 0. Any
      // other value, including arrays of other lengths, returns the default, which may be null.
      if (value is double[])
      {
        double[] arr = value as double[];
        if (arr.Length == 3)
        {
          return new gPoint(arr[0], arr[1], arr[2]);
        }
        else if (arr.Length == 2)
        {
          return new gPoint(arr[0], arr[1], 0.0);
        }
      }
      return defaultvalue;
    }
  }
}
