/*
 * Converts between VectorDraw geometry types and the program's own mm types, and uses those
 * conversions to sample curves and rework triangulations. vdGetCurveSamplePoints samples curves
 * type by type in the same way as Geometry.GetCurveSamplePoints, but arcs and circles go through
 * mmArc and mmCircle3D, which are built with a plane taken from the entity's ECS matrix, and
 * ellipses are accepted too. The To/From pairs rebuild points, vectors, lines and triangles from
 * their coordinates, and ToMmPlane turns an ECS matrix into a reference point and three axes.
 * vdtaitetesti chains the triangulation pair around mmGeometry: convert in, flip edges, add each
 * breakline, convert back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VectorDraw.Geometry;
using VectorDraw.Professional;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;

namespace mm
{
    /// <summary>
    /// vdGeometry
    /// </summary>
    static class vdGeometry
    {
        /// <summary>
        /// Palauttaa käyrien rajaville pisteille joitain pisteitä. 
        /// </summary>
        public static gPoints vdGetCurveSamplePoints(vdCurve curve)
        {
            gPoints pts = new gPoints();
            int circleSegments = Constants.SAMPLECIRCLESEGMENTS;

            object mmApuObject = null;
            if (curve is vdLine)
            {
                mmApuObject = ToMmLine(curve as vdLine);
            }
            if (curve is vdLine)
            {
                vdLine line = curve as vdLine;
                pts.Add(line.StartPoint);
                pts.Add(line.EndPoint);
            }
            else if (curve is vdPolyline)
            {
                vdPolyline pline = curve as vdPolyline;
                int vcount = pline.VertexList.Count;
                for (int i = 0; i < vcount; i++)
                {
                    VectorDraw.Geometry.Vertex v = pline.VertexList[i];
                    // An open polyline's last vertex has no following vertex, so only its point is
                    // kept; on a closed polyline it pairs with vertex 0.
                    if (i >= vcount - 1 && pline.Flag != VectorDraw.Professional.Constants.VdConstPlineFlag.PlFlagCLOSE)
                        pts.Add(v.VertexPoint);
                    else
                    {
                        double b = v.Bulge;
                        if (b == 0)
                            pts.Add(v.VertexPoint);
                        else
                        {
                            // Pyöristetty kaari
                            gPoint center; double radius, startAngle, endAngle;
                            // The modulo wraps the last vertex of a closed polyline to the first.
                            // If Bulge2Arc fails, the plain vertex point is used.
                            if (VectorDraw.Geometry.Globals.Bulge2Arc(v, pline.VertexList[(i + 1) % vcount], out center, out radius, out startAngle, out endAngle))
                            {
                                vdArc arc = new vdArc();
                                arc.Center = center; arc.Radius = radius;
                                arc.StartAngle = startAngle; arc.EndAngle = endAngle;
                                // Example: a half arc gives floor(40 × 0.5) = 20 sample points,
                                // and anything that floors below 2 is raised to 2.
                                int num = Math.Max(2, (int)Math.Floor(((double)circleSegments) * arc.Length() / (arc.Radius * 2 * Math.PI)));
                                gPoints pts2 = arc.GetSamplePoints(num);
                                arc.ECSMatrix.Transform(pts2);
                                pts.AddRange(pts2);
                            }
                            else
                                pts.Add(v.VertexPoint);
                        }
                    }
                }
                if (pts.Count>1)
                    pts.RemoveEqualPoints();
                // The first vertex is appended after duplicate removal, so a closed polyline's
                // list ends at its start point.
                if (pline.Flag == VectorDraw.Professional.Constants.VdConstPlineFlag.PlFlagCLOSE)
                    pts.Add(pline.VertexList[0].VertexPoint);
            }
            else if (curve is vdRect)
            {
                vdRect rect = curve as vdRect;
                pts = rect.GetSamplePoints(0);
                rect.ECSMatrix.Transform(pts);
            }
            else if (curve is vdArc)
            {
                vdArc arc = curve as vdArc;
                // This uses the same count scaling as the polyline arcs. mmArc receives the ECS
                // plane, so no ECSMatrix.Transform follows here, unlike the rect and ellipse
                // branches.
                int numPointsForArc = Math.Max(2, (int)Math.Floor(((double)circleSegments) * arc.Length() / (arc.Radius * 2 * Math.PI)));
                // Tehdään käyttäen mmArc luokkaa
                mmArc mmarc = ToMmArc(arc);
                List<mmPoint3D> mmpts = mmarc.GetSamplePoints(numPointsForArc);
                pts = FromMmPoint3DList(mmpts);
            }
            else if (curve is vdCircle)
            {
                vdCircle circle = curve as vdCircle;
                // The circle is sampled with the full segment count through mmCircle3D, which
                // carries the plane derived from the ECS matrix.
                mmCircle3D mmCircle3d = ToMmCircle3D(circle);
                List<mmPoint3D> mmpts  = mmCircle3d.GetSamplePoints(circleSegments);
                pts = vdGeometry.FromMmPoint3DList(mmpts);
            }

			else if (curve is vdEllipse)
            {
                vdEllipse ellipse = curve as vdEllipse;
                // Ellipses use the library sampler with 40 segments, and the points are then
                // mapped through the ellipse's ECS matrix.
                pts = ellipse.GetSamplePoints(circleSegments);
                ellipse.ECSMatrix.Transform(pts);
            }
            // Curve types with no matching branch return the empty list created at the start.
            return pts;
        }
        public static mmPoint3D ToMmPoint3D(gPoint pt)
        {
            return (new mmPoint3D(pt.x, pt.y, pt.z));
        }
        public static gPoint FromMmPoint3D(mmPoint3D pt)
        {
            return (new gPoint(pt.X, pt.Y, pt.Z));
        }
        public static mmVector3D ToMmVector3D(Vector v)
        {
            return (new mmVector3D(v.x, v.y, v.z));
        }
        public static Vector FromMmVector3D(mmVector3D v)
        {
            Vector vdvector = new Vector(v.X, v.Y, v.Z);
            return vdvector;
        }
        public static mmLine ToMmLine(vdLine line)
        {
            return (new mmLine(ToMmPoint3D(line.StartPoint), ToMmPoint3D(line.EndPoint)));
        }
        public static vdLine FromMmLine(mmLine line)
        {
            return (new vdLine(FromMmPoint3D(line.StartPoint), FromMmPoint3D(line.EndPoint)));
        }
        public static mmCircle3D ToMmCircle3D(vdCircle circle)
        {
            // The center is copied unchanged, and orientation comes only from the plane built out
            // of the ECS matrix.
            mmCircle3D mmCircle3d = new mmCircle3D(ToMmPoint3D(circle.Center), circle.Radius, ToMmPlane(circle.ECSMatrix));
            return mmCircle3d;
        }
        public static mmArc ToMmArc(vdArc arc)
        {
            mmPoint3D mmCenterPoint = ToMmPoint3D(arc.Center);
            mmPlane mmplane = ToMmPlane(arc.ECSMatrix);

            // Start and end angles are passed as stored on the vdArc, with no conversion.
            return (new mmArc(mmCenterPoint, arc.Radius, arc.StartAngle, arc.EndAngle, mmplane));
        }
        public static List<mmPoint3D> ToMmPoint3DList(gPoints points)
        {
            // Capacity is preset to the input count, and point order is preserved.
            List<mmPoint3D> list = new List<mmPoint3D>(points.Count);
            foreach (gPoint pt in points)
            {
                list.Add(ToMmPoint3D(pt));
            }
            return list;
        }
        public static gPoints FromMmPoint3DList(List<mmPoint3D> points)
        {
            gPoints vdpoints = new gPoints(points.Count);
            foreach (mmPoint3D pt in points)
            {
                vdpoints.Add(FromMmPoint3D(pt));
            }
            return vdpoints;
        }
        public static mmPlane ToMmPlane(Matrix ecsmatrix)
        {
            //Pointti
            gPoint vdrefpoint = new gPoint();
            // The plane's reference point is the image of the origin under the ECS matrix.
            ecsmatrix.TransformRefPt(ref vdrefpoint);
            mmPoint3D drefpoint = ToMmPoint3D(vdrefpoint);

            //Suunnat
            Vector vdxaxis = new Vector(1, 0, 0);
            Vector vdyaxis = new Vector(0, 1, 0);
            Vector vdzaxis = new Vector(0, 0, 1);

            // The three unit axes are passed through the matrix so that the plane's axes follow
            // the entity's orientation.
            ecsmatrix.TransformVector(vdxaxis, true);
            ecsmatrix.TransformVector(vdyaxis, true);
            ecsmatrix.TransformVector(vdzaxis, true);

            mmVector3D dxaxis = ToMmVector3D(vdxaxis);
            mmVector3D dyaxis = ToMmVector3D(vdyaxis);
            mmVector3D dzaxis = ToMmVector3D(vdzaxis);

            return new mmPlane(drefpoint, dxaxis, dyaxis, dzaxis);
        }
        /// <summary>
        /// Returns null when the argument is not a gTriangles or holds no triangles.
        /// </summary>
        public static mmTriangulationHE ToMmTriangulation(object triangles)
        {
            // Muuttaa VectorDraw.Geometry.gTriangles -> mmTriangulationHE
            if (triangles is gTriangles)
            {
                gTriangles vdtriangulation = triangles as gTriangles;
                mmTriangulationHE dtriangulation = new mmTriangulationHE();
                List<mmTriangleHE> dtriangles = new List<mmTriangleHE>();
                foreach (gTriangle vdtriangle in vdtriangulation)
                {
                    // Each triangle gets three fresh vertex objects. Linking neighbours is left to
                    // TransformFromTriangleToHalfEdge, which builds the half-edges from the
                    // finished triangle list.
                    dtriangles.Add(new mmTriangleHE(new mmVertexHE(ToMmPoint3D(vdtriangle.P1)), new mmVertexHE(ToMmPoint3D(vdtriangle.P2)), new mmVertexHE(ToMmPoint3D(vdtriangle.P3))));
                }
                if (dtriangles.Count > 0)
                {
                    dtriangulation.Triangles = dtriangles;
                    List<mmHalfEdge> halfedges = mmGeometry.TransformFromTriangleToHalfEdge(dtriangles);
                    dtriangulation.HalfEdges = halfedges;
                    return dtriangulation;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns object: a gTriangles when there is at least one triangle, otherwise null, so
        /// callers cast and check.
        /// </summary>
        public static object FromMmTriangulation(mmTriangulationHE triangulation)
        {
            gTriangles vdtriangles = new gTriangles();
            foreach (mmTriangleHE dtriangle in triangulation.Triangles)
            {
                vdtriangles.Add(new gTriangle(FromMmPoint3D(dtriangle.v1.position), FromMmPoint3D(dtriangle.v2.position), FromMmPoint3D(dtriangle.v3.position)));
            }
            if (vdtriangles.Count > 0)
                return vdtriangles;
            else
                return null;
        }

        /// <summary>
        /// The triangles are first retriangulated by edge flipping without constraints, and only
        /// then are the break lines in taitteet added.
        /// </summary>
        public static gTriangles vdtaitetesti(gTriangles triangles, gPoints[] taitteet)
        {
            mmTriangulationHE triangulation = vdGeometry.ToMmTriangulation(triangles);
            // Trianguloidaan ensin ilman rajoitejanoja
            List<mmTriangleHE> mmtriangles = mmGeometry.TriangulateByFlippingEdges(null, triangulation.Triangles);
            // Lisätään sitten rajoitejanat
            foreach (gPoints breaklinepoints in taitteet)
            {
                // Break lines are applied in array order, and each AddConstraints call works on
                // the triangles returned by the previous call.
                List<mmPoint3D> mmpoints = ToMmPoint3DList(breaklinepoints);
                // Lisätään taite triangulaatioon
                mmtriangles = mmGeometry.AddConstraints(mmtriangles, mmpoints);
            }
            // Muunnetaan takaisin VectorDraw.Geometry.gTriangles
            return (gTriangles)FromMmTriangulation(new mmTriangulationHE(mmtriangles));
        }
    }
}
