// Stand-in for the Windows Runtime's Windows.Media.* and Windows.Devices.Enumeration (camera, media editing, devices).
// Windows.Media.Capture: the camera records by writing a small file. Windows.Media.Editing: renders by concatenating its
// clips' files. Also Windows.Media.Devices, .MediaProperties, .Core, .Transcoding, .Protection, Windows.Media
// (MediaExtensionManager). Windows.Devices.Enumeration: two cameras, "camera-back" (torch, focus) and "camera-front".
//
// A recording file is text:  stand-in recording: camera=<id> size=<w>x<h>|auto rotation=<degrees> effects=<ids>|none
//                            elapsed-ms=<milliseconds from start to stop>   (this line is written when it stops)
// A clip lasts the sum of its file's elapsed-ms lines, so a rendered composition lasts as long as its clips together.
// A capture component in an effect's settings may add lines in between (Vine.Camera.VineCapture: clip-end-ms=...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Windows.Devices.Enumeration;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Media.Core;
using Windows.Media.Devices;
using Windows.Media.Editing;
using Windows.Media.MediaProperties;
using Windows.Media.Transcoding;
using Windows.Storage;
using WinRT.Services;
using IOPath = System.IO.Path;

namespace Windows.Devices.Enumeration
{
    /// <summary>
    /// Imitates camera capture, device enumeration and media editing with small text files instead
    /// of video. A MediaCapture must be initialized before any other call on it, and one lock
    /// guards its state, so at most one recording runs at a time. Starting a recording tells every
    /// IRecordingEffect found among the added effect settings the target path, and stopping or
    /// disposing tells them null. MediaClip reads a duration back from those files, and
    /// MediaComposition joins its clips' bytes.
    /// </summary>
    public enum DeviceClass { All = 0, AudioCapture = 1, AudioRender = 2, PortableStorageDevice = 3, VideoCapture = 4, ImageScanner = 5, Location = 6 }
    public enum Panel { Unknown = 0, Front = 1, Back = 2, Top = 3, Bottom = 4, Left = 5, Right = 6 }

    public sealed class EnclosureLocation
    {
        internal EnclosureLocation(Panel panel) { Panel = panel; }
        public Panel Panel { get; }
    }

    public sealed class DeviceInformation
    {
        /// <summary>
        /// Only these two fixed cameras ever exist here, where Windows enumerates the device's
        /// actual hardware.
        /// </summary>
        internal static readonly DeviceInformation BackCamera = new DeviceInformation("camera-back", Panel.Back);
        internal static readonly DeviceInformation FrontCamera = new DeviceInformation("camera-front", Panel.Front);

        DeviceInformation(string id, Panel panel)
        {
            Id = id; EnclosureLocation = new EnclosureLocation(panel);
        }

        public string Id { get; }
        public EnclosureLocation EnclosureLocation { get; }

        /// <summary>The two cameras for VideoCapture (and All); no other devices.</summary>
        public static IAsyncOperation<DeviceInformationCollection> FindAllAsync(DeviceClass deviceClass) => Op.Value(() =>
            new DeviceInformationCollection(deviceClass == DeviceClass.VideoCapture || deviceClass == DeviceClass.All
                ? new[] { BackCamera, FrontCamera } : new DeviceInformation[0]));
    }

    public sealed class DeviceInformationCollection : IReadOnlyList<DeviceInformation>
    {
        readonly IReadOnlyList<DeviceInformation> _items;
        internal DeviceInformationCollection(IReadOnlyList<DeviceInformation> items) { _items = items; }
        public int Count => _items.Count;
        public DeviceInformation this[int index] => _items[index];
        public IEnumerator<DeviceInformation> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Windows.Media
{
    /// <summary>
    /// Empty in this stub; the Windows class has methods that register codecs and scheme handlers.
    /// </summary>
    public sealed class MediaExtensionManager { }
}

namespace Windows.Media.Protection
{
    /// <summary>
    /// Empty in this stub; the Windows class carries protection properties and events.
    /// </summary>
    public sealed class MediaProtectionManager { }
}

namespace Windows.Media.MediaProperties
{
    public enum VideoEncodingQuality { Auto = 0, HD1080p = 1, HD720p = 2, Wvga = 3, Ntsc = 4, Pal = 5, Vga = 6, Qvga = 7 }

    public sealed class VideoEncodingProperties
    {
        public VideoEncodingProperties() { }
        public uint Width { get; set; }
        public uint Height { get; set; }
    }

    public sealed class MediaEncodingProfile
    {
        public MediaEncodingProfile() { }
        public VideoEncodingProperties Video { get; set; }

        /// <summary>Width and height of the quality (0 x 0 for Auto: the camera's own size).</summary>
        public static MediaEncodingProfile CreateMp4(VideoEncodingQuality quality)
        {
            var (w, h) = quality switch
            {
                VideoEncodingQuality.HD1080p => (1920u, 1080u),
                VideoEncodingQuality.HD720p => (1280u, 720u),
                VideoEncodingQuality.Wvga => (800u, 480u),
                VideoEncodingQuality.Ntsc => (720u, 480u),
                VideoEncodingQuality.Pal => (720u, 576u),
                VideoEncodingQuality.Vga => (640u, 480u),
                VideoEncodingQuality.Qvga => (320u, 240u),
                _ => (0u, 0u),
            };
            return new MediaEncodingProfile { Video = new VideoEncodingProperties { Width = w, Height = h } };
        }
    }
}

namespace Windows.Media.Devices
{
    public enum CaptureUse { None = 0, Photo = 1, Video = 2 }

    public sealed class VideoDeviceController
    {
        internal VideoDeviceController(bool torchAndFocus)
        {
            TorchControl = new TorchControl(torchAndFocus);
            FocusControl = new FocusControl(torchAndFocus);
            RegionsOfInterestControl = new RegionsOfInterestControl(torchAndFocus ? 1u : 0u);
        }

        public CaptureUse PrimaryUse { get; set; }
        public TorchControl TorchControl { get; }
        public FocusControl FocusControl { get; }
        public RegionsOfInterestControl RegionsOfInterestControl { get; }
    }

    public sealed class TorchControl
    {
        internal TorchControl(bool supported) { Supported = supported; }
        public bool Supported { get; }
        /// <summary>
        /// Setting this only stores the value and lights nothing, where Windows switches the
        /// camera's torch on or off.
        /// </summary>
        public bool Enabled { get; set; }
    }

    public sealed class FocusControl
    {
        internal FocusControl(bool supported) { Supported = supported; }
        public bool Supported { get; }

        /// <summary>Focuses (on the regions of interest, if set); throws on a camera without focus.</summary>
        public IAsyncAction FocusAsync() => Op.Do(() => { if (!Supported) throw new InvalidOperationException("This camera cannot focus."); });
    }

    public sealed class RegionOfInterest
    {
        public RegionOfInterest() { }
        public Rect Bounds { get; set; }
        public bool AutoFocusEnabled { get; set; }
    }

    public sealed class RegionsOfInterestControl
    {
        internal RegionsOfInterestControl(uint maxRegions) { MaxRegions = maxRegions; }
        public uint MaxRegions { get; }

        public IAsyncAction SetRegionsAsync(IEnumerable<RegionOfInterest> regions) => Op.Do(() =>
        {
            var list = regions.ToList();
            // The regions are only counted against MaxRegions and then dropped, where Windows
            // applies them to focus and exposure.
            if (list.Count > MaxRegions) throw new ArgumentException("This camera takes at most " + MaxRegions + " regions.", nameof(regions));
        });
    }
}

namespace Windows.Media.Capture
{
    public enum MediaStreamType { VideoPreview = 0, VideoRecord = 1, Audio = 2, Photo = 3 }
    public enum StreamingCaptureMode { AudioAndVideo = 0, Audio = 1, Video = 2 }
    public enum PhotoCaptureSource { Auto = 0, VideoPreview = 1, Photo = 2 }
    public enum VideoRotation { None = 0, Clockwise90Degrees = 1, Clockwise180Degrees = 2, Clockwise270Degrees = 3 }

    public sealed class MediaCaptureInitializationSettings
    {
        public MediaCaptureInitializationSettings() { }
        public StreamingCaptureMode StreamingCaptureMode { get; set; }
        public PhotoCaptureSource PhotoCaptureSource { get; set; }
        public string AudioDeviceId { get; set; }
        public string VideoDeviceId { get; set; }
    }

    /// <summary>A camera. Recording writes the recording file (see the header) to the target: its first line when it
    /// starts, the elapsed milliseconds when it stops (or when the capture is disposed while recording).</summary>
    public sealed class MediaCapture : IDisposable
    {
        readonly object _gate = new object();
        readonly List<(MediaStreamType Type, string Id)> _effects = new List<(MediaStreamType, string)>();
        readonly List<(MediaStreamType Type, IPropertySet Settings)> _effectSettings = new List<(MediaStreamType, IPropertySet)>();
        DeviceInformation _camera;
        VideoDeviceController _controller;
        VideoRotation _recordRotation;
        string _recordPath;
        Stopwatch _recordClock;
        bool _disposed;

        public MediaCapture() { }

        public VideoDeviceController VideoDeviceController { get { lock (_gate) { Ready(); return _controller; } } }

        /// <summary>Opens the camera VideoDeviceId names (the back camera when empty); an unknown id throws.</summary>
        public IAsyncAction InitializeAsync(MediaCaptureInitializationSettings mediaCaptureInitializationSettings) => Op.Do(() =>
        {
            lock (_gate)
            {
                if (_disposed) throw new ObjectDisposedException(nameof(MediaCapture));
                var id = mediaCaptureInitializationSettings?.VideoDeviceId;
                _camera = string.IsNullOrEmpty(id) ? DeviceInformation.BackCamera
                    : new[] { DeviceInformation.BackCamera, DeviceInformation.FrontCamera }.FirstOrDefault(c => c.Id == id)
                      ?? throw new ArgumentException("No camera with id " + id, nameof(mediaCaptureInitializationSettings));
                // Torch, focus and one region of interest go to the back camera only, chosen by
                // identity here rather than read from the hardware as in Windows.
                _controller = new VideoDeviceController(_camera == DeviceInformation.BackCamera);
            }
        });

        public IAsyncAction StartRecordToStorageFileAsync(MediaEncodingProfile encodingProfile, IStorageFile file) => Op.Do(() =>
        {
            lock (_gate)
            {
                Ready();
                if (_recordPath != null) throw new InvalidOperationException("A recording is already running.");
                var w = encodingProfile?.Video?.Width ?? 0;
                var h = encodingProfile?.Video?.Height ?? 0;
                File.WriteAllText(file.Path, "stand-in recording: camera=" + _camera.Id
                    + " size=" + (w == 0 || h == 0 ? "auto" : w + "x" + h)
                    + " rotation=" + Degrees(_recordRotation)
                    + " effects=" + (_effects.Count == 0 ? "none" : string.Join(",", _effects.Select(e => e.Id))) + "\n");
                _recordPath = file.Path;
                _recordClock = Stopwatch.StartNew();
                TellEffects(_recordPath);
            }
        });

        public IAsyncAction StopRecordAsync() => Op.Do(() =>
        {
            lock (_gate)
            {
                Ready();
                if (_recordPath == null) throw new InvalidOperationException("No recording is running.");
                FinishRecording();
            }
        });

        public void SetRecordRotation(VideoRotation value) { lock (_gate) { Ready(); _recordRotation = value; } }

        /// <summary>Adds the effect to the stream; its settings go to the effect, which the stand-in does not run. A
        /// stand-in component among the settings' values (IRecordingEffect) is told where each recording goes.</summary>
        public IAsyncAction AddEffectAsync(MediaStreamType mediaStreamType, string effectActivationID, IPropertySet effectSettings) => Op.Do(() =>
        {
            lock (_gate) { Ready(); _effects.Add((mediaStreamType, effectActivationID)); if (effectSettings != null) _effectSettings.Add((mediaStreamType, effectSettings)); }
        });

        public void Dispose()
        {
            lock (_gate)
            {
                if (_disposed) return;
                if (_recordPath != null) FinishRecording();
                _disposed = true;
            }
        }

        void Ready()
        {
            if (_disposed) throw new ObjectDisposedException(nameof(MediaCapture));
            if (_camera == null) throw new InvalidOperationException("The capture is not initialized (InitializeAsync).");
        }

        void FinishRecording()
        {
            File.AppendAllText(_recordPath, "elapsed-ms=" + (long)_recordClock.Elapsed.TotalMilliseconds + "\n");
            _recordPath = null;
            TellEffects(null);
        }

        void TellEffects(string path)
        {
            foreach (var effect in _effectSettings.SelectMany(e => e.Settings.Values).OfType<IRecordingEffect>().Distinct()) effect.Recording(path);
        }

        static int Degrees(VideoRotation r) => (int)r * 90;
    }
}

namespace Windows.Media.Capture
{
    /// <summary>A stand-in capture component that goes in an effect's settings: told the path of each recording the
    /// capture starts (null when it stops).</summary>
    internal interface IRecordingEffect
    {
        void Recording(string path);
    }
}

namespace Windows.Media.Core
{
    public interface IMediaSource { }

    /// <summary>What a composition plays.</summary>
    public sealed class MediaStreamSource : IMediaSource
    {
        internal MediaStreamSource() { }
    }
}

namespace Windows.Media.Transcoding
{
    public enum TranscodeFailureReason { None = 0, Unknown = 1, InvalidProfile = 2, CodecNotFound = 3 }
}

namespace Windows.Media.Editing
{
    public sealed class MediaClip
    {
        MediaClip(string path, TimeSpan duration) { Path = path; OriginalDuration = duration; }

        internal string Path { get; }
        public TimeSpan OriginalDuration { get; }
        public TimeSpan TrimTimeFromStart { get; set; }
        public TimeSpan TrimTimeFromEnd { get; set; }

        /// <summary>A clip of the whole file; its duration is the sum of the file's elapsed-ms lines.</summary>
        public static IAsyncOperation<MediaClip> CreateFromFileAsync(IStorageFile file) => Op.Value(() =>
        {
            if (!File.Exists(file.Path)) throw new FileNotFoundException("The system cannot find the file specified.", file.Path);
            var text = Encoding.Latin1.GetString(File.ReadAllBytes(file.Path));
            // Windows reads the duration from the media itself; here it is the sum of text lines,
            // so a file holding elapsed-ms=1500 and elapsed-ms=2500 gives a 4-second clip.
            var ms = Regex.Matches(text, @"^elapsed-ms=(\d+)\r?$", RegexOptions.Multiline).Sum(m => long.Parse(m.Groups[1].Value));
            return new MediaClip(file.Path, TimeSpan.FromMilliseconds(ms));
        });
    }

    public sealed class MediaComposition
    {
        public MediaComposition() { }
        public IList<MediaClip> Clips { get; } = new List<MediaClip>();

        /// <summary>Writes the clips' files one after another into the destination (trims are not applied).</summary>
        public IAsyncOperationWithProgress<TranscodeFailureReason, double> RenderToFileAsync(IStorageFile destination)
        {
            try
            {
                var parts = Clips.Select(c => File.ReadAllBytes(c.Path)).ToList();
                using (var target = new FileStream(destination.Path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete))
                    foreach (var part in parts) target.Write(part, 0, part.Length);
                return new ProgressOperation<TranscodeFailureReason, double>(Task.FromResult(TranscodeFailureReason.None));
            }
            catch (Exception e)
            {
                return new ProgressOperation<TranscodeFailureReason, double>(Task.FromException<TranscodeFailureReason>(e));
            }
        }

        /// <summary>
        /// The source is empty and tied to no clip, where Windows builds one that plays the
        /// composition.
        /// </summary>
        public MediaStreamSource GenerateMediaStreamSource() => new MediaStreamSource();
    }
}
