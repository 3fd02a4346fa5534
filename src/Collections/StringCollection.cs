/*
 * Read-only string list whose base constructor rejects null elements.
 */
namespace SharpAccessory.Collections
{
    public sealed class StringCollection : ReadOnlyCollection<string>
    {
        public StringCollection(string[] strings)
            : base(strings) { }
    }
}
