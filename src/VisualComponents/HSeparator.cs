/*
 * Draws an etched horizontal line across a transparent, non-focusable control: a gray line just
 * above the vertical middle and a white line on it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SharpAccessory.VisualComponents
{
	public sealed class HSeparator : BoxedControl<ControlEx>
	{
		public HSeparator() : base(new ControlEx())
		{
			InnerControl.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			InnerControl.SetStyle(ControlStyles.Selectable, false);

			InnerControl.BackColor = Color.Transparent;

			InnerControl.Paint += OnPaint;
		}

		private void OnPaint(object sender, PaintEventArgs e)
		{
			int h;

			// Example: a Height of 10 puts gray at y 4 and white at y 5.
			h = Height / 2;

			e.Graphics.DrawLine(Pens.Gray, 0, h - 1, Width, h - 1);
			e.Graphics.DrawLine(Pens.White, 0, h, Width, h);
		}
	}
}
