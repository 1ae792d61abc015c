/*
 * Embeds polyline segments as edges of an existing 2D triangulation by flipping the shared edges
 * of triangle pairs the segment crosses, and reports whether none, some or all of the path became
 * edges. RegionEmbed2New splits the path at triangle vertices lying on it and hands each piece to
 * LineEmbed. LineEmbed orders the crossed triangles from start to end, flips consecutive pairs
 * along that chain and, when stuck, recursively embeds helper lines before retrying. Tolerances
 * live in static fields read by every helper, so UpdateEpsilon must run first; RegionEmbed2New and
 * EmptyTriangles call it themselves. Results are written back by refilling the caller's triangle
 * collection in place.
 */
#define _triangulationnew
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;
using VectorDraw.Geometry;
using VectorDraw.Serialize;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;

namespace mm
    {
    internal static class GroundModelingNew
        {
        /// <summary>
        /// Coordinate tolerance: 0.01 in millimetre drawings and 0.00001 in metre drawings, which
        /// is 0.01 mm either way. It stays NaN until UpdateEpsilon runs, and every comparison
        /// against NaN is false, so SamePoint2D never matches before that.
        /// </summary>
        private static double Epsilon = double.NaN;
        private static double EpsilonMM = 0.01;
        private static double EpsilonM = 0.00001;
        /// <summary>
        /// One millimetre in drawing units (1 or 0.001), used as the looser tolerance for edge
        /// matching and for merging split points.
        /// </summary>
        public static double Millimeter = double.NaN;

        private static bool savemade = false;

        /// <summary>
        /// Picks both tolerances from the document's unit; must run before any geometric helper
        /// here, since they all read these static fields.
        /// </summary>
        public static void UpdateEpsilon(MasterForm master)
            {
            Epsilon = Utility.UnitIsMM(master.Document) ? EpsilonMM : EpsilonM;
            Millimeter = Utility.UnitIsMM(master.Document) ? 1d : 0.001;
            }

        public static FlipResult RegionEmbed2New(gTriangles triangles, gPoints region, bool crop, MasterForm master)
            {
            
            UpdateEpsilon(master);

            // Inserts every triangle vertex that lies on a region segment, so each segment below
            // runs vertex to vertex; e.g. region A,B with vertex V on AB becomes A,V,B.
            gPoints splitregion = SplitRegion(triangles, region);

            int count = splitregion.Count;


            FlipResult result = FlipResult.None;
            bool first = true;
            // Each consecutive point pair is embedded on its own; LineEmbed refills triangles in
            // place, so later segments see the flips made for earlier ones.
            for(int i=0; i<count-1; i+=1)
                {
                gPoints line = new gPoints();
                line.Add(splitregion[i]);
                line.Add(splitregion[i+1]);

                FlipResult thisresult;

                // A segment that already is an edge counts as fully embedded and leaves the
                // triangulation untouched.
                if (LineIsEdge2D(triangles, line)) thisresult = FlipResult.All;
                else thisresult = LineEmbed(ref triangles, line, true, 0);

                bool issplitter = LineIsEdge2D(triangles, line);


                // The first outcome sets the result; after that any Some, or any mix of None and
                // All, degrades it to Some, so only a run of all None or all All keeps that value.
                // E.g. All, All, None gives Some.
                if (first)
                    {
                    first = false;
                    result = thisresult;
                    }
                else
                    {
                    if (thisresult == FlipResult.None)
                        {
                        if (result == FlipResult.All)
                            result = FlipResult.Some;
                        }
                    else if (thisresult == FlipResult.Some)
                        result = FlipResult.Some;
                    else if (thisresult == FlipResult.All)
                        {
                        if (result == FlipResult.None)
                            result = FlipResult.Some;
                        }
                    }
                }
            return result;
            }

        /// <summary>
        /// Counts the triangles for which TriangleIsZero holds, i.e. some vertex lies within
        /// Epsilon of the opposite side.
        /// </summary>
        public static int EmptyTriangles(gTriangles triangles, MasterForm master)
            {
            UpdateEpsilon(master);
            int g = 0;
            foreach (gTriangle triangle in triangles)
                {
                if (TriangleIsZero(triangle)) ++g;
                }
            return g;
            }


        /// <summary>
        /// Tries to make line an edge by flipping along the chain of triangles it crosses; when
        /// direct flips stall, it embeds helper lines inside that chain (the reversed line, then
        /// lines from line[0] to vertices of the last chain triangle) and retries. With testoppodir
        /// false the reversed-line attempt cannot recurse back into its own reverse.
        /// </summary>
        private static FlipResult LineEmbed(ref gTriangles triangles, gPoints line, bool testoppodir, int recurs)
            {
            // Recursion depth cap: beyond 1000 nested attempts the line is reported as not
            // embedded.
            if (recurs > 1000) return FlipResult.None;
            // Proceeds only when an unbroken edge-adjacent chain exists from the triangle at
            // line[0] to the triangle at line[1]; othertriangles holds everything off that chain.
            if (LineTrianglesSortNew(triangles, line, out gTriangles linetriangles, out gTriangles othertriangles))
                {
                int newstart;
                FlipResult newflip = LineTrianglesTryFlipNew(ref linetriangles, line, out newstart);
 
                if (newflip == FlipResult.All)
                    {
                    // The line became an edge, so the flipped chain is merged back with the
                    // untouched triangles into the caller's collection.
                    FinalizeLineEmbed(ref triangles, linetriangles, othertriangles);
                    return FlipResult.All;
                    }

                if (newflip == FlipResult.Some)
                    {
                    // Partial flip: the first newstart chain triangles were pushed off the line by
                    // their flips, so they move to othertriangles and the chain restarts at the
                    // pair that refused to flip.
                    for(int i=0;i<newstart;++i)
                        {
                        othertriangles.Add(linetriangles[0]);
                        linetriangles.RemoveAt(0);
                        }
                    }
                
                // Entry 0 is always the reversed line; further entries exist only when a line from
                // line[0] to a vertex of the last chain triangle crosses the first chain triangle.
                gPoints[] possiblelines = ScanNewLines(linetriangles, line);

                FlipResult subresult;

                bool donewlines = false;

                gPoints possibleline = possiblelines[0];

                // The reversed line is embedded within linetriangles alone, and only when
                // testoppodir is set.
                if (LineIsEdge2D(linetriangles, possibleline))
                    subresult = FlipResult.All;
                else subresult = testoppodir ? LineEmbed(ref linetriangles, possibleline, false, recurs + 1) : FlipResult.None;

                if (subresult == FlipResult.None)
                    {
                    // Fallback helper lines are split at chain vertices the same way as the region
                    // and embedded piece by piece; the second helper is tried only if the first
                    // changed nothing.
                    if (possiblelines.Length > 1)
                        {
                        gPoints splitregion = SplitRegion(linetriangles, possiblelines[1]);
                        for (int j = 0; j < splitregion.Count - 1; j += 1)
                            {
                            gPoints subline = new gPoints();
                            subline.Add(splitregion[j]);
                            subline.Add(splitregion[j + 1]);

                            if (!LineIsEdge2D(linetriangles, subline))
                                {
                                subresult = LineEmbed(ref linetriangles, subline, true, recurs + 1);
                                if (subresult != FlipResult.None) donewlines = true;
                                }
                            }

                        if (!donewlines && possiblelines.Length > 2)
                            {
                            splitregion = SplitRegion(linetriangles, possiblelines[2]);
                            for (int j = 0; j < splitregion.Count - 1; j += 1)
                                {
                                gPoints subline = new gPoints();
                                subline.Add(splitregion[j]);
                                subline.Add(splitregion[j + 1]);

                                if (!LineIsEdge2D(linetriangles, subline))
                                    {
                                    subresult = LineEmbed(ref linetriangles, subline, true, recurs + 1);
                                    if (subresult != FlipResult.None) donewlines = true;
                                    }
                                }
                            }
                        }
                    }
                else donewlines = true;

                // The chain was reshaped, so it is re-sorted along line; triangles now off the
                // line move to othertriangles, and the chain is replaced only when at least one
                // did.
                if(donewlines)
                    {
                    if (LineTrianglesSortNew(linetriangles, line, out gTriangles alllinetriangles, out gTriangles otherlinetriangles) && otherlinetriangles.Count > 0)
                        {
                        othertriangles.AddRange(otherlinetriangles);
                        linetriangles = alllinetriangles;
                        }

                    // Retries the original line on the reshaped chain and writes the chain back
                    // whatever the outcome, since the helper flips altered it; anything short of
                    // All is reported as Some.
                    FlipResult result = (LineIsEdge2D(linetriangles, line)) ? FlipResult.All : LineEmbed(ref linetriangles, line, true, recurs + 1);
                    FinalizeLineEmbed(ref triangles, linetriangles, othertriangles);
                    if (result == FlipResult.All)
                        return FlipResult.All;

                    return FlipResult.Some;
                    }
                else
                    {
                    // No helper made progress: earlier partial flips are kept if there were any;
                    // otherwise the triangulation is left as it was and None is returned.
                    if (newflip == FlipResult.Some)
                        {
                        FinalizeLineEmbed(ref triangles, linetriangles, othertriangles);
                        return FlipResult.Some;
                        }
                    else return FlipResult.None;
                    }
                }
            else return FlipResult.None;
            }



        /// <summary>
        /// The chain is appended to resulttriangles before triangles is cleared, so the caller's
        /// collection ends up holding the other triangles followed by the chain; resulttriangles
        /// itself is modified.
        /// </summary>
        private static void FinalizeLineEmbed(ref gTriangles triangles, gTriangles linetrianglessorted, gTriangles resulttriangles)
            {
            resulttriangles.AddRange(linetrianglessorted);
            triangles.RemoveAll();
            triangles.AddRange(resulttriangles);
            }

        /// <summary>
        /// Returns region with the interior split points of each segment inserted between its
        /// endpoints, in order along the segment; the original points are kept as given.
        /// </summary>
        private static gPoints SplitRegion(gTriangles triangles, gPoints region)
            {
            gPoints result = new gPoints();
            result.Add(region[0]);
            int count = region.Count;
            for (int i = 0; i < count - 1; i += 1)
                {
                gPoints line = new gPoints();
                line.Add(region[i]);
                line.Add(region[i+1]);
                gPoints splitline = SplitLine(triangles, line);
                result.AddRange(splitline);
                result.Add(region[i + 1]);
                }
            return result;
            }


        /// <summary>
        /// Collects triangle vertices within a millimetre of the segment and skips any within a
        /// millimetre of a point already collected. This merges vertices shared by several
        /// triangles, and because the endpoints are seeded first, vertices at the ends are dropped.
        /// </summary>
        private static gPoints SplitLine(gTriangles triangles, gPoints line)
            {
            gPoints result = new gPoints();
            result.Add(line[0]);
            result.Add(line[1]);

            foreach (gTriangle triangle in triangles)
                {
                gPoint pt = triangle.P1;
                // The test measures distance to the segment, not the infinite line, so a vertex
                // beyond an end passes only when it is within a millimetre of that end, and the
                // distance check then drops it.
                if (PointOnLine2DNew2(line[0], line[1], pt, true))
                    {
                    gPoint closestpt = result.FindClosest(pt, true);
                    double d = closestpt.Distance2D(pt);
                    if(d>Millimeter)
                        {
                        result.Add(pt);
                        }
                    }

                pt = triangle.P2;


                if (PointOnLine2DNew2(line[0], line[1], pt, true))
                    {
                    gPoint closestpt = result.FindClosest(pt, true);

                    double d = closestpt.Distance2D(pt);
                    if (d > Millimeter)
                        {
                        result.Add(pt);
                        }
                    }
                pt = triangle.P3;

                if (PointOnLine2DNew2(line[0], line[1], pt, true))
                    {
                    gPoint closestpt = result.FindClosest(pt, true);

                    double d = closestpt.Distance2D(pt);
                    if (d > Millimeter)
                        {
                        result.Add(pt);
                        }
                    }
                }

            // Sorts relative to line[0] so the split points follow the segment's direction, then
            // removes the two seeded endpoints.
            result.shortByPointOrigin2d(line[0]);

            result.RemoveItem(line[0]);
            result.RemoveItem(line[1]);

            return result;
            }




        /// <summary>
        /// Collects the triangles the line meets in two or more points and orders them into an
        /// edge-adjacent chain from the triangle at line[0] to the one at line[1]. Returns true
        /// only when every such triangle fits into the chain and the last one shares an edge with
        /// the end triangle. Triangles meeting the line in fewer than two points go to
        /// othertriangles.
        /// </summary>
        private static bool LineTrianglesSortNew(gTriangles triangles, gPoints line, out gTriangles linetrianglessorted, out gTriangles othertriangles)
            {
            gTriangles linetriangles = new gTriangles();
            gTriangle releventtriangle1 = null;
            gTriangle releventtriangle2 = null;
            gPoint firstpoint = line[0];
            gPoint lastpoint = line[1];

            othertriangles = new gTriangles();
            linetrianglessorted = null;



            foreach (gTriangle triangle in triangles)
                {
                gPoints commpoints = new gPoints();
                commpoints = IntersectionTL2DNew(triangle, line);
                if (commpoints.Count > 1)
                    {
                    // The first crossed triangle having line[0] as a vertex becomes the chain head
                    // and the first having line[1] becomes the tail; continue stops one triangle
                    // from filling both roles, and further triangles at either endpoint become
                    // middle candidates.
                    if (releventtriangle1 == null)
                        {
                        if (SamePoint2D(triangle.P1, firstpoint) || SamePoint2D(triangle.P2, firstpoint) || SamePoint2D(triangle.P3, firstpoint))
                            {
                            releventtriangle1 = triangle;
                            continue;
                            }
                        }
                    if (releventtriangle2 == null)
                        {
                        if (SamePoint2D(triangle.P1, lastpoint) || SamePoint2D(triangle.P2, lastpoint) || SamePoint2D(triangle.P3, lastpoint))
                            {
                            releventtriangle2 = triangle;
                            continue;
                            }
                        }
                    linetriangles.AddItem(triangle);
                    continue;
                    }



                othertriangles.AddItem(triangle);
                }

           

            bool sameedge = false;
            
            // Without both a head and a tail no chain is built, and linetrianglessorted stays
            // null.
            if (releventtriangle1 != null && releventtriangle2 != null)
                {
                linetrianglessorted = new gTriangles();



                gPoints tempcommpoints = null;
                linetrianglessorted.AddItem(releventtriangle1);


                
                
                
                // Squared length, compared against squared distances below; it is a valid starting
                // bound because every crossing point lies on the segment.
                double linelength = Math.Pow(firstpoint.x - lastpoint.x, 2) + Math.Pow(firstpoint.y - lastpoint.y, 2);





                int linetrianglescount = linetriangles.Count;
                // Grows the chain one neighbour at a time, choosing among candidates that share an
                // edge with the current last triangle the one whose crossing point is nearest
                // line[0]. E.g. for line (0,0)-(10,0), neighbours crossing at x=3 and x=7 give
                // squared distances 9 and 49, so the first is chosen.
                while (linetrianglescount > 0)
                    {
                    bool found = false;
                    int bestindex = -1;
                    double smallestdistance = linelength;
                    gTriangle olddummytriangle = linetrianglessorted[linetrianglessorted.Count - 1];

                    for (int i = 0; i < linetrianglescount; ++i)
                        {
                        gTriangle linetriangle = linetriangles[i];

                        if (TrianglesHasSameEdge2DNew(olddummytriangle, linetriangle))
                            {


                            tempcommpoints = IntersectionTL2DNew(linetriangle, line);

                            // we don't know which common point of this next triangle comes first along the line,
                            // so we take the one with the smallest distance to the start of the line.
                            foreach (gPoint p in tempcommpoints)
                                {
                                double dist = Math.Pow(line[0].x - p.x, 2) + Math.Pow(line[0].y - p.y, 2);
                                if (dist < smallestdistance)
                                    {
                                    smallestdistance = dist;
                                    bestindex = i;
                                    }
                                }

                            
                            found = true;
                            }
                        }
                    // Stops when no remaining candidate touches the end of the chain; any
                    // leftovers then make the sort fail.
                    if (found && bestindex > -1)
                        {
                        linetrianglessorted.AddItem(linetriangles[bestindex]);
                        linetriangles.RemoveAt(bestindex);
                        linetrianglescount = linetriangles.Count;
                        }
                    else
                        break;

                    }

                // Success needs every candidate used and the tail adjacent to the last chained
                // triangle; with no middle candidates, this checks head against tail directly.
                if (linetrianglescount == 0 && TrianglesHasSameEdge2DNew(linetrianglessorted[linetrianglessorted.Count - 1], releventtriangle2))
                    {
                    linetrianglessorted.AddItem(releventtriangle2);
                    sameedge = true;
                    }
                }

            return sameedge;

            }




        /// <summary>
        /// Walks the chain pair by pair, flipping the shared edge of triangles k and k+1 so that k
        /// leaves the line and k+1 carries on. At the first pair that cannot flip it returns None
        /// if nothing flipped yet, otherwise Some, with newstartindex set to that pair's first
        /// index. It returns All once the line is an edge.
        /// </summary>
        private static FlipResult LineTrianglesTryFlipNew(ref gTriangles linetriangles, gPoints line, out int newstartindex)
            {
            newstartindex = 0;
            int index1 = 1;
            int count = linetriangles.Count - 1;
            if (LineIsEdge2D(linetriangles, line)) return FlipResult.All;

            bool flipped = false;

            // count is the last index, so the loop visits pairs (0,1) through (count-1,count); a
            // one-triangle chain skips it.
            while (newstartindex != count)
                {
                gTriangle triangle1 = linetriangles[newstartindex];
                gTriangle triangle2 = linetriangles[index1];
                // Flips work on copies built from fresh points, and the chain is updated only when
                // a flip succeeds, so a refused flip leaves the pair as it was.
                gTriangle trit1 = new gTriangle(new gPoint(triangle1.P1), new gPoint(triangle1.P2), new gPoint(triangle1.P3));
                gTriangle trit2 = new gTriangle(new gPoint(triangle2.P1), new gPoint(triangle2.P2), new gPoint(triangle2.P3));
                if (TrianglesFlipNew(ref trit1, ref trit2, line))
                    {
                    linetriangles[newstartindex] = trit1;
                    linetriangles[index1] = trit2;

                    flipped = true;
                    }
                else
                    {
                    if (!flipped) return FlipResult.None;

                    return FlipResult.Some;
                    }

                ++newstartindex;
                index1 = newstartindex + 1;
                }

            // Checked again after the last pair, since the final flip may have placed the new
            // diagonal on the line.
            if (LineIsEdge2D(linetriangles, line)) return FlipResult.All;
            if(flipped)return FlipResult.Some;

            return FlipResult.None;
            }
        




        /// <summary>
        /// Replaces two edge-sharing triangles with the pair on the other diagonal. The flip is
        /// refused unless the diagonal between the opposite vertices crosses the shared edge and
        /// both new triangles are non-degenerate. On success tri1 is the new triangle meeting the
        /// line in a single point and tri2 the one still crossed by it.
        /// </summary>
        private static bool TrianglesFlipNew(ref gTriangle tri1, ref gTriangle tri2, gPoints line)
            {
            gPoints commpts = TrianglesCommonPoints3DNew(tri1, tri2);
            if (commpts.Count != 2) return false;


            // p1 and p4 are the vertices of tri1 and tri2 that are not on the shared edge.
            gPoint p1 = null;
            if (!SamePoint2D(commpts[0], tri1.P1) && !SamePoint2D(commpts[1], tri1.P1)) p1 = tri1.P1;
            else if (!SamePoint2D(commpts[0], tri1.P2) && !SamePoint2D(commpts[1], tri1.P2)) p1 = tri1.P2;
            else if (!SamePoint2D(commpts[0], tri1.P3) && !SamePoint2D(commpts[1], tri1.P3)) p1 = tri1.P3;

            gPoint p4 = null;
            if (!SamePoint2D(commpts[0], tri2.P1) && !SamePoint2D(commpts[1], tri2.P1)) p4 = tri2.P1;
            else if (!SamePoint2D(commpts[0], tri2.P2) && !SamePoint2D(commpts[1], tri2.P2)) p4 = tri2.P2;
            else if (!SamePoint2D(commpts[0], tri2.P3) && !SamePoint2D(commpts[1], tri2.P3)) p4 = tri2.P3;

            if (p1 != null && p4 != null)
                {
                // Null when the diagonal p1-p4 is parallel to the shared edge or misses it,
                // meaning the quadrilateral is not convex and flipping would make the triangles
                // overlap.
                gPoint intpt = IntersectionLL2DNew(p1, p4, commpts[0], commpts[1]);

                if (intpt != null)
                    {
                    bool has1 = tri1.IsPointInThis(intpt) && tri2.IsPointInThis(intpt);
                    bool has2 = TriangleContainsPoint2D(tri1, intpt) && TriangleContainsPoint2D(tri2, intpt);
                    bool has3 = PointOnTriangle2DNew(tri1, intpt) && PointOnTriangle2DNew(tri2, intpt);

                    if (PointOnTriangle2DNew(tri1, intpt) && PointOnTriangle2DNew(tri2, intpt))
                        {
                        gTriangle newtri1 = new gTriangle(p1, p4, commpts[0]);
                        gTriangle newtri2 = new gTriangle(p1, p4, commpts[1]);
                        if (!TriangleIsZero(newtri1) && !TriangleIsZero(newtri2))
                            {
                            // Both new triangles get the same clockwise winding.
                            EnsureCW(ref newtri1);
                            EnsureCW(ref newtri2);

                            // When both opposite vertices lie on the line, the new shared edge
                            // lies on it and the order of the two triangles no longer matters.
                            if (PointOnLine2DNew2(line[0], line[1], p1) && PointOnLine2DNew2(line[0], line[1], p4))
                                {
                                tri1 = newtri1;
                                tri2 = newtri2;
                                }
                            else
                                {
                                // The new triangle meeting the line in only one point has left it
                                // and goes first; LineTrianglesTryFlipNew relies on this when it
                                // advances to the next pair.
                                gPoints clist = IntersectionTL2DNew(newtri1, line);
                                if (clist.Count == 1)
                                    {
                                    tri1 = newtri1;
                                    tri2 = newtri2;
                                    }
                                else
                                    {
                                    tri1 = newtri2;
                                    tri2 = newtri1;

                                    }
                                }
                            return true;
                            }
                        }
                    }
                }

            return false;
            }

        /// <summary>
        /// Swapping P2 and P3 reverses the winding; a triangle that is already clockwise or
        /// collinear is kept.
        /// </summary>
        private static void EnsureCW(ref gTriangle tri)
            {
            if (IsCW(tri)) return;
            tri = new gTriangle(tri.P1, tri.P3, tri.P2);
            }

        /// <summary>
        /// Tests the sign of the z component of the cross product of the P1-P2 and P1-P3 vectors;
        /// zero, a collinear triangle, also counts as clockwise.
        /// </summary>
        public static bool IsCW(gTriangle tri)
            {
            Vector l1 = new Vector(tri.P1, tri.P2);
            Vector l2 = new Vector(tri.P1, tri.P3);

            l1.Cross(l2);

            return l1.z <= 0;
            }


        /// <summary>
        /// Builds helper lines for LineEmbed: the reversed line first, then lines to line[0] from
        /// each of the first two vertices of the last chain triangle that differ from line[1].
        /// Those lines are kept only when they cross the first chain triangle in two or more
        /// points.
        /// </summary>
        private static gPoints[] ScanNewLines(gTriangles linetriangles, gPoints line)
            {
            List<gPoints> lines = new List<gPoints>();
          
            lines.Add(new gPoints() { new gPoint(line[1]), new gPoint(line[0]) });

            int firsttriangle = 0;
            int lasttriangle = linetriangles.Count - 1;
            var tri1 = linetriangles[firsttriangle];
            gPoints endpoints1 = new gPoints();

            if(!SamePoint2D(tri1.P1, line[0])) endpoints1.Add(tri1.P1);
            if (!SamePoint2D(tri1.P2, line[0])) endpoints1.Add(tri1.P2);
            if (!SamePoint2D(tri1.P3, line[0])) endpoints1.Add(tri1.P3);

            var tri2 = linetriangles[lasttriangle];
            gPoints endpoints2 = new gPoints();

            if (!SamePoint2D(tri2.P1, line[1])) endpoints2.Add(tri2.P1);
            if (!SamePoint2D(tri2.P2, line[1])) endpoints2.Add(tri2.P2);
            if (!SamePoint2D(tri2.P3, line[1])) endpoints2.Add(tri2.P3);

            // Fewer than two remaining vertices happens only when two vertices of an end triangle
            // coincide with the line's end within Epsilon; then only the reversed line is offered.
            if (endpoints1.Count<2 || endpoints2.Count<2)
                return lines.ToArray();

            gPoints templine = new gPoints { new gPoint(endpoints2[0]), new gPoint(line[0]) };

            gPoints comm = IntersectionTL2DNew(tri1, templine);

            if (comm.Count > 1)
                {
                lines.Add(templine);
                }

            templine = new gPoints { new gPoint(endpoints2[1]), new gPoint(line[0]) };
            comm = IntersectionTL2DNew(tri1, templine);

            if (comm.Count > 1)
                {
                lines.Add(templine);
                }

            return lines.ToArray();
            }


        /// <summary>
        /// Per-axis test, so the accepted area is a square: both |dx| and |dy| must be within
        /// Epsilon, or within one millimetre when mmtolerance is set.
        /// </summary>
        public static bool SamePoint2D(gPoint point1, gPoint point2, bool mmtolerance = false)
            {
            double tol = mmtolerance ? Millimeter : Epsilon;
            return Math.Abs(point1.x - point2.x) <= tol && Math.Abs(point1.y - point2.y) <= tol;
            }

        /// <summary>
        /// Distance from point to the segment must be strictly below the tolerance; false when the
        /// segment has no length.
        /// </summary>
        public static bool PointOnLine2DNew2(gPoint point1, gPoint point2, gPoint point, bool mmtolerance = false)
            {
            gPoint p = NearestPointOnLine2DNew(point1, point2, point);
            if (!(p != null)) return false;
            return point.Distance2D(p) < (mmtolerance ? Millimeter : Epsilon);
            }

        /// <summary>
        /// Projects point onto the segment with t = (point-point1)·d / d·d, where d =
        /// point2-point1, and clamps to the ends with Epsilon slack. E.g. for segment (0,0)-(10,0)
        /// and point (4,3), d·d = 100 and the dot product is 40, giving (4,0); for point (-2,1) the
        /// dot product is -20, so point1 is returned.
        /// </summary>
        private static gPoint NearestPointOnLine2DNew(gPoint point1, gPoint point2, gPoint point)
            {
            if (SamePoint2D(point1, point2)) return null;
            if (SamePoint2D(point1, point)) return point1;
            if (SamePoint2D(point2, point)) return point2;

            gPoint p1 = new gPoint(point1.x, point1.y, 0d);
            gPoint p2 = new gPoint(point2.x, point2.y, 0d);
            gPoint p3 = new gPoint(point.x, point.y, 0d);

            Vector vector1 = new Vector(point2.x - point1.x, point2.y - point1.y, 0d);
            double num = vector1.Dot(vector1);
            if (Math.Abs(num) < Epsilon) return null;

            Vector vector2 = new Vector(point.x - point1.x, point.y - point1.y, 0d);
            double num2 = vector2.Dot(vector1);

            gPoint result;
            double minus = -Epsilon, plus = num + Epsilon;
            if (num2 < minus) result = point1;
            else if (num2 > plus) result = point2;
            else result = new gPoint(p1 + (num2 / num) * vector1);

            return result;
            }


        /// <summary>
        /// Inclusive test: vertices and edges within Epsilon count as on the triangle. Otherwise
        /// the point is inside when all three edge cross products have the same sign, which holds
        /// for either winding.
        /// </summary>
        public static bool PointOnTriangle2DNew(gTriangle triangle, gPoint point)
            {
            if (SamePoint2D(point, triangle.P1) || SamePoint2D(point, triangle.P2) || SamePoint2D(point, triangle.P3))
                return true;
            if (PointOnLine2DNew2(triangle.P1, triangle.P2, point) || PointOnLine2DNew2(triangle.P2, triangle.P3, point) || PointOnLine2DNew2(triangle.P3, triangle.P1, point))
                return true;
            bool flag1 = (point.x - triangle.P2.x) * (triangle.P1.y - triangle.P2.y) - (triangle.P1.x - triangle.P2.x) * (point.y - triangle.P2.y) < 0.0;
            bool flag2 = (point.x - triangle.P3.x) * (triangle.P2.y - triangle.P3.y) - (triangle.P2.x - triangle.P3.x) * (point.y - triangle.P3.y) < 0.0;
            bool flag3 = (point.x - triangle.P1.x) * (triangle.P3.y - triangle.P1.y) - (triangle.P3.x - triangle.P1.x) * (point.y - triangle.P1.y) < 0.0;
            return flag1 == flag2 && flag2 == flag3;
            }

        private static bool TriangleContainsPoint2D(gTriangle tri, gPoint p)
            {
            Vector edge12 = new Vector(tri.P2.x - tri.P1.x, tri.P2.y - tri.P1.y, 0d);
            Vector edge13 = new Vector(tri.P3.x - tri.P1.x, tri.P3.y - tri.P1.y, 0d);
            Vector edge23 = new Vector(tri.P3.x - tri.P2.x, tri.P3.y - tri.P2.y, 0d);
            Vector edge31 = new Vector(tri.P1.x - tri.P3.x, tri.P1.y - tri.P3.y, 0d);

            Vector normal = (Vector)edge13.Clone();
            normal.Cross(edge12);
            normal.Normalize();

            Vector point = new Vector(p.x, p.y, 0d);

            Vector side1 = (Vector)edge12.Clone();
            side1.Cross(normal);
            double dist1 = side1.Dot(new Vector(tri.P1)) - side1.Dot(point);
            if (dist1 < Epsilon) return false;

            Vector side2 = (Vector)edge23.Clone();
            side2.Cross(normal);
            double dist2 = side2.Dot(new Vector(tri.P2)) - side2.Dot(point);
            if (dist2 < Epsilon) return false;

            Vector side3 = (Vector)edge31.Clone();
            side3.Cross(normal);
            double dist3 = side3.Dot(new Vector(tri.P3)) - side3.Dot(point);
            if (dist3 < Epsilon) return false;

            return true;
            }


        /// <summary>
        /// Edges match in either direction, with a one-millimetre tolerance at each end.
        /// </summary>
        public static bool SameEdge2DNew(gPoint a1, gPoint b1, gPoint a2, gPoint b2) => (SamePoint2D(a1, a2, true) && SamePoint2D(b1, b2, true)) || (SamePoint2D(a1, b2, true) && SamePoint2D(b1, a2, true));

        /// <summary>
        /// True if any triangle in the collection has the line as one of its edges.
        /// </summary>
        private static bool LineIsEdge2D(gTriangles triangles, gPoints line)
            {
            foreach (gTriangle triangle in triangles)
                {
                if (LineIsEdge2D(triangle, line)) return true;
                }
            return false;
            }

        private static bool LineIsEdge2D(gTriangle tri, gPoints line)
            {
            if (SameEdge2DNew(line[0], line[1], tri.P1, tri.P2)) return true;
            if (SameEdge2DNew(line[0], line[1], tri.P2, tri.P3)) return true;
            if (SameEdge2DNew(line[0], line[1], tri.P3, tri.P1)) return true;

            return false;
            }

        /// <summary>
        /// Requires exactly two shared vertices; identical triangles share three and do not count.
        /// </summary>
        private static bool TrianglesHasSameEdge2DNew(gTriangle tri1, gTriangle tri2)
            {
            gPoints points = TrianglesCommonPoints3DNew(tri1, tri2);
            return points.Count == 2;
            }


        /// <summary>
        /// Matches vertices by x and y only and returns copies of tri1's matching points, keeping
        /// their z.
        /// </summary>
        private static gPoints TrianglesCommonPoints3DNew(gTriangle tri1, gTriangle tri2)
            {
            gPoints result = new gPoints();
            if (SamePoint2D(tri1.P1, tri2.P1) || SamePoint2D(tri1.P1, tri2.P2) || SamePoint2D(tri1.P1, tri2.P3)) result.Add(new gPoint(tri1.P1.x, tri1.P1.y, tri1.P1.z));
            if (SamePoint2D(tri1.P2, tri2.P1) || SamePoint2D(tri1.P2, tri2.P2) || SamePoint2D(tri1.P2, tri2.P3)) result.Add(new gPoint(tri1.P2.x, tri1.P2.y, tri1.P2.z));
            if (SamePoint2D(tri1.P3, tri2.P1) || SamePoint2D(tri1.P3, tri2.P2) || SamePoint2D(tri1.P3, tri2.P3)) result.Add(new gPoint(tri1.P3.x, tri1.P3.y, tri1.P3.z));
            return result;
            }


        /// <summary>
        /// Degenerate when any vertex lies within Epsilon of the opposite side's segment, which
        /// covers zero area and very thin slivers.
        /// </summary>
        private static bool TriangleIsZero(gTriangle tri) => PointOnLine2DNew2(tri.P1, tri.P2, tri.P3) || PointOnLine2DNew2(tri.P2, tri.P3, tri.P1) || PointOnLine2DNew2(tri.P3, tri.P1, tri.P2);

        /// <summary>
        /// Intersection of two segments in the x-y plane, or null when they are nearly parallel
        /// (num1 below Epsilon) or the crossing falls outside either segment. num2 and num3 are the
        /// crossing parameters scaled by num1 and must lie within [0, num1] with Epsilon slack.
        /// E.g. for (0,2)-(2,0) against (0,0)-(2,2), num1 = 64 and num2 = num3 = 32, so both
        /// computed points are (1,1).
        /// </summary>
        private static gPoint IntersectionLL2DNew(gPoint start0, gPoint end0, gPoint start1, gPoint end1)
            {
            Vector vector1 = new Vector(start1.x - end1.x, start1.y - end1.y, 0d);
            Vector vector2 = new Vector(start0.x - end0.x, start0.y - end0.y, 0d);
            Vector temp1 = (Vector)vector2.Clone();
            temp1.Cross(vector1);
            double num1 = temp1.Dot(temp1);
            if (Math.Abs(num1) < Epsilon) return null;

            Vector vector3 = new Vector(end0.x - end1.x, end0.y - end1.y, 0.0);
            Vector temp2 = (Vector)vector2.Clone();
            temp2.Cross(vector3);
            double num2 = temp1.Dot(temp2);

            Vector temp3 = (Vector)vector1.Clone();
            temp3.Cross(vector3);
            double num3 = temp1.Dot(temp3);

            double minus = -Epsilon, plus = num1 + Epsilon;
            if (num2 < minus || num2 > plus || num3 < minus || num3 > plus) return null;

            gPoint pt1 = new gPoint(end0 + ((num3 / num1) * vector2));
            gPoint pt2 = new gPoint(end1 + ((num2 / num1) * vector1));

            // The crossing is computed along both segments and averaged to even out rounding, then
            // flattened to z = 0.
            gPoint point = (pt1 + pt2) / 2;
            point.z = 0.0;
            return point;
            }


        /// <summary>
        /// Returns at most two points where the line meets the triangle outline: first any line
        /// endpoints that are triangle vertices, then crossings with edges P1P2, P2P3 and P3P1
        /// until two distinct points (within Epsilon) are found. Two points mean the line runs
        /// across or along the triangle; one means it only touches it.
        /// </summary>
        private static gPoints IntersectionTL2DNew(gTriangle triangle, gPoints line)
            {
            gPoints points = new gPoints();
            gPoint p1 = new gPoint(line[0].x, line[0].y, 0.0);
            gPoint p2 = new gPoint(line[1].x, line[1].y, 0.0);

            if (SamePoint2D(triangle.P1, p1) || SamePoint2D(triangle.P2, p1) || SamePoint2D(triangle.P3, p1))
                points.AddUnique(p1, Epsilon);
            if (SamePoint2D(triangle.P1, p2) || SamePoint2D(triangle.P2, p2) || SamePoint2D(triangle.P3, p2))
                points.AddUnique(p2, Epsilon);

            if (points.Count < 2)
                {
                gPoint point = IntersectionLL2DNew(triangle.P1, triangle.P2, p1, p2);
                if (!(point == null)) points.AddUnique(point, Epsilon);
                }

            if (points.Count < 2)
                {
                gPoint point = IntersectionLL2DNew(triangle.P2, triangle.P3, p1, p2);
                if (!(point == null)) points.AddUnique(point, Epsilon);
                }

            if (points.Count < 2)
                {
                gPoint point = IntersectionLL2DNew(triangle.P3, triangle.P1, p1, p2);
                if (!(point == null)) points.AddUnique(point, Epsilon);
                }

            return points;
            }

        
        public static int maximumrecordedrecursions = 0;



        /// <summary>
        /// None means nothing changed, Some means triangles were flipped but the line is not yet an
        /// edge, and All means the line is now an edge of the triangulation.
        /// </summary>
        public enum FlipResult { None, Some, All };

        }
    }
