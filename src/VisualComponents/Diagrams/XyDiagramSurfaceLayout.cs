using System;
using System.Drawing;

namespace SharpAccessory.VisualComponents.Diagrams
{
	/// <summary>
	/// An XY-diagram supporting the same data-structures as <see cref="XyDiagramSurface"/>.
	/// </summary>
	/// <remarks>
	/// <note type="caution"><b>This class has been merged into <see cref="XyDiagramSurface"/> and will disappear in future versions!</b></note>
	/// </remarks>
	public sealed class XyDiagramSurfaceLayout
	{
		private Rectangle clientBounds;
		private Rectangle fontSize;
		private XyAxisLayout xAxis;
		private XyAxisLayout yAxis;
		private int tickSize = 0;
		private bool isValid = false;

		#region Properties

		public Rectangle ClientBounds
		{
			get { return this.clientBounds; }
		}

		public Rectangle FontSize
		{
			get { return this.fontSize; }
		}

		public int TickSize
		{
			get { return this.tickSize; }
		}

		public XyAxisLayout XAxis
		{
			get { return this.xAxis; }
		}

		public XyAxisLayout YAxis
		{
			get { return this.yAxis; }
		}

		public bool IsValid
		{
			get { return this.isValid; }
		}

		#endregion

		#region Construction

		/// <summary>
		/// Lays out both axes from the surface's font, size and data. IsValid tells whether the
		/// other members describe a paintable layout.
		/// </summary>
		public XyDiagramSurfaceLayout(XyDiagramSurface surface)
		{
			Accessory.EnsureNotNull("surface", surface);

			// prepare drawings...
			this.fontSize = VisualComponent.MeasureStringExact("0", surface.Font);
			// Tick length is half a digit's height and at least 1 px. For example, a 13 px high
			// "0" gives 6.
			this.tickSize = Math.Max(this.fontSize.Height / 2, 1);
			this.clientBounds.Y = 2 * this.tickSize;
			// Leaves 2 ticks above the plot, and 3 ticks plus one label row below it. For example,
			// a 200 px surface with tick 6 and font height 13 gives Y 12 and height 157.
			this.clientBounds.Height = surface.Size.Height - 5 * this.tickSize - this.fontSize.Height;

			// Compute the y axis positions
			int requiredWidth;
			// The Y axis goes first because its widest label decides where the plot may start
			// horizontally.
			this.yAxis = this.GetAxisLayoutY(surface, this.clientBounds.Height, out requiredWidth);

			// Correct X-position + available width accordingly to the axes string sizes
			int x = requiredWidth + 3 * this.tickSize; // 3 ticks needed for space at left
			int width = surface.Size.Width - x - this.tickSize; // 1 tick needed at right

			// Compute the x axis positions with respect to x-axis string size
			this.xAxis = this.GetAxisLayoutX(surface, this.tickSize, ref x, ref width);
			// GetAxisLayoutX may have moved x right and narrowed width so the end labels fit, so
			// take its values.
			this.clientBounds.Width = width;
			this.clientBounds.X = x;

			//Set control anchor and axis anchor coordinates
			this.xAxis.Anchor = surface.Size.Height - this.tickSize - this.fontSize.Height;
			// The X axis sits one tick plus a label row above the bottom edge. The Y axis sits two
			// ticks left of the plot.
			this.yAxis.Anchor = this.clientBounds.X - 2 * this.tickSize;

			// Error?
			if (this.xAxis.Tick <= 0 || this.yAxis.Tick <= 0)
			{
				// If either axis lacks a positive tick there is no layout. All geometry is cleared
				// so callers see an empty, invalid result.
				this.clientBounds = Rectangle.Empty;
				this.xAxis = XyAxisLayout.Empty;
				this.yAxis = XyAxisLayout.Empty;
				this.isValid = false;
				return;
			}

			//All is prepared for painting.
			this.isValid = true;
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Turns a zero-width range into one running from zero to the next 1-2-5 step at or beyond
		/// the value. For example, 3 gives [0, 5], -3 gives [-5, 0] and 0 gives [0, 1].
		/// </summary>
		private void DilateBounds(ref double min, ref double max)
		{
			// Round by next tick
			max = this.GetNextTick(max, true);

			// Check for negative overflow
			if (max < 0)
			{
				// Negative values keep zero as the upper end.
				min = max; // aaaannnnd FLIP!
				max = 0;  // aaaannnnd FLOP!
			}
			else
			{
				min = 0;
			}
		}

		/// <summary>
		/// Picks the finest 1-2-5 step whose labels fit along width. On success x and width are
		/// narrowed so half of each end label fits beside the plot. Otherwise they stay unchanged
		/// and Empty is returned.
		/// </summary>
		private XyAxisLayout GetAxisLayoutX(XyDiagramSurface surface, int tickSize, ref int x, ref int width)
		{
			// Out of bounds?
			if (width < 2) return XyAxisLayout.Empty;

			// Get bounds...
			double min, max;
			// With no valid point the result is Empty, even when preferred bounds are set.
			if (this.GetBoundsX(surface, out min, out max) == 0)
				return XyAxisLayout.Empty;

			// Adapt bounds if equal...
			if (min == max)
				this.DilateBounds(ref min, ref max);

			// Loop through ticks
			double minTick, maxTick;
			int tickLength;
			// The search starts at about one step per pixel and ends at the first step that covers
			// the whole range in a single interval.
			double dataTick = this.GetNextTick((max - min) / width, true);
			double localMaxTick = this.GetNextTick(max - min, true);
			// With false, GetNextTick always moves to a larger step, so the loop ends.
			for (double tick = dataTick; tick <= localMaxTick; tick = this.GetNextTick(tick, false))
			{
				minTick = this.RoundDown(min, tick);
				maxTick = this.RoundUp(max, tick);

				// Size of labels
				int minTickWidth = VisualComponent.MeasureStringExact(minTick.ToString(), surface.Font).Width;
				int maxTickWidth = VisualComponent.MeasureStringExact(maxTick.ToString(), surface.Font).Width;

				// X-Position/Width - consider string sizes
				int localX = Math.Max(tickSize + minTickWidth / 2, x);
				// The start shifts right so half the first label fits after a tick, and the end is
				// cut by half the last label.
				int localWidth = width + x - localX - maxTickWidth / 2;

				// Length of major ticks
				tickLength = (int)((maxTick - minTick + tick / 2) / tick) + 1;

				// Value spawns to long?
				if (localWidth / tickLength / 2 > this.GetMaxLabelSize(minTick, maxTick, tick, surface.Font).Width)
				{
					// A step is accepted when half the integer pixel spacing per tick exceeds the
					// widest label. For example, 300 px over 0..100 with step 10 gives 11 ticks
					// and 300/11/2 = 13, too small for a 20 px label. Step 20 gives 6 ticks and
					// 25, which fits.
					width = localWidth;
					x = localX;
					return new XyAxisLayout(minTick, maxTick, tick, 0);
				}
			}

			// Nothing reasonable found...
			return XyAxisLayout.Empty;
		}

		/// <summary>
		/// Works like GetAxisLayoutX, but compares label width with half the vertical spacing per
		/// tick. width returns the widest label, or 0 whenever Empty is returned.
		/// </summary>
		private XyAxisLayout GetAxisLayoutY(XyDiagramSurface surface, int height, out int width)
		{
			// Out of bounds?
			width = 0;
			if (height < 2) return XyAxisLayout.Empty;

			// Get bounds...
			double min, max;
			if (this.GetBoundsY(surface, out min, out max) == 0)
				return XyAxisLayout.Empty;

			// Adapt bounds if equal...
			if (min == max)
				this.DilateBounds(ref min, ref max);

			// Loop through ticks
			double minTick, maxTick;
			int tickLength;
			int maxTickWidth;
			double dataTick = this.GetNextTick((max - min) / height, true);
			double localMaxTick = this.GetNextTick(max - min, true);
			for (double tick = dataTick; tick <= localMaxTick; tick = this.GetNextTick(tick, false))
			{
				minTick = this.RoundDown(min, tick);
				maxTick = this.RoundUp(max, tick);
				// Counts tick marks as intervals rounded to nearest plus one. For example, 0..100
				// with step 20 gives 6.
				tickLength = (int)((maxTick - minTick + tick / 2) / tick) + 1;
				maxTickWidth = height / tickLength / 2;
				if (this.GetMaxLabelSize(minTick, maxTick, tick, surface.Font).Width < maxTickWidth)
				{
					width = this.GetMaxLabelSize(minTick, maxTick, tick, surface.Font).Width;
					return new XyAxisLayout(minTick, maxTick, tick, 0);
				}
			}

			// Nothing reasonable found...
			return XyAxisLayout.Empty;
		}

		/// <summary>
		/// Returns how many finite X values exist; x1 and x2 get their minimum and maximum.
		/// PreferredBounds only widens this range and never narrows it. With no valid point and no
		/// preferred bounds, x1 stays above x2.
		/// </summary>
		private int GetBoundsX(XyDiagramSurface surface, out double x1, out double x2)
		{
			// Init
			x1 = double.MaxValue;
			x2 = double.MinValue;

			// Loop through data series
			XyDataSeries dataSeries;
			XyDataPoint dataPoint;
			int n = 0;
			for (int i = 0; i < surface.DataSeries.Count; i++)
			{
				// get data series
				dataSeries = surface.DataSeries[i];

				// loop through data points
				for (int j = 0; j < dataSeries.DataPoints.Count; j++)
				{
					// get and check data point
					dataPoint = dataSeries.DataPoints[j];

					// skip invalid points
					if (float.IsNaN(dataPoint.X) || float.IsNegativeInfinity(dataPoint.X) || float.IsPositiveInfinity(dataPoint.X)) continue;

					if (dataPoint.X < x1) x1 = dataPoint.X;
					if (dataPoint.X > x2) x2 = dataPoint.X;

					// increase counter!
					n++;
				}
			}

			// Preferred bounds...
			if (!surface.PreferredBounds.IsEmpty)
			{
				if (surface.PreferredBounds.X1 < x1) x1 = surface.PreferredBounds.X1;
				if (surface.PreferredBounds.X2 > x2) x2 = surface.PreferredBounds.X2;
			}

			// return number of valid data points
			return n;
		}

		/// <summary>
		/// Same rules as GetBoundsX, applied to Y.
		/// </summary>
		private int GetBoundsY(XyDiagramSurface surface, out double y1, out double y2)
		{
			// Init
			y1 = double.MaxValue;
			y2 = double.MinValue;

			// Loop through data series
			XyDataSeries dataSeries;
			XyDataPoint dataPoint;
			int n = 0;
			for (int i = 0; i < surface.DataSeries.Count; i++)
			{
				// get data series
				dataSeries = surface.DataSeries[i];

				// loop through data points
				for (int j = 0; j < dataSeries.DataPoints.Count; j++)
				{
					// get and check data point
					dataPoint = dataSeries.DataPoints[j];

					// skip invalid points
					if (float.IsNaN(dataPoint.Y) || float.IsNegativeInfinity(dataPoint.Y) || float.IsPositiveInfinity(dataPoint.Y)) continue;

					if (dataPoint.Y < y1) y1 = dataPoint.Y;
					if (dataPoint.Y > y2) y2 = dataPoint.Y;

					// increase counter!
					n++;
				}
			}

			// Prefered bounds...
			if (!surface.PreferredBounds.IsEmpty)
			{
				if (surface.PreferredBounds.Y1 < y1) y1 = surface.PreferredBounds.Y1;
				if (surface.PreferredBounds.Y2 > y2) y2 = surface.PreferredBounds.Y2;
			}

			// return number of valid data points...
			return n;
		}

		/// <summary>
		/// Returns the widest and tallest label over every tick value from min, each computed as
		/// min + i * tick.
		/// </summary>
		private Size GetMaxLabelSize(double min, double max, double tick, Font font)
		{
			// width/height outs
			int width, height;

			// length
			int len = (int)((max - min + tick / 2) / tick);

			// current size
			Rectangle sizeCurrent;

			// get max size
			height = 0;
			width = 0;
			for (int i = 0; i <= len; i++)
			{
				sizeCurrent = VisualComponent.MeasureStringExact((min + i * tick).ToString(), font);
				if (sizeCurrent.Height > height) height = sizeCurrent.Height;
				if (sizeCurrent.Width > width) width = sizeCurrent.Width;
			}

			// return size
			return new Size(width, height);
		}

		/// <summary>
		/// Returns the next value of the form 1, 2 or 5 times a power of ten, keeping the sign;
		/// zero gives 1. For example, 0.03 gives 0.05, 7 gives 10, 10 gives 20 and -3 gives -5.
		/// With allowNoChange an exact 1, 2 or 5 step is returned as is (5 stays 5); without it the
		/// step moves on (5 gives 10).
		/// </summary>
		private double GetNextTick(double tick, bool allowNoChange)
		{
			// abs(x) = 0
			if (tick == 0) return 1;

			// abs(x) != 0, store sign, make positive
			double factor;
			if (tick < 0)
			{
				tick = Math.Abs(tick);
				factor = -1;
			}
			else
			{
				factor = 1;
			}

			// compute 10^[abs(log10(abs(x)))]
			double log = Math.Log10(tick);
			// div is the power of ten at or below tick, so mod lies in [1, 10).
			double div = Math.Pow(10, Math.Floor(log));
			double mod = tick / div;

			// no change? (avoid round errors)
			if (allowNoChange && mod == 1) return 1 * factor * div;
			if (allowNoChange && mod == 2) return 2 * factor * div;
			if (allowNoChange && mod == 5) return 5 * factor * div;

			// compute index of next factor  
			if (mod < 1) return 1 * factor * div;
			if (mod < 2) return 2 * factor * div;
			if (mod < 5) return 5 * factor * div;
			return 10 * factor * div;
		}

		/// <summary>
		/// Returns the nearest multiple of tick at or below value. For example, 23 with step 10
		/// gives 20, and -23 gives -30.
		/// </summary>
		private double RoundDown(double value, double tick)
		{
			return Math.Floor(value / tick) * tick;
		}

		/// <summary>
		/// Returns the nearest multiple at or above value. For example, 23 gives 30, and -23 gives
		/// -20.
		/// </summary>
		private double RoundUp(double value, double tick)
		{
			return Math.Ceiling(value / tick) * tick;
		}

		#endregion
	}
}
