// Stand-in for VectorDraw Professional (not the real library): undo/redo history, written from the program's calls.
using System.Collections.Generic;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;

namespace VectorDraw.Professional.UndoRedo
{
    /// <summary>One history entry: a property's earlier value, an item added to/removed from a list, or a group marker
    /// (PropertyName "Group": true opens a group, false closes it; ObjectOfProperty is then the group's name).</summary>
    public class PropertyValue
    {
        public PropertyValue() { }
        public PropertyValue(object obj, string name, object value) { ObjectOfProperty = obj; PropertyName = name; Value = value; }
        public object ObjectOfProperty { get; set; }
        public string PropertyName { get; set; }
        public object Value { get; set; }
        internal int Index = -1;
        internal bool IsGroup => PropertyName == "Group" && Value is bool;
        public override string ToString() => $"{ObjectOfProperty}.{PropertyName}";
    }

    public class ModificationHistory
    {
        readonly vdDocument doc;
        readonly Stack<bool> enable = new Stack<bool>();
        bool busy;
        public ModificationHistory(vdDocument document) { doc = document; }
        public Stack<PropertyValue> UndoStackCollection { get; } = new Stack<PropertyValue>();
        public Stack<PropertyValue> RedoStackCollection { get; } = new Stack<PropertyValue>();
        public int UndoStackLength => UndoStackCollection.Count;
        public int RedoStackLength => RedoStackCollection.Count;
        public bool CanUndo => UndoStackCollection.Count > 0;
        public bool CanRedo => RedoStackCollection.Count > 0;
        public PropertyValue LatestUndoHistoryValue => UndoStackCollection.Count > 0 ? UndoStackCollection.Peek() : null;
        internal bool Enabled => !busy && (enable.Count == 0 || enable.Peek());
        public void PushEnable(bool on) => enable.Push(on);
        public void PopEnable() { if (enable.Count > 0) enable.Pop(); }
        public void Clear() { UndoStackCollection.Clear(); RedoStackCollection.Clear(); }

        void Push(PropertyValue v)
        {
            if (!Enabled) return;
            if (doc.RaiseUndoStoreValue(false, v.ObjectOfProperty, v.PropertyName, v.Value)) return;
            UndoStackCollection.Push(v);
            if (!v.IsGroup) RedoStackCollection.Clear();
            doc.RaiseAfterUndoStoreValue(false, v.ObjectOfProperty, v.PropertyName, v.Value);
        }
        /// <summary>Records a property's value before a change.</summary>
        public void StoreValue(object obj, string name, object oldValue) => Push(new PropertyValue(obj, name, oldValue));
        internal void StoreListChange(IvdCollection list, object item, int index, bool added) => Push(new PropertyValue(list, added ? "AddItem" : "RemoveItem", item) { Index = index });
        /// <summary>Opens a group (an undo step); GroupEnd closes it, an empty group leaves no trace.</summary>
        public void GroupBegin(string name) => Push(new PropertyValue(name ?? "", "Group", true));
        public void GroupEnd()
        {
            if (!Enabled) return;
            PropertyValue top = LatestUndoHistoryValue;
            if (top != null && top.IsGroup && (bool)top.Value) { UndoStackCollection.Pop(); return; }
            int depth = 0; string name = "";
            foreach (PropertyValue v in UndoStackCollection)
                if (v.IsGroup) { if (!(bool)v.Value) depth++; else if (depth-- == 0) { name = v.ObjectOfProperty as string ?? ""; break; } }
            Push(new PropertyValue(name, "Group", false));
        }
        /// <summary>Makes the latest count entries one group.</summary>
        public void MakeGroup(int count)
        {
            var top = new Stack<PropertyValue>();
            for (int i = 0; i < count && UndoStackCollection.Count > 0; i++) top.Push(UndoStackCollection.Pop());
            UndoStackCollection.Push(new PropertyValue("", "Group", true));
            while (top.Count > 0) UndoStackCollection.Push(top.Pop());
            UndoStackCollection.Push(new PropertyValue("", "Group", false));
        }
        /// <summary>Undoes the latest step (a whole group, or one entry).</summary>
        public void Undo() => Step(UndoStackCollection, RedoStackCollection, false);
        public void Redo() => Step(RedoStackCollection, UndoStackCollection, true);

        void Step(Stack<PropertyValue> from, Stack<PropertyValue> to, bool redo)
        {
            if (from.Count == 0) return;
            busy = true;
            try
            {
                int depth = 0;
                do
                {
                    PropertyValue v = from.Pop();
                    if (v.IsGroup)
                    {
                        bool open = (bool)v.Value;
                        if (!open) depth++; else depth--;
                        to.Push(new PropertyValue(v.ObjectOfProperty, "Group", !open));
                    }
                    else to.Push(Apply(v));
                    doc.RaiseAfterUndoStoreValue(true, v.ObjectOfProperty, v.PropertyName, v.Value);
                } while (depth > 0 && from.Count > 0);
            }
            finally { busy = false; }
        }
        /// <summary>Puts an entry's state back and returns the entry that reverses it.</summary>
        static PropertyValue Apply(PropertyValue v)
        {
            if (v.ObjectOfProperty is IvdCollection list && (v.PropertyName == "AddItem" || v.PropertyName == "RemoveItem"))
            {
                bool added = v.PropertyName == "AddItem";
                int at = list.Items.IndexOf(v.Value);
                if (added) list.RawRemove(v.Value); else list.RawInsert(v.Index, v.Value);
                return new PropertyValue(list, added ? "RemoveItem" : "AddItem", v.Value) { Index = added ? at : v.Index };
            }
            if (v.ObjectOfProperty is vdBaseObject o)
            {
                object now = o.Peek(v.PropertyName);
                o.Restore(v.PropertyName, v.Value);
                return new PropertyValue(o, v.PropertyName, now);
            }
            return new PropertyValue(v.ObjectOfProperty, v.PropertyName, v.Value);
        }
    }
}
