namespace SharpAccessory.VisualComponents.Diagrams
{
	using System;
	using System.Drawing;

	/// <summary>
	/// Represents a data series to be plotted in a <see cref="XyDiagram"/>.
	/// </summary>
	public sealed class XyDataSeries
	{
		private const int DEFAULT_GRAPHTHICKNESS = 1;
		/// <summary>
		/// In pixels at scaling factor 1. The constructor multiplies by OptimalScalingFactor and
		/// truncates, e.g. 5 * 1.25 = 6.25 gives 6.
		/// </summary>
		private const int DEFAULT_DIAMONDRADIUS  = 5;

		private XyDiagramStyle style;
		private int graphThickness;
		private int diamondRadius;
		private Color graphColor;
		private string name;
		private object tag;
		/// <summary>
		/// Assigned only in the constructor, so the point set cannot be swapped later.
		/// </summary>
		private XyDataPointCollection dataPoints;

		/// <summary>
		/// The pixel radius to use if the <see cref="XyDataSeries.Style" />
		/// is <see cref="XyDiagramStyle.Diamonds" />.
		/// </summary>
		public int DiamondRadius
		{
			get { return this.diamondRadius; }
			set { this.diamondRadius = value; }
		}

		/// <summary>
		/// Gets/sets the color to use when rendering graphs.
		/// </summary>
		public Color GraphColor
		{
			get { return this.graphColor; }
			set { this.graphColor = value; }
		}

		/// <summary>
		/// Gets/sets the thickness to use when rendering lines in graphs.
		/// </summary>
		public int GraphThickness
		{
			get { return this.graphThickness; }
			set { this.graphThickness = value; }
		}

		/// <summary>
		/// Gets/sets the name of this <see cref="XyDataSeries"/>.
		/// </summary>
		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		/// <summary>
		/// Gets/sets the style used to display this <see cref="XyDataSeries"/>.
		/// </summary>
		public XyDiagramStyle Style
		{
			get { return this.style; }
			set { this.style = value; }
		}

		/// <summary>
		/// Gets/sets user-defined data.
		/// </summary>
		public object Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}

		/// <summary>
		/// Gets a collection of the data points constituting this
		/// <see cref="XyDataSeries"/>.
		/// </summary>
		public XyDataPointCollection DataPoints
		{
			get { return this.dataPoints; }
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="XyDataSeries"/> class.
		/// </summary>
		/// <param name="dataPoints">
		/// The data points to associate with this <see cref="XyDataSeries"/> instance.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="dataPoints"/> is a null reference.
		/// </exception>
		public XyDataSeries(XyDataPoint[] dataPoints)
		{
			// Null is rejected before any field is set.
			Accessory.EnsureNotNull("dataPoints", dataPoints);

			// Scaled once here; a value assigned to DiamondRadius later is stored unscaled.
			this.diamondRadius  = (int)(DEFAULT_DIAMONDRADIUS * VisualComponent.OptimalScalingFactor);
			this.graphThickness = DEFAULT_GRAPHTHICKNESS;
			this.style          = XyDiagramStyle.Graph;
			this.graphColor     = Color.Black;
			this.tag            = null;
			// Defaults: an empty name, a black line one pixel thick and the Graph style.
			this.name           = "";
			this.dataPoints     = new XyDataPointCollection(dataPoints);
		}

		/// <summary>
		/// Returns the string representation of this instance.
		/// </summary>
		/// <returns>
		/// The string representation of this instance.
		/// </returns>
		public override string ToString()
		{
			// Name can be set to null through the property, so ToString falls back to "<null>".
			return this.name ?? "<null>";
		}
	}
}
