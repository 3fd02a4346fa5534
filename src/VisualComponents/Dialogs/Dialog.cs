using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SharpAccessory.VisualComponents.Dialogs
{
	/// <summary>
	/// Provides a common class for all dialogs.
	/// </summary>
	public abstract class Dialog
	{
		#region Fields

		private bool showBanner;
		
		private HSeparator separator;
		private ControlEx client;
		private Banner banner;
		
		/// <summary>
		/// The dialog wraps this form rather than deriving from Form, exposing only chosen members.
		/// </summary>
		private FormEx form;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the banner's <see cref="Image">background image</see>.
		/// <seealso cref="CategoryList.BackgroundImage"/>
		/// </summary>
		public virtual Image BackgroundImage
		{
			get { return this.banner.BackgroundImage; }
			set { this.banner.BackgroundImage = value; }
		}

		/// <summary>
		/// Gets or sets the banner's <see cref="Image">banner image</see>.
		/// </summary>
		public virtual Image Image
		{
			get { return this.banner.Image; }
			set { this.banner.Image = value; }
		}

		/// <summary>
		/// Gets or sets the banner's <see cref="BannerImageMode">banner image mode</see>.
		/// </summary>
		public virtual BannerImageMode ImageMode
		{
			get { return this.banner.ImageMode; }
			set { this.banner.ImageMode = value; }
		}
		
		/// <summary>
		/// Gets or sets whether to show <see cref="Banner">associated banner</see>.
		/// </summary>
		public virtual bool ShowBanner
		{
			get { return this.showBanner; }
			set { this.SetShowBanner(value); }
		}

		/// <summary>
		/// Gets or sets the dialog's text.
		/// </summary>
		public virtual string Text
		{
			get { return this.form.Text; }
			set { this.form.Text = value; }
		}

		/// <summary>
		/// Gets a value indicating whether this dialog has been disposed.
		/// </summary>
		public bool IsDisposed
		{
			get { return this.form.IsDisposed; }
		}

		#endregion

		#region Inherited Properties
		
		/// <summary>
		/// Gets or sets the <see cref="Color">background color</see>.
		/// <seealso cref="Control.BackColor"/>
		/// </summary>
		protected Color BackColor
		{
			get { return this.client.BackColor; }
			set { this.client.BackColor = value; }
		}

		/// <summary>
		/// Gets or sets the dialog's client area size.
		/// </summary>
		protected Size ClientSize
		{
			// This is the size of the fill panel, the area below the banner and separator when
			// they are shown.
			get { return this.client.Size; }
			set { this.SetClientSize(value); }
		}
		
		/// <summary>
		/// Gets or sets whether to show a control box.
		/// </summary>
		protected bool ControlBox
		{
			get { return this.form.ControlBox; }
			set { this.form.ControlBox = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="DialogResult"/>.
		/// </summary>
		protected DialogResult DialogResult
		{
			get { return this.form.DialogResult; }
			set { this.form.DialogResult = value; }
		}

		/// <summary>
		/// Gets or sets the dialog's location.
		/// </summary>
		protected Point Location
		{
			get { return this.form.Location; }
			set { this.form.Location = value; }
		}

		/// <summary>
		/// Gets or sets whether to show a maximize-box.
		/// </summary>
		protected bool MaximizeBox
		{
			get { return this.form.MaximizeBox; }
			set { this.form.MaximizeBox = value; }
		}

		/// <summary>
		/// Gets or sets the dialog's maximum size.
		/// </summary>
		protected Size MaximumSize
		{
			get { return this.form.MaximumSize; }
			set { this.form.MaximumSize = value; }
		}

		/// <summary>
		/// Gets or sets whether to show a minimize-box.
		/// </summary>
		protected bool MinimizeBox
		{
			get { return this.form.MinimizeBox; }
			set { this.form.MinimizeBox = value; }
		}

		/// <summary>
		/// Gets or sets the dialog's minimum size.
		/// </summary>
		protected Size MinimumSize
		{
			get { return this.form.MinimumSize; }
			set { this.form.MinimumSize = value; }
		}

		/// <summary>
		/// Gets or sets whether this dialog is resizable.
		/// </summary>
		protected bool Resizable
		{
			// Any border style other than Sizable reads as false.
			get { return (this.form.FormBorderStyle == FormBorderStyle.Sizable); }
			set { this.SetResizable(value); }
		}

		/// <summary>
		/// Gets or sets the dialog's size (in contrast to <see cref="ClientSize"/>).
		/// </summary>
		protected Size Size
		{
			get { return this.form.Size; }
			set { this.form.Size = value; }
		}

		/// <summary>
		/// Gets a value indicating whether this dialog is visible.
		/// </summary>
		protected bool Visible
		{
			get { return this.form.Visible; }
		}

		#endregion

		#region Construction

		/// <summary>
		/// Constructs a <see cref="Dialog"/> instance.
		/// </summary>
		public Dialog()
		{
			// next gen...
			this.showBanner = true;

			// the form...
			form = new FormEx();
			form.FormBorderStyle = FormBorderStyle.FixedDialog;
			// WinForms autoscaling is off, so scaling happens only through PerformAutoScale.
			form.AutoScaleMode = AutoScaleMode.None;
			form.Icon = Accessory.Icon;
			form.MinimizeBox = false;
			form.MaximizeBox = false;
			form.SizeChanged += new System.EventHandler(this.OnInternalSizeChanged);
			// Closing lets OnClosing cancel any close, including one from the close box.
			form.Closing += new CancelEventHandler(this.OnInternalClosing);

			// add client panel
			client = new ControlEx();
			client.SetStyle(ControlStyles.Selectable, false);
			client.Dock = DockStyle.Fill;
			// Added first. WinForms docks later-added controls first, so the banner goes on top,
			// the separator under it, and this panel fills the rest.
			client.Parent = form;
			client.SizeChanged += new System.EventHandler(this.OnInternalClientSizeChanged);

			// add separator
			separator = new HSeparator();
			separator.Dock = DockStyle.Top;
			separator.Parent = form;
			separator.Height = 2;

			// add banner
			banner = new Banner();
			banner.Dock = DockStyle.Top;
			banner.Parent = form;
			// While the banner shows, its 64 px and the separator's 2 px are added to the
			// requested client height.
			banner.Height = 64;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Positions the dialog at center of screen.
		/// <seealso cref="Control.CenterToScreen"/>
		/// </summary>
		public virtual void CenterToScreen()
		{
			form.CenterToScreen();
		}

		/// <summary>
		/// Releases all ressources associated with this dialog.
		/// </summary>
		public virtual void Dispose()
		{
			// Disposal is judged only by the form, so later calls return here.
			if (this.IsDisposed) return;
			separator.Dispose();
			banner.Dispose();
			client.Dispose();
			form.Dispose();
		}

		/// <summary>
		/// Makes sure that dialog is visible.
		/// <seealso cref="VisualComponent.EnsureVisible(Form)"/>
		/// </summary>
		public virtual void EnsureVisible()
		{
			VisualComponent.EnsureVisible(form);
		}

		/// <summary>
		/// Shows this dialog modally and returns the dialog result.
		/// <seealso cref="Form.ShowDialog"/>
		/// </summary>
		public virtual DialogResult ShowDialog()
		{
			// Blocks until the form closes and returns its DialogResult.
			return form.ShowDialog();
		}

		/// <summary>
		/// Called when <see cref="OnInternalClientSizeChanged"/> is called.
		/// </summary>
		protected virtual void OnClientSizeChanged(System.EventArgs e)
		{

		}

		/// <summary>
		/// Called when <see cref="OnInternalClosing"/> is called.
		/// </summary>
		protected virtual void OnClosing(CancelEventArgs e)
		{

		}

		/// <summary>
		/// Called when <see cref="OnInternalSizeChanged"/> is called.
		/// </summary>
		protected virtual void OnSizeChanged(System.EventArgs e)
		{

		}

		/// <summary>
		/// Adds the given <see cref="Control"/> to the client area.
		/// </summary>
		/// <param name="control"></param>
		protected virtual void AddControl(Control control)
		{
			Accessory.EnsureNotNull("control", control);
			client.Controls.Add(control);
		}

		/// <summary>
		/// Adds the given <see cref="BoxedControlBase"/> to the client area.
		/// </summary>
		/// <param name="control"></param>
		protected virtual void AddControl(BoxedControlBase control)
		{
			Accessory.EnsureNotNull("control", control);
			// Only _InnerControl goes into the client area, so RemoveControl must get the same
			// object.
			client.Controls.Add(control._InnerControl);
		}

		/// <summary>
		/// Performs auto-scaling with regard to the current DPI.
		/// <seealso cref="VisualComponent.OptimalScalingFactor"/>
		/// </summary>
		protected virtual void PerformAutoScale()
		{
			float factor = VisualComponent.OptimalScalingFactor;
			// Scale multiplies current sizes, so each call scales again. Call it once, after all
			// controls are added.
			form.Scale(new SizeF(factor, factor));
		}

		/// <summary>
		/// Removes the given <see cref="Control"/> from the client area.
		/// </summary>
		/// <param name="control"></param>
		protected virtual void RemoveControl(Control control)
		{
			Accessory.EnsureNotNull("control", control);
			client.Controls.Remove(control);
		}

		/// <summary>
		/// Removes the given <see cref="BoxedControlBase"/> from the client area.
		/// </summary>
		/// <param name="control"></param>
		protected virtual void RemoveControl(BoxedControlBase control)
		{
			Accessory.EnsureNotNull("control", control);
			client.Controls.Remove(control._InnerControl);
		}

		#endregion

		#region Events

		private void OnInternalClientSizeChanged(object sender, System.EventArgs e)
		{
			this.OnClientSizeChanged(e);
		}

		private void OnInternalClosing(object sender, CancelEventArgs e)
		{
			this.OnClosing(e);
		}

		private void OnInternalSizeChanged(object sender, System.EventArgs e)
		{
			this.OnSizeChanged(e);
		}

		#endregion

		#region Gizmos

		private void SetClientSize(Size s)
		{
			// s is a copy, so the caller's value is untouched. For example, 400x286 with the
			// banner shown becomes a form client area of 400x352.
			if (this.showBanner)
			{
				// add banner and separator height
				s.Height += this.banner.Height;
				s.Height += this.separator.Height;
			}
		
			this.form.ClientSize = s;
		}

		private void SetResizable(bool resizable)
		{
			if (resizable)
				this.form.FormBorderStyle = FormBorderStyle.Sizable;
			else
				this.form.FormBorderStyle = FormBorderStyle.FixedDialog;
		}

		/// <summary>
		/// Reads the client size before toggling, so the client area keeps its size and only the
		/// form grows or shrinks by the banner plus separator.
		/// </summary>
		private void SetShowBanner(bool showBanner)
		{
			// get client size
			Size size = this.client.Size;
		
			// set visibility
			this.showBanner = showBanner;
		
			// show/hide
			this.separator.Visible = showBanner;
			this.banner.Visible = showBanner;

			// make sure the dialog's height changes with regard to ShowBanner...
			this.SetClientSize(size);
		}

		#endregion
	}
}
