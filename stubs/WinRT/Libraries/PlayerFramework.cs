// Stand-in for the Microsoft Player Framework (Microsoft.PlayerFramework): a media player control that keeps its
// source and play state (as Windows.UI.Xaml.Media.MediaElementState) and stores every other setting as given.
using System;
using System.Collections.Generic;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;

namespace Microsoft.PlayerFramework
{
    public enum AdvertisingState { None, Loading, Linear, NonLinear }
    public enum AutoHideBehavior { None, AllowDuringPlaybackOnly, AllowAlways }
    public enum InteractionType { None, Hard, Soft }
    public enum MediaEndedBehavior { Stop, Reset, Manual }
    public enum MediaQuality { StandardDefinition, HighDefinition }
    public enum PlayerState { Unloaded, Opened, Started }

    public interface IInteractiveViewModel { }

    public interface IPlugin
    {
        MediaPlayer MediaPlayer { get; set; }
    }

    public class Caption
    {
        public string Id { get; set; }
        public string Description { get; set; }
        public object Payload { get; set; }
        public Uri Source { get; set; }
    }

    public class AudioStream
    {
        public string Name { get; set; }
        public string Language { get; set; }
    }

    public class VisualMarker
    {
        public string Text { get; set; }
        public TimeSpan Time { get; set; }
        public bool IsSeekable { get; set; }
        public Style Style { get; set; }
    }

    /// <summary>
    /// Setting Source opens the media: it plays at once when AutoPlay is on and stands stopped otherwise (closed for
    /// null). Play and Pause move between those states.
    /// </summary>
    public class MediaPlayer : Control
    {
        Uri _source;

        public Uri Source
        {
            get => _source;
            set
            {
                _source = value;
                Position = TimeSpan.Zero;
                // Opening is instant in this stub: the state goes straight to Playing or Stopped,
                // with no Opening or Buffering step and no event raised. The real player opens the
                // media asynchronously and reports its progress through those states and through
                // events.
                CurrentState = value == null ? MediaElementState.Closed : AutoPlay ? MediaElementState.Playing : MediaElementState.Stopped;
            }
        }
        public MediaElementState CurrentState { get; private set; } = MediaElementState.Closed;
        public PlayerState PlayerState => _source == null ? PlayerState.Unloaded : CurrentState == MediaElementState.Playing ? PlayerState.Started : PlayerState.Opened;
        public bool AutoPlay { get; set; } = true;
        public bool IsLooping { get; set; }
        /// <summary>
        /// Position is only stored here, so it stays where it was set while playing. In the real
        /// player it advances with playback.
        /// </summary>
        public TimeSpan Position { get; set; }

        public void Play() { if (_source != null) CurrentState = MediaElementState.Playing; }
        public void Pause() { if (CurrentState == MediaElementState.Playing) CurrentState = MediaElementState.Paused; }

        // Media and playback.
        public bool AutoLoad { get; set; }
        public TimeSpan? StartupPosition { get; set; }
        public TimeSpan StartTime { get; set; }
        public TimeSpan EndTime { get; set; }
        /// <summary>
        /// Duration, the natural size and the other getters without a setter always read their
        /// default (zero, false or null) in this stub, because nothing loads the media. The real
        /// player fills them in once the media has opened.
        /// </summary>
        public TimeSpan Duration { get; }
        public TimeSpan TimeRemaining { get; }
        public Windows.UI.Xaml.Duration NaturalDuration { get; }
        public int NaturalVideoWidth { get; }
        public int NaturalVideoHeight { get; }
        public int AspectRatioWidth { get; }
        public int AspectRatioHeight { get; }
        public bool IsStartTimeOffset { get; set; }
        public new bool IsLive { get; set; }   // whether the media is a live stream (hides the element's internal live-tree flag by name only)
        public TimeSpan? LivePosition { get; set; }
        public TimeSpan LivePositionBuffer { get; set; }
        public bool IsPositionLive { get; }
        public bool IsAudioOnly { get; }
        public bool CanPause { get; }
        public bool CanSeek { get; }
        public bool IsScrubbing { get; }
        public bool SeekWhileScrubbing { get; set; }
        public TimeSpan ReplayOffset { get; set; }
        public TimeSpan? SkipBackInterval { get; set; }
        public TimeSpan? SkipAheadInterval { get; set; }
        public TimeSpan UpdateInterval { get; set; }
        public double PlaybackRate { get; set; } = 1;
        public double DefaultPlaybackRate { get; set; } = 1;
        public IList<double> SupportedPlaybackRates { get; set; } = new List<double>();
        public bool IsSlowMotion { get; set; }
        public double SlowMotionPlaybackRate { get; set; }
        public double BufferingProgress { get; }
        public double DownloadProgress { get; }
        public double DownloadProgressOffset { get; }
        public bool RealTimePlayback { get; set; }
        public bool AllowMediaStartingDeferrals { get; set; }
        public bool TestForMediaPack { get; set; }
        public MediaEndedBehavior MediaEndedBehavior { get; set; }
        public MediaQuality MediaQuality { get; set; }
        public double SignalStrength { get; set; }
        public AdvertisingState AdvertisingState { get; set; }
        public Windows.Media.MediaExtensionManager MediaExtensionManager { get; set; }
        public Windows.Media.Protection.MediaProtectionManager ProtectionManager { get; set; }
        public object PlayToSource { get; }
        public Uri PlayToPreferredSourceUri { get; set; }

        // Sound and picture.
        public double Volume { get; set; } = 0.5;
        public double Balance { get; set; }
        public bool IsMuted { get; set; }
        public AudioCategory AudioCategory { get; set; }
        public AudioDeviceType AudioDeviceType { get; set; }
        public IList<AudioStream> AvailableAudioStreams { get; } = new List<AudioStream>();
        public AudioStream SelectedAudioStream { get; set; }
        public int AudioStreamCount { get; }
        public int? AudioStreamIndex { get; set; }
        public IList<Caption> AvailableCaptions { get; } = new List<Caption>();
        public Caption SelectedCaption { get; set; }
        public bool IsCaptionsActive { get; set; }
        public ImageSource PosterSource { get; set; }
        public Stretch Stretch { get; set; }
        public bool IsStereo3DVideo { get; }
        public Stereo3DVideoPackingMode ActualStereo3DVideoPackingMode { get; }
        public Stereo3DVideoPackingMode Stereo3DVideoPackingMode { get; set; }
        public Stereo3DVideoRenderMode Stereo3DVideoRenderMode { get; set; }
        public bool IsFullScreen { get; set; }
        public bool IsFullWindow { get; set; }
        public bool AreTransportControlsEnabled { get; set; }
        public IList<VisualMarker> VisualMarkers { get; } = new List<VisualMarker>();
        public IList<VisualMarker> Markers { get; } = new List<VisualMarker>();

        // Plug-ins and the interactive layer.
        public bool AutoLoadPlugins { get; set; }
        public IList<IPlugin> Plugins { get; } = new List<IPlugin>();
        public IList<UIElement> Containers { get; set; } = new List<UIElement>();
        public Control ControlPanel { get; }
        public IInteractiveViewModel InteractiveViewModel { get; set; }
        public IInteractiveViewModel DefaultInteractiveViewModel { get; set; }
        public InteractionType InteractiveActivationMode { get; set; }
        public InteractionType InteractiveDeactivationMode { get; set; }
        public bool IsInteractive { get; set; }
        public bool AutoHide { get; set; }
        public AutoHideBehavior AutoHideBehavior { get; set; }
        public TimeSpan AutoHideInterval { get; set; }
        public IValueConverter TimeFormatConverter { get; set; }

        // Transport controls: which are enabled, allowed now, and visible.
        public bool IsPlayResumeEnabled { get; set; }
        /// <summary>
        /// The getters ending in Allowed always read false in this stub. In the real player they
        /// follow the current state and the matching setting ending in Enabled.
        /// </summary>
        public bool IsPlayResumeAllowed { get; }
        public bool IsPauseEnabled { get; set; }
        public bool IsPauseAllowed { get; }
        public bool IsStopEnabled { get; set; }
        public bool IsStopAllowed { get; }
        public bool IsReplayEnabled { get; set; }
        public bool IsReplayAllowed { get; }
        public bool IsRewindEnabled { get; set; }
        public bool IsRewindAllowed { get; }
        public bool IsFastForwardEnabled { get; set; }
        public bool IsFastForwardAllowed { get; }
        public bool IsSlowMotionEnabled { get; set; }
        public bool IsSlowMotionAllowed { get; }
        public bool IsSeekEnabled { get; set; }
        public bool IsSeekAllowed { get; }
        public bool IsSkipPreviousEnabled { get; set; }
        public bool IsSkipPreviousAllowed { get; }
        public bool IsSkipNextEnabled { get; set; }
        public bool IsSkipNextAllowed { get; }
        public bool IsSkipBackEnabled { get; set; }
        public bool IsSkipBackAllowed { get; }
        public bool IsSkipAheadEnabled { get; set; }
        public bool IsSkipAheadAllowed { get; }
        public bool IsScrubbingEnabled { get; set; }
        public bool IsScrubbingAllowed { get; }
        public bool IsGoLiveEnabled { get; set; }
        public bool IsGoLiveAllowed { get; }
        public bool IsAudioSelectionEnabled { get; set; }
        public bool IsAudioSelectionAllowed { get; }
        public bool IsCaptionSelectionEnabled { get; set; }
        public bool IsCaptionSelectionAllowed { get; }
        public bool IsPlayPauseVisible { get; set; }
        public bool IsStopVisible { get; set; }
        public bool IsReplayVisible { get; set; }
        public bool IsRewindVisible { get; set; }
        public bool IsFastForwardVisible { get; set; }
        public bool IsSlowMotionVisible { get; set; }
        public bool IsSkipPreviousVisible { get; set; }
        public bool IsSkipNextVisible { get; set; }
        public bool IsSkipBackVisible { get; set; }
        public bool IsSkipAheadVisible { get; set; }
        public bool IsGoLiveVisible { get; set; }
        public bool IsAudioSelectionVisible { get; set; }
        public bool IsCaptionSelectionVisible { get; set; }
        public bool IsFullScreenVisible { get; set; }
        public bool IsVolumeVisible { get; set; }
        public bool IsTimelineVisible { get; set; }
        public bool IsTimeElapsedVisible { get; set; }
        public bool IsTimeRemainingVisible { get; set; }
        public bool IsDurationVisible { get; set; }
        public bool IsSignalStrengthVisible { get; set; }
        public bool IsResolutionIndicatorVisible { get; set; }
    }
}
