using System;
using System.Collections.Generic;
using SharpAccessory.Collections;

namespace SharpAccessory.Data.Tables
{
	/// <summary>
	/// A collection of <see cref="DataSet"/>s.
	/// </summary>
	public sealed class DataSetCollection : Collection<DataSet>
	{
		/// <summary>
		/// Find the names of all fields that are at least contained in once in this collection.
		/// </summary>
		public string[] FindContainedDataFields()
		{
			List<string> result = new List<string>();

			DataSet dataSet;
			string name;
			for (int i = 0; i < Count; i++) {
				dataSet = this[i];
				for (int j = 0; j < dataSet.DataFields.Count; j++) {
					name = dataSet.DataFields[j].Name;
					// Names are collected in first-seen order, which sets the column order when
					// the table is saved.
					if (!result.Contains(name))
						result.Add(name);
				}
			}

			return result.ToArray();
		}
	}
}
