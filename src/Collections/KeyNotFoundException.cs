/*
 * Reports a missing key and exposes it through Key. The one-argument constructor takes its message
 * from Internals.Strings with the key as argument, while the other uses the message as given.
 */
using System;
using System.Collections.Generic;

namespace SharpAccessory.Collections
{
    public class KeyNotFoundException : Exception
    {
        private const string DefaultMessage = "KeyNotFoundException.DefaultMessage";
        private string key;

        public string Key { get { return key; } }

        public KeyNotFoundException(string key)
            : base(Internals.Strings[DefaultMessage, key])
        { this.key = key; }
        public KeyNotFoundException(string message, string key)
            : base(message) { this.key = key; }
    }
}
