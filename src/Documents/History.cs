using System;
using System.Collections.Generic;

namespace SharpAccessory.Documents
{
	/// <summary>
	/// Contains a list of objects.
	/// </summary>
	/// <typeparam name="T">The type of the objects.</typeparam>
	public class History<T>
	{
		/// <summary>
		/// Contains the default capacity for new instances.
		/// </summary>
		private const int DEFAULT_CAPACITY = 10;

		/// <summary>
		/// Contains the maximum number of items that are allowed in this <see cref="History{T}"/>
		/// instance.
		/// </summary>
		private int capacity;

		/// <summary>
		/// Contains the history of this <see cref="History{T}"/> instance.
		/// </summary>
		private List<T> history;

		/// <summary>
		/// Gets the item of the <see cref="History{T}"/> which has the specified index.
		/// </summary>
		/// <param name="index">The index of the desired item.</param>
		public T this[int index]
		{
			// Index 0 is always the most recently added item.
			get { return history[index]; }
		}

		/// <summary>
		/// Gets or sets the maximum number of items that are allowed in this
		/// <see cref="History{T}"/>.
		/// </summary>
		public int Capacity
		{
			get
			{
				return capacity;
			}
			set
			{
				// Lowering the capacity drops the oldest items immediately.
				SetCapacity(value);
			}
		}

		/// <summary>
		/// Gets the number of items contained in this <see cref="History{T}"/>.
		/// </summary>
		public int Count
		{
			get { return history.Count; }
		}

		/// <summary>
		/// Constructs an empty instance of the <see cref="History{T}"/> class with a capacity
		/// of 10 items.
		/// </summary>
		public History()
		{
			capacity = DEFAULT_CAPACITY;
			history = new List<T>();
		}

		/// <summary>
		/// Adds the specified item to this <see cref="History{T}"/>.
		/// </summary>
		/// <param name="item">The item to be added.</param>
		public virtual void Add(T item)
		{
			// Duplicates are found by Equals. For a struct such as Link, this compares field
			// values, so an equal link is moved to the front instead of being added twice.
			Accessory.EnsureNotNull("item", item);

			// If this history already contains the specified item
			if (history.Contains(item))
				// Remove it from this history
				history.Remove(item);

			// Add the specified item to the beginning of this history
			history.Insert(0, item);

			// Trimming runs after the insert, so the new item always stays and the oldest items at
			// the end are dropped.
			VerifyCapacity();
		}

		/// <summary>
		/// Adds the specified range of items to this <see cref="History{T}"/>.
		/// </summary>
		/// <param name="items">The items to be added.</param>
		public virtual void AddRange(T[] items)
		{
			Accessory.EnsureNotNull("items", items);

			// The array is walked backwards so that items[0] ends up first. For example, adding
			// {a, b, c} leaves the history as a, b, c.
			for (int i = items.Length - 1; i >= 0; i--)
				Add(items[i]);
		}

		/// <summary>
		/// Removes all items from this <see cref="History{T}"/>.
		/// </summary>
		public virtual void Clear()
		{
			history.Clear();
		}

		/// <summary>
		/// Determines whether the specified item is contained in this <see cref="History{T}"/>.
		/// </summary>
		/// <param name="item">The item to be tested.</param>
		public virtual bool Contains(T item)
		{
			return history.Contains(item);
		}

		/// <summary>
		/// Removes the specified item from this <see cref="History{T}"/>.
		/// </summary>
		/// <param name="item">The item to be removed.</param>
		public virtual void Remove(T item)
		{
			Accessory.EnsureNotNull("item", item);
			history.Remove(item);
		}

		/// <summary>
		/// Removes the item with the specified index from this <see cref="History{T}"/>.
		/// </summary>
		/// <param name="index">The index of the item to be removed.</param>
		public virtual void RemoveAt(int index)
		{
			history.RemoveAt(index);
		}

		/// <summary>
		/// Returns an array containing the items of this <see cref="History{T}"/>.
		/// </summary>
		public virtual T[] ToArray()
		{
			return history.ToArray();
		}

		/// <summary>
		/// Removes items until the number of items is smaller than or equal to the capacity of
		/// this instance.
		/// </summary>
		private void VerifyCapacity()
		{
			// The Count > 0 check ends the loop when the capacity is negative. Without it, Count >
			// capacity would stay true on an empty list, and RemoveAt would throw.
			while (history.Count > capacity && history.Count > 0)
				history.RemoveAt(history.Count - 1);
		}

		/// <summary>
		/// Sets the capacity to the specified value.
		/// </summary>
		private void SetCapacity(int capacity)
		{
			this.capacity = capacity;
			VerifyCapacity();
		}
	}
}
