using System;
using System.Collections.Generic;

namespace SharpAccessory.Collections
{
	/// <summary>
	/// Contains a collection of <see cref="KeyValuePair"/>s. The <see cref="KeyValuePair"/>s
	/// are stored in a dynamically allocated array.
	/// </summary>
	public sealed class ArgumentCollection : ReadOnlyCollection<KeyValuePair>
	{
		/// <summary>
		/// Contains the <see cref="KeyValuePair"/>s of this collection.
		/// </summary>
		private Dictionary<string, KeyValuePair> dictionary;

		/// <summary>
		/// Gets the value of the <see cref="KeyValuePair"/> with the specified key. Throws an
		/// exception if the key was not found. Use <see cref="IsDefined"/> to check beforehand
		/// if the key was found and its value is not empty.
		/// </summary>
		/// <param name="key">The key of the <see cref="KeyValuePair"/>.</param>
		/// <exception cref="KeyNotFoundException">
		/// 	Could not find a <see cref="KeyValuePair"/> with the specified key.
		/// </exception>
		public string this[string key]
		{
			get { return GetValue(key); }
		}

		/// <summary>
		/// Constructs a <see cref="ArgumentCollection"/> with the specified
		/// <see cref="KeyValuePair"/>s.
		/// </summary>
		/// <param name="arguments">The <see cref="KeyValuePair"/>s to be contained in the
		/// collection.</param>
		/// <exception cref="DuplicateKeyException">
		/// 	Some keys in the array were the same, witch is not allowed.
		/// </exception>
		public ArgumentCollection(KeyValuePair[] arguments) : base(arguments, false)
		{
			// Keys are compared case-sensitively. The base collection already holds the array
			// before the duplicate check runs.
			dictionary = new Dictionary<string, KeyValuePair>(arguments.Length);

			KeyValuePair argument;
			for (int i = 0; i < arguments.Length; i++) {
				argument = arguments[i];
				// The first repeated key throws, so the collection is never built with duplicates.
				if (dictionary.ContainsKey(argument.Key))
					throw new DuplicateKeyException(argument.Key);

				dictionary.Add(argument.Key, argument);
			}
		}

		/// <summary>
		/// Determines whether the <see cref="ArgumentCollection"/> contains a<see cref="KeyValuePair"/>
		/// which has the specified key.
		/// </summary>
		/// <param name="key">The key to test.</param>
		public bool ContainsKey(string key)
		{
			return dictionary.ContainsKey(key);
		}

		/// <summary>
		/// Gets the value of the <see cref="KeyValuePair"/> with the specified key. Throws an
		/// exception if the key was not found. Use <see cref="IsDefined"/> to check beforehand
		/// if the key was found and its value is not empty.
		/// </summary>
		/// <param name="key">The key of the <see cref="KeyValuePair"/>.</param>
		/// <exception cref="KeyNotFoundException">
		/// 	Could not find a <see cref="KeyValuePair"/> with the specified key.
		/// </exception>
		public string GetValue(string key)
		{
			if (!dictionary.ContainsKey(key))
				throw new KeyNotFoundException(key);

			// A null or empty value is returned as it is. Only IsDefined treats it as undefined.
			return dictionary[key].Value;
		}

		/// <summary>
		/// Returns the index of the first occurrence of a<see cref="KeyValuePair"/>
		/// which has the specified key.
		/// </summary>
		/// <param name="key">The key of the <see cref="KeyValuePair"/>.</param>
		public int IndexOf(string key)
		{
			if (!dictionary.ContainsKey(key))
				return -1;

			return base.IndexOf(dictionary[key]);
		}

		/// <summary>
		/// Determines whether a key is defined as a value.
		/// </summary>
		/// <param name="key">The key of the <see cref="KeyValuePair"/>.</param>
		public bool IsDefined(string key)
		{
			if (!dictionary.ContainsKey(key))
				return false;
			// A key that is present with a null or empty value counts as not defined.
			return !String.IsNullOrEmpty(dictionary[key].Value);
		}

		/// <summary>
		/// Parsed a <see cref="KeyValuePair"/> as <see cref="bool"/>. If the key could not
		/// be parsed, the default value is returned.
		/// </summary>
		/// <param name="key">The key of the <see cref="KeyValuePair"/>.</param>
		/// <param name="defaultValue">
		/// The default value to be returned if the value of the
		/// <see cref="KeyValuePair"/> was not defined.
		/// </param>
		public bool TryParseBool(string key, bool defaultValue)
		{
			// A missing key and an unparsable value both return the default. Callers that must
			// tell them apart need ContainsKey.
			if (!dictionary.ContainsKey(key))
				return defaultValue;

			bool value;
			// bool.TryParse ignores case and surrounding white space. Values such as "1" or "yes"
			// fall back to the default.
			if (!bool.TryParse(dictionary[key].Value, out value))
				return defaultValue;

			return value;
		}

		/// <summary>
		/// Parsed a <see cref="KeyValuePair"/> as <see cref="double"/>. If the key could not
		/// be parsed, the default value is returned.
		/// </summary>
		/// <param name="key">The key of the <see cref="KeyValuePair"/>.</param>
		/// <param name="defaultValue">
		/// The default value to be returned if the value of the
		/// <see cref="KeyValuePair"/> was not defined.
		/// </param>
		public double TryParseDouble(string key, double defaultValue)
		{
			if (!dictionary.ContainsKey(key))
				return defaultValue;

			double value;
			// Parsing uses the current culture, unlike DataTable, which uses its format info.
			if (!double.TryParse(dictionary[key].Value, out value))
				return defaultValue;

			return value;
		}

		/// <summary>
		/// Parsed a <see cref="KeyValuePair"/> as <see cref="float"/>. If the key could not
		/// be parsed, the default value is returned.
		/// </summary>
		/// <param name="key">The key of the <see cref="KeyValuePair"/>.</param>
		/// <param name="defaultValue">
		/// The default value to be returned if the value of the
		/// <see cref="KeyValuePair"/> was not defined.
		/// </param>
		public float TryParseFloat(string key, float defaultValue)
		{
			if (!dictionary.ContainsKey(key))
				return defaultValue;

			float value;
			if (!float.TryParse(dictionary[key].Value, out value))
				return defaultValue;

			return value;
		}

		/// <summary>
		/// Parsed a <see cref="KeyValuePair"/> as <see cref="int"/>. If the key could not
		/// be parsed, the default value is returned.
		/// </summary>
		/// <param name="key">The key of the <see cref="KeyValuePair"/>.</param>
		/// <param name="defaultValue">
		/// The default value to be returned if the value of the
		/// <see cref="KeyValuePair"/> was not defined.
		/// </param>
		public int TryParseInt(string key, int defaultValue)
		{
			if (!dictionary.ContainsKey(key))
				return defaultValue;

			int value;
			// Decimals and values outside the int range fail and return the default.
			if (!int.TryParse(dictionary[key].Value, out value))
				return defaultValue;

			return value;
		}
	}
}
