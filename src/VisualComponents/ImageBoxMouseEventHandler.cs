namespace SharpAccessory.VisualComponents
{
	/// <summary>Represents the method that will handle R:SharpAccessory.VisualComponents.SAImageBox.MouseDown and R:SharpAccessory.VisualComponents.SAImageBox.MouseClick events.</summary>
	public delegate void ImageBoxMouseEventHandler (object sender, ImageBoxMouseEventArgs e);
}
