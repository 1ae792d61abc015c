/*
 * Represents an ordered chain of 3D fit points and performs editing and planar geometry on it:
 * joining two chains at a shared end, taking index ranges, flattening to z = 0, intersecting with
 * a line segment, trimming at or extending to a boundary polyline, offsetting and transforming.
 * Beside the points it keeps a parallel UneditedPoints list with one entry per point, which the
 * Edit methods change together with FitPoints so the two lists stay aligned. TrimBy and ExtendTo
 * flatten the boundary with To2D, then build their results from GetSubPoly, the Edit methods and
 * JoinPolylines. A null result means no polyline could be formed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace mm
{
    //===================================================
    public class mmPolyline
    {
        public mmPolyline()
        {
            this.FitPoints = new List<mmPoint3D>();
            this.UneditedPoints = new List<int>();
        }

        /// <summary>
        /// Copies both lists, so later list edits on either polyline leave the other alone. The
        /// mmPoint3D objects themselves are shared by reference, so moving a point in place moves
        /// it in the copy as well.
        /// </summary>
        public mmPolyline(mmPolyline pline)
        {
            this.FitPoints = new List<mmPoint3D>(pline.FitPoints);
            this.UneditedPoints = new List<int>(pline.UneditedPoints);
        }

        /// <summary>
        /// Unlike the copy constructor, this one rebuilds UneditedPoints so that each point maps to
        /// its own index.
        /// </summary>
        public mmPolyline(List<mmPoint3D> fitpoints)
        {
            this.FitPoints = new List<mmPoint3D>(fitpoints);
            UneditedPointsReset();
        }

        public List<mmPoint3D> FitPoints { get; set; }
        public List<int> UneditedPoints { get; set; }

        /// <summary>
        /// Counts segments between consecutive points. It is -1 for an empty list, so loops bounded
        /// by Segments then run zero times.
        /// </summary>
        public int Segments { get { return FitPoints.Count - 1; } }
        /// <summary>
        /// The polyline counts as closed when its first and last points are equal within 1e-10. An
        /// empty polyline is open. A single point equals itself, so a one-point polyline counts as
        /// closed.
        /// </summary>
        public bool Closed { get { int Count = FitPoints.Count; return (Count == 0 ? false : FitPoints[0].Equals(FitPoints[Count - 1], 1e-10)); } }

        public double Length
        {
            get
            {
                double len = 0.0;
                for (int i = 0; i < Segments; i++)
                {
                    len += mmPoint3D.Distance(FitPoints[i], FitPoints[i + 1]);
                }
                return len;
            }
        }

        /// <summary>
        /// Sums the squared segment lengths; this is not the square of Length. Two unit segments
        /// give 2 here, while Length squared is 4. The sum is zero only when every segment has zero
        /// length, and TrimBy uses it as its degeneracy test.
        /// </summary>
        public double LengthSquared
        {
            get
            {
                double lensq = 0.0;
                for (int i = 0; i < Segments; i++)
                {
                    lensq += mmPoint3D.DistanceSquared(FitPoints[i], FitPoints[i + 1]);
                }
                return lensq;
            }
        }

        /// <summary>
        /// Grows a new box by each fit point. An empty polyline leaves the box in its default
        /// state.
        /// </summary>
        public mmBox BoundingBox { get { mmBox box = new mmBox(); foreach (mmPoint3D pt in FitPoints) box.AddPoint(pt); return box; } }

        /// <summary>
        /// Maps each point to its own index, marking it unedited. The last point of a closed
        /// polyline maps to 0 because it duplicates the first, so four closed points give 0, 1, 2,
        /// 0.
        /// </summary>
        public void UneditedPointsReset()
        {
            int count = FitPoints.Count;
            this.UneditedPoints = new List<int>(count);

            for (int i = 0; i < count; i++) this.UneditedPoints.Add(i);
            if (Closed) this.UneditedPoints[count - 1] = 0;
        }

        /// <summary>
        /// New or replaced points are marked -1 in UneditedPoints. The entry is changed in step
        /// with FitPoints, so both lists keep the same length and order.
        /// </summary>
        public void EditAdd(mmPoint3D pt)
        {
            this.FitPoints.Add(pt);
            this.UneditedPoints.Add(-1);
        }

        public void EditInsert(int index, mmPoint3D pt)
        {
            this.FitPoints.Insert(index, pt);
            this.UneditedPoints.Insert(index, -1);
        }

        public void EditRemoveAt(int index)
        {
            this.FitPoints.RemoveAt(index);
            this.UneditedPoints.RemoveAt(index);
        }

        public void EditReplace(int index, mmPoint3D pt)
        {
            this.FitPoints[index] = pt;
            this.UneditedPoints[index] = -1;
        }

        /// <summary>
        /// Reverses both lists together, so each point keeps its UneditedPoints entry.
        /// </summary>
        public void EditReverse()
        {
            FitPoints.Reverse();
            UneditedPoints.Reverse();
        }

        //-------------------------------------------------
        public static mmPolyline JoinPolylines(mmPolyline pline0, mmPolyline pline1)
        {
            // Both inputs must be non-null and open; otherwise the result is null.
            mmPolyline joinedpline = null;
            if (pline0 != null && !pline0.Closed && pline1 != null && !pline1.Closed)
            {
                mmPoint3D pline0start = pline0.FitPoints[0];
                mmPoint3D pline0end = pline0.FitPoints[pline0.Segments];
                mmPoint3D pline1start = pline1.FitPoints[0];
                mmPoint3D pline1end = pline1.FitPoints[pline1.Segments];

                // Reversals act on these copies, so the caller's polylines keep their order.
                mmPolyline pline0copy = new mmPolyline(pline0);
                mmPolyline pline1copy = new mmPolyline(pline1);

                bool jointogether = true;
                // Tries four end matches in this order. End of pline0 to start of pline1 needs no
                // change. End to end reverses pline1. Start to start reverses pline0. Start to end
                // reverses both. Each case leaves pline0's last point equal to pline1's first; for
                // example, A-B with C-B reverses the second to B-C.
                if (!pline0end.Equals(pline1start, 1e-10))
                {
                    if (pline0end.Equals(pline1end, 1e-10)) pline1copy.EditReverse();
                    else if (pline0start.Equals(pline1start, 1e-10)) pline0copy.EditReverse();
                    else if (pline0start.Equals(pline1end, 1e-10)) { pline0copy.EditReverse(); pline1copy.EditReverse(); }
                    else jointogether = false;
                }

                if (jointogether)
                {
                    joinedpline = new mmPolyline(pline0copy);

                    // The second chain's first point duplicates the first chain's last point, so
                    // it is dropped from both of its lists before they are appended. A-B plus B-C
                    // gives A-B-C. A one-point second chain adds nothing.
                    if (pline1copy.Segments > 0)
                    {
                        pline1copy.FitPoints.RemoveAt(0);
                        joinedpline.FitPoints.AddRange(pline1copy.FitPoints);
                        pline1copy.UneditedPoints.RemoveAt(0);
                        joinedpline.UneditedPoints.AddRange(pline1copy.UneditedPoints);
                    }
                }
            }
            return joinedpline;
        }

        public mmPolyline GetSubPoly(int startindex, int endindex)
        {
            mmPolyline subpline = null;
            // Indices are inclusive. Negative, reversed or too-large indices return null.
            if (0 <= startindex && startindex <= endindex && endindex < FitPoints.Count)
            {
                subpline = new mmPolyline(this);
                // The tail is removed first so that the head removal's indices still refer to the
                // same points. The counts here read this polyline's list, which the copy's
                // removals leave unchanged. Example: with five points, (1, 3) removes index 4 and
                // then index 0, leaving original points 1 to 3.
                if (endindex < FitPoints.Count - 1)
                {
                    subpline.FitPoints.RemoveRange(endindex + 1, FitPoints.Count - endindex - 1);
                    subpline.UneditedPoints.RemoveRange(endindex + 1, FitPoints.Count - endindex - 1);
                }
                if (startindex > 0)
                {
                    subpline.FitPoints.RemoveRange(0, startindex);
                    subpline.UneditedPoints.RemoveRange(0, startindex);
                }
            }
            return subpline;
        }

        //-------------------------------------------------
        public mmPolyline To2D()
        {
            mmPolyline pline2d = new mmPolyline();
            // Reads FitPoints[0] unconditionally, so at least one point is needed.
            mmPoint2D p0 = FitPoints[0].To2D();
            pline2d.FitPoints.Add(new mmPoint3D(p0, 0));
            for (int i = 1; i <= Segments; i++)
            {
                mmPoint2D nextp = FitPoints[i].To2D();
                // Each point is projected to 2D at z = 0. A point equal to the previous one within
                // 1e-10 is skipped, so the result has no zero-length segments.
                if (!nextp.Equals(p0, 1e-10)) pline2d.FitPoints.Add(new mmPoint3D(nextp, 0));
                p0 = nextp;
            }

            // Fewer than two surviving points return null.
            if (pline2d.Segments <= 0) return null;
            return pline2d;
        }

        public List<Tuple<mmPoint2D, mmLine>> IntersectionsWithLineSegment2D(mmLine linesegment, bool extendthis)
        {
            List<Tuple<mmPoint2D, mmLine>> intersections = new List<Tuple<mmPoint2D, mmLine>>();

            for (int i = 0; i < Segments; i++)
            {
                mmLine segment = new mmLine(FitPoints[i], FitPoints[i + 1]);

                bool iincc, cclincc;
                mmPoint2D iPt = mmGeometry.IntersectionLL2D(segment, linesegment, out iincc, out cclincc);
                if (iPt != null && cclincc)
                {
                    // A hit is kept only when cclincc is true. When extendthis is false, iincc
                    // must also be true. Each hit is paired with this polyline's segment so that
                    // callers can test sides against it.
                    if (extendthis || (!extendthis && iincc)) intersections.Add(new Tuple<mmPoint2D, mmLine>(iPt, segment));
                }
            }

            // No hits returns null rather than an empty list; ClosestIntersectionOnSegmentSameSide
            // checks for that null.
            if (intersections.Count <= 0) return null;
            return intersections;
        }

        /// <summary>
        /// Removes the stretch of this polyline around pt that lies between the nearest boundary
        /// crossings on either side of it. The part before the removed stretch goes to startpline
        /// and the part after it goes to endpline. Either output is null when no crossing is found
        /// on that side or when its piece has no length. If the two pieces share an end, as when a
        /// closed polyline is cut, they are joined into startpline and endpline is null.
        /// </summary>
        public void TrimBy(mmPolyline bound, mmPoint2D pt, bool extendboundsegments, out mmPolyline startpline, out mmPolyline endpline)
        {
            startpline = null;
            endpline = null;

            // The boundary is flattened first; a degenerate boundary leaves both outputs null.
            mmPolyline b2d = bound.To2D();
            if (b2d != null)
            {
                //Find the closest segment index to the given point
                int ClosestIndex = 0;
                // Distances are measured in 2D. A segment replaces the current best only when it
                // is strictly closer, so ties keep the earlier segment.
                double ClosestDistanceSq = mmPoint2D.DistanceSquared(FitPoints[0], pt);

                for (int i = 0; i < Segments; i++)
                {
                    mmLine segment = new mmLine(FitPoints[i], FitPoints[i + 1]);
                    bool pclosesttostart, penclosesttoend;
                    mmPoint2D ptOnSegment = segment.ClosestSegmentPoint2D(pt, out pclosesttostart, out penclosesttoend);
                    if (ptOnSegment == null)
                    {
                        // When no point is returned, the segment end named by pclosesttostart is
                        // used instead.
                        ptOnSegment = pclosesttostart ? FitPoints[i] : FitPoints[i + 1];
                    }

                    double distsq = mmPoint2D.DistanceSquared(ptOnSegment, pt);
                    if (distsq < ClosestDistanceSq)
                    {
                        ClosestIndex = i;
                        ClosestDistanceSq = distsq;
                    }
                }

                //Intersect this polyline with the bounds polyline
                mmPoint2D startPt = null, endPt = null;
                int startindex = -1, endindex = -1;

                //Go backwards from closest segment and find the first point of intersection
                for (int i = ClosestIndex; i >= 0; i--)
                {
                    mmLine segment = new mmLine(FitPoints[i], FitPoints[i + 1]);
                    List<Tuple<mmPoint2D, mmLine>> PLintersections = b2d.IntersectionsWithLineSegment2D(segment, extendboundsegments);
                    mmPoint2D closestPt = ClosestIntersectionOnSegmentSameSide(PLintersections, segment, segment.EndPoint, pt);
                    if (closestPt != null)
                    {
                        startPt = closestPt;
                        startindex = i;
                        break;
                    }
                }

                //Go forwards from closest segment and find the first point of intersection
                for (int i = ClosestIndex; i < Segments; i++)
                {
                    // Walking forward mirrors the backward loop, using each segment's start point
                    // as the reference.
                    mmLine segment = new mmLine(FitPoints[i], FitPoints[i + 1]);
                    List<Tuple<mmPoint2D, mmLine>> PLintersections = b2d.IntersectionsWithLineSegment2D(segment, extendboundsegments);
                    mmPoint2D closestPt = ClosestIntersectionOnSegmentSameSide(PLintersections, segment, segment.StartPoint, pt);
                    if (closestPt != null)
                    {
                        endPt = closestPt;
                        endindex = i;
                        break;
                    }
                }

                //Create start polyline from 0 to startindex + startPt
                if (startPt != null)
                {
                    // Keeps points 0 to startindex and appends the crossing. Its z comes from
                    // PointZOnLine on the cut segment, so the piece stays 3D.
                    startpline = GetSubPoly(0, startindex);
                    mmLine startlinesegment = new mmLine(FitPoints[startindex], FitPoints[startindex + 1]);
                    double z = startlinesegment.PointZOnLine(startPt);
                    startpline.EditAdd(new mmPoint3D(startPt, z));
                    // A piece whose squared length is below 1e-14 is treated as empty.
                    if (startpline.LengthSquared < 0.00000000000001) startpline = null;
                }

                //Create end polyline from endPt + endindex to endindex
                if (endPt != null)
                {
                    // Keeps points endindex to the last point, since Segments is the last index,
                    // and moves the first of them onto the crossing.
                    endpline = GetSubPoly(endindex, this.Segments);
                    mmLine endlinesegment = new mmLine(FitPoints[endindex], FitPoints[endindex + 1]);
                    double z = endlinesegment.PointZOnLine(endPt);
                    endpline.EditReplace(0, new mmPoint3D(endPt, z));
                    if (endpline.LengthSquared < 0.00000000000001) endpline = null;
                }

                // JoinPolylines returns null for a null or closed piece, or when no ends match. In
                // that case the two pieces stay separate.
                mmPolyline joinedPL = JoinPolylines(startpline, endpline);
                if (joinedPL != null)
                {
                    startpline = joinedPL;
                    endpline = null;
                }
            }
        }

        /// <summary>
        /// Among the hits, picks the one nearest segmentpt whose boundary segment has segmentpt and
        /// sidept on the same side. A candidate's squared distance must be above 1e-10 and below
        /// the segment's own squared length, so a hit at segmentpt itself is skipped. Returns null
        /// for a null list or when no candidate qualifies.
        /// </summary>
        static mmPoint2D ClosestIntersectionOnSegmentSameSide(List<Tuple<mmPoint2D, mmLine>> intersections, mmLine segment, mmPoint2D segmentpt, mmPoint2D sidept)
        {
            mmPoint2D intersectionpt = null;
            if (intersections != null)
            {
                mmPoint2D closestPt = null;
                double minDistSq = segment.LengthSquared;

                foreach (Tuple<mmPoint2D, mmLine> PLintersection in intersections)
                {
                    mmPoint2D pt = PLintersection.Item1;
                    mmLine PLSegment = PLintersection.Item2;

                    int pSide = mmGeometry.SideLP2D(PLSegment, sidept);
                    int ptSide = mmGeometry.SideLP2D(PLSegment, segmentpt);

                    if (ptSide == pSide)
                    {
                        double distSq = mmPoint2D.DistanceSquared(pt, segmentpt);
                        if (distSq > 0.0000000001 && distSq < minDistSq)
                        {
                            minDistSq = distSq;
                            closestPt = pt;
                        }
                    }
                }
                if (closestPt != null) intersectionpt = closestPt;
            }
            return intersectionpt;
        }

        /// <summary>
        /// Moves the end of an open polyline that is nearer pt onto the nearest boundary crossing
        /// of its end segment, extended. Returns a new polyline, or null when the polyline is
        /// closed, the boundary is degenerate or no crossing is found.
        /// </summary>
        public mmPolyline ExtendTo(mmPolyline bound, mmPoint2D pt, bool extendboundsegmnents)
        {
            mmPolyline extendedPL = null;

            if (Closed) return extendedPL;

            mmPolyline b2d = bound.To2D();
            if (b2d != null)
            {
                //Determine whether we need to extend one of the two ends
                bool extendstart = mmPoint2D.DistanceSquared(FitPoints[0], pt) < mmPoint2D.DistanceSquared(FitPoints[Segments], pt);
                mmLine lastsegment = extendstart ? new mmLine(FitPoints[1], FitPoints[0]) : new mmLine(FitPoints[this.Segments - 1], FitPoints[this.Segments]);

                //Extend the last segment of the polyline to intersect this polyline
                mmPoint3D intersectionPoint = null;
                for (int i = 0; i < b2d.Segments; i++)
                {
                    mmLine boundsegment = new mmLine(b2d.FitPoints[i], b2d.FitPoints[i + 1]);

                    bool iincc;
                    bool cclincc;
                    mmPoint3D iPt = lastsegment.Extend(boundsegment, lastsegment.EndPoint, extendboundsegmnents, out iincc, out cclincc);
                    // Crossings that coincide with the current end are ignored. Among the rest,
                    // the one with the least 2D distance to the end wins.
                    if (cclincc && iPt != null && !iPt.Equals(lastsegment.EndPoint, 1e-10))
                    {
                        if (intersectionPoint == null) intersectionPoint = iPt;
                        else
                        {
                            //Get closest intersection
                            if (mmPoint2D.DistanceSquared(iPt, lastsegment.EndPoint) < mmPoint2D.DistanceSquared(intersectionPoint, lastsegment.EndPoint))
                                intersectionPoint = iPt;
                        }
                    }
                }

                if (intersectionPoint != null)
                {
                    extendedPL = new mmPolyline(this);
                    // The reset marks all points unedited; EditReplace then marks the moved end
                    // -1.
                    extendedPL.UneditedPointsReset();
                    int index = extendstart ? 0 : this.Segments;
                    extendedPL.EditReplace(index, intersectionPoint);
                }
            }
            return extendedPL;
        }

        /// <summary>
        /// Builds a parallel polyline at the given distance on the side of sidept. The side is
        /// found once, against the segment nearest sidept, and applied to every segment relative to
        /// that segment's own direction. At least two points are needed. Adjacent offset segments
        /// are joined at the intersection of their lines, or at their common end when they already
        /// meet.
        /// </summary>
        public mmPolyline Offset(mmPoint2D sidept, double distance)
        {
            mmPolyline offsetPL = new mmPolyline();

            //find segment closest to sidept i.e. nearest segment to offset to
            bool closesttostart;
            bool closesttoend;
            // Segment 0 seeds the search; a later segment wins only when it is strictly closer.
            mmLine closestsegment = new mmLine(FitPoints[0], FitPoints[1]);
            mmPoint2D ptOnSegment = closestsegment.ClosestSegmentPoint2D(sidept, out closesttostart, out closesttoend);
            if (ptOnSegment == null)
            {
                ptOnSegment = closesttostart ? closestsegment.StartPoint : closestsegment.EndPoint;
            }
            double closestdistance = mmPoint2D.Distance(sidept, ptOnSegment);

            for (int i = 1; i < this.Segments; i++)
            {
                mmLine segment = new mmLine(FitPoints[i], FitPoints[i + 1]);

                ptOnSegment = segment.ClosestSegmentPoint2D(sidept, out closesttostart, out closesttoend);
                if (ptOnSegment == null)
                {
                    ptOnSegment = closesttostart ? segment.StartPoint : segment.EndPoint;
                }
                double newdistance = mmPoint2D.Distance(sidept, ptOnSegment);

                if (newdistance < closestdistance)
                {
                    closestsegment = segment;
                    closestdistance = newdistance;
                }
            }

            //determine which side of vector to offset to
            int side = mmGeometry.SideLP2D(closestsegment, sidept);

            //create offset segments
            List<mmLine> offsetsegments = new List<mmLine>();
            for (int i = 0; i < this.Segments; i++)
            {
                mmLine segment = new mmLine(FitPoints[i], FitPoints[i + 1]);
                offsetsegments.Add(segment.Offset(side, distance));
            }

            //set Z-Coordinates
            double Z = offsetsegments[0].StartPoint.Z;
            offsetPL.FitPoints.Add(new mmPoint3D(offsetsegments[0].StartPoint));

            //create intersection points of offset segments
            for (int i = 0; i < offsetsegments.Count - 1; i++)
            {
                if (offsetsegments[i].EndPoint.Equals(offsetsegments[i + 1].StartPoint, 1e-10))
                {
                    offsetPL.FitPoints.Add(new mmPoint3D((mmPoint2D)offsetsegments[i].EndPoint, Z));
                }
                else
                {
                    mmPoint2D ipt = mmGeometry.IntersectionLL2D(offsetsegments[i], offsetsegments[i + 1]);
                    offsetPL.FitPoints.Add(new mmPoint3D(ipt, Z));
                }
            }

            //work out how to end
            if (Closed)
            {
                // For a closed source, the last and first offset segments are joined as well.
                // Their common point is appended when they already meet. Otherwise their
                // intersection is appended and also replaces the first point, so the offset stays
                // closed.
                if (offsetsegments[offsetsegments.Count - 1].EndPoint.Equals(offsetsegments[0].StartPoint, 1e-10))
                {
                    offsetPL.FitPoints.Add(new mmPoint3D((mmPoint2D)offsetsegments[offsetsegments.Count - 1].EndPoint, Z));
                }
                else
                {
                    mmPoint2D ipt = mmGeometry.IntersectionLL2D(offsetsegments[offsetsegments.Count - 1], offsetsegments[0]);
                    offsetPL.FitPoints.Add(new mmPoint3D(ipt, Z));
                    offsetPL.FitPoints[0] = new mmPoint3D(ipt, Z);
                }
            }
            else
            {
                // An open source ends at the last offset segment's own end.
                offsetPL.FitPoints.Add(new mmPoint3D((mmPoint2D)offsetsegments[offsetsegments.Count - 1].EndPoint, Z));
            }

            // Every point is new, so each one maps to its own index.
            offsetPL.UneditedPointsReset();
            return offsetPL;
        }

        /// <summary>
        /// Transforms the point objects in place. Polylines made with the copy constructor share
        /// these objects and move with them.
        /// </summary>
        public void TransformBy(mmMatrix m)
        {
            foreach (mmPoint3D pt in FitPoints)
            {
                pt.TransformBy(m);
            }
        }
    }
    //===================================================
}
