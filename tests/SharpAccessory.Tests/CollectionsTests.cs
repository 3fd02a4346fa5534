/*
 * Checks the collection types by example: lookups and parsing on ArgumentCollection, the key
 * carried by missing-key and duplicate-key exceptions, KeyValueCollection keeping its ordered list
 * and its key lookup in step across edits, and the refusal of null items by the list types. The
 * last test pins the English built-in message, switching the UI culture and putting it back
 * afterwards.
 */
using System;
using System.Globalization;
using System.Threading;
using SharpAccessory.Collections;
using Xunit;

namespace SharpAccessory.Tests
{
	public class CollectionsTests
	{
		[Fact]
		public void ArgumentCollectionLooksUpAndParsesNamedArguments()
		{
			// "e" has an empty value, so ContainsKey finds it while IsDefined does not.
			var args = new ArgumentCollection(new[] { new KeyValuePair("n", "42"), new KeyValuePair("b", "true"), new KeyValuePair("e", "") });

			Assert.Equal("42", args["n"]);
			Assert.Equal(1, args.IndexOf("b"));
			Assert.Equal(-1, args.IndexOf("x"));
			Assert.True(args.ContainsKey("e"));
			Assert.False(args.IsDefined("e"));
			Assert.True(args.IsDefined("n"));
			Assert.Equal(42, args.TryParseInt("n", 0));
			Assert.True(args.TryParseBool("b", false));
			// "true" cannot be parsed as an int, so the default, 7, comes back.
			Assert.Equal(7, args.TryParseInt("b", 7));
			Assert.Equal(42f, args.TryParseFloat("n", 0f));
			Assert.Equal(1.5, args.TryParseDouble("x", 1.5));
		}

		[Fact]
		public void MissingAndRepeatedKeysThrowExceptionsNamingTheKey()
		{
			var args = new ArgumentCollection(new[] { new KeyValuePair("a", "1") });
			// The exception reports the missing key both in its Key property and in its message.
			var missing = Assert.Throws<KeyNotFoundException>(() => args["zz"]);
			Assert.Equal("zz", missing.Key);
			Assert.Contains("zz", missing.Message);

			var duplicate = Assert.Throws<DuplicateKeyException>(() => new ArgumentCollection(new[] { new KeyValuePair("a", "1"), new KeyValuePair("a", "2") }));
			Assert.Equal("a", duplicate.Key);
			Assert.Contains("\"a\"", duplicate.Message);
		}

		[Fact]
		public void KeyValueCollectionKeepsListOrderAndKeyLookupInStep()
		{
			var pairs = new KeyValueCollection();
			pairs.Add(new KeyValuePair("a", "1"));
			pairs.Add(new KeyValuePair("c", "3"));
			pairs.Insert(1, new KeyValuePair("b", "2"));
			// Setting a known key replaces its value in place, and setting an unknown key appends
			// a pair. Trace: a,c → Insert(1,b) gives a,b,c → a becomes 10 → d is appended.
			pairs["a"] = "10";
			pairs["d"] = "4";

			Assert.Equal(new[] { "a=10", "b=2", "c=3", "d=4" }, Array.ConvertAll(pairs.ToArray(), p => p.ToString()));
			Assert.Equal(2, pairs.IndexOf("c"));
			Assert.Equal(10, pairs.TryParseInt("a", 0));

			pairs.Remove("b");
			// After Remove("b") the list is a,c,d, so RemoveAt(0) takes out a=10.
			pairs.RemoveAt(0);
			Assert.Equal(new[] { "c=3", "d=4" }, Array.ConvertAll(pairs.ToArray(), p => p.ToString()));
			Assert.False(pairs.ContainsKey("a"));
			Assert.Throws<KeyNotFoundException>(() => pairs["b"]);
			Assert.Throws<DuplicateKeyException>(() => pairs.Insert(0, new KeyValuePair("c", "x")));
			Assert.Throws<DuplicateKeyException>(() => pairs.Add(new KeyValuePair("d", "x")));
			Assert.Equal(2, pairs.Count);
			// A rejected pair leaves both stores as they were, and a freed key can be used again.
			pairs.Add(new KeyValuePair("a", "5"));
			Assert.Equal("5", pairs["a"]);
			// A pair with a known key but another value is not in the list, so nothing is removed.
			pairs.Remove(new KeyValuePair("a", "6"));
			Assert.Equal("5", pairs["a"]);
			Assert.Equal(3, pairs.Count);
		}

		[Fact]
		public void NullRefusingListsRefuseNullItems()
		{
			var list = new Collection<string>();
			// The null sits at index 1; the Count of 0 below shows that no item was added.
			var e = Assert.Throws<ArgumentNullException>(() => list.AddRange(new[] { "a", null, "c" }));
			Assert.Equal("items[1]", e.ParamName);
			Assert.Equal(0, list.Count);
			Assert.Throws<ArgumentNullException>(() => list.Add(null));
			Assert.Throws<ArgumentNullException>(() => list.Insert(0, null));

			// The boxed view writes through to list, so the items added here show up in
			// list.ToArray().
			var boxed = new BoxedCollection<string>(list);
			boxed.Add("b");
			boxed.Insert(0, "a");
			Assert.Throws<ArgumentNullException>(() => boxed.Add(null));
			Assert.Equal(new[] { "a", "b" }, list.ToArray());

			// Assert.Throws matches the exact type, so here the plain ArgumentException is
			// expected, not a subclass.
			Assert.Throws<ArgumentException>(() => new StringCollection(new[] { "x", null }));
			var readOnly = new ReadOnlyCollection<string>(new[] { "b", "a" });
			// Sorting is still allowed on the read-only collection.
			readOnly.Sort(string.CompareOrdinal);
			Assert.Equal(new[] { "a", "b" }, readOnly.ToArray());
		}

		[Fact]
		public void ReadOnlyCollectionRefusesNullWithTheBuiltInText()
		{
			// The culture is saved and restored because the text depends on the current UI
			// culture, and en-US selects English.
			CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
			try
			{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
				var e = Assert.Throws<ArgumentException>(() => new ReadOnlyCollection<string>(new string[] { null }));
				Assert.Equal("The collection must not contain a null item.", e.Message);
			}
			finally { Thread.CurrentThread.CurrentUICulture = culture; }
		}
	}
}
