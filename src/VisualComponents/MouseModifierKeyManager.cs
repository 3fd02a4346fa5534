/*
 * Shows one toggle button for each MouseModifierKey on a flat tool strip, with at most one button
 * checked at a time. A click on a button toggles its key and makes it sticky in previousKey.
 * Keyboard reports through ReportKeyDown and ReportKeyUp check the matching key only while it is
 * held, and restore the sticky key on release. Check and Uncheck are the only places that change a
 * button's checked state, and they call the key's ReportKeyDown or ReportKeyUp only on an actual
 * change. As a result, each down report is paired with one up report.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SharpAccessory;

namespace SharpAccessory.VisualComponents
{
	public sealed class MouseModifierKeyManager : BoxedControl<ToolStripEx>
	{
		/// <summary>
		/// All six gradient stops return the same light grey, so the strip and its overflow button
		/// are drawn flat.
		/// </summary>
		private class ColorTable : ToolStripColorTable
		{
			public override Color OverflowButtonGradientBegin
			{
				get { return Color.FromArgb(245, 245, 245); }
			}
			public override Color OverflowButtonGradientEnd
			{
				get { return Color.FromArgb(245, 245, 245); }
			}
			public override Color OverflowButtonGradientMiddle
			{
				get { return Color.FromArgb(245, 245, 245); }
			}
			public override Color ToolStripGradientBegin
			{
				get { return Color.FromArgb(245, 245, 245); }
			}
			public override Color ToolStripGradientEnd
			{
				get { return Color.FromArgb(245, 245, 245); }
			}
			public override Color ToolStripGradientMiddle
			{
				get { return Color.FromArgb(245, 245, 245); }
			}

			public ColorTable()
			{
			}
		}

		/// <summary>
		/// buttons maps each key to its button, and modifierKeys maps each key code to its key.
		/// Both are updated together in AddKey and RemoveKey.
		/// </summary>
		private Dictionary<MouseModifierKey, ToolStripButton> buttons;
		private Dictionary<Keys, MouseModifierKey> modifierKeys;
		/// <summary>
		/// previousKey is the key chosen by mouse click, which ReportKeyUp checks again after a
		/// held key is released.
		/// </summary>
		private MouseModifierKey previousKey;

		public ToolStripRenderer Renderer
		{
			get { return this.InnerControl.Renderer; }
			set { this.InnerControl.Renderer = value; }
		}

		public MouseModifierKeyManager() : base(new ToolStripEx())
		{
			this.InnerControl.ImageScalingSize = VisualComponent.GetImageScalingSize(new Size(32, 32));
			this.InnerControl.Renderer = new ToolStripProfessionalRendererEx(new ColorTable());
			this.InnerControl.Height = (int)(39f * VisualComponent.OptimalScalingFactor);
			this.InnerControl.GripStyle = ToolStripGripStyle.Hidden;
			this.InnerControl.AutoSize = false;

			this.buttons = new Dictionary<MouseModifierKey, ToolStripButton>();
			this.modifierKeys = new Dictionary<Keys, MouseModifierKey>();
		}

		public void AddKey(MouseModifierKey modifierKey)
		{
			Accessory.EnsureNotNull("modifierKey", modifierKey);

			// A key code that is already registered makes Dictionary.Add throw here, before any
			// button is created.
			this.modifierKeys.Add(modifierKey.KeyCode, modifierKey);

			ToolStripButton button = new ToolStripButton();
			// The buttons are square: each side is one pixel less than the strip's client height,
			// and the one-pixel bottom margin fills that gap.
			button.Height = this.InnerControl.ClientSize.Height - 1;
			button.Width = this.InnerControl.ClientSize.Height - 1;
			button.ToolTipText = modifierKey.ToolTipText;
			button.Margin = new Padding(0, 0, 0, 1);
			button.Image = modifierKey.Image;
			button.Tag = modifierKey;
			button.AutoSize = false;
			button.Click += this.OnButtonClick;

			this.buttons.Add(modifierKey, button);
			this.InnerControl.Items.Add(button);
		}

		public void RemoveKey(MouseModifierKey modifierKey)
		{
			Accessory.EnsureNotNull("modifierKey", modifierKey);

			// Unchecking first sends the key its key-up report before the key is removed.
			this.Uncheck(modifierKey);

			ToolStripButton button = this.buttons[modifierKey];
			this.modifierKeys.Remove(modifierKey.KeyCode);
			this.buttons.Remove(modifierKey);

			button.Click -= this.OnButtonClick;
			button.Image = null;
			button.Dispose();

			if(modifierKey == this.previousKey)
				this.previousKey = null;
		}
		public void ReportKeyDown(Keys keyCode)
		{
			if(this.modifierKeys.ContainsKey(keyCode) == true)
				this.Check(this.modifierKeys[keyCode]);
		}
		public void ReportKeyUp(Keys keyCode)
		{
			if(this.modifierKeys.ContainsKey(keyCode) == true)
			{
				this.Uncheck(this.modifierKeys[keyCode]);

				// Example: key A was clicked, so it is sticky; then key B is held, so B is checked
				// and A unchecked. Releasing B unchecks B and checks A again. Releasing the sticky
				// key itself unchecks it and checks it again, so it stays checked.
				if(this.previousKey != null)
					this.Check(this.previousKey);
			}
		}
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

			// Keeps every button square and matched to the new client height.
			for(int i = 0; i < this.InnerControl.Items.Count; i++)
			{
				this.InnerControl.Items[i].Height = this.InnerControl.ClientSize.Height - 1;
				this.InnerControl.Items[i].Width = this.InnerControl.ClientSize.Height - 1;
			}
		}
		private void OnButtonClick(object sender, EventArgs e)
		{
			ToolStripItem item = (ToolStripItem)sender;
			MouseModifierKey key = item.Tag as MouseModifierKey;

			// The decision to check or uncheck follows the key's own Pressed state, not the
			// button's checked state.
			if(key.Pressed == true)
			{
				this.Uncheck(key);
				this.previousKey = null;
			}
			else
			{
				this.Check(key);
				this.previousKey = key;
			}
		}
		private void Check(MouseModifierKey modifierKey)
		{
			ToolStripButton button = this.buttons[modifierKey];

			if(button.Checked == false)
			{
				// Unchecking every other key first keeps the rule of one checked button. Each of
				// those keys receives a key-up report before this key's key-down report.
				foreach(MouseModifierKey key in this.modifierKeys.Values)
				{
					if(key != modifierKey)
						this.Uncheck(key);
				}

				button.Checked = true;

				modifierKey.ReportKeyDown();
			}
		}
		private void Uncheck(MouseModifierKey modifierKey)
		{
			ToolStripButton button = this.buttons[modifierKey];

			// Without this guard, a key that is not checked would receive an extra key-up report.
			if(button.Checked == true)
			{
				button.Checked = false;

				modifierKey.ReportKeyUp();
			}
		}
	}
}
