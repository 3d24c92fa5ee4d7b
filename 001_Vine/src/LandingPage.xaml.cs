/*
 * Runs the app's main shell: an inner HomeFrame that hosts the content pages, a top app bar,
 * settings-charm panes, and a popup viewer (DisplayPopup) that plays one post's video alongside
 * its comments and its like, repost, follow, save and delete buttons. Content pages open the
 * viewer through ShowPopup, ShowPicture or ShowActivityPicture. Opening the popup raises
 * DisplayPopup_Opened, which starts playback and runs the Check and Get helpers that set the
 * buttons, and DisplayPopup_Closed resets that state. While the viewer is open, the arrow buttons
 * and keys walk ScrollCollection, and the Back methods write like and repost results to the page
 * named by FromPage. Shared state lives in the static Current, in AuthUserHelper.Data for the
 * signed-in user, and in keyed settings read and written through StorageHelper.
 */
#pragma warning disable 1591

namespace Vine
{
    using System;
    using System.Threading.Tasks;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Runtime.InteropServices.WindowsRuntime;
    using Windows.Foundation;
    using Windows.Foundation.Collections;
    using Windows.UI;
    using Windows.UI.ApplicationSettings;
    using Windows.UI.Core;
    using Windows.UI.ViewManagement;
    using Windows.UI.Notifications;
    using Windows.UI.Popups;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Controls.Primitives;
    using Windows.UI.Xaml.Data;
    using Windows.UI.Xaml.Documents;
    using Windows.UI.Xaml.Input;
    using Windows.UI.Xaml.Media;
    using Windows.UI.Xaml.Media.Animation;
    using Windows.UI.Xaml.Media.Imaging;
    using Windows.UI.Xaml.Navigation;
    using Windows.Storage;
    using Windows.Networking.BackgroundTransfer;
    using Windows.System;
    using Microsoft.Live;
    using Windows.Security.Credentials;
    using Windows.Data.Xml.Dom;
    using Windows.ApplicationModel.Search;
    using Windows.ApplicationModel.DataTransfer;
    using Vine.Models;
    using Vine.UIModels;
    using System.Net.Http;
    using System.ComponentModel;
    using System.Collections.ObjectModel;
    using System.Windows.Input;
    using Callisto.Controls;

    public sealed partial class LandingPage : Page
    {
        /// <summary>
        /// Reads and writes the keyed settings this page uses: ISVIDEOLOOP, PINNEDLAUNCH,
        /// SEARCHLAUNCH, RATEREMIND and REMINDDATE.
        /// </summary>
        private StorageHelper SH = new StorageHelper();
        /// <summary>
        /// The constructor sets this to the newest instance, so other pages reach the shell through
        /// it, for example to call ShowPopup or ProcessQueryText. Building a second LandingPage
        /// replaces the reference.
        /// </summary>
        public static LandingPage Current;
        /// <summary>
        /// The model objects that make the server calls. MDM fetches and deletes posts, LM signs
        /// out and resets passwords, FUM follows, LUM likes, COM posts comments and RM adds and
        /// removes reposts. Each is created once with the page and reused for every post the viewer
        /// shows.
        /// </summary>
        private MediaDataModel MDM = new MediaDataModel();
        private LoginModel LM = new LoginModel();
        private FollowUnFollowModel FUM = new FollowUnFollowModel();
        private LikeUnlikeModel LUM = new LikeUnlikeModel();
        private CommentsModel COM = new CommentsModel();
        private RepostModel RM = new RepostModel();
        /// <summary>
        /// The last ShowPopup call fills these. FromPage names the page that opened the viewer, and
        /// BackLike, BackRepost and btnNext_Tapped use it to pick a page to call back into.
        /// FromListName is passed on only for Home. BackScroll decides whether stepping forward
        /// asks the source page for a longer list. DisplayPopup_Closed restores the defaults shown
        /// here.
        /// </summary>
        private string FromPage = string.Empty;
        private bool BackScroll = false;
        private string FromListName = string.Empty;
        /// <summary>
        /// When one of these is false, NewItemOpenTasks skips the follow or the like check for
        /// later items and those buttons keep their last state. DisplayPopup_Opened always runs
        /// both checks, and closing the viewer sets both back to true.
        /// </summary>
        private bool ChkFollows = true;
        private bool ChkLikes = true;
        /// <summary>
        /// Holds the ISVIDEOLOOP text as SetVideoLooping last read it.
        /// </summary>
        private string isVideoLoop;

        private Rect windowBounds;
        private double settingsWidth;

        /// <summary>
        /// settingsPopup and PrivacyPopup are created in the constructor and reused for every open
        /// of their settings-pane command.
        /// </summary>
        private Popup settingsPopup;
        private Popup aboutPopup;
        private Popup policyPopup;
        private Popup SharePopup;
        private Popup AccountsPopup;
        private Popup PrivacyPopup;

        /// <summary>
        /// ShowActivityPicture sets the flag together with a bare post id. DisplayPopup_Opened sees
        /// the flag, clears it, and fetches the post by IncomingActivityPicture before playing it.
        /// </summary>
        private bool isActivityPicture = false;
        private long IncomingActivityPicture;
        private StorageFile OriginalFile;

        /// <summary>
        /// This is the list that Next and Previous step through. It may be the caller's own
        /// collection object, so removals in btnDelete_Tapped change the caller's list too. For
        /// Home with 15 or more items it is a new collection of the first 15. btnNext_Tapped may
        /// replace it with the list a source page returns from MoveandLoad.
        /// </summary>
        private ObservableCollection<MediaDataItem> ScrollCollection;

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged Event
        /// </summary>
        /// <param name="propertyName">
        /// The name of the changed Property
        /// </param>
        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers this does nothing. The CommentsList setter calls it with its own
            // property name.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Subscribes this instance to the settings charm, key presses, window visibility and its
        /// own Loaded and Unloaded events. The settings and share subscriptions are removed only in
        /// onLogoutCommand. Size-change handling is attached on Loaded and detached on Unloaded, so
        /// it lasts only while the page is in the visual tree.
        /// </summary>
        public LandingPage()
        {
            this.InitializeComponent();
            Current = this;
            settingsPopup = new Popup();
            PrivacyPopup = new Popup();
            // The settings charm raises CommandsRequested each time it opens, so
            // onCommandsRequested builds the list again on every open, including the account-type
            // check.
            SettingsPane.GetForCurrentView().CommandsRequested += onCommandsRequested;
            this.KeyUp += LandingPage_KeyUp;
            Window.Current.VisibilityChanged += Current_VisibilityChanged;
            this.Loaded += PageLoaded;
            this.Unloaded += PageUnloaded;
        }

        private IncrementalSource<FlickrComment, CommentRecord> _CommentsList;
        /// <summary>
        /// The incremental comment source for the post in the viewer. GetComments replaces it for
        /// each post, and the setter raises PropertyChanged so bindings pick up the new instance.
        /// </summary>
        public IncrementalSource<FlickrComment, CommentRecord> CommentsList
        {
            get { return this._CommentsList; }
            set
            {
                this._CommentsList = value;
                this.OnPropertyChanged("CommentsList");
            }
        }

        /// <summary>
        /// Keyboard control for the viewer and the inner frame. Escape closes the viewer. Left and
        /// Right call the arrow-button handlers with null arguments, which those handlers never
        /// read; they take the current item from DisplayPopup.DataContext. Back steps the inner
        /// frame back unless Home is already showing.
        /// </summary>
        private void LandingPage_KeyUp(object sender, KeyRoutedEventArgs e)
        {
            try
            {
                switch (e.Key)
                {
                    case VirtualKey.Escape:
                        if (this.DisplayPopup.IsOpen)
                        {
                            this.DisplayPopup.IsOpen = false;
                        }
                        break;
                    case VirtualKey.Left:
                        this.btnPrevious_Tapped(null, null);
                        break;
                    case VirtualKey.Right:
                        this.btnNext_Tapped(null, null);
                        break;
                    case VirtualKey.Back:
                        // This class tells pages apart by the full type name that ToString returns
                        // for the frame's content, for example "Vine.Home". The same test appears
                        // in the navigation and refresh handlers below.
                        if (this.HomeFrame.Content.ToString() != "Vine.Home")
                        {
                            if (this.HomeFrame.CanGoBack)
                            {
                                this.HomeFrame.GoBack();
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Runs LoadSecondaryTile on every visibility change, whether the window is being shown or
        /// hidden. A PINNEDLAUNCH value stored at any point is therefore acted on at the next
        /// change.
        /// </summary>
        private void Current_VisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            try
            {
                LoadSecondaryTile();
            }
            catch (Exception ex)
            { }
        }

        private void PageUnloaded(object sender, RoutedEventArgs e)
        {
            Window.Current.SizeChanged -= Window_SizeChanged;
        }

        private void PageLoaded(object sender, RoutedEventArgs e)
        {
            // Subscribing on Loaded and unsubscribing on Unloaded keeps one handler for each time
            // the page is in the tree. Subscribing twice would run Window_SizeChanged twice per
            // change.
            Window.Current.SizeChanged += new WindowSizeChangedEventHandler(Window_SizeChanged);
        }

        /// <summary>
        /// Shows the full app bar when the view is full screen and the snapped bar otherwise. It
        /// runs only when the size changes, so until the first change both bars keep the visibility
        /// set in markup.
        /// </summary>
        private void Window_SizeChanged(object sender, WindowSizeChangedEventArgs e)
        {
            try
            {
                ApplicationView view = ApplicationView.GetForCurrentView();
                if (view.IsFullScreen)
                {
                    this.FullViewAppBar.Visibility = Visibility.Visible;
                    this.SnappedViewAppBar.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.FullViewAppBar.Visibility = Visibility.Collapsed;
                    this.SnappedViewAppBar.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Sets up the shell each time this page is navigated to. It loads Home into the inner
        /// frame, clears the app's tile and badge, registers for sharing and creates the video
        /// folders. It then checks for a pinned-user launch, the rating reminder and the loop
        /// setting. CreateFolders, LoadSecondaryTile and RatingReminder are async void: they start
        /// here but are not awaited, and they run on alongside the later steps.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            try
            {
                base.OnNavigatedTo(e);

                // Home is requested before LoadSecondaryTile starts. That method awaits a restore
                // before it navigates, so a pinned-user AuthorPage lands on top of Home in the
                // back stack.
                HomeFrame.Navigate(typeof(Home));
                TileUpdateManager.CreateTileUpdaterForApplication().Clear();
                BadgeUpdateManager.CreateBadgeUpdaterForApplication().Clear();
                // Each navigation to this page adds one DataRequested handler, and onLogoutCommand
                // removes one.
                this.RegisterForShare();
                this.CreateFolders();

                this.LoadSecondaryTile();

                this.RatingReminder();

                this.SetVideoLooping();
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Applies the ISVIDEOLOOP setting to the viewer's player. A missing or empty value is
        /// first stored as YES and looping is turned on. NO turns looping off and YES turns it on.
        /// Any other text leaves IsLooping unchanged.
        /// </summary>
        internal void SetVideoLooping()
        {
            try
            {
                isVideoLoop = SH.GetKeyValue<string>("ISVIDEOLOOP");
                if (string.IsNullOrEmpty(isVideoLoop))
                {
                    SH.SetKeyValue("ISVIDEOLOOP", "YES");
                    this.SMFPlay.IsLooping = true;
                }
                else if (isVideoLoop == "NO")
                {
                    this.SMFPlay.IsLooping = false;
                }
                else if (isVideoLoop == "YES")
                {
                    this.SMFPlay.IsLooping = true;
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// After this, ShareLinkHandler supplies the data whenever the share charm or
        /// btnShare_Tapped asks for it.
        /// </summary>
        private void RegisterForShare()
        {
            //Register for Share
            DataTransferManager dataTransferManager = DataTransferManager.GetForCurrentView();
            dataTransferManager.DataRequested += ShareLinkHandler;
        }

        /// <summary>
        /// The shared title and link come from the post currently in the viewer; with no post
        /// open there is nothing to share.
        /// </summary>
        private void ShareLinkHandler(DataTransferManager sender, DataRequestedEventArgs e)
        {
            DataRequest request = e.Request;
            MediaDataItem M = this.DisplayPopup.DataContext as MediaDataItem;
            if (M == null) return;
            DataPackage requestData = request.Data;
            requestData.Properties.Title = "Vine post by " + M.username;
            // shareUrl must be an absolute URI string, because new Uri rejects null or relative
            // text.
            requestData.SetWebLink(new Uri(M.shareUrl));
        }

        /// <summary>
        /// Creates a Vine folder in the Videos library with SavedVideos, Uploaded and Edited inside
        /// it. Each create sits in its own try. A folder that already exists makes only that step
        /// throw: FailIfExists here, and the default collision option of the one-argument calls
        /// also fails on an existing name. GetFolderAsync then reaches Vine whether it was just
        /// created or already there.
        /// </summary>
        private async void CreateFolders()
        {
            try
            {
                try
                {
                    await KnownFolders.VideosLibrary.CreateFolderAsync("Vine", CreationCollisionOption.FailIfExists);
                }
                catch (Exception ex)
                { }

                StorageFolder _Folder = await KnownFolders.VideosLibrary.GetFolderAsync("Vine");
                try
                {
                    await _Folder.CreateFolderAsync("SavedVideos");
                }
                catch (Exception ex)
                { }

                try
                {
                    await _Folder.CreateFolderAsync("Uploaded");
                }
                catch (Exception ex)
                { }

                try
                {
                    await _Folder.CreateFolderAsync("Edited");
                }
                catch (Exception ex)
                { }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Empties PinnedUserHelper.Data and awaits its Restore for type AuthUser. Any exception is
        /// swallowed.
        /// </summary>
        private async void LoadData()
        {
            try
            {
                PinnedUserHelper.Data.Clear();
                await PinnedUserHelper.Restore<AuthUser>();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Routes a search query according to what the inner frame shows. An open SearchPage
        /// processes the query in place. Splash gets no navigation; the text is stored under
        /// SEARCHLAUNCH instead. Any other page leads to SearchPage with the text as its navigation
        /// parameter.
        /// </summary>
        internal void ProcessQueryText(string SearchText)
        {
            try
            {
                string ContentCheck = this.HomeFrame.Content.ToString();
                if (ContentCheck != "Vine.SearchPage")
                {
                    if (this.HomeFrame.Content.ToString() == "Vine.Splash")
                    {
                        SH.SetKeyValue("SEARCHLAUNCH", SearchText);
                    }
                    else
                        this.HomeFrame.Navigate(typeof(SearchPage), SearchText);
                }
                else
                {
                    SearchPage.Current.ProcessRequest(SearchText);
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Handles a launch from a pinned-user tile. It restores PinnedUserHelper.Data first,
        /// because the lookup below searches that data. When PINNEDLAUNCH holds a nonzero user id,
        /// the method finds that user among the pinned entries and opens AuthorPage with a
        /// UserInfoData copied field by field. A value of zero does nothing.
        /// </summary>
        internal async void LoadSecondaryTile()
        {
            try
            {
                PinnedUserHelper.Data.Clear();
                await PinnedUserHelper.Restore<PinnedUserData>();


                long User_Id = SH.GetKeyValue<long>("PINNEDLAUNCH");
                if (User_Id != 0)
                {
                    // The key is deleted before navigating, so a later visibility change, which
                    // calls this method again, does not reopen the same author.
                    SH.DeleteKeyValue("PINNEDLAUNCH");
                    // If no pinned entry has this id, FirstOrDefault yields null and the property
                    // reads below throw. The catch then ends the method with the key already
                    // deleted and no navigation.
                    var PinnedUser = PinnedUserHelper.Data.Where(x => x.userId == User_Id).FirstOrDefault();
                    UserInfoData UserInfo = new UserInfoData
                    {
                        avatarUrl = PinnedUser.avatarUrl,
                        followerCount = PinnedUser.followerCount,
                        followingCount = PinnedUser.followingCount,
                        postCount = PinnedUser.postCount,
                        userId = PinnedUser.userId,
                        username = PinnedUser.username,
                        description = PinnedUser.description,
                    };

                    this.HomeFrame.Navigate(typeof(AuthorPage), UserInfo);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Decides whether to show the rating prompt. An empty RATEREMIND, or YES, keeps the
        /// reminder active; NO stops it for good. On the first run with no REMINDDATE, the current
        /// time is stored as the start, so the prompt can first appear seven days later.
        /// </summary>
        private async void RatingReminder()
        {
            try
            {
                var previousSetting = SH.GetKeyValue<string>("RATEREMIND");

                if (previousSetting == null || previousSetting == string.Empty || previousSetting == "" || previousSetting == "YES")
                {
                    var RemindDateSetting = SH.GetKeyValue<string>("REMINDDATE");
                    DateTime StartDay;

                    if (RemindDateSetting != null)
                    {
                        // Parses the text that DateTime.Now.ToString() wrote below; both calls use
                        // the current culture.
                        StartDay = DateTime.Parse(RemindDateSetting);
                    }
                    else
                    {
                        StartDay = DateTime.Now; SH.SetKeyValue("REMINDDATE", DateTime.Now.ToString());
                    }

                    DateTime EndDay = DateTime.Now;
                    // Example: a start 7 days and 1 hour ago gives TotalDays of about 7.04, so the
                    // dialog shows. A start 6 days and 23 hours ago gives about 6.96, and nothing
                    // happens.
                    TimeSpan NoOfDays = EndDay - StartDay;
                    double NoOfDayCount = NoOfDays.TotalDays;
                    if (NoOfDayCount >= 7)
                    {
                        MessageDialog MD = new MessageDialog("Thanks for using PrimeVine. We would like to know how satisfied are you with the app. Please take a moment to rate PrimeVine in the Windows Store.", "Rate PrimeVine");
                        // Ids 1, 2 and 3 tag the three buttons, and the branches below test them.
                        // DefaultCommandIndex is zero-based, so 2 makes the third button, rate
                        // now, the default.
                        MD.Commands.Add(new UICommand("Don't Remind me", null, 1));
                        MD.Commands.Add(new UICommand("May be Later", null, 2));
                        MD.Commands.Add(new UICommand("rate Now", null, 3));
                        MD.DefaultCommandIndex = 2;

                        var result = await MD.ShowAsync();
                        var Command = result as UICommand;
                        if (Command != null)
                        {
                            // Both rate now and don't remind store NO, which ends all later
                            // prompts. Maybe later resets REMINDDATE to now, so the next prompt
                            // comes no sooner than seven days after this one.
                            if ((int)Command.Id == 3)
                            {
                                this.SH.SetKeyValue("RATEREMIND", "NO");
                                await Windows.System.Launcher.LaunchUriAsync(new Uri("ms-windows-store:REVIEW?PFN=YOUR_PACKAGE_FAMILY_NAME"));
                            }
                            if ((int)Command.Id == 2)
                            {
                                this.SH.SetKeyValue("REMINDDATE", DateTime.Now.ToString());
                                this.SH.SetKeyValue("RATEREMIND", "YES");
                            }
                            if ((int)Command.Id == 1)
                            {
                                this.SH.SetKeyValue("RATEREMIND", "NO");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Fills the settings charm with Configure, Privacy policy and Sign out on every open.
        /// Reset password is added only when the signed-in account_type is VINE. Each
        /// SettingsCommand pairs an id and a label with one of the handlers below.
        /// </summary>
        private void onCommandsRequested(SettingsPane settingsPane, SettingsPaneCommandsRequestedEventArgs eventArgs)
        {
            UICommandInvokedHandler DefaultsCommand = new UICommandInvokedHandler(onSettingsCommand);
            UICommandInvokedHandler policyCommand = new UICommandInvokedHandler(onpolicyCommand);
            UICommandInvokedHandler LogoutCommand = new UICommandInvokedHandler(onLogoutCommand);
            UICommandInvokedHandler changePasswordCommand = new UICommandInvokedHandler(this.changePasswordCommand);

            SettingsCommand DefaultsSettingsCommand = new SettingsCommand("DefaultsId", "Configure", DefaultsCommand);
            SettingsCommand PolicySettingsCommand = new SettingsCommand("PolicyId", "Privacy policy", policyCommand);
            SettingsCommand Logout = new SettingsCommand("LogoutId", "Sign out", LogoutCommand);
            SettingsCommand changePassword = new SettingsCommand("PasswordId", "Reset password", changePasswordCommand);

            eventArgs.Request.ApplicationCommands.Add(DefaultsSettingsCommand);
            eventArgs.Request.ApplicationCommands.Add(PolicySettingsCommand);
            eventArgs.Request.ApplicationCommands.Add(Logout);
            if (AuthUserHelper.Data.account_type == "VINE")
            {
                eventArgs.Request.ApplicationCommands.Add(changePassword);
            }
        }

        /// <summary>
        /// Signs out. It removes the saved vault credential for "Vine-" plus the email, awaits the
        /// server logout, blanks every field of AuthUserHelper.Data and saves it, unhooks the charm
        /// handlers, and returns the outer frame to the page before this one. If Logout throws, the
        /// outer catch skips all the later steps, and local data and handlers stay as they were.
        /// </summary>
        internal async void onLogoutCommand(IUICommand command)
        {
            try
            {
                PasswordVault vault = new PasswordVault();
                try
                {
                    // The resource name is built from the email, so this lookup must run before
                    // the email is cleared below. A missing credential makes this block throw, and
                    // the inner catch lets sign-out continue.
                    var savedCredentials = vault.FindAllByResource("Vine-" + AuthUserHelper.Data.email).FirstOrDefault();
                    vault.Remove(savedCredentials);
                }
                catch (Exception ex)
                { }

                await this.LM.Logout();

                AuthUserHelper.Data.authoredPostCount = 0;
                AuthUserHelper.Data.avatarUrl = string.Empty;
                AuthUserHelper.Data.blocked = 0;
                AuthUserHelper.Data.blocking = 0;
                AuthUserHelper.Data.edition = string.Empty;
                AuthUserHelper.Data.email = string.Empty;
                AuthUserHelper.Data.explicitContent = 0;
                AuthUserHelper.Data.facebookConnected = 0;
                AuthUserHelper.Data.followerCount = 0;
                AuthUserHelper.Data.following = 0;
                AuthUserHelper.Data.followingCount = 0;
                AuthUserHelper.Data.includePromoted = 0;
                AuthUserHelper.Data.likeCount = 0;
                AuthUserHelper.Data.location = string.Empty;
                AuthUserHelper.Data.phoneNumber = string.Empty;
                AuthUserHelper.Data.postCount = 0;
                AuthUserHelper.Data.@private = 0;
                AuthUserHelper.Data.repostsEnabled = 0;
                AuthUserHelper.Data.twitterConnected = 0;
                AuthUserHelper.Data.twitterId = string.Empty;
                AuthUserHelper.Data.userId = 0;
                AuthUserHelper.Data.username = string.Empty;
                AuthUserHelper.Data.verified = 0;
                AuthUserHelper.Data.session_key = string.Empty;
                AuthUserHelper.Data.account_type = string.Empty;
                AuthUserHelper.Data.twit_id = string.Empty;
                AuthUserHelper.Data.twit_secret = string.Empty;
                AuthUserHelper.Data.twit_token = string.Empty;
                // The blanked record is saved only after every field has been reset. The stored
                // user then keeps no session, account or token values.
                await AuthUserHelper.Save<AuthUser>();

                // The charms stop asking this page, which the next sign-in replaces with a new one.
                SettingsPane.GetForCurrentView().CommandsRequested -= onCommandsRequested;
                DataTransferManager.GetForCurrentView().DataRequested -= ShareLinkHandler;

                this.Frame.GoBack();
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Shows SettingsPage in a light-dismiss popup 346 wide and as tall as the window. The
        /// popup slides in from, and sits against, whichever edge the settings pane uses. On the
        /// right edge, Left is the window width minus 346: a 1366-wide window gives 1020. On the
        /// left edge it is 0.
        /// </summary>
        internal void onSettingsCommand(IUICommand command)
        {
            try
            {
                settingsPopup.IsLightDismissEnabled = true;
                settingsPopup.Width = 346;
                settingsPopup.Height = Window.Current.Bounds.Height;
                // Assigning a new TransitionCollection on each open replaces the old one, so
                // repeated opens do not stack transitions.
                settingsPopup.ChildTransitions = new TransitionCollection();
                settingsPopup.ChildTransitions.Add(new PaneThemeTransition()
                {
                    Edge = (SettingsPane.Edge == SettingsEdgeLocation.Right) ?
                              EdgeTransitionLocation.Right :
                              EdgeTransitionLocation.Left
                });

                SettingsPage mypane = new SettingsPage();
                mypane.Width = 346;
                mypane.Height = Window.Current.Bounds.Height;
                // A new SettingsPage is built for each open and replaces the previous child, so
                // the pane starts from a fresh state every time.
                settingsPopup.Child = mypane;
                settingsPopup.SetValue(Canvas.LeftProperty, SettingsPane.Edge == SettingsEdgeLocation.Right ? (Window.Current.Bounds.Width - 346) : 0);
                settingsPopup.SetValue(Canvas.TopProperty, 0);
                settingsPopup.IsOpen = true;
            }
            catch (Exception ex)
            { }
        }

        internal void onaboutCommand(IUICommand command)
        {
        }

        /// <summary>
        /// Uses the same layout and edge placement as onSettingsCommand, but puts a PrivacyPolicy
        /// page into the reused PrivacyPopup.
        /// </summary>
        internal void onpolicyCommand(IUICommand command)
        {
            try
            {
                PrivacyPopup.IsLightDismissEnabled = true;
                PrivacyPopup.Width = 346;
                PrivacyPopup.Height = Window.Current.Bounds.Height;
                PrivacyPopup.ChildTransitions = new TransitionCollection();
                PrivacyPopup.ChildTransitions.Add(new PaneThemeTransition()
                {
                    Edge = (SettingsPane.Edge == SettingsEdgeLocation.Right) ?
                              EdgeTransitionLocation.Right :
                              EdgeTransitionLocation.Left
                });

                PrivacyPolicy mypane = new PrivacyPolicy();
                mypane.Width = 346;
                mypane.Height = Window.Current.Bounds.Height;
                PrivacyPopup.Child = mypane;
                PrivacyPopup.SetValue(Canvas.LeftProperty, SettingsPane.Edge == SettingsEdgeLocation.Right ? (Window.Current.Bounds.Width - 346) : 0);
                PrivacyPopup.SetValue(Canvas.TopProperty, 0);
                PrivacyPopup.IsOpen = true;
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Opens the reset-password dialog; btnResetPassword_Click handles its button.
        /// </summary>
        internal void changePasswordCommand(IUICommand command)
        {
            try
            {
                this.ResetPasswordDialog.IsOpen = true;
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Does nothing while the email box is empty. Otherwise it hides the dialog and asks for
        /// confirmation. On Ok it calls LM.ResetPassword with the typed email. Cancel and a failed
        /// reset both reopen the dialog with the text still in it. A successful reset leaves the
        /// dialog closed.
        /// </summary>
        private async void btnResetPassword_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(this.txtResetEmail.Text))
                {
                    this.ResetPasswordDialog.IsOpen = false;
                    var dlg = new MessageDialog("Are you sure you want to reset your password?", "Vine");
                    dlg.Commands.Add(new UICommand("Cancel", null, 1));
                    dlg.Commands.Add(new UICommand("Ok", null, 2));
                    var result = await dlg.ShowAsync();
                    var Command = result as UICommand;
                    if (Command != null)
                    {
                        if ((int)Command.Id == 1)
                        {
                            this.ResetPasswordDialog.IsOpen = true;
                            return;
                        }
                        if ((int)Command.Id == 2)
                        {
                            var response = await this.LM.ResetPassword(this.txtResetEmail.Text);
                            // Only HTTP 200 counts as success; any other status shows the failure
                            // message.
                            if (response.StatusCode == System.Net.HttpStatusCode.OK)
                            {
                                var dlgSuccess = new MessageDialog("Your password has been successfully reset. Please check your email.", "Vine");
                                dlgSuccess.Commands.Add(new UICommand("Ok", null, 1));
                                await dlgSuccess.ShowAsync();
                            }
                            else
                            {
                                var dlgFailure = new MessageDialog("Unable to reset your password at this time. Please try again later.", "Vine");
                                dlgFailure.Commands.Add(new UICommand("Ok", null, 1));
                                var resultFailure = await dlgFailure.ShowAsync();

                                var Commands = resultFailure as UICommand;
                                if (Commands != null)
                                {
                                    if ((int)Commands.Id == 1)
                                    {
                                        this.ResetPasswordDialog.IsOpen = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Opens the viewer on a single post with no list, so both arrow buttons are hidden.
        /// FromPage is not set here: it keeps the value left by the last ShowPopup, which is empty
        /// after a close, and BackLike and BackRepost then update no page.
        /// </summary>
        internal void ShowPicture(MediaDataItem M)
        {
            try
            {
                // HideGrid is visible while the viewer is open; DisplayPopup_Closed collapses it
                // again.
                this.HideGrid.Visibility = Visibility.Visible;
                this.DisplayPopup.DataContext = M;
                this.DisplayPopup.IsOpen = true;
                this.btnNext.Visibility = Visibility.Collapsed;
                this.btnPrevious.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Opens the viewer on M within a list from a content page. It stores the source page, list
        /// name and options that the later write-backs and paging rely on.
        /// </summary>
        internal void ShowPopup(ObservableCollection<MediaDataItem> collection, MediaDataItem M, bool isCBackScroll, string Page, string listName, bool isCheckFollow, bool isChkLikes)
        {
            try
            {
                BackScroll = isCBackScroll;
                FromPage = Page;
                FromListName = listName;
                ChkFollows = isCheckFollow;
                ChkLikes = isChkLikes;
                this.HideGrid.Visibility = Visibility.Visible;
                if (Page == "Home")
                {
                    // From Home, at most the first 15 items can be stepped through. 20 items give
                    // a new collection of 15, exactly 15 also take this copy path, and 10 items
                    // use Home's list object as it is.
                    if (collection.Count >= 15)
                    {
                        ScrollCollection = new ObservableCollection<MediaDataItem>(collection.Take(15));
                    }
                    else
                    {
                        ScrollCollection = collection;
                    }
                }
                else
                {
                    ScrollCollection = collection;
                }

                // DataContext is cleared first, so that assigning M is a real change even when M
                // is the item already shown.
                this.DisplayPopup.DataContext = null;
                this.DisplayPopup.DataContext = M;
                this.DisplayPopup.IsOpen = true;

                int mItm = ScrollCollection.IndexOf(M);
                // The next arrow is shown when an item follows, so the last item has none.
                // Previous is shown only past the first position, and an item not found in the
                // list (index -1) is treated like the first.
                if (mItm > 0)
                {
                    this.btnNext.Visibility = mItm + 1 < ScrollCollection.Count ? Visibility.Visible : Visibility.Collapsed;
                    this.btnPrevious.Visibility = Visibility.Visible;
                }
                else
                {
                    this.btnNext.Visibility = mItm + 1 < ScrollCollection.Count ? Visibility.Visible : Visibility.Collapsed;
                    this.btnPrevious.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Opens the viewer for a post known only by its id. DisplayPopup_Opened reads the stored
        /// id and the flag to fetch the post. DataContext keeps its previous value until that fetch
        /// replaces it.
        /// </summary>
        internal void ShowActivityPicture(long PostId)
        {
            try
            {
                this.IncomingActivityPicture = PostId;
                this.HideGrid.Visibility = Visibility.Visible;
                this.DisplayPopup.IsOpen = true;
                this.btnNext.Visibility = Visibility.Collapsed;
                this.btnPrevious.Visibility = Visibility.Collapsed;
                this.isActivityPicture = true;
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Starts a post's display each time the viewer opens. For an activity open, it first
        /// fetches the post by id with the progress ring shown; otherwise it takes the post from
        /// DataContext. It then plays the video, shows the signed-in user's avatar, and runs the
        /// follow, like, repost, delete, comments, likes and saved checks. Unlike NewItemOpenTasks,
        /// it always runs CheckFollow and CheckLike.
        /// </summary>
        private async void DisplayPopup_Opened(object sender, object e)
        {
            try
            {
                MediaDataItem M;
                BitmapImage bitmapImage;
                if (this.isActivityPicture)
                {
                    this.progressPicture.IsActive = true;
                    // The flag is cleared before the fetch, so a later ordinary open takes the
                    // DataContext path.
                    this.isActivityPicture = false;
                    // GetSingleMediaInfo returns null on an exception. The videoUrl read below
                    // then throws, and the catch ends the method with nothing playing.
                    M = await this.GetSingleMediaInfo();
                    this.DisplayPopup.DataContext = M;
                    this.progressPicture.IsActive = false;
                }
                else
                {
                    M = this.DisplayPopup.DataContext as MediaDataItem;
                }

                this.SMFPlay.Visibility = Visibility.Visible;
                this.SMFPlay.Source = new Uri(M.videoUrl);
                this.SMFPlay.Play();

                bitmapImage = new BitmapImage();
                // ImgUserImage shows the signed-in user's avatar from AuthUserHelper, not the post
                // author's.
                bitmapImage.UriSource = new Uri(AuthUserHelper.Data.avatarUrl);
                this.ImgUserImage.Source = bitmapImage;

                // The async void helpers among these start in this order but are not awaited, so
                // they run concurrently. Each one sets only its own buttons and progress ring.
                this.CheckFollow(M);
                this.CheckLike(M);
                this.CheckRepost(M);
                this.CheckDelete(M);
                this.GetComments(M);
                this.GetLikes(M);
                this.GetSaved(M);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Fetches one post by IncomingActivityPicture and deserializes the JSON into
        /// MediaDataRootObject. It fills in the display fields the viewer binds to. When the status
        /// is not 200 or no record comes back, it returns a new empty MediaDataItem. When several
        /// records come back, it returns the last one. On any exception it returns null.
        /// </summary>
        private async Task<MediaDataItem> GetSingleMediaInfo()
        {
            MediaDataItem singleMedia = new MediaDataItem();

            try
            {
                var response = await this.MDM.GetSingleMedia(this.IncomingActivityPicture);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    var ByteArray = Encoding.UTF8.GetBytes(content);
                    var MS = new System.IO.MemoryStream(ByteArray);
                    var serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(MediaDataRootObject));
                    var returnData = (MediaDataRootObject)serializer.ReadObject(MS);
                    foreach (MediaDataItem RO in returnData.data.records)
                    {
                        // Example: a like count of 1234 formats as "1,234". A count of 0 formats
                        // as an empty string, because "#,##" prints no digits for zero. A missing
                        // likes object gives "0".
                        RO.final_like_count = RO.likes == null ? "0" : RO.likes.count.ToString("#,##");
                        // GetDate turns the parsed creation time into display text. DateTime.Parse
                        // throws on text it cannot read, which leads to the null return.
                        RO.created_time_display = this.MDM.GetDate(DateTime.Parse(RO.created));
                        if (RO.liked == 1)
                        {
                            RO.is_like_visible = Visibility.Visible;
                        }
                        else
                        {
                            RO.is_like_visible = Visibility.Collapsed;
                        }
                        singleMedia = RO;
                    }
                }

                return singleMedia;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Resets the viewer for its next open. It clears the post, the comment box and the
        /// comments, stops the video by removing its source, and returns the buttons to their
        /// defaults. It also restores ChkFollows, ChkLikes, FromPage, FromListName and BackScroll.
        /// ScrollCollection is kept.
        /// </summary>
        private void DisplayPopup_Closed(object sender, object e)
        {
            try
            {
                this.DisplayPopup.DataContext = null;
                this.txtComment.Text = "";
                this.HideGrid.Visibility = Visibility.Collapsed;
                if (this.CommentsList != null) this.CommentsList.Clear();
                this.lstComments.ItemsSource = null;
                this.SMFPlay.Visibility = Visibility.Collapsed;
                this.SMFPlay.Source = null;
                this.btnFollow.Visibility = Visibility.Visible;
                this.btnUnfollow.Visibility = Visibility.Collapsed;
                this.btnCancelRequest.Visibility = Visibility.Collapsed;
                this.btnLike.Visibility = Visibility.Visible;
                this.btnDislike.Visibility = Visibility.Collapsed;
                this.btnNext.Visibility = Visibility.Collapsed;
                this.btnPrevious.Visibility = Visibility.Collapsed;
                this.btnSave.Visibility = Visibility.Collapsed;
                // Saved shows by default until GetSaved runs on the next open and sets the real
                // state.
                this.btnSaved.Visibility = Visibility.Visible;
                ChkFollows = true;
                ChkLikes = true;
                this.FromPage = string.Empty;
                this.FromListName = string.Empty;
                this.BackScroll = false;
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Moves the viewer to the next item of ScrollCollection. An advert placeholder (postId AD1
        /// to AD4) is skipped by taking the item after it. The arrows are then set from the new
        /// position. When BackScroll is set, the source page's MoveandLoad receives the new item,
        /// and the list it returns becomes ScrollCollection.
        /// </summary>
        private void btnNext_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                MediaDataItem M = this.DisplayPopup.DataContext as MediaDataItem;
                int mItm = ScrollCollection.IndexOf(M);
                if (mItm + 1 < ScrollCollection.Count)
                {
                    MediaDataItem objItem = ScrollCollection.ElementAt(mItm + 1);

                    // Example: at index 3 with AD2 at index 4, the item at index 5 opens. Only one
                    // placeholder is skipped. If the placeholder is last, ElementAt throws and the
                    // catch leaves the current item showing.
                    if (objItem.postId == "AD1" || objItem.postId == "AD2" || objItem.postId == "AD3" || objItem.postId == "AD4")
                    {
                        var ni = ScrollCollection.IndexOf(objItem);
                        objItem = ScrollCollection.ElementAt(ni + 1);
                        if (objItem != null)
                        {
                            this.NewItemOpenTasks(objItem);
                        }
                    }
                    else
                    {
                        this.NewItemOpenTasks(objItem);
                    }

                    // The arrow states come from objItem's own index, so after a skip they reflect
                    // the item actually opened.
                    int oI = ScrollCollection.IndexOf(objItem);
                    if (oI > 0)
                    {
                        this.btnPrevious.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.btnPrevious.Visibility = Visibility.Collapsed;
                    }

                    if (oI + 1 < ScrollCollection.Count)
                    {
                        this.btnNext.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.btnNext.Visibility = Visibility.Collapsed;
                    }

                    // MoveandLoad runs after the arrows are set, and the list it returns is what
                    // the next tap steps through.
                    if (BackScroll)
                    {
                        // Home has no branch here, so for a viewer opened from Home, BackScroll
                        // changes nothing in this handler.
                        if (FromPage == "TimeLinePage")
                        {
                            ScrollCollection = TimeLinePage.Current.MoveandLoad(objItem);
                        }
                        else if (FromPage == "PopularPage")
                        {
                            ScrollCollection = PopularPage.Current.MoveandLoad(objItem);
                        }
                        else if (FromPage == "AuthorPage")
                        {
                            ScrollCollection = AuthorPage.Current.MoveandLoad(objItem);
                        }
                        else if (FromPage == "TagPage")
                        {
                            ScrollCollection = TagPage.Current.MoveandLoad(objItem);
                        }
                        else if (FromPage == "ChannelPage")
                        {
                            ScrollCollection = ChannelPage.Current.MoveandLoad(objItem);
                        }
                        else if (FromPage == "ProfilePage")
                        {
                            ScrollCollection = ProfilePage.Current.MoveandLoad(objItem);
                        }
                    }
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Steps toward the start of the list, the mirror of btnNext_Tapped. It moves one item
        /// back, skips a single placeholder by taking the item before it, and sets the arrows. It
        /// never calls MoveandLoad.
        /// </summary>
        private void btnPrevious_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                MediaDataItem M = this.DisplayPopup.DataContext as MediaDataItem;
                int mItm = ScrollCollection.IndexOf(M);
                if (mItm > 0)
                {
                    MediaDataItem objItem = ScrollCollection.ElementAt(mItm - 1);

                    // Example: at index 1 with a placeholder at index 0, ElementAt(-1) throws, and
                    // the catch keeps the current item showing.
                    if (objItem.postId == "AD1" || objItem.postId == "AD2" || objItem.postId == "AD3" || objItem.postId == "AD4")
                    {
                        var ni = ScrollCollection.IndexOf(objItem);
                        objItem = ScrollCollection.ElementAt(ni - 1);
                        if (objItem != null)
                        {
                            this.NewItemOpenTasks(objItem);
                        }
                    }
                    else
                    {
                        this.NewItemOpenTasks(objItem);
                    }

                    int oI = ScrollCollection.IndexOf(objItem);
                    if (oI > 0)
                    {
                        this.btnPrevious.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.btnPrevious.Visibility = Visibility.Collapsed;
                    }

                    if (oI + 1 < ScrollCollection.Count)
                    {
                        this.btnNext.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.btnNext.Visibility = Visibility.Collapsed;
                    }
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Switches the open viewer to another post without closing it. It clears the old post's
        /// comment text, comments and video, binds M, plays M's video and runs the checks. The
        /// follow and like checks run only when ChkFollows and ChkLikes allow them.
        /// </summary>
        private void NewItemOpenTasks(MediaDataItem M)
        {
            try
            {
                this.DisplayPopup.DataContext = null;
                this.txtComment.Text = "";
                CommentsList.Clear();
                this.lstComments.ItemsSource = null;
                this.SMFPlay.Visibility = Visibility.Collapsed;
                this.SMFPlay.Source = null;

                this.DisplayPopup.DataContext = M;
                
                this.SMFPlay.Visibility = Visibility.Visible;
                this.SMFPlay.Source = new Uri(M.videoUrl);
                this.SMFPlay.Play();

                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.UriSource = new Uri(AuthUserHelper.Data.avatarUrl);
                this.ImgUserImage.Source = bitmapImage;

                if (this.ChkFollows)
                {
                    this.CheckFollow(M);
                }

                if (this.ChkLikes)
                {
                    this.CheckLike(M);
                }

                this.CheckDelete(M);
                this.CheckRepost(M);
                this.GetComments(M);
                this.GetLikes(M);
                this.GetSaved(M);
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Loads the comments for M. It builds a new IncrementalSource on App.ApiUrl plus
        /// "posts/{postId}/comments"; postId 42 gives "posts/42/comments". It asks for more items
        /// with a count of 1, hooks the change event and binds the source to lstComments. The ring
        /// turns off after binding, or in the catch on failure.
        /// </summary>
        private async void GetComments(MediaDataItem M)
        {
            try
            {
                progressComment.IsActive = true;
                string URL = App.ApiUrl + "posts/" + M.postId + "/comments";
                if (CommentsList != null)
                {
                    // The old source is emptied before it is replaced, so the bound list shows
                    // nothing stale while the new one loads.
                    this.CommentsList.Clear();
                }
                this.CommentsList = new IncrementalSource<FlickrComment, CommentRecord>(URL);
                await CommentsList.LoadMoreItemsAsync(1);
                // The handler is attached after the first load, so it reacts only to loads that
                // happen later.
                this.CommentsList.CollectionChanged += CommentsList_CollectionChanged;
                // ItemsSource is set to null first, so the list rebinds even when the same object
                // is assigned again.
                this.lstComments.ItemsSource = null;
                this.lstComments.ItemsSource = this.CommentsList;
                this.progressComment.IsActive = false;
            }
            catch (Exception ex)
            {
                progressComment.IsActive = false;
            }
        }

        void CommentsList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            try
            {
                // Turns the comment ring off once the source holds at least one comment.
                if (CommentsList.Count > 0)
                {
                    progressComment.IsActive = false;
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void GetLikes(MediaDataItem M)
        {
        }

        /// <summary>
        /// Shows Save or Saved depending on whether "{username}-{postId}.mp4" exists in
        /// Vine\SavedVideos, the same name that btnSave_Tapped writes. User abc and post 7 give
        /// "abc-7.mp4". Failing to reach either folder also shows Save.
        /// </summary>
        private async void GetSaved(MediaDataItem M)
        {
            try
            {
                StorageFolder fl = await KnownFolders.VideosLibrary.GetFolderAsync("Vine");
                StorageFolder flSavedVideos = await fl.GetFolderAsync("SavedVideos");

                try
                {
                    await flSavedVideos.GetFileAsync(M.username + "-" + M.postId + ".mp4");
                    this.btnSave.Visibility = Visibility.Collapsed;
                    this.btnSaved.Visibility = Visibility.Visible;
                }
                catch (Exception ex)
                {
                    this.btnSave.Visibility = Visibility.Visible;
                    this.btnSaved.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                this.btnSave.Visibility = Visibility.Visible;
                this.btnSaved.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Sets the like buttons from the post's own liked flag, where 1 means liked. No server
        /// call is made, so the ring is switched on and off within the same call.
        /// </summary>
        private void CheckLike(MediaDataItem M)
        {
            try
            {
                this.progressLike.IsActive = true;
                if (M.liked == 1)
                {
                    this.btnLike.Visibility = Visibility.Collapsed;
                    this.btnDislike.Visibility = Visibility.Visible;
                }
                else
                {
                    this.btnLike.Visibility = Visibility.Visible;
                    this.btnDislike.Visibility = Visibility.Collapsed;
                }
                this.progressLike.IsActive = false;
            }
            catch (Exception ex)
            {
                this.progressLike.IsActive = false;
            }
        }

        /// <summary>
        /// A myRepostId of 0 means the signed-in user has not reposted this post. Any other value
        /// is the repost id that btnRePosted_Tapped sends back to remove the repost. This check
        /// shares progressLike with the like checks.
        /// </summary>
        private void CheckRepost(MediaDataItem M)
        {
            try
            {
                this.progressLike.IsActive = true;
                if (M.myRepostId == 0)
                {
                    this.btnRePost.Visibility = Visibility.Visible;
                    this.btnRePosted.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.btnRePost.Visibility = Visibility.Collapsed;
                    this.btnRePosted.Visibility = Visibility.Visible;
                }
                this.progressLike.IsActive = false;
            }
            catch (Exception ex)
            {
                this.progressLike.IsActive = false;
            }
        }

        /// <summary>
        /// Reads following from the fetched author, where 1 shows Unfollow and any other value
        /// shows Follow. A network or parsing failure leaves the buttons unchanged and only stops
        /// the ring.
        /// </summary>
        private async void CheckFollow(MediaDataItem M)
        {
            try
            {
                this.progressFollow.IsActive = true;
                // The author's profile, as seen by the signed-in user, says whether they follow.
                var response = await new UserInfoModel().GetUserInfo(Convert.ToInt64(M.userId));
                var ByteArray = Encoding.UTF8.GetBytes(await response.Content.ReadAsStringAsync());
                var serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(UserInfoRootObject));
                var author = (UserInfoRootObject)serializer.ReadObject(new System.IO.MemoryStream(ByteArray));
                this.btnFollow.Visibility = author.data.following == 1 ? Visibility.Collapsed : Visibility.Visible;
                this.btnUnfollow.Visibility = author.data.following == 1 ? Visibility.Visible : Visibility.Collapsed;
                this.progressFollow.IsActive = false;
            }
            catch (Exception ex)
            {
                this.progressFollow.IsActive = false;
            }
        }

        private async void CheckDelete(MediaDataItem M)
        {
            try
            {
                // Delete is offered only on the signed-in user's own posts. The post's userId text
                // is converted to long and compared with AuthUserHelper's id. Text that is not a
                // number throws and leaves the button as it was.
                if (Convert.ToInt64(M.userId) == AuthUserHelper.Data.userId)
                {
                    this.btnDelete.Visibility = Visibility.Visible;
                }
                else
                {
                    this.btnDelete.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Handles a comment author's link. It builds a minimal UserInfoData with avatar, id and
        /// name from the CommentRecord behind the link, closes the viewer, and opens AuthorPage in
        /// the inner frame.
        /// </summary>
        private void AuthorName_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var Cr = (sender as HyperlinkButton).DataContext as CommentRecord;
                UserInfoData U = new UserInfoData
                {
                    avatarUrl = Cr.avatarUrl,
                    userId = Convert.ToInt64(Cr.userId),
                    username = Cr.username,
                };

                this.DisplayPopup.IsOpen = false;
                HomeFrame.Navigate(typeof(AuthorPage), U);
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Works like AuthorName_Click, but the link's DataContext is the post, so it opens the
        /// post's author.
        /// </summary>
        private void AuthorName1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var MDI = (sender as HyperlinkButton).DataContext as MediaDataItem;
                UserInfoData U = new UserInfoData
                {
                    avatarUrl = MDI.avatarUrl,
                    userId = Convert.ToInt64(MDI.userId),
                    username = MDI.username,
                };

                this.DisplayPopup.IsOpen = false;
                HomeFrame.Navigate(typeof(AuthorPage), U);
            }
            catch (Exception ex)
            { }
        }

        private void txtComment_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        private void txtComment_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// On Enter, posts the trimmed comment for the shown post; blank or whitespace-only text
        /// does nothing. On HTTP 200, a local CommentRecord marked "Just Now" goes to the top of
        /// the list instead of a reload from the server, and the box is cleared. On any other
        /// status the text stays for another try.
        /// </summary>
        private async void txtComment_KeyUp(object sender, KeyRoutedEventArgs e)
        {
            try
            {
                if (e.Key == VirtualKey.Enter)
                {
                    if (txtComment.Text.Trim().Length > 0)
                    {
                        progressPostComment.IsIndeterminate = true;
                        MediaDataItem M = this.DisplayPopup.DataContext as MediaDataItem;
                        var result = await this.COM.AddComment(txtComment.Text.Trim(), M.postId);
                        if (result.StatusCode == System.Net.HttpStatusCode.OK)
                        {
                            CommentRecord Cr = new CommentRecord
                            {
                                avatarUrl = AuthUserHelper.Data.avatarUrl,
                                comment = txtComment.Text.Trim(),
                                created_time_display = "Just Now",
                                username = AuthUserHelper.Data.username,
                            };

                            this.CommentsList.Insert(0, Cr);
                            this.lstComments.ItemsSource = null;
                            this.lstComments.ItemsSource = this.CommentsList;
                            this.txtComment.Text = "";
                        }
                        progressPostComment.IsIndeterminate = false;
                    }
                }
            }
            catch (Exception ex)
            {
                progressPostComment.IsIndeterminate = false;
            }
        }

        private void txtComment_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Shows how many of 120 characters are left. 100 typed characters show 20, and 130
                // show -10, because nothing here stops typing.
                txtCommentLength.Text = (120 - txtComment.Text.Length).ToString();
            }
            catch (Exception ex)
            { }
        }

        private void btnShare_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                // Opens the system share UI, which then calls ShareLinkHandler for the post in the
                // viewer.
                DataTransferManager.ShowShareUI();
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// The list's own item for the post, or the post itself when it was opened alone.
        /// </summary>
        private MediaDataItem ListItemOf(MediaDataItem post)
        {
            // Matches by postId rather than by reference, so it finds the list's entry even when
            // the viewer holds a different object for the same post. The first match wins.
            return this.ScrollCollection?.Where(x => x.postId == post.postId).FirstOrDefault() ?? post;
        }

        /// <summary>
        /// Adds a repost for the shown post and reads the new repost id from the response. Only
        /// HTTP 200 with a parsed body switches the buttons to Reposted. BackRepost passes the id
        /// on to the source page's copy of the post.
        /// </summary>
        private async void btnRePost_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                this.progressLike.IsActive = true;
                var M = this.DisplayPopup.DataContext as MediaDataItem;
                var response = await this.RM.AddRepost(M.postId);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    var ByteArray = Encoding.UTF8.GetBytes(content);
                    var MS = new System.IO.MemoryStream(ByteArray);
                    var serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(RepostRootObject));
                    var ResData = (RepostRootObject)serializer.ReadObject(MS);

                    if (ResData != null)
                    {
                        this.btnRePosted.Visibility = Visibility.Visible;
                        this.btnRePost.Visibility = Visibility.Collapsed;
                        // The repost id is kept on the matching item in ScrollCollection, or on the
                        // post itself when it was opened alone, because DeleteRepost needs it to
                        // undo the repost later.
                        this.ListItemOf(M).myRepostId = ResData.data.repostId;
                        this.BackRepost(M, ResData.data.repostId);
                    }
                }
                else
                {
                    this.btnRePosted.Visibility = Visibility.Collapsed;
                    this.btnRePost.Visibility = Visibility.Visible;
                }
                this.progressLike.IsActive = false;
            }
            catch (Exception ex)
            {
                this.progressLike.IsActive = false;
            }
        }

        /// <summary>
        /// Removes the repost using the id stored on the shown post. On success the id becomes 0 on
        /// the list item and on the source page, and Repost shows again. On any other status,
        /// Reposted stays.
        /// </summary>
        private async void btnRePosted_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                this.progressLike.IsActive = true;
                var M = this.DisplayPopup.DataContext as MediaDataItem;
                var response = await this.RM.DeleteRepost(M.postId, M.myRepostId);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    this.btnRePosted.Visibility = Visibility.Collapsed;
                    this.btnRePost.Visibility = Visibility.Visible;
                    this.ListItemOf(M).myRepostId = 0;
                    this.BackRepost(M, 0);
                }
                else
                {
                    this.btnRePosted.Visibility = Visibility.Visible;
                    this.btnRePost.Visibility = Visibility.Collapsed;
                }
                this.progressLike.IsActive = false;
            }
            catch (Exception ex)
            {
                this.progressLike.IsActive = false;
            }
        }

        /// <summary>
        /// Downloads the video into Vine\SavedVideos under the name GetSaved checks, replacing any
        /// older file of that name. If the folders are missing, the lookups throw and the catch
        /// only stops the ring.
        /// </summary>
        private async void btnSave_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                var M = this.DisplayPopup.DataContext as MediaDataItem;
                this.progressLike.IsActive = true;
                StorageFolder fl = await KnownFolders.VideosLibrary.GetFolderAsync("Vine");
                StorageFolder flSavedVideos = await fl.GetFolderAsync("SavedVideos");
                StorageFile sf = await flSavedVideos.CreateFileAsync(M.username + "-" + M.postId + ".mp4", CreationCollisionOption.ReplaceExisting);
                BackgroundDownloader objBackgroundDownloader = new BackgroundDownloader();
                // The download is awaited to completion, and the Saved state is shown only after
                // it finishes; a failed one leaves no file for GetSaved to find.
                try { await objBackgroundDownloader.CreateDownload(new Uri(M.videoUrl), sf).StartAsync(); }
                catch { await sf.DeleteAsync(); throw; }
                this.btnSave.Visibility = Visibility.Collapsed;
                this.btnSaved.Visibility = Visibility.Visible;
                this.progressLike.IsActive = false;
            }
            catch (Exception ex)
            {
                this.progressLike.IsActive = false;
            }
        }

        /// <summary>
        /// Deletes the shown post on the server. Only when DeletePost reports true is the post
        /// removed from ScrollCollection and the viewer closed. Remove uses the DataContext object,
        /// so it removes the post only if that same object is in the list.
        /// </summary>
        private async void btnDelete_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                var M = this.DisplayPopup.DataContext as MediaDataItem;
                if (await this.MDM.DeletePost(M.postId))
                {
                    this.ScrollCollection.Remove(M);
                    // Home's lists are not the viewer's copy, so Home loads them again.
                    if (FromPage == "Home") { Home.Current.RefreshData(); }
                    this.DisplayPopup.IsOpen = false;
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Unlikes the shown post. A false result from UnlikeVideo is taken to mean the post is
        /// still liked, so the list item, the source page and the buttons are set back to liked.
        /// True sets all three to not liked.
        /// </summary>
        private async void btnDislike_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                this.progressLike.IsActive = true;
                var M = this.DisplayPopup.DataContext as MediaDataItem;
                var Return = await LUM.UnlikeVideo(M.postId);
                if (!Return)
                {
                    this.ListItemOf(M).liked = 1;
                    this.BackLike(M, true);
                    this.btnLike.Visibility = Visibility.Collapsed;
                    this.btnDislike.Visibility = Visibility.Visible;
                }
                else
                {
                    this.ListItemOf(M).liked = 0;
                    this.BackLike(M, false);
                    this.btnLike.Visibility = Visibility.Visible;
                    this.btnDislike.Visibility = Visibility.Collapsed;
                }
                this.progressLike.IsActive = false;
            }
            catch (Exception ex)
            {
                this.progressLike.IsActive = false;
            }
        }

        /// <summary>
        /// Mirror of btnDislike_Tapped. True from LikeVideo marks the post liked in the list item,
        /// on the source page and on the buttons; false marks it not liked.
        /// </summary>
        private async void btnLike_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                this.progressLike.IsActive = true;
                var ReturnMD = this.DisplayPopup.DataContext as MediaDataItem;
                var Return = await LUM.LikeVideo(ReturnMD.postId);
                if (!Return)
                {
                    this.ListItemOf(ReturnMD).liked = 0;
                    this.BackLike(ReturnMD, false);
                    this.btnDislike.Visibility = Visibility.Collapsed;
                    this.btnLike.Visibility = Visibility.Visible;
                }
                else
                {
                    this.ListItemOf(ReturnMD).liked = 1;
                    this.BackLike(ReturnMD, true);
                    this.btnDislike.Visibility = Visibility.Visible;
                    this.btnLike.Visibility = Visibility.Collapsed;
                }
                this.progressLike.IsActive = false;
            }
            catch (Exception ex)
            {
                this.progressLike.IsActive = false;
            }
        }

        /// <summary>
        /// Passes a like change to the page that opened the viewer, chosen by FromPage. Home also
        /// receives FromListName so it can find the right list. An empty or unknown FromPage, as
        /// after ShowPicture or a close, updates no page.
        /// </summary>
        private void BackLike(MediaDataItem M, bool isLiked)
        {
            try
            {
                if (FromPage == "AuthorPage")
                {
                    AuthorPage.Current.BackLike(M, isLiked);
                }
                else if (FromPage == "TimeLinePage")
                {
                    TimeLinePage.Current.BackLike(M, isLiked);
                }
                else if (FromPage == "TagPage")
                {
                    TagPage.Current.BackLike(M, isLiked);
                }
                else if (FromPage == "ProfilePage")
                {
                    ProfilePage.Current.BackLike(M, isLiked);
                }
                else if (FromPage == "PopularPage")
                {
                    PopularPage.Current.BackLike(M, isLiked);
                }
                else if (FromPage == "Home")
                {
                    Home.Current.BackLike(M, isLiked, FromListName);
                }
                else if (FromPage == "ChannelPage")
                {
                    ChannelPage.Current.BackLike(M, isLiked);
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Uses the same dispatch as BackLike, but for a repost id, where 0 means the repost was
        /// removed.
        /// </summary>
        private void BackRepost(MediaDataItem M, long RepostId)
        {
            try
            {
                if (FromPage == "AuthorPage")
                {
                    AuthorPage.Current.BackRepost(M, RepostId);
                }
                else if (FromPage == "TimeLinePage")
                {
                    TimeLinePage.Current.BackRepost(M, RepostId);
                }
                else if (FromPage == "TagPage")
                {
                    TagPage.Current.BackRepost(M, RepostId);
                }
                else if (FromPage == "ProfilePage")
                {
                    ProfilePage.Current.BackRepost(M, RepostId);
                }
                else if (FromPage == "PopularPage")
                {
                    PopularPage.Current.BackRepost(M, RepostId);
                }
                else if (FromPage == "Home")
                {
                    Home.Current.BackRepost(M, RepostId, FromListName);
                }
                else if (FromPage == "ChannelPage")
                {
                    ChannelPage.Current.BackRepost(M, RepostId);
                }
            }
            catch (Exception ex)
            { }
        }

        private void btnCancelRequest_Tapped(object sender, TappedRoutedEventArgs e)
        { }

        /// <summary>
        /// Follows the post's author. True switches the buttons to Unfollow, and false leaves
        /// Follow showing.
        /// </summary>
        private async void btnFollow_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                this.progressFollow.IsActive = true;
                var M = this.DisplayPopup.DataContext as MediaDataItem;
                var Return = await FUM.FollowUser(Convert.ToInt64(M.userId));
                if (Return)
                {
                    this.btnFollow.Visibility = Visibility.Collapsed;
                    this.btnUnfollow.Visibility = Visibility.Visible;
                }
                else
                {
                    this.btnFollow.Visibility = Visibility.Visible;
                    this.btnUnfollow.Visibility = Visibility.Collapsed;
                }
                this.progressFollow.IsActive = false;
            }
            catch (Exception ex)
            {
                this.progressFollow.IsActive = false;
            }
        }

        /// <summary>
        /// The test is inverted compared with btnFollow_Tapped. False from UnFollowUser keeps
        /// Unfollow showing, and true brings Follow back.
        /// </summary>
        private async void btnUnfollow_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                this.progressFollow.IsActive = true;
                var M = this.DisplayPopup.DataContext as MediaDataItem;
                var Return = await FUM.UnFollowUser(Convert.ToInt64(M.userId));
                if (!Return)
                {
                    this.btnFollow.Visibility = Visibility.Collapsed;
                    this.btnUnfollow.Visibility = Visibility.Visible;
                }
                else
                {
                    this.btnFollow.Visibility = Visibility.Visible;
                    this.btnUnfollow.Visibility = Visibility.Collapsed;
                }
                this.progressFollow.IsActive = false;
            }
            catch (Exception ex)
            {
                this.progressFollow.IsActive = false;
            }
        }

        /// <summary>
        /// Opens ChannelPage for C. When ChannelPage is already in the inner frame, it is told to
        /// reload with C instead, so no second copy is stacked.
        /// </summary>
        internal void NavigateToChannel(ChannelClass C)
        {
            try
            {
                string ContentCheck = this.HomeFrame.Content.ToString();
                if (ContentCheck != "Vine.ChannelPage")
                {
                    HomeFrame.Navigate(typeof(ChannelPage), C);
                }
                else
                {
                    ChannelPage.Current.RefreshData(C);
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Follows the same pattern as NavigateToChannel for AuthorPage, handing C to the shown
        /// page's ProcessRequest.
        /// </summary>
        internal void NavigateToAuthor(UserInfoData C)
        {
            try
            {
                string ContentCheck = this.HomeFrame.Content.ToString();
                if (ContentCheck != "Vine.AuthorPage")
                {
                    HomeFrame.Navigate(typeof(AuthorPage), C);
                }
                else
                {
                    AuthorPage.Current.ProcessRequest(C);
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Closes the top app bar at once while Splash is showing, so its navigation buttons cannot
        /// be used then.
        /// </summary>
        private void topAppBar_Opened(object sender, object e)
        {
            try
            {
                if (this.HomeFrame.Content.ToString() == "Vine.Splash")
                {
                    this.topAppBar.IsOpen = false;
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Closes the app bar, then steps back through the inner frame's history until Home shows.
        /// OnNavigatedTo loads Home first, so it sits at the bottom of the back stack.
        /// </summary>
        private void btnHome_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                if (this.topAppBar.IsOpen)
                {
                    this.topAppBar.IsOpen = false;
                }

                if (this.HomeFrame.Content.ToString() != "Vine.Home")
                {
                    do
                    {
                        // A page may cancel going back (CaptureView first asks whether to keep its
                        // clips); the loop then stops there instead of trying again for ever.
                        var page = this.HomeFrame.Content;
                        if (this.HomeFrame.CanGoBack)
                        {
                            this.HomeFrame.GoBack();
                        }
                        // With no back entry, GoBack is not called and Content stays the same, so
                        // this break also ends the loop in that case.
                        if (this.HomeFrame.Content == page) break;
                    }
                    while (this.HomeFrame.Content.ToString() != "Vine.Home");
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Opens ProfilePage unless it is already showing, so repeated taps do not stack copies.
        /// </summary>
        private void btnProfile_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                if (this.topAppBar.IsOpen)
                {
                    this.topAppBar.IsOpen = false;
                }
                if (this.HomeFrame.Content.ToString() != "Vine.ProfilePage")
                {
                    HomeFrame.Navigate(typeof(Vine.ProfilePage));
                }
            }
            catch (Exception ex)
            { }
        }

        private void btnSearch_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                if (this.topAppBar.IsOpen)
                {
                    this.topAppBar.IsOpen = false;
                }

                // Opens the system search pane for the current view.
                SearchPane.GetForCurrentView().Show();
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Follows the same pattern as btnProfile_Tapped for FindFriends.
        /// </summary>
        private void btnFindFriends_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                if (this.topAppBar.IsOpen)
                {
                    this.topAppBar.IsOpen = false;
                }
                if (this.HomeFrame.Content.ToString() != "Vine.FindFriends")
                {
                    HomeFrame.Navigate(typeof(Vine.FindFriends));
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Asks the page showing in the inner frame to reload through its static Current. Pages not
        /// listed here, such as ChannelPage and FindFriends, are left as they are.
        /// </summary>
        private void btnRefresh_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                if (this.topAppBar.IsOpen)
                {
                    this.topAppBar.IsOpen = false;
                }

                if (this.HomeFrame.Content.ToString() == "Vine.Home")
                {
                    Home.Current.RefreshData();
                }
                else if (this.HomeFrame.Content.ToString() == "Vine.AuthorPage")
                {
                    AuthorPage.Current.RefreshData();
                }
                else if (this.HomeFrame.Content.ToString() == "Vine.TagPage")
                {
                    TagPage.Current.RefreshData();
                }
                else if (this.HomeFrame.Content.ToString() == "Vine.TimeLinePage")
                {
                    TimeLinePage.Current.RefreshData();
                }
                else if (this.HomeFrame.Content.ToString() == "Vine.PopularPage")
                {
                    PopularPage.Current.RefreshData();
                }
                else if (this.HomeFrame.Content.ToString() == "Vine.SearchPage")
                {
                    SearchPage.Current.RefreshData();
                }
                else if (this.HomeFrame.Content.ToString() == "Vine.ProfilePage")
                {
                    ProfilePage.Current.RefreshData();
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Lets other pages open the top app bar; topAppBar_Opened still closes it again while
        /// Splash is showing.
        /// </summary>
        internal void ShowAppBar()
        {
            try
            {
                this.topAppBar.IsOpen = true;
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Toggles the player. It pauses while the video is playing, opening or buffering, and
        /// otherwise calls Play, which covers the paused, stopped and closed states.
        /// </summary>
        private void SMFPlay_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                if (this.SMFPlay.CurrentState == Windows.UI.Xaml.Media.MediaElementState.Playing || this.SMFPlay.CurrentState == Windows.UI.Xaml.Media.MediaElementState.Opening || this.SMFPlay.CurrentState == Windows.UI.Xaml.Media.MediaElementState.Buffering)
                {
                    this.SMFPlay.Pause();
                }
                else
                {
                    this.SMFPlay.Play();
                }
            }
            catch (Exception ex)
            { }
        }
    }
}
