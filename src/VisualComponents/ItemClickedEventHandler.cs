namespace SharpAccessory.VisualComponents
{
	/// <summary>Represents the method that will handle R:SharpAccessory.VisualComponents.SABannerListBox.ItemClicked and R:SharpAccessory.VisualComponents.SABannerListView.ItemClicked events.</summary>
	public delegate void ItemClickedEventHandler (object sender, ItemClickedEventArgs e);
}
