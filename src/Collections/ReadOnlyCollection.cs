/*
 * Copies the given array into a private list, so later changes to the array are not seen here. It
 * has no add or remove members, though Sort reorders the copy in place. By default the constructor
 * scans for null elements and throws ArgumentException with a message looked up in
 * Internals.Strings. Passing false skips that scan and accepts null elements as they are.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SharpAccessory.Collections
{
    public class ReadOnlyCollection<T> : IEnumerable<T>
    {
        private const string ItemNull = "ReadOnlyCollection<T>.ItemNull";

        private List<T> items;

        public virtual T this[int index] { get { return items[index]; } }

        public virtual int Count { get { return items.Count; } }

        public ReadOnlyCollection(T[] items) : this(items, true) { }
        public ReadOnlyCollection(T[] items, bool ensureNoNullItems)
        {
            Accessory.EnsureNotNull("items", items);
            
            // The scan runs before the copy, so a failure leaves no half-built instance.
            if(ensureNoNullItems) EnsureNoNullItems(items);

            this.items = new List<T>(items);
        }

        public virtual bool Contains(T item) { return items.Contains(item); }
        public virtual IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }
        public virtual int IndexOf(T item) { return items.IndexOf(item); }
        public virtual void Sort(IComparer<T> comparer) { items.Sort(comparer); }
        public virtual void Sort(int index, int count, IComparer<T> comparer) { items.Sort(index, count, comparer); }
        public virtual void Sort(Comparison<T> comparison) { items.Sort(comparison); }
        public virtual T[] ToArray() { return items.ToArray(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return this.GetEnumerator(); }

        private void EnsureNoNullItems(T[] items)
        {
            for (int i = 0; i < items.Length; i++)
            {
                // For a value type T this comparison is never true, so only reference or nullable
                // elements can fail.
                if (items[i] == null) throw new ArgumentException(Internals.Strings[ItemNull]);
            }
        }
    }
}
