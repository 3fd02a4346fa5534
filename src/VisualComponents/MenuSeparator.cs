namespace SharpAccessory.VisualComponents
{
    using System.Windows.Forms;

    /// <summary>
    ///     An <see cref="MenuSeparator"/> wraps the separator component for a
    ///     parent <see cref="MenuEntry"/>.
    /// </summary>
    /// 
    public sealed class MenuSeparator
    {
        //
        // Fields
        //

        private ToolStripSeparator separator;








        //
        // Properties
        //

        /// <summary>
        ///     Gets a value indicating whether the object has been disposed.
        /// </summary>
        public bool IsDisposed
        {
            get
            {
                return separator.IsDisposed;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether the separator is visible.
        /// </summary>
        public bool Visible
        {
            get
            {
                return separator.Visible;
            }

            set
            {
                separator.Visible = value;
            }
        }








        //
        // Constructors
        //

        /// <summary>
        ///     Creates a menu separator from the specified separator.
        /// </summary>
        /// 
        /// <param name="separator">
        ///     The separator to store.
        /// </param>
        public MenuSeparator(ToolStripSeparator separator)
        {
            // The separator must not be null; every member reads from it.
            Accessory.EnsureNotNull("separator", separator);
            this.separator = separator;
        }








        //
        // Methods
        //

        /// <summary>
        ///     Releases the unmanaged resources used by the MenuSeparator and
        ///     optionally releases the managed resources.
        /// </summary>
        public void Dispose()
        {
            // Disposes the wrapped separator; IsDisposed then reports true.
            separator.Dispose();
        }
    }
}
