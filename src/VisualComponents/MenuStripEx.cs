/*
 * Configures a menu strip with a fixed look and adds switches for how it takes part in WinForms
 * scaling. The constructor sets the image scaling size, the renderer and a Tahoma 8.25 font;
 * IgnoreScaleControl makes ScaleControl do nothing, and SetScaleChildren decides what
 * ScaleChildren reports. GetStyle and SetStyle expose protected base members to outside callers,
 * and FindItems passes the search to ToolStripEx.FindItems. WndProc rewrites one mouse-activation
 * reply so that a click which activates the window is also delivered to the strip.
 */
namespace SharpAccessory.VisualComponents
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    ///     Represents an extended menu strip.
    /// </summary>
    public class MenuStripEx : MenuStrip
    {
        //
        // Constants
        //

        private const int      WM_MOUSEACTIVATE = 0x21;
        /// <summary>
        /// Standard WM_MOUSEACTIVATE replies: activate the window and discard the mouse message, or
        /// activate it and pass the message on.
        /// </summary>
        private const int      MA_ACTIVATEANDEAT = 0x0002;
        private const int      MA_ACTIVATE = 0x0001;







        //
        // Fields
        //

        private bool           ignoreScaleControl;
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

            set
            {
                ignoreScaleControl = value;
            }
        }

        /// <summary>
        /// Read by the WinForms scaling code to decide whether child controls scale with this
        /// strip; it is true until SetScaleChildren changes it.
        /// </summary>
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
        public MenuStripEx()
            : base()
        {
            this.ImageScalingSize = VisualComponent.GetImageScalingSize(new Size(16, 16));
            this.Renderer = new ToolStripProfessionalRendererEx();
            this.Font = new Font("Tahoma", 8.25F);

            ignoreScaleControl = false;
            scaleChildren = true;
        }








        //
        // Methods
        //

        public ToolStripItem[] FindItems(string name)
        {
            return ToolStripEx.FindItems(this, name);
        }

        public bool GetStyle(ControlStyles flag)
        {
            return base.GetStyle(flag);
        }

        public void SetStyle(ControlStyles flag, bool value)
        {
            base.SetStyle(flag, value);
        }

        public void SetScaleChildren(bool scaleChildren)
        {
            this.scaleChildren = scaleChildren;
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            if (ignoreScaleControl)
            {
                return;
            }

            base.ScaleControl(factor, specified);
        }

        /// <summary>
        ///     Overridden to avoid selecting the highlighted item in a MenuStrip
        ///     when mouse enters.
        /// </summary>
        /// 
        /// <param name="m">
        ///     Message.
        /// </param>
        protected override void WndProc(ref Message m)
        {
            // The base handler runs first because it sets m.Result; only afterwards can its reply
            // be replaced.
            base.WndProc(ref m);

            if (m.Msg == WM_MOUSEACTIVATE)
            {
                if (m.Result == (IntPtr) MA_ACTIVATEANDEAT)
                {
                    // Turning discard into pass-on lets the first click on an inactive window
                    // reach the menu item under the cursor.
                    m.Result = (IntPtr) MA_ACTIVATE;
                }
            }
        }
    }
}
