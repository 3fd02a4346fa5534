using System.Windows.Forms;

namespace SharpAccessory.VisualComponents
{
	/// <summary>Provides data for the mouse events that an <see cref="ImageBoxMouseEventHandler"/> handles.</summary>
	public class ImageBoxMouseEventArgs : MouseEventArgs
	{
		public ImageBoxMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta)
			: base(button, clicks, x, y, delta) { }
	}
}
