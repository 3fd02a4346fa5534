using System.Drawing;

namespace SharpAccessory.Resources
{
	/// <summary>
	/// Loads the embedded images of <see cref="SharpAccessoryIcon"/>.
	/// </summary>
	public static class SharpAccessoryIconSet
	{
		public static Image LoadIcon(SharpAccessoryIcon icon) { return Internals.Resources.LoadAsImage(icon); }
	}
}
