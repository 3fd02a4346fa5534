/*
 * Makes Form's protected CenterToScreen callable from outside the form.
 */
using System.Windows.Forms;

namespace SharpAccessory.VisualComponents
{
	public class FormEx : Form
	{
		public new void CenterToScreen()
		{
			base.CenterToScreen();
		}
	}
}
