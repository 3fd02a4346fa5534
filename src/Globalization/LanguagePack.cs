using System.Collections.Specialized;
using System.IO;
using System.Text;

namespace SharpAccessory.Globalization
{
	/// <summary>
	/// Encapsulates language data, which can be used for UI localization.
	/// </summary>
	public sealed class LanguagePack
	{
		/// <summary>
		/// The <see cref="object.ToString()"/> replacement tag for extended messages. This string
		/// is case-sensitive.
		/// </summary>
		private const string EXTENDED_MESSAGE_TAG = "<MESSAGE_EX>";

		/// <summary>
		/// The <see cref="object.ToString()"/> replacement tag for messages. This string is
		/// case-sensitive.
		/// </summary>
		private const string MESSAGE_TAG = "<MESSAGE>";

		/// <summary>
		/// Contains the strings of this <see cref="LanguagePack"/> instance.
		/// </summary>
		private StringDictionary strings;

		/// <summary>
		/// Gets the <see cref="string"/> with the specified key. This causes all occurrences of
		/// the extended message and message tags to be replaced with the specified message and
		/// extended message. Keys are case-insensitive. If the string with the specified key
		/// could not be found, an empty <see cref="string"/> is returned.
		/// </summary>
		public string this[string key]
		{
			// Both messages are empty strings, so any message tags in the text are removed rather
			// than left in place.
			get { return GetString(key, "", ""); }
		}

		/// <summary>
		/// Gets the <see cref="string"/> with the specified key. This causes all occurrences of
		/// the extended message and message tags to be replaced with the specified message and
		/// extended message. Keys are case-insensitive. If the string with the specified key
		/// could not be found, an empty <see cref="string"/> is returned.
		/// </summary>
		public string this[string key, object message] {
			get { return GetString(key, message, ""); }
		}

		/// <summary>
		/// Gets the <see cref="string"/> with the specified key. This causes all occurrences of
		/// the extended message and message tags to be replaced with the specified message and
		/// extended message. Keys are case-insensitive. If the string with the specified key
		/// could not be found, an empty <see cref="string"/> is returned.
		/// </summary>
		public string this[string key, object message, object message_ex] {
			get { return GetString(key, message, message_ex); }
		}

		/// <summary>
		/// Constructs an empty instance of the <see cref="LanguagePack"/> class.
		/// </summary>
		private LanguagePack()
		{
			strings = new StringDictionary();
		}

		/// <summary>
		/// Constructs a <see cref="LanguagePack"/> from the specified file.
		/// </summary>
		/// <param name="filename">The file that contains the <see cref="LanguagePack"/>.</param>
		public static LanguagePack FromFile(string filename)
		{
			// Encoding.Unicode is UTF-16 little-endian. Files saved in any other encoding need the
			// overload that takes an encoding.
			return FromFile(filename, Encoding.Unicode);
		}

		/// <summary>
		/// Constructs a <see cref="LanguagePack"/> from the specified file.
		/// </summary>
		/// <param name="filename">The file that contains the <see cref="LanguagePack"/>.</param>
		/// <param name="encoding">The character encoding.</param>
		public static LanguagePack FromFile(string filename, Encoding encoding)
		{
			return FromBuffer(File.ReadAllBytes(filename), encoding);
		}

		/// <summary>
		/// Constructs a <see cref="LanguagePack"/> from the specified buffer.
		/// </summary>
		/// <param name="buffer">The buffer that contains the <see cref="LanguagePack"/>.</param>
		public static LanguagePack FromBuffer(byte[] buffer)
		{
			return FromBuffer(buffer, Encoding.Unicode);
		}

		/// <summary>
		/// Constructs a <see cref="LanguagePack"/> from the specified buffer.
		/// </summary>
		/// <param name="buffer">The buffer that contains the <see cref="LanguagePack"/>.</param>
		/// <param name="encoding">The character encoding.</param>
		public static LanguagePack FromBuffer(byte[] buffer, Encoding encoding)
		{
			Accessory.EnsureNotNull("buffer", buffer);
			Accessory.EnsureNotNull("encoding", encoding);

			// The whole buffer is decoded at once. A byte order mark at its start is dropped, so
			// the first key is read as written.
			return FromText(encoding.GetString(buffer).TrimStart('\uFEFF'));
		}

		/// <summary>
		/// Constructs a <see cref="LanguagePack"/> from the specified text.
		/// </summary>
		/// <param name="text">The text that contains the <see cref="LanguagePack"/>.</param>
		public static LanguagePack FromText(string text)
		{
			Accessory.EnsureNotNull("text", text);
			var languagePack = new LanguagePack();

			// Read lines
			string[] lines = text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
			// Only "\r\n" separates entries. If a file uses bare "\n" line ends, its text stays
			// one line, and only the first bracketed key on it is read.
			for (int i = 0; i < lines.Length; i++) {
				// Lines that do not start with "[" are skipped, so they can hold notes or be left
				// blank.
				if (lines[i].StartsWith("[")) {
					int index = lines[i].IndexOf("]");
					// A line with "[" but no closing "]" is ignored.
					if (index != -1) {
						// Keys are stored lowercased. For example, "[Save]  Save <MESSAGE>" gives
						// the key "save" and the value "Save <MESSAGE>".
						string key = lines[i].Substring(1, index - 1).ToLower();
						// The first occurrence of a key wins, and later lines with the same key
						// are ignored.
						if (!languagePack.strings.ContainsKey(key)) {
							string val = lines[i].Substring(index + 1);
							// Trimming happens before the escapes are expanded, so an escaped "\t"
							// or "\r\n" at either end of a value survives.
							val = val.Trim(new char[] { '\t' });
							val = val.Trim();
							val = val.Replace("\\r\\n", "\r\n");
							val = val.Replace("\\t", "\t");
							languagePack.strings.Add(key, val);
						}
					}
				}
			}

			return languagePack;
		}

		/// <summary>
		/// Returns a string which is associated with the specified key. Keys are case-insensitive.
		/// Returns an empty <see cref="string"/> if the string could not be found.
		/// </summary>
		/// <param name="key">The key that is associated with the desired string.</param>
		public string GetString(string key)
		{
			return GetString(key, "", "");
		}

		/// <summary>
		/// Returns a string which is associated with the specified key. The specified message
		/// will replace all occurrences of the message tag. Keys are case-insensitive. Returns
		/// an empty <see cref="string"/> if the string could not be found.
		/// </summary>
		/// <param name="key">The key that is associated with the desired string.</param>
		/// <param name="message">The message to be written.</param>
		public string GetString(string key, object message)
		{
			return GetString(key, message, "");
		}

		/// <summary>
		/// Returns a string which is associated with the specified key. The specified extended
		/// message will replace all occurrences of the extended message tag, and the specified
		/// message will replace all occurrences of the message tag. Keys are case-insensitive.
		/// Returns an empty <see cref="string"/> if the string could not be found.
		/// </summary>
		/// <param name="key">The key that is associated with the desired string.</param>
		/// <param name="message">The message to be written.</param>
		/// <param name="message_ex">The extended message to be written.</param>
		public string GetString(string key, object message, object message_ex)
		{
			Accessory.EnsureNotNull("key", key);
			// A null message or extended message is written as the literal "<null>".
			if (message_ex == null)
				message_ex = "<null>";
			if (message == null)
				message = "<null>";

			// The key is lowercased to match the lowercased keys stored by FromText.
			string result = strings[key.ToLower()];
			if (result == null)
				return "";

			// The message tag is replaced first. It is not a substring of the extended tag, so
			// that tag is left intact for the next step. An extended tag that appears inside the
			// message itself is replaced in the next step too.
			result = result.Replace(MESSAGE_TAG, message.ToString());
			result = result.Replace(EXTENDED_MESSAGE_TAG, message_ex.ToString());
			return result;
		}
	}
}
