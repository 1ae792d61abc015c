// Stand-in for the Xbim IFC library (not the real library): the IFC4 classes the program names, written from the program's calls.
// Models here are IFC2x3 (IFC4 files are not read), so these only share the IFC2x3 classes' behaviour, whose attributes match for these entities.
using System.Linq;

namespace Xbim.Ifc4.MeasureResource
{
  public abstract class IfcNamedUnit : Xbim.Ifc2x3.MeasureResource.IfcNamedUnit { }
  public class IfcUnitAssignment : Xbim.Ifc2x3.MeasureResource.IfcUnitAssignment
  {
    public new IfcNamedUnit LengthUnit => Units.OfType<IfcNamedUnit>().FirstOrDefault(u => u.UnitType == Xbim.Ifc2x3.MeasureResource.IfcUnitEnum.LENGTHUNIT);
  }
}
namespace Xbim.Ifc4.Kernel
{
  public abstract class IfcObject : Xbim.Ifc2x3.Kernel.IfcObject { }
  public abstract class IfcProduct : Xbim.Ifc2x3.Kernel.IfcProduct { }
}
namespace Xbim.Ifc4.ProductExtension
{
  public class IfcBuilding : Xbim.Ifc2x3.ProductExtension.IfcBuilding { }
  public class IfcBuildingStorey : Xbim.Ifc2x3.ProductExtension.IfcBuildingStorey { }
}
namespace Xbim.Ifc4.GeometryResource
{
  public class IfcCartesianPoint : Xbim.Ifc2x3.GeometryResource.IfcCartesianPoint { }
  public class IfcDirection : Xbim.Ifc2x3.GeometryResource.IfcDirection { }
  public class IfcAxis2Placement2D : Xbim.Ifc2x3.GeometryResource.IfcAxis2Placement2D { }
  public class IfcAxis2Placement3D : Xbim.Ifc2x3.GeometryResource.IfcAxis2Placement3D { }
}
namespace Xbim.Ifc4.PresentationOrganizationResource
{
  public interface IfcLayeredItem : Xbim.Ifc2x3.PresentationOrganizationResource.IfcLayeredItem { }
  public class IfcPresentationLayerAssignment : Xbim.Ifc2x3.PresentationOrganizationResource.IfcPresentationLayerAssignment { }
}
