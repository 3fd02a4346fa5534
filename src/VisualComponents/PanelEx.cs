using System;
using System.Drawing;
using System.Windows.Forms;

namespace SharpAccessory.VisualComponents
{
	/// <summary>
	/// Panel that can stop scaling its children and can keep its scroll position when a child gains
	/// focus.
	/// </summary>
	public class PanelEx : Panel
	{
		private bool ignoreScrollToControl;
		private bool ignoreScaleControl;
		private Boolean scaleChildren;

		/// <summary>
		/// Indicates whether this <see cref="ScaleControl"/> must be ignored.
		/// </summary>
		[Obsolete("This property is obsolete. " +
			"It can be safely removed from programs that use it." +
			"This property will be removed in future versions.")]
		public bool IgnoreScaleControl
		{
			get { return this.ignoreScaleControl; }
			set { this.ignoreScaleControl = value; }
		}

		/// <summary>
		/// Indicates whether this <see cref="ScrollToControl"/> must be ignored.
		/// </summary>
		public bool IgnoreScrollToControl
		{
			get { return this.ignoreScrollToControl; }
			set { this.ignoreScrollToControl = value; }
		}

		/// <summary>
		/// Gets a value indicating whether the control is capable of scaling itself and all its child controls. 
		/// </summary>
		protected override bool ScaleChildren
		{
			// When false, framework scaling resizes this panel but not the controls inside it.
			get { return this.scaleChildren; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PanelEx"/> class.
		/// </summary>
		public PanelEx()
		{
			this.ignoreScrollToControl = false;
			this.ignoreScaleControl = false;
			this.scaleChildren = true;
		}

		/// <summary>
		/// Gets a value indicating whether a specified style is applied to the control.
		/// </summary>
		/// <param name="flag">The style bit to get.</param>
		/// <returns>Whether the bit is set.</returns>
		public new bool GetStyle(ControlStyles flag)
		{
			return base.GetStyle(flag);
		}
		/// <summary>
		/// Sets a specified <seealso cref="ControlStyles"/> bit to a specified value.
		/// </summary>
		/// <param name="flag">The style bit to set.</param>
		/// <param name="value">The value to apply to the bit.</param>
		public new void SetStyle(ControlStyles flag, bool value)
		{
			base.SetStyle(flag, value);
		}
		/// <summary>
		/// Only scaling passes that run after this call see the new value.
		/// </summary>
		public void SetScaleChildren(bool scaleChildren)
		{
			this.scaleChildren = scaleChildren;
		}

		/// <summary>
		///  Performs the work of scaling a <see cref="Control"/> and any controls that it contains.
		/// </summary>
		/// <param name="factor">The factor by which the height and width of control must be scaled.</param>
		/// <param name="specified">A value representing the <see cref="BoundsSpecified"/> value for the <see cref="Control"/>.</param>
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			if(this.ignoreScaleControl == true)
				return;

			base.ScaleControl(factor, specified);
		}
		/// <summary>
		/// Scrolls the contents of the container to the requested <see cref="Control"/>.
		/// </summary>
		protected override Point ScrollToControl(Control activeControl)
		{
			// Returning the current display location keeps the scroll offset unchanged, so
			// focusing a child does not scroll it into view.
			if(this.ignoreScrollToControl == true)
				return this.DisplayRectangle.Location;

			return base.ScrollToControl(activeControl);
		}
	}
}
