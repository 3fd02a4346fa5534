using System;
using System.Drawing;
using System.Windows.Forms;

namespace SharpAccessory.VisualComponents
{
	/// <summary>A Popup window for texts and an optional image.</summary>
	public sealed class TextPopup : PopupBase
	{
		private const  int    DEFAULT_PREFERREDWIDTH = 400;
		private const  double POPUP_OPACITY          = 0.85;

		private        int         preferredWidth;
		private        Font        lFont;
		private        Font        hFont;
		private        Font        ownLFont;
		private        Font        ownHFont;
		private        string      caption;
		private        string      footer;
		private        Image       image;
		private        string      text;
		private        TextPopupLayout layout;
		private        bool layoutSuspended;

		/// <summary>The image of the popup.</summary>
		public Image Image
		{
			get { return this.image; }
			set
			{
				this.image = value;
				PerformLayout();
			}
		}

		/// <summary>The caption of the popup.</summary>
		public string Caption
		{
			get { return this.caption; }
			set
			{
				this.caption = value;
				PerformLayout();
			}
		}

		/// <summary>The text of the popup.</summary>
		public string Text
		{
			get { return this.text; }
			set
			{
				this.text = value;
				PerformLayout();
			}
		}

		/// <summary>The footer of the popup.</summary>
		public string Footer
		{
			get { return this.footer; }
			set
			{
				this.footer = value;
				PerformLayout();
			}
		}

		/// <summary>The font used for draw large texts.</summary>
		public Font HFont
		{
			get { return this.hFont; }
			set { SetHFont(value); }
		}

		/// <summary>The font used for draw small texts.</summary>
		public Font LFont
		{
			get { return this.lFont; }
			set { SetLFont(value); }
		}

		/// <summary>The preferred width of the popup.</summary>
		public int PreferredWidth
		{
			get { return this.preferredWidth; }
			set
			{
				this.preferredWidth = value;
				PerformLayout();
			}
		}

		/// <summary>
		/// Size is owned by the layout. PerformLayout sets base.Size directly, and callers get an
		/// exception.
		/// </summary>
		public override Size MaximumSize
		{
			get { return base.MaximumSize; }
			set { throw new IllegalMemberAccessException("MaximumSize"); }
		}

		public override Size MinimumSize
		{
			get { return base.MinimumSize; }
			set { throw new IllegalMemberAccessException("MinimumSize"); }
		}

		public override Size Size
		{
			get { return base.Size; }
			set { throw new IllegalMemberAccessException("Size"); }
		}

		/// <returns>Layout of the Popup.</returns>
		public TextPopupLayout Layout => this.layout;

		/// <returns>Returns true, if layouting is suspended.</returns>
		public bool IsLayoutSuspended => this.layoutSuspended;

		/// <summary>Creates a new instance.</summary>
		public TextPopup()
		{
			Opacity          = POPUP_OPACITY;
			// Scaled to the display, for example a factor of 1.5 gives 600. The cast truncates any
			// fraction.
			this.preferredWidth = (int)(VisualComponent.OptimalScalingFactor * DEFAULT_PREFERREDWIDTH);
			hFont = ownHFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
			lFont = ownLFont = new Font("Microsoft Sans Serif", 8.25f);
			image = null;
			caption  = "";
			footer   = "";
			text     = "";
			// This must come last, because TextPopupLayout reads the fonts and strings set above.
			layout   = new TextPopupLayout(this);
		}

		/// <summary>
		/// Suspends the layouting function. <see cref="ResumeLayout"/>
		/// </summary>
		public void SuspendLayout()
		{
			this.layoutSuspended = true;
		}

		/// <summary>
		/// Restarts the layouting function. <see cref="SuspendLayout"/>
		/// </summary>
		public void ResumeLayout()
		{
			this.layoutSuspended = false;
			PerformLayout();
		}

		/// <summary>
		/// Forces the popup to redo the current layout and to repaint.
		/// <see cref="SuspendLayout"/> and <see cref="ResumeLayout"/>
		/// </summary>
		public void PerformLayout()
		{
			// This runs before the suspended check, so a disposed popup throws even while layout
			// is suspended.
			EnsureNotDisposed();

			if(this.layoutSuspended)
			{
				return;
			}

			// The layout is rebuilt from the current values on every change. The cached rectangles
			// are only valid until the next call.
			this.layout = new TextPopupLayout(this);
			base.Size = this.layout.Size;
			Refresh();
		}

		/// <summary>
		/// Completly disposes of the popup and all used resources.
		/// </summary>
		public override void Dispose()
		{
			if(IsDisposed)
			{
				return;
			}

			// The popup's own fonts are disposed too. Fonts passed in through HFont or LFont stay
			// the caller's, so they may be shared with other controls.
			base.Dispose();
			this.ownLFont.Dispose();
			this.ownHFont.Dispose();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if(this.image != null)
			{
				e.Graphics.DrawImage(this.image, this.layout.ImageLayout);
			}

			// Null strings are skipped. Empty strings have an empty layout rectangle and draw
			// nothing.
			if(this.caption != null)
			{
				string caption = Caption;
				// The line breaks are stripped the same way as in GetCaptionLayout, so the drawn
				// caption matches its measured width.
				caption = caption.Replace("\r", "");
				caption = caption.Replace("\n", "");
				e.Graphics.DrawString(caption, this.hFont, Brushes.Black, this.layout.CaptionLayout);
			}

			if(this.footer != null)
			{
				e.Graphics.DrawString(this.footer, this.lFont, Brushes.Black, this.layout.FooterLayout);
			}

			if(this.text != null)
			{
				e.Graphics.DrawString(this.text, this.lFont, Brushes.Black, this.layout.TextLayout);
			}

			// Without text plus footer the separator rectangle is empty, so this fill paints
			// nothing.
			e.Graphics.FillRectangle(Brushes.Gray, this.layout.Separator);
			base.OnPaint(e);
		}

		private void SetHFont(Font hFont)
		{
			Accessory.EnsureNotNull("HFont", hFont);
			EnsureNotDisposed();
			// Only the reference is kept. The popup's own font is disposed once another takes its
			// place.
			if(hFont != this.ownHFont) this.ownHFont.Dispose();
			this.hFont = hFont;
			PerformLayout();
		}

		private void SetLFont(Font lFont)
		{
			Accessory.EnsureNotNull("LFont", lFont);
			EnsureNotDisposed();
			if(lFont != this.ownLFont) this.ownLFont.Dispose();
			this.lFont = lFont;
			PerformLayout();
		}

		private void EnsureNotDisposed()
		{
			if(IsDisposed == false)
			{
				return;
			}

			throw new ObjectDisposedException("TextPopup");
		}
	}
}
