/*
 * Holds data series and turns them into a drawing. Data values are mapped to pixel positions
 * through an XyDiagramSurfaceLayout built from this surface, and Render draws the grid with its
 * labels and then each series as a scatter plot, histogram or connected graph. Changing the font,
 * the size or the data series replaces the layout through PerformLayout; ForeColor and TickColor
 * take effect on the next render without a new layout. An invalid layout, a NaN value or a value
 * outside the axis range maps to NaN, which the drawing and hit-testing steps treat as "skip this
 * point". With no data points a centred message is drawn instead, and with data but an invalid
 * layout a red crossed box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SharpAccessory.VisualComponents.Diagrams
{
	public class XyDiagramSurface
	{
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
				foreColor = value;
			}
		}

		public virtual Size Size
		{
			get
			{
				return size;
			}

			set
			{
				SetSize(value);
			}
		}

		public virtual Color TickColor
		{
			get
			{
				return tickColor;
			}

			set
			{
				tickColor = value;
			}
		}

		public XyDataSeriesCollection DataSeries
		{
			get
			{
				return dataSeries;
			}
		}

		public XyDiagramSurfaceLayout Layout
		{
			get
			{
				return layout;
			}
		}

		public XyBounds PreferredBounds
		{
			get
			{
				return preferredBounds;
			}
		}

		/// <summary>
		/// Margin around the no-data message in unscaled pixels. RenderNoData multiplies it by the
		/// optimal scaling factor.
		/// </summary>
		private const int NODATA_MARGIN = 5;

		/// <summary>
		/// Key looked up in Internals.Strings to get the no-data message text.
		/// </summary>
		private const string NoData = "XyDiagramSurface.NoData";

		private XyBounds preferredBounds;
		private Color foreColor;
		private Color tickColor;
		private Font font;
		private Size size;
		private XyDataSeriesCollection dataSeries;
		private XyDiagramSurfaceLayout layout;
		/// <summary>
		/// Bold font used only for the no-data message; font is the one used for the axis labels.
		/// </summary>
		private Font lFont;

		public XyDiagramSurface()
		{
			lFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
			font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			preferredBounds = XyBounds.Empty;
			tickColor = Color.LightGray;
			foreColor = Color.Black;
			size = Size.Empty;
			dataSeries = new XyDataSeriesCollection(new XyDataSeries[0]);
			// The layout is built last because it receives this surface, so the fields above are
			// set before it is created.
			layout = new XyDiagramSurfaceLayout(this);
		}

		public virtual void Clear()
		{
			SetDataSeries(new XyDataSeries[0]);
		}

		public virtual XyDataPoint[] GetDataPointsAt(Point p)
		{
			return GetDataPointsAt(p.X, p.Y);
		}

		public virtual XyDataPoint[] GetDataPointsAt(int x, int y)
		{
			// Hit testing needs a valid layout and a point inside the client bounds. Otherwise it
			// returns an empty array, not null.
			if (!layout.IsValid)
			{
				return new XyDataPoint[] { };
			}

			if (!layout.ClientBounds.Contains(x, y))
			{
				return new XyDataPoint[] { };
			}

			List<XyDataPoint> result = new List<XyDataPoint>();
			XyDataSeries series;
			float px, py;
			float dx, dy;
			double dist;
			XyDataPoint p;

			// Each point of every series is mapped to pixels and kept when its straight-line
			// distance from (x, y) is at most that series' DiamondRadius. For example, a point
			// mapped to (103, 54) lies 5 pixels from (100, 50), so it is hit when the radius is 5
			// or more. Results come in series order, then point order.
			for (int s = 0; s < dataSeries.Count; s++)
			{
				series = dataSeries[s];

				for (int d = 0; d < series.DataPoints.Count; d++)
				{
					p = series.DataPoints[d];
					px = XToClient(p.X);
					py = YToClient(p.Y);

					if (!float.IsNaN(px) && !float.IsNaN(py))
					{
						dx = Math.Abs(px - x);
						dy = Math.Abs(py - y);
						dist = Math.Sqrt(dx * dx + dy * dy);

						if (dist <= series.DiamondRadius)
						{
							result.Add(p);
						}
					}
				}
			}

			return result.ToArray();
		}

		public virtual void PerformLayout()
		{
			// A fresh layout object replaces the old one, so a Layout reference obtained earlier
			// keeps describing the previous state.
			layout = new XyDiagramSurfaceLayout(this);
		}

		public virtual PointF PointToClient(XyDataPoint p)
		{
			return PointToClient(p.X, p.Y);
		}

		public virtual PointF PointToClient(PointF p)
		{
			return PointToClient(p.X, p.Y);
		}

		/// <summary>
		/// Either coordinate comes back as NaN when the layout is invalid or the value lies outside
		/// that axis' range.
		/// </summary>
		public virtual PointF PointToClient(float x, float y)
		{
			x = XToClient(x);
			y = YToClient(y);

			return new PointF(x, y);
		}

		public virtual void Render(Graphics g)
		{
			Accessory.EnsureNotNull("g", g);

			// The no-data check comes first, so a surface without points shows the message even
			// when its layout is invalid.
			if (!ContainsData())
			{
				RenderNoData(g);
				return;
			}

			if (!layout.IsValid)
			{
				RenderInvalid(g);
				return;
			}

			// The grid is drawn before the series so the data sits on top of it. Series are drawn
			// in collection order, so later ones paint over earlier ones.
			RenderTicksX(g);
			RenderTicksY(g);

			XyDataSeries dataSeries;

			for (int d = 0; d < this.dataSeries.Count; d++)
			{
				dataSeries = this.dataSeries[d];

				// These are independent tests, so a series whose Style matches none of the three
				// styles is not drawn at all.
				if (dataSeries.Style == XyDiagramStyle.Scatterplot)
				{
					RenderScatterplot(dataSeries, g);
				}

				if (dataSeries.Style == XyDiagramStyle.Histogram)
				{
					RenderHistogram(dataSeries, g);
				}

				if (dataSeries.Style == XyDiagramStyle.Graph)
				{
					RenderGraph(dataSeries, g);
				}
			}
		}

		public virtual void SetDataSeries(XyDataSeries dataSeries)
		{
			SetDataSeries(new XyDataSeries[] { dataSeries }, XyBounds.Empty);
		}

		public virtual void SetDataSeries(XyDataSeries dataSeries, XyBounds preferredBounds)
		{
			SetDataSeries(new XyDataSeries[] { dataSeries }, preferredBounds);
		}

		public virtual void SetDataSeries(XyDataSeries[] dataSeries)
		{
			SetDataSeries(dataSeries, XyBounds.Empty);
		}

		/// <summary>
		/// The array must not be null. It is wrapped in a new collection and the layout is rebuilt;
		/// Clear passes an empty array, which leaves the surface with no data.
		/// </summary>
		public virtual void SetDataSeries(XyDataSeries[] dataSeries, XyBounds preferredBounds)
		{
			Accessory.EnsureNotNull("dataSeries", dataSeries);

			this.dataSeries = new XyDataSeriesCollection(dataSeries);
			this.preferredBounds = preferredBounds;

			PerformLayout();
		}

		/// <summary>
		/// Returns true as soon as any series has at least one point, so empty series alone count
		/// as no data.
		/// </summary>
		private bool ContainsData()
		{
			for (int s = 0; s < dataSeries.Count; s++)
			{
				if (dataSeries[s].DataPoints.Count > 0)
				{
					return true;
				}
			}
			
			return false;
		}

		/// <summary>
		/// Four corners of a diamond, clockwise from the top, each radius pixels from the centre.
		/// </summary>
		private Point[] GetDiamondEdges(int x, int y, int radius)
		{
			return new Point[]
			{
				new Point(x, y - radius),
				new Point(x + radius, y),
				new Point(x, y + radius),
				new Point(x - radius, y)
			};
		}

		private void RenderGraph(XyDataSeries dataSeries, Graphics g)
		{
			// A thickness outside 1..0x7FFF skips this series.
			if (dataSeries.GraphThickness < 1 || dataSeries.GraphThickness > 0x7FFF)
			{
				return;
			}

			PointF p1, p2;
			int p1x, p1y, p2x, p2y;
			Pen pen = new Pen(dataSeries.GraphColor, dataSeries.GraphThickness);

			// Joins consecutive points. A segment is left out when either end maps to NaN, so an
			// out-of-range point breaks the line rather than being bridged. A series with fewer
			// than two points draws nothing.
			for (int q = 1; q < dataSeries.DataPoints.Count; q++)
			{
				p1 = PointToClient(dataSeries.DataPoints[q - 1]);
				p2 = PointToClient(dataSeries.DataPoints[q]);

				if (!float.IsNaN(p1.X) && !float.IsNaN(p1.Y) && !float.IsNaN(p2.X) && !float.IsNaN(p2.Y))
				{
					// Adding 0.5 before truncating rounds non-negative coordinates to the nearest
					// pixel.
					p1x = (int)(p1.X + 0.5F);
					p1y = (int)(p1.Y + 0.5F);
					p2x = (int)(p2.X + 0.5F);
					p2y = (int)(p2.Y + 0.5F);

					g.DrawLine(pen, p1x, p1y, p2x, p2y);
				}
			}

			pen.Dispose();
		}

		private void RenderHistogram(XyDataSeries dataSeries, Graphics g)
		{
			float x, y;
			XyDataPoint p;
			int px, py;
			Pen pen;
			int ground;

			// Picks the bar baseline. It is the top edge when the whole axis is at or below zero,
			// the bottom row when the axis is at or above zero, and otherwise the row of y = 0;
			// for example, Min -10 and Max 30 use YToClient(0).
			if (layout.YAxis.Max <= 0)
			{
				ground = layout.ClientBounds.Y;
			}
			else if (layout.YAxis.Min >= 0)
			{
				ground = layout.ClientBounds.Bottom - 1;
			}
			else
			{
				ground = (int)(YToClient(0) + 0.5F);
			}

			for (int q = 0; q < dataSeries.DataPoints.Count; q++)
			{
				p = dataSeries.DataPoints[q];
				x = XToClient(p.X);
				y = YToClient(p.Y);

				if (!float.IsNaN(x) && !float.IsNaN(y))
				{
					px = (int)(x + 0.5F);
					py = (int)(y + 0.5F);
					pen = new Pen(p.Color);

					// Each point becomes a one-pixel vertical line from its value to the baseline,
					// drawn in the point's own color.
					g.DrawLine(pen, px, py, px, ground);
					pen.Dispose();
				}
			}
		}

		private void RenderInvalid(Graphics g)
		{
			// Width and height are reduced by one so that the right and bottom edges fall inside
			// the surface.
			int sh = size.Height - 1;
			int sw = size.Width - 1;

			g.DrawRectangle(Pens.Red, 0, 0, sw, sh);
			g.DrawLine(Pens.Red, 0, 0, sw, sh);
			g.DrawLine(Pens.Red, sw, 0, 0, sh);
		}

		private void RenderNoData(Graphics g)
		{
			int width, height;
			Rectangle bounds;
			string noData;
			// For example, a scaling factor of 2 gives a 10-pixel margin, leaving Width - 20
			// pixels for the text.
			int margin = (int)(NODATA_MARGIN * VisualComponent.OptimalScalingFactor);

			height = size.Height - 2 * margin;
			width = size.Width - 2 * margin;
			noData = Internals.Strings[NoData];
			// The text is measured wrapped to the available width. If it still does not fit,
			// nothing is drawn.
			bounds = VisualComponent.MeasureStringExact(noData, lFont, width);

			if (bounds.Width > width || bounds.Height > height)
			{
				return;
			}
			
			int deltaX, deltaY;

			// Centred within the margins. Subtracting bounds.X and bounds.Y compensates for the
			// offset reported by MeasureStringExact.
			deltaY = (height - bounds.Height) / 2 + margin - bounds.Y;
			deltaX = (width - bounds.Width) / 2 + margin - bounds.X;

			// The rectangle's 0x7FFF height leaves vertical room open, while the width matches the
			// wrapping used for the measurement.
			g.DrawString(noData, lFont, Brushes.LightGray, new Rectangle(deltaX, deltaY, width, 0x7FFF));
		}

		private void RenderScatterplot(XyDataSeries dataSeries, Graphics g)
		{
			// A radius outside 0..0x7FFF skips this series.
			if (dataSeries.DiamondRadius < 0 || dataSeries.DiamondRadius > 0x7FFF)
			{
				return;
			}

			for (int q = 0; q < dataSeries.DataPoints.Count; q++)
			{
				XyDataPoint p = dataSeries.DataPoints[q];
				float x = XToClient(p.X);
				float y = YToClient(p.Y);

				if (!float.IsNaN(x) && !float.IsNaN(y))
				{
					int px = (int)(x + 0.5F);
					int py = (int)(y + 0.5F);
					// One brush is made per point and disposed right away, because each point can
					// have its own color.
					Brush b = new SolidBrush(p.Color);

					g.FillPolygon(b, GetDiamondEdges(px, py, dataSeries.DiamondRadius));
					b.Dispose();
				}
			}
		}

		private void RenderTicksX(Graphics g)
		{
			int top, bottom;
			double tick, dX;
			Rectangle rect;
			int x;
			SolidBrush brush;
			double min, max;
			int r, l, c, num, w;
			double lineX;
			string label;

			tick = layout.XAxis.Tick;
			min = layout.XAxis.Min;
			max = layout.XAxis.Max;

			r = layout.ClientBounds.Right - 1;
			l = layout.ClientBounds.X;
			bottom = layout.ClientBounds.Bottom - 1 + layout.TickSize;
			top = layout.ClientBounds.Y;
			c = layout.XAxis.Anchor;
			w = layout.ClientBounds.Width - 1;
			// Number of tick intervals, rounded to the nearest whole number. For example, Min 0,
			// Max 100 and Tick 20 give (100 + 10) / 20 = 5, so six lines are drawn for q = 0..5.
			num = (int)((max - min + tick / 2) / tick);
			// Lines are spread evenly over Width - 1 pixels; a client width of 401 with 5
			// intervals gives 80 pixels per step.
			dX = 1.0 * w / num;
			brush = new SolidBrush(foreColor);

			Pen pen = new Pen(tickColor);

			for (int q = 0; q <= num; q++)
			{
				lineX = (int)(q * dX + 0.5) + l;

				// The last line is pinned to the right edge, so rounding cannot leave it a pixel
				// short of the edge or past it.
				if (q == num && lineX != r)
				{
					lineX = r;
				}

				// Each vertical line runs from the top of the client area to TickSize pixels below
				// its bottom.
				g.DrawLine(pen, (int)lineX, top, (int)lineX, bottom);
				label = (min + q * tick).ToString();
				rect = VisualComponent.MeasureStringExact(label, font);
				// The label is centred horizontally on its line and placed at the axis anchor
				// vertically; the rect offsets are handled the same way as in RenderNoData.
				x = (int)lineX - rect.Width / 2;
				g.DrawString(label, font, brush, x - rect.X, c - rect.Y);
			}

			brush.Dispose();
			pen.Dispose();
		}

		private void RenderTicksY(Graphics g)
		{
			double tick, dY;
			Rectangle rect;
			int x, y;
			SolidBrush brush;
			double min, max;
			int l, r, c, num, h;
			string label;

			tick = layout.YAxis.Tick;
			min = layout.YAxis.Min;
			max = layout.YAxis.Max;

			l = layout.ClientBounds.X - layout.TickSize;
			r = layout.ClientBounds.Right - 1;
			c = layout.YAxis.Anchor;
			h = layout.ClientBounds.Height - 1;
			num = (int)((max - min + tick / 2) / tick);
			dY = 1.0 * h / num;
			brush = new SolidBrush(foreColor);

			Pen pen = new Pen(tickColor);

			for (int q = 0; q <= num; q++)
			{
				// Steps are counted upward from the bottom and then flipped, because screen y
				// grows downward. For example, h = 200 and num = 4 put q = 1 at 50 pixels up,
				// which is row 150 + ClientBounds.Y.
				y = (int)(q * dY + 0.5);

				if (q == num && y != h)
				{
					y = h;
				}

				y = h - y + layout.ClientBounds.Y;
				// Horizontal lines start TickSize pixels to the left of the client area and end at
				// its right edge.
				g.DrawLine(pen, l, y, r, y);
				label = (min + q * tick).ToString();
				rect = VisualComponent.MeasureStringExact(label, font);
				// The label is right-aligned to the anchor and centred vertically on its line
				// using the layout's font height.
				y = y - layout.FontSize.Height / 2;
				x = c - rect.Width;
				g.DrawString(label, font, brush, x - rect.X, y - rect.Y);
			}

			brush.Dispose();
			pen.Dispose();
		}

		private float XToClient(float x)
		{
			if (!layout.IsValid)
			{
				return float.NaN;
			}

			if (float.IsNaN(x))
			{
				return float.NaN;
			}

			// Values outside [Min, Max] return NaN, so callers drop those points rather than
			// clipping them.
			if (x < layout.XAxis.Min || x > layout.XAxis.Max)
			{
				return float.NaN;
			}

			double ticksPerPixel;
			int width;

			width = layout.ClientBounds.Width - 1;
			// Axis units per pixel over Width - 1 pixels, so Min lands on the left column and Max
			// on the right one. For example, Min 0, Max 100 and Width 101 put x = 25 at
			// ClientBounds.X + 25.
			ticksPerPixel = (layout.XAxis.Max - layout.XAxis.Min) / width;

			// The position is rounded to a whole pixel before being returned as a float.
			return (int)((x - layout.XAxis.Min) / ticksPerPixel + 0.5) + layout.ClientBounds.X;
		}

		private float YToClient(float y)
		{
			if (!layout.IsValid)
			{
				return float.NaN;
			}

			if (float.IsNaN(y))
			{
				return float.NaN;
			}

			if (y < layout.YAxis.Min || y > layout.YAxis.Max)
			{
				return float.NaN;
			}

			double dy;
			int height, py;

			height = layout.ClientBounds.Height - 1;
			// For example, Min 0, Max 50 and Height 101 give dy = 0.5; y = 10 then gives py = 20,
			// which is flipped to 80 so that larger values sit higher.
			dy = (layout.YAxis.Max - layout.YAxis.Min) / height;
			py = (int)((y - layout.YAxis.Min) / dy + 0.5);
			py = height - py;
			py += layout.ClientBounds.Y;

			return py;
		}

		private void SetFont(Font font)
		{
			// A null font is rejected. The layout is rebuilt so that it reflects the new font.
			Accessory.EnsureNotNull("Font", font);

			this.font = font;
			PerformLayout();
		}

		private void SetSize(Size size)
		{
			// Each dimension is checked against the range -0x8000 to 0x7FFF before it is stored,
			// and the layout is then rebuilt for the new size.
			Accessory.CheckArgument("Size.Height", size.Height, -0x8000, 0x7FFF);
			Accessory.CheckArgument("Size.Width", size.Width, -0x8000, 0x7FFF);
			
			this.size = size;
			PerformLayout();
		}
	}
}
