namespace SharpAccessory.Documents
{
	/// <summary>
	/// Represents a link to a document.
	/// </summary>
	public struct Link
	{
		/// <summary>
		/// Gets or sets a <see cref="string"/> which is the caption of the link.
		/// </summary>
		private string text;

		/// <summary>
		/// Gets or sets a <see cref="string"/> which is the URL of the link.
		/// </summary>
		private string url;

		/// <summary>
		/// Gets or sets the caption of the link.
		/// </summary>
		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		/// <summary>
		/// Gets or sets the URL of the link.
		/// </summary>
		public string Url
		{
			get { return url; }
			set { url = value; }
		}

		/// <summary>
		/// Determines whether the link has <see cref="Text"/> and <see cref="Url"/> contain
		/// empty strings.
		/// </summary>
		public bool IsEmpty
		{
			// A default(Link) has null text and url. Null does not equal "", so such a link is not
			// IsEmpty; only Link.Empty or explicit "" values are.
			get { return text == "" && url == ""; }
		}

		/// <summary>
		/// Constructs a <see cref="Link"/> instance with the specified caption and URL.
		/// </summary>
		/// <param name="text">The caption of the link.</param>
		/// <param name="url">The URL of the link.</param>
		public Link(string text, string url)
		{
			this.text = text;
			this.url = url;
		}

		/// <summary>
		/// Gets a <see cref="Link"/> with empty <see cref="Text"/> and <see cref="Url"/>.
		/// </summary>
		public static Link Empty
		{
			get { return new Link("", ""); }
		}

		/// <summary>
		/// Returns the caption of the link.
		/// </summary>
		public override string ToString()
		{
			// The caption may be null for a default(Link).
			return text;
		}
	}
}
