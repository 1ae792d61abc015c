// Stand-in for VectorDraw Professional (not the real library): texts, inserts, dimensions, faces, hatches, points, images, written from the program's calls.
using System;
using System.Collections.Generic;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.vdFigures
{
    public partial class vdText : vdFigure
    {
        public vdText() { }
        public double Height { get => G(1.0); set => S(value); }
        public vdTextstyle Style { get => G<vdTextstyle>(); set => S(value); }
        public VdConstVerJust VerJustify { get => G(VdConstVerJust.vdTextVerBaseline); set => S(value); }
        public override Matrix ECSMatrix { get => Ecs(InsertionPoint, Rotation); set { } }
        /// <summary>The text's box in its own coordinates (character width taken as 0.6 of the height).</summary>
        internal virtual gPoints LocalBox()
        {
            // The box width here is only the character count times 0.6 of the height. VectorDraw
            // instead measures the text from its style's font glyphs, so boxes for narrow or wide
            // fonts differ from the real ones.
            double h = Height, w = (TextString ?? "").Length * h * 0.6, x = 0, y = 0;
            if (HorJustify == VdConstHorJust.vdTextHorCenter) x = -w / 2; else if (HorJustify == VdConstHorJust.vdTextHorRight) x = -w;
            if (VerJustify == VdConstVerJust.vdTextVerCen) y = -h / 2; else if (VerJustify == VdConstVerJust.vdTextVerTop) y = -h;
            var p = new gPoints(); p.Add(new gPoint(x, y, 0)); p.Add(new gPoint(x + w, y, 0)); p.Add(new gPoint(x + w, y + h, 0)); p.Add(new gPoint(x, y + h, 0)); p.Add(new gPoint(x, y, 0));
            return p;
        }
        internal override gPoints WorldPoints() { var p = LocalBox(); ECSMatrix.Transform(p); return p; }
        public override void Transformby(Matrix m)
        {
            Matrix ecs = ECSMatrix; var x = new Vector(1, 0, 0); ecs.TransformVector(x); m.TransformVector(x);
            Height *= ScaleOf(m); InsertionPoint = m.Transform(InsertionPoint); ExtrusionVector = MovedExtrusion(m);
            Ecs().GetInvertion().TransformVector(x); Rotation = Globals.NormalizeAngle(Math.Atan2(x.y, x.x));
        }
        public override void setDocumentDefaults()
        {
            base.setDocumentDefaults(); vdDocument d = Document; if (d == null) return;
            Style = d.ActiveTextStyle; if (Style != null && Style.Height > 0) Height = Style.Height;
            HorJustify = d.ActiveTextHorJustify; VerJustify = d.ActiveTextVerJustify;
        }
    }

    public partial class vdAttrib : vdText
    {
        public string TagString { get => G(""); set => S(value); }
        public string ValueString { get => G(""); set => S(value); }
        public override string TextString { get => ValueString; set => ValueString = value; }
    }

    public partial class vdAttribDef : vdAttrib
    {
        public string PromptString { get => G(""); set => S(value); }
        public override string TextString { get => TagString; set => TagString = value; }
    }

    public partial class vdMText : vdFigure
    {
        public double Height { get => G(1.0); set => S(value); }
        public vdTextstyle Style { get => G<vdTextstyle>(); set => S(value); }
        public bool BackgroundMaskBorder { get => G(false); set => S(value); }
        public vdColor BackGroundMaskBorderColor { get => GN<vdColor>(); set => S(value); }
        public double BackGroundMaskOffset { get => G(0.0); set => S(value); }
        public override Matrix ECSMatrix { get => Ecs(InsertionPoint, Rotation); set { } }
        internal override gPoints WorldPoints()
        {
            // Only the \P paragraph code is read here; any other inline formatting code counts as
            // plain characters. Lines are also spaced at a fixed 1.5 times Height. VectorDraw
            // instead lays multiline text out from its formatting codes and font.
            string[] lines = (TextString ?? "").Replace("\\P", "\n").Split('\n');
            double h = Height, w = 0; foreach (string l in lines) w = Math.Max(w, l.Length * h * 0.6);
            double th = lines.Length * h * 1.5, x = HorJustify == VdConstHorJust.vdTextHorCenter ? -w / 2 : HorJustify == VdConstHorJust.vdTextHorRight ? -w : 0;
            var p = new gPoints(); p.Add(new gPoint(x, 0, 0)); p.Add(new gPoint(x + w, 0, 0)); p.Add(new gPoint(x + w, -th, 0)); p.Add(new gPoint(x, -th, 0));
            ECSMatrix.Transform(p); return p;
        }
        public override void Transformby(Matrix m)
        {
            Matrix ecs = ECSMatrix; var x = new Vector(1, 0, 0); ecs.TransformVector(x); m.TransformVector(x);
            Height *= ScaleOf(m); InsertionPoint = m.Transform(InsertionPoint); ExtrusionVector = MovedExtrusion(m);
            Ecs().GetInvertion().TransformVector(x); Rotation = Globals.NormalizeAngle(Math.Atan2(x.y, x.x));
        }
        public override vdEntities Explode()
        {
            var r = new vdEntities(); string[] lines = (TextString ?? "").Replace("\\P", "\n").Split('\n'); Matrix ecs = ECSMatrix;
            for (int i = 0; i < lines.Length; i++)
            {
                var t = new vdText { TextString = lines[i], Height = Height, Style = Style, HorJustify = HorJustify, Rotation = Rotation, ExtrusionVector = ExtrusionVector.Clone() };
                t.InsertionPoint = ecs.Transform(new gPoint(0, -Height - i * Height * 1.5, 0)); Segs.TakeLook(this, t); r.Add(t);
            }
            return r;
        }
        public override void setDocumentDefaults()
        {
            base.setDocumentDefaults(); vdDocument d = Document; if (d == null) return;
            Style = d.ActiveTextStyle; if (Style != null && Style.Height > 0) Height = Style.Height;
        }
    }

    public partial class vdInsert : vdFigure
    {
        public vdInsert() { }
        public vdInsert(vdDocument document, vdBlock block, gPoint ins, double rotation, double xs, double ys, double zs)
        { doc = document; setDocumentDefaults(); Block = block; InsertionPoint = ins; Rotation = rotation; Xscale = xs; Yscale = ys; Zscale = zs; }
        public vdBlock Block { get => G<vdBlock>(); set => S(value); }
        public double Xscale { get => G(1.0); set => S(value); }
        public double Yscale { get => G(1.0); set => S(value); }
        public double Zscale { get => G(1.0); set => S(value); }
        public vdAttribs Attributes { get => GN<vdAttribs>(); set => S(value); }
        /// <summary>Block coordinates to world: scale, turn, move to the insertion point (block origin at the insertion point).</summary>
        public override Matrix ECSMatrix
        {
            get
            {
                var m = new Matrix();
                gPoint o = Block?.Origin; if (o != null) m.TranslateMatrix(-o.x, -o.y, -o.z);
                m.ScaleMatrix(Xscale, Yscale, Zscale);
                m.Multiply(Ecs(InsertionPoint, Rotation));
                return m;
            }
            set { }
        }
        internal override gPoints WorldPoints()
        {
            var r = new gPoints(); if (Block == null) return r; Matrix m = ECSMatrix;
            foreach (vdFigure f in Block.Entities) if (!f.Deleted) { Box b = f.BoundingBox; if (b.IsEmpty) continue; var c = new gPoints(); Corners(b, c); m.Transform(c); r.AddRange(c); }
            foreach (vdAttrib a in Attributes) r.AddRange(a.WorldPoints());
            return r;
        }
        static void Corners(Box b, gPoints c)
        {
            for (int i = 0; i < 8; i++) c.Add(new gPoint((i & 1) == 0 ? b.Min.x : b.Max.x, (i & 2) == 0 ? b.Min.y : b.Max.y, (i & 4) == 0 ? b.Min.z : b.Max.z));
        }
        /// <summary>The grips (world): OnGetGripPoints may give them instead of the insertion point.</summary>
        public gPoints GetGripPoints() { var g = new gPoints(); if (Doc == null || Doc.RaiseGetGripPoints(this, g)) g.Add(new gPoint(InsertionPoint)); return g; }
        public override void Transformby(Matrix m)
        {
            Matrix ecs = Ecs(InsertionPoint, Rotation); var x = new Vector(1, 0, 0); ecs.TransformVector(x); m.TransformVector(x);
            double k = ScaleOf(m);
            InsertionPoint = m.Transform(InsertionPoint); ExtrusionVector = MovedExtrusion(m);
            Matrix inv = Ecs().GetInvertion(); bool mir = Flips(ecs, m, inv);
            inv.TransformVector(x); Rotation = Globals.NormalizeAngle(Math.Atan2(x.y, x.x));
            Xscale *= k; Yscale *= mir ? -k : k; Zscale *= k;
            foreach (vdAttrib a in Attributes) a.Transformby(m);
        }
        /// <summary>The block's figures placed in world coordinates (attributes become texts).</summary>
        public override vdEntities Explode()
        {
            var r = new vdEntities(); if (Block == null) return r; Matrix m = ECSMatrix;
            foreach (vdFigure f in Block.Entities)
            {
                if (f.Deleted || f is vdAttribDef) continue;
                var c = (vdFigure)f.Clone(doc); c.owner = null; c.Transformby(m);
                if (c.Layer == null || c.Layer.Name == "0") c.Layer = Layer;
                r.Add(c);
            }
            foreach (vdAttrib a in Attributes)
            {
                var t = new vdText { TextString = a.ValueString, Height = a.Height, Style = a.Style, InsertionPoint = new gPoint(a.InsertionPoint), Rotation = a.Rotation, HorJustify = a.HorJustify, VerJustify = a.VerJustify };
                Segs.TakeLook(a, t); r.Add(t);
            }
            return r;
        }
    }

    public partial class vdDimension : vdFigure
    {
        public vdDimension() { }
        public VdConstDimType dimType { get => G(VdConstDimType.dim_Rotated); set => S(value); }
        public gPoint DefPoint1 { get => GN<gPoint>(); set => S(value); }
        public gPoint DefPoint2 { get => GN<gPoint>(); set => S(value); }
        public gPoint DefPoint3 { get => GN<gPoint>(); set => S(value); }
        public gPoint DefPoint4 { get => GN<gPoint>(); set => S(value); }
        public gPoint LinePosition { get => GN<gPoint>(); set => S(value); }
        public string dimText { get => G(""); set => S(value); }
        public double ScaleFactor { get => G(1.0); set => S(value); }
        public vdDimstyle Style { get => G<vdDimstyle>(); set => S(value); }
        public vdTextstyle TextStyle { get => G<vdTextstyle>() ?? Style?.TextStyle; set => S(value); }
        public vdColor TextColor { get => GN<vdColor>(); set => S(value); }
        public VdConstDimTextHorRot TextHorRotation { get => G(VdConstDimTextHorRot.TextHorizontal); set => S(value); }
        public vdBlock UserBlock { get => G<vdBlock>(); set => S(value); }
        /// <summary>The measured value: a distance (along Rotation for rotated dimensions) or, for angular ones, degrees.</summary>
        public double Measurement
        {
            get
            {
                gPoint a = DefPoint1, b = DefPoint2;
                switch (dimType)
                {
                    case VdConstDimType.dim_Rotated: return Math.Abs((b.x - a.x) * Math.Cos(Rotation) + (b.y - a.y) * Math.Sin(Rotation)) * ScaleFactor;
                    case VdConstDimType.dimAngular3P:
                        {
                            gPoint c = DefPoint3; var u = new Vector(c, a); var v = new Vector(c, b);
                            return u.AngleBetween(v) * 180 / Math.PI;
                        }
                    default: return a.Distance3D(b) * ScaleFactor;
                }
            }
        }
        internal override gPoints WorldPoints() { var p = new gPoints(); p.Add(DefPoint1); p.Add(DefPoint2); p.Add(LinePosition); if (dimType == VdConstDimType.dimAngular3P) p.Add(DefPoint3); return p; }
        public override void Transformby(Matrix m)
        {
            var x = new Vector(Math.Cos(Rotation), Math.Sin(Rotation), 0); m.TransformVector(x);
            DefPoint1 = m.Transform(DefPoint1); DefPoint2 = m.Transform(DefPoint2); DefPoint3 = m.Transform(DefPoint3); DefPoint4 = m.Transform(DefPoint4);
            LinePosition = m.Transform(LinePosition); Rotation = Globals.NormalizeAngle(Math.Atan2(x.y, x.x));
        }
        public override void setDocumentDefaults()
        {
            base.setDocumentDefaults(); vdDocument d = Document; if (d == null) return;
            Style = d.ActiveDimStyle; if (Style != null) TextHeight = Style.TextHeight;
        }
    }

    public partial class vdLeader : vdFigure
    {
        public enum DimLeaderType { LeaderWithArrow, LeaderNoArrow }
        public Vertexes VertexList { get => GN<Vertexes>(); set => S(value); }
        public vdMText LeaderMText { get => G<vdMText>(); set => S(value); }
        public DimLeaderType LeaderType { get => G(DimLeaderType.LeaderWithArrow); set => S(value); }
        public vdDimstyle Style { get => G<vdDimstyle>(); set => S(value); }
        public Vector HorizontalDirection { get => G(new Vector(1, 0, 0)); set => S(value); }
        internal override gPoints WorldPoints() => new gPoints(VertexList);
        public override void Transformby(Matrix m) { VertexList = VertexList.GetTransformCopy(m); var h = HorizontalDirection.Clone(); m.TransformVector(h, true); HorizontalDirection = h; }
        public override vdEntities Explode()
        {
            var r = new vdEntities(); var p = new vdPolyline { VertexList = VertexList.Clone() }; Segs.TakeLook(this, p); r.Add(p);
            return r;
        }
        public override void setDocumentDefaults() { base.setDocumentDefaults(); Style = Document?.ActiveDimStyle; }
    }

    public partial class vdPolyface : vdFigure
    {
        public vdPolyface() { }
        public vdPolyface(vdDocument document) { doc = document; setDocumentDefaults(); }
        public gPoints VertexList { get => GN<gPoints>(); set => S(value); }
        /// <summary>Five entries per face: four 1-based vertex indexes (negative: hidden edge) and a colour index.</summary>
        public Int32Array FaceList { get => GN<Int32Array>(); set => S(value); }
        public ElevatedGradientColors GradientColors { get => G<ElevatedGradientColors>(); set => S(value); }
        internal override gPoints WorldPoints() => new gPoints(VertexList);
        /// <summary>The faces as triangles (a quad gives two).</summary>
        public gTriangles GetTriangles()
        {
            var r = new gTriangles(); gPoints v = VertexList; Int32Array f = FaceList; int n = v.Count;
            for (int i = 0; i + 3 < f.Count; i += 5)
            {
                int a = Math.Abs(f[i]) - 1, b = Math.Abs(f[i + 1]) - 1, c = Math.Abs(f[i + 2]) - 1, d = Math.Abs(f[i + 3]) - 1;
                if (a < 0 || b < 0 || c < 0 || a >= n || b >= n || c >= n) continue;
                r.Add(new gTriangle(new gPoint(v[a]), new gPoint(v[b]), new gPoint(v[c])));
                if (d >= 0 && d < n && d != a && d != c) r.Add(new gTriangle(new gPoint(v[a]), new gPoint(v[c]), new gPoint(v[d])));
            }
            return r;
        }
        public double Area() { double a = 0; foreach (gTriangle t in GetTriangles()) a += t.Area(); return a; }
        /// <summary>Appends the other polyface's vertices and faces.</summary>
        public void MergePolyface(vdPolyface o)
        {
            if (o == null) return;
            var v = VertexList.Clone(); var f = new Int32Array(FaceList); int off = v.Count;
            foreach (gPoint x in o.VertexList) v.Add(new gPoint(x));
            Int32Array of = o.FaceList;
            for (int i = 0; i < of.Count; i++) { int k = of[i]; f.Add(i % 5 == 4 || k == 0 ? k : k > 0 ? k + off : k - off); }
            VertexList = v; FaceList = f;
        }
        public void AddFace(int a, int b, int c, int d, int color) { FaceList.Add(a); FaceList.Add(b); FaceList.Add(c); FaceList.Add(d); FaceList.Add(color); }
        /// <summary>The outlines of the faces as polylines: with merge, faces that share an edge and lie in one plane give one outline.</summary>
        public vdEntities ToPolylines(double tol, bool merge, object arg)
        {
            var r = new vdEntities(); Int32Array f = FaceList; gPoints v = VertexList;
            var faces = new List<List<int>>(); var colors = new List<int>(); var normals = new List<Vector>(); var dists = new List<double>();
            for (int i = 0; i + 3 < f.Count; i += 5)
            {
                var idx = new List<int>();
                for (int j = 0; j < 4; j++) { int k = Math.Abs(f[i + j]) - 1; if (k >= 0 && k < v.Count && (idx.Count == 0 || idx[idx.Count - 1] != k)) idx.Add(k); }
                if (idx.Count > 1 && idx[0] == idx[idx.Count - 1]) idx.RemoveAt(idx.Count - 1);
                if (idx.Count < 3) continue;
                var n = new Vector();
                for (int j = 0; j < idx.Count; j++) { gPoint p = v[idx[j]], q = v[idx[(j + 1) % idx.Count]]; n.x += (p.y - q.y) * (p.z + q.z); n.y += (p.z - q.z) * (p.x + q.x); n.z += (p.x - q.x) * (p.y + q.y); }
                n.Normalize();
                faces.Add(idx); colors.Add(i + 4 < f.Count ? f[i + 4] : 0); normals.Add(n); dists.Add(n.Dot(new Vector(v[idx[0]])));
            }
            double size = Math.Max(1, v.GetBox().Width + v.GetBox().Height), ptol = Math.Max(tol, 1e-9 * size);
            var group = new int[faces.Count]; for (int i = 0; i < group.Length; i++) group[i] = i;
            int Root(int i) { while (group[i] != i) i = group[i] = group[group[i]]; return i; }
            var edgeFace = new Dictionary<long, int>();
            for (int i = 0; i < faces.Count; i++)
                for (int j = 0; j < faces[i].Count; j++)
                {
                    long key = Key(faces[i][j], faces[i][(j + 1) % faces[i].Count]);
                    if (merge && edgeFace.TryGetValue(key, out int o) && normals[o].Dot(normals[i]) > 1 - 1e-9 && Math.Abs(dists[o] - dists[i]) <= ptol) group[Root(i)] = Root(o);
                    else edgeFace[key] = i;
                }
            var byGroup = new Dictionary<int, List<int>>();
            for (int i = 0; i < faces.Count; i++) { int g = Root(i); if (!byGroup.TryGetValue(g, out var l)) byGroup[g] = l = new List<int>(); l.Add(i); }
            foreach (var members in byGroup.Values)
            {
                var count = new Dictionary<long, int>(); var dir = new Dictionary<long, int[]>();
                foreach (int i in members) for (int j = 0; j < faces[i].Count; j++) { int a = faces[i][j], b = faces[i][(j + 1) % faces[i].Count]; long k = Key(a, b); count[k] = count.TryGetValue(k, out int c) ? c + 1 : 1; dir[k] = new[] { a, b }; }
                var left = new List<int[]>(); foreach (var kv in count) if (kv.Value == 1) left.Add(dir[kv.Key]);
                while (left.Count > 0)
                {
                    var chain = new List<int> { left[0][0], left[0][1] }; left.RemoveAt(0);
                    for (bool grown = true; grown;)
                    {
                        grown = false; int end = chain[chain.Count - 1];
                        for (int i = 0; i < left.Count; i++)
                            if (left[i][0] == end || Near(v[left[i][0]], v[end], ptol)) { chain.Add(left[i][1]); left.RemoveAt(i); grown = true; break; }
                    }
                    bool closed = chain.Count > 2 && (chain[0] == chain[chain.Count - 1] || Near(v[chain[0]], v[chain[chain.Count - 1]], ptol));
                    if (closed) chain.RemoveAt(chain.Count - 1);
                    var p = new vdPolyline(); Segs.TakeLook(this, p);
                    foreach (int k in chain) p.VertexList.Add(new Vertex(v[k]));
                    p.Flag = closed ? VdConstPlineFlag.PlFlagCLOSE : VdConstPlineFlag.PlFlagOPEN;
                    int color = colors[members[0]];
                    if (color > 0) p.PenColor = new vdColor(vdColor.ColorType.Index) { ColorIndex = (short)Math.Min(color, 255) };
                    r.Add(p);
                }
            }
            return r;
        }
        static long Key(int a, int b) => (long)Math.Min(a, b) << 32 | (uint)Math.Max(a, b);
        static bool Near(gPoint a, gPoint b, double tol) => a.Distance3D(b) <= Math.Max(tol, Globals.DefaultPointEquality);
        public override void Transformby(Matrix m) { VertexList = VertexList.GetTransformCopy(m); }
        public override vdEntities Explode()
        {
            var r = new vdEntities();
            foreach (gTriangle t in GetTriangles()) { var f = new vd3DFace(); f.VertexList.Add(t.P1); f.VertexList.Add(t.P2); f.VertexList.Add(t.P3); Segs.TakeLook(this, f); r.Add(f); }
            return r;
        }
    }

    public partial class vdPolyhatch : vdFigure
    {
        public vdPolyhatch() { }
        /// <summary>The outlines: each vdCurves is one closed loop made of curves.</summary>
        public vdPolyCurves PolyCurves { get => GN<vdPolyCurves>(); set => S(value); }
        public double Thickness { get => G(0.0); set => S(value); }
        internal static List<gPoint> Ring(vdCurves loop)
        {
            var ring = new List<gPoint>();
            foreach (vdCurve c in loop) foreach (gPoint p in c.WorldPoints()) if (ring.Count == 0 || !ring[ring.Count - 1].AreEqual(p, 1e-9)) ring.Add(p);
            if (ring.Count > 1 && ring[0].AreEqual(ring[ring.Count - 1], 1e-9)) ring.RemoveAt(ring.Count - 1);
            return ring;
        }
        internal override gPoints WorldPoints() { var p = new gPoints(); foreach (vdCurves l in PolyCurves) foreach (vdCurve c in l) p.AddRange(c.WorldPoints()); return p; }
        /// <summary>The filled area as a triangle mesh: outer loops minus the holes inside them (even-odd), ear-clipped.</summary>
        public vdPolyface ToMesh(int options)
        {
            var pf = new vdPolyface(); Segs.TakeLook(this, pf);
            var rings = new List<List<gPoint>>();
            foreach (vdCurves l in PolyCurves) { var r = Ring(l); if (r.Count >= 3) rings.Add(r); }
            foreach (var poly in Mesh.Regions(rings)) Mesh.Triangulate(poly, pf);
            return pf;
        }
        public override void Transformby(Matrix m)
        {
            var n = new vdPolyCurves();
            foreach (vdCurves l in PolyCurves) { var c = new vdCurves(); foreach (vdCurve k in l) { var x = (vdCurve)Copy.Value(k); x.owner = null; x.Transformby(m); c.Add(x); } n.Add(c); }
            PolyCurves = n;
        }
        public override vdEntities Explode()
        {
            var r = new vdEntities();
            foreach (vdCurves l in PolyCurves) foreach (vdCurve k in l) { var x = (vdCurve)Copy.Value(k); x.owner = null; Segs.TakeLook(this, x); r.Add(x); }
            return r;
        }
    }

    public partial class vd3DFace : vdFigure
    {
        public vd3DFace() { }
        public gPoints VertexList { get => GN<gPoints>(); set => S(value); }
        internal override gPoints WorldPoints() => new gPoints(VertexList);
        public double Area()
        {
            gPoints v = VertexList; if (v.Count < 3) return 0;
            double a = new gTriangle(v[0], v[1], v[2]).Area();
            if (v.Count > 3 && !v[3].AreEqual(v[2]) && !v[3].AreEqual(v[0])) a += new gTriangle(v[0], v[2], v[3]).Area();
            return a;
        }
        public override void Transformby(Matrix m) { VertexList = VertexList.GetTransformCopy(m); }
    }

    public partial class vdPoint : vdFigure
    {
        public vdPoint() { }
        public vdPoint(vdDocument document, gPoint p) { doc = document; setDocumentDefaults(); InsertionPoint = p; }
        internal override gPoints WorldPoints() { var p = new gPoints(); p.Add(new gPoint(InsertionPoint)); return p; }
        public override void Transformby(Matrix m) { InsertionPoint = m.Transform(InsertionPoint); }
    }

    public partial class vdImage : vdFigure
    {
        public vdImageDef ImageDefinition { get => G<vdImageDef>(); set => S(value); }
        public double Width { get => G(1.0); set => S(value); }
        public double Height { get => G(1.0); set => S(value); }
        /// <summary>The clip outline in image coordinates (empty: whole image).</summary>
        public gPoints ClipBoundary { get => GN<gPoints>(); set => S(value); }
        public override Matrix ECSMatrix { get => Ecs(InsertionPoint, Rotation); set { } }
        internal override gPoints WorldPoints()
        {
            var p = new gPoints(); p.Add(new gPoint(0, 0, 0)); p.Add(new gPoint(Width, 0, 0)); p.Add(new gPoint(Width, Height, 0)); p.Add(new gPoint(0, Height, 0));
            ECSMatrix.Transform(p); return p;
        }
        public override void Transformby(Matrix m)
        {
            Matrix ecs = ECSMatrix; var x = new Vector(1, 0, 0); ecs.TransformVector(x); m.TransformVector(x); double k = ScaleOf(m);
            InsertionPoint = m.Transform(InsertionPoint); Width *= k; Height *= k;
            Ecs().GetInvertion().TransformVector(x); Rotation = Globals.NormalizeAngle(Math.Atan2(x.y, x.x));
        }
    }

    public partial class vdMultiline : vdFigure
    {
        public Vertexes VertexList { get => GN<Vertexes>(); set => S(value); }
        internal override gPoints WorldPoints() => new gPoints(VertexList);
        public override void Transformby(Matrix m) { VertexList = VertexList.GetTransformCopy(m); }
    }

    public partial class vdViewport : vdFigure { }

    public partial class vdLight : vdFigure { }

    public partial class vdInfinityLine : vdFigure
    {
        public enum InfinityTypes { XLine, Ray }
        public vdInfinityLine() { }
        public gPoint BasePoint { get => GN<gPoint>(); set => S(value); }
        public Vector Direction { get => G(new Vector(1, 0, 0)); set => S(value); }
        public InfinityTypes InfinityType { get => G(InfinityTypes.XLine); set => S(value); }
        internal override gPoints WorldPoints() { var p = new gPoints(); p.Add(new gPoint(BasePoint)); return p; }
        public override void Transformby(Matrix m) { var d = Direction.Clone(); m.TransformVector(d, true); BasePoint = m.Transform(BasePoint); Direction = d; }
    }
}
