/*
 * Checks the core non-visual pieces: the ordering and capacity of the document history, how
 * LanguagePack parses text, buffers and files, the choice of built-in texts by UI language, that
 * every key in the two embedded language files is complete, and that every icon enum member loads
 * an image. Tests that switch the UI culture put the old culture back in a finally block.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using SharpAccessory.Collections;
using SharpAccessory.Data.Tables;
using SharpAccessory.Documents;
using SharpAccessory.Globalization;
using SharpAccessory.Resources;
using Xunit;

namespace SharpAccessory.Tests
{
	public class CoreTests
	{
		[Fact]
		public void HistoryPutsNewestFirstMovesEqualItemsAndDropsTheOldest()
		{
			var history = new DocumentHistory();
			history.Capacity = 3;
			// Trace with capacity 3: the range leaves a,b,c; adding an equal c moves it to the
			// front, giving c,a,b; adding d gives d,c,a,b, and b at the end is dropped.
			history.AddRange(new[] { new Link("a", "1"), new Link("b", "2"), new Link("c", "3") });
			history.Add(new Link("c", "3"));
			history.Add(new Link("d", "4"));

			Assert.Equal(new[] { "d", "c", "a" }, Array.ConvertAll(history.ToArray(), l => l.Text));
			// A new Link with the same text and target counts as equal, so the stored c is
			// removed.
			history.Remove(new Link("c", "3"));
			Assert.Equal(2, history.Count);
			// Shrinking to 1 keeps only the newest entry, d.
			history.Capacity = 1;
			Assert.Equal("d", history[0].Text);

			var strings = new History<string>();
			Assert.Throws<ArgumentNullException>(() => strings.Add(null));
		}

		[Fact]
		public void LanguagePackReplacesMessagesAndIgnoresKeyCase()
		{
			// "note line" has no bracketed key and is skipped. The tab after a key is not part of
			// the value, \t becomes a tab, <MESSAGE> and <MESSAGE_EX> take the first and second
			// arguments, and the repeated [Greeting] does not replace the first one.
			var pack = LanguagePack.FromText("note line\r\n[Greeting]\tHello <MESSAGE>, <MESSAGE_EX>!\r\n[Tab]\\tx\r\n[Greeting] ignored");

			Assert.Equal("Hello Ann, Bob!", pack.GetString("GREETING", "Ann", "Bob"));
			Assert.Equal("Hello Ann, !", pack["greeting", "Ann"]);
			// A null argument is written as "<null>", and a missing second argument as empty text.
			Assert.Equal("Hello <null>, !", pack["Greeting", null]);
			Assert.Equal("\tx", pack["tab"]);
			Assert.Equal("", pack["missing"]);

			// Encoding.GetBytes writes no byte order mark, so FromBuffer reads these bytes as
			// UTF-16 without one.
			var fromBuffer = LanguagePack.FromBuffer(Encoding.Unicode.GetBytes("[K]v"));
			Assert.Equal("v", fromBuffer["k"]);
			string file = Path.GetTempFileName();
			try
			{
				File.WriteAllText(file, "[K]ü", new UTF8Encoding(false));
				Assert.Equal("ü", LanguagePack.FromFile(file, Encoding.UTF8)["K"]);
				// A UTF-16 file starts with a byte order mark, which must not spoil the first key.
				File.WriteAllText(file, "[K]ü", Encoding.Unicode);
				Assert.Equal("ü", LanguagePack.FromFile(file)["K"]);
			}
			finally { File.Delete(file); }
		}

		[Fact]
		public void BuiltInTextsFollowTheUiLanguage()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
			try
			{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
				Assert.Equal("Der Schlüssel \"k\" ist bereits vorhanden.", new DuplicateKeyException("k").Message);
				Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
				// French has no language file of its own and falls back to English, as
				// Internals.Strings does for any language other than German.
				Assert.Equal("The key \"k\" already exists.", new DuplicateKeyException("k").Message);
				Assert.Equal("A field named \"n\" already exists.", Record.Exception(() =>
				{
					var set = new DataSet(new DataTable());
					set.DataFields.Add(new DataField(set, "n"));
					set.DataFields.Add(new DataField(set, "n"));
				}).Message);
			}
			finally { Thread.CurrentThread.CurrentUICulture = culture; }
		}

		[Fact]
		public void LanguageFilesHoldEveryKeyInBothLanguages()
		{
			var english = ReadResource("English.txt");
			var german = ReadResource("German.txt");
			// The two files must have the same line count, at least 41 lines.
			Assert.True(english.Length >= 41);
			Assert.Equal(english.Length, german.Length);

			var germanPack = LanguagePack.FromText(string.Join("\r\n", german));
			foreach (string line in english)
			{
				// The key is the text between the leading '[' and the first ']'. Each English line
				// must also parse to a non-empty value on its own.
				string key = line.Substring(1, line.IndexOf(']') - 1);
				Assert.NotEqual("", LanguagePack.FromText(line)[key]);
				Assert.NotEqual("", germanPack[key]);
			}
		}

		private static string[] ReadResource(string name)
		{
			// Reads the embedded language file by its resource name and splits it on CRLF,
			// dropping empty lines.
			using (var stream = typeof(Accessory).Assembly.GetManifestResourceStream(name))
			using (var reader = new StreamReader(stream))
				return reader.ReadToEnd().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
		}

		[Fact]
		public void IconSetsLoadAnImageForEveryMember()
		{
			// Loading goes through each member's EmbeddedResourceAttribute, so this checks that
			// every member names a resource that decodes as an image.
			foreach (TangoIcon icon in Enum.GetValues(typeof(TangoIcon)))
				using (var image = TangoIconSet.LoadIcon(icon))
					Assert.True(image.Width > 0, icon.ToString());

			foreach (SharpAccessoryIcon icon in Enum.GetValues(typeof(SharpAccessoryIcon)))
				using (var image = SharpAccessoryIconSet.LoadIcon(icon))
					Assert.True(image.Width > 0, icon.ToString());
		}
	}
}
