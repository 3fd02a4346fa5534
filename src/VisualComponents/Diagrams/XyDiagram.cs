/*
 * Wraps a double-buffered inner control as a diagram component. The constructor wires the inner
 * control's focus, key, mouse and paint events to the matching protected raise methods of
 * XyDiagramBase, so subscribers see the diagram itself as the sender. Drawing happens in the inner
 * control's PaintBuffer event: the owned XyDiagramSurface renders the data into the buffer first,
 * and PaintBuffer subscribers draw after it. The surface's size follows the inner control on each
 * size change, and every size change makes the surface rebuild its layout.
 */
using System;
using System.Drawing;

namespace SharpAccessory.VisualComponents.Diagrams
{
	public class XyDiagram : XyDiagramBase
	{
		/// <summary>
		/// These members pass straight through to the inner control, so callers never need to reach
		/// InnerControl themselves.
		/// </summary>
		public virtual System.Windows.Forms.ContextMenuStrip ContextMenuStrip
		{
			get
			{
				return InnerControl.ContextMenuStrip;
			}

			set
			{
				InnerControl.ContextMenuStrip = value;
			}
		}

		public virtual System.Windows.Forms.Cursor Cursor
		{
			get
			{
				return InnerControl.Cursor;
			}

			set
			{
				InnerControl.Cursor = value;
			}
		}

		public bool Focused
		{
			get
			{
				return InnerControl.Focused;
			}
		}

		public XyDiagramSurface Surface
		{
			get
			{
				return surface;
			}
		}

		private XyDiagramSurface surface;

		public XyDiagram() : base()
		{
			// Lifts the size limits on the inner control. The upper value of 32767 equals the
			// largest size the surface's SetSize accepts.
			InnerControl.MaximumSize = new Size(32767, 32767);
			InnerControl.MinimumSize = Size.Empty;
			InnerControl.BackColor = Color.White;

			// Each handler below only re-raises its event through the base class, which replaces
			// the sender with this diagram.
			InnerControl.MouseDoubleClick += OnInternalMouseDoubleClick;
			InnerControl.PaintBuffer += OnInternalPaintBuffer;
			InnerControl.MouseClick += OnInternalMouseClick;
			InnerControl.MouseEnter += OnInternalMouseEnter;
			InnerControl.MouseLeave += OnInternalMouseLeave;
			InnerControl.MouseWheel += OnInternalMouseWheel;
			InnerControl.LostFocus += OnInternalLostFocus;
			InnerControl.MouseDown += OnInternalMouseDown;
			InnerControl.MouseMove += OnInternalMouseMove;
			InnerControl.GotFocus += OnInternalGotFocus;
			InnerControl.KeyPress += OnInternalKeyPress;
			InnerControl.KeyDown += OnInternalKeyDown;
			InnerControl.MouseUp += OnInternalMouseUp;
			InnerControl.KeyUp += OnInternalKeyUp;
			InnerControl.Paint += OnInternalPaint;

			// The surface is created after the event wiring. Its size starts from this component's
			// Size, and OnSizeChanged keeps the two in step afterwards.
			surface = new XyDiagramSurface();
			surface.Size = Size;
		}

		public virtual bool Focus()
		{
			return InnerControl.Focus();
		}

		public virtual void Refresh()
		{
			InnerControl.Refresh();
		}

		public virtual void RefreshBuffer()
		{
			InnerControl.RefreshBuffer();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			// The surface is resized before the base call, so anything that call triggers already
			// sees a surface laid out for the new size.
			surface.Size = InnerControl.Size;
			base.OnSizeChanged(e);
		}

		private void OnInternalGotFocus(object sender, EventArgs e)
		{
			OnGotFocus(e);
		}

		private void OnInternalKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			OnKeyDown(e);
		}

		private void OnInternalKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			OnKeyPress(e);
		}

		private void OnInternalKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			OnKeyUp(e);
		}

		private void OnInternalLostFocus(object sender, EventArgs e)
		{
			OnLostFocus(e);
		}

		private void OnInternalMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			OnMouseClick(e);
		}

		private void OnInternalMouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			OnMouseDoubleClick(e);
		}

		private void OnInternalMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			OnMouseDown(e);
		}

		private void OnInternalMouseEnter(object sender, EventArgs e)
		{
			OnMouseEnter(e);
		}

		private void OnInternalMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			OnMouseMove(e);
		}

		private void OnInternalMouseLeave(object sender, EventArgs e)
		{
			OnMouseLeave(e);
		}

		private void OnInternalMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			OnMouseUp(e);
		}

		private void OnInternalMouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			OnMouseWheel(e);
		}

		private void OnInternalPaint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			OnPaint(e);
		}

		private void OnInternalPaintBuffer(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Antialiasing covers the surface's lines, diamonds and text. The surface renders
			// before OnPaintBuffer, so PaintBuffer subscribers draw on top of the data.
			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			surface.Render(e.Graphics);
			OnPaintBuffer(e);
		}
	}
}
