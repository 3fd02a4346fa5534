namespace SharpAccessory.VisualComponents
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    ///     Represents an extended list view.
    /// </summary>
    public class ListViewEx : ListView
    {
        //
        // Fields
        //

        private bool           ignoreScaleControl;
        /// <summary>
        /// True by default, which keeps the base ListView behaviour until SetScaleChildren changes
        /// it.
        /// </summary>
        private bool           scaleChildren;







        //
        // Properties
        //

        /// <summary>
        ///     Gets or sets a value indicating whether ScaleControl should be ignored.
        /// </summary>
        public bool IgnoreScaleControl
        {
            get
            {
                return ignoreScaleControl;
            }

            // When set, automatic scaling leaves this list view's size and position unchanged. It
            // suits list views whose bounds are set in already scaled pixels.
            set
            {
                ignoreScaleControl = value;
            }
        }

        protected override bool ScaleChildren
        {
            get
            {
                return scaleChildren;
            }
        }








        //
        // Constructors
        //

        /// <summary>
        ///     Creates a default instance of this class.
        /// </summary>
        public ListViewEx()
            : base()
        {
            ignoreScaleControl = false;
            scaleChildren = true;
        }








        //
        // Methods
        //

        public bool GetStyle(ControlStyles flag)
        {
            // Makes the protected GetStyle and SetStyle callable from outside, for example by the
            // control that holds this list view.
            return base.GetStyle(flag);
        }

        public void SetStyle(ControlStyles flag, bool value)
        {
            base.SetStyle(flag, value);
        }

        /// <summary>
        /// Only affects scaling passes that run after the call; bounds already scaled are not
        /// reverted.
        /// </summary>
        public void SetScaleChildren(bool scaleChildren)
        {
            this.scaleChildren = scaleChildren;
        }

        /// <summary>
        ///     This method is called when the scale of a component is about to
        ///     change. This method determines the new height and width of the component.
        /// </summary>
        /// 
        /// <param name="factor">
        ///     The SizeF struct along the x and y scale dimensions.
        ///     If only the Height or Width is being changed, factor will be a SizeF
        ///     value of 1.0 for the field not being changed.
        /// </param>
        /// 
        /// <param name="specified">
        ///     A flag specifying the BoundsSpecifed value to adjust for the scale change.
        ///     This parameter indicates if the x or y value of the component's location
        ///     should be updated to reflect the scale change. Since a change in scale
        ///     usually affects the width and height of a component, this parameter also
        ///     indicates if the width or height values are changing.
        /// </param>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // Returning without calling the base skips all scaling of this control's bounds.
            // Whether children scale depends on ScaleChildren.
            if (ignoreScaleControl)
            {
                return;
            }

            base.ScaleControl(factor, specified);
        }
    }
}
