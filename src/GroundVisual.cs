/*
 * Builds terrain visualisations from a triangulated surface stored in a vdPolyface. CreateGrid
 * samples the triangles at regular grid nodes and turns each fully covered cell into a four-corner
 * face. It can optionally colour each face from a colour ramp, mapped to the nearest document
 * palette index. CreateColoring cuts every triangle along the given elevation planes
 * (SliceTriangle, then SliceElevation, then TriangleDivide) and builds a new polyface from the
 * pieces. ColorizeTriangles then gives each piece a palette colour from its highest vertex. The
 * geometric tests PointOnLine, SamePoint and PointOnTriangle share a 1e-6 tolerance, and all
 * methods are static with no shared state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using VectorDraw.Generics;
using VectorDraw.Geometry;
using VectorDraw.Professional.ComponentModel;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.CommandLine;
using VectorDraw.Professional.vdData;
using VectorDraw.Render;

namespace mm
{
    /** \addtogroup LandXML-MM
    *  @{
    */
    /// <summary>
    /// Maaston mallin 2d-visualisointi
    /// </summary>
    static class GroundVisual
    {
        /// <summary>
        /// Luo ruudukko
        /// Jos annetaan värikartta, luodaan ruudukko jonka jokainen ruutu on väritetty värikartan mukaan
        /// </summary>
        /// <param name="master">MasterForm</param>
        /// <param name="triangulation0">Maaston triangulaatio</param>
        /// <param name="gridsize">Ruudukon koko</param>
        /// <param name="elevs">Korkeudet värityskartan korkeustasoille</param>
        /// <param name="colors">Värit</param>
        /// <returns></returns>
        public static vdPolyface CreateGrid(MasterForm master, vdPolyface triangulation0, double gridsize,
            List<double> elevs, List<Color> colors)
        {
            // Each face record has five slots: four 1-based vertex indices, then a fifth slot that
            // starts as -1 and is overwritten with a colour index when colours are given.
            vdPolyface grid = new vdPolyface();

            // ruudukon ulkorajat
            double x1 = triangulation0.BoundingBox.Min.x;
            // Snaps the lower x bound down to a multiple of gridsize, so that nodes sit on global
            // multiples of the cell size. For example, min x 103.7 with gridsize 10 gives i1 = 10
            // and x1 = 100.
            int i1 = (int)Math.Floor(x1 / gridsize);
            x1 = i1 * gridsize;
            double x2 = triangulation0.BoundingBox.Max.x;
            double y1 = triangulation0.BoundingBox.Min.y;
            int j1 = (int)Math.Floor(y1 / gridsize);
            y1 = j1 * gridsize;
            double y2 = triangulation0.BoundingBox.Max.y;
            // ruudukon rajojen sisään jäävien ruutujen määrä
            int inum = (int)Math.Floor((x2 - x1) / gridsize);
            int jnum = (int)Math.Floor((y2 - y1) / gridsize);

            // tarkistetaan ruutujen määrä
            int sum = 0;
            // The method returns null when the extent is not larger than one cell in both
            // directions, or when the cell count would reach one million.
            bool ok = (x2 - x1 > gridsize) && (y2 - y1 > gridsize);
            if (ok) // on ruutuja
            {
                sum = inum * jnum;
            }
            ok = ok && (sum < 1000000);
            if (ok) // ei liikaa ruutuja
            {
                // Holds one height per node, so it is sized (inum+1) × (jnum+1). NaN means that no
                // triangle has covered the node yet.
                double[,] heighs = new double[inum + 1, jnum + 1];
                for (int i = 0; i < inum + 1; i++)
                {
                    for (int j = 0; j < jnum + 1; j++)
                    {
                        heighs[i, j] = Double.NaN;
                    }
                }
                // Maps a node to its 1-based position in grid.VertexList. The default zero means
                // the vertex has not been added yet, which is why numbering starts from 1.
                int[,] indexes = new int[inum + 1, jnum + 1];

                // lasketaan ruutujen kulmapisteet

                gTriangles ts = triangulation0.GetTriangles();
                int sum2 = ts.Count;
                int prgr2 = 0;
                foreach (gTriangle triangle in ts)
                {
                    prgr2++;
                    // Halving the counter keeps this pass in the lower half of the progress range;
                    // the face pass below adds 50.
                    master.Progress.Percent(Utility.Percent(prgr2 / 2, sum2));

                    // kolmion sisälle osuvat ruudut
                    double xmin = Math.Min(triangle.P1.x, Math.Min(triangle.P2.x, triangle.P3.x));
                    // isloc is the first node column at or left of the triangle's minimum x, and
                    // ieloc is how many further columns reach its maximum x. For example, with x1
                    // = 100, size 10 and x from 112 to 135, isloc = 1 and ieloc = 2, so the nodes
                    // at 110, 120 and 130 are tested. Because the triangle lies inside the
                    // bounding box, ipos stays within 0..inum.
                    int isloc = (int)Math.Floor((xmin - x1) / gridsize);
                    double xmax = Math.Max(triangle.P1.x, Math.Max(triangle.P2.x, triangle.P3.x));
                    int ieloc = (int)Math.Floor((xmax - (x1 + isloc * gridsize)) / gridsize);
                    double ymin = Math.Min(triangle.P1.y, Math.Min(triangle.P2.y, triangle.P3.y));
                    int jsloc = (int)Math.Floor((ymin - y1) / gridsize);
                    double ymax = Math.Max(triangle.P1.y, Math.Max(triangle.P2.y, triangle.P3.y));
                    int jeloc = (int)Math.Floor((ymax - (y1 + jsloc * gridsize)) / gridsize);

                    // lasketaan varsinaisen ruudukon kulmien korkeus interpoloitamalla
                    for (int i = 0; i < ieloc + 1; i++)
                    {
                        for (int j = 0; j < jeloc + 1; j++)
                        {
                            int ipos = isloc + i;
                            int jpos = jsloc + j;

                            // Only the nodes that fall inside the current triangle get a height
                            // from it.
                            gPoint pt = new gPoint(x1 + ipos * gridsize, y1 + jpos * gridsize);
                            bool ok2 = triangle.IsPointInThis(pt);
                            if (ok2)
                            {
                                // The call fills pt.z with the triangle's height at that plan
                                // position, and the code below reads that value.
                                triangle.GetInterpolationPoint(pt);
                                // A node on a shared edge, or inside overlapping triangles, is hit
                                // more than once. Keeping the maximum makes the result independent
                                // of the order of the triangles.
                                if (Double.IsNaN(heighs[ipos, jpos]))
                                {
                                    heighs[ipos, jpos] = pt.z;
                                }
                                else
                                {
                                    heighs[ipos, jpos] = Math.Max(heighs[ipos, jpos], pt.z);
                                }
                            }
                        }
                    }
                }

                int cnt2 = 0;
                sum = inum * jnum;
                int prgr = 0;
                // muodostetaan ruuduista nelikulmiot käyttäen yhteisiä kulmapisteitä
                for (int i = 0; i < inum; i++)
                {
                    for (int j = 0; j < jnum; j++)
                    {
                        master.Progress.Percent(50 + Utility.Percent(prgr / 2, sum));

                        // onko ruudun jokaisessa kulmassa korkeustieto, ks. yllä interpolointi
                        if (!Double.IsNaN(heighs[i, j]) &&
                            !Double.IsNaN(heighs[i + 1, j]) &&
                            !Double.IsNaN(heighs[i + 1, j + 1]) &&
                            !Double.IsNaN(heighs[i, j + 1]))
                        {
                            // ruudun kulmapisteet talteen

                            int index1 = indexes[i, j];
                            // Neighbouring cells share corner vertices. A vertex is appended on
                            // first use, and cnt2 gives its 1-based number, which matches its
                            // position in VertexList. Corners are added in the order (i,j),
                            // (i+1,j), (i+1,j+1), (i,j+1), going round the cell.
                            if (index1 == 0)
                            {
                                grid.VertexList.Add(new gPoint(x1 + i * gridsize, y1 + j * gridsize, heighs[i, j]));
                                cnt2++;
                                indexes[i, j] = cnt2;
                                index1 = cnt2;
                            }
                            grid.FaceList.AddItem(index1);
                            int index2 = indexes[i + 1, j];
                            if (index2 == 0)
                            {
                                grid.VertexList.Add(new gPoint(x1 + (i + 1) * gridsize, y1 + j * gridsize,
                                    heighs[i + 1, j]));
                                cnt2++;
                                indexes[i + 1, j] = cnt2;
                                index2 = cnt2;
                            }
                            grid.FaceList.AddItem(index2);
                            int index3 = indexes[i + 1, j + 1];
                            if (index3 == 0)
                            {
                                grid.VertexList.Add(new gPoint(x1 + (i + 1) * gridsize, y1 + (j + 1) * gridsize,
                                    heighs[i + 1, j + 1]));
                                cnt2++;
                                indexes[i + 1, j + 1] = cnt2;
                                index3 = cnt2;
                            }
                            grid.FaceList.AddItem(index3);
                            int index4 = indexes[i, j + 1];
                            if (index4 == 0)
                            {
                                grid.VertexList.Add(new gPoint(x1 + i * gridsize, y1 + (j + 1) * gridsize,
                                    heighs[i, j + 1]));
                                cnt2++;
                                indexes[i, j + 1] = cnt2;
                                index4 = cnt2;
                            }
                            grid.FaceList.AddItem(index4);
                            // Fills the fifth slot of the face record. The colouring loop below
                            // replaces it when colours are given.
                            grid.FaceList.AddItem(-1);
                        }
                    }
                }
                // Stores the cell size on the object under the property name MM_GRD.
                Utility.PropertySet(grid, "MM_GRD", gridsize);
                grid.SetUnRegisterDocument(master.Document);
                grid.setDocumentDefaults();
                grid.Layer = Utility.LayerEnsure(master.Document, "_RUUDUKKO");

                // Colouring needs both lists. The loop steps five slots at a time, one face record
                // per step.
                if (elevs != null && colors != null)
                {
                    for (int i = 0; i < grid.FaceList.Count; i += 5)
                    {
                        // Averages the four corner heights; face indices are 1-based, hence the
                        // -1. For example, corners at 10, 12, 14 and 12 give 12.
                        double height = (grid.VertexList[grid.FaceList[i] - 1].z + grid.VertexList[grid.FaceList[i + 1] - 1].z +
                                        grid.VertexList[grid.FaceList[i + 2] - 1].z + grid.VertexList[grid.FaceList[i + 3] - 1].z) / 4;
                        short cindex = 6; // red

                        // With fewer than two elevations there is no ramp to interpolate, so every
                        // face keeps index 6.
                        if (elevs.Count > 1)
                        {
                            // Faces store palette indices rather than RGB, so the interpolated
                            // colour is reduced to the nearest palette entry.
                            var col = GradientColor(elevs.ToArray(), colors.ToArray(), height);
                            cindex = GetNearestPaletteIndex(master, col);
                        }

                        grid.FaceList[i + 4] = cindex;
                    }
                    // Refreshes the polyface after its face colour slots have been changed.
                    grid.Update();
                }

                master.Progress.Percent(0);
                return grid;
            }
            return null;
        }

        /// <summary>
        /// Luo maastopinnan värityksen
        /// </summary>
        /// <param name="master">MasterForm</param>
        /// <param name="triang">Maaston triangulaatio, pintamalli</param>
        /// <param name="elevs">Värityksen korkeustasojen korkeudet, yksitasoisessa värityksessä vain annetulla korkeustasolla oleva kerros</param>
        /// <param name="colinds">Väritasojen värit, indeksit autocad-värikirjastoon</param>
        /// <param name="cols">Värikartta. Korkeustasojen korkeudet ja värit samojen indeksien takana</param>
        /// <param name="gradient">Piirretäänköhän vdPolyfaceen myös värikartta</param>
        /// <returns></returns>
        public static vdPolyface CreateColoring(MasterForm master, vdPolyface triang, List<double> elevs, 
            List<int> colinds, List<Color> cols, bool gradient)
        {
            // The original triangles are each replaced below by pieces that do not cross any of
            // the given elevations.
            gTriangles triangs = triang.GetTriangles();

            Int32Array faces = new Int32Array();
            gPoints points = new gPoints();
            // Holds the 1-based number of the next vertex. Each piece appends its own three
            // points, so pieces share no vertices and ind grows by three per piece.
            int ind = 1;

            // jaetaan jokainen kolmio siten, että kolmion uusien kolmioiden rajat osuvat yhteen värikartan korkeustasojen kanssa
            foreach (gTriangle tr in triangs)
            {
                // SliceTriangle runs each triangle's pieces through the elevations repeatedly
                // until no plane cuts any of them.
                gTriangles sliced = SliceTriangle(tr, elevs.ToArray());

                // lisätään jakamisessa syntyneisiin uusiin kolmioihin pistetiedot ja insides/outsides-tieto, jos kyseinen sivu on alkuperäisen kolmion sisällä
                foreach (gTriangle ts in sliced)
                {
                    points.Add(ts.P1);
                    points.Add(ts.P2);
                    points.Add(ts.P3);

                    // A side is true when both of its ends lie on one edge of the original
                    // triangle. Sides created by the cut get a negative index, which is the
                    // polyface way of marking an edge as not drawn, so only the outline of each
                    // original triangle shows.
                    bool AB = SideOnSide(tr.P1, tr.P2, ts.P1, ts.P2) ||
                              SideOnSide(tr.P2, tr.P3, ts.P1, ts.P2) ||
                              SideOnSide(tr.P3, tr.P1, ts.P1, ts.P2);

                    bool BC = SideOnSide(tr.P1, tr.P2, ts.P2, ts.P3) ||
                              SideOnSide(tr.P2, tr.P3, ts.P2, ts.P3) ||
                              SideOnSide(tr.P3, tr.P1, ts.P2, ts.P3);

                    bool CA = SideOnSide(tr.P1, tr.P2, ts.P3, ts.P1) ||
                              SideOnSide(tr.P2, tr.P3, ts.P3, ts.P1) ||
                              SideOnSide(tr.P3, tr.P1, ts.P3, ts.P1);

                    // Writes one five-slot record. The first three slots are the piece's vertices
                    // with their sign flags, and ind - 3 repeats the first vertex, positive, as
                    // the fourth slot. The fifth slot is -1 until ColorizeTriangles sets it. For
                    // example, the first piece gives 1, 2, 3, 1, -1, with signs on its cut sides.
                    faces.AddItem(AB ? ind : -ind);
                    ind++;
                    faces.AddItem(BC ? ind : -ind);
                    ind++;
                    faces.AddItem(CA ? ind : -ind);
                    ind++;
                    faces.AddItem(ind - 3);
                    faces.AddItem(-1);
                }
            }

            vdPolyface coloring = new vdPolyface(master.Document);
            coloring.FaceList = faces;
            coloring.VertexList = points;
            coloring.Update();
            coloring.Invalidate();

            // Merkin triangloinnin teko piirron yhteydessä, mm. Polyfacen gradient piirtää
            Utility.PropertySet(coloring, "MM_TRICLRNG", 1);

            // sidotaan jaettujen kolmioiden värit värikartan korkeusrajoihin
            ColorizeTriangles(elevs.ToArray(), colinds.ToArray(), coloring);

            // Attaches the elevation-to-colour map to the polyface. It reads cols at every index
            // of elevs, so cols must be at least as long.
            if (gradient)
            {
                // jos käytössä on värikartta, lisätään se piirrettävään polyfaceen
                ElevatedGradientColors gradientColors = new ElevatedGradientColors();
                ElevatedGradientColors.vdElevatedGradientColorKeyValuePair pair =
                    new ElevatedGradientColors.vdElevatedGradientColorKeyValuePair();
                for (int i = 0; i < elevs.Count; i++)
                {
                    pair.Key = elevs[i];
                    pair.Value = cols[i];
                    gradientColors.Add(pair);
                }

                coloring.GradientColors = gradientColors;
            }

            return coloring;
        }

        /// <summary>
        /// Palauttaa true, jos lyhyemmän sivun molemmat päätepisteet ovat pidemmän sivun janalla
        /// </summary>
        /// <param name="longsidept1"></param>
        /// <param name="longsidept2"></param>
        /// <param name="shortsidept1"></param>
        /// <param name="shortsidept2"></param>
        /// <returns></returns>
        private static bool SideOnSide(gPoint longsidept1, gPoint longsidept2, gPoint shortsidept1, gPoint shortsidept2)
        {
            // The short segment lies within the long one when both of its endpoints lie on it,
            // whichever direction each runs.
            var v1 = PointOnLine(longsidept1, longsidept2, shortsidept1);
            var v2 = PointOnLine(longsidept1, longsidept2, shortsidept2);
            return v1 && v2;
        }

        /// <summary>
        /// Palauttaa true, jos annettu piste on janalla määritellyssä suorassa whitespacen kokoisella vaihteluvälillä
        /// </summary>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <param name="point"></param>
        public static bool PointOnLine(gPoint point1, gPoint point2, gPoint point)
        {
            // The tolerance is in model units and applies to both tests below.
            double whitespace = 0.000001;

            // The first test rejects points farther than the tolerance from the infinite line
            // through the two points.
            if (Math.Abs(Globals.distPointFromLine(point, point1, point2, false)) > whitespace)
            {
                return false;
            }

            // The second test keeps only points between the ends: the two distances add up to the
            // segment length only there. For segment (0,0)-(10,0), the point (4,0) gives 4 + 6 -
            // 10 = 0 and passes, while (12,0) gives 12 + 2 - 10 = 4 and fails.
            if (Math.Abs(point.Distance3D(point1) + point.Distance3D(point2) - point1.Distance3D(point2)) > whitespace)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Kolmion jakaminen annettujen korkeustasojen mukaan
        /// </summary>
        /// <param name="triangle0"></param>
        /// <param name="elevs"></param>
        private static gTriangles SliceTriangle(gTriangle triangle0, double[] elevs)
        {
            // Works in rounds. Each pending triangle is tried against the elevations in order, and
            // the first plane that cuts it replaces it with its pieces for the next round.
            // Triangles that no plane cuts are final. For example, a triangle spanning z 0..10
            // with elevations 3 and 7 is cut at 3 in round one, the piece above 3 is cut at 7 in
            // round two, and round three cuts nothing.
            List<gTriangle> output = new List<gTriangle>();
            List<gTriangle> notProcessed = new List<gTriangle>() { triangle0 };
            List<gTriangle> newSliced = new List<gTriangle>();

            while (true)
            {
                for (int n = 0; n < notProcessed.Count; n++)
                {
                    var triangle = notProcessed[n];
                    bool isSliced = false;

                    foreach (var item in elevs)
                    {
                        var newTriangles = SliceElevation(triangle, item);
                        if (newTriangles != null)
                        {
                            newSliced.AddRange(newTriangles);
                            isSliced = true;
                            // Only one plane is applied per triangle per round; the remaining
                            // planes are tried on the pieces in the next round.
                            break;
                        }
                    }

                    if (!isSliced)
                    {
                        output.Add(triangle);   // valmis eli ei sisällä rajaviivoja
                    }
                }

                // The loop ends only when a round produces no new pieces, which requires
                // SliceElevation to return null for every remaining piece.
                if (newSliced.Count == 0)
                {
                    break;
                }

                notProcessed = new List<gTriangle>();
                notProcessed.AddRange(newSliced);
                newSliced = new List<gTriangle>();
            }

            gTriangles outTriangles = new gTriangles();
            foreach (var item in output)
            {
                outTriangles.AddItem(item);
            }

            return outTriangles;
        }

        /// <summary>
        /// Pilkkoo kolmion korkeustasoviiva kyseisen korkeustason kohdalla
        /// </summary>
        /// <param name="triangle"></param>
        /// <param name="elevation"></param>
        /// <returns></returns>
        private static List<gTriangle> SliceElevation(gTriangle triangle, double elevation)
        {
            List<gTriangle> output = null;

            gPoint cutPoint1, cutPoint2;
            // Intersects the triangle with the horizontal plane z = elevation. Only result code 1
            // is treated as a crossing, with cutPoint1 and cutPoint2 as the ends of the cut
            // segment; any other code leaves output null.
            int side = triangle.IntersectWithPlane(Vector.v001, new gPoint(0, 0, elevation), out cutPoint1, out cutPoint2);

            if (side == 1)  // kolmio leikkaa korkeustasoa
            {
                // kolmion normaali
                Vector normal;
                // The normal comes from the triangle's own vertex order. This lets the inside
                // tests in TriangleDivide use the same winding.
                VectorDraw.Geometry.Vector.CalculateNormal3P(triangle.P1, triangle.P2, triangle.P3, out normal);
                output = TriangleDivide(triangle, normal, cutPoint1, cutPoint2);
            }

            return output;
        }

        /// <summary>
        /// Palauttaa true, jos kyseisten pisteiden sijainti on sama
        /// </summary>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <returns></returns>
        public static bool SamePoint(gPoint point1, gPoint point2)
        {
            // Compares each axis separately, inclusive of the tolerance, so the points match when
            // they lie within a 2e-6 wide box of each other.
            double whitespace = 0.000001;
            return Math.Abs(point1.x - point2.x) <= whitespace &&
                   Math.Abs(point1.y - point2.y) <= whitespace &&
                   Math.Abs(point1.z - point2.z) <= whitespace;
        }

        /// <summary>
        /// Palauttaa true, jos kyseisa piste on annetun kolmion sisäpuolella (paitsi strict = true tapauksille) tai rajaviivalla
        /// </summary>
        /// <param name="triangle"></param>
        /// <param name="normal"></param>
        /// <param name="point"></param>
        /// <param name="strict"></param>
        /// <returns></returns>
        public static bool PointOnTriangle(gTriangle triangle, Vector normal, gPoint point, bool strict)
        {
            // With strict false the offset must reach 1e-6, so points on an edge or very near it
            // fail. With strict true an offset of exactly zero passes, so edge points are
            // accepted.
            double whitespace = 0.000001;
            double fromLine = strict ? 0 : whitespace;

            // sivu P1-P2
            double a = triangle.P2.x - triangle.P1.x;
            double b = triangle.P2.y - triangle.P1.y;
            double c = triangle.P2.z - triangle.P1.z;

            // (n, o, p) is the normal crossed with the edge vector: a vector in the triangle's
            // plane, perpendicular to the edge and pointing to the inner side when the normal
            // follows the vertex order. For the edge (0,0,0)-(1,0,0) with normal (0,0,1) it is
            // (0,1,0).
            double n = normal.y * c - normal.z * b;
            double o = normal.z * a - normal.x * c;
            double p = normal.x * b - normal.y * a;

            double q = n * triangle.P1.x + o * triangle.P1.y + p * triangle.P1.z;
            // The signed offset of the point from the edge line along that vector; a negative
            // value means outside. For triangle (0,0),(1,0),(0,1), the point (0.2,0.2) gives 0.2
            // on this side.
            q = n * point.x + o * point.y + p * point.z - q;
            if (q < fromLine)
            {
                return false;
            }

            // sivu P2-P3
            a = triangle.P3.x - triangle.P2.x;
            b = triangle.P3.y - triangle.P2.y;
            c = triangle.P3.z - triangle.P2.z;

            n = normal.y * c - normal.z * b;
            o = normal.z * a - normal.x * c;
            p = normal.x * b - normal.y * a;

            q = n * triangle.P2.x + o * triangle.P2.y + p * triangle.P2.z;
            q = n * point.x + o * point.y + p * point.z - q;
            if (q < fromLine)
            {
                return false;
            }

            // sivu P3-P1
            a = triangle.P1.x - triangle.P3.x;
            b = triangle.P1.y - triangle.P3.y;
            c = triangle.P1.z - triangle.P3.z;

            n = normal.y * c - normal.z * b;
            o = normal.z * a - normal.x * c;
            p = normal.x * b - normal.y * a;

            q = n * triangle.P3.x + o * triangle.P3.y + p * triangle.P3.z;
            q = n * point.x + o * point.y + p * point.z - q;
            if (q < fromLine)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Jaettu kolmio, point1 ja point2 kolmion rajaviivalla
        /// </summary>
        /// <param name="triangle"></param>
        /// <param name="normal"></param>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <returns></returns>
        public static List<gTriangle> TriangleDivide(gTriangle triangle, Vector normal, gPoint point1, gPoint point2)
        {
            // A cut segment whose ends coincide, such as a plane touching only one vertex, splits
            // nothing.
            if (SamePoint(point1, point2))
            {
                return null;
            }

            // Each point receives the cut line's intersection with one side: P1-P2, P2-P3 and
            // P3-P1 respectively.
            gPoint iPoint1 = new gPoint();
            gPoint iPoint2 = new gPoint();
            gPoint iPoint3 = new gPoint();

            // sivut joiden kanssa halkaisuviiva leikkaa
            bool side12 = Globals.IntersectionLL3D(triangle.P1, triangle.P2, point1, point2, iPoint1) == 1 &&
                                        PointOnLine(triangle.P1, triangle.P2, iPoint1) &&
                                        PointOnLine(point1, point2, iPoint1);
            bool side23 = Globals.IntersectionLL3D(triangle.P2, triangle.P3, point1, point2, iPoint2) == 1 &&
                                        PointOnLine(triangle.P2, triangle.P3, iPoint2) &&
                                        PointOnLine(point1, point2, iPoint2);
            bool side31 = Globals.IntersectionLL3D(triangle.P3, triangle.P1, point1, point2, iPoint3) == 1 &&
                                        PointOnLine(triangle.P3, triangle.P1, iPoint3) &&
                                        PointOnLine(point1, point2, iPoint3);

            // A cut through a vertex hits both sides that meet there, so all three flags may be
            // set. The duplicate is cleared so that the case falls into a two-side branch. For
            // example, a cut through P2 and the middle of P3-P1 makes iPoint1 and iPoint2 both
            // equal P2, so side23 is cleared and the side12/side31 branch splits the triangle at
            // iPoint1.
            if (side12 && side23 && side31)
            {
                if (SamePoint(iPoint1, triangle.P2) && SamePoint(iPoint2, triangle.P2))
                {
                    side23 = false;
                }
                if (SamePoint(iPoint2, triangle.P3) && SamePoint(iPoint3, triangle.P3))
                {
                    side31 = false;
                }
                if (SamePoint(iPoint3, triangle.P1) && SamePoint(iPoint1, triangle.P1))
                {
                    side12 = false;
                }
            }

            // Capacity five matches the largest result, the case where both cut ends are inside.
            List<gTriangle> output = new List<gTriangle>(5);

            // halkaisuviiva leikkaa kahta sivua
            if (side12 && side23)
            {
                // This branch handles a cut that cuts off corner P2. A hit at P2 itself only
                // touches that corner, and hits at P1 and P3 run along side P3-P1, so neither
                // splits anything.
                if (SamePoint(iPoint1, triangle.P2) || SamePoint(iPoint2, triangle.P2))   // kyseessa on kolmion kulmaan päättyvä halkaisuviiva
                {
                    return null;
                }
                if (SamePoint(iPoint1, triangle.P1) && SamePoint(iPoint2, triangle.P3))
                {
                    return null;
                }
                // The cut runs from vertex P1 to side P2-P3, giving two triangles.
                if (SamePoint(iPoint1, triangle.P1))
                {
                    output.Add(new gTriangle(triangle.P1, triangle.P2, iPoint2));
                    output.Add(new gTriangle(triangle.P1, iPoint2, triangle.P3));
                    return output;
                }
                if (SamePoint(iPoint2, triangle.P3))
                {
                    output.Add(new gTriangle(triangle.P1, iPoint1, triangle.P3));
                    output.Add(new gTriangle(iPoint1, triangle.P2, triangle.P3));
                    return output;
                }
                // General case: a corner triangle at P2, plus the quadrilateral P1, iPoint1,
                // iPoint2, P3 split along P1-iPoint2.
                output.Add(new gTriangle(iPoint1, triangle.P2, iPoint2));
                if (gPoint.Distance3D(triangle.P1, iPoint2) < gPoint.Distance3D(triangle.P3, iPoint1))
                {
                    output.Add(new gTriangle(triangle.P1, iPoint1, iPoint2));
                    output.Add(new gTriangle(triangle.P1, iPoint2, triangle.P3));
                }
                else
                {
                    output.Add(new gTriangle(triangle.P1, iPoint1, iPoint2));
                    output.Add(new gTriangle(triangle.P1, iPoint2, triangle.P3));
                }

                return output;

            }
            else if (side12 && side31)
            {
                // This branch handles the corner at P1. Hits at P2 and P3 together run along side
                // P2-P3 and split nothing.
                if (SamePoint(iPoint1, triangle.P1) || SamePoint(iPoint3, triangle.P1))   // kyseessa on kolmion kulmaan päättyvä halkaisuviiva
                {
                    return null;
                }
                if (SamePoint(iPoint1, triangle.P2) && SamePoint(iPoint3, triangle.P3))
                {
                    return null;
                }
                // The cut runs from vertex P2 to side P3-P1.
                if (SamePoint(iPoint1, triangle.P2))
                {
                    output.Add(new gTriangle(triangle.P1, triangle.P2, iPoint3));
                    output.Add(new gTriangle(iPoint3, triangle.P2, triangle.P3));
                    return output;
                }
                if (SamePoint(iPoint3, triangle.P3))
                {
                    output.Add(new gTriangle(triangle.P1, iPoint1, triangle.P3));
                    output.Add(new gTriangle(iPoint1, triangle.P2, triangle.P3));
                    return output;
                }
                // A corner triangle at P1. The quadrilateral iPoint1, P2, P3, iPoint3 is split
                // along its shorter diagonal: P2-iPoint3 if that is shorter than P3-iPoint1,
                // otherwise iPoint1-P3.
                output.Add(new gTriangle(triangle.P1, iPoint1, iPoint3));
                if (gPoint.Distance3D(triangle.P2, iPoint3) < gPoint.Distance3D(triangle.P3, iPoint1))
                {
                    output.Add(new gTriangle(iPoint1, triangle.P2, iPoint3));
                    output.Add(new gTriangle(iPoint3, triangle.P2, triangle.P3));
                }
                else
                {
                    output.Add(new gTriangle(iPoint1, triangle.P3, iPoint3));
                    output.Add(new gTriangle(iPoint1, triangle.P2, triangle.P3));
                }

                return output;
            }
            else if (side23 && side31)
            {
                // This branch handles the corner at P3. Hits at P2 and P1 together run along side
                // P1-P2 and split nothing.
                if (SamePoint(iPoint2, triangle.P3) || SamePoint(iPoint3, triangle.P3))
                {
                    return null;    // osuu kolmion pisteeseen
                }
                if (SamePoint(iPoint2, triangle.P2) && SamePoint(iPoint3, triangle.P1))
                {
                    return null;
                }
                if (SamePoint(iPoint2, triangle.P2))
                {
                    output.Add(new gTriangle(triangle.P1, triangle.P2, iPoint3));
                    output.Add(new gTriangle(iPoint3, triangle.P2, triangle.P3));
                    return output;
                }
                if (SamePoint(iPoint3, triangle.P1))
                {
                    output.Add(new gTriangle(triangle.P1, triangle.P2, iPoint2));
                    output.Add(new gTriangle(triangle.P1, iPoint2, triangle.P3));
                    return output;
                }
                // A corner triangle at P3. The quadrilateral P1, P2, iPoint2, iPoint3 is split
                // along P2-iPoint3 when that is shorter than P1-iPoint2, otherwise along
                // P1-iPoint2.
                output.Add(new gTriangle(iPoint3, iPoint2, triangle.P3));
                if (gPoint.Distance3D(triangle.P2, iPoint3) < gPoint.Distance3D(triangle.P1, iPoint2))
                {
                    output.Add(new gTriangle(triangle.P1, triangle.P2, iPoint3));
                    output.Add(new gTriangle(iPoint3, triangle.P2, iPoint2));
                }
                else
                {
                    output.Add(new gTriangle(triangle.P1, triangle.P2, iPoint2));
                    output.Add(new gTriangle(triangle.P1, iPoint2, iPoint3));
                }

                return output;
            }

            // halkaisuviivan päätepisteet kolmion sisäpuolella
            bool point1InThis = PointOnTriangle(triangle, normal, point1, false);
            bool point2InThis = PointOnTriangle(triangle, normal, point2, false);

            // With both ends inside, point1 is fanned to the three sides. The fan triangle that
            // holds point2 is then fanned again around point2, giving five triangles. If several
            // hold point2, the last match wins. If none holds it by the tolerance, for example
            // when point2 is on a fan edge, tg stays null and only the three fan triangles are
            // returned.
            if (point1InThis && point2InThis)
            {
                gTriangle tInner = new gTriangle(triangle.P1, triangle.P2, point1);
                gTriangle tOuter1 = new gTriangle(triangle.P2, triangle.P3, point1);
                gTriangle tOuter2 = new gTriangle(triangle.P3, triangle.P1, point1);
                gTriangle tg = null;
                if (PointOnTriangle(tInner, normal, point2, false))
                {
                    tg = tInner;
                }
                if (PointOnTriangle(tOuter1, normal, point2, false))
                {
                    tg = tOuter1;
                }
                if (PointOnTriangle(tOuter2, normal, point2, false))
                {
                    tg = tOuter2;
                }
                // These are reference comparisons, so only the exact object stored in tg is
                // skipped.
                if (tInner != tg)
                {
                    output.Add(tInner);
                }
                if (tOuter1 != tg)
                {
                    output.Add(tOuter1);
                }
                if (tOuter2 != tg)
                {
                    output.Add(tOuter2);
                }
                if (tg != null)
                {
                    output.Add(new gTriangle(tg.P1, tg.P2, point2));
                    output.Add(new gTriangle(tg.P2, tg.P3, point2));
                    output.Add(new gTriangle(tg.P3, tg.P1, point2));
                }

                return output;
            }

            // Sisäpisteen haarautuminen
            if (point1InThis ^ point2InThis)
            {
                gPoint iPoint = point1InThis ? point1 : point2;
                if (side12)
                {
                    output.Add(new gTriangle(triangle.P2, triangle.P3, iPoint));
                    output.Add(new gTriangle(triangle.P3, triangle.P1, iPoint));
                    if (SamePoint(iPoint1, triangle.P1) || SamePoint(iPoint1, triangle.P2))
                    {
                        output.Add(new gTriangle(triangle.P1, triangle.P2, iPoint));
                    }
                    else
                    {
                        output.Add(new gTriangle(triangle.P1, iPoint1, iPoint));
                        output.Add(new gTriangle(iPoint1, triangle.P2, iPoint));
                    }
                    return output;
                }
                else if (side23)
                {
                    output.Add(new gTriangle(triangle.P1, triangle.P2, iPoint));
                    output.Add(new gTriangle(triangle.P3, triangle.P1, iPoint));
                    if (SamePoint(iPoint2, triangle.P2) || SamePoint(iPoint2, triangle.P3))
                    {
                        output.Add(new gTriangle(triangle.P2, triangle.P3, iPoint));
                    }
                    else
                    {
                        output.Add(new gTriangle(triangle.P2, iPoint2, iPoint));
                        output.Add(new gTriangle(iPoint2, triangle.P3, iPoint));
                    }
                    return output;
                }
                else if (side31)
                {
                    output.Add(new gTriangle(triangle.P1, triangle.P2, iPoint));
                    output.Add(new gTriangle(triangle.P2, triangle.P3, iPoint));
                    if (SamePoint(iPoint3, triangle.P1) || SamePoint(iPoint3, triangle.P3))
                    {
                        output.Add(new gTriangle(triangle.P3, triangle.P1, iPoint));
                    }
                    else
                    {
                        output.Add(new gTriangle(triangle.P1, iPoint, iPoint3));
                        output.Add(new gTriangle(iPoint3, iPoint, triangle.P3));
                    }
                    return output;
                }
            }

            // Any other layout returns null. SliceElevation passes that on, and the triangle then
            // counts as not cut by this elevation.
            return null;
        }

        /// <summary>
        /// Värittää halkaistut kolmiot väritason korkeuden mukaan
        /// </summary>
        /// <param name="elevs"></param>
        /// <param name="colinds"></param>
        /// <param name="triangulation"></param>
        private static void ColorizeTriangles(double[] elevs, int[] colinds, vdPolyface triangulation)
        {
            // Walks the five-slot records. Math.Abs removes the edge-visibility sign, and the
            // fourth slot is skipped because it repeats the first vertex.
            for (int i = 0; i < triangulation.FaceList.Count - 4; i += 5)
            {
                int i1 = Math.Abs(triangulation.FaceList[i]) - 1;
                int i2 = Math.Abs(triangulation.FaceList[i + 1]) - 1;
                int i3 = Math.Abs(triangulation.FaceList[i + 2]) - 1;

                double c1 = triangulation.VertexList[i1].z;
                double c2 = triangulation.VertexList[i2].z;
                double c3 = triangulation.VertexList[i3].z;

                // The colour band is chosen from the highest vertex. Since pieces do not cross any
                // plane, that vertex places the whole piece.
                double maxc = Math.Max(c1, Math.Max(c2, c3));
                // Heights above every elevation get the last colour. Otherwise the first elevation
                // at or above maxc wins, which is the lowest band only when elevs ascend. For
                // elevs 10, 20, 30 and colours a, b, c: a max of 20 gives b, 25 gives c, and 35
                // falls back to c.
                int cindex = colinds[colinds.Length - 1];

                for (int j = 0; j < colinds.Length; j++)
                {
                    if (maxc <= elevs[j])
                    {
                        cindex = colinds[j];
                        break;
                    }
                }
                triangulation.FaceList[i + 4] = cindex;
            }
        }

        /// <summary>
        /// Värikartan väri annetulle korkeudelle
        /// </summary>
        /// <param name="elevs">Korkeudet</param>
        /// <param name="colors"> Värit</param>
        /// <param name="elevation"></param>
        /// <returns></returns>
        public static Color GradientColor(double[] elevs, Color[] colors, double elevation)
        {
            int lastColor = elevs.Length - 1;
            // Heights outside the range are clamped to the end colours. A single-entry array
            // always returns at one of these two checks.
            if (elevation <= elevs[0])
            {
                return colors[0];
            }
            else if (elevation >= elevs[lastColor])
            {
                return colors[lastColor];
            }

            double elevation1 = elevs[0];
            double elevation2 = elevs[1];

            Color color1 = colors[0];
            Color color2 = colors[1];

            // Finds the pair of elevations that brackets the height; this assumes elevs ascend.
            for (int j = 0; j < lastColor; j++)
            {
                if (elevation >= elevs[j] && elevation <= elevs[j + 1])
                {
                    elevation1 = elevs[j];
                    elevation2 = elevs[j + 1];
                    color1 = colors[j];
                    color2 = colors[j + 1];
                    break;
                }
            }

            // Interpolates each RGB channel linearly; the casts truncate and the alpha is 255. For
            // elevs 0 and 10 with colours (0,0,0) and (200,100,0), a height of 2.5 gives pos 0.25
            // and the colour (50,25,0).
            double pos = (elevation - elevation1) / (elevation2 - elevation1);
            return Color.FromArgb((byte)(color1.R + (color2.R - color1.R) * pos),
                                                  (byte)(color1.G + (color2.G - color1.G) * pos),
                                                  (byte)(color1.B + (color2.B - color1.B) * pos));
        }

        /// <summary>
        /// Euclidean distance in RGB space that ignores alpha; it ranges from 0 to about 441.7.
        /// </summary>
        private static double ColorDistance(System.Drawing.Color col1, System.Drawing.Color col2)
        {
            return Math.Sqrt(0 + 
                (col1.R - col2.R) * (col1.R - col2.R) + 
                (col1.G - col2.G) * (col1.G - col2.G) + 
                (col1.B - col2.B) * (col1.B - col2.B));
        }

        /// <summary>
        /// Talentaa "lähimmän" Autocad-värin annetun RGB-värin takia
        /// </summary>
        /// <param name="master"></param>
        /// <param name="color"></param>
        /// <returns></returns>
        public static short GetNearestPaletteIndex(MasterForm master, System.Drawing.Color color)
        {
            // Without a palette the method returns index 0.
            vdPalette palette = (vdPalette)master.Document.Palette;
            if (palette == null)
            {
                return 0;
            }
                
            // The foreground colour's distance is the starting threshold. An entry is chosen only
            // when strictly closer than that and than all earlier entries, so ties keep the lower
            // index. If no entry qualifies, index 6 is returned.
            double distanceToFirstInPalette = ColorDistance(palette.Forground, color);
            short closest = 6; // red

            for (short i = 0; i < palette.Count; i++)
            {
                double tmp = ColorDistance(palette[i].AsSystemColor(), color);
                if (tmp < distanceToFirstInPalette)
                {
                    closest = i;
                    distanceToFirstInPalette = tmp;
                }
            }

            return closest;
        }

        /// <summary>
        /// Returns five palette indices stepping evenly from color0 to color4. With color4 at 0 and
        /// color0 at 1, the value 0.75 gives a colour three quarters of the way toward color0, 0.5
        /// the midpoint, and 0.25 one quarter.
        /// </summary>
        private static short[] GetGradientIndicies(MasterForm master, Color color0, Color color4)
        {
            double[] elevs = new double[2] { 0, 1 };
            Color[] cols = new Color[2] { color4, color0 };
            Color color1 = GradientColor(elevs, cols, 0.75);
            Color color2 = GradientColor(elevs, cols, 0.5);
            Color color3 = GradientColor(elevs, cols, 0.25);

            return new short[] { 
                GetNearestPaletteIndex(master, color0), 
                GetNearestPaletteIndex(master, color1),
                GetNearestPaletteIndex(master, color2),
                GetNearestPaletteIndex(master, color3),
                GetNearestPaletteIndex(master, color4) };
        }
    }
    /** @}*/ // LandXML-MM
}
