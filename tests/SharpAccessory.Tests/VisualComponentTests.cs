using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SharpAccessory.VisualComponents;
using Xunit;

namespace SharpAccessory.Tests
{
	public class VisualComponentTests
	{
		// Runs act while a timer finds the modal form it opens and hands it to drive; a form still
		// open two seconds later is closed, so no test hangs.
		internal static void WithModal(Action act, Action<Form> drive)
		{
			var before = Application.OpenForms.Cast<Form>().ToList();
			var timer = new Timer { Interval = 100 };
			Form found = null;
			Exception error = null;
			int ticks = 0;
			timer.Tick += (s, e) =>
			{
				if (found == null)
				{
					found = Application.OpenForms.Cast<Form>().FirstOrDefault(x => !before.Contains(x) && x.Visible);
					if (found != null)
						try { drive(found); } catch (Exception ex) { error = ex; }
				}
				else if (++ticks == 20 && found.Visible)
					found.Close();
			};
			timer.Start();
			try { act(); } finally { timer.Stop(); timer.Dispose(); }
			if (error != null) throw error;
		}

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

		private static Bitmap Pixel(PixelFormat format, Color color)
		{
			var bmp = new Bitmap(2, 2, format);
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
			using (Bitmap argb = Pixel(PixelFormat.Format32bppArgb, Color.FromArgb(unchecked((int)0xFF806040))))
			{
				using (Bitmap d = VisualComponent.DisableImage(argb))
					Assert.Equal(0x7F606060, d.GetPixel(1, 1).ToArgb());
				using (Bitmap d = VisualComponent.DisableImage(argb, 1f))
					Assert.Equal(unchecked((int)0xFF606060), d.GetPixel(0, 0).ToArgb());
				Assert.Throws<ArgumentOutOfRangeException>(() => VisualComponent.DisableImage(argb, 1.5f));

				using (var target = new Bitmap(4, 4))
				using (Graphics g = Graphics.FromImage(target))
				{
					g.Clear(Color.White);
					VisualComponent.DrawImageDisabled((Image)argb, g, new Rectangle(0, 0, 4, 4));
					Color c = target.GetPixel(2, 2);
					Assert.True(c.R == c.G && c.G == c.B && c.R > 0x60 && c.R < 0xFF, c.ToString());
				}
			}
			foreach (PixelFormat format in new[] { PixelFormat.Format24bppRgb, PixelFormat.Format8bppIndexed })
				using (Bitmap src = Pixel(format, Color.FromArgb(0x80, 0x60, 0x40)))
				using (Bitmap d = VisualComponent.DisableImage(src))
					Assert.Equal(0x7F606060, d.GetPixel(1, 0).ToArgb());
		}

		[Fact]
		public void CloneCreateBitmapAndJpegHelpers()
		{
			using (Bitmap src = Pixel(PixelFormat.Format32bppArgb, Color.Red))
			{
				src.SetResolution(120, 120);
				using (Bitmap clone = VisualComponent.CloneBitmap(src, PixelFormat.Format24bppRgb))
				{
					Assert.Equal(PixelFormat.Format24bppRgb, clone.PixelFormat);
					Assert.Equal(120, clone.HorizontalResolution);
					Assert.Equal(Color.Red.ToArgb(), clone.GetPixel(1, 1).ToArgb());
				}

				byte[] jpeg = VisualComponent.ImageToJpeg(src, 90);
				Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpeg.Take(2).ToArray());
				using (var ms = new MemoryStream(jpeg))
				using (var back = new Bitmap(ms))
					Assert.Equal(ImageFormat.Jpeg.Guid, back.RawFormat.Guid);
			}

			Assert.Equal(ImageFormat.Png.Guid, VisualComponent.GetEncoder(ImageFormat.Png).FormatID);
			var unknown = new ImageFormat(Guid.NewGuid());
			var e = Assert.Throws<Exception>(() => VisualComponent.GetEncoder(unknown));
			Assert.Equal("No encoder was found for the image format \"" + unknown + "\".", e.Message);

			using (var form = new Form())
			{
				var panel = new Panel { BackColor = Color.Lime, Size = new Size(30, 20) };
				var box = new HSeparator();
				form.Controls.Add(panel);
				box.Parent = form;
				form.Show();
				Application.DoEvents();
				using (Bitmap shot = VisualComponent.CreateBitmap(panel))
				{
					Assert.Equal(new Size(30, 20), shot.Size);
					Assert.Equal(Color.Lime.ToArgb(), shot.GetPixel(15, 10).ToArgb());
				}
				using (Bitmap shot = VisualComponent.CreateBitmap(box))
					Assert.Equal(box.Size, shot.Size);
				panel.Size = Size.Empty;
				Assert.Null(VisualComponent.CreateBitmap(panel));
			}
		}

		[Fact]
		public void BrowseSaveImageSavesWithTheChosenFormatsExtension()
		{
			string dir = Path.Combine(Path.GetTempPath(), "sa-browse-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				using (var image = new Bitmap(3, 3))
				{
					string path = null;
					string title = null;
					WithModal(() => path = VisualComponent.BrowseSaveImage(image, Path.Combine(dir, "picture")), f =>
					{
						title = f.Text;
						ComboBox types = Find<ComboBox>(f, c => c.Items.Count == 4);
						types.SelectedIndex = 1; // PNG
						Find<Button>(f, b => b.Text.Contains("Save")).PerformClick();
					});
					Assert.Equal("Save image", title);
					Assert.Equal(Path.Combine(dir, "picture.png"), path);
					using (var saved = new Bitmap(path))
						Assert.Equal(ImageFormat.Png.Guid, saved.RawFormat.Guid);

					WithModal(() => path = VisualComponent.BrowseSaveImage(image, "x"), f =>
						Find<Button>(f, b => b.Text.Contains("Cancel")).PerformClick());
					Assert.Equal("", path);
				}
			}
			finally { Directory.Delete(dir, true); }
		}

		[Fact]
		public void ScalingAndImageLayout()
		{
			float factor = VisualComponent.OptimalScalingFactor;
			Assert.True(factor > 0);
			Assert.True(VisualComponent.ControlResolution.X > 0 && VisualComponent.ControlResolution.Y > 0);
			Assert.Equal(new Size((int)(16 * factor + 0.5f), (int)(32 * factor + 0.5f)), VisualComponent.GetImageScalingSize(new Size(16, 32)));

			Assert.Equal(new Rectangle(0, 25, 100, 50), VisualComponent.GetOptimalImageLayout(new Size(200, 100), new Size(100, 100)));
			Assert.Equal(new Rectangle(25, 0, 50, 100), VisualComponent.GetOptimalImageLayout(new Size(10, 20), new Size(100, 100)));
			Assert.Throws<ArgumentOutOfRangeException>(() => VisualComponent.GetOptimalImageLayout(new Size(0, 10), new Size(10, 10)));
		}

		[Fact]
		public void TextMeasuring()
		{
			using (var font = new Font(FontFamily.GenericSansSerif, 12))
			{
				SizeF loose = VisualComponent.MeasureString("Hello", font);
				Rectangle exact = VisualComponent.MeasureStringExact("Hello", font);
				Assert.True(exact.Width > 0 && exact.Height > 0);
				Assert.True(exact.X >= 0 && exact.Y >= 0 && exact.Right <= Math.Ceiling(loose.Width) && exact.Bottom <= Math.Ceiling(loose.Height), exact + " / " + loose);
				Assert.Equal(Rectangle.Empty, VisualComponent.MeasureStringExact("", font));

				// Wrapping at a narrow width makes the text taller.
				Assert.True(VisualComponent.MeasureString("one two three four", font, 30).Height > loose.Height);

				int w = VisualComponent.GetOptimalLayoutWidth("some words that need to wrap into a box", font);
				Assert.True(VisualComponent.MeasureString("some words that need to wrap into a box", font, w).Height <= 0.75 * w);
				Assert.Throws<ArgumentNullException>(() => VisualComponent.GetOptimalLayoutWidth(null, font));
			}
		}

		[Fact]
		public void ScreenPlacement()
		{
			Rectangle screen = SystemInformation.VirtualScreen;
			Rectangle moved = VisualComponent.EnsureVisible(new Rectangle(screen.Left - 50, screen.Bottom - 100, 400, 300));
			Assert.Equal(new Rectangle(screen.Left, screen.Bottom - 300, 400, 300), moved);
			Assert.True(VisualComponent.IsWithinVirtualScreen(moved));
			Assert.False(VisualComponent.IsWithinVirtualScreen(new Rectangle(screen.Right - 10, 0, 20, 20)));
			Assert.Equal(screen.Size, VisualComponent.EnsureVisible(new Rectangle(5, 5, screen.Width + 10, screen.Height + 10)).Size);

			using (var form = new Form { StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(screen.Right - 50, screen.Top + 10, 200, 150) })
			{
				form.Show();
				Application.DoEvents();
				VisualComponent.EnsureVisible(form);
				Assert.Equal(screen.Right - form.Width, form.Left);
			}

			Point p = VisualComponent.GetOptimalPopupLocation(new Size(50, 40));
			Assert.True(VisualComponent.IsWithinVirtualScreen(new Rectangle(p, new Size(50, 40))));
		}

		[Fact]
		public void LightScalesChannelsAndSpillsOverflow()
		{
			Assert.Equal(0x80FFAC61u, VisualComponent.Light(0x80C86432u, 1.5f));
			Assert.Equal(Color.FromArgb(0x40, 50, 25, 12).ToArgb(), VisualComponent.Light(Color.FromArgb(0x40, 100, 50, 25), 0.5f).ToArgb());
			Assert.Equal(0xFF000000u, VisualComponent.Light(0xFF808080u, -1f));
		}

		[Fact]
		public void MessageBoxesUseTheTitle()
		{
			string old = Accessory.Title;
			Accessory.Title = "SA Test Title";
			try
			{
				string caption = null;
				DialogResult r = DialogResult.None;
				WithModal(() => r = MB.Info("hello"), f => { caption = f.Text; Find<Button>(f).PerformClick(); });
				Assert.Equal("SA Test Title", caption);
				Assert.Equal(DialogResult.OK, r);

				WithModal(() => r = MB.Question("sure?"), f => { caption = f.Text; Find<Button>(f, b => b.Text == "No").PerformClick(); });
				Assert.Equal(DialogResult.No, r);
				Assert.Equal("SA Test Title", caption);

				WithModal(() => r = MB.Show((object)null), f => { caption = f.Text; f.Close(); });
				Assert.Equal("SA Test Title", caption);
			}
			finally { Accessory.Title = old; }
		}
	}
}
