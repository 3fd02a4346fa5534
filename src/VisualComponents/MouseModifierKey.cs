namespace SharpAccessory.VisualComponents
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    ///     Represents a key of the set of modifier keys
    /// </summary>
    public sealed class MouseModifierKey
    {
        //
        // Fields
        //

        private EventHandler   toolTipTextChanged;
        private EventHandler   imageChanged;
        private EventHandler   keyDown;
        private EventHandler   keyUp;
        private string         toolTipText;
        /// <summary>
        /// Fixed at construction; the class exposes no setter for it.
        /// </summary>
        private Keys           keyCode;
        private Image          image;
        private bool           pressed;







        //
        // Properties
        //

        /// <summary>
        ///     Gets or sets the image that represents the key.
        /// </summary>
        public Image Image
        {
            get
            {
                return image;
            }

            set
            {
                SetImage(value);
            }
        }

        /// <summary>
        ///     Gets or sets the tooltip text displayed when mouse is hovering
        ///     over the key.
        /// </summary>
        /// 
        public string ToolTipText
        {
            get
            {
                return toolTipText;
            }

            set
            {
                SetToolTipText(value);
            }
        }

        /// <summary>
        ///     Gets the used key code.
        /// </summary>
        public Keys KeyCode
        {
            get
            {
                return keyCode;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether the key is pressed.
        /// </summary>
        public bool Pressed
        {
            get
            {
                return pressed;
            }
        }







        //
        // Events
        //

        /// <summary>
        ///     Occurs when ImageChanged
        /// </summary>
        public event EventHandler ImageChanged
        {
            add
            {
                imageChanged += value;
            }

            remove
            {
                imageChanged -= value;
            }
        }

        /// <summary>
        ///     Occurs when KeyDown.
        /// </summary>
        public event EventHandler KeyDown
        {
            add
            {
                keyDown += value;
            }

            remove
            {
                keyDown -= value;
            }
        }

        /// <summary>
        ///     Occurs when KeyUp.
        /// </summary>
        public event EventHandler KeyUp
        {
            add
            {
                keyUp += value;
            }

            remove
            {
                keyUp -= value;
            }
        }

        /// <summary>
        ///     Occurs when ToolTipTextChanged.
        /// </summary>
        public event EventHandler ToolTipTextChanged
        {
            add
            {
                toolTipTextChanged += value;
            }

            remove
            {
                toolTipTextChanged -= value;
            }
        }








        //
        // Constructors
        //

        /// <summary>
        ///     Creates a new modifier key.
        /// </summary>
        /// 
        /// <param name="keyCode">
        ///     The used key code.
        /// </param>
        public MouseModifierKey(Keys keyCode)
        {
            this.keyCode = keyCode;
            toolTipText = "";
            image = null;
        }








        //
        // Methods
        //

        /// <summary>
        ///     Reports the key down to the key.
        /// </summary>
        public void ReportKeyDown()
        {
            // The state is set before KeyDown is raised, so handlers already read Pressed as true.
            // Repeated reports raise the event again even if the key is already pressed.
            pressed = true;

            if (keyDown != null)
            {
                keyDown(this, new EventArgs());
            }
        }

        /// <summary>
        ///     Reports the key up to the key.
        /// </summary>
        public void ReportKeyUp()
        {
            // The state is cleared before KeyUp is raised, so handlers already read Pressed as
            // false.
            pressed = false;

            if (keyUp != null)
            {
                keyUp(this, new EventArgs());
            }
        }

        private void SetImage(Image image)
        {
            // ImageChanged is raised on every assignment, even when the same image or null is set
            // again.
            this.image = image;

            if (imageChanged != null)
            {
                imageChanged(this, new EventArgs());
            }
        }

        private void SetToolTipText(string toolTipText)
        {
            // ToolTipTextChanged is raised on every assignment, even when the text is unchanged.
            this.toolTipText = toolTipText;

            if (toolTipTextChanged != null)
            {
                toolTipTextChanged(this, new EventArgs());
            }
        }
    }
}
