// Stand-in for the Xbim IFC library (not the real library): placements and triangulated shapes of faceted B-reps and extruded solids, written from the program's calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Ifc2x3.GeometricModelResource;
using Xbim.Ifc2x3.GeometryResource;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc2x3.PresentationAppearanceResource;
using Xbim.Ifc2x3.ProfileResource;
using Xbim.Ifc2x3.RepresentationResource;
using Xbim.Ifc2x3.TopologyResource;
using Xbim.Ifc4.Interfaces;

namespace Xbim.Common.Geometry
{
  public enum XbimGeometryRepresentationType { OpeningsAndAdditionsExcluded, OpeningsAndAdditionsIncluded, OpeningsAndAdditionsOnly, OpeningsAndAdditionsIgnored }

  public interface IXbimShapeGeometryData
  {
    int ShapeLabel { get; }
    byte[] ShapeData { get; }
  }

  /// <summary>One triangulated geometry; ShapeData is read with BinaryReader.ReadShapeTriangulation.</summary>
  public class XbimShapeGeometry : IXbimShapeGeometryData
  {
    public int ShapeLabel { get; set; }
    public int IfcShapeLabel { get; set; }
    public byte[] ShapeData { get; set; }
  }

  /// <summary>A geometry placed for a product.</summary>
  public class XbimShapeInstance
  {
    public int InstanceLabel { get; set; }
    public int IfcProductLabel { get; set; }
    public int ShapeGeometryLabel { get; set; }
    public int StyleLabel { get; set; }
    public bool HasStyle => StyleLabel > 0;
    public XbimGeometryRepresentationType RepresentationType { get; set; }
    public XbimMatrix3D Transformation { get; set; }
  }

  public class XbimFaceTriangulation
  {
    /// <summary>Vertex indices, three per triangle.</summary>
    public IList<int> Indices { get; } = new List<int>();
    public int TriangleCount => Indices.Count / 3;
  }

  public class XbimShapeTriangulation
  {
    public XbimShapeTriangulation(IList<XbimPoint3D> vertices, IList<XbimFaceTriangulation> faces) { Vertices = vertices; Faces = faces; }
    public IList<XbimPoint3D> Vertices { get; }
    public IList<XbimFaceTriangulation> Faces { get; }

    public XbimShapeTriangulation Transform(XbimMatrix3D matrix) => new XbimShapeTriangulation(Vertices.Select(matrix.Transform).ToList(), Faces);

    // Binary layout: vertex count, x y z doubles; face count, per face its triangle count and 3 indices per triangle.
    internal byte[] ToBytes()
    {
      using (var ms = new MemoryStream())
      using (var w = new BinaryWriter(ms))
      {
        w.Write(Vertices.Count);
        foreach (var p in Vertices) { w.Write(p.X); w.Write(p.Y); w.Write(p.Z); }
        w.Write(Faces.Count);
        foreach (var f in Faces) { w.Write(f.TriangleCount); foreach (int i in f.Indices) w.Write(i); }
        w.Flush();
        return ms.ToArray();
      }
    }
  }
}

namespace Xbim.Common.XbimExtensions
{
  public static class BinaryReaderExtensions
  {
    public static XbimShapeTriangulation ReadShapeTriangulation(this BinaryReader br)
    {
      var vertices = new List<XbimPoint3D>();
      for (int n = br.ReadInt32(); n > 0; n--) vertices.Add(new XbimPoint3D(br.ReadDouble(), br.ReadDouble(), br.ReadDouble()));
      var faces = new List<XbimFaceTriangulation>();
      for (int n = br.ReadInt32(); n > 0; n--)
      {
        var f = new XbimFaceTriangulation();
        for (int k = br.ReadInt32() * 3; k > 0; k--) f.Indices.Add(br.ReadInt32());
        faces.Add(f);
      }
      return new XbimShapeTriangulation(vertices, faces);
    }
  }
}

namespace Xbim.ModelGeometry.Scene
{
  /// <summary>World matrices of the model's local placements, by placement label.</summary>
  public class XbimPlacementTree
  {
    private readonly Dictionary<int, XbimMatrix3D> world = new Dictionary<int, XbimMatrix3D>();

    public XbimPlacementTree(IModel model, bool adjustWcs = true)
    {
      foreach (var lp in model.Instances.OfType<IIfcLocalPlacement>()) World(lp);
      var project = model.Instances.FirstOrDefault<IfcProject>();
      WorldCoordinateSystem = Axes(project?.ModelContext?.WorldCoordinateSystem);
    }

    /// <summary>The model context's world coordinate system (top-level placements are relative to it).</summary>
    public XbimMatrix3D WorldCoordinateSystem { get; }

    public XbimMatrix3D this[int placementLabel] => world.TryGetValue(placementLabel, out XbimMatrix3D m) ? m : XbimMatrix3D.Identity;

    private XbimMatrix3D World(IIfcObjectPlacement placement)
    {
      if (placement == null) return XbimMatrix3D.Identity;
      if (world.TryGetValue(placement.EntityLabel, out XbimMatrix3D m)) return m;
      world[placement.EntityLabel] = XbimMatrix3D.Identity;   // guards a placement cycle
      m = XbimMatrix3D.Identity;
      if (placement is IIfcLocalPlacement lp) m = Axes(lp.RelativePlacement) * World(lp.PlacementRelTo);
      return world[placement.EntityLabel] = m;
    }

    /// <summary>The matrix of an axis placement: rows X, Y, Z axis, then the location.</summary>
    internal static XbimMatrix3D Axes(IIfcAxis2Placement placement)
    {
      var p = placement as IIfcPlacement;
      if (p == null) return XbimMatrix3D.Identity;
      XbimVector3D V(IIfcDirection d, XbimVector3D def) => d == null ? def : new XbimVector3D(d.X, d.Y, double.IsNaN(d.Z) ? 0 : d.Z).Normalized();
      var z = new XbimVector3D(0, 0, 1);
      XbimVector3D refx;
      if (p is IIfcAxis2Placement3D p3) { z = V(p3.Axis, z); refx = V(p3.RefDirection, new XbimVector3D(1, 0, 0)); }
      else refx = V((p as IIfcAxis2Placement2D)?.RefDirection, new XbimVector3D(1, 0, 0));
      double dot = refx.DotProduct(z);
      var x = new XbimVector3D(refx.X - dot * z.X, refx.Y - dot * z.Y, refx.Z - dot * z.Z).Normalized();
      if (x.Length == 0) x = Math.Abs(z.X) < 0.9 ? new XbimVector3D(1, 0, 0) : new XbimVector3D(0, 1, 0);
      var y = z.CrossProduct(x);
      var loc = p.Location;
      double lx = loc?.X ?? 0, ly = loc?.Y ?? 0, lz = loc == null || double.IsNaN(loc.Z) ? 0 : loc.Z;
      return new XbimMatrix3D(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, lx, ly, lz, 1);
    }
  }

  /// <summary>
  /// Shapes of the model's products: every IfcFacetedBrep in a product's representations becomes a shape,
  /// its faces' outer bounds triangulated (inner bounds are not cut out), and so does every IfcExtrudedAreaSolid
  /// of a rectangle or a closed polyline profile. A shape's style is the first surface style of the item's
  /// IfcStyledItem. Other representation items give no shape.
  /// </summary>
  public class Xbim3DModelContext
  {
    private readonly IModel model;
    private Dictionary<int, List<XbimShapeInstance>> instances;
    private readonly Dictionary<int, XbimShapeGeometry> geometries = new Dictionary<int, XbimShapeGeometry>();

    public Xbim3DModelContext(IModel model) { this.model = model; }

    public bool CreateContext(ReportProgressDelegate progDelegate = null, bool adjustWcs = true)
    {
      instances = new Dictionary<int, List<XbimShapeInstance>>();
      var tree = new XbimPlacementTree(model, adjustWcs);
      var styles = new Dictionary<int, int>();
      foreach (var styled in model.Instances.OfType<IfcStyledItem>())
      {
        var style = styled.Styles.SelectMany(a => a.Styles).OfType<IIfcSurfaceStyle>().FirstOrDefault();
        if (styled.Item != null && style != null && !styles.ContainsKey(styled.Item.EntityLabel)) styles[styled.Item.EntityLabel] = style.EntityLabel;
      }
      var products = model.Instances.OfType<IfcProduct>().ToList();
      int n = 0;
      foreach (var product in products)
      {
        var list = new List<XbimShapeInstance>();
        var solids = product.Representation?.Representations.SelectMany(r => r.Items).Where(i => i is IfcFacetedBrep || i is IfcExtrudedAreaSolid) ?? Enumerable.Empty<IIfcRepresentationItem>();
        foreach (var solid in solids)
        {
          if (!geometries.ContainsKey(solid.EntityLabel))
            geometries[solid.EntityLabel] = new XbimShapeGeometry { ShapeLabel = solid.EntityLabel, IfcShapeLabel = solid.EntityLabel,
              ShapeData = (solid is IfcFacetedBrep brep ? Triangulate(brep) : Triangulate((IfcExtrudedAreaSolid)solid)).ToBytes() };
          list.Add(new XbimShapeInstance
          {
            InstanceLabel = list.Count + 1,
            IfcProductLabel = product.EntityLabel,
            ShapeGeometryLabel = solid.EntityLabel,
            StyleLabel = styles.TryGetValue(solid.EntityLabel, out int style) ? style : 0,
            RepresentationType = XbimGeometryRepresentationType.OpeningsAndAdditionsExcluded,
            Transformation = product.ObjectPlacement == null ? XbimMatrix3D.Identity : tree[product.ObjectPlacement.EntityLabel]
          });
        }
        if (list.Count > 0) instances[product.EntityLabel] = list;
        progDelegate?.Invoke(++n * 100 / products.Count, null);
      }
      return true;
    }

    public IEnumerable<XbimShapeInstance> ShapeInstancesOf(IIfcProduct product)
    {
      if (instances == null) CreateContext();
      return instances.TryGetValue(product.EntityLabel, out var list) ? list : Enumerable.Empty<XbimShapeInstance>();
    }

    public XbimShapeGeometry ShapeGeometry(XbimShapeInstance shapeInstance) =>
      geometries.TryGetValue(shapeInstance.ShapeGeometryLabel, out var g) ? g : null;

    // The shell's points in label order (the order they were created in), each face's outer loop as triangles.
    private static XbimShapeTriangulation Triangulate(IfcFacetedBrep brep)
    {
      var faces = brep.Outer?.CfsFaces ?? (IList<IfcFace>)new List<IfcFace>();
      var loops = new List<List<IIfcCartesianPoint>>();
      foreach (var face in faces)
      {
        var bound = face.Bounds.FirstOrDefault(b => b is IfcFaceOuterBound) ?? face.Bounds.FirstOrDefault();
        var pts = (bound?.Bound as IfcPolyLoop)?.Polygon.ToList();
        if (pts == null) continue;
        // A point repeated next to itself (also the last as the first) is one corner.
        pts = pts.Where((p, k) => !Same(p, pts[(k + 1) % pts.Count])).ToList();
        if (pts.Count < 3) continue;
        if (!bound.Orientation) pts.Reverse();
        loops.Add(pts);
      }
      var points = loops.SelectMany(l => l).Distinct().OrderBy(p => p.EntityLabel).ToList();
      var index = new Dictionary<IIfcCartesianPoint, int>();
      foreach (var p in points) index[p] = index.Count;
      var vertices = points.Select(p => new XbimPoint3D(p.X, p.Y, double.IsNaN(p.Z) ? 0 : p.Z)).ToList();
      return Triangulate(vertices, loops.Select(l => l.Select(p => index[p]).ToList()));
    }

    // The profile's outline at the bottom, the same moved by the extrusion at the top and a side face along each
    // edge, placed by the solid's position; the outline is turned so that the faces look outwards.
    private static XbimShapeTriangulation Triangulate(IfcExtrudedAreaSolid solid)
    {
      var outline = Outline(solid.SweptArea);
      if (outline.Count < 3) return new XbimShapeTriangulation(new List<XbimPoint3D>(), new List<XbimFaceTriangulation>());
      var d = solid.ExtrudedDirection;
      var dir = new XbimVector3D(d.X, d.Y, double.IsNaN(d.Z) ? 0 : d.Z).Normalized();
      double depth = solid.Depth;
      int n = outline.Count;
      double area = 0;
      for (int k = 0; k < n; k++) area += outline[k].X * outline[(k + 1) % n].Y - outline[(k + 1) % n].X * outline[k].Y;
      if ((area < 0) != (dir.Z < 0)) outline.Reverse();
      var position = XbimPlacementTree.Axes(solid.Position);
      var vertices = outline.Concat(outline.Select(p => new XbimPoint3D(p.X + dir.X * depth, p.Y + dir.Y * depth, p.Z + dir.Z * depth))).Select(position.Transform).ToList();
      var loops = new List<List<int>> { Enumerable.Range(0, n).Reverse().ToList(), Enumerable.Range(n, n).ToList() };
      for (int k = 0; k < n; k++) loops.Add(new List<int> { k, (k + 1) % n, n + (k + 1) % n, n + k });
      return Triangulate(vertices, loops);
    }

    // A profile's corners in its plane: a rectangle's about its position, a closed polyline's points (a point
    // repeated next to itself, also the last as the first, is one corner); none for other profiles.
    private static List<XbimPoint3D> Outline(IfcProfileDef profile)
    {
      if (profile is IfcRectangleProfileDef r)
      {
        double x = r.XDim / 2, y = r.YDim / 2;
        var m = XbimPlacementTree.Axes(r.Position);
        return new[] { new XbimPoint3D(-x, -y, 0), new XbimPoint3D(x, -y, 0), new XbimPoint3D(x, y, 0), new XbimPoint3D(-x, y, 0) }.Select(m.Transform).ToList();
      }
      var pts = ((profile as IfcArbitraryClosedProfileDef)?.OuterCurve as IIfcPolyline)?.Points.ToList() ?? new List<IIfcCartesianPoint>();
      return pts.Where((p, k) => !Same(p, pts[(k + 1) % pts.Count])).Select(p => new XbimPoint3D(p.X, p.Y, 0)).ToList();
    }

    // Each loop of vertex indices, a planar polygon, as triangles.
    private static XbimShapeTriangulation Triangulate(IList<XbimPoint3D> vertices, IEnumerable<List<int>> loops)
    {
      var result = new List<XbimFaceTriangulation>();
      foreach (var loop in loops)
      {
        var f = new XbimFaceTriangulation();
        foreach (int i in EarClip(loop.Select(k => vertices[k]).ToList())) f.Indices.Add(loop[i]);
        if (f.TriangleCount > 0) result.Add(f);
      }
      return new XbimShapeTriangulation(vertices, result);
    }

    private static bool Same(IIfcCartesianPoint a, IIfcCartesianPoint b) => a == b || (a.X == b.X && a.Y == b.Y && a.Z.Equals(b.Z));

    // Triangles of a planar polygon (indices into it), keeping its winding; convex polygons give a fan from the first point.
    private static IEnumerable<int> EarClip(List<XbimPoint3D> pts)
    {
      int n = pts.Count;
      double nx = 0, ny = 0, nz = 0;   // Newell normal
      for (int k = 0; k < n; k++)
      {
        var a = pts[k]; var b = pts[(k + 1) % n];
        nx += (a.Y - b.Y) * (a.Z + b.Z); ny += (a.Z - b.Z) * (a.X + b.X); nz += (a.X - b.X) * (a.Y + b.Y);
      }
      // Project to the plane most facing the normal, oriented so the polygon winds counter-clockwise.
      double ax = Math.Abs(nx), ay = Math.Abs(ny), az = Math.Abs(nz);
      Func<XbimPoint3D, double> u, v;
      if (az >= ax && az >= ay) { u = p => p.X; v = p => nz >= 0 ? p.Y : -p.Y; }
      else if (ax >= ay) { u = p => p.Y; v = p => nx >= 0 ? p.Z : -p.Z; }
      else { u = p => p.Z; v = p => ny >= 0 ? p.X : -p.X; }
      double Cross(int a, int b, int c) => (u(pts[b]) - u(pts[a])) * (v(pts[c]) - v(pts[a])) - (v(pts[b]) - v(pts[a])) * (u(pts[c]) - u(pts[a]));
      var rest = Enumerable.Range(0, n).ToList();
      var tris = new List<int>();
      while (rest.Count > 3)
      {
        int found = -1;
        for (int j = 1; j <= rest.Count && found < 0; j++)
        {
          int k = j % rest.Count;
          int a = rest[(k + rest.Count - 1) % rest.Count], b = rest[k], c = rest[(k + 1) % rest.Count];
          if (Cross(a, b, c) <= 0) continue;
          bool inside = rest.Any(q => q != a && q != b && q != c && Cross(a, b, q) >= 0 && Cross(b, c, q) >= 0 && Cross(c, a, q) >= 0);
          if (!inside) found = k;
        }
        if (found < 0) break;   // degenerate: the rest as a fan below
        int k0 = found;
        tris.AddRange(new[] { rest[(k0 + rest.Count - 1) % rest.Count], rest[k0], rest[(k0 + 1) % rest.Count] });
        rest.RemoveAt(k0);
      }
      for (int k = 1; k + 1 < rest.Count; k++) tris.AddRange(new[] { rest[0], rest[k], rest[k + 1] });
      return tris;
    }
  }
}

namespace Xbim.Ifc
{
  public class XbimColour
  {
    public XbimColour() { }
    public XbimColour(IIfcColourRgb rgb, double opacity = 1, double diffuseFactor = 1, double transmissionFactor = 0, double diffuseTransmissionFactor = 1, double reflectionFactor = 0)
    {
      Red = (float)rgb.Red; Green = (float)rgb.Green; Blue = (float)rgb.Blue; Alpha = (float)opacity;
      DiffuseFactor = (float)diffuseFactor; TransmissionFactor = (float)transmissionFactor;
      DiffuseTransmissionFactor = (float)diffuseTransmissionFactor; ReflectionFactor = (float)reflectionFactor;
    }
    public float Red { get; set; }
    public float Green { get; set; }
    public float Blue { get; set; }
    public float Alpha { get; set; } = 1;
    public float DiffuseFactor { get; set; }
    public float TransmissionFactor { get; set; }
    public float DiffuseTransmissionFactor { get; set; }
    public float ReflectionFactor { get; set; }
  }

  /// <summary>Colours by name.</summary>
  public class XbimColourMap : Dictionary<string, XbimColour> { }
}
