/*
 * Disposable image file exposing its bitmap, name, URL and disposed state, plus delegates that map
 * a URL to a file or its format info.
 */
using System;
using System.Drawing;

namespace SharpAccessory.Imaging
{
    public interface IImageFile : IDisposable
    {
        Bitmap Image { get; }

        string Name { get; }
        string Url { get; }

        bool IsDisposed { get; }
    }

    public delegate IImageFile ImageFileProvider(string url);
    public delegate ImageFormatInfo ImageFormatProvider(string url);
}
