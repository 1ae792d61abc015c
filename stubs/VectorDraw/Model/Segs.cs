// Stand-in for VectorDraw Professional (not the real library): line/arc segment math behind the figures' geometry, written from the program's calls.
using System;
using System.Collections.Generic;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.vdFigures
{
    /// <summary>A straight segment (Sweep 0) or a circular arc from A to B (XY plane, z interpolated).</summary>
    internal class Seg
    {
        public gPoint A, B, C; public double R, A0, Sweep, Len; public bool Line => Sweep == 0; public bool Infinite;
        public Seg(gPoint a, gPoint b, double bulge)
        {
            A = a; B = b;
            double c = a.Distance2D(b);
            if (Math.Abs(bulge) < 1e-12 || c < 1e-15) { Len = a.Distance3D(b); return; }
            Sweep = 4 * Math.Atan(bulge);
            R = c * (1 + bulge * bulge) / (4 * Math.Abs(bulge));
            double d = c * (1 - bulge * bulge) / (4 * bulge);
            double nx = -(b.y - a.y) / c, ny = (b.x - a.x) / c;
            C = new gPoint((a.x + b.x) / 2 + nx * d, (a.y + b.y) / 2 + ny * d, (a.z + b.z) / 2);
            A0 = Math.Atan2(a.y - C.y, a.x - C.x);
            Len = R * Math.Abs(Sweep);
        }
        /// <summary>A full circle (for intersections with extension).</summary>
        public static Seg Circle(gPoint c, double r) => new Seg(new gPoint(c.x + r, c.y, c.z), new gPoint(c.x + r, c.y, c.z), 0) { C = c, R = r, A0 = 0, Sweep = 2 * Math.PI, Len = 2 * Math.PI * r };
        public gPoint At(double t)
        {
            double z = A.z + (B.z - A.z) * t;
            if (Line) return new gPoint(A.x + (B.x - A.x) * t, A.y + (B.y - A.y) * t, z);
            double a = A0 + Sweep * t; return new gPoint(C.x + R * Math.Cos(a), C.y + R * Math.Sin(a), z);
        }
        /// <summary>Fraction along the segment of the point nearest p (plan); d is the plan distance.</summary>
        public double Nearest(gPoint p, out double d)
        {
            double t;
            if (Line)
            {
                double dx = B.x - A.x, dy = B.y - A.y, l2 = dx * dx + dy * dy;
                t = l2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.x - A.x) * dx + (p.y - A.y) * dy) / l2));
            }
            else
            {
                double a = Math.Atan2(p.y - C.y, p.x - C.x) - A0;
                double u = Sweep > 0 ? Globals.NormalizeAngle(a) : -Globals.NormalizeAngle(-a);
                t = u / Sweep;
                if (t > 1) { double toEnd = Math.Abs(u - Sweep), toStart = 2 * Math.PI - Math.Abs(u); t = toEnd < toStart ? 1 : 0; }
            }
            d = At(t).Distance2D(p);
            return t;
        }
        internal bool OnArc(gPoint p)
        {
            if (Line || Infinite) return true;
            double a = Math.Atan2(p.y - C.y, p.x - C.x) - A0;
            double u = Sweep > 0 ? Globals.NormalizeAngle(a) : Globals.NormalizeAngle(-a);
            return u <= Math.Abs(Sweep) + 1e-9 || u >= 2 * Math.PI - 1e-9;
        }
        double LineT(gPoint p) { double dx = B.x - A.x, dy = B.y - A.y, l2 = dx * dx + dy * dy; return l2 == 0 ? 0 : ((p.x - A.x) * dx + (p.y - A.y) * dy) / l2; }
        bool Inside(gPoint p) => Line ? (Infinite || LineT(p) >= -1e-9 && LineT(p) <= 1 + 1e-9) : OnArc(p);
        gPoint WithZ(gPoint p) { if (Line) { double t = LineT(p); p.z = A.z + (B.z - A.z) * t; } else p.z = C.z; return p; }
        /// <summary>Plan intersections; z comes from this segment.</summary>
        public IEnumerable<gPoint> Intersect(Seg o)
        {
            var r = new List<gPoint>();
            if (Line && o.Line)
            {
                double d1x = B.x - A.x, d1y = B.y - A.y, d2x = o.B.x - o.A.x, d2y = o.B.y - o.A.y, den = d1x * d2y - d1y * d2x;
                if (Math.Abs(den) < 1e-15) return r;
                double t = ((o.A.x - A.x) * d2y - (o.A.y - A.y) * d2x) / den;
                r.Add(new gPoint(A.x + d1x * t, A.y + d1y * t, 0));
            }
            else if (Line || o.Line)
            {
                Seg l = Line ? this : o, c = Line ? o : this;
                double dx = l.B.x - l.A.x, dy = l.B.y - l.A.y, fx = l.A.x - c.C.x, fy = l.A.y - c.C.y;
                double a = dx * dx + dy * dy, b = 2 * (fx * dx + fy * dy), cc = fx * fx + fy * fy - c.R * c.R, disc = b * b - 4 * a * cc;
                if (a == 0 || disc < -1e-12) return r;
                disc = Math.Sqrt(Math.Max(0, disc));
                foreach (double t in disc < 1e-12 ? new[] { -b / (2 * a) } : new[] { (-b - disc) / (2 * a), (-b + disc) / (2 * a) })
                    r.Add(new gPoint(l.A.x + dx * t, l.A.y + dy * t, 0));
            }
            else
            {
                double dx = o.C.x - C.x, dy = o.C.y - C.y, d = Math.Sqrt(dx * dx + dy * dy);
                if (d < 1e-15 || d > R + o.R + 1e-12 || d < Math.Abs(R - o.R) - 1e-12) return r;
                double a = (R * R - o.R * o.R + d * d) / (2 * d), h = Math.Sqrt(Math.Max(0, R * R - a * a));
                double mx = C.x + a * dx / d, my = C.y + a * dy / d;
                r.Add(new gPoint(mx + h * dy / d, my - h * dx / d, 0));
                if (h > 1e-12) r.Add(new gPoint(mx - h * dy / d, my + h * dx / d, 0));
            }
            r.RemoveAll(p => !Inside(p) || !o.Inside(p));
            foreach (gPoint p in r) WithZ(p);
            return r;
        }
    }

    internal static class Segs
    {
        /// <summary>Segments per full circle when a curve is sampled without a count.</summary>
        internal const int Resolution = 64;

        internal static List<Seg> FromVerts(Vertexes v, bool closed)
        {
            var r = new List<Seg>(); int n = v.Count;
            for (int i = 0; i < (closed ? n : n - 1) && n > 1; i++) r.Add(new Seg(v[i], v[(i + 1) % n], v[i].Bulge));
            return r;
        }
        internal static double Length(Vertexes v, bool closed) { double l = 0; foreach (Seg s in FromVerts(v, closed)) l += s.Len; return l; }
        /// <summary>Signed plan area of the closed outline (counter-clockwise positive), arcs included.</summary>
        internal static double SignedArea(Vertexes v)
        {
            int n = v.Count; if (n < 2) return 0;
            double a = 0;
            for (int i = 0; i < n; i++)
            {
                Vertex p = v[i], q = v[(i + 1) % n];
                a += (p.x * q.y - q.x * p.y) / 2;
                if (Math.Abs(p.Bulge) > 1e-12) { var s = new Seg(p, q, p.Bulge); double th = Math.Abs(s.Sweep); a += Math.Sign(p.Bulge) * s.R * s.R / 2 * (th - Math.Sin(th)); }
            }
            return a;
        }
        internal static gPoints Sample(Vertexes v, bool closed, int segments)
        {
            var r = new gPoints(); int n = v.Count;
            if (n == 0) return r;
            foreach (Seg s in FromVerts(v, closed))
            {
                if (r.Count == 0) r.Add(new gPoint(s.A));
                int k = s.Line ? 1 : Math.Max(2, (int)Math.Ceiling((segments > 0 ? segments : Resolution) * Math.Abs(s.Sweep) / (2 * Math.PI)));
                for (int i = 1; i <= k; i++) r.Add(s.At((double)i / k));
            }
            if (r.Count == 0) r.Add(new gPoint(v[0]));
            return r;
        }
        /// <summary>A clamped uniform B-spline of the given degree through the control points (closed: wrapped), 8 points per span.</summary>
        internal static gPoints Spline(Vertexes ctrl, int degree, bool closed)
        {
            var c = new List<gPoint>(); foreach (Vertex v in ctrl) c.Add(v);
            if (closed) for (int i = 0; i < degree; i++) c.Add(c[i]);
            int n = c.Count, p = Math.Min(degree, n - 1);
            var knots = new double[n + p + 1];
            for (int i = 0; i < knots.Length; i++) knots[i] = closed ? i : i <= p ? 0 : i >= n ? n - p : i - p;
            double t0 = knots[p], t1 = knots[n];
            var r = new gPoints(); int steps = 8 * (n - p);
            for (int s = 0; s <= steps; s++)
            {
                double t = t0 + (t1 - t0) * s / steps;
                int k = p; while (k < n - 1 && t >= knots[k + 1]) k++;
                var d = new gPoint[p + 1];
                for (int j = 0; j <= p; j++) d[j] = new gPoint(c[k - p + j]);
                for (int rr = 1; rr <= p; rr++)
                    for (int j = p; j >= rr; j--)
                    {
                        int i = k - p + j; double den = knots[i + p - rr + 1] - knots[i], a = den == 0 ? 0 : (t - knots[i]) / den;
                        d[j] = new gPoint(d[j - 1].x * (1 - a) + d[j].x * a, d[j - 1].y * (1 - a) + d[j].y * a, d[j - 1].z * (1 - a) + d[j].z * a);
                    }
                r.Add(d[p]);
            }
            return r;
        }
        internal static Vertexes ClosedCopy(Vertexes v) { var r = v.Clone(); if (r.Count > 1 && !r[0].AreEqual(r.Last())) r.Add(new Vertex(r[0])); return r; }
        /// <summary>A curve's outline as world vertices with bulges (flat curves), or as sample points.</summary>
        internal static Vertexes WorldVerts(vdCurve c)
        {
            Vertexes v = c.Local(out bool closed); Matrix m = c.LocalToWorld;
            if (closed) v = ClosedCopy(v);
            bool flat = m.Zdir.Is001();
            var r = new Vertexes();
            if (flat) foreach (Vertex x in v) r.Add(new Vertex(m.Transform(x), x.Bulge));
            else { gPoints s = Sample(v, false, 0); m.Transform(s); foreach (gPoint p in s) r.Add(new Vertex(p)); }
            return r;
        }
        /// <summary>A figure's outline as world segments (plan); extend makes a lone line infinite and an arc a full circle.</summary>
        internal static List<Seg> Of(vdFigure f, bool extend)
        {
            if (f is vdLine l) return new List<Seg> { new Seg(l.StartPoint, l.EndPoint, 0) { Infinite = extend } };
            if (f is vdInfinityLine il) return new List<Seg> { new Seg(il.BasePoint, il.BasePoint + il.Direction, 0) { Infinite = true } };
            if (f is vdCircle ci && (extend || !(f is vdArc)) && ci.ECSMatrix.Zdir.Is001()) return new List<Seg> { Seg.Circle(ci.Center, ci.Radius) };
            if (f is vdCurve c) return FromVerts(WorldVerts(c), false);
            var r = new List<Seg>();
            if (f is vdPolyhatch h) foreach (vdCollections.vdCurves cl in h.PolyCurves) foreach (vdCurve k in cl) r.AddRange(Of(k, false));
            else
            {
                gPoints pts = f.WorldPoints();
                for (int i = 1; i < pts.Count; i++) r.Add(new Seg(pts[i - 1], pts[i], 0));
            }
            return r;
        }
        /// <summary>Copies layer, colour, line type and weight from one figure to another.</summary>
        internal static void TakeLook(vdFigure from, vdFigure to)
        {
            to.doc = from.doc; to.Layer = from.Layer; to.LineType = from.LineType; to.PenColor = new vdObjects.vdColor(from.PenColor);
            to.LineWeight = from.LineWeight; to.LineTypeScale = from.LineTypeScale;
        }
    }
}
