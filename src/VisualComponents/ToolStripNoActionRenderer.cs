/*
 * Renders nothing: each overridden hook has an empty body and never calls the base. A tool strip
 * using this renderer therefore paints no backgrounds, borders, grips, separators, arrows, checks,
 * images or text through these hooks. Hooks not overridden here keep the
 * ToolStripProfessionalRenderer behavior.
 */
using System.Windows.Forms;

namespace SharpAccessory.VisualComponents
{
	internal sealed class ToolStripNoActionRenderer : ToolStripProfessionalRenderer
	{
		/// <summary>
		/// The content panel and panel hooks are included, so panels given this renderer also stay
		/// unpainted.
		/// </summary>
		protected override void OnRenderToolStripContentPanelBackground(ToolStripContentPanelRenderEventArgs e)
		{
		}

		protected override void OnRenderToolStripStatusLabelBackground(ToolStripItemRenderEventArgs e)
		{
		}

		protected override void OnRenderToolStripPanelBackground(ToolStripPanelRenderEventArgs e)
		{
		}

		protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
		{
		}

		protected override void OnRenderOverflowButtonBackground(ToolStripItemRenderEventArgs e)
		{
		}

		protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
		{
		}

		protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
		{
		}

		protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
		{
		}

		protected override void OnRenderStatusStripSizingGrip(ToolStripRenderEventArgs e)
		{
		}

		protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
		{
		}

		protected override void OnRenderLabelBackground(ToolStripItemRenderEventArgs e)
		{
		}

		protected override void OnRenderItemBackground(ToolStripItemRenderEventArgs e)
		{
		}

		protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
		{
		}

		/// <summary>
		/// Images and text are suppressed as well, so the items themselves become invisible, not
		/// only the strip's background and borders.
		/// </summary>
		protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
		{
		}

		protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
		{
		}

		protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
		{
		}

		protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
		{
		}

		protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
		{
		}

		protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
		{
		}

		protected override void OnRenderGrip(ToolStripGripRenderEventArgs e)
		{
		}
	}
}
