// Stand-in for VectorDraw Professional (not the real library): generic list base, written from the program's calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace VectorDraw.Generics
{
    /// <summary>A plain list; the document's collections and the geometry lists derive from it.</summary>
    public partial class vdArray<T> : IEnumerable<T>
    {
        protected List<T> m_items = new List<T>();
        public vdArray() { }
        public vdArray(IEnumerable<T> items) { if (items != null) m_items.AddRange(items); }

        public int Count => m_items.Count;
        public virtual T this[int index] { get => m_items[index]; set => m_items[index] = value; }
        public virtual void Add(T item) => m_items.Add(item);
        public virtual bool AddItem(T item) { m_items.Add(item); return true; }
        public virtual void AddRange(IEnumerable<T> items) { if (items != null) foreach (T i in new List<T>(items)) Add(i); }
        public virtual void Insert(int index, T item) => m_items.Insert(index, item);
        public virtual bool InsertAt(int index, T item) { if (index < 0 || index > m_items.Count) return false; Insert(index, item); return true; }
        public virtual void RemoveAt(int index) => m_items.RemoveAt(index);
        public virtual bool Remove(T item) { int i = IndexOf(item); if (i < 0) return false; RemoveAt(i); return true; }
        public virtual bool RemoveItem(T item) => Remove(item);
        public virtual void RemoveRange(int index, int count) { for (int i = 0; i < count; i++) RemoveAt(index); }
        public virtual void RemoveAll() => m_items.Clear();
        public void Clear() => RemoveAll();
        public bool Contains(T item) => IndexOf(item) >= 0;
        public virtual bool FindItem(T item) => IndexOf(item) >= 0;
        public int IndexOf(T item) => m_items.IndexOf(item);
        public int GetIndex(T item) => m_items.IndexOf(item);
        public T[] ToArray() => m_items.ToArray();
        public List<T> ToList() => new List<T>(m_items);
        public virtual void Reverse() => m_items.Reverse();
        public T First() => m_items[0];
        public T Last() => m_items[m_items.Count - 1];
        public void Sort(Comparison<T> comparison) => m_items.Sort(comparison);
        public void Sort(IComparer<T> comparer) => m_items.Sort(comparer);
        public IEnumerator<T> GetEnumerator() { for (int i = 0; i < m_items.Count; i++) yield return m_items[i]; }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
