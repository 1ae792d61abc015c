/*
 * Imports a text survey file into a VectorDraw document as points and polylines. ModelRead reads
 * the file line by line. On a PointList or LineList keyword it hands the same reader to ReadPoints
 * or ReadLines, which consume that section's begin/end block and parse each record with
 * ReadPointFromLine or ReadLineFromLine. ReadLines calls ReadPoints for each line's nested point
 * list. Results collect in a Ground object and are turned into vdPolyline and vdPoint entities,
 * tagged with code and number XProperties, only after parsing finishes. Any parse exception makes
 * ModelRead return false.
 */
namespace mm;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.CommandActions;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

internal static class SBGGeo
{
    /// <summary>
    /// Invariant culture makes coordinates with a dot decimal separator parse the same under any
    /// system locale.
    /// </summary>
    private static NumberFormatInfo numformat = CultureInfo.InvariantCulture.NumberFormat;

    /// <summary>
    /// One parsed point record; its strings stay null and its coordinates zero when the record has
    /// fewer than five fields.
    /// </summary>
    private struct Point
    {
        public string Code;  // identity
        public string Number;
        public string CRpoint;
        public string stdev;

        public double N, E, Z; //spatial location, coordinates
    }

    /// <summary>
    /// A record from a LineList block, holding the points of its nested PointList.
    /// </summary>
    private class Line
    {
        public string Number;
        public string Code;

        /// <summary>
        /// Second header field, parsed by ReadLineFromLine; ModelRead does not use it.
        /// </summary>
        public double mystery;

        public List<Point> Points = new List<Point>();

        public Line() { }
    }

    private class Attribute
    {
        public string Name;
        public string Value;

        public Attribute() { }
    }

    /// <summary>
    /// Collects all parsed records before any entity is created in the document.
    /// </summary>
    private class Ground
    {
        public List<Point> Points = new List<Point>();
        public List<Line> Lines = new List<Line>();
        public List<Attribute> Attributes = new List<Attribute>();

        public Ground() { }
    };

    private static int counter = 0;
    private static int totalcount = 1;

    /// <summary>
    /// Returns true once every section has parsed and the entities have been added, and false if
    /// the file could not be read or any record failed to parse.
    /// </summary>
    public static bool ModelRead(MasterForm master, vdDocument doc, string from)
    {
        counter = 0;

        bool bZoomExtents = true;

        System.IO.StreamReader m_Stream = null;

        // Open the file
        try { m_Stream = new StreamReader(from); }
        catch { }

        Ground ground = new Ground();

        try
        {
            doc.ActionScaleMode = ActionGetTranfromSelection.ScaleModeFlag.NormalScale;
            doc.EnableAutoGripOn = true;
            // Loads the New.vdcl template from the application folder before any entities are
            // added.
            doc.TryOpen(Application.StartupPath + "\\New.vdcl");
            doc.InsUnits = vdDocument.InsUnitsEnum.InsUnitMeters;
            // The finally block below clears the wait cursor on both success and failure.
            Application.UseWaitCursor = true;

            NumberFormatInfo numformat = CultureInfo.InvariantCulture.NumberFormat;
            
            string kl;
            // If opening failed, the stream is still null, so this first EndOfStream check throws
            // into the outer catch and the method returns false.
            while (!m_Stream.EndOfStream)
            {
                kl = m_Stream.ReadLine().Trim();


                // AttributeList is matched but not consumed; its lines then pass through this loop
                // and are ignored unless one starts with a section keyword.
                try
                {
                    // Each reader continues from the keyword line through its own begin/end block,
                    // so this loop resumes after the section. A later section of the same kind
                    // replaces the earlier list instead of extending it.
                    if (kl.StartsWith("PointList", StringComparison.InvariantCultureIgnoreCase))
                    {
                        ground.Points = ReadPoints(ref m_Stream);
                    }
                    else if (kl.StartsWith("LineList", StringComparison.InvariantCultureIgnoreCase))
                    {
                        ground.Lines = ReadLines(ref m_Stream);
                    }
                    else if (kl.StartsWith("AttributeList", StringComparison.InvariantCultureIgnoreCase))
                    { }
                }
                // A section that cannot be read fails the whole import, rather than dropping its
                // data and reading on inside its block.
                catch { m_Stream.Close(); return false; }
            }

            m_Stream.Close();
        }
        catch { return false; }
        finally { Application.UseWaitCursor = false; }

        // Entities are built only after the whole file has parsed, so a failed read adds none,
        // though the settings and template load above have already run.
        string layerkoodi = "3";
        vdLayer layer = Utility.GroundLayerEnsure(doc, layerkoodi);

        // Each Line becomes one polyline with its points as vertices in file order, with easting
        // passed as X and northing as Y.
        foreach (Line li in ground.Lines)
        {
            vdPolyline pline = new vdPolyline(doc);
            foreach (Point po in li.Points)
            {
                pline.VertexList.Add(new gPoint(po.E, po.N, po.Z));
            }

            vdXProperty aa = new vdXProperty();
            aa.Name = "MM_SBGCD"; 

            // The code tag comes from the first vertex, not from the line header's Code; a line
            // with no points or no code gets an empty string.
            aa.PropValue = li.Points.Count == 0 || li.Points[0].Code == null ? "" : li.Points[0].Code;
            pline.XProperties.Add(aa);


            pline.Layer = layer;
            doc.ActiveLayOut.Entities.Add(pline);
            pline.Update();
            pline.Invalidate();
        }
            

        // Every standalone point becomes a vdPoint tagged with its code (MM_SBGCD) and number
        // (MM_SBGNR), with null values stored as empty strings.
        foreach (Point po in ground.Points)
        {
            gPoint location = new gPoint(po.E, po.N, po.Z); //koordinaatit
            vdPoint pisiste = new vdPoint(doc, location);

            vdXProperty aa = new vdXProperty();
            aa.Name = "MM_SBGCD";
            
            aa.PropValue = po.Code == null ? "" : po.Code;
            pisiste.XProperties.Add(aa);

            aa = new vdXProperty();
            aa.Name = "MM_SBGNR";
            
            aa.PropValue = po.Number == null ? "" : po.Number;
            pisiste.XProperties.Add(aa);

            pisiste.Layer = layer;
            doc.ActiveLayOut.Entities.Add(pisiste);
            pisiste.Update();
            pisiste.Invalidate();
                
        }
        
        // bZoomExtents is always true here, so the zoom runs once after all entities are in.
        if (bZoomExtents) { doc.CommandAction.Zoom("E", null, null); }

        return true;
    }

    /// <summary>
    /// Parses the part of a Point record after the keyword; for example, '12', 6700000.5,
    /// 2500000.25, 10.1, '/m' gives Number 12, N 6700000.5, E 2500000.25, Z 10.1 and Code /m.
    /// </summary>
    private static Point ReadPointFromLine(string line)
    {
        Point returnpoint = new Point();

        string[] fields = line.Split(',');
        int dims = fields.Length;

        if (dims >= 5)
        {
            // Drops the first and last character of the trimmed field as quotes; a field shorter
            // than two characters makes Substring throw.
            returnpoint.Number = fields[0].Trim().Substring(1, fields[0].Trim().Length - 2);

            // The second field is stored as N and the third as E. A malformed number throws
            // FormatException, which ModelRead turns into a false result.
            returnpoint.N = double.Parse(fields[1], numformat); //x-coordinate
            returnpoint.E = double.Parse(fields[2], numformat); //y-cordinate
            returnpoint.Z = double.Parse(fields[3], numformat); //z-coordinate

            string str = fields[4].Trim();
            returnpoint.Code = str.Length > 1 ? str.Substring(1, str.Length - 2) : ""; // '/m' -> /m
            
            // Optional trailing fields use the same quote stripping, so a field of one character
            // or less becomes an empty string.
            if (dims == 6)
            {
                str = fields[5].Trim();
                returnpoint.CRpoint = str.Length > 1 ? str.Substring(1, str.Length - 2) : "";
            }

            if (dims == 7)
            {
                str = fields[6].Trim();
                returnpoint.stdev = str.Length > 1 ? str.Substring(1, str.Length - 2) : "";
            }
        }

        return returnpoint;
    }

    /// <summary>
    /// Reads one begin/end block, starting on the line after the PointList keyword. For example,
    /// begin raises the depth to 1, each Point line at depth 1 is parsed, and end returns the depth
    /// to 0 and stops. Point lines in deeper nested blocks are skipped.
    /// </summary>
    private static List<Point> ReadPoints(ref StreamReader rdr)
    {
        List<Point> retList = new List<Point>();

        int xcnt = 0;

        string iString;
        while (!rdr.EndOfStream)
        {
            iString = rdr.ReadLine().Trim();
            
            if (xcnt == 1 && iString.StartsWith("Point", StringComparison.InvariantCultureIgnoreCase))
            {
                retList.Add(ReadPointFromLine(iString.Substring(5).Trim()));
            }
            else if (iString.StartsWith("begin", StringComparison.InvariantCultureIgnoreCase)) xcnt++;
            else if (iString.StartsWith("end", StringComparison.InvariantCultureIgnoreCase)) xcnt--;

            // Checked after every line, so if the first line read is not begin, the loop stops at
            // once with an empty list, having consumed that line.
            if (xcnt == 0) break;
        }

        return retList;
    }

    /// <summary>
    /// Parses the Line header after the keyword as a quoted number, a numeric field and a quoted
    /// code; fewer than three fields leaves an empty Line.
    /// </summary>
    private static Line ReadLineFromLine(string line)
    {
        Line retline = new Line();

        string[] fields = line.Split(',');
        int dims = fields.Length;
        if (dims >= 3)
        {
            retline.Number = fields[0].Trim().Substring(1, fields[0].Trim().Length - 2);
            retline.mystery = double.Parse(fields[1], numformat);
            string str = fields[2].Trim();
            retline.Code = str.Length > 1 ? str.Substring(1, str.Length - 2) : ""; // '/m' -> /m
        }

        return retline;
    }

    /// <summary>
    /// Uses the same depth scheme as ReadPoints, but each Line record at depth 1 opens an inner
    /// loop with its own counter.
    /// </summary>
    private static List<Line> ReadLines(ref StreamReader rdr)
    {
        List<Line> retLines = new List<Line>();

        int xcnt = 0;

        string iString;
        while (!rdr.EndOfStream)
        {
            iString = rdr.ReadLine().Trim();

            if (xcnt == 1 && iString.StartsWith("Line", StringComparison.InvariantCultureIgnoreCase))
            {
                Line thisline = ReadLineFromLine(iString.Substring(4).Trim());
                // cnt counts only this record's begin/end lines, so its closing end is consumed
                // here and the outer depth xcnt stays at 1. A nested PointList is read wholly by
                // ReadPoints.
                int cnt = 0;
                while (!rdr.EndOfStream)
                {
                    iString = rdr.ReadLine().Trim();
                    
                    if (iString.StartsWith("PointList", StringComparison.InvariantCultureIgnoreCase))
                    {
                        thisline.Points = ReadPoints(ref rdr);
                    }
                    else if (iString.StartsWith("begin", StringComparison.InvariantCultureIgnoreCase)) cnt++;
                    else if (iString.StartsWith("end", StringComparison.InvariantCultureIgnoreCase)) cnt--;

                    // The record is added when its block closes. If the line after the header is
                    // not begin, cnt is still 0 and the record is added right after that line.
                    if (cnt == 0)
                    { retLines.Add(thisline); break; }
                }
            }
            else if (iString.StartsWith("begin", StringComparison.InvariantCultureIgnoreCase)) xcnt++;
            else if (iString.StartsWith("end", StringComparison.InvariantCultureIgnoreCase)) xcnt--;

            if (xcnt == 0) break;
        }

        return retLines;
    }

}
