/*
 * Holds string key/value pairs in insertion order in the base list, while a dictionary indexes the
 * same pairs by key. Every mutator must therefore change both stores. Keys are unique: Add and
 * Insert throw DuplicateKeyException, and GetValue and Remove(string) throw KeyNotFoundException.
 * The string indexer reads through GetValue and writes through SetValue, which replaces a value in
 * place or appends a new pair. The TryParse helpers return the caller's default when the key is
 * absent or the text does not parse.
 */
using System;
using System.Collections.Generic;

namespace SharpAccessory.Collections
{
    public sealed class KeyValueCollection : Collection<KeyValuePair>
    {
        private Dictionary<string, KeyValuePair> dictionary;

        public string this[string key] { get { return GetValue(key); } set { SetValue(key, value); } }

        public KeyValueCollection()
            : base() { dictionary = new Dictionary<string, KeyValuePair>(); }

        /// <summary>
        /// A null Key makes the dictionary lookup throw ArgumentNullException before either store
        /// changes.
        /// </summary>
        public override void Add(KeyValuePair item)
        {
            if (dictionary.ContainsKey(item.Key)) throw new DuplicateKeyException(item.Key);

            dictionary.Add(item.Key, item);
            base.Add(item);
        }
        /// <summary>
        /// Each pair goes through Add, so a duplicate partway through throws after the earlier
        /// pairs are already stored, unlike the check-everything-first base version.
        /// </summary>
        public override void AddRange(KeyValuePair[] items)
        {
            Accessory.EnsureNotNull("items", items);

            for (int i = 0; i < items.Length; i++)
                Add(items[i]);
        }
        public override void Clear()
        {
            dictionary.Clear();
            base.Clear();
        }
        public bool ContainsKey(string key) { return dictionary.ContainsKey(key); }
        public string GetValue(string key)
        {
            if (!dictionary.ContainsKey(key)) throw new KeyNotFoundException(key);

            return dictionary[key].Value;
        }
        /// <summary>
        /// The pair is found by key, then located in the list by struct equality; since keys are
        /// unique, the first match is that pair.
        /// </summary>
        public int IndexOf(string key)
        {
            if (!dictionary.ContainsKey(key)) return -1;

            return base.IndexOf(dictionary[key]);
        }
        /// <summary>
        /// The base insert runs first, so a bad index throws before the dictionary gains the key.
        /// </summary>
        public override void Insert(int index, KeyValuePair item)
        {
            if (dictionary.ContainsKey(item.Key)) throw new DuplicateKeyException(item.Key);

            base.Insert(index, item);
            dictionary.Add(item.Key, item);
        }
        public void Remove(string key)
        {
            if (!dictionary.ContainsKey(key)) throw new KeyNotFoundException(key);

            base.Remove(dictionary[key]);
            dictionary.Remove(key);
        }
        public override void Remove(KeyValuePair item)
        {
            // Only a pair that the list holds loses its key, so a pair with the same key but
            // another value leaves both stores as they are.
            if (base.Contains(item)) dictionary.Remove(item.Key);
            base.Remove(item);
        }
        /// <summary>
        /// An out-of-range index throws at base[index] before either store changes.
        /// </summary>
        public override void RemoveAt(int index)
        {
            dictionary.Remove(base[index].Key);
            base.RemoveAt(index);
        }
        /// <summary>
        /// Example: with a=1 and b=2, SetValue("b", "3") puts b=3 at index 1 and keeps the order,
        /// while SetValue("c", "4") appends c=4 through Add.
        /// </summary>
        public void SetValue(string key, string value)
        {
            KeyValuePair pair = new KeyValuePair(key, value);

            int index = IndexOf(key);

            if (index != -1)
            {
                // The base methods are called here because the overrides would drop and re-add the
                // key; the dictionary is updated separately just below.
                base.RemoveAt(index);
                base.Insert(index, pair);
                dictionary[key] = pair;
            }
            else
            {
                Add(pair);
            }
        }
        public bool TryParseBool(string key, bool defaultValue)
        {
            if (!dictionary.ContainsKey(key)) return defaultValue;

            bool value;

            // bool.TryParse accepts "true" or "false" in any letter case; surrounding spaces are
            // allowed, but text such as "1" yields the default.
            if (!bool.TryParse(dictionary[key].Value, out value)) return defaultValue;

            return value;
        }
        public double TryParseDouble(string key, double defaultValue)
        {
            if (!dictionary.ContainsKey(key)) return defaultValue;

            double value;

            // Without a format provider, parsing follows the current culture, so "1,5" and "1.5"
            // can give different results on different machines.
            if (!double.TryParse(dictionary[key].Value, out value)) return defaultValue;

            return value;
        }
        public float TryParseFloat(string key, float defaultValue)
        {
            if (!dictionary.ContainsKey(key)) return defaultValue;

            float value;

            if (!float.TryParse(dictionary[key].Value, out value)) return defaultValue;

            return value;
        }
        public int TryParseInt(string key, int defaultValue)
        {
            if (!dictionary.ContainsKey(key)) return defaultValue;

            int value;

            if (!int.TryParse(dictionary[key].Value, out value)) return defaultValue;

            return value;
        }
    }

    /// <summary>
    /// Mutable value type, so every read hands out a copy; setting Key or Value on it changes
    /// neither the list nor the dictionary.
    /// </summary>
    public struct KeyValuePair
    {
        private string value;
        private string key;

        public string Key { get { return key; } set { key = value; } }
        public string Value { get { return value; } set { this.value = value; } }
        /// <summary>
        /// A default-constructed pair has null fields, so this is false for it; only a pair equal
        /// to Empty qualifies.
        /// </summary>
        public bool IsEmpty { get { return (key == "" && value == ""); } }

        public KeyValuePair(string key, string value)
        { this.value = value; this.key = key; }

        public static KeyValuePair Empty { get { return new KeyValuePair("", ""); } }

        public override string ToString() { return key + "=" + value; }
    }
}
