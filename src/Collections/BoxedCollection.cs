/*
 * Wraps a Collection<T> given at construction and forwards every member to it, so items, order,
 * validation and exceptions all come from the wrapped instance. The reference is kept, not copied,
 * so changes made directly on the wrapped collection show up here, and the reverse. Because the
 * forwarded calls are virtual, passing a subclass such as KeyValueCollection keeps its key rules.
 * Every member here is also virtual, so a subclass of this wrapper can intercept a call before it
 * reaches the wrapped collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SharpAccessory.Collections
{
    public class BoxedCollection<T> : IEnumerable<T>
    {
        /// <summary>
        /// Shared with whoever created it; this class never replaces it after the constructor.
        /// </summary>
        private Collection<T> innerCollection;

        public virtual T this[int index] { get { return innerCollection[index]; } }

        /// <summary>
        /// The setter goes to List&lt;T&gt;.Capacity through the wrapped collection, which throws
        /// if the value is below Count.
        /// </summary>
        public virtual int Capacity { get { return innerCollection.Capacity; } set { innerCollection.Capacity = value; } }
        public virtual int Count { get { return innerCollection.Count; } }

        public BoxedCollection(Collection<T> innerCollection)
        {
            Accessory.EnsureNotNull("innerCollection", innerCollection);

            this.innerCollection = innerCollection;
        }

        public virtual void Add(T item) { innerCollection.Add(item); }
        public virtual void AddRange(T[] items) { innerCollection.AddRange(items); }
        public virtual void Clear() { innerCollection.Clear(); }
        public virtual bool Contains(T item) { return innerCollection.Contains(item); }
        public virtual IEnumerator<T> GetEnumerator() { return innerCollection.GetEnumerator(); }
        public virtual int IndexOf(T item) { return innerCollection.IndexOf(item); }
        public virtual void Insert(int index, T item) { innerCollection.Insert(index, item); }
        public virtual void Remove(T item) { innerCollection.Remove(item); }
        public virtual void RemoveAt(int index) { innerCollection.RemoveAt(index); }
        public virtual void Sort(IComparer<T> comparer) { innerCollection.Sort(comparer); }
        public virtual void Sort(int index, int count, IComparer<T> comparer) { innerCollection.Sort(index, count, comparer); }
        public virtual void Sort(Comparison<T> comparison) { innerCollection.Sort(comparison); }
        public virtual T[] ToArray() { return innerCollection.ToArray(); }

        /// <summary>
        /// Non-generic enumeration routes through the virtual generic GetEnumerator, so an override
        /// governs both forms of foreach.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return this.GetEnumerator(); }
    }
}
