// Stand-in for the Xbim IFC library (not the real library): IFC2x3 entity classes, attributes in schema order, written from the program's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common;
using Xbim.Common.Metadata;
using Xbim.Ifc2x3.ActorResource;
using Xbim.Ifc2x3.GeometryResource;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.Ifc2x3.MaterialResource;
using Xbim.Ifc2x3.PresentationOrganizationResource;
using Xbim.Ifc2x3.ProductExtension;
using Xbim.Ifc2x3.RepresentationResource;
using Xbim.Ifc2x3.TopologyResource;
using Xbim.Ifc2x3.UtilityResource;
using Xbim.Ifc4.Interfaces;
using IfcGloballyUniqueId = Xbim.Ifc4.MeasureResource.IfcGloballyUniqueId;
using IfcIdentifier = Xbim.Ifc4.MeasureResource.IfcIdentifier;
using IfcLabel = Xbim.Ifc4.MeasureResource.IfcLabel;
using IfcLengthMeasure = Xbim.Ifc4.MeasureResource.IfcLengthMeasure;
using IfcPositiveLengthMeasure = Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure;
using IfcPresentableText = Xbim.Ifc4.MeasureResource.IfcPresentableText;
using IfcReal = Xbim.Ifc4.MeasureResource.IfcReal;
using IfcText = Xbim.Ifc4.MeasureResource.IfcText;

namespace Xbim.Ifc2x3.UtilityResource
{
  public enum IfcChangeActionEnum { NOCHANGE, MODIFIED, ADDED, DELETED, MODIFIEDADDED, MODIFIEDDELETED }
  public enum IfcStateEnum { READWRITE, READONLY, LOCKED, READWRITELOCKED, READONLYLOCKED }

  public class IfcApplication : PersistEntity
  {
    [Entity(1)] public IfcOrganization ApplicationDeveloper { get; set; }
    [Entity(2)] public IfcLabel Version { get; set; }
    [Entity(3)] public IfcLabel ApplicationFullName { get; set; }
    [Entity(4)] public IfcIdentifier ApplicationIdentifier { get; set; }
  }

  public class IfcOwnerHistory : PersistEntity
  {
    [Entity(1)] public IfcPersonAndOrganization OwningUser { get; set; }
    [Entity(2)] public IfcApplication OwningApplication { get; set; }
    [Entity(3)] public IfcStateEnum? State { get; set; }
    [Entity(4)] public IfcChangeActionEnum ChangeAction { get; set; } = IfcChangeActionEnum.ADDED;
    [Entity(5)] public long? LastModifiedDate { get; set; }
    [Entity(6)] public IfcPersonAndOrganization LastModifyingUser { get; set; }
    [Entity(7)] public IfcApplication LastModifyingApplication { get; set; }
    [Entity(8)] public long CreationDate { get; set; }
  }
}

namespace Xbim.Ifc2x3.ActorResource
{
  [AttributeCount(8)]
  public class IfcPerson : PersistEntity
  {
    [Entity(1)] public IfcIdentifier? Id { get; set; }
    [Entity(2)] public IfcLabel? FamilyName { get; set; }
    [Entity(3)] public IfcLabel? GivenName { get; set; }
  }

  [AttributeCount(5)]
  public class IfcOrganization : PersistEntity
  {
    [Entity(1)] public IfcIdentifier? Id { get; set; }
    [Entity(2)] public IfcLabel Name { get; set; }
    [Entity(3)] public IfcText? Description { get; set; }
  }

  [AttributeCount(3)]
  public class IfcPersonAndOrganization : PersistEntity
  {
    [Entity(1)] public IfcPerson ThePerson { get; set; }
    [Entity(2)] public IfcOrganization TheOrganization { get; set; }
  }
}

namespace Xbim.Ifc2x3.MeasureResource
{
  public enum IfcSIPrefix { EXA, PETA, TERA, GIGA, MEGA, KILO, HECTO, DECA, DECI, CENTI, MILLI, MICRO, NANO, PICO, FEMTO, ATTO }
  public enum IfcSIUnitName { AMPERE, BECQUEREL, CANDELA, COULOMB, CUBIC_METRE, DEGREE_CELSIUS, FARAD, GRAM, GRAY, HENRY, HERTZ, JOULE, KELVIN, LUMEN, LUX, METRE, MOLE, NEWTON, OHM, PASCAL, RADIAN, SECOND, SIEMENS, SIEVERT, SQUARE_METRE, STERADIAN, TESLA, VOLT, WATT, WEBER }
  public enum IfcUnitEnum { ABSORBEDDOSEUNIT, AMOUNTOFSUBSTANCEUNIT, AREAUNIT, DOSEEQUIVALENTUNIT, ELECTRICCAPACITANCEUNIT, ELECTRICCHARGEUNIT, ELECTRICCONDUCTANCEUNIT, ELECTRICCURRENTUNIT, ELECTRICRESISTANCEUNIT, ELECTRICVOLTAGEUNIT, ENERGYUNIT, FORCEUNIT, FREQUENCYUNIT, ILLUMINANCEUNIT, INDUCTANCEUNIT, LENGTHUNIT, LUMINOUSFLUXUNIT, LUMINOUSINTENSITYUNIT, MAGNETICFLUXDENSITYUNIT, MAGNETICFLUXUNIT, MASSUNIT, PLANEANGLEUNIT, POWERUNIT, PRESSUREUNIT, RADIOACTIVITYUNIT, SOLIDANGLEUNIT, THERMODYNAMICTEMPERATUREUNIT, TIMEUNIT, VOLUMEUNIT, USERDEFINED }

  public abstract class IfcNamedUnit : PersistEntity
  {
    [Entity(2)] public IfcUnitEnum UnitType { get; set; }
    public virtual string FullName => UnitType.ToString();
  }

  public class IfcSIUnit : IfcNamedUnit
  {
    [Entity(1, Derived = true)] public object Dimensions => null;
    [Entity(3)] public IfcSIPrefix? Prefix { get; set; }
    [Entity(4)] public IfcSIUnitName Name { get; set; }
    public override string FullName => (Prefix?.ToString() ?? "") + Name;
  }

  public class IfcUnitAssignment : PersistEntity, IIfcUnitAssignment
  {
    [Entity(1)] public IItemSet<IPersistEntity> Units { get; } = new ItemSet<IPersistEntity>();
    public IfcNamedUnit LengthUnit => Units.OfType<IfcNamedUnit>().FirstOrDefault(u => u.UnitType == IfcUnitEnum.LENGTHUNIT);
  }
}

namespace Xbim.Ifc2x3.MaterialResource
{
  public class IfcMaterial : PersistEntity, IIfcMaterial
  {
    [Entity(1)] public IfcLabel Name { get; set; }
  }
}

namespace Xbim.Ifc2x3.Kernel
{
  public abstract class IfcRoot : PersistEntity, IIfcRoot
  {
    [Entity(1)] public IfcGloballyUniqueId GlobalId { get; set; }
    [Entity(2)] public IfcOwnerHistory OwnerHistory { get; set; }
    [Entity(3)] public IfcLabel? Name { get; set; }
    [Entity(4)] public IfcText? Description { get; set; }
  }

  public abstract class IfcObjectDefinition : IfcRoot, IIfcObjectDefinition
  {
    public IEnumerable<IIfcRelAggregates> IsDecomposedBy => Inv<IfcRelAggregates>(r => r.RelatingObject == this);
    public IEnumerable<IIfcRelAggregates> Decomposes => Inv<IfcRelAggregates>(r => r.RelatedObjects.Contains(this));
    public IIfcMaterialSelect Material => Inv<ProductExtension.IfcRelAssociatesMaterial>(r => r.RelatedObjects.Contains(this)).Select(r => r.RelatingMaterial).FirstOrDefault();

    // Adds child to this object's aggregation, creating the relation when there is none.
    internal void Aggregate(IfcObjectDefinition child)
    {
      var rel = Inv<IfcRelAggregates>(r => r.RelatingObject == this).FirstOrDefault() ?? Model.Instances.New<IfcRelAggregates>(r => r.RelatingObject = this);
      rel.RelatedObjects.Add(child);
    }
  }

  public abstract class IfcObject : IfcObjectDefinition, IIfcObject
  {
    [Entity(5)] public IfcLabel? ObjectType { get; set; }
    public IEnumerable<IIfcPropertySet> PropertySets => Inv<IfcRelDefinesByProperties>(r => r.RelatedObjects.Contains(this)).Select(r => r.RelatingPropertyDefinition).OfType<IIfcPropertySet>();
  }

  public abstract class IfcProduct : IfcObject, IIfcProduct
  {
    [Entity(6)] public IIfcObjectPlacement ObjectPlacement { get; set; }
    [Entity(7)] public IIfcProductRepresentation Representation { get; set; }
    public IIfcSpatialElement IsContainedIn => Inv<IfcRelContainedInSpatialStructure>(r => r.RelatedElements.Contains(this)).Select(r => r.RelatingStructure).FirstOrDefault();
  }

  public class IfcProject : IfcObject, IIfcProject
  {
    [Entity(6)] public IfcLabel? LongName { get; set; }
    [Entity(7)] public IfcLabel? Phase { get; set; }
    [Entity(8)] public IItemSet<IIfcRepresentationContext> RepresentationContexts { get; } = new ItemSet<IIfcRepresentationContext>();
    [Entity(9)] public IfcUnitAssignment UnitsInContext { get; set; }
    IIfcUnitAssignment IIfcProject.UnitsInContext => UnitsInContext;
    public IEnumerable<IIfcSite> Sites => IsDecomposedBy.SelectMany(r => r.RelatedObjects).OfType<IIfcSite>();
    /// <summary>
    /// This stub takes the first geometric context whatever its ContextType, whereas Xbim's
    /// ModelContext looks for the one whose ContextType is "Model". Initialize sets "Model", so the
    /// two agree on a project set up that way.
    /// </summary>
    public IfcGeometricRepresentationContext ModelContext => RepresentationContexts.OfType<IfcGeometricRepresentationContext>().FirstOrDefault();

    public void AddSite(IfcSite site) => Aggregate(site);
    public void AddBuilding(IfcBuilding building) => Aggregate(building);

    /// <summary>Sets up the units (SI, lengths in millimetres) and the 3D model context.</summary>
    public void Initialize(ProjectUnits units)
    {
      // The units argument is ignored in this stub: this SI set, with lengths in millimetres, is
      // made for every value, whereas Xbim adds these units only for ProjectUnits.SIUnitsUK. The
      // stub also always adds a new model context, whereas Xbim adds one only when ModelContext is
      // still missing.
      var ins = Model.Instances;
      UnitsInContext = ins.New<IfcUnitAssignment>();
      void Unit(IfcUnitEnum type, IfcSIUnitName name, IfcSIPrefix? prefix = null) =>
        UnitsInContext.Units.Add(ins.New<IfcSIUnit>(u => { u.UnitType = type; u.Name = name; u.Prefix = prefix; }));
      Unit(IfcUnitEnum.LENGTHUNIT, IfcSIUnitName.METRE, IfcSIPrefix.MILLI);
      Unit(IfcUnitEnum.AREAUNIT, IfcSIUnitName.SQUARE_METRE);
      Unit(IfcUnitEnum.VOLUMEUNIT, IfcSIUnitName.CUBIC_METRE);
      Unit(IfcUnitEnum.SOLIDANGLEUNIT, IfcSIUnitName.STERADIAN);
      Unit(IfcUnitEnum.PLANEANGLEUNIT, IfcSIUnitName.RADIAN);
      Unit(IfcUnitEnum.MASSUNIT, IfcSIUnitName.GRAM);
      Unit(IfcUnitEnum.TIMEUNIT, IfcSIUnitName.SECOND);
      Unit(IfcUnitEnum.THERMODYNAMICTEMPERATUREUNIT, IfcSIUnitName.DEGREE_CELSIUS);
      Unit(IfcUnitEnum.LUMINOUSINTENSITYUNIT, IfcSIUnitName.LUMEN);
      var context = ins.New<IfcGeometricRepresentationContext>(c =>
      {
        c.ContextType = "Model";
        c.CoordinateSpaceDimension = 3;
        c.Precision = 1e-5;
        c.WorldCoordinateSystem = ins.New<IfcAxis2Placement3D>(a => a.Location = ins.New<IfcCartesianPoint>(p => p.SetXYZ(0, 0, 0)));
      });
      RepresentationContexts.Add(context);
    }
  }

  public abstract class IfcRelationship : IfcRoot, IIfcRelationship { }
  public abstract class IfcRelDecomposes : IfcRelationship, IIfcRelDecomposes
  {
    [Entity(5)] public IIfcObjectDefinition RelatingObject { get; set; }
    [Entity(6)] public IItemSet<IIfcObjectDefinition> RelatedObjects { get; } = new ItemSet<IIfcObjectDefinition>();
  }
  public class IfcRelAggregates : IfcRelDecomposes, IIfcRelAggregates { }

  public abstract class IfcRelDefines : IfcRelationship
  {
    [Entity(5)] public IItemSet<IIfcObject> RelatedObjects { get; } = new ItemSet<IIfcObject>();
  }
  public class IfcRelDefinesByProperties : IfcRelDefines
  {
    [Entity(6)] public IIfcPropertySetDefinition RelatingPropertyDefinition { get; set; }
  }

  public abstract class IfcPropertyDefinition : IfcRoot { }
  public abstract class IfcPropertySetDefinition : IfcPropertyDefinition, IIfcPropertySetDefinition { }
  public class IfcPropertySet : IfcPropertySetDefinition, IIfcPropertySet
  {
    [Entity(5)] public IItemSet<IIfcProperty> HasProperties { get; } = new ItemSet<IIfcProperty>();
  }
}

namespace Xbim.Ifc2x3.PropertyResource
{
  public abstract class IfcProperty : PersistEntity, IIfcProperty
  {
    [Entity(1)] public IfcIdentifier Name { get; set; }
    [Entity(2)] public IfcText? Description { get; set; }
  }
  public abstract class IfcSimpleProperty : IfcProperty, IIfcSimpleProperty { }
  public class IfcPropertySingleValue : IfcSimpleProperty, IIfcPropertySingleValue
  {
    [Entity(3)] public IIfcValue NominalValue { get; set; }
    [Entity(4)] public IPersistEntity Unit { get; set; }
  }
  public class IfcPropertyEnumeratedValue : IfcSimpleProperty, IIfcPropertyEnumeratedValue
  {
    [Entity(3)] public IItemSet<IIfcValue> EnumerationValues { get; } = new ItemSet<IIfcValue>();
    [Entity(4)] public IPersistEntity EnumerationReference { get; set; }
  }
  public class IfcPropertyBoundedValue : IfcSimpleProperty, IIfcPropertyBoundedValue
  {
    [Entity(3)] public IIfcValue UpperBoundValue { get; set; }
    [Entity(4)] public IIfcValue LowerBoundValue { get; set; }
    [Entity(5)] public IPersistEntity Unit { get; set; }
  }
  public class IfcComplexProperty : IfcProperty, IIfcComplexProperty
  {
    [Entity(3)] public IfcIdentifier UsageName { get; set; }
    [Entity(4)] public IItemSet<IIfcProperty> HasProperties { get; } = new ItemSet<IIfcProperty>();
  }
}

namespace Xbim.Ifc2x3.ProductExtension
{
  using Xbim.Ifc2x3.Kernel;
  public enum IfcElementCompositionEnum { COMPLEX, ELEMENT, PARTIAL }
  public enum IfcInternalOrExternalEnum { INTERNAL, EXTERNAL, NOTDEFINED }
  public enum IfcAssemblyPlaceEnum { SITE, FACTORY, NOTDEFINED }

  public abstract class IfcSpatialStructureElement : IfcProduct, IIfcSpatialStructureElement
  {
    [Entity(8)] public IfcLabel? LongName { get; set; }
    /// <summary>
    /// A new element's CompositionType starts as ELEMENT in this stub, whereas in Xbim it starts as
    /// COMPLEX, the enum's first value, until it is set.
    /// </summary>
    [Entity(9)] public IfcElementCompositionEnum CompositionType { get; set; } = IfcElementCompositionEnum.ELEMENT;
    public IEnumerable<IIfcRelContainedInSpatialStructure> ContainsElements => Inv<IfcRelContainedInSpatialStructure>(r => r.RelatingStructure == this);

    /// <summary>Places the element in this spatial structure (containment relation created when missing).</summary>
    public void AddElement(IfcProduct element)
    {
      var rel = Inv<IfcRelContainedInSpatialStructure>(r => r.RelatingStructure == this).FirstOrDefault() ?? Model.Instances.New<IfcRelContainedInSpatialStructure>(r => r.RelatingStructure = this);
      rel.RelatedElements.Add(element);
    }
  }

  [AttributeCount(14)]
  public class IfcSite : IfcSpatialStructureElement, IIfcSite
  {
    public void AddBuilding(IfcBuilding building) => Aggregate(building);
  }

  [AttributeCount(12)]
  public class IfcBuilding : IfcSpatialStructureElement, IIfcBuilding
  {
    public IEnumerable<IIfcBuildingStorey> BuildingStoreys => IsDecomposedBy.SelectMany(r => r.RelatedObjects).OfType<IIfcBuildingStorey>();
  }

  public class IfcBuildingStorey : IfcSpatialStructureElement, IIfcBuildingStorey
  {
    [Entity(10)] public IfcLengthMeasure? Elevation { get; set; }
  }

  public class IfcSpace : IfcSpatialStructureElement, IIfcSpace
  {
    /// <summary>
    /// A new space starts as NOTDEFINED in this stub, whereas in Xbim it starts as INTERNAL, the
    /// enum's first value, until it is set.
    /// </summary>
    [Entity(10)] public IfcInternalOrExternalEnum InteriorOrExteriorSpace { get; set; } = IfcInternalOrExternalEnum.NOTDEFINED;
    [Entity(11)] public IfcLengthMeasure? ElevationWithFlooring { get; set; }
    public IfcSpaceTypeEnum? PredefinedType => null;
  }

  public abstract class IfcElement : IfcProduct, IIfcElement
  {
    [Entity(8)] public IfcIdentifier? Tag { get; set; }
    public IEnumerable<IIfcRelVoidsElement> HasOpenings => Inv<IfcRelVoidsElement>(r => r.RelatingBuildingElement == this);
  }
  public abstract class IfcBuildingElement : IfcElement, IIfcBuildingElement { }
  public class IfcBuildingElementProxy : IfcBuildingElement, IIfcBuildingElementProxy
  {
    [Entity(9)] public IfcElementCompositionEnum? CompositionType { get; set; }
  }
  public class IfcCurtainWall : IfcBuildingElement, IIfcCurtainWall
  {
    public IfcCurtainWallTypeEnum? PredefinedType => null;
  }
  public class IfcElementAssembly : IfcElement, IIfcElementAssembly
  {
    [Entity(9)] public IfcAssemblyPlaceEnum? AssemblyPlace { get; set; }
    [Entity(10)] public IfcElementAssemblyTypeEnum PredefinedType { get; set; } = IfcElementAssemblyTypeEnum.NOTDEFINED;
    IfcElementAssemblyTypeEnum? IIfcElementAssembly.PredefinedType => PredefinedType;
  }
  public class IfcFurnishingElement : IfcElement { }
  public class IfcDistributionElement : IfcElement { }
  public class IfcDistributionFlowElement : IfcDistributionElement { }
  [AttributeCount(9)] public class IfcDistributionControlElement : IfcDistributionElement { }
  public abstract class IfcFeatureElement : IfcElement, IIfcFeatureElement { }
  public abstract class IfcFeatureElementSubtraction : IfcFeatureElement, IIfcFeatureElementSubtraction { }
  public class IfcOpeningElement : IfcFeatureElementSubtraction, IIfcOpeningElement { }
  public class IfcAnnotation : IfcProduct, IIfcAnnotation { }
  public class IfcGrid : IfcProduct, IIfcGrid
  {
    [Entity(8)] public IItemSet<IIfcGridAxis> UAxes { get; } = new ItemSet<IIfcGridAxis>();
    [Entity(9)] public IItemSet<IIfcGridAxis> VAxes { get; } = new ItemSet<IIfcGridAxis>();
    [Entity(10)] public IItemSet<IIfcGridAxis> WAxes { get; } = new ItemSet<IIfcGridAxis>();
  }

  public abstract class IfcRelConnects : IfcRelationship, IIfcRelConnects { }
  public class IfcRelContainedInSpatialStructure : IfcRelConnects, IIfcRelContainedInSpatialStructure
  {
    [Entity(5)] public IItemSet<IIfcProduct> RelatedElements { get; } = new ItemSet<IIfcProduct>();
    [Entity(6)] public IIfcSpatialElement RelatingStructure { get; set; }
  }
  public class IfcRelVoidsElement : IfcRelConnects, IIfcRelVoidsElement
  {
    [Entity(5)] public IIfcElement RelatingBuildingElement { get; set; }
    [Entity(6)] public IIfcFeatureElementSubtraction RelatedOpeningElement { get; set; }
  }
  public abstract class IfcRelAssociates : IfcRelationship
  {
    [Entity(5)] public IItemSet<IIfcRoot> RelatedObjects { get; } = new ItemSet<IIfcRoot>();
  }
  public class IfcRelAssociatesMaterial : IfcRelAssociates
  {
    [Entity(6)] public IIfcMaterialSelect RelatingMaterial { get; set; }
  }
}

namespace Xbim.Ifc2x3.GeometricConstraintResource
{
  public abstract class IfcObjectPlacement : PersistEntity, IIfcObjectPlacement { }
  public class IfcLocalPlacement : IfcObjectPlacement, IIfcLocalPlacement
  {
    [Entity(1)] public IIfcObjectPlacement PlacementRelTo { get; set; }
    [Entity(2)] public IIfcAxis2Placement RelativePlacement { get; set; }
  }
  [AttributeCount(3)]
  public class IfcGridAxis : PersistEntity, IIfcGridAxis
  {
    [Entity(1)] public IfcLabel? AxisTag { get; set; }
    [Entity(2)] public IIfcCurve AxisCurve { get; set; }
  }
}

namespace Xbim.Ifc2x3.GeometryResource
{
  public abstract class IfcRepresentationItem : PersistEntity, IIfcRepresentationItem, Xbim.Ifc4.PresentationOrganizationResource.IfcLayeredItem { }
  public abstract class IfcGeometricRepresentationItem : IfcRepresentationItem, IIfcGeometricRepresentationItem { }

  public abstract class IfcPlacement : IfcGeometricRepresentationItem, IIfcPlacement
  {
    [Entity(1)] public IIfcCartesianPoint Location { get; set; }
  }
  public class IfcAxis2Placement2D : IfcPlacement, IIfcAxis2Placement2D
  {
    [Entity(2)] public IIfcDirection RefDirection { get; set; }
  }
  public class IfcAxis2Placement3D : IfcPlacement, IIfcAxis2Placement3D
  {
    [Entity(2)] public IIfcDirection Axis { get; set; }
    [Entity(3)] public IIfcDirection RefDirection { get; set; }
  }

  public abstract class IfcPoint : IfcGeometricRepresentationItem, IIfcPoint { }
  public class IfcCartesianPoint : IfcPoint, IIfcCartesianPoint
  {
    [Entity(1)] public IItemSet<IfcLengthMeasure> Coordinates { get; } = new ItemSet<IfcLengthMeasure>();
    // A missing coordinate (a 2D point's Z) reads as NaN.
    public double X { get => Get(0); set => Set(0, value); }
    public double Y { get => Get(1); set => Set(1, value); }
    public double Z { get => Get(2); set => Set(2, value); }
    public void SetXYZ(double x, double y, double z) { Coordinates.Clear(); Coordinates.Add(x); Coordinates.Add(y); Coordinates.Add(z); }
    public void SetXY(double x, double y) { Coordinates.Clear(); Coordinates.Add(x); Coordinates.Add(y); }
    private double Get(int i) => i < Coordinates.Count ? (double)Coordinates[i] : double.NaN;
    private void Set(int i, double v) { while (Coordinates.Count <= i) Coordinates.Add(0.0); Coordinates[i] = v; }
  }

  public class IfcDirection : IfcGeometricRepresentationItem, IIfcDirection
  {
    [Entity(1)] public IItemSet<IfcReal> DirectionRatios { get; } = new ItemSet<IfcReal>();
    public double X { get => Get(0); set => Set(0, value); }
    public double Y { get => Get(1); set => Set(1, value); }
    public double Z { get => Get(2); set => Set(2, value); }
    public void SetXYZ(double x, double y, double z) { DirectionRatios.Clear(); DirectionRatios.Add(x); DirectionRatios.Add(y); DirectionRatios.Add(z); }
    public void SetXY(double x, double y) { DirectionRatios.Clear(); DirectionRatios.Add(x); DirectionRatios.Add(y); }
    private double Get(int i) => i < DirectionRatios.Count ? (double)DirectionRatios[i] : double.NaN;
    private void Set(int i, double v) { while (DirectionRatios.Count <= i) DirectionRatios.Add(0.0); DirectionRatios[i] = v; }
  }

  public class IfcVector : IfcGeometricRepresentationItem, IIfcVector
  {
    [Entity(1)] public IIfcDirection Orientation { get; set; }
    /// <summary>
    /// Magnitude starts at 1 in this stub, whereas in Xbim a new vector's magnitude is 0 until it
    /// is set.
    /// </summary>
    [Entity(2)] public IfcLengthMeasure Magnitude { get; set; } = 1.0;
  }

  public abstract class IfcCurve : IfcGeometricRepresentationItem, IIfcCurve { }
  public class IfcLine : IfcCurve, IIfcLine
  {
    [Entity(1)] public IIfcCartesianPoint Pnt { get; set; }
    [Entity(2)] public IIfcVector Dir { get; set; }
  }
  public abstract class IfcBoundedCurve : IfcCurve, IIfcBoundedCurve { }
  public class IfcPolyline : IfcBoundedCurve, IIfcPolyline
  {
    [Entity(1)] public IItemSet<IIfcCartesianPoint> Points { get; } = new ItemSet<IIfcCartesianPoint>();
  }
  public abstract class IfcConic : IfcCurve, IIfcConic
  {
    [Entity(1)] public IIfcAxis2Placement Position { get; set; }
  }
  public class IfcCircle : IfcConic, IIfcCircle
  {
    [Entity(2)] public IfcPositiveLengthMeasure Radius { get; set; }
  }
  public class IfcEllipse : IfcConic, IIfcEllipse
  {
    [Entity(2)] public IfcPositiveLengthMeasure SemiAxis1 { get; set; }
    [Entity(3)] public IfcPositiveLengthMeasure SemiAxis2 { get; set; }
  }
}

namespace Xbim.Ifc2x3.TopologyResource
{
  public abstract class IfcTopologicalRepresentationItem : IfcRepresentationItem { }
  public abstract class IfcLoop : IfcTopologicalRepresentationItem { }
  public class IfcPolyLoop : IfcLoop
  {
    [Entity(1)] public IItemSet<IIfcCartesianPoint> Polygon { get; } = new ItemSet<IIfcCartesianPoint>();
  }
  public class IfcFaceBound : IfcTopologicalRepresentationItem
  {
    [Entity(1)] public IfcLoop Bound { get; set; }
    /// <summary>
    /// Orientation starts as true in this stub, whereas in Xbim a new face bound's orientation is
    /// false until it is set.
    /// </summary>
    [Entity(2)] public bool Orientation { get; set; } = true;
  }
  public class IfcFaceOuterBound : IfcFaceBound { }
  public class IfcFace : IfcTopologicalRepresentationItem
  {
    [Entity(1)] public IItemSet<IfcFaceBound> Bounds { get; } = new ItemSet<IfcFaceBound>();
  }
  public class IfcConnectedFaceSet : IfcTopologicalRepresentationItem
  {
    [Entity(1)] public IItemSet<IfcFace> CfsFaces { get; } = new ItemSet<IfcFace>();
  }
  public class IfcClosedShell : IfcConnectedFaceSet { }
  public class IfcOpenShell : IfcConnectedFaceSet { }
}

namespace Xbim.Ifc2x3.GeometricModelResource
{
  public abstract class IfcSolidModel : IfcGeometricRepresentationItem { }
  public abstract class IfcManifoldSolidBrep : IfcSolidModel
  {
    [Entity(1)] public IfcClosedShell Outer { get; set; }
  }
  public class IfcFacetedBrep : IfcManifoldSolidBrep { }
  public abstract class IfcSweptAreaSolid : IfcSolidModel
  {
    [Entity(1)] public ProfileResource.IfcProfileDef SweptArea { get; set; }
    [Entity(2)] public IIfcAxis2Placement3D Position { get; set; }
  }
  public class IfcExtrudedAreaSolid : IfcSweptAreaSolid
  {
    [Entity(3)] public IIfcDirection ExtrudedDirection { get; set; }
    [Entity(4)] public IfcPositiveLengthMeasure Depth { get; set; }
  }
}

namespace Xbim.Ifc2x3.ProfileResource
{
  public abstract class IfcProfileDef : PersistEntity { }
  public class IfcArbitraryClosedProfileDef : IfcProfileDef
  {
    [Entity(3)] public IIfcCurve OuterCurve { get; set; }
  }
  public abstract class IfcParameterizedProfileDef : IfcProfileDef
  {
    [Entity(3)] public IIfcAxis2Placement2D Position { get; set; }
  }
  public class IfcRectangleProfileDef : IfcParameterizedProfileDef
  {
    [Entity(4)] public IfcPositiveLengthMeasure XDim { get; set; }
    [Entity(5)] public IfcPositiveLengthMeasure YDim { get; set; }
  }
}

namespace Xbim.Ifc2x3.RepresentationResource
{
  public abstract class IfcRepresentationContext : PersistEntity, IIfcRepresentationContext
  {
    [Entity(1)] public IfcLabel? ContextIdentifier { get; set; }
    [Entity(2)] public IfcLabel? ContextType { get; set; }
  }
  public class IfcGeometricRepresentationContext : IfcRepresentationContext
  {
    [Entity(3)] public long CoordinateSpaceDimension { get; set; }
    [Entity(4)] public double? Precision { get; set; }
    [Entity(5)] public IIfcAxis2Placement WorldCoordinateSystem { get; set; }
    [Entity(6)] public IIfcDirection TrueNorth { get; set; }
  }

  public abstract class IfcRepresentation : PersistEntity, IIfcRepresentation, Xbim.Ifc4.PresentationOrganizationResource.IfcLayeredItem
  {
    [Entity(1)] public IIfcRepresentationContext ContextOfItems { get; set; }
    [Entity(2)] public IfcLabel? RepresentationIdentifier { get; set; }
    [Entity(3)] public IfcLabel? RepresentationType { get; set; }
    [Entity(4)] public IItemSet<IIfcRepresentationItem> Items { get; } = new ItemSet<IIfcRepresentationItem>();
    public IEnumerable<IIfcPresentationLayerAssignment> LayerAssignments => Inv<IfcPresentationLayerAssignment>(l => l.AssignedItems.Contains(this));
  }
  public abstract class IfcShapeModel : IfcRepresentation { }
  public class IfcShapeRepresentation : IfcShapeModel { }

  public abstract class IfcProductRepresentation : PersistEntity, IIfcProductRepresentation
  {
    [Entity(1)] public IfcLabel? Name { get; set; }
    [Entity(2)] public IfcText? Description { get; set; }
    [Entity(3)] public IItemSet<IIfcRepresentation> Representations { get; } = new ItemSet<IIfcRepresentation>();
  }
  public class IfcProductDefinitionShape : IfcProductRepresentation { }
}

namespace Xbim.Ifc2x3.PresentationResource
{
  public enum IfcTextPath { LEFT, RIGHT, UP, DOWN }
  public class IfcColourRgb : PersistEntity, IIfcColourRgb
  {
    [Entity(2)] public double Red { get; set; }
    [Entity(3)] public double Green { get; set; }
    [Entity(4)] public double Blue { get; set; }
  }
  public class IfcPlanarExtent : IfcGeometricRepresentationItem, IIfcPlanarExtent
  {
    [Entity(1)] public IfcLengthMeasure SizeInX { get; set; }
    [Entity(2)] public IfcLengthMeasure SizeInY { get; set; }
  }
}

namespace Xbim.Ifc2x3.PresentationDefinitionResource
{
  using Xbim.Ifc2x3.PresentationResource;
  public class IfcTextLiteral : IfcGeometricRepresentationItem, IIfcTextLiteral
  {
    [Entity(1)] public IfcPresentableText Literal { get; set; }
    [Entity(2)] public IIfcAxis2Placement Placement { get; set; }
    [Entity(3)] public IfcTextPath Path { get; set; }
  }
  public class IfcTextLiteralWithExtent : IfcTextLiteral, IIfcTextLiteralWithExtent
  {
    [Entity(4)] public IIfcPlanarExtent Extent { get; set; }
    [Entity(5)] public IfcBoxAlignment BoxAlignment { get; set; } = "bottom-left";
  }
}

namespace Xbim.Ifc2x3.PresentationOrganizationResource
{
  /// <summary>The IFC select of items a layer can hold (representations and representation items).</summary>
  public interface IfcLayeredItem : IIfcLayeredItem { }

  public class IfcPresentationLayerAssignment : PersistEntity, IIfcPresentationLayerAssignment
  {
    [Entity(1)] public IfcLabel Name { get; set; }
    [Entity(2)] public IfcText? Description { get; set; }
    [Entity(3)] public IItemSet<IfcLayeredItem> AssignedItems { get; } = new ItemSet<IfcLayeredItem>();
    [Entity(4)] public IfcIdentifier? Identifier { get; set; }
  }
}

namespace Xbim.Ifc2x3.PresentationAppearanceResource
{
  /// <summary>Styles of a representation item: the shapes of Xbim3DModelContext take their surface style from here.</summary>
  public class IfcStyledItem : IfcRepresentationItem
  {
    [Entity(1)] public IfcRepresentationItem Item { get; set; }
    [Entity(2)] public IItemSet<IfcPresentationStyleAssignment> Styles { get; } = new ItemSet<IfcPresentationStyleAssignment>();
  }
  public class IfcPresentationStyleAssignment : PersistEntity
  {
    [Entity(1)] public IItemSet<IIfcPresentationStyle> Styles { get; } = new ItemSet<IIfcPresentationStyle>();
  }
  public class IfcSurfaceStyle : PersistEntity, IIfcSurfaceStyle
  {
    [Entity(3)] public IItemSet<IIfcSurfaceStyleElementSelect> Styles { get; } = new ItemSet<IIfcSurfaceStyleElementSelect>();
  }
  public class IfcSurfaceStyleShading : PersistEntity, IIfcSurfaceStyleShading
  {
    [Entity(1)] public IIfcColourRgb SurfaceColour { get; set; }
  }
  [AttributeCount(9)]
  public class IfcSurfaceStyleRendering : IfcSurfaceStyleShading, IIfcSurfaceStyleRendering
  {
    [Entity(2)] public double? Transparency { get; set; }
  }
}

// The building elements that the program names, under their IFC2x3 supertypes; it reads them by their type's name.
namespace Xbim.Ifc2x3.SharedBldgElements
{
  using Xbim.Ifc2x3.ProductExtension;
  public class IfcBeam : IfcBuildingElement { }
  public class IfcColumn : IfcBuildingElement { }
  [AttributeCount(10)] public class IfcDoor : IfcBuildingElement { }
  [AttributeCount(10)] public class IfcWindow : IfcBuildingElement { }
  public class IfcPlate : IfcBuildingElement { }
  [AttributeCount(9)] public class IfcRailing : IfcBuildingElement { }
  [AttributeCount(9)] public class IfcRoof : IfcBuildingElement { }
  [AttributeCount(9)] public class IfcSlab : IfcBuildingElement { }
  [AttributeCount(9)] public class IfcStair : IfcBuildingElement { }
  public class IfcWall : IfcBuildingElement { }
  public class IfcWallStandardCase : IfcWall { }
}

namespace Xbim.Ifc2x3.StructuralElementsDomain
{
  using Xbim.Ifc2x3.ProductExtension;
  [AttributeCount(9)] public class IfcFooting : IfcBuildingElement { }
  public abstract class IfcBuildingElementComponent : IfcBuildingElement { }
  public abstract class IfcReinforcingElement : IfcBuildingElementComponent { }
  [AttributeCount(14)] public class IfcReinforcingBar : IfcReinforcingElement { }
  [AttributeCount(17)] public class IfcReinforcingMesh : IfcReinforcingElement { }
}

namespace Xbim.Ifc2x3.SharedComponentElements
{
  using Xbim.Ifc2x3.ProductExtension;
  public abstract class IfcElementComponent : IfcElement { }
  public class IfcFastener : IfcElementComponent { }
  [AttributeCount(10)] public class IfcMechanicalFastener : IfcFastener { }
}

namespace Xbim.Ifc2x3.SharedBldgServiceElements
{
  using Xbim.Ifc2x3.ProductExtension;
  public class IfcFlowController : IfcDistributionFlowElement { }
  public class IfcFlowFitting : IfcDistributionFlowElement { }
  public class IfcFlowMovingDevice : IfcDistributionFlowElement { }
  public class IfcFlowSegment : IfcDistributionFlowElement { }
  public class IfcFlowStorageDevice : IfcDistributionFlowElement { }
  public class IfcFlowTerminal : IfcDistributionFlowElement { }
  public class IfcFlowTreatmentDevice : IfcDistributionFlowElement { }
}

namespace Xbim.Ifc2x3.ElectricalDomain
{
  using Xbim.Ifc2x3.ProductExtension;
  public class IfcElectricalElement : IfcElement { }
  [AttributeCount(10)] public class IfcElectricDistributionPoint : SharedBldgServiceElements.IfcFlowController { }
}

// Namespaces that the program imports without naming a type from them.
namespace Xbim.Ifc2x3.Extensions { internal static class NamespaceMarker { } }
namespace Xbim.Ifc2x3.MaterialPropertyResource { internal static class NamespaceMarker { } }
namespace Xbim.IO.Esent { internal static class NamespaceMarker { } }
