// Stand-in for the app's native capture component, Vine.Camera.VineCapture (C++/CX), and the native Media Foundation
// effects it drives: "GrayscaleTransform.GrayscaleEffect" on the video record stream and "AudioTransform.AudioEffect"
// on the audio stream. The real component draws the camera frames into the
// preview and paused surfaces and lets frames through to the recording only while it is not paused, so the file holds
// the clips one after another. Here it only pauses: once it is in the settings of an effect on a MediaCapture that
// records, each pause after frames went through marks the end of a clip in the recording file with the line
//     clip-end-ms=<milliseconds of footage in the file so far>
// and raises LastCapturedFrame; RenderPausedTexture gives that position in 100 ns ticks. The surfaces stay as they are.
using System;
using System.Diagnostics;
using System.IO;
using Windows.Foundation;
using Windows.Media.Capture;
using Windows.UI.Xaml.Media.Imaging;

namespace Vine.Camera
{
    public sealed class VineCapture : IRecordingEffect
    {
        readonly object _gate = new object();
        readonly Stopwatch _clip = new Stopwatch();
        string _recordPath;
        long _recordedTicks;
        bool _pause;

        public VineCapture(SurfaceImageSource previewSource, SurfaceImageSource pausedSource, int inputWidth, int inputHeight,
            int outputWidth, int outputHeight, int cropLeft, int cropTop, int cropRight, int cropBottom) { }

        /// <summary>Raised when the last frame of a clip has gone to the recording, after Pause is set.</summary>
        public event EventHandler<object> LastCapturedFrame;

        /// <summary>While true no frame goes to the recording; setting it after frames went through ends a clip.</summary>
        public bool Pause
        {
            get { return _pause; }
            set
            {
                lock (_gate)
                {
                    _pause = value;
                    if (!value) { if (!_clip.IsRunning) _clip.Restart(); return; }
                    if (!_clip.IsRunning) return;
                    _clip.Stop();
                    _recordedTicks += _clip.Elapsed.Ticks;
                    if (_recordPath != null) File.AppendAllText(_recordPath, "clip-end-ms=" + _recordedTicks / TimeSpan.TicksPerMillisecond + "\n");
                }
                LastCapturedFrame?.Invoke(this, null);
            }
        }

        public void Initialize() { }

        public void RenderPreviewTexture() { }

        /// <summary>The end of the last clip: its position in the recording file, in 100 ns ticks.</summary>
        public long RenderPausedTexture() { lock (_gate) return _recordedTicks; }

        public IAsyncAction PauseAsync()
        {
            Pause = true;
            return AsyncInfo.Done();
        }

        void IRecordingEffect.Recording(string path)
        {
            lock (_gate)
            {
                if (path != null && path != _recordPath) _recordedTicks = 0;
                _recordPath = path;
            }
        }
    }
}
