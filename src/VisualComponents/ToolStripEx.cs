/*
 * Extends ToolStrip with a renderer, font and image scaling size set at construction. It also adds
 * switches over automatic scaling, public access to control styles, click-through for inactive
 * windows and a recursive search for items by name. The image size comes from
 * VisualComponent.GetImageScalingSize applied to a 16 by 16 base.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SharpAccessory.VisualComponents
{
	/// <summary>
	/// An extended version of ToolStrip with some fancy additions.
	/// </summary>
	public class ToolStripEx : ToolStrip
	{
		private const int WM_MOUSEACTIVATE = 0x0021;
		private const int MA_ACTIVATEANDEAT = 0x0002;
		private const int MA_ACTIVATE = 0x0001;

		private bool ignoreScaleControl;
		private bool scaleChildren;

		public bool IgnoreScaleControl
		{
			get { return ignoreScaleControl; }
			set { this.ignoreScaleControl = value; }
		}

		protected override bool ScaleChildren => this.scaleChildren;

		public ToolStripEx()
		{
			ImageScalingSize = VisualComponent.GetImageScalingSize(new Size(16, 16));
			Renderer = new ToolStripProfessionalRendererEx();
			Font = new Font("Tahoma", 8.25f);

			this.ignoreScaleControl = false;
			this.scaleChildren = true;
		}

		public static ToolStripItem[] FindItems(ToolStrip toolStrip, string name)
		{
			Accessory.EnsureNotNull("toolStrip", toolStrip);
			return FindItems(toolStrip.Items, name);
		}

		public ToolStripItem[] FindItems(string name)
		{
			return FindItems(this, name);
		}

		/// <summary>
		/// Declared with new rather than override, so this public form is only reached through a
		/// reference typed as ToolStripEx.
		/// </summary>
		public new bool GetStyle(ControlStyles flag)
		{
			return base.GetStyle(flag);
		}

		public new void SetStyle(ControlStyles flag, bool value)
		{
			base.SetStyle(flag, value);
		}

		public void SetScaleChildren(bool scaleChildren)
		{
			this.scaleChildren = scaleChildren;
		}

		/// <summary>
		/// Skipping the base call leaves the strip's own bounds unscaled. Scaling of children is
		/// decided separately through ScaleChildren.
		/// </summary>
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			if(this.ignoreScaleControl)
			{
				return;
			}

			base.ScaleControl(factor, specified);
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);

			// MA_ACTIVATEANDEAT activates the window but discards the click. Swapping in
			// MA_ACTIVATE lets the first click on an inactive window also reach the item under the
			// cursor.
			if(m.Msg == WM_MOUSEACTIVATE
				&& m.Result == new IntPtr(MA_ACTIVATEANDEAT))
			{
				m.Result = new IntPtr(MA_ACTIVATE);
			}
		}

		/// <summary>
		/// Shared code for getting sub-items.
		/// </summary>
		/// <param name="items">The items to search.</param>
		/// <param name="name">The name of the items to find.</param>
		/// <returns>An array of items with the given name.</returns>
		private static ToolStripItem[] FindItems(ToolStripItemCollection items, string name)
		{
			// Searches depth first: each item is tested before the items of its drop-down. Names
			// are compared case-sensitively, every match is kept, and an empty array means none
			// matched.
			Accessory.EnsureNotNull("items", items);

			var      foundItems = new List<ToolStripItem>();

			for(int i = 0; i < items.Count; i++)
			{
				ToolStripItem item = items[i];
				if(item == null)
				{
					continue;
				}

				if(item.Name == name)
				{
					foundItems.Add(item);
				}

				if(item is ToolStripDropDownItem)
				{
					var dd = item as ToolStripDropDownItem;
					if(dd.DropDown != null)
					{
						foundItems.AddRange(FindItems(dd.DropDown.Items, name));
					}
				}
			}

			return foundItems.ToArray();
		}
	}
}
