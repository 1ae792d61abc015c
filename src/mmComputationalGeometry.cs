using System;
using System.Collections.Generic;

namespace mm {
    internal static class mmGeometry {
        static public double RadiansToDegrees(double radians) {
            return radians * (180.0 / Math.PI);
        }

        static public double DegreesToRadians(double degrees) {
            return degrees * (Math.PI / 180.0);
        }

        static public double RadiansToGradians(double radians) {
            return radians * (200.0 / Math.PI);
        }

        static public double GradiansToRadians(double gradians) {
            return gradians * (Math.PI / 200.0);
        }

        /// <summary>
        /// A right angle is 90 degrees or 100 gradians, hence the factor 10/9.
        /// </summary>
        static public double DegreesToGradians(double degrees) {
            return degrees * 10.0 / 9.0;
        }

        static public double GradiansToDegrees(double gradians) {
            return gradians * 9.0 / 10.0;
        }

        static public double ReduceRadians(double angle) {
            return ReduceAngle(angle, 2 * Math.PI);
        }

        static public double ReduceDegrees(double angle) {
            return ReduceAngle(angle, 360.0);
        }

        static public double ReduceGradians(double angle) {
            return ReduceAngle(angle, 400.0);
        }

        /// <summary>
        /// Maps angle into [0, maxangle). Example with 360: -30 gives Ceiling(30/360) = 1 and 330,
        /// 725 gives Floor(725/360) = 2 and 5, and -360 gives exactly 0.
        /// </summary>
        static public double ReduceAngle(double angle, double maxangle) {
            if (angle < 0.0) {
                int Coeff = (int)(Math.Ceiling((-angle) / maxangle));
                return angle + Coeff * maxangle;
            } else if (angle >= maxangle) {
                int Coeff = (int)(Math.Floor(angle / maxangle));
                return angle - Coeff * maxangle;
            } else {
                return angle;
            }
        }

        /// <summary>
        /// Direction from p0 to p1 in XY, in radians within [0, 2π). Atan2 returns values in (-π,
        /// π], so a point straight below gives -π/2, reduced to 3π/2. Points that compare equal
        /// have no direction and give 0.
        /// </summary>
        static public double GetAngle(mmPoint3D p0, mmPoint3D p1) {
            if (p0.Equals(p1) == false) {
                return ReduceRadians(Math.Atan2(p1.Y - p0.Y, p1.X - p0.X));
            } else {
                return 0.0;
            }
        }

        static public double[,] TransposeMatrix(double[,] M) {
            int rows = M.GetLength(0);
            int cols = M.GetLength(1);
            double[,] tr = new double[cols, rows];
            for (int i = 0; i < rows; i++) {
                for (int j = 0; j < cols; j++) {
                    tr[j, i] = M[i, j];
                }
            }
            return tr;
        }

        static public double[,] MultiplyMatrix(double[,] A, double[,] B) {
            int rows_A = A.GetLength(0);
            int cols_A = A.GetLength(1);
            int rows_B = B.GetLength(0);
            int cols_B = B.GetLength(1);
            double elem;
            double[,] m = new double[rows_A, cols_B];
            // With mismatched sizes the result is a rows_A by cols_B matrix of zeros rather than
            // an exception.
            if (cols_A == rows_B) {
                for (int i = 0; i < rows_A; i++) {
                    for (int j = 0; j < cols_B; j++) {
                        elem = 0.0;
                        for (int k = 0; k < cols_A; k++) {
                            elem += A[i, k] * B[k, j];
                        }
                        m[i, j] = elem;
                    }
                }
            }
            return m;
        }

        /// <summary>
        /// Moves all points and polylines in place so the lowest X, Y and Z of their combined
        /// bounds land at 1. Example: Left 5000, Bottom -20 and ZMin 3 give offsets of -4999, 21
        /// and -2. The returned matrix is what End needs to move them back.
        /// </summary>
        static public mmMatrix Begin(mmPoint3D[] points, mmPolyline[] polylines) {
            mmBox mmbound = null;
            if (points != null && points.Length > 0) {
                mmbound = new mmBox(points[0], points[0]);
                foreach (mmPoint3D p in points) {
                    mmbound.AddPoint(p);
                }
            }
            if (polylines != null && polylines.Length > 0) {
                if (mmbound == null) {
                    mmbound = new mmBox(polylines[0].BoundingBox);
                }
                foreach (mmPolyline p in polylines) {
                    mmbound.AddBox(p.BoundingBox);
                }
            }
            mmMatrix er2w = mmMatrix.Identity();
            if (mmbound != null) {
                er2w[0, 3] = -mmbound.Left + 1.0;
                er2w[1, 3] = -mmbound.Bottom + 1.0;
                er2w[2, 3] = -mmbound.ZMin + 1.0;
            }
            if (points != null) {
                foreach (mmPoint3D p in points) {
                    p.TransformBy(er2w);
                }
            }
            if (polylines != null) {
                foreach (mmPolyline p in polylines) {
                    p.TransformBy(er2w);
                }
            }
            return er2w;
        }

        /// <summary>
        /// Undoes Begin's pure translation by negating its offsets in place, so the caller's matrix
        /// is changed. Calling End again with it would apply Begin's shift once more.
        /// </summary>
        static public void End(mmPoint3D[] points, mmPolyline[] polylines, mmMatrix matrix) {
            matrix[0, 3] = -matrix[0, 3];
            matrix[1, 3] = -matrix[1, 3];
            matrix[2, 3] = -matrix[2, 3];
            if (points != null) {
                foreach (mmPoint3D p in points) {
                    p.TransformBy(matrix);
                }
            }
            if (polylines != null) {
                foreach (mmPolyline p in polylines) {
                    p.TransformBy(matrix);
                }
            }
        }

        /// <summary>
        /// Returns an empty list when mmbound_w is null or the whole line is cut away; otherwise it
        /// holds one line.
        /// </summary>
        static public List<mmLine> mmTrimLine(mmMatrix v2wmatrix, mmMatrix w2vmatrix, mmLine mmbound_w, mmLine mmlinetotrim_w, mmPoint3D mmside_w) {
            List<mmLine> arrlines = new List<mmLine>();
            if (mmbound_w != null) {
                mmLine mmbound_v = new mmLine(mmbound_w);
                mmbound_v.TransformBy(w2vmatrix);
                mmLine mmlinetotrim_v = new mmLine(mmlinetotrim_w);
                mmlinetotrim_v.TransformBy(w2vmatrix);
                mmPoint3D mmside_v = new mmPoint3D(mmside_w);
                mmside_v.TransformBy(w2vmatrix);
                // Sign of the 2D cross product between the vector from the bound's start to the
                // point and the bound's direction. It is taken for both ends of the line and for
                // mmside_v. A zero product counts as 1, so a point exactly on the bound groups
                // with the positive side.
                sbyte sp = (mmlinetotrim_v.StartPoint.X - mmbound_v.StartPoint.X) * (mmbound_v.EndPoint.Y - mmbound_v.StartPoint.Y) - (mmlinetotrim_v.StartPoint.Y - mmbound_v.StartPoint.Y) * (mmbound_v.EndPoint.X - mmbound_v.StartPoint.X) < 0 ? (sbyte)-1 : (sbyte)1;
                sbyte ep = (mmlinetotrim_v.EndPoint.X - mmbound_v.StartPoint.X) * (mmbound_v.EndPoint.Y - mmbound_v.StartPoint.Y) - (mmlinetotrim_v.EndPoint.Y - mmbound_v.StartPoint.Y) * (mmbound_v.EndPoint.X - mmbound_v.StartPoint.X) < 0 ? (sbyte)-1 : (sbyte)1;
                sbyte mms = (mmside_v.X - mmbound_v.StartPoint.X) * (mmbound_v.EndPoint.Y - mmbound_v.StartPoint.Y) - (mmside_v.Y - mmbound_v.StartPoint.Y) * (mmbound_v.EndPoint.X - mmbound_v.StartPoint.X) < 0 ? (sbyte)-1 : (sbyte)1;
                mmLine res = new mmLine(mmlinetotrim_w);
                // With both ends on one side, the line is kept whole only when that side differs
                // from mmside_w's. So mmside_w marks the side that is cut away, and a line wholly
                // on that side gives an empty list.
                if (sp == ep) {
                    if (sp != mms) {
                        arrlines.Add(res);
                    }
                } else {
                    // The ends straddle the bound, and the end lying on mmside_w's side is
                    // replaced by the crossing point. If IntersectionLL2D finds no point, the
                    // result stays empty.
                    bool SPtrimmed = (ep == mms);
                    mmPoint2D p = mmGeometry.IntersectionLL2D(mmbound_v, mmlinetotrim_v);
                    if (p != null) {
                        mmPoint3D endpt = new mmPoint3D(p, 0.0);
                        double dx = mmlinetotrim_v.StartPoint.X - mmlinetotrim_v.EndPoint.X;
                        double dy = mmlinetotrim_v.StartPoint.Y - mmlinetotrim_v.EndPoint.Y;
                        double dz = mmlinetotrim_v.StartPoint.Z - mmlinetotrim_v.EndPoint.Z;
                        double dx1 = mmlinetotrim_v.StartPoint.X - endpt.X;
                        double dy1 = mmlinetotrim_v.StartPoint.Y - endpt.Y;
                        // The ends lie on different sides, so their XY positions differ and the
                        // divisor is not zero. k is the XY fraction from start to crossing, and Z
                        // is interpolated with it. Example: start Z 0, end Z 10, crossing halfway
                        // gives k = 0.5, dz = -10 and z0 = 5.
                        double k = Math.Sqrt((dx1 * dx1 + dy1 * dy1) / (dx * dx + dy * dy));
                        double z0 = (mmlinetotrim_v.StartPoint.Z) - ((k) * (dz));
                        endpt.Z = z0;
                        mmPoint3D pt3d = new mmPoint3D(endpt);
                        // The crossing is found in view space and converted with v2wmatrix. The
                        // untouched end of res comes straight from mmlinetotrim_w.
                        pt3d.TransformBy(v2wmatrix);
                        if (SPtrimmed) {
                            res.EndPoint = pt3d;
                        } else {
                            res.StartPoint = pt3d;
                        }
                        arrlines.Add(res);
                    }
                }
            }
            return arrlines;
        }

        /// <summary>
        /// returns null if the lines do not intersect
        /// </summary>
        /// <param name="line1">the first line</param>
        /// <param name="line2">the second line</param>
        static public mmPoint2D IntersectionLL2D(mmLine line1, mmLine line2, out bool infirstsegment, out bool insecondsegment) {
            return IntersectionLL2D(line1.StartPoint, line1.EndPoint, line2.StartPoint, line2.EndPoint, out infirstsegment, out insecondsegment);
        }

        static public mmPoint2D IntersectionLL2D(mmLine line1, mmLine line2) {
            return IntersectionLL2D(line1.StartPoint, line1.EndPoint, line2.StartPoint, line2.EndPoint);
        }

        static public mmPoint2D IntersectionLL2D(mmPoint2D p1, mmPoint2D p2, mmPoint2D p3, mmPoint2D p4) {
            mmPoint2D res = null;
            // Both inputs are treated as infinite lines, so the point may lie outside either
            // segment. Example: (0,0)-(2,0) and (1,-1)-(1,1) give denominator 4, ua = 2/4 = 0.5
            // and the point (1,0).
            double denominaotr = ((p4.Y - p3.Y) * (p2.X - p1.X) - (p4.X - p3.X) * (p2.Y - p1.Y));
            if (Math.Abs(denominaotr) > 1.0E-09) {
                double ua = (((p4.X - p3.X) * (p1.Y - p3.Y)) - ((p4.Y - p3.Y) * (p1.X - p3.X))) / denominaotr;
                double ix = p1.X + ua * (p2.X - p1.X);
                double iy = p1.Y + ua * (p2.Y - p1.Y);
                res = new mmPoint2D(ix, iy);
            }
            return res;
        }

        static public mmPoint2D IntersectionLL2D(mmPoint2D p1, mmPoint2D p2, mmPoint2D p3, mmPoint2D p4, out bool infirstsegment, out bool insecondsegment)
        {
            // Both flags stay false when no point is found.
            mmPoint2D intersection = IntersectionLL2D(p1, p2, p3, p4);
            infirstsegment = false;
            insecondsegment = false;
            if (intersection != null)
            {
                infirstsegment = PointInLineSegment2D(intersection, p1, p2);
                insecondsegment = PointInLineSegment2D(intersection, p3, p4);
            }
            return intersection;
        }

        static public bool PointInLineSegment2D(mmPoint2D pt, mmPoint2D p0, mmPoint2D p1)
        {
            // A bounding-box test only. It means on the segment only for points already known to
            // lie on the line, such as the intersection points passed in here.
            mmBox box = new mmBox(new mmPoint3D(Math.Min(p0.X, p1.X), Math.Min(p0.Y, p1.Y), 0.0),
                                  new mmPoint3D(Math.Max(p0.X, p1.X), Math.Max(p0.Y, p1.Y), 0.0));
            return box.PointInBox2D(pt);
        }

        static public int SideLP2D(mmLine line, mmPoint2D pt) {
            mmPoint3D p0 = line.StartPoint;
            mmPoint3D p1 = line.EndPoint;
            // Cross product of the line direction with the vector to pt: 1 to the left when Y
            // points up, -1 to the right, and 0 only for exact collinearity. Example: line
            // (0,0)-(1,0) with pt (0,1) gives 1.
            double res = ((p1.X - p0.X) * (pt.Y - p0.Y) - (p1.Y - p0.Y) * (pt.X - p0.X));
            if (res < 0.0) { return -1; }
            if (res > 0.0) { return 1; }
            return 0;
        }

        static private double Orient3D(mmPoint3D a, mmPoint3D b, mmPoint3D c, mmPoint3D d)
        {
            mmMatrix3 M = new mmMatrix3();
            M[0, 0] = a.X - d.X;
            M[0, 1] = a.Y - d.Y;
            M[0, 2] = a.Z - d.Z;
            M[1, 0] = b.X - d.X;
            M[1, 1] = b.Y - d.Y;
            M[1, 2] = b.Z - d.Z;
            M[2, 0] = c.X - d.X;
            M[2, 1] = c.Y - d.Y;
            M[2, 2] = c.Z - d.Z;
            // Six times the signed volume of tetrahedron a, b, c, d; zero when the four points are
            // coplanar.
            return M.Determinant();
        }

        /// <summary>
        /// Not to be used for intersections betwen line segments
        /// returns null if the lines are not coplanar within 1e-5 or are parallel
        /// </summary>
        /// <param name="p1">the first point of the first line</param>
        /// <param name="p2">the second point of the first line</param>
        /// <param name="p3">the first point of the second line</param>
        /// <param name="p4">the second point of the second line</param>
        static public mmPoint3D IntersectionLL3D(mmPoint3D p1, mmPoint3D p2, mmPoint3D p3, mmPoint3D p4)
        {
            mmPoint3D res = null;
            double d = Orient3D(p1, p2, p3, p4);
            // The coplanarity tolerance is absolute on the volume, so its effect depends on the
            // scale of the coordinates.
            if (Math.Abs(d) < 0.00001)
            {
                mmVector3D u = new mmVector3D(p2, p1);
                mmVector3D v = new mmVector3D(p4, p3);
                mmVector3D w = new mmVector3D(p4, p2);
                mmVector3D A = mmVector3D.Cross(u, v);
                // The squared length of u × v is zero for parallel lines, which give null. The
                // point may lie outside both segments.
                double denom = A.Length * A.Length;
                if (Math.Abs(denom) > 1.0E-09)
                {
                    mmVector3D B = mmVector3D.Cross(v, w);
                    double x = A.Dot(B);
                    res = p2 + (x / denom) * u;
                }
            }
            return res;
        }


        static public double PointZOnPlane(mmPoint3D pt, mmPoint3D a, mmPoint3D b, mmPoint3D c)
        {
            // Twice the signed XY area of a, b, c. Near zero the plane is vertical or the triangle
            // degenerate and has no single Z, so NaN is returned.
            double divisor = ((a.X - c.X) * (b.Y - c.Y)) - ((a.Y - c.Y) * (b.X - c.X));
            if (Math.Abs(divisor) < Math.Pow(10,-7))
            {
                return double.NaN;
            }

            mmMatrix3 M = new mmMatrix3();
            M[0, 0] = a.X - c.X; M[0, 1] = a.Y - c.Y; M[0, 2] = a.Z - c.Z;
            M[1, 0] = b.X - c.X; M[1, 1] = b.Y - c.Y; M[1, 2] = b.Z - c.Z;
            M[2, 0] = pt.X - c.X; M[2, 1] = pt.Y - c.Y; M[2, 2] = 0.0;

            double determinant = M.Determinant();
            // The determinant is linear in the missing Z entry with coefficient divisor, and
            // solving for a zero determinant gives this Z. Example: a (1,0,1), b (0,1,0), c
            // (0,0,0) lie on Z = X. For pt (2,3) the divisor is 1 and the determinant -2, so Z =
            // 2.
            double finalZ = c.Z - determinant / divisor;
            return finalZ;
        }

        static public bool PointOnTriangle2D(mmTriangle triangle, mmPoint3D point)
        {
            bool b1 = ((point.X - triangle.P2.X) * (triangle.P1.Y - triangle.P2.Y) -
                       (triangle.P1.X - triangle.P2.X) * (point.Y - triangle.P2.Y)) < 0.0;

            bool b2 = ((point.X - triangle.P3.X) * (triangle.P2.Y - triangle.P3.Y) -
                       (triangle.P2.X - triangle.P3.X) * (point.Y - triangle.P3.Y)) < 0.0;

            bool b3 = ((point.X - triangle.P1.X) * (triangle.P3.Y - triangle.P1.Y) -
                       (triangle.P3.X - triangle.P1.X) * (point.Y - triangle.P1.Y)) < 0.0;

            // True when all three edge tests agree, so either winding works. An exact edge value
            // counts as not negative, so a point on an edge is inside for one winding and outside
            // for the other.
            return ((b1 == b2) && (b2 == b3));
        }

        /// <summary>
        /// Makes the triangles clockwise in place, then builds three half-edges per triangle,
        /// linked in a next/prev cycle v1, v2, v3. A half-edge joins prevEdge.v to v, and each
        /// triangle gets its halfEdge set here. Later code walks the mesh only through these links.
        /// </summary>
        static public List<mmHalfEdge> TransformFromTriangleToHalfEdge(List<mmTriangleHE> triangles)
        {
            OrientTrianglesClockwise(triangles);
            List<mmHalfEdge> arrEdges = new List<mmHalfEdge>(triangles.Count * 3);

            for (int i = 0; i < triangles.Count; i++)
            {
                mmTriangleHE t = triangles[i];

                mmHalfEdge e1 = new mmHalfEdge(t.v1);
                mmHalfEdge e2 = new mmHalfEdge(t.v2);
                mmHalfEdge e3 = new mmHalfEdge(t.v3);

                e1.nextEdge = e2;
                e2.nextEdge = e3;
                e3.nextEdge = e1;
                e1.prevEdge = e3;
                e2.prevEdge = e1;
                e3.prevEdge = e2;

                e1.v.halfEdge = e2; // V1 now is owned by edge E2
                e2.v.halfEdge = e3; // V2 now is owned by edge E3
                e3.v.halfEdge = e1; // V3 now is owned by edge E1

                //assign each halfedge to the triangle it belongs to
                t.halfEdge = e1;
                e1.t = t;
                e2.t = t;
                e3.t = t;

                arrEdges.Add(e1);
                arrEdges.Add(e2);
                arrEdges.Add(e3);
            }

            // Each half-edge scans every other one for its reverse, so the cost grows with the
            // square of the half-edge count. Matching is by position, not by vertex object, so
            // separate vertex objects at the same spot still pair. A half-edge with no reverse is
            // given no opposite here, and the flipping code treats it as a border.
            for (int i = 0; i < arrEdges.Count; i++)
            {
                mmHalfEdge currentEdge = arrEdges[i];
                mmVertexHE edgeVertex0 = currentEdge.v;
                mmVertexHE edgeVertex1 = currentEdge.prevEdge.v;

                for (int j = 0; j < arrEdges.Count; j++)
                {
                    if (i != j)
                    {
                        mmHalfEdge otherEdge = arrEdges[j];

                        if (edgeVertex1.position.Equals(otherEdge.v.position) &&
                                  edgeVertex0.position.Equals(otherEdge.prevEdge.v.position))
                        {
                            //an opposite edge is found, one pair is discovered
                            currentEdge.oppositeEdge = otherEdge;
                            break;
                        }
                    }
                }
            }
            return arrEdges;
        }

        static public void OrientTrianglesClockwise(List<mmTriangleHE> triangles)
        {
            for (int i = 0; i < triangles.Count; i++)
            {
                mmTriangleHE triangle = triangles[i];
                if (triangle.IsOrientedClockwise() == false)
                {
                    triangle.ChangeOrientation();
                }
            }
        }


        /// <summary>
        /// Check if a point is insdie, outside, or in a circle
        /// return value > 0 then the point is inside the circle
        /// return value < 0 then point is outside the circle
        /// return value = 0 then point is exactily on the circle
        /// </summary>
        static public double IsPointInsideOutsideOrOnCircle(mmPoint2D c1, mmPoint2D c2, mmPoint2D c3, mmPoint2D pt)
        {
            //https://en.wikipedia.org/wiki/Delaunay_triangulation

            double x1x = c1.X - pt.X;
            double x2x = c2.X - pt.X;
            double x3x = c3.X - pt.X;
            double y1y = c1.Y - pt.Y;
            double y2y = c2.Y - pt.Y;
            double y3y = c3.Y - pt.Y;

            //         |x1-xt  y1-yt  (x1-xt)^2+(y1-yt)^2|
            //ar = det |x2-xt  y2-yt  (x2-xt)^2+(y2-yt)^2|
            //         |x3-xt  y3-yt  (x3-xt)^2+(y3-yt)^2|

            double sqrx1x = x1x * x1x;
            double sqry1y = y1y * y1y;
            double sqrx2x = x2x * x2x;
            double sqry2y = y2y * y2y;
            double sqrx3x = x3x * x3x;
            double sqry3y = y3y * y3y;

            // This is the usual in-circle determinant with each corner taken relative to pt, and
            // its sign follows the winding of c1, c2, c3. Example: c1 (1,0), c2 (0,1), c3 (-1,0)
            // counter-clockwise with pt (0,0) give 1 + 1 = 2, positive for a point inside. Listing
            // the same corners clockwise gives -2.
            double det = x1x * y2y * (sqrx3x + sqry3y) + y1y * (sqrx2x + sqry2y) * x3x + (sqrx1x + sqry1y) * x2x * y3y
                       - x3x * y2y * (sqrx1x + sqry1y) - y3y * (sqrx2x + sqry2y) * x1x - (sqrx3x + sqry3y) * x2x * y1y;

            //negative if it is in the right order, positive if needed a swap.
            return det;
        }

        /// <summary>
        /// We use this test to determin intersecting quadriletral.
        /// Remember this concept of oriented clockwise or not.
        /// One point is assumed oriented clockwise with the others and this one 
        /// will give you if the quadrilateral is convex or not.
        /// </summary>
        static public bool IsQuadrilateralConvex(mmPoint2D a, mmPoint2D b, mmPoint2D c, mmPoint2D d)
        {
            // Accepts exactly six of the sixteen patterns of the four orientation flags. Each
            // accepted pattern has a mirror among the others with every flag reversed. A zero
            // orientation counts as clockwise, so collinear triples fall into the clockwise
            // patterns.
            bool res = false;
            bool abc = mmPoint2D.PointsOrientedClockwise(a, b, c);
            bool abd = mmPoint2D.PointsOrientedClockwise(a, b, d);
            bool bcd = mmPoint2D.PointsOrientedClockwise(b, c, d);
            bool cad = mmPoint2D.PointsOrientedClockwise(c, a, d);
            if (abc && (abd == true) && (bcd == true) && (cad == false))
            {
                res = true;
            }
            else if (abc && abd == true && bcd == false && cad == true)
            {
                res = true;
            }
            else if (abc && abd == false && bcd == true && cad == true)
            {
                res = true;
            }
            else if (abc == false && abd == false && bcd == false && cad == true)
            {
                res = true;
            }
            else if (abc == false && abd == false && bcd == true && cad == false)
            {
                res = true;
            }
            else if (abc == false && abd == true && bcd == false && cad == false)
            {
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Triangulation is needed and is given at the input.
        /// </summary>
        /// <param name="sites"></param>
        /// <param name="triangles">the triangulation to improve</param>
        static public List<mmTriangleHE> TriangulateByFlippingEdges(List<mmPoint3D> sites, List<mmTriangleHE> triangles)
        {
            List<mmVertexHE> arrVertices = new List<mmVertexHE>();

            //We need half edges to loop through the triangulation
            List<mmHalfEdge> arrHalfEdges = TransformFromTriangleToHalfEdge(triangles);

            int loopCount = 0;
            int loopCount2 = 0;

            //Continue to loop through all the edges until we don't find any edges to flip anymore
            bool anyEdgeFlipped;
            do
            {
                loopCount++;
                // Hard cap on passes. When it is reached, the triangles are returned as they
                // stand, and some edges may still pass the flip test.
                if (loopCount > 100000)
                {
                    break;
                }

                anyEdgeFlipped = false;
                for (int e = 0; e < arrHalfEdges.Count; e++)
                {
                    //Half edge
                    mmHalfEdge currentEdge = arrHalfEdges[e];

                    if (currentEdge.oppositeEdge == null)
                    {
                        continue;
                    }

                    //mmVertexHE refers to the start of halfEdge
                    mmVertexHE a_V = currentEdge.v;
                    mmVertexHE b_V = currentEdge.nextEdge.v; 
                    mmVertexHE d_V = currentEdge.prevEdge.v;
                    mmVertexHE c_V = currentEdge.oppositeEdge.nextEdge.v;

                    mmPoint2D pa = a_V.position;
                    mmPoint2D pb = b_V.position;
                    mmPoint2D pd = d_V.position;
                    mmPoint2D pc = c_V.position;

                    // a_V and d_V are the ends of the shared edge, b_V is the third corner of this
                    // triangle and c_V is the corner across the edge. The test places c_V against
                    // the circle through a, b and d.
                    double insideRes = IsPointInsideOutsideOrOnCircle(pa, pb, pd, pc);

                    // A flip needs a negative circle test and a convex quadrilateral. The flipped
                    // configuration b, d, c tested against a_V must not also come out negative.
                    bool isConvex = IsQuadrilateralConvex(pa, pb, pd, pc);

                    //The values must decrease when flipped to ensure edge flip termination
                    //https://core.ac.uk/download/pdf/96725283.pdf
                    if (insideRes < 0.0 && isConvex && !(IsPointInsideOutsideOrOnCircle(pb, pd, pc, pa) < 0.0))
                    {
                        loopCount2++;
                        anyEdgeFlipped = true;
                        FlipEdge(currentEdge);
                    }
                }

                //Do this until there are no edges left to flip
            } while (anyEdgeFlipped);

            // The same list comes back; FlipEdge has rewritten the vertices of its triangles in
            // place.
            return triangles;
        }


        /// <summary>
        /// Flips the edge shared by the two triangles adjacent to the given half edge.
        /// </summary>
        /// <param name="one"></param>
        static private void FlipEdge(mmHalfEdge one)
        {
            // one.oppositeEdge must be set, since both triangles are rebuilt around it. The two
            // half-edges and both triangles are reused, not replaced, so lists that already hold
            // them stay in step. After the flip the shared edge joins vb and vc instead of vbTemp
            // and va.
            mmHalfEdge _oneEdge = one;

            mmHalfEdge a = _oneEdge.nextEdge;
            mmHalfEdge b = _oneEdge.prevEdge;

            mmHalfEdge others = _oneEdge.oppositeEdge;
            mmHalfEdge c = _oneEdge.oppositeEdge.nextEdge;
            mmHalfEdge d = _oneEdge.oppositeEdge.prevEdge;

            mmVertexHE va = _oneEdge.v;
            mmVertexHE vb = _oneEdge.nextEdge.v;
            mmVertexHE vbTemp = _oneEdge.prevEdge.v;
            mmVertexHE vc = _oneEdge.oppositeEdge.nextEdge.v;

            //Edges after the flip
            _oneEdge.nextEdge = b;
            _oneEdge.prevEdge = c;
            others.nextEdge = d;
            others.prevEdge = a;
            b.nextEdge = c;
            b.prevEdge = _oneEdge;
            c.nextEdge = _oneEdge;
            c.prevEdge = b;
            d.nextEdge = a;
            d.prevEdge = others;
            a.nextEdge = others;
            a.prevEdge = d;

            // va and vbTemp stop being ends of the shared edge, so their halfEdge is moved to an
            // edge that still leaves them. After the flip a runs from va to vb and c from vbTemp
            // to vc. This keeps the rule from TransformFromTriangleToHalfEdge that a vertex's
            // halfEdge is an edge whose prevEdge.v is that vertex.
            va.halfEdge = a;
            vbTemp.halfEdge = c;
            // The outer edges a, b, c and d still join the same pairs of vertices afterwards, so
            // their oppositeEdge links need no change. _oneEdge and others still pair with each
            // other, now running between vb and vc in opposite directions.
            _oneEdge.v = vb;
            others.v = vc;
            b.v = vbTemp;
            c.v = vc;
            d.v = va;
            a.v = vb;

            //update triangles
            mmTriangleHE tTemp = _oneEdge.t;
            mmTriangleHE tOthers = others.t;

            _oneEdge.t = tTemp;
            b.t = tTemp;
            c.t = tTemp;

            a.t = tOthers;
            others.t = tOthers;
            d.t = tOthers;

            tTemp.v1 = vb;
            tTemp.v2 = vbTemp;
            tTemp.v3 = vc;

            tOthers.v1 = vb;
            tOthers.v2 = vc;
            tOthers.v3 = va;

            tTemp.halfEdge = b;
            tOthers.halfEdge = others;
        }

        static public List<mmTriangleHE> GenerateTriangulation(List<mmPoint3D> points, List<mmPoint3D> constraints)
        {
            // The constraint points are appended to the caller's points list, which grows on every
            // call.
            points.AddRange(constraints);
            List<mmTriangleHE> triangulation = TriangulateByFlippingEdges(points, null);
            
            List<mmTriangleHE> res = AddConstraints(triangulation, constraints);


            return res;
        }

        static public List<mmTriangleHE> AddConstraints(List<mmTriangleHE> triangulation, List<mmPoint3D> constraints)
        {
            //Loop through the constraints, that are a set of points forming lines
            for (int i = 0; i < constraints.Count - 1; i++)
            {
                //Get the points that forms the line
                mmPoint3D v_i = constraints[i];
                // constraints is an open chain: the loop stops before the last point, so i + 1
                // never wraps and the last point is not joined back to the first. Empty or
                // single-point lists add nothing.
                mmPoint3D v_j = constraints[ClampListIndex(i + 1, constraints.Count)];

                //Edge is already in the triangulation
                if (IsEdgePartOfTriangulation(triangulation, v_i, v_j))
                {
                    continue;
                }
                else
                {
                    //Find the triangles that creates these constraint edges
                    List<mmHalfEdge> intersectingEdges = FindIntersectingEdges(triangulation, v_i, v_j);

                    //Revmove all the triangles the constraintline passes
                    //We now have matching constraint points but an incorrect triangulation
                    List<mmHalfEdge> newEdges = RemoveIntersectingEdges(v_i, v_j, intersectingEdges);

                    //Quickly restore the triangulation to make sure it follows the Delaunay condition
                    RestoreDelaunayTriangulation(v_i, v_j, newEdges);
                }
            }
            return triangulation;
        }

        //Make sure the index is within the list range
        static public int ClampListIndex(int index, int listSize)
        {
            // Also wraps negative indexes: -1 with size 5 gives ((-1 % 5) + 5) % 5 = 4, and 7
            // gives 2. A size of zero throws DivideByZeroException.
            index = ((index % listSize) + listSize) % listSize;
            return index;
        }

        /// <summary>
        /// Works the list as a queue. An edge whose triangles do not form a convex quadrilateral
        /// goes to the back, to be retried after other flips have changed the mesh. Stops after
        /// 10000 turns even if crossing edges remain.
        /// </summary>
        static private List<mmHalfEdge> RemoveIntersectingEdges(mmPoint3D v_i, mmPoint3D v_j, List<mmHalfEdge> intersectingEdges)
        {
            List<mmHalfEdge> newEdges = new List<mmHalfEdge>();

            int whileInt = 0;

            //Remove all of the triangles that are daughter to the constraint line
            while (intersectingEdges.Count > 0)
            {
                whileInt++;
                if (whileInt > 10000)
                {
                    break;
                }

                //We remove the edge, i.e. merging the two triangles and forming a convex quadrilateral
                mmHalfEdge e = intersectingEdges[0];
                intersectingEdges.RemoveAt(0);

                // d and c are the ends of the edge, p1 is the third corner of its triangle and p2
                // is the corner across it.
                mmPoint3D d = e.v.position; // d is intersectingEdges[0] start
                mmPoint3D c = e.prevEdge.v.position; // c is intersectingEdges[0] end
                mmPoint3D p1 = e.nextEdge.v.position;
                mmPoint3D p2 = e.oppositeEdge.nextEdge.v.position;

                bool isQuadrConv = IsQuadrilateralConvex(d.To2D(), c.To2D(), p1.To2D(), p2.To2D());

                //If the quadrilateral is not convex the edge cannot be flipped now, try it again later
                if (isQuadrConv == false)
                {
                    intersectingEdges.Add(e);
                    continue;
                }

                FlipEdge(e);

                //Get the edge that was just created
                mmPoint3D v_iNew = e.v.position;
                // After FlipEdge, e joins the two corners that were opposite the old edge.
                mmPoint3D v_jNew = e.prevEdge.v.position;

                bool isIntersect = IsEdgeCrossingEdge(v_i, v_j, v_iNew, v_jNew);

                //If we still got a constraint intersecting edge then save this
                //since we will need to loop intersecting this edge
                if (isIntersect)
                {
                    intersectingEdges.Add(e);
                }
                else
                {
                    //If not then we just save this edge since we already fixed the constraint edges     
                    newEdges.Add(e);
                }
            }
            return newEdges;
        }

        /// <summary>
        /// Repeats passes over newEdges until a pass flips nothing, capped at 100000 passes. The
        /// constraint edge itself, in either direction, is never flipped.
        /// </summary>
        static private void RestoreDelaunayTriangulation(mmPoint3D v_i, mmPoint3D v_j, List<mmHalfEdge> newEdges)
        {
            int loopCount = 0;
            int loopCount1 = 0;

            bool anyEdgeFlipped;
            do
            {
                loopCount++;
                if (loopCount > 100000)
                {
                    break;
                }

                anyEdgeFlipped = false;
                
                for (int i = 0; i < newEdges.Count; i++)
                {
                    //Half edge
                    mmHalfEdge edge = newEdges[i];

                    //mmVertexHE refers to the start of halfEdge
                    mmVertexHE p1_V = edge.v;
                    mmVertexHE p2_V = edge.prevEdge.v;

                    //If the edge is the constraint itself we don't need to process it
                    if (p1_V.position.Equals(v_i) && p2_V.position.Equals(v_j)) 
                    {
                        continue;
                    }
                    if (p2_V.position.Equals(v_i) && p1_V.position.Equals(v_j)) 
                    {
                        continue;
                    }

                    //Get the other two i.e. the opposite vertices of this edge
                    mmVertexHE opponentEdge = edge.nextEdge.v;
                    mmVertexHE opposite_V = edge.oppositeEdge.nextEdge.v;

                    double insideRes = IsPointInsideOutsideOrOnCircle(p1_V.position.To2D(), p2_V.position.To2D(),
                                                                      opponentEdge.position.To2D(), opposite_V.position.To2D());

                    bool isConvex = IsQuadrilateralConvex(p1_V.position.To2D(), p2_V.position.To2D(),
                                                          opponentEdge.position.To2D(), opposite_V.position.To2D());

                    if (insideRes < 0.0 && isConvex)
                    {
                        // A flip is taken only when this swapped test gives a value greater than
                        // insideRes; equal values leave the edge alone.
                        double otherInsideRes = IsPointInsideOutsideOrOnCircle(opposite_V.position.To2D(), p2_V.position.To2D(),
                                                                               opponentEdge.position.To2D(),  p1_V.position.To2D());

                        //The values must decrease when flipped to ensure edge flip termination
                        //https://core.ac.uk/download/pdf/96725283.pdf
                        if (!(otherInsideRes <= insideRes))
                        {
                            anyEdgeFlipped = true;
                            //Flip the edge
                            FlipEdge(edge);
                            loopCount1++;
                        }
                    }
                }

                //Do until no more edges are flipped
            } while (anyEdgeFlipped);
        }

        static private bool IsAnEdgeAConstraint(mmPoint3D p1, mmPoint3D p2, List<mmPoint3D> constraints)
        {
            for (int i = 0; i < constraints.Count; i++)
            {
                mmPoint3D a = constraints[i];
                mmPoint3D b = constraints[ClampListIndex(i + 1, constraints.Count)];

                if (p1.Equals(a) && p2.Equals(b)) 
                {
                    return true;
                }

                if (p2.Equals(a) && p1.Equals(b))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the half-edges that the segment p1-p2 crosses, in order from p1 to p2. First it
        /// turns around p1 until it reaches the triangle whose far edge crosses the segment. Then
        /// it steps across crossing edges until a triangle has p2 as a corner.
        /// </summary>
        static private List<mmHalfEdge> FindIntersectingEdges(List<mmTriangleHE> triangulation, mmPoint3D p1, mmPoint3D p2)
        {
            List<mmHalfEdge> intersectingEdges = new List<mmHalfEdge>();

            //Find the initial triangle from which we find all the intersecting triangles, this initial triangle should contain p1
            mmTriangleHE initialTriangle = null;
            for (int i = 0; i < triangulation.Count; i++)
            {
                mmHalfEdge e1 = triangulation[i].halfEdge;
                mmHalfEdge e2 = e1.nextEdge;
                mmHalfEdge e3 = e2.nextEdge;

                //If we find the initial triangle then exit for loop
                if (e1.v.position.Equals(p1) || e2.v.position.Equals(p1) || e3.v.position.Equals(p1))
                {
                    initialTriangle = triangulation[i];
                    break;
                }
            }

            //Walk around p1 until we find the triangle whose opposite edge crosses the constraint
            int loopCount = 0;

            mmHalfEdge prevEdge = null;
            mmTriangleHE triangle = initialTriangle;

            bool tryNextDir = false;
            while (true)
            {
                loopCount++;
                if (loopCount > 10000)
                {
                    break;
                }                

                //Edges in the triangle
                mmHalfEdge E0 = triangle.halfEdge;
                mmHalfEdge E1 = E0.nextEdge;
                mmHalfEdge E2 = E1.nextEdge;

                //Find the edge that is not connected to p1
                mmHalfEdge intersectingEdge = null;

                // Edges touching p1 share an end point with the segment and never count as
                // crossing, so only the edge away from p1 is tested.
                if (E0.v.position.Equals(p1) == false && E0.prevEdge.v.position.Equals(p1) == false)
                {
                    intersectingEdge = E0;
                }
                else if (E1.v.position.Equals(p1) == false && E1.prevEdge.v.position.Equals(p1) == false)
                {
                    intersectingEdge = E1;
                }
                else
                {
                    intersectingEdge = E2;
                }

                //Check if this edge crosses the constraint
                //TransformFromTriangleToHalfEdge must be performed before calling this function.
                bool isIntersecting = IsEdgeCrossingEdge(intersectingEdge.v.position, intersectingEdge.prevEdge.v.position,
                                                         p1, p2);

                //If this is true we are done walking
                if (isIntersecting)
                {
                    break;
                }

                //If not then we need to find the edge to walk along to the next triangle
                List<mmHalfEdge> potentialEdgesToWalkAlong = new List<mmHalfEdge>();

                if (E0 != intersectingEdge)
                {
                    potentialEdgesToWalkAlong.Add(E0);
                }

                if (E1 != intersectingEdge)
                {
                    potentialEdgesToWalkAlong.Add(E1);
                }

                if (E2 != intersectingEdge)
                {
                    potentialEdgesToWalkAlong.Add(E2);
                }

                //On our first step we haven't set the first half edge yet
                if (prevEdge == null)
                {
                    // Both remaining candidates touch p1. After the turn has hit a border,
                    // tryNextDir forces the second one, so the turn goes the other way.
                    prevEdge = potentialEdgesToWalkAlong[0];

                    //Need to check that we don't hit a border
                    if (prevEdge.oppositeEdge == null || tryNextDir == true)
                    {
                        prevEdge = potentialEdgesToWalkAlong[1];
                    }

                    triangle = prevEdge.oppositeEdge.t;
                }
                else
                {
                    //Need to go in the right way
                    if (potentialEdgesToWalkAlong[0].oppositeEdge != prevEdge)
                    {
                        // Skips the edge that leads back to the triangle just left, so the turn
                        // keeps one direction.
                        prevEdge = potentialEdgesToWalkAlong[0];
                    }
                    else
                    {
                        prevEdge = potentialEdgesToWalkAlong[1];
                    }

                    //This mean that we have hit a border
                    if (prevEdge.oppositeEdge == null)
                    {
                        // A border ends the turn in this direction, so it restarts from the first
                        // triangle going the other way.
                        tryNextDir = true;
                        triangle = initialTriangle;
                        prevEdge = null;
                    }
                    else
                    {
                        triangle = prevEdge.oppositeEdge.t;
                    }
                }
            }

            int loopCount1 = 0;

            //Walk towards p2 for finding the rest of the crossed triangles
            prevEdge = null;
            while (true)
            {
                loopCount1++;
                if (loopCount1 > 10000)
                {
                    break;
                }

                //Edges in the triangle
                mmHalfEdge E0 = triangle.halfEdge;
                mmHalfEdge E1 = E0.nextEdge;
                mmHalfEdge E2 = E1.nextEdge;

                //We have reached the triangle that contains p2
                if (E0.v.position.Equals(p2) || E1.v.position.Equals(p2) || E2.v.position.Equals(p2))
                {
                    break;
                }

                //Find the edge that intersects the constraint for this specific triangle.
                else if (E0.oppositeEdge != prevEdge && IsEdgeCrossingEdge(E0.v.position, E0.prevEdge.v.position, p1, p2))
                {
                    // Excluding the edge just crossed keeps the walk from going back. If neither
                    // E0 nor E1 qualifies, E2 is taken without a test.
                    prevEdge = E0;
                }
                else if (E1.oppositeEdge != prevEdge && IsEdgeCrossingEdge(E1.v.position, E1.prevEdge.v.position, p1, p2))
                {
                    prevEdge = E1;
                }
                //This is the edge that must intersect
                else
                {
                    prevEdge = E2;
                }

                //Move to the triangle on the other side of the edge which intersects the constraint.
                triangle =   prevEdge.oppositeEdge.t;
                // The recorded half-edge belongs to the triangle being left; its opposite belongs
                // to the next triangle.
                intersectingEdges.Add(prevEdge); //save this, which edge to remove
            }

            return intersectingEdges;
        }

        /// <summary>
        /// Optimized to only tesing if the edge intersects the second line        
        /// </summary>
        static private void TryAddEdgeToIntersectingEdges(mmHalfEdge e, mmPoint3D p1, mmPoint3D p2, List<mmHalfEdge> intersectingEdges)
        {
            mmPoint3D s1 = e.v.position;
            mmPoint3D s2 = e.prevEdge.v.position;

            bool isIntersecting = IsEdgeCrossingEdge(s1, s2, p1, p2);
            if (isIntersecting)
            {
                for (int i = 0; i < intersectingEdges.Count; i++)
                {
                    if (intersectingEdges[i] == e || intersectingEdges[i].oppositeEdge == e)
                    {
                        return;
                    }
                }
                intersectingEdges.Add(e);
            }
        }

        //Edges sharing an end point are not considered crossing
        static private bool IsEdgeCrossingEdge(mmPoint3D e1_p1, mmPoint3D e1_p2, mmPoint3D e2_p1, mmPoint3D e2_p2)
        {
            if (e1_p1.Equals(e2_p1) ||
                e1_p1.Equals(e2_p2) ||
                e1_p2.Equals(e2_p1) ||
                e1_p2.Equals(e2_p2)) 
            {
                return false;
            }

            // Z is dropped and only the interiors count. Touching at an end or collinear overlap
            // gives false, the latter because the divisor is zero.
            if (AreLinesIntersecting(e1_p1.To2D(), e1_p2.To2D(), e2_p1.To2D(), e2_p2.To2D(), false) == false) 
            {
                return false;
            }
           
            return true;
        }

        static private bool IsEdgePartOfTriangulation(List<mmTriangleHE> triangulation, mmPoint3D p1, mmPoint3D p2)
        {
            // Checks each side of every triangle in both directions by position, as a linear scan.
            for (int i = 0; i < triangulation.Count; i++)
            {
                mmPoint3D p1_t = triangulation[i].v1.position;
                mmPoint3D p2_t = triangulation[i].v2.position;
                mmPoint3D p3_t = triangulation[i].v3.position;

                if (p1_t.Equals(p1) && p2_t.Equals(p2)) 
                {
                    return true;
                }
                if (p1_t.Equals(p2) && p2_t.Equals(p1))
                {
                    return true;
                }
                if (p2_t.Equals(p1) && p3_t.Equals(p2))
                {
                    return true;
                }
                if (p2_t.Equals(p2) && p3_t.Equals(p1))
                {
                    return true;
                }
                if (p3_t.Equals(p1) && p1_t.Equals(p2))
                {
                    return true;
                }
                if (p3_t.Equals(p2) && p1_t.Equals(p1))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks if two line segments intersect.
        /// </summary>
        /// <param name="shouldIncludeEndPoints">If {true}, a segment is considered to include its endpoints. If {false}, not.</param>
        /// <returns>{true} if lines intersect, {false} if not.</returns>
        static public bool AreLinesIntersecting(mmPoint2D l1_p1, mmPoint2D l1_p2, mmPoint2D l2_p1, mmPoint2D l2_p2, bool shouldIncludeEndPoints) 
        {
            bool isIntersecting = false;

            //Parallel lines give a zero divisor and never intersect
            double equationDivisor = (l2_p2.Y - l2_p1.Y) * (l1_p2.X - l1_p1.X) - (l2_p2.X - l2_p1.X) * (l1_p2.Y - l1_p1.Y);
            // Exact zero test, so nearly parallel lines still get a divisor and a result.
            if (equationDivisor != 0.0f)
            {
                //Parameters of the intersection point along each segment
                double t = ((l2_p2.X - l2_p1.X) * (l1_p1.Y - l2_p1.Y) - (l2_p2.Y - l2_p1.Y) * (l1_p1.X - l2_p1.X)) / equationDivisor;
                double n = ((l1_p2.X - l1_p1.X) * (l1_p1.Y - l2_p1.Y) - (l1_p2.Y - l1_p1.Y) * (l1_p1.X - l2_p1.X)) / equationDivisor;

                // t runs along the first segment and n along the second, 0 at the first point and
                // 1 at the second. Example: (0,0)-(2,0) with (1,-1)-(1,1) gives divisor 4 and t =
                // n = 0.5, a crossing either way. With endpoints excluded, a touch at t = 0 is
                // rejected.
                if (shouldIncludeEndPoints)
                {
                    if (t >= 0.0 && t <= 1.0 && n >= 0.0 && n <= 1.0)
                    {
                        isIntersecting = true;
                    }
                }
                else if(t > 0.0f && t < 1.0f && n > 0.0f && n < 1.0f)
                {
                    isIntersecting = true;
                }
            }

            return isIntersecting;
        }




    }





    public class mmPoint2D {
        #region Constructor

        public mmPoint2D() {
            this.X = 0.0;
            this.Y = 0.0;
        }

        public mmPoint2D(double x, double y) {
            this.X = x;
            this.Y = y;
        }

        public mmPoint2D(mmPoint2D pt) {
            this.X = pt.X;
            this.Y = pt.Y;
        }
        #endregion


        public double X { get; set; }
        public double Y { get; set; }

        /// <summary>
        /// Each axis is compared within an absolute eps, so a can equal b and b equal c while a
        /// does not equal c. This overload does not replace object.Equals or GetHashCode, so hashed
        /// collections still compare by reference.
        /// </summary>
        public bool Equals(mmPoint2D other, double eps = 1e-10) {
            return (Math.Abs(X-other.X)<eps) && (Math.Abs(Y - other.Y) < eps);
        }


        static public double Distance(mmPoint2D p0, mmPoint2D p1) {
            return Math.Sqrt(((p1.X - p0.X) * (p1.X - p0.X) + (p1.Y - p0.Y) * (p1.Y - p0.Y)));
        }

        static public double DistanceSquared(mmPoint2D p0, mmPoint2D p1) {
            return (p1.X - p0.X) * (p1.X - p0.X) + (p1.Y - p0.Y) * (p1.Y - p0.Y);
        }

        //Returns true if the points are oriented clockwise
        static public bool PointsOrientedClockwise(mmPoint2D p1, mmPoint2D p2, mmPoint2D p3)
        {
            //https://www.geeksforgeeks.org/orientation-3-ordered-points/
            bool clockWise = true;
            // Twice the signed area of p1, p2, p3, positive for counter-clockwise with Y up. Zero,
            // from collinear or repeated points, is reported as clockwise. Example: (0,0), (1,0),
            // (0,1) give 1, so the result is false.
            double res = p1.X * p2.Y + p3.X * p1.Y + p2.X * p3.Y - p1.X * p3.Y - p3.X * p2.Y - p2.X * p1.Y;
            if (res > 0.0)
            {
                clockWise = false;
            }

            return clockWise;
        }





    }
}
