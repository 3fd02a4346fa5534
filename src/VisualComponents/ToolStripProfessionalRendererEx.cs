/*
 * Professional renderer that defaults to ToolStripColorTable and draws square corners. It colors
 * arrows with their item's fore color, keeps unselected overflow buttons plain and paints disabled
 * images through VisualComponent.DrawImageDisabled.
 */
using System.Windows.Forms;

namespace SharpAccessory.VisualComponents
{
	/// <summary>Custom ToolStripProRenderer for the UI.</summary>
	public class ToolStripProfessionalRendererEx : ToolStripProfessionalRenderer
	{
		public ToolStripProfessionalRendererEx()
			: this(new ToolStripColorTable())
		{
		}

		public ToolStripProfessionalRendererEx(ProfessionalColorTable colorTable)
			: base(colorTable)
		{
			RoundedEdges = false;
		}

		protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
		{
			if(e.Item != null)
			{
				e.ArrowColor = e.Item.ForeColor;
			}

			base.OnRenderArrow(e);
		}

		protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
		{
			// An overflow button that is not hovered gets only the item's own background instead
			// of the professional gradient.
			if(e.Item.IsOnOverflow && !e.Item.Selected)
			{
				DrawItemBackground(e);
				return;
			}

			base.OnRenderButtonBackground(e);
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
