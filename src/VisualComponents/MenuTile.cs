/*
 * Paints a bordered tile with a heading, an optional image and a label, and turns mouse clicks,
 * double-clicks and the Return key into its own Click and DoubleClick events. All drawing happens
 * in OnPaint on the wrapped user control: the background lightens while the mouse is over the
 * tile, a focus rectangle shows while it has focus, and the image and text are drawn inside a
 * margin scaled by VisualComponent.OptimalScalingFactor. The label is drawn only on hover, when
 * the heading also moves from the centre to the top-left. Every setter stores its value and calls
 * Refresh, so changes show at once.
 */
namespace SharpAccessory.VisualComponents
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    ///     Represents a simple content-less tile that can be used for performing
    ///     actions or opening menus.
    /// </summary>
    public sealed class MenuTile : BoxedControl<UserControlEx>
    {
        //
        // Constants
        //

        private const float COLOR_LIGHT = 0.66f;
        private static readonly Color DEFAULT_BACKCOLOR = Color.FromArgb(240, 240, 240);
        private static readonly Color DEFAULT_FORECOLOR = Color.FromArgb(150, 150, 150);
        private static readonly Color BORDER = Color.FromArgb(220, 220, 220);
        /// <summary>
        /// Margin in unscaled pixels between the tile edge and its content; OnPaint and DrawText
        /// multiply it by the scaling factor.
        /// </summary>
        private const float MARGIN = 10;







        //
        // Fields
        //

        EventHandler           doubleClick;
        EventHandler           click;
        string                 hText;
        string                 lText;
        Image                  image;
        Font                   hFont;
        Font                   lFont;
        /// <summary>
        /// The fonts the tile created itself, kept apart from hFont and lFont so they can be
        /// disposed when replaced or on Dispose.
        /// </summary>
        Font                   ownHFont;
        Font                   ownLFont;
        /// <summary>
        /// Drives both the lighter hover background and whether the label is drawn.
        /// </summary>
        bool                   isMouseOver;








        //
        // Properties
        //

        public Color ForeColor
        {
            get
            {
                return InnerControl.ForeColor;
            }

            set
            {
                InnerControl.ForeColor = value;
            }
        }

        /// <summary>
        ///     Gets or sets the display font of the heading.
        /// </summary>
        public Font HFont
        {
            get
            {
                return hFont;
            }

            set
            {
                SetHFont(value);
            }
        }

        /// <summary>
        ///     Gets or sets the display text of the heading.
        /// </summary>
        public string HText
        {
            get
            {
                return hText;
            }

            set
            {
                SetHText(value);
            }
        }

        /// <summary>
        ///     Gets or sets the displayable image.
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
        ///     Gets or sets the display font of the label.
        /// </summary>
        public Font LFont
        {
            get
            {
                return lFont;
            }

            set
            {
                SetLFont(value);
            }
        }

        /// <summary>
        ///     Gets or sets the display text of the label.
        /// </summary>
        public string LText
        {
            get
            {
                return lText;
            }

            set
            {
                SetLText(value);
            }
        }

        /// <summary>
        ///     Gets or sets an object containing data to be associated with the tile.
        /// </summary>
        public object Tag
        {
            get
            {
                return InnerControl.Tag;
            }

            set
            {
                InnerControl.Tag = value;
            }
        }






        //
        // Events
        //

        /// <summary>
        ///     Occurs when this tile is clicked.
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

        /// <summary>
        ///     Occurs when this tile is double-clicked.
        /// </summary>
        public event EventHandler DoubleClick
        {
            add
            {
                doubleClick += value;
            }

            remove
            {
                doubleClick -= value;
            }
        }








        //
        // Constructors
        //

        /// <summary>
        ///     Initializes a new instance of this class with the default settings.
        /// </summary>
        public MenuTile()
            : base(new UserControlEx())
        {
            InnerControl.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // ResizeRedraw repaints the whole tile on every resize, since the centred layout
            // depends on its size.
            InnerControl.SetStyle(ControlStyles.ResizeRedraw, true);
            InnerControl.BackColor = DEFAULT_BACKCOLOR;
            InnerControl.ForeColor = DEFAULT_FORECOLOR;

            InnerControl.MouseDoubleClick += (e, f) => RaiseDoubleClick();
            InnerControl.LostFocus += (e, f) => InnerControl.Refresh();
            // Clearing the flag here means a tile shown again starts without hover state until the
            // next MouseEnter.
            InnerControl.VisibleChanged += (e, f) => isMouseOver = false;
            InnerControl.GotFocus += (e, f) => InnerControl.Refresh();
            // MouseClick fires for any mouse button, so a right click raises Click as well.
            InnerControl.MouseClick += (e, f) => RaiseClick();
            InnerControl.MouseEnter += OnMouseEnter;
            InnerControl.MouseLeave += OnMouseLeave;
            InnerControl.KeyDown += OnKeyDown;
            InnerControl.Paint += OnPaint;

            hFont = ownHFont = new Font("Arial", 11, FontStyle.Bold);
            lFont = ownLFont = new Font("Arial", 7.5f);
            image = null;

            hText = "";
            lText = "";
        }








        //
        // Methods
        //

        public override void Dispose()
        {
            // Disposes only the fonts the tile made. Fonts assigned through HFont and LFont stay
            // the caller's, who may share them with other controls.
            ownHFont.Dispose();
            ownLFont.Dispose();
            base.Dispose();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Prevent "ding" on default return key.
            if (e.KeyData == Keys.Return)
            {
                // Only a bare Return matches, because KeyData includes modifiers; Shift+Return
                // does not raise Click.
                e.SuppressKeyPress = true;
                e.Handled = true;
                RaiseClick();
            }
        }

        private void OnMouseEnter(object sender, EventArgs e)
        {
            isMouseOver = true;
            InnerControl.Refresh();
        }

        private void OnMouseLeave(object sender, EventArgs e)
        {
            isMouseOver = false;
            InnerControl.Refresh();
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            if (isMouseOver)
            {
                // The hover shade is derived from whatever BackColor is set, so a changed
                // BackColor keeps a matching hover colour.
                e.Graphics.Clear(ControlPaint.Light(InnerControl.BackColor, COLOR_LIGHT));
            }
            else
            {
                e.Graphics.Clear(InnerControl.BackColor);
            }

            // DrawRectangle covers one extra pixel to the right and bottom, so Width - 1 and
            // Height - 1 keep the border inside the control; the focus rectangle sits 2 pixels
            // inside it.
            Rectangle outerBounds = new Rectangle(0, 0, InnerControl.Width - 1, InnerControl.Height - 1);
            Rectangle innerBounds = new Rectangle(2, 2, InnerControl.Width - 4, InnerControl.Height - 4);

            using (Pen pen = new Pen(BORDER))
            {
                e.Graphics.DrawRectangle(pen, outerBounds);
            }

            if (InnerControl.Focused)
            {
                ControlPaint.DrawFocusRectangle(e.Graphics, innerBounds);
            }

            int             margin = (int) (MARGIN * VisualComponent.OptimalScalingFactor);
            // For example, a factor of 1.5 gives a margin of 15, and a 200 by 100 tile gets
            // content bounds (15, 15, 170, 70).
            Rectangle       bounds = new Rectangle(margin, margin, Width - 2 * margin, Height - 2 * margin);

            // The clip keeps an overlong heading or label from drawing over the margin and border.
            e.Graphics.SetClip(bounds);
            DrawImage(e.Graphics, bounds);
            DrawText(e.Graphics, bounds);
        }

        private void DrawImage(Graphics g, Rectangle r)
        {
            if (image == null)
            {
                return;
            }

            Rectangle       layout;
            Size            size = VisualComponent.GetImageScalingSize(image.Size);

            // An image larger than the content area in either direction is fitted by
            // GetOptimalImageLayout; a smaller one keeps its scaled size.
            if (size.Width > r.Width || size.Height > r.Height)
            {
                layout = VisualComponent.GetOptimalImageLayout(size, r.Size);
            }
            else
            {
                // A fitting image sits in the bottom-right corner: with bounds 170 by 70 and a 32
                // by 32 image it starts at (138, 38), which the next lines shift by the bounds
                // origin to (153, 53).
                layout = new Rectangle(r.Width - size.Width, r.Height - size.Height, size.Width, size.Height);
            }

            layout.X += r.X;
            layout.Y += r.Y;
            g.DrawImage(image, layout);
        }

        private void DrawText(Graphics g, Rectangle r)
        {
            Rectangle       hLayout;
            Rectangle       lLayout;
            Rectangle       hSize;
            Rectangle       lSize;
            SolidBrush      brush;
            float           hBaseLine;

            int             margin = (int) (MARGIN * VisualComponent.OptimalScalingFactor);

            brush = new SolidBrush(InnerControl.ForeColor);
            hSize = VisualComponent.MeasureStringExact(hText, hFont, r.Width);
            lSize = VisualComponent.MeasureStringExact(lText, lFont, r.Width);
            // The heading font's line height sets how tall the top-aligned heading box is in hover
            // mode.
            hBaseLine = hFont.GetHeight(g);

            // The heading moves to the top-left only when there is label text and the mouse is
            // over the tile; in every layout the measured X and Y are subtracted, so a string
            // measured with an offset is moved back by that offset.
            if (lText != "" && isMouseOver)
            {
                hLayout = new Rectangle(r.X - hSize.X, r.Y - hSize.Y, r.Width, (int) hBaseLine);
            }
            else
            {
                int             x;
                int             y = (r.Height - hSize.Height) / 2 + r.Y - hSize.Y;

                // Centring example: bounds (15, 15, 170, 70) and a heading measured 80 by 20 at
                // offset 0 give x = 45 + 15 = 60 and y = 25 + 15 = 40.
                x = (r.Width - hSize.Width) / 2 + r.X - hSize.X;
                hLayout = new Rectangle(x, y, r.Width, r.Height);
            }

            // The label starts one margin below the heading box with a height of 32767, so its
            // length is limited only by the clip.
            lLayout = new Rectangle(r.X - lSize.X, hLayout.Bottom + margin - lSize.Y, r.Width, 32767);
            g.DrawString(hText, hFont, brush, hLayout);

            // The label is hidden whenever the mouse is away, even though its layout is always
            // computed.
            if (isMouseOver)
            {
                g.DrawString(lText, lFont, brush, lLayout);
            }

            brush.Dispose();
        }

        private void RaiseClick()
        {
            if (click != null)
            {
                click(this, new EventArgs());
            }
        }

        private void RaiseDoubleClick()
        {
            if (doubleClick != null)
            {
                doubleClick(this, new EventArgs());
            }
        }

        private void SetHFont(Font hFont)
        {
            // The argument check runs before ownHFont can be disposed, so a rejected call leaves
            // the current font in place.
            Accessory.EnsureNotNull("HFont", hFont);

            // The tile's own font is no longer needed once another takes its place.
            if (hFont != ownHFont) ownHFont.Dispose();
            this.hFont = hFont;
            InnerControl.Refresh();
        }

        private void SetHText(string hText)
        {
            this.hText = hText;
            InnerControl.Refresh();
        }

        private void SetImage(Image image)
        {
            this.image = image;
            InnerControl.Refresh();
        }

        private void SetLFont(Font lFont)
        {
            Accessory.EnsureNotNull("LFont", lFont);

            if (lFont != ownLFont) ownLFont.Dispose();
            this.lFont = lFont;
            InnerControl.Refresh();
        }

        private void SetLText(string lText)
        {
            this.lText = lText;
            InnerControl.Refresh();
        }
    }
}
