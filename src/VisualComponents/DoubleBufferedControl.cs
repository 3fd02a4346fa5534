/*
 * Renders its content once into a bitmap and copies that bitmap to the screen on every paint.
 * Subscribers to PaintBuffer draw into the bitmap whenever RefreshBuffer runs, which happens on
 * resize or when an owner calls it after changing what is drawn.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SharpAccessory.VisualComponents
{
	public class DoubleBufferedControl : ControlEx
	{
		public event PaintEventHandler PaintBuffer
		{
			add
			{
				this.paintBuffer += value;
			}

			remove
			{
				this.paintBuffer -= value;
			}
		}

		public DoubleBufferedControl()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.ResizeRedraw, true);

			RefreshBuffer();
		}

		public void RefreshBuffer()
		{
			// A new Bitmap cannot have a zero size. A size below 1 by 1 therefore returns before
			// anything is released, so the previous bitmap, if any, stays and is still drawn at
			// its old size.
			if (Width < 1 || Height < 1)
			{
				return;
			}

			ReleaseBuffer();

			this.buffer = new Bitmap(Width, Height);

			this.buffer.SetResolution(VisualComponent.ControlResolution.X, VisualComponent.ControlResolution.Y);

			Graphics g;
			Rectangle r;

			g = Graphics.FromImage(this.buffer);

			g.Clear(BackColor);

			r = new Rectangle(0, 0, Width, Height);

			OnPaintBuffer(new PaintEventArgs(g, r));

			g.Dispose();

			// Refresh invalidates the control and repaints it at once, so the new bitmap appears
			// without waiting for the next paint message.
			Refresh();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

			RefreshBuffer();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (this.buffer != null)
			{
				e.Graphics.DrawImage(this.buffer, 0, 0, this.buffer.Width, this.buffer.Height);
			}

			base.OnPaint(e);
		}

		protected virtual void OnPaintBuffer(PaintEventArgs e)
		{
			if (paintBuffer != null)
			{
				paintBuffer(this, e);
			}
		}

		protected override void Dispose(bool disposing)
		{
			ReleaseBuffer();

			base.Dispose(disposing);
		}

		private void ReleaseBuffer()
		{
			if (this.buffer == null)
			{
				return;
			}

			this.buffer.Dispose();
			this.buffer = null;
		}

		private PaintEventHandler paintBuffer;
		private Bitmap buffer;
	}
}
