using System;

namespace SharpAccessory
{
	/// <summary>
	/// Communicates that an object was not of the expected type; the message names that type.
	/// </summary>
	public class WrongTypeException : Exception
	{
		private const string DefaultMessage = "WrongTypeException.DefaultMessage";

		public WrongTypeException(Type expectedType)
			: base(Internals.Strings[DefaultMessage, expectedType]) { }
	}
}
