namespace SharpAccessory.VisualComponents
{
	using System.Drawing;
	using System.Security.Permissions;
	using System.Windows.Forms;

	/// <summary>
	/// Provides the ability to encapsulate a <see cref="VScrollBar"></see> within another
	/// control.
	/// </summary>
	public class VScrollBarEx : VScrollBar
	{
		/// <summary>
		/// When true, ScaleControl returns without scaling, so automatic scaling leaves the scroll
		/// bar's bounds as they were set.
		/// </summary>
		private bool ignoreScaleControl;
		private bool scaleChildren;

		/// <summary>
		/// Gets/sets a value indicating whether <see cref="ScaleControl"/> has any
		/// effect.
		/// </summary>
		public bool IgnoreScaleControl
		{
			get { return this.ignoreScaleControl; }
			set { this.ignoreScaleControl = value; }
		}

		/// <summary>
		/// See <see cref="ScrollableControl.ScaleChildren"></see>.
		/// </summary>
		protected override bool ScaleChildren
		{
			// Read by the Windows Forms scaling logic. It defaults to true and changes only
			// through SetScaleChildren.
			get { return this.scaleChildren; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="VScrollBarEx"></see> class.
		/// </summary>
		public VScrollBarEx()
		{
			this.ignoreScaleControl = false;
			this.scaleChildren      = true;
		}

		/// <summary>
		/// This member overrides <see cref="Control.GetStyle"></see>.
		/// </summary>
		/// <param name="flag">The <see cref="ControlStyles"></see> bit to return the
		/// value from.</param>
		/// <returns>
		/// <b>true</b> if the specified control style is set on the control; otherwise,
		/// <b>false</b>.
		/// </returns>
		/// <remarks>
		/// This method is here to allow callers to set
		/// <see cref="ControlStyles.SupportsTransparentBackColor"></see> which is normally
		/// disabled through the .NET Framework.
		/// </remarks>
		public new bool GetStyle(ControlStyles flag)
		{
			// Declared new, not override: only calls through a VScrollBarEx reference reach this
			// public member, while the base method stays protected.
			return base.GetStyle(flag);
		}

		/// <summary>
		/// This member overrides <see cref="Control.SetStyle"></see>.
		/// </summary>
		/// <param name="flag">The <see cref="ControlStyles"></see> bit to set.</param>
		/// <param name="value"><b>true</b> to apply the specified style; otherwise,
		/// <b>false</b>.</param>
		/// <remarks>
		/// This method is here to allow callers to set
		/// <see cref="ControlStyles.SupportsTransparentBackColor"></see> which is normally
		/// disabled through the .NET Framework.
		/// </remarks>
		public new void SetStyle(ControlStyles flag, bool value)
		{
			base.SetStyle(flag, value);
		}

		/// <summary>
		/// Sets a value indicating whether to set the <see cref="ScaleChildren"></see> flag.
		/// </summary>
		/// <param name="scaleChildren">The new value of the flag.</param>
		public void SetScaleChildren(bool scaleChildren)
		{
			this.scaleChildren = scaleChildren;
		}
		/// <summary>
		/// See <see cref="Control.ScaleControl(SizeF,BoundsSpecified)"></see>.
		/// </summary>
		/// <param name="factor">The factor by which the bounds are scaled.</param>
		/// <param name="specified">The bounds of the control to use.</param>
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			if (ignoreScaleControl)
				return;

			// Scaling happens only here; with IgnoreScaleControl set, no part named in specified
			// is scaled.
			base.ScaleControl(factor, specified);
		}
	}
}
