/*
 * Makes the same two changes to the system renderer as ToolStripProfessionalRendererEx does.
 * Arrows take their item's fore color, and images of disabled items are drawn by
 * VisualComponent.DrawImageDisabled instead of by the base.
 */
using System.Windows.Forms;

namespace SharpAccessory.VisualComponents
{
	/// <summary>Custom ToolStripSystemRenderer for the UI.</summary>
	public class ToolStripSystemRendererEx : ToolStripSystemRenderer
	{
		protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
		{
			if(e.Item != null)
			{
				e.ArrowColor = e.Item.ForeColor;
			}

			base.OnRenderArrow(e);
		}

		protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
		{
			if(e.Image != null && !e.Item.Enabled)
			{
				VisualComponent.DrawImageDisabled(e.Image, e.Graphics, e.ImageRectangle);
				return;
			}

			base.OnRenderItemImage(e);
		}
	}
}
