using System.Drawing;
using System.Windows.Forms;

using SharpAccessory.Resources;

namespace SharpAccessory.VisualComponents.Dialogs {
	/// <summary>
	/// Identifies a <see cref="VisualComponent"/> object that provides a way to ask the user for
	/// textual input.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class cannot be inherited.
	/// </para>
	/// </remarks>
	public sealed class StringInputDialog : Dialog {
		private const string Cancel = "StringInputDialog.Cancel";
		private const string Ok = "StringInputDialog.Ok";

		private HSeparator separator;
		private Label lblMessage;
		private Button btnCancel;
		private TextBox tbInput;
		private Label lblInput;
		private Button btnOk;

		/// <summary>
		/// Gets or sets the string that represents how text is displayed in an auto-append textbox.
		/// Guide app users by suggesting possible completions as the user types.
		/// </summary>
		/// <returns>
		/// The source used to generate the AutoComplete logic. The default is <c>null</c>.
		/// </returns>
		/// <remarks>
		/// <para>
		/// This property is only used when <c>this.AutoCompleteMode</c> equals
		/// <c>AutoCompleteMode.Suggest</c>, <c>AutoCompleteMode.SuggestAppend</c> or
		/// <c>AutoCompleteMode.Append</c> and the <c>this.AutoCompleteSource</c> property
		/// equals <c>AutoCompleteSource.CustomSource</c>.
		/// </para>
		/// </remarks>
		public AutoCompleteStringCollection AutoCompleteSource {
			get { return tbInput.AutoCompleteCustomSource; }
			set { tbInput.AutoCompleteCustomSource = value; }
		}

		/// <summary>
		/// Gets or sets whether the control will change the case of characters as they are typed.
		/// </summary>
		/// <returns>
		/// One of the <see cref="T:System.Windows.Forms.CharacterCasing"/> values. The default is
		/// <c>Normal</c>.
		/// </returns>
		public CharacterCasing CharacterCasing {
			get { return tbInput.CharacterCasing; }
			set { tbInput.CharacterCasing = value; }
		}

		/// <summary>
		/// Gets or sets the text input from the user.
		/// </summary>
		/// <returns>
		/// Text input from the user. This is <c>tbInput.Text</c> by default.
		/// </returns>
		public string Input {
			get { return tbInput.Text; }
			set { tbInput.Text = value; }
		}

		/// <summary>
		/// Gets or sets the label of the input source.
		/// </summary>
		/// <returns>
		/// The label of the input source. This is <c>lblInput.Text</c> by default.
		/// </returns>
		public string Label {
			get { return lblInput.Text; }
			set { lblInput.Text = value; }
		}

		/// <summary>
		/// Gets or sets the maximum number of characters the user can type or paste into the text
		/// box control.
		/// </summary>
		/// <returns>
		/// The number of characters that the user can enter into the text box. A value of zero
		/// specifies that the property is not set. The default is 255.
		/// </returns>
		public int MaxLength {
			get { return tbInput.MaxLength; }
			set { tbInput.MaxLength = value; }
		}

		/// <summary>
		/// Gets or sets the message displayed to the user.
		/// </summary>
		/// <returns>
		/// The message displayed to the user. This is <c>lblMessage.Text</c> by default.
		/// </returns>
		public string Message {
			get { return lblMessage.Text; }
			set { lblMessage.Text = value; }
		}

		/// <summary>
		/// Gets or sets the character to be used to mask characters of a password in the text box.
		/// </summary>
		/// <returns>
		/// The character to be used to mask characters of a password in the text box. This is
		/// the null character by default, which means that the input is not masked.
		/// </returns>
		public char PasswordChar {
			get { return tbInput.PasswordChar; }
			set { tbInput.PasswordChar = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="StringInputDialog"/> class.
		/// </summary>
		public StringInputDialog() {
			Image = TangoIconSet.LoadIcon(TangoIcon.Accessories_Text_Editor);
			ClientSize = new Size(500, 236);

			lblMessage = new Label();
			lblMessage.TextAlign = ContentAlignment.MiddleLeft;
			lblMessage.SetBounds(18, 14, 464, 85);
			lblMessage.AutoSize = false;
			AddControl(lblMessage);

			lblInput = new Label();
			lblInput.UseCompatibleTextRendering = false;
			lblInput.SetBounds(18, 109, 464, 15);
			AddControl(lblInput);

			tbInput = new TextBox();
			// Suggestions always come from AutoCompleteSource with SuggestAppend. With an empty or
			// null collection nothing is suggested.
			tbInput.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
			tbInput.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			tbInput.SetBounds(20, 125, 460, 20);
			// MaxLength limits typing and pasting only; a longer string assigned to Input through
			// code is kept whole.
			tbInput.MaxLength = 255;
			tbInput.TextChanged += OnInputChanged;
			tbInput.KeyDown += OnKeyDown;
			AddControl(tbInput);

			separator = new HSeparator();
			separator.SetBounds(0, 174, 500, 2);
			AddControl(separator);

			btnOk = new Button();
			btnOk.Text = Internals.Strings[Ok];
			btnOk.SetBounds(285, 195, 100, 22);
			btnOk.FlatStyle = FlatStyle.System;
			// OK starts disabled and is enabled by OnInputChanged. Setting Input in code raises
			// TextChanged too, so a prefilled dialog can be confirmed at once.
			btnOk.Enabled = false;
			btnOk.Click += (e, f) => { DialogResult = DialogResult.OK; };
			btnOk.KeyDown += OnKeyDown;
			AddControl(btnOk);

			btnCancel = new Button();
			btnCancel.Text = Internals.Strings[Cancel];
			btnCancel.SetBounds(390, 195, 100, 22);
			btnCancel.FlatStyle = FlatStyle.System;
			btnCancel.Click += (e, f) => { DialogResult = DialogResult.Cancel; };
			btnCancel.KeyDown += OnKeyDown;
			AddControl(btnCancel);

			// Scaling runs last, once every control with its fixed bounds has been added.
			PerformAutoScale();
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="StringInputDialog"/> class and
		/// optionally releases the managed resources.
		/// </summary>
		public override void Dispose() {
			lblMessage.Dispose();
			separator.Dispose();
			btnCancel.Dispose();
			lblInput.Dispose();
			tbInput.Dispose();
			btnOk.Dispose();

			base.Dispose();
		}

		/// <summary>
		/// Any non-empty text counts, including text made only of spaces.
		/// </summary>
		private void OnInputChanged(object sender, System.EventArgs e) {
			btnOk.Enabled = tbInput.Text != null && tbInput.Text.Length != 0;
		}

		/// <summary>
		/// Shared by the text box and both buttons. Escape always cancels from any of them.
		/// </summary>
		private void OnKeyDown(object sender, KeyEventArgs e) {
			if (e.KeyData == Keys.Escape) {
				// SuppressKeyPress keeps the text box from also receiving the key as a character
				// after the dialog has handled it.
				e.SuppressKeyPress = true;
				e.Handled = true;
				DialogResult = DialogResult.Cancel;
			}

			// Enter confirms only while OK is enabled and never when the Cancel button has focus,
			// so Enter on Cancel cannot accept the input.
			if (e.KeyData == Keys.Enter && btnOk.Enabled && sender != btnCancel) {
				e.SuppressKeyPress = true;
				e.Handled = true;
				DialogResult = DialogResult.OK;
			}
		}
	}
}
