/*
 * Maps untyped property reads and writes onto concrete members of the player-framework
 * MediaPlayer, its Caption and AudioStream items, the app's LandingPage and the CommentRecord
 * model. Every method first casts the object instance to one concrete type and then touches
 * exactly one property: getters return that property as object, boxing value types. Most setters
 * cast or unbox the incoming object to the property's declared type before assigning, and two pass
 * it through unchanged. A getter and setter for the same property share the number in their names.
 * No method keeps state or calls another, so they can run in any order, and a mismatched instance
 * or value type surfaces as an exception from the cast rather than a silent default.
 */
namespace Vine.Vine_XamlTypeInfo {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    
    
    internal partial class XamlTypeInfoProvider {
        /// <summary>
        /// Unboxes Value straight to bool, so the caller must pass a boxed bool. A boxed true
        /// works, null throws NullReferenceException, and a boxed int 1 or the string "True" throws
        /// InvalidCastException. The same rule holds for every bool setter below.
        /// </summary>
        private void set_149_MediaPlayer_IsFullScreen(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.IsFullScreen = ((bool)(Value));
        }
        /// <summary>
        /// The instance is cast before the property is read, so a wrong object type fails with
        /// InvalidCastException. A null instance passes the reference cast and then throws
        /// NullReferenceException on the property access. This pattern repeats in every accessor
        /// here.
        /// </summary>
        private object get_150_MediaPlayer_AdvertisingState(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.AdvertisingState;
        }
        /// <summary>
        /// Unboxes to the AdvertisingState enum, so a string naming a member, or any unrelated
        /// object, throws InvalidCastException. Text has to be turned into the enum before this
        /// setter runs. It shares the number 150 with the getter above, marking the two as one
        /// pair.
        /// </summary>
        private void set_150_MediaPlayer_AdvertisingState(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.AdvertisingState = ((Microsoft.PlayerFramework.AdvertisingState)(Value));
        }
        /// <summary>
        /// IsScrubbing has a getter but no set_151 beside it, so through these accessors it can
        /// only be read. Several later members work the same way, such as CanPause, CanSeek,
        /// CurrentState and PlayerState.
        /// </summary>
        private object get_151_MediaPlayer_IsScrubbing(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.IsScrubbing;
        }
        /// <summary>
        /// StartupPosition is a TimeSpan?, as the setter's unbox to that type shows, and boxing a
        /// nullable follows special rules. An empty value boxes to a null reference, while thirty
        /// seconds boxes to a plain TimeSpan, so callers never receive a boxed Nullable.
        /// </summary>
        private object get_152_MediaPlayer_StartupPosition(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.StartupPosition;
        }
        /// <summary>
        /// Unboxing to TimeSpan? accepts null, giving an empty nullable, and a boxed TimeSpan such
        /// as TimeSpan.FromSeconds(10), giving ten seconds. A boxed double 10.0 throws
        /// InvalidCastException because unboxing does no conversion.
        /// </summary>
        private void set_152_MediaPlayer_StartupPosition(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.StartupPosition = ((System.Nullable<System.TimeSpan>)(Value));
        }
        private object get_153_MediaPlayer_MediaEndedBehavior(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.MediaEndedBehavior;
        }
        private void set_153_MediaPlayer_MediaEndedBehavior(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.MediaEndedBehavior = ((Microsoft.PlayerFramework.MediaEndedBehavior)(Value));
        }
        /// <summary>
        /// UpdateInterval is a TimeSpan, so each call boxes a copy of the current value. The
        /// returned object is a snapshot, not a live link to the player.
        /// </summary>
        private object get_154_MediaPlayer_UpdateInterval(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.UpdateInterval;
        }
        /// <summary>
        /// Needs a boxed TimeSpan: TimeSpan.FromMilliseconds(250) works. A boxed 250 or 250.0
        /// throws InvalidCastException, because unboxing must match the exact value type and never
        /// converts numbers.
        /// </summary>
        private void set_154_MediaPlayer_UpdateInterval(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.UpdateInterval = ((System.TimeSpan)(Value));
        }
        /// <summary>
        /// Returns whatever object the AvailableCaptions property hands back, and adds no copy. No
        /// set_155 sits beside it, so the collection reference itself cannot be replaced through
        /// these accessors.
        /// </summary>
        private object get_155_MediaPlayer_AvailableCaptions(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.AvailableCaptions;
        }
        /// <summary>
        /// The accessors numbered 156 to 159 cast to Caption rather than MediaPlayer. Passing a
        /// MediaPlayer instance here throws InvalidCastException.
        /// </summary>
        private object get_156_Caption_Id(object instance) {
            Microsoft.PlayerFramework.Caption that = ((Microsoft.PlayerFramework.Caption)(instance));
            return that.Id;
        }
        /// <summary>
        /// Uses a reference cast: null passes through and is assigned, and a string is stored as
        /// given. Any other object, even a boxed int 5, throws InvalidCastException rather than
        /// being converted with ToString.
        /// </summary>
        private void set_156_Caption_Id(object instance, object Value) {
            Microsoft.PlayerFramework.Caption that = ((Microsoft.PlayerFramework.Caption)(instance));
            that.Id = ((string)(Value));
        }
        private object get_157_Caption_Description(object instance) {
            Microsoft.PlayerFramework.Caption that = ((Microsoft.PlayerFramework.Caption)(instance));
            return that.Description;
        }
        private void set_157_Caption_Description(object instance, object Value) {
            Microsoft.PlayerFramework.Caption that = ((Microsoft.PlayerFramework.Caption)(instance));
            that.Description = ((string)(Value));
        }
        private object get_158_Caption_Payload(object instance) {
            Microsoft.PlayerFramework.Caption that = ((Microsoft.PlayerFramework.Caption)(instance));
            return that.Payload;
        }
        /// <summary>
        /// No cast is applied, so any object, including null or a boxed value type, reaches Payload
        /// unchanged. Nothing in this method restricts the value's type.
        /// </summary>
        private void set_158_Caption_Payload(object instance, object Value) {
            Microsoft.PlayerFramework.Caption that = ((Microsoft.PlayerFramework.Caption)(instance));
            that.Payload = Value;
        }
        private object get_159_Caption_Source(object instance) {
            Microsoft.PlayerFramework.Caption that = ((Microsoft.PlayerFramework.Caption)(instance));
            return that.Source;
        }
        /// <summary>
        /// The value must already be a Uri. A string holding an address throws InvalidCastException
        /// because a reference cast never parses text, while null is accepted and assigned.
        /// </summary>
        private void set_159_Caption_Source(object instance, object Value) {
            Microsoft.PlayerFramework.Caption that = ((Microsoft.PlayerFramework.Caption)(instance));
            that.Source = ((System.Uri)(Value));
        }
        private object get_160_MediaPlayer_SelectedCaption(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.SelectedCaption;
        }
        /// <summary>
        /// Accepts a Caption, any subclass of it, or null. Any other type, such as an AudioStream,
        /// throws InvalidCastException before the player is touched.
        /// </summary>
        private void set_160_MediaPlayer_SelectedCaption(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.SelectedCaption = ((Microsoft.PlayerFramework.Caption)(Value));
        }
        /// <summary>
        /// Like the AvailableCaptions getter, this returns the property's own object with no copy
        /// and has no matching setter among these accessors.
        /// </summary>
        private object get_161_MediaPlayer_AvailableAudioStreams(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.AvailableAudioStreams;
        }
        private object get_162_AudioStream_Name(object instance) {
            Microsoft.PlayerFramework.AudioStream that = ((Microsoft.PlayerFramework.AudioStream)(instance));
            return that.Name;
        }
        private void set_162_AudioStream_Name(object instance, object Value) {
            Microsoft.PlayerFramework.AudioStream that = ((Microsoft.PlayerFramework.AudioStream)(instance));
            that.Name = ((string)(Value));
        }
        private object get_163_AudioStream_Language(object instance) {
            Microsoft.PlayerFramework.AudioStream that = ((Microsoft.PlayerFramework.AudioStream)(instance));
            return that.Language;
        }
        private void set_163_AudioStream_Language(object instance, object Value) {
            Microsoft.PlayerFramework.AudioStream that = ((Microsoft.PlayerFramework.AudioStream)(instance));
            that.Language = ((string)(Value));
        }
        private object get_164_MediaPlayer_SelectedAudioStream(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.SelectedAudioStream;
        }
        /// <summary>
        /// Mirrors the SelectedCaption setter: null or an AudioStream passes. A Caption instance
        /// throws InvalidCastException.
        /// </summary>
        private void set_164_MediaPlayer_SelectedAudioStream(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.SelectedAudioStream = ((Microsoft.PlayerFramework.AudioStream)(Value));
        }
        private object get_165_MediaPlayer_IsLive(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.IsLive;
        }
        private void set_165_MediaPlayer_IsLive(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.IsLive = ((bool)(Value));
        }
        private object get_166_MediaPlayer_TestForMediaPack(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.TestForMediaPack;
        }
        private void set_166_MediaPlayer_TestForMediaPack(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.TestForMediaPack = ((bool)(Value));
        }
        private object get_167_MediaPlayer_MediaExtensionManager(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.MediaExtensionManager;
        }
        /// <summary>
        /// Value must be a Windows.Media MediaExtensionManager or null. Anything else throws
        /// InvalidCastException, and the assignment is never reached.
        /// </summary>
        private void set_167_MediaPlayer_MediaExtensionManager(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.MediaExtensionManager = ((Windows.Media.MediaExtensionManager)(Value));
        }
        private object get_168_MediaPlayer_AspectRatioWidth(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.AspectRatioWidth;
        }
        private object get_169_MediaPlayer_AspectRatioHeight(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.AspectRatioHeight;
        }
        private object get_170_MediaPlayer_AudioCategory(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.AudioCategory;
        }
        private void set_170_MediaPlayer_AudioCategory(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.AudioCategory = ((Windows.UI.Xaml.Media.AudioCategory)(Value));
        }
        private object get_171_MediaPlayer_AudioDeviceType(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.AudioDeviceType;
        }
        private void set_171_MediaPlayer_AudioDeviceType(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.AudioDeviceType = ((Windows.UI.Xaml.Media.AudioDeviceType)(Value));
        }
        private object get_172_MediaPlayer_PlayToSource(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.PlayToSource;
        }
        private object get_173_MediaPlayer_DefaultPlaybackRate(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.DefaultPlaybackRate;
        }
        /// <summary>
        /// Needs a boxed double: 1.0 works. A boxed int 1 or a boxed float 1f throws
        /// InvalidCastException, since unboxing must match the exact value type.
        /// </summary>
        private void set_173_MediaPlayer_DefaultPlaybackRate(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.DefaultPlaybackRate = ((double)(Value));
        }
        private object get_174_MediaPlayer_IsAudioOnly(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.IsAudioOnly;
        }
        private object get_175_MediaPlayer_IsLooping(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.IsLooping;
        }
        private void set_175_MediaPlayer_IsLooping(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.IsLooping = ((bool)(Value));
        }
        private object get_176_MediaPlayer_PosterSource(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.PosterSource;
        }
        /// <summary>
        /// ImageSource is a base class, so a BitmapImage or any other ImageSource subclass passes
        /// the cast. A Uri or string pointing at an image does not, and throws
        /// InvalidCastException.
        /// </summary>
        private void set_176_MediaPlayer_PosterSource(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.PosterSource = ((Windows.UI.Xaml.Media.ImageSource)(Value));
        }
        private object get_177_MediaPlayer_ActualStereo3DVideoPackingMode(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.ActualStereo3DVideoPackingMode;
        }
        /// <summary>
        /// The getter for ActualStereo3DVideoPackingMode has no setter, so of the two packing-mode
        /// values only Stereo3DVideoPackingMode, numbered 178, can be written through these
        /// accessors.
        /// </summary>
        private object get_178_MediaPlayer_Stereo3DVideoPackingMode(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.Stereo3DVideoPackingMode;
        }
        private void set_178_MediaPlayer_Stereo3DVideoPackingMode(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.Stereo3DVideoPackingMode = ((Windows.UI.Xaml.Media.Stereo3DVideoPackingMode)(Value));
        }
        private object get_179_MediaPlayer_Stereo3DVideoRenderMode(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.Stereo3DVideoRenderMode;
        }
        private void set_179_MediaPlayer_Stereo3DVideoRenderMode(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.Stereo3DVideoRenderMode = ((Windows.UI.Xaml.Media.Stereo3DVideoRenderMode)(Value));
        }
        private object get_180_MediaPlayer_IsStereo3DVideo(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.IsStereo3DVideo;
        }
        private object get_181_MediaPlayer_RealTimePlayback(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.RealTimePlayback;
        }
        private void set_181_MediaPlayer_RealTimePlayback(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.RealTimePlayback = ((bool)(Value));
        }
        private object get_182_MediaPlayer_ProtectionManager(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.ProtectionManager;
        }
        /// <summary>
        /// ProtectionManager must be a Windows.Media.Protection.MediaProtectionManager or null. Any
        /// other object throws InvalidCastException before the player is touched.
        /// </summary>
        private void set_182_MediaPlayer_ProtectionManager(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.ProtectionManager = ((Windows.Media.Protection.MediaProtectionManager)(Value));
        }
        private object get_183_MediaPlayer_AreTransportControlsEnabled(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.AreTransportControlsEnabled;
        }
        private void set_183_MediaPlayer_AreTransportControlsEnabled(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.AreTransportControlsEnabled = ((bool)(Value));
        }
        private object get_184_MediaPlayer_IsFullWindow(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.IsFullWindow;
        }
        private void set_184_MediaPlayer_IsFullWindow(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.IsFullWindow = ((bool)(Value));
        }
        private object get_185_MediaPlayer_PlayToPreferredSourceUri(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.PlayToPreferredSourceUri;
        }
        /// <summary>
        /// Follows the same Uri rule as the Source setter: the value must be an already built Uri
        /// or null, never a string.
        /// </summary>
        private void set_185_MediaPlayer_PlayToPreferredSourceUri(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.PlayToPreferredSourceUri = ((System.Uri)(Value));
        }
        private object get_186_MediaPlayer_Stretch(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.Stretch;
        }
        private void set_186_MediaPlayer_Stretch(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.Stretch = ((Windows.UI.Xaml.Media.Stretch)(Value));
        }
        /// <summary>
        /// AudioStreamCount has no set_187 beside it, so the count can be read here but not
        /// written.
        /// </summary>
        private object get_187_MediaPlayer_AudioStreamCount(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.AudioStreamCount;
        }
        /// <summary>
        /// AudioStreamIndex is an int?, as its setter's unbox shows. An empty value boxes to null
        /// and index 2 boxes to a plain int 2, so callers should test for null before unboxing to
        /// int.
        /// </summary>
        private object get_188_MediaPlayer_AudioStreamIndex(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.AudioStreamIndex;
        }
        /// <summary>
        /// Unboxing to int? accepts null and a boxed int such as 0 or 2. A boxed long 2L or a boxed
        /// double 2.0 throws InvalidCastException.
        /// </summary>
        private void set_188_MediaPlayer_AudioStreamIndex(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.AudioStreamIndex = ((System.Nullable<int>)(Value));
        }
        private object get_189_MediaPlayer_BufferingProgress(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.BufferingProgress;
        }
        private object get_190_MediaPlayer_CanPause(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.CanPause;
        }
        private object get_191_MediaPlayer_CanSeek(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.CanSeek;
        }
        private object get_192_MediaPlayer_Balance(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.Balance;
        }
        /// <summary>
        /// Unboxes Balance as double, so a boxed -0.5 or 0.5 works. This method performs no range
        /// check, and any double reaches the property unchanged.
        /// </summary>
        private void set_192_MediaPlayer_Balance(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.Balance = ((double)(Value));
        }
        private object get_193_MediaPlayer_DownloadProgress(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.DownloadProgress;
        }
        private object get_194_MediaPlayer_DownloadProgressOffset(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.DownloadProgressOffset;
        }
        private object get_195_MediaPlayer_IsMuted(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.IsMuted;
        }
        private void set_195_MediaPlayer_IsMuted(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.IsMuted = ((bool)(Value));
        }
        private object get_196_MediaPlayer_NaturalDuration(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.NaturalDuration;
        }
        private object get_197_MediaPlayer_NaturalVideoHeight(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.NaturalVideoHeight;
        }
        private object get_198_MediaPlayer_NaturalVideoWidth(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.NaturalVideoWidth;
        }
        private object get_199_MediaPlayer_PlaybackRate(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.PlaybackRate;
        }
        /// <summary>
        /// Follows the same exact-type rule as DefaultPlaybackRate: 2.0 works and an int 2 throws.
        /// There is no clamping, and no check against SupportedPlaybackRates in this method.
        /// </summary>
        private void set_199_MediaPlayer_PlaybackRate(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.PlaybackRate = ((double)(Value));
        }
        private object get_200_MediaPlayer_Position(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.Position;
        }
        /// <summary>
        /// Unboxes to a plain TimeSpan, so a write needs a boxed value such as
        /// TimeSpan.FromSeconds(90). Null throws NullReferenceException here, unlike the
        /// StartupPosition setter, whose TimeSpan? accepts it.
        /// </summary>
        private void set_200_MediaPlayer_Position(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.Position = ((System.TimeSpan)(Value));
        }
        private object get_201_MediaPlayer_CurrentState(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.CurrentState;
        }
        private object get_202_MediaPlayer_Source(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.Source;
        }
        /// <summary>
        /// Source takes a Uri or null under the reference cast. A string path throws
        /// InvalidCastException instead of being turned into a Uri.
        /// </summary>
        private void set_202_MediaPlayer_Source(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.Source = ((System.Uri)(Value));
        }
        private object get_203_MediaPlayer_SupportedPlaybackRates(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.SupportedPlaybackRates;
        }
        /// <summary>
        /// Any object implementing IList&lt;double&gt; passes, such as a List&lt;double&gt; holding
        /// 0.5, 1.0 and 2.0. A List&lt;float&gt; or List&lt;int&gt; throws InvalidCastException.
        /// The cast creates no new list, so the same reference reaches the property.
        /// </summary>
        private void set_203_MediaPlayer_SupportedPlaybackRates(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.SupportedPlaybackRates = ((System.Collections.Generic.IList<double>)(Value));
        }
        private object get_204_MediaPlayer_AllowMediaStartingDeferrals(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.AllowMediaStartingDeferrals;
        }
        private void set_204_MediaPlayer_AllowMediaStartingDeferrals(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.AllowMediaStartingDeferrals = ((bool)(Value));
        }
        /// <summary>
        /// ControlPanel is exposed only through this getter; no set_205 accompanies it.
        /// </summary>
        private object get_205_MediaPlayer_ControlPanel(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.ControlPanel;
        }
        private object get_206_MediaPlayer_AutoHideInterval(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.AutoHideInterval;
        }
        private void set_206_MediaPlayer_AutoHideInterval(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.AutoHideInterval = ((System.TimeSpan)(Value));
        }
        private object get_207_MediaPlayer_Containers(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.Containers;
        }
        /// <summary>
        /// IList&lt;T&gt; is invariant, so the object must implement IList&lt;UIElement&gt; itself.
        /// A List&lt;UIElement&gt; passes, but a List&lt;FrameworkElement&gt; throws
        /// InvalidCastException even though every FrameworkElement is a UIElement.
        /// </summary>
        private void set_207_MediaPlayer_Containers(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.Containers = ((System.Collections.Generic.IList<Windows.UI.Xaml.UIElement>)(Value));
        }
        private object get_208_MediaPlayer_InteractiveViewModel(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.InteractiveViewModel;
        }
        /// <summary>
        /// Uses an interface cast: any object implementing IInteractiveViewModel, or null, is
        /// accepted. Anything else throws InvalidCastException.
        /// </summary>
        private void set_208_MediaPlayer_InteractiveViewModel(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.InteractiveViewModel = ((Microsoft.PlayerFramework.IInteractiveViewModel)(Value));
        }
        private object get_209_MediaPlayer_DefaultInteractiveViewModel(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.DefaultInteractiveViewModel;
        }
        /// <summary>
        /// Follows the same interface rule as set_208_MediaPlayer_InteractiveViewModel. The two
        /// properties are separate, and this method writes only DefaultInteractiveViewModel.
        /// </summary>
        private void set_209_MediaPlayer_DefaultInteractiveViewModel(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.DefaultInteractiveViewModel = ((Microsoft.PlayerFramework.IInteractiveViewModel)(Value));
        }
        private object get_210_MediaPlayer_InteractiveActivationMode(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.InteractiveActivationMode;
        }
        /// <summary>
        /// The activation and deactivation setters (210 and 211) both unbox to InteractionType, so
        /// a value accepted by one is accepted by the other. A string must be converted to the enum
        /// first.
        /// </summary>
        private void set_210_MediaPlayer_InteractiveActivationMode(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.InteractiveActivationMode = ((Microsoft.PlayerFramework.InteractionType)(Value));
        }
        private object get_211_MediaPlayer_InteractiveDeactivationMode(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.InteractiveDeactivationMode;
        }
        private void set_211_MediaPlayer_InteractiveDeactivationMode(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.InteractiveDeactivationMode = ((Microsoft.PlayerFramework.InteractionType)(Value));
        }
        /// <summary>
        /// Reads only the AutoHide flag, boxed as bool. AutoHideInterval and AutoHideBehavior have
        /// their own accessors, numbered 206 and 213.
        /// </summary>
        private object get_212_MediaPlayer_AutoHide(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.AutoHide;
        }
        private void set_212_MediaPlayer_AutoHide(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.AutoHide = ((bool)(Value));
        }
        private object get_213_MediaPlayer_AutoHideBehavior(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.AutoHideBehavior;
        }
        private void set_213_MediaPlayer_AutoHideBehavior(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.AutoHideBehavior = ((Microsoft.PlayerFramework.AutoHideBehavior)(Value));
        }
        private object get_214_MediaPlayer_IsInteractive(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.IsInteractive;
        }
        private void set_214_MediaPlayer_IsInteractive(object instance, object Value) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            that.IsInteractive = ((bool)(Value));
        }
        /// <summary>
        /// PlayerState, like CurrentState in get_201, has no setter among these accessors and can
        /// only be read.
        /// </summary>
        private object get_215_MediaPlayer_PlayerState(object instance) {
            Microsoft.PlayerFramework.MediaPlayer that = ((Microsoft.PlayerFramework.MediaPlayer)(instance));
            return that.PlayerState;
        }
        /// <summary>
        /// global:: starts name lookup at the root namespace, so Vine.LandingPage is resolved from
        /// there even though this code sits inside Vine.Vine_XamlTypeInfo. The CommentsList
        /// reference is returned without copying.
        /// </summary>
        private object get_216_LandingPage_CommentsList(object instance) {
            global::Vine.LandingPage that = ((global::Vine.LandingPage)(instance));
            return that.CommentsList;
        }
        /// <summary>
        /// The value must be an IncrementalSource&lt;FlickrComment, CommentRecord&gt;. One closed
        /// over any other type arguments fails the cast with InvalidCastException, while null is
        /// accepted and assigned.
        /// </summary>
        private void set_216_LandingPage_CommentsList(object instance, object Value) {
            global::Vine.LandingPage that = ((global::Vine.LandingPage)(instance));
            that.CommentsList = ((global::IncrementalSource<global::Vine.FlickrComment, global::Vine.Models.CommentRecord>)(Value));
        }
        /// <summary>
        /// CommentRecord members are written in lowercase and reached by those names as they stand;
        /// the cast targets the model type under Vine.Models.
        /// </summary>
        private object get_217_CommentRecord_comment(object instance) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            return that.comment;
        }
        private void set_217_CommentRecord_comment(object instance, object Value) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            that.comment = ((string)(Value));
        }
        private object get_218_CommentRecord_username(object instance) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            return that.username;
        }
        private void set_218_CommentRecord_username(object instance, object Value) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            that.username = ((string)(Value));
        }
        private object get_219_CommentRecord_verified(object instance) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            return that.verified;
        }
        /// <summary>
        /// verified is stored as int, not bool. A boxed 1 or 0 works, a boxed true or the string
        /// "1" throws InvalidCastException, and null throws NullReferenceException.
        /// </summary>
        private void set_219_CommentRecord_verified(object instance, object Value) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            that.verified = ((int)(Value));
        }
        private object get_220_CommentRecord_created(object instance) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            return that.created;
        }
        /// <summary>
        /// created is typed string, so a DateTime or DateTimeOffset value throws
        /// InvalidCastException. Text is assigned as given, with no parsing or format check here.
        /// </summary>
        private void set_220_CommentRecord_created(object instance, object Value) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            that.created = ((string)(Value));
        }
        private object get_221_CommentRecord_locale(object instance) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            return that.locale;
        }
        private void set_221_CommentRecord_locale(object instance, object Value) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            that.locale = ((string)(Value));
        }
        private object get_222_CommentRecord_avatarUrl(object instance) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            return that.avatarUrl;
        }
        private void set_222_CommentRecord_avatarUrl(object instance, object Value) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            that.avatarUrl = ((string)(Value));
        }
        private object get_223_CommentRecord_userId(object instance) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            return that.userId;
        }
        /// <summary>
        /// Like the Payload setter, this takes Value with no cast, so a string, a boxed number or
        /// null are stored as they come. Code reading get_223 gets back an object whose runtime
        /// type it must check before use.
        /// </summary>
        private void set_223_CommentRecord_userId(object instance, object Value) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            that.userId = Value;
        }
        private object get_224_CommentRecord_modified(object instance) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            return that.modified;
        }
        private void set_224_CommentRecord_modified(object instance, object Value) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            that.modified = ((string)(Value));
        }
        private object get_225_CommentRecord_entities(object instance) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            return that.entities;
        }
        /// <summary>
        /// Needs a List&lt;object&gt; or a subclass of it. A List&lt;string&gt; throws
        /// InvalidCastException because List&lt;T&gt; is invariant, an object[] throws because it
        /// is not a List, and null is accepted.
        /// </summary>
        private void set_225_CommentRecord_entities(object instance, object Value) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            that.entities = ((System.Collections.Generic.List<object>)(Value));
        }
        /// <summary>
        /// No set_226 follows this getter, so location can be read through these accessors but not
        /// written.
        /// </summary>
        private object get_226_CommentRecord_location(object instance) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            return that.location;
        }
    }
}
