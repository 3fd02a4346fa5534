/*
 * Extends UserControl with the same scaling switches and the same public GetStyle and SetStyle as
 * TreeViewEx. Both switches start enabled and only affect scaling passes that run after they
 * change.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SharpAccessory.VisualComponents
{
	/// <summary>
	/// An extended version of UserControl with some fancy additions.
	/// </summary>
	public class UserControlEx : UserControl
	{
		private bool ignoreScaleControl;
		private bool scaleChildren;

		public bool IgnoreScaleControl
		{
			get { return ignoreScaleControl; }
			set { this.ignoreScaleControl = value; }
		}

		protected override bool ScaleChildren => this.scaleChildren;

		public UserControlEx()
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

		/// <summary>
		/// While this is false, child controls placed on the user control are not scaled along with
		/// it.
		/// </summary>
		public void SetScaleChildren(bool scaleChildren)
		{
			this.scaleChildren = scaleChildren;
		}

		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			if(this.ignoreScaleControl)
			{
				return;
			}

			base.ScaleControl(factor, specified);
		}
	}
}
