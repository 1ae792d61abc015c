// Stand-in for VectorDraw Professional (not the real library): geometry helpers, units and snap types, written from the program's calls.
using System;
using VectorDraw.Generics;

namespace VectorDraw.Geometry
{
    public static partial class Globals
    {
        // Comparison tolerances (the program sets them all at start-up).
        public static double DefaultAngularEquality = 1e-9, DefaultAreaEquality = 1e-9, DefaultBulgeEquality = 1e-9,
            DefaultCompareZEquality = 1e-9, DefaultIntersectEquality = 1e-9, DefaultLinearEquality = 1e-9,
            DefaultPointEquality = 1e-9, DefaultPointOnPlaneEquality = 1e-9, DefaultScaleEquality = 1e-9, DefaultVectorEquality = 1e-9;
        /// <summary>The view matrix last announced by the program (kept for view-dependent intersections).</summary>
        public static Matrix IntersectionViewMatrix { get; set; }
        public const double PI = Math.PI, HALF_PI = Math.PI / 2, VD_TWOPI = Math.PI * 2;

        public static double DegreesToRadians(double deg) => deg * Math.PI / 180.0;
        public static double RadiansToDegrees(double rad) => rad * 180.0 / Math.PI;
        /// <summary>The angle brought to 0..2pi.</summary>
        public static double NormalizeAngle(double a) { a %= VD_TWOPI; if (a < 0) a += VD_TWOPI; return a; }
        public static bool AreEqual(double a, double b, double eq) => Math.Abs(a - b) <= eq;

        /// <summary>Signed distance of p from the plane through origin with the given normal (positive on the normal's side).</summary>
        public static double DistancePointToPlane(gPoint p, Vector normal, gPoint origin)
        {
            double l = Math.Sqrt(normal.x * normal.x + normal.y * normal.y + normal.z * normal.z);
            if (l == 0) return 0;
            return ((p.x - origin.x) * normal.x + (p.y - origin.y) * normal.y + (p.z - origin.z) * normal.z) / l;
        }

        /// <summary>
        /// Intersection of segment p1-p2 with the plane (normal, origin): 1 = one common point (in result), 0 = none
        /// (parallel or the plane misses the segment), 2 = the segment lies in the plane (result = null).
        /// </summary>
        public static int Intersection3DSegmentPlane(gPoint p1, gPoint p2, Vector normal, gPoint origin, out gPoint result)
        {
            result = null;
            double d1 = DistancePointToPlane(p1, normal, origin), d2 = DistancePointToPlane(p2, normal, origin);
            double eq = DefaultPointOnPlaneEquality;
            if (Math.Abs(d1) <= eq && Math.Abs(d2) <= eq) return 2;
            if (Math.Abs(d1) <= eq) { result = new gPoint(p1); return 1; }
            if (Math.Abs(d2) <= eq) { result = new gPoint(p2); return 1; }
            if ((d1 > 0) == (d2 > 0)) return 0;
            double t = d1 / (d1 - d2);
            result = new gPoint(p1.x + (p2.x - p1.x) * t, p1.y + (p2.y - p1.y) * t, p1.z + (p2.z - p1.z) * t);
            return 1;
        }

        /// <summary>
        /// Intersection of the infinite 3D lines p1-p2 and p3-p4, written into result: 1 when they meet (their nearest
        /// points are within DefaultIntersectEquality; result is the point on the first line), 0 when parallel or skew.
        /// </summary>
        public static int IntersectionLL3D(gPoint p1, gPoint p2, gPoint p3, gPoint p4, gPoint result)
        {
            Vector u = new Vector(p1, p2), v = new Vector(p3, p4), w = new Vector(p3, p1);
            double a = u.Dot(u), b = u.Dot(v), c = v.Dot(v), d = u.Dot(w), e = v.Dot(w), den = a * c - b * b;
            if (a == 0 || c == 0 || Math.Abs(den) <= 1e-12 * a * c) return 0;
            double s = (b * e - c * d) / den, t = (a * e - b * d) / den;
            var q1 = new gPoint(p1.x + u.x * s, p1.y + u.y * s, p1.z + u.z * s);
            var q2 = new gPoint(p3.x + v.x * t, p3.y + v.y * t, p3.z + v.z * t);
            double scale = Math.Max(1.0, Math.Max(Math.Sqrt(a), Math.Sqrt(c)));
            if (q1.Distance3D(q2) > Math.Max(DefaultIntersectEquality, 1e-9 * scale)) return 0;
            result?.CopyFrom(q1);
            return 1;
        }

        /// <summary>Intersection of the infinite lines p1-p2 and p3-p4 in the XY plane (z from the first line); 1 when found, 0 when parallel.</summary>
        public static int IntersectionLL2D(gPoint p1, gPoint p2, gPoint p3, gPoint p4, gPoint result)
        {
            double dx1 = p2.x - p1.x, dy1 = p2.y - p1.y, dx2 = p4.x - p3.x, dy2 = p4.y - p3.y, den = dx1 * dy2 - dy1 * dx2;
            if (Math.Abs(den) <= 1e-12 * Math.Sqrt((dx1 * dx1 + dy1 * dy1) * (dx2 * dx2 + dy2 * dy2)) || den == 0) return 0;
            double s = ((p3.x - p1.x) * dy2 - (p3.y - p1.y) * dx2) / den;
            result?.SetValue(p1.x + dx1 * s, p1.y + dy1 * s, p1.z + (p2.z - p1.z) * s);
            return 1;
        }

        /// <summary>
        /// Distance of p from the infinite line l1-l2: in the XY plane and signed (positive on the left of l1->l2) when is2D,
        /// else the unsigned 3D distance. A degenerate line gives the distance to l1.
        /// </summary>
        public static double distPointFromLine(gPoint p, gPoint l1, gPoint l2, bool is2D)
        {
            if (is2D)
            {
                double dx = l2.x - l1.x, dy = l2.y - l1.y, l = Math.Sqrt(dx * dx + dy * dy);
                if (l == 0) return p.Distance2D(l1);
                return (dx * (p.y - l1.y) - dy * (p.x - l1.x)) / l;
            }
            Vector u = new Vector(l1, l2); double len = u.Length;
            if (len == 0) return p.Distance3D(l1);
            return Vector.CrossProduct(u, new Vector(l1, p)).Length / len;
        }

        /// <summary>
        /// The arc of the polyline segment from v1 (with its bulge) to p2: centre, radius and the counter-clockwise
        /// start/end angles (radians, 0..2pi) in the XY plane, z from v1. False for a straight segment or equal ends.
        /// </summary>
        public static bool Bulge2Arc(Vertex v1, gPoint p2, out gPoint center, out double radius, out double startAngle, out double endAngle)
        {
            center = null; radius = startAngle = endAngle = 0;
            double b = v1.Bulge, dx = p2.x - v1.x, dy = p2.y - v1.y, c = Math.Sqrt(dx * dx + dy * dy);
            if (Math.Abs(b) <= DefaultBulgeEquality * 1e-3 || c == 0 || double.IsNaN(b)) return false;
            double f = (1 - b * b) / (4 * b);
            center = new gPoint((v1.x + p2.x) / 2 - dy * f, (v1.y + p2.y) / 2 + dx * f, v1.z);
            radius = c * (1 + b * b) / (4 * Math.Abs(b));
            double a1 = center.GetAngle(v1), a2 = center.GetAngle(p2);
            if (b > 0) { startAngle = a1; endAngle = a2; } else { startAngle = a2; endAngle = a1; }
            return true;
        }

        /// <summary>The bulge of the arc from p1 to p2 around center, counter-clockwise when ccw.</summary>
        public static double Arc2Bulge(gPoint p1, gPoint p2, gPoint center, bool ccw)
        {
            double sweep = NormalizeAngle(center.GetAngle(p2) - center.GetAngle(p1));
            if (!ccw) sweep = sweep == 0 ? 0 : VD_TWOPI - sweep;
            double b = Math.Tan(sweep / 4);
            return ccw ? b : -b;
        }

        /// <summary>An x axis for the plane with normal z (the arbitrary-axis rule of drawing files).</summary>
        public static Vector ArbitraryXAxis(Vector z)
        {
            Vector x = Vector.CrossProduct((Math.Abs(z.x) < 1.0 / 64 && Math.Abs(z.y) < 1.0 / 64) ? Vector.v010 : Vector.v001, z);
            return x.Normalize();
        }
    }

    public partial class AUnits
    {
        // gons and grads are one unit (400 to a full circle): the program uses all three names for it
        public enum AUnitType { Degrees = 0, Radians = 1, Grads = 2, Gons = Grads, Grad = Grads }
        public enum AngleDirection { CounterClockwise = 0, Clockwise = 1 }
        public AUnitType UType = AUnitType.Degrees;
        public double AngleBase;
        public AngleDirection Direction = AngleDirection.CounterClockwise;
        public short Precision = 2;
    }

    public partial class LUnits
    {
        public enum LUnitType { Decimal = 2 }
        public LUnitType UType = LUnitType.Decimal;
        public short Precision = 4;
    }

    [Flags]
    public enum OsnapMode
    {
        NONE = 0, None = NONE, END = 1, MID = 2, Midpoint = MID, CEN = 4, CENCIR = CEN, Center = CEN, NODE = 8, QUA = 16,
        INT = 32, INS = 64, PER = 128, Perpendicular = PER, TAN = 256, Tangent = TAN, NEA = 512,
        Apparent = 1024, VirtualIntersection = 2048
    }

    /// <summary>A snapped point with the kind of snap that found it and the object it lies on.</summary>
    public partial class OsnapPoint : gPoint
    {
        /// <summary>The object (figure) the point was snapped to.</summary>
        public object ObjectSnap;
        public OsnapMode Mode;
        public OsnapPoint() { }
        public OsnapPoint(gPoint p, OsnapMode mode, object obj) : base(p) { Mode = mode; ObjectSnap = obj; }
    }

    public partial class OsnapPoints : vdArray<OsnapPoint>
    {
        /// <summary>Whether snapping adds crossing points of figures (only None: not added).</summary>
        public enum OsnapCrossPointsAddenum { None = 0 }
    }

    public partial class PlineOperations
    {
        /// <summary>Polyline operation algorithm choice; the stand-in has one plain algorithm.</summary>
        public enum AdvancedAlgorithm { None = 0 }
        public static AdvancedAlgorithm UseAdvancedAlgorithm { get; set; }
    }
}
