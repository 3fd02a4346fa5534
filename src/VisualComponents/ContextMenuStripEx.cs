using System.Windows.Forms;
using System.Drawing;

namespace SharpAccessory.VisualComponents
{
	public class ContextMenuStripEx : ContextMenuStrip
	{
		public ContextMenuStripEx()
		{
			// Each menu creates its own font.
			Font = new Font("Tahoma", 8.25f);

			Renderer = new ToolStripProfessionalRendererEx();

			// Icon size is derived from a 16 by 16 base through GetImageScalingSize.
			ImageScalingSize = VisualComponent.GetImageScalingSize(new Size(16, 16));
		}

		public ToolStripItem[] FindItems(string name)
		{
			return ToolStripEx.FindItems(this, name);
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			// Mono's menu layout fits the size to the items even with AutoSize off; keep the set size.
			Size size = Size;
			base.OnLayout(e);
			if (!AutoSize)	Size = size;
		}
	}
}
