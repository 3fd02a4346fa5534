/*
 * Holds the wrapped control untyped, so assembly code like ControlCollection and AddToParent can
 * unwrap any box whatever its T.
 */
using System.Windows.Forms;

namespace SharpAccessory.VisualComponents
{
	public abstract class BoxedControlBase
	{
		internal Control _InnerControl
		{
			get
			{
				return this.innerControl;
			}
		}

		public BoxedControlBase(Control innerControl)
		{
			Accessory.EnsureNotNull("innerControl", innerControl);

			this.innerControl = innerControl;
		}

		private Control innerControl;
	}
}
