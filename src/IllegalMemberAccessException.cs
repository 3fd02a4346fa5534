using System;

namespace SharpAccessory
{
	/// <summary>
	/// Communicates that a member may not be used on this type, and carries the member's name.
	/// </summary>
	public class IllegalMemberAccessException : Exception
	{
		private const string DefaultMessage = "IllegalMemberAccessException.DefaultMessage";
		private string memberName;

		public string MemberName { get { return memberName; } }

		public IllegalMemberAccessException(string memberName)
			: base(Internals.Strings[DefaultMessage, memberName])
		{ this.memberName = memberName; }
	}
}
