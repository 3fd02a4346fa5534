/*
 * Exercises the data table on a three-row fixture of people built fresh by CreatePeople for each
 * test, so edits in one test do not reach another. The tests save and reload tables through files
 * and streams, query them by field value or predicate, and import fields into other tables by
 * link, by copy or by key join. They also check how the name-keyed field list handles lookups,
 * duplicate names and missing names.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using SharpAccessory.Collections;
using SharpAccessory.Data.Tables;
using Xunit;

namespace SharpAccessory.Tests
{
	public class DataTablesTests
	{
		/// <summary>
		/// Builds three sets: Id 1.0 to 3.0, Name Ann, Bob and Cy, Active false only for Bob (i ==
		/// 1), and Born in 1990 to 1992 at the same day and time; later asserts depend on these
		/// exact values.
		/// </summary>
		private static DataTable CreatePeople()
		{
			var table = new DataTable();
			string[] names = { "Ann", "Bob", "Cy" };
			for (int i = 0; i < names.Length; i++)
			{
				var set = new DataSet(table);
				// Id is a double (i + 1.0), which is why later lookups pass values such as 2.0.
				set.DataFields.Add(new DataField(set, "Id", i + 1.0));
				set.DataFields.Add(new DataField(set, "Name", names[i]));
				set.DataFields.Add(new DataField(set, "Active", i != 1));
				set.DataFields.Add(new DataField(set, "Born", new DateTime(1990 + i, 5, 17, 8, 30, 0)));
				table.DataSets.Add(set);
			}
			return table;
		}

		[Fact]
		public void SavedTableLoadsBackWithNamesTypesAndValues()
		{
			// A tab separator, UTF-8 and German number formatting (decimal comma) make the round
			// trip cover a non-ASCII name, a value holding the separator and a fractional number.
			var format = new DataTableFormatInfo();
			format.SeparatorChar = '\t';
			format.Encoding = Encoding.UTF8;
			format.NumberFormatInfo = new CultureInfo("de-DE").NumberFormat;
			var table = CreatePeople();
			// Ann's name now contains the separator and Bob's Id becomes fractional, so both
			// escaping and number parsing are tested on load.
			table.DataSets[0].DataFields["Name"].Text = "Änne\tx";
			table.DataSets[1].DataFields["Id"].Number = 2.5;

			// The temporary file is deleted in finally, even when an assert fails.
			string file = Path.GetTempFileName();
			try
			{
				table.SaveToFile(file, format);
				var loaded = DataTable.FromFile(file, format);

				Assert.Equal(3, loaded.DataSets.Count);
				// The loaded table is expected to list field names in the order they were first
				// added.
				Assert.Equal(new[] { "Id", "Name", "Active", "Born" }, loaded.DataSets.FindContainedDataFields());
				var bob = loaded.DataSets[1].DataFields;
				Assert.Equal(DataFieldType.Number, bob["Id"].Type);
				Assert.Equal(2.5, bob["Id"].Number);
				Assert.Equal(DataFieldType.Text, bob["Name"].Type);
				Assert.Equal("Bob", bob["Name"].Text);
				Assert.Equal(DataFieldType.Boolean, bob["Active"].Type);
				Assert.False(bob["Active"].Boolean);
				Assert.Equal(DataFieldType.DateTime, bob["Born"].Type);
				Assert.Equal(new DateTime(1991, 5, 17, 8, 30, 0), bob["Born"].DateTime);
				// The separator inside a value comes back as the substitute.
				Assert.Equal("Änne,x", loaded.DataSets[0].DataFields["Name"].Text);
			}
			finally { File.Delete(file); }
		}

		[Fact]
		public void StreamsStayOpenAndEmptyCellsAreAbsent()
		{
			// Rewinding the same MemoryStream after saving only works if SaveToStream leaves it
			// open, which is what the test name claims.
			var stream = new MemoryStream();
			var table = CreatePeople();
			// Cy's Name is removed, so that row is written with an empty cell; on load the field
			// is expected to be absent, not empty text.
			table.DataSets[2].DataFields.Remove("Name");
			table.SaveToStream(stream);
			stream.Position = 0;

			var loaded = DataTable.FromStream(stream);

			Assert.False(loaded.DataSets[2].DataFields.Contains("Name"));
			Assert.Equal(1.0, loaded.DataSets[0].DataFields["Id"].Number);
			Assert.Equal(0, DataTable.FromStream(new MemoryStream()).DataSets.Count);
		}

		[Fact]
		public void FindAllAndFindFirstMatchByTypeAndValue()
		{
			var table = CreatePeople();

			// Ann and Cy are active, so two sets match.
			Assert.Equal(2, table.FindAll("Active", true).Length);
			Assert.Equal("Bob", table.FindFirst("Id", 2.0).DataFields["Name"].Text);
			Assert.Equal(3.0, table.FindFirst("Name", "Cy").DataFields["Id"].Number);
			Assert.Single(table.FindAll("Born", new DateTime(1990, 5, 17, 8, 30, 0)));
			// The predicate overload matches Ids 2 and 3.
			Assert.Equal(2, table.FindAll(s => s.DataFields["Id"].Number > 1).Length);
			// A field of another type never matches, and a missing name matches nothing.
			Assert.Empty(table.FindAll("Name", 1.0));
			Assert.Null(table.FindFirst("Missing", "x"));
			Assert.Null(table.FindFirst("Id", 9.0));
		}

		[Fact]
		public void ImportLinksOrCopiesFields()
		{
			var people = CreatePeople();
			var linked = new DataTable();
			// The default import links fields: the filter keeps the active Ann and Cy, and the
			// imported Name is the very same field instance.
			linked.Import(people, new[] { "Name" }, s => s.DataFields["Active"].Boolean);
			Assert.Equal(2, linked.DataSets.Count);
			Assert.Same(people.DataSets[0].DataFields["Name"], linked.DataSets[0].DataFields["Name"]);

			var copied = new DataTable();
			// Copy mode gives each new set its own field, owned by that set, so editing the copy
			// leaves the source text "Ann" unchanged.
			copied.ImportOperation = ImportOperation.Copy;
			copied.Import(people, new[] { "Name", "Id" });
			var field = copied.DataSets[0].DataFields["Name"];
			Assert.NotSame(people.DataSets[0].DataFields["Name"], field);
			Assert.Same(copied.DataSets[0], field.PrimaryOwner);
			field.Text = "Changed";
			Assert.Equal("Ann", people.DataSets[0].DataFields["Name"].Text);
		}

		[Fact]
		public void KeyedImportJoinsOnMatchingKeys()
		{
			var people = CreatePeople();
			var orders = new DataTable();
			foreach (double person in new[] { 2.0, 3.0, 7.0 })
			{
				var set = new DataSet(orders);
				set.DataFields.Add(new DataField(set, "PersonId", person));
				orders.DataSets.Add(set);
			}

			// Each order's PersonId is matched against people's Id, taking only active people. 2.0
			// finds Bob, who is inactive, so no Name; 3.0 finds Cy and gets "Cy"; 7.0 finds
			// nobody.
			orders.Import(people, new[] { "Name" }, "PersonId", "Id", s => s.DataFields["Active"].Boolean);

			Assert.False(orders.DataSets[0].DataFields.Contains("Name"));
			Assert.Equal("Cy", orders.DataSets[1].DataFields["Name"].Text);
			Assert.False(orders.DataSets[2].DataFields.Contains("Name"));
		}

		[Fact]
		public void FieldsByNameRefuseUnknownAndRepeatedNames()
		{
			var set = CreatePeople().DataSets[0];
			var fields = set.DataFields;

			Assert.True(fields.Contains("Born"));
			// Born sits at index 3, and moves to 2 once Name is removed, because later indexes
			// shift down.
			Assert.Equal(3, fields.IndexOf("Born"));
			fields.Remove("Name");
			Assert.Equal(-1, fields.IndexOf("Name"));
			Assert.Equal(2, fields.IndexOf("Born"));
			var notFound = Assert.Throws<DataFieldNotFoundException>(() => fields["Name"]);
			Assert.Equal("Name", notFound.Name);
			Assert.Contains("Name", notFound.Message);
			Assert.Throws<DataFieldNotFoundException>(() => fields.Remove("Name"));

			// Inserting a second "Id" throws and leaves the three fields unchanged; once the old
			// Id is removed at index 0, adding the new one succeeds.
			var duplicate = Assert.Throws<DuplicateKeyException>(() => fields.Insert(0, new DataField(set, "Id", 5.0)));
			Assert.Equal("Id", duplicate.Key);
			Assert.Equal(3, fields.Count);
			fields.RemoveAt(0);
			fields.Add(new DataField(set, "Id", 5.0));
			Assert.Equal(5.0, fields["Id"].Number);
		}
	}
}
