/*
 * Draws a splash popup with an optional image stretched inside the border and optional text
 * centred within TextBounds. Each property setter calls Refresh, so the popup repaints at once.
 * The popup creates a default font, ownFont, for its own use.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SharpAccessory.VisualComponents
{
	public sealed class SplashPopup : PopupBase
	{
		private Rectangle textBounds;

		private Color foreColor;

		private Image image;

		private string text;

		private Font font;

		private Font ownFont;

		public string Text
		{
			get { return this.text; }
			set
			{
				this.text = value;
				this.Refresh();
			}
		}
		public Rectangle TextBounds
		{
			get { return this.textBounds; }
			set
			{
				this.textBounds = value;
				this.Refresh();
			}
		}
		public Font Font
		{
			get { return this.font; }
			set
			{
				// Assigning any font other than the popup's own disposes that own font before the
				// new one is stored.
				if(value != this.ownFont)
					this.ownFont.Dispose();
				this.font = value;
				this.Refresh();
			}
		}
		public Color ForeColor
		{
			get { return this.foreColor; }
			set
			{
				this.foreColor = value;
				this.Refresh();
			}
		}
		public Image Image
		{
			get { return this.image; }
			set
			{
				this.image = value;
				this.Refresh();
			}
		}

		public SplashPopup()
		{
			this.font = this.ownFont = new Font("Microsoft Sans Serif", 8.25f);
			this.foreColor = Color.Gray;
			this.image = null;
			this.text = "";
		}
		/// <summary>
		/// The popup disposes its own font after the strip. A font assigned through Font stays the
		/// caller's.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();

			this.ownFont.Dispose();
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			// The image is stretched to fill the area inside the one-pixel frame.
			if(this.image != null)
				e.Graphics.DrawImage(this.image, 1, 1, this.Size.Width - 2, this.Size.Height - 2);

			this.RenderText(e.Graphics);

			base.OnPaint(e);
		}
		private void RenderText(Graphics g)
		{
			// Null or empty text, or a null font, draws nothing.
			if(this.text == null)
				return;
			if(this.text == "")
				return;
			if(this.font == null)
				return;

			Rectangle rectangle;
			Rectangle textSize = VisualComponent.MeasureStringExact(this.text, this.font, this.textBounds.Width);
			Region region = g.Clip;
			Brush br;
			int x, y;
			
			// Centres the measured text and subtracts the measured X and Y offsets. Example:
			// TextBounds (10, 20, 200, 50) and a measured rectangle (2, 3, 100, 14) give y = 20 +
			// 18 - 3 = 35 and x = 10 + 50 - 2 = 58.
			y = textBounds.Y + (this.textBounds.Height - textSize.Height) / 2 - textSize.Y;
			x = this.textBounds.X + (this.textBounds.Width - textSize.Width) / 2 - textSize.X;
			// The very tall layout height lets wrapped lines flow freely, and the clip below trims
			// them to TextBounds.
			rectangle = new Rectangle(x, y, this.textBounds.Width, short.MaxValue);

			g.SetClip(this.textBounds);

			br = new SolidBrush(this.foreColor);
			g.DrawString(this.text, this.font, br, rectangle);
			br.Dispose();

			// Restores the clip saved before drawing, so base.OnPaint and other Paint handlers
			// keep the inner-frame clip.
			g.Clip = region;
		}
	}
}
