/*
 * Base for the diagram control. It builds itself around a new DoubleBufferedControl and offers its
 * own focus, keyboard, mouse and paint events. Each event stores its handlers in a private
 * delegate field through explicit add and remove accessors, and the matching protected virtual On
 * method invokes that field with this object as the sender. Derived classes forward events from
 * the inner control into these On methods. An override that leaves out the base call stops that
 * event from reaching subscribers.
 */
using System;

namespace SharpAccessory.VisualComponents.Diagrams
{
	public abstract class XyDiagramBase : BoxedControl<DoubleBufferedControl>
	{
		/// <summary>
		/// Handlers are stored here rather than on the inner control, so they are invoked with the
		/// diagram, not the inner control, as the sender.
		/// </summary>
		public event EventHandler GotFocus
		{
			add
			{
				gotFocus += value;
			}

			remove
			{
				gotFocus -= value;
			}
		}

		public event System.Windows.Forms.KeyEventHandler KeyDown
		{
			add
			{
				keyDown += value;
			}

			remove
			{
				keyDown -= value;
			}
		}

		public event System.Windows.Forms.KeyPressEventHandler KeyPress
		{
			add
			{
				keyPress += value;
			}

			remove
			{
				keyPress -= value;
			}
		}

		public event System.Windows.Forms.KeyEventHandler KeyUp
		{
			add
			{
				keyUp += value;
			}

			remove
			{
				keyUp -= value;
			}
		}

		public event EventHandler LostFocus
		{
			add
			{
				lostFocus += value;
			}

			remove
			{
				lostFocus -= value;
			}
		}

		public event System.Windows.Forms.MouseEventHandler MouseClick
		{
			add
			{
				mouseClick += value;
			}

			remove
			{
				mouseClick -= value;
			}
		}

		public event System.Windows.Forms.MouseEventHandler MouseDoubleClick
		{
			add
			{
				mouseDoubleClick += value;
			}

			remove
			{
				mouseDoubleClick -= value;
			}
		}

		public event System.Windows.Forms.MouseEventHandler MouseDown
		{
			add
			{
				mouseDown += value;
			}

			remove
			{
				mouseDown -= value;
			}
		}

		public event EventHandler MouseEnter
		{
			add
			{
				mouseEnter += value;
			}

			remove
			{
				mouseEnter -= value;
			}
		}

		public event EventHandler MouseLeave
		{
			add
			{
				mouseLeave += value;
			}

			remove
			{
				mouseLeave -= value;
			}
		}

		public event System.Windows.Forms.MouseEventHandler MouseMove
		{
			add
			{
				mouseMove += value;
			}

			remove
			{
				mouseMove -= value;
			}
		}

		public event System.Windows.Forms.MouseEventHandler MouseUp
		{
			add
			{
				mouseUp += value;
			}

			remove
			{
				mouseUp -= value;
			}
		}

		public event System.Windows.Forms.MouseEventHandler MouseWheel
		{
			add
			{
				mouseWheel += value;
			}

			remove
			{
				mouseWheel -= value;
			}
		}

		/// <summary>
		/// Paint and PaintBuffer are separate events. XyDiagram raises PaintBuffer from the
		/// buffered pass, after the surface has rendered, and Paint from the inner control's
		/// ordinary paint pass.
		/// </summary>
		public event System.Windows.Forms.PaintEventHandler Paint
		{
			add
			{
				paint += value;
			}

			remove
			{
				paint -= value;
			}
		}

		public event System.Windows.Forms.PaintEventHandler PaintBuffer
		{
			add
			{
				paintBuffer += value;
			}

			remove
			{
				paintBuffer -= value;
			}
		}

		/// <summary>
		/// Backing delegates, one per event. Each stays null while no handler is attached, and the
		/// On methods test for that before invoking.
		/// </summary>
		private System.Windows.Forms.MouseEventHandler mouseDoubleClick;
		private System.Windows.Forms.KeyPressEventHandler keyPress;
		private System.Windows.Forms.PaintEventHandler paintBuffer;
		private System.Windows.Forms.MouseEventHandler mouseClick;
		private System.Windows.Forms.MouseEventHandler mouseWheel;
		private System.Windows.Forms.MouseEventHandler mouseDown;
		private System.Windows.Forms.MouseEventHandler mouseMove;
		private System.Windows.Forms.MouseEventHandler mouseUp;
		private System.Windows.Forms.KeyEventHandler keyDown;
		private EventHandler mouseEnter;
		private EventHandler mouseLeave;
		private System.Windows.Forms.PaintEventHandler paint;
		private EventHandler lostFocus;
		private EventHandler gotFocus;
		private System.Windows.Forms.KeyEventHandler keyUp;

		/// <summary>
		/// The inner control is created in this call, so a derived constructor can use InnerControl
		/// as soon as base() returns.
		/// </summary>
		public XyDiagramBase() : base(new DoubleBufferedControl())
		{
		}

		/// <summary>
		/// Each raise method does nothing when no handler is attached; otherwise it calls every
		/// attached handler with this object and the forwarded arguments.
		/// </summary>
		protected virtual void OnGotFocus(EventArgs e)
		{
			if (gotFocus != null)
			{
				gotFocus(this, e);
			}
		}

		protected virtual void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			if (keyDown != null)
			{
				keyDown(this, e);
			}
		}

		protected virtual void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
		{
			if (keyPress != null)
			{
				keyPress(this, e);
			}
		}

		protected virtual void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
		{
			if (keyUp != null)
			{
				keyUp(this, e);
			}
		}

		protected virtual void OnLostFocus(EventArgs e)
		{
			if (lostFocus != null)
			{
				lostFocus(this, e);
			}
		}

		protected virtual void OnMouseClick(System.Windows.Forms.MouseEventArgs e)
		{
			if (mouseClick != null)
			{
				mouseClick(this, e);
			}
		}

		protected virtual void OnMouseDoubleClick(System.Windows.Forms.MouseEventArgs e)
		{
			if (mouseDoubleClick != null)
			{
				mouseDoubleClick(this, e);
			}
		}

		/// <summary>
		/// Mouse arguments are forwarded unchanged, so their coordinates stay relative to the inner
		/// control, which is also the space the surface's hit testing expects.
		/// </summary>
		protected virtual void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			if (mouseDown != null)
			{
				mouseDown(this, e);
			}
		}

		protected virtual void OnMouseEnter(EventArgs e)
		{
			if (mouseEnter != null)
			{
				mouseEnter(this, e);
			}
		}

		protected virtual void OnMouseLeave(EventArgs e)
		{
			if (mouseLeave != null)
			{
				mouseLeave(this, e);
			}
		}

		protected virtual void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			if (mouseMove != null)
			{
				mouseMove(this, e);
			}
		}

		protected virtual void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			if (mouseUp != null)
			{
				mouseUp(this, e);
			}
		}

		protected virtual void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
		{
			if (mouseWheel != null)
			{
				mouseWheel(this, e);
			}
		}

		protected virtual void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			if (paint != null)
			{
				paint(this, e);
			}
		}

		/// <summary>
		/// XyDiagram calls this after the surface has rendered into the buffer, so handlers of
		/// PaintBuffer draw over the data.
		/// </summary>
		protected virtual void OnPaintBuffer(System.Windows.Forms.PaintEventArgs e)
		{
			if (paintBuffer != null)
			{
				paintBuffer(this, e);
			}
		}
	}
}
