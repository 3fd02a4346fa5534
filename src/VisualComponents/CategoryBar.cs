/*
 * Lays out a row of image-and-text category buttons centred inside a white panel. Each
 * CategoryButton wraps a ToolStripButton. Changes made through the Buttons collection are passed
 * on to CategoryBar, which inserts the button into an auto-sizing tool strip or removes it from
 * there. When the strip's size changes, the bar re-centres it horizontally. When the panel
 * resizes, the bar bounds the strip to the panel and recalculates every button's side padding, so
 * the icons stay centred in the bar's height.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using SharpAccessory;
using SharpAccessory.Collections;

namespace SharpAccessory.VisualComponents
{
	/// <summary>
	/// Wraps a ToolStripButton and passes its properties straight through, so that button is the
	/// only place the state is stored. The wrapper re-raises the button's clicks with itself as the
	/// sender.
	/// </summary>
	public sealed class CategoryButton
	{
		private ToolStripButton button;

		private EventHandler click;

		public bool Checked
		{
			get { return this.button.Checked; }
			set { this.button.Checked = value; }
		}
		public bool Enabled
		{
			get { return this.button.Enabled; }
			set { this.button.Enabled = value; }
		}
		public Image Image
		{
			get { return this.button.Image; }
			set { this.button.Image = value; }
		}
		public object Tag
		{
			get { return this.button.Tag; }
			set { this.button.Tag = value; }
		}
		public string Text
		{
			get { return this.button.Text; }
			set { this.button.Text = value; }
		}
		public string ToolTipText
		{
			get { return this.button.ToolTipText; }
			set { this.button.ToolTipText = value; }
		}
		public bool Visible
		{
			get { return this.button.Visible; }
			set { this.button.Visible = value; }
		}
		public bool IsDisposed
		{
			get { return this.button.IsDisposed; }
		}

		#region Events
		public event EventHandler Click
		{
			add { this.click += value; }
			remove { this.click -= value; }
		}
		#endregion

		/// <summary>
		/// Gives CategoryBar the inner button, so it can insert it into the strip and set its
		/// layout.
		/// </summary>
		internal ToolStripButton _Button
		{
			get { return this.button; }
		}

		public CategoryButton()
		{
			this.button = new ToolStripButton();
			// Re-raises through RaiseClick, so subscribers get the CategoryButton as the sender,
			// not the ToolStripButton.
			this.button.Click += (object sender, EventArgs e) =>
			{
				this.RaiseClick();
			};
		}
		public void Dispose()
		{
			this.button.Dispose();
		}
		public void RaiseClick()
		{
			if(this.click != null)
				this.click(this, new EventArgs());
		}
	}
	public sealed class CategoryBar : BoxedControl<PanelEx>
	{
		/// <summary>
		/// Mirrors the bar's strip: each add, insert or remove is applied to the strip's items and
		/// then to the list itself. Positions match only while the strip holds these buttons alone,
		/// in the same order.
		/// </summary>
		public sealed class CategoryButtonCollection : Collection<CategoryButton>
		{
			private CategoryBar parent;

			public CategoryButtonCollection(CategoryBar parent)
			{
				Accessory.EnsureNotNull("parent", parent);

				this.parent = parent;
			}

			/// <summary>
			/// The button goes into the strip first. If that throws, for example on a null item,
			/// the list is left unchanged.
			/// </summary>
			public override sealed void Add(CategoryButton item)
			{
				this.parent.AddButton(item);

				base.Add(item);
			}
			public override sealed void AddRange(CategoryButton[] items)
			{
				Accessory.EnsureNotNull("items", items);

				foreach(CategoryButton button in items)
					this.Add(button);
			}
			public override sealed void Clear()
			{
				this.parent.toolStrip.Items.Clear();

				base.Clear();
			}
			public override sealed void Insert(Int32 index, CategoryButton item)
			{
				this.parent.AddButton(item, index);

				base.Insert(index, item);
			}
			public override sealed void Remove(CategoryButton item)
			{
				this.parent.toolStrip.Items.Remove(item._Button);

				base.Remove(item);
			}
			public override sealed void RemoveAt(Int32 index)
			{
				// Removes by the same index on both sides, which relies on the strip and the list
				// having the same order.
				this.parent.toolStrip.Items.RemoveAt(index);

				base.RemoveAt(index);
			}
			
			/// <summary>
			/// All three Sort overloads throw, because reordering only the list would leave the
			/// strip's item order out of step with it.
			/// </summary>
			public override void Sort(IComparer<CategoryButton> comparer)
			{ throw new InvalidOperationException(); }
			public override void Sort(int index, int count, IComparer<CategoryButton> comparer)
			{ throw new InvalidOperationException(); }
			public override void Sort(Comparison<CategoryButton> comparison)
			{ throw new InvalidOperationException(); }
		}

		/// <summary>
		/// Draws no border, so the strip blends into the white panel around it.
		/// </summary>
		private class DefaultRenderer : ToolStripProfessionalRendererEx
		{
			protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
			{
				// do not draw anything!
			}
		}

		private ToolStripEx toolStrip;
		private CategoryButtonCollection buttons;

		public Font Font
		{
			get { return this.toolStrip.Font; }
			set { this.toolStrip.Font = value; }
		}
		public Color ForeColor
		{
			get { return this.toolStrip.ForeColor; }
			set { this.toolStrip.ForeColor = value; }
		}
		public Size ImageScalingSize
		{
			get { return this.toolStrip.ImageScalingSize; }
			set { this.SetImageScalingSize(value); }
		}
		public ToolStripRenderer Renderer
		{
			get { return this.toolStrip.Renderer; }
			set { this.toolStrip.Renderer = value; }
		}
		/// <Summary>Gets a collection of <seealso cref="CategoryButton"/>s that are part of this <seealso cref="CategoryBar"/>.</Summary>
		/// <Returns>A <seealso cref="CategoryButtonCollection"/>.</Returns>
		public CategoryButtonCollection Buttons
		{
			get { return this.buttons; }
		}

		public CategoryBar() : base(new PanelEx())
		{
			this.InnerControl.BackColor = Color.White;

			this.toolStrip = new ToolStripEx();
			this.toolStrip.ImageScalingSize = VisualComponent.GetImageScalingSize(new Size(32, 32));
			this.toolStrip.ForeColor = Color.FromArgb(128, 128, 128);
			this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip.Renderer = new DefaultRenderer();
			this.toolStrip.BackColor = Color.White;
			this.toolStrip.Padding = Padding.Empty;
			this.toolStrip.Dock = DockStyle.None;
			this.toolStrip.Parent = this.InnerControl;
			this.toolStrip.AutoSize = true;
			// The strip is auto-sized and not docked, so adding buttons changes its width, and
			// each change re-centres it.
			this.toolStrip.SizeChanged += (object sender, EventArgs e) =>
			{
				this.PerformLayout();
			};

			// The bar is 42 pixels high at a scaling factor of 1 and scales up with the factor.
			this.InnerControl.Height = (int)(42f * VisualComponent.OptimalScalingFactor);

			this.buttons = new CategoryButtonCollection(this);
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);

			// The null check covers a call made before the constructor has assigned toolStrip.
			if(this.toolStrip != null)
				this.toolStrip.BackColor = this.InnerControl.BackColor;
		}
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

			// Fixes the strip's height to the panel's height and keeps the auto-sized strip from
			// growing past the panel.
			this.toolStrip.MinimumSize = new Size(0, this.InnerControl.Height);
			this.toolStrip.MaximumSize = this.InnerControl.Size;

			this.UpdatePadding();

			this.PerformLayout();
		}
		private new void PerformLayout()
		{
			// Centres the strip horizontally: with a 500-pixel panel and a 300-pixel strip, Left
			// is 100. A strip wider than the panel gets a negative Left and is clipped on both
			// sides.
			this.toolStrip.Left = (this.InnerControl.Width - this.toolStrip.Width) / 2;
		}
		private void AddButton(CategoryButton button)
		{
			this.AddButton(button, this.toolStrip.Items.Count);
		}
		private void AddButton(CategoryButton button, int index)
		{
			Accessory.EnsureNotNull("button", button);

			// Pads the button left and right by half the gap between the bar's height and the
			// image width. A 42-pixel bar with 32-pixel images gives padding of 5. An image wider
			// than the bar clamps the padding to 0.
			int padding = (this.InnerControl.Height - this.toolStrip.ImageScalingSize.Width) / 2;

			if(padding < 0)
				padding = 0;

			button._Button.TextImageRelation = TextImageRelation.ImageAboveText;
			button._Button.Padding = new Padding(padding, 0, padding, 0);
			button._Button.Margin = Padding.Empty;

			// Inserting at Items.Count appends, which is how the one-argument overload adds to the
			// end.
			this.toolStrip.Items.Insert(index, button._Button);
		}
		private void UpdatePadding()
		{
			int padding = (this.InnerControl.Height - this.toolStrip.ImageScalingSize.Width) / 2;

			if(padding < 0)
				padding = 0;

			// Uses the same formula as AddButton, applied to every item after a resize or an
			// image-size change.
			for(int i = 0; i < this.toolStrip.Items.Count; i++)
				this.toolStrip.Items[i].Padding = new Padding(padding, 0, padding, 0);
		}
		private void SetImageScalingSize(Size imageScalingSize)
		{
			// Changing the image size changes the padding formula, so all items are padded again.
			this.toolStrip.ImageScalingSize = imageScalingSize;

			this.UpdatePadding();
		}
	}
}
