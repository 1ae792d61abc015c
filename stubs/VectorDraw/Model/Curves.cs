// Stand-in for VectorDraw Professional (not the real library): figure base and curve figures with their geometry, written from the program's calls.
using System;
using System.Collections.Generic;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;

namespace VectorDraw.Professional.vdPrimaries
{
    public partial class vdFigure : vdPrimary
    {
        public class FigureMouseEventArgs : EventArgs
        {
            public enum FigureMouseAction { MouseMove, MouseDown, MouseUp }
            public enum FigureMouseButtons { None, Left, Right, Middle }
            public bool Cancel { get; set; }
            public vdFigure Entity { get; set; }
            public FigureMouseAction MouseAction { get; set; }
            public FigureMouseButtons MouseButtons { get; set; }
        }

        public vdLayer Layer { get => G<vdLayer>(); set => S(value); }
        public vdLineType LineType { get => G<vdLineType>(); set => S(value); }
        public double PenWidth { get => G(0.0); set => S(value); }
        public Vector ExtrusionVector { get => G(new Vector(0, 0, 1)); set => S(value); }
        public virtual gPoint InsertionPoint { get => GN<gPoint>(); set => S(value); }
        public virtual double Rotation { get => G(0.0); set => S(value); }
        public virtual string TextString { get => G(""); set => S(value); }
        public VdConstHorJust HorJustify { get => G(VdConstHorJust.vdTextHorLeft); set => S(value); }
        public vdHatchProperties HatchProperties { get => G<vdHatchProperties>(); set => S(value); }
        /// <summary>The list (or object) that holds the figure: a layout's or block's entities, an insert's attributes.</summary>
        public object Owner => owner;
        public bool HighLight { get; set; }
        public bool ShowGrips { get; set; }
        internal bool IsVisible => !Deleted && (Layer == null || Layer.On && !Layer.Frozen);

        /// <summary>Object coordinates to world; a figure's own stored matrix wins (point clouds set one).</summary>
        public virtual Matrix ECSMatrix
        {
            get { if (P.TryGetValue(nameof(ECSMatrix), out object m) && m is Matrix mm) return mm; return Ecs(); }
            set => S(value);
        }
        /// <summary>The plane frame of ExtrusionVector, moved to origin and turned by rotation.</summary>
        internal Matrix Ecs(gPoint origin = null, double rotation = 0)
        {
            var m = new Matrix();
            if (rotation != 0) m.RotateZMatrix(rotation);
            Vector e = ExtrusionVector;
            if (e != null && !e.Is001()) m.ApplyECS2WCS(e);
            if (origin != null) m.TranslateMatrix(origin);
            return m;
        }

        /// <summary>World points that outline the figure (bounding box, hatch and pick use).</summary>
        internal virtual gPoints WorldPoints() => new gPoints();
        public virtual Box BoundingBox { get { var b = new Box(); b.AddPoints(WorldPoints()); return b; } }
        /// <summary>Moves/turns/scales the figure's data by m (world).</summary>
        public virtual void Transformby(Matrix m) { }
        /// <summary>The figure split into simpler figures (null when it can't be split).</summary>
        public virtual vdEntities Explode() => null;
        /// <summary>Plan (XY) intersections with another figure; z is taken from this figure.</summary>
        public bool IntersectWith(vdFigure other, VdConstInters mode, gPoints points)
        {
            if (other == null || points == null) return false;
            int n0 = points.Count;
            bool ext = mode == VdConstInters.VdIntExtendBoth;
            List<Seg> a = Segs.Of(this, ext || mode == VdConstInters.VdIntExtendThis), b = Segs.Of(other, ext || mode == VdConstInters.VdIntExtendArgument);
            foreach (Seg s in a) foreach (Seg t in b) foreach (gPoint p in s.Intersect(t)) points.AddUnique(p, Globals.DefaultPointEquality);
            return points.Count > n0;
        }
        /// <summary>
        /// Does nothing in this stub, unlike VectorDraw, where invalidating a figure redraws its
        /// area of the view.
        /// </summary>
        public void Invalidate() { }
        /// <summary>
        /// Draws nothing in this stub, while VectorDraw's Draw renders the figure on the given
        /// render.
        /// </summary>
        public void Draw(Render.vdRender render) { }
        /// <summary>
        /// Empty in this stub, unlike VectorDraw, where Update recalculates the figure's drawing
        /// data after its properties change; here the geometry is rebuilt from the properties on
        /// each call instead.
        /// </summary>
        public override void Update() { }

        /// <summary>Takes the document's active layer, line type, colour, line weight and scale (the constructors that take a document call it).</summary>
        public override void setDocumentDefaults()
        {
            vdDocument d = Document; if (d == null) return;
            Layer = d.ActiveLayer;
            LineType = d.ActiveLineType;
            PenColor = new vdColor(d.ActivePenColor);
            LineWeight = d.ActiveLineWeight;
            LineTypeScale = d.ActiveLineTypeScale;
            if (d.ActiveHatchProperties != null && (this is vdPolyhatch)) HatchProperties = new vdHatchProperties(d.ActiveHatchProperties);
        }

        /// <summary>Transforms a point stored in this figure's ECS by world matrix m into newEcs.</summary>
        internal static gPoint Move(gPoint p, Matrix ecs, Matrix m, Matrix newEcsInv) => newEcsInv.Transform(m.Transform(ecs.Transform(p)));
        internal static bool Mirrors(Matrix m) =>
            m.A00 * (m.A11 * m.A22 - m.A12 * m.A21) - m.A01 * (m.A10 * m.A22 - m.A12 * m.A20) + m.A02 * (m.A10 * m.A21 - m.A11 * m.A20) < 0;
        internal static double ScaleOf(Matrix m) { var v = new Vector(1, 0, 0); m.TransformVector(v); double l1 = v.Length; v = new Vector(0, 1, 0); m.TransformVector(v); return Math.Sqrt(l1 * v.Length); }
        /// <summary>New extrusion after m; a mirror in the plane keeps the normal.</summary>
        internal Vector MovedExtrusion(Matrix m)
        {
            Vector e = ExtrusionVector.Clone(); m.TransformVector(e); e.Normalize();
            if (e.Length == 0) e = new Vector(0, 0, 1);
            if (Mirrors(m) && Math.Abs(e.z - (-1)) < 1e-9 && Math.Abs(ExtrusionVector.z - 1) < 1e-9) e = new Vector(0, 0, 1);
            return e;
        }
        /// <summary>The angle in the new ECS of the direction at angle a of the old ECS after m.</summary>
        internal static double MovedAngle(double a, Matrix ecs, Matrix m, Matrix newEcsInv)
        {
            var v = new Vector(Math.Cos(a), Math.Sin(a), 0); ecs.TransformVector(v); m.TransformVector(v); newEcsInv.TransformVector(v);
            return Globals.NormalizeAngle(Math.Atan2(v.y, v.x));
        }
        internal static Matrix NoMove(Matrix m) { var r = new Matrix(m); r.A03 = r.A13 = r.A23 = 0; return r; }
        /// <summary>True when m, seen from the old object plane into the new one, turns the plane over (arcs change direction).</summary>
        internal static bool Flips(Matrix oldEcs, Matrix m, Matrix newEcsInv) { Matrix l = NoMove(newEcsInv) * NoMove(m) * NoMove(oldEcs); return l.A00 * l.A11 - l.A01 * l.A10 < 0; }
    }
}

namespace VectorDraw.Professional.vdFigures
{
    using VectorDraw.Professional.vdPrimaries;

    public partial class vdCurve : vdFigure
    {
        public virtual gPoint Center { get => GN<gPoint>(); set => S(value); }
        public double Thickness { get => G(0.0); set => S(value); }
        /// <summary>The curve in object coordinates as vertices with bulges.</summary>
        internal virtual Vertexes Local(out bool closed) { closed = false; return new Vertexes(); }
        internal virtual Matrix LocalToWorld => ECSMatrix;
        public virtual double Length() => Segs.Length(Local(out bool c), c);
        public virtual double Area() => Math.Abs(Segs.SignedArea(Local(out bool c)));
        /// <summary>Points along the curve in object coordinates: each arc in segments parts (0: by the curve resolution).</summary>
        public virtual gPoints GetSamplePoints(int segments) => Segs.Sample(Local(out bool c), c, segments);
        public gPoints GetSamplePoints(int segments, double width) => GetSamplePoints(segments);
        public gPoints vdGetCurveSamplePoints() { var p = GetSamplePoints(0); LocalToWorld.Transform(p); return p; }
        internal override gPoints WorldPoints() => vdGetCurveSamplePoints();
    }

    public partial class vdLine : vdCurve
    {
        public vdLine() { }
        public vdLine(gPoint start, gPoint end) { StartPoint = start; EndPoint = end; }
        public gPoint StartPoint { get => GN<gPoint>(); set => S(value); }
        public gPoint EndPoint { get => GN<gPoint>(); set => S(value); }
        public override gPoint Center { get => gPoint.MidPoint(StartPoint, EndPoint); set { } }
        public override Matrix ECSMatrix { get => new Matrix(); set { } }
        internal override Vertexes Local(out bool closed) { closed = false; var v = new Vertexes(); v.Add(new Vertex(StartPoint)); v.Add(new Vertex(EndPoint)); return v; }
        public override double Length() => StartPoint.Distance3D(EndPoint);
        public override void Transformby(Matrix m) { StartPoint = m.Transform(StartPoint); EndPoint = m.Transform(EndPoint); }
        public override vdEntities Explode() => null;
    }

    public partial class vdPolyline : vdCurve, IDisposable
    {
        public vdPolyline() { }
        public vdPolyline(vdDocument document) { doc = document; setDocumentDefaults(); }
        public vdPolyline(vdDocument document, Vertexes points) { doc = document; setDocumentDefaults(); VertexList = points; }
        public vdPolyline(vdDocument document, gPoints points) { doc = document; setDocumentDefaults(); VertexList = new Vertexes(points); }
        public Vertexes VertexList { get => GN<Vertexes>(); set => S(value); }
        public VdConstPlineFlag Flag { get => G(VdConstPlineFlag.PlFlagOPEN); set => S(value); }
        public VdConstSplineFlag SPlineFlag { get => G(VdConstSplineFlag.SFlagNONE); set => S(value); }
        /// <summary>Start and end widths per vertex (kept, not used by the geometry).</summary>
        public DoubleArray Widths { get => GN<DoubleArray>(); set => S(value); }
        public override gPoint Center { get => VertexList.GetBox().MidPoint; set { } }
        bool Closed => Flag == VdConstPlineFlag.PlFlagCLOSE;
        public override Matrix ECSMatrix { get => Ecs(); set { } }
        internal override Vertexes Local(out bool closed)
        {
            closed = Closed;
            if (SPlineFlag == VdConstSplineFlag.SFlagNONE || VertexList.Count < 3) return VertexList;
            var v = new Vertexes(Segs.Spline(VertexList, SPlineFlag == VdConstSplineFlag.SFlagQUADRATIC ? 2 : 3, closed));
            closed = false;
            return v;
        }
        public void AppendVertex(Vertex v) { var l = VertexList.Clone(); l.Add(v); VertexList = l; }
        public void Reverse() { var l = VertexList.Clone(); l.Reverse(); VertexList = l; }
        public void Dispose() { }
        public override void Transformby(Matrix m)
        {
            Matrix ecs = Ecs(); ExtrusionVector = MovedExtrusion(m);
            Matrix inv = Ecs().GetInvertion(); bool flip = Flips(ecs, m, inv);
            var r = new Vertexes();
            foreach (Vertex v in VertexList) r.Add(new Vertex(Move(v, ecs, m, inv), flip ? -v.Bulge : v.Bulge));
            VertexList = r;
        }
        public override vdEntities Explode()
        {
            var r = new vdEntities();
            Vertexes vl = Local(out bool closed); Matrix ecs = ECSMatrix;
            int n = vl.Count; if (n < 2) return r;
            for (int i = 0; i < (closed ? n : n - 1); i++)
            {
                Vertex a = vl[i], b = vl[(i + 1) % n];
                vdFigure f;
                if (Math.Abs(a.Bulge) < Globals.DefaultBulgeEquality) f = new vdLine(ecs.Transform(a), ecs.Transform(b));
                else
                {
                    var s = new Seg(a, b, a.Bulge);
                    double st = s.A0, en = s.A0 + s.Sweep; if (s.Sweep < 0) { double t = st; st = en; en = t; }
                    f = new vdArc { Center = ecs.Transform(s.C), Radius = s.R, StartAngle = Globals.NormalizeAngle(st), EndAngle = Globals.NormalizeAngle(en), ExtrusionVector = ExtrusionVector.Clone() };
                }
                Segs.TakeLook(this, f); r.Add(f);
            }
            return r;
        }
        /// <summary>The curves at distance d beside this one (positive: left of the direction).</summary>
        public vdCurves getOffsetCurve(double d)
        {
            var r = new vdCurves();
            var res = VectorDraw.Geometry.Offset.OffsetStatic.Offset(Closed ? Segs.ClosedCopy(VertexList) : VertexList, d);
            if (res == null) return r;
            foreach (Vertexes v in res) { var p = new vdPolyline { VertexList = v }; Segs.TakeLook(this, p); r.Add(p); }
            return r;
        }
        /// <summary>Points at every len along the polyline, starting at its start and ending at its end.</summary>
        public gPoints geomMeasure(double len)
        {
            if (len <= 0) return null;
            double total = Length(); if (total <= 0) return null;
            var r = new gPoints();
            for (double s = 0; s < total - Globals.DefaultLinearEquality; s += len) r.Add(PointAtDist(s));
            r.Add(PointAtDist(total));
            return r;
        }
        List<Seg> SegList() => Segs.FromVerts(Local(out bool c), c);
        gPoint PointAtDist(double s)
        {
            Matrix ecs = ECSMatrix;
            foreach (Seg g in SegList()) { if (s <= g.Len + 1e-12) return ecs.Transform(g.At(g.Len > 0 ? s / g.Len : 0)); s -= g.Len; }
            var l = SegList(); return l.Count == 0 ? null : ecs.Transform(l[l.Count - 1].B);
        }
        /// <summary>Parameter of the nearest point: its distance along the polyline from the start.</summary>
        public double getParamAtPoint(gPoint p)
        {
            gPoint q = ECSMatrix.GetInvertion().Transform(p);
            double best = double.MaxValue, par = 0, run = 0;
            foreach (Seg g in SegList()) { double t = g.Nearest(q, out double d); if (d < best - 1e-12) { best = d; par = run + t * g.Len; } run += g.Len; }
            return par;
        }
        /// <summary>The point at a parameter (distance along the polyline).</summary>
        public gPoint getPointAtParam(double par) => SegList().Count == 0 ? null : PointAtDist(par);
        /// <summary>Adds a vertex at the parameter (distance along), splitting the segment's bulge; nothing at an existing vertex.</summary>
        public void InsertPointAtParam(double par)
        {
            var vl = VertexList; int n = vl.Count; var l = SegList(); double run = 0;
            for (int i = 0; i < l.Count; i++)
            {
                Seg s = l[i];
                if (par < run + s.Len - 1e-9 * Math.Max(1, s.Len))
                {
                    double t = s.Len > 0 ? (par - run) / s.Len : 0;
                    if (t * s.Len <= 1e-9 * Math.Max(1, s.Len) || SPlineFlag != VdConstSplineFlag.SFlagNONE) return;
                    var r = vl.Clone(); r[i].Bulge = Math.Tan(s.Sweep * t / 4);
                    r.Insert(i + 1, new Vertex(s.At(t), Math.Tan(s.Sweep * (1 - t) / 4))); VertexList = r;
                    return;
                }
                run += s.Len;
            }
        }
        /// <summary>Appends a curve whose end meets this polyline's start or end within tol (reversing as needed).</summary>
        public bool JoinEntity(vdCurve c, double tol)
        {
            if (c == null || c == this) return false;
            Vertexes other = Segs.WorldVerts(c); if (other == null || other.Count < 2) return false;
            Matrix inv = ECSMatrix.GetInvertion();
            var o = new Vertexes(); foreach (Vertex v in other) o.Add(new Vertex(inv.Transform(v), v.Bulge));
            var me = VertexList.Clone();
            if (me.Count == 0) { VertexList = o; return true; }
            Vertex os = o[0], oe = o[o.Count - 1];
            if (me.Last().Distance3D(os) <= tol) { }
            else if (me.Last().Distance3D(oe) <= tol) o.Reverse();
            else if (me[0].Distance3D(oe) <= tol) { me.Reverse(); o.Reverse(); }
            else if (me[0].Distance3D(os) <= tol) me.Reverse();
            else return false;
            me.RemoveAt(me.Count - 1);
            foreach (Vertex v in o) me.Add(v);
            VertexList = me;
            return true;
        }
    }

    public partial class vdCircle : vdCurve
    {
        public vdCircle() { }
        public vdCircle(vdDocument document, gPoint center, double radius) { doc = document; setDocumentDefaults(); Center = center; Radius = radius; }
        public double Radius { get => G(1.0); set => S(value); }
        public override Matrix ECSMatrix { get => Ecs(Center); set { } }
        internal override Vertexes Local(out bool closed)
        {
            closed = true; double r = Radius; var v = new Vertexes(); v.Add(new Vertex(r, 0, 0, 1)); v.Add(new Vertex(-r, 0, 0, 1)); return v;
        }
        public override double Length() => 2 * Math.PI * Radius;
        public override double Area() => Math.PI * Radius * Radius;
        public override gPoints GetSamplePoints(int segments)
        {
            int n = segments > 0 ? segments : Segs.Resolution;
            var r = new gPoints(); double rad = Radius;
            for (int i = 0; i <= n; i++) { double a = 2 * Math.PI * i / n; r.Add(new gPoint(rad * Math.Cos(a), rad * Math.Sin(a), 0)); }
            return r;
        }
        public override void Transformby(Matrix m)
        {
            Radius *= ScaleOf(m); Center = m.Transform(Center); ExtrusionVector = MovedExtrusion(m);
        }
        public override vdEntities Explode() => null;
    }

    public partial class vdArc : vdCircle
    {
        public vdArc() { }
        public vdArc(vdDocument document, gPoint center, double radius, double start, double end) : base(document, center, radius) { StartAngle = start; EndAngle = end; }
        public double StartAngle { get => G(0.0); set => S(value); }
        public double EndAngle { get => G(0.0); set => S(value); }
        double Sweep { get { double s = Globals.NormalizeAngle(EndAngle - StartAngle); return s <= 1e-12 ? 2 * Math.PI : s; } }
        internal override Vertexes Local(out bool closed)
        {
            closed = false; double r = Radius, a = StartAngle, e = a + Sweep;
            var v = new Vertexes(); v.Add(new Vertex(r * Math.Cos(a), r * Math.Sin(a), 0, Math.Tan(Sweep / 4))); v.Add(new Vertex(r * Math.Cos(e), r * Math.Sin(e), 0)); return v;
        }
        public override double Length() => Radius * Sweep;
        public override double Area() => Math.Abs(Segs.SignedArea(Local(out bool c)));
        public override gPoints GetSamplePoints(int segments)
        {
            int n = segments > 0 ? segments : Math.Max(2, (int)Math.Ceiling(Segs.Resolution * Sweep / (2 * Math.PI)));
            var r = new gPoints(); double rad = Radius, a0 = StartAngle, sw = Sweep;
            for (int i = 0; i <= n; i++) { double a = a0 + sw * i / n; r.Add(new gPoint(rad * Math.Cos(a), rad * Math.Sin(a), 0)); }
            return r;
        }
        public bool AreSegmentEqual(vdArc o) => o != null && Math.Abs(Radius - o.Radius) < 1e-5 && Center.AreEqual(o.Center, 1e-5)
            && Math.Abs(Globals.NormalizeAngle(StartAngle) - Globals.NormalizeAngle(o.StartAngle)) < 1e-5 && Math.Abs(Sweep - o.Sweep) < 1e-5;
        public override void Transformby(Matrix m)
        {
            Matrix ecs = Ecs(Center); double a0 = StartAngle, a1 = a0 + Sweep;
            base.Transformby(m);
            Matrix inv = Ecs(Center).GetInvertion();
            double s = MovedAngle(a0, ecs, m, inv), e = MovedAngle(a1, ecs, m, inv);
            bool flip = Flips(ecs, m, inv);
            if (flip) { StartAngle = e; EndAngle = s; } else { StartAngle = s; EndAngle = e; }
        }
    }

    public partial class vdEllipse : vdCurve
    {
        public vdEllipse() { }
        /// <summary>The half-axis lengths.</summary>
        public double MajorLength { get => G(1.0); set => S(value); }
        public double MinorLength { get => G(0.5); set => S(value); }
        public double MajorAngle { get => G(0.0); set => S(value); }
        public double StartAngle { get => G(0.0); set => S(value); }
        public double EndAngle { get => G(0.0); set => S(value); }
        public void fixMajorMinorLength()
        {
            if (MinorLength > MajorLength) { double t = MajorLength; MajorLength = MinorLength; MinorLength = t; MajorAngle = Globals.NormalizeAngle(MajorAngle + Math.PI / 2); }
        }
        public override Matrix ECSMatrix { get => Ecs(Center, MajorAngle); set { } }
        double Sweep { get { double s = Globals.NormalizeAngle(EndAngle - StartAngle); return s <= 1e-12 ? 2 * Math.PI : s; } }
        bool Full => Sweep >= 2 * Math.PI - 1e-12;
        public override gPoints GetSamplePoints(int segments)
        {
            int n = segments > 0 ? segments : Segs.Resolution;
            var r = new gPoints(); double a = MajorLength, b = MinorLength, sw = Sweep;
            for (int i = 0; i <= n; i++) { double t = StartAngle + sw * i / n; r.Add(new gPoint(a * Math.Cos(t), b * Math.Sin(t), 0)); }
            return r;
        }
        internal override Vertexes Local(out bool closed) { closed = false; return new Vertexes(GetSamplePoints(Segs.Resolution * 4)); }
        public override double Area() => Full ? Math.PI * MajorLength * MinorLength : base.Area();
        public override void Transformby(Matrix m)
        {
            Matrix ecs = ECSMatrix;
            var ax = new Vector(MajorLength, 0, 0); ecs.TransformVector(ax); m.TransformVector(ax);
            double k = ScaleOf(m);
            Center = m.Transform(Center); ExtrusionVector = MovedExtrusion(m);
            Matrix inv = Ecs(Center).GetInvertion(); inv.TransformVector(ax);
            MajorAngle = Globals.NormalizeAngle(Math.Atan2(ax.y, ax.x)); MajorLength = ax.Length; MinorLength *= k;
        }
    }

    public partial class vdRect : vdCurve
    {
        public vdRect() { }
        public double Width { get => G(0.0); set => S(value); }
        public double Height { get => G(0.0); set => S(value); }
        public override gPoint Center { get => ECSMatrix.Transform(new gPoint(Width / 2, Height / 2, 0)); set { } }
        public override Matrix ECSMatrix { get => Ecs(InsertionPoint, Rotation); set { } }
        internal override Vertexes Local(out bool closed)
        {
            closed = true; double w = Width, h = Height; var v = new Vertexes();
            v.Add(new Vertex(0, 0, 0)); v.Add(new Vertex(w, 0, 0)); v.Add(new Vertex(w, h, 0)); v.Add(new Vertex(0, h, 0)); return v;
        }
        /// <summary>The rectangle as a closed polyline in world coordinates.</summary>
        public vdPolyline AsPolyline()
        {
            var p = new vdPolyline { Flag = VdConstPlineFlag.PlFlagCLOSE };
            p.VertexList = Local(out bool c).GetTransformCopy(ECSMatrix);
            Segs.TakeLook(this, p); p.doc = doc;
            return p;
        }
        public override void Transformby(Matrix m)
        {
            Matrix ecs = ECSMatrix; double k = ScaleOf(m);
            var x = new Vector(1, 0, 0); ecs.TransformVector(x); m.TransformVector(x);
            InsertionPoint = m.Transform(InsertionPoint); ExtrusionVector = MovedExtrusion(m);
            Matrix inv = Ecs().GetInvertion(); inv.TransformVector(x);
            Rotation = Globals.NormalizeAngle(Math.Atan2(x.y, x.x)); Width *= k; Height *= Flips(ecs, m, inv) ? -k : k;
        }
        public override vdEntities Explode() => AsPolyline().Explode();
    }
}
