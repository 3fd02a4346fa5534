using System;
using System.Windows.Forms;
using System.Drawing;
using SharpAccessory;

namespace SharpAccessory.VisualComponents
{
	/// <summary>Defines a split container that allows the layout of a resizable display area. Provides
	/// methods to get and set control styles and to control scaling.</summary>
	public class SplitContainerEx : SplitContainer
	{
		private bool ignoreScaleControl;
		private Boolean scaleChildren;

		/// <Summary>Indicates whether this Control should ignore the effects of the ScaleControl method.</Summary>
		[Obsolete("This property is obsolete. " +
			"It can be safely removed from programs that use it." +
			"This property will be removed in future versions.")]
		public bool IgnoreScaleControl
		{
			get { return this.ignoreScaleControl; }
			set { this.ignoreScaleControl = value; }
		}
		/// <Summary>Gets a value indicating whether the control is capable of scaling itself and all its child controls. </Summary>
		protected override bool ScaleChildren
		{
			// When false, framework scaling resizes the container but not the controls in its
			// panels.
			get { return this.scaleChildren; }
		}

		/// <Summary>Initializes a new instance of the SplitContainerEx class.</Summary>
		public SplitContainerEx()
		{
			this.ignoreScaleControl = false;
			this.scaleChildren = true;
		}

		/// <Summary>Gets a value indicating whether a specified style is applied to the control.</Summary>
		/// <Param name="flag">The style bit to get.</Param>
		/// <Returns>Whether the bit is set.</Returns>
		public new bool GetStyle(ControlStyles flag)
		{
			// Public so outside code can read style bits that Control keeps protected.
			return base.GetStyle(flag);
		}
		/// <Summary>Sets a specified System.Windows.Forms.ControlStyles bit to a specified value.</Summary>
		/// <Param name="flag">The style bit to set.</Param>
		/// <Param name="value">The value to apply to the bit.</Param>
		public new void SetStyle(ControlStyles flag, bool value)
		{
			// Public so outside code can change style bits that Control keeps protected.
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
		///  Performs the work of scaling the entire control.
		/// </summary>
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			// When set, the splitter and its panels keep their current bounds.
			if(this.ignoreScaleControl == true)
				return;

			base.ScaleControl(factor, specified);
		}
	}
}
