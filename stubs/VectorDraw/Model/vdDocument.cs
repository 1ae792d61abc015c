// Stand-in for VectorDraw Professional (not the real library): the document's data side (tables, layouts, defaults, files, undo), written from the program's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.UndoRedo;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.vdObjects
{
    public class vdFileProperties : vdBaseObject
    {
        public string Author { get => G(""); set => S(value); }
        public string Title { get => G(""); set => S(value); }
        public int DoublePrecision { get => G(15); set => S(value); }
        public bool SaveImagePreview { get => G(false); set => S(value); }
    }

    public partial class vdDocument : vdPrimary
    {
        public enum InsUnitsEnum { InsUnitUnitless = 0, InsUnitMillimeters = 4, InsUnitMeters = 6 }
        public enum OpenFlagsEnum { None = 0, All = 1 }

        ModificationHistory undo;
        public vdDocument() { doc = this; Init(); }
        public ModificationHistory UndoHistory => undo ?? (undo = new ModificationHistory(this));

        /// <summary>Sets up an empty drawing: layer "0", the standard line types, styles and hatch, and the model layout.</summary>
        void Init()
        {
            UndoHistory.PushEnable(false);
            P.Clear();
            Standard();
            ActiveLayer = Layers.FindName("0"); ActiveLineType = LineTypes.ByLayer; ActiveTextStyle = TextStyles.Standard; ActiveDimStyle = DimStyles.Standard;
            ActiveLayOut = Model;
            UndoHistory.PopEnable();
        }
        /// <summary>Adds what every drawing has when it is missing: the model layout, layer "0", the standard line types and styles.</summary>
        void Standard()
        {
            if (Model == null) { var model = new vdLayout { Name = "Model" }; model.owner = this; model.doc = this; P[nameof(Model)] = model; }
            foreach (string n in new[] { "ByLayer", "ByBlock", "Solid", "Invisible" }) if (LineTypes.FindName(n) == null) LineTypes.Add(n);
            if (Layers.FindName("0") == null) Layers.Add("0");
            if (TextStyles.Standard == null) TextStyles.Add("Standard");
            if (DimStyles.Standard == null) DimStyles.Add("Standard");
            if (HatchPatterns.FindName("SOLID") == null) HatchPatterns.Add("SOLID");
        }

        public string FileName { get; set; } = "";
        public string Version { get; set; } = "VDML";
        public OpenFlagsEnum Openflags { get; set; }
        public bool BackupOnSave { get; set; }
        /// <summary>The clipboard format name of copied figures.</summary>
        public static string ClipboardVDMLFormat { get; set; } = "VDML";

        public vdLayers Layers { get => GN<vdLayers>(); set => S(value); }
        public vdBlocks Blocks { get => GN<vdBlocks>(); set => S(value); }
        public vdLineTypes LineTypes { get => GN<vdLineTypes>(); set => S(value); }
        public vdTextstyles TextStyles { get => GN<vdTextstyles>(); set => S(value); }
        public vdDimstyles DimStyles { get => GN<vdDimstyles>(); set => S(value); }
        public vdHatchPatterns HatchPatterns { get => GN<vdHatchPatterns>(); set => S(value); }
        public vdImages Images { get => GN<vdImages>(); set => S(value); }
        public vdMultilineStyles MultilineStyles { get => GN<vdMultilineStyles>(); set => S(value); }
        public vdLayouts LayOuts { get => GN<vdLayouts>(); set => S(value); }
        public vdSelections Selections => selections ?? (selections = new vdSelections { Parent = this });
        vdSelections selections;
        /// <summary>The drawings referred to by external-reference blocks.</summary>
        public vdDocuments ExternalReferences
        {
            get { var r = new vdDocuments(); foreach (vdBlock b in Blocks) if (b.IsXref && b.ExternalReference != null && !b.Deleted) r.Add(b.ExternalReference); return r; }
        }
        public vdLayout Model => G<vdLayout>();
        public vdLayout ActiveLayOut { get => G<vdLayout>() ?? Model; set => S(value ?? Model); }
        public vdFileProperties FileProperties { get => GN<vdFileProperties>(); set => S(value); }
        public gPoint BasePoint { get => GN<gPoint>(); set => S(value); }
        public Box Limits { get => GN<Box>(); set => S(value); }

        public vdLayer ActiveLayer { get => G<vdLayer>() ?? Layers.FindName("0"); set => S(value); }
        public vdLineType ActiveLineType { get => G<vdLineType>(); set => S(value); }
        public VdConstLineWeight ActiveLineWeight { get => G(VdConstLineWeight.LW_BYLAYER); set => S(value); }
        public double ActiveLineTypeScale { get => G(1.0); set => S(value); }
        public vdColor ActivePenColor { get => GN<vdColor>(); set => S(value); }
        public double ActivePenWidth { get => G(0.0); set => S(value); }
        public double ActiveThickness { get => G(0.0); set => S(value); }
        public vdTextstyle ActiveTextStyle { get => G<vdTextstyle>(); set => S(value); }
        public vdDimstyle ActiveDimStyle { get => G<vdDimstyle>(); set => S(value); }
        public VdConstHorJust ActiveTextHorJustify { get => G(VdConstHorJust.vdTextHorLeft); set => S(value); }
        public VdConstVerJust ActiveTextVerJustify { get => G(VdConstVerJust.vdTextVerBaseline); set => S(value); }
        public vdHatchProperties ActiveHatchProperties { get => GN<vdHatchProperties>(); set => S(value); }

        /// <summary>The entity lists of the model, the layouts and the blocks.</summary>
        internal IEnumerable<vdEntities> AllEntityLists()
        {
            yield return Model.Entities;
            foreach (vdLayout l in LayOuts) yield return l.Entities;
            foreach (vdBlock b in Blocks) yield return b.Entities;
        }

        /// <summary>Empties the drawing back to the state of a new document.</summary>
        public void ClearAll()
        {
            Init();
            UndoHistory.Clear();
            FileName = "";
        }

        /// <summary>Removes deleted figures and table items, unused blocks, layers, styles and line types; returns how many went.</summary>
        public int Purge()
        {
            int n = 0;
            UndoHistory.PushEnable(false);
            try
            {
                foreach (vdEntities es in AllEntityLists()) n += es.List.RemoveAll(f => f.Deleted);
                var used = new HashSet<object>();
                void Use(object o) { if (o != null) used.Add(o); }
                void UseFig(vdFigure f)
                {
                    Use(f.Layer); Use(f.LineType); Use(f.HatchProperties?.HatchPattern);
                    if (f is vdInsert i && i.Block != null && used.Add(i.Block)) foreach (vdFigure g in i.Block.Entities) UseFig(g);
                    if (f is vdText t) Use(t.Style); if (f is vdMText m) Use(m.Style);
                    if (f is vdDimension d) { Use(d.Style); Use(d.Style?.TextStyle); Use(d.UserBlock); }
                    if (f is vdLeader ld) Use(ld.Style);
                    if (f is vdImage im) Use(im.ImageDefinition);
                }
                foreach (vdFigure f in Model.Entities) UseFig(f);
                foreach (vdLayout l in LayOuts) foreach (vdFigure f in l.Entities) UseFig(f);
                foreach (vdLayer l in Layers) Use(l.LineType);
                Use(ActiveLayer); Use(ActiveLineType); Use(ActiveTextStyle); Use(ActiveDimStyle); Use(ActiveHatchProperties.HatchPattern);
                foreach (vdDimstyle d in DimStyles) Use(d.TextStyle);
                n += Layers.List.RemoveAll(l => l.Deleted || l.Name != "0" && !used.Contains(l));
                n += Blocks.List.RemoveAll(b => b.Deleted || !used.Contains(b) && !b.Name.StartsWith("VDDIM_", StringComparison.OrdinalIgnoreCase));
                n += LineTypes.List.RemoveAll(t => t.Deleted || !used.Contains(t) && Array.IndexOf(new[] { "ByLayer", "ByBlock", "Solid", "Invisible" }, t.Name) < 0);
                n += TextStyles.List.RemoveAll(t => t.Deleted || !used.Contains(t) && t.Name != "Standard");
                n += DimStyles.List.RemoveAll(t => t.Deleted || !used.Contains(t) && t.Name != "Standard");
                n += Images.List.RemoveAll(t => t.Deleted || !used.Contains(t));
            }
            finally { UndoHistory.PopEnable(); }
            return n;
        }

        // ---- files: the stand-in's own text format (see VdFile) ----

        static bool OwnFormat(string file)
        {
            string e = Path.GetExtension(file ?? "").ToLowerInvariant();
            return e == ".vdml" || e == ".vdcl" || e == ".vdf";
        }
        /// <summary>Reads a .vdml/.vdcl/.vdf drawing of the stand-in's format; other formats (DWG, DXF, DGN, PDF, SKP, images) give false and leave the drawing as it was.</summary>
        public bool Open(string file)
        {
            if (!OwnFormat(file) || !File.Exists(file)) return false;
            try
            {
                using (var s = File.OpenRead(file)) if (!Load(s)) return false;
                FileName = file;
                RaiseAfterOpenDocument();
                return true;
            }
            catch (Exception) { return false; }
        }
        public bool TryOpen(string file) => Open(file);
        public bool LoadFromMemory(MemoryStream stream, bool clear)
        {
            try { if (!Load(stream)) return false; RaiseAfterOpenDocument(); return true; } catch (Exception) { return false; }
        }
        bool Load(Stream s)
        {
            var tmp = new vdDocument();
            UndoHistory.PushEnable(false);
            try
            {
                if (!VdFile.Read(s, tmp)) return false;
                P.Clear();
                foreach (var kv in tmp.P) { P[kv.Key] = kv.Value; Reown(kv.Value); }
                VdFile.SetDoc(this, this);
                Standard();
                foreach (vdBlock b in Blocks) if (b.IsXref) b.LoadReference();
                UndoHistory.Clear();
                return true;
            }
            finally { UndoHistory.PopEnable(); }
        }
        void Reown(object v)
        {
            if (v is vdBaseObject b) { b.owner = this; b.doc = this; }
            else if (v is IvdCollection c) { c.Parent = this; foreach (object i in c.Items) if (i is vdBaseObject bi) bi.doc = this; }
        }
        /// <summary>Writes the drawing in the stand-in's format (.vdml, .vdcl, .vdf); other formats give false.</summary>
        public bool SaveAs(string file)
        {
            if (!OwnFormat(file)) return false;
            try
            {
                if (BackupOnSave && File.Exists(file)) File.Copy(file, Path.ChangeExtension(file, ".bak"), true);
                using (var s = File.Create(file)) VdFile.Write(s, this);
                FileName = file;
                return true;
            }
            catch (Exception) { return false; }
        }
        public override string ToString() => string.IsNullOrEmpty(FileName) ? "Document" : FileName;
    }
}

namespace VectorDraw.Professional.Components
{
    using VectorDraw.Professional.vdObjects;
    /// <summary>A component that owns a document (the program's defaults drawing).</summary>
    public class vdDocumentComponent : Component
    {
        public vdDocumentComponent() { }
        public vdDocument Document { get; } = new vdDocument();
    }
}
