/*
 * A spinning selection wheel. It draws a circular list of strings on a child DoubleBufferedControl
 * that fills the boxed control, with the selected string centred between two lines. The shown
 * position is a fractional animationIndex. Painting places each item by its shortest distance
 * around the ring from that position. Keys, the mouse wheel and dragging move the position step by
 * step through SetAnimationIndex, and SetSelectedIndex then snaps it to a whole index. Events from
 * the inner control are passed on to the matching On* methods. The background colour tints a
 * surface bitmap that is painted into the buffer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SharpAccessory;
using SharpAccessory.Collections;

namespace SharpAccessory.VisualComponents
{
	public class Wheel : WheelBase
	{
		/// <summary>
		/// Raises Changed after each mutating call it overrides, so that the wheel can clamp its
		/// selection and repaint.
		/// </summary>
		public class ItemCollection : Collection<string>
		{
			public event EventHandler Changed;

			public override void Add(string item)
			{
				base.Add(item);
				OnChanged(new EventArgs());
			}
			public override void AddRange(string[] items)
			{
				base.AddRange(items);
				OnChanged(new EventArgs());
			}
			public override void Clear()
			{
				base.Clear();
				OnChanged(new EventArgs());
			}
			public override void Insert(int index, string item)
			{
				base.Insert(index, item);
				OnChanged(new EventArgs());
			}
			public override void Remove(string item)
			{
				base.Remove(item);
				OnChanged(new EventArgs());
			}
			public override void RemoveAt(int index)
			{
				base.RemoveAt(index);
				OnChanged(new EventArgs());
			}
			public override void Sort(IComparer<string> comparer)
			{
				base.Sort(comparer);
				OnChanged(new EventArgs());
			}
			public override void Sort(int index, int count, IComparer<string> comparer)
			{
				base.Sort(index, count, comparer);
				OnChanged(new EventArgs());
			}
			public override void Sort(Comparison<string> comparison)
			{
				base.Sort(comparison);
				OnChanged(new EventArgs());
			}
			protected virtual void OnChanged(EventArgs e)
			{
				if(Changed != null)
				{
					Changed(this, e);
				}
			}
		}

		private ItemCollection items;
		private int selectedIndex;
		private Color foreColor;
		private bool showLines;
		private Font font;
		/// <summary>
		/// The font created by the constructor; SetFont disposes it when a different font is set.
		/// </summary>
		private Font ownFont;
		private DoubleBufferedControl wheel;
		/// <summary>
		/// The fractional position on screen, from 0 up to items.Count. It equals selectedIndex
		/// whenever no movement is in progress.
		/// </summary>
		private double animationIndex;
		/// <summary>
		/// The exact bounds of "A" in the current font. Items sit 2 × Height pixels apart, and this
		/// value also sets the step sizes.
		/// </summary>
		private Rectangle fontSize;
		/// <summary>
		/// Where the left button went down; a drag offset is measured from this point.
		/// </summary>
		private Point mouseDown;
		private Bitmap surface;
		private bool isMouseDown;

		public override Color BackColor
		{
			get
			{
				return InnerControl.BackColor;
			}
			set
			{
				SetBackColor(value);
			}
		}
		public virtual BorderStyle BorderStyle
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
		public virtual bool Enabled
		{
			get
			{
				return InnerControl.Enabled;
			}
			set
			{
				InnerControl.Enabled = value;
			}
		}
		public virtual Font Font
		{
			get
			{
				return font;
			}
			set
			{
				SetFont(value);
			}
		}
		public virtual Color ForeColor
		{
			get
			{
				return foreColor;
			}
			set
			{
				SetForeColor(value);
			}
		}
		public virtual int SelectedIndex
		{
			get
			{
				return selectedIndex;
			}
			set
			{
				SetSelectedIndex(value);
			}
		}
		public virtual bool ShowLines
		{
			get
			{
				return showLines;
			}
			set
			{
				SetShowLines(value);
			}
		}

		public double AnimationIndex
		{
			get
			{
				return animationIndex;
			}
		}
		public bool Focused
		{
			get
			{
				return wheel.Focused;
			}
		}
		public ItemCollection Items
		{
			get
			{
				return items;
			}
		}

		public Wheel()
		{
			InnerControl.BorderStyle = BorderStyle.Fixed3D;
			InnerControl.BackColor = Color.White;

			wheel = new DoubleBufferedControl();
			wheel.SetStyle(ControlStyles.UserMouse, true);
			wheel.Parent = InnerControl;
			wheel.Dock = DockStyle.Fill;
			wheel.MouseDoubleClick += new MouseEventHandler(OnInternalMouseDoubleClick);
			wheel.EnabledChanged += new EventHandler(OnInternalEnabledChanged);
			wheel.PreviewKeyDown += new PreviewKeyDownEventHandler(OnInternalPreviewKeyDown);
			wheel.PaintBuffer += new PaintEventHandler(OnInternalPaintBuffer);
			wheel.MouseClick += new MouseEventHandler(OnInternalMouseClick);
			wheel.MouseEnter += new EventHandler(OnInternalMouseEnter);
			wheel.MouseLeave += new EventHandler(OnInternalMouseLeave);
			wheel.MouseWheel += new MouseEventHandler(OnInternalMouseWheel);
			wheel.LostFocus += new EventHandler(OnInternalLostFocus);
			wheel.MouseDown += new MouseEventHandler(OnInternalMouseDown);
			wheel.MouseMove += new MouseEventHandler(OnInternalMouseMove);
			wheel.GotFocus += new EventHandler(OnInternalGotFocus);
			wheel.KeyPress += new KeyPressEventHandler(OnInternalKeyPress);
			wheel.KeyDown += new KeyEventHandler(OnInternalKeyDown);
			wheel.MouseUp += new MouseEventHandler(OnInternalMouseUp);
			wheel.KeyUp += new KeyEventHandler(OnInternalKeyUp);
			wheel.Paint += new PaintEventHandler(OnInternalPaint);

			items = new ItemCollection();
			items.Changed += new EventHandler(OnInternalItemsChanged);

			surface = Internals.Resources.LoadAsImage(Resources.InternalResource.Wheel_Surface);

			font = ownFont = new Font("Microsoft Sans Serif", 12.0F, FontStyle.Bold);
			fontSize = VisualComponent.MeasureStringExact("A", font);

			foreColor = Color.Black;
			selectedIndex = 0;
			showLines = true;
		}
		~Wheel()
		{
			Dispose();
		}

		/// <summary>
		/// Always runs 2 × fontSize.Height steps of change / (2 × Height) items each. Every step
		/// repaints synchronously, so the loop itself is the animation. Example with change 2 and
		/// height 10: s is 0.1 and a is 20, so the position goes from selectedIndex to
		/// selectedIndex + 1.9. Then selectedIndex + 2, wrapped into range, is selected.
		/// </summary>
		public virtual void Animate(int change)
		{
			EnsureNotDisposed();

			double s, a;
			double distance = Math.Abs(change);
			double direction = Math.Sign(change);

			s = distance / (2.0F * fontSize.Height);
			a = distance / s;

			for(int i = 0; i < a; i++)
			{
				double index = selectedIndex + direction * i * s;
				index = AlignIndex(index);
				SetAnimationIndex(index);
			}
			SetSelectedIndex(AlignIndex(selectedIndex + change));
		}
		public override void Dispose()
		{
			if(surface != null)	surface.Dispose();
			base.Dispose();
		}
		public virtual bool Focus()
		{
			return wheel.Focus();
		}
		public virtual void Refresh()
		{
			wheel.Refresh();
		}

		/// <summary>
		/// Item changes can leave the selection out of range, so it is clamped here before handlers
		/// run.
		/// </summary>
		private void OnInternalItemsChanged(object sender, EventArgs e)
		{
			// Clamps into the new range; with no items the index becomes 0. The animation position
			// takes the clamped index, as in SetSelectedIndex, and a moved index is reported.
			int oldIndex = selectedIndex;
			selectedIndex = Math.Max(Math.Min(selectedIndex, items.Count - 1), 0);
			animationIndex = selectedIndex;
			wheel.Refresh();
			OnItemsChanged(e);
			if(selectedIndex != oldIndex)	OnSelectedIndexChanged(new EventArgs());
		}

		/// <summary>
		/// Rebuilds the buffer so the background switches between the normal and the greyed
		/// surface.
		/// </summary>
		private void OnInternalEnabledChanged(object sender, EventArgs e)
		{
			wheel.RefreshBuffer();
		}
		private void OnInternalGotFocus(object sender, EventArgs e)
		{
			OnGotFocus(e);
		}
		/// <summary>
		/// Host KeyDown handlers run first and can set Handled to stop the wheel moving. Otherwise
		/// a mapped key moves the wheel, and its key press is suppressed.
		/// </summary>
		private void OnInternalKeyDown(object sender, KeyEventArgs e)
		{
			OnKeyDown(e);
			int change = GetChange(e.KeyData);

			if(!e.Handled && change != 0)
			{
				e.SuppressKeyPress = true;
				e.Handled = true;
				Animate(change);
			}
		}
		private void OnInternalKeyPress(object sender, KeyPressEventArgs e)
		{
			OnKeyPress(e);
		}
		private void OnInternalKeyUp(object sender, KeyEventArgs e)
		{
			OnKeyUp(e);
		}
		private void OnInternalLostFocus(object sender, EventArgs e)
		{
			OnLostFocus(e);
		}
		private void OnInternalMouseClick(object sender, MouseEventArgs e)
		{
			OnMouseClick(e);
		}
		private void OnInternalMouseDoubleClick(object sender, MouseEventArgs e)
		{
			OnMouseDoubleClick(e);
		}
		private void OnInternalMouseDown(object sender, MouseEventArgs e)
		{
			OnMouseDown(e);

			if(e.Button == MouseButtons.Left)
			{
				mouseDown = e.Location;
				isMouseDown = true;
			}
		}
		private void OnInternalMouseEnter(object sender, EventArgs e)
		{
			OnMouseEnter(e);
		}
		/// <summary>
		/// While the left button is held, the vertical drag moves the shown position by one item
		/// per 2 × fontSize.Height pixels, wrapped. For example, dragging down 40 px with height 10
		/// moves it back 2 items. Only animationIndex changes here; the selection is set on
		/// release.
		/// </summary>
		private void OnInternalMouseMove(object sender, MouseEventArgs e)
		{
			OnMouseMove(e);

			if(isMouseDown)
			{
				double index;
				double step = 1.0 / (2.0F * fontSize.Height);
				double change = e.Y - mouseDown.Y;
	
				index = selectedIndex - change * step;
				index = AlignIndex(index);
				SetAnimationIndex(index);
			}
		}
		private void OnInternalMouseLeave(object sender, EventArgs e)
		{
			OnMouseLeave(e);
		}
		/// <summary>
		/// Rounds the dragged position to the nearest item and steps toward it by s items per
		/// repaint, the shorter way around the ring, until within s. Then it selects that item and
		/// finally forwards MouseUp. Example with 5 items at 4.6: 5 wraps to 0 and diff is 4.6.
		/// Since 5 − 4.6 &lt; 4.6, the direction flips to +1, and the position runs 4.6, 4.65 and
		/// so on until it wraps to 0.
		/// </summary>
		private void OnInternalMouseUp(object sender, MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				isMouseDown = false;

				double i, s, diff, dir;
				int index = (int)System.Math.Round(animationIndex);
				
				index = AlignIndex(index);
				s = 1.0 / (2.0F * fontSize.Height);
				dir = System.Math.Sign(index - animationIndex);
				diff = System.Math.Abs(index - animationIndex);

				if(items.Count - diff < diff)	dir *= -1.0F;

				while(true)
				{
					i = animationIndex + dir * s;
					i = AlignIndex(i);

					if(System.Math.Abs(i - index) <= s)	break;
					SetAnimationIndex(i);
				}
				SetSelectedIndex(index);
			}
			OnMouseUp(e);
		}
		/// <summary>
		/// One full notch moves the wheel one item, and scrolling forward raises the index. A
		/// partial delta from a fine-grained wheel truncates to 0.
		/// </summary>
		private void OnInternalMouseWheel(object sender, MouseEventArgs e)
		{
			OnMouseWheel(e);
			Animate(e.Delta / SystemInformation.MouseWheelScrollDelta);
		}
		/// <summary>
		/// The item at animationIndex is centred vertically, and the others sit 2 × fontSize.Height
		/// apart by their ring distance. For example, with 10 items at 0, item 9 has diff 9,
		/// wrapped to 1 with the direction flipped, so it is drawn one slot above. Items whose line
		/// falls outside the control are neither measured nor drawn. Text uses alpha 175 of the
		/// fore colour, and the lines use alpha 50 at centre ± Height, framing the selected slot.
		/// </summary>
		private void OnInternalPaint(object sender, PaintEventArgs e)
		{
			Rectangle textSize;
			SolidBrush sb = new SolidBrush(Color.FromArgb(175, foreColor));

			int y = (wheel.Height - fontSize.Height) / 2 - fontSize.Y;

			for(int i = 0; i < items.Count; i++)
			{
				string str = items[i];
				double dir = System.Math.Sign(i - animationIndex);
				double diff = System.Math.Abs(i - animationIndex);
				double diff2 = items.Count - diff;

				if(diff2 < diff)
				{
					dir *= -1.0F;
					diff = diff2;
				}
				int lineY = (int)(y + dir * diff * 2.0F * fontSize.Height + 0.5F);

				if(lineY >= 0 - fontSize.Height - fontSize.Y && lineY <= wheel.Height)
				{
					textSize = VisualComponent.MeasureStringExact(str, this.font);

					int x = (wheel.Width - textSize.Width) / 2 - textSize.X;
					e.Graphics.DrawString(str, this.font, sb, x, lineY);
				}
			}
			sb.Dispose();

			if(showLines)
			{
				int space = (int)(VisualComponent.OptimalScalingFactor * 3.0F);
				Pen bp = new Pen(Color.FromArgb(50, foreColor));

				int top = wheel.Height / 2 - fontSize.Height;
				int bottom = wheel.Height / 2 + fontSize.Height;

				e.Graphics.DrawLine(bp, space, top, wheel.Width - space - 1, top);
				e.Graphics.DrawLine(bp, space, bottom, wheel.Width - space - 1, bottom);

				bp.Dispose();
			}
			OnPaint(e);
		}
		/// <summary>
		/// Paints the surface as one-pixel-wide columns at full height across the width, greyed
		/// when the wheel is disabled. A copy is drawn and disposed each time, so the surface field
		/// stays intact.
		/// </summary>
		private void OnInternalPaintBuffer(object sender, PaintEventArgs e)
		{
			if(wheel.IsDisposed)	return;
			Bitmap bitmap;

			if(!wheel.Enabled)	bitmap = VisualComponent.DisableImage(surface);
			else				bitmap = new Bitmap(surface);

			for(int i = 0; i < wheel.Width; i++)
			{
				e.Graphics.DrawImage(bitmap, i, 0, 1, wheel.Height);
			}
			bitmap.Dispose();
		}
		/// <summary>
		/// Marks Up and Down as input keys so they reach KeyDown instead of moving focus.
		/// </summary>
		private void OnInternalPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			if(e.KeyCode == Keys.Down)	e.IsInputKey = true;
			if(e.KeyCode == Keys.Up)	e.IsInputKey = true;
		}

		/// <summary>
		/// Wraps into 0 up to items.Count, exclusive. C#'s % keeps the dividend's sign, so
		/// negatives are shifted up. With 5 items, -1.5 becomes 3.5 and 7 becomes 2. With no items
		/// the result is 0.
		/// </summary>
		private double AlignIndex(double index)
		{
			if(items.Count == 0)	return 0.0F;
			index %= items.Count;
			if(index < 0)	index += items.Count;
			return index;
		}
		private int AlignIndex(int index)
		{
			if(items.Count == 0)	return 0;
			index %= items.Count;
			if(index < 0)	index += items.Count;
			return index;
		}

		/// <summary>
		/// Up, Page Up (Prior) and the plus keys raise the index by one, and Down, Page Down (Next)
		/// and the minus keys lower it. KeyData includes modifiers, so Shift+Up and similar
		/// combinations give 0.
		/// </summary>
		private int GetChange(Keys keys)
		{
			if(keys == Keys.OemMinus)	return -1;
			if(keys == Keys.Subtract)	return -1;
			if(keys == Keys.Next)		return -1;
			if(keys == Keys.Oemplus)	return 1;
			if(keys == Keys.Prior)		return 1;
			if(keys == Keys.Down)		return -1;
			if(keys == Keys.Add)		return 1;
			if(keys == Keys.Up)		return 1;
			return 0;
		}

		/// <summary>
		/// Reloads the original surface and scales each channel of the given colour by the pixel's
		/// red value taken as a brightness from 0 to 1. For example, red 128 with White gives about
		/// 128,128,128. The result is written opaque into the existing surface.
		/// </summary>
		private void UpdateSurface(Color color)
		{
			int w, h;
			Bitmap img = Internals.Resources.LoadAsImage(Resources.InternalResource.Wheel_Surface);
			h = surface.Height;
			w = surface.Width;

			for(int y = 0; y < h; y++)
			{
				for(int x = 0; x < w; x++)
				{
					Color origColor = img.GetPixel(x, y);
					double br = origColor.R / 255.0;
					int r = (int)(br * color.R);
					int g = (int)(br * color.G);
					int b = (int)(br * color.B);

					surface.SetPixel(x, y, Color.FromArgb(r, g, b));
				}
			}
			img.Dispose();
		}

		/// <summary>
		/// No range check is made here; every caller wraps the value with AlignIndex first. Refresh
		/// repaints at once, so the stepping loops show each step.
		/// </summary>
		private void SetAnimationIndex(double animationIndex)
		{
			this.animationIndex = animationIndex;

			wheel.Refresh();
			OnAnimationIndexChanged(new EventArgs());
		}
		/// <summary>
		/// The painted background comes from the surface, so the surface is re-tinted and the
		/// buffer rebuilt.
		/// </summary>
		private void SetBackColor(Color backColor)
		{
			EnsureNotDisposed();

			InnerControl.BackColor = backColor;
			UpdateSurface(backColor);
			wheel.RefreshBuffer();
		}
		/// <summary>
		/// fontSize is measured again because item spacing and step sizes depend on it.
		/// </summary>
		private void SetFont(Font font)
		{
			Accessory.EnsureNotNull("Font", font);

			// The wheel's own font is disposed once another takes its place.
			if(font != ownFont)	ownFont.Dispose();
			this.font = font;
			this.fontSize = VisualComponent.MeasureStringExact("A", font);
			wheel.Refresh();
		}
		private void SetForeColor(Color foreColor)
		{
			this.foreColor = foreColor;
			wheel.Refresh();
		}
		/// <summary>
		/// The allowed range is 0 to Count − 1, or just 0 when there are no items. animationIndex
		/// snaps to the new value, ending any in-between position. SelectedIndexChanged fires even
		/// when the value is unchanged.
		/// </summary>
		private void SetSelectedIndex(int selectedIndex)
		{
			Accessory.CheckArgument("SelectedIndex", selectedIndex, 0, Math.Max(items.Count - 1, 0));

			this.selectedIndex = selectedIndex;
			this.animationIndex = selectedIndex;
			wheel.Refresh();
			OnSelectedIndexChanged(new EventArgs());
		}
		private void SetShowLines(bool showLines)
		{
			this.showLines = showLines;
			wheel.Refresh();
		}
		private void EnsureNotDisposed()
		{
			if(IsDisposed)	throw new ObjectDisposedException("Wheel");
		}
	}
}
