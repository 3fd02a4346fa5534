using System;
using System.Windows.Forms;
using System.Drawing;
using SharpAccessory;

namespace SharpAccessory.VisualComponents
{
	/// <summary>Reperesents a <seealso cref="System.Windows.Forms.StatusStrip"/>.
	/// Unlike normal <seealso cref="StatusStrip"/>s, the <seealso cref="StatusStripEx"/>
	/// supports the notion of <i>ImageScalingSize</i> by default.</summary>
	public class StatusStripEx : StatusStrip
	{
		private bool ignoreScaleControl;
		private Boolean scaleChildren;

		private const int WM_MOUSEACTIVATE = 0x0021;
		private const int MA_ACTIVATEANDEAT = 0x0002;
		private const int MA_ACTIVATE = 0x0001;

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
			get { return this.scaleChildren; }
		}

		/// <Summary>Initializes a new instance of the StatusStripEx class.</Summary>
		public StatusStripEx()
		{
			// Images are scaled from a 16x16 base by the shared scaling helper.
			this.ImageScalingSize = VisualComponent.GetImageScalingSize(new Size(16, 16));
			this.Renderer = new ToolStripProfessionalRendererEx();
			// Each strip creates its own font instance.
			this.Font = new Font("Tahoma", 8.25f);

			this.ignoreScaleControl = false;
			this.scaleChildren = true;
		}
		/// <summary>
		/// Uses the same name search as ToolStripEx.
		/// </summary>
		public ToolStripItem[] FindItems(string name)
		{
			return ToolStripEx.FindItems(this, name);
		}
		/// <Summary>Gets a value indicating whether a specified style is applied to the control.</Summary>
		/// <Param name="flag">The style bit to get.</Param>
		/// <Returns>Whether the bit is set.</Returns>
		public new bool GetStyle(ControlStyles flag)
		{
			return base.GetStyle(flag);
		}
		/// <Summary>Sets a specified System.Windows.Forms.ControlStyles bit to a specified value.</Summary>
		/// <Param name="flag">The style bit to set.</Param>
		/// <Param name="value">The value to apply to the bit.</Param>
		public new void SetStyle(ControlStyles flag, bool value)
		{
			base.SetStyle(flag, value);
		}
		public void SetScaleChildren(bool scaleChildren)
		{
			this.scaleChildren = scaleChildren;
		}

		/// <summary>
		///  Performs the work of scaling the entire control.
		/// </summary>
		protected override void ScaleControl(System.Drawing.SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
			if(this.ignoreScaleControl == true)
				return;

			base.ScaleControl(factor, specified);
		}
		/// <summary>
		/// Rewrites the answer only after default handling has set it. Activate-and-eat would
		/// discard the click that activates the window; plain activate lets that first click reach
		/// the strip items.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);

			if(m.Msg == WM_MOUSEACTIVATE)
			{
				if(m.Result == (IntPtr)MA_ACTIVATEANDEAT)
					m.Result = (IntPtr)MA_ACTIVATE;
			}
		}
	}
}
