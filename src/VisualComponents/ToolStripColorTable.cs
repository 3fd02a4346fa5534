/*
 * Supplies the colors that a ToolStripProfessionalRenderer, by default
 * ToolStripProfessionalRendererEx, uses for tool strips, menus and status strips. Every override
 * returns a gray with equal red, green and blue values between 170 and 255. Each property builds
 * its color anew on every read, and the renderer reads them while painting.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SharpAccessory.VisualComponents
{
	/// <summary>Custom ProfessionalColorTable for the UI.</summary>
	public class ToolStripColorTable : ProfessionalColorTable
	{
		/// <summary>
		/// Checked buttons fade from 235 at the begin through 245 in the middle to 255 at the end.
		/// Pressed buttons below use the same three steps, so checked and pressed buttons look
		/// alike.
		/// </summary>
		public override Color ButtonCheckedGradientBegin => Color.FromArgb(235, 235, 235);

		public override Color ButtonCheckedGradientEnd => Color.FromArgb(255, 255, 255);

		public override Color ButtonCheckedGradientMiddle => Color.FromArgb(245, 245, 245);

		public override Color ButtonPressedGradientBegin => Color.FromArgb(235, 235, 235);

		public override Color ButtonPressedGradientEnd => Color.FromArgb(255, 255, 255);

		public override Color ButtonPressedGradientMiddle => Color.FromArgb(245, 245, 245);

		/// <summary>
		/// 170 is the darkest value in the table. It is reused for the grip's dark color, the menu
		/// and menu item borders and the tool strip border, so all outlines share one tone.
		/// </summary>
		public override Color ButtonSelectedBorder => Color.FromArgb(170, 170, 170);

		/// <summary>
		/// Hovered buttons run the other way, 255 to 245 to 235. These are the same steps as the
		/// tool strip's own gradient and the overflow button.
		/// </summary>
		public override Color ButtonSelectedGradientBegin => Color.FromArgb(255, 255, 255);

		public override Color ButtonSelectedGradientEnd => Color.FromArgb(235, 235, 235);

		public override Color ButtonSelectedGradientMiddle => Color.FromArgb(245, 245, 245);

		/// <summary>
		/// All three check backgrounds are plain white, so an item's check area keeps one color
		/// whether it is idle, hovered or pressed.
		/// </summary>
		public override Color CheckBackground => Color.FromArgb(255, 255, 255);

		public override Color CheckPressedBackground => Color.FromArgb(255, 255, 255);

		public override Color CheckSelectedBackground => Color.FromArgb(255, 255, 255);

		public override Color GripDark => Color.FromArgb(170, 170, 170);

		public override Color GripLight => Color.FromArgb(255, 255, 255);

		/// <summary>
		/// Begin, middle and end are all 245 for both image margin variants, so the margin is
		/// filled flat rather than as a visible gradient.
		/// </summary>
		public override Color ImageMarginGradientBegin => Color.FromArgb(245, 245, 245);

		public override Color ImageMarginGradientEnd => Color.FromArgb(245, 245, 245);

		public override Color ImageMarginGradientMiddle => Color.FromArgb(245, 245, 245);

		public override Color ImageMarginRevealedGradientBegin => Color.FromArgb(245, 245, 245);

		public override Color ImageMarginRevealedGradientEnd => Color.FromArgb(245, 245, 245);

		public override Color ImageMarginRevealedGradientMiddle => Color.FromArgb(245, 245, 245);

		public override Color MenuBorder => Color.FromArgb(170, 170, 170);

		public override Color MenuItemBorder => Color.FromArgb(170, 170, 170);

		/// <summary>
		/// Pressed menu items are flat white, while a selected menu item fades from 255 to 235.
		/// </summary>
		public override Color MenuItemPressedGradientBegin => Color.FromArgb(255, 255, 255);

		public override Color MenuItemPressedGradientEnd => Color.FromArgb(255, 255, 255);

		public override Color MenuItemPressedGradientMiddle => Color.FromArgb(255, 255, 255);

		public override Color MenuItemSelected => Color.FromArgb(245, 245, 245);

		public override Color MenuItemSelectedGradientBegin => Color.FromArgb(255, 255, 255);

		public override Color MenuItemSelectedGradientEnd => Color.FromArgb(235, 235, 235);

		public override Color MenuStripGradientBegin => Color.FromArgb(250, 250, 250);

		public override Color MenuStripGradientEnd => Color.FromArgb(250, 250, 250);

		public override Color OverflowButtonGradientBegin => Color.FromArgb(255, 255, 255);

		public override Color OverflowButtonGradientEnd => Color.FromArgb(235, 235, 235);

		public override Color OverflowButtonGradientMiddle => Color.FromArgb(245, 245, 245);

		/// <summary>
		/// Separators pair a 225 dark color with a white light color.
		/// </summary>
		public override Color SeparatorDark => Color.FromArgb(225, 225, 225);

		public override Color SeparatorLight => Color.FromArgb(255, 255, 255);

		/// <summary>
		/// The status strip fades from 240 to 230, a little darker than the flat 250 of the menu
		/// strip.
		/// </summary>
		public override Color StatusStripGradientBegin => Color.FromArgb(240, 240, 240);

		public override Color StatusStripGradientEnd => Color.FromArgb(230, 230, 230);

		public override Color ToolStripBorder => Color.FromArgb(170, 170, 170);

		public override Color ToolStripContentPanelGradientBegin => Color.FromArgb(240, 240, 240);

		public override Color ToolStripContentPanelGradientEnd => Color.FromArgb(240, 240, 240);

		public override Color ToolStripDropDownBackground => Color.FromArgb(255, 255, 255);

		public override Color ToolStripGradientBegin => Color.FromArgb(255, 255, 255);

		public override Color ToolStripGradientEnd => Color.FromArgb(235, 235, 235);

		public override Color ToolStripGradientMiddle => Color.FromArgb(245, 245, 245);

		public override Color ToolStripPanelGradientBegin => Color.FromArgb(245, 245, 245);

		public override Color ToolStripPanelGradientEnd => Color.FromArgb(250, 250, 250);
	}
}
