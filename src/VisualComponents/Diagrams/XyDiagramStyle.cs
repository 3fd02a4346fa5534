namespace SharpAccessory.VisualComponents.Diagrams
{
	/// <summary>XY-Scatter Diagram Styles</summary>
	public enum XyDiagramStyle
	{
		/// <summary>A graph.</summary>
		Graph,

		/// <summary>A histogram.</summary>
		Histogram,

		/// <summary>A scatter plot.</summary>
		Scatterplot,

		/// <summary>A user drawn diagram.</summary>
		UserPaint
	}
}
