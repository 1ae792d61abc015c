/*
 * Defines plain data types for triangles and curves. These are a half-edge mesh made of edges,
 * vertices and triangles that refer to each other, a simple three-point triangle, and 3D circles
 * and arcs that can be sampled into point lists. Constructors set only the fields they take; every
 * other half-edge link stays null until it is set from outside, and the mesh container only holds
 * three lists. Circles and arcs are placed by a plane whose XAxis gives angle zero and whose ZAxis
 * is the axis of rotation for sampling.
 */
using System;
using System.Collections.Generic;

namespace mm
{
    //=======================================================================
    //===================================================
    public class mmHalfEdge
    {
        /// <summary>
        /// Only the vertex is set here; the triangle, opposite, next and previous links start null.
        /// </summary>
        public mmHalfEdge(mmVertexHE v) { this.v = v; }

        public mmVertexHE v { get; set; }
        public mmTriangleHE t { get; set; }
        public mmHalfEdge oppositeEdge { get; set; }
        public mmHalfEdge nextEdge { get; set; }
        public mmHalfEdge prevEdge { get; set; }
    }

    public class mmVertexHE
    {
        public mmVertexHE(mmPoint3D position) { this.position = position; }

        public mmHalfEdge halfEdge { get; set; }
        public mmPoint3D position { get; set; }
        public mmTriangleHE triangle { get; set; }
        public mmVertexHE prevVertex { get; set; }
        public mmVertexHE nextVertex { get; set; }
    }

    public class mmTriangleHE
    {
        /// <summary>
        /// The two constructors fill different fields. This one sets v1 to v3 and leaves halfEdge
        /// null; the other sets only halfEdge.
        /// </summary>
        public mmTriangleHE(mmVertexHE v1, mmVertexHE v2, mmVertexHE v3)
        {
            this.v1 = v1;
            this.v2 = v2;
            this.v3 = v3;
        }

        public mmTriangleHE(mmHalfEdge halfEdge)
        {
            this.halfEdge = halfEdge;
        }

        public mmHalfEdge halfEdge { get; set; }
        public mmVertexHE v1 { get; set; }
        public mmVertexHE v2 { get; set; }
        public mmVertexHE v3 { get; set; }

        public bool IsOrientedClockwise()
        {
            // Tests the winding of the 2D projections of v1, v2 and v3, so it needs the fields set
            // by the vertex constructor.
            return mmPoint2D.PointsOrientedClockwise(v1.position.To2D(), v2.position.To2D(), v3.position.To2D());
        }

        /// <summary>
        /// Swapping two vertices reverses the winding. halfEdge is left as it was.
        /// </summary>
        public void ChangeOrientation()
        {
            mmVertexHE temp = v1;
            v1 = v2;
            v2 = temp;
        }
    }

    public class mmTriangulationHE
    {
        public mmTriangulationHE()
        {
            Vertices = new List<mmVertexHE>();
            Triangles = new List<mmTriangleHE>();
            HalfEdges = new List<mmHalfEdge>();
        }

        /// <summary>
        /// Copies the triangle list; the vertex and half-edge lists start empty.
        /// </summary>
        public mmTriangulationHE(List<mmTriangleHE> triangles)
        {
            Vertices = new List<mmVertexHE>();
            Triangles = new List<mmTriangleHE>(triangles);
            HalfEdges = new List<mmHalfEdge>();
        }

        public List<mmVertexHE> Vertices { get; set; }
        public List<mmTriangleHE> Triangles { get; set; }
        public List<mmHalfEdge> HalfEdges { get; set; }
    }

    //=======================================================================
    public class mmTriangle
    {
        /// <summary>
        /// Stores the given point objects by reference, without copying them.
        /// </summary>
        public mmTriangle(mmPoint3D p1, mmPoint3D p2, mmPoint3D p3)
        {
            this.P1 = p1;
            this.P2 = p2;
            this.P3 = p3;
        }

        public mmPoint3D P1 { get; set; }
        public mmPoint3D P2 { get; set; }
        public mmPoint3D P3 { get; set; }
    }

    //=======================================================================
    public class mmCircle3D
    {
        public mmCircle3D()
        {
            this.Center = new mmPoint3D();
            this.Radius = 0.0;
            this.Plane = new mmPlane();
        }

        /// <summary>
        /// New point and plane objects are built from the arguments, so later changes to the
        /// caller's objects do not reach this circle.
        /// </summary>
        public mmCircle3D(mmPoint3D center, double radius, mmPlane plane)
        {
            this.Center = new mmPoint3D(center);
            this.Radius = radius;
            this.Plane = new mmPlane(plane);
        }

        public mmCircle3D(mmCircle3D circle)
        {
            this.Center = new mmPoint3D(circle.Center);
            this.Radius = circle.Radius;
            this.Plane = new mmPlane(circle.Plane);
        }

        public mmPoint3D Center { get; set; }
        public double Radius { get; set; }
        public mmPlane Plane { get; set; }

        public List<mmPoint3D> GetSamplePoints(int segments)
        {
            List<mmPoint3D> featurepoints = new List<mmPoint3D>();

            mmVector3D startvector = Plane.XAxis;
            startvector.Normalize();
            startvector *= Radius;

            // Returns segments evenly spaced points at distance Radius, starting along the plane's
            // X axis and rotating about ZAxis, then repeats the first point so the list closes.
            // For example, segments 4 gives angles 0, π/2, π, 3π/2 and 0 again: five points.
            double angleincrement = (2.0 * Math.PI) / (double)segments;

            for (int i = 0; i < segments; i++)
            {
                mmPoint3D featurepoint = Center + mmVector3D.GetRotatedVector(startvector, Plane.ZAxis, i * angleincrement);
                featurepoints.Add(featurepoint);
            }
            mmPoint3D p0 = Center + mmVector3D.GetRotatedVector(startvector, Plane.ZAxis, 0);
            featurepoints.Add(p0);
            return featurepoints;
        }

        public void TransformBy(mmMatrix m)
        {
            this.Center.TransformBy(m);
            this.Plane.TransformBy(m);
            // The radius is scaled by m[0,0] only when m[0,0] equals m[1,1]; otherwise it stays
            // unchanged.
            if (m[0, 0] == m[1, 1]) this.Radius *= m[0, 0];
        }
    }

    //=======================================================================
    public class mmArc
    {
        public mmArc(mmPoint3D center, double radius, double startangle, double endangle, mmPlane plane)
        {
            this.Center = new mmPoint3D(center);
            this.Radius = radius;
            this.StartAngle = startangle;
            this.EndAngle = endangle;
            this.Plane = new mmPlane(plane);
        }

        public mmPoint3D Center { get; set; }
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
        public mmPlane Plane { get; set; }

        /// <summary>
        /// The sweep from StartAngle to EndAngle is reduced by mmGeometry.ReduceRadians. Length
        /// multiplies that sweep by Radius.
        /// </summary>
        public double Angle { get { return mmGeometry.ReduceRadians(EndAngle - StartAngle); } }
        public double Length { get { return Angle * Radius; } }

        public List<mmPoint3D> GetSamplePoints(int segments)
        {
            List<mmPoint3D> featurepoints = new List<mmPoint3D>();

            mmVector3D startvector = Plane.XAxis;
            // Sampling starts from the X axis rotated by StartAngle about ZAxis.
            startvector = mmVector3D.GetRotatedVector(startvector, Plane.ZAxis, StartAngle);
            startvector.Normalize();
            startvector *= Radius;

            double totalangle = Angle;
            double angleincrement = totalangle / segments;

            // Produces segments + 1 points with both ends included. For example, start 0, end π/2
            // and segments 2 give angles 0, π/4 and π/2.
            for (int i = 0; i <= segments; i++)
            {
                mmPoint3D featurepoint = Center + mmVector3D.GetRotatedVector(startvector, Plane.ZAxis, i * angleincrement);
                featurepoints.Add(featurepoint);
            }
            return featurepoints;
        }
    }
    //=======================================================================
}
