/*
 * Builds one window that puts SharpAccessory to use: a diagram fills the form, a tile box on the
 * left opens three dialogs, and a category bar and title bar sit on top. Each category button and
 * the start-up call pass a name and a function to ShowCurve, which samples the function, hands the
 * series to the diagram and renames the title bar. ShowCurve reads the static diagram and titleBar
 * fields, so Main must create both before its first call. The tile actions each create, show and
 * dispose their own modal dialog; EditSettings replaces the shared settings array only on OK.
 */
using System;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using SharpAccessory;
using SharpAccessory.Collections;
using SharpAccessory.Resources;
using SharpAccessory.VisualComponents;
using SharpAccessory.VisualComponents.Diagrams;
using SharpAccessory.VisualComponents.Dialogs;

namespace Example
{
	/// <summary>
	/// A short program that uses SharpAccessory as a caller would: a window with a title bar, a
	/// category bar that picks the curve of a diagram, and tiles that open the library's dialogs.
	/// </summary>
	static class Program
	{
		static XyDiagram diagram;
		static ControlTitleBar titleBar;
		/// <summary>
		/// Starting pairs for the settings dialog; EditSettings swaps in the edited array only when
		/// the user confirms.
		/// </summary>
		static KeyValuePair[] settings = { new KeyValuePair("colour", "blue"), new KeyValuePair("size", "12") };

		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			// An error in an event handler ends the program instead of showing Mono's error window.
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
			// Set before any message box appears, because Accessory.Title otherwise falls back to
			// the product name; the form reuses it as its caption.
			Accessory.Title = "SharpAccessory Example";

			FormEx form = new FormEx();
			form.Text = Accessory.Title;
			form.ClientSize = new Size(820, 520);

			// Docked controls: the one added last is docked first, so the fill control comes first.
			diagram = new XyDiagram();
			diagram.Dock = DockStyle.Fill;
			diagram.AddToParent(form);

			TileLayoutBox tiles = new TileLayoutBox();
			tiles.Dock = DockStyle.Left;
			tiles.Width = 250;
			tiles.BackColor = Color.White;
			// Equal minimum and maximum sizes fix every tile at 220 by 90, which fits in the
			// 250-pixel-wide box.
			tiles.MinimumTileSize = new Size(220, 90);
			tiles.MaximumTileSize = new Size(220, 90);
			tiles.AddToParent(form);
			AddTile(tiles, "Your name", "Asks for a name", TangoIcon.Accessories_Text_Editor, AskName);
			AddTile(tiles, "Settings", "Edits name=value pairs", TangoIcon.Applications_System, EditSettings);
			AddTile(tiles, "Long task", "Counts to 100 with a progress bar", TangoIcon.Utilities_System_Monitor, RunTask);

			CategoryBar categories = new CategoryBar();
			categories.Dock = DockStyle.Top;
			categories.AddToParent(form);
			AddCategory(categories, "Sine", x => Math.Sin(x));
			AddCategory(categories, "Cosine", x => Math.Cos(x));
			AddCategory(categories, "Damped", x => Math.Exp(-x / 4) * Math.Sin(3 * x));

			titleBar = new ControlTitleBar();
			titleBar.Dock = DockStyle.Top;
			titleBar.AddToParent(form);

			// Must run after titleBar is assigned, since ShowCurve writes its Text; it draws the
			// same curve as the "Sine" button.
			ShowCurve("Sine", x => Math.Sin(x));
			form.CenterToScreen();
			Application.Run(form);
		}

		static void AddTile(TileLayoutBox box, string heading, string label, TangoIcon icon, Action action)
		{
			MenuTile tile = new MenuTile();
			tile.HText = heading;
			tile.LText = label;
			tile.Image = TangoIconSet.LoadIcon(icon);
			tile.Click += (sender, e) => action();
			tile.AddToParent(box);
		}

		static void AddCategory(CategoryBar bar, string text, Func<double, double> f)
		{
			CategoryButton button = new CategoryButton();
			button.Text = text;
			// The lambda captures this call's text and f, so each button redraws its own curve.
			button.Click += (sender, e) => ShowCurve(text, f);
			bar.Buttons.Add(button);
		}

		static void ShowCurve(string name, Func<double, double> f)
		{
			// With 101 points and a step of 0.1, x runs 0, 0.1, … 10, which matches the "from 0 to
			// 10" title.
			XyDataPoint[] points = new XyDataPoint[101];
			for (int i = 0; i < points.Length; i++)
			{
				float x = i * 0.1f;
				points[i] = new XyDataPoint(x, (float)f(x));
			}

			XyDataSeries series = new XyDataSeries(points);
			series.Name = name;
			series.GraphColor = Color.SteelBlue;
			series.GraphThickness = 2;
			diagram.Surface.SetDataSeries(series);
			diagram.RefreshBuffer();
			titleBar.Text = name + " from 0 to 10";
		}

		static void AskName()
		{
			StringInputDialog dlg = new StringInputDialog();
			dlg.Text = "Your name";
			dlg.Message = "Please tell the example your name.";
			dlg.Label = "Name:";
			dlg.CenterToScreen();
			// A form shown with ShowDialog is not disposed when it closes, so the explicit Dispose
			// that follows is needed.
			if (dlg.ShowDialog() == DialogResult.OK) MB.Info("Hello, " + dlg.Input + "!");
			dlg.Dispose();
		}

		static void EditSettings()
		{
			EditKeyValuePairsDialog dlg = new EditKeyValuePairsDialog();
			dlg.Text = "Settings (right-click or + to add)";
			dlg.Items = settings;
			dlg.CenterToScreen();
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// On Cancel this line is skipped, and the earlier array stays in place.
				settings = dlg.Items;
				StringBuilder text = new StringBuilder("Settings now:");
				foreach (KeyValuePair pair in settings) text.Append("\n" + pair.Key + " = " + pair.Value);
				MB.Info(text.ToString());
			}
			dlg.Dispose();
		}

		static void RunTask()
		{
			ProgressDialog dlg = new ProgressDialog();
			// Written by the background task and read after ShowDialog returns, so the message
			// reports the last count reached.
			int reached = 0;
			dlg.BackgroundTask = () =>
			{
				// Counts 0 through 100 inclusive, at 40 ms per step, so a full run takes about
				// four seconds unless a cancel is pending.
				for (int i = 0; i <= 100 && !dlg.IsCancellationPending; i++)
				{
					reached = i;
					dlg.ProgressPercentage = i;
					dlg.Message = "Counting: " + i;
					Thread.Sleep(40);
				}
			};
			dlg.CenterToScreen();
			DialogResult result = dlg.ShowDialog();
			dlg.Dispose();
			MB.Info(result == DialogResult.Cancel ? "Cancelled at " + reached + "." : "Counted to " + reached + ".");
		}
	}
}
