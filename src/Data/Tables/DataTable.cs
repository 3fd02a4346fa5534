using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SharpAccessory.Data.Tables
{
	/// <summary>
	/// A table of data that can be loaded, imported, searched and saved.
	/// </summary>
	/// <remarks>
	/// ## File structure
	/// -  Every non-empty line after the first one contains a dataset.
	/// -  Datasets are split up in datafields. Datafield names and values are split up using the
	///     ';' character (the separator character).
	/// -  The first line of a file contains the names of the datafields of (all) datasets that
	///     follow. The values of a dataset are in the same order as the names in this line.
	/// -  Further details about the formats of datafield values:
	///     -  Boolean values are either 'True' or 'False'.
	///     -  <see cref="DateTime"/>s must be formatted by the
	///         <see cref="DataTableFormatInfo.DateTimeFormatInfo"/> of the
	///         <see cref="DataTableFormatInfo"/> instance used to load the file.
	///     -  <see cref="double"/>s must be formatted by the
	///         <see cref="DataTableFormatInfo.NumberFormatInfo"/> of the
	///         <see cref="DataTableFormatInfo"/> instance used to load the file.
	///     -  Values that can not be parsed as any of the above are loaded as text.
	/// </remarks>
	public sealed class DataTable
	{
		/// <summary>
		/// Contains the <see cref="ImportOperation"/> which is used if a new datafield is created
		/// in the current <see cref="DataTable"/> when importing the values of datafields of
		/// another <see cref="DataTable"/>.
		/// </summary>
		private ImportOperation importOperation;

		/// <summary>
		/// Contains the name of this <see cref="DataTable"/>
		/// </summary>
		private string name;

		/// <summary>
		/// Contains the datasets of this <see cref="DataTable"/> instance.
		/// </summary>
		private DataSetCollection dataSets;

		/// <summary>
		/// Gets or sets an <see cref="ImportOperation"/> which is used if a new datafield is created
		/// in the current <see cref="DataTable"/> when importing the values of datafields of
		/// another <see cref="DataTable"/>.
		/// </summary>
		public ImportOperation ImportOperation
		{
			get { return importOperation; }
			set { importOperation = value; }
		}

		/// <summary>
		/// Gets or sets the name of the current <see cref="DataTable"/>.
		/// </summary>
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Gets the <see cref="DataSetCollection"/> containing the <see cref="DataSet"/>s of
		/// this <see cref="DataTable"/> instance.
		/// </summary>
		public DataSetCollection DataSets
		{
			get { return dataSets; }
		}

		/// <summary>
		/// Constructs an empty instance of the <see cref="DataTable"/> class.
		/// </summary>
		public DataTable()
		{
			// With Link, imported fields are the same instances as in the source. Edits show in
			// both tables, and each field's PrimaryOwner stays the source set.
			importOperation = ImportOperation.Link;
			name = "";
			dataSets = new DataSetCollection();
		}

		/// <summary>
		/// Returns an empty instance of the <see cref="DataTable"/> class.
		/// </summary>
		public static DataTable Empty
		{
			// A new table is returned on every call, so filling one "Empty" table never affects
			// another.
			get { return new DataTable(); }
		}

		/// <summary>
		/// Returns an instance of the <see cref="DataTable"/> class with the data contained in
		/// the specified file loaded in it.
		/// </summary>
		/// <param name="filename">
		/// The filename of the file to load the <see cref="DataTable"/> from.
		/// </param>
		public static DataTable FromFile(string filename)
		{
			return FromFile(filename, DataTableFormatInfo.Default);
		}

		/// <summary>
		/// Returns an instance of the <see cref="DataTable"/> class with the data contained in
		/// the specified file loaded in it.
		/// </summary>
		/// <param name="filename">
		/// The filename of the file to load the <see cref="DataTable"/> from.
		/// </param>
		/// <param name="formatInfo">
		/// The <see cref="DataTableFormatInfo"/> of the file from which to load the
		/// <see cref="DataTable"/>.
		/// </param>
		public static DataTable FromFile(string filename, DataTableFormatInfo formatInfo)
		{
			// Other readers may share the file, but writers are blocked while it loads.
			using (FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read)) {
				return FromStream(stream, formatInfo);
			}
		}

		/// <summary>
		/// Loads a <see cref="DataTable"/> from the specified <see cref="Stream"/>.
		/// </summary>
		/// <param name="stream">
		/// The <see cref="Stream"/> to load the <see cref="DataTable"/> from.
		/// </param>
		public static DataTable FromStream(Stream stream)
		{
			return FromStream(stream, DataTableFormatInfo.Default);
		}

		/// <summary>
		/// Loads a <see cref="DataTable"/> from the specified <see cref="Stream"/>.
		/// </summary>
		/// <param name="stream">
		/// The <see cref="Stream"/> to load the <see cref="DataTable"/> from.
		/// </param>
		/// <param name="formatInfo">The format of the <see cref="DataTable"/>.</param>
		public static DataTable FromStream(Stream stream, DataTableFormatInfo formatInfo)
		{
			Accessory.EnsureNotNull("stream", stream);
			Accessory.EnsureNotNull("formatInfo", formatInfo);

			DataTable result;
			DataField dataField;
			DateTime @dateTime;
			string[] names;
			DataSet dataSet;
			string[] values;
			int length;

			double @double;
			bool @bool;
			String str;

			// The reader is not disposed, so the caller's stream stays open. FromFile closes it
			// through its using block.
			StreamReader reader = new StreamReader(stream, formatInfo.Encoding);

			// The first line contains the names of the data fields
			str = reader.ReadLine();
			// A missing or empty header line yields an empty table, and any lines after it are
			// ignored.
			if (str == null || str == "")
				return Empty;

			// Header names are taken as they are. A separator that was substituted on save stays
			// as the substitute character.
			names = str.Split(formatInfo.SeparatorChar);
			result = new DataTable();

			// Blank lines are skipped, so they neither end the table nor create empty sets.
			while ((str = reader.ReadLine()) != null) {
				if (str == "")
					continue;

				values = str.Split(formatInfo.SeparatorChar);
				dataSet = new DataSet(result);
				// Surplus values are dropped and missing ones are simply absent. With the header
				// "a;b;c", the row "1;2" gives fields a and b, and the row "1;2;3;4" drops the 4.
				length = Math.Min(values.Length, names.Length);

				for (int i = 0; i < length; i++) {
					str = values[i];
					// An empty cell creates no field. An empty Text field therefore saves as an
					// empty cell and loads back as absent.
					if (str == "")
						continue;

					// Types are inferred, not stored. The parse order is Boolean, then Number,
					// then DateTime, then Text. A Text value such as "True" or "12" comes back as
					// Boolean or Number.
					if (bool.TryParse(str, out @bool))
						dataField = new DataField(dataSet, names[i], @bool);
					else if (TryParseDouble(str, formatInfo.NumberFormatInfo, out @double))
						dataField = new DataField(dataSet, names[i], @double);
					else if (TryParseDateTime(str, formatInfo.DateTimeFormatInfo, out @dateTime))
						dataField = new DataField(dataSet, names[i], @dateTime);
					else
						dataField = new DataField(dataSet, names[i], str);

					// If the header repeats a name, the second value in a row throws
					// DuplicateKeyException.
					dataSet.DataFields.Add(dataField);
				}

				// Rows whose cells are all empty add no set.
				if (dataSet.DataFields.Count > 0)
					result.DataSets.Add(dataSet);
			}

			return result;
		}

		/// <summary>
		/// Finds the <see cref="DataSet"/>s that satisfy a particular condition.
		/// </summary>
		/// <param name="name">The name of the <see cref="DataField"/> to be tested.</param>
		/// <param name="boolean">
		/// The value of the <see cref="DataField"/> of a <see cref="DataSet"/> to be tested. If this
		/// instance has a <see cref="DataField"/> with the specified name,
		/// <see cref="DataField.Type"/> is not equal to <see cref="DataFieldType.Boolean"/> and
		/// <see cref="DataField.Boolean"/> is not equal to this value, the
		/// <see cref="DataSet"/> is not included in the result.
		/// </param>
		public DataSet[] FindAll(string name, bool boolean)
		{
			// A set matches only if the field exists, has the Boolean type and holds the same
			// value. A Text "True" never matches.
			return FindAll(delegate(DataSet dataSet) {
				if (!dataSet.DataFields.Contains(name))
					return false;

				DataField dataField = dataSet.DataFields[name];
				if (dataField.Type != DataFieldType.Boolean)
					return false;

				return dataField.Boolean == boolean;
			});
		}

		/// <summary>
		/// Finds the <see cref="DataSet"/>s that satisfy a particular condition.
		/// </summary>
		/// <param name="name">The name of the <see cref="DataField"/> to be tested.</param>
		/// <param name="dateTime">
		/// The value of the <see cref="DataField"/> of a <see cref="DataSet"/> to be tested. If this
		/// instance has a <see cref="DataField"/> with the specified name,
		/// <see cref="DataField.Type"/> is not equal to <see cref="DataFieldType.DateTime"/>
		/// and <see cref="DataField.DateTime"/> is not equal to this value, the
		/// <see cref="DataSet"/> is not included in the result.
		/// </param>
		public DataSet[] FindAll(string name, DateTime dateTime)
		{
			return FindAll(delegate(DataSet dataSet) {
				if (!dataSet.DataFields.Contains(name))
					return false;

				DataField dataField = dataSet.DataFields[name];
				if (dataField.Type != DataFieldType.DateTime)
					return false;

				// DateTime equality compares ticks only, so values that differ only in Kind still
				// match.
				return dataField.DateTime == dateTime;
			});
		}

		/// <summary>
		/// Finds the <see cref="DataSet"/>s that satisfy a particular condition.
		/// </summary>
		/// <param name="name">The name of the <see cref="DataField"/> to be tested.</param>
		/// <param name="number">
		/// The value of the <see cref="DataField"/> of a <see cref="DataSet"/> to be tested. If this
		/// instance has a <see cref="DataField"/> with the specified name,
		/// <see cref="DataField.Type"/> is not equal to <see cref="DataFieldType.Number"/>
		/// and <see cref="DataField.Number"/> is not equal to this value, the
		/// <see cref="DataSet"/> is not included in the result.
		/// </param>
		public DataSet[] FindAll(string name, double number)
		{
			return FindAll(delegate(DataSet dataSet) {
				if (!dataSet.DataFields.Contains(name))
					return false;

				DataField dataField = dataSet.DataFields[name];
				if (dataField.Type != DataFieldType.Number)
					return false;

				// Doubles are compared exactly. Values rounded differently do not match, and NaN
				// never matches.
				return dataField.Number == number;
			});
		}

		/// <summary>
		/// Finds the <see cref="DataSet"/>s that satisfy a particular condition.
		/// </summary>
		/// <param name="name">The name of the <see cref="DataField"/> to be tested.</param>
		/// <param name="text">
		/// The value of the <see cref="DataField"/> of a <see cref="DataSet"/> to be tested. If this
		/// instance has a <see cref="DataField"/> with the specified name,
		/// <see cref="DataField.Type"/> is not equal to <see cref="DataFieldType.Text"/> and
		/// <see cref="DataField.Text"/> is not equal to this value, the
		/// <see cref="DataSet"/> is not included in the result.
		/// </param>
		public DataSet[] FindAll(string name, string text)
		{
			return FindAll(delegate(DataSet dataSet) {
				if (!dataSet.DataFields.Contains(name))
					return false;

				DataField dataField = dataSet.DataFields[name];
				if (dataField.Type != DataFieldType.Text)
					return false;

				// The string comparison is ordinal and case-sensitive.
				return dataField.Text == text;
			});
		}

		/// <summary>
		/// Finds the <see cref="DataSet"/>s that satisfy a particular condition.
		/// </summary>
		/// <param name="predicate">
		/// The <see cref="Predicate{T}"/> delegate to which to compare the
		/// <see cref="DataSet"/> of the current <see cref="DataTable"/>.
		/// </param>
		public DataSet[] FindAll(Predicate<DataSet> predicate)
		{
			Accessory.EnsureNotNull("predicate", predicate);

			List<DataSet> result = new List<DataSet>();

			DataSet dataSet;
			for (int i = 0; i < dataSets.Count; i++) {
				dataSet = dataSets[i];
				// Results keep the table's order.
				if (predicate(dataSet))
					result.Add(dataSet);
			}

			return result.ToArray();
		}

		/// <summary>
		/// Finds the first <see cref="DataSet"/> that satisfy a particular condition.
		/// </summary>
		/// <param name="name">The name of the <see cref="DataField"/> to be tested.</param>
		/// <param name="boolean">
		/// The value of the <see cref="DataField"/> of a <see cref="DataSet"/> to be tested. If this
		/// instance has a <see cref="DataField"/> with the specified name,
		/// <see cref="DataField.Type"/> is not equal to <see cref="DataFieldType.Boolean"/> and
		/// <see cref="DataField.Boolean"/> is not equal to this value, the
		/// <see cref="DataSet"/> is not included in the result.
		/// </param>
		public DataSet FindFirst(string name, bool boolean)
		{
			return FindFirst(delegate(DataSet dataSet) {
				if (!dataSet.DataFields.Contains(name))
					return false;

				DataField dataField = dataSet.DataFields[name];
				if (dataField.Type != DataFieldType.Boolean)
					return false;

				return dataField.Boolean == boolean;
			});
		}

		/// <summary>
		/// Finds the first <see cref="DataSet"/> that satisfy a particular condition.
		/// </summary>
		/// <param name="name">The name of the <see cref="DataField"/> to be tested.</param>
		/// <param name="dateTime">
		/// The value of the <see cref="DataField"/> of a <see cref="DataSet"/> to be tested. If this
		/// instance has a <see cref="DataField"/> with the specified name,
		/// <see cref="DataField.Type"/> is not equal to <see cref="DataFieldType.DateTime"/>
		/// and <see cref="DataField.DateTime"/> is not equal to this value, the
		/// <see cref="DataSet"/> is not included in the result.
		/// </param>
		public DataSet FindFirst(string name, DateTime dateTime)
		{
			return FindFirst(delegate(DataSet dataSet) {
				if (!dataSet.DataFields.Contains(name))
					return false;

				DataField dataField = dataSet.DataFields[name];
				if (dataField.Type != DataFieldType.DateTime)
					return false;

				return dataField.DateTime == dateTime;
			});
		}

		/// <summary>
		/// Finds the first <see cref="DataSet"/> that satisfy a particular condition.
		/// </summary>
		/// <param name="name">The name of the <see cref="DataField"/> to be tested.</param>
		/// <param name="number">
		/// The value of the <see cref="DataField"/> of a <see cref="DataSet"/> to be tested. If this
		/// instance has a <see cref="DataField"/> with the specified name,
		/// <see cref="DataField.Type"/> is not equal to <see cref="DataFieldType.Number"/>
		/// and <see cref="DataField.Number"/> is not equal to this value, the
		/// <see cref="DataSet"/> is not included in the result.
		/// </param>
		public DataSet FindFirst(string name, double number)
		{
			return FindFirst(delegate(DataSet dataSet) {
				if (!dataSet.DataFields.Contains(name))
					return false;

				DataField dataField = dataSet.DataFields[name];
				if (dataField.Type != DataFieldType.Number)
					return false;

				return dataField.Number == number;
			});
		}

		/// <summary>
		/// Finds the first <see cref="DataSet"/> that satisfy a particular condition.
		/// </summary>
		/// <param name="name">The name of the <see cref="DataField"/> to be tested.</param>
		/// <param name="text">
		/// The value of the <see cref="DataField"/> of a <see cref="DataSet"/> to be tested. If this
		/// instance has a <see cref="DataField"/> with the specified name,
		/// <see cref="DataField.Type"/> is not equal to <see cref="DataFieldType.Text"/> and
		/// <see cref="DataField.Text"/> is not equal to this value, the
		/// <see cref="DataSet"/> is not included in the result.
		/// </param>
		public DataSet FindFirst(string name, string text)
		{
			return FindFirst(delegate(DataSet dataSet) {
				if (!dataSet.DataFields.Contains(name))
					return false;

				DataField dataField = dataSet.DataFields[name];
				if (dataField.Type != DataFieldType.Text)
					return false;

				return dataField.Text == text;

			});
		}

		/// <summary>
		/// Finds the first <see cref="DataSet"/> that satisfy a particular condition.
		/// </summary>
		/// <param name="predicate">
		/// The <see cref="Predicate{T}"/> delegate to which to compare the
		/// <see cref="DataSet"/> of the current <see cref="DataTable"/>.
		/// </param>
		public DataSet FindFirst(Predicate<DataSet> predicate)
		{
			Accessory.EnsureNotNull("predicate", predicate);

			DataSet dataSet;
			for (int i = 0; i < dataSets.Count; i++) {
				dataSet = dataSets[i];
				if (predicate(dataSet))
					return dataSet;
			}

			// Null means no set satisfied the predicate.
			return null;
		}

		/// <summary>
		/// Imports the values of the <see cref="DataField"/>s from a source table into the
		/// current <see cref="DataTable"/>.
		/// </summary>
		/// <param name="source">
		/// The source table from which to import the <see cref="DataField"/> values.
		/// </param>
		/// <param name="names">
		/// An array containing the names of the <see cref="DataField"/>s to import.
		/// </param>
		public void Import(DataTable source, string[] names)
		{
			// Every source set is accepted.
			Import(source, names, delegate(DataSet dataSet) { return true; });
		}

		/// <summary>
		/// Imports the values of the <see cref="DataField"/>s from a source table into the
		/// current <see cref="DataTable"/>.
		/// </summary>
		/// <param name="source">
		/// The source table from which to import the <see cref="DataField"/> values.
		/// </param>
		/// <param name="names">
		/// An array containing the names of the <see cref="DataField"/>s to import.
		/// </param>
		/// <param name="predicate">
		/// If this <see cref="Predicate{T}"/> returns true the data of the specified
		/// <see cref="DataSet"/> is imported.
		/// </param>
		public void Import(DataTable source, string[] names, Predicate<DataSet> predicate)
		{
			Accessory.EnsureNotNull("source", source);
			Accessory.EnsureNotNull("names", names);
			Accessory.EnsureNotNull("predicate", predicate);

			DataSet dataSet;
			DataSet newDataSet;
			string name;
			DataField dataField;
			// Each accepted source set appends one new set to this table, even when it holds none
			// of the names. Such a set is appended empty.
			for (int i = 0; i < source.dataSets.Count; i++) {
				dataSet = source.dataSets[i];
				if (!predicate(dataSet))
					continue;

				newDataSet = new DataSet(this);
				for (int j = 0; j < names.Length; j++) {
					name = names[j];
					// Names missing from a source set are skipped for that set only.
					if (!dataSet.DataFields.Contains(name))
						continue;

					dataField = dataSet.DataFields[name];
					// Copy creates a new field owned by the new set. Link adds the source instance
					// itself, so a later change appears in both tables.
					if (importOperation == ImportOperation.Copy)
						newDataSet.DataFields.Add(new DataField(newDataSet, dataField)); // Import copy of field
					else
						newDataSet.DataFields.Add(dataField); // Import link to field
				}

				dataSets.Add(newDataSet);
			}
		}

		/// <summary>
		/// Imports the values of the <see cref="DataField"/>s of related <see cref="DataSet"/>s
		/// from a source table into the current <see cref="DataTable"/>.
		/// </summary>
		/// <param name="source">
		/// The source table from which to import the <see cref="DataField"/> values.
		/// </param>
		/// <param name="names">
		/// An array containing the names of the <see cref="DataField"/>s to import.
		/// </param>
		/// <param name="fk">
		/// The foreign key <see cref="DataField"/>. The <see cref="DataSet"/>s of the
		/// current <see cref="DataTable"/> are linked to the <see cref="DataSet"/>s of the
		/// source table: For every <see cref="DataSet"/> in the current table, the
		/// <see cref="DataSet"/> of the source table with the same primary key-value in
		/// comparison with the foreign key-value is found. Values of this
		/// <see cref="DataSet"/> may be imported in the <see cref="DataSet"/> of the current
		/// table.
		/// </param>
		/// <param name="pk">
		/// The primary key <see cref="DataField"/>.
		/// </param>
		public void Import(DataTable source, string[] names, string fk, string pk)
		{
			// Every matched source set is accepted.
			Import(source, names, fk, pk, delegate(DataSet dataSet) { return true; });
		}

		/// <summary>
		/// Imports the values of the <see cref="DataField"/>s of related <see cref="DataSet"/>s
		/// from a source table into the current <see cref="DataTable"/>.
		/// </summary>
		/// <param name="source">
		/// The source table from which to import the <see cref="DataField"/> values.
		/// </param>
		/// <param name="names">
		/// An array containing the names of the <see cref="DataField"/>s to import.
		/// </param>
		/// <param name="fk">
		/// The foreign key <see cref="DataField"/>. The <see cref="DataSet"/>s of the
		/// current <see cref="DataTable"/> are linked to the <see cref="DataSet"/>s of the
		/// source table: For every <see cref="DataSet"/> in the current table, the
		/// <see cref="DataSet"/> of the source table with the same primary key-value in
		/// comparison with the foreign key-value is found. Values of this
		/// <see cref="DataSet"/> may be imported in the <see cref="DataSet"/> of the current
		/// table.
		/// </param>
		/// <param name="pk">
		/// The primary key <see cref="DataField"/>.
		/// </param>
		/// <param name="predicate">
		/// If this <see cref="Predicate{T}"/> returns true the data of the specified
		/// <see cref="DataSet"/> is imported.
		/// </param>
		public void Import(DataTable source, string[] names, string fk, string pk, Predicate<DataSet> predicate)
		{
			Accessory.EnsureNotNull("source", source);
			Accessory.EnsureNotNull("names", names);
			Accessory.EnsureNotNull("predicate", predicate);

			DataField field;
			DataSet dataSet;
			DataSet relatedDataSet;
			DataField key;
			string name;
			for (int i = 0; i < dataSets.Count; i++) {
				dataSet = dataSets[i];
				// Sets without the foreign key field are left unchanged.
				if (!dataSet.DataFields.Contains(fk))
					continue;

				key = dataSet.DataFields[fk];
				// Only the first source set with a matching key is used, even if others also
				// match.
				relatedDataSet = FindDataSetByKey(source, pk, key);
				if (relatedDataSet == null)
					continue;

				// The predicate tests the related source set, not the set being extended.
				if (!predicate(relatedDataSet))
					continue;

				for (int j = 0; j < names.Length; j++) {
					name = names[j];
					if (!relatedDataSet.DataFields.Contains(name))
						continue;

					// If the target set already holds a field with this name, Add throws
					// DuplicateKeyException. Sets processed before that keep their imported
					// fields.
					field = relatedDataSet.DataFields[name];
					if (importOperation == ImportOperation.Copy)
						dataSet.DataFields.Add(new DataField(dataSet, field)); // Import copy of field
					else
						dataSet.DataFields.Add(field); // Import link to field
				}
			}
		}

		/// <summary>
		/// Saves the current <see cref="DataTable"/> to a file.
		/// </summary>
		/// <param name="filename">The filename of the new file.</param>
		public void SaveToFile(string filename)
		{
			SaveToFile(filename, DataTableFormatInfo.Default);
		}

		/// <summary>
		/// Saves the current <see cref="DataTable"/> to a file.
		/// </summary>
		/// <param name="filename">The filename of the new file.</param>
		/// <param name="formatInfo">The format of the newly saved file.</param>
		public void SaveToFile(string filename, DataTableFormatInfo formatInfo)
		{
			// FileMode.Create replaces an existing file, truncating it before writing.
			using (FileStream stream = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.Read)) {
				SaveToStream(stream, formatInfo);
			}
		}

		/// <summary>
		/// Saves the current <see cref="DataTable"/> to the specified <see cref="Stream"/>.
		/// </summary>
		/// <param name="stream">The <see cref="Stream"/> to save to.</param>
		public void SaveToStream(Stream stream)
		{
			SaveToStream(stream, DataTableFormatInfo.Default);
		}

		/// <summary>
		/// Saves the current <see cref="DataTable"/> to the specified <see cref="Stream"/>.
		/// </summary>
		/// <param name="stream">The <see cref="Stream"/> to save to.</param>
		/// <param name="formatInfo">The format of the newly saved file.</param>
		public void SaveToStream(Stream stream, DataTableFormatInfo formatInfo)
		{
			Accessory.EnsureNotNull("stream", stream);
			Accessory.EnsureNotNull("formatInfo", formatInfo);

			DataField field;
			// The columns are the union of all field names, in first-seen order.
			string[] names = dataSets.FindContainedDataFields();
			// The writer is not disposed, so the stream stays open. The Flush at the end is what
			// pushes the data out.
			var writer = new StreamWriter(stream, formatInfo.Encoding);

			// First write the names of the contained fields
			for (int i = 0; i < names.Length; i++) {
				if (i > 0)
					writer.Write(formatInfo.SeparatorChar);
				// A separator inside a name becomes the substitute. For example, "a;b" is written
				// as "a,b" and loads back under that name.
				writer.Write(names[i].Replace(formatInfo.SeparatorChar, formatInfo.SubstituteChar));
			}
			// The header line is written even without names. A table with no fields saves a blank
			// first line and loads back as an empty table.
			writer.WriteLine();

			// Write the content of the datafields in every dataset
			DataSet dataSet;
			string name, str;
			for (int i = 0; i < dataSets.Count; i++) {
				dataSet = dataSets[i];
				for (int j = 0; j < names.Length; j++) {
					name = names[j];
					if (j > 0)
						writer.Write(formatInfo.SeparatorChar);

					// A set that lacks this column gets an empty cell, which loading reads as
					// absent. For example, sets {a=True, b=1.5} and {b="x;y"} save as "a;b",
					// "True;1.5" and ";x,y".
					if (dataSet.DataFields.Contains(name)) {
						field = dataSet.DataFields[name];
						// bool.ToString gives "True" or "False", which bool.TryParse reads back on
						// load.
						if (field.Type == DataFieldType.Boolean)
							str = field.Boolean.ToString();
						else if (field.Type == DataFieldType.DateTime)
							str = field.DateTime.ToString(formatInfo.DateTimeFormatInfo);
						else if (field.Type == DataFieldType.Number)
							str = field.Number.ToString(formatInfo.NumberFormatInfo);
						else
							str = field.Text;

						// Replace any special characters
						str = str.Replace(formatInfo.SeparatorChar, formatInfo.SubstituteChar);
						// CR and LF are replaced so that each set stays on one line. Otherwise
						// ReadLine would split the set into two rows on load.
						str = str.Replace('\r', formatInfo.SubstituteChar);
						str = str.Replace('\n', formatInfo.SubstituteChar);
						writer.Write(str);
					}
				}
				writer.WriteLine();
			}

			// Without this Flush, buffered text would stay in the undisposed writer and never
			// reach the stream.
			writer.Flush();
		}

		/// <summary>
		/// Finds the <see cref="DataSet"/> with the specified primary key in a table which
		/// is comparable to a foreign key.
		/// </summary>
		/// <param name="sourceTable">The <see cref="DataTable"/> to search in.</param>
		/// <param name="key">The name of the primary key <see cref="DataField"/>.</param>
		/// <param name="foreignKey">The foreign key <see cref="DataField"/>.</param>
		private DataSet FindDataSetByKey(DataTable sourceTable, string key, DataField foreignKey)
		{
			DataField field;
			DataSet dataSet;
			bool equalValue;

			for (int i = 0; i < sourceTable.dataSets.Count; i++) {
				dataSet = sourceTable.dataSets[i];
				if (!dataSet.DataFields.Contains(key))
					continue;

				field = dataSet.DataFields[key];
				// Types must match. A Number 1 never matches a Text "1".
				if (field.Type != foreignKey.Type)
					continue;

				if (field.Type == DataFieldType.Boolean)
					equalValue = field.Boolean == foreignKey.Boolean;
				else if (field.Type == DataFieldType.DateTime)
					equalValue = field.DateTime == foreignKey.DateTime;
				else if (field.Type == DataFieldType.Number)
					equalValue = field.Number == foreignKey.Number;
				else
					equalValue = field.Text == foreignKey.Text;

				// The first matching set in source order wins.
				if (equalValue)
					return dataSet;
			}

			return null;
		}

		/// <summary>
		/// <see cref="DateTime.TryParse(string,out DateTime)"/>
		/// </summary>
		private static bool TryParseDateTime(string s, IFormatProvider provider, out DateTime result)
		{
			// With DateTimeStyles.None, a value without a time zone is read as unspecified and not
			// converted.
			return DateTime.TryParse(s, provider, System.Globalization.DateTimeStyles.None, out result);
		}

		/// <summary>
		/// <see cref="double.TryParse(string,System.Globalization.NumberStyles,IFormatProvider,out double)"/>
		/// </summary>
		private static bool TryParseDouble(string s, IFormatProvider provider, out double result)
		{
			// Thousands separators are accepted. With the default format, a Text "1;000" saves as
			// "1,000" and loads back as the Number 1000.
			return double.TryParse(s, System.Globalization.NumberStyles.AllowLeadingWhite
					| System.Globalization.NumberStyles.AllowTrailingWhite
					| System.Globalization.NumberStyles.AllowLeadingSign
					| System.Globalization.NumberStyles.AllowDecimalPoint
					| System.Globalization.NumberStyles.AllowThousands
					| System.Globalization.NumberStyles.AllowExponent,
				provider, out result);
		}
	}
}
