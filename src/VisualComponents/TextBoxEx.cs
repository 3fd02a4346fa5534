/*
 * Shows a grey hint string inside a TextBox while its text is empty. The hint is drawn in OnPaint,
 * which WinForms runs only while the UserPaint style is on. For that reason UpdateStyle turns the
 * style on exactly when Text is empty, once the handle exists and after each text change.
 * GetMargin finds where the box places its own text by rendering a matching plain TextBox and
 * scanning it for the first dark pixel. It runs again whenever the font, border, size, margin or
 * multiline setting changes.
 */
using System.Drawing;
using System;
using System.Windows.Forms;
using SharpAccessory.Imaging;

namespace SharpAccessory.VisualComponents
{
	public class TextBoxEx : TextBox
	{
		private bool ignoreScaleControl;
		private bool scaleChildren;
		private string hint;
		private Point margin;

		public string Hint
		{
			get
			{
				return hint;
			}
			set
			{
				SetHint(value);
			}
		}
		public bool IgnoreScaleControl
		{
			get
			{
				return ignoreScaleControl;
			}
			set
			{
				ignoreScaleControl = value;
			}
		}
		protected override bool ScaleChildren
		{
			get
			{
				return scaleChildren;
			}
		}

		public TextBoxEx()
		{
			ignoreScaleControl = false;
			scaleChildren = true;
			hint = "";
			margin = GetMargin();
		}

		public bool GetStyle(ControlStyles flag)
		{
			return base.GetStyle(flag);
		}
		public void SetStyle(ControlStyles flag, bool value)
		{
			base.SetStyle(flag, value);
		}
		public void SetScaleChildren(bool scaleChildren)
		{
			this.scaleChildren = scaleChildren;
		}

		protected override void OnClientSizeChanged(EventArgs e)
		{
			base.OnClientSizeChanged(e);
			margin = GetMargin();
		}
		protected override void OnBorderStyleChanged(EventArgs e)
		{
			base.OnBorderStyleChanged(e);
			margin = GetMargin();
		}
		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			margin = GetMargin();
		}
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			UpdateStyle();
		}
		/// <summary>
		/// A recreated handle starts with native painting until UpdateStyle decides again.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);
			SetStyle(ControlStyles.UserPaint, false);
		}
		protected override void OnMarginChanged(EventArgs e)
		{
			base.OnMarginChanged(e);
			margin = GetMargin();
		}
		protected override void OnMultilineChanged(EventArgs e)
		{
			base.OnMultilineChanged(e);
			margin = GetMargin();
		}
		/// <summary>
		/// The margin is measured from the outer edge of a rendered bitmap, so half the border
		/// thickness is subtracted. For example, Size.Height 24 and ClientSize.Height 20 give
		/// borderH 2.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			if(hint == null)	return;
			if(hint == "")	return;
			if(Text != null && Text != "")	return;

			int borderH = (Size.Height - ClientSize.Height) / 2;
			int borderW = (Size.Width - ClientSize.Width) / 2;

			e.Graphics.DrawString(hint, Font, SystemBrushes.GrayText, margin.X - borderW, margin.Y - borderH);
		}
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			UpdateStyle();
		}
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			if (ignoreScaleControl)	return;
			base.ScaleControl(factor, specified);
		}
		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			// Mono's TextBox paints itself and never calls OnPaint, so the hint is drawn after WM_PAINT.
			if(m.Msg == 0x000F && Type.GetType("Mono.Runtime") != null)
				using(Graphics g = CreateGraphics())	OnPaint(new PaintEventArgs(g, ClientRectangle));
		}

		/// <summary>
		/// Starts the scan inside the border and finds the first dark row, then the first dark
		/// column from that row on. It then subtracts the ink offset of "T", so DrawString at the
		/// returned point puts the glyph where the box puts its own text.
		/// </summary>
		private Point GetMargin()
		{
			Rectangle mSize = VisualComponent.MeasureStringExact("T", Font);
			TextBox tb = new TextBox();

			tb.BorderStyle = BorderStyle;
			tb.Multiline = Multiline;
			tb.Margin = Margin;
			tb.Height = Height;
			tb.Font = Font;
			tb.Text = "T";

			Bitmap bitmap;

			using(tb)
			{
				bitmap = VisualComponent.CreateBitmap(tb);
			}
			BitmapProcessor bp = new BitmapProcessor(bitmap);

			int borderH = (Size.Height - ClientSize.Height) / 2;
			int borderW = (Size.Width - ClientSize.Width) / 2;
			int x, y, width, height;

			//	Identify where the background pixels stop
			//	This is the vertical start of the test

			height = bp.Height;
			width = bp.Width;

			// Setting y and x to their limits ends both loops at the first dark pixel.
			for(y = borderH; y < height; y++)
			{	for(x = borderW; x < width; x++)
				{	if(IsBackground(bp.GetPixel(x, y), 128) == false)
					{	borderH = y; y = height; x = width;
				}	}
			}

			//	Identify where the background pixels stop
			//	This is the horizontal start of the test

			for(x = borderW; x < width; x++)
			{	for(y = borderH; y < height; y++)
				{	if(IsBackground(bp.GetPixel(x, y), 128) == false)
					{	borderW = x; y = height; x = width;
				}	}
			}

			//	Clean Up

			bp.Dispose();
			bitmap.Dispose();

			borderW -= mSize.X;
			borderH -= mSize.Y;

			return new Point(borderW, borderH);
		}
		/// <summary>
		/// Averages the red, green and blue bytes of a 0xAARRGGBB pixel and ignores alpha. For
		/// example, 0xFFC0C0C0 averages 192, which is above 128, so it counts as background.
		/// </summary>
		private bool IsBackground(uint pixel, int threshold)
		{
			uint r = (pixel & 0x00FF0000) >> 16;
			uint g = (pixel & 0x0000FF00) >> 8;
			uint b = (pixel & 0x000000FF);

			uint px = (r + g + b) / 3;

			return px > threshold;
		}
		/// <summary>
		/// Refreshes only when the style flips, so typing in a box that already has text causes no
		/// extra repaint.
		/// </summary>
		private void UpdateStyle()
		{
			if(IsHandleCreated == false)	return;

			bool userPaint = Text == null || Text == "";

			if(GetStyle(ControlStyles.UserPaint) != userPaint)
			{
				SetStyle(ControlStyles.UserPaint, userPaint);
				Refresh();
			}
		}

		/// <summary>
		/// Repaints only under UserPaint, because otherwise OnPaint is not drawing the hint.
		/// </summary>
		private void SetHint(string hint)
		{
			this.hint = hint;

			if(GetStyle(ControlStyles.UserPaint))	Refresh();
		}
	}
}
