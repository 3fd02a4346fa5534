namespace SharpAccessory.Documents
{
	/// <summary>
	/// Contains a <see cref="History{T}"/> of <see cref="Link"/>s which point to documents.
	/// </summary>
	public sealed class DocumentHistory : History<Link>
	{
		/// <summary>
		/// Constructs an empty instance of the <see cref="DocumentHistory"/> class with a
		/// capacity of 10 items.
		/// </summary>
		public DocumentHistory()
		{
		}
	}
}
