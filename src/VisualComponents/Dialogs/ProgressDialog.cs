using System;
using System.ComponentModel;
using System.Media;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace SharpAccessory.VisualComponents.Dialogs {
	/// <summary>
	/// Identifies a <see cref="VisualComponent"/> object that displays a progress dialog for long
	/// running tasks that do not require user's attention.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class cannot be inherited.
	/// </para>
	/// </remarks>
	public sealed class ProgressDialog : Dialog {
		/// <summary>
		/// A 50 ms interval refreshes the controls up to 20 times a second.
		/// </summary>
		private const int TIMER_INTERVAL = 50;

		private const string DefaultMessage = "ProgressDialog.DefaultMessage";
		private const string DefaultText = "ProgressDialog.DefaultText";
		private const string Cancel = "ProgressDialog.Cancel";

		private CancelEventHandler cancelClick;

		private ProgressBarStyle progressBarStyle;
		private MethodInvoker backgroundTask;
		private int progressPercentage;
		private bool allowCancel;
		private string message;
		private System.Windows.Forms.Timer timer;
		private ProgressBar progressBar;
		private Button btnCancel;
		private Label label;

		private Exception exception;
		private bool isExecutingBackgroundTask;
		private bool isCancellationPending;

		/// <summary>
		/// Sets or gets a value indicating whether or not the user can cancel the operation.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the user can cancel the operation; otherwise, <c>false</c>.
		/// </returns>
		/// <remarks>
		/// <para>
		/// This property can be called from any thread and can be used to force a change of the
		/// cancel button's state without requiring invocation.
		/// </para>
		/// </remarks>
		public bool AllowCancel { get { return allowCancel; } set { allowCancel = value; } }

		/// <summary>
		/// Sets or gets the background task this dialog should execute.
		/// </summary>
		/// <value>
		/// The background task this dialog should execute.
		/// </value>
		public MethodInvoker BackgroundTask {
			get { return backgroundTask; }
			set { backgroundTask = value; }
		}

		/// <summary>
		/// Sets or gets the message displayed above the progress bar.
		/// </summary>
		/// <value>
		/// The message displayed above the progress bar. The default value is a localized
		/// default message.
		/// </value>
		/// <remarks>
		/// <para>
		/// This property can be called from any thread and can be used to provide updates
		/// without requiring invocation.
		/// </para>
		/// </remarks>
		public string Message { get { return message; } set { message = value; } }

		/// <summary>
		/// Sets or gets the style of the progress bar.
		/// </summary>
		/// <value>
		/// The style of the progress bar. The default value is 'Blocks'.
		/// </value>
		public ProgressBarStyle ProgressBarStyle {
			get { return progressBarStyle; }
			set { progressBarStyle = value; }
		}

		/// <summary>
		/// Sets or gets the current progress of the progress bar as a precentage.
		/// </summary>
		/// <value>
		/// The progress - in percent - of the progress bar. This must be in the range from 0 to
		/// 100 inclusive. The default value is 0. Assigning a value out of this range results in
		/// an exception.
		/// </value>
		/// <remarks>
		/// <para>
		/// This property can be called from any thread and can be used to provide updates
		/// without requiring invocation.
		/// </para>
		/// </remarks>
		public int ProgressPercentage {
			get { return progressPercentage; }
			set { SetProgressPercentage(value); }
		}

		/// <summary>
		/// Gets a value indicating whether or not the user has clicked the cancel button.
		/// </summary>
		/// <remarks>
		/// <para>
		/// This property can be called from any thread.
		/// </para>
		/// </remarks>
		public bool IsCancellationPending { get { return isCancellationPending; } }

		/// <summary>
		/// Occurs when the dialog should ask for cancellation if the user clicked the cancel button.
		/// This is only called if the instance allows cancellation and the user clicked the cancel
		/// button.
		/// </summary>
		public event CancelEventHandler CancelClick {
			add { cancelClick += value; }
			remove { cancelClick -= value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ProgressDialog"/> class.
		/// </summary>
		public ProgressDialog() {
			Text = Internals.Strings[DefaultText];
			ClientSize = new System.Drawing.Size(400, 120);
			ShowBanner = false;

			label = new Label();
			label.SetBounds(18, 24, 364, 15);
			AddControl(label);

			progressBar = new ProgressBar();
			progressBar.SetBounds(20, 40, 360, 20);
			progressBar.Maximum = 100;
			progressBar.Minimum = 0;
			AddControl(progressBar);

			btnCancel = new Button();
			btnCancel.Text = Internals.Strings[Cancel];
			btnCancel.SetBounds(150, 79, 100, 22);
			btnCancel.FlatStyle = FlatStyle.System;
			btnCancel.Click += OnInternalCancelClick;
			AddControl(btnCancel);

			timer = new System.Windows.Forms.Timer();
			timer.Interval = TIMER_INTERVAL;
			timer.Tick += OnTimerTick;

			message = Internals.Strings[DefaultMessage];
			progressBarStyle = ProgressBarStyle.Blocks;
			progressPercentage = 0;
			allowCancel = true;

			PerformAutoScale();
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="ProgressDialog"/> class and
		/// optionally releases the managed resources.
		/// </summary>
		public override void Dispose() {
			progressBar.Dispose();
			btnCancel.Dispose();
			label.Dispose();
			timer.Dispose();

			base.Dispose();
		}

		/// <summary>
		/// Shows the dialog as a modal dialog box with the currently active window set as its
		/// owner.
		/// </summary>
		public override DialogResult ShowDialog() {
			// Reset for each showing, so a dialog can be shown again after a cancelled or failed
			// run.
			isCancellationPending = false;
			exception = null;
			Thread thread;
			thread = new Thread(new ThreadStart(TryExecuteBackgroundTask));
			// The task runs on a single-threaded apartment thread, so it can use components that
			// require STA.
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			timer.Start();
			DialogResult result = base.ShowDialog();
			timer.Stop();
			// Rethrow exception from the background task.
			if (exception != null) throw exception;
			exception = null;
			return result;
		}

		/// <summary>
		/// Raises the <c>Closing</c> event.
		/// </summary>
		/// <param name="e">
		/// An <see cref="CancelEventArgs"/> that contains event data.
		/// </param>
		protected override void OnClosing(CancelEventArgs e) {
			// While the task runs, every attempt to close the dialog is refused with a beep.
			if (isExecutingBackgroundTask) {
				e.Cancel = true;
				SystemSounds.Beep.Play();
			}

			base.OnClosing(e);
		}

		private void OnInternalCancelClick(object sender, EventArgs e) {
			// The event args start with Cancel set to true, so with no handler every click is
			// accepted. A handler can set Cancel to false to refuse. The click does not close the
			// dialog; the task must poll IsCancellationPending and return.
			CancelEventArgs e2 = new CancelEventArgs(true);
			if (cancelClick != null) cancelClick(this, e2);
			isCancellationPending = e2.Cancel;
		}

		/// <summary>
		/// The fields are written from any thread and copied to the controls here on the UI thread,
		/// which is why those properties need no invocation. Only changed values are assigned.
		/// </summary>
		private void OnTimerTick(object sender, EventArgs e) {
			if (progressBar.Value != progressPercentage) {
				progressBar.Value = progressPercentage;
			}

			if (progressBar.Style != progressBarStyle) {
				progressBar.Style = progressBarStyle;
			}

			if (btnCancel.Enabled != allowCancel) {
				btnCancel.Enabled = allowCancel;
			}

			if (label.Text != message) {
				label.Text = message;
			}
		}

		/// <summary>
		/// Runs on the worker thread. An exception from the task is stored so ShowDialog can
		/// rethrow it on the caller's thread. The result is Cancel if a cancellation was accepted,
		/// otherwise OK, even when the task ran to its end.
		/// </summary>
		private void TryExecuteBackgroundTask() {
			isExecutingBackgroundTask = true;

			try {
				if (backgroundTask != null) backgroundTask();
			}
			catch (Exception e) {
				exception = e;
			}

			// Cleared before DialogResult is assigned, because OnClosing refuses to close while
			// this flag is set.
			isExecutingBackgroundTask = false;

			// Wait for dialog to be show
			while (!Visible) Thread.Sleep(1);

			if (isCancellationPending) {
				DialogResult = DialogResult.Cancel;
			}
			else {
				DialogResult = DialogResult.OK;
			}
		}

		private void SetProgressPercentage(int progressPercentage) {
			// Only 0 to 100 is stored, matching the progress bar's range, so the timer can always
			// assign the value.
			Accessory.CheckArgument("ProgressPercentage", progressPercentage, 0, 100);
			this.progressPercentage = progressPercentage;
		}
	}
}
