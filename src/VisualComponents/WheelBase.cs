namespace SharpAccessory.VisualComponents
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Serves as a base class for defining wheel-like user controls.
	/// </summary>
	public abstract class WheelBase : BoxedControl<PanelEx>
	{
		/// <summary>
		/// See <see cref="OnAnimationIndexChanged"/>.
		/// </summary>
		public event EventHandler AnimationIndexChanged
		{
			// Each event keeps its handlers in its own private delegate field below, and only the
			// matching On* method invokes them.
			add { this.animationIndexChanged += value; }
			remove { this.animationIndexChanged -= value; }
		}

		/// <summary>
		/// See <see cref="OnGotFocus"/>.
		/// </summary>
		public event EventHandler GotFocus
		{
			add    { this.gotFocus += value; }
			remove { this.gotFocus -= value; }
		}

		/// <summary>
		/// See <see cref="OnItemsChanged"/>.
		/// </summary>
		public event EventHandler ItemsChanged
		{
			add { this.itemsChanged += value; }
			remove { this.itemsChanged -= value; }
		}

		/// <summary>
		/// See <see cref="OnKeyDown"/>.
		/// </summary>
		public event KeyEventHandler KeyDown
		{
			add { this.keyDown += value; }
			remove { this.keyDown -= value; }
		}

		/// <summary>
		/// See <see cref="OnKeyPress"/>.
		/// </summary>
		public event KeyPressEventHandler KeyPress
		{
			add { this.keyPress += value; }
			remove { this.keyPress -= value; }
		}

		/// <summary>
		/// See <see cref="OnKeyUp"/>.
		/// </summary>
		public event KeyEventHandler KeyUp
		{
			add { this.keyUp += value; }
			remove { this.keyUp -= value; }
		}

		/// <summary>
		/// See <see cref="OnLostFocus"/>.
		/// </summary>
		public event EventHandler LostFocus
		{
			add    { this.lostFocus += value; }
			remove { this.lostFocus -= value; }
		}

		/// <summary>
		/// See <see cref="OnMouseClick"/>.
		/// </summary>
		public event MouseEventHandler MouseClick
		{
			add { this.mouseClick += value; }
			remove { this.mouseClick -= value; }
		}

		/// <summary>
		/// See <see cref="OnMouseDoubleClick"/>.
		/// </summary>
		public event MouseEventHandler MouseDoubleClick
		{
			add { this.mouseDoubleClick += value; }
			remove { this.mouseDoubleClick -= value; }
		}

		/// <summary>
		/// See <see cref="OnMouseDown"/>.
		/// </summary>
		public event MouseEventHandler MouseDown
		{
			add { this.mouseDown += value; }
			remove { this.mouseDown -= value; }
		}

		/// <summary>
		/// See <see cref="OnMouseEnter"/>.
		/// </summary>
		public event EventHandler MouseEnter
		{
			add { this.mouseEnter += value; }
			remove { this.mouseEnter -= value; }
		}

		/// <summary>
		/// See <see cref="OnMouseLeave"/>.
		/// </summary>
		public event EventHandler MouseLeave
		{
			add { this.mouseLeave += value; }
			remove { this.mouseLeave -= value; }
		}

		/// <summary>
		/// See <see cref="OnMouseMove"/>.
		/// </summary>
		public event MouseEventHandler MouseMove
		{
			add { this.mouseMove += value; }
			remove { this.mouseMove -= value; }
		}

		/// <summary>
		/// See <see cref="OnMouseUp"/>.
		/// </summary>
		public event MouseEventHandler MouseUp
		{
			add { this.mouseUp += value; }
			remove { this.mouseUp -= value; }
		}

		/// <summary>
		/// See <see cref="OnMouseWheel"/>.
		/// </summary>
		public event MouseEventHandler MouseWheel
		{
			add { this.mouseWheel += value; }
			remove { this.mouseWheel -= value; }
		}

		/// <summary>
		/// See <see cref="OnPaint"/>.
		/// </summary>
		public event PaintEventHandler Paint
		{
			add { this.paint += value; }
			remove { this.paint -= value; }
		}

		/// <summary>
		/// See <see cref="OnSelectedIndexChanged"/>.
		/// </summary>
		public event EventHandler SelectedIndexChanged
		{
			add { this.selectedIndexChanged += value; }
			remove { this.selectedIndexChanged -= value; }
		}

		/// <summary>
		/// Nothing in this class raises these events. Derived classes raise them by calling the
		/// protected On* methods, and an override that skips the base call suppresses its event.
		/// </summary>
		private EventHandler             animationIndexChanged;
		private MouseEventHandler        mouseDoubleClick;
		private EventHandler             selectedIndexChanged;
		private KeyPressEventHandler     keyPress;
		private MouseEventHandler        mouseClick;
		private MouseEventHandler        mouseWheel;
		private MouseEventHandler        mouseDown;
		private MouseEventHandler        mouseMove;
		private EventHandler             itemsChanged;
		private MouseEventHandler        mouseUp;
		private KeyEventHandler          keyDown;
		private EventHandler             mouseEnter;
		private EventHandler             mouseLeave;
		private PaintEventHandler        paint;
		private EventHandler             lostFocus;
		private EventHandler             gotFocus;
		private KeyEventHandler          keyUp;

		/// <summary>
		/// Initializes a new instance of the <see cref="WheelBase"/> class.
		/// </summary>
		public WheelBase() : base(new PanelEx())
		{
		}

		/// <summary>
		/// Raises the <see cref="AnimationIndexChanged"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnAnimationIndexChanged(EventArgs e)
		{
			// Handlers receive the wheel itself as sender; with no subscriber the call does
			// nothing.
			if (animationIndexChanged != null)
				animationIndexChanged(this, e);
		}

		/// <summary>
		/// Raises the <see cref="GotFocus"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnGotFocus(EventArgs e)
		{
			// This event fires only when a derived class calls this method, separately from any
			// focus handling of the inner panel.
			if (gotFocus != null)
				gotFocus(this, e);
		}

		/// <summary>
		/// Raises the <see cref="ItemsChanged"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnItemsChanged(EventArgs e)
		{
			if (itemsChanged != null)
				itemsChanged(this, e);
		}

		/// <summary>
		/// Raises the <see cref="KeyDown"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnKeyDown(KeyEventArgs e)
		{
			// The same KeyEventArgs instance goes to every handler, so a derived class can read
			// Handled or SuppressKeyPress after the call.
			if (keyDown != null)
				keyDown(this, e);
		}

		/// <summary>
		/// Raises the <see cref="KeyPress"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnKeyPress(KeyPressEventArgs e)
		{
			// Handlers may set e.Handled; the caller sees the change on the same args object.
			if (keyPress != null)
				keyPress(this, e);
		}

		/// <summary>
		/// Raises the <see cref="KeyUp"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnKeyUp(KeyEventArgs e)
		{
			if (keyUp != null)
				keyUp(this, e);
		}

		/// <summary>
		/// Raises the <see cref="LostFocus"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnLostFocus(EventArgs e)
		{
			if (lostFocus != null)
				lostFocus(this, e);
		}

		/// <summary>
		/// Raises the <see cref="MouseClick"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnMouseClick(MouseEventArgs e)
		{
			// Handlers run in subscription order; an exception in one stops the rest and reaches
			// the caller.
			if (mouseClick != null)
				mouseClick(this, e);
		}

		/// <summary>
		/// Raises the <see cref="MouseDoubleClick"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnMouseDoubleClick(MouseEventArgs e)
		{
			if (mouseDoubleClick != null)
				mouseDoubleClick(this, e);
		}

		/// <summary>
		/// Raises the <see cref="MouseDown"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnMouseDown(MouseEventArgs e)
		{
			if (mouseDown != null)
				mouseDown(this, e);
		}

		/// <summary>
		/// Raises the <see cref="MouseEnter"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnMouseEnter(EventArgs e)
		{
			if (mouseEnter != null)
				mouseEnter(this, e);
		}

		/// <summary>
		/// Raises the <see cref="MouseLeave"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnMouseLeave(EventArgs e)
		{
			if (mouseLeave != null)
				mouseLeave(this, e);
		}

		/// <summary>
		/// Raises the <see cref="MouseMove"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnMouseMove(MouseEventArgs e)
		{
			if (mouseMove != null)
				mouseMove(this, e);
		}

		/// <summary>
		/// Raises the <see cref="MouseUp"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnMouseUp(MouseEventArgs e)
		{
			if (mouseUp != null)
				mouseUp(this, e);
		}

		/// <summary>
		/// Raises the <see cref="MouseWheel"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnMouseWheel(MouseEventArgs e)
		{
			if (mouseWheel != null)
				mouseWheel(this, e);
		}

		/// <summary>
		/// Raises the <see cref="Paint"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnPaint(PaintEventArgs e)
		{
			// Handlers draw with e.Graphics, which is valid only for the duration of this call.
			if (paint != null)
				paint(this, e);
		}

		/// <summary>
		/// Raises the <see cref="SelectedIndexChanged"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnSelectedIndexChanged(EventArgs e)
		{
			if (selectedIndexChanged != null)
				selectedIndexChanged(this, e);
		}
	}
}
