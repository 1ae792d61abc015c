/*
 * Checks that an inverse transform times its quarter-turn-and-shift matrix gives the identity, and
 * that a point's z is solved on a plane.
 */
using Xunit;

namespace mm.Tests
{
    public class GeometryTests
    {
        [Fact]
        public void InverseTransformMatrixUndoesRotationAndShift()
        {
            var m = mmMatrix.Identity();
            m[0, 0] = 0; m[0, 1] = -1; m[1, 0] = 1; m[1, 1] = 0;
            m[0, 3] = 2; m[1, 3] = 3; m[2, 3] = 4;
            var product = mmMatrix.InverseTransformMatrix(m) * m;
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    Assert.Equal(i == j ? 1.0 : 0.0, product[i, j], 9);
        }

        [Fact]
        public void PointZOnPlaneSolvesTheMissingZ()
        {
            // Through (1,0,1), (0,1,0) and the origin the plane is z = x, so x = 2 gives z = 2.
            double z = mmGeometry.PointZOnPlane(new mmPoint3D(2, 3), new mmPoint3D(1, 0, 1), new mmPoint3D(0, 1, 0), new mmPoint3D(0, 0, 0));
            Assert.Equal(2.0, z, 9);
        }
    }
}
