namespace SharpAccessory.VisualComponents.Diagrams
{
	using System.Drawing;

	/// <summary>
	/// Represents a data point being rendered in a <see cref="XyDiagram"/>.
	/// </summary>
	public sealed class XyDataPoint
	{
		/// <summary>
		/// The position is fixed at construction; only Color and Tag can change afterwards.
		/// </summary>
		private Color color;
		private object tag;
		private float x;
		private float y;

		/// <summary>
		/// Gets/sets the color to display this <see cref="XyDataPoint"/> in.
		/// </summary>
		public Color Color
		{
			get { return this.color; }
			set { this.color = value; }
		}

		/// <summary>
		/// Gets/sets client custom data.
		/// </summary>
		public object Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}

		/// <summary>
		/// Gets the x-coordinate of this <see cref="XyDataPoint"/>.
		/// </summary>
		public float X
		{
			get { return this.x; }
		}

		/// <summary>
		/// Gets the y-coordinate of this <see cref="XyDataPoint"/>.
		/// </summary>
		public float Y
		{
			get { return this.y; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="XyDataPoint"/> class.
		/// </summary>
		/// <param name="x">
		/// The x-coordinate.
		/// </param>
		/// <param name="y">
		/// The y-coordinate.
		/// </param>
		public XyDataPoint(float x, float y) : this(x, y, Color.Black, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="XyDataPoint"/> class.
		/// </summary>
		/// <param name="x">
		/// The x-coordinate.
		/// </param>
		/// <param name="y">
		/// The y-coordinate.
		/// </param>
		/// <param name="color">
		/// The color to use.
		/// </param>
		public XyDataPoint(float x, float y, Color color) : this(x, y, color, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="XyDataPoint"/> class.
		/// </summary>
		/// <param name="x">
		/// The x-coordinate.
		/// </param>
		/// <param name="y">
		/// The y-coordinate.
		/// </param>
		/// <param name="color">
		/// The color to use.
		/// </param>
		/// <param name="tag">
		/// The client custom data.
		/// </param>
		public XyDataPoint(float x, float y, Color color, object tag)
		{
			// The shorter constructors pass black and a null tag.
			this.color = color;
			this.tag   = tag;
			this.x     = x;
			this.y     = y;
		}

		/// <summary>
		/// Returns the string representation of this instance.
		/// </summary>
		/// <returns>
		/// The string representation of this instance.
		/// </returns>
		public override string ToString()
		{
			// Only the coordinates appear, formatted with the current culture; color and tag are
			// left out.
			return "{X=" + x + ", Y=" + y + "}";
		}
	}
}
