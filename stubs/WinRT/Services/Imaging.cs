// Stand-in for the Windows Runtime's Windows.Graphics.Imaging (encoding pixels into an image file).
// An encoded image is text:  stand-in image: format=<png|jpeg> size=<w>x<h>
using System;
using System.IO;
using System.Text;
using Windows.Foundation;
using Windows.Storage.Streams;
using WinRT.Services;

namespace Windows.Graphics.Imaging
{
    public enum BitmapPixelFormat { Unknown = 0, Rgba16 = 12, Rgba8 = 30, Bgra8 = 87, Gray16 = 57, Gray8 = 62, Nv12 = 103 }
    public enum BitmapAlphaMode { Premultiplied = 0, Straight = 1, Ignore = 2 }

    public sealed class BitmapEncoder
    {
        readonly IRandomAccessStream _stream;
        readonly string _format;
        uint _width, _height;

        BitmapEncoder(IRandomAccessStream stream, string format) { _stream = stream; _format = format; }

        public static Guid PngEncoderId { get; } = new Guid("6b7e638f-850a-4cb0-9c62-cd7b4a4a9c3a");
        public static Guid JpegEncoderId { get; } = new Guid("1a34f5c1-4a5a-46dc-b4e1-a6c8a0f2b4f7");

        /// <summary>An encoder writing to the stream; an unknown encoder id throws.</summary>
        public static IAsyncOperation<BitmapEncoder> CreateAsync(Guid encoderId, IRandomAccessStream stream) => Op.Value(() =>
            new BitmapEncoder(stream, encoderId == PngEncoderId ? "png" : encoderId == JpegEncoderId ? "jpeg"
                : throw new ArgumentException("No encoder " + encoderId, nameof(encoderId))));

        /// <summary>Takes the pixels; there must be width x height of them in the format.</summary>
        public void SetPixelData(BitmapPixelFormat pixelFormat, BitmapAlphaMode alphaMode, uint width, uint height, double dpiX, double dpiY, byte[] pixels)
        {
            if (pixels == null || pixels.Length < (long)width * height * (pixelFormat == BitmapPixelFormat.Gray8 ? 1 : 4))
                throw new ArgumentException("Too few pixels for " + width + "x" + height + ".", nameof(pixels));
            _width = width;
            _height = height;
        }

        public IAsyncAction FlushAsync() => Op.Do(() =>
        {
            var stream = _stream.AsStreamForWrite();
            var bytes = Encoding.UTF8.GetBytes("stand-in image: format=" + _format + " size=" + _width + "x" + _height + "\n");
            stream.SetLength(0);
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        });
    }
}
