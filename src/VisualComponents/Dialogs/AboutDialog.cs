using System.Drawing;
using System.Windows.Forms;

using SharpAccessory.Resources;

namespace SharpAccessory.VisualComponents.Dialogs {
	/// <summary>
	/// Identifies a <see cref="VisualComponent"/> object that displays an "About this software"
	/// dialog.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class cannot be inherited.
	/// </para>
	/// </remarks>
	public sealed class AboutDialog : Dialog {
		private const string DefaultText = "AboutDialog.DefaultText";
		private const string Ok = "AboutDialog.Ok";

		private PictureBoxEx pb;
		private HSeparator hs;
		private Button btnOk;

		/// <summary>
		/// Gets or sets the logo image.
		/// </summary>
		/// <returns>
		/// The logo image. The default value is <c>null</c>.
		/// </returns>
		public Image Logo {
			get { return pb.Image; }
			set { pb.Image = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AboutDialog"/> class.
		/// </summary>
		public AboutDialog() {
			Text = Internals.Strings[DefaultText];
			ClientSize = new Size(640, 542);
			ShowBanner = false;

			pb = new PictureBoxEx();
			// Keeping the picture box unselectable leaves focus on the OK button, whose KeyDown
			// handler provides the Escape and Enter shortcuts.
			pb.SetStyle(ControlStyles.Selectable, false);
			// The logo is stretched to fill the 640 by 480 area whatever its aspect ratio, so
			// images of that size are shown undistorted.
			pb.SizeMode = PictureBoxSizeMode.StretchImage;
			pb.SetBounds(0, 0, 640, 480);
			AddControl(pb);

			hs = new HSeparator();
			hs.SetBounds(0, 480, 640, 2);
			AddControl(hs);

			btnOk = new Button();
			btnOk.Text = Internals.Strings[Ok];
			btnOk.SetBounds(530, 501, 100, 22);
			btnOk.FlatStyle = FlatStyle.System;
			btnOk.Click += (e, f) => { DialogResult = DialogResult.OK; };
			btnOk.KeyDown += OnKeyDown;
			AddControl(btnOk);

			PerformAutoScale();
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="AboutDialog"/> class and
		/// optionally releases the managed resources.
		/// </summary>
		public override void Dispose() {
			btnOk.Dispose();
			pb.Dispose();
			hs.Dispose();
			base.Dispose();
		}

		/// <summary>
		/// Escape returns Cancel while Enter returns OK. Callers of an about screen typically treat
		/// both results alike.
		/// </summary>
		private void OnKeyDown(object sender, KeyEventArgs e) {
			if (e.KeyData == Keys.Escape) {
				e.SuppressKeyPress = true;
				e.Handled = true;
				DialogResult = DialogResult.Cancel;
			}

			if (e.KeyData == Keys.Enter) {
				e.SuppressKeyPress = true;
				e.Handled = true;
				DialogResult = DialogResult.OK;
			}
		}
	}
}
