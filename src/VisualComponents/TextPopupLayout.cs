using System;
using System.Drawing;

namespace SharpAccessory.VisualComponents
{
	/// <summary>
	/// Calculates the layout of a TextPopup.
	/// </summary>
	public sealed class TextPopupLayout
	{
		/// <summary>The minimum space between all elements of the popup.</summary>
		private const int MINIMUM_MARGIN = 3;

		/// <summary>The layout of the caption.</summary>
		private Rectangle captionLayout;
		/// <summary>The layout of the footer.</summary>
		private Rectangle footerLayout;
		/// <summary>The layout of the image.</summary>
		private Rectangle imageLayout;
		/// <summary>The layout of the text.</summary>
		private Rectangle textLayout;
		/// <summary>The layout of the separator.</summary>
		private Rectangle separator;
		/// <summary>The size of the popup.</summary>
		private Size      size;

		/// <summary>The maximum dimensions of a character in hFont.</summary>
		private Rectangle hFontSize;
		/// <summary>The maximum dimensions of a character in lFont.</summary>
		private Rectangle lFontSize;
		/// <summary>The minimum space between all elements of the popup.</summary>
		private int       margin;

		/// <returns>The layout of the image.</returns>
		public Rectangle ImageLayout => this.imageLayout;

		/// <returns>The layout of the caption.</returns>
		public Rectangle CaptionLayout => this.captionLayout;

		/// <returns>The layout of the text.</returns>
		public Rectangle TextLayout => this.textLayout;

		/// <returns>The layout of the separator.</returns>
		public Rectangle Separator => this.separator;

		/// <returns>The layout of the footer.</returns>
		public Rectangle FooterLayout => this.footerLayout;

		/// <returns>The size of the popup.</returns>
		public Size Size => this.size;

		/// <summary>Creates a new instance.</summary>
		/// <param name="popup">The TextPopup which is to layout.</param>
		public TextPopupLayout(TextPopup popup)
		{
			Accessory.EnsureNotNull("popup", popup);

			if(popup.IsDisposed)
			{
				throw new ObjectDisposedException("popup");
			}

			this.hFontSize = VisualComponent.MeasureStringExact("A", popup.HFont);
			this.lFontSize = VisualComponent.MeasureStringExact("A", popup.LFont);
			// The margin is half the taller "A" height, but at least 3. Heights of 13 and 11 give
			// 6; heights below 6 give 3.
			this.margin    = Max(this.hFontSize.Height / 2, this.lFontSize.Height / 2, MINIMUM_MARGIN);
			this.size      = Size.Empty;
			// The order matters. Each step reads and grows the running size: the image sets the
			// first column, the caption goes right of it, then the text, separator and footer go
			// below.
			this.imageLayout = GetImageLayout(popup, ref this.size);
			this.captionLayout = GetCaptionLayout(popup, ref this.size);
			this.textLayout = GetTextLayout(popup, ref this.size);
			this.separator = GetSeparatorLayout(popup, ref this.size);
			this.footerLayout = GetFooterLayout(popup, ref this.size);

			if(this.separator.IsEmpty == false)
			{
				// The width is only known after every element has widened the popup, so the
				// separator is stretched last to span it minus both margins.
				this.separator.Width = this.size.Width - 2 * this.margin;
			}
		}

		/// <returns>The layout of the image.</returns>
		/// <param name="popup">TextPopup</param>
		/// <param name="popupSize">Current size of the popup.</param>
		private Rectangle GetImageLayout(TextPopup popup, ref Size popupSize)
		{
			if(popup.Image == null)
			{
				return Rectangle.Empty;
			}

			Rectangle imageLayout;
			int       imageSize;
			Size      maxSize;
			// The image box is a square twice the caption "A" height. A height of 11 with margin 5
			// gives a 22x22 box and a 32x32 popup.
			imageSize    = 2*this.hFontSize.Height;
			maxSize      = new Size(imageSize, imageSize);
			imageLayout  = VisualComponent.GetOptimalImageLayout(popup.Image.Size, maxSize);
			imageLayout.X += this.margin;
			imageLayout.Y += this.margin;
			// This assigns rather than adds, because the image is always the first element.
			popupSize.Height = imageSize + 2 * this.margin;
			popupSize.Width  = imageSize + 2 * this.margin;
			return imageLayout;
		}

		/// <returns>The layout of the caption.</returns>
		/// <param name="popup">TextPopup</param>
		/// <param name="popupSize">Current size of the popup.</param>
		private Rectangle GetCaptionLayout(TextPopup popup, ref Size popupSize)
		{
			if(HasCaption(popup) == false)
			{
				return Rectangle.Empty;
			}

			Rectangle captionLayout;
			captionLayout = VisualComponent.MeasureStringExact(popup.Caption.Replace("\r", "").Replace("\n",""), popup.HFont);

			// Without an image, the caption starts one margin from the left edge.
			if(popupSize.Width == 0)
			{
				popupSize.Width = this.margin;
			}

			int y;
			int x;
			// This centres the measured glyph in a row two "A" heights tall, the same height as
			// the image box. Subtracting the glyph's Y offset aligns the ink rather than the text
			// origin.
			y = this.margin + this.hFontSize.Height/2 - this.hFontSize.Y;
			x = popupSize.Width - captionLayout.X;
			// The row height is assigned, so it equals the image row whether or not an image is
			// present.
			popupSize.Height = 2 * this.hFontSize.Height + 2 * this.margin;
			popupSize.Width += captionLayout.Width + this.margin;
			// An oversized rectangle keeps DrawString from wrapping or clipping the single-line
			// caption.
			return new Rectangle(x, y, Int16.MaxValue, Int16.MaxValue);
		}

		/// <returns>The layout of the text.</returns>
		/// <param name="popup">TextPopup</param>
		/// <param name="popupSize">Current size of the popup.</param>
		private Rectangle GetTextLayout(TextPopup popup, ref Size popupSize)
		{
			if(HasText(popup) == false)
			{
				return Rectangle.Empty;
			}

			int        footerWidth;
			if(HasFooter(popup))
			{
				footerWidth = VisualComponent.MeasureStringExact(popup.Footer, popup.LFont).Width;
			} else {
				footerWidth = 0;
			}

			int        maxWidth;
			int        textWidth;
			Rectangle  textLayout;
			// Text never wraps narrower than the preferred width, the caption row or the footer,
			// whichever is widest.
			maxWidth   = Max(popup.PreferredWidth, popupSize.Width, footerWidth);
			textWidth  = VisualComponent.GetOptimalLayoutWidth(popup.Text, popup.LFont, maxWidth);
			textLayout = VisualComponent.MeasureStringExact(popup.Text, popup.LFont, textWidth);

			// Without an image or caption, the text starts one margin from the top.
			if(popupSize.Height == 0)
			{
				popupSize.Height = this.margin;
			}

			int x;
			int y;
			// The measured offsets are subtracted so the visible text sits exactly at the margin
			// and the current height.
			y = popupSize.Height - textLayout.Y;
			x = this.margin - textLayout.X;
			popupSize.Width  = Math.Max(popupSize.Width, textLayout.Width + 2*this.margin);
			popupSize.Height += textLayout.Height + this.margin;
			// The width equals the measured wrap width, so DrawString breaks lines where the
			// measurement did.
			return new Rectangle(x, y, textWidth, Int16.MaxValue);
		}

		/// <returns>The layout of the separator.</returns>
		/// <param name="popup">TextPopup</param>
		/// <param name="popupSize">Current size of the popup.</param>
		private Rectangle GetSeparatorLayout(TextPopup popup, ref Size popupSize)
		{
			if(IsSeparatorRequired(popup) == false)
			{
				return Rectangle.Empty;
			}

			Rectangle separatorLayout;
			// The separator is one pixel high at the current bottom. Its width stays 0 until the
			// constructor sets it.
			separatorLayout        = new Rectangle(this.margin, popupSize.Height, 0, 1);
			popupSize.Height += this.margin + 1;
			return separatorLayout;
		}

		/// <returns>The layout of the footer.</returns>
		/// <param name="popup">TextPopup</param>
		/// <param name="popupSize">Current size of the popup.</param>
		private Rectangle GetFooterLayout(TextPopup popup, ref Size popupSize)
		{
			if(HasFooter(popup) == false)
			{
				return Rectangle.Empty;
			}

			Rectangle  footerLayout;
			footerLayout = VisualComponent.MeasureStringExact(popup.Footer, popup.LFont);

			if(popupSize.Height == 0)
			{
				popupSize.Height = this.margin;
			}

			int x;
			int y;
			y = popupSize.Height - footerLayout.Y;
			x = this.margin - footerLayout.X;
			popupSize.Width  = Math.Max(popupSize.Width, footerLayout.Width + 2*this.margin);
			popupSize.Height += footerLayout.Height + this.margin;
			return new Rectangle(x, y, Int16.MaxValue, Int16.MaxValue);
		}

		/// <returns>Returns true, if the popup has a caption.</returns>
		/// <param name="popup">TextPopup</param>
		private bool HasCaption(TextPopup popup)
		{
			if(popup.Caption != null && popup.Caption != "")
			{
				return true;
			}

			return false;
		}

		/// <returns>Returns true, if the popup has a footer.</returns>
		/// <param name="popup">TextPopup</param>
		private bool HasFooter(TextPopup popup)
		{
			if(popup.Footer != null && popup.Footer != "")
			{
				return true;
			}

			return false;
		}

		/// <returns>Returns true, if the popup has a text.</returns>
		/// <param name="popup">TextPopup</param>
		private bool HasText(TextPopup popup)
		{
			if(popup.Text != null && popup.Text != "")
			{
				return true;
			}

			return false;
		}

		/// <returns>Returns true, if a separator is required.</returns>
		/// <param name="popup">TextPopup</param>
		private bool IsSeparatorRequired(TextPopup popup)
		{
			// A separator only appears between text and footer. A caption or image alone never
			// gets one.
			if(HasText(popup) && HasFooter(popup))
			{
				return true;
			}

			return false;
		}

		/// <returns>Returns the largest of the three integers.</returns>
		private int Max(int i1, int i2, int i3)
		{
			return Math.Max(i1, Math.Max(i2, i3));
		}
	}
}
