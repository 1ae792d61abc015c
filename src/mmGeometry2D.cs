/*
 * Supplies 3D points, 2D and 3D vectors, plane frames, axis-aligned boxes, 4x4 transform matrices
 * and line segments for the mm geometry layer. The point and vector types all derive from
 * mmPoint2D, so a vector or 3D point can be passed wherever a 2D point is expected, and 2D
 * routines simply ignore Z. mmMatrix is the shared transform: points apply all of it, vectors only
 * its upper 3x3 part, and planes and lines pass it on to their own points and axes. Operators
 * return new objects, while TransformBy, AddPoint, Normalize and Reverse change the instance in
 * place. mmLine does its offset, trim and extend work on the XY projection and then recovers Z by
 * interpolating along the line.
 */
using System;
using System.Collections.Generic;

namespace mm
{
    /// <summary>
    /// Adds a Z coordinate to mmPoint2D; mmVector3D derives from it, so the same storage holds both
    /// positions and directions.
    /// </summary>
    public class mmPoint3D : mmPoint2D
    {
        public mmPoint3D()
        {
            this.Z = 0.0;
        }

        public mmPoint3D(double x, double y, double z = 0)
            : base(x, y)
        {
            this.Z = z;
        }

        public mmPoint3D(mmPoint3D pt)
            : base(pt.X, pt.Y)
        {
            this.Z = pt.Z;
        }

        /// <summary>
        /// Lifts a 2D point into 3D; Z defaults to 0 unless given, which mmLine.Offset relies on
        /// before it restores the original Z.
        /// </summary>
        public mmPoint3D(mmPoint2D pt, double z = 0)
            : base(pt.X, pt.Y)
        {
            this.Z = z;
        }

        public double Z { get; set; }

        /// <summary>
        /// Translating by a vector returns a new point and leaves p unchanged.
        /// </summary>
        public static mmPoint3D operator +(mmPoint3D p, mmVector3D v)
        {
            return new mmPoint3D(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        }

        public static mmPoint3D operator -(mmPoint3D p, mmVector3D v)
        {
            return new mmPoint3D(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
        }

        /// <summary>
        /// Overloads rather than overrides object.Equals, and each axis must differ by strictly
        /// less than eps, so a difference exactly equal to eps counts as unequal.
        /// </summary>
        public bool Equals(mmPoint3D other, double eps = 1e-10)
        {
            return Math.Abs(X - other.X) < eps && Math.Abs(Y - other.Y) < eps && Math.Abs(Z - other.Z) < eps;
        }

        public static double Distance(mmPoint3D p0, mmPoint3D p1)
        {
            return Math.Sqrt((p1.X - p0.X) * (p1.X - p0.X) + (p1.Y - p0.Y) * (p1.Y - p0.Y) + (p1.Z - p0.Z) * (p1.Z - p0.Z));            
        }

        /// <summary>
        /// Skips the square root, so it can rank distances more cheaply than Distance.
        /// </summary>
        public static double DistanceSquared(mmPoint3D p0, mmPoint3D p1)
        {
            return (p1.X - p0.X) * (p1.X - p0.X) + (p1.Y - p0.Y) * (p1.Y - p0.Y) + (p1.Z - p0.Z) * (p1.Z - p0.Z);            
        }

        public double GetAngle(mmPoint3D pt)
        {
            return mmGeometry.GetAngle(this, pt);
        }

        /// <summary>
        /// Drops Z; the result is a new, independent 2D point.
        /// </summary>
        public mmPoint2D To2D()
        {
            return new mmPoint2D(X, Y);
        }

        /// <summary>
        /// Multiplies the point, as a column vector with an implied fourth coordinate of 1, by the
        /// top three rows of m, so the translation column is applied; row 3 is never read and no
        /// perspective divide happens. All three results are computed before any is stored, because
        /// each uses the old X, Y and Z. Example: a translation with m[0,3]=5 moves (1,2,3) to
        /// (6,2,3).
        /// </summary>
        public void TransformBy(mmMatrix m)
        {
            double x = m[0, 0] * this.X + m[0, 1] * this.Y + m[0, 2] * this.Z + m[0, 3];
            double y = m[1, 0] * this.X + m[1, 1] * this.Y + m[1, 2] * this.Z + m[1, 3];
            double z = m[2, 0] * this.X + m[2, 1] * this.Y + m[2, 2] * this.Z + m[2, 3];
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        /// <summary>
        /// Returns the signed projection of planepoint-to-this onto the normal, positive on the
        /// side the normal points to; it equals the true distance only when planenormal has unit
        /// length.
        /// </summary>
        public double DistanceToPlane(mmPoint3D planepoint, mmVector3D planenormal)
        {
            return planenormal.Dot(new mmVector3D(planepoint, this));
        }

        /// <summary>
        /// An empty list returns true; the first point farther than tolerance from the plane ends
        /// the loop with false.
        /// </summary>
        public static bool PointsSamePlane(List<mmPoint3D> points, mmPoint3D planepoint, mmVector3D planenormal, double tolerance = 1e-10)
        {
            foreach (mmPoint3D pt in points)
            {
                if (Math.Abs(pt.DistanceToPlane(planepoint, planenormal)) > tolerance) return false;
            }
            return true;
        }
    }


    /// <summary>
    /// Class mmVector2D : mmPoint2D
    /// </summary>
    public class mmVector2D : mmPoint2D
    {
        /// <summary>
        /// mmVector2D : mmPoint2D Constructor
        /// </summary>
        public mmVector2D()
        {
        }

        /// <summary>
        /// mmVector2D : mmPoint2D Constructor
        /// </summary>
        public mmVector2D(double x, double y)
            : base(x, y)
        {
        }

        /// <summary>
        /// Copies only X and Y, so a 3D point or vector passed in loses its Z.
        /// </summary>
        public mmVector2D(mmPoint2D pt)
        {
            this.X = pt.X;
            this.Y = pt.Y;
        }

        /// <summary>
        /// Builds the difference p1 - p0; for p0=(1,1) and p1=(4,5) the vector is (3,4) with Length
        /// 5.
        /// </summary>
        public mmVector2D(mmPoint2D p0, mmPoint2D p1)
        {
            this.X = p1.X - p0.X;
            this.Y = p1.Y - p0.Y;
        }

        public mmVector2D(mmVector2D v)
        {
            this.X = v.X;
            this.Y = v.Y;
        }

        public double Length
        {
            get
            {
                return Math.Sqrt(this.X * this.X + this.Y * this.Y);
            }
        }

        public static mmVector2D operator +(mmVector2D v0, mmVector2D v1)
        {
            return new mmVector2D(v0.X + v1.X, v0.Y + v1.Y);
        }

        /// <summary>
        /// Point plus vector returns an mmVector2D rather than a point; mmLine.Offset takes this
        /// overload when it adds a 2D offset to its 3D end points.
        /// </summary>
        public static mmVector2D operator +(mmPoint2D p, mmVector2D v)
        {
            return new mmVector2D(p.X + v.X, p.Y + v.Y);
        }

        public static mmVector2D operator -(mmVector2D v0, mmVector2D v1)
        {
            return new mmVector2D(v0.X - v1.X, v0.Y - v1.Y);
        }

        public static mmVector2D operator -(mmVector2D v)
        {
            return new mmVector2D(-v.X, -v.Y);
        }

        public static mmVector2D operator *(double s, mmVector2D v)
        {
            return new mmVector2D(s * v.X, s * v.Y);
        }

        public static mmVector2D operator *(mmVector2D v, double s)
        {
            return new mmVector2D(s * v.X, s * v.Y);
        }

        /// <summary>
        /// The int overloads give the same result as the double ones; they only spare callers an
        /// explicit cast.
        /// </summary>
        public static mmVector2D operator *(int s, mmVector2D v)
        {
            return new mmVector2D(s * v.X, s * v.Y);
        }

        public static mmVector2D operator *(mmVector2D v, int s)
        {
            return new mmVector2D(s * v.X, s * v.Y);
        }

        public static mmVector2D operator /(mmVector2D v, double s)
        {
            return new mmVector2D(v.X / s, v.Y / s);
        }

        /// <summary>
        /// A length at or below this tiny threshold, including zero, leaves the vector unchanged
        /// and returns false, so callers can tell a degenerate vector from a unit one without
        /// dividing by zero.
        /// </summary>
        public bool Normalize()
        {
            double norm = this.Length;
            if (norm <= 2.2250738585072e-308) return false;
            X /= norm;
            Y /= norm;
            return true;
        }

        public void Reverse()
        {
            this.X = -this.X;
            this.Y = -this.Y;
        }

        public double Dot(mmVector2D other)
        {
            return this.X * other.X + this.Y * other.Y;
        }

        /// <summary>
        /// Rotates the vector 90 degrees counter-clockwise, (x,y) to (-y,x), so (1,0) gives (0,1);
        /// the result keeps the original length and is not normalized. A zero vector returns null.
        /// </summary>
        public mmVector2D GetPerpendicularExample()
        {
            if (this.X != 0.0f || this.Y != 0.0f)
            {
                return new mmVector2D(-this.Y, this.X);
            }
            else
            {
                return null;
            }
        }
    }


    /// <summary>
    /// Class mmVector3D : mmPoint3D
    /// </summary>
    public class mmVector3D : mmPoint3D
    {
        /// <summary>
        /// mmVector3D : mmPoint3D Constructor
        /// </summary>
        public mmVector3D()
        {
        }

        /// <summary>
        /// mmVector3D : mmPoint3D Constructor
        /// </summary>
        public mmVector3D(double x, double y, double z)
            : base(x, y, z)
        {
        }

        public mmVector3D(mmPoint3D pt)
        {
            this.X = pt.X;
            this.Y = pt.Y;
            this.Z = pt.Z;
        }

        /// <summary>
        /// Builds the difference p1 - p0 in all three axes.
        /// </summary>
        public mmVector3D(mmPoint3D p0, mmPoint3D p1)
        {
            this.X = p1.X - p0.X;
            this.Y = p1.Y - p0.Y;
            this.Z = p1.Z - p0.Z;
        }

        public mmVector3D(mmVector3D v)
        {
            this.X = v.X;
            this.Y = v.Y;
            this.Z = v.Z;
        }

        /// <summary>
        /// Declared anew on this class so a 3D vector's length includes Z.
        /// </summary>
        public double Length
        {
            get
            {
                return Math.Sqrt(this.X * this.X + this.Y * this.Y + this.Z * this.Z);
            }
        }

        public static mmVector3D operator +(mmVector3D v0, mmVector3D v1)
        {
            return new mmVector3D(v0.X + v1.X, v0.Y + v1.Y, v0.Z + v1.Z);
        }

        public static mmVector3D operator -(mmVector3D v0, mmVector3D v1)
        {
            return new mmVector3D(v0.X - v1.X, v0.Y - v1.Y, v0.Z - v1.Z);
        }

        public static mmVector3D operator -(mmVector3D v)
        {
            return new mmVector3D(-v.X, -v.Y, -v.Z);
        }

        public static mmVector3D operator *(double s, mmVector3D v)
        {
            return new mmVector3D(s * v.X, s * v.Y, s * v.Z);
        }

        /// <summary>
        /// Scalar multiplication is commutative, so both operand orders give the same vector.
        /// </summary>
        public static mmVector3D operator *(mmVector3D v, double s)
        {
            return new mmVector3D(s * v.X, s * v.Y, s * v.Z);
        }

        public static mmVector3D operator *(int s, mmVector3D v)
        {
            return new mmVector3D(s * v.X, s * v.Y, s * v.Z);
        }

        public static mmVector3D operator *(mmVector3D v, int s)
        {
            return new mmVector3D(s * v.X, s * v.Y, s * v.Z);
        }

        public static mmVector3D operator /(mmVector3D v, double s)
        {
            return new mmVector3D(v.X / s, v.Y / s, v.Z / s);
        }

        /// <summary>
        /// Same degenerate-length rule as the 2D version: a near-zero vector is left as is and
        /// false is returned.
        /// </summary>
        public bool Normalize()
        {
            double norm = this.Length;
            if (norm <= 2.2250738585072e-308) return false;
            X /= norm;
            Y /= norm;
            Z /= norm;
            return true;
        }

        /// <summary>
        /// The cross product of p0-&gt;p1 and p0-&gt;p2 follows the right-hand rule: p0=(0,0,0),
        /// p1=(1,0,0), p2=(0,1,0) give (0,0,1). Collinear or coincident points produce a zero cross
        /// product, which Normalize refuses, so null is returned.
        /// </summary>
        public static mmVector3D NormalVector(mmPoint3D p0, mmPoint3D p1, mmPoint3D p2)
        {
            mmVector3D nv = Cross(new mmVector3D(p0, p1), new mmVector3D(p0, p2));
            if (!nv.Normalize()) return null;
            return nv;
        }

        public void Reverse()
        {
            this.X = -this.X;
            this.Y = -this.Y;
            this.Z = -this.Z;
        }

        public mmVector2D To2D()
        {
            return new mmVector2D(X, Y);
        }

        public double Dot(mmVector3D other)
        {
            return this.X * other.X + this.Y * other.Y + this.Z * other.Z;
        }

        /// <summary>
        /// Standard right-handed cross product, for example Cross((1,0,0),(0,1,0)) = (0,0,1).
        /// </summary>
        public static mmVector3D Cross(mmVector3D v0, mmVector3D v1)
        {
            return new mmVector3D(v0.Y * v1.Z - v0.Z * v1.Y, v0.Z * v1.X - v0.X * v1.Z, v0.X * v1.Y - v0.Y * v1.X);
        }

        /// <summary>
        /// Returns some vector at right angles to this one, not a unique one. In general it is (-Y,
        /// X, 0) in the XY plane, whose dot product with the original is -YX + XY = 0. A vector
        /// along Z alone would give zero that way, so (-Z, 0, 0) is returned instead, and a zero
        /// vector returns null.
        /// </summary>
        public mmVector3D GetPerpendicularExample()
        {
            if (this.X == 0.0f && this.Y == 0.0f)
            {
                if (this.Z != 0.0f)
                {
                    return new mmVector3D(-Z, 0, 0);
                }
                else
                {
                    return null;
                }
            }
            return new mmVector3D(-this.Y, this.X, 0.0f);
        }

        /// <summary>
        /// Rodrigues' rotation: v*cos + (axis x v)*sin + axis*(axis·v)*(1 - cos), with the angle in
        /// radians because Math.Cos and Math.Sin take radians; axis must be unit length for the
        /// result to be a pure rotation. Example: v=(1,0,0), axis=(0,0,1), angle=pi/2 gives
        /// (0,1,0).
        /// </summary>
        public static mmVector3D GetRotatedVector(mmVector3D v, mmVector3D axis, double angle)
        {
            return v * Math.Cos(angle) + mmVector3D.Cross(axis, v) * Math.Sin(angle) + axis * axis.Dot(v) * (1.0 - Math.Cos(angle));
        }

        public void TransformBy(mmMatrix m)
        {
            // Only the upper 3x3 part is applied; the translation column m[0..2,3] is left out,
            // because a direction has no position.
            double x = m[0, 0] * this.X + m[0, 1] * this.Y + m[0, 2] * this.Z;
            double y = m[1, 0] * this.X + m[1, 1] * this.Y + m[1, 2] * this.Z;
            double z = m[2, 0] * this.X + m[2, 1] * this.Y + m[2, 2] * this.Z;
            this.X = x;
            this.Y = y;
            this.Z = z;
            // Only the direction survives: the vector is re-normalized after the transform,
            // so a scaling matrix never changes its length, and a zero vector stays zero because
            // Normalize returns false without dividing.
            this.Normalize();
        }
    }


    /// <summary>
    /// Describes a local coordinate frame as an origin plus three axes, which Matrix turns into the
    /// local-to-world transform.
    /// </summary>
    public class mmPlane
    {
        public mmPlane()
        {
            this.Origin = new mmPoint3D();
            this.XAxis = new mmVector3D(1, 0, 0);
            this.YAxis = new mmVector3D(0, 1, 0);
            this.ZAxis = new mmVector3D(0, 0, 1);
        }

        /// <summary>
        /// Copies every argument, so later changes to the caller's point or vectors do not move the
        /// plane; the property setters, by contrast, store the object they are given.
        /// </summary>
        public mmPlane(mmPoint3D origin, mmVector3D xaxis, mmVector3D yaxis, mmVector3D zaxis)
        {
            this.Origin = new mmPoint3D(origin);
            this.XAxis = new mmVector3D(xaxis);
            this.YAxis = new mmVector3D(yaxis);
            this.ZAxis = new mmVector3D(zaxis);
        }

        public mmPlane(mmPlane plane)
        {
            this.Origin = new mmPoint3D(plane.Origin);
            this.XAxis = new mmVector3D(plane.XAxis);
            this.YAxis = new mmVector3D(plane.YAxis);
            this.ZAxis = new mmVector3D(plane.ZAxis);
        }

        public mmPoint3D Origin { get; set; }
        public mmVector3D XAxis { get; set; }
        public mmVector3D YAxis { get; set; }
        public mmVector3D ZAxis { get; set; }

        /// <summary>
        /// Builds a fresh matrix whose first three columns are the axes and whose fourth is the
        /// origin, so m times a local point gives world coordinates. Example: origin (5,0,0) with
        /// unit axes maps local (1,2,3) to (6,2,3).
        /// </summary>
        public mmMatrix Matrix
        {
            get            
            {
                mmMatrix matrix = mmMatrix.Identity();
                matrix[0, 0] = XAxis.X;
                matrix[1, 0] = XAxis.Y;
                matrix[2, 0] = XAxis.Z;

                matrix[0, 1] = YAxis.X;
                matrix[1, 1] = YAxis.Y;
                matrix[2, 1] = YAxis.Z;

                matrix[0, 2] = ZAxis.X;
                matrix[1, 2] = ZAxis.Y;
                matrix[2, 2] = ZAxis.Z;

                matrix[0, 3] = Origin.X;
                matrix[1, 3] = Origin.Y;
                matrix[2, 3] = Origin.Z;
                return matrix;
            }
        }

        /// <summary>
        /// The origin takes the full transform including translation, while each axis goes through
        /// mmVector3D.TransformBy, which ignores translation and re-normalizes the axis.
        /// </summary>
        public void TransformBy(mmMatrix m)
        {
            this.Origin.TransformBy(m);
            this.XAxis.TransformBy(m);
            this.YAxis.TransformBy(m);
            this.ZAxis.TransformBy(m);            
        }
    }


    /// <summary>
    /// Class mmBox
    /// </summary>
    public class mmBox
    {
        /// <summary>
        /// mmBox Constructor
        /// </summary>
        public mmBox()
        {
        }

        /// <summary>
        /// Min and Max are copies, so AddPoint and AddWidth, which change them in place, never
        /// alter the caller's points.
        /// </summary>
        public mmBox(mmPoint3D min, mmPoint3D max)
        {
            this.Min = new mmPoint3D(min);
            this.Max = new mmPoint3D(max);
        }

        public mmBox(mmBox box)
        {
            this.Min = new mmPoint3D(box.Min);
            this.Max = new mmPoint3D(box.Max);
        }

        public mmPoint3D Min { get; private set; }
        public mmPoint3D Max { get; private set; }

        public double Left
        {
            get
            {
                return Min.X;
            }
        }

        public double Right
        {
            get
            {
                return Max.X;
            }
        }

        /// <summary>
        /// Top reads Max.Y and Bottom reads Min.Y, so Y is taken to grow upward.
        /// </summary>
        public double Top
        {
            get
            {
                return Max.Y;
            }
        }

        public double Bottom
        {
            get
            {
                return Min.Y;
            }
        }

        public double ZMin
        {
            get
            {
                return Min.Z;
            }
        }

        public double ZMax
        {
            get
            {
                return Max.Z;
            }
        }        

        /// <summary>
        /// Returns a new point at the centre of the box, so changing it does not move the box.
        /// </summary>
        public mmPoint3D MidPoint
        {
            get
            {
                return new mmPoint3D((Left + Right) / 2, (Bottom + Top) / 2, (ZMin + ZMax) / 2);
            }
        }

        /// <summary>
        /// Grows the box one axis at a time until it covers pt; a point already inside leaves it
        /// unchanged.
        /// </summary>
        public void AddPoint(mmPoint3D pt)
        {
            Min.X = Math.Min(this.Min.X, pt.X);
            Min.Y = Math.Min(this.Min.Y, pt.Y);
            Min.Z = Math.Min(this.Min.Z, pt.Z);
            Max.X = Math.Max(this.Max.X, pt.X);
            Max.Y = Math.Max(this.Max.Y, pt.Y);
            Max.Z = Math.Max(this.Max.Z, pt.Z);
        }

        /// <summary>
        /// A null box is ignored; otherwise the result is the smallest box covering both.
        /// </summary>
        public void AddBox(mmBox box)
        {
            if (box != null)
            {
                Min.X = Math.Min(this.Min.X, box.Min.X);
                Min.Y = Math.Min(this.Min.Y, box.Min.Y);
                Min.Z = Math.Min(this.Min.Z, box.Min.Z);
                Max.X = Math.Max(this.Max.X, box.Max.X);
                Max.Y = Math.Max(this.Max.Y, box.Max.Y);
                Max.Z = Math.Max(this.Max.Z, box.Max.Z);
            }
        }

        /// <summary>
        /// This method is used to expand a box
        /// </summary>
        /// <param name="width"></param>
        public void AddWidth(double width)
        {
            // Only X and Y are widened, by width on each side, so the box grows by 2*width in each
            // of those axes and Z is untouched; a negative width shrinks it.
            Min.X -= width;
            Min.Y -= width;
            Max.X += width;
            Max.Y += width;
        }

        /// <summary>
        /// This method is used to check if a 2d point is within box.
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public bool PointInBox2D(mmPoint2D pt)
        {
            // Bounds are inclusive, so a point exactly on an edge counts as inside.
            return (this.Min.X <= pt.X && pt.X <= this.Max.X) && (this.Min.Y <= pt.Y && pt.Y <= this.Max.Y);
        }

        /// <summary>
        /// This method is used to check if a 3d point is within box.
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public bool PointInBox3D(mmPoint3D pt)
        {
            return (this.Min.X <= pt.X && pt.X <= this.Max.X) && (this.Min.Y <= pt.Y && pt.Y <= this.Max.Y) && (this.Min.Z <= pt.Z && pt.Z <= this.Max.Z);
        }
    }


    /// <summary>
    /// Class mmMatrix
    /// </summary>
    public class mmMatrix
    {
        /// <summary>
        /// A new matrix starts as all zeros, not as identity; use Identity() for a neutral
        /// transform.
        /// </summary>
        public mmMatrix()
        {
            Matrix = new double[4, 4];
        }

        public mmMatrix(mmMatrix matrix)
        {
            Matrix = (double[,])matrix.Matrix.Clone();
        }

        /// <summary>
        /// Rejects anything other than a 4x4 array and clones the input, so the caller's array
        /// stays independent of this matrix.
        /// </summary>
        public mmMatrix(double[,] matrix)
        {
            if ((matrix == null) || (matrix.GetLength(0) != 4) || (matrix.GetLength(1) != 4))
            {
                throw new ArgumentException();
            }
            Matrix = (double[,])matrix.Clone();
        }

        /// <summary>
        /// The setter stores the given array by reference and without the size check the
        /// constructor performs.
        /// </summary>
        public double[,] Matrix { get; set; }

        public double this[int index0, int index1]
        {
            get
            {
                return Matrix[index0, index1];
            }
            set
            {
                Matrix[index0, index1] = value;
            }
        }

        /// <summary>
        /// Element-wise sum into a new array; neither operand changes.
        /// </summary>
        public static mmMatrix operator +(mmMatrix m0, mmMatrix m1)
        {
            double[,] m = new double[4, 4];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    m[i, j] = m0[i, j] + m1[i, j];
                }
            }
            return new mmMatrix(m);
        }

        public static mmMatrix operator -(mmMatrix m0, mmMatrix m1)
        {
            double[,] m = new double[4, 4];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    m[i, j] = m0[i, j] - m1[i, j];
                }
            }
            return new mmMatrix(m);
        }

        public static mmMatrix operator -(mmMatrix m)
        {
            double[,] matrix = new double[4, 4];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    matrix[i, j] = -m[i, j];
                }
            }
            return new mmMatrix(matrix);
        }

        /// <summary>
        /// Multiplication order matters: in m0 * m1 applied to a point, m1 acts first and m0
        /// second.
        /// </summary>
        public static mmMatrix operator *(mmMatrix m0, mmMatrix m1)
        {
            double[,] m = mmGeometry.MultiplyMatrix(m0.Matrix, m1.Matrix);
            return new mmMatrix(m);
        }

        /// <summary>
        /// Returns a new matrix and leaves this one unchanged. It builds a translation and
        /// premultiplies it, so the result first applies this matrix and then shifts by (dx,dy,dz).
        /// A zero shift in all three axes returns a plain copy.
        /// </summary>
        public mmMatrix Translate(double dx, double dy, double dz)
        {
            if (Constants.Equals(dx, 0, double.Epsilon) && Constants.Equals(dy, 0, double.Epsilon) && Constants.Equals(dz, 0, double.Epsilon))
            {
                return new mmMatrix(this.Matrix);
            }

            mmMatrix translate = mmMatrix.Identity();
            translate[0, 3] = dx;
            translate[1, 3] = dy;
            translate[2, 3] = dz;

            return translate * this;

        }

        /// <summary>
        /// Reads and writes the translation column directly; setting it overwrites any translation
        /// already present.
        /// </summary>
        public mmPoint3D Offset
        {
            get
            {
                return new mmPoint3D(Matrix[0, 3], Matrix[1, 3], Matrix[2, 3]);
            }
            set
            {
                Matrix[0, 3] = value.X;
                Matrix[1, 3] = value.Y;
                Matrix[2, 3] = value.Z;
            }
        }

        /// <summary>
        /// A factor equal to zero is replaced by 1, so Scale(0,2,0) scales Y only; if all three
        /// factors end up 1 a copy is returned. Like Translate, the scaling is premultiplied and so
        /// acts after this matrix.
        /// </summary>
        public mmMatrix Scale(double a, double b, double c)
        {
            if (Constants.Equals(a, 0, double.Epsilon)) a = 1;
            if (Constants.Equals(b, 0, double.Epsilon)) b = 1;
            if (Constants.Equals(c, 0, double.Epsilon)) c = 1;

            if (Constants.Equals(a, 1, double.Epsilon) && Constants.Equals(b, 1, double.Epsilon) && Constants.Equals(c, 1, double.Epsilon))
            {
                return new mmMatrix(this.Matrix);
            }

            mmMatrix scale = mmMatrix.Identity();
            scale[0, 0] = a;
            scale[1, 1] = b;
            scale[2, 2] = c;

            return scale * this;
        }

        public static mmMatrix Identity()
        {
            mmMatrix res = new mmMatrix();
            res[0, 0] = res[1, 1] = res[2, 2] = res[3, 3] = 1;
            return res;
        }

        /// <summary>
        /// Builds the 3x3 matrix left after deleting row i and column j; for example Minor(0,2)
        /// keeps rows 1 to 3 and columns 0, 1 and 3.
        /// </summary>
        private mmMatrix3 Minor(int i, int j)
        {
            mmMatrix3 res = new mmMatrix3();
            List<int> ri = new List<int>() { 0, 1, 2, 3 };
            List<int> rj = new List<int>() { 0, 1, 2, 3 };
            ri.RemoveAt(i);
            rj.RemoveAt(j);
            for (int ii = 0; ii < 3; ii++)
            {
                for (int jj = 0; jj < 3; jj++)
                {
                    res[ii, jj] = this[ri[ii], rj[jj]];
                }
            }
            return res;
        }

        /// <summary>
        /// Cofactor expansion along row 0, with alternating signs, over the four 3x3 minors.
        /// </summary>
        public double Determinant()
        {
            return this[0, 0] * Minor(0, 0).Determinant() - this[0, 1] * Minor(0, 1).Determinant() + this[0, 2] * Minor(0, 2).Determinant() - this[0, 3] * Minor(0, 3).Determinant();
        }

        public mmMatrix Transpose()
        {
            double[,] m = mmGeometry.TransposeMatrix(this.Matrix);
            return new mmMatrix(m);
        }

        /// <summary>
        /// Computes a general 4x4 inverse by splitting the matrix into its top two and bottom two
        /// rows.
        /// </summary>
        public static mmMatrix Inverse(mmMatrix matrix)
        {
            double det = matrix.Determinant();        

            double[,] m = matrix.Matrix;

            // a to f are the six 2x2 determinants from rows 0 and 1, each named by the column pair
            // it uses; for instance a uses columns 0 and 1 and f uses columns 2 and 3.
            double a = m[0, 0] * m[1, 1] - m[1, 0] * m[0, 1];
            double b = m[0, 0] * m[1, 2] - m[1, 0] * m[0, 2];
            double c = m[0, 0] * m[1, 3] - m[1, 0] * m[0, 3];
            double d = m[0, 1] * m[1, 2] - m[1, 1] * m[0, 2];
            double e = m[0, 1] * m[1, 3] - m[1, 1] * m[0, 3];
            double f = m[0, 2] * m[1, 3] - m[1, 2] * m[0, 3];



            // g to l are the six 2x2 determinants from rows 2 and 3, each pairing with the
            // complementary column pair of a to f: g pairs with a, h with b, i with c, j with d, k
            // with e, l with f.
            double g = m[2, 2] * m[3, 3] - m[3, 2] * m[2, 3];
            double h = m[2, 1] * m[3, 3] - m[3, 1] * m[2, 3];
            double i = m[2, 1] * m[3, 2] - m[3, 1] * m[2, 2];
            double j = m[2, 0] * m[3, 3] - m[3, 0] * m[2, 3];
            double k = m[2, 0] * m[3, 2] - m[3, 0] * m[2, 2];
            double l = m[2, 0] * m[3, 1] - m[3, 0] * m[2, 1];

            // Laplace expansion by complementary minors: summing the six top-by-bottom products
            // with these signs gives the full 4x4 determinant.
            double idet = a * g - b * h + c * i + d * j - e * k + f * l;

            // In double arithmetic a zero determinant gives Infinity here rather than an
            // exception, so a singular matrix yields entries that are infinite or NaN.
            idet = 1 / idet;

            // Each entry is a cofactor built from the cached 2x2 determinants, transposed into
            // place (the adjugate) and scaled by 1/det.
            double[,] res = new double[4, 4] { {
                        (m[1, 1] * g - m[1, 2] * h + m[1, 3] * i) * idet,
                        (-m[0, 1] * g + m[0, 2] * h - m[0, 3] * i) * idet,
                        (m[3, 1] * f - m[3, 2] * e + m[3, 3] * d) * idet,
                        (-m[2, 1] * f + m[2, 2] * e - m[2, 3] * d) * idet },
                    { 
                        (-m[1, 0] * g + m[1, 2] * j - m[1, 3] * k) * idet,
                        (m[0, 0] * g - m[0, 2] * j + m[0, 3] * k) * idet,
                        (-m[3, 0] * f + m[3, 2] * c - m[3, 3] * b) * idet,
                        (m[2, 0] * f - m[2, 2] * c + m[2, 3] * b) * idet },
                    { 
                        (m[1, 0] * h - m[1, 1] * j + m[1, 3] * l) * idet,
                        (-m[0, 0] * h + m[0, 1] * j - m[0, 3] * l) * idet,
                        (m[3, 0] * e - m[3, 1] * c + m[3, 3] * a) * idet,
                        (-m[2, 0] * e + m[2, 1] * c - m[2, 3] * a) * idet },
                    { 
                        (-m[1, 0] * i + m[1, 1] * k - m[1, 2] * l) * idet,
                        (m[0, 0] * i - m[0, 1] * k + m[0, 2] * l) * idet,
                        (-m[3, 0] * d + m[3, 1] * b - m[3, 2] * a) * idet,
                        (m[2, 0] * d - m[2, 1] * b + m[2, 2] * a) * idet }
            };

            return new mmMatrix(res);
        }

        /// <summary>
        /// The method returns the inverse of the given transform matrix m.
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public static mmMatrix InverseTransformMatrix(mmMatrix m)
        {
            // Inverts an affine transform [M | b] as [M^-1 | -M^-1 b], with the bottom row kept as
            // 0,0,0,1 from Identity(). Example: a pure translation by (1,2,3) gives a translation
            // by (-1,-2,-3).
            mmMatrix invmatrix = mmMatrix.Identity();

            mmMatrix3 M = new mmMatrix3();
            M[0, 0] = m[0, 0]; M[0, 1] = m[0, 1]; M[0, 2] = m[0, 2];
            M[1, 0] = m[1, 0]; M[1, 1] = m[1, 1]; M[1, 2] = m[1, 2];
            M[2, 0] = m[2, 0]; M[2, 1] = m[2, 1]; M[2, 2] = m[2, 2];

            mmMatrix3 Minv = mmMatrix3.Inverse(M);
            mmVector3D b = new mmVector3D(m[0, 3], m[1, 3], m[2, 3]);
            mmVector3D exp = Minv * b;

            invmatrix[0, 0] = Minv[0, 0]; invmatrix[0, 1] = Minv[0, 1]; invmatrix[0, 2] = Minv[0, 2]; invmatrix[0, 3] = -exp.X;
            invmatrix[1, 0] = Minv[1, 0]; invmatrix[1, 1] = Minv[1, 1]; invmatrix[1, 2] = Minv[1, 2]; invmatrix[1, 3] = -exp.Y;
            invmatrix[2, 0] = Minv[2, 0]; invmatrix[2, 1] = Minv[2, 1]; invmatrix[2, 2] = Minv[2, 2]; invmatrix[2, 3] = -exp.Z;

            return invmatrix;
        }
    }


    /// <summary>
    /// Class mmLine
    /// </summary>
    public class mmLine
    {
        /// <summary>
        /// mmLine Constructor
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public mmLine(mmPoint3D start, mmPoint3D end)
        {
            this.StartPoint = new mmPoint3D(start);
            this.EndPoint = new mmPoint3D(end);
        }

        /// <summary>
        /// mmLine Constructor
        /// </summary>
        /// <param name="line"></param>
        public mmLine(mmLine line)
        {
            this.StartPoint = new mmPoint3D(line.StartPoint);
            this.EndPoint = new mmPoint3D(line.EndPoint);
        }

        /// <summary>
        /// The setters store the given point by reference, unlike the constructors, which copy.
        /// </summary>
        public mmPoint3D StartPoint { get; set; }
        public mmPoint3D EndPoint { get; set; }

        public double Length
        {
            get { return mmPoint3D.Distance(this.StartPoint, this.EndPoint); }
        }

        public double LengthSquared
        {
            get { return mmPoint3D.DistanceSquared(this.StartPoint, this.EndPoint); }
        }

        /// <summary>
        /// Swaps the two point references, which reverses the direction used by Offset, Trim and
        /// PointZOnLine.
        /// </summary>
        public void Flip()
        {
            mmPoint3D temp = this.StartPoint;
            this.StartPoint = this.EndPoint;
            this.EndPoint = temp;
        }

        /// <summary>
        /// Transforms both end points in place; line objects that share those points move as well.
        /// </summary>
        public void TransformBy(mmMatrix m)
        {
            this.StartPoint.TransformBy(m);
            this.EndPoint.TransformBy(m);
        }

        /// <summary>
        /// Shifts the line sideways in the XY plane by distance while keeping each end's original
        /// Z. The left-hand perpendicular is tried first and reversed when SideLP2D puts it on a
        /// different side from the requested side. It is normalized before scaling so the shift
        /// equals distance. Example: (0,0)-&gt;(2,0) with distance 3 gives (0,3)-&gt;(2,3) when the
        /// left side is the one asked for.
        /// </summary>
        public mmLine Offset(int side, double distance)
        {
            mmVector2D v = new mmVector2D(this.StartPoint, this.EndPoint);
            mmVector2D n = v.GetPerpendicularExample();
            int currentside = mmGeometry.SideLP2D(this, this.StartPoint + n);
            if (currentside != side) n.Reverse();
            n.Normalize();
            // StartPoint + distance * n uses the 2D point-plus-vector operator, so Z is lost here
            // and has to be restored on the next line.
            mmPoint3D p0 = new mmPoint3D((StartPoint + distance * n), 0);//compute the new points, which are translation of defining points of current line
            p0.Z = this.StartPoint.Z;
            mmPoint3D p1 = new mmPoint3D((EndPoint + distance * n), 0);
            p1.Z = this.EndPoint.Z;
            mmLine l = new mmLine(p0, p1);//create the new line which is translation of line this in the direction of this line's normal
            return l;
        }

        /// <summary>
        /// Finds where this line crosses bound in XY. With extendbound false, the crossing must
        /// also lie on the bound segment. It returns that crossing, with Z taken from this line,
        /// only when exactly one end shares the side point's side and the other end lies strictly
        /// on the opposite side; the out flag names the end on the side point's side. Otherwise it
        /// returns null and both flags stay false.
        /// </summary>
        public mmPoint3D Trim(mmLine bound, mmPoint2D side, bool extendbound, out bool starttrimmed, out bool endtrimmed)
        {
            mmPoint3D point = null;
            starttrimmed = false;
            endtrimmed = false;
            mmPoint2D intpoint = mmGeometry.IntersectionLL2D(this, bound);// extend the two lines
            if (extendbound || ((!extendbound) && bound.PointInSegment2D(intpoint)))
            {//if tow lines have an intersection in bound of bound line
                int boundside = mmGeometry.SideLP2D(bound, side);
                int startside = mmGeometry.SideLP2D(bound, this.StartPoint);
                int endside = mmGeometry.SideLP2D(bound, this.EndPoint);
                if (boundside == 0)
                {//if the side point is on the extention of the bound line
                    return point;
                }
                if ((boundside == startside) && (boundside != endside) && (endside != 0))
                {//if point 1 is on interior side of line and point 2 is on the other side and is not on line
                    point = new mmPoint3D(intpoint, this.PointZOnLine(intpoint));//set intersection as point 1
                    starttrimmed = true;
                }
                else if ((boundside == endside) && (boundside != startside) && (startside != 0))
                {//if point 2 is on interior side of line and point 1 is on the other side and is not on line
                    point = new mmPoint3D(intpoint, this.PointZOnLine(intpoint));//set intersection as point 2
                    endtrimmed = true;
                }
            }
            return point;
        }

        /// <summary>
        /// Returns the XY crossing with bound, with Z interpolated along this line, only when it
        /// lies beyond one end of this segment. The end nearer to side must also be the end nearer
        /// to the crossing, and that end's flag is set. A crossing inside the segment makes
        /// ClosestSegmentPoint2D return non-null, and null is then returned.
        /// </summary>
        public mmPoint3D Extend(mmLine bound, mmPoint2D side, bool extendbound, out bool startextended, out bool endextended)
        {
            mmPoint3D point = null;
            startextended = false;
            endextended = false;
            mmPoint2D intpoint = mmGeometry.IntersectionLL2D(this, bound); 
            if (extendbound || ((!extendbound)&&bound.PointInSegment2D(intpoint)))
            {
                bool nearstart;
                bool nearend;
                mmPoint2D closestpoint = this.ClosestSegmentPoint2D(intpoint, out nearstart, out nearend);
                if (closestpoint == null)
                {
                    bool startnear = mmPoint2D.DistanceSquared(this.StartPoint, side) < mmPoint2D.DistanceSquared(this.EndPoint, side);
                    if ((startnear && nearstart))
                    {
                        point = new mmPoint3D(intpoint, this.PointZOnLine(intpoint));
                        startextended = true;
                    }
                    else if ((!startnear && nearend))
                    {
                        point = new mmPoint3D(intpoint, this.PointZOnLine(intpoint));
                        endextended = true;
                    }
                }
            }
            return point;
        }


        /// <summary>
        /// The method returns closest point on line to the given 2d point.
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public mmPoint2D ClosestLinePoint2D(mmPoint2D pt)
        {
            // Drops a perpendicular from pt: the line through pt along the rotated direction is
            // intersected with this line in XY, giving the foot of the perpendicular.
            mmPoint2D a = this.StartPoint.To2D();
            mmPoint2D b = this.EndPoint.To2D();
            mmVector2D v = new mmVector2D(a, b);
            mmVector2D norm = v.GetPerpendicularExample();
            mmPoint2D c = pt + norm;
            return mmGeometry.IntersectionLL2D(a, b, pt, c);
        }

        /// <summary>
        /// The method returns closest point on segment to the given 2d point.
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="isstartpt"></param>
        /// <param name="isendpt"></param>
        /// <returns></returns>
        public mmPoint2D ClosestSegmentPoint2D(mmPoint2D pt, out bool isstartpt, out bool isendpt)
        {
            // Returns the projection of pt when it falls within the segment, marking an end flag
            // if it lands on that end within 1e-10. When the projection lies outside, it returns
            // null and flags whichever end is nearer to it; Extend relies on this null to detect a
            // crossing beyond the segment.
            isstartpt = false;
            isendpt = false;
            mmPoint2D ptonline = this.ClosestLinePoint2D(pt);
            mmPoint2D a = this.StartPoint.To2D(); mmPoint2D b = this.EndPoint.To2D();
            if (mmGeometry.PointInLineSegment2D(ptonline, a, b))
            {
                if (a.Equals(ptonline, 1e-10))
                {
                    isstartpt = true;
                }
                if (b.Equals(ptonline, 1e-10))
                {
                    isendpt = true;
                }
                return ptonline;
            }
            double d0 = mmPoint2D.DistanceSquared(ptonline, a);
            double d1 = mmPoint2D.DistanceSquared(ptonline, b);
            if (d0 < d1)
            {
                isstartpt = true;
                return null;
            }
            else
            {
                isendpt = true;
                return null;
            }
        }

        /// <summary>
        /// True when pt is its own projection onto the infinite line, within 1e-10.
        /// </summary>
        public bool PointOnLine2D(mmPoint2D pt)
        {
            mmPoint2D closestpoint = this.ClosestLinePoint2D(pt);
            return closestpoint.Equals(pt, 1e-10);
        }

        /// <summary>
        /// Requires pt both on the infinite line and between the end points.
        /// </summary>
        public bool PointInSegment2D(mmPoint2D pt)
        {
            return (this.PointOnLine2D(pt) && mmGeometry.PointInLineSegment2D(pt, this.StartPoint.To2D(), this.EndPoint.To2D()));
        }


        /// <summary>
        /// The method returns z value on line for the given 2d point.
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public double PointZOnLine(mmPoint2D pt)
        {
            mmPoint2D a = this.StartPoint.To2D();
            mmPoint2D b = this.EndPoint.To2D();
            double ab = mmPoint2D.Distance(a, b); 
            double ap = mmPoint2D.Distance(pt, a);
            mmVector2D ab_ = new mmVector2D(a, b); 
            ab_.Normalize();
            mmVector2D ap_ = new mmVector2D(a, pt); 
            ap_.Normalize();
            double dir0 = ab_.Dot(ap_) < 0 ? -1 : 1;
            // dir is the change in Z per unit of XY distance, which divides by the segment's 2D
            // length.
            double dir = (this.EndPoint.Z - this.StartPoint.Z) / ab;
            return this.StartPoint.Z + dir0 * ap * dir;
        }
    }
}
