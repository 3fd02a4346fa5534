/*
 * Puts the library's controls on real forms and checks them by screenshot pixels and by the state
 * of the underlying WinForms objects. ShowForm shows a filled form and pumps its messages first,
 * so handles exist before any capture. PixelOf captures a control through
 * VisualComponent.CreateBitmap and returns one ARGB value. The tests cover the banner's gradient
 * and image modes, separator lines, category button order and click forwarding, scaling switches,
 * name search in strips, renderer colours, and when the double buffer is repainted.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SharpAccessory.VisualComponents;
using Xunit;
using static SharpAccessory.Tests.VisualComponentTests;

namespace SharpAccessory.Tests
{
	public class ControlsTests
	{
		/// <summary>
		/// Calls Show and then DoEvents so the form and its children are created and painted before
		/// a screenshot is taken. The caller owns the returned form and disposes it.
		/// </summary>
		private static Form ShowForm(Action<Form> fill)
		{
			var form = new Form { ClientSize = new Size(300, 200) };
			fill(form);
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// Returns an int so the tests compare ToArgb values; comparing Color objects directly
		/// would also compare names, and Color.Blue would not equal a colour read from a bitmap.
		/// </summary>
		private static int PixelOf(BoxedControlBase box, int x, int y)
		{
			using (Bitmap shot = VisualComponent.CreateBitmap(box))
				return shot.GetPixel(x, y).ToArgb();
		}

		[Fact]
		public void BannerDrawsGradientBackgroundAndImages()
		{
			var banner = new Banner { Size = new Size(200, 50), BackColor = Color.Red };
			using (ShowForm(f => banner.Parent = f))
			{
				using (Bitmap shot = VisualComponent.CreateBitmap(banner))
				{
					// The gradient runs from near white at the top-left corner to the red
					// BackColor at the bottom-right.
					Color tl = shot.GetPixel(0, 0), br = shot.GetPixel(199, 49);
					Assert.True(tl.R > 240 && tl.G > 240 && tl.B > 240, tl.ToString());
					Assert.True(br.R > 240 && br.G < 15 && br.B < 15, br.ToString());
				}

				banner.BackgroundImage = Filled(Color.White);
				banner.Image = Filled(Color.Blue);
				Assert.Equal(Color.Blue.ToArgb(), PixelOf(banner, 25, 25));
				Color right = Color.FromArgb(PixelOf(banner, 150, 25));
				Assert.True(right.R == right.G && right.G == right.B && right.R < 200, right.ToString());

				// With Right the left edge shows the white background image, and with Left the
				// point at x=150 does.
				banner.ImageMode = BannerImageMode.Right;
				Assert.Equal(Color.White.ToArgb(), PixelOf(banner, 25, 25));
				banner.ImageMode = BannerImageMode.Left;
				Assert.Equal(Color.White.ToArgb(), PixelOf(banner, 150, 25));
			}
		}

		[Fact]
		public void SeparatorsInAControlCollectionDrawAnEtchedLine()
		{
			var h = new HSeparator { Size = new Size(100, 10) };
			var v = new VSeparator { Size = new Size(10, 100), Location = new Point(150, 0) };
			// The controls are added through a wrapper around the form. A second wrapper, made
			// next, sees both, so the wrapper reads the form's own controls.
			using (Form form = ShowForm(f => { var c = new ControlCollection(f); c.Add(h); c.Add(v); }))
			{
				var controls = new ControlCollection(form);
				Assert.True(controls.Contains(h) && controls.Contains(v) && controls.Count == 2);
				// Each separator, 10 pixels thick, draws grey at offset 4 and white at offset 5.
				Assert.Equal(Color.Gray.ToArgb(), PixelOf(h, 50, 4));
				Assert.Equal(Color.White.ToArgb(), PixelOf(h, 50, 5));
				Assert.Equal(Color.Gray.ToArgb(), PixelOf(v, 4, 50));
				Assert.Equal(Color.White.ToArgb(), PixelOf(v, 5, 50));
				controls.Remove(v);
				// Removing through the wrapper also clears the control's Parent.
				Assert.Null(v.Parent);
				Assert.False(controls.Contains(v));
			}
		}

		[Fact]
		public void CategoryBarKeepsButtonOrderAndRaisesClick()
		{
			var bar = new CategoryBar { Dock = DockStyle.Top };
			using (Form form = ShowForm(f => bar.Parent = f))
			{
				CategoryButton[] b = Enumerable.Range(0, 4).Select(i => new CategoryButton { Text = "B" + i, Image = Filled(Color.Green, 32) }).ToArray();
				bar.Buttons.Add(b[0]);
				bar.Buttons.AddRange(new[] { b[1], b[2] });
				// Order trace: b0 → b0,b1,b2 after AddRange → Insert at 1 gives b0,b3,b1,b2, as
				// the inner ToolStrip shows.
				bar.Buttons.Insert(1, b[3]);
				ToolStrip strip = Find<ToolStrip>(form);
				Func<string> stripOrder = () => string.Join(",", strip.Items.Cast<ToolStripItem>().Select(i => i.Text));
				Assert.Equal("B0,B3,B1,B2", stripOrder());
				Assert.Equal(stripOrder(), string.Join(",", bar.Buttons.Select(x => x.Text)));
				// The strip is centred in the bar, using integer division of the spare width.
				Assert.Equal((bar.Width - strip.Width) / 2, strip.Left);

				object sender = null;
				b[1].Click += (s, e) => sender = s;
				// Items[2] is b1 in the order above. The handler receives the CategoryButton, not
				// the ToolStripItem, as sender.
				strip.Items[2].PerformClick();
				Assert.Same(b[1], sender);

				bar.Buttons.Remove(b[3]);
				// Removing b3 leaves b0,b1,b2, so RemoveAt(0) drops b0.
				bar.Buttons.RemoveAt(0);
				Assert.Equal("B1,B2", stripOrder());
				Assert.Equal(new[] { b[1], b[2] }, bar.Buttons.ToArray());
				// The button list refuses to be sorted, so the bar cannot reorder apart from the
				// strip.
				Assert.Throws<InvalidOperationException>(() => bar.Buttons.Sort((x, y) => 0));
				Assert.Throws<ArgumentNullException>(() => bar.Buttons.Add(null));
				bar.Buttons.Clear();
				Assert.Equal(0, strip.Items.Count + bar.Buttons.Count);
			}
		}

		[Fact]
		public void ExControlsSwitchScalingAndExposeStyles()
		{
			var parent = new ControlEx { Size = new Size(100, 50) };
			var child = new LabelEx { Size = new Size(20, 10), Parent = parent };

			// With IgnoreScaleControl the parent keeps 100 by 50, but its child still doubles from
			// 20 by 10 to 40 by 20.
			parent.IgnoreScaleControl = true;
			parent.Scale(new SizeF(2, 2));
			Assert.Equal(new Size(100, 50), parent.Size);
			Assert.Equal(new Size(40, 20), child.Size);

			parent.IgnoreScaleControl = false;
			// Now the parent doubles to 200 by 100, while the child, no longer scaled with it,
			// stays 40 by 20.
			parent.SetScaleChildren(false);
			parent.Scale(new SizeF(2, 2));
			Assert.Equal(new Size(200, 100), parent.Size);
			Assert.Equal(new Size(40, 20), child.Size);

			parent.SetStyle(ControlStyles.Selectable, false);
			Assert.False(parent.GetStyle(ControlStyles.Selectable));
		}

		[Fact]
		public void StripsFindItemsByNameInDropDowns()
		{
			// A fresh item tree is built for each strip, because a WinForms ToolStripItem has one
			// owner and adding it to another strip would take it from the first.
			Func<ToolStripItem[]> tree = () =>
			{
				var menu = new ToolStripMenuItem("m") { Name = "x" };
				menu.DropDownItems.Add(new ToolStripMenuItem("a") { Name = "x" });
				menu.DropDownItems.Add(new ToolStripMenuItem("b") { Name = "y" });
				return new ToolStripItem[] { new ToolStripButton("c") { Name = "x" }, menu };
			};
			var toolStrip = new ToolStripEx();
			var menuStrip = new MenuStripEx();
			var statusStrip = new StatusStripEx();
			var context = new ContextMenuStripEx();
			foreach (ToolStrip s in new ToolStrip[] { toolStrip, menuStrip, statusStrip, context })
				s.Items.AddRange(tree());
			// The search returns top-level matches before those in drop-downs: c and m at the top,
			// then a inside m.
			Assert.Equal(new[] { "c", "m", "a" }, toolStrip.FindItems("x").Select(i => i.Text));
			Assert.Equal(new[] { "b" }, menuStrip.FindItems("y").Select(i => i.Text));
			Assert.Equal(3, statusStrip.FindItems("x").Length);
			Assert.Single(context.FindItems("y"));
			Assert.Empty(ToolStripEx.FindItems(toolStrip, "z"));
			Assert.Throws<ArgumentNullException>(() => ToolStripEx.FindItems(null, "x"));
		}

		[Fact]
		public void RenderersGreyDisabledImagesAndUseTheColourTable()
		{
			// Runs each renderer with the item enabled and disabled. The pixel at (10,10) lies in
			// the 16 by 16 image drawn at (2,2), red when enabled and grey 170 when disabled.
			foreach (ToolStripRenderer renderer in new ToolStripRenderer[] { new ToolStripProfessionalRendererEx(), new ToolStripSystemRendererEx() })
				foreach (bool enabled in new[] { true, false })
					using (Bitmap target = Filled(Color.White, 20))
					{
						using (Graphics g = Graphics.FromImage(target))
							renderer.DrawItemImage(new ToolStripItemImageRenderEventArgs(g, new ToolStripButton { Enabled = enabled }, Filled(Color.Red, 16), new Rectangle(2, 2, 16, 16)));
						Assert.Equal(enabled ? Color.Red.ToArgb() : Color.FromArgb(170, 170, 170).ToArgb(), target.GetPixel(10, 10).ToArgb());
					}

			// ToolStripEx paints through ToolStripColorTable: a gradient from white, a border of grey 170.
			var strip = new ToolStripEx { Dock = DockStyle.Top };
			using (ShowForm(f => f.Controls.Add(strip)))
			using (Bitmap shot = VisualComponent.CreateBitmap(strip))
			{
				Assert.Equal(Color.White.ToArgb(), shot.GetPixel(250, 0).ToArgb());
				Assert.Equal(Color.FromArgb(170, 170, 170).ToArgb(), shot.GetPixel(250, strip.Height - 1).ToArgb());
			}
		}

		[Fact]
		public void DoubleBufferedControlPaintsBufferOnRefreshOnly()
		{
			var control = new DoubleBufferedControl { Size = new Size(40, 30) };
			int calls = 0;
			Rectangle clip = Rectangle.Empty;
			control.PaintBuffer += (s, e) => { calls++; clip = e.ClipRectangle; e.Graphics.FillRectangle(Brushes.Blue, 0, 0, 10, 10); };
			using (ShowForm(f => f.Controls.Add(control)))
			{
				// RefreshBuffer raises PaintBuffer with the whole 40 by 30 client area as its
				// clip.
				control.RefreshBuffer();
				Assert.Equal(new Rectangle(0, 0, 40, 30), clip);
				int before = calls;
				using (Bitmap shot = VisualComponent.CreateBitmap(control))
				{
					Assert.Equal(Color.Blue.ToArgb(), shot.GetPixel(5, 5).ToArgb());
					Assert.Equal(control.BackColor.ToArgb(), shot.GetPixel(20, 20).ToArgb());
				}
				// The screenshot did not raise PaintBuffer again, so the buffer is repainted only
				// on refresh or resize.
				Assert.Equal(before, calls);
				// A resize repaints the buffer at the new full size, 50 by 30.
				control.Size = new Size(50, 30);
				Assert.Equal(new Rectangle(0, 0, 50, 30), clip);
			}
		}
	}
}
