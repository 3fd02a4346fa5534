/*
 * Drives the SharpAccessory widgets in real shown forms and checks their layout, events and
 * painting. ShowForm puts a form at the screen origin. Send, Click and Key feed raw window
 * messages to a control and pump the message loop. Screenshot and CountPixels read the rendered
 * result back from the screen, which is why each test keeps its form open until its assertions are
 * done. Tests reach inner child controls through Controls indexes, so they depend on the child
 * structure each widget builds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SharpAccessory.VisualComponents;
using Xunit;

namespace SharpAccessory.Tests
{
	public class WidgetsTests
	{
		internal static Form ShowForm(int width, int height)
		{
			// Manual placement at (0, 0) with a fixed client size makes screen coordinates and the
			// expected layout numbers repeatable.
			var form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(width, height) };
			form.Show();
			Application.DoEvents();
			return form;
		}

		internal static Bitmap Screenshot(Rectangle bounds)
		{
			// Sleeps and pumps messages three times so pending paint messages are drawn before the
			// screen is copied; without this the capture can miss the latest rendering.
			for (int i = 0; i < 3; i++)
			{
				System.Threading.Thread.Sleep(20);
				Application.DoEvents();
			}
			var bitmap = new Bitmap(bounds.Width, bounds.Height);
			using (Graphics g = Graphics.FromImage(bitmap))
				g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
			return bitmap;
		}

		/// <summary>
		/// Tests every pixel inside bounds against match and counts the hits, so the result ranges
		/// from zero to bounds.Width * bounds.Height.
		/// </summary>
		internal static int CountPixels(Rectangle bounds, Func<Color, bool> match)
		{
			int count = 0;
			using (Bitmap shot = Screenshot(bounds))
				for (int x = 0; x < shot.Width; x++)
					for (int y = 0; y < shot.Height; y++)
						count += match(shot.GetPixel(x, y)) ? 1 : 0;
			return count;
		}

		// Hands a window message to the control as Mono's message loop does: key messages go
		// through PreProcessControlMessage first, the rest straight to WndProc.
		internal static void Send(Control control, int msg, int wParam, Point p)
		{
			// Packs the point into lParam with y in the high word and x in the low word, for
			// example (10, 5) gives (5 << 16) | 10 = 327690.
			var m = Message.Create(control.Handle, msg, (IntPtr)wParam, (IntPtr)((p.Y << 16) | (p.X & 0xFFFF)));
			// Only key-down is offered to PreProcessControlMessage; when the control reports it
			// processed, WndProc is not called.
			if (msg == 0x0100 && control.PreProcessControlMessage(ref m) == PreProcessControlState.MessageProcessed)
				return;
			// WndProc is protected, so it is reached through reflection; DoEvents then lets any
			// messages the handler posts run before the caller asserts.
			typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { m });
			Application.DoEvents();
		}

		internal static void Click(Control control, Point p)
		{
			Send(control, 0x0201, 1, p); // WM_LBUTTONDOWN, WM_LBUTTONUP
			Send(control, 0x0202, 0, p);
		}

		internal static void Key(Control control, Keys key)
		{
			// Focus comes first so a handler that checks focus sees this control as focused.
			control.Focus();
			Send(control, 0x0100, (int)key, Point.Empty); // WM_KEYDOWN, WM_KEYUP
			Send(control, 0x0101, (int)key, Point.Empty);
		}

		private sealed class NoteEditor : ComplexListBox<string>.ItemEditor
		{
			/// <summary>
			/// Height is ten pixels per character, so each expected Top below is a running sum of
			/// 10 * length.
			/// </summary>
			public NoteEditor(string note) { Height = 10 * note.Length; }
		}

		private sealed class NoteList : ComplexListBox<string>
		{
			public ItemCollection<string> Notes { get { return Items; } }
			public ItemEditorCollection Editors { get { return Controls; } }
			/// <summary>
			/// Scrolls the inner scrolling control, so editor tops become negative by the scrolled
			/// amount.
			/// </summary>
			public void ScrollTo(int y) { InnerControl.AutoScrollPosition = new Point(0, y); }
			protected override ItemEditor CreateControl(string item) { return new NoteEditor(item); }
		}

		[Fact]
		public void ComplexListBoxStacksEditorsFromScrolledTopAndDropsItemOfDisposedEditor()
		{
			using (var form = ShowForm(300, 200))
			{
				var list = new NoteList { Parent = form, Size = new Size(200, 150) };
				var log = new List<string>();
				list.ItemAdded += (s, e) => log.Add("+" + e.Item);
				list.ItemRemoved += (s, e) => log.Add("-" + e.Item);
				list.Notes.Add("aa");
				list.Notes.Add("ccc");
				list.Notes.Insert(1, "b");

				// Heights are 20 for "aa", 10 for "b" and 30 for "ccc", so inserting "b" at index
				// 1 stacks them at 0, 20 and 30.
				Assert.Equal(new[] { 0, 20, 30 }, new[] { list.Editors[0].Top, list.Editors[1].Top, list.Editors[2].Top });
				foreach (var editor in list.Editors)
					Assert.Equal(200, editor.Width);
				// Disposing an editor removes its item, which logs "-b" and moves "ccc" up to 20.
				list.Editors[1].Dispose();
				Assert.Equal(new[] { "aa", "ccc" }, list.Notes.ToArray());
				Assert.Equal(20, list.Editors[1].Top);
				list.Notes.Remove("aa");
				Assert.Equal(0, list.Editors[0].Top);
				// A reordering sort on the item collection is expected to throw
				// InvalidOperationException.
				Assert.Throws<InvalidOperationException>(() => list.Notes.Sort((a, b) => 0));
				list.Notes.AddRange(new[] { new string('d', 10), new string('e', 10) });
				list.ScrollTo(50);
				list.Notes.Add("f");
				// With the scroll at 50, "ccc" (height 30) sits at -50 and the first ten-letter
				// note at 30 - 50 = -20. The notes are 100 high, so the next is at 80 and "f" is
				// appended at 180.
				Assert.Equal(new[] { -50, -20, 80, 180 }, new[] { list.Editors[0].Top, list.Editors[1].Top, list.Editors[2].Top, list.Editors[3].Top });
				list.Dispose();
				// Disposing the list raises ItemRemoved for each remaining item in list order.
				Assert.Equal(new[] { "+aa", "+ccc", "+b", "-b", "-aa", "+dddddddddd", "+eeeeeeeeee", "+f", "-ccc", "-dddddddddd", "-eeeeeeeeee", "-f" }, log);
				Assert.Throws<ObjectDisposedException>(() => list.Notes.Add("d"));
			}
		}

		[Fact]
		public void ControlTitleBarRaisesChangedAndMouseEventsWithBarAsSender()
		{
			using (var form = ShowForm(300, 200))
			{
				var bar = new ControlTitleBar { Parent = form };
				var events = new List<string>();
				bar.TextChanged += (s, e) => events.Add("Text" + (s == bar));
				bar.FontChanged += (s, e) => events.Add("Font" + (s == bar));
				bar.ForeColorChanged += (s, e) => events.Add("Fore" + (s == bar));
				bar.GradientColorChanged += (s, e) => events.Add("Gradient" + (s == bar));
				bar.MouseDown += (s, e) => events.Add("Down" + (s == bar));
				bar.MouseUp += (s, e) => events.Add("Up" + (s == bar));
				bar.MouseClick += (s, e) => events.Add("Click" + (s == bar) + e.X);
				bar.Text = "Title";
				bar.Font = new Font(FontFamily.GenericSansSerif, 9f);
				bar.ForeColor = Color.Yellow;
				bar.GradientColor = Color.DarkRed;
				// The click goes to the bar's inner child, yet the handlers must still see the bar
				// itself as sender.
				Control title = form.Controls[0].Controls[0];
				Click(title, new Point(10, 5));

				Assert.Equal(new Rectangle(0, 0, 300, bar.Height), bar.Bounds);
				// Sorting makes the check independent of the order in which the events fire.
				events.Sort();
				Assert.Equal(new[] { "ClickTrue10", "DownTrue", "FontTrue", "ForeTrue", "GradientTrue", "TextTrue", "UpTrue" }, events);
				using (Bitmap shot = Screenshot(title.RectangleToScreen(title.ClientRectangle)))
					Assert.Equal(Color.DarkRed.ToArgb(), shot.GetPixel(0, shot.Height - 1).ToArgb());
			}
		}

		[Fact]
		public void MenuTileShowsLabelOnHoverAndClicksOnMouseAndReturn()
		{
			using (var form = ShowForm(300, 200))
			{
				var tile = new MenuTile { Parent = form, Size = new Size(120, 120), HText = "Open", LText = "Opens a file" };
				var senders = new List<object>();
				tile.Click += (s, e) => senders.Add(s);
				Control inner = form.Controls[0];
				// Counts dark pixels (red below 200) in a 90 by 20 strip of the tile, where the
				// hover label is drawn.
				Func<int> inkPixels = () => CountPixels(inner.RectangleToScreen(new Rectangle(15, 30, 90, 20)), c => c.R < 200);

				// Parking the pointer far from the tile gives a baseline count without the label.
				Cursor.Position = new Point(600, 600);
				int before = inkPixels();
				Cursor.Position = inner.PointToScreen(new Point(60, 60));
				// Polls up to twenty screenshots, because the pointer's enter event arrives
				// asynchronously after the cursor moves.
				for (int i = 0; i < 20 && inkPixels() <= before + 10; i++) { } // until the pointer's enter event is in
				Assert.True(inkPixels() > before + 10);
				Click(inner, new Point(20, 20));
				Key(inner, Keys.Return);
				Cursor.Position = new Point(600, 600);
				// One Click is expected from the mouse click and one from the Return key, both
				// with the tile as sender.
				Assert.Equal(new object[] { tile, tile }, senders);

				// A font the caller shares between tiles stays usable when one of them is disposed.
				var shared = new Font(FontFamily.GenericSansSerif, 9f);
				tile.HFont = shared;
				new MenuTile { HFont = shared, LFont = shared }.Dispose();
				// GetHeight is called to show that the shared font was not disposed along with the
				// tile.
				Assert.True(shared.GetHeight() > 0);
			}
		}

		[Fact]
		public void TileLayoutBoxGivesVisibleChildrenEqualTilesWithinLimits()
		{
			using (var form = ShowForm(400, 300))
			{
				var box = new TileLayoutBox { Parent = form, Dock = DockStyle.Fill, TileSpacing = 5 };
				var tiles = new Panel[5];
				for (int i = 0; i < tiles.Length; i++)
					tiles[i] = new Panel { Visible = i != 2 };
				box.Controls.AddRange(tiles);

				// Four visible tiles form a 2 by 2 grid. Width is (400 - 3 * 5) / 2 = 192 and
				// height is (300 - 3 * 5) / 2 = 142, so the second column starts at 5 + 192 + 5 =
				// 202.
				Assert.Equal(new[] { new Rectangle(5, 5, 192, 142), new Rectangle(202, 5, 192, 142), new Rectangle(5, 152, 192, 142), new Rectangle(202, 152, 192, 142) },
					new[] { tiles[0].Bounds, tiles[1].Bounds, tiles[3].Bounds, tiles[4].Bounds });
				box.SuspendLayout();
				tiles[2].Visible = true;
				// While layout is suspended, showing tile 2 leaves the sizes unchanged.
				Assert.Equal(new Size(192, 142), tiles[0].Size);
				box.ResumeLayout();
				// Five tiles take three columns: (400 - 4 * 5) / 3 = 126 wide, with the second
				// tile at 5 + 126 + 5 = 136.
				Assert.Equal(new Size(126, 142), tiles[0].Size);
				Assert.Equal(new Point(136, 5), tiles[1].Location);
				box.MaximumTileSize = new Size(120, 150);
				// A maximum width of 120 rules out 126, so four columns of (400 - 5 * 5) / 4 = 93
				// are expected.
				Assert.Equal(new Size(93, 142), tiles[0].Size);
				box.MinimumTileSize = new Size(100, 100);
				// The minimum of 100 by 100 overrides the 93-wide layout.
				Assert.Equal(new Size(100, 100), tiles[4].Size);
				Assert.Throws<ArgumentOutOfRangeException>(() => box.TileSpacing = -1);
			}
		}

		[Fact]
		public void WheelTurnsByKeysMouseWheelAndDragWrappingAround()
		{
			using (var form = ShowForm(200, 200))
			using (var wheel = new Wheel { Parent = form, Size = new Size(100, 150) })
			{
				int itemsChanged = 0, selectedChanged = 0;
				wheel.ItemsChanged += (s, e) => itemsChanged++;
				wheel.SelectedIndexChanged += (s, e) => selectedChanged++;
				// AddRange is expected to raise ItemsChanged once for all three items.
				wheel.Items.AddRange(new[] { "a", "b", "c" });
				wheel.SelectedIndex = 2;
				Control inner = form.Controls[0].Controls[0];

				// Selection wraps around: Up moves 2 to 0. Down and PageDown then each step back,
				// giving 2 and then 1.
				Key(inner, Keys.Up);
				Assert.Equal(0, wheel.SelectedIndex);
				Key(inner, Keys.Down);
				Key(inner, Keys.PageDown);
				Assert.Equal(1, wheel.SelectedIndex);
				Key(inner, Keys.Add);
				Assert.Equal(2, wheel.SelectedIndex);
				// One wheel notch of 120 in the high word of wParam moves the selection forward
				// from 2 and wraps it to 0.
				Send(inner, 0x020A, 120 << 16, new Point(50, 50));
				Assert.Equal(0, wheel.SelectedIndex);
				// Dragging by two pixels less than twice the height of "A" is expected to step the
				// wheel back by one item, from 0 to 2.
				int step = 2 * VisualComponent.MeasureStringExact("A", wheel.Font).Height;
				Send(inner, 0x0201, 1, new Point(50, 50));
				Send(inner, 0x0200, 1, new Point(50, 50 + step - 2));
				Send(inner, 0x0202, 0, new Point(50, 50 + step - 2));
				Assert.Equal(2, wheel.SelectedIndex);
				// Animate(-4) from 2 wraps over three items: 2 - 4 = -2, which is 1 modulo 3.
				wheel.Animate(-4);
				Assert.Equal(1, wheel.SelectedIndex);
				Assert.Equal(1, itemsChanged);
				// Eight changes: setting 2, three keys, Add, the wheel notch, the drag and the
				// animation.
				Assert.Equal(8, selectedChanged);

				// Marking KeyDown handled stops the wheel from acting on the key.
				wheel.KeyDown += (s, e) => e.Handled = true;
				Key(inner, Keys.Up);
				Assert.Equal(1, wheel.SelectedIndex);
				Assert.Throws<ArgumentOutOfRangeException>(() => wheel.SelectedIndex = 3);
				wheel.Items.RemoveAt(1);
				wheel.Items.RemoveAt(1);
				// Removing the selected item and the one after it leaves only "a", so the
				// selection falls back to 0.
				Assert.Equal(0, wheel.SelectedIndex);

				wheel.Items.Clear();
				wheel.Items.AddRange(new[] { "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" });
				wheel.SelectedIndex = 6;
				selectedChanged = 0;
				// Removing the selected last item moves the selection to the new last item and
				// raises exactly one change.
				wheel.Items.RemoveAt(6);
				Assert.Equal(5, wheel.SelectedIndex);
				Assert.Equal(1, selectedChanged);
				Assert.Equal(wheel.SelectedIndex, wheel.AnimationIndex);
				Assert.Equal("Sat", wheel.Items[(int)wheel.AnimationIndex]);
			}
		}

		[Fact]
		public void MouseModifierKeyManagerChecksReportedAndLatchedKeys()
		{
			using (var form = ShowForm(300, 100))
			{
				var manager = new MouseModifierKeyManager { Parent = form };
				var shift = new MouseModifierKey(Keys.ShiftKey);
				var control = new MouseModifierKey(Keys.ControlKey);
				var log = new List<string>();
				shift.KeyDown += (s, e) => log.Add("shift down");
				shift.KeyUp += (s, e) => log.Add("shift up");
				control.KeyDown += (s, e) => log.Add("control down");
				control.KeyUp += (s, e) => log.Add("control up");
				manager.AddKey(shift);
				manager.AddKey(control);
				// The manager's first child is a ToolStrip with one button per added key, in the
				// order the keys were added.
				var strip = (ToolStrip)form.Controls[0];
				var shiftButton = (ToolStripButton)strip.Items[0];
				var controlButton = (ToolStripButton)strip.Items[1];

				manager.ReportKeyDown(Keys.ShiftKey);
				Assert.True(shift.Pressed && shiftButton.Checked);
				manager.ReportKeyUp(Keys.ShiftKey);
				Assert.False(shift.Pressed || shiftButton.Checked);
				// Clicking the button latches Shift without a reported key press.
				shiftButton.PerformClick();
				manager.ReportKeyDown(Keys.ControlKey);
				// A reported Control press clears the latched Shift button while Control is held.
				Assert.True(controlButton.Checked && !shiftButton.Checked);
				manager.ReportKeyUp(Keys.ControlKey);
				// Releasing Control restores the latched Shift.
				Assert.True(shift.Pressed && shiftButton.Checked && !control.Pressed);
				manager.ReportKeyDown(Keys.A);
				manager.RemoveKey(shift);
				Assert.Single(strip.Items);
				// Latching logs Shift down; pressing Control logs Shift up before Control down;
				// releasing Control logs Control up before Shift down again.
				Assert.Equal(new[] { "shift down", "shift up", "shift down", "shift up", "control down", "control up", "shift down", "shift up" }, log);
			}
		}

		[Fact]
		public void MenuEntryCreatesSubEntriesAndRaisesClickWithEntryAsSender()
		{
			using (var form = ShowForm(300, 100))
			{
				var fileItem = new ToolStripMenuItem("File");
				new MenuStrip { Parent = form }.Items.Add(fileItem);
				var file = new MenuEntry(fileItem);
				file.CreateSubEntry().Text = "Open";
				// The separator takes the middle slot, as a ToolStripSeparator with empty text.
				file.CreateSeparator();
				MenuEntry exit = file.CreateSubEntry();
				exit.Text = "Exit";
				object sender = null;
				exit.Click += (s, e) => sender = s;

				Assert.Equal(new[] { "Open", "", "Exit" }, new[] { fileItem.DropDownItems[0].Text, fileItem.DropDownItems[1].Text, fileItem.DropDownItems[2].Text });
				Assert.IsType<ToolStripSeparator>(fileItem.DropDownItems[1]);
				fileItem.DropDownItems[2].PerformClick();
				Assert.Same(exit, sender);
				file.Dispose();
				// After Dispose the entry refuses further sub-entries.
				Assert.Throws<ObjectDisposedException>(() => file.CreateSubEntry());
			}
		}

		[Fact]
		public void ListViewItemSorterOrdersRowsByTagsOrTextAndRefusesOtherObjects()
		{
			using (var form = ShowForm(300, 200))
			{
				var view = new ListView { Parent = form, View = View.Details };
				view.Columns.Add("Name");
				view.Columns.Add("Size");
				foreach (var row in new[] { new[] { "b", "10" }, new[] { "c", "9" }, new[] { "a", "100" } })
					view.Items.Add(new ListViewItem(row)).SubItems[1].Tag = int.Parse(row[1]);
				var sorter = new ListViewItemSorter { Column = 1, SortOrder = SortOrder.Ascending, UseTags = true };
				Func<string> order = () => { view.Sort(); return view.Items[0].Text + view.Items[1].Text + view.Items[2].Text; };
				view.ListViewItemSorter = sorter;

				// Ascending by integer tags gives c(9), b(10), a(100).
				Assert.Equal("cba", order());
				sorter.SortOrder = SortOrder.Descending;
				Assert.Equal("abc", order());
				sorter.UseTags = false;
				// By text in descending ordinal order "9" comes before "100", and "100" before
				// "10", giving c, a, b.
				Assert.Equal("cab", order());
				view.Items[0].SubItems[1].Tag = "9";
				sorter.UseTags = true;
				// With one tag now a string, the expected order is the same as the text order.
				Assert.Equal("cab", order());
				// Comparing against an object that is not a ListViewItem throws
				// WrongTypeException.
				Assert.Throws<WrongTypeException>(() => sorter.Compare(view.Items[0], "x"));
			}
		}

		[Fact]
		public void TextBoxExShowsGreyHintWhileEmpty()
		{
			using (var form = ShowForm(300, 100))
			{
				var button = new Button { Parent = form, Top = 50 };
				var box = new TextBoxEx { Parent = form, Width = 200, Hint = "Search" };
				// Focus is moved to the button so the box is empty and unfocused when the hint is
				// checked.
				button.Focus();
				Func<int> greyPixels = () =>
				{
					box.Refresh();
					// Counts only pixels that exactly match the system GrayText color, which is
					// the color the hint is expected in.
					return CountPixels(box.RectangleToScreen(box.ClientRectangle), c => c.ToArgb() == SystemColors.GrayText.ToArgb());
				};

				Assert.True(greyPixels() > 10);
				box.Text = "x";
				Assert.Equal(0, greyPixels());
				box.Text = "";
				Assert.True(greyPixels() > 10);
			}
		}
	}
}
