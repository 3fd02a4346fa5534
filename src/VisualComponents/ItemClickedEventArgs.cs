namespace SharpAccessory.VisualComponents
{
    using System;

    /// <summary>
    ///     Specifies the item clicked.
    /// </summary>
    public class ItemClickedEventArgs : EventArgs
    {
        //
        // Fields
        //

        private bool           suppressAction;
        /// <summary>
        /// The clicked item is identified by a string only.
        /// </summary>
        private string         item;







        //
        // Properties
        //

        /// <summary>
        ///     Gets or sets a value indicating whether to suppress default
        ///     action behind MouseButtonEventArgs.
        /// </summary>
        /// 
        public bool SuppressAction
        {
            // Handlers can set this flag; whoever raised the event reads it back afterwards to
            // decide whether to skip the default action.
            get
            {
                return suppressAction;
            }

            set
            {
                suppressAction = value;
            }
        }

        /// <summary>
        ///     Gets the clicked item.
        /// </summary>
        /// 
        public string Item
        {
            get
            {
                return item;
            }
        }








        //
        // Constructors
        //

        /// <summary>
        ///     Initializes a new instance of the ItemClickedEventArgs class.
        /// </summary>
        /// 
        /// <param name="item">
        ///     The item to be stored in the Item porperty.
        /// </param>
        public ItemClickedEventArgs(string item)
            : this(item, false)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the ItemClickedEventArgs class.
        /// </summary>
        /// 
        /// <param name="item">
        ///     The item to be stored in the Item porperty.
        /// </param>
        /// 
        /// <param name="suppressAction">
        ///     Whether to suppress default action.
        /// </param>
        public ItemClickedEventArgs(string item, bool suppressAction)
        {
            // The one-argument constructor passes false here, so the default action runs unless a
            // handler says otherwise.
            this.suppressAction = suppressAction;
            this.item = item;
        }
    }
}
