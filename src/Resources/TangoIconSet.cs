using System.Drawing;

namespace SharpAccessory.Resources
{
	/// <summary>
	/// Loads the embedded images of <see cref="TangoIcon"/>.
	/// </summary>
	public static class TangoIconSet
	{
		public static Image LoadIcon(TangoIcon icon) { return Internals.Resources.LoadAsImage(icon); }
	}
}
