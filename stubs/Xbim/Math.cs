// Stand-in for the Xbim IFC library (not the real library): 3D points, vectors and matrices, written from the program's calls.
using System;

namespace Xbim.Common.Geometry
{
  public struct XbimPoint3D
  {
    public XbimPoint3D(double x, double y, double z) { X = x; Y = y; Z = z; }
    public double X { get; set; }
    public double Y { get; set; }
    public double Z { get; set; }
    public override string ToString() => X + " " + Y + " " + Z;
  }

  public struct XbimVector3D
  {
    public XbimVector3D(double x, double y, double z) { X = x; Y = y; Z = z; }
    public double X { get; set; }
    public double Y { get; set; }
    public double Z { get; set; }
    public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
    public XbimVector3D Normalized() { double l = Length; return l == 0 ? this : new XbimVector3D(X / l, Y / l, Z / l); }
    public XbimVector3D CrossProduct(XbimVector3D v) => new XbimVector3D(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
    public double DotProduct(XbimVector3D v) => X * v.X + Y * v.Y + Z * v.Z;
    public override string ToString() => X + " " + Y + " " + Z;
  }

  public struct XbimQuaternion
  {
    public XbimQuaternion(double x, double y, double z, double w) { X = x; Y = y; Z = z; W = w; }
    public double X { get; set; }
    public double Y { get; set; }
    public double Z { get; set; }
    public double W { get; set; }
  }

  /// <summary>
  /// A 4x4 matrix for row vectors (p' = p * M): rows 1-3 are the axes, OffsetX-Z (row 4) the translation.
  /// A default (unset) matrix is the identity.
  /// </summary>
  public struct XbimMatrix3D
  {
    private bool on;   // false: the identity, whatever the fields hold
    private double m11, m12, m13, m14, m21, m22, m23, m24, m31, m32, m33, m34, ox, oy, oz, m44;

    public XbimMatrix3D(double m11, double m12, double m13, double m14, double m21, double m22, double m23, double m24,
      double m31, double m32, double m33, double m34, double offsetX, double offsetY, double offsetZ, double m44)
    {
      on = true;
      this.m11 = m11; this.m12 = m12; this.m13 = m13; this.m14 = m14;
      this.m21 = m21; this.m22 = m22; this.m23 = m23; this.m24 = m24;
      this.m31 = m31; this.m32 = m32; this.m33 = m33; this.m34 = m34;
      ox = offsetX; oy = offsetY; oz = offsetZ; this.m44 = m44;
    }

    public static XbimMatrix3D Identity => new XbimMatrix3D(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1);

    private void On() { if (!on) this = Identity; }

    public double M11 { get => on ? m11 : 1; set { On(); m11 = value; } }
    public double M12 { get => on ? m12 : 0; set { On(); m12 = value; } }
    public double M13 { get => on ? m13 : 0; set { On(); m13 = value; } }
    public double M14 { get => on ? m14 : 0; set { On(); m14 = value; } }
    public double M21 { get => on ? m21 : 0; set { On(); m21 = value; } }
    public double M22 { get => on ? m22 : 1; set { On(); m22 = value; } }
    public double M23 { get => on ? m23 : 0; set { On(); m23 = value; } }
    public double M24 { get => on ? m24 : 0; set { On(); m24 = value; } }
    public double M31 { get => on ? m31 : 0; set { On(); m31 = value; } }
    public double M32 { get => on ? m32 : 0; set { On(); m32 = value; } }
    public double M33 { get => on ? m33 : 1; set { On(); m33 = value; } }
    public double M34 { get => on ? m34 : 0; set { On(); m34 = value; } }
    public double OffsetX { get => on ? ox : 0; set { On(); ox = value; } }
    public double OffsetY { get => on ? oy : 0; set { On(); oy = value; } }
    public double OffsetZ { get => on ? oz : 0; set { On(); oz = value; } }
    public double M44 { get => on ? m44 : 1; set { On(); m44 = value; } }

    private double[] A() => new[] { M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, OffsetX, OffsetY, OffsetZ, M44 };

    private static XbimMatrix3D From(double[] a) =>
      new XbimMatrix3D(a[0], a[1], a[2], a[3], a[4], a[5], a[6], a[7], a[8], a[9], a[10], a[11], a[12], a[13], a[14], a[15]);

    public bool IsIdentity
    {
      get { var a = A(); for (int i = 0; i < 16; i++) if (a[i] != (i % 5 == 0 ? 1 : 0)) return false; return true; }
    }

    /// <summary>a * b: first a, then b.</summary>
    public static XbimMatrix3D Multiply(XbimMatrix3D a, XbimMatrix3D b)
    {
      double[] x = a.A(), y = b.A(), r = new double[16];
      for (int i = 0; i < 4; i++)
        for (int j = 0; j < 4; j++)
          r[i * 4 + j] = x[i * 4] * y[j] + x[i * 4 + 1] * y[4 + j] + x[i * 4 + 2] * y[8 + j] + x[i * 4 + 3] * y[12 + j];
      return From(r);
    }

    public static XbimMatrix3D operator *(XbimMatrix3D a, XbimMatrix3D b) => Multiply(a, b);

    public XbimPoint3D Transform(XbimPoint3D p)
    {
      double x = p.X * M11 + p.Y * M21 + p.Z * M31 + OffsetX;
      double y = p.X * M12 + p.Y * M22 + p.Z * M32 + OffsetY;
      double z = p.X * M13 + p.Y * M23 + p.Z * M33 + OffsetZ;
      double w = p.X * M14 + p.Y * M24 + p.Z * M34 + M44;
      return w == 1 || w == 0 ? new XbimPoint3D(x, y, z) : new XbimPoint3D(x / w, y / w, z / w);
    }

    public XbimVector3D Transform(XbimVector3D v) =>
      new XbimVector3D(v.X * M11 + v.Y * M21 + v.Z * M31, v.X * M12 + v.Y * M22 + v.Z * M32, v.X * M13 + v.Y * M23 + v.Z * M33);

    /// <summary>Appends a rotation about Z (counter-clockwise by angle radians).</summary>
    public void RotateAroundZAxis(double angle)
    {
      double c = Math.Cos(angle), s = Math.Sin(angle);
      this = Multiply(this, new XbimMatrix3D(c, s, 0, 0, -s, c, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1));
    }

    /// <summary>Appends a uniform scaling.</summary>
    public void Scale(double s) => this = Multiply(this, new XbimMatrix3D(s, 0, 0, 0, 0, s, 0, 0, 0, 0, s, 0, 0, 0, 0, 1));

    /// <summary>Splits an affine matrix into scale, rotation and translation; false when a scale is zero.</summary>
    public bool Decompose(out XbimVector3D scale, out XbimQuaternion rotation, out XbimVector3D translation)
    {
      translation = new XbimVector3D(OffsetX, OffsetY, OffsetZ);
      var r1 = new XbimVector3D(M11, M12, M13);
      var r2 = new XbimVector3D(M21, M22, M23);
      var r3 = new XbimVector3D(M31, M32, M33);
      double sx = r1.Length, sy = r2.Length, sz = r3.Length;
      if (r1.CrossProduct(r2).DotProduct(r3) < 0) sx = -sx;
      scale = new XbimVector3D(sx, sy, sz);
      rotation = new XbimQuaternion(0, 0, 0, 1);
      if (sx == 0 || sy == 0 || sz == 0) return false;
      double a11 = M11 / sx, a12 = M12 / sx, a13 = M13 / sx, a21 = M21 / sy, a22 = M22 / sy, a23 = M23 / sy, a31 = M31 / sz, a32 = M32 / sz, a33 = M33 / sz;
      double tr = a11 + a22 + a33;
      if (tr > 0)
      {
        double q = Math.Sqrt(tr + 1) * 2;
        rotation = new XbimQuaternion((a23 - a32) / q, (a31 - a13) / q, (a12 - a21) / q, q / 4);
      }
      else if (a11 > a22 && a11 > a33)
      {
        double q = Math.Sqrt(1 + a11 - a22 - a33) * 2;
        rotation = new XbimQuaternion(q / 4, (a12 + a21) / q, (a31 + a13) / q, (a23 - a32) / q);
      }
      else if (a22 > a33)
      {
        double q = Math.Sqrt(1 + a22 - a11 - a33) * 2;
        rotation = new XbimQuaternion((a12 + a21) / q, q / 4, (a23 + a32) / q, (a31 - a13) / q);
      }
      else
      {
        double q = Math.Sqrt(1 + a33 - a11 - a22) * 2;
        rotation = new XbimQuaternion((a31 + a13) / q, (a23 + a32) / q, q / 4, (a12 - a21) / q);
      }
      return true;
    }

    public override string ToString() => string.Join(" ", A());
  }
}
