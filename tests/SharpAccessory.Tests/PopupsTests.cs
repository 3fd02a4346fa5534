/*
 * Checks the two popup windows by their layout and by screenshots from WidgetsTests. TextPopup
 * sizes itself from its image, caption, text and footer, and refuses outside size changes.
 * SplashPopup keeps the size it is given and can be centred on screen. The screenshots sample the
 * border, image, separator and text pixels at the rectangles each popup's layout reports.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SharpAccessory.VisualComponents;
using Xunit;

namespace SharpAccessory.Tests
{
	public class PopupsTests
	{
		[Fact]
		public void TextPopupAndSplashPopupShowSizedAndHide()
		{
			using (var image = new Bitmap(8, 8))
			using (var popup = new TextPopup())
			using (var splash = new SplashPopup())
			{
				using (Graphics g = Graphics.FromImage(image))
					g.Clear(Color.SteelBlue);
				popup.Image = image;
				popup.Caption = "Caption";
				popup.Text = "A text long enough to be wrapped by the layout of the popup onto a second line of its own.";
				popup.Footer = "Footer";
				popup.Show(new Point(20, 20));
				Application.DoEvents();

				Assert.True(popup.Visible);
				// The shown popup sits at the requested point with exactly the size its layout
				// computed.
				Assert.Equal(new Rectangle(new Point(20, 20), popup.Layout.Size), popup.Bounds);
				using (Bitmap shot = WidgetsTests.Screenshot(popup.Bounds))
				{
					// The corner is the gray border, and the image is sampled 3 px inside the
					// place its layout reports.
					Assert.Equal(Color.Gray.ToArgb(), shot.GetPixel(0, 0).ToArgb());
					Assert.Equal(Color.SteelBlue.ToArgb(), shot.GetPixel(popup.Layout.ImageLayout.X + 3, popup.Layout.ImageLayout.Y + 3).ToArgb());
					Assert.Equal(Color.Gray.ToArgb(), shot.GetPixel(popup.Layout.Separator.X + 1, popup.Layout.Separator.Y).ToArgb());
				}
				popup.Hide();
				Application.DoEvents();
				Assert.False(popup.Visible);

				splash.Size = new Size(300, 200);
				splash.Image = image;
				splash.Text = "Loading";
				splash.TextBounds = new Rectangle(0, 100, 300, 100);
				splash.CenterToScreen();
				Rectangle screen = Screen.PrimaryScreen.Bounds;
				// Centring uses the primary screen's bounds with integer halving.
				Assert.Equal(new Point((screen.Width - 300) / 2, (screen.Height - 200) / 2), splash.Location);
				splash.Show();
				Application.DoEvents();
				Assert.Equal(new Rectangle(splash.Location, new Size(300, 200)), splash.Bounds);
				using (Bitmap shot = WidgetsTests.Screenshot(splash.Bounds))
					Assert.Equal(Color.SteelBlue.ToArgb(), shot.GetPixel(150, 60).ToArgb());
				// The text bounds cover the lower half, so a strip inside them must contain pixels
				// that are not the image colour.
				Rectangle text = new Rectangle(splash.Location.X + 100, splash.Location.Y + 140, 100, 20);
				Assert.True(WidgetsTests.CountPixels(text, c => c.ToArgb() != Color.SteelBlue.ToArgb()) > 10);
				splash.Hide();
			}
		}

		[Fact]
		public void TextPopupOwnsItsSizeAndLaysOutOnlyWhenResumed()
		{
			var popup = new TextPopup();
			// The popup computes its own size, so all three size setters throw.
			Assert.Throws<IllegalMemberAccessException>(() => popup.Size = new Size(10, 10));
			Assert.Throws<IllegalMemberAccessException>(() => popup.MinimumSize = new Size(10, 10));
			Assert.Throws<IllegalMemberAccessException>(() => popup.MaximumSize = new Size(10, 10));

			popup.Text = "Text";
			Assert.True(popup.Layout.Separator.IsEmpty);
			Size textOnly = popup.Size;
			// While layout is suspended, setting Footer leaves the size alone; ResumeLayout grows
			// the popup and adds a separator with equal side margins above the footer.
			popup.SuspendLayout();
			popup.Footer = "Footer";
			Assert.Equal(textOnly, popup.Size);
			popup.ResumeLayout();
			Assert.True(popup.Size.Height > textOnly.Height);
			Rectangle separator = popup.Layout.Separator;
			Assert.Equal(popup.Size.Width - 2 * separator.X, separator.Width);
			Assert.True(popup.Layout.FooterLayout.Y > separator.Y);
			popup.Dispose();
		}
	}
}
