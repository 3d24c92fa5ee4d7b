using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Graphics.Imaging;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.UI.Xaml.Media.Imaging;

namespace Vine.Framework
{
    /// <summary>
    /// Helpers for the capture view's still images (the ghost of the last clip).
    /// </summary>
    public static class BitmapExtensions
    {
        /// <summary>
        /// A new bitmap of the given size holding the pixels (BGRA, as RenderTargetBitmap gives them).
        /// </summary>
        public static Task<WriteableBitmap> FromPixelBuffer(this WriteableBitmap bitmap, IBuffer pixels, int width, int height)
        {
            var result = new WriteableBitmap(width, height);
            pixels.ToArray().CopyTo(result.PixelBuffer);
            return Task.FromResult(result);
        }

        /// <summary>
        /// A new bitmap turned clockwise by the angle (0, 90, 180 or 270 degrees).
        /// </summary>
        public static WriteableBitmap Rotate(this WriteableBitmap bitmap, int angle)
        {
            angle = (angle % 360 + 360) % 360;
            int width = bitmap.PixelWidth, height = bitmap.PixelHeight;
            var turned = angle == 90 || angle == 270;
            var result = turned ? new WriteableBitmap(height, width) : new WriteableBitmap(width, height);
            var source = bitmap.PixelBuffer.ToArray();
            var target = new byte[source.Length];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int tx = x, ty = y;
                    if (angle == 90) { tx = height - 1 - y; ty = x; }
                    else if (angle == 180) { tx = width - 1 - x; ty = height - 1 - y; }
                    else if (angle == 270) { tx = y; ty = width - 1 - x; }
                    Array.Copy(source, (y * width + x) * 4, target, (ty * result.PixelWidth + tx) * 4, 4);
                }
            }
            target.CopyTo(result.PixelBuffer);
            return result;
        }

        /// <summary>
        /// Writes the bitmap into the file as a PNG image.
        /// </summary>
        public static async Task ToFileAsync(this WriteableBitmap bitmap, StorageFile file)
        {
            using (var stream = await file.OpenAsync(FileAccessMode.ReadWrite))
            {
                var encoder = await BitmapEncoder.CreateAsync(BitmapEncoder.PngEncoderId, stream);
                encoder.SetPixelData(BitmapPixelFormat.Bgra8, BitmapAlphaMode.Premultiplied, (uint)bitmap.PixelWidth, (uint)bitmap.PixelHeight, 96, 96, bitmap.PixelBuffer.ToArray());
                await encoder.FlushAsync();
            }
        }

        /// <summary>
        /// The image file as a bitmap to show.
        /// </summary>
        public static async Task<BitmapImage> ToBitmap(this StorageFile file)
        {
            var bitmap = new BitmapImage();
            using (var stream = await file.OpenReadAsync())
            {
                await bitmap.SetSourceAsync(stream);
            }
            return bitmap;
        }
    }
}
