using System;
using System.Collections.Generic;
using SharpAccessory.Collections;

namespace SharpAccessory.Data.Tables
{
	/// <summary>
	/// Contains a list of <see cref="DataField"/>s.
	/// </summary>
	public sealed class DataFieldCollection : Collection<DataField>
	{
		/// <summary>
		/// Contains the internal strings used by instances of the <see cref="DataFieldCollection"/>
		/// class.
		/// </summary>
		private const string DuplicateName = "DataFieldCollection.DuplicateName";

		/// <summary>
		/// Contains the <see cref="DataField"/>s of this collection.
		/// </summary>
		private Dictionary<string, DataField> dictionary;

		/// <summary>
		/// Gets the <see cref="DataField"/> with the specified name. Returns null if there is no
		/// <see cref="DataField"/> with the specified name.
		/// </summary>
		/// <param name="name">The name of the desired <see cref="DataField"/>.</param>
		public DataField this[string name]
		{
			// Unknown names throw DataFieldNotFoundException through GetDataFieldByName.
			get { return GetDataFieldByName(name); }
		}

		/// <summary>
		/// Constructs an instance of the <see cref="DataFieldCollection"/> class that is empty.
		/// </summary>
		public DataFieldCollection() : base()
		{
			// The dictionary mirrors the base list, so every add, insert and remove must update
			// both. Names are compared case-sensitively.
			dictionary = new Dictionary<string, DataField>();
		}

		/// <summary>
		/// Adds the specified <see cref="DataField"/> to this collection.
		/// </summary>
		/// <param name="dataField">The <see cref="DataField"/> to add.</param>
		/// <exception cref="DuplicateKeyException">
		/// 	A <see cref="DataField"/> with the same name already exists in the collection.
		/// </exception>
		public override void Add(DataField dataField)
		{
			Accessory.EnsureNotNull("dataField", dataField);
			// The duplicate check runs before either store changes, so a rejected field leaves the
			// collection untouched.
			EnsureNoDuplicateName(dataField.Name);
			dictionary.Add(dataField.Name, dataField);
			base.Add(dataField);
		}

		/// <summary>
		/// Adds the specified array of <see cref="DataField"/>s to this collection.
		/// </summary>
		/// <param name="dataFields">The <see cref="DataField"/>s to add.</param>
		public override void AddRange(DataField[] dataFields)
		{
			Accessory.EnsureNotNull("dataFields", dataFields);

			// The loop stops at the first duplicate name. Fields added before it stay in the
			// collection.
			for (int i = 0; i < dataFields.Length; i++)
				Add(dataFields[i]);
		}

		/// <summary>
		/// Removes all <see cref="DataField"/>s from the current <see cref="DataFieldCollection"/>.
		/// </summary>
		public override void Clear()
		{
			dictionary.Clear();
			base.Clear();
		}

		/// <summary>
		/// Determines whether the <see cref="DataFieldCollection"/> contains the specified
		/// <see cref="DataField"/>.
		/// </summary>
		/// <param name="name">The name of the <see cref="DataField"/> to test.</param>
		public bool Contains(string name)
		{
			return dictionary.ContainsKey(name);
		}

		/// <summary>
		/// Gets the <see cref="DataField"/> which has the specified name. This method throws an
		/// exception if there is no <see cref="DataField"/> which has the specified name.
		/// </summary>
		/// <param name="name">
		/// The name of the <see cref="DataField"/> that has to be returned.
		/// </param>
		/// <exception cref="DataFieldNotFoundException">
		/// 	Could not find a <see cref="DataField"/> with the specified name in the
		/// 	collection.
		/// </exception>
		public DataField GetDataFieldByName(string name)
		{
			if (!dictionary.ContainsKey(name))
				throw new DataFieldNotFoundException(name);

			return dictionary[name];
		}

		/// <summary>
		/// Returns the index of the first occurrence of the specified <see cref="DataField"/>.
		/// Returns -1 if there is no <see cref="DataField"/> with the specified name in this
		/// collection.
		/// </summary>
		/// <param name="name">The name of the <see cref="DataField"/>.</param>
		public int IndexOf(string name)
		{
			if (!dictionary.ContainsKey(name))
				return -1;

			// The dictionary only proves the name exists; the position still comes from a linear
			// search of the list.
			return base.IndexOf(dictionary[name]);
		}

		/// <summary>
		/// Inserts the specified <see cref="DataField"/> in the <see cref="DataFieldCollection"/>
		/// at the specified index.
		/// </summary>
		/// <param name="index">
		/// The zero-based index at which the <see cref="DataField"/> should be inserted.
		/// </param>
		/// <param name="dataField">The <see cref="DataField"/> to insert.</param>
		/// <exception cref="DuplicateKeyException">
		/// 	A <see cref="DataField"/> with the same name already exists in the collection.
		/// </exception>
		public override void Insert(int index, DataField dataField)
		{
			Accessory.EnsureNotNull("dataField", dataField);
			EnsureNoDuplicateName(dataField.Name);
			// Here the list is updated before the dictionary, the reverse of the order in Add.
			base.Insert(index, dataField);
			dictionary.Add(dataField.Name, dataField);
		}

		/// <summary>
		/// Removes the specified <see cref="DataField"/> from the
		/// <see cref="DataFieldCollection"/>.
		/// </summary>
		/// <param name="name">The name of the <see cref="DataField"/> to remove.</param>
		/// <exception cref="DataFieldNotFoundException">
		/// 	Could not find a <see cref="DataField"/> with the specified name in the
		/// 	collection.
		/// </exception>
		public void Remove(string name)
		{
			if (!dictionary.ContainsKey(name))
				throw new DataFieldNotFoundException(name);

			// The instance is looked up by name before the key is removed, because the list
			// removal needs the instance.
			base.Remove(dictionary[name]);
			dictionary.Remove(name);
		}

		/// <summary>
		/// Removes the specified <see cref="DataField"/> from the current
		/// <see cref="DataFieldCollection"/>.
		/// </summary>
		/// <param name="dataField">The <see cref="DataField"/> to remove.</param>
		public override void Remove(DataField dataField)
		{
			Accessory.EnsureNotNull("dataField", dataField);
			// The dictionary entry is removed by the field's name, and the list entry by the
			// instance. Only a field that the list holds loses its name, so another field of the
			// same name stays in both stores.
			if (base.Contains(dataField))
				dictionary.Remove(dataField.Name);
			base.Remove(dataField);
		}

		/// <summary>
		/// Removes the <see cref="DataField"/> from the <see cref="DataFieldCollection"/> at the
		/// specified index.
		/// </summary>
		public override void RemoveAt(int index)
		{
			// The name is read before the list removal, because afterwards the index points at a
			// different field or is out of range.
			dictionary.Remove(this[index].Name);
			base.RemoveAt(index);
		}

		/// <summary>
		/// Checks to see if the collection already contains a field with the specified name. This
		/// method throws an exception if a field with the specified name already exists in the
		/// collection.
		/// </summary>
		private void EnsureNoDuplicateName(string name)
		{
			if (!dictionary.ContainsKey(name))
				return;

			// The message is looked up by key, with the duplicate name passed as the message
			// argument.
			throw new DuplicateKeyException(Internals.Strings[DuplicateName, name], name);
		}
	}
}
