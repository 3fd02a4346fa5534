/*
 * A TabControl whose automatic scaling can be turned off. When IgnoreScaleControl is set,
 * ScaleControl returns without scaling. ScaleChildren reports the flag passed to SetScaleChildren,
 * which starts as true. GetStyle and SetStyle make the protected style calls public so that
 * outside code can change them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SharpAccessory.VisualComponents
{
	//	The TabControlEx inherits from the original TabControl and provides
	//	extended functionality, which can be used with child controls.
	
	public class TabControlEx : TabControl
	{
		private bool ignoreScaleControl;
		private bool scaleChildren;

		public bool IgnoreScaleControl
		{
			get
			{
				return ignoreScaleControl;
			}
			set
			{
				ignoreScaleControl = value;
			}
		}
		protected override bool ScaleChildren
		{
			get
			{
				return scaleChildren;
			}
		}

		public TabControlEx()
		{
			ignoreScaleControl = false;
			scaleChildren = true;
		}

		public bool GetStyle(ControlStyles flag)
		{
			return base.GetStyle(flag);
		}
		public void SetStyle(ControlStyles flag, bool value)
		{
			base.SetStyle(flag, value);
		}
		public void SetScaleChildren(bool scaleChildren)
		{
			this.scaleChildren = scaleChildren;
		}

		/// <summary>
		/// Skipping the base call leaves the control's bounds unchanged when its parent scales.
		/// </summary>
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			if (ignoreScaleControl) return;
			base.ScaleControl(factor, specified);
		}
	}
}
