// Stand-in for VectorDraw Professional (not the real library): table items (layers, blocks, styles, layouts), written from the program's calls.
using System;
using System.Drawing;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;

namespace VectorDraw.Professional.vdPrimaries
{
    public class vdLayer : vdPrimary, IvdTableItem
    {
        public vdLayer() { }
        /// <summary>Refused (throws) when empty or when another layer of the table, deleted ones included, has it.</summary>
        public string Name { get => G(""); set { vdTable<vdLayer>.CheckName(owner, this, value); S(value); } }
        public bool Frozen { get => G(false); set => S(value); }
        public bool Lock { get => G(false); set => S(value); }
        public bool On { get => G(true); set => S(value); }
        public vdLineType LineType { get => G<vdLineType>(); set => S(value); }
        public void Invalidate() { }
        /// <summary>Deleting is refused (the flag stays off) for the active layer, layer "0" and a layer that figures are on.</summary>
        public override bool Deleted
        {
            get => base.Deleted;
            set { vdDocument d = Document; if (value && d != null && (d.ActiveLayer == this || Name == "0" || GetReferenceObjects().Count > 0)) return; base.Deleted = value; }
        }
        /// <summary>The figures of the model, the layouts and the blocks that are on this layer.</summary>
        public vdEntities GetReferenceObjects()
        {
            var r = new vdEntities();
            vdDocument d = Document;
            if (d == null) return r;
            foreach (vdEntities es in d.AllEntityLists()) foreach (vdFigure f in es) if (f.Layer == this && !f.Deleted) r.Add(f);
            return r;
        }
        public override void setDocumentDefaults()
        {
            vdDocument d = Document; if (d == null) return;
            LineType = d.LineTypes.Solid;
            PenColor = new vdColor(vdColor.ColorType.Foreground);
        }
        public override string ToString() => Name;
    }

    public class vdBlock : vdPrimary, IvdTableItem
    {
        public vdBlock() { }
        public vdBlock(vdDocument document) { doc = document; }
        public vdBlock(vdDocument document, string name) { doc = document; Name = name; }
        /// <summary>Refused (throws) when empty or when another block of the table, deleted ones included, has it.</summary>
        public string Name { get => G(""); set { vdTable<vdBlock>.CheckName(owner, this, value); S(value); } }
        public gPoint Origin { get => GN<gPoint>(); set => S(value); }
        public vdEntities Entities { get => GN<vdEntities>(); set => S(value); }
        public string ExternalReferencePath { get => G<string>(); set { S(value); LoadReference(); } }
        public bool IsXref => !string.IsNullOrEmpty(ExternalReferencePath);
        /// <summary>The referenced drawing of an external-reference block (loaded when the block was made from a file).</summary>
        public vdDocument ExternalReference { get; set; }
        /// <summary>Reads the referenced drawing (stand-in format) and its figures; for a missing file NoFileFind may name another.</summary>
        internal void LoadReference()
        {
            string file = ExternalReferencePath;
            vdDocument owner = Doc;
            ExternalReference = null;
            if (string.IsNullOrEmpty(file) || owner == null) return;
            if (!System.IO.File.Exists(file) && !owner.RaiseNoFileFind(ref file)) return;
            var d = new vdDocument();
            if (!d.Open(file)) return;
            ExternalReference = d;
            Origin = new gPoint(d.BasePoint);
            Entities.RemoveAll();
            foreach (vdFigure f in d.Model.Entities) Entities.AddItem((vdFigure)f.Clone(owner));
        }
        public Box BoundingBox()
        {
            var b = new Box();
            foreach (vdFigure f in Entities) if (!f.Deleted) b.AddBox(f.BoundingBox);
            return b;
        }
        public override string ToString() => Name;
    }

    public class vdLineType : vdPrimary, IvdTableItem
    {
        public string Name { get => G(""); set => S(value); }
        /// <summary>Dash lengths: positive drawn, negative gaps, 0 a dot.</summary>
        public DoubleArray Segments { get => GN<DoubleArray>(); set => S(value); }
        public object GetgrLineType() => this;
        public override string ToString() => Name;
    }

    public class vdTextstyle : vdPrimary, IvdTableItem
    {
        public string Name { get => G(""); set => S(value); }
        public string FontFile { get => G("Arial"); set => S(value); }
        public double Height { get => G(0.0); set => S(value); }
        public override string ToString() => Name;
    }

    public class vdDimstyle : vdPrimary, IvdTableItem
    {
        public string Name { get => G(""); set => S(value); }
        public double ArrowSize { get => G(0.18); set => S(value); }
        public short DecimalPrecision { get => G((short)2); set => S(value); }
        public short DimAdec { get => G((short)0); set => S(value); }
        public AUnits.AUnitType DimAunit { get => G(AUnits.AUnitType.Degrees); set => S(value); }
        public bool EnableExtLineFixedLength { get => G(false); set => S(value); }
        public double ExtLineDist1 { get => G(0.0625); set => S(value); }
        public double ExtLineDist2 { get => G(0.18); set => S(value); }
        public double TextDist { get => G(0.09); set => S(value); }
        public vdTextstyle TextStyle { get => G<vdTextstyle>(); set => S(value); }
        public vdBlock ArrowBlock { get => G<vdBlock>(); set => S(value); }
        public override string ToString() => Name;
    }

    public partial class vdLayout : vdPrimary, IvdTableItem
    {
        public string Name { get => G(""); set => S(value); }
        public vdEntities Entities { get => GN<vdEntities>(); set => S(value); }
        public bool IsModel => Document != null && Document.Model == this;
        public int Id => Document == null ? 0 : Document.LayOuts.IndexOf(this) + 1;
        public vdSectionClips Sections { get => GN<vdSectionClips>(); set => S(value); }
        public int CurveResolution { get => G(1000); set => S(value); }
        public bool DisableShowPrinterPaper { get => G(false); set => S(value); }
        public double MouseElevation { get => G(0.0); set => S(value); }
        public double SnapAngle { get => G(0.0); set => S(value); }
        public gPoint SnapBase { get => GN<gPoint>(); set => S(value); }
        public int SnapIso { get => G(0); set => S(value); }
        public int PerspectiveMod { get => G(0); set => S(value); }
        public int SnapStyle { get => G(0); set => S(value); }
        public double TwistAngle { get => G(0.0); set => S(value); }
        /// <summary>The view direction (world): the view matrix's Z axis.</summary>
        public Vector ViewDir => World2ViewMatrix.GetInvertion().Zdir;
        public override string ToString() => Name;
    }

    public class vdImageDef : vdPrimary, IvdTableItem
    {
        public string Name { get => G(""); set => S(value); }
        public string FileName { get => G(""); set => S(value); }
        /// <summary>Embedded image bytes (empty while the image is only linked).</summary>
        public vdImageBytes Bytes { get => GN<vdImageBytes>(); set => S(value); }
        /// <summary>Reads the linked file into Bytes; Bytes stays empty when the file can't be read.</summary>
        public void EmbedImage()
        {
            try { if (System.IO.File.Exists(FileName)) Bytes = new vdImageBytes(System.IO.File.ReadAllBytes(FileName)); } catch (Exception) { }
        }
        public vdImageData Image => new vdImageData(this);
        public override string ToString() => Name;
    }

    /// <summary>The picture of an image definition, read from the embedded bytes or the linked file.</summary>
    public class vdImageData
    {
        readonly vdImageDef def;
        internal vdImageData(vdImageDef d) { def = d; }
        public Image Load()
        {
            try
            {
                if (def.Bytes.Count > 0) return System.Drawing.Image.FromStream(new System.IO.MemoryStream(def.Bytes.ToArray()));
                if (System.IO.File.Exists(def.FileName)) return System.Drawing.Image.FromFile(def.FileName);
            }
            catch (Exception) { }
            return null;
        }
        /// <summary>The picture scaled into size (keeping its shape); null when it can't be read.</summary>
        public Image GetThumbnailImage(Size size)
        {
            using (Image i = Load())
            {
                if (i == null || size.Width <= 0 || size.Height <= 0) return null;
                double k = Math.Min((double)size.Width / i.Width, (double)size.Height / i.Height);
                return new Bitmap(i, Math.Max(1, (int)(i.Width * k)), Math.Max(1, (int)(i.Height * k)));
            }
        }
        public int Width { get { using (Image i = Load()) return i?.Width ?? 0; } }
        public int Height { get { using (Image i = Load()) return i?.Height ?? 0; } }
    }

    public class vdImageBytes : Generics.vdArray<byte>
    {
        public vdImageBytes() { }
        public vdImageBytes(byte[] b) : base(b) { }
    }

    public class vdMultilineStyle : vdPrimary, IvdTableItem
    {
        public string Name { get => G(""); set => S(value); }
        public override string ToString() => Name;
    }

    /// <summary>A named value that the program stores on objects (int, double, string, ...).</summary>
    public class vdXProperty : vdPrimary
    {
        public vdXProperty() { }
        public vdXProperty(string name) { Name = name; }
        public string Name { get => G(""); set => S(value); }
        public object PropValue { get => G<object>(); set => S(value); }
        public override string ToString() => Name + "=" + PropValue;
    }
}
