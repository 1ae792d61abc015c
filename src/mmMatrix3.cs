using System;

namespace mm
{
    /// <summary>
    /// Class mmMatrix3, the 3x3 companion of mmMatrix.
    /// </summary>
    public class mmMatrix3
    {
        public mmMatrix3()
        {
            Matrix = new double[3, 3];
        }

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

        public double Determinant()
        {
            double[,] m = Matrix;
            return m[0, 0] * (m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1])
                 - m[0, 1] * (m[1, 0] * m[2, 2] - m[1, 2] * m[2, 0])
                 + m[0, 2] * (m[1, 0] * m[2, 1] - m[1, 1] * m[2, 0]);
        }

        /// <summary>
        /// The inverse as the adjugate divided by the determinant; a singular matrix gives
        /// infinite or NaN entries, as mmMatrix.Inverse does.
        /// </summary>
        public static mmMatrix3 Inverse(mmMatrix3 matrix)
        {
            double[,] m = matrix.Matrix;
            double idet = 1 / matrix.Determinant();
            mmMatrix3 res = new mmMatrix3();
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    // Cofactor of element (j, i): the cyclic indices give the sign.
                    int r0 = (j + 1) % 3, r1 = (j + 2) % 3, c0 = (i + 1) % 3, c1 = (i + 2) % 3;
                    res[i, j] = (m[r0, c0] * m[r1, c1] - m[r0, c1] * m[r1, c0]) * idet;
                }
            }
            return res;
        }

        public static mmVector3D operator *(mmMatrix3 m, mmVector3D v)
        {
            return new mmVector3D(m[0, 0] * v.X + m[0, 1] * v.Y + m[0, 2] * v.Z,
                                  m[1, 0] * v.X + m[1, 1] * v.Y + m[1, 2] * v.Z,
                                  m[2, 0] * v.X + m[2, 1] * v.Y + m[2, 2] * v.Z);
        }
    }
}
