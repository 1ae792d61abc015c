// Stand-in for VectorDraw Professional (not the real library): polyline offset, written from the program's calls.
using System;
using System.Collections.Generic;
using VectorDraw.Generics;

namespace VectorDraw.Geometry.Offset
{
    public static partial class OffsetStatic
    {
        /// <summary>
        /// Offsets a polyline in its XY plane by dist: positive to the left of the direction of travel, negative to the right.
        /// Each vertex keeps its z and the result keeps the input's direction. Line segments are joined at the
        /// intersection of their offset lines (mitre); an arc segment (bulge) keeps its centre and angle with the radius
        /// changed by dist, and is joined to its neighbours by a straight piece where the ends do not meet.
        /// A polyline whose last point equals its first is treated as closed. Self-intersections of the result are not
        /// removed. Returns one polyline (empty list for fewer than two distinct points).
        /// </summary>
        public static vdArray<Vertexes> Offset(Vertexes verts, double dist)
        {
            var res = new vdArray<Vertexes>();
            var v = new List<Vertex>();
            foreach (Vertex p in verts) if (v.Count == 0 || p.Distance2D(v[v.Count - 1]) > 0) v.Add(p);
            bool closed = v.Count > 2 && v[0].Distance2D(v[v.Count - 1]) <= Globals.DefaultPointEquality;
            if (closed) v.RemoveAt(v.Count - 1);
            int n = v.Count, nseg = closed ? n : n - 1;
            if (n < 2) return res;

            // offset every segment: start point, end point, bulge (0 for a line)
            var s = new gPoint[nseg]; var e = new gPoint[nseg]; var b = new double[nseg];
            for (int i = 0; i < nseg; i++)
            {
                Vertex a = v[i]; gPoint c = v[(i + 1) % n];
                b[i] = a.Bulge;
                if (Globals.Bulge2Arc(a, c, out gPoint cen, out double r, out _, out _))
                {
                    // the left side of a counter-clockwise arc is toward the centre
                    double nr = a.Bulge > 0 ? r - dist : r + dist;
                    if (nr <= Globals.DefaultLinearEquality) { nr = 0; b[i] = 0; }
                    s[i] = Radial(cen, a, r, nr); e[i] = Radial(cen, c, r, nr);
                }
                else
                {
                    b[i] = 0;
                    double dx = c.x - a.x, dy = c.y - a.y, l = Math.Sqrt(dx * dx + dy * dy);
                    double ox = -dy / l * dist, oy = dx / l * dist;
                    s[i] = new gPoint(a.x + ox, a.y + oy, a.z); e[i] = new gPoint(c.x + ox, c.y + oy, c.z);
                }
            }

            var outv = new Vertexes();
            for (int i = 0; i < nseg; i++)
            {
                bool first = i == 0 && !closed;
                if (first) { outv.Add(new Vertex(s[i], b[i])); continue; }
                int k = (i + nseg - 1) % nseg; // previous segment
                gPoint z = v[i];
                if (b[k] == 0 && b[i] == 0)
                {
                    var x = new gPoint();
                    if (Globals.IntersectionLL2D(s[k], e[k], s[i], e[i], x) == 1) outv.Add(new Vertex(x.x, x.y, z.z, 0));
                    else outv.Add(new Vertex(s[i].x, s[i].y, z.z, 0)); // collinear
                }
                else if (e[k].Distance2D(s[i]) <= Globals.DefaultLinearEquality) outv.Add(new Vertex(s[i].x, s[i].y, z.z, b[i]));
                else { outv.Add(new Vertex(e[k].x, e[k].y, z.z, 0)); outv.Add(new Vertex(s[i].x, s[i].y, z.z, b[i])); }
            }
            if (!closed) outv.Add(new Vertex(e[nseg - 1].x, e[nseg - 1].y, v[n - 1].z, 0));
            else outv.Add(new Vertex(outv[0].x, outv[0].y, outv[0].z, 0));
            res.Add(outv);
            return res;
        }

        static gPoint Radial(gPoint cen, gPoint p, double r, double nr) =>
            new gPoint(cen.x + (p.x - cen.x) * nr / r, cen.y + (p.y - cen.y) * nr / r, p.z);
    }
}
