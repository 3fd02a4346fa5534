/*
 * Wraps a WinForms control of type T in a plain object that forwards a chosen set of properties
 * and methods to it, so derived classes expose only what they choose of the control. The inner
 * control is fixed at construction, and the constructor subscribes to seven of its events. Each of
 * those handlers re-raises the matching event of the wrapper, with the wrapper rather than the
 * control as sender. Disposing the wrapper disposes the control, and the control's Disposed event
 * then reaches the wrapper's Disposed subscribers by that same path.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SharpAccessory.VisualComponents
{
	public class BoxedControl <T> : BoxedControlBase, IDisposable where T : Control
	{
		/// <summary>
		/// Each property below reads and writes the inner control directly and keeps no copy, so
		/// values set on the control itself show here too. They are virtual so a derived box can
		/// intercept one, as Banner does for BackColor.
		/// </summary>
		public virtual AnchorStyles Anchor
		{
			set
			{
				innerControl.Anchor = value;
			}

			get
			{
				return innerControl.Anchor;
			}
		}

		public virtual Color BackColor
		{
			set
			{
				innerControl.BackColor = value;
			}

			get
			{
				return innerControl.BackColor;
			}
		}

		public virtual DockStyle Dock
		{
			set
			{
				innerControl.Dock = value;
			}

			get
			{
				return innerControl.Dock;
			}
		}

		public virtual int Height
		{
			set
			{
				innerControl.Height = value;
			}

			get
			{
				return innerControl.Height;
			}
		}

		public virtual int Left
		{
			set
			{
				innerControl.Left = value;
			}

			get
			{
				return innerControl.Left;
			}
		}

		public virtual Point Location
		{
			set
			{
				innerControl.Location = value;
			}

			get
			{
				return innerControl.Location;
			}
		}

		public virtual Padding Margin
		{
			set
			{
				innerControl.Margin = value;
			}

			get
			{
				return innerControl.Margin;
			}
		}

		/// <summary>
		/// Returns the raw parent Control, never a wrapper, even when the parent was given to
		/// AddToParent as a BoxedControlBase.
		/// </summary>
		public virtual Control Parent
		{
			set
			{
				innerControl.Parent = value;
			}

			get
			{
				return innerControl.Parent;
			}
		}

		public virtual Size Size
		{
			set
			{
				innerControl.Size = value;
			}

			get
			{
				return innerControl.Size;
			}
		}

		public virtual int TabIndex
		{
			set
			{
				innerControl.TabIndex = value;
			}

			get
			{
				return innerControl.TabIndex;
			}
		}

		public virtual int Top
		{
			set
			{
				innerControl.Top = value;
			}

			get
			{
				return innerControl.Top;
			}
		}

		public virtual int Width
		{
			set
			{
				innerControl.Width = value;
			}

			get
			{
				return innerControl.Width;
			}
		}

		public virtual bool Visible
		{
			set
			{
				innerControl.Visible = value;
			}

			get
			{
				return innerControl.Visible;
			}
		}

		public virtual int Bottom
		{
			get
			{
				return innerControl.Bottom;
			}
		}

		public virtual Rectangle Bounds
		{
			get
			{
				return innerControl.Bounds;
			}
		}

		public virtual bool IsDisposed
		{
			get
			{
				return innerControl.IsDisposed;
			}
		}

		public virtual int Right
		{
			get
			{
				return innerControl.Right;
			}
		}

		/// <summary>
		/// Gives derived classes the typed control for members this wrapper does not forward, such
		/// as SetStyle or PaintBuffer.
		/// </summary>
		protected T InnerControl
		{
			get
			{
				return innerControl;
			}
		}

		/// <summary>
		/// Handlers are kept in the wrapper's own delegate fields rather than attached to the inner
		/// control, which is what lets the sender be replaced with the wrapper.
		/// </summary>
		public event EventHandler BackColorChanged
		{
			add
			{
				this.backColorChanged += value;
			}

			remove
			{
				this.backColorChanged -= value;
			}
		}

		public event EventHandler Disposed
		{
			add
			{
				this.disposed += value;
			}

			remove
			{
				this.disposed -= value;
			}
		}

		public event EventHandler DockChanged
		{
			add
			{
				this.dockChanged += value;
			}

			remove
			{
				this.dockChanged -= value;
			}
		}

		public event EventHandler LocationChanged
		{
			add
			{
				this.locationChanged += value;
			}

			remove
			{
				this.locationChanged -= value;
			}
		}

		public event EventHandler ParentChanged
		{
			add
			{
				this.parentChanged += value;
			}

			remove
			{
				this.parentChanged -= value;
			}
		}

		public event EventHandler SizeChanged
		{
			add
			{
				this.sizeChanged += value;
			}

			remove
			{
				this.sizeChanged -= value;
			}
		}

		public event EventHandler VisibleChanged
		{
			add
			{
				this.visibleChanged += value;
			}

			remove
			{
				this.visibleChanged -= value;
			}
		}

		/// <summary>
		/// The inner control holds the subscriptions made here for the rest of its life, since none
		/// are ever removed. From here on the wrapper disposes it.
		/// </summary>
		public BoxedControl(T innerControl) : base(innerControl)
		{
			Accessory.EnsureNotNull("innerControl", innerControl);

			this.innerControl = innerControl;

			innerControl.BackColorChanged += OnInternalBackColorChanged;
			innerControl.LocationChanged += OnInternalLocationChanged;
			innerControl.VisibleChanged += OnInternalVisibleChanged;
			innerControl.ParentChanged += OnInternalParentChanged;
			innerControl.DockChanged += OnInternalDockChanged;
			innerControl.SizeChanged += OnInternalSizeChanged;

			innerControl.Disposed += OnInternalDisposed;
		}

		/// <summary>
		/// Unwraps a boxed parent so wrappers can be nested: this control becomes a child of the
		/// other wrapper's inner control.
		/// </summary>
		public virtual void AddToParent(BoxedControlBase parent)
		{
			AddToParent(parent._InnerControl);
		}

		public virtual void AddToParent(Control parent)
		{
			innerControl.Parent = parent;
		}

		/// <summary>
		/// Satisfies IDisposable by disposing the inner control. The wrapper's Disposed event is
		/// raised from the control's own Disposed event, not from here.
		/// </summary>
		public virtual void Dispose()
		{
			innerControl.Dispose();
		}

		public virtual void Hide()
		{
			innerControl.Hide();
		}

		public virtual Point PointToClient(Point p)
		{
			return innerControl.PointToClient(p);
		}

		public virtual Point PointToScreen(Point p)
		{
			return innerControl.PointToScreen(p);
		}

		public virtual Rectangle RectangleToClient(Rectangle r)
		{
			return innerControl.RectangleToClient(r);
		}

		public virtual Rectangle RectangleToScreen(Rectangle r)
		{
			return innerControl.RectangleToScreen(r);
		}

		public virtual void SetBounds(int x, int y, int width, int height)
		{
			innerControl.SetBounds(x, y, width, height);
		}

		public virtual void Show()
		{
			innerControl.Show();
		}

		/// <summary>
		/// Each On method raises its event only if a handler is attached, with this wrapper as
		/// sender. Derived classes override these to act before or after subscribers, as
		/// ControlTitleBar does for disposal.
		/// </summary>
		protected virtual void OnBackColorChanged(EventArgs e)
		{
			if (this.backColorChanged != null)
			{
				this.backColorChanged(this, e);
			}
		}

		protected virtual void OnDisposed(EventArgs e)
		{
			if (this.disposed != null)
			{
				this.disposed(this, e);
			}
		}

		protected virtual void OnDockChanged(EventArgs e)
		{
			if (this.dockChanged != null)
			{
				this.dockChanged(this, e);
			}
		}

		protected virtual void OnLocationChanged(EventArgs e)
		{
			if (this.locationChanged != null)
			{
				this.locationChanged(this, e);
			}
		}

		protected virtual void OnParentChanged(EventArgs e)
		{
			if (this.parentChanged != null)
			{
				this.parentChanged(this, e);
			}
		}

		protected virtual void OnSizeChanged(EventArgs e)
		{
			if (this.sizeChanged != null)
			{
				this.sizeChanged(this, e);
			}
		}

		protected virtual void OnVisibleChanged(EventArgs e)
		{
			if (this.visibleChanged != null)
			{
				this.visibleChanged(this, e);
			}
		}

		/// <summary>
		/// The private OnInternal handlers are the subscriptions made in the constructor. Each
		/// drops the control's sender and passes only the event args on.
		/// </summary>
		private void OnInternalBackColorChanged(object sender, EventArgs e)
		{
			OnBackColorChanged(e);
		}

		private void OnInternalDisposed(object sender, EventArgs e)
		{
			OnDisposed(e);
		}

		private void OnInternalDockChanged(object sender, EventArgs e)
		{
			OnDockChanged(e);
		}

		private void OnInternalLocationChanged(object sender, EventArgs e)
		{
			OnLocationChanged(e);
		}

		private void OnInternalParentChanged(object sender, EventArgs e)
		{
			OnParentChanged(e);
		}

		private void OnInternalSizeChanged(object sender, EventArgs e)
		{
			OnSizeChanged(e);
		}

		private void OnInternalVisibleChanged(object sender, EventArgs e)
		{
			OnVisibleChanged(e);
		}

		private EventHandler backColorChanged;
		private EventHandler locationChanged;
		private EventHandler visibleChanged;
		private EventHandler parentChanged;
		private EventHandler dockChanged;
		private EventHandler sizeChanged;
		private EventHandler disposed;

		/// <summary>
		/// The same object as the base class's field, kept here with its exact type T.
		/// </summary>
		private T innerControl;
	}
}
