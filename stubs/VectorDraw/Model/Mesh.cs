// Stand-in for VectorDraw Professional (not the real library): plan-view triangulation of hatch outlines, written from the program's calls.
using System;
using System.Collections.Generic;
using VectorDraw.Geometry;

namespace VectorDraw.Professional.vdFigures
{
    internal static class Mesh
    {
        static double Area(List<gPoint> r) { double a = 0; for (int i = 0; i < r.Count; i++) { gPoint p = r[i], q = r[(i + 1) % r.Count]; a += p.x * q.y - q.x * p.y; } return a / 2; }
        static bool Inside(List<gPoint> r, gPoint p)
        {
            bool c = false;
            for (int i = 0, j = r.Count - 1; i < r.Count; j = i++)
                if ((r[i].y > p.y) != (r[j].y > p.y) && p.x < (r[j].x - r[i].x) * (p.y - r[i].y) / (r[j].y - r[i].y) + r[i].x) c = !c;
            return c;
        }
        /// <summary>Groups outlines into regions (outer outline counter-clockwise, then its holes clockwise) by nesting depth.</summary>
        internal static List<List<gPoint>> Regions(List<List<gPoint>> rings)
        {
            int n = rings.Count; var depth = new int[n]; var parent = new int[n];
            for (int i = 0; i < n; i++)
            {
                parent[i] = -1; double best = double.MaxValue;
                for (int j = 0; j < n; j++)
                    if (i != j && Inside(rings[j], rings[i][0])) { depth[i]++; double a = Math.Abs(Area(rings[j])); if (a < best) { best = a; parent[i] = j; } }
            }
            var res = new List<List<gPoint>>();
            for (int i = 0; i < n; i++)
            {
                if (depth[i] % 2 != 0) continue;
                var outer = new List<gPoint>(rings[i]); if (Area(outer) < 0) outer.Reverse();
                var holes = new List<List<gPoint>>();
                for (int j = 0; j < n; j++) if (parent[j] == i && depth[j] % 2 == 1) { var h = new List<gPoint>(rings[j]); if (Area(h) > 0) h.Reverse(); holes.Add(h); }
                holes.Sort((a, b) => MaxX(b).CompareTo(MaxX(a)));
                foreach (var h in holes) Bridge(outer, h);
                res.Add(outer);
            }
            return res;
        }
        static double MaxX(List<gPoint> r) { double m = double.MinValue; foreach (gPoint p in r) m = Math.Max(m, p.x); return m; }
        static bool Cross(gPoint a, gPoint b, gPoint c, gPoint d)
        {
            double d1 = Orient(c, d, a), d2 = Orient(c, d, b), d3 = Orient(a, b, c), d4 = Orient(a, b, d);
            return (d1 > 1e-12 && d2 < -1e-12 || d1 < -1e-12 && d2 > 1e-12) && (d3 > 1e-12 && d4 < -1e-12 || d3 < -1e-12 && d4 > 1e-12);
        }
        static double Orient(gPoint a, gPoint b, gPoint c) => (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x);
        /// <summary>Joins a hole into the outline through a cut from the hole's rightmost point to the nearest outline point it sees.</summary>
        static void Bridge(List<gPoint> outer, List<gPoint> hole)
        {
            int hi = 0; for (int i = 1; i < hole.Count; i++) if (hole[i].x > hole[hi].x) hi = i;
            gPoint m = hole[hi]; int best = -1; double bd = double.MaxValue;
            for (int i = 0; i < outer.Count; i++)
            {
                double d = outer[i].Distance2D(m); if (d >= bd) continue;
                bool ok = true;
                for (int j = 0; j < outer.Count && ok; j++) if (Cross(m, outer[i], outer[j], outer[(j + 1) % outer.Count])) ok = false;
                for (int j = 0; j < hole.Count && ok; j++) if (Cross(m, outer[i], hole[j], hole[(j + 1) % hole.Count])) ok = false;
                if (ok) { bd = d; best = i; }
            }
            if (best < 0) best = 0;
            var ins = new List<gPoint>();
            for (int k = 0; k <= hole.Count; k++) ins.Add(hole[(hi + k) % hole.Count]);
            ins.Add(outer[best]);
            outer.InsertRange(best + 1, ins);
        }
        /// <summary>Ear-clips a counter-clockwise outline into the polyface's faces.</summary>
        internal static void Triangulate(List<gPoint> poly, vdPolyface pf)
        {
            var idx = new List<int>(); int b = pf.VertexList.Count;
            foreach (gPoint p in poly) { pf.VertexList.Add(new gPoint(p)); idx.Add(b + idx.Count + 1); }
            var pts = new List<gPoint>(poly);
            int guard = 0;
            while (pts.Count > 3 && guard++ < 100000)
            {
                bool cut = false;
                for (int i = 0; i < pts.Count && !cut; i++)
                {
                    int ip = (i + pts.Count - 1) % pts.Count, inx = (i + 1) % pts.Count;
                    gPoint a = pts[ip], c = pts[i], d = pts[inx];
                    if (Orient(a, c, d) <= 1e-14) continue;
                    bool empty = true;
                    for (int k = 0; k < pts.Count && empty; k++)
                    {
                        if (k == ip || k == i || k == inx) continue; gPoint p = pts[k];
                        if (p.AreEqual(a, 1e-12) || p.AreEqual(c, 1e-12) || p.AreEqual(d, 1e-12)) continue;
                        if (Orient(a, c, p) >= 0 && Orient(c, d, p) >= 0 && Orient(d, a, p) >= 0) empty = false;
                    }
                    if (!empty) continue;
                    pf.AddFace(idx[ip], idx[i], idx[inx], idx[inx], 0);
                    pts.RemoveAt(i); idx.RemoveAt(i); cut = true;
                }
                if (!cut) { pts.RemoveAt(0); idx.RemoveAt(0); }
            }
            if (pts.Count == 3 && Orient(pts[0], pts[1], pts[2]) > 1e-14) pf.AddFace(idx[0], idx[1], idx[2], idx[2], 0);
        }
    }
}
