/*
 * Checks two pieces of the program's geometry against the drawing engine's own figure and triangle
 * types. The first test samples a bulged closed polyline, a circle, an arc and a rotated
 * rectangle, and checks sample counts and positions against the circle segment constant. The
 * second builds a small triangulated grid and embeds breaklines into it with the ground-modelling
 * routine, which flips triangles in place. It then reads the edited list back through an edge
 * lookup. The embedding runs inside the shared helper that supplies the main form, which the
 * routine takes as an argument.
 */
using System;
using System.Linq;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdFigures;
using Xunit;

namespace mm.Tests
{
    /// <summary>The program's own geometry (curve sampling, breakline embedding) on the drawing engine's figures and triangles.</summary>
    public class MeshAndCurveTests
    {
        /// <summary>
        /// Points count as equal within 1e-9 in 3D, which absorbs the rounding of sines and cosines
        /// in the sampled curves.
        /// </summary>
        static bool Near(gPoint a, gPoint b) => a.Distance3D(b) < 1e-9;

        [Fact]
        public void CurveSamplePointsFollowArcsCirclesRectanglesAndClosedPolylines()
        {
            // A polyline: a half circle (bulge 1) from 0,0 to 2,0 below the chord, then up to 2,2, closed.
            var v = new Vertexes { new Vertex(0, 0, 0, 1), new Vertex(2, 0, 0, 0), new Vertex(2, 2, 0, 0) };
            // The closed flag adds the return segment from (2,2) to the start, and that segment
            // gives the final sample.
            var poly = new vdPolyline { VertexList = v, Flag = VdConstPlineFlag.PlFlagCLOSE };
            gPoints p = Geometry.GetCurveSamplePoints(poly);
            // Half a circle takes half the circle's segments: half + 1 samples from (0,0) to
            // (2,0), one at (2,2) and the closing (0,0), so half + 3 in all.
            int half = mm.Constants.SAMPLECIRCLESEGMENTS / 2;
            Assert.Equal(half + 3, p.Count);
            // Index half/2 is the arc's middle; with centre (1,0) and radius 1 it lies at (1,-1),
            // below the chord.
            Assert.True(Near(p[0], new gPoint(0, 0)) && Near(p[half / 2], new gPoint(1, -1)) && Near(p[half], new gPoint(2, 0)));
            Assert.True(Near(p[half + 1], new gPoint(2, 2)) && Near(p[half + 2], new gPoint(0, 0)));
            // Every arc sample, the first half + 1, stays at radius 1 from (1,0) to 9 decimals.
            Assert.All(p.Take(half + 1), q => Assert.Equal(1, q.Distance2D(new gPoint(1, 0)), 9));

            gPoints c = Geometry.GetCurveSamplePoints(new vdCircle(null, new gPoint(5, 5), 2));
            Assert.Equal(mm.Constants.SAMPLECIRCLESEGMENTS + 1, c.Count);
            Assert.All(c, q => Assert.Equal(2, q.Distance2D(new gPoint(5, 5)), 9));

            gPoints a = Geometry.GetCurveSamplePoints(new vdArc(null, new gPoint(1, 1), 1, 0, Math.PI / 2));
            // A quarter turn gets a quarter of the circle's segments plus one, so arcs use the
            // same angular step as full circles; it runs from angle 0 at (2,1) to pi/2 at (1,2).
            Assert.Equal(mm.Constants.SAMPLECIRCLESEGMENTS / 4 + 1, a.Count);
            Assert.True(Near(a[0], new gPoint(2, 1)) && Near(a[a.Count - 1], new gPoint(1, 2)));

            // Turning a quarter about the insertion point (1,1) lays the width of 2 along +y and
            // the height of 1 along -x, so the corners are (1,1), (1,3), (0,3) and (0,1).
            gPoints r = Geometry.GetCurveSamplePoints(new vdRect { InsertionPoint = new gPoint(1, 1), Width = 2, Height = 1, Rotation = Math.PI / 2 });
            Assert.Contains(r, q => Near(q, new gPoint(0, 3)));
            Assert.All(r, q => Assert.True(q.x >= -1e-9 && q.x <= 1 + 1e-9 && q.y >= 1 - 1e-9 && q.y <= 3 + 1e-9));
        }

        // A 3 x 3 grid of unit squares, each split by its rising diagonal.
        static gTriangles Grid()
        {
            var t = new gTriangles();
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                {
                    // The lower-right and upper-left triangles share the diagonal (i,j)-(i+1,j+1);
                    // nine cells give 18 triangles with total area 9.
                    t.Add(new gTriangle(new gPoint(i, j), new gPoint(i + 1, j), new gPoint(i + 1, j + 1)));
                    t.Add(new gTriangle(new gPoint(i, j), new gPoint(i + 1, j + 1), new gPoint(i, j + 1)));
                }
            return t;
        }
        static bool HasEdge(gTriangles t, double x1, double y1, double x2, double y2)
        {
            gPoint a = new gPoint(x1, y1), b = new gPoint(x2, y2);
            // A triangle holds the edge when exactly two of its corners match either end; a
            // non-degenerate triangle can't match one end twice, so two matches means both ends.
            return t.Cast<gTriangle>().Any(k => new[] { k.P1, k.P2, k.P3 }.Count(q => q.Distance2D(a) < 1e-9 || q.Distance2D(b) < 1e-9) == 2);
        }

        [Fact]
        public void RegionEmbedFlipsTheMeshSoTheBreaklineBecomesEdges()
        {
            Ui.WithMaster(master =>
            {
                var t = Grid();
                // The falling diagonal crosses the grid's diagonals: it is split at the grid corners and each piece flipped in.
                var result = GroundModelingNew.RegionEmbed2New(t, new gPoints { new gPoint(3, 0), new gPoint(0, 3) }, false, master);
                Assert.Equal(GroundModelingNew.FlipResult.All, result);
                Assert.True(HasEdge(t, 3, 0, 2, 1) && HasEdge(t, 2, 1, 1, 2) && HasEdge(t, 1, 2, 0, 3));
                // The middle cell's rising diagonal crossed the breakline, so the flip has removed
                // it.
                Assert.False(HasEdge(t, 1, 1, 2, 2));
                // A flip swaps the shared edge of two triangles, so the count stays 18 and the
                // area stays 9.
                Assert.Equal(18, t.Count);
                Assert.Equal(9, t.Cast<gTriangle>().Sum(k => k.Area2D()), 9);
                // Edges that are there already, and lines off the mesh, change nothing.
                Assert.Equal(GroundModelingNew.FlipResult.All, GroundModelingNew.RegionEmbed2New(t, new gPoints { new gPoint(0, 0), new gPoint(1, 0) }, false, master));
                // A line wholly off the mesh reports None and leaves the triangle count as it was.
                Assert.Equal(GroundModelingNew.FlipResult.None, GroundModelingNew.RegionEmbed2New(t, new gPoints { new gPoint(10, 10), new gPoint(11, 12) }, false, master));
                Assert.Equal(18, t.Count);
            });
        }
    }
}
