using System;
using System.Linq;
using System.Threading.Tasks;
using Windows.Devices.Enumeration;

namespace CameraSampleCS.Models.Camera
{
    public enum CameraType
    {
        /// <summary>
        /// The main camera, on the back of the phone.
        /// </summary>
        Primary,
        /// <summary>
        /// The camera on the front, facing the user.
        /// </summary>
        FrontFacing
    }

    /// <summary>
    /// Finds the phone's cameras.
    /// </summary>
    public static class DeviceHelper
    {
        /// <summary>
        /// The camera of that type, or null when the phone has none.
        /// </summary>
        public static async Task<DeviceInformation> GetCameraDeviceInfoAsync(CameraType type)
        {
            var panel = type == CameraType.FrontFacing ? Panel.Front : Panel.Back;
            var devices = await DeviceInformation.FindAllAsync(DeviceClass.VideoCapture);
            return devices.FirstOrDefault(d => d.EnclosureLocation != null && d.EnclosureLocation.Panel == panel);
        }
    }
}
