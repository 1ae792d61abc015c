// Stand-in for VectorDraw Professional (not the real library): point clouds and uncompressed LAS files, written from the program's calls.
using System;
using System.IO;
using System.Text;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.vdFigures
{
    /// <summary>Points in object coordinates (ECSMatrix takes them to world) with optional ARGB colours, one per point.</summary>
    public partial class vdPointCloud : vdFigure
    {
        public vdPointCloud() { }
        public vdPointCloud(vdDocument document) { doc = document; setDocumentDefaults(); }
        public gPoints points { get => GN<gPoints>(); set => S(value); }
        public Int32Array Colors { get => GN<Int32Array>(); set => S(value); }
        public int Count => points.Count;
        public int PointSize { get => G(1); set => S(value); }
        public int digitQuality { get => G(0); set => S(value); }
        public override Matrix ECSMatrix { get => GN<Matrix>(); set => S(value); }
        internal override gPoints WorldPoints() { Matrix m = ECSMatrix; var r = new gPoints(points.Count); foreach (gPoint p in points) r.Add(m.Transform(p)); return r; }
        public override Box BoundingBox
        {
            get { var b = new Box(); foreach (gPoint p in points) b.AddPoint(p); if (!b.IsEmpty && !ECSMatrix.IsUnitMatrix()) b.TransformBy(ECSMatrix); return b; }
        }
        public override void Transformby(Matrix m) { var e = new Matrix(ECSMatrix); e.Multiply(m); ECSMatrix = e; }

        /// <summary>Reads an uncompressed LAS file (point formats 0-3; coordinates scaled and offset as the header says). LAZ gives false.</summary>
        public bool ImportFromFile(string file, bool append)
        {
            try
            {
                using (var r = new BinaryReader(File.OpenRead(file)))
                {
                    if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "LASF") return false;
                    r.BaseStream.Position = 25; byte minor = r.ReadByte();
                    r.BaseStream.Position = 94; ushort hsize = r.ReadUInt16(); uint offset = r.ReadUInt32();
                    r.BaseStream.Position = 104; byte format = r.ReadByte(); ushort reclen = r.ReadUInt16(); long count = r.ReadUInt32();
                    if (format > 3) return false;
                    r.BaseStream.Position = 131;
                    double sx = r.ReadDouble(), sy = r.ReadDouble(), sz = r.ReadDouble(), ox = r.ReadDouble(), oy = r.ReadDouble(), oz = r.ReadDouble();
                    if (count == 0 && minor >= 4 && hsize >= 255) { r.BaseStream.Position = 247; count = (long)r.ReadUInt64(); }
                    int rgbAt = format == 2 ? 20 : format == 3 ? 28 : -1;
                    var pts = append ? points.Clone() : new gPoints();
                    var cols = append ? new Int32Array(Colors) : new Int32Array();
                    var raw = new ushort[count > 0 && rgbAt >= 0 ? count * 3 : 0]; ushort max = 0;
                    r.BaseStream.Position = offset;
                    var rec = new byte[reclen];
                    for (long i = 0; i < count; i++)
                    {
                        if (r.Read(rec, 0, reclen) < reclen) break;
                        pts.Add(new gPoint(BitConverter.ToInt32(rec, 0) * sx + ox, BitConverter.ToInt32(rec, 4) * sy + oy, BitConverter.ToInt32(rec, 8) * sz + oz));
                        if (rgbAt >= 0) for (int c = 0; c < 3; c++) { ushort v = BitConverter.ToUInt16(rec, rgbAt + 2 * c); raw[i * 3 + c] = v; if (v > max) max = v; }
                    }
                    if (rgbAt >= 0)
                    {
                        int shift = max > 255 ? 8 : 0; long n = pts.Count - (append ? points.Count : 0);
                        for (long i = 0; i < n; i++) cols.Add(System.Drawing.Color.FromArgb(raw[i * 3] >> shift, raw[i * 3 + 1] >> shift, raw[i * 3 + 2] >> shift).ToArgb());
                    }
                    points = pts; Colors = cols;
                    return true;
                }
            }
            catch (Exception) { return false; }
        }

        /// <summary>Writes the points (world coordinates: ECSMatrix applied) as LAS 1.2: point format 2 with colours when every point has one, else 0.</summary>
        public bool ExportToFile(string file)
        {
            if (file == null || file.EndsWith(".laz", StringComparison.OrdinalIgnoreCase)) return false;
            try
            {
                gPoints pts = WorldPoints(); Int32Array cols = Colors; bool rgb = cols.Count == pts.Count && pts.Count > 0;
                var b = new Box(); foreach (gPoint p in pts) b.AddPoint(p);
                if (b.IsEmpty) b.AddPoint(new gPoint());
                const double sc = 0.001;
                using (var w = new BinaryWriter(File.Create(file)))
                {
                    w.Write(Encoding.ASCII.GetBytes("LASF")); w.Write((ushort)0); w.Write((ushort)0); w.Write(new byte[16]);
                    w.Write((byte)1); w.Write((byte)2);
                    w.Write(Fixed("", 32)); w.Write(Fixed("mm", 32));
                    w.Write((ushort)DateTime.Now.DayOfYear); w.Write((ushort)DateTime.Now.Year);
                    w.Write((ushort)227); w.Write((uint)227); w.Write((uint)0);
                    w.Write((byte)(rgb ? 2 : 0)); w.Write((ushort)(rgb ? 26 : 20)); w.Write((uint)pts.Count);
                    w.Write((uint)pts.Count); for (int i = 0; i < 4; i++) w.Write((uint)0);
                    w.Write(sc); w.Write(sc); w.Write(sc);
                    w.Write(b.Min.x); w.Write(b.Min.y); w.Write(b.Min.z);
                    w.Write(b.Max.x); w.Write(b.Min.x); w.Write(b.Max.y); w.Write(b.Min.y); w.Write(b.Max.z); w.Write(b.Min.z);
                    for (int i = 0; i < pts.Count; i++)
                    {
                        gPoint p = pts[i];
                        w.Write((int)Math.Round((p.x - b.Min.x) / sc)); w.Write((int)Math.Round((p.y - b.Min.y) / sc)); w.Write((int)Math.Round((p.z - b.Min.z) / sc));
                        w.Write((ushort)0); w.Write((byte)0x09); w.Write((byte)1); w.Write((sbyte)0); w.Write((byte)0); w.Write((ushort)0);
                        if (rgb) { var c = System.Drawing.Color.FromArgb(cols[i]); w.Write((ushort)(c.R * 257)); w.Write((ushort)(c.G * 257)); w.Write((ushort)(c.B * 257)); }
                    }
                }
                return true;
            }
            catch (Exception) { return false; }
        }
        static byte[] Fixed(string s, int n) { var b = new byte[n]; Encoding.ASCII.GetBytes(s, 0, Math.Min(s.Length, n), b, 0); return b; }
    }
}
