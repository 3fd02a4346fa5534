using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using SharpAccessory.Collections;
using SharpAccessory.Resources;

namespace SharpAccessory.VisualComponents.Dialogs {
	/// <summary>
	/// Identifies a <see cref="VisualComponent"/> object that provides a way to ask the user for a
	/// set of key/value pairs.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class cannot be inherited.
	/// </para>
	/// </remarks>
	public sealed class EditKeyValuePairsDialog : Dialog {
		private const string KeyAlreadyExists = "EditKeyValuePairsDialog.KeyAlreadyExists";
		private const string InputMessage = "EditKeyValuePairsDialog.InputMessage";
		private const string ReallyDelete = "EditKeyValuePairsDialog.ReallyDelete";
		private const string InputLabel = "EditKeyValuePairsDialog.InputLabel";
		private const string Delete = "EditKeyValuePairsDialog.Delete";
		private const string Cancel = "EditKeyValuePairsDialog.Cancel";
		private const string Value = "EditKeyValuePairsDialog.Value";
		private const string Edit = "EditKeyValuePairsDialog.Edit";
		private const string Name = "EditKeyValuePairsDialog.Name";
		private const string Add = "EditKeyValuePairsDialog.Add";
		private const string Ok = "EditKeyValuePairsDialog.Ok";

		/// <summary>
		/// The default client size of this dialog.
		/// </summary>
		private static readonly Size DEFAULT_SIZE = new Size(500, 300);

		private ToolStripMenuItem tsmiDelete;
		private ToolStripMenuItem tsmiEdit;
		private ToolStripMenuItem tsmiAdd;
		private ContextMenuStripEx cms;
		private ColumnHeader chValue;
		private ColumnHeader chName;
		private Panel pnlButtons;
		private Button btnCancel;
		private HSeparator hs;
		private Button btnOk;
		private ListView lv;

		/// <summary>
		/// Sets or gets the items of the drop down dialog.
		/// </summary>
		/// <value>
		/// An array of <see cref="T:SharpAccessory.Collections.KeyValuePair"/> that represents the
		/// set of key/value pairs to edit. If this property is set null, then the dialog will be
		/// empty.
		/// </value>
		public KeyValuePair[] Items {
			get { return GetItems(); }
			set { SetItems(value); }
		}

		/// <summary>
		/// Gets or sets the width of the name column.
		/// </summary>
		/// <returns>
		/// The width of the name column in pixels.
		/// </returns>
		public int NameColumnWidth {
			get { return chName.Width; }
			set { chName.Width = value; }
		}

		/// <summary>
		/// Gets or sets the width of the value column.
		/// </summary>
		/// <returns>
		/// The width of the value column in pixels.
		/// </returns>
		public int ValueColumnWidth {
			get { return chValue.Width; }
			set { chValue.Width = value; }
		}

		/// <summary>
		/// Gets or sets the size of the dialog.
		/// </summary>
		/// <returns>
		/// The size of the dialog in pixels.
		/// </returns>
		public new Size Size {
			get { return base.Size; }
			set { base.Size = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EditKeyValuePairsDialog"/> class.
		/// </summary>
		public EditKeyValuePairsDialog() {
			Image = TangoIconSet.LoadIcon(TangoIcon.Applications_System);
			ClientSize = DEFAULT_SIZE;
			Resizable = true;

			tsmiAdd = new ToolStripMenuItem();
			tsmiAdd.Text = Internals.Strings[Add];
			tsmiAdd.Click += (e, f) => { PromptAddItem(); };
			tsmiEdit = new ToolStripMenuItem();
			tsmiEdit.Text = Internals.Strings[Edit];
			tsmiEdit.Click += (e, f) => { PromptEditItem(); };
			tsmiDelete = new ToolStripMenuItem();
			tsmiDelete.Text = Internals.Strings[Delete];
			tsmiDelete.Click += (e, f) => { PromptDeleteItem(); };

			cms = new ContextMenuStripEx();
			cms.Opening += OnContextMenuOpening;
			cms.Items.Add(tsmiAdd);
			cms.Items.Add(new ToolStripSeparator());
			cms.Items.Add(tsmiEdit);
			cms.Items.Add(tsmiDelete);

			lv = new ListView();
			lv.BorderStyle = BorderStyle.None;
			// The list sorts rows by key text, so GetItems returns pairs in key order rather than
			// in the order they were set or added.
			lv.Sorting = SortOrder.Ascending;
			lv.ContextMenuStrip = cms;
			lv.HideSelection = false;
			lv.Dock = DockStyle.Fill;
			lv.FullRowSelect = true;
			lv.View = View.Details;
			lv.MultiSelect = false;
			lv.MouseDoubleClick += (e, f) => { PromptEditItem(); };
			lv.KeyPress += OnListViewKeyPress;
			lv.KeyDown += OnInternalKeyDown;
			AddControl(lv);

			pnlButtons = new Panel();
			pnlButtons.Dock = DockStyle.Bottom;
			pnlButtons.Height = 62;
			AddControl(pnlButtons);

			hs = new HSeparator();
			hs.Dock = DockStyle.Top;
			hs.Parent = pnlButtons;
			hs.Height = 2;

			btnOk = new Button();
			btnOk.Text = Internals.Strings[Ok];
			btnOk.SetBounds(280, 20, 100, 22);
			btnOk.FlatStyle = FlatStyle.System;
			// Anchored right only, so the buttons keep their distance from the right edge when the
			// resizable dialog grows.
			btnOk.Anchor = AnchorStyles.Right;
			btnOk.Parent = pnlButtons;
			btnOk.Click += (e, f) => { DialogResult = DialogResult.OK; };
			btnOk.KeyDown += OnInternalKeyDown;

			btnCancel = new Button();
			btnCancel.Text = Internals.Strings[Cancel];
			btnCancel.SetBounds(390, 20, 100, 22);
			btnCancel.FlatStyle = FlatStyle.System;
			btnCancel.Anchor = AnchorStyles.Right;
			btnCancel.Parent = pnlButtons;
			btnCancel.Click += (e, f) => { DialogResult = DialogResult.Cancel; };
			btnCancel.KeyDown += OnInternalKeyDown;

			chName = new ColumnHeader();
			// Widths are given unscaled and multiplied by OptimalScalingFactor. For a factor of
			// 1.5 each column is (int)(230 * 1.5) = 345 pixels wide.
			chName.Width = (int)(230 * VisualComponent.OptimalScalingFactor);
			chName.Text = Internals.Strings[Name];

			chValue = new ColumnHeader();
			chValue.Width = (int)(230 * VisualComponent.OptimalScalingFactor);
			chValue.Text = Internals.Strings[Value];

			lv.Columns.Add(chName);
			lv.Columns.Add(chValue);

			PerformAutoScale();
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="EditKeyValuePairsDialog"/> class
		/// and optionally releases the managed resources.
		/// </summary>
		public override void Dispose() {
			// Makes a second Dispose call a no-op.
			if (IsDisposed) return;

			tsmiDelete.Dispose();
			pnlButtons.Dispose();
			btnCancel.Dispose();
			tsmiEdit.Dispose();
			tsmiAdd.Dispose();
			btnOk.Dispose();
			cms.Dispose();
			lv.Dispose();
			hs.Dispose();

			base.Dispose();
		}

		/// <summary>
		/// Add stays enabled at all times; Edit and Delete need exactly one selected row.
		/// </summary>
		private void OnContextMenuOpening(object sender, EventArgs e) {
			tsmiDelete.Enabled = lv.SelectedItems.Count == 1;
			tsmiEdit.Enabled = lv.SelectedItems.Count == 1;
		}

		private void OnListViewKeyPress(object sender, KeyPressEventArgs e) {
			// Suppresses the key sound for the '+' key, which is handled as a shortcut
			// for adding an item.
			if (e.KeyChar == '+') e.Handled = true;
		}

		/// <summary>
		/// Shared by the list and both buttons. The plus keys add from any of them, but Enter edits
		/// and Delete removes only when the list has focus. KeyData includes modifiers, so only
		/// unmodified keys match.
		/// </summary>
		private void OnInternalKeyDown(object sender, KeyEventArgs e) {
			if (e.KeyData == Keys.Add || e.KeyData == Keys.Oemplus) {
				e.SuppressKeyPress = true;
				e.Handled = true;
				PromptAddItem();
			}

			if (e.KeyData == Keys.Enter && sender == lv) {
				e.SuppressKeyPress = true;
				e.Handled = true;
				PromptEditItem();
			}

			if (e.KeyData == Keys.Delete && sender == lv) {
				e.SuppressKeyPress = true;
				e.Handled = true;
				PromptDeleteItem();
			}

			if (e.KeyData == Keys.Escape) {
				e.SuppressKeyPress = true;
				e.Handled = true;
				DialogResult = DialogResult.Cancel;
			}
		}

		private void PromptAddItem() {
			// An empty result means the prompt was cancelled or rejected, so nothing is added.
			var r = PromptEditItem(KeyValuePair.Empty, Internals.Strings[Add]);

			if (r.IsEmpty) return;

			var lvi = new ListViewItem(r.Key);
			lvi.SubItems.Add(r.Value);
			lv.Items.Add(lvi);
		}

		private void PromptEditItem() {
			if (lv.SelectedItems.Count != 1) return;

			KeyValuePair kvp;
			var lvi = lv.SelectedItems[0];

			// Every row gets exactly one subitem after its text, so SubItems[1] always holds the
			// value.
			kvp = new KeyValuePair(lvi.Text, lvi.SubItems[1].Text);

			kvp = PromptEditItem(kvp, Internals.Strings[Edit]);

			if (kvp.IsEmpty) return;

			lvi.Text = kvp.Key;
			lvi.SubItems[1].Text = kvp.Value;
		}

		private void PromptDeleteItem() {
			if (lv.SelectedItems.Count != 1) return;

			var r = MB.Question(Internals.Strings[ReallyDelete]);

			if (r == DialogResult.Yes) lv.SelectedItems[0].Remove();
		}

		/// <summary>
		/// The user enters "name=value". The text is split at the first '=' only, so "a=b=c" gives
		/// name "a" and value "b=c", and "a" alone gives value "". Returns KeyValuePair.Empty when
		/// the dialog is cancelled or the name already belongs to another row.
		/// </summary>
		private KeyValuePair PromptEditItem(KeyValuePair item, string dialogText) {
			StringInputDialog dlg = new StringInputDialog();
			dlg.Message = Internals.Strings[InputMessage];
			dlg.Label = Internals.Strings[InputLabel];
			dlg.Text = dialogText;

			if (!item.IsEmpty) dlg.Input = item.Key + "=" + item.Value;

			dlg.CenterToScreen();

			if (dlg.ShowDialog() != DialogResult.OK) {
				dlg.Dispose();
				return KeyValuePair.Empty;
			}

			dlg.Dispose();

			string name, value;
			var parts = dlg.Input.Split(new[] { '=' }, 2);
			name = parts[0];

			// Keeping the same key while editing is allowed. Changing it to a key already in the
			// list is rejected, so keys in the list stay unique.
			if (name != item.Key && ContainsItem(name)) {
				MB.Error(Internals.Strings[KeyAlreadyExists]);
				return KeyValuePair.Empty;
			}
			else if (parts.Length > 1) {
				value = parts[1];
			}
			else {
				value = "";
			}

			return new KeyValuePair(name, value);
		}

		private bool ContainsItem(string name) {
			for (int i = 0; i < lv.Items.Count; i++) {
				if (lv.Items[i].Text == name) return true;
			}

			return false;
		}

		private KeyValuePair[] GetItems() {
			List<KeyValuePair> items = new List<KeyValuePair>();

			foreach (ListViewItem lvi in lv.Items) {
				items.Add(new KeyValuePair(lvi.Text, lvi.SubItems[1].Text));
			}

			return items.ToArray();
		}

		private void SetItems(KeyValuePair[] items) {
			// Throws once the dialog is disposed. The list is cleared before the null check, so
			// assigning null leaves it empty.
			if (IsDisposed) throw new ObjectDisposedException(GetType().Name);

			lv.Items.Clear();

			if (items == null) return;

			for (int i = 0; i < items.Length; i++) {
				// Duplicate keys in the array keep only their first occurrence; later pairs with
				// the same key are dropped.
				if (ContainsItem(items[i].Key)) continue;

				var lvi = new ListViewItem(items[i].Key);
				lvi.SubItems.Add(items[i].Value);
				lv.Items.Add(lvi);
			}
		}
	}
}
