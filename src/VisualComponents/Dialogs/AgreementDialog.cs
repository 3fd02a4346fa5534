/*
 * Shows an RTF agreement in a read-only rich text box, with an optional remember-decision checkbox
 * and a bottom toolstrip holding decline and accept buttons. Clicking either button goes through
 * CloseDialog, which sets a flag and then the result, Yes or No. Any other attempt to close the
 * form is cancelled in OnClosing with a beep. Button widths follow their text through Resize,
 * which is hooked to TextChanged. All controls are built in the constructor and scaled by
 * PerformAutoScale at its end.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using SharpAccessory.VisualComponents.Dialogs;

namespace SharpAccessory.VisualComponents.Dialogs
{
	/// <summary>
	/// A dialog that states a certain <see cref="Agreement"/>.
	/// </summary>
	public sealed class AgreementDialog : Dialog
	{
		#region Internal renderer

		/// <summary>
		/// Toolstrip renderer that replaces the full border with a single line along the top edge,
		/// separating the strip from the white panel above it.
		/// </summary>
		private class Renderer : ToolStripProfessionalRendererEx
		{
			protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
			{
				Pen pen = new Pen(this.ColorTable.ToolStripBorder);
				using (pen)
				{
					// Draws from x 0 to the affected width at y 0; no other border edge is
					// painted.
					e.Graphics.DrawLine(pen, 0, 0, e.AffectedBounds.Width, 0);
				}
			}
		}

		#endregion

		#region Public Strings

		/// <summary>
		/// Keys looked up in Internals.Strings to get the default texts for the title, checkbox and
		/// buttons.
		/// </summary>
		private const string DefaultText = ("AgreementDialog.DefaultText");
		private const string Remember = ("AgreementDialog.Remember");
		private const string Decline = ("AgreementDialog.Decline");
		private const string Accept = ("AgreementDialog.Accept");

		#endregion

		#region Fields

		private CheckBox cbRememberDecision;
		private ToolStripButton tsbDecline;
		private ToolStripButton tsbAccept;
		private RichTextBox rtbAgreement;

		private ToolStripEx toolStrip;
		private Panel pnlClient;

		/// <summary>
		/// Set only by CloseDialog; while it is false, OnClosing cancels every close.
		/// </summary>
		private bool hasDeclinedOrAccepted;
		/// <summary>
		/// Starts true to match the checkbox, which is visible by default.
		/// </summary>
		private bool allowRememberDecision = true;

		#endregion

		#region Properties

		/// <summary>
		/// The accept-button's text.
		/// </summary>
		public string AcceptText
		{
			get { return this.tsbAccept.Text; }
			set { this.tsbAccept.Text = value; }
		}

		/// <summary>
		/// A message that states the agreement in RTF format.
		/// </summary>
		public string Agreement
		{
			get { return this.rtbAgreement.Rtf; }
			set { this.rtbAgreement.Rtf = value; }
		}

		/// <summary>
		/// If true the user can decline this dialog.
		/// </summary>
		public bool AllowDecline
		{
			// Available is the button's own setting; Visible is false too while the form is hidden.
			get { return this.tsbDecline.Available; }
			set { this.tsbDecline.Visible = value; }
		}

		/// <summary>
		/// If true a checkbox saying 'Remember this decision' is shown.
		/// </summary>
		public bool AllowRememberDecision
		{
			// Kept in a field, because the checkbox's Visible is false too while the form is hidden.
			get { return this.allowRememberDecision; }
			set { this.cbRememberDecision.Visible = this.allowRememberDecision = value; }
		}

		/// <summary>
		/// The decline-button's text.
		/// </summary>
		public string DeclineText
		{
			get { return this.tsbDecline.Text; }
			set { this.tsbDecline.Text = value; }
		}

		/// <summary>
		/// If true this decision will be remembered throughout sessions.
		/// </summary>
		public bool RememberDecision
		{
			get { return this.cbRememberDecision.Checked; }
			set { this.cbRememberDecision.Checked = value; }
		}

		/// <summary>
		/// The remember-decision-checkbox's text.
		/// </summary>
		public string RememberDecisionText
		{
			get { return this.cbRememberDecision.Text; }
			set { this.cbRememberDecision.Text = value; }
		}

		/// <summary>
		/// The dialog's client size.
		/// </summary>
		public new Size Size
		{
			// Hides the protected base Size to make it public; it reads and writes the whole form
			// size through the base.
			get { return base.Size; }
			set { base.Size = value; }
		}

		#endregion
		
		#region Construction

		public AgreementDialog()
		{
			// Dialog setup...
			this.Text = Internals.Strings[DefaultText];
			// Set while the banner is still shown, so the form grows by the banner and separator
			// height; hiding the banner on the next line makes SetShowBanner reapply the client
			// size without them.
			this.ClientSize = new Size(700, 350);
			this.ShowBanner = false;

			// client panel...
			pnlClient = new Panel();
			// Padding here and the toolstrip and button sizes below are multiplied by
			// OptimalScalingFactor by hand, e.g. 10 becomes 15 at a factor of 1.5.
			pnlClient.DockPadding.All = (int)(10 * VisualComponent.OptimalScalingFactor);
			pnlClient.BackColor = Color.White;
			pnlClient.Dock = DockStyle.Fill;
			this.AddControl(pnlClient);

			// rtbAgreement...
			rtbAgreement = new RichTextBox();
			rtbAgreement.BorderStyle = BorderStyle.None;
			rtbAgreement.BackColor = Color.White;
			rtbAgreement.Dock = DockStyle.Fill;
			rtbAgreement.Parent = pnlClient;
			rtbAgreement.ReadOnly = true;

			// cbRememberDecision...
			cbRememberDecision = new CheckBox();
			cbRememberDecision.Text = Internals.Strings[Remember];
			cbRememberDecision.Dock = DockStyle.Bottom;
			cbRememberDecision.Parent = pnlClient;

			// toolstrip...
			toolStrip = new ToolStripEx();

			toolStrip.ImageScalingSize = VisualComponent.GetImageScalingSize(new Size(32, 32));

			toolStrip.Height = (int)(49 * VisualComponent.OptimalScalingFactor);
			toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			// With right-to-left layout the strip places its items starting from the right edge.
			toolStrip.RightToLeft = RightToLeft.Yes;
			toolStrip.IgnoreScaleControl = true;
			toolStrip.Renderer = new Renderer();
			toolStrip.Dock = DockStyle.Bottom;
			toolStrip.Padding = Padding.Empty;
			// AutoSize off keeps the fixed height; the buttons copy that height so they fill the
			// strip.
			toolStrip.AutoSize = false;
			this.AddControl(toolStrip);

			// tsbAccept...
			tsbAccept = new ToolStripButton();
			tsbAccept.Image = SharpAccessory.Resources.SharpAccessoryIconSet.LoadIcon(SharpAccessory.Resources.SharpAccessoryIcon.Ok);
			tsbAccept.Width = (int)(120 * VisualComponent.OptimalScalingFactor);
			tsbAccept.TextImageRelation = TextImageRelation.TextBeforeImage;
			tsbAccept.Text = Internals.Strings[Accept];
			tsbAccept.Height = this.toolStrip.Height;
			tsbAccept.Margin = Padding.Empty;
			tsbAccept.AutoSize = false;
			// Both buttons go through CloseDialog, so their close is not cancelled in OnClosing.
			tsbAccept.Click += delegate(object sender, EventArgs e) { this.CloseDialog(DialogResult.Yes); };
			// Attached after Text is set, so the initial width stays at 120 scaled units until the
			// text changes, for example through AcceptText.
			tsbAccept.TextChanged += delegate(object sender, EventArgs e) { this.Resize(tsbAccept); };

			// tsbDecline...
			tsbDecline = new ToolStripButton();
			tsbDecline.Image = SharpAccessory.Resources.SharpAccessoryIconSet.LoadIcon(SharpAccessory.Resources.SharpAccessoryIcon.Cancel);
			tsbDecline.Width = (int)(120 * VisualComponent.OptimalScalingFactor);
			tsbDecline.TextImageRelation = TextImageRelation.TextBeforeImage;
			tsbDecline.Text = Internals.Strings[Decline];
			tsbDecline.Height = this.toolStrip.Height;
			tsbDecline.Margin = Padding.Empty;
			tsbDecline.AutoSize = false;
			tsbDecline.Click += delegate(object sender, EventArgs e) { this.CloseDialog(DialogResult.No); };
			tsbDecline.TextChanged += delegate(object sender, EventArgs e) { this.Resize(tsbDecline); };

			toolStrip.Items.Add(tsbDecline);
			toolStrip.Items.Add(tsbAccept);

			this.PerformAutoScale();
		}

		#endregion

		#region Methods

		public override void Dispose()
		{
			// Child controls are disposed here before the base disposes the banner, separator,
			// client panel and form.
			cbRememberDecision.Dispose();
			rtbAgreement.Dispose();
			tsbDecline.Dispose();
			tsbAccept.Dispose();
			toolStrip.Dispose();
			pnlClient.Dispose();

			base.Dispose();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);

			// A title-bar close, Alt+F4 or any other close before a button click arrives with the
			// flag false and is refused with a beep.
			if (!hasDeclinedOrAccepted)
			{
				System.Media.SystemSounds.Beep.Play();
				e.Cancel = true;
			}
		}

		private void CloseDialog(DialogResult result)
		{
			// The flag must be set before DialogResult, because assigning the result closes the
			// modal form and raises OnClosing, which would otherwise cancel the close.
			this.hasDeclinedOrAccepted = true;
			this.DialogResult = result;
		}

		private void Resize(ToolStripButton button)
		{
			// Width is text plus image plus spacing on both sides; at factor 1, with text 60 wide
			// and an image scaling width of 32, that is 60 + 32 + 2 * 20 = 132.
			int textWidth = (int)VisualComponent.MeasureString(button.Text, button.Font).Width;
			int spacing = (int)(20 * VisualComponent.OptimalScalingFactor);
			int imageWidth = this.toolStrip.ImageScalingSize.Width;

			button.Width =
				textWidth +
				imageWidth +
				2 * spacing;
		}

		#endregion
	}
}
