using System.Drawing;
using System.Windows.Forms;

using SharpAccessory.Resources;

namespace SharpAccessory.VisualComponents.Dialogs {
	/// <summary>
	/// Identifies a <see cref="VisualComponent"/> object that provides a way to ask the user for
	/// stable textual input in a drop down. A stable input can only allow items offered by a
	/// predefined items list.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class cannot be inherited.
	/// </para>
	/// </remarks>
	public sealed class DropDownDialog : Dialog {
		private const string Cancel = "DropDownDialog.Cancel";
		private const string Ok = "DropDownDialog.Ok";

		private HSeparator separator;
		private ComboBox cmbInput;
		private Label lblMessage;
		private Button btnCancel;
		private Label lblInput;
		private Button btnOk;

		/// <summary>
		/// Gets or sets the label of the drop down.
		/// </summary>
		/// <returns>
		/// The label of the drop down. This is <c>lblInput.Text</c> by default.
		/// </returns>
		public string Label {
			get { return lblInput.Text; }
			set { lblInput.Text = value; }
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
		/// Gets or sets the index specifying the currently selected item.
		/// </summary>
		/// <returns>
		/// A zero-based index of the currently selected item. A value of negative 1 is returned if
		/// no item is selected.
		/// </returns>
		public int SelectedIndex {
			get { return cmbInput.SelectedIndex; }
			set { cmbInput.SelectedIndex = value; }
		}

		/// <summary>
		/// Gets or sets currently selected item in the drop down.
		/// </summary>
		/// <returns>
		/// This is <c>cmbInput.SelectedItem</c> by default.
		/// </returns>
		public object SelectedItem {
			get { return cmbInput.SelectedItem; }
			set { cmbInput.SelectedItem = value; }
		}

		/// <summary>
		/// Gets the items in the drop down.
		/// </summary>
		/// <returns>
		/// The items in the drop down.
		/// </returns>
		public ComboBox.ObjectCollection Items { get { return cmbInput.Items; } }

		/// <summary>
		/// Initializes a new instance of the <see cref="DropDownDialog"/> class.
		/// </summary>
		public DropDownDialog() {
			Image = TangoIconSet.LoadIcon(TangoIcon.Input_Keyboard);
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

			cmbInput = new ComboBox();
			// DropDownList lets the user pick only from Items and never type free text, which is
			// what keeps the input limited to the predefined list.
			cmbInput.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbInput.SetBounds(20, 125, 460, 20);
			cmbInput.SelectedIndexChanged += OnSelectedIndexChanged;
			cmbInput.KeyDown += OnKeyDown;
			AddControl(cmbInput);

			separator = new HSeparator();
			separator.SetBounds(0, 174, 500, 2);
			AddControl(separator);

			btnOk = new Button();
			btnOk.Text = Internals.Strings[Ok];
			btnOk.SetBounds(285, 195, 100, 22);
			btnOk.FlatStyle = FlatStyle.System;
			// OK starts disabled and OnSelectedIndexChanged enables it only while SelectedIndex is
			// not -1, so the dialog cannot be confirmed without a choice.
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

			PerformAutoScale();
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="DropDownDialog"/> class and
		/// optionally releases the managed resources.
		/// </summary>
		public override void Dispose() {
			lblMessage.Dispose();
			separator.Dispose();
			btnCancel.Dispose();
			lblInput.Dispose();
			cmbInput.Dispose();
			btnOk.Dispose();

			base.Dispose();
		}

		/// <summary>
		/// Also runs when SelectedIndex is set in code, so a preselected item enables OK before the
		/// dialog is shown.
		/// </summary>
		private void OnSelectedIndexChanged(object sender, System.EventArgs e) {
			btnOk.Enabled = cmbInput.SelectedIndex != -1;
		}

		/// <summary>
		/// Shared by the combo box and both buttons. Escape always cancels. Enter confirms only
		/// while an item is selected and never when the Cancel button has focus.
		/// </summary>
		private void OnKeyDown(object sender, KeyEventArgs e) {
			if (e.KeyData == Keys.Escape) {
				// SuppressKeyPress keeps the focused control from also receiving the key after the
				// dialog has handled it.
				e.SuppressKeyPress = true;
				e.Handled = true;
				DialogResult = DialogResult.Cancel;
			}

			if (e.KeyData == Keys.Enter && btnOk.Enabled && sender != btnCancel) {
				e.SuppressKeyPress = true;
				e.Handled = true;
				DialogResult = DialogResult.OK;
			}
		}
	}
}
