namespace SharpAccessory.VisualComponents
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Windows.Forms;
	using SharpAccessory.Imaging;

	/// <summary>
	/// Provides functions for various visual component operations.
	/// </summary>
	public static class VisualComponent
	{
		/// <summary>
		/// Opacity used by DisableImage(Bitmap); every pixel's alpha is multiplied by it.
		/// </summary>
		private static float DEFAULT_DISABLEIMAGE_OPACITY;
		private static float ARIAL_10_96DPI_HEIGHT;
		/// <summary>
		/// Gap in pixels at a scaling factor of 1 between the mouse and a popup, scaled in
		/// GetOptimalPopupLocation; e.g. 20 * 1.25 = 25.
		/// </summary>
		private static int POPUP_MOUSE_DISTANCE;

		/// <summary>
		/// Keys into Internals.Strings. The entry order of the filter string must match the
		/// FilterIndex cases in BrowseSaveImage.
		/// </summary>
		private const string ImageFormatsFileFilter
			= "VisualComponent.ImageFormatsFileFilter";
		private const string EncoderNotFound
			= "VisualComponent.EncoderNotFound";
		private const string SaveImage
			= "VisualComponent.SaveImage";

		/// <summary>
		/// Both fields are computed once in the static constructor and never recomputed, so later
		/// display changes are not seen.
		/// </summary>
		private static float         optimalScalingFactor;
		private static PointF        controlResolution;

		/// <summary>
		/// Gets the horizontal and vertical screen resolution of a control. Could be 96x96
		/// or 120x120 dpi.
		/// </summary>
		public static PointF ControlResolution
		{
			get { return controlResolution; }
		}

		/// <summary>
		/// See <see cref="GetOptimalScalingFactor"/>.
		/// </summary>
		public static float OptimalScalingFactor
		{
			get { return optimalScalingFactor; }
		}

		/// <summary>
		/// Initializes static members of <see cref="VisualComponent"/>.
		/// </summary>
		static VisualComponent()
		{
			DEFAULT_DISABLEIMAGE_OPACITY = 0.5f;
			ARIAL_10_96DPI_HEIGHT        = 10;
			POPUP_MOUSE_DISTANCE         = 20;
			// controlResolution must be assigned before GetOptimalScalingFactor runs, because
			// MeasureStringExact reads ControlResolution. ARIAL_10_96DPI_HEIGHT must also be set
			// first, since it is both the font size and the divisor there.
			controlResolution            = GetControlResolution();
			// While this call runs, optimalScalingFactor is still 0, so MeasureStringExact draws
			// the text with no margin around it.
			optimalScalingFactor         = GetOptimalScalingFactor();
		}

		/// <summary>
		/// Prompts the user for a path to where to save the <paramref name="image"/>.
		/// </summary>
		/// <param name="image">
		/// The image to save.
		/// </param>
		/// <param name="name">
		/// The default file name if the user does not specify one.
		/// </param>
		/// <returns>
		/// A full qualified path to where the image was saved, or <see cref="String.Empty"/>
		/// if the image was not saved.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="image"/> is a null reference or <paramref name="name"/> is a null
		/// reference.
		/// </exception>
		/// <exception cref="Exception">
		/// <see cref="Internals.Strings"></see> does not contain a resource
		/// string with the key VisualComponent.SaveImage or
		/// VisualComponent.ImageFormatsFileFilter.
		/// </exception>
		public static string BrowseSaveImage(Image image, string name)
		{
			Accessory.EnsureNotNull("image", image);
			Accessory.EnsureNotNull("name", name);

			// Prompt for save image path
			SaveFileDialog dlg = new SaveFileDialog();
			// FilterIndex is 1-based; the switch below maps 1 to JPEG, 2 to PNG, 3 to TIFF and
			// anything else to BMP.
			dlg.Filter = Internals.Strings[ImageFormatsFileFilter];
			dlg.Title = Internals.Strings[SaveImage];
			dlg.SupportMultiDottedExtensions = true;
			dlg.RestoreDirectory = true;
			dlg.OverwritePrompt = true;
			dlg.AddExtension = true;
			dlg.FileName = name;
			// On cancel the dialog is disposed here; on success it is disposed only after
			// FilterIndex and FileName have been read.
			if (dlg.ShowDialog() != DialogResult.OK)
			{
				dlg.Dispose();
				return String.Empty;
			}

			// Find image format
			ImageFormat format;
			string      extension;
			switch (dlg.FilterIndex)
			{
				case 1: // Jpeg
					format = ImageFormat.Jpeg;
					extension = ".jpg";
					break;
				case 2: // Png
					format = ImageFormat.Png;
					extension = ".png";
					break;
				case 3: // Tiff
					format = ImageFormat.Tiff;
					extension = ".tif";
					break;
				default: // Bmp
					format = ImageFormat.Bmp;
					extension = ".bmp";
					break;
			}

			// Find image path
			string path = dlg.FileName;
			// The check ignores case, so "Photo.JPG" is kept as it is. Any other ending gets the
			// extension appended; e.g. "photo.jpeg" with the JPEG filter becomes "photo.jpeg.jpg".
			if (!path.ToLower().EndsWith(extension))
				path += extension;
			dlg.Dispose();

			// Save image
			FileStream stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
			try
			{
				image.Save(stream, format);
			}
			finally
			{
				stream.Close();
				stream.Dispose();
			}

			return path;
		}

		/// <summary>
		/// Creates a copy of <paramref name="bitmap"/> have the format
		/// <paramref name="format"/>.
		/// </summary>
		/// <param name="bitmap">
		/// The source bitmap.
		/// </param>
		/// <param name="format">
		/// The destination format.
		/// </param>
		/// <returns>
		/// A copy of <paramref name="bitmap"/> having the format
		/// <paramref name="format"/>.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="bitmap"/> is a null reference.
		/// </exception>
		public static Bitmap CloneBitmap(Bitmap bitmap, PixelFormat format)
		{
			Accessory.EnsureNotNull("bitmap", bitmap);

			// The copy has the source's pixel size and resolution. Graphics.FromImage throws for
			// indexed pixel formats, so format must be a non-indexed one.
			Bitmap result = new Bitmap(bitmap.Width, bitmap.Height, format);
			result.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);

			Graphics g = Graphics.FromImage(result);
			// Explicit width and height draw the source at its pixel size rather than scaling it
			// by its DPI.
			g.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
			g.Dispose();

			return result;
		}

		/// <summary>
		/// Creates a <see cref="Bitmap"/> instance representing the visual appearance of
		/// <paramref name="control"/>.
		/// </summary>
		/// <param name="control">
		/// The boxed control to create a bitmap from.
		/// </param>
		/// <returns>
		/// A <see cref="Bitmap"/> instance representing the visual appearance of
		/// <paramref name="control"/>.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="control"/> is a null reference.
		/// </exception>
		public static Bitmap CreateBitmap(BoxedControlBase control)
		{
			return CreateBitmap(control._InnerControl);
		}

		/// <summary>
		/// Creates a <see cref="Bitmap"/> instance representing the visual appearance of
		/// <paramref name="control"/>.
		/// </summary>
		/// <param name="control">
		/// The control to create a bitmap from.
		/// </param>
		/// <returns>
		/// A <see cref="Bitmap"/> instance representing the visual appearance of
		/// <paramref name="control"/>, or <b>null</b> if <paramref name="control"/> has
		/// no size. Note that this method only draws visible controls.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="control"/> is a null reference.
		/// </exception>
		public static Bitmap CreateBitmap(Control control)
		{
			Accessory.EnsureNotNull("control", control);

			// The Bitmap constructor rejects a zero width or height, so empty controls yield null
			// instead.
			if ((control.Width < 1) || (control.Height < 1))
				return null;

			Bitmap bitmap = new Bitmap(control.Width, control.Height,
									   PixelFormat.Format32bppArgb);
			try
			{
				control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
			}
			catch (Exception e)
			{
				// The caller never receives the bitmap on failure, so it is released here.
				bitmap.Dispose();
				throw e;
			}

			return bitmap;
		}


		/// <summary>
		/// Takes a 32bpp colored image, and converts it to a 32bpp grayscaled image after
		/// applying a fading following the alpha-component.
		/// </summary>
		/// <param name="image">
		/// The image to make disabled.
		/// </param>
		/// <returns>
		/// The disabled image.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="image"/> is a null reference.
		/// </exception>
		/// <remarks>
		/// The opacity used is <see cref="DEFAULT_DISABLEIMAGE_OPACITY"/>.
		/// </remarks>
		public static Bitmap DisableImage(Bitmap image)
		{
			return DisableImage(image, DEFAULT_DISABLEIMAGE_OPACITY);
		}

		/// <summary>
		/// Takes a 32bpp colored image, and converts it to a 32bpp grayscaled image after
		/// applying a fading following the alpha-component.
		/// </summary>
		/// <param name="image">
		/// The image to make disabled.
		/// </param>
		/// <param name="opacity">
		/// The opacity to use, a value in the range 0f to 1f.
		/// </param>
		/// <returns>
		/// The disabled image.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="image"/> is a null reference.
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="opacity"/> is not in the range 0f to 1f.
		/// </exception>
		public static Bitmap DisableImage(Bitmap image, float opacity)
		{
			Accessory.EnsureNotNull("image", image);
			Accessory.CheckArgument("opacity", opacity, 0f, 1f);

			int         width    = image.Width;
			int         height   = image.Height;
			// The result is always 32bpp ARGB whatever the source format, and the caller owns it.
			Bitmap      bmp      = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			BitmapProcessor disabled = new BitmapProcessor(bmp);
			BitmapProcessor original = new BitmapProcessor(image);

			for (int h = 0; h < height; h++)
			{
				for (int w = 0; w < width; w++)
				{
					uint alpha;
					uint red;
					uint green;
					uint blue;
					uint gray;
					uint pixel = original.GetPixel(w, h);

					// Unpacks a 32-bit ARGB value: alpha is in the top byte, blue in the lowest.
					alpha = (pixel & 0xFF000000) >> 24;
					red   = (pixel & 0x00FF0000) >> 16;
					green = (pixel & 0x0000FF00) >> 8;
					blue  = (pixel & 0x000000FF);

					// Example at opacity 0.5: 0xFF806040 gives alpha 127 (0x7F) and gray (128 + 96
					// + 64) / 3 = 96 (0x60), so 0x7F606060. Gray is a plain average, not
					// luminance-weighted.
					alpha = (byte)(opacity * alpha);
					gray  = (red + green + blue) / 3;

					disabled.SetPixel(w, h, (alpha << 24) | (gray << 16) | (gray << 8) | gray);
				}
			}
			disabled.Dispose();
			original.Dispose();

			return bmp;
		}

		/// <summary>
		/// Draws a disabled <paramref name="image"/> in the given rectangle using the
		/// specified <see cref="Graphics"/> instance.
		/// </summary>
		/// <param name="image">
		/// The image to make disabled and draw.
		/// </param>
		/// <param name="g">
		/// The <see cref="Graphics"/> instance to use for drawing.
		/// </param>
		/// <param name="r">
		/// The rectangle to draw the image in.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="image"/> or <paramref name="g"/> is a null reference.
		/// </exception>
		public static void DrawImageDisabled(Image image, Graphics g, Rectangle r)
		{
			// Images that are not Bitmaps, such as metafiles, are rasterised into a temporary
			// Bitmap that is disposed after drawing. The caller's image is never disposed.
			if (image is Bitmap)
				DrawImageDisabled((Bitmap)image, g, r);
			else
				using (Bitmap bitmap = new Bitmap(image))
				{
					DrawImageDisabled(bitmap, g, r);
				}
		}

		/// <summary>
		/// Draws a disabled <paramref name="image"/> in the given rectangle using the
		/// specified <see cref="Graphics"/> instance.
		/// </summary>
		/// <param name="image">
		/// The image to make disabled and draw.
		/// </param>
		/// <param name="g">
		/// The <see cref="Graphics"/> instance to use for drawing.
		/// </param>
		/// <param name="r">
		/// The rectangle to draw the image in.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="image"/> or <paramref name="g"/> is a null reference.
		/// </exception>
		public static void DrawImageDisabled(Bitmap image, Graphics g, Rectangle r)
		{
			// Reassigning the parameter makes the using dispose only the disabled copy, never the
			// caller's bitmap.
			using (image = DisableImage(image))
				g.DrawImage(image, r);
		}

		/// <summary>
		/// Ensures <paramref name="f"/> is visible. For minimized or maximized forms, the
		/// <see cref="Form.RestoreBounds"/> value is used.
		/// </summary>
		/// <param name="f">
		/// The form to ensure visibility.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="f"/> is a null reference.
		/// </exception>
		public static void EnsureVisible(Form f)
		{
			Accessory.EnsureNotNull("f", f);

			Rectangle r;

			// For minimized or maximized forms Bounds does not describe the normal window, so
			// RestoreBounds is used.
			if (f.WindowState != FormWindowState.Normal)
				r = f.RestoreBounds;
			else
				r = f.Bounds;

			r        = EnsureVisible(r);
			f.Bounds = r;
		}

		/// <summary>
		/// Returns a <see cref="Rectangle"/> struct instance being equal to
		/// <paramref name="bounds"/> but offset so that it falls within the virtual
		/// screen.
		/// </summary>
		/// <param name="bounds">
		/// The bounds to position correctly..
		/// </param>
		/// <returns>
		/// The repositioned <paramref name="bounds"/>.
		/// </returns>
		public static Rectangle EnsureVisible(Rectangle bounds)
		{
			// SystemInformation.VirtualScreen is the bounding box of all monitors. Gaps between
			// differently sized monitors therefore still count as inside.
			Rectangle virtualScreen = SystemInformation.VirtualScreen;

			// If the bounds are larger than the virtual screen, we resize the bounds instead of
			// repositioning.
			if (bounds.Height > virtualScreen.Height)
				bounds.Height = virtualScreen.Height;
			if (bounds.Width > virtualScreen.Width)
				bounds.Width = virtualScreen.Width;

			// Reposition to fall within the virtual screen
			if (bounds.X < virtualScreen.X)
				bounds.X = virtualScreen.X;
			if (bounds.Y < virtualScreen.Y)
				bounds.Y = virtualScreen.Y;
			// Left and top are fixed before right and bottom. Because the size was clamped first,
			// pulling back from the right or bottom edge cannot push X or Y past the screen
			// origin. Example with a 1920x1080 screen at 0,0: (-50, 900, 400, 300) becomes (0,
			// 780, 400, 300).
			if (bounds.Bottom > virtualScreen.Bottom)
				bounds.Y -= (bounds.Bottom - virtualScreen.Bottom);
			if (bounds.Right > virtualScreen.Right) 
				bounds.X -= (bounds.Right - virtualScreen.Right);

			return bounds;
		}

		/// <summary>
		/// Gets the encoder that is associated with the given image format.
		/// </summary>
		/// <param name="format">
		/// The <see cref="ImageFormat"/> to retrieve an encoder for.
		/// </param>
		/// <returns>
		/// The encoder that is associated with the specified format.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="format"/> is a null reference.
		/// </exception>
		/// <exception cref="Exception">
		/// No encoder was found for <paramref name="format"/>.
		/// </exception>
		public static ImageCodecInfo GetEncoder(ImageFormat format)
		{
			Accessory.EnsureNotNull("format", format);

			// Get hold on the encoders
			ImageCodecInfo[] codecs = ImageCodecInfo.GetImageEncoders();
			// Find the encoder with the desired format
			Guid guid = format.Guid;
			// Matched by FormatID against format.Guid; the first matching encoder is returned.
			foreach (ImageCodecInfo codec in codecs)
				if (codec.FormatID == guid)
					return codec;

			// The message comes from the EncoderNotFound resource, formatted with format.
			throw new Exception(
				Internals.Strings[EncoderNotFound, format]);
		}

		/// <summary>
		/// Gets the recommended image scaling size for a given base size.
		/// </summary>
		/// <param name="baseSize">
		/// The size of the unscaled image.
		/// </param>
		/// <returns>
		/// The size of the scaled image.
		/// </returns>
		public static Size GetImageScalingSize(Size baseSize)
		{
			// Adding 0.5 before truncating rounds half up for positive sizes: 16 * 1.25 = 20 stays
			// 20, and 16 * 1.2 = 19.2 becomes 19.
			return new Size(
				(int)(baseSize.Width  * optimalScalingFactor + 0.5f),
				(int)(baseSize.Height * optimalScalingFactor + 0.5f));
		}

		/// <summary>
		/// Returns the optimal layout rectangle for placing an image of given size in the specified client size.
		/// </summary>
		/// <param name="imageSize">The size of the image</param>
		/// <param name="clientSize">The client size in which the image will fit</param>
		/// <returns>A <see cref="Rectangle"/>"></see> in which the image will be optimally placed in</returns>
		public static Rectangle GetOptimalImageLayout(Size imageSize, Size clientSize)
		{
			// Sizes below 1 are rejected, which also rules out division by zero below.
			Accessory.CheckArgument("imageSize.Height", imageSize.Height, 1, Int32.MaxValue);
			Accessory.CheckArgument("imageSize.Width", imageSize.Width, 1, Int32.MaxValue);
			Accessory.CheckArgument("clientSize.Height", clientSize.Height, 1, Int32.MaxValue);
			Accessory.CheckArgument("clientSize.Width", clientSize.Width, 1, Int32.MaxValue);
			
			double ratio1 = 1.0 * clientSize.Height / imageSize.Height;
			double ratio2 = 1.0 * clientSize.Width / imageSize.Width;
			// The smaller ratio fits both sides while keeping the aspect ratio. Images smaller
			// than the client are scaled up as well.
			double ratio = ratio2 < ratio1 ? ratio2 : ratio1;

			int imageHeight = (int)(1.0 * ratio * imageSize.Height);
			int imageWidth = (int)(1.0 * ratio * imageSize.Width);
			// Example: a 200x100 image in a 100x100 client gives ratio 0.5, size 100x50 and
			// offsets X 0, Y 25, centring the image.
			int imageHeightOffset =  (clientSize.Height - imageHeight)/2;
			int imageWidthOffset = (clientSize.Width - imageWidth)/2;

			return new Rectangle(imageWidthOffset, imageHeightOffset, imageWidth , imageHeight);		
		}

		/// <summary>
		/// Returns the width necessary to align a string to the right.
		/// </summary>
		/// <param name="s">
		/// The string to compute the width for.
		/// </param>
		/// <param name="f">
		/// The font to use.
		/// </param>
		/// <returns>
		/// The width necessary to align a string to the right.
		/// </returns>
		public static int GetOptimalLayoutWidth(string s, Font f)
		{
			Accessory.EnsureNotNull("f", f);

			// The font size, truncated to a whole number, is passed as the preferred width.
			return GetOptimalLayoutWidth(s, f, (int)f.Size);
		}

		/// <summary>
		/// Returns the optimal width necessary to align a string to the right.
		/// </summary>
		/// <param name="s">
		/// The string to compute the width for.
		/// </param>
		/// <param name="f">
		/// The font to use.
		/// </param>
		/// <param name="preferredWidth">
		/// The width to prefer, or 0.
		/// </param>
		/// <returns>
		/// The width necessary to align a string to the right.
		/// </returns>
		public static int GetOptimalLayoutWidth(string s, Font f, int preferredWidth)
		{
			Accessory.EnsureNotNull("s", s);
			Accessory.EnsureNotNull("f", f);

			// The truncated font size is both the smallest start width and the step of the search;
			// e.g. a size of 9.75 gives 9.
			int height = (int)f.Size;

			// Widths are tried upward from the start until the text's wrapped height is at most
			// three quarters of the width.
			for (int w = Math.Max(height, preferredWidth); w < 32767; w += height)
			{
				SizeF size = MeasureString(s, f, w);

				// We return the first width whose resulting height is at most
				// three quarters of the width
				if (size.Height <= 0.75 * w)
					return w;
			}

			// No width below 32767 qualified, so the largest width is returned.
			return 32767;
		}

		/// <summary>
		/// Returns the optimal display location to use for a top-level popup control.
		/// </summary>
		/// <param name="s">
		/// The size of the control that we would like to display.
		/// </param>
		/// <returns>
		/// A <see cref="Point"/> instance that matches the recommended display
		/// location.
		/// </returns>
		public static Point GetOptimalPopupLocation(Size s)
		{
			// Candidates are tried in the order bottom-right, bottom-left, top-right, top-left,
			// each offset from the cursor by distance on both axes.
			int       distance = (int)(POPUP_MOUSE_DISTANCE * OptimalScalingFactor);
			Point     p        = Control.MousePosition;
			Rectangle tl       = new Rectangle(p.X - s.Width - distance, p.Y - s.Height - distance, s.Width, s.Height);
			Rectangle tr       = new Rectangle(p.X + distance,           p.Y - s.Height - distance, s.Width, s.Height);
			Rectangle bl       = new Rectangle(p.X - s.Width - distance, p.Y + distance,           s.Width, s.Height);
			Rectangle br       = new Rectangle(p.X + distance,           p.Y + distance,           s.Width, s.Height);

			if (IsWithinVirtualScreen(br))
				return br.Location;
			if (IsWithinVirtualScreen(bl))
				return bl.Location;
			if (IsWithinVirtualScreen(tr))
				return tr.Location;
			if (IsWithinVirtualScreen(tl))
				return tl.Location;

			// If no candidate fits inside the virtual screen, bottom-right is used anyway and may
			// extend off screen.
			return br.Location;
		}

	
		/// <summary>
		/// Converts the given <paramref name="image"/> to JPEG-format with the given quality
		/// and returns the JPEG-image.
		/// </summary>
		/// <param name="image">
		/// The image to convert to JPEG.
		/// </param>
		/// <param name="quality">
		/// The requested quality of the converted image.
		/// </param>
		/// <returns>
		/// The given <paramref name="image"/> converted to JPEG-format with the given quality.
		/// </returns>
		/// <exception cref="Exception">
		/// The JPEG image encoder was not found.
		/// </exception>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="image"/> is a null reference.
		/// </exception>
		public static byte[] ImageToJpeg(Image image, int quality)
		{
			// ToArray copies the encoded bytes; the stream is closed whether or not encoding
			// succeeds.
			MemoryStream    memStream = new MemoryStream();
			byte[]              buffer;
			try
			{
				ImageToJpeg(image, quality, memStream);
				buffer = memStream.ToArray();
			}
			finally
			{
				memStream.Close();
				memStream.Dispose();
			}

			return buffer;
		}

		/// <summary>
		/// Converts the given <paramref name="image"/> to JPEG-format with the given quality.
		/// The result is stored in the specified buffer.
		/// </summary>
		/// <param name="image">
		/// The image to convert to JPEG.
		/// </param>
		/// <param name="quality">
		/// The requested quality of the converted image.
		/// </param>
		/// <param name="stream">
		/// The stream that should hold the result.
		/// </param>
		/// <exception cref="Exception">
		/// The JPEG image encoder was not found.
		/// </exception>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="image"/> or <paramref name="stream"/> is a null reference.
		/// </exception>
		public static void ImageToJpeg(Image image, int quality, Stream stream)
		{
			Accessory.EnsureNotNull("image", image);
			Accessory.EnsureNotNull("stream", stream);

			// Create parameters
			ImageCodecInfo encoder = GetEncoder(ImageFormat.Jpeg);
			EncoderParameters para = new EncoderParameters(1);
			// The cast to long selects the EncoderParameter constructor taking a single long
			// value, the type the quality parameter uses. quality is passed on without range
			// checking here.
			para.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality,
												 (long)quality);
			// Save image
			try
			{
				image.Save(stream, encoder, para);
			}
			finally { para.Dispose(); }
		}

		/// <summary>
		/// Determines whether one rectangle is located within the virtual screen range.
		/// </summary>
		/// <param name="bounds">
		/// The rectangle to determine whether is inside the virtual screen.
		/// </param>
		/// <returns>
		/// <b>true</b> if the entire rectangle is inside the virtual screen, <b>false</b>
		/// otherwise.
		/// </returns>
		public static bool IsWithinVirtualScreen(Rectangle bounds)
		{	
			// Right and Bottom are exclusive coordinates, so an edge lying exactly on the screen's
			// Right or Bottom still counts as inside.
			Rectangle r = SystemInformation.VirtualScreen;

			if (bounds.Bottom > r.Bottom)
				return false;
			else if (bounds.Right > r.Right)
				return false;
			else if (bounds.Y < r.Y)
				return false;
			else if (bounds.X < r.X)
				return false;
			else
				return true;
	}

		/// <summary>
		/// Lights up this <paramref name="color"/>, following the algorithm used by
		/// <see cref="Light(uint,float)"/>.
		/// </summary>
		/// <param name="color">
		/// The color to light up.
		/// </param>
		/// <param name="factor">
		/// The factor to use.
		/// </param>
		/// <returns>
		/// <paramref name="color"/> lighted up with the specified factor.
		/// </returns>
		public static Color Light(Color color, float factor)
		{
			// ToArgb returns a signed int; the casts reinterpret the same 32 bits, so alpha passes
			// through unchanged.
			color = Color.FromArgb((int)Light((uint)color.ToArgb(), factor));

			return color;
		}

		/// <summary>
		/// Lights up an ARGB color <paramref name="value"/> by multiplying its color
		/// components with <paramref name="factor"/>.
		/// </summary>
		/// <param name="value">
		/// The ARGB color value to light up.
		/// </param>
		/// <param name="factor">
		/// The factor to use.
		/// </param>
		/// <returns>
		/// <paramref name="value"/> lighted up with the specified factor.
		/// </returns>
		public static uint Light(uint value, float factor)
		{
			// Only the three colour channels are scaled; alpha keeps its original bits.
			float r = ((value & 0x00FF0000) >> 16);
			float g = ((value & 0x0000FF00) >> 8);
			float b =  (value & 0x000000FF);
			uint  a =  value & 0xFF000000;
			float x;
			float y;
			float z;

			r *= factor;
			g *= factor;
			b *= factor;

			// Increase pureness
			if (r > 0xFF)
			{
				// Overflow above 0xFF in one channel is shared equally by the other two. Example,
				// factor 1.5 on (200, 100, 50): r = 300 spills 45, making g 172.5 and b 97.5; r is
				// then clamped, giving (255, 172, 97).
				x  = r - 0xFF;
				g += x/2;
				b += x/2;
			}
			// This check runs after r's, so spill from g or b can push r over 0xFF again; the
			// clamps below catch that.
			if (g > 0xFF)
			{
				y  = g - 0xFF;
				r += y/2;
				b += y/2;
			}
			if (b > 0xFF)
			{
				z  = b - 0xFF;
				r += z/2;
				g += z/2;
			}
		
			// Final clamp to 0..0xFF; a negative factor yields 0 in every colour channel.
			if (r > 0xFF)
				r = 0xFF;
			if (g > 0xFF)
				g = 0xFF;
			if (b > 0xFF)
				b = 0xFF;
			if (r < 0)
				r = 0;
			if (g < 0)
				g = 0;
			if (b < 0)
				b = 0;

			// The casts truncate fractions, e.g. 172.5 becomes 172.
			value =  a |
				(((uint)r) << 16) |
				(((uint)g) <<  8) |
				((uint)b);
			return value;
		}

		/// <summary>
		/// Measures the bounding box of the given string using the specified font.
		/// </summary>
		/// <param name="s">
		/// The string to measure the bounding box for.
		/// </param>
		/// <param name="f">
		/// The font to use.
		/// </param>
		/// <returns>
		/// The minimum bounding box of the string using the specified font.
		/// </returns>
		public static SizeF MeasureString(string s, Font f)
		{
			// Calculate bounding box
			return MeasureString(s, f, 32767); // Maximum width of any Windowsform
		}

		/// <summary>
		/// Measures the bounding box of the given string using the specified font and
		/// maximum width. This method is more precise than
		/// <see cref="Graphics.MeasureString(String,Font,Int32)"/>.
		/// </summary>
		/// <param name="s">
		/// The string to measure the bounding box for.
		/// </param>
		/// <param name="f">
		/// The font to use.
		/// </param>
		/// <param name="width">
		/// The maximum width of the bounding box.
		/// </param>
		/// <returns>
		/// The minimum bounding box of the string using the specified font and maximum
		/// width.
		/// </returns>
		public static SizeF MeasureString(string s, Font f, int width)
		{
			// Calculate bounding box
			Control control  = new Control();
			// A temporary control supplies a screen Graphics; one is created and disposed on every
			// call.
			Graphics graphics = control.CreateGraphics();

			// width limits the line length, so longer text wraps and its height grows.
			SizeF result = graphics.MeasureString(s, f, width);

			graphics.Dispose();
			control.Dispose();

			return result;
		}

		/// <summary>
		/// Returns a <see cref="Rectangle"/> struct instance describing the exact
		/// bounding rectangle of the given string using the specified font. This method is
		/// more precise than <see cref="Graphics.MeasureString(String,Font)"/>
		/// or <see cref="MeasureString(string,Font)"/> and is more optimal compared
		/// to <see cref="MeasureStringExact(string,Font,int)"/> when the maximum exact width
		/// is unknown.
		/// </summary>
		/// <param name="s">
		/// The string to measure the bounding box for.
		/// </param>
		/// <param name="f">
		/// The font to use.
		/// </param>
		/// <returns>
		/// The exact bounding box of the string using the specified font and maximum
		/// width.
		/// </returns>
		public static Rectangle MeasureStringExact(string s, Font f)
		{
			return MeasureStringExact(s, f, 32767);
		}

		/// <summary>
		/// Returns a <see cref="Rectangle"/> struct instance describing the exact
		/// bounding rectangle of the given string using the specified font and width. This
		/// method is more precise than
		/// <see cref="Graphics.MeasureString(String,Font,Int32)"/> or
		/// <see cref="MeasureString(string,Font,int)"/> and is more optimal compared
		/// to <see cref="MeasureStringExact(string,Font)"/> when the maximum exact width
		/// is unknown.
		/// </summary>
		/// <param name="s">
		/// The string to measure the bounding box for.
		/// </param>
		/// <param name="f">
		/// The font to use.
		/// </param>
		/// <param name="width">
		/// The maximum width of the bounding box.
		/// </param>
		/// <returns>
		/// The exact bounding box of the string using the specified font and maximum
		/// width, or <see cref="Rectangle.Empty"/> if the string has no size or no ink.
		/// </returns>
		public static Rectangle MeasureStringExact(string s, Font f, int width)
		{
			SizeF size   = MeasureString(s, f, width);
			if ((size.Width < 1) || (size.Height < 1))
				return Rectangle.Empty;

			// The bitmap takes the control's DPI so the text renders at the same pixel size as on
			// screen.
			PointF resolution = ControlResolution;

			// Write the string to a bitmap
			int inflate = (int)(10 * OptimalScalingFactor);

			int height = (int)(size.Height + inflate*2);
			int wi     = (int)(size.Width  + inflate*2);
			Bitmap bitmap = new Bitmap(wi, height);
			bitmap.SetResolution(resolution.X, resolution.Y);

			// The layout is width wide, not wi, so wrapping matches the MeasureString call above.
			// Its height is left practically unbounded.
			Rectangle layout = new Rectangle(inflate, inflate, width, 32767);
			Graphics  g      = Graphics.FromImage(bitmap);
			// Black text on white, so IsBackground can tell ink from paper.
			g.Clear(Color.White);
			g.DrawString(s, f, Brushes.Black, layout);
			g.Dispose();

			// Find bounding box
			BitmapProcessor proc = new BitmapProcessor(bitmap);
			// -1 marks a side for which no ink has been found.
			int left  = -1;
			int right = -1;
			int top   = -1;
			int bot   = -1;

			// Find top
			for (int h = 0; h < height; h++)
			{
				for (int w = 0; w < wi; w++)
				{
					uint pixel = proc.GetPixel(w, h);
					if (!IsBackground(pixel, 0xE1))
					{
						// Setting both counters past their limits ends both loops at the first ink
						// pixel; the other three scans use the same exit.
						top = h;
						h = height;
						w = wi;
					}
				}
			}
			// Find bot
			for (int h = height - 1; h >= 0; h--)
			{
				for (int w = 0; w < wi; w++)
				{
					uint pixel = proc.GetPixel(w, h);
					if (!IsBackground(pixel, 0xE1))
					{
						bot = h;
						w = wi;
						h = -1;
					}
				}
			}
			// Find left
			for (int w = 0; w < wi; w++)
			{
				for (int h = 0; h < height; h++)
				{
					uint pixel = proc.GetPixel(w, h);
					if (!IsBackground(pixel, 0xE1))
					{
						left = w;
						h = height;
						w = wi;
					}
				}
			}
			// Find right
			for (int w = wi-1; w >= 0; w--)
			{
				for (int h = 0; h < height; h++)
				{
					uint pixel = proc.GetPixel(w, h);
					if (!IsBackground(pixel, 0xE1))
					{
						right = w;
						h = height;
						w = -1;
					}
				}
			}
			proc.Dispose();
			bitmap.Dispose();

			// White space alone leaves no ink, and so every side at -1.
			if (top == -1)
				return Rectangle.Empty;

			// Shifting back by the margin makes the result relative to the point where the text is
			// drawn, so it can be negative for ink left of or above that point.
			return new Rectangle(left - inflate, top - inflate,
								 right - left + 1, bot - top + 1);
		}

		/// <summary>
		/// Gets horizontal and vertical screen resolution of a control. Could be 96x96 or
		/// 120x120 dpi.
		/// </summary>
		/// <returns>
		/// A <see cref="PointF"/> computed from the screen resolution of a control.
		/// </returns>
		private static PointF GetControlResolution()
		{
			// Only DpiX and DpiY of a temporary control's Graphics are read; both objects are
			// disposed before returning.
			Control  c = new Control();
			Graphics g = c.CreateGraphics();

			PointF result = new PointF(g.DpiX, g.DpiY);
			c.Dispose();
			g.Dispose();
			return result;
		}

		/// <summary>
		/// Computes a scaling factor which is used when autoscaling controls.
		/// </summary>
		/// <returns>
		/// A screen-dependent scaling factor.
		/// </returns>
		private static float GetOptimalScalingFactor()
		{
			// Example: a measured height of 12 pixels gives 12 / 10 = 1.2. The height is an
			// integer, so the factor moves in steps of one tenth.
			Font f = new Font(new FontFamily("Arial"), ARIAL_10_96DPI_HEIGHT);
			Rectangle r = MeasureStringExact("A", f);
			f.Dispose();
			return (float)r.Height / ARIAL_10_96DPI_HEIGHT;
		}

		/// <summary>
		/// Returns whether the specified pixel color parameter is a background color
		/// from the overall point of view.
		/// </summary>
		/// <param name="pixel">
		/// The ARGB pixel value to examine.
		/// </param>
		/// <param name="threshold">
		/// The average color intensity above which the pixel counts as background.
		/// </param>
		/// <returns>
		/// <b>true</b> if the pixel is a background pixel, <b>false</b> otherwise.
		/// </returns>
		private static bool IsBackground(uint pixel, int threshold)
		{
			uint red   = (pixel & 0x00FF0000) >> 16;
			uint green = (pixel & 0x0000FF00) >> 8;
			uint blue  = (pixel & 0x000000FF);
			// Integer average of the colour channels; alpha is ignored. With threshold 0xE1, as
			// MeasureStringExact passes, any pixel averaging 0xE1 or darker counts as ink.
			return (((red + green + blue)/3) > threshold);
		}
	}
}
