/*
 * Reports a key that is already present and carries it in Key. With only the key, the message
 * comes from Internals.Strings under DefaultMessage, with the key passed in.
 */
using System;

namespace SharpAccessory.Collections
{
    public class DuplicateKeyException : Exception
    {
        private const string DefaultMessage = "DuplicateKeyException.DefaultMessage";
        private string key;

        public string Key { get { return key; } }

        public DuplicateKeyException(string key)
            : base(Internals.Strings[DefaultMessage, key])
        { this.key = key; }
        public DuplicateKeyException(string message, string key)
            : base(message) { this.key = key; }
    }
}
