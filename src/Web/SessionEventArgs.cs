using System;

namespace SharpAccessory.Web
{
	/// <summary>Contains the instance of a user-defined class object that a session event passes.</summary>
	public class SessionEventArgs<T> : EventArgs
	{
		private T instance;

		public T Instance { get { return instance; } }

		public SessionEventArgs(T instance) { this.instance = instance; }
	}
}
