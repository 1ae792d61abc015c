// Stand-in for the Xbim IFC library (not the real library): the IIfc* read interfaces, written from the program's calls.
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc4.MeasureResource;

namespace Xbim.Ifc4.Interfaces
{
  public enum IfcSpaceTypeEnum { SPACE, PARKING, GFA, INTERNAL, EXTERNAL, USERDEFINED, NOTDEFINED }
  public enum IfcCurtainWallTypeEnum { USERDEFINED, NOTDEFINED }
  public enum IfcElementAssemblyTypeEnum { ACCESSORY_ASSEMBLY, ARCH, BEAM_GRID, BRACED_FRAME, GIRDER, REINFORCEMENT_UNIT, RIGID_FRAME, SLAB_FIELD, TRUSS, USERDEFINED, NOTDEFINED }

  public interface IIfcValue { }
  public interface IIfcLayeredItem : IPersistEntity { }
  public interface IIfcAxis2Placement : IPersistEntity { }
  public interface IIfcGeometricSetSelect : IPersistEntity { }
  public interface IIfcMaterialSelect : IPersistEntity { }
  /// <summary>
  /// This stub declares no members, so the unit list can't be read through this interface, unlike
  /// Xbim, whose IIfcUnitAssignment exposes the Units set.
  /// </summary>
  public interface IIfcUnitAssignment : IPersistEntity { }

  /// <summary>
  /// Only GlobalId, Name and Description are declared here, while Xbim's IIfcRoot also exposes
  /// OwnerHistory.
  /// </summary>
  public interface IIfcRoot : IPersistEntity
  {
    IfcGloballyUniqueId GlobalId { get; }
    IfcLabel? Name { get; }
    IfcText? Description { get; }
  }
  public interface IIfcObjectDefinition : IIfcRoot
  {
    IEnumerable<IIfcRelAggregates> IsDecomposedBy { get; }
    IEnumerable<IIfcRelAggregates> Decomposes { get; }
    IIfcMaterialSelect Material { get; }
  }
  public interface IIfcObject : IIfcObjectDefinition { IfcLabel? ObjectType { get; } }
  public interface IIfcContext : IIfcObjectDefinition { }
  public interface IIfcProject : IIfcContext
  {
    IIfcUnitAssignment UnitsInContext { get; }
    IEnumerable<IIfcSite> Sites { get; }
  }
  public interface IIfcProduct : IIfcObject
  {
    IIfcObjectPlacement ObjectPlacement { get; }
    IIfcProductRepresentation Representation { get; }
    IIfcSpatialElement IsContainedIn { get; }
  }
  public interface IIfcSpatialElement : IIfcProduct
  {
    IEnumerable<IIfcRelContainedInSpatialStructure> ContainsElements { get; }
  }
  public interface IIfcSpatialStructureElement : IIfcSpatialElement { }
  public interface IIfcSite : IIfcSpatialStructureElement { }
  public interface IIfcBuilding : IIfcSpatialStructureElement { IEnumerable<IIfcBuildingStorey> BuildingStoreys { get; } }
  public interface IIfcBuildingStorey : IIfcSpatialStructureElement { }
  public interface IIfcSpace : IIfcSpatialStructureElement { IfcSpaceTypeEnum? PredefinedType { get; } }
  public interface IIfcElement : IIfcProduct
  {
    IfcIdentifier? Tag { get; }
    IEnumerable<IIfcRelVoidsElement> HasOpenings { get; }
  }
  public interface IIfcBuildingElement : IIfcElement { }
  public interface IIfcBuildingElementProxy : IIfcBuildingElement { }
  public interface IIfcCurtainWall : IIfcBuildingElement { IfcCurtainWallTypeEnum? PredefinedType { get; } }
  public interface IIfcElementAssembly : IIfcElement { IfcElementAssemblyTypeEnum? PredefinedType { get; } }
  public interface IIfcFeatureElement : IIfcElement { }
  public interface IIfcFeatureElementSubtraction : IIfcFeatureElement { }
  public interface IIfcOpeningElement : IIfcFeatureElementSubtraction { }
  public interface IIfcAnnotation : IIfcProduct { }
  public interface IIfcGrid : IIfcProduct
  {
    IItemSet<IIfcGridAxis> UAxes { get; }
    IItemSet<IIfcGridAxis> VAxes { get; }
    IItemSet<IIfcGridAxis> WAxes { get; }
  }
  public interface IIfcGridAxis : IPersistEntity
  {
    IfcLabel? AxisTag { get; }
    IIfcCurve AxisCurve { get; }
  }

  public interface IIfcObjectPlacement : IPersistEntity { }
  public interface IIfcLocalPlacement : IIfcObjectPlacement
  {
    IIfcObjectPlacement PlacementRelTo { get; set; }
    IIfcAxis2Placement RelativePlacement { get; set; }
  }

  public interface IIfcRepresentationItem : IIfcLayeredItem { }
  public interface IIfcGeometricRepresentationItem : IIfcRepresentationItem { }
  public interface IIfcPlacement : IIfcGeometricRepresentationItem { IIfcCartesianPoint Location { get; } }
  public interface IIfcAxis2Placement2D : IIfcPlacement, IIfcAxis2Placement { IIfcDirection RefDirection { get; } }
  public interface IIfcAxis2Placement3D : IIfcPlacement, IIfcAxis2Placement
  {
    IIfcDirection Axis { get; }
    IIfcDirection RefDirection { get; }
  }
  public interface IIfcPoint : IIfcGeometricRepresentationItem, IIfcGeometricSetSelect { }
  public interface IIfcCartesianPoint : IIfcPoint
  {
    IItemSet<IfcLengthMeasure> Coordinates { get; }
    double X { get; }
    double Y { get; }
    double Z { get; }
  }
  public interface IIfcDirection : IIfcGeometricRepresentationItem
  {
    IItemSet<IfcReal> DirectionRatios { get; }
    double X { get; }
    double Y { get; }
    double Z { get; }
  }
  public interface IIfcVector : IIfcGeometricRepresentationItem
  {
    IIfcDirection Orientation { get; }
    IfcLengthMeasure Magnitude { get; }
  }
  public interface IIfcCurve : IIfcGeometricRepresentationItem, IIfcGeometricSetSelect { }
  public interface IIfcLine : IIfcCurve
  {
    IIfcCartesianPoint Pnt { get; }
    IIfcVector Dir { get; }
  }
  public interface IIfcBoundedCurve : IIfcCurve { }
  public interface IIfcPolyline : IIfcBoundedCurve { IItemSet<IIfcCartesianPoint> Points { get; } }
  /// <summary>
  /// This is empty in the stub, whereas Xbim's IIfcTrimmedCurve exposes BasisCurve, Trim1, Trim2,
  /// SenseAgreement and MasterRepresentation.
  /// </summary>
  public interface IIfcTrimmedCurve : IIfcBoundedCurve { }
  public interface IIfcConic : IIfcCurve { IIfcAxis2Placement Position { get; } }
  public interface IIfcCircle : IIfcConic { IfcPositiveLengthMeasure Radius { get; } }
  public interface IIfcEllipse : IIfcConic
  {
    IfcPositiveLengthMeasure SemiAxis1 { get; }
    IfcPositiveLengthMeasure SemiAxis2 { get; }
  }
  public interface IIfcGeometricSet : IIfcGeometricRepresentationItem { IItemSet<IIfcGeometricSetSelect> Elements { get; } }
  public interface IIfcGeometricCurveSet : IIfcGeometricSet { }
  public interface IIfcTextLiteral : IIfcGeometricRepresentationItem
  {
    IfcPresentableText Literal { get; }
    IIfcAxis2Placement Placement { get; }
  }
  public interface IIfcTextLiteralWithExtent : IIfcTextLiteral { IIfcPlanarExtent Extent { get; } }
  public interface IIfcPlanarExtent : IIfcGeometricRepresentationItem
  {
    IfcLengthMeasure SizeInX { get; }
    IfcLengthMeasure SizeInY { get; }
  }
  /// <summary>
  /// This is empty in the stub, unlike Xbim, whose fill area exposes OuterBoundary and
  /// InnerBoundaries.
  /// </summary>
  public interface IIfcAnnotationFillArea : IIfcGeometricRepresentationItem { }

  public interface IIfcRepresentationContext : IPersistEntity { }
  public interface IIfcRepresentation : IIfcLayeredItem
  {
    IIfcRepresentationContext ContextOfItems { get; }
    IfcLabel? RepresentationIdentifier { get; }
    IfcLabel? RepresentationType { get; }
    IItemSet<IIfcRepresentationItem> Items { get; }
    IEnumerable<IIfcPresentationLayerAssignment> LayerAssignments { get; }
  }
  public interface IIfcProductRepresentation : IPersistEntity { IItemSet<IIfcRepresentation> Representations { get; } }
  public interface IIfcPresentationLayerAssignment : IPersistEntity { IfcLabel Name { get; } }

  public interface IIfcPropertyAbstraction : IPersistEntity { }
  public interface IIfcProperty : IIfcPropertyAbstraction
  {
    IfcIdentifier Name { get; }
    IfcText? Description { get; }
  }
  public interface IIfcSimpleProperty : IIfcProperty { }
  public interface IIfcPropertySingleValue : IIfcSimpleProperty { IIfcValue NominalValue { get; } }
  public interface IIfcPropertyEnumeratedValue : IIfcSimpleProperty { IItemSet<IIfcValue> EnumerationValues { get; } }
  public interface IIfcPropertyBoundedValue : IIfcSimpleProperty
  {
    IIfcValue UpperBoundValue { get; }
    IIfcValue LowerBoundValue { get; }
  }
  /// <summary>
  /// This and the next two are empty in the stub, while Xbim exposes ListValues for list values,
  /// PropertyReference for reference values, and DefiningValues and DefinedValues for table values.
  /// </summary>
  public interface IIfcPropertyListValue : IIfcSimpleProperty { }
  public interface IIfcPropertyReferenceValue : IIfcSimpleProperty { }
  public interface IIfcPropertyTableValue : IIfcSimpleProperty { }
  public interface IIfcComplexProperty : IIfcProperty { IItemSet<IIfcProperty> HasProperties { get; } }
  public interface IIfcPropertySetDefinition : IIfcRoot { }
  public interface IIfcPropertySet : IIfcPropertySetDefinition { IItemSet<IIfcProperty> HasProperties { get; } }

  public interface IIfcRelationship : IIfcRoot { }
  public interface IIfcRelDecomposes : IIfcRelationship { }
  public interface IIfcRelAggregates : IIfcRelDecomposes
  {
    IIfcObjectDefinition RelatingObject { get; }
    IItemSet<IIfcObjectDefinition> RelatedObjects { get; }
  }
  public interface IIfcRelConnects : IIfcRelationship { }
  public interface IIfcRelContainedInSpatialStructure : IIfcRelConnects
  {
    IItemSet<IIfcProduct> RelatedElements { get; }
    IIfcSpatialElement RelatingStructure { get; }
  }
  public interface IIfcRelVoidsElement : IIfcRelDecomposes
  {
    IIfcElement RelatingBuildingElement { get; }
    IIfcFeatureElementSubtraction RelatedOpeningElement { get; }
  }

  public interface IIfcMaterialDefinition : IIfcMaterialSelect { }
  public interface IIfcMaterial : IIfcMaterialDefinition { IfcLabel Name { get; } }

  public interface IIfcPresentationStyle : IPersistEntity { }
  public interface IIfcSurfaceStyleElementSelect : IPersistEntity { }
  public interface IIfcSurfaceStyle : IIfcPresentationStyle { IItemSet<IIfcSurfaceStyleElementSelect> Styles { get; } }
  public interface IIfcSurfaceStyleShading : IIfcSurfaceStyleElementSelect { IIfcColourRgb SurfaceColour { get; } }
  /// <summary>
  /// Transparency is a plain double here, while Xbim types it as an optional
  /// IfcNormalisedRatioMeasure.
  /// </summary>
  public interface IIfcSurfaceStyleRendering : IIfcSurfaceStyleShading { double? Transparency { get; } }
  public interface IIfcColourRgb : IPersistEntity
  {
    double Red { get; }
    double Green { get; }
    double Blue { get; }
  }
}
