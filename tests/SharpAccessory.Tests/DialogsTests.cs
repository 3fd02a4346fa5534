/*
 * Drives each modal dialog through its real message loop. Drive starts a WinForms timer, then
 * calls ShowDialog; on each tick it hands the next queued step the topmost visible form other than
 * the owner. This lets steps run in order across the dialog, its sub-dialogs and its message
 * boxes. Steps write what they see into locals that the test asserts after ShowDialog returns. A
 * step's exception is stored and rethrown wrapped once the dialog closes. The constructor pins the
 * UI culture to en-US and Dispose restores it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SharpAccessory.Collections;
using SharpAccessory.VisualComponents;
using SharpAccessory.VisualComponents.Dialogs;
using Xunit;
using static SharpAccessory.Tests.VisualComponentTests;

namespace SharpAccessory.Tests
{
	public class DialogsTests : IDisposable
	{
		private readonly CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;

		// The dialogs' buttons are found by their built-in English texts.
		public DialogsTests() { Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US"); }

		public void Dispose() { Thread.CurrentThread.CurrentUICulture = uiCulture; }

		/// <summary>
		/// Returns null when no button has that text, so a step using it throws and Drive reports
		/// the failure.
		/// </summary>
		private static Button Btn(Form f, string text) { return Find<Button>(f, b => b.Text == text); }

		private static ToolStripItem Tool(Form f, string text)
		{
			return Find<ToolStrip>(f).Items.Cast<ToolStripItem>().First(i => i.Text == text);
		}

		// Sends a real WM_KEYDOWN to the control, as the message loop would.
		private static void Key(Control c, Keys key)
		{
			Message m = Message.Create(c.Handle, 0x0100, (IntPtr)(int)key, IntPtr.Zero);
			// PreProcessMessage is tried first so dialog keys such as Enter and Escape reach the
			// form's key handling; only keys it does not take go to the window procedure.
			if (!c.PreProcessMessage(ref m)) c.WindowTarget.OnMessage(ref m);
		}

		// Shows the dialog (over a shown owner form if asked) and runs the steps, one per timer tick,
		// each on the topmost open form; a fallback disposes whatever is left open so no test hangs.
		private static DialogResult Drive(bool owner, Func<DialogResult> show, params Action<Form>[] steps)
		{
			var queue = new Queue<Action<Form>>(steps);
			int ticks = 0;
			Exception failure = null;
			var timer = new System.Windows.Forms.Timer { Interval = 150 };
			timer.Tick += (s, e) =>
			{
				// LastOrDefault picks the most recently opened visible form, for example a message
				// box on top of the dialog.
				Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Name != "owner");
				// After 60 ticks (about 9 s at 150 ms), or once a step has failed, the top form is
				// disposed on each tick until ShowDialog returns.
				if (++ticks > 60 || failure != null) { if (top != null) top.Dispose(); return; }
				if (top == null || queue.Count == 0) return;
				Action<Form> step = queue.Dequeue();
				// The step is queued through BeginInvoke so it runs as its own message after the
				// tick handler returns.
				top.BeginInvoke((MethodInvoker)(() =>
				{
					try { step(top); }
					catch (Exception x) { failure = x; }
				}));
			};
			Form o = owner ? new Form { Name = "owner" } : null;
			try
			{
				if (o != null) o.Show();
				timer.Start();
				DialogResult r = show();
				if (failure != null) throw new Exception("A step failed", failure);
				// Every queued step must have run before the dialog closed.
				Assert.Empty(queue);
				return r;
			}
			finally
			{
				timer.Dispose();
				if (o != null) o.Dispose();
			}
		}

		[Fact]
		public void AboutDialogShowsLogoAndClosesByEnterOrEscape()
		{
			var d = new AboutDialog();
			var logo = new Bitmap(64, 48);
			d.Logo = logo;
			Image shown = null;
			Size client = Size.Empty;
			// The logo must appear in the PictureBox, and Enter on OK must return OK.
			Assert.Equal(DialogResult.OK, Drive(false, d.ShowDialog, f =>
			{
				shown = Find<PictureBox>(f).Image;
				client = f.ClientSize;
				Key(Btn(f, "OK"), Keys.Enter);
			}));
			Assert.Same(logo, shown);
			Assert.Equal("About", d.Text);
			// Without the banner the form's client area is the requested 640x542, scaled.
			float k = VisualComponent.OptimalScalingFactor;
			// The About dialog has no banner, so its client area is the requested size times the
			// scaling factor.
			Assert.Equal(new Size((int)(640 * k), (int)(542 * k)), client);
			// Escape cancels even when the key is sent to the OK button.
			Assert.Equal(DialogResult.Cancel, Drive(true, d.ShowDialog, f => Key(Btn(f, "OK"), Keys.Escape)));
			d.Dispose();
		}

		[Fact]
		public void AgreementDialogAcceptsDeclinesAndRefusesOtherCloses()
		{
			var d = new AgreementDialog();
			d.Agreement = @"{\rtf1\ansi Some \b terms\b0.}";
			bool openAfterClose = false;
			// The first step's Close is refused: the second step still finds the form visible.
			DialogResult r = Drive(true, d.ShowDialog,
				f => f.Close(),
				f =>
				{
					openAfterClose = f.Visible;
					Assert.Contains("Some terms", Find<RichTextBox>(f).Text);
					// Ticking the remember box and then declining returns No with RememberDecision
					// set; a fresh dialog accepted without ticking returns Yes and does not
					// remember.
					Find<CheckBox>(f).Checked = true;
					Tool(f, "Decline").PerformClick();
				});
			Assert.True(openAfterClose);
			Assert.Equal(DialogResult.No, r);
			Assert.True(d.RememberDecision);
			d.Dispose();

			d = new AgreementDialog();
			Assert.Equal(DialogResult.Yes, Drive(true, d.ShowDialog, f => Tool(f, "Accept").PerformClick()));
			Assert.False(d.RememberDecision);
			d.Dispose();
		}

		[Fact]
		public void CredentialDialogNeedsUserName()
		{
			var d = new CredentialDialog();
			bool okBefore = true, openAfterReturn = false;
			Size client = Size.Empty;
			DialogResult r = Drive(true, d.ShowDialog,
				f =>
				{
					// Dialog base: banner (64) and separator (2) above the requested 400x286.
					client = f.ClientSize;
					okBefore = Btn(f, "OK").Enabled;
					Find<TextBox>(f, t => t.PasswordChar == '*').Text = "secret";
					// Return with the user name still empty must not close the dialog.
					Key(Find<TextBox>(f, t => t.PasswordChar == '*'), Keys.Return);
				},
				f =>
				{
					openAfterReturn = f.Visible;
					Find<TextBox>(f, t => t.PasswordChar != '*').Text = "joe";
					Key(Find<TextBox>(f, t => t.PasswordChar == '*'), Keys.Return);
				});
			float k = VisualComponent.OptimalScalingFactor;
			// 286 requested plus 64 banner plus 2 separator gives 352 before scaling.
			Assert.Equal(new Size((int)(400 * k), (int)(352 * k)), client);
			Assert.False(okBefore);
			Assert.True(openAfterReturn);
			Assert.Equal(DialogResult.OK, r);
			Assert.Equal("joe", d.Username);
			Assert.Equal("secret", d.Password);

			Assert.Equal(DialogResult.Cancel, Drive(true, d.ShowDialog, f => Key(Find<TextBox>(f, t => t.PasswordChar != '*'), Keys.Escape)));
			d.Dispose();
		}

		[Fact]
		public void DropDownDialogNeedsSelection()
		{
			var d = new DropDownDialog();
			d.Items.AddRange(new object[] { "red", "green", "blue" });
			bool okBefore = true, openAfterEnter = false;
			// OK starts disabled and Enter with nothing selected leaves the dialog open; picking
			// index 1 and clicking OK returns "green".
			DialogResult r = Drive(true, d.ShowDialog,
				f => { okBefore = Btn(f, "OK").Enabled; Key(Find<ComboBox>(f), Keys.Enter); },
				f => { openAfterEnter = f.Visible; Find<ComboBox>(f).SelectedIndex = 1; Btn(f, "OK").PerformClick(); });
			Assert.False(okBefore);
			Assert.True(openAfterEnter);
			Assert.Equal(DialogResult.OK, r);
			Assert.Equal(1, d.SelectedIndex);
			Assert.Equal("green", d.SelectedItem);

			Assert.Equal(DialogResult.Cancel, Drive(true, d.ShowDialog, f => Btn(f, "Cancel").PerformClick()));
			d.Dispose();
		}

		[Fact]
		public void StringInputDialogNeedsText()
		{
			var d = new StringInputDialog();
			d.Message = "Your name?";
			bool okBefore = true, openAfterEnter = false, okAfterClear = true;
			DialogResult r = Drive(true, d.ShowDialog,
				f => { okBefore = Btn(f, "OK").Enabled; Key(Find<TextBox>(f), Keys.Enter); },
				f =>
				{
					openAfterEnter = f.Visible;
					// Typing and then clearing the text checks that OK is disabled again once the
					// text is emptied, not only at the start.
					Find<TextBox>(f).Text = "x";
					Find<TextBox>(f).Text = "";
					okAfterClear = Btn(f, "OK").Enabled;
					Find<TextBox>(f).Text = "Ada";
					Key(Find<TextBox>(f), Keys.Enter);
				});
			Assert.False(okBefore);
			Assert.True(openAfterEnter);
			Assert.False(okAfterClear);
			Assert.Equal(DialogResult.OK, r);
			Assert.Equal("Ada", d.Input);

			Assert.Equal(DialogResult.Cancel, Drive(true, d.ShowDialog, f => Btn(f, "Cancel").PerformClick()));
			d.Dispose();
		}

		[Fact]
		public void EditKeyValuePairsDialogAddsEditsDeletesAndRefusesRepeatedKeys()
		{
			var d = new EditKeyValuePairsDialog();
			// The repeated key "a" is dropped and the first entry is kept, leaving a=1 and b=2.
			d.Items = new[] { new KeyValuePair("a", "1"), new KeyValuePair("b", "2"), new KeyValuePair("a", "3") };
			Assert.Equal(new[] { "a=1", "b=2" }, d.Items.Select(p => p.ToString()));
			string title = null, error = null, afterRefusal = null;
			ListView lv = null;
			// Steps in order: Add opens the "Add" editor, and "c=3=x" splits at its first '='. A
			// second Add of "b=9" is refused with a message box, which is confirmed. Enter then
			// edits the selected "a" to a=5, and Delete removes b after Yes. The final OK closes
			// the dialog.
			DialogResult r = Drive(true, d.ShowDialog,
				f => { lv = Find<ListView>(f); Key(lv, Keys.Add); },
				f => { title = f.Text; Find<TextBox>(f).Text = "c=3=x"; Btn(f, "OK").PerformClick(); },
				f => Key(lv, Keys.Add),
				f => { Find<TextBox>(f).Text = "b=9"; Btn(f, "OK").PerformClick(); },
				f =>
				{
					// Mono's MessageBox is a Form keeping its text in a private field.
					FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					// If the field is missing, error stays null and the message assert fails.
					error = text == null ? null : (string)text.GetValue(f);
					Btn(f, "OK").PerformClick();
				},
				f =>
				{
					afterRefusal = string.Join(",", d.Items);
					lv.Items[0].Selected = true;
					Key(lv, Keys.Enter);
				},
				f => { Assert.Equal("a=1", Find<TextBox>(f).Text); Find<TextBox>(f).Text = "a=5"; Btn(f, "OK").PerformClick(); },
				f => { lv.Items[1].Selected = true; Key(lv, Keys.Delete); },
				f => Btn(f, "Yes").PerformClick(),
				f => Btn(f, "OK").PerformClick());
			Assert.Equal("Add", title);
			Assert.Equal("An entry with this name already exists.", error);
			Assert.Equal("a=1,b=2,c=3=x", afterRefusal);
			Assert.Equal(DialogResult.OK, r);
			Assert.Equal(new[] { "a=5", "c=3=x" }, d.Items.Select(p => p.ToString()));
			d.Dispose();
		}

		[Fact]
		public void ProgressDialogRunsTaskAndShowsProgress()
		{
			var d = new ProgressDialog();
			var seen = new ManualResetEvent(false);
			int bar = -1;
			string label = null;
			// The task sets progress and a message, then waits until the step has read the bar and
			// label, so it cannot finish before they are seen.
			d.BackgroundTask = () =>
			{
				d.ProgressPercentage = 40;
				d.Message = "half";
				// The wait is capped at 5 s in case no step ever signals.
				seen.WaitOne(5000);
			};
			DialogResult r = Drive(true, d.ShowDialog, f =>
			{
				bar = Find<ProgressBar>(f).Value;
				label = Find<Label>(f).Text;
				seen.Set();
			});
			Assert.Equal(DialogResult.OK, r);
			Assert.Equal(40, bar);
			Assert.Equal("half", label);
			Assert.Throws<ArgumentOutOfRangeException>(() => d.ProgressPercentage = 101);
			d.Dispose();
		}

		[Fact]
		public void ProgressDialogCancelsAndRethrows()
		{
			var d = new ProgressDialog();
			int asked = 0;
			// e.Cancel is false on the first call and true from the second. The asserts show that
			// the first Cancel click leaves no cancellation pending and that the run ends after
			// two calls.
			d.CancelClick += (s, e) => e.Cancel = ++asked > 1;
			d.BackgroundTask = () =>
			{
				// The task loops until cancellation is requested, or for at most 10 s.
				DateTime end = DateTime.Now.AddSeconds(10);
				while (!d.IsCancellationPending && DateTime.Now < end) Thread.Sleep(10);
			};
			bool pendingAfterRefusal = true;
			DialogResult r = Drive(true, d.ShowDialog,
				f => Btn(f, "Cancel").PerformClick(),
				f => { pendingAfterRefusal = d.IsCancellationPending; f.Close(); },
				f => Btn(f, "Cancel").PerformClick());
			Assert.False(pendingAfterRefusal);
			Assert.Equal(2, asked);
			Assert.Equal(DialogResult.Cancel, r);
			Assert.True(d.IsCancellationPending);

			var boom = new InvalidOperationException("boom");
			// An exception thrown by the task must come out of ShowDialog as the same instance.
			// The next run starts with no cancellation pending.
			d.BackgroundTask = () => { throw boom; };
			Assert.Same(boom, Assert.Throws<InvalidOperationException>(() => Drive(false, d.ShowDialog)));
			Assert.False(d.IsCancellationPending);
			d.Dispose();
		}
	}
}
