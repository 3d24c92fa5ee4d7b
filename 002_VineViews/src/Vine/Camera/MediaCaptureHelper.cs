using System;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Media.Capture;
using Windows.Media.Devices;

namespace Vine.Camera
{
    /// <summary>
    /// What the capture view asks of the open camera: torch and focus.
    /// </summary>
    public static class MediaCaptureHelper
    {
        public static bool IsTorchSupported(MediaCapture mediaCapture)
        {
            return mediaCapture.VideoDeviceController.TorchControl.Supported;
        }

        public static bool IsFocusSupported(MediaCapture mediaCapture)
        {
            return mediaCapture.VideoDeviceController.FocusControl.Supported;
        }

        /// <summary>
        /// Focuses on the point, given as fractions (0 to 1) of the preview's width and height.
        /// </summary>
        public static async Task BeginFocusAtPoint(MediaCapture mediaCapture, Point point)
        {
            var controller = mediaCapture.VideoDeviceController;
            if (controller.RegionsOfInterestControl.MaxRegions > 0)
            {
                // A square a tenth of the preview wide, centred on the point and kept inside the preview.
                const double size = 0.1;
                var region = new RegionOfInterest
                {
                    Bounds = new Rect(Math.Min(Math.Max(point.X - size / 2, 0), 1 - size), Math.Min(Math.Max(point.Y - size / 2, 0), 1 - size), size, size),
                    AutoFocusEnabled = true
                };
                await controller.RegionsOfInterestControl.SetRegionsAsync(new[] { region });
            }
            await controller.FocusControl.FocusAsync();
        }

        public static void TorchState(MediaCapture mediaCapture, bool on)
        {
            var torch = mediaCapture.VideoDeviceController.TorchControl;
            if (torch.Supported) { torch.Enabled = on; }
        }
    }
}
