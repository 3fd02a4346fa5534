/*
 * Checks the XY diagram in two ways: on a shown form, and off screen with an XyDiagramSurface
 * rendered straight into a bitmap. On the form, a screenshot is scanned for series colours and
 * axis labels, and a real cursor move drives hit testing. The colour predicates and Count measure
 * the results. Surface and Series build the inputs, with Series reading its floats as x,y pairs.
 * Render clears to white first, so any pixel IsInk counts was drawn by the surface.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using SharpAccessory.VisualComponents;
using SharpAccessory.VisualComponents.Diagrams;
using Xunit;

namespace SharpAccessory.Tests
{
	public class DiagramsTests
	{
		/// <summary>
		/// The colour thresholds are loose so that antialiased edge pixels still count as the
		/// series colour.
		/// </summary>
		private static bool IsRed(Color c) { return c.R > 200 && c.G < 80 && c.B < 80; }
		private static bool IsGreen(Color c) { return c.G > 90 && c.R < 80 && c.B < 80; }
		private static bool IsBlue(Color c) { return c.B > 150 && c.R < 80 && c.G < 80; }
		private static bool IsDark(Color c) { return c.R < 128 && c.G < 128 && c.B < 128; }
		private static bool IsInk(Color c) { return c.R < 250 || c.G < 250 || c.B < 250; }

		/// <summary>
		/// Counts the pixels inside r that satisfy match.
		/// </summary>
		private static int Count(Bitmap b, Rectangle r, Func<Color, bool> match)
		{
			int n = 0;
			// Clipping to the bitmap first keeps rectangles that reach past its edges, as in the
			// label checks, from making GetPixel throw.
			r.Intersect(new Rectangle(Point.Empty, b.Size));
			for (int y = r.Top; y < r.Bottom; y++)
				for (int x = r.Left; x < r.Right; x++)
					if (match(b.GetPixel(x, y))) n++;
			return n;
		}

		private static Bitmap Render(XyDiagramSurface s)
		{
			var bmp = new Bitmap(s.Size.Width, s.Size.Height);
			using (var g = Graphics.FromImage(bmp))
			{
				g.Clear(Color.White);
				s.Render(g);
			}
			return bmp;
		}

		private static XyDiagramSurface Surface(int width, int height, params XyDataSeries[] series)
		{
			var s = new XyDiagramSurface();
			s.Size = new Size(width, height);
			s.SetDataSeries(series);
			return s;
		}

		private static XyDataSeries Series(XyDiagramStyle style, Color color, params float[] xy)
		{
			// Integer division drops an odd trailing float; five floats give two points.
			var points = new XyDataPoint[xy.Length / 2];
			for (int i = 0; i < points.Length; i++) points[i] = new XyDataPoint(xy[2 * i], xy[2 * i + 1], color);
			return new XyDataSeries(points) { Style = style, GraphColor = color };
		}

		[Fact]
		public void DiagramOnFormShowsSeriesWithLabelledAxesAndFindsPointUnderMouse()
		{
			using (var form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(10, 10), ClientSize = new Size(400, 300) })
			{
				var diagram = new XyDiagram();
				diagram.AddToParent(form);
				diagram.Dock = DockStyle.Fill;
				form.Show();
				// The combined data span x 0 to 30 and y 0 to 40 (graph 0..30/0..40, histogram
				// 5..25/10..35, scatter 3..28/5..25), which are exactly the axis limits asserted
				// below.
				var graph = Series(XyDiagramStyle.Graph, Color.Blue, 0, 0, 10, 30, 20, 15, 30, 40);
				graph.GraphThickness = 2;
				var histogram = Series(XyDiagramStyle.Histogram, Color.Green, 5, 10, 15, 20, 25, 35);
				var scatter = Series(XyDiagramStyle.Scatterplot, Color.Red, 3, 5, 12, 25, 28, 8);
				diagram.Surface.SetDataSeries(new[] { graph, histogram, scatter });
				diagram.RefreshBuffer();
				// Pumps messages a few times so the form is painted before the screenshot is
				// taken.
				for (int i = 0; i < 5; i++) { Application.DoEvents(); Thread.Sleep(20); }

				XyDiagramSurfaceLayout layout = diagram.Surface.Layout;
				Assert.Equal(diagram.Size, diagram.Surface.Size);
				Assert.True(layout.IsValid);
				Assert.Equal(0, layout.XAxis.Min);
				Assert.Equal(30, layout.XAxis.Max);
				Assert.Equal(0, layout.YAxis.Min);
				Assert.Equal(40, layout.YAxis.Max);

				using (var shot = WidgetsTests.Screenshot(new Rectangle(diagram.PointToScreen(Point.Empty), diagram.Size)))
				{
					Rectangle client = layout.ClientBounds;
					Assert.True(Count(shot, client, IsBlue) > 100);
					Assert.True(Count(shot, client, IsGreen) > 30);
					Assert.True(Count(shot, client, IsRed) > 30);
					// Each tick has a dark label: X labels under the plot, Y labels left of it.
					int below = client.Bottom + layout.TickSize;
					for (double v = layout.XAxis.Min; v <= layout.XAxis.Max; v += layout.XAxis.Tick)
					{
						// Only X of the mapped point is used; y 0 is just a placeholder inside the
						// range.
						int x = (int)diagram.Surface.PointToClient((float)v, 0).X;
						Assert.True(Count(shot, new Rectangle(x - 3, below, 7, shot.Height - below), IsDark) > 3, "X label " + v);
					}
					for (double v = layout.YAxis.Min; v <= layout.YAxis.Max; v += layout.YAxis.Tick)
					{
						int y = (int)diagram.Surface.PointToClient(0, (float)v).Y;
						// Y labels are looked for between the left edge and the start of the tick
						// marks.
						Assert.True(Count(shot, new Rectangle(0, y - 3, client.X - layout.TickSize, 7), IsDark) > 3, "Y label " + v);
					}
				}

				XyDataPoint[] hits = null;
				// The handler records hits on the next mouse move, and the loop below waits up to
				// 50 × 20 ms for it to fire.
				diagram.MouseMove += (sender, e) => hits = diagram.Surface.GetDataPointsAt(e.Location);
				// The real cursor is moved onto scatter point (12, 25); only that point is
				// expected under it, not the nearby graph or histogram marks.
				Cursor.Position = diagram.PointToScreen(Point.Round(diagram.Surface.PointToClient(scatter.DataPoints[1])));
				for (int i = 0; i < 50 && hits == null; i++) { Application.DoEvents(); Thread.Sleep(20); }
				Assert.NotNull(hits);
				Assert.Same(scatter.DataPoints[1], Assert.Single(hits));
			}
		}

		[Fact]
		public void SurfaceMapsAndHitTestsPointsAndRendersToBitmapWithoutControl()
		{
			// Both axes run from 0 to 100, so (50, 25) should land halfway across the client area
			// and a quarter of the way up from its bottom, within one pixel. Client Y grows
			// downward.
			var s = Surface(300, 200, new XyDataSeries(new[] { new XyDataPoint(0, 0), new XyDataPoint(50, 25), new XyDataPoint(100, 100) }));
			Rectangle client = s.Layout.ClientBounds;
			PointF p = s.PointToClient(50, 25);
			Assert.True(client.Contains(Point.Round(p)));
			Assert.InRange(p.X - (client.X + (client.Width - 1) / 2f), -1, 1);
			Assert.InRange(p.Y - (client.Bottom - 1 - (client.Height - 1) / 4f), -1, 1);

			XyDataPoint hit = Assert.Single(s.GetDataPointsAt(Point.Round(p)));
			Assert.Equal(50, hit.X);
			// A spot 20 px above the point, and one just left of the plot area, hit nothing.
			Assert.Empty(s.GetDataPointsAt((int)p.X, (int)p.Y - 20));
			Assert.Empty(s.GetDataPointsAt(client.X - 1, client.Bottom - 1));
			// A value outside the axis range maps to NaN instead of a pixel.
			Assert.True(float.IsNaN(s.PointToClient(101, 50).X));

			using (Bitmap bmp = Render(s))
			{
				Assert.True(IsDark(bmp.GetPixel((int)p.X, (int)p.Y)));
				// Dark pixels below the plot show that the X labels were drawn without any
				// control.
				Assert.True(Count(bmp, new Rectangle(0, client.Bottom, 300, 200 - client.Bottom), IsDark) > 20);
			}
			Assert.Throws<ArgumentNullException>(() => s.Render(null));
		}

		[Fact]
		public void EmptySurfaceShowsBuiltInNoDataTextInUICulture()
		{
			CultureInfo saved = CultureInfo.CurrentUICulture;
			// The expected width is measured with this bold font, so the test assumes the no-data
			// notice is drawn in it.
			var bold = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
			try
			{
				foreach (var pair in new[] { Tuple.Create("en-US", "No data"), Tuple.Create("de-DE", "Keine Daten") })
				{
					Thread.CurrentThread.CurrentUICulture = new CultureInfo(pair.Item1);
					using (Bitmap bmp = Render(Surface(300, 200)))
					{
						int left = 300, right = -1;
						// Finds the leftmost and rightmost columns containing ink; their span must
						// equal the exact width of the localized text.
						for (int x = 0; x < 300; x++)
							if (Count(bmp, new Rectangle(x, 0, 1, 200), IsInk) > 0) { left = Math.Min(left, x); right = x; }
						Assert.Equal(VisualComponent.MeasureStringExact(pair.Item2, bold).Width, right - left + 1);
						// The notice is expected to sit near the middle of the 300 px width.
						Assert.InRange(left, 100, 150);
					}
				}
				// Too small for the notice: nothing is drawn.
				using (Bitmap bmp = Render(Surface(30, 20)))
					Assert.Equal(0, Count(bmp, new Rectangle(0, 0, 30, 20), IsInk));
			}
			finally
			{
				Thread.CurrentThread.CurrentUICulture = saved;
			}
		}

		[Fact]
		public void AxesAreScaledByTheRules()
		{
			// 0..100 over about 250 px: step 10 would crowd the labels, step 20 fits.
			var s = Surface(300, 200, Series(XyDiagramStyle.Graph, Color.Black, 0, 0, 100, 100));
			// Tick 20 on 0..100 gives six labels across about 250 px.
			Assert.Equal(20, s.Layout.XAxis.Tick);
			Assert.Equal(100, s.Layout.XAxis.Max);

			// A single value is widened to zero and the next 1-2-5 step; NaN and infinite points are left out.
			s.SetDataSeries(Series(XyDiagramStyle.Graph, Color.Black, 3, 3, 3, -3, float.NaN, float.NaN, float.PositiveInfinity, float.NegativeInfinity));
			Assert.Equal(0, s.Layout.XAxis.Min);
			Assert.Equal(5, s.Layout.XAxis.Max);
			Assert.Equal(-3, s.Layout.YAxis.Min);
			Assert.Equal(3, s.Layout.YAxis.Max);
			// A single negative value is widened up to zero instead: -5..0.
			s.SetDataSeries(Series(XyDiagramStyle.Graph, Color.Black, -3, -3, -3, -3));
			Assert.Equal(-5, s.Layout.XAxis.Min);
			Assert.Equal(0, s.Layout.XAxis.Max);

			// Preferred bounds widen the range but never narrow it; values are rounded out to the tick.
			s.SetDataSeries(new[] { Series(XyDiagramStyle.Graph, Color.Black, 10, 10, 20, 20) }, new XyBounds(-50, 15, 0, 95));
			Assert.InRange(s.Layout.XAxis.Min, -60, -50);
			Assert.Equal(20, s.Layout.XAxis.Max);
			Assert.Equal(0, s.Layout.YAxis.Min);
			Assert.Equal(100, s.Layout.YAxis.Max);
			Assert.Equal(0, s.Layout.XAxis.Min % s.Layout.XAxis.Tick);

			// No room for an axis: the layout is invalid, nothing is hit and a red cross is drawn.
			s.Size = new Size(30, 20);
			Assert.False(s.Layout.IsValid);
			Assert.True(s.Layout.XAxis.IsEmpty && s.Layout.ClientBounds.IsEmpty);
			Assert.Empty(s.GetDataPointsAt(15, 10));
			using (Bitmap bmp = Render(s))
				Assert.True(IsRed(bmp.GetPixel(0, 0)) && IsRed(bmp.GetPixel(15, 10)));
		}

		[Fact]
		public void EachStyleDrawsItsOwnMarks()
		{
			// Renders one red series in the given style on a 300×200 surface.
			Func<XyDiagramStyle, float[], Bitmap> draw = (style, xy) => Render(Surface(300, 200, Series(style, Color.Red, xy)));
			float[] data = { 0, 0, 50, 80, 100, 40 };

			using (Bitmap graph = draw(XyDiagramStyle.Graph, data))
			using (Bitmap histogram = draw(XyDiagramStyle.Histogram, data))
			using (Bitmap scatter = draw(XyDiagramStyle.Scatterplot, data))
			using (Bitmap user = draw(XyDiagramStyle.UserPaint, data))
			{
				var all = new Rectangle(0, 0, 300, 200);
				int g = Count(graph, all, IsRed), h = Count(histogram, all, IsRed), sc = Count(scatter, all, IsRed);
				Assert.True(g > 100 && h > 50 && sc > 50, g + " " + h + " " + sc);
				// UserPaint draws nothing by itself.
				Assert.Equal(0, Count(user, all, IsRed));
				// The graph joins the points, bars and diamonds do not: midway between two points only the graph draws.
				var s = Surface(300, 200, Series(XyDiagramStyle.Graph, Color.Red, data));
				// (25, 40) is midway between the data points (0, 0) and (50, 80).
				var mid = Point.Round(s.PointToClient(25, 40));
				var around = new Rectangle(mid.X - 2, mid.Y - 2, 5, 5);
				Assert.True(Count(graph, around, IsRed) > 0);
				Assert.Equal(0, Count(histogram, around, IsRed) + Count(scatter, around, IsRed));
			}

			// Bars of a range crossing zero stand on the zero line.
			var neg = Surface(300, 200, Series(XyDiagramStyle.Histogram, Color.Red, 1, -10, 2, 20));
			using (Bitmap bmp = Render(neg))
			{
				PointF top = neg.PointToClient(1, 0), bottom = neg.PointToClient(1, -10);
				int x = (int)top.X;
				Assert.True(IsRed(bmp.GetPixel(x, (int)top.Y)) && IsRed(bmp.GetPixel(x, (int)bottom.Y)));
				// A pixel 3 px above the zero line is not red, so the negative bar ends at zero
				// rather than starting at the axis bottom.
				Assert.False(IsRed(bmp.GetPixel(x, (int)top.Y - 3)));
			}
		}
	}
}
