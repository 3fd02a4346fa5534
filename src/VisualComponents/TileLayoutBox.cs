/*
 * Arranges the children of a wrapped FlowLayoutPanelEx as tiles of one shared size that fill its
 * client area. PerformLayout picks that size with GetTileSize and applies it to every child,
 * together with the spacing margin and the size limits. It runs again when the panel resizes, when
 * a child is added, removed or changes visibility, and when a tile setting changes. SuspendLayout
 * sets a flag that makes PerformLayout return early until ResumeLayout clears it and lays out
 * once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SharpAccessory;
using SharpAccessory.Resources;

namespace SharpAccessory.VisualComponents
{
	public sealed class TileLayoutBox : BoxedControl<FlowLayoutPanelEx>
	{
		private const int DEFAULT_TILESPACING = 5;

		private PaintEventHandler paint;
		private Size maximumTileSize;
		private Size minimumTileSize;
		private int tileSpacing;
		private bool isLayoutSuspended;

		public BorderStyle BorderStyle
		{
			get
			{
				return InnerControl.BorderStyle;
			}
			set
			{
				InnerControl.BorderStyle = value;
			}
		}
		public Size ClientSize
		{
			get
			{
				return InnerControl.ClientSize;
			}
			set
			{
				InnerControl.ClientSize = value;
			}
		}
		public ContextMenuStrip ContextMenuStrip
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
		public Size MaximumTileSize
		{
			get
			{
				return maximumTileSize;
			}
			set
			{
				SetMaximumTileSize(value);
			}
		}
		public Size MinimumTileSize
		{
			get
			{
				return minimumTileSize;
			}
			set
			{
				SetMinimumTileSize(value);
			}
		}
		public int TileSpacing
		{
			get
			{
				return tileSpacing;
			}
			set
			{
				SetTileSpacing(value);
			}
		}

		public Control.ControlCollection Controls
		{
			get
			{
				return InnerControl.Controls;
			}
		}
		public bool IsLayoutSuspended
		{
			get
			{
				return isLayoutSuspended;
			}
		}

		/// <summary>
		/// Handlers receive the panel's paint events with this box as the sender.
		/// </summary>
		public event PaintEventHandler Paint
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

		/// <summary>
		/// The panel does not scale its children, because tiles are sized here. The default spacing
		/// is multiplied by the display scaling factor. The maximum tile size starts at
		/// short.MaxValue, the largest value the setters accept.
		/// </summary>
		public TileLayoutBox() : base(new FlowLayoutPanelEx())
		{
			InnerControl.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			InnerControl.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			InnerControl.SetStyle(ControlStyles.ResizeRedraw, true);
			InnerControl.SetScaleChildren(false);
			InnerControl.AutoScroll = true;
			InnerControl.ClientSizeChanged += delegate{PerformLayout();};
			InnerControl.ControlRemoved += new ControlEventHandler(OnControlRemoved);
			InnerControl.ControlAdded += new ControlEventHandler(OnControlAdded);
			InnerControl.Paint += new PaintEventHandler(OnPaint);
			tileSpacing = (int)(DEFAULT_TILESPACING * VisualComponent.OptimalScalingFactor);
			maximumTileSize = new Size(short.MaxValue, short.MaxValue);
			minimumTileSize = Size.Empty;
		}
		
		/// <summary>
		/// Right and bottom padding on the panel plus a top-left margin on each tile leave
		/// tileSpacing between tiles and at every edge. Dock and AutoSize are reset because either
		/// would override the fixed size. Each property is written only when it differs, so
		/// unchanged tiles see no property change.
		/// </summary>
		public void PerformLayout()
		{
			EnsureNotDisposed();
			if(isLayoutSuspended)	return;

			InnerControl.SuspendLayout();
			InnerControl.Padding = new Padding(0, 0, tileSpacing, tileSpacing);
			Control control;
			Padding margin = new Padding(tileSpacing, tileSpacing, 0, 0);
			Size tileSize = GetTileSize();
	
			for(int i = 0; i < InnerControl.Controls.Count; i++)
			{
				control = InnerControl.Controls[i];

				if(control.MaximumSize.Height != maximumTileSize.Height)	control.MaximumSize = maximumTileSize;
				if(control.MinimumSize.Height != minimumTileSize.Height)	control.MinimumSize = minimumTileSize;
				if(control.MaximumSize.Width  != maximumTileSize.Width)		control.MaximumSize = maximumTileSize;
				if(control.MinimumSize.Width  != minimumTileSize.Width)		control.MinimumSize = minimumTileSize;
				if(control.Dock != DockStyle.None)	control.Dock = DockStyle.None;
				if(control.AutoSize != false)		control.AutoSize = false;
				if(control.Margin != margin)		control.Margin = margin;
				if(control.Size != tileSize)		control.Size = tileSize;
			}
			InnerControl.ResumeLayout(true);
			InnerControl.PerformLayout();
		}
		public void Refresh()
		{
			InnerControl.Refresh();
		}
		/// <summary>
		/// Passes false to the panel because the full PerformLayout that follows does the layout.
		/// </summary>
		public void ResumeLayout()
		{
			isLayoutSuspended = false;
			InnerControl.ResumeLayout(false);
			PerformLayout();
		}
		public void SuspendLayout()
		{
			isLayoutSuspended = true;
			InnerControl.SuspendLayout();
		}

		/// <summary>
		/// VisibleChanged is hooked while a child is in the panel, so hiding or showing a tile
		/// re-tiles the panel; removing the child unhooks it.
		/// </summary>
		private void OnControlAdded(object sender, ControlEventArgs e)
		{
			e.Control.VisibleChanged += new EventHandler(OnControlVisibleChanged);
			PerformLayout();
		}
		private void OnControlRemoved(object sender, ControlEventArgs e)
		{
			e.Control.VisibleChanged -= new EventHandler(OnControlVisibleChanged);
			PerformLayout();
		}
		private void OnControlVisibleChanged(object sender, EventArgs e)
		{
			PerformLayout();
		}
		private void OnPaint(object sender, PaintEventArgs e)
		{
			if(paint != null)	paint(this, e);
		}
	
		/// <summary>
		/// Tries every column count from 1 to n visible children, with rows equal to n divided by
		/// columns rounded up, and skips any size outside the limits. A layout that leaves two or
		/// more cells empty scores 0. Any other layout scores its short side over its long side,
		/// and the first highest score wins. If no layout fits, minimumTileSize is returned.
		/// Example with 3 children, a 320x110 area and spacing 5: one column gives 310x30, two
		/// columns give 152x47 (0.31), and three columns give 100x100 (1.0), which is chosen.
		/// </summary>
		private Size GetTileSize()
		{
			int numControls = GetNumVisibleControls();
			if(numControls == 0)	return Size.Empty;

			int width, height;
			double bestRatio, ratio, longSide, shortSide;
			Size size = minimumTileSize;
			bestRatio = -1.0F;

			for(int column = 1; column <= numControls; column++)
			{
				int row = (numControls + column - 1) / column;

				width  = (InnerControl.ClientSize.Width  - tileSpacing) / column - tileSpacing;
				height = (InnerControl.ClientSize.Height - tileSpacing) / row - tileSpacing;

				if(height < minimumTileSize.Height || height > maximumTileSize.Height)
				{	continue;
				}
				if(width < minimumTileSize.Width || width > maximumTileSize.Width)
				{	continue;
				}
				longSide = Math.Max(width, height);
				shortSide = Math.Min(width, height);

				if(row * column - numControls < 2)	ratio = shortSide / longSide;
				else								ratio = 0.0F;

				if(ratio > bestRatio)
				{
					size = new Size(width, height);
					bestRatio = ratio;
				}
			}
			return size;
		}
		private int GetNumVisibleControls()
		{
			int numControls = 0;

			for(int i = 0; i < InnerControl.Controls.Count; i++)
			{
				if(InnerControl.Controls[i].Visible)	numControls++;
			}
			return numControls;
		}

		/// <summary>
		/// Each dimension is checked against 0 to short.MaxValue, and a new limit re-tiles at once.
		/// </summary>
		private void SetMaximumTileSize(Size maximumTileSize)
		{	EnsureNotDisposed();
			Accessory.CheckArgument("MaximumTileSize.Height", maximumTileSize.Height, 0, short.MaxValue);
			Accessory.CheckArgument("MaximumTileSize.Width", maximumTileSize.Width, 0, short.MaxValue);
			this.maximumTileSize = maximumTileSize;
			PerformLayout();
		}
		private void SetMinimumTileSize(Size minimumTileSize)
		{	EnsureNotDisposed();
			Accessory.CheckArgument("MinimumTileSize.Height", minimumTileSize.Height, 0, short.MaxValue);
			Accessory.CheckArgument("MinimumTileSize.Width", minimumTileSize.Width, 0, short.MaxValue);
			this.minimumTileSize = minimumTileSize;
			PerformLayout();
		}
		private void SetTileSpacing(int tileSpacing)
		{	EnsureNotDisposed();
			Accessory.CheckArgument("TileSpacing", tileSpacing, 0, short.MaxValue);
			this.tileSpacing = tileSpacing;
			PerformLayout();
		}
		private void EnsureNotDisposed()
		{	if(base.IsDisposed)	throw new ObjectDisposedException("TileLayoutBox");
		}
	}
}
