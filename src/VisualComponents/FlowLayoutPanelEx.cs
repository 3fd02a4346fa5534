/*
 * A FlowLayoutPanel with public GetStyle and SetStyle and two scaling switches. Setting
 * IgnoreScaleControl makes ScaleControl return before the base call, so the panel keeps its bounds
 * when a form rescales. SetScaleChildren decides what ScaleChildren reports, which governs whether
 * the panel's children are scaled.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SharpAccessory.VisualComponents
{
	public class FlowLayoutPanelEx : FlowLayoutPanel
	{
		public bool IgnoreScaleControl
		{
			set
			{
				this.ignoreScaleControl = value;
			}

			get
			{
				return this.ignoreScaleControl;
			}
		}

		protected override bool ScaleChildren
		{
			get
			{
				return this.scaleChildren;
			}
		}

		public FlowLayoutPanelEx()
		{
			this.ignoreScaleControl = false;

			this.scaleChildren = true;
		}

		public new bool GetStyle(ControlStyles flag)
		{
			return base.GetStyle(flag);
		}

		public new void SetStyle(ControlStyles flag, bool value)
		{
			base.SetStyle(flag, value);
		}

		public void SetScaleChildren(bool scaleChildren)
		{
			this.scaleChildren = scaleChildren;
		}

		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			if (this.ignoreScaleControl)
			{
				return;
			}

			base.ScaleControl(factor, specified);
		}

		private bool ignoreScaleControl;
		private bool scaleChildren;
	}
}
