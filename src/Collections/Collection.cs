/*
 * Stores items in a private List<T> and rejects null on every add path: Add, AddRange and Insert.
 * Reading, removing and sorting go straight to the list and use its default equality and
 * comparison. The indexer is read-only, so a slot is replaced by RemoveAt followed by Insert. All
 * members are virtual, and KeyValueCollection overrides them to keep a dictionary in step with
 * this list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SharpAccessory.Collections
{
    public class Collection<T> : IEnumerable<T>
    {
        private List<T> items;

        public virtual T this[int index] { get { return items[index]; } }

        /// <summary>
        /// List&lt;T&gt; throws ArgumentOutOfRangeException if the new capacity is below Count.
        /// </summary>
        public virtual int Capacity { get { return items.Capacity; } set { items.Capacity = value; } }
        public virtual int Count { get { return items.Count; } }

        public Collection() { items = new List<T>(); }

        public virtual void Add(T item)
        {
            Accessory.EnsureNotNull("item", item);

            items.Add(item);
        }
        /// <summary>
        /// The parameter shadows the field, so the field is reached as this.items further down.
        /// </summary>
        public virtual void AddRange(T[] items)
        {
            Accessory.EnsureNotNull("items", items);

            // Every element is checked before any is added, so one null leaves the collection
            // unchanged; the error names its position, e.g. "items[2]".
            for (int i = 0; i < items.Length; i++)
                Accessory.EnsureNotNull("items[" + i + "]", items[i]);

            this.items.AddRange(items);
        }
        public virtual void Clear() { items.Clear(); }
        public virtual bool Contains(T item) { return items.Contains(item); }
        public virtual IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }
        public virtual int IndexOf(T item) { return items.IndexOf(item); }
        public virtual void Insert(int index, T item)
        {
            Accessory.EnsureNotNull("item", item);

            items.Insert(index, item);
        }
        public virtual void Remove(T item) { items.Remove(item); }
        public virtual void RemoveAt(int index) { items.RemoveAt(index); }
        public virtual void Sort(IComparer<T> comparer) { items.Sort(comparer); }
        public virtual void Sort(int index, int count, IComparer<T> comparer) { items.Sort(index, count, comparer); }
        public virtual void Sort(Comparison<T> comparison) { items.Sort(comparison); }
        public virtual T[] ToArray() { return items.ToArray(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return this.GetEnumerator(); }
    }
}
