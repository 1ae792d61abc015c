/*
 * Turns a VectorDraw curve into a list of world-space points along it. Lines give their two ends,
 * and polylines give their vertices plus sampled points for each bulged segment. Rectangles, arcs
 * and circles give their library sample points mapped through each entity's ECS matrix. Arc
 * density scales with how much of a full circle the arc covers, based on the segment count in
 * Constants. Any other curve type, or a null curve, fails every type test and yields the empty
 * list created at the start.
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
    static class Geometry
    {
        public static gPoints GetCurveSamplePoints(vdCurve curve)
        {
            gPoints pts = new gPoints();
            int circleSegments = Constants.SAMPLECIRCLESEGMENTS;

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
                    // On an open polyline the last vertex has no following vertex, so any bulge it
                    // has is ignored and only its point is kept. On a closed polyline the last
                    // vertex is followed by the first one.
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
                            gPoint center;
                            double radius, startAngle, endAngle;
                            // The bulge arc runs from this vertex to the next one; the modulo lets
                            // the last vertex of a closed polyline pair with vertex 0. If
                            // Bulge2Arc reports failure, only the vertex point is kept.
                            if (VectorDraw.Geometry.Globals.Bulge2Arc(v, pline.VertexList[(i + 1) % vcount], out center, out radius, out startAngle, out endAngle))
                            {
                                vdArc arc = new vdArc();
                                arc.Center = center;
                                arc.Radius = radius;
                                arc.StartAngle = startAngle;
                                arc.EndAngle = endAngle;
                                // The segment count is scaled by the arc's share of its full
                                // circumference: a quarter arc gives floor(40 × 0.25) = 10. A very
                                // short arc that floors to 0 or 1 is raised to 2.
                                int num = Math.Max(2, (int)Math.Floor((double)(circleSegments) * arc.Length() / (arc.Radius * 2 * Math.PI)));
                                gPoints pts2 = arc.GetSamplePoints(num);
                                arc.ECSMatrix.Transform(pts2);
                                pts.AddRange(pts2);
                            }
                            else
                                pts.Add(v.VertexPoint);
                        }
                    }
                }
                // Arc samples and the vertex points around them can coincide, so repeated points
                // are removed once the list holds at least two.
                if (pts.Count > 1)
                    pts.RemoveEqualPoints();
                // The closing copy of the first vertex is added after duplicate removal, so a
                // closed polyline's list ends where it began.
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
                int num = Math.Max(2, (int)Math.Floor((double)(circleSegments) * arc.Length() / (arc.Radius * 2 * Math.PI)));
                pts = arc.GetSamplePoints(num);
                arc.ECSMatrix.Transform(pts);
            }
            else if (curve is vdCircle)
            {
                vdCircle circle = curve as vdCircle;
                // A full circle uses the segment count directly, without the length scaling
                // applied to arcs.
                pts = circle.GetSamplePoints(circleSegments);
                circle.ECSMatrix.Transform(pts);
            }
            return pts;
        }
    }
}
