namespace SharpAccessory.VisualComponents.Diagrams
{
	/// <summary>
	/// Represents the layout of an <see cref="XyDiagram"/> axis.
	/// </summary>
	public struct XyAxisLayout
	{
		/// <summary>
		/// As a struct it is copied on every assignment, so setting a property changes only that
		/// copy.
		/// </summary>
		private double tick;
		private double min;
		private double max;
		/// <summary>
		/// anchor is stored as given; nothing here interprets it or checks its range.
		/// </summary>
		private int    anchor;

		/// <summary>
		/// Gets/sets the minimum value for this <see cref="XyAxisLayout"/>.
		/// </summary>
		public double Min
		{
			get { return this.min; }
			set { this.min = value; }
		}

		/// <summary>
		/// Gets/sets the maximum value for this <see cref="XyAxisLayout"/>.
		/// </summary>
		public double Max
		{
			get { return this.max; }
			set { max = value; }
		}

		/// <summary>
		/// Gets/sets the value of a tick for this <see cref="XyAxisLayout"/>.
		/// </summary>
		public double Tick
		{
			get { return this.tick; }
			set { this.tick = value; }
		}

		/// <summary>
		/// Gets/sets the anchor for the ticks.
		/// </summary>
		public int Anchor
		{
			get { return this.anchor; }
			set { this.anchor = value; }
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="XyAxisLayout"/> is empty.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				// Exact comparison with 0: a layout with min and max 0 but a nonzero tick is not
				// empty. Empty equals default(XyAxisLayout).
				return ((min == 0) && (max == 0) && (tick == 0) && (anchor == 0));
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="XyAxisLayout"/> struct.
		/// </summary>
		/// <param name="min">
		/// The minimum value.
		/// </param>
		/// <param name="max">
		/// The maximum value.
		/// </param>
		/// <param name="tick">
		/// The value of a tick.
		/// </param>
		/// <param name="anchor">
		/// The layout anchor.
		/// </param>
		public XyAxisLayout(double min, double max, double tick, int anchor)
		{
			this.anchor   = anchor;
			this.tick     = tick;
			this.min      = min;
			this.max      = max;
		}

		/// <summary>
		/// Gets an empty <see cref="XyAxisLayout"/> instance.
		/// </summary>
		public static XyAxisLayout Empty
		{
			get { return new XyAxisLayout(0, 0, 0, 0); }
		}

		/// <summary>
		/// Returns the string representation of this instance.
		/// </summary>
		/// <returns>
		/// The string representation of this instance.
		/// </returns>
		public override string ToString()
		{
			return "{Min=" + min + ", Max=" + max + ", Tick=" + tick + ", Anchor=" + anchor + "}";
		}
	}
}
