/*
 * Paints a banner into an off-screen buffer. The background is either a gradient from White to
 * BackColor or a stretched background image, and an optional image is drawn on top up to twice,
 * inset at the left and oversized at the right. Every property setter stores its value and
 * rebuilds the whole buffer through the inner DoubleBufferedControl, whose PaintBuffer event calls
 * back into OnPaintBuffer.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SharpAccessory.VisualComponents
{
	public sealed class Banner : BoxedControl<DoubleBufferedControl>
	{
		/// <summary>
		/// Kept in a field and used only as the gradient's end colour. The inner control's
		/// BackColor is left unchanged, so the inherited BackColorChanged event does not fire from
		/// this setter.
		/// </summary>
		public override Color BackColor
		{
			set
			{
				this.backColor = value;

				InnerControl.RefreshBuffer();
			}
			get
			{
				return this.backColor;
			}
		}

		public Image BackgroundImage
		{
			set
			{
				this.backgroundImage = value;

				InnerControl.RefreshBuffer();
			}

			get
			{
				return this.backgroundImage;
			}
		}

		public LinearGradientMode GradientMode
		{
			set
			{
				this.gradientMode = value;

				InnerControl.RefreshBuffer();
			}

			get
			{
				return this.gradientMode;
			}
		}

		public Image Image
		{
			set
			{
				this.image = value;

				InnerControl.RefreshBuffer();
			}

			get
			{
				return this.image;
			}
		}

		public BannerImageMode ImageMode
		{
			set
			{
				this.imageMode = value;

				InnerControl.RefreshBuffer();
			}

			get
			{
				return this.imageMode;
			}
		}

		public Banner() : base(new DoubleBufferedControl())
		{
			InnerControl.SetStyle(ControlStyles.Selectable, false);

			this.gradientMode = LinearGradientMode.ForwardDiagonal;
			this.imageMode = BannerImageMode.Both;

			this.backColor = Color.Blue;

			InnerControl.PaintBuffer += new PaintEventHandler(OnPaintBuffer);
		}

		private void OnPaintBuffer(object sender, PaintEventArgs e)
		{
			// A background image replaces the gradient and is stretched to the full banner size,
			// whatever its aspect.
			if (this.backgroundImage != null)
			{
				e.Graphics.DrawImage(this.backgroundImage, 0, 0, Width, Height);
			}
			else
			{
				DrawBackground(e);
			}

			if (this.image != null)
			{
				DrawImage(e, this.image);
			}
		}

		private void DrawBackground(PaintEventArgs e)
		{
			LinearGradientBrush b;

			b = new LinearGradientBrush(e.ClipRectangle, Color.White, this.backColor, gradientMode);

			e.Graphics.FillRectangle(b, e.ClipRectangle);

			b.Dispose();
		}

		private void DrawImage(PaintEventArgs e, Image image)
		{
			Rectangle r;

			if (image == null)
			{
				return;
			}

			if (this.imageMode == BannerImageMode.Left || this.imageMode == BannerImageMode.Both)
			{
				r = GetLeftImageLayout();

				e.Graphics.DrawImage(image, r);
			}

			if (this.imageMode == BannerImageMode.Right || this.imageMode == BannerImageMode.Both)
			{
				r = GetRightImageLayout();

				// Any exception from drawing the disabled copy is discarded, so the buffer still
				// holds the background and any left copy.
				try
				{
					VisualComponent.DrawImageDisabled(image, e.Graphics, r);
				}
				catch (Exception)
				{
				}
			}
		}

		private Rectangle GetLeftImageLayout()
		{
			int w;
			int h;
			int d;

			// Example with a client height of 40: d is 4, giving a 32 by 32 square at (4, 4). The
			// image is forced square whatever its own proportions.
			d = (int)(0.1 * InnerControl.ClientSize.Height);

			h = InnerControl.ClientSize.Height - 2 * d;
			w = InnerControl.ClientSize.Height - 2 * d;

			return new Rectangle(d, d, w, h);
		}

		private Rectangle GetRightImageLayout()
		{
			int w;
			int h;
			int d;

			// Example with a 300 by 40 client area: d is 10, giving a 60 by 60 square at (230,
			// -10). It overflows the top and bottom by 10 pixels and is clipped there.
			d = (int)(0.25 * InnerControl.ClientSize.Height);

			h = InnerControl.ClientSize.Height + 2 * d;
			w = InnerControl.ClientSize.Height + 2 * d;

			return new Rectangle(InnerControl.ClientSize.Width - w - d, -d, w, h);
		}

		private LinearGradientMode gradientMode;
		private BannerImageMode imageMode;
		private Image backgroundImage;
		private Color backColor;
		private Image image;
	}
}
