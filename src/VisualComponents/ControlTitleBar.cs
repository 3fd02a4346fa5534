/*
 * Builds a title strip: a top-docked panel whose back colour shows as a one-pixel line below a
 * child DoubleBufferedControl that fills the rest. The child's buffer is painted with a horizontal
 * gradient from GradientColor to a lighter end colour, then Text in Font and ForeColor. Each
 * public property goes through a Set method that stores the value, rebuilds the buffer and raises
 * its change event. The child's mouse events are re-raised with the bar as sender.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SharpAccessory.VisualComponents
{
	public sealed class ControlTitleBar : BoxedControl<PanelEx>
	{
		private static readonly Color DEFAULT_GRADIENT_COLOR = Color.FromArgb(0, 80, 220);
		private static readonly Color DEFAULT_FORE_COLOR = Color.FromArgb(255, 255, 255);
		private static readonly Color DEFAULT_BACK_COLOR = Color.FromArgb(200, 200, 200);

		/// <summary>
		/// The amount added to each colour channel to get the gradient's end colour; see
		/// GetOptimalEndColor.
		/// </summary>
		private static readonly int END_COLOR_PLUS = 100;

		public Font Font
		{
			set
			{
				SetFont(value);
			}

			get
			{
				return font;
			}
		}

		public Color ForeColor
		{
			set
			{
				SetForeColor(value);
			}

			get
			{
				return foreColor;
			}
		}

		public Color GradientColor
		{
			set
			{
				SetGradientColor(value);
			}

			get
			{
				return gradientColor;
			}
		}

		public string Text
		{
			set
			{
				SetText(value);
			}

			get
			{
				return text;
			}
		}

		public event EventHandler FontChanged
		{
			add
			{
				this.fontChanged += value;
			}

			remove
			{
				this.fontChanged -= value;
			}
		}

		public event EventHandler ForeColorChanged
		{
			add
			{
				this.foreColorChanged += value;
			}

			remove
			{
				this.foreColorChanged -= value;
			}
		}

		public event EventHandler GradientColorChanged
		{
			add
			{
				this.gradientColorChanged += value;
			}

			remove
			{
				this.gradientColorChanged -= value;
			}
		}

		public event MouseEventHandler MouseClick
		{
			add
			{
				this.mouseClick += value;
			}

			remove
			{
				this.mouseClick -= value;
			}
		}

		public event MouseEventHandler MouseDoubleClick
		{
			add
			{
				this.mouseDoubleClick += value;
			}

			remove
			{
				this.mouseDoubleClick -= value;
			}
		}

		public event MouseEventHandler MouseDown
		{
			add
			{
				this.mouseDown += value;
			}

			remove
			{
				this.mouseDown -= value;
			}
		}

		public event EventHandler MouseEnter
		{
			add
			{
				this.mouseEnter += value;
			}

			remove
			{
				this.mouseEnter -= value;
			}
		}

		public event EventHandler MouseLeave
		{
			add
			{
				this.mouseLeave += value;
			}

			remove
			{
				this.mouseLeave -= value;
			}
		}

		public event MouseEventHandler MouseMove
		{
			add
			{
				this.mouseMove += value;
			}

			remove
			{
				this.mouseMove -= value;
			}
		}

		public event MouseEventHandler MouseUp
		{
			add
			{
				this.mouseUp += value;
			}

			remove
			{
				this.mouseUp -= value;
			}
		}

		public event EventHandler TextChanged
		{
			add
			{
				this.textChanged += value;
			}

			remove
			{
				this.textChanged -= value;
			}
		}

		public ControlTitleBar() : base(new PanelEx())
		{
			// Both fields start on the same instance and part once SetFont assigns a different
			// font.
			this.font = this.ownFont = new Font("Microsoft Sans Serif", 8.25f);
			this.gradientColor = DEFAULT_GRADIENT_COLOR;
			this.foreColor = DEFAULT_FORE_COLOR;
			this.text = "";

			InnerControl.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			InnerControl.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			InnerControl.SetStyle(ControlStyles.ResizeRedraw, true);
			InnerControl.SetStyle(ControlStyles.Selectable, false);

			// The height is derived once here from the default font; later font changes repaint
			// the bar but do not resize it.
			InnerControl.Height = GetOptimalHeight(this.font);
			InnerControl.BackColor = DEFAULT_BACK_COLOR;
			InnerControl.IgnoreScaleControl = true;
			// With the child docked to fill, this bottom padding leaves a 1-pixel strip of the
			// gray back colour below the title.
			InnerControl.DockPadding.Bottom = 1;
			InnerControl.Dock = DockStyle.Top;

			this.dbcTitle = new DoubleBufferedControl();

			this.dbcTitle.SetStyle(ControlStyles.Selectable, false);
			this.dbcTitle.Dock = DockStyle.Fill;
			this.dbcTitle.Parent = InnerControl;

			// The mouse handlers sit on the child, which covers the panel except for the bottom
			// pixel, so input on that pixel is not reported.
			this.dbcTitle.MouseDoubleClick += OnInternalMouseDoubleClick;
			this.dbcTitle.PaintBuffer += OnInternalPaintBuffer;
			this.dbcTitle.MouseClick += OnInternalMouseClick;
			this.dbcTitle.MouseEnter += OnInternalMouseEnter;
			this.dbcTitle.MouseLeave += OnInternalMouseLeave;
			this.dbcTitle.MouseDown += OnInternalMouseDown;
			this.dbcTitle.MouseMove += OnInternalMouseMove;
			this.dbcTitle.MouseUp += OnInternalMouseUp;
		}

		/// <summary>
		/// Only the bar's own font is disposed, after the Disposed handlers have run. A font
		/// assigned through Font stays the caller's.
		/// </summary>
		protected override void OnDisposed(EventArgs e)
		{
			base.OnDisposed(e);

			this.ownFont.Dispose();
		}

		/// <summary>
		/// Event args pass through unchanged, and the child sits at the panel's top-left corner, so
		/// their coordinates match the bar's own.
		/// </summary>
		private void OnInternalMouseClick(object sender, MouseEventArgs e)
		{
			if (this.mouseClick != null)
			{
				this.mouseClick(this, e);
			}
		}

		private void OnInternalMouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (this.mouseDoubleClick != null)
			{
				this.mouseDoubleClick(this, e);
			}
		}

		private void OnInternalMouseDown(object sender, MouseEventArgs e)
		{
			if (this.mouseDown != null)
			{
				this.mouseDown(this, e);
			}
		}

		private void OnInternalMouseEnter(object sender, EventArgs e)
		{
			if (this.mouseEnter != null)
			{
				this.mouseEnter(this, e);
			}
		}

		private void OnInternalMouseLeave(object sender, EventArgs e)
		{
			if (this.mouseLeave != null)
			{
				this.mouseLeave(this, e);
			}
		}

		private void OnInternalMouseMove(object sender, MouseEventArgs e)
		{
			if (this.mouseMove != null)
			{
				this.mouseMove(this, e);
			}
		}

		private void OnInternalMouseUp(object sender, MouseEventArgs e)
		{
			if (this.mouseUp != null)
			{
				this.mouseUp(this, e);
			}
		}

		private void OnInternalPaintBuffer(object sender, PaintEventArgs e)
		{
			// The gradient is drawn first so the text lands on top of it; the clip rectangle here
			// is the whole child area.
			DrawGradientBackground(e.Graphics, e.ClipRectangle);
			DrawText(e.Graphics, e.ClipRectangle);
		}

		private void DrawGradientBackground(Graphics g, Rectangle r)
		{
			LinearGradientBrush b;
			Color c;

			c = GetOptimalEndColor(this.gradientColor);

			b = new LinearGradientBrush(r, this.gradientColor, c, LinearGradientMode.Horizontal);

			g.FillRectangle(b, r);

			b.Dispose();
		}

		private void DrawText(Graphics g, Rectangle r)
		{
			SolidBrush b;
			Rectangle s;
			int o;

			// A null Text or Font leaves only the gradient.
			if (this.text == null)
			{
				return;
			}

			if (this.font == null)
			{
				return;
			}

			s = VisualComponent.MeasureStringExact("A", this.font);

			// Example: if "A" measures 9 high, the bar is 18 high and the child 17, so o is (17 -
			// 9) / 2 = 4, leaving 4 pixels above and below. The same o serves as the left margin.
			o = (dbcTitle.ClientSize.Height - s.Height) / 2;

			b = new SolidBrush(this.foreColor);

			// Subtracting s.X and s.Y moves the measured rectangle of "A", rather than the draw
			// origin, to (o, o), assuming that rectangle is reported relative to the draw point.
			g.DrawString(this.text, this.font, b, o - s.X, o - s.Y);

			b.Dispose();
		}

		/// <summary>
		/// Raises each channel by END_COLOR_PLUS and clamps it at 255, so the default (0, 80, 220)
		/// becomes (100, 180, 255). Alpha is dropped, so the end colour is always opaque.
		/// </summary>
		private Color GetOptimalEndColor(Color color)
		{
			int b;
			int g;
			int r;

			r = color.R;
			g = color.G;
			b = color.B;

			if (r + ControlTitleBar.END_COLOR_PLUS < 255)
			{
				r = r + ControlTitleBar.END_COLOR_PLUS;
			}
			else
			{
				r = 255;
			}

			if (g + ControlTitleBar.END_COLOR_PLUS < 255)
			{
				g = g + ControlTitleBar.END_COLOR_PLUS;
			}
			else
			{
				g = 255;
			}

			if (b + ControlTitleBar.END_COLOR_PLUS < 255)
			{
				b = b + ControlTitleBar.END_COLOR_PLUS;
			}
			else
			{
				b = 255;
			}

			return Color.FromArgb(r, g, b);
		}

		private int GetOptimalHeight(Font f)
		{
			int h;

			h = VisualComponent.MeasureStringExact("A", f).Height;
			// The bar height 2h - h % 2 + 1 makes the child's height (the bar minus its 1-pixel
			// padding) exceed h by an even amount, so the centring in DrawText divides evenly. For
			// example, h of 9 gives 18 and h of 8 gives 17.
			h = 2 * h - h % 2;
			h++;

			return h;
		}

		/// <summary>
		/// Each setter repaints the buffer and then raises its event, even when the value is
		/// unchanged. The bar's own font is disposed once another takes its place.
		/// </summary>
		private void SetFont(Font font)
		{
			// Assigning null also disposes ownFont, and DrawText then draws no text.
			if (font != this.ownFont)
			{
				this.ownFont.Dispose();
			}

			this.font = font;

			this.dbcTitle.RefreshBuffer();

			if (this.fontChanged != null)
			{
				this.fontChanged(this, new EventArgs());
			}
		}

		private void SetForeColor(Color foreColor)
		{
			this.foreColor = foreColor;

			this.dbcTitle.RefreshBuffer();

			if (this.foreColorChanged != null)
			{
				this.foreColorChanged(this, new EventArgs());
			}
		}

		private void SetGradientColor(Color gradientColor)
		{
			this.gradientColor = gradientColor;

			this.dbcTitle.RefreshBuffer();

			if (this.gradientColorChanged != null)
			{
				this.gradientColorChanged(this, new EventArgs());
			}
		}

		private void SetText(string text)
		{
			this.text = text;

			this.dbcTitle.RefreshBuffer();

			if (this.textChanged != null)
			{
				this.textChanged(this, new EventArgs());
			}
		}

		private EventHandler gradientColorChanged;
		private EventHandler foreColorChanged;
		private EventHandler fontChanged;
		private EventHandler textChanged;
		private EventHandler mouseEnter;
		private EventHandler mouseLeave;

		private MouseEventHandler mouseClick;
		private MouseEventHandler mouseDoubleClick;
		private MouseEventHandler mouseDown;
		private MouseEventHandler mouseMove;
		private MouseEventHandler mouseUp;

		private Color gradientColor;
		private Color foreColor;
		private string text;
		private Font font;
		private Font ownFont;

		/// <summary>
		/// The child control that holds the buffer and receives all drawing and mouse input.
		/// </summary>
		private DoubleBufferedControl dbcTitle;
	}
}
