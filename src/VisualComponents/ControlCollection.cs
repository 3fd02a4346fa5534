/*
 * Adds, removes, counts and looks up the children of one parent control, taking either plain
 * controls or wrappers. A wrapper is unwrapped to its inner control, so a BoxedControl can serve
 * as the parent or as a child. Every call goes straight to the parent's Controls collection, and
 * nothing is stored here.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SharpAccessory.VisualComponents
{
	public class ControlCollection
	{
		public int Count
		{
			get
			{
				return this.parent.Controls.Count;
			}
		}

		public ControlCollection(BoxedControlBase parent) : this(parent._InnerControl)
		{
		}

		public ControlCollection(Control parent)
		{
			Accessory.EnsureNotNull("parent", parent);

			this.parent = parent;
		}

		public void Add(Control control)
		{
			this.parent.Controls.Add(control);
		}

		public void Add(BoxedControlBase control)
		{
			Add(control._InnerControl);
		}

		public void Clear()
		{
			this.parent.Controls.Clear();
		}

		public bool Contains(Control control)
		{
			return this.parent.Controls.Contains(control);
		}

		public bool Contains(BoxedControlBase control)
		{
			return this.parent.Controls.Contains(control._InnerControl);
		}

		public void Remove(Control control)
		{
			this.parent.Controls.Remove(control);
		}

		public void Remove(BoxedControlBase control)
		{
			Remove(control._InnerControl);
		}

		private Control parent;
	}
}
