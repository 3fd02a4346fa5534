namespace SharpAccessory.VisualComponents.Diagrams
{
	using SharpAccessory.Collections;

	/// <summary>
	/// Represents a strongly-typed collection of
	/// <see cref="XyDataPoint"/> instances.
	/// </summary>
	public sealed class XyDataPointCollection : ReadOnlyCollection<XyDataPoint>
	{
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="XyDataPointCollection"/> class.
		/// </summary>
		/// <param name="dataPoints">
		/// The data points constituting the collection.
		/// </param>
		public XyDataPointCollection(XyDataPoint[] dataPoints)
			: base(dataPoints, true)
		{
		}
	}
}
