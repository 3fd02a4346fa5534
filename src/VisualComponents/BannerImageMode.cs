namespace SharpAccessory.VisualComponents
{
	/// <summary>Determines which sides of an SAControlBanner are to have an image.</summary>
	public enum BannerImageMode
	{
		/// <summary>Neither sides of the control's banner has an image.</summary>
		None = 0,

		/// <summary>Only the left side of the control's banner has an image.</summary>
		Left = 1,

		/// <summary>Only the right side of the control's banner has an image.</summary>
		Right = 2,

		/// <summary>Both sides of the control's banner has an image.</summary>
		Both = 3
	}
}
