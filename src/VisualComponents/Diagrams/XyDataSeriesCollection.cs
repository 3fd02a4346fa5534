namespace SharpAccessory.VisualComponents.Diagrams
{
	using SharpAccessory.Collections;

	/// <summary>
	/// Represents a strongly-typed collection of
	/// <see cref="XyDataSeries"/> instances.
	/// </summary>
	public sealed class XyDataSeriesCollection : ReadOnlyCollection<XyDataSeries>
	{
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="XyDataSeriesCollection"/> class.
		/// </summary>
		/// <param name="dataSeries">
		/// The data series constituting the collection.
		/// </param>
		public XyDataSeriesCollection(XyDataSeries[] dataSeries)
			: base(dataSeries, true)
		{
		}
	}
}
