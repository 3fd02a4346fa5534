using System;

namespace SharpAccessory
{
	/// <summary>
	/// Communicates that an object was not of the expected type, and carries that type.
	/// </summary>
	public class WrongTypeException : Exception
	{
		private const string DefaultMessage = "WrongTypeException.DefaultMessage";
		private Type expectedType;

		public Type ExpectedType { get { return expectedType; } }

		public WrongTypeException(Type expectedType)
			: base(Internals.Strings[DefaultMessage, expectedType])
		{ this.expectedType = expectedType; }
	}
}
