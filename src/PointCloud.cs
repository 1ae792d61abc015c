using DevComponents.DotNetBar;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using VectorDraw.Geometry;

/*
This file implements handling of 3D point clouds.

LAS/LAZ is intended as the primary file format. The secondary PTX and TXT formats are read
here as text files.
 */

namespace mm
{
    /*
    PointCloud class provides tools for point cloud processing.
     */
    internal static class PointCloud
    {
        /*
        Since LAS/LAZ is the primary file format, disk export/import dialogs should use the following file type filter.
         */
        public const string PointCloudFilter = "LAS/LAZ (*.las,*.laz)|*.las;*.laz";

        /*
        CloudPoint -class holds one point from a point cloud. It contains xyz-coordinates.
        Additionally there is a byte for each RGB-channel.
         */
        public class CloudPoint
        {
            /// <summary>
            /// Channels default to 127, mid-grey, so a point built from coordinates alone still has
            /// a visible colour.
            /// </summary>
            public byte R { get; set; } = 127;
            public byte G { get; set; } = 127;
            public byte B { get; set; } = 127;

            /*
            The default constructor assigns a given XYZ -coordinates. A color value is optional.
             */
            public CloudPoint(double x, double y, double z)
            {
                X = x;
                Y = y;
                Z = z;
            }

            public CloudPoint(double x, double y, double z, byte r, byte g, byte b)
            {
                X = x;
                Y = y;
                Z = z;
                R = r;
                G = g;
                B = b;
            }

            /// <summary>
            /// Takes colour channels in the 0..1 range; SetRGB scales them to bytes.
            /// </summary>
            public CloudPoint(double x, double y, double z, double r, double g, double b)
            {
                X = x;
                Y = y;
                Z = z;
                SetRGB(r, g, b);
            }

            public double X { get; set; }
            public double Y { get; set; }
            public double Z { get; set; }

            /*
            SetRGB assign a new color and it is double indexed.
             */
            private void SetRGB(double r, double g, double b)
            {
                // Scales by 255 and clamps so that out-of-range input cannot wrap a byte: 0.5
                // gives 127, 1.2 clamps to 255 and -0.1 to 0.
                R = (byte)Math.Min(255, Math.Max(0, (int)(r * 255)));
                G = (byte)Math.Min(255, Math.Max(0, (int)(g * 255)));
                B = (byte)Math.Min(255, Math.Max(0, (int)(b * 255)));
            }

            /*
            GetVDFColor and SetVDFColor convert an integral VectorDraw color scheme to the format of CloudPoint
            and vice versa.
             */
            public int GetVDFColor()
            {
                // Packs the colour as 0xAARRGGBB with alpha forced to 0xFF; unchecked lets the
                // value above int.MaxValue wrap to a negative int. R=255, G=128, B=0 gives
                // 0xFFFF8000.
                return unchecked((int)(0xFF000000 | (R << 16) | (G << 8) | B));
            }

            public void SetVDFColor(int color)
            {
                // The alpha byte is ignored; only the low 24 bits are read back.
                R = (byte)((color >> 16) & 0xFF);
                G = (byte)((color >> 8) & 0xFF);
                B = (byte)(color & 0xFF);
            }
        }

        /*
        UnknownRead imports undefined XYZ text files line by line by using the given format
        settings. This subroutine is implemented here as a helper.
         */
        public static bool UnknownRead(MasterForm master, string filename, UnknownCloudPointFormatSettings settings, out CloudPoint[] points, out string message)
        {
            // shared objects
            points = null;
            message = null;
            // A null settings object returns false with both out values still null, so the caller
            // gets no message.
            if (settings == null)
                return false;

            // declarations
            bool success = false;
            StreamReader input = null;
            List<CloudPoint> cloudPoints = new List<CloudPoint>();

            int lines = 0;
            int pointCount = 0;
            int colorCount = 0;
            int rejected = 0;

            // open an input text stream
            try
            {
                // An unopenable file leaves input null, and the method then returns false without
                // a message.
                input = new StreamReader(filename);
            }
            catch { }

            // process the stream
            if (input != null)
            {
                try
                {
                    // pre-split is a property of settings and it contains this method's major logic
                    // to keep this helper as short as possible
                    UnknownPointFormatSettings.SplitSettings split = settings.GetSplitSettings();

                    // read the stream line-by-line
                    while (!input.EndOfStream)
                    {
                        // optionally give the user some hope
                        master.Progress.Percent(Utility.Percent(input.BaseStream.Position, input.BaseStream.Length));

                        // read one line
                        string content = input.ReadLine();
                        lines++;

                        // interpret one line
                        UnknownPointFormatSettings.LineValues values = settings.LineToSeparatedValues(content, split);

                        // treat values and assign them to proper fields of CloudPoint
                        if (values.Nok && values.Eok && values.Zok)
                        {
                            CloudPoint point;
                            // The 0..255 channels win over the 0..1 channels when both were
                            // parsed.
                            if (values.R256ok || values.G256ok || values.B256ok)
                            {
                                // E goes to X and N to Y, so easting and northing are swapped into
                                // drawing order.
                                point = new CloudPoint(values.E, values.N, values.Z, values.R256, values.G256, values.B256);
                            }
                            else if (values.R1ok || values.G1ok || values.B1ok)
                            {
                                point = new CloudPoint(values.E, values.N, values.Z, values.R1, values.G1, values.B1);
                            }
                            else
                            {
                                point = new CloudPoint(values.E, values.N, values.Z);
                                // Counts points that took the default grey, and the message
                                // reports these as changed colour values.
                                colorCount++;
                            }

                            cloudPoints.Add(point);
                            pointCount++;
                        }
                        else rejected++;
                    }

                    // Any exception while reading discards every point read so far, because points
                    // is only assigned on success.
                    success = true;
                }
                catch { success = false; }

                // make a success
                if (success)
                    points = cloudPoints.ToArray();

                // close the input stream
                input.Close();
            }

            if (success)
            {
                // The message is in Finnish and states how many lines were read and how many
                // points were imported.
                message = lines + " rivin tiedostosta tuotu " + pointCount + " pisteen pistepilvi.\n";
                if (colorCount > 0)
                    message = message + colorCount + " pisteen väriarvoa muutettu.\n";
                if (rejected > 0)
                    message = message + rejected + " riviä hylätty.";
            }

            return success;
        }

        /*
        PtxRead is an initial version of PTX-file reader.

        Reading is only a subset of the PTX-protocol and partial with some quite hard assumptions:
        -	each 3D image starts with 10 header rows, which give the image size and a transformation
            matrix
        -	7-values colored rows: XYZ, I, R, G, B
        -	rows with zero coordinates are rejected
         */
        public static bool PtxRead(MasterForm master, string filename, out CloudPoint[] points, out string message)
        {
            // shared objects
            points = null;
            message = null;

            // declarations
            bool success = false;
            StreamReader input = null;
            List<CloudPoint> cloudPoints = new List<CloudPoint>();

            int lines = 0;
            int rejected = 0;
            int blocks = 0;
            int singulars = 0;

            try
            {
                // number format applies only once in settings (and this) but PTX-specific
                NumberFormatInfo ptx = CultureInfo.InvariantCulture.NumberFormat;

                // open an input text stream
                input = new StreamReader(filename);

                if (input != null)
                {
                    try
                    {
                        // read the stream line-by-line
                        bool readInfoRows = false;  // true; read the row of headers once in 3D image or false; read data in cloud image
                        int singularMax = 0;        // count of single values in a row
                        int singularPos = 0;        // current single position in a row
                        List<string[]> infoRow = new List<string[]>();  // list in listed (separated) form takes in the information in order to proceed the 10 header rows
                        mmMatrix PTXMatrix = null;  // current transformation matrix
                        while (!input.EndOfStream)
                        {
                            // optionally give the user some hope
                            master.Progress.Percent(Utility.Percent(input.BaseStream.Position, input.BaseStream.Length));

                            // read one line
                            string content = input.ReadLine();
                            lines++;

                            // Splits on single spaces only, so repeated spaces produce empty
                            // fields that fail the numeric parse.
                            string[] list = content.Split(' ');

                            // read the head rows first
                            if (!readInfoRows)
                            {
                                infoRow.Add(list);

                                // all 10 header rows read
                                if (infoRow.Count == 10)
                                {
                                    blocks++;

                                    // get point count of block
                                    int pointsPerLine = int.Parse(infoRow[0][0]);
                                    int linesPerBlock = int.Parse(infoRow[1][0]);
                                    singularMax = pointsPerLine * linesPerBlock;

                                    // build the transformation matrix
                                    PTXMatrix = new mmMatrix();
                                    // Header rows 6 to 9 hold a 4x4 matrix written row by row; it
                                    // is transposed below before points are transformed with it.
                                    PTXMatrix[0, 0] = double.Parse(infoRow[6][0], ptx);
                                    PTXMatrix[0, 1] = double.Parse(infoRow[6][1], ptx);
                                    PTXMatrix[0, 2] = double.Parse(infoRow[6][2], ptx);
                                    PTXMatrix[0, 3] = double.Parse(infoRow[6][3], ptx);
                                    PTXMatrix[1, 0] = double.Parse(infoRow[7][0], ptx);
                                    PTXMatrix[1, 1] = double.Parse(infoRow[7][1], ptx);
                                    PTXMatrix[1, 2] = double.Parse(infoRow[7][2], ptx);
                                    PTXMatrix[1, 3] = double.Parse(infoRow[7][3], ptx);
                                    PTXMatrix[2, 0] = double.Parse(infoRow[8][0], ptx);
                                    PTXMatrix[2, 1] = double.Parse(infoRow[8][1], ptx);
                                    PTXMatrix[2, 2] = double.Parse(infoRow[8][2], ptx);
                                    PTXMatrix[2, 3] = double.Parse(infoRow[8][3], ptx);
                                    PTXMatrix[3, 0] = double.Parse(infoRow[9][0], ptx);
                                    PTXMatrix[3, 1] = double.Parse(infoRow[9][1], ptx);
                                    PTXMatrix[3, 2] = double.Parse(infoRow[9][2], ptx);
                                    PTXMatrix[3, 3] = double.Parse(infoRow[9][3], ptx);
                                    PTXMatrix = PTXMatrix.Transpose();

                                    // a safety for possible initialization
                                    infoRow = new List<string[]>();

                                    // prepare to read single values in a row
                                    singularPos = 0;
                                    // The next line is read as point data, and header collection
                                    // resumes once the block count runs out.
                                    readInfoRows = true;
                                }
                            }

                            // read single values in a row
                            else
                            {
                                // The row that reaches the limit is read as a point and then
                                // switches back to header mode.
                                if (singularPos < singularMax)
                                {
                                    if (++singularPos == singularMax) readInfoRows = false;

                                    try
                                    {
                                        // separate the values
                                        list = content.Split(' ');

                                        // read xyz-values
                                        mmPoint3D coordinates = new mmPoint3D();
                                        // A row that fails to parse is skipped without being
                                        // counted as rejected, although it still uses up one place
                                        // in the block.
                                        coordinates.X = double.Parse(list[0], ptx);
                                        coordinates.Y = double.Parse(list[1], ptx);
                                        coordinates.Z = double.Parse(list[2], ptx);
                                        // An all-zero XYZ marks a missing return in the scan grid,
                                        // so that row is dropped.
                                        if (coordinates.X == 0 && coordinates.Y == 0 && coordinates.Z == 0)
                                        {
                                            rejected++;
                                            continue;
                                        }
                                        else
                                        {
                                            // assign a precise transformation
                                            coordinates.TransformBy(PTXMatrix);

                                            // create a raw cloud point
                                            CloudPoint point = new CloudPoint(coordinates.X, coordinates.Y, coordinates.Z);

                                            // add color if exist
                                            if (list.Length == 7)
                                            {
                                                // Columns 4 to 6 are RGB and column 3 is intensity,
                                                // which is ignored. A bad colour value keeps the
                                                // grey default.
                                                try
                                                {
                                                    point.R = byte.Parse(list[4], ptx);
                                                    point.G = byte.Parse(list[5], ptx);
                                                    point.B = byte.Parse(list[6], ptx);
                                                }
                                                catch (Exception) { }
                                            }

                                            cloudPoints.Add(point);

                                            // break
                                            continue;
                                        }
                                    }
                                    catch (Exception) { continue; }
                                }
                                else readInfoRows = false;
                            }
                        }

                        success = true;
                    }
                    catch (Exception) { success = false; }

                    // make a success
                    if (success)
                        points = cloudPoints.ToArray();

                    // close the input stream
                    input.Close();
                }
            }
            catch (Exception) { }

            if (success)
            {
                // Both points and rejected lines are counted, but colour changes are not reported
                // here.
                message = lines + " rivin tiedostosta tuotu " + points.Length + " pisteen pistepilvi.\n";

                if (rejected > 0)
                    message = message + rejected + " riviä hylätty.";
            }

            return success;
        }
    }
}
