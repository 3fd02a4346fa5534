using System;

namespace SharpAccessory
{
	/// <summary>
	/// Communicates that a member may not be used on this type; the message names the member.
	/// </summary>
	public class IllegalMemberAccessException : Exception
	{
		private const string DefaultMessage = "IllegalMemberAccessException.DefaultMessage";

		public IllegalMemberAccessException(string memberName)
			: base(Internals.Strings[DefaultMessage, memberName]) { }
	}
}
