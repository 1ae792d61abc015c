// Stand-in for VectorDraw Professional (not the real library): drawing model base objects, written from the program's calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.vdObjects
{
    /// <summary>Marks the named items that live in a document table (saved once, referred to by name elsewhere).</summary>
    public interface IvdTableItem { string Name { get; set; } }

    /// <summary>Every model object keeps its data in a property store: one place for undo, copying and the file format.</summary>
    public class vdBaseObject
    {
        internal static readonly object Unset = new object();
        internal Dictionary<string, object> P = new Dictionary<string, object>();
        internal vdDocument doc;
        internal object owner;

        protected T G<T>(T def = default, [CallerMemberName] string n = null) => P.TryGetValue(n, out object v) && v is T t ? t : def;
        protected T GN<T>([CallerMemberName] string n = null) where T : class, new()
        {
            if (!P.TryGetValue(n, out object v) || !(v is T)) { v = new T(); Own(v); P[n] = v; }
            return (T)v;
        }
        protected void S(object v, [CallerMemberName] string n = null)
        {
            if (v is vdColor c && c.owner != null && c.owner != this) v = new vdColor(c);
            else if (v is vdHatchProperties h && h.owner != null && h.owner != this) v = new vdHatchProperties(h);
            else if (v is IvdTableItem t && v is vdPrimary tp)
            {
                vdDocument d = Doc, td = tp.Document;
                if (d != null && td != null && td != d && VdFile.Find(d, v.GetType().Name, t.Name) is vdBaseObject local) v = local;
            }
            bool had = P.TryGetValue(n, out object old);
            if (had && Equals(old, v)) return;
            Own(v);
            Record(n, had ? old : Unset);
            P[n] = v;
            vdDocument md = Doc;
            if (md != null && Live && !md.FreezeModifyEvents.Frozen) md.RaiseAfterModifyObject(this, n);
        }
        void Own(object v)
        {
            if (v is vdBaseObject b && b.owner == null && !(b is IvdTableItem)) b.owner = this;
            else if (v is IvdCollection c && c.Parent == null) c.Parent = this;
        }
        /// <summary>Puts a stored value back (undo/redo, file reading): no history entry.</summary>
        internal void Restore(string n, object v) { if (v == Unset) P.Remove(n); else P[n] = v; }
        internal object Peek(string n) => P.TryGetValue(n, out object v) ? v : Unset;
        internal void Record(string n, object old)
        {
            vdDocument d = Doc;
            if (d != null && Live) d.UndoHistory.StoreValue(this, n, old);
        }
        internal vdDocument Doc
        {
            get
            {
                object o = this;
                for (int i = 0; i < 64 && o != null; i++)
                {
                    if (o is vdDocument dd) return dd;
                    if (o is vdBaseObject b) { if (b.doc != null) return b.doc; o = b.owner; }
                    else if (o is IvdCollection c) o = c.Parent;
                    else break;
                }
                return null;
            }
        }
        /// <summary>True when the object belongs to a document (through its tables, layouts or blocks): its changes go to the undo history.</summary>
        internal bool Live
        {
            get
            {
                object o = this;
                for (int i = 0; i < 64 && o != null; i++)
                {
                    if (o is vdDocument) return true;
                    if (o is vdBaseObject b) o = b.owner;
                    else if (o is IvdCollection c) o = c.Parent;
                    else break;
                }
                return false;
            }
        }
        public virtual void SetUnRegisterDocument(vdDocument document) { doc = document; }
        public bool SupportUndoWrite { get; set; } = true;
        public AUnits aunits { get => GN<AUnits>(); set => S(value); }
        public LUnits lunits { get => GN<LUnits>(); set => S(value); }

        /// <summary>A deep copy of the data; table items that are referred to stay shared.</summary>
        internal virtual vdBaseObject CopyObject()
        {
            var c = (vdBaseObject)Activator.CreateInstance(GetType(), true);
            foreach (var kv in P) { object v = Copy.Value(kv.Value); c.Own(v); c.P[kv.Key] = v; }
            return c;
        }
    }

    public class vdPrimary : vdBaseObject
    {
        public vdDocument Document { get => Doc; set => doc = value; }
        public virtual bool Deleted { get => G(false); set => S(value); }
        public bool GridMode { get => G(false); set => S(value); }
        public bool OrthoMode { get => G(false); set => S(value); }
        public bool SnapMode { get => G(false); set => S(value); }
        public vdDocument.InsUnitsEnum InsUnits { get => G(vdDocument.InsUnitsEnum.InsUnitMeters); set => S(value); }
        public double LineTypeScale { get => G(1.0); set => S(value); }
        public VdConstLineWeight LineWeight { get => G(VdConstLineWeight.LW_BYLAYER); set => S(value); }
        public vdColor PenColor { get => GN<vdColor>(); set => S(value); }
        public double TextHeight { get => G(1.0); set => S(value); }
        public VdConstDimTextVerJust TextVerJust { get => G(VdConstDimTextVerJust.VdTextVerJustAbove); set => S(value); }
        public Matrix World2ViewMatrix { get => GN<Matrix>(); set => S(value); }
        public vdXProperties XProperties { get => GN<vdXProperties>(); set => S(value); }
        public virtual void InitializeProperties() { }
        /// <summary>Takes the document's active layer, colour, line type and styles.</summary>
        public virtual void setDocumentDefaults() { }
        /// <summary>
        /// The body is empty in this stub, so calling Update recalculates and redraws nothing; only
        /// the stored property values exist, whereas VectorDraw rebuilds the object's drawing data
        /// here.
        /// </summary>
        public virtual void Update() { }
        public virtual vdPrimary Clone(vdDocument document)
        {
            var c = (vdPrimary)CopyObject();
            vdDocument from = Doc;
            c.doc = document;
            if (document != null && from != null && from != document) vdClipboard.Remap(c, document);
            return c;
        }
    }

    public class vdColor : vdBaseObject
    {
        [Flags]
        public enum ColorType
        {
            Index = 1, ByLayer = 2, TYPE_FROMBLOCK = 4, Foreground = 8, TrueColor = 16, DefaultR13 = 32,
            vdcBYPALETTE = 64, vdcBYACAD = 128, vdcBRGBCOLOR = 256, vdcHASRGB = 512, TrueColorMask = 1024, UseTransparent = 2048
        }
        public enum MaterialType { PlasticGlossy }
        static readonly vdPalette Standard = new vdPalette();

        public vdColor() { }
        public vdColor(Color c) { SystemColor = c; }
        public vdColor(ColorType t) { ColorFlag = t; }
        public vdColor(vdColor c) { if (c != null) CopyFrom(c); }
        public void CopyFrom(vdColor c) { foreach (var kv in c.P) P[kv.Key] = Copy.Value(kv.Value); }

        public ColorType ColorFlag { get => G(ColorType.ByLayer); set => S(value); }
        public short ColorIndex { get => G((short)7); set { S(value); ColorFlag = ColorType.Index; } }
        public short OldColorIndex { get => G((short)7); set => S(value); }
        public uint TrueColor { get => G(0xFFFFFFu); set { S(value); ColorFlag = ColorType.TrueColor; } }
        public byte AlphaBlending { get => G((byte)255); set => S(value); }
        public Color SystemColor
        {
            get => AsSystemColor();
            set { S((uint)(value.ToArgb() & 0xFFFFFF), nameof(TrueColor)); AlphaBlending = value.A; ColorFlag = ColorType.TrueColor; }
        }
        /// <summary>The red, green and blue of the true colour, or of the palette colour for an index colour.</summary>
        public int Red { get => ByColorIndex ? AsSystemColor().R : (int)((TrueColor >> 16) & 255); set => SystemColor = Color.FromArgb(AlphaBlending, value, Green, Blue); }
        public int Green { get => ByColorIndex ? AsSystemColor().G : (int)((TrueColor >> 8) & 255); set => SystemColor = Color.FromArgb(AlphaBlending, Red, value, Blue); }
        public int Blue { get => ByColorIndex ? AsSystemColor().B : (int)(TrueColor & 255); set => SystemColor = Color.FromArgb(AlphaBlending, Red, Green, value); }
        public bool ByLayer { get => (ColorFlag & ColorType.ByLayer) != 0; set { if (value) ColorFlag = ColorType.ByLayer; } }
        public bool ByBlock { get => (ColorFlag & ColorType.TYPE_FROMBLOCK) != 0; set { if (value) ColorFlag = ColorType.TYPE_FROMBLOCK; } }
        public bool ByColorIndex { get => (ColorFlag & ColorType.Index) != 0; set { if (value) ColorFlag = ColorType.Index; } }
        public bool IsForGround { get => (ColorFlag & ColorType.Foreground) != 0; set { if (value) ColorFlag = ColorType.Foreground; } }
        public bool IsBackGround { get => G(false); set => S(value); }
        public bool IsColorIndexOrTrueColor => (ColorFlag & (ColorType.Index | ColorType.TrueColor)) != 0;
        public vdPalette Palette { get => G<vdPalette>(); set => S(value); }
        public MaterialType PredefinedType { get => G(MaterialType.PlasticGlossy); set => S(value); }
        public vdImageDef MaterialImage { get => G<vdImageDef>(); set => S(value); }
        public Matrix MaterialMatrix { get => GN<Matrix>(); set => S(value); }
        public double Ambient { get => G(0.0); set => S(value); }
        public double Diffuse { get => G(0.0); set => S(value); }
        public double Specular { get => G(0.0); set => S(value); }
        public double Metallic { get => G(0.0); set => S(value); }
        public double Roughness { get => G(0.0); set => S(value); }
        public double Reflection { get => G(0.0); set => S(value); }
        public double Refraction { get => G(0.0); set => S(value); }
        public double Transmit { get => G(0.0); set => S(value); }
        /// <summary>The colour as drawn: an index through the palette (the colour's own, else its document's; 7 is the foreground), true colour as is; by layer/block as white.</summary>
        public Color AsSystemColor()
        {
            ColorType f = ColorFlag;
            if ((f & ColorType.TrueColor) != 0) { uint t = TrueColor; return Color.FromArgb(AlphaBlending, (int)(t >> 16) & 255, (int)(t >> 8) & 255, (int)t & 255); }
            if ((f & ColorType.Index) != 0) return Color.FromArgb(AlphaBlending, (Palette ?? Doc?.Palette ?? Standard).GetColor(ColorIndex));
            return Color.FromArgb(AlphaBlending, Color.White);
        }
        /// <summary>A colour that holds an RGB value takes as its index the nearest entry of its palette (else its document's); the RGB stays.</summary>
        public void Update()
        {
            if ((ColorFlag & ColorType.vdcHASRGB) == 0) return;
            vdPalette palette = Palette ?? Doc?.Palette ?? Standard;
            uint t = TrueColor;
            int r = (int)(t >> 16) & 255, g = (int)(t >> 8) & 255, b = (int)t & 255, best = 7, bestd = int.MaxValue;
            for (int i = 1; i < palette.Count; i++)
            {
                Color c = palette.GetColor(i);
                int d = (c.R - r) * (c.R - r) + (c.G - g) * (c.G - g) + (c.B - b) * (c.B - b);
                if (d < bestd) { best = i; bestd = d; }
            }
            S((short)best, nameof(ColorIndex));
        }
        /// <summary>Colours are equal by value: the same kind (index, true colour, by layer...), the same index or RGB, and the same transparency.</summary>
        public override bool Equals(object obj) => obj is vdColor c && c.ColorFlag == ColorFlag && c.AlphaBlending == AlphaBlending
            && ((ColorFlag & ColorType.Index) == 0 || c.ColorIndex == ColorIndex) && ((ColorFlag & ColorType.TrueColor) == 0 || c.TrueColor == TrueColor);
        public override int GetHashCode() => (int)ColorFlag ^ ColorIndex << 8 ^ (int)TrueColor;
        public static bool operator ==(vdColor a, vdColor b) => ReferenceEquals(a, b) || !ReferenceEquals(a, null) && a.Equals(b);
        public static bool operator !=(vdColor a, vdColor b) => !(a == b);
        public override string ToString() => (ColorFlag & ColorType.TrueColor) != 0 ? $"{Red},{Green},{Blue}" : (ColorFlag & ColorType.Index) != 0 ? ColorIndex.ToString() : (ColorFlag & ColorType.TYPE_FROMBLOCK) != 0 ? "ByBlock" : "ByLayer";
    }

    public class vdHatchProperties : vdBaseObject
    {
        public vdHatchProperties() { }
        public vdHatchProperties(VdConstFill mode) { FillMode = mode; }
        public vdHatchProperties(vdHatchProperties h) { if (h != null) CopyFrom(h); }
        public void CopyFrom(vdHatchProperties h) { foreach (var kv in h.P) P[kv.Key] = Copy.Value(kv.Value); }
        public bool DrawBoundary { get => G(true); set => S(value); }
        public vdColor FillColor { get => GN<vdColor>(); set => S(value); }
        public VdConstFill FillMode { get => G(VdConstFill.VdFillModeSolid); set => S(value); }
        public double HatchAngle { get => G(0.0); set => S(value); }
        public vdHatchPattern HatchPattern { get => G<vdHatchPattern>(); set => S(value); }
        public double HatchScale { get => G(1.0); set => S(value); }
    }

    public class vdHatchPattern : vdPrimary, IvdTableItem
    {
        public string Name { get => G(""); set => S(value); }
        public override string ToString() => Name;
    }

    /// <summary>A section (clip) plane of a layout: points on the Direction side of the plane are cut away.</summary>
    public class vdSectionClip : vdPrimary, IvdTableItem, IDisposable
    {
        public vdSectionClip() { }
        public vdSectionClip(string name, gPoint origin, Vector direction, bool enable) { Name = name; OriginPoint = origin; Direction = direction; Enable = enable; }
        public string Name { get => G(""); set => S(value); }
        public gPoint OriginPoint { get => GN<gPoint>(); set => S(value); }
        public Vector Direction { get => G(new Vector(0, 0, 1)); set => S(value); }
        public bool Enable { get => G(true); set => S(value); }
        public byte SectionAlphaBlending { get => G((byte)255); set => S(value); }
        public Color SectionColor { get => G(Color.Empty); set => S(value); }
        public void Dispose() { }
    }

    public class ElevatedGradientColors : List<ElevatedGradientColors.vdElevatedGradientColorKeyValuePair>
    {
        public class vdElevatedGradientColorKeyValuePair
        {
            public double Key { get; set; }
            public Color Value { get; set; }
        }
    }

    public class vdFilterObject
    {
        public vdFilterObject() { }
        public int Visible { get; set; } = -1;
    }

    /// <summary>Deep copies of stored values.</summary>
    internal static class Copy
    {
        internal static object Value(object v)
        {
            switch (v)
            {
                case null: return null;
                case IvdTableItem _: return v;
                case vdBaseObject b: return b.CopyObject();
                case IvdCollection c: return c.CopyCollection();
                case Vertex x: return x.Clone();
                case Vector x: return x.Clone();
                case gPoint x: return x.Clone();
                case Vertexes x: return x.Clone();
                case gPoints x: return x.Clone();
                case Int32Array x: return new Int32Array(x);
                case DoubleArray x: return new DoubleArray(x);
                case Matrix x: return new Matrix(x);
                case Box x: return new Box(x);
                case byte[] x: return x.Clone();
                case ElevatedGradientColors x: { var r = new ElevatedGradientColors(); foreach (var k in x) r.Add(new ElevatedGradientColors.vdElevatedGradientColorKeyValuePair { Key = k.Key, Value = k.Value }); return r; }
                default: return v;
            }
        }
    }
}
