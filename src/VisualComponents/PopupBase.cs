/*
 * Builds a borderless floating popup on a ContextMenuStripEx that stays open until Hide is called.
 * The constructor configures the strip and subscribes private handlers to its events. Each handler
 * calls a protected virtual On method, which raises the matching public event with the popup as
 * the sender, so subclasses override those methods to add behaviour. For painting, the popup first
 * fills the background and draws a one-pixel grey frame, then clips to the area inside the frame
 * before calling OnPaint. The maximum size is limited to the virtual screen, less two pixels in
 * each dimension.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SharpAccessory.VisualComponents
{
	public abstract class PopupBase : IDisposable
	{
		/// <summary>
		/// The strip holds all of the popup's visible state; most properties read and write it
		/// directly.
		/// </summary>
		private ContextMenuStripEx cms;

		/// <summary>
		/// Backing delegates for the public events, raised only by the matching On methods.
		/// </summary>
		private EventHandler disposed;
		private EventHandler mouseEnter;
		private EventHandler mouseLeave;
		private EventHandler sizeChanged;
		private EventHandler visibleChanged;
		private MouseEventHandler mouseClick;
		private MouseEventHandler mouseDoubleClick;
		private MouseEventHandler mouseDown;
		private MouseEventHandler mouseMove;
		private MouseEventHandler mouseUp;
		private PaintEventHandler paint;

		public bool AutoClose
		{
			get { return this.cms.AutoClose; }
			set { this.cms.AutoClose = value; }
		}
		public virtual Color BackColor
		{
			get { return this.cms.BackColor; }
			set { this.cms.BackColor = value; }
		}
		public Rectangle Bounds
		{
			get { return this.cms.Bounds; }
		}
		public bool IsDisposed
		{
			get { return this.cms.IsDisposed; }
		}
		public bool IsMouseOver
		{
			// Compares the cursor's screen position with the strip's Bounds.
			get { return this.cms.Bounds.Contains(Control.MousePosition); }
		}
		public virtual Point Location
		{
			get { return this.cms.Location; }
			set { this.cms.Location = value; }
		}
		public Size MaxMaximumSize
		{
			get { return this.GetMaxMaximumSize(); }
		}
		public virtual Size MaximumSize
		{
			get { return this.cms.MaximumSize; }
			set { this.SetMaximumSize(value); }
		}
		public virtual Size MinimumSize
		{
			get { return this.cms.MinimumSize; }
			set { this.cms.MinimumSize = value; }
		}
		public virtual double Opacity
		{
			get { return this.cms.Opacity; }
			set { this.cms.Opacity = value; }
		}
		public virtual Size Size
		{
			get { return this.cms.Size; }
			set { this.cms.Size = value; }
		}
		public virtual bool Visible
		{
			get { return this.cms.Visible; }
			set { this.cms.Visible = value; }
		}

		#region Events
		public event EventHandler Disposed
		{
			add { this.disposed += value; }
			remove { this.disposed -= value; }
		}
		public event MouseEventHandler MouseClick
		{
			add { this.mouseClick += value; }
			remove { this.mouseClick -= value; }
		}
		public event MouseEventHandler MouseDoubleClick
		{
			add { this.mouseDoubleClick += value; }
			remove { this.mouseDoubleClick -= value; }
		}
		public event MouseEventHandler MouseDown
		{
			add { this.mouseDown += value; }
			remove { this.mouseDown -= value; }
		}
		public event EventHandler MouseEnter
		{
			add { this.mouseEnter += value; }
			remove { this.mouseEnter -= value; }
		}
		public event EventHandler MouseLeave
		{
			add { this.mouseLeave += value; }
			remove { this.mouseLeave -= value; }
		}
		public event MouseEventHandler MouseMove
		{
			add { this.mouseMove += value; }
			remove { this.mouseMove -= value; }
		}
		public event MouseEventHandler MouseUp
		{
			add { this.mouseUp += value; }
			remove { this.mouseUp -= value; }
		}
		public event PaintEventHandler Paint
		{
			add { this.paint += value; }
			remove { this.paint -= value; }
		}
		public event EventHandler SizeChanged
		{
			add { this.sizeChanged += value; }
			remove { this.sizeChanged -= value; }
		}
		public event EventHandler VisibleChanged
		{
			add { this.visibleChanged += value; }
			remove { this.visibleChanged -= value; }
		}
		#endregion

		public PopupBase()
		{
			this.cms = new ContextMenuStripEx();
			this.cms.Renderer = new ToolStripNoActionRenderer();
			// Starts at the largest allowed size. Later values pass through SetMaximumSize and are
			// clamped to the same limit.
			this.cms.MaximumSize = this.GetMaxMaximumSize();
			this.cms.BackColor = Color.White;
			this.cms.ShowCheckMargin = false;
			this.cms.ShowImageMargin = false;
			// With AutoClose off, clicks elsewhere do not close the popup; Hide or Dispose must
			// close it.
			this.cms.AutoClose = false;
			this.cms.AutoSize = false;
			// The strip gets a single empty item that does not auto-size and is one pixel high, so
			// it holds an item while taking almost no room.
			this.cms.Items.Add("");
			this.cms.Items[0].AutoSize = false;
			this.cms.Items[0].Height = 1;

			this.cms.MouseDoubleClick += this.OnInternalMouseDoubleClick;
			this.cms.MouseClick += this.OnInternalMouseClick;
			this.cms.MouseEnter += this.OnInternalMouseEnter;
			this.cms.MouseLeave += this.OnInternalMouseLeave;
			this.cms.MouseDown += this.OnInternalMouseDown;
			this.cms.MouseMove += this.OnInternalMouseMove;
			this.cms.MouseUp += this.OnInternalMouseUp;
			this.cms.VisibleChanged += this.OnInternalVisibleChanged;
			this.cms.SizeChanged += this.OnInternalSizeChanged;
			this.cms.Disposed += this.OnInternalDisposed;
			this.cms.Paint += this.OnInternalPaint;
		}
		public virtual void CenterToParent(Rectangle parentBounds)
		{
			int x, y;

			// Example: parent bounds (100, 50, 800, 600) and a 200 by 100 popup give x = 100 + 300
			// = 400 and y = 50 + 250 = 300. A popup larger than the parent gets an offset before
			// the parent's top-left corner.
			y = parentBounds.Y + (parentBounds.Height - this.cms.Height) / 2;
			x = parentBounds.X + (parentBounds.Width - this.cms.Width) / 2;

			this.cms.Location = new Point(x, y);
		}
		public virtual void CenterToScreen()
		{
			this.CenterToParent(Screen.PrimaryScreen.Bounds);
		}
		public virtual void Dispose()
		{
			this.cms.Dispose();
		}
		public virtual void Hide()
		{
			this.cms.Close();
		}
		public virtual void Refresh()
		{
			this.cms.Refresh();
		}
		public virtual void Show()
		{
			// Reopens at whatever Location was last set or left.
			this.cms.Show(this.cms.Location);
		}
		public virtual void Show(Point location)
		{
			this.cms.Show(location);
		}
		/// <summary>
		/// Subclasses that override these On methods must call the base method, or subscribers to
		/// the public event are never notified.
		/// </summary>
		protected virtual void OnDisposed(EventArgs e)
		{
			if(this.disposed != null)
				this.disposed(this, e);
		}
		protected virtual void OnMouseClick(MouseEventArgs e)
		{
			if(this.mouseClick != null)
				this.mouseClick(this, e);
		}
		protected virtual void OnMouseDoubleClick(MouseEventArgs e)
		{
			if(this.mouseDoubleClick != null)
				this.mouseDoubleClick(this, e);
		}
		protected virtual void OnMouseDown(MouseEventArgs e)
		{
			if(this.mouseDown != null)
				this.mouseDown(this, e);
		}
		protected virtual void OnMouseEnter(EventArgs e)
		{
			if(this.mouseEnter != null)
				this.mouseEnter(this, e);
		}
		protected virtual void OnMouseLeave(EventArgs e)
		{
			if(this.mouseLeave != null)
				this.mouseLeave(this, e);
		}
		protected virtual void OnMouseMove(MouseEventArgs e)
		{
			if(this.mouseMove != null)
				this.mouseMove(this, e);
		}
		protected virtual void OnMouseUp(MouseEventArgs e)
		{
			if(this.mouseUp != null)
				this.mouseUp(this, e);
		}
		protected virtual void OnPaint(PaintEventArgs e)
		{
			if(this.paint != null)
				this.paint(this, e);
		}
		protected virtual void OnSizeChanged(EventArgs e)
		{
			if(this.sizeChanged != null)
				this.sizeChanged(this, e);
		}
		protected virtual void OnVisibleChanged(EventArgs e)
		{
			if(this.visibleChanged != null)
				this.visibleChanged(this, e);
		}
		private void OnInternalDisposed(object sender, EventArgs e)
		{
			this.OnDisposed(e);
		}
		private void OnInternalMouseClick(object sender, MouseEventArgs e)
		{
			this.OnMouseClick(e);
		}
		private void OnInternalMouseDoubleClick(object sender, MouseEventArgs e)
		{
			this.OnMouseDoubleClick(e);
		}
		private void OnInternalMouseDown(object sender, MouseEventArgs e)
		{
			this.OnMouseDown(e);
		}
		private void OnInternalMouseEnter(object sender, EventArgs e)
		{
			this.OnMouseEnter(e);
		}
		private void OnInternalMouseLeave(object sender, EventArgs e)
		{
			this.OnMouseLeave(e);
		}
		private void OnInternalMouseMove(object sender, MouseEventArgs e)
		{
			this.OnMouseMove(e);
		}
		private void OnInternalMouseUp(object sender, MouseEventArgs e)
		{
			this.OnMouseUp(e);
		}
		private void OnInternalPaint(object sender, PaintEventArgs e)
		{
			this.DrawBackground(e.Graphics);

			// The clip excludes the one-pixel frame, so subclass painting in OnPaint cannot draw
			// over the border.
			e.Graphics.SetClip(new Rectangle(1, 1, this.cms.Width - 2, this.cms.Height - 2));

			this.OnPaint(e);
		}
		private void OnInternalSizeChanged(object sender, EventArgs e)
		{
			this.OnSizeChanged(e);
		}
		private void OnInternalVisibleChanged(object sender, EventArgs e)
		{
			this.OnVisibleChanged(e);
		}
		private void DrawBackground(Graphics g)
		{
			Brush brush = new SolidBrush(this.cms.BackColor);
			// The fill and the frame both cover Width - 1 by Height - 1. The frame is drawn last,
			// so it lies on the fill's outer edge.
			g.FillRectangle(brush, 0, 0, this.cms.Width - 1, this.cms.Height - 1);
			brush.Dispose();

			g.DrawRectangle(Pens.Gray, 0, 0, this.cms.Width - 1, this.cms.Height - 1);
		}
		private Size GetMaxMaximumSize()
		{
			int height = SystemInformation.VirtualScreen.Height;
			int width = SystemInformation.VirtualScreen.Width;

			// Both dimensions shrink by 2. For a 3840 by 1080 virtual screen, the limit is 3838 by
			// 1078.
			height -= 2;

			return new Size(width - 2, height);
		}
		private void SetMaximumSize(Size maximumSize)
		{
			Size max = this.GetMaxMaximumSize();

			// Each dimension is clamped separately. With the limit above, a request of 5000 by 500
			// becomes 3838 by 500.
			if(maximumSize.Height > max.Height)
				maximumSize.Height = max.Height;
			if(maximumSize.Width > max.Width)
				maximumSize.Width = max.Width;

			this.cms.MaximumSize = maximumSize;
		}
	}
}
