using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SharpAccessory.VisualComponents;
using Xunit;

namespace SharpAccessory.Tests
{
	public class ControlsTests
	{
		private static Form ShowForm(Action<Form> fill)
		{
			var form = new Form { ClientSize = new Size(300, 200) };
			fill(form);
			form.Show();
			Application.DoEvents();
			return form;
		}

		private static Bitmap Filled(Color color, int size = 8)
		{
			var bmp = new Bitmap(size, size);
			using (Graphics g = Graphics.FromImage(bmp)) g.Clear(color);
			return bmp;
		}

		[Fact]
		public void BannerDrawsGradientBackgroundAndImages()
		{
			var banner = new Banner { Size = new Size(200, 50), BackColor = Color.Red };
			using (ShowForm(f => banner.Parent = f))
			{
				using (Bitmap shot = VisualComponent.CreateBitmap(banner))
				{
					Color tl = shot.GetPixel(0, 0), br = shot.GetPixel(199, 49);
					Assert.True(tl.R > 240 && tl.G > 240 && tl.B > 240, tl.ToString());
					Assert.True(br.R > 240 && br.G < 15 && br.B < 15, br.ToString());
				}

				banner.BackgroundImage = Filled(Color.White);
				banner.Image = Filled(Color.Blue);
				using (Bitmap shot = VisualComponent.CreateBitmap(banner))
				{
					Assert.Equal(Color.Blue.ToArgb(), shot.GetPixel(25, 25).ToArgb());
					Color right = shot.GetPixel(150, 25);
					Assert.True(right.R == right.G && right.G == right.B && right.R < 200, right.ToString());
				}

				banner.ImageMode = BannerImageMode.Right;
				using (Bitmap shot = VisualComponent.CreateBitmap(banner))
					Assert.Equal(Color.White.ToArgb(), shot.GetPixel(25, 25).ToArgb());

				banner.ImageMode = BannerImageMode.Left;
				using (Bitmap shot = VisualComponent.CreateBitmap(banner))
					Assert.Equal(Color.White.ToArgb(), shot.GetPixel(150, 25).ToArgb());
			}
		}

		[Fact]
		public void SeparatorsDrawAnEtchedLine()
		{
			var h = new HSeparator { Size = new Size(100, 10) };
			var v = new VSeparator { Size = new Size(10, 100), Location = new Point(150, 0) };
			using (ShowForm(f => { h.Parent = f; v.Parent = f; }))
			using (Bitmap hs = VisualComponent.CreateBitmap(h))
			using (Bitmap vs = VisualComponent.CreateBitmap(v))
			{
				Assert.Equal(Color.Gray.ToArgb(), hs.GetPixel(50, 4).ToArgb());
				Assert.Equal(Color.White.ToArgb(), hs.GetPixel(50, 5).ToArgb());
				Assert.Equal(Color.Gray.ToArgb(), vs.GetPixel(4, 50).ToArgb());
				Assert.Equal(Color.White.ToArgb(), vs.GetPixel(5, 50).ToArgb());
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
				bar.Buttons.Insert(1, b[3]);
				ToolStrip strip = VisualComponentTests.Find<ToolStrip>(form);
				Func<string> stripOrder = () => string.Join(",", strip.Items.Cast<ToolStripItem>().Select(i => i.Text));
				Func<string> listOrder = () => string.Join(",", bar.Buttons.Select(x => x.Text));
				Assert.Equal("B0,B3,B1,B2", stripOrder());
				Assert.Equal(stripOrder(), listOrder());
				Assert.Equal((bar.Width - strip.Width) / 2, strip.Left);

				object sender = null;
				b[1].Click += (s, e) => sender = s;
				strip.Items[2].PerformClick();
				Assert.Same(b[1], sender);

				bar.Buttons.Remove(b[3]);
				bar.Buttons.RemoveAt(0);
				Assert.Equal("B1,B2", stripOrder());
				Assert.Equal(stripOrder(), listOrder());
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
			var child = new LabelEx { Size = new Size(20, 10) };
			parent.Controls.Add(child);

			parent.IgnoreScaleControl = true;
			parent.Scale(new SizeF(2, 2));
			Assert.Equal(new Size(100, 50), parent.Size);
			Assert.Equal(new Size(40, 20), child.Size);

			parent.IgnoreScaleControl = false;
			parent.SetScaleChildren(false);
			parent.Scale(new SizeF(2, 2));
			Assert.Equal(new Size(200, 100), parent.Size);
			Assert.Equal(new Size(40, 20), child.Size);

			parent.SetStyle(ControlStyles.Selectable, false);
			Assert.False(parent.GetStyle(ControlStyles.Selectable));
			child.SetStyle(ControlStyles.UserMouse, true);
			Assert.True(child.GetStyle(ControlStyles.UserMouse));
		}

		[Fact]
		public void StripsFindItemsByNameInDropDowns()
		{
			Func<ToolStripItem[]> tree = () =>
			{
				var menu = new ToolStripMenuItem("m") { Name = "x" };
				menu.DropDownItems.Add(new ToolStripMenuItem("a") { Name = "x" });
				menu.DropDownItems.Add(new ToolStripMenuItem("b") { Name = "y" });
				return new ToolStripItem[] { new ToolStripButton("c") { Name = "x" }, menu };
			};
			var toolStrip = new ToolStripEx();
			toolStrip.Items.AddRange(tree());
			Assert.Equal(new[] { "c", "m", "a" }, toolStrip.FindItems("x").Select(i => i.Text));

			var menuStrip = new MenuStripEx();
			var statusStrip = new StatusStripEx();
			var context = new ContextMenuStripEx();
			foreach (ToolStrip s in new ToolStrip[] { menuStrip, statusStrip, context })
				s.Items.AddRange(tree());
			Assert.Equal(new[] { "b" }, menuStrip.FindItems("y").Select(i => i.Text));
			Assert.Equal(3, statusStrip.FindItems("x").Length);
			Assert.Equal(3, context.FindItems("x").Length);
			Assert.Empty(ToolStripEx.FindItems(new ToolStrip(), "x"));
			Assert.Throws<ArgumentNullException>(() => ToolStripEx.FindItems(null, "x"));
		}

		[Fact]
		public void RenderersGreyDisabledImagesAndUseTheColourTable()
		{
			foreach (ToolStripRenderer renderer in new ToolStripRenderer[] { new ToolStripProfessionalRendererEx(), new ToolStripSystemRendererEx() })
				foreach (bool enabled in new[] { true, false })
					using (var target = Filled(Color.White, 20))
					{
						using (Graphics g = Graphics.FromImage(target))
							renderer.DrawItemImage(new ToolStripItemImageRenderEventArgs(g, new ToolStripButton { Enabled = enabled }, Filled(Color.Red, 16), new Rectangle(2, 2, 16, 16)));
						Assert.Equal(enabled ? Color.Red.ToArgb() : Color.FromArgb(170, 170, 170).ToArgb(), target.GetPixel(10, 10).ToArgb());
					}

			// ToolStripEx paints with ToolStripProfessionalRendererEx and its ToolStripColorTable:
			// a gradient from white and a border of grey 170.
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
				control.RefreshBuffer();
				Assert.Equal(new Rectangle(0, 0, 40, 30), clip);
				int before = calls;
				control.Invalidate();
				control.Update();
				using (Bitmap shot = VisualComponent.CreateBitmap(control))
				{
					Assert.Equal(Color.Blue.ToArgb(), shot.GetPixel(5, 5).ToArgb());
					Assert.Equal(control.BackColor.ToArgb(), shot.GetPixel(20, 20).ToArgb());
				}
				Assert.Equal(before, calls);
				control.Size = new Size(50, 30);
				Assert.Equal(new Rectangle(0, 0, 50, 30), clip);
			}
		}

		[Fact]
		public void ControlCollectionHoldsBoxedControls()
		{
			using (var form = new Form())
			{
				var bar = new CategoryBar();
				var controls = new ControlCollection(form);
				var inner = new ControlCollection(bar);
				var separator = new HSeparator();
				controls.Add(bar);
				inner.Add(separator);
				Assert.True(controls.Contains(bar));
				Assert.Same(form, bar.Parent);
				Assert.True(inner.Contains(separator));
				Assert.Equal(2, inner.Count); // the strip and the separator
				inner.Remove(separator);
				Assert.False(inner.Contains(separator));
				Assert.Null(separator.Parent);
			}
		}
	}
}
