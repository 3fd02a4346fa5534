using System;

namespace SharpAccessory.Data.Tables
{
	/// <summary>
	/// Communicates that no field could be found with a specified name.
	/// </summary>
	public class DataFieldNotFoundException : Exception
	{
		/// <summary>
		/// Contains the default message of instances of the <see cref="DataFieldNotFoundException"/>
		/// class.
		/// </summary>
		private const string DefaultMessage = "DataFieldNotFoundException.DefaultMessage";

		/// <summary>
		/// Contains the name that is related to the exception.
		/// </summary>
		private string name;

		/// <summary>
		/// Gets the name that is related to the exception.
		/// </summary>
		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// Constructs an instance of the <see cref="DataFieldNotFoundException"/> class with
		/// the specified name.
		/// </summary>
		/// <param name="name">The name that is related to the exception.</param>
		public DataFieldNotFoundException(string name) : base(Internals.Strings[DefaultMessage, name])
		{
			// The base message is built from the same name before this body runs, so both use one
			// value.
			this.name = name;
		}

		/// <summary>
		/// Constructs an instance of the <see cref="DataFieldNotFoundException"/> class with
		/// the specified message and name.
		/// </summary>
		/// <param name="message">The message of the exception.</param>
		/// <param name="name">The name that is related to the exception.</param>
		public DataFieldNotFoundException(string message, string name) : base(message)
		{
			this.name = name;
		}
	}
}
