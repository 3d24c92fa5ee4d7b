#pragma warning disable 1591

namespace Vine.Vine_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
        private object get_78_MediaPlayer_IsPauseEnabled(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsPauseEnabled;
        }

        private void set_78_MediaPlayer_IsPauseEnabled(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsPauseEnabled = (global::System.Boolean)Value;
        }

        private object get_79_MediaPlayer_IsPauseAllowed(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsPauseAllowed;
        }

        private object get_80_MediaPlayer_IsStopEnabled(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsStopEnabled;
        }

        private void set_80_MediaPlayer_IsStopEnabled(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsStopEnabled = (global::System.Boolean)Value;
        }

        private object get_81_MediaPlayer_IsStopAllowed(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsStopAllowed;
        }

        private object get_82_MediaPlayer_IsReplayEnabled(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsReplayEnabled;
        }

        private void set_82_MediaPlayer_IsReplayEnabled(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsReplayEnabled = (global::System.Boolean)Value;
        }

        private object get_83_MediaPlayer_IsReplayAllowed(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsReplayAllowed;
        }

        private object get_84_MediaPlayer_IsAudioSelectionEnabled(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsAudioSelectionEnabled;
        }

        private void set_84_MediaPlayer_IsAudioSelectionEnabled(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsAudioSelectionEnabled = (global::System.Boolean)Value;
        }

        private object get_85_MediaPlayer_IsAudioSelectionAllowed(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsAudioSelectionAllowed;
        }

        private object get_86_MediaPlayer_IsRewindEnabled(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsRewindEnabled;
        }

        private void set_86_MediaPlayer_IsRewindEnabled(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsRewindEnabled = (global::System.Boolean)Value;
        }

        private object get_87_MediaPlayer_IsRewindAllowed(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsRewindAllowed;
        }

        private object get_88_MediaPlayer_IsFastForwardEnabled(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsFastForwardEnabled;
        }

        private void set_88_MediaPlayer_IsFastForwardEnabled(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsFastForwardEnabled = (global::System.Boolean)Value;
        }

        private object get_89_MediaPlayer_IsFastForwardAllowed(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsFastForwardAllowed;
        }

        private object get_90_MediaPlayer_IsSlowMotionEnabled(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsSlowMotionEnabled;
        }

        private void set_90_MediaPlayer_IsSlowMotionEnabled(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsSlowMotionEnabled = (global::System.Boolean)Value;
        }

        private object get_91_MediaPlayer_IsSlowMotionAllowed(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsSlowMotionAllowed;
        }

        private object get_92_MediaPlayer_IsSeekEnabled(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsSeekEnabled;
        }

        private void set_92_MediaPlayer_IsSeekEnabled(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsSeekEnabled = (global::System.Boolean)Value;
        }

        private object get_93_MediaPlayer_IsSeekAllowed(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsSeekAllowed;
        }

        private object get_94_MediaPlayer_IsSkipPreviousEnabled(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsSkipPreviousEnabled;
        }

        private void set_94_MediaPlayer_IsSkipPreviousEnabled(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsSkipPreviousEnabled = (global::System.Boolean)Value;
        }

        private object get_95_MediaPlayer_IsSkipPreviousAllowed(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsSkipPreviousAllowed;
        }

        private object get_96_MediaPlayer_IsSkipNextEnabled(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsSkipNextEnabled;
        }

        private void set_96_MediaPlayer_IsSkipNextEnabled(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsSkipNextEnabled = (global::System.Boolean)Value;
        }

        private object get_97_MediaPlayer_IsSkipNextAllowed(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsSkipNextAllowed;
        }

        private object get_98_MediaPlayer_IsSkipBackEnabled(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsSkipBackEnabled;
        }

        private void set_98_MediaPlayer_IsSkipBackEnabled(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsSkipBackEnabled = (global::System.Boolean)Value;
        }

        private object get_99_MediaPlayer_IsSkipBackAllowed(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsSkipBackAllowed;
        }

        private object get_100_MediaPlayer_IsSkipAheadEnabled(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsSkipAheadEnabled;
        }

        private void set_100_MediaPlayer_IsSkipAheadEnabled(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsSkipAheadEnabled = (global::System.Boolean)Value;
        }

        private object get_101_MediaPlayer_IsSkipAheadAllowed(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsSkipAheadAllowed;
        }

        private object get_102_MediaPlayer_IsScrubbingEnabled(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsScrubbingEnabled;
        }

        private void set_102_MediaPlayer_IsScrubbingEnabled(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsScrubbingEnabled = (global::System.Boolean)Value;
        }

        private object get_103_MediaPlayer_IsScrubbingAllowed(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsScrubbingAllowed;
        }

        private object get_104_MediaPlayer_IsAudioSelectionVisible(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsAudioSelectionVisible;
        }

        private void set_104_MediaPlayer_IsAudioSelectionVisible(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsAudioSelectionVisible = (global::System.Boolean)Value;
        }

        private object get_105_MediaPlayer_IsCaptionSelectionVisible(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsCaptionSelectionVisible;
        }

        private void set_105_MediaPlayer_IsCaptionSelectionVisible(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsCaptionSelectionVisible = (global::System.Boolean)Value;
        }

        private object get_106_MediaPlayer_IsDurationVisible(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsDurationVisible;
        }

        private void set_106_MediaPlayer_IsDurationVisible(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsDurationVisible = (global::System.Boolean)Value;
        }

        private object get_107_MediaPlayer_IsTimeRemainingVisible(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsTimeRemainingVisible;
        }

        private void set_107_MediaPlayer_IsTimeRemainingVisible(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsTimeRemainingVisible = (global::System.Boolean)Value;
        }

        private object get_108_MediaPlayer_IsFastForwardVisible(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsFastForwardVisible;
        }

        private void set_108_MediaPlayer_IsFastForwardVisible(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsFastForwardVisible = (global::System.Boolean)Value;
        }

        private object get_109_MediaPlayer_IsFullScreenVisible(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsFullScreenVisible;
        }

        private void set_109_MediaPlayer_IsFullScreenVisible(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsFullScreenVisible = (global::System.Boolean)Value;
        }

        private object get_110_MediaPlayer_IsGoLiveVisible(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsGoLiveVisible;
        }

        private void set_110_MediaPlayer_IsGoLiveVisible(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsGoLiveVisible = (global::System.Boolean)Value;
        }

        private object get_111_MediaPlayer_IsPlayPauseVisible(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsPlayPauseVisible;
        }

        private void set_111_MediaPlayer_IsPlayPauseVisible(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsPlayPauseVisible = (global::System.Boolean)Value;
        }

        private object get_112_MediaPlayer_IsTimeElapsedVisible(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsTimeElapsedVisible;
        }

        private void set_112_MediaPlayer_IsTimeElapsedVisible(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsTimeElapsedVisible = (global::System.Boolean)Value;
        }

        private object get_113_MediaPlayer_IsSkipBackVisible(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsSkipBackVisible;
        }

        private void set_113_MediaPlayer_IsSkipBackVisible(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsSkipBackVisible = (global::System.Boolean)Value;
        }

        private object get_114_MediaPlayer_IsSkipAheadVisible(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsSkipAheadVisible;
        }

        private void set_114_MediaPlayer_IsSkipAheadVisible(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsSkipAheadVisible = (global::System.Boolean)Value;
        }

        private object get_115_MediaPlayer_IsReplayVisible(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsReplayVisible;
        }

        private void set_115_MediaPlayer_IsReplayVisible(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsReplayVisible = (global::System.Boolean)Value;
        }

        private object get_116_MediaPlayer_IsRewindVisible(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsRewindVisible;
        }

        private void set_116_MediaPlayer_IsRewindVisible(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsRewindVisible = (global::System.Boolean)Value;
        }

        private object get_117_MediaPlayer_IsSkipPreviousVisible(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsSkipPreviousVisible;
        }

        private void set_117_MediaPlayer_IsSkipPreviousVisible(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsSkipPreviousVisible = (global::System.Boolean)Value;
        }

        private object get_118_MediaPlayer_IsSkipNextVisible(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsSkipNextVisible;
        }

        private void set_118_MediaPlayer_IsSkipNextVisible(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsSkipNextVisible = (global::System.Boolean)Value;
        }

        private object get_119_MediaPlayer_IsSlowMotionVisible(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsSlowMotionVisible;
        }

        private void set_119_MediaPlayer_IsSlowMotionVisible(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsSlowMotionVisible = (global::System.Boolean)Value;
        }

        private object get_120_MediaPlayer_IsStopVisible(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsStopVisible;
        }

        private void set_120_MediaPlayer_IsStopVisible(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsStopVisible = (global::System.Boolean)Value;
        }

        private object get_121_MediaPlayer_IsVolumeVisible(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsVolumeVisible;
        }

        private void set_121_MediaPlayer_IsVolumeVisible(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsVolumeVisible = (global::System.Boolean)Value;
        }

        private object get_122_MediaPlayer_IsSignalStrengthVisible(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsSignalStrengthVisible;
        }

        private void set_122_MediaPlayer_IsSignalStrengthVisible(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsSignalStrengthVisible = (global::System.Boolean)Value;
        }

        private object get_123_MediaPlayer_IsResolutionIndicatorVisible(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsResolutionIndicatorVisible;
        }

        private void set_123_MediaPlayer_IsResolutionIndicatorVisible(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsResolutionIndicatorVisible = (global::System.Boolean)Value;
        }

        private object get_124_MediaPlayer_TimeFormatConverter(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.TimeFormatConverter;
        }

        private void set_124_MediaPlayer_TimeFormatConverter(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.TimeFormatConverter = (global::Windows.UI.Xaml.Data.IValueConverter)Value;
        }

        private object get_125_MediaPlayer_SkipBackInterval(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.SkipBackInterval;
        }

        private void set_125_MediaPlayer_SkipBackInterval(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.SkipBackInterval = (global::System.TimeSpan?)Value;
        }

        private object get_126_MediaPlayer_SkipAheadInterval(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.SkipAheadInterval;
        }

        private void set_126_MediaPlayer_SkipAheadInterval(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.SkipAheadInterval = (global::System.TimeSpan?)Value;
        }

        private object get_127_MediaPlayer_VisualMarkers(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.VisualMarkers;
        }

        private object get_128_VisualMarker_Text(object instance)
        {
            global::Microsoft.PlayerFramework.VisualMarker that = (global::Microsoft.PlayerFramework.VisualMarker)instance;
                return that.Text;
        }

        private void set_128_VisualMarker_Text(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.VisualMarker that = (global::Microsoft.PlayerFramework.VisualMarker)instance;
                that.Text = (global::System.String)Value;
        }

        private object get_129_VisualMarker_Time(object instance)
        {
            global::Microsoft.PlayerFramework.VisualMarker that = (global::Microsoft.PlayerFramework.VisualMarker)instance;
                return that.Time;
        }

        private void set_129_VisualMarker_Time(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.VisualMarker that = (global::Microsoft.PlayerFramework.VisualMarker)instance;
                that.Time = (global::System.TimeSpan)Value;
        }

        private object get_130_VisualMarker_IsSeekable(object instance)
        {
            global::Microsoft.PlayerFramework.VisualMarker that = (global::Microsoft.PlayerFramework.VisualMarker)instance;
                return that.IsSeekable;
        }

        private void set_130_VisualMarker_IsSeekable(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.VisualMarker that = (global::Microsoft.PlayerFramework.VisualMarker)instance;
                that.IsSeekable = (global::System.Boolean)Value;
        }

        private object get_131_VisualMarker_Style(object instance)
        {
            global::Microsoft.PlayerFramework.VisualMarker that = (global::Microsoft.PlayerFramework.VisualMarker)instance;
                return that.Style;
        }

        private void set_131_VisualMarker_Style(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.VisualMarker that = (global::Microsoft.PlayerFramework.VisualMarker)instance;
                that.Style = (global::Windows.UI.Xaml.Style)Value;
        }

        private object get_132_MediaPlayer_Markers(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.Markers;
        }

        private object get_133_MediaPlayer_AutoLoad(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.AutoLoad;
        }

        private void set_133_MediaPlayer_AutoLoad(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.AutoLoad = (global::System.Boolean)Value;
        }

        private object get_134_MediaPlayer_SignalStrength(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.SignalStrength;
        }

        private void set_134_MediaPlayer_SignalStrength(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.SignalStrength = (global::System.Double)Value;
        }

        private object get_135_MediaPlayer_MediaQuality(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.MediaQuality;
        }

        private void set_135_MediaPlayer_MediaQuality(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.MediaQuality = (global::Microsoft.PlayerFramework.MediaQuality)Value;
        }

        private object get_136_MediaPlayer_LivePositionBuffer(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.LivePositionBuffer;
        }

        private void set_136_MediaPlayer_LivePositionBuffer(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.LivePositionBuffer = (global::System.TimeSpan)Value;
        }

        private object get_137_MediaPlayer_IsPositionLive(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsPositionLive;
        }

        private object get_138_MediaPlayer_LivePosition(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.LivePosition;
        }

        private void set_138_MediaPlayer_LivePosition(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.LivePosition = (global::System.TimeSpan?)Value;
        }

        private object get_139_MediaPlayer_Duration(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.Duration;
        }

        private object get_140_MediaPlayer_IsStartTimeOffset(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsStartTimeOffset;
        }

        private void set_140_MediaPlayer_IsStartTimeOffset(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsStartTimeOffset = (global::System.Boolean)Value;
        }

        private object get_141_MediaPlayer_StartTime(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.StartTime;
        }

        private void set_141_MediaPlayer_StartTime(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.StartTime = (global::System.TimeSpan)Value;
        }

        private object get_142_MediaPlayer_EndTime(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.EndTime;
        }

        private void set_142_MediaPlayer_EndTime(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.EndTime = (global::System.TimeSpan)Value;
        }

        private object get_143_MediaPlayer_TimeRemaining(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.TimeRemaining;
        }

        private object get_144_MediaPlayer_SeekWhileScrubbing(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.SeekWhileScrubbing;
        }

        private void set_144_MediaPlayer_SeekWhileScrubbing(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.SeekWhileScrubbing = (global::System.Boolean)Value;
        }

        private object get_145_MediaPlayer_ReplayOffset(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.ReplayOffset;
        }

        private void set_145_MediaPlayer_ReplayOffset(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.ReplayOffset = (global::System.TimeSpan)Value;
        }

        private object get_146_MediaPlayer_SlowMotionPlaybackRate(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.SlowMotionPlaybackRate;
        }

        private void set_146_MediaPlayer_SlowMotionPlaybackRate(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.SlowMotionPlaybackRate = (global::System.Double)Value;
        }

        private object get_147_MediaPlayer_IsSlowMotion(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsSlowMotion;
        }

        private void set_147_MediaPlayer_IsSlowMotion(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsSlowMotion = (global::System.Boolean)Value;
        }

        private object get_148_MediaPlayer_IsCaptionsActive(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsCaptionsActive;
        }

        private void set_148_MediaPlayer_IsCaptionsActive(object instance, object Value)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                that.IsCaptionsActive = (global::System.Boolean)Value;
        }

        private object get_149_MediaPlayer_IsFullScreen(object instance)
        {
            global::Microsoft.PlayerFramework.MediaPlayer that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
                return that.IsFullScreen;
        }
    }
}
