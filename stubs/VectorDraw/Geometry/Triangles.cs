// Stand-in for VectorDraw Professional (not the real library): triangle types, written from the program's calls.
using System;
using System.Collections.Generic;
using VectorDraw.Generics;

namespace VectorDraw.Geometry
{
    /// <summary>A 3D triangle P1-P2-P3 (the points are held, not copied).</summary>
    public partial class gTriangle
    {
        public gPoint P1, P2, P3;
        public gTriangle() { P1 = new gPoint(); P2 = new gPoint(); P3 = new gPoint(); }
        public gTriangle(gPoint p1, gPoint p2, gPoint p3) { P1 = p1; P2 = p2; P3 = p3; }

        public Vector Normal => Vector.NormalVector(P1, P2, P3);
        public double Area2D() => Math.Abs((P2.x - P1.x) * (P3.y - P1.y) - (P3.x - P1.x) * (P2.y - P1.y)) / 2;
        public double Area() => Vector.CrossProduct(new Vector(P1, P2), new Vector(P1, P3)).Length / 2;
        public Box GetBox() { var b = new Box(); b.AddPoint(P1); b.AddPoint(P2); b.AddPoint(P3); return b; }

        /// <summary>True when p lies inside the triangle or on its edges in the XY plane (tolerance DefaultPointEquality).</summary>
        public bool IsPointInThis(gPoint p)
        {
            double d1 = Globals.distPointFromLine(p, P1, P2, true), d2 = Globals.distPointFromLine(p, P2, P3, true), d3 = Globals.distPointFromLine(p, P3, P1, true);
            double eq = Globals.DefaultPointEquality;
            bool neg = d1 < -eq || d2 < -eq || d3 < -eq, pos = d1 > eq || d2 > eq || d3 > eq;
            if (neg && pos) return false;
            if (Area2D() > 0) return true;
            // degenerate (flat in XY): on one of the edges
            return OnSeg(p, P1, P2, eq) || OnSeg(p, P2, P3, eq) || OnSeg(p, P3, P1, eq);
        }
        static bool OnSeg(gPoint p, gPoint a, gPoint b, double eq) =>
            Math.Abs(Globals.distPointFromLine(p, a, b, true)) <= eq && Math.Abs(p.Distance2D(a) + p.Distance2D(b) - a.Distance2D(b)) <= eq;

        /// <summary>Sets p.z to the height of the triangle's plane at p's x, y; false (p unchanged) for a triangle vertical in XY.</summary>
        public bool GetInterpolationPoint(gPoint p)
        {
            double ux = P2.x - P1.x, uy = P2.y - P1.y, uz = P2.z - P1.z, vx = P3.x - P1.x, vy = P3.y - P1.y, vz = P3.z - P1.z;
            double nx = uy * vz - uz * vy, ny = uz * vx - ux * vz, nz = ux * vy - uy * vx;
            if (nz == 0) return false;
            p.z = P1.z - (nx * (p.x - P1.x) + ny * (p.y - P1.y)) / nz;
            return true;
        }

        /// <summary>
        /// Cut of the triangle by the plane (normal, origin): 1 when it crosses or touches along a line (p1, p2 the ends of the
        /// cut), 2 when the triangle lies in the plane, 0 when the plane misses it or touches only one vertex (p1, p2 null).
        /// </summary>
        public int IntersectWithPlane(Vector normal, gPoint origin, out gPoint p1, out gPoint p2)
        {
            p1 = p2 = null;
            gPoint[] v = { P1, P2, P3 };
            double eq = Globals.DefaultPointOnPlaneEquality;
            var d = new double[3];
            for (int i = 0; i < 3; i++) { d[i] = Globals.DistancePointToPlane(v[i], normal, origin); if (Math.Abs(d[i]) <= eq) d[i] = 0; }
            if (d[0] == 0 && d[1] == 0 && d[2] == 0) return 2;
            var pts = new List<gPoint>();
            for (int i = 0; i < 3; i++)
            {
                int j = (i + 1) % 3;
                if (d[i] == 0) pts.Add(new gPoint(v[i]));
                if (d[i] * d[j] < 0)
                {
                    double t = d[i] / (d[i] - d[j]);
                    pts.Add(new gPoint(v[i].x + (v[j].x - v[i].x) * t, v[i].y + (v[j].y - v[i].y) * t, v[i].z + (v[j].z - v[i].z) * t));
                }
            }
            if (pts.Count < 2) return 0;
            p1 = pts[0]; p2 = pts[1];
            return 1;
        }
    }

    public partial class gTriangles : vdArray<gTriangle>
    {
        public gTriangles() { }
        public gTriangles(IEnumerable<gTriangle> items) : base(items) { }
    }
}
