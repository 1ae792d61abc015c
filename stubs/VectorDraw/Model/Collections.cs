// Stand-in for VectorDraw Professional (not the real library): the drawing's collections, written from the program's calls.
using System;
using System.Collections.Generic;
using VectorDraw.Generics;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.vdCollections
{
    /// <summary>What the model needs of every collection it owns: its owner, copies, untyped access for undo and files.</summary>
    public interface IvdCollection
    {
        object Parent { get; set; }
        object CopyCollection();
        Type ItemType { get; }
        System.Collections.IList Items { get; }
        void RawInsert(int index, object item);
        void RawRemove(object item);
    }

    /// <summary>A list of model objects; adding and removing goes to the undo history when the list belongs to a document.</summary>
    public class vdCollection<T> : vdArray<T>, IvdCollection where T : class
    {
        public object Parent { get; set; }
        public Type ItemType => typeof(T);
        System.Collections.IList IvdCollection.Items => m_items;
        internal List<T> List => m_items;
        bool Live => (Parent as vdBaseObject)?.Live == true;
        vdDocument Doc => (Parent as vdBaseObject)?.Doc;

        public override T this[int index] { get => m_items[index]; set { T old = m_items[index]; if (old == value) return; RemoveAt(index); Insert(index, value); } }
        public override void Add(T item) => Insert(m_items.Count, item);
        public override bool AddItem(T item) { if (item == null) return false; Insert(m_items.Count, item); return true; }
        public override void Insert(int index, T item)
        {
            m_items.Insert(index, item);
            Adopt(item);
            if (!Live) return;
            vdDocument d = Doc; if (d == null) return;
            d.UndoHistory.StoreListChange(this, item, index, true);
            if (Parent is vdLayout || Parent is vdDocument) d.RaiseAfterAddItem(item);
        }
        public override void RemoveAt(int index)
        {
            T item = m_items[index];
            m_items.RemoveAt(index);
            if (Live) Doc?.UndoHistory.StoreListChange(this, item, index, false);
        }
        public override void RemoveAll() { for (int i = m_items.Count - 1; i >= 0; i--) RemoveAt(i); }
        public override bool FindItem(T item) => m_items.Contains(item);
        protected virtual void Adopt(T item)
        {
            if (item is vdBaseObject b) { if (b.owner == null || Live || !b.Live) b.owner = this; }
            else if (item is IvdCollection c) c.Parent = this;
        }
        public void RawInsert(int index, object item) { m_items.Insert(Math.Min(Math.Max(index, 0), m_items.Count), (T)item); Adopt((T)item); }
        public void RawRemove(object item) => m_items.Remove((T)item);
        public object CopyCollection()
        {
            var c = (vdCollection<T>)System.Activator.CreateInstance(GetType(), true);
            foreach (T i in m_items) c.RawInsert(c.Count, Copy.Value(i));
            return c;
        }
        public void SetUnRegisterDocument(vdDocument document) { foreach (T i in m_items) (i as vdBaseObject)?.SetUnRegisterDocument(document); }
    }

    /// <summary>A table of named items; names compare without case.</summary>
    public class vdTable<T> : vdCollection<T> where T : vdPrimary, IvdTableItem
    {
        public T FindName(string name)
        {
            if (name == null) return null;
            foreach (T i in m_items) if (string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase)) return i;
            return null;
        }
        /// <summary>Throws for an empty name, and for one that another item of the table (the item's owner, if any) has, deleted or not.</summary>
        internal static void CheckName(object table, T item, string name)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("The name is empty.");
            T other = (table as vdTable<T>)?.FindName(name);
            if (other != null && other != item) throw new ArgumentException("The name " + name + " is already in use.");
        }
        /// <summary>True when the item or one with its name is in the table.</summary>
        public override bool FindItem(T item) => item != null && (m_items.Contains(item) || FindName(item.Name) != null);
        protected override void Adopt(T item) { item.owner = this; if (item.doc == null) item.doc = (Parent as vdBaseObject)?.Doc; }
        protected TT New<TT>(string name) where TT : T, new()
        {
            var t = new TT(); t.doc = (Parent as vdBaseObject)?.Doc; t.Name = name; t.setDocumentDefaults(); AddItem(t); return t;
        }
    }

    public class vdEntities : vdCollection<vdFigure>
    {
        public vdEntities() { }
        /// <summary>The bounding box of the figures (deleted ones left out unless includeDeleted).</summary>
        public Box GetBoundingBox(bool useSelected, bool includeDeleted)
        {
            var b = new Box();
            foreach (vdFigure f in m_items) if (includeDeleted || !f.Deleted) b.AddBox(f.BoundingBox);
            return b;
        }
        public void EraseAll() { foreach (vdFigure f in m_items) f.Deleted = true; }
        /// <summary>Moves a figure to the back of the draw order (first) or to the front (last).</summary>
        public void ChangeOrder(vdFigure f, bool toBack)
        {
            int i = IndexOf(f); if (i < 0) return;
            RemoveAt(i); Insert(toBack ? 0 : m_items.Count, f);
        }
    }

    public partial class vdSelection : vdEntities, IDisposable
    {
        [Flags] public enum AddItemCheck { None = 0, DublicateFigures = 1, DeletedFigures = 2, All = 3 }
        public vdSelection() { }
        public vdSelection(string name) { Name = name; }
        public string Name { get; set; } = "";
        public vdDocument Document { get => doc ?? (Parent as vdBaseObject)?.Doc; set => doc = value; }
        vdDocument doc;
        public bool FreezeEvents { get; set; }
        protected override void Adopt(vdFigure item) { }
        public bool AddItem(vdFigure f, bool checkDuplicate) => AddItem(f, checkDuplicate, checkDuplicate ? AddItemCheck.DublicateFigures : AddItemCheck.None);
        public bool AddItem(vdFigure f, bool checkDuplicate, AddItemCheck check)
        {
            if (f == null) return false;
            if ((checkDuplicate || (check & AddItemCheck.DublicateFigures) != 0) && m_items.Contains(f)) return false;
            if ((check & AddItemCheck.DeletedFigures) != 0 && f.Deleted) return false;
            m_items.Add(f); return true;
        }
        public void AddRange(vdEntities items, AddItemCheck check) { foreach (vdFigure f in items) AddItem(f, false, check); }
        public override void RemoveAt(int index) => m_items.RemoveAt(index);
        public override void Insert(int index, vdFigure item) => m_items.Insert(index, item);
        public override void RemoveAll() => m_items.Clear();
        /// <summary>Selects the figures of the document's active layout (voSelectAll: all that are not deleted).</summary>
        public void Select(VectorDraw.Render.RenderSelect.SelectingMode mode, object arg)
        {
            vdDocument d = Document; if (d == null) return;
            foreach (vdFigure f in d.ActiveLayOut.Entities) if (!f.Deleted && (mode == VectorDraw.Render.RenderSelect.SelectingMode.voSelectAll || f.IsVisible)) AddItem(f, true);
        }
        /// <summary>Keeps only the figures that pass the filter (Visible 1: shown ones, 0: hidden ones).</summary>
        public void FilterSelect(vdFilterObject filter)
        {
            if (filter == null) return;
            m_items.RemoveAll(f => filter.Visible == 1 && !f.IsVisible || filter.Visible == 0 && f.IsVisible);
        }
        public void Invalidate() { }
        public void ShowGrips(bool show) { foreach (vdFigure f in m_items) f.ShowGrips = show; }
        public void Dispose() { }
    }

    public class vdSelections : vdCollection<vdSelection>
    {
        public vdSelection FindName(string name) { foreach (vdSelection s in m_items) if (string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)) return s; return null; }
        public vdSelection Add(string name) { var s = new vdSelection(name) { Document = Parent as vdDocument }; m_items.Add(s); s.Parent = this; return s; }
    }

    public class vdCurves : vdCollection<vdCurve>
    {
        public vdCurves() { }
        public List<vdCurve> Items => m_items;
    }

    /// <summary>A hatch's outline loops.</summary>
    public class vdPolyCurves : vdCollection<vdCurves> { }

    public class vdXProperties : vdCollection<vdXProperty>
    {
        public vdXProperty FindName(string name)
        {
            foreach (vdXProperty p in m_items) if (string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)) return p;
            return null;
        }
        public vdXProperty Add(string name) { var p = new vdXProperty(name); AddItem(p); return p; }
    }

    public class vdAttribs : vdCollection<vdAttrib>
    {
        public vdPrimary Owner => Parent as vdPrimary;
        public vdAttrib FindTagName(string tag)
        {
            foreach (vdAttrib a in m_items) if (string.Equals(a.TagString, tag, StringComparison.OrdinalIgnoreCase)) return a;
            return null;
        }
    }

    public class vdLayers : vdTable<vdLayer>
    {
        public vdLayer Add(string name) => New<vdLayer>(name);
        /// <summary>True for the layer "0", which every drawing has.</summary>
        public bool IsDefault(vdLayer l) => l != null && l.Name == "0";
    }

    public class vdBlocks : vdTable<vdBlock>
    {
        public vdBlock Add(string name) => New<vdBlock>(name);
        public vdBlock VDDIM_DEFAULT => FindName("VDDIM_DEFAULT");
        public vdBlock VDDIM_NONE => FindName("VDDIM_NONE");
        /// <summary>Adds a copy of a block from another drawing (and of the blocks its inserts use); an existing one of the same name is kept.</summary>
        public vdBlock InsertCopyOf(vdBlock b)
        {
            if (b == null) return null;
            vdBlock have = FindName(b.Name);
            if (have != null) return have;
            var c = (vdBlock)b.Clone((Parent as vdBaseObject)?.Doc);
            foreach (vdFigure f in c.Entities) if (f is vdInsert i && i.Block != null) i.Block = InsertCopyOf(i.Block);
            AddItem(c);
            return c;
        }
        /// <summary>Makes a block, named after a drawing file of the stand-in's format, that holds a copy of the drawing's figures with its origin at the drawing's base point (null when the file can't be read); not an external reference, for either value of embed.</summary>
        public vdBlock AddFromFile(string file, bool embed)
        {
            var d = new vdDocument();
            if (!d.Open(file)) return null;
            string name = System.IO.Path.GetFileNameWithoutExtension(file);
            vdBlock b = FindName(name) ?? Add(name);
            b.Origin = new gPoint(d.BasePoint);
            foreach (vdFigure f in d.Model.Entities) b.Entities.AddItem((vdFigure)f.Clone((Parent as vdBaseObject)?.Doc));
            return b;
        }
    }

    public class vdLineTypes : vdTable<vdLineType>
    {
        public vdLineType Add(string name) => New<vdLineType>(name);
        public vdLineType ByBlock => FindName("ByBlock");
        public vdLineType ByLayer => FindName("ByLayer");
        public vdLineType Solid => FindName("Solid");
        public vdLineType Invisible => FindName("Invisible");
    }

    public class vdTextstyles : vdTable<vdTextstyle>
    {
        public vdTextstyle Add(string name) => New<vdTextstyle>(name);
        public vdTextstyle Standard => FindName("Standard");
    }

    public class vdDimstyles : vdTable<vdDimstyle>
    {
        public vdDimstyle Add(string name) => New<vdDimstyle>(name);
        public vdDimstyle Standard => FindName("Standard");
        /// <summary>Updates the dimensions after a text height change (the stand-in keeps no cached text, so nothing to do).</summary>
        public void ModifyDimTextHeight() { }
    }

    public class vdLayouts : vdTable<vdLayout>
    {
        public vdLayout Add(string name) => New<vdLayout>(name);
    }

    public class vdImages : vdTable<vdImageDef>
    {
        public vdImageDef Add(string name) => New<vdImageDef>(name);
    }

    public class vdHatchPatterns : vdTable<vdHatchPattern>
    {
        public vdHatchPattern Add(string name) => New<vdHatchPattern>(name);
    }

    public class vdMultilineStyles : vdTable<vdMultilineStyle> { }

    public class vdSectionClips : vdTable<vdSectionClip>
    {
        public void Update() { }
    }

    /// <summary>The drawings that external-reference blocks point to.</summary>
    public class vdDocuments : vdArray<vdDocument> { }
}
