using System;

namespace SharpAccessory.Documents
{
	/// <summary>
	/// Provides information about an event raised due to a <see cref="Link"/>.
	/// </summary>
	public class LinkEventArgs : EventArgs
	{
		/// <summary>
		/// Contains the <see cref="Link"/> of the event.
		/// </summary>
		private Link link;

		/// <summary>
		/// Gets the <see cref="Link"/> of the event.
		/// </summary>
		public Link Link
		{
			get { return link; }
		}

		/// <summary>
		/// Constructs an instance of the <see cref="LinkEventArgs"/> class with the specified
		/// arguments.
		/// </summary>
		/// <param name="link">The <see cref="Link"/> of the event.</param>
		public LinkEventArgs(Link link)
		{
			// Link is a struct, so the event holds a copy. Later changes to the caller's variable
			// are not seen here.
			this.link = link;
		}
	}
}
