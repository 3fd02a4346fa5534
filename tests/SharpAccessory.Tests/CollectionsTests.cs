using System;
using SharpAccessory.Collections;
using Xunit;

namespace SharpAccessory.Tests
{
	public class CollectionsTests
	{
		[Fact]
		public void ArgumentCollectionLooksUpAndParsesNamedArguments()
		{
			var args = new ArgumentCollection(new[] { new KeyValuePair("n", "42"), new KeyValuePair("b", "true"), new KeyValuePair("e", "") });

			Assert.Equal("42", args["n"]);
			Assert.Equal(1, args.IndexOf("b"));
			Assert.True(args.ContainsKey("e"));
			Assert.False(args.IsDefined("e"));
			Assert.Equal(42, args.TryParseInt("n", 0));
			Assert.True(args.TryParseBool("b", false));
			Assert.Equal(7, args.TryParseInt("b", 7));
			Assert.Equal(1.5, args.TryParseDouble("x", 1.5));
			var e = Assert.Throws<KeyNotFoundException>(() => args.GetValue("x"));
			Assert.Contains("x", e.Message);
		}
	}
}
