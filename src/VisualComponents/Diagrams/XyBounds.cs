namespace SharpAccessory.VisualComponents.Diagrams
{
	/// <summary>
	/// Represents a struct being used to keep track of the bounds for a
	/// <see cref="XyDiagram"/>.
	/// </summary>
	public struct XyBounds
	{
		/// <summary>
		/// No ordering is enforced: X1 may exceed X2, and the setters accept any float.
		/// </summary>
		private float x1;
		private float x2;
		private float y1;
		private float y2;

		/// <summary>
		/// Gets/sets the minimum x-value.
		/// </summary>
		public float X1
		{
			get { return this.x1; }
			set { this.x1 = value; }
		}

		/// <summary>
		/// Gets/sets the maximum x-value.
		/// </summary>
		public float X2
		{
			get { return this.x2; }
			set { this.x2 = value; }
		}

		/// <summary>
		/// Gets/sets the minimum y-value.
		/// </summary>
		public float Y1
		{
			get { return this.y1; }
			set { this.y1 = value; }
		}

		/// <summary>
		/// Gets/sets the maximum y-value.
		/// </summary>
		public float Y2
		{
			get { return this.y2; }
			set { this.y2 = value; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance is empty.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				// True only when all four values are exactly 0, which equals default(XyBounds). A
				// zero-extent bounds such as (5, 5, 5, 5) is not empty.
				return ((x1 == 0) && (x2 == 0) &&
					    (y1 == 0) && (y2 == 0));
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="XyBounds"/> struct.
		/// </summary>
		/// <param name="x1">
		/// The minimum x-value.
		/// </param>
		/// <param name="x2">
		/// The maximum x-value.
		/// </param>
		/// <param name="y1">
		/// The minimum y-value.
		/// </param>
		/// <param name="y2">
		/// The maximum y-value.
		/// </param>
		public XyBounds(float x1, float x2, float y1, float y2)
		{
			this.x1 = x1;
			this.x2 = x2;
			this.y1 = y1;
			this.y2 = y2;
		}

		/// <summary>
		/// Returns an empty instance of
		/// <see cref="XyBounds"/>.
		/// </summary>
		public static XyBounds Empty
		{
			get { return new XyBounds(0, 0, 0, 0); }
		}

		/// <summary>
		/// Returns the string representation of this instance.
		/// </summary>
		/// <returns>
		/// The string representation of this instance.
		/// </returns>
		public override string ToString()
		{
			// The numbers are formatted with the current culture, so the decimal separator may be
			// a comma.
			return "{X1=" + x1 + ", X2=" + x2 + ", Y1=" + y1 + ", Y2=" + y2 + "}";
		}
	}
}
