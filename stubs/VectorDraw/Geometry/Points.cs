// Stand-in for VectorDraw Professional (not the real library): point, vector and vertex types, written from the program's calls.
using System;
using System.Collections.Generic;
using VectorDraw.Generics;

namespace VectorDraw.Geometry
{
    /// <summary>A 3D point with public x, y, z fields.</summary>
    public partial class gPoint
    {
        public double x, y, z;
        public gPoint() { }
        public gPoint(gPoint p) { if (p != null) { x = p.x; y = p.y; z = p.z; } }
        public gPoint(double x, double y) { this.x = x; this.y = y; }
        public gPoint(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }

        public void SetValue(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
        public void CopyFrom(gPoint p) { x = p.x; y = p.y; z = p.z; }
        public gPoint Clone() => new gPoint(x, y, z);
        public double Distance2D(gPoint p) => Math.Sqrt((p.x - x) * (p.x - x) + (p.y - y) * (p.y - y));
        public double Distance3D(gPoint p) => Math.Sqrt((p.x - x) * (p.x - x) + (p.y - y) * (p.y - y) + (p.z - z) * (p.z - z));
        public static double Distance2D(gPoint a, gPoint b) => a.Distance2D(b);
        public static double Distance3D(gPoint a, gPoint b) => a.Distance3D(b);
        /// <summary>Angle in radians (0..2pi, counter-clockwise from +x) of the 2D direction from this point to p.</summary>
        public double GetAngle(gPoint p) => Globals.NormalizeAngle(Math.Atan2(p.y - y, p.x - x));
        public bool AreEqual(gPoint p) => AreEqual(p, Globals.DefaultPointEquality);
        /// <summary>True when every coordinate differs by no more than eq.</summary>
        public bool AreEqual(gPoint p, double eq) => p != null && Math.Abs(p.x - x) <= eq && Math.Abs(p.y - y) <= eq && Math.Abs(p.z - z) <= eq;
        public bool Equals(gPoint p, double eq) => AreEqual(p, eq);
        public bool Is001() => Math.Abs(x) <= Globals.DefaultVectorEquality && Math.Abs(y) <= Globals.DefaultVectorEquality && Math.Abs(z - 1.0) <= Globals.DefaultVectorEquality;
        /// <summary>The point at distance dist from this point in the 2D direction angle (radians).</summary>
        public gPoint Polar(double angle, double dist) => new gPoint(x + dist * Math.Cos(angle), y + dist * Math.Sin(angle), z);
        public static gPoint MidPoint(gPoint a, gPoint b) => new gPoint((a.x + b.x) / 2, (a.y + b.y) / 2, (a.z + b.z) / 2);
        public gPoint MidPoint(gPoint p) => MidPoint(this, p);

        public static gPoint operator +(gPoint a, gPoint b) => new gPoint(a.x + b.x, a.y + b.y, a.z + b.z);
        public static gPoint operator -(gPoint a, gPoint b) => new gPoint(a.x - b.x, a.y - b.y, a.z - b.z);
        public static gPoint operator -(gPoint a) => new gPoint(-a.x, -a.y, -a.z);
        public static gPoint operator *(gPoint a, double d) => new gPoint(a.x * d, a.y * d, a.z * d);
        public static gPoint operator *(double d, gPoint a) => new gPoint(a.x * d, a.y * d, a.z * d);
        public static gPoint operator /(gPoint a, double d) => new gPoint(a.x / d, a.y / d, a.z / d);
        public override string ToString() => FormattableString.Invariant($"{x},{y},{z}");
    }

    /// <summary>A 3D direction; it is also a gPoint (its coordinates).</summary>
    public partial class Vector : gPoint
    {
        public Vector() { }
        public Vector(gPoint p) : base(p) { }
        /// <summary>The vector from p1 to p2.</summary>
        public Vector(gPoint p1, gPoint p2) : base(p2.x - p1.x, p2.y - p1.y, p2.z - p1.z) { }
        public Vector(double x, double y, double z) : base(x, y, z) { }

        public static Vector v001 => new Vector(0, 0, 1);
        public static Vector v100 => new Vector(1, 0, 0);
        public static Vector v010 => new Vector(0, 1, 0);
        public new Vector Clone() => new Vector(x, y, z);
        public double Length => Math.Sqrt(x * x + y * y + z * z);
        public double Dot(Vector v) => x * v.x + y * v.y + z * v.z;
        /// <summary>Replaces this vector by the cross product this x v.</summary>
        public void Cross(Vector v) => SetValue(y * v.z - z * v.y, z * v.x - x * v.z, x * v.y - y * v.x);
        /// <summary>The cross product a x b as a new vector.</summary>
        public static Vector CrossProduct(Vector a, Vector b) => new Vector(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        /// <summary>Scales to unit length in place (a zero vector stays zero).</summary>
        public Vector Normalize() { double l = Length; if (l > 0) { x /= l; y /= l; z /= l; } return this; }
        /// <summary>Angle in radians (0..2pi) of the vector's projection to the XY plane.</summary>
        public double Angle2DDirection() => Globals.NormalizeAngle(Math.Atan2(y, x));
        /// <summary>Angle in radians (0..pi) between this vector and v.</summary>
        public double AngleBetween(Vector v) { double l = Length * v.Length; return l == 0 ? 0 : Math.Acos(Math.Max(-1, Math.Min(1, Dot(v) / l))); }
        /// <summary>Unit normal of the plane through three points ((p2-p1) x (p3-p1)); zero if they are on one line.</summary>
        public static Vector NormalVector(gPoint p1, gPoint p2, gPoint p3) => CrossProduct(new Vector(p1, p2), new Vector(p1, p3)).Normalize();
        public static bool NormalVector(gPoint p1, gPoint p2, gPoint p3, ref Vector normal)
        { normal = NormalVector(p1, p2, p3); return normal.Length > 0; }
        public static void CalculateNormal3P(gPoint p1, gPoint p2, gPoint p3, out Vector normal) => normal = NormalVector(p1, p2, p3);
        public static Vector operator *(Vector v, double d) => new Vector(v.x * d, v.y * d, v.z * d);
        public static Vector operator *(double d, Vector v) => new Vector(v.x * d, v.y * d, v.z * d);
        public static Vector operator -(Vector v) => new Vector(-v.x, -v.y, -v.z);
    }

    /// <summary>A polyline vertex: a point with the bulge (tan of a quarter of the arc's angle) of the segment that starts here.</summary>
    public partial class Vertex : gPoint
    {
        public double Bulge;
        public Vertex() { }
        public Vertex(gPoint p) : base(p) { if (p is Vertex v) Bulge = v.Bulge; }
        public Vertex(gPoint p, double bulge) : base(p) { Bulge = bulge; }
        public Vertex(double x, double y, double z) : base(x, y, z) { }
        public Vertex(double x, double y, double z, double bulge) : base(x, y, z) { Bulge = bulge; }
        /// <summary>A copy of the vertex position.</summary>
        public gPoint VertexPoint { get => new gPoint(x, y, z); set => CopyFrom(value); }
        public gPoint AsgPoint() => new gPoint(x, y, z);
        public new Vertex Clone() => new Vertex(x, y, z, Bulge);
    }

    public partial class gPoints : vdArray<gPoint>
    {
        public gPoints() { }
        public gPoints(int capacity) { m_items.Capacity = capacity; }
        public gPoints(IEnumerable<gPoint> points) : base(points) { }

        public void Add(double x, double y, double z) => Add(new gPoint(x, y, z));
        /// <summary>Adds p unless a point equal to it within eq is already in the list; true when added.</summary>
        public bool AddUnique(gPoint p, double eq) { foreach (gPoint q in m_items) if (q.AreEqual(p, eq)) return false; Add(p); return true; }
        /// <summary>The list's point nearest to p (2D distance when use2D, else 3D); null for an empty list.</summary>
        public gPoint FindClosest(gPoint p, bool use2D)
        {
            gPoint best = null; double bd = double.MaxValue;
            foreach (gPoint q in m_items) { double d = use2D ? q.Distance2D(p) : q.Distance3D(p); if (d < bd) { bd = d; best = q; } }
            return best;
        }
        /// <summary>Removes points equal (within DefaultPointEquality) to the point before them.</summary>
        public void RemoveEqualPoints() => RemoveEqualPoints(Globals.DefaultPointEquality);
        public void RemoveEqualPoints(double eq) { for (int i = m_items.Count - 1; i > 0; i--) if (m_items[i].AreEqual(m_items[i - 1], eq)) m_items.RemoveAt(i); }
        /// <summary>Sorts the points by their 2D distance from origin, nearest first.</summary>
        public void shortByPointOrigin2d(gPoint origin) { var l = new List<gPoint>(m_items); l.Sort((a, b) => a.Distance2D(origin).CompareTo(b.Distance2D(origin))); m_items = l; }
        public gPoints Clone() { var r = new gPoints(Count); foreach (gPoint p in m_items) r.Add(p.Clone()); return r; }
        public double Length() { double l = 0; for (int i = 1; i < m_items.Count; i++) l += m_items[i - 1].Distance3D(m_items[i]); return l; }
        public Box GetBox() { var b = new Box(); foreach (gPoint p in m_items) b.AddPoint(p); return b; }
        public gPoints GetTransformCopy(Matrix m) { var r = new gPoints(Count); foreach (gPoint p in m_items) r.Add(m.Transform(p)); return r; }
    }

    public partial class Vertexes : vdArray<Vertex>
    {
        public Vertexes() { }
        public Vertexes(IEnumerable<gPoint> points) { if (points != null) foreach (gPoint p in points) m_items.Add(new Vertex(p)); }

        public void Add(gPoint p) => base.Add(p as Vertex ?? new Vertex(p));
        public void Add(double x, double y, double z, double bulge) => Add(new Vertex(x, y, z, bulge));
        public void AddRange(IEnumerable<gPoint> points) { if (points != null) foreach (gPoint p in new List<gPoint>(points)) Add(p); }
        /// <summary>Index of the first vertex at p (within DefaultPointEquality), or -1.</summary>
        public int FindVertexPoint(gPoint p) { for (int i = 0; i < m_items.Count; i++) if (m_items[i].AreEqual(p, Globals.DefaultPointEquality)) return i; return -1; }
        public Vertexes Clone() { var r = new Vertexes(); foreach (Vertex v in m_items) r.m_items.Add(v.Clone()); return r; }
        /// <summary>A transformed copy; bulges are kept (valid for transforms that keep the plane's orientation).</summary>
        public Vertexes GetTransformCopy(Matrix m) { var r = new Vertexes(); foreach (Vertex v in m_items) r.m_items.Add(new Vertex(m.Transform(v), v.Bulge)); return r; }
        /// <summary>Reverses the order; each segment's bulge moves to its new start vertex with opposite sign.</summary>
        public override void Reverse()
        {
            int n = m_items.Count; if (n == 0) return;
            var b = new double[n]; for (int i = 0; i < n; i++) b[i] = m_items[i].Bulge;
            m_items.Reverse();
            for (int i = 0; i < n; i++) m_items[i].Bulge = i < n - 1 ? -b[n - 2 - i] : (n > 1 ? -b[n - 1] : b[0]);
        }
        /// <summary>True when every vertex lies within eq of the plane through the first vertex with the given normal.</summary>
        public bool Is2D(double eq, Vector normal)
        {
            if (m_items.Count == 0) return true;
            Vector n = normal.Clone().Normalize(); if (n.Length == 0) return false;
            foreach (Vertex v in m_items) if (Math.Abs(Globals.DistancePointToPlane(v, n, m_items[0])) > eq) return false;
            return true;
        }
        public Box GetBox() { var b = new Box(); foreach (Vertex p in m_items) b.AddPoint(p); return b; }
    }

    public partial class Int32Array : vdArray<int>
    {
        public Int32Array() { }
        public Int32Array(IEnumerable<int> items) : base(items) { }
    }

    public partial class DoubleArray : vdArray<double>
    {
        public DoubleArray() { }
        public DoubleArray(IEnumerable<double> items) : base(items) { }
    }
}
