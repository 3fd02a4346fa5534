namespace SharpAccessory.VisualComponents
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// An <see cref="MenuEntry"/> wraps the item component for a parent
    /// <see cref="MenuStrip"/> or a context menu.
    /// </summary>
    /// 
    public sealed class MenuEntry
    {
        //
        // Fields
        //

        private EventHandler   click;








        //
        // Fields
        //

        private ToolStripMenuItem menuItem;








        //
        // Properties
        //

        /// <summary>
        ///     Gets or sets a value indicating whether the item is checked.
        /// </summary>
        public bool Checked
        {
            get
            {
                return menuItem.Checked;
            }

            set
            {
                menuItem.Checked = value;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether the item is enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return menuItem.Enabled;
            }

            set
            {
                menuItem.Enabled = value;
            }
        }

        /// <summary>
        ///     Gets or sets the foreground color of the item.
        /// </summary>
        public Color ForeColor
        {
            get
            {
                return menuItem.ForeColor;
            }

            set
            {
                menuItem.ForeColor = value;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether the object has been disposed.
        /// </summary>
        public bool IsDisposed
        {
            get
            {
                return menuItem.IsDisposed;
            }
        }

        /// <summary>
        ///     Gets or sets the shortcut key text to display next to the item's text.
        /// </summary>
        public string ShortcutKeyDisplayString
        {
            get
            {
                return menuItem.ShortcutKeyDisplayString;
            }

            set
            {
                menuItem.ShortcutKeyDisplayString = value;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating the shortcut key that is associated
        ///     with the item menu.
        /// </summary>
        public Keys ShortcutKeys
        {
            get
            {
                return menuItem.ShortcutKeys;
            }

            set
            {
                menuItem.ShortcutKeys = value;
            }
        }

        /// <summary>
        ///     Gets or sets an object that contains data about the item.
        /// </summary>
        public object Tag
        {
            get
            {
                return menuItem.Tag;
            }

            set
            {
                menuItem.Tag = value;
            }
        }

        /// <summary>
        ///     Gets or sets the caption displayed by the item.
        /// </summary>
        public string Text
        {
            get
            {
                return menuItem.Text;
            }

            set
            {
                menuItem.Text = value;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether the item is visible.
        /// </summary>
        public bool Visible
        {
            get
            {
                return menuItem.Visible;
            }

            set
            {
                menuItem.Visible = value;
            }
        }







        //
        // Events
        //

        /// <summary>
        ///     Occurs when the item menu is clicked.
        /// </summary>
        public event EventHandler Click
        {
            add
            {
                click += value;
            }

            remove
            {
                click -= value;
            }
        }









        //
        // Constructors
        //

        /// <summary>
        ///     Creates a menu entry from the specified menu item.
        /// </summary>
        /// 
        /// <param name="menuItem">
        ///     The menu item to store.
        /// </param>
        public MenuEntry(ToolStripMenuItem menuItem)
        {
            Accessory.EnsureNotNull("menuItem", menuItem);

            this.menuItem = menuItem;
            // The wrapper listens to the menu item's Click and re-raises it as its own Click
            // event.
            menuItem.Click += OnInternalClick;
        }








        //
        // Methods
        //

        /// <summary>
        ///     Creates a new separator within this menu item.
        /// </summary>
        /// 
        /// <returns>
        ///     The created separator.
        /// </returns>
        public MenuSeparator CreateSeparator()
        {
            // New children cannot be added once the wrapped item is disposed.
            if (IsDisposed)
            {
                throw new ObjectDisposedException("MenuEntry");
            }

            ToolStripSeparator  separator;

            separator = new ToolStripSeparator();
            // The separator is appended after the existing drop-down items.
            menuItem.DropDownItems.Add(separator);

            return new MenuSeparator(separator);
        }

        /// <summary>
        ///     Creates a new item within this item.
        /// </summary>
        /// 
        /// <returns>
        ///     The created menu item.
        /// </returns>
        public MenuEntry CreateSubEntry()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException("MenuEntry");
            }

            ToolStripMenuItem   subEntry;

            subEntry = new ToolStripMenuItem();
            // The sub-entry is appended after the existing drop-down items. Each call creates a
            // new item and a new wrapper.
            menuItem.DropDownItems.Add(subEntry);

            return new MenuEntry(subEntry);
        }

        /// <summary>
        ///     Releases the unmanaged resources used by the MenuEntry and
        ///     optionally releases the managed resources.
        /// </summary>
        public void Dispose()
        {
            // Disposes the wrapped item; IsDisposed then reports true.
            menuItem.Dispose();
        }

        private void OnInternalClick(object sender, EventArgs e)
        {
            if (click != null)
            {
                // The sender is this MenuEntry, not the ToolStripMenuItem. The original event args
                // are passed on.
                click(this, e);
            }
        }
    }
}
