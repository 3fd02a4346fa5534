using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace SharpAccessory.Imaging
{
	/// <summary>
	/// Gives pixel access to a bitmap of any pixel format as 32-bit ARGB values. The bitmap stays
	/// locked until <see cref="Dispose"/>, which writes the set pixels back into it. Indexed
	/// bitmaps are read only (libgdiplus locks them as 32-bit ARGB only for reading), so pixels set
	/// on them are not written back.
	/// </summary>
	public sealed class BitmapProcessor : IDisposable
	{
		private Bitmap     bitmap;
		private BitmapData data;
		private int[]      pixels;
		private bool       readOnly;

		public int Width  { get { return data.Width; } }
		public int Height { get { return data.Height; } }

		public BitmapProcessor(Bitmap bitmap)
		{
			Accessory.EnsureNotNull("bitmap", bitmap);

			this.bitmap = bitmap;
			readOnly = (bitmap.PixelFormat & PixelFormat.Indexed) != 0;
			data   = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), readOnly ? ImageLockMode.ReadOnly : ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
			pixels = new int[data.Height * data.Stride / 4];
			Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
		}

		public uint GetPixel(int x, int y) { return (uint)pixels[y * data.Stride / 4 + x]; }

		public void SetPixel(int x, int y, uint argb) { pixels[y * data.Stride / 4 + x] = (int)argb; }

		public void Dispose()
		{
			if (data == null) return;

			if (!readOnly)
				Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
			bitmap.UnlockBits(data);
			data = null;
		}
	}
}
