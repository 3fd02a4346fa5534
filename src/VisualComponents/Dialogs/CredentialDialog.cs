/*
 * Asks for a user name and a password and reports OK or Cancel through DialogResult. Controls get
 * fixed bounds in unscaled units, and PerformAutoScale scales them at the end of the constructor.
 * The OK button starts disabled, and OnUsernameChanged enables it only while the user name is
 * non-empty; the password may stay empty. OnKeyDown, shared by both text boxes and both buttons,
 * maps Escape to Cancel and Return to OK.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using SharpAccessory.VisualComponents.Dialogs;

namespace SharpAccessory.VisualComponents.Dialogs
{
	/// <summary>
	/// A dialog that gathers credentials from user.
	/// </summary>
	public sealed class CredentialDialog : Dialog
	{
		#region Strings

		/// <summary>
		/// Keys looked up in Internals.Strings to get the default texts.
		/// </summary>
		private const string DefaultMessage = ("CredentialDialog.DefaultMessage");
		private const string UsernameLabel = ("CredentialDialog.UsernameLabel");
		private const string PasswordLabel = ("CredentialDialog.PasswordLabel");
		private const string DefaultText = ("CredentialDialog.DefaultText");
		private const string Cancel = ("CredentialDialog.Cancel");
		private const string Ok = ("CredentialDialog.Ok");

		#endregion

		#region Fields

		private HSeparator separator;
		private TextBox tbUsername;
		private TextBox tbPassword;
		private Label lblUsername;
		private Label lblPassword;
		private Label lblMessage;
		private Button btnCancel;
		private Button btnOk;

		#endregion

		#region Properties

		/// <summary>
		/// The acquired user name.
		/// </summary>
		public string Username
		{
			get { return this.tbUsername.Text; }
			set { this.tbUsername.Text = value; }
		}

		/// <summary>
		/// The acquired password.
		/// </summary>
		public string Password
		{
			get { return this.tbPassword.Text; }
			set { this.tbPassword.Text = value; }
		}

		/// <summary>
		/// An additional message told the user to remember.
		/// </summary>
		public string Message
		{
			get { return this.lblMessage.Text; }
			set { this.lblMessage.Text = value; }
		}

		#endregion

		#region Construction

		public CredentialDialog()
		{
			// Dialog...
			this.Text = Internals.Strings[DefaultText];
			this.Image = SharpAccessory.Resources.TangoIconSet.LoadIcon(SharpAccessory.Resources.TangoIcon.System_Users);

			// size...
			this.ClientSize = new Size(400, 286);

			// the text...
			lblMessage = new Label();
			lblMessage.Text = Internals.Strings[DefaultMessage];
			lblMessage.TextAlign = ContentAlignment.MiddleLeft;
			// The message spans x 18 to 382 and y 14 to 99; the rows below stack at 109, 125, 159
			// and 175, with the separator at 224.
			lblMessage.SetBounds(18, 14, 364, 85);
			lblMessage.AutoSize = false;
			this.AddControl(lblMessage);

			// the user name
			lblUsername = new Label();
			lblUsername.Text = Internals.Strings[UsernameLabel];
			lblUsername.SetBounds(18, 109, 364, 15);
			lblUsername.AutoSize = false;
			this.AddControl(lblUsername);
			tbUsername = new TextBox();
			tbUsername.SetBounds(20, 125, 360, 20);
			// Caps typed input at 255 characters.
			tbUsername.MaxLength = 255;
			tbUsername.TextChanged += new EventHandler(this.OnUsernameChanged);
			tbUsername.KeyDown += new KeyEventHandler(this.OnKeyDown);
			this.AddControl(tbUsername);

			// the password
			lblPassword = new Label();
			lblPassword.Text = Internals.Strings[PasswordLabel];
			lblPassword.SetBounds(18, 159, 364, 15);
			lblPassword.AutoSize = false;
			this.AddControl(lblPassword);
			tbPassword = new TextBox();
			tbPassword.SetBounds(20, 175, 360, 20);
			// Only masks the display; Password still returns the entered text.
			tbPassword.PasswordChar = '*';
			tbPassword.MaxLength = 255;
			tbPassword.KeyDown += new KeyEventHandler(this.OnKeyDown);
			this.AddControl(tbPassword);

			// the separator
			separator = new HSeparator();
			separator.SetBounds(0, 224, 400, 2);
			this.AddControl(separator);

			// the ok button...
			btnOk = new Button();
			btnOk.Text = Internals.Strings[Ok];
			// OK spans x 185 to 285 and Cancel 290 to 390, leaving 10 units to the right edge of
			// the 400-wide client.
			btnOk.SetBounds(185, 245, 100, 22);
			btnOk.FlatStyle = FlatStyle.System;
			// Stays disabled until OnUsernameChanged sees a non-empty user name.
			btnOk.Enabled = false;
			btnOk.Click += delegate (object sender, EventArgs e) { this.DialogResult = DialogResult.OK; };
			btnOk.KeyDown += new KeyEventHandler(this.OnKeyDown);
			this.AddControl(btnOk);

			// the cancel button...
			btnCancel = new Button();
			btnCancel.Text = Internals.Strings[Cancel];
			btnCancel.SetBounds(290, 245, 100, 22);
			btnCancel.FlatStyle = FlatStyle.System;
			btnCancel.Click += delegate (object sender, EventArgs e) { this.DialogResult = DialogResult.Cancel; };
			btnCancel.KeyDown += new KeyEventHandler(this.OnKeyDown);
			this.AddControl(btnCancel);

			// Scales every bound above by OptimalScalingFactor, e.g. the 400-wide separator
			// becomes 600 at 1.5.
			this.PerformAutoScale();
		}

		#endregion

		#region Methods

		public override void Dispose()
		{
			lblUsername.Dispose();
			lblPassword.Dispose();
			lblMessage.Dispose();
			tbUsername.Dispose();
			tbPassword.Dispose();
			separator.Dispose();
			btnCancel.Dispose();
			btnOk.Dispose();

			base.Dispose();
		}

		#endregion

		#region Events

		private void OnUsernameChanged(object sender, EventArgs e)
		{
			// Also runs when Username is set in code, since that changes the text box; setting an
			// empty name disables OK again.
			this.btnOk.Enabled = ((this.tbUsername.Text != null) && (this.tbUsername.Text.Length != 0));
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
            // Escape cancels from whichever hooked control has focus; SuppressKeyPress keeps the
            // key from reaching the control as a character.
            if (e.KeyData == Keys.Escape)
            {
				// escape: cancel dialog
                e.SuppressKeyPress = true;
                e.Handled = true;
				this.DialogResult = DialogResult.Cancel;
            }

			// Return needs OK to be enabled, so Enter does nothing while the user name is empty;
			// it is also skipped on the cancel button, leaving that key to the button itself.
			if (e.KeyData == Keys.Return && this.btnOk.Enabled && sender != btnCancel)
			{
				// return: ok dialog
				e.SuppressKeyPress = true;
				e.Handled = true;
				this.DialogResult = DialogResult.OK;
			}
		}

		#endregion
	}
}
