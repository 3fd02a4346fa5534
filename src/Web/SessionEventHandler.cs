namespace SharpAccessory.Web
{
	/// <summary>Defines a strongly-typed event handler for when a session event is raised, containing an instance of a user-defined class object.</summary>
	/// <typeparam name="T">A user-defined class object.</typeparam>
	/// <param name="sender">A reference to the object sending the event.</param>
	/// <param name="e">An instance of R:SharpAccessory.Web.SessionEventArgs`1, containing the instance.</param>
	public delegate void SessionEventHandler<T> (object sender, SessionEventArgs<T> e);
}
