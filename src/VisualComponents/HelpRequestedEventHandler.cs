namespace SharpAccessory.VisualComponents
{
	/// <summary>Represents the method that will handle an R:SharpAccessory.VisualComponents.SABannerListBox.HelpRequested or R:SharpAccessory.VisualComponents.SABannerListView.HelpRequested event.</summary>
	public delegate void HelpRequestedEventHandler (object sender, HelpRequestedEventArgs e);
}
