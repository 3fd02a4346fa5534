namespace SharpAccessory.Imaging
{
	/// <summary>
	/// Describes the format of an image file; an <see cref="ImageFormatProvider"/> returns it.
	/// </summary>
	public sealed class ImageFormatInfo
	{
	}
}
