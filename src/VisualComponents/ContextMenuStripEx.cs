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
	}
}
