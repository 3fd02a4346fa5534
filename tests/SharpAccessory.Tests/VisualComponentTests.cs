/*
 * Tests the static helpers of VisualComponent: image disabling, cloning and encoding, control
 * snapshots, scaling and image fitting, colour lightening, text measuring, screen placement, the
 * save-image browser and the titled message boxes. WithModal and Find are shared with the dialog
 * tests. WithModal runs a blocking call while a timer finds the new modal form and hands it to a
 * driver. Find searches a control tree depth-first. The constructor fixes the UI culture so
 * built-in English texts can be matched, and Dispose restores it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using Thread = System.Threading.Thread;
using System.Windows.Forms;
using SharpAccessory.VisualComponents;
using Xunit;

namespace SharpAccessory.Tests
{
	public class VisualComponentTests : IDisposable
	{
		private readonly CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;

		public VisualComponentTests() { Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US"); }

		public void Dispose() { Thread.CurrentThread.CurrentUICulture = uiCulture; }

		// Runs act while a timer hands the modal form it opens to drive; a form still open two
		// seconds later is closed, so no test hangs.
		internal static void WithModal(Action act, Action<Form> drive)
		{
			// Forms already open are recorded so only the modal opened by act is driven.
			var before = Application.OpenForms.Cast<Form>().ToList();
			var timer = new Timer { Interval = 100 };
			Form found = null;
			Exception error = null;
			int ticks = 0;
			timer.Tick += (s, e) =>
			{
				if (found == null)
				{
					// drive runs once, on the first new visible form; after that, ticks are
					// counted, and 20 ticks at 100 ms close the form if it is still open.
					found = Application.OpenForms.Cast<Form>().FirstOrDefault(x => !before.Contains(x) && x.Visible);
					if (found != null)
						try { drive(found); } catch (Exception ex) { error = ex; }
				}
				else if (++ticks == 20 && found.Visible)
					found.Close();
			};
			timer.Start();
			try { act(); } finally { timer.Stop(); timer.Dispose(); }
			// An exception from drive is rethrown only after act has returned, so it is not lost
			// inside the timer handler.
			if (error != null) throw error;
		}

		/// <summary>
		/// Searches depth-first in Controls order and returns the first match, nested controls
		/// included, or null.
		/// </summary>
		internal static T Find<T>(Control parent, Func<T, bool> match = null) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				if (c is T t && (match == null || match(t))) return t;
				T inner = Find(c, match);
				if (inner != null) return inner;
			}
			return null;
		}

		internal static Bitmap Filled(Color color, int size = 8, PixelFormat format = PixelFormat.Format32bppArgb)
		{
			var bmp = new Bitmap(size, size, format);
			// Graphics.FromImage cannot draw on indexed formats, so the 8-bit bitmap is coloured
			// through its palette; setting entry 0 fills it because its pixels use index 0.
			if (format == PixelFormat.Format8bppIndexed)
			{
				ColorPalette p = bmp.Palette;
				p.Entries[0] = color;
				bmp.Palette = p;
			}
			else
				using (Graphics g = Graphics.FromImage(bmp)) g.Clear(color);
			return bmp;
		}

		[Fact]
		public void DisableImageGreysAndFadesAnyPixelFormat()
		{
			Color pixel = Color.FromArgb(unchecked((int)0xFF806040));
			// The same expected pixel across three pixel formats shows that the result does not
			// depend on the source format.
			foreach (PixelFormat format in new[] { PixelFormat.Format32bppArgb, PixelFormat.Format24bppRgb, PixelFormat.Format8bppIndexed })
				using (Bitmap src = Filled(pixel, 2, format))
				using (Bitmap d = VisualComponent.DisableImage(src))
					Assert.Equal(0x7F606060, d.GetPixel(1, 1).ToArgb());

			using (Bitmap src = Filled(pixel, 4))
			{
				using (Bitmap d = VisualComponent.DisableImage(src, 1f))
					Assert.Equal(unchecked((int)0xFF606060), d.GetPixel(0, 0).ToArgb());
				// 1.5 is rejected, while 1 gives a fully opaque grey.
				Assert.Throws<ArgumentOutOfRangeException>(() => VisualComponent.DisableImage(src, 1.5f));
				using (Bitmap target = Filled(Color.White, 4))
				{
					using (Graphics g = Graphics.FromImage(target))
						VisualComponent.DrawImageDisabled((Image)src, g, new Rectangle(0, 0, 4, 4));
					Color c = target.GetPixel(2, 2); // half-transparent grey 0x60 over white
					Assert.True(c.R == c.G && c.G == c.B && c.R > 0x60 && c.R < 0xFF, c.ToString());
				}
			}
		}

		[Fact]
		public void CloneCreateBitmapAndJpegHelpers()
		{
			using (Bitmap src = Filled(Color.Red))
			{
				// The clone is expected to keep the source's resolution as well as its pixels.
				src.SetResolution(120, 120);
				using (Bitmap clone = VisualComponent.CloneBitmap(src, PixelFormat.Format24bppRgb))
				{
					Assert.Equal(PixelFormat.Format24bppRgb, clone.PixelFormat);
					Assert.Equal(120, clone.HorizontalResolution);
					Assert.Equal(Color.Red.ToArgb(), clone.GetPixel(7, 7).ToArgb());
				}
				byte[] jpeg = VisualComponent.ImageToJpeg(src, 90);
				using (var back = new Bitmap(new MemoryStream(jpeg)))
					Assert.Equal(ImageFormat.Jpeg.Guid, back.RawFormat.Guid);
			}

			Assert.Equal(ImageFormat.Png.Guid, VisualComponent.GetEncoder(ImageFormat.Png).FormatID);
			var unknown = new ImageFormat(Guid.NewGuid());
			// An unknown format throws a plain Exception whose message quotes the format.
			var e = Assert.Throws<Exception>(() => VisualComponent.GetEncoder(unknown));
			Assert.Equal("No encoder was found for the image format \"" + unknown + "\".", e.Message);

			using (var form = new Form())
			{
				var panel = new Panel { BackColor = Color.Lime, Size = new Size(30, 20), Parent = form };
				var box = new HSeparator { Parent = form, Top = 40 };
				form.Show();
				Application.DoEvents();
				using (Bitmap shot = VisualComponent.CreateBitmap(panel))
					Assert.Equal(Color.Lime.ToArgb(), shot.GetPixel(15, 10).ToArgb());
				using (Bitmap shot = VisualComponent.CreateBitmap(box))
					Assert.Equal(box.Size, shot.Size);
				// A control of zero size yields null instead of a bitmap.
				panel.Size = Size.Empty;
				Assert.Null(VisualComponent.CreateBitmap(panel));
			}
		}

		[Fact]
		public void BrowseSaveImageSavesWithTheChosenFormatsExtension()
		{
			// A unique temporary directory keeps runs apart; it is removed with its contents in
			// finally.
			string dir = Path.Combine(Path.GetTempPath(), "sa-browse-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				using (var image = new Bitmap(3, 3))
				{
					string path = null, title = null;
					WithModal(() => path = VisualComponent.BrowseSaveImage(image, Path.Combine(dir, "picture")), f =>
					{
						title = f.Text;
						// The file-type combo is the one with four entries, and choosing entry 1
						// gives the saved path the .png extension.
						Find<ComboBox>(f, c => c.Items.Count == 4).SelectedIndex = 1; // PNG
						Find<Button>(f, b => b.Text.Contains("Save")).PerformClick();
					});
					Assert.Equal("Save image", title);
					Assert.Equal(Path.Combine(dir, "picture.png"), path);
					using (var saved = new Bitmap(path))
						Assert.Equal(ImageFormat.Png.Guid, saved.RawFormat.Guid);

					WithModal(() => path = VisualComponent.BrowseSaveImage(image, "x"), f => Find<Button>(f, b => b.Text.Contains("Cancel")).PerformClick());
					// Cancelling returns an empty string, not null.
					Assert.Equal("", path);
				}
			}
			finally { Directory.Delete(dir, true); }
		}

		[Fact]
		public void ScalingImageLayoutAndLight()
		{
			float factor = VisualComponent.OptimalScalingFactor;
			Assert.True(factor > 0 && VisualComponent.ControlResolution.X > 0 && VisualComponent.ControlResolution.Y > 0);
			// Scaling rounds to the nearest pixel: with factor 1.25, 16 gives 20 and 32 gives 40.
			Assert.Equal(new Size((int)(16 * factor + 0.5f), (int)(32 * factor + 0.5f)), VisualComponent.GetImageScalingSize(new Size(16, 32)));

			// 200×100 fitted into 100×100 scales by 0.5 to 100×50 and is centred at y 25; 10×20
			// scales by 5 to 50×100 and is centred at x 25.
			Assert.Equal(new Rectangle(0, 25, 100, 50), VisualComponent.GetOptimalImageLayout(new Size(200, 100), new Size(100, 100)));
			Assert.Equal(new Rectangle(25, 0, 50, 100), VisualComponent.GetOptimalImageLayout(new Size(10, 20), new Size(100, 100)));
			// An image with zero width cannot be fitted and throws.
			Assert.Throws<ArgumentOutOfRangeException>(() => VisualComponent.GetOptimalImageLayout(new Size(0, 10), new Size(10, 10)));

			Assert.Equal(0x80FFAC61u, VisualComponent.Light(0x80C86432u, 1.5f)); // red overflow spills into green and blue
			// Scaling a Color by 0.5 halves each channel (100, 50, 25 becomes 50, 25, 12) and
			// keeps alpha 0x40.
			Assert.Equal(Color.FromArgb(0x40, 50, 25, 12).ToArgb(), VisualComponent.Light(Color.FromArgb(0x40, 100, 50, 25), 0.5f).ToArgb());
		}

		[Fact]
		public void TextMeasuring()
		{
			using (var font = new Font(FontFamily.GenericSansSerif, 12))
			{
				SizeF loose = VisualComponent.MeasureString("Hello", font);
				Rectangle exact = VisualComponent.MeasureStringExact("Hello", font);
				Assert.True(exact.Width > 0 && exact.Height > 0 && exact.X >= 0 && exact.Y >= 0, exact.ToString());
				// The exact ink box must fit inside the loose measurement rounded up.
				Assert.True(exact.Right <= Math.Ceiling(loose.Width) && exact.Bottom <= Math.Ceiling(loose.Height), exact + " / " + loose);
				Assert.Equal(Rectangle.Empty, VisualComponent.MeasureStringExact("", font));

				const string text = "some words that need to wrap into a box";
				int w = VisualComponent.GetOptimalLayoutWidth(text, font);
				// The optimal width keeps the wrapped height at most three quarters of that width;
				// half the width wraps to more height than one line.
				Assert.True(VisualComponent.MeasureString(text, font, w).Height <= 0.75 * w);
				Assert.True(VisualComponent.MeasureString(text, font, w / 2).Height > VisualComponent.MeasureString(text, font).Height);
			}
		}

		[Fact]
		public void ScreenPlacement()
		{
			Rectangle screen = SystemInformation.VirtualScreen;
			// A 400×300 box 50 px left of the screen and 200 px past its bottom is moved to the
			// left edge and up to bottom minus 300.
			Rectangle moved = VisualComponent.EnsureVisible(new Rectangle(screen.Left - 50, screen.Bottom - 100, 400, 300));
			Assert.Equal(new Rectangle(screen.Left, screen.Bottom - 300, 400, 300), moved);
			Assert.True(VisualComponent.IsWithinVirtualScreen(moved));
			Assert.False(VisualComponent.IsWithinVirtualScreen(new Rectangle(screen.Right - 10, 0, 20, 20)));
			// A box larger than the virtual screen is shrunk to the screen's size.
			Assert.Equal(screen.Size, VisualComponent.EnsureVisible(new Rectangle(5, 5, screen.Width + 10, screen.Height + 10)).Size);

			using (var form = new Form { StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(screen.Right - 50, screen.Top + 10, 200, 150) })
			{
				form.Show();
				Application.DoEvents();
				// A form hanging over the right edge is moved left until its right side meets the
				// screen edge.
				VisualComponent.EnsureVisible(form);
				Assert.Equal(screen.Right - form.Width, form.Left);
			}
			Point p = VisualComponent.GetOptimalPopupLocation(new Size(50, 40));
			Assert.True(VisualComponent.IsWithinVirtualScreen(new Rectangle(p, new Size(50, 40))));
		}

		[Fact]
		public void MessageBoxesUseTheTitle()
		{
			// Title is static, so the old value is restored in finally.
			string old = Accessory.Title;
			Accessory.Title = "SA Test Title";
			try
			{
				string caption = null;
				DialogResult r = DialogResult.None;
				// The info box has a single button, so Find with no filter clicks it.
				WithModal(() => r = MB.Info("hello"), f => { caption = f.Text; Find<Button>(f).PerformClick(); });
				Assert.Equal("SA Test Title", caption);
				Assert.Equal(DialogResult.OK, r);

				caption = null;
				WithModal(() => r = MB.Question("sure?"), f => { caption = f.Text; Find<Button>(f, b => b.Text == "No").PerformClick(); });
				Assert.Equal("SA Test Title", caption);
				Assert.Equal(DialogResult.No, r);
			}
			finally { Accessory.Title = old; }
		}
	}
}
