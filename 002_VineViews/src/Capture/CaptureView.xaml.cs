/*
 * Drives a hold-to-record camera page. Pressing the viewport unpauses a capture object whose
 * effects run on one continuous MP4 recording, and releasing pauses it again, so each press
 * becomes a segment. Each segment's start tick, end tick and snapshot image go into three parallel
 * lists. A background loop polls progress every 50 ms against a 6 s cap, shows the next button
 * after 2 s and moves on automatically at the cap. Camera start and teardown share one static
 * semaphore, and teardown turns the collected segments into clips on the recording model, which
 * navigation then stores as the active recording, saves as a draft or discards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using System.Threading.Tasks;
using Windows.Devices.Enumeration;
using Windows.Foundation;
using Windows.Media.Capture;
using Windows.Media.Editing;
using Windows.Storage;
using Windows.UI;
using Windows.UI.Popups;
using Windows.UI.StartScreen;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Shapes;
using CameraSampleCS.Models.Camera;
using Vine.Camera;
using Vine.Framework;
using Vine.Models;
using Vine.Tiles;

namespace Vine.Views.Capture
{
    public sealed partial class CaptureView : BasePage
    {
        #region Constants

        /// <summary>
        /// Lengths are in TimeSpan ticks of 100 ns, so the cap is 6 s and the threshold 2 s. Both
        /// are compared with recorded ticks in UpdateProgress, and the threshold with the stored
        /// duration in LoadState.
        /// </summary>
        public const int MaxCaptureLengthTicks = 60000000;
        public const int MinCaptureLengthTicks = 20000000;

        #endregion

        /// <summary>
        /// Static lock shared by every instance. It guards _pointerId together with the pause flag
        /// and the start-time list, so two fingers cannot open two segments at once.
        /// </summary>
        private static readonly object _locker = new object();
        /// <summary>
        /// Static one-slot semaphore held by both RecordFromStop and CleanupCaptureResources,
        /// across page instances as well. A camera start therefore waits until a previous teardown
        /// has released it, and the reverse.
        /// </summary>
        private static readonly SemaphoreSlim _criticalSection = new SemaphoreSlim(1, 1);
        
        /// <summary>
        /// Steps are listed in the order they are visited, and several handlers advance by adding
        /// one to the current value. Reordering or inserting members changes the flow; for example
        /// ThirdCaptureDone plus one must stay Encoding.
        /// </summary>
        public enum TutorialState
        {
            /// <summary>
            /// Tutoriel jamais lancé : affiche le message de bienvenue
            /// </summary>
            Welcome,
            /// <summary>
            /// Tutoriel en cours avant la première vidéo
            /// </summary>
            FirstCapture,
            /// <summary>
            /// Tutoriel en cours pendant la première vidéo
            /// </summary>
            FirstCaptureRunning,
            /// <summary>
            /// Tutoriel en cours après la première vidéo
            /// </summary>
            FirstCaptureDone,
            /// <summary>
            /// Tutoriel en cours avant la deuxième vidéo
            /// </summary>
            SecondCapture,
            /// <summary>
            /// Tutoriel en cours pendant la deuxième vidéo
            /// </summary>
            SecondCaptureRunning,
            /// <summary>
            /// Tutoriel en cours après la deuxième vidéo
            /// </summary>
            SecondCaptureDone,
            /// <summary>
            /// Tutoriel en cours avant la troisième vidéo
            /// </summary>
            ThirdCapture,
            /// <summary>
            /// Tutoriel en cours pendant la troisième vidéo
            /// </summary>
            ThirdCaptureRunning,
            /// <summary>
            /// Tutoriel en cours après la troisième vidéo
            /// </summary>
            ThirdCaptureDone,
            /// <summary>
            /// Tutoriel en cours pendant l'encodage de la preview
            /// </summary>
            Encoding,
            /// <summary>
            /// Tutoriel en cours dans le message de fin
            /// </summary>
            FinalMessage,
            /// <summary>
            /// Tutoriel non en cours : affiche rien
            /// </summary>
            NotRunning
        }

        private TutorialState _currentTutorialState;
        /// <summary>
        /// The setter raises change notices for the three tutorial properties computed from this
        /// value, since they have no backing fields of their own.
        /// </summary>
        public TutorialState CurrentTutorialState
        {
            get { return _currentTutorialState; }
            set
            {
                _currentTutorialState = value;
                NotifyOfPropertyChange(() => TutorialWelcomeVisibility);
                NotifyOfPropertyChange(() => TutorialHintVisibility);
                NotifyOfPropertyChange(() => TutorialMessage);
            }
        }

        private bool _hasTutorialBeenSeen;

        /// <summary>
        /// The hint bubble shows only while the first-run tutorial is unfinished, and not on the
        /// welcome, encoding or not-running steps.
        /// </summary>
        public bool TutorialHintVisibility
        {
            get { return !_hasTutorialBeenSeen && CurrentTutorialState != TutorialState.Welcome && CurrentTutorialState != TutorialState.NotRunning && CurrentTutorialState != TutorialState.Encoding; }
        }

        public bool TutorialWelcomeVisibility
        {
            get { return !_hasTutorialBeenSeen && CurrentTutorialState == TutorialState.Welcome; }
        }

        /// <summary>
        /// Maps each step to a localised resource string; the welcome, encoding and not-running
        /// steps have no hint text and return null.
        /// </summary>
        public string TutorialMessage
        {
            get
            {
                switch (CurrentTutorialState)
                {
                    case TutorialState.FirstCapture:
                        return ResourceHelper.GetString("TutorialFirstMessage");
                    case TutorialState.SecondCapture:
                        return ResourceHelper.GetString("TutorialSecondMessage");
                    case TutorialState.ThirdCapture:
                        return ResourceHelper.GetString("TutorialThirdMessage");
                    case TutorialState.FirstCaptureRunning:
                    case TutorialState.SecondCaptureRunning:
                    case TutorialState.ThirdCaptureRunning:
                        return ResourceHelper.GetString("TutorialRunning");
                    case TutorialState.FirstCaptureDone:
                        return ResourceHelper.GetString("TutorialFirstDone");
                    case TutorialState.SecondCaptureDone:
                        return ResourceHelper.GetString("TutorialSecondDone");
                    case TutorialState.ThirdCaptureDone:
                        return ResourceHelper.GetString("TutorialThirdDone");
                    case TutorialState.Encoding:
                        return null;
                    case TutorialState.FinalMessage:
                        return ResourceHelper.GetString("TutorialFinalMessage");
                    case TutorialState.Welcome:
                    case TutorialState.NotRunning:
                    default:
                        return null;
                }
            }
        }


        /// <summary>
        /// Button hints appear only after the first-run tutorial is done, one at a time according
        /// to ButtonTutorialState.
        /// </summary>
        public bool ButtonTutorialCameraToolsVisibility { get { return _hasTutorialBeenSeen && ButtonTutorialState == ButtonsTutorialEnum.Tools; } }

        /// <summary>
        /// The undo hint also needs its own flag, which RecordFromPaused sets once a segment has
        /// been recorded, so undo is not pointed at before there is anything to undo.
        /// </summary>
        public bool ButtonTutorialUndoVisibility { get { return _hasTutorialBeenSeen && ButtonTutorialState == ButtonsTutorialEnum.Undo && _buttonTutorialUndoVisibility; } set { SetProperty(ref _buttonTutorialUndoVisibility, value, "ButtonTutorialUndoVisibility"); } }
        private bool _buttonTutorialUndoVisibility;

        public bool ButtonTutorialGrabVideoVisibility { get { return _hasTutorialBeenSeen && ButtonTutorialState == ButtonsTutorialEnum.CameraRoll; } }

        /// <summary>
        /// Advances to the next enum member, relying on the declaration order of TutorialState.
        /// </summary>
        private void Tap_TutorialOK(object sender, TappedRoutedEventArgs e) { CurrentTutorialState = CurrentTutorialState + 1; }
        /// <summary>
        /// Persists that the tutorial was seen and hides it. The grab-video hint is refreshed
        /// because its visibility depends on that flag.
        /// </summary>
        private void Tap_SkipTutorial(object sender, TappedRoutedEventArgs e)
        {
            ApplicationSettings.Current.HasSeenCaptureTutorial = _hasTutorialBeenSeen = true;
            CurrentTutorialState = TutorialState.NotRunning;
            NotifyOfPropertyChange(() => ButtonTutorialGrabVideoVisibility);
        }

        /// <summary>
        /// The button tutorial runs CameraRoll, Undo, Tools, then Done. The value is stored as an
        /// int in settings and cast back in LoadState, so the numbers must stay stable.
        /// </summary>
        public enum ButtonsTutorialEnum
        {
            CameraRoll = 0, Undo = 1, Delete = 2, Tools = 3, Done = 10
        }

        public ButtonsTutorialEnum ButtonTutorialState { get; set; }

        /// <summary>
        /// Tapping the grab-video hint moves on to the undo hint without importing anything.
        /// </summary>
        private void TutorialGrabVideo_OnTapped(object sender, TappedRoutedEventArgs e)
        {
            ButtonTutorialState = ButtonsTutorialEnum.Undo;
            ApplicationSettings.Current.ButtonsTutorialState = (int)ButtonTutorialState;
            UpdateTutorialButtons();
        }

        /// <summary>
        /// Advances only from the Undo step, so a tap on a stale hint does not change a later step;
        /// the tools handler below follows the same rule.
        /// </summary>
        private void TutorialUndo_OnTapped(object sender, TappedRoutedEventArgs e)
        {
            if (ButtonTutorialState == ButtonsTutorialEnum.Undo)
            {
                ButtonTutorialState = ButtonsTutorialEnum.Tools;
                ApplicationSettings.Current.ButtonsTutorialState = (int)ButtonTutorialState;
                UpdateTutorialButtons();
            }
        }

        private void TutorialCameraTools_OnTapped(object sender, TappedRoutedEventArgs e)
        {
            if (ButtonTutorialState == ButtonsTutorialEnum.Tools)
            {
                ButtonTutorialState = ButtonsTutorialEnum.Done;
                ApplicationSettings.Current.ButtonsTutorialState = (int)ButtonTutorialState;
                UpdateTutorialButtons();
            }
        }

        /// <summary>
        /// Re-raises the three computed hint visibilities, which get no change notice of their own
        /// when ButtonTutorialState changes.
        /// </summary>
        public void UpdateTutorialButtons()
        {
            NotifyOfPropertyChange(() => ButtonTutorialCameraToolsVisibility);
            NotifyOfPropertyChange(() => ButtonTutorialUndoVisibility);
            NotifyOfPropertyChange(() => ButtonTutorialGrabVideoVisibility);
        }

        public bool IsTwitterOn { get { return _isTwitterOn; } set { SetProperty(ref _isTwitterOn, value, "IsTwitterOn"); } }
        private bool _isTwitterOn = ApplicationSettings.Current.IsTwitterOn;

        /// <summary>
        /// Next stays collapsed until more than 2 s are recorded; LoadState and UpdateProgress
        /// reveal it.
        /// </summary>
        private Visibility _nextButtonVisibility = Visibility.Collapsed;
        public Visibility NextButtonVisibility { get { return _nextButtonVisibility; } set { SetProperty(ref _nextButtonVisibility, value, "NextButtonVisibility"); } }

        private bool _isBusy;
        public bool IsBusy { get { return _isBusy; } set { SetProperty(ref _isBusy, value, "IsBusy"); } }

        private bool _isTorchSupported;
        public bool IsTorchSupported { get { return _isTorchSupported; } set { SetProperty(ref _isTorchSupported, value, "IsTorchSupported"); } }

        private bool _isFrontCameraSupported;
        public bool IsFrontCameraSupported { get { return _isFrontCameraSupported; } set { SetProperty(ref _isFrontCameraSupported, value, "IsFrontCameraSupported"); } }

        private bool _isFocusSupported;
        public bool IsFocusSupported { get { return _isFocusSupported; } set { SetProperty(ref _isFocusSupported, value, "IsFocusSupported"); } }

        private bool _isFocusLocked;
        public bool IsFocusLocked { get { return _isFocusLocked; } set { SetProperty(ref _isFocusLocked, value, "IsFocusLocked"); } }

        private bool _isGhostModeHighlighted;
        public bool IsGhostModeHighlighted { get { return _isGhostModeHighlighted; } set { SetProperty(ref _isGhostModeHighlighted, value, "IsGhostModeHighlighted"); NotifyOfPropertyChange(() => GhostButtonBrush); } }

        private bool _isGridHighlighted;
        public bool IsGridHighlighted { get { return _isGridHighlighted; } set { SetProperty(ref _isGridHighlighted, value, "IsGridHighlighted"); NotifyOfPropertyChange(() => GridButtonBrush); } }

        private bool _isExpanded;
        public bool IsExpanded { get { return _isExpanded; } set { SetProperty(ref _isExpanded, value, "IsExpanded"); NotifyOfPropertyChange(() => WrenchBrush); } }

        private bool _isGridVisible = true;
        public bool IsGridVisible { get { return _isGridVisible; } set { SetProperty(ref _isGridVisible, value, "IsGridVisible"); NotifyOfPropertyChange(() => GridButtonBrush); } }

        private bool _isUndoHighlighted;
        /// <summary>
        /// Clearing the undo highlight also hides the rectangle that marks the last clip on the
        /// progress bar.
        /// </summary>
        public bool IsUndoHighlighted { get { return _isUndoHighlighted; } set { SetProperty(ref _isUndoHighlighted, value, "IsUndoHighlighted"); if (value == false) { UndoTimeRectangle.Visibility = Visibility.Collapsed; } } }

        private bool _isCameraHighlighted;
        /// <summary>
        /// The getter reports the front camera only when the device has one. InitializeMediaCapture
        /// and Viewport_Tapped therefore treat the camera as the primary one otherwise, even when
        /// the stored flag is set.
        /// </summary>
        public bool IsCameraHighlighted { get { return _isCameraHighlighted && IsFrontCameraSupported; } set { SetProperty(ref _isCameraHighlighted, value, "IsCameraHighlighted"); NotifyOfPropertyChange(() => CameraButtonBrush); } }

        private bool _isTorchHighlighted;
        public bool IsTorchHighlighted { get { return _isTorchHighlighted; } set { SetProperty(ref _isTorchHighlighted, value, "IsTorchHighlighted"); NotifyOfPropertyChange(() => TorchButtonBrush); } }

        private bool _isFocusModeHighlighted;
        public bool IsFocusModeHighlighted { get { return _isFocusModeHighlighted; } set { SetProperty(ref _isFocusModeHighlighted, value, "IsFocusModeHighlighted"); NotifyOfPropertyChange(() => FocusButtonBrush); } }

        private bool _pendingChanges;
        public bool PendingChanges { get { return _pendingChanges; } set { SetProperty(ref _pendingChanges, value, "PendingChanges"); } }

        private int _recordingDraftCount;
        /// <summary>
        /// Setting the count also refreshes DraftNumber, its invariant-culture text.
        /// </summary>
        public int RecordingDraftCount { get { return _recordingDraftCount; } set { SetProperty(ref _recordingDraftCount, value, "RecordingDraftCount"); NotifyOfPropertyChange(() => DraftNumber); } }

        public string DraftNumber { get { return RecordingDraftCount.ToStringInvariantCulture(); } }

        private bool _isDraftsEnabled;
        public bool IsDraftsEnabled { get { return _isDraftsEnabled; } set { SetProperty(ref _isDraftsEnabled, value, "IsDraftsEnabled"); } }

        private bool _isUndoEnabled;
        public bool IsUndoEnabled { get { return _isUndoEnabled; } set { SetProperty(ref _isUndoEnabled, value, "IsUndoEnabled"); } }

        private ImageSource _ghostImageSource;
        public ImageSource GhostImageSource { get { return _ghostImageSource; } set { SetProperty(ref _ghostImageSource, value, "GhostImageSource"); } }

        /// <summary>
        /// Each button brush is the green resource when its mode is on, and the gray resource
        /// looked up through DarkResource otherwise; the matching setters raise the brush's change
        /// notice.
        /// </summary>
        public Brush FocusButtonBrush { get { return IsFocusModeHighlighted ? (Brush)Application.Current.Resources["VineGreenBrush"] : Application.Current.Resources.DarkResource("VineGraySoftBrush"); } }
        public Brush GhostButtonBrush { get { return IsGhostModeHighlighted ? (Brush)Application.Current.Resources["VineGreenBrush"] : Application.Current.Resources.DarkResource("VineGraySoftBrush"); } }
        public Brush GridButtonBrush { get { return IsGridHighlighted ? (Brush)Application.Current.Resources["VineGreenBrush"] : Application.Current.Resources.DarkResource("VineGraySoftBrush"); } }
        public Brush CameraButtonBrush { get { return IsCameraHighlighted ? (Brush)Application.Current.Resources["VineGreenBrush"] : Application.Current.Resources.DarkResource("VineGraySoftBrush"); } }
        public Brush WrenchBrush { get { return IsExpanded ? Application.Current.Resources.DarkResource("AppBarItemForegroundThemeBrush") : Application.Current.Resources.DarkResource("VineGraySoftBrush"); } }
        public Brush TorchButtonBrush { get { return IsTorchHighlighted ? (Brush)Application.Current.Resources["VineGreenBrush"] : Application.Current.Resources.DarkResource("VineGraySoftBrush"); } }

        public MediaCapture MediaCapture { get; set; }

        /// <summary>
        /// Camera frames are 640x480 and the output is a 480x480 square cut from their centre,
        /// using the crop arithmetic in InitializeMediaCapture.
        /// </summary>
        private int c_iInputWidth = 640;

        private int c_iInputHeight = 480;

        private int c_iOutputWidth = 480;
        
        private int c_iOutputHeight = 480;

        /// <summary>
        /// Recording model that accumulates clips across camera sessions. LoadState replaces it
        /// with the stored active recording, and PrepareNavigating persists, saves or discards it.
        /// </summary>
        private RecordingVineModel _state;

        /// <summary>
        /// While true, a back navigation with pending changes is cancelled so the user can be asked
        /// about saving. It is cleared once they answer, so the repeated GoBack gets through.
        /// </summary>
        private bool _cancelNavBack = true;

        /// <summary>
        /// Set when the 6 s cap triggers the automatic move to the preview page, so later polling
        /// ticks do not trigger it again.
        /// </summary>
        private bool _nextClicked;

        /// <summary>
        /// Prevents overlapping focus requests from repeated taps.
        /// </summary>
        private bool _isFocusing;

        /// <summary>
        /// The single MP4 file holding every segment of the current camera session; clips refer to
        /// parts of it by tick offsets.
        /// </summary>
        private Windows.Storage.StorageFile _recordStorageFile;

        private Windows.Media.MediaProperties.MediaEncodingProfile _profile;

        private VineCapture _vineCapture;

        private SurfaceImageSource _previewImageSource;

        private SurfaceImageSource _pausedImageSource;

        /// <summary>
        /// Drives preview rendering every 33 ms while recording.
        /// </summary>
        private DispatcherTimer _previewTimer;

        /// <summary>
        /// Measures the running segment; UpdateProgress adds its elapsed ticks to that segment's
        /// start offset.
        /// </summary>
        private readonly SimpleStopWatch _stopwatch;

        /// <summary>
        /// Parallel per-session lists: segment start offsets, end offsets and ghost image paths. A
        /// start is added on press, and an end and a ghost when the paused frame is handled, so the
        /// counts differ only while a segment is open.
        /// </summary>
        private List<long> _startTimes;

        private List<long> _endTimes;

        private List<string> _ghosts;

        private bool _isMessageTabDefault;

        /// <summary>
        /// Keeps PrepareNavigating from running its body twice when more than one navigation event
        /// queues it.
        /// </summary>
        private bool _preparingToNavigate;

        private bool IsRecording { get; set; }

        public ReplyVmParameters VMParameters { get { return NavigationObject as ReplyVmParameters; } }

        /// <summary>
        /// Task for the last-captured-frame work. Teardown and the cap handling await it so the
        /// final end time and ghost are already in the lists.
        /// </summary>
        private Task _lastCapturedFrameTask;

        /// <summary>
        /// Ticks already stored in _state from earlier clips, added to the live session ticks. -1
        /// means _state.Duration is read again on the next progress update.
        /// </summary>
        private long _pageStateTrimmedDurationCache = -1;

        /// <summary>
        /// Starts with empty lists so progress and teardown have something valid before LoadState
        /// replaces them.
        /// </summary>
        public CaptureView()
        {
            InitializeComponent();
            _stopwatch = new SimpleStopWatch();
            _state = new RecordingVineModel();
            _startTimes = new List<long>();
            _endTimes = new List<long>();
            _ghosts = new List<string>();
        }

        /// <summary>
        /// Restores tutorial and recording state from settings and page state, then restarts the
        /// camera through the cleanup queue and starts the progress loop.
        /// </summary>
        protected override async void LoadState(object sender, LoadStateEventArgs e)
        {
            base.LoadState(sender, e);
            IsBusy = true;
            // Parameters
            if (NavigationParam is string && (string)NavigationParam == "IsMessageTabDefault")
            {
                _isMessageTabDefault = true;
                IsCameraHighlighted = _vineCapture == null || IsCameraHighlighted;
            }
            if (VMParameters != null)
            {
                Progress.Foreground = ApplicationSettings.Current.User.ProfileBgBrush;
                ToUsername.Text = VMParameters.OtherUser.Username;
                IsCameraHighlighted = _vineCapture == null || IsCameraHighlighted;
            }
            UpdateAppBar();
            _hasTutorialBeenSeen = ApplicationSettings.Current.HasSeenCaptureTutorial;
            ButtonTutorialState = (ButtonsTutorialEnum) ApplicationSettings.Current.ButtonsTutorialState;
            // Page state holds the tutorial step as a long, as SaveState writes it, hence the
            // double cast. Without saved state the tutorial starts at Welcome unless it was
            // already seen.
            if (e.PageState != null)
            {
                CurrentTutorialState = (TutorialState)(int)(long)e.PageState["CurrentTutorialState"];
            }
            else { CurrentTutorialState = _hasTutorialBeenSeen ? TutorialState.NotRunning : TutorialState.Welcome; }

            // Waits for queued teardown and saving from a previous visit to finish before reading
            // the stored active recording, so it sees their result.
            await TaskManager.CleanUpTasks.WaitForEmptyQueue();
            _state = await ApplicationSettings.Current.GetRecordingActiveVine() ?? _state;
            // Example: a stored duration of 25,000,000 ticks exceeds the 20,000,000 threshold, so
            // Next shows at once.
            NextButtonVisibility = _state.Duration > MinCaptureLengthTicks ? Visibility.Visible : Visibility.Collapsed;
            PendingChanges = _state.Clips.Any() && _state.HasPendingChangesOnCapture;
            IsUndoEnabled = _state.Clips.Any();
            var drafts = await ApplicationSettings.Current.GetRecordingDrafts();
            RecordingDraftCount = drafts.Count;
            // The drafts button is enabled when there is something to save or something already
            // saved.
            IsDraftsEnabled = PendingChanges || RecordingDraftCount > 0;
            // Session lists start empty because earlier segments are already clips in _state.
            _startTimes = new List<long>();
            _endTimes = new List<long>();
            _ghosts = new List<string>();
            UpdateProgress();
            // Camera start is queued behind any pending cleanup and awaited, so IsRecording is
            // normally set before the loop checks it; if start failed, the loop ends at once.
            await TaskManager.CleanUpTasks.RunAtEndOfQueue(RecordFromStop);
            // Background loop that is not awaited. It updates progress every 50 ms by waiting on a
            // local event that is never set, and ends once teardown sets IsRecording to false.
            Task.Run(() =>
            {
                _pageStateTrimmedDurationCache = -1;
                var frequency = 50;
                while (IsRecording)
                {
                    UpdateProgress();
                    var ev = new ManualResetEvent(false);
                    ev.WaitOne(frequency);
                }
            });
            IsBusy = false;
        }

        protected override void SaveState(object sender, SaveStateEventArgs e)
        {
            base.SaveState(sender, e);
            // Stored as a long; LoadState reads it back with a matching cast.
            e.PageState["CurrentTutorialState"] = (long)CurrentTutorialState;
            // For a forward navigation whose SourcePageType is this page, teardown is queued with
            // backward false, so the recording is kept as the active one.
            if (e.NavigationEventArgs.NavigationMode == NavigationMode.Forward && e.NavigationEventArgs.SourcePageType == typeof(CaptureView))
            {
                TaskManager.CleanUpTasks.RunAtEndOfQueue(() => PrepareNavigating(false, null));
            }
        }

        protected override async void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            // Only a back navigation with unsaved clips is stopped here, to ask whether to keep
            // them.
            e.Cancel = e.NavigationMode == NavigationMode.Back && _cancelNavBack && PendingChanges;
            base.OnNavigatingFrom(e);
            if (e.Cancel)
            {
                var dialog = new MessageDialog(ResourceHelper.GetString("SaveForLaterPrompt"), ResourceHelper.GetString("vine"));
                dialog.Commands.Add(new UICommand(ResourceHelper.GetString("SaveForLater"), null, 0));
                dialog.Commands.Add(new UICommand(ResourceHelper.GetString("Discard"), null, 1));
                var result = await dialog.ShowAsync();
                // A null result leaves the page in place with the navigation still cancelled.
                if (result != null)
                {
                    // The flag is cleared first so the GoBack below is not cancelled again.
                    // Teardown is then queued with the chosen action: command id 0 saves to
                    // drafts, 1 discards.
                    _cancelNavBack = false;
                    Frame.GoBack();
                    if ((int)result.Id == 0) { TaskManager.CleanUpTasks.RunAtEndOfQueue(() => PrepareNavigating(true, SaveToDraftsAsync)); }
                    else { TaskManager.CleanUpTasks.RunAtEndOfQueue(() => PrepareNavigating(true, DiscardAsync)); }
                }
            }
            else
            {
                // Other navigations tear down directly; leaving backward clears the active
                // recording, leaving forward keeps it.
                TaskManager.CleanUpTasks.RunAtEndOfQueue(() => PrepareNavigating(e.NavigationMode == NavigationMode.Back, null));
            }
        }

        /// <summary>
        /// Teardown runs first so this session's segments become clips in _state before the action
        /// saves or discards it. The active recording is then cleared for backward moves or stored
        /// for forward ones.
        /// </summary>
        private async Task PrepareNavigating(bool backward, Func<Task> action = null)
        {
            if (!_preparingToNavigate)
            {
                _preparingToNavigate = true;
                await CleanupCaptureResources();
                if (action != null) { await action(); }
                await ApplicationSettings.Current.SetRecordingActiveVine(backward ? null : _state);
                _preparingToNavigate = false;
            }
        }

        /// <summary>
        /// Stops and disposes the camera under the semaphore and waits for the final frame work. It
        /// then turns the session's segments into clips on _state.
        /// </summary>
        public async Task CleanupCaptureResources()
        {
            IsBusy = true;
            await EnterCriticalSection();
            try
            {
                // Remembered before the flag is cleared, because clips are built only when this
                // call stopped a recording.
                var wasRecording = IsRecording;
                if (IsRecording)
                {
                    IsRecording = false;
                    // Unhooks the timer before disposal so no tick renders a preview after the
                    // capture object is gone.
                    _previewTimer.Tick -= PreviewTimerOnTick;
                    _previewTimer.Stop();
                    // Stopping the recording must come before Dispose, so the file is finalised
                    // before the capture object goes away. A failed stop still keeps the session's
                    // clips below.
                    try { await MediaCapture.StopRecordAsync(); } catch { }
                    VideoPreviewControl.Source = null;
                    MediaCapture.Dispose();
                }
                // Waiting here lets the final segment's end time and ghost path land in the lists
                // before they are read below.
                if (_lastCapturedFrameTask != null)
                {
                    await _lastCapturedFrameTask;
                    _lastCapturedFrameTask = null;
                }
                if (wasRecording)
                {
                    if (_endTimes.Count != _startTimes.Count && _ghosts.Count != _endTimes.Count)
                    {
                        System.Diagnostics.Debugger.Break();
                        var erdiag = new MessageDialog("_endTimes.Count != _startTimes.Count && _ghosts.Count != _endTimes.Count", "Error");
                        await erdiag.ShowAsync();
                    }
                    // Each end is pushed 300 ms (3,000,000 ticks) later and the next start moves
                    // to match, so segments stay contiguous. Example: ends 10M and 25M become 13M
                    // and 28M, and the second start becomes 13M.
                    var extraTicks = TimeSpan.FromMilliseconds(300).Ticks;
                    for (var i = 0; i < _endTimes.Count; i++)
                    {
                        _endTimes[i] = _endTimes[i] + extraTicks;
                        if ((i + 1) < _endTimes.Count)
                        {
                            _startTimes[i + 1] = _endTimes[i];
                        }
                    }
                    // Every clip points into the same file, with edit times relative to the clip
                    // start and VideoFileDuration set to the last end. Continuing the example:
                    // clips 0..13M and 13M..28M have edit lengths 13M and 15M, and both have
                    // duration 28M.
                    for (var i = 0; i < _startTimes.Count; i++)
                    {
                        _state.Clips.Add(new RecordingClipModel
                        {
                            FileStartTime = _startTimes[i],
                            FileEndTime = _endTimes[i],
                            EditStartTime = 0,
                            EditEndTime = _endTimes[i] - _startTimes[i],
                            GhostFilePath = _ghosts[i],
                            VideoFileDuration = _endTimes.Last(),
                            VideoFilePath = _recordStorageFile.Path
                        });
                    }
                    // A session with no segments produced no clips, so its recording file is
                    // deleted.
                    if (!_startTimes.Any()) { await _recordStorageFile.DeleteAsync(); _recordStorageFile = null; }
                }
            }
            catch
            {
                // ignore
            }
            // Reached even after an exception above, because the catch swallows it, so the
            // semaphore is always released and IsBusy cleared.
            ExitCriticalSection();
            IsBusy = false;
        }

        /// <summary>
        /// Starts a fresh camera session: initialises capture, gets a new file from the model and
        /// records to it continuously. Segments are marked by the pause flag on _vineCapture, not
        /// by stopping the recording.
        /// </summary>
        private async Task RecordFromStop()
        {
            await EnterCriticalSection();
            try
            {
                await InitializeMediaCapture();
                _recordStorageFile = await _state.NewVideoCaptureFile();
                await MediaCapture.StartRecordToStorageFileAsync(_profile, _recordStorageFile);
                _previewTimer.Start();
                // Set only after recording started, since teardown and the progress loop both
                // depend on it.
                IsRecording = true;
                // A highlight is cleared when the current camera lacks its feature, so the button
                // does not show a mode that cannot work.
                IsTorchSupported = MediaCaptureHelper.IsTorchSupported(MediaCapture);
                if (!IsTorchSupported) { IsTorchHighlighted = false; }
                IsFocusSupported = MediaCaptureHelper.IsFocusSupported(MediaCapture);
                if (!IsFocusSupported) { IsFocusModeHighlighted = false; }
            }
            catch
            {
                // A camera that opened but did not start recording is released here, since the
                // cleanup releases only a recording one.
                if (!IsRecording && MediaCapture != null) MediaCapture.Dispose();
            }
            ExitCriticalSection();
        }

        private void Viewport_PointerPressed(object sender, PointerRoutedEventArgs e)
        {
            // A press starts a segment; the pointer id ties it to the finger that must release it.
            RecordFromPaused(e.GetCurrentPoint(null).PointerId);
        }

        private void Viewport_PointerReleased(object sender, PointerRoutedEventArgs e)
        {
            PauseFromRecording(e.GetCurrentPoint(null).PointerId);
            // Releasing after a Done step advances the tutorial. After the third this reaches
            // Encoding, marks the tutorial seen and opens the preview.
            if (!_hasTutorialBeenSeen)
            {
                if (CurrentTutorialState == TutorialState.FirstCaptureDone || CurrentTutorialState == TutorialState.SecondCaptureDone || CurrentTutorialState == TutorialState.ThirdCaptureDone)
                {
                    CurrentTutorialState = CurrentTutorialState + 1;
                    if (CurrentTutorialState == TutorialState.Encoding)
                    {
                        ApplicationSettings.Current.HasSeenCaptureTutorial = _hasTutorialBeenSeen = true;
                        Next_Click(this, null);
                    }
                }
            }
        }

        /// <summary>
        /// Id of the finger holding the current segment, with 0 meaning none. It is reset only when
        /// the paused frame has been handled, so a new press waits until the previous segment is
        /// closed.
        /// </summary>
        private uint _pointerId;

        private void RecordFromPaused(uint pointerId)
        {
            // No segment starts before recording has begun, while taps mean focus, or once the bar
            // is full.
            if (!IsRecording || IsFocusModeHighlighted || Progress.Value >= 100) { return; }
            lock (_locker)
            {
                if (_pointerId != 0) { return; }
                _pointerId = pointerId;
                _vineCapture.Pause = false;
                _stopwatch.Start();
                // A new segment begins where the previous one ended, or at 0 for the first one in
                // the session.
                if (_endTimes.Any())
                {
                    _startTimes.Add(_endTimes.Last());
                }
                else
                {
                    _startTimes.Add(0);
                }
            }
            PendingChanges = true;
            IsDraftsEnabled = true;
            IsUndoEnabled = true;
            if (ButtonTutorialState == ButtonsTutorialEnum.Undo) { ButtonTutorialUndoVisibility = true; }
        }

        /// <summary>
        /// Pauses only while a segment is open and only for the finger that started it; in focus
        /// mode no segment was started.
        /// </summary>
        private async Task PauseFromRecording(uint pointerId)
        {
            // Enforces segments of at least 100 ms: with 40 ms elapsed it waits 60 ms before
            // pausing.
            if (_stopwatch.ElapsedTicks < TimeSpan.FromMilliseconds(100).Ticks) { await Task.Delay(TimeSpan.FromMilliseconds(100) - TimeSpan.FromTicks(_stopwatch.ElapsedTicks)); }
            if (!IsFocusModeHighlighted)
            {
                if (_endTimes.Count != _startTimes.Count)
                {
                    lock (_locker)
                    {
                        if (_pointerId == pointerId)
                        {
                            // The end time is not added here; VineCaptureOnLastCapturedFrame adds
                            // it together with the ghost.
                            if (!_vineCapture.Pause) { _vineCapture.Pause = true; }
                        }
                    }
                }
            }
        }

        private void PreviewTimerOnTick(object sender, object e)
        {
            // Renders the live preview on each tick.
            _vineCapture.RenderPreviewTexture();
        }

        /// <summary>
        /// Builds the preview and paused image surfaces, the capture object with a centred crop,
        /// the preview timer, the camera with its rotation and both effects, and the encoding
        /// profile.
        /// </summary>
        private async Task InitializeMediaCapture()
        {
            _previewImageSource = new SurfaceImageSource(c_iOutputWidth, c_iOutputHeight);
            VideoPreviewControl.Source = _previewImageSource;
            _pausedImageSource = new SurfaceImageSource(c_iOutputWidth, c_iOutputHeight);
            VideoPausedControl.Source = _pausedImageSource;

            // Centred crop: x = (640 - 480) / 2 = 80 and y = 0, giving the rectangle 80,0 to
            // 560,480.
            int x = (c_iInputWidth - c_iOutputWidth) / 2;
            int y = (c_iInputHeight - c_iOutputHeight) / 2;
            int left = x;
            int top = y;
            int right = left + c_iOutputWidth;
            int bottom = top + c_iOutputHeight;

            // Starts paused, so nothing counts as a segment until the first press.
            _vineCapture = new VineCapture(_previewImageSource, _pausedImageSource, c_iInputWidth, c_iInputHeight, c_iOutputWidth, c_iOutputHeight, left, top, right, bottom) { Pause = true };
            _vineCapture.LastCapturedFrame += VineCaptureOnLastCapturedFrame;
            _previewTimer = new DispatcherTimer();
            _previewTimer.Tick += PreviewTimerOnTick;
            // 33 ms gives about 30 preview renders per second.
            _previewTimer.Interval = new TimeSpan(0, 0, 0, 0, 33);

            var primaryCamera = await DeviceHelper.GetCameraDeviceInfoAsync(CameraType.Primary);
            DeviceInformation secondaryCamera = await DeviceHelper.GetCameraDeviceInfoAsync(CameraType.FrontFacing);
            if (secondaryCamera != null) { IsFrontCameraSupported = true; }
            // Uses the front camera only when it is chosen and present, and the primary one
            // otherwise.
            DeviceInformation selectedCameraDevice = IsCameraHighlighted && secondaryCamera != null ? secondaryCamera : primaryCamera;

            var settings = new MediaCaptureInitializationSettings
            {
                StreamingCaptureMode = Windows.Media.Capture.StreamingCaptureMode.AudioAndVideo,
                PhotoCaptureSource = Windows.Media.Capture.PhotoCaptureSource.Auto,
                AudioDeviceId = string.Empty,
                VideoDeviceId = selectedCameraDevice.Id
            };

            MediaCapture = new MediaCapture();
            await MediaCapture.InitializeAsync(settings);
            MediaCapture.VideoDeviceController.PrimaryUse = Windows.Media.Devices.CaptureUse.Video;


            // Front and back sensors get opposite rotations. The preview transform and the
            // recorded file use the same angle, and the ghost snapshot is later rotated by it too.
            if (IsCameraHighlighted)
            {
                VideoPreviewRotateTransform.Angle = 270;
                MediaCapture.SetRecordRotation(Windows.Media.Capture.VideoRotation.Clockwise270Degrees);
            }
            else
            {
                VideoPreviewRotateTransform.Angle = 90;
                MediaCapture.SetRecordRotation(Windows.Media.Capture.VideoRotation.Clockwise90Degrees);
            }

            // Both effects receive _vineCapture under the key CaptureInterface, so they share its
            // pause state with the page.
            var propPauseState = new Windows.Foundation.Collections.PropertySet
                {
                    { "CaptureInterface", _vineCapture }
                };
            await MediaCapture.AddEffectAsync(Windows.Media.Capture.MediaStreamType.VideoRecord, "GrayscaleTransform.GrayscaleEffect", propPauseState);
            await MediaCapture.AddEffectAsync(Windows.Media.Capture.MediaStreamType.Audio, "AudioTransform.AudioEffect", propPauseState);
            _vineCapture.Initialize();

            // A VGA MP4 profile resized to the 480x480 square output.
            _profile = Windows.Media.MediaProperties.MediaEncodingProfile.CreateMp4(Windows.Media.MediaProperties.VideoEncodingQuality.Vga);
            _profile.Video.Height = (uint)c_iOutputHeight;
            _profile.Video.Width = (uint)c_iOutputWidth;
        }

        private async Task EnterCriticalSection()
        {
            await _criticalSection.WaitAsync();
        }

        private void ExitCriticalSection()
        {
            _criticalSection.Release();
        }

        /// <summary>
        /// Handles the end-of-segment signal on the UI thread. The paused render returns the
        /// segment end offset, and the paused view is snapshotted, rotated like the preview, saved
        /// as the ghost file and shown if ghost mode is on.
        /// </summary>
        private void VineCaptureOnLastCapturedFrame(object sender, object e)
        {
            _lastCapturedFrameTask = DispatcherEx.Invoke(async () =>
            {
                var renderDelta = _vineCapture.RenderPausedTexture();
                _endTimes.Add(renderDelta);
                var rtb = new RenderTargetBitmap();
                await rtb.RenderAsync(VideoPausedControl);
                var pixelBuffer = await rtb.GetPixelsAsync();
                var writeableBitmap = await new WriteableBitmap(1, 1).FromPixelBuffer(pixelBuffer, rtb.PixelWidth, rtb.PixelHeight);
                writeableBitmap = writeableBitmap.Rotate((int)VideoPreviewRotateTransform.Angle);
                if (IsGhostModeHighlighted) { GhostImageSource = writeableBitmap; }
                var ghostFile = await _state.NewGhostFile();
                await writeableBitmap.ToFileAsync(ghostFile);
                _ghosts.Add(ghostFile.Path);
                // Released last so the end and ghost lists are complete before another segment can
                // start.
                _pointerId = 0;
            });
        }

        /// <summary>
        /// Called from the background loop and from the UI; UI changes are marshalled with
        /// BeginInvoke.
        /// </summary>
        private void UpdateProgress()
        {
            long recordedTicks = 0;
            // For an open segment: its start plus stopwatch ticks; for a closed one: the last end;
            // stored clip ticks are then added. Example: 10,000,000 + 5,000,000 + 15,000,000 =
            // 30,000,000, which is 50 percent of the cap.
            if (_startTimes.Count != _endTimes.Count)
            {
                if (_startTimes.Any()) { recordedTicks = _startTimes.Last(); }
                recordedTicks += _stopwatch.ElapsedTicks;
            }
            else if (_endTimes.Any())
            {
                recordedTicks = _endTimes.Last();
            }
            if (_pageStateTrimmedDurationCache == -1) { _pageStateTrimmedDurationCache = _state.Duration; }
            recordedTicks += _pageStateTrimmedDurationCache;
            const int max = MaxCaptureLengthTicks;
            var percent = recordedTicks / (double)max;
            DispatcherEx.BeginInvoke(() =>
            {
                Progress.Value = percent * 100;
            });
            if (_hasTutorialBeenSeen)
            {
                // After the tutorial, Next appears past 2 s. Reaching 6 s with a segment open
                // pauses, waits for the final frame work and opens the preview once.
                if (NextButtonVisibility == Visibility.Collapsed && recordedTicks > MinCaptureLengthTicks)
                {
                    DispatcherEx.BeginInvoke(() => { NextButtonVisibility = Visibility.Visible; });
                }
                else if (recordedTicks >= max && _startTimes.Count != _endTimes.Count
                    && !_nextClicked)
                {
                    _nextClicked = true;
                        DispatcherEx.BeginInvoke(async () =>
                        {
                            if (_vineCapture != null && !_vineCapture.Pause)
                            {
                                await _vineCapture.PauseAsync();
                                await _lastCapturedFrameTask;
                            }
                            Next_Click(this, null);
                        });
                }
            }
            else
            {
                // During the tutorial each recording step ends at a third of the bar (0.33, 0.66
                // and 1 of the cap, about 2, 4 and 6 s), pausing the current finger's segment.
                if (_startTimes.Count != _endTimes.Count)
                {
                    if (percent > 0 && CurrentTutorialState == TutorialState.FirstCapture) { DispatcherEx.BeginInvoke(() => { CurrentTutorialState = CurrentTutorialState + 1; }); }
                    else if (CurrentTutorialState == TutorialState.FirstCaptureRunning && percent > 0.33) { DispatcherEx.BeginInvoke(() => { CurrentTutorialState = CurrentTutorialState + 1; }); PauseFromRecording(_pointerId); }
                    else if (CurrentTutorialState == TutorialState.SecondCapture) { DispatcherEx.BeginInvoke(() => { CurrentTutorialState = CurrentTutorialState + 1; }); }
                    else if (CurrentTutorialState == TutorialState.SecondCaptureRunning && percent > 0.66) { DispatcherEx.BeginInvoke(() => { CurrentTutorialState = CurrentTutorialState + 1; }); PauseFromRecording(_pointerId); }
                    else if (CurrentTutorialState == TutorialState.ThirdCapture) { DispatcherEx.BeginInvoke(() => { CurrentTutorialState = CurrentTutorialState + 1; }); }
                    else if (CurrentTutorialState == TutorialState.ThirdCaptureRunning && percent >= 1) { DispatcherEx.BeginInvoke(() => { CurrentTutorialState = CurrentTutorialState + 1; }); PauseFromRecording(_pointerId); }
                }
            }
        }

        /// <summary>
        /// Taps focus only when focus mode is on; the circle is placed at the tap and animated
        /// while the camera focuses.
        /// </summary>
        private async void Viewport_Tapped(object sender, TappedRoutedEventArgs e)
        {
            if (_isFocusing) return;
            _isFocusing = true;
            if (IsFocusModeHighlighted)
            {
                var frameworkElement = (FrameworkElement)sender;
                var point = e.GetPosition(frameworkElement);
                var transform = (TranslateTransform)FocusCircle.RenderTransform;
                transform.X = point.X;
                transform.Y = point.Y;
                var animateEllipse = DispatcherEx.Invoke(AnimateEllipse);
                // Normalised point in 0..1, mirrored horizontally for the front camera. Example: x
                // 120 on a 480-wide view gives 0.25, or 0.75 on the front camera.
                var relative = new Point(point.X / frameworkElement.ActualWidth, point.Y / frameworkElement.ActualHeight);
                if (IsCameraHighlighted) { relative.X = 1 - relative.X; }
                await MediaCaptureHelper.BeginFocusAtPoint(MediaCapture, relative);
                await animateEllipse;
            }
            _isFocusing = false;
        }

        /// <summary>
        /// Shows the focus circle for one second.
        /// </summary>
        private async Task AnimateEllipse()
        {
            FocusCircle.Visibility = Visibility.Visible;
            await Task.Delay(1000);
            FocusCircle.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// A recording that was never a draft is deleted; a draft only loses its unsaved changes.
        /// </summary>
        private async Task DiscardAsync()
        {
            if (_state.DraftId == null)
            {
                await _state.DeleteAsync();
            }
            else
            {
                await _state.DiscardDraftChanges();
            }
        }

        /// <summary>
        /// The lists are cleared after saving so a later teardown does not add the same segments
        /// again.
        /// </summary>
        private async Task SaveToDraftsAsync()
        {
            await _state.SaveToDrafts();
            _startTimes = new List<long>();
            _endTimes = new List<long>();
            _ghosts = new List<string>();
        }

        private bool TileExists
        {
            get
            {
                return SecondaryTile.Exists(SecondaryTileType.CapturePage.ToString());
            }
        }

        /// <summary>
        /// Label and icon reflect whether the secondary tile for the capture page exists.
        /// </summary>
        private void UpdateAppBar()
        {
            if (!TileExists)
            {
                PinUnPinCommandButton.Label = ResourceHelper.GetString("Pin");
                PinUnPinCommandButton.Icon = new SymbolIcon(Symbol.Pin);
            }
            else
            {
                PinUnPinCommandButton.Label = ResourceHelper.GetString("Unpin");
                PinUnPinCommandButton.Icon = new SymbolIcon(Symbol.UnPin);
            }
            PinUnPinCommandButton.UpdateLayout();
        }

        private async void PinUnPinCommandButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Pins or unpins the tile, then refreshes the button to match.
            if (!TileExists)
            {
                await TileHelper.CreateCapturePageTile(SecondaryTileType.CapturePage.ToString());
            }
            else
            {
                await TileHelper.DeleteSecondaryTile(SecondaryTileType.CapturePage.ToString());
            }
            UpdateAppBar();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Frame.GoBack();
        }

        private void Next_Click(object sender, RoutedEventArgs e)
        {
            // Passes the reply target, the tab flag and the full recording file path, or null when
            // no session file exists.
            App.RootFrame.NavigateWithObject(typeof(PreviewCaptureView), new PreviewCaptureParams { VMParameters = VMParameters, IsMessageTabDefault = _isMessageTabDefault, FullCaptureVideoFile = _recordStorageFile == null ? null : _recordStorageFile.Path });
        }

        private void btnImport_Click(object sender, RoutedEventArgs e)
        {
            App.RootFrame.Navigate(typeof(ImportView));

            // Update the tutorial, only from its first step, so a later step is not reset
            if (ButtonTutorialState == ButtonsTutorialEnum.CameraRoll)
            {
                ButtonTutorialState = ButtonsTutorialEnum.Undo;
                ApplicationSettings.Current.ButtonsTutorialState = (int)ButtonTutorialState;
                UpdateTutorialButtons();
            }
        }

        /// <summary>
        /// Works in two taps. The first stops the camera so the last segment becomes a clip, plays
        /// that clip and marks its span on the bar; the second removes it.
        /// </summary>
        private async void btnUndo_Click(object sender, RoutedEventArgs e)
        {
            // Update the tutorial
            if (ButtonTutorialState == ButtonsTutorialEnum.Undo)
            {
                ButtonTutorialState = ButtonsTutorialEnum.Tools;
                ApplicationSettings.Current.ButtonsTutorialState = (int)ButtonTutorialState;
                UpdateTutorialButtons();
            }

            IsUndoHighlighted = !IsUndoHighlighted;
            if (IsUndoHighlighted)
            {
                IsBusy = true;
                UndoGhostImage.Source = null;
                if (_startTimes.Any())
                {
                    // Teardown turns the open session into clips, so the clip previewed is the
                    // most recent one.
                    await CleanupCaptureResources();
                }
                if (_state.Clips.Any())
                {
                    var lastClip = _state.Clips.Last();
                    var file = await StorageFile.GetFileFromPathAsync(lastClip.VideoFilePath);
                    var vid = await MediaClip.CreateFromFileAsync(file);
                    lastClip.ToMediaClip(vid);
                    var comp = new MediaComposition();
                    comp.Clips.Add(vid);
                    // If the composition cannot be played, the clip's ghost image is shown
                    // instead.
                    try
                    {
                        var mss = comp.GenerateMediaStreamSource();
                        MediaElement.SetMediaStreamSource(mss);
                    }
                    catch
                    {
                        DispatcherEx.BeginInvoke(ShowUndoGhostImage);
                    }
                    // Span of the last clip on the bar. Example: a duration of 40,000,000 with a
                    // last clip edited 0..10,000,000 gives start 0.5 and end about 0.67, so the
                    // right margin is a third of the width.
                    var sizeDelta = _state.Duration - lastClip.EditEndTime - lastClip.EditStartTime;
                    var sizeTotal = _state.Duration;
                    var startPercent = sizeDelta / (double)MaxCaptureLengthTicks;
                    var endPercent = sizeTotal / (double)MaxCaptureLengthTicks;
                    UndoTimeRectangle.Margin = new Thickness(startPercent * WindowWidth, 0, (1 - endPercent) * WindowWidth, 0);
                    UndoTimeRectangle.Visibility = Visibility.Visible;
                }
                IsBusy = false;
            }
            else
            {
                if (_state.Clips.Any())
                {
                    // Removes the clip and saves the model; the cache is reset so progress rereads
                    // the shorter duration.
                    _state.Clips.RemoveAt(_state.Clips.Count - 1);
                    IsUndoEnabled = _state.Clips.Any();
                    await ApplicationSettings.Current.SetRecordingActiveVine(_state);
                    _pageStateTrimmedDurationCache = -1;
                    if (!IsRecording) { LoadState(); }
                }
            }
        }

        private async void ShowUndoGhostImage()
        {
            if (_state.Clips.LastOrDefault() != null)
            {
                var file = await StorageFile.GetFileFromPathAsync(_state.Clips.Last().GhostFilePath);
                var bitmap = await file.ToBitmap();
                UndoGhostImage.Source = bitmap;
            }
        }

        private void UndoCancel_PointerPressed(object sender, PointerRoutedEventArgs e)
        {
            // Pressing cancel restarts when the camera is stopped; releasing clears the highlight,
            // which also hides the span rectangle.
            if (!IsRecording) { LoadState(); }
        }

        private void UndoCancel_PointerReleased(object sender, PointerRoutedEventArgs e)
        {
            IsUndoHighlighted = false;
        }

        private void btnWrench_Click(object sender, RoutedEventArgs e)
        {
            if (ButtonTutorialState == ButtonsTutorialEnum.Tools)
            {
                ButtonTutorialState = ButtonsTutorialEnum.Done;
                ApplicationSettings.Current.ButtonsTutorialState = (int)ButtonTutorialState;
                UpdateTutorialButtons();
            }

            // Toggles the tools panel with the matching storyboard, after completing the tools
            // hint.
            if (IsExpanded) { Collapse.Begin(); }
            else { Expand.Begin(); }
            IsExpanded = !IsExpanded;
        }

        /// <summary>
        /// Switching commits the current session as clips and clears the session lists. It then
        /// reloads so the camera is rebuilt with the other device.
        /// </summary>
        private async void SwitchCamera_Click(object sender, RoutedEventArgs e)
        {
            IsCameraHighlighted = !IsCameraHighlighted;
            await CleanupCaptureResources();
            _startTimes = new List<long>();
            _endTimes = new List<long>();
            _ghosts = new List<string>();
            _pageStateTrimmedDurationCache = -1;
            LoadState();
        }

        private async void Drafts_Click(object sender, RoutedEventArgs e)
        {
            // Saves pending work as a draft or just tears down, and waits for that before opening
            // drafts with the current draft id.
            if (PendingChanges) { await TaskManager.CleanUpTasks.RunAtEndOfQueue(() => PrepareNavigating(false, SaveToDraftsAsync)); }
            else { await TaskManager.CleanUpTasks.RunAtEndOfQueue(() => PrepareNavigating(false)); }
            App.RootFrame.Navigate(typeof(DraftsView), _state.DraftId);
        }

        private void Grid_Click(object sender, RoutedEventArgs e)
        {
            IsGridHighlighted = !IsGridHighlighted;
        }
        
        private void FocusMode_Clicked(object sender, RoutedEventArgs e)
        {
            IsFocusModeHighlighted = !IsFocusModeHighlighted;
        }

        private async void Ghost_Click(object sender, RoutedEventArgs e)
        {
            IsGhostModeHighlighted = !IsGhostModeHighlighted;
            if (IsGhostModeHighlighted)
            {
                // Shows the latest ghost from this session, or else the last stored clip's ghost.
                if (_ghosts.Any()) { await UpdateGhostImgSrc(_ghosts.Last()); }
                else if (_state.Clips.Any()) { await UpdateGhostImgSrc(_state.Clips.Last().GhostFilePath); }
            }
        }

        private async Task UpdateGhostImgSrc(string filePath)
        {
            var file = await StorageFile.GetFileFromPathAsync(filePath);
            var bitmap = await file.ToBitmap();
            GhostImageSource = bitmap;
        }

        private void Torch_Click(object sender, RoutedEventArgs e)
        {
            IsTorchHighlighted = !IsTorchHighlighted;
            // Passes the new torch state to the camera helper.
            MediaCaptureHelper.TorchState(MediaCapture, IsTorchHighlighted);
        }
    }
}
