// Stand-in for VectorDraw Professional (not the real library): 4x4 transform matrix, written from the program's calls.
using System;

namespace VectorDraw.Geometry
{
    /// <summary>
    /// A 4x4 matrix acting on column vectors: p' = A * p, the translation is in A03, A13, A23.
    /// The in-place builders (TranslateMatrix, ScaleMatrix, Rotate*Matrix, ApplyECS2WCS, Multiply) append their
    /// transform after the one already held: this = op * this.
    /// </summary>
    public partial class Matrix
    {
        internal readonly double[,] a = new double[4, 4];
        public Matrix() { IdentityMatrix(); }
        public Matrix(Matrix m) { CopyFrom(m); }

        public double A00 { get => a[0, 0]; set => a[0, 0] = value; }
        public double A01 { get => a[0, 1]; set => a[0, 1] = value; }
        public double A02 { get => a[0, 2]; set => a[0, 2] = value; }
        public double A03 { get => a[0, 3]; set => a[0, 3] = value; }
        public double A10 { get => a[1, 0]; set => a[1, 0] = value; }
        public double A11 { get => a[1, 1]; set => a[1, 1] = value; }
        public double A12 { get => a[1, 2]; set => a[1, 2] = value; }
        public double A13 { get => a[1, 3]; set => a[1, 3] = value; }
        public double A20 { get => a[2, 0]; set => a[2, 0] = value; }
        public double A21 { get => a[2, 1]; set => a[2, 1] = value; }
        public double A22 { get => a[2, 2]; set => a[2, 2] = value; }
        public double A23 { get => a[2, 3]; set => a[2, 3] = value; }
        public double A30 { get => a[3, 0]; set => a[3, 0] = value; }
        public double A31 { get => a[3, 1]; set => a[3, 1] = value; }
        public double A32 { get => a[3, 2]; set => a[3, 2] = value; }
        public double A33 { get => a[3, 3]; set => a[3, 3] = value; }
        public double this[int row, int col] { get => a[row, col]; set => a[row, col] = value; }

        /// <summary>The translation part.</summary>
        public gPoint Offset { get => new gPoint(a[0, 3], a[1, 3], a[2, 3]); set { a[0, 3] = value.x; a[1, 3] = value.y; a[2, 3] = value.z; } }
        /// <summary>Unit images of the x, y and z axes (the first three columns).</summary>
        public Vector Xdir => new Vector(a[0, 0], a[1, 0], a[2, 0]).Normalize();
        public Vector Ydir => new Vector(a[0, 1], a[1, 1], a[2, 1]).Normalize();
        public Vector Zdir => new Vector(a[0, 2], a[1, 2], a[2, 2]).Normalize();
        /// <summary>Scale factor of the x axis.</summary>
        public double ScaleFactor => new Vector(a[0, 0], a[1, 0], a[2, 0]).Length;

        public void IdentityMatrix() { for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) a[i, j] = i == j ? 1 : 0; }
        public void CopyFrom(Matrix m) { if (m == null) { IdentityMatrix(); return; } Array.Copy(m.a, a, 16); }
        public Matrix Clone() => new Matrix(this);
        public bool IsUnitMatrix()
        {
            for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) if (Math.Abs(a[i, j] - (i == j ? 1 : 0)) > Globals.DefaultScaleEquality) return false;
            return true;
        }
        public bool AreEqual(Matrix m, double eq)
        {
            for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) if (Math.Abs(a[i, j] - m.a[i, j]) > eq) return false;
            return true;
        }
        /// <summary>Equal values (within DefaultScaleEquality): the program compares figures' ECS matrices this way.</summary>
        public override bool Equals(object o) => o is Matrix m && AreEqual(m, Globals.DefaultScaleEquality);
        public override int GetHashCode() => 0;

        /// <summary>The algebraic product l * r (applying it applies r first, then l).</summary>
        public static Matrix operator *(Matrix l, Matrix r)
        {
            var m = new Matrix();
            for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) { double s = 0; for (int k = 0; k < 4; k++) s += l.a[i, k] * r.a[k, j]; m.a[i, j] = s; }
            return m;
        }
        /// <summary>Appends m after this transform: this = m * this.</summary>
        public void Multiply(Matrix m) => CopyFrom(m * this);
        /// <summary>Puts m before this transform: this = this * m.</summary>
        public void PreMultiply(Matrix m) => CopyFrom(this * m);

        public void TranslateMatrix(double dx, double dy, double dz) { var m = new Matrix(); m.a[0, 3] = dx; m.a[1, 3] = dy; m.a[2, 3] = dz; Multiply(m); }
        public void TranslateMatrix(gPoint d) => TranslateMatrix(d.x, d.y, d.z);
        public void ScaleMatrix(double sx, double sy, double sz) { var m = new Matrix(); m.a[0, 0] = sx; m.a[1, 1] = sy; m.a[2, 2] = sz; Multiply(m); }
        /// <summary>Rotation about the z axis by angle radians (counter-clockwise seen from +z).</summary>
        public void RotateZMatrix(double angle) { double c = Math.Cos(angle), s = Math.Sin(angle); var m = new Matrix(); m.a[0, 0] = c; m.a[0, 1] = -s; m.a[1, 0] = s; m.a[1, 1] = c; Multiply(m); }
        public void RotateXMatrix(double angle) { double c = Math.Cos(angle), s = Math.Sin(angle); var m = new Matrix(); m.a[1, 1] = c; m.a[1, 2] = -s; m.a[2, 1] = s; m.a[2, 2] = c; Multiply(m); }
        public void RotateYMatrix(double angle) { double c = Math.Cos(angle), s = Math.Sin(angle); var m = new Matrix(); m.a[0, 0] = c; m.a[0, 2] = s; m.a[2, 0] = -s; m.a[2, 2] = c; Multiply(m); }

        /// <summary>Appends the rotation that takes the object (ECS) axes to world axes: z to extrusion, x to xdir
        /// (made perpendicular to z; when null or parallel to z the arbitrary-axis rule picks it).</summary>
        public void ApplyECS2WCS(Vector extrusion, Vector xdir)
        {
            Vector z = extrusion.Clone().Normalize();
            if (z.Length == 0) z = Vector.v001;
            Vector x = xdir == null ? null : new Vector(xdir.x - z.x * xdir.Dot(z), xdir.y - z.y * xdir.Dot(z), xdir.z - z.z * xdir.Dot(z)).Normalize();
            if (x == null || x.Length == 0) x = Globals.ArbitraryXAxis(z);
            Vector y = Vector.CrossProduct(z, x).Normalize();
            var m = new Matrix();
            m.a[0, 0] = x.x; m.a[1, 0] = x.y; m.a[2, 0] = x.z;
            m.a[0, 1] = y.x; m.a[1, 1] = y.y; m.a[2, 1] = y.z;
            m.a[0, 2] = z.x; m.a[1, 2] = z.y; m.a[2, 2] = z.z;
            Multiply(m);
        }
        public void ApplyECS2WCS(Vector extrusion) => ApplyECS2WCS(extrusion, null);
        /// <summary>Appends the inverse rotation of ApplyECS2WCS (world to object axes).</summary>
        public void ApplyWCS2ECS(Vector extrusion, Vector xdir = null) { var m = new Matrix(); m.ApplyECS2WCS(extrusion, xdir); m.Invert(); Multiply(m); }
        public void ApplyWCS2ECS(Vector extrusion) => ApplyWCS2ECS(extrusion, null);

        /// <summary>
        /// Makes this a world-to-view rotation looking along -dir (dir points from the target to the viewer),
        /// turned by twist radians about the view's z axis; the matrix's translation is kept.
        /// </summary>
        public void SetToViewDirection(Vector dir, double twist)
        {
            gPoint off = Offset;
            var r = new Matrix(); r.ApplyWCS2ECS(dir);
            if (twist != 0) r.RotateZMatrix(-twist);
            CopyFrom(r); Offset = off;
        }

        /// <summary>The inverse matrix (Gauss-Jordan with partial pivoting); a singular matrix gives the identity.</summary>
        public Matrix GetInvertion()
        {
            var m = new double[4, 8];
            for (int i = 0; i < 4; i++) { for (int j = 0; j < 4; j++) m[i, j] = a[i, j]; m[i, 4 + i] = 1; }
            for (int c = 0; c < 4; c++)
            {
                int p = c;
                for (int r = c + 1; r < 4; r++) if (Math.Abs(m[r, c]) > Math.Abs(m[p, c])) p = r;
                if (Math.Abs(m[p, c]) < 1e-300) return new Matrix();
                if (p != c) for (int j = 0; j < 8; j++) { double t = m[c, j]; m[c, j] = m[p, j]; m[p, j] = t; }
                double d = m[c, c];
                for (int j = 0; j < 8; j++) m[c, j] /= d;
                for (int r = 0; r < 4; r++)
                    if (r != c && m[r, c] != 0) { double f = m[r, c]; for (int j = 0; j < 8; j++) m[r, j] -= f * m[c, j]; }
            }
            var res = new Matrix();
            for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) res.a[i, j] = m[i, 4 + j];
            return res;
        }
        public void Invert() => CopyFrom(GetInvertion());

        public gPoint Transform(gPoint p) => Transform(p.x, p.y, p.z);
        public gPoint Transform(double x, double y, double z)
        {
            double w = a[3, 0] * x + a[3, 1] * y + a[3, 2] * z + a[3, 3];
            if (w == 0) w = 1;
            return new gPoint((a[0, 0] * x + a[0, 1] * y + a[0, 2] * z + a[0, 3]) / w,
                              (a[1, 0] * x + a[1, 1] * y + a[1, 2] * z + a[1, 3]) / w,
                              (a[2, 0] * x + a[2, 1] * y + a[2, 2] * z + a[2, 3]) / w);
        }
        /// <summary>Transforms the point in place.</summary>
        public void TransformRefPt(ref gPoint p) { if (p != null) p.CopyFrom(Transform(p)); }
        public void TransformPt(gPoint p) { if (p != null) p.CopyFrom(Transform(p)); }
        /// <summary>Transforms every point of the list in place.</summary>
        public void Transform(gPoints pts) { if (pts != null) foreach (gPoint p in pts) p.CopyFrom(Transform(p)); }
        public void Transform(Vertexes pts) { if (pts != null) foreach (Vertex p in pts) p.CopyFrom(Transform(p)); }
        /// <summary>Transforms a direction in place (no translation); normalize makes it unit length.</summary>
        public void TransformVector(Vector v, bool normalize)
        {
            double x = a[0, 0] * v.x + a[0, 1] * v.y + a[0, 2] * v.z, y = a[1, 0] * v.x + a[1, 1] * v.y + a[1, 2] * v.z, z = a[2, 0] * v.x + a[2, 1] * v.y + a[2, 2] * v.z;
            v.SetValue(x, y, z);
            if (normalize) v.Normalize();
        }
        public void TransformVector(Vector v) => TransformVector(v, false);
        public override string ToString() => FormattableString.Invariant($"{A00},{A01},{A02},{A03},{A10},{A11},{A12},{A13},{A20},{A21},{A22},{A23},{A30},{A31},{A32},{A33}");
    }
}
