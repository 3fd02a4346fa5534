namespace SharpAccessory.VisualComponents
{
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Represents a vertical separator line.
	/// </summary>
	public sealed class VSeparator : BoxedControl<ControlEx>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="VSeparator"/> class.
		/// </summary>
		public VSeparator() : base(new ControlEx())
		{
			// SupportsTransparentBackColor must be set before BackColor is made transparent,
			// otherwise Windows Forms rejects Color.Transparent.
			InnerControl.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			InnerControl.SetStyle(ControlStyles.Selectable, false);
			InnerControl.BackColor = Color.Transparent;
			InnerControl.Paint += new PaintEventHandler(OnPaint);
		}

		private void OnPaint(object sender, PaintEventArgs e)
		{
			// A gray line just left of the centre and a white line at the centre; a width of 10
			// draws at x 4 and 5.
			int x = Width / 2;
			e.Graphics.DrawLine(Pens.Gray,  x - 1, 0, x - 1, Height);
			e.Graphics.DrawLine(Pens.White, x,     0, x,     Height);
		}
	}
}
