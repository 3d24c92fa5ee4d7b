/*
 * Runs the home page. On the first visit it loads two feeds, "timelines/graph" and
 * "timelines/popular", into incremental sources and shows at most 15 items of each. It also binds
 * the first popular post to a featured area, fetches the pending-notification count for a badge
 * and refreshes the signed-in user's profile stored in AuthUserHelper.Data. Tapping a post opens
 * LandingPage's detail popup with the list and a list name. BackLike and BackRepost later take
 * that same name to patch the matching cached item. Three side panels slide in as popups from the
 * settings edge and show HideGrid while open, and a nested selector gives ad entries their own
 * templates.
 */
using System;
using System.Net.Http;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Runtime.Serialization.Json;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using System.ComponentModel;
using Vine.Models;
using Windows.System;
using Windows.UI.ApplicationSettings;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Media.Animation;
using Vine.UIModels;
using Windows.UI.Core;
using Windows.UI.ViewManagement;
using Windows.ApplicationModel.Search;
using Windows.UI.Xaml.Navigation;
using Windows.Media.Capture;
using Windows.Media.MediaProperties;
using Windows.Media.Transcoding;
namespace Vine
{

    public sealed partial class Home : Page
    {
        /// <summary>
        /// Storage helper used only to remember whether the app bar hint has been shown, under the
        /// key "ISAPPBAR".
        /// </summary>
        StorageHelper SH = new StorageHelper();
        /// <summary>
        /// Each side panel keeps one Popup for the page's lifetime. Only the Child pane is replaced
        /// on every open.
        /// </summary>
        private Popup NewsPopup = new Popup();
        private Popup FollowingPopup = new Popup();
        private Popup AccountsPopup = new Popup();
        private Popup ChannelsListPopup = new Popup();
        MediaDataModel MDM = new MediaDataModel();
        UserInfoModel UIM = new UserInfoModel();
        /// <summary>
        /// A single selector instance is shared by both lists, so ad entries render the same way in
        /// the timeline and the popular list.
        /// </summary>
        private ProjectDataTemplateSelector TemplateSelector = new ProjectDataTemplateSelector();
        /// <summary>
        /// Set in the constructor and read by ProjectDataTemplateSelector to find the
        /// "VideoListboxTemplate" resource in this page's resources.
        /// </summary>
        public static Home Current;

        public Home()
        {
            this.InitializeComponent();
            // Required caching keeps this instance and its lists alive across navigations, which
            // the null check in OnNavigatedTo depends on.
            this.NavigationCacheMode = NavigationCacheMode.Required;
            Current = this;
        }

        /// <summary>
        /// The lists and the signed-in user load on the first visit; the cached page keeps them
        /// after that.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            if (TimeLineList == null)
            {
                RefreshData();
                LoadUserInfo();
            }
        }

        private void PageUnloaded(object sender, RoutedEventArgs e)
        {
            // The handler is attached in PageLoaded and detached here, so a page that is not on
            // screen never reacts to window resizes.
            Window.Current.SizeChanged -= Window_SizeChanged;
        }

        private void PageLoaded(object sender, RoutedEventArgs e)
        {
            Window.Current.SizeChanged += Window_SizeChanged;
        }

        private void Window_SizeChanged(object sender, WindowSizeChangedEventArgs e)
        {
            // The featured panel appears only in full-screen view and collapses when docked to
            // either display edge. A view that matches none of the three cases leaves the panel's
            // visibility as it was.
            try
            {
                var currentView = ApplicationView.GetForCurrentView();
                if (currentView.IsFullScreen)
                {
                    spFeatured.Visibility = Visibility.Visible;
                }
                else if (currentView.AdjacentToLeftDisplayEdge)
                {
                    spFeatured.Visibility = Visibility.Collapsed;
                }
                else if (currentView.AdjacentToRightDisplayEdge)
                {
                    spFeatured.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shows the app bar once per install. The first run finds no stored "ISAPPBAR" value,
        /// opens the app bar and stores "YES", so every later call skips it.
        /// </summary>
        private async void ShowStartupMessages()
        {

            try
            {
                string isAppBarMessage;
                isAppBarMessage = SH.GetKeyValue<string>("ISAPPBAR");
                if (string.IsNullOrEmpty(isAppBarMessage))
                {
                    LandingPage.Current.ShowAppBar();
                    SH.SetKeyValue<string>("ISAPPBAR", "YES");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The three loaders are async void, so this try only sees exceptions thrown before each
        /// one's first await. Later failures are handled inside each loader.
        /// </summary>
        internal void RefreshData()
        {
            try
            {
                LoadTimeLine();
                LoadPopular();
                LoadNotificationCount();
            }

            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Raised by the TimeLineList and PopularList setters so bindings pick up a newly assigned
        /// source.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private IncrementalSource<Flickr, MediaDataItem> _TimeLineList;
        public IncrementalSource<Flickr, MediaDataItem> TimeLineList
        {
            get
            {
                return this._TimeLineList;
            }
            set
            {
                this._TimeLineList = value;
                this.OnPropertyChanged("TimeLineList");
            }
        }

        /// <summary>
        /// Fetches the signed-in user's profile and, only on HTTP 200, copies it into
        /// AuthUserHelper.Data and saves it. Any other status or a parse failure leaves the stored
        /// data as it was.
        /// </summary>
        internal static async System.Threading.Tasks.Task LoadUserInfo()
        {
            try
            {
                HttpResponseMessage UFinalResult = await new UserInfoModel().GetSelfUserInfo();
                if (UFinalResult.StatusCode == HttpStatusCode.OK)
                {
                    HttpContent content = UFinalResult.Content;
                    string jsonString = await content.ReadAsStringAsync();
                    // The body is re-encoded to UTF-8 bytes because DataContractJsonSerializer
                    // reads from a stream, not from a string.
                    byte[] byteArray = Encoding.UTF8.GetBytes(jsonString);
                    MemoryStream stream = new MemoryStream(byteArray);
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(UserInfoRootObject));
                    UserInfoRootObject dataList = (UserInfoRootObject)serializer.ReadObject(stream);
                    if (dataList != null)
                    {
                        // Each field of the response is copied. Null text fields become empty
                        // strings, and a null twitterId becomes a boxed 0.
                        AuthUserHelper.Data.authoredPostCount = (dataList.data.authoredPostCount != 0) ? dataList.data.authoredPostCount : 0;
                        AuthUserHelper.Data.avatarUrl = (dataList.data.avatarUrl != null) ? dataList.data.avatarUrl : string.Empty;
                        AuthUserHelper.Data.blocked = (dataList.data.blocked != 0) ? dataList.data.blocked : 0;
                        AuthUserHelper.Data.blocking = (dataList.data.blocking != 0) ? dataList.data.blocking : 0;
                        AuthUserHelper.Data.description = (dataList.data.description != null) ? dataList.data.description : string.Empty;
                        AuthUserHelper.Data.edition = (dataList.data.edition != null) ? dataList.data.edition : string.Empty;
                        AuthUserHelper.Data.email = (dataList.data.email != null) ? dataList.data.email : string.Empty;
                        AuthUserHelper.Data.explicitContent = (dataList.data.explicitContent != 0) ? dataList.data.explicitContent : 0;
                        AuthUserHelper.Data.facebookConnected = (dataList.data.facebookConnected != 0) ? dataList.data.facebookConnected : 0;
                        AuthUserHelper.Data.followerCount = (dataList.data.followerCount != 0) ? dataList.data.followerCount : 0;
                        AuthUserHelper.Data.following = (dataList.data.following != 0) ? dataList.data.following : 0;
                        AuthUserHelper.Data.followingCount = (dataList.data.followingCount != 0) ? dataList.data.followingCount : 0;
                        AuthUserHelper.Data.includePromoted = (dataList.data.includePromoted != 0) ? dataList.data.includePromoted : 0;
                        AuthUserHelper.Data.likeCount = (dataList.data.likeCount != 0) ? dataList.data.likeCount : 0;
                        AuthUserHelper.Data.location = (dataList.data.location != null) ? dataList.data.location : string.Empty;
                        AuthUserHelper.Data.phoneNumber = (dataList.data.phoneNumber != null) ? dataList.data.phoneNumber : string.Empty;
                        AuthUserHelper.Data.postCount = (dataList.data.postCount != 0) ? dataList.data.postCount : 0;
                        AuthUserHelper.Data.@private = (dataList.data.@private != 0) ? dataList.data.@private : 0;
                        AuthUserHelper.Data.repostsEnabled = (dataList.data.repostsEnabled != 0) ? dataList.data.repostsEnabled : 0;
                        AuthUserHelper.Data.twitterConnected = (dataList.data.twitterConnected != 0) ? dataList.data.twitterConnected : 0;
                        AuthUserHelper.Data.twitterId = (dataList.data.twitterId != null) ? dataList.data.twitterId : (object)0;
                        AuthUserHelper.Data.userId = (dataList.data.userId != 0) ? dataList.data.userId : 0;
                        AuthUserHelper.Data.username = (dataList.data.username != null) ? dataList.data.username : string.Empty;
                        AuthUserHelper.Data.verified = (dataList.data.verified != 0) ? dataList.data.verified : 0;

                        // Saving persists the refreshed profile, so later requests such as
                        // LoadNotificationCount read its userId and session key.
                        await AuthUserHelper.Save<AuthUser>();
                    }
                }
            }

            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Rebuilds the timeline from scratch. The old source is cleared and replaced, and only its
        /// first load is awaited before binding.
        /// </summary>
        private async void LoadTimeLine()
        {
            try
            {
                progressFeed.IsActive = true;
                string url = App.ApiUrl + "timelines/graph";
                if (TimeLineList != null)
                {
                    TimeLineList.Clear();
                }
                // The selector is set before ItemsSource so the first render already picks ad
                // templates.
                lstTimeLine.ItemTemplateSelector = TemplateSelector;
                TimeLineList = new IncrementalSource<Flickr, MediaDataItem>(url);
                await TimeLineList.LoadMoreItemsAsync(1);
                // ItemsSource is nulled first so the list drops the old binding even when the new
                // value is of another kind, a LINQ sequence or the source itself.
                lstTimeLine.ItemsSource = null;

                // With 20 items the list gets Take(15), a plain sequence of the first 15. With 10
                // it gets the incremental source itself.
                if (TimeLineList.Count >= 15)
                {
                    lstTimeLine.ItemsSource = TimeLineList.Take(15);
                }
                else
                {
                    lstTimeLine.ItemsSource = TimeLineList;
                }
                progressFeed.IsActive = false;
                // Runs after every successful timeline load, but the stored flag limits the app
                // bar hint to its first showing.
                ShowStartupMessages();
            }
            catch (Exception)
            {
                progressFeed.IsActive = false;
            }
        }

        private IncrementalSource<Flickr, MediaDataItem> _PopularList;
        public IncrementalSource<Flickr, MediaDataItem> PopularList
        {
            get
            {
                return this._PopularList;
            }
            set
            {
                this._PopularList = value;
                this.OnPropertyChanged("PopularList");
            }
        }

        /// <summary>
        /// Same steps as LoadTimeLine for the popular feed, plus the featured area.
        /// </summary>
        private async void LoadPopular()
        {
            try
            {
                progressPopular.IsActive = true;
                string url = App.ApiUrl + "timelines/popular";
                if (PopularList != null)
                {
                    PopularList.Clear();
                }
                lstPopular.ItemTemplateSelector = TemplateSelector;
                PopularList = new IncrementalSource<Flickr, MediaDataItem>(url);
                await PopularList.LoadMoreItemsAsync(1);
                lstPopular.ItemsSource = null;

                if (PopularList.Count >= 15)
                {
                    lstPopular.ItemsSource = PopularList.Take(15);
                }
                else
                {
                    lstPopular.ItemsSource = PopularList;
                }
                // Both featured elements bind to the first popular post, or to null when the list
                // is empty. The gdFeatured and ImgFeatured tap handlers open that same first item.
                spFeatured.DataContext = PopularList.FirstOrDefault();
                gdFeatured.DataContext = PopularList.FirstOrDefault();
                progressPopular.IsActive = false;
            }
            catch (Exception)
            {
                progressPopular.IsActive = false;
            }
        }

        /// <summary>
        /// Entries with a userId are real posts. Entries without one are ads told apart by postId
        /// and open a store page. The list name "TimeLineList" passed to ShowPopup is the key
        /// BackLike and BackRepost later match on.
        /// </summary>
        private async void lstTimeLine_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (e.AddedItems.Count > 0)
                {
                    var M = e.AddedItems.Cast<MediaDataItem>().FirstOrDefault();
                    if (M.userId != null)
                    {
                        LandingPage.Current.ShowPopup(TimeLineList, M, false, "Home", "TimeLineList", true, true);
                        lstTimeLine.SelectedIndex = -1;
                    }

                    else if (M.postId == "AD1" || M.postId == "AD3")
                    {
                        await Launcher.LaunchUriAsync(new Uri("http://apps.microsoft.com/windows/en-us/app/35c7c95e-9e6c-49d8-9bcb-effce15c0bcb", UriKind.Absolute));
                    }
                    else if (M.postId == "AD2" || M.postId == "AD4")
                    {
                        await Launcher.LaunchUriAsync(new Uri("http://apps.microsoft.com/windows/en-us/app/primetube/939f9513-a8fc-4c0a-81b5-898e16a9970d", UriKind.Absolute));
                    }
                    // Resetting the selection lets a tap on the same entry raise SelectionChanged
                    // again.
                    lstTimeLine.SelectedIndex = -1;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Mirrors lstTimeLine_SelectionChanged for the popular list, passing "PopularList" as the
        /// list name.
        /// </summary>
        private async void lstPopularF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (e.AddedItems.Count > 0)
                {
                    var M = e.AddedItems.Cast<MediaDataItem>().FirstOrDefault();
                    if (M.userId != null)
                    {
                        LandingPage.Current.ShowPopup(PopularList, M, false, "Home", "PopularList", true, true);
                        lstPopular.SelectedIndex = -1;
                    }
                    else if (M.postId == "AD1" || M.postId == "AD3")
                    {
                        await Launcher.LaunchUriAsync(new Uri("http://apps.microsoft.com/windows/en-us/app/35c7c95e-9e6c-49d8-9bcb-effce15c0bcb", UriKind.Absolute));
                    }
                    else if (M.postId == "AD2" || M.postId == "AD4")
                    {
                        await Launcher.LaunchUriAsync(new Uri("http://apps.microsoft.com/windows/en-us/app/primetube/939f9513-a8fc-4c0a-81b5-898e16a9970d", UriKind.Absolute));
                    }
                    lstPopular.SelectedIndex = -1;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the featured post, the first popular item, in the detail popup. With no popular
        /// list or no items, M is null and the resulting exception is absorbed by the catch.
        /// </summary>
        private void gdFeatured_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                var M = PopularList.FirstOrDefault();
                if (M.userId != null)
                {
                    LandingPage.Current.ShowPopup(PopularList, M, false, "Home", "PopularList", true, true);
                }
            }
            catch (Exception)
            {
            }
        }

        private void ImgFeatured_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                var M = PopularList.FirstOrDefault();
                if (M.userId != null)
                {
                    LandingPage.Current.ShowPopup(PopularList, M, false, "Home", "PopularList", true, true);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The sender's DataContext is the post whose author link was clicked. The author page
        /// receives a UserInfoData holding only avatar, id and name.
        /// </summary>
        private void Authorname_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var M = (sender as HyperlinkButton).DataContext as MediaDataItem;
                var U = new UserInfoData
                {
                    avatarUrl = M.avatarUrl,
                    userId = Convert.ToInt64(M.userId),
                    username = M.username
                };
                Frame.Navigate(typeof(AuthorPage), U);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the system search pane for the current view.
        /// </summary>
        private void btnSearch_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                SearchPane.GetForCurrentView().Show();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The channels panel is 346 wide and as tall as the window, and it slides in from
        /// whichever side the settings pane uses. With a 1366-wide window and a right edge, its
        /// left offset is 1366 - 346 = 1020; with a left edge it is 0.
        /// </summary>
        private void btnChannels_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                ChannelsListPopup.IsLightDismissEnabled = true;
                ChannelsListPopup.Width = 346;
                ChannelsListPopup.Height = Window.Current.Bounds.Height;
                ChannelsListPopup.ChildTransitions = new TransitionCollection();
                ChannelsListPopup.ChildTransitions.Add(new PaneThemeTransition
                {
                    Edge = (SettingsPane.Edge == SettingsEdgeLocation.Right) ?
                        EdgeTransitionLocation.Right : EdgeTransitionLocation.Left
                });
                // A new ChannelsList pane is created on every open, so it starts fresh each time.
                var ChannelsListPane = new ChannelsList();
                ChannelsListPane.Width = 346;
                ChannelsListPane.Height = Window.Current.Bounds.Height;
                ChannelsListPopup.Child = ChannelsListPane;
                ChannelsListPopup.SetValue(Canvas.LeftProperty, SettingsPane.Edge == SettingsEdgeLocation.Right ? (Window.Current.Bounds.Width - 346) : 0);
                ChannelsListPopup.SetValue(Canvas.TopProperty, 0);
                ChannelsListPopup.IsOpen = true;
                // The popup is kept, so its handler is taken off before it is added again.
                ChannelsListPopup.Closed -= ChannelsListPopup_Closed;
                ChannelsListPopup.Closed += ChannelsListPopup_Closed;
                // HideGrid covers the page while a panel is open. The Closed handler collapses it
                // again.
                ShowHideGrid();
            }
            catch (Exception)
            {
            }
        }

        private void ChannelsListPopup_Closed(object sender, object e)
        {
            try
            {
                HideGrid.Visibility = Visibility.Collapsed;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shows the overlay behind an open side panel. HideHideGrid below collapses it again.
        /// </summary>
        internal void ShowHideGrid()
        {
            try
            {
                HideGrid.Visibility = Visibility.Visible;
            }
            catch (Exception)
            {
            }
        }

        internal void HideHideGrid()
        {
            try
            {
                HideGrid.Visibility = Visibility.Collapsed;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies a like or unlike made in the detail popup back onto the cached post with the same
        /// postId, setting liked to 1 or 0. ListName must be "TimeLineList" or "PopularList", the
        /// names passed to ShowPopup, and any other name changes nothing. If no post matches, the
        /// null from FirstOrDefault throws and the catch absorbs it.
        /// </summary>
        internal void BackLike(MediaDataItem M, bool isLiked, string ListName)
        {
            try
            {
                if (isLiked)
                {
                    if (ListName == "TimeLineList")
                    {
                        TimeLineList.Where(x => x.postId == M.postId).FirstOrDefault().liked = 1;
                    }
                    else if (ListName == "PopularList")
                    {
                        PopularList.Where(x => x.postId == M.postId).FirstOrDefault().liked = 1;
                    }

                }
                else
                {
                    if (ListName == "TimeLineList")
                    {
                        TimeLineList.Where(x => x.postId == M.postId).FirstOrDefault().liked = 0;
                    }
                    else if (ListName == "PopularList")
                    {
                        PopularList.Where(x => x.postId == M.postId).FirstOrDefault().liked = 0;
                    }

                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stores the id of the user's repost on the matching cached post in the named list, with
        /// the same name and matching rules as BackLike.
        /// </summary>
        internal void BackRepost(MediaDataItem M, long RepostId, string ListName)
        {
            try
            {
                if (ListName == "TimeLineList")
                {
                    TimeLineList.Where(x => x.postId == M.postId).FirstOrDefault().myRepostId = RepostId;
                }
                else if (ListName == "PopularList")
                {
                    PopularList.Where(x => x.postId == M.postId).FirstOrDefault().myRepostId = RepostId;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Same layout as the channels panel but 400 wide. Its left offset is the window width
        /// minus 400 when the settings edge is on the right.
        /// </summary>
        private void btnFollowing_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                FollowingPopup.IsLightDismissEnabled = true;
                FollowingPopup.Width = 400;
                FollowingPopup.Height = Window.Current.Bounds.Height;
                FollowingPopup.ChildTransitions = new TransitionCollection();
                FollowingPopup.ChildTransitions.Add(new PaneThemeTransition
                {
                    Edge = (SettingsPane.Edge == SettingsEdgeLocation.Right) ?
                        EdgeTransitionLocation.Right : EdgeTransitionLocation.Left
                });
                var FollowingPane = new FollowingPage();
                FollowingPane.Width = 400;
                FollowingPane.Height = Window.Current.Bounds.Height;

                FollowingPopup.Child = FollowingPane;
                FollowingPopup.SetValue(Canvas.LeftProperty, SettingsPane.Edge == SettingsEdgeLocation.Right ? (Window.Current.Bounds.Width - 400) : 0);
                FollowingPopup.SetValue(Canvas.TopProperty, 0);
                FollowingPopup.IsOpen = true;
                FollowingPopup.Closed += FollowingPopup_Closed;
                ShowHideGrid();
            }
            catch (Exception)
            {
            }
        }

        private void FollowingPopup_Closed(object sender, object e)
        {
            try
            {
                HideGrid.Visibility = Visibility.Collapsed;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the notifications panel, 400 wide like the following panel. Opening it also clears
        /// the unread badge, since the panel shows the notifications.
        /// </summary>
        private void btnNotifications_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                NewsPopup.IsLightDismissEnabled = true;
                NewsPopup.Width = 400;
                NewsPopup.Height = Window.Current.Bounds.Height;

                NewsPopup.ChildTransitions = new TransitionCollection();
                NewsPopup.ChildTransitions.Add(new PaneThemeTransition
                {
                    Edge = (SettingsPane.Edge == SettingsEdgeLocation.Right) ?
                        EdgeTransitionLocation.Right : EdgeTransitionLocation.Left
                });

                var NewsPane = new NotificationsPage();
                NewsPane.Width = 400;
                NewsPane.Height = Window.Current.Bounds.Height;
                NewsPopup.Child = NewsPane;
                NewsPopup.SetValue(Canvas.LeftProperty, SettingsPane.Edge == SettingsEdgeLocation.Right ? (Window.Current.Bounds.Width - 400) : 0);
                NewsPopup.SetValue(Canvas.TopProperty, 0);
                NewsPopup.IsOpen = true;
                if (btnNotificationsRed.Visibility == Visibility.Visible)
                {
                    btnNotificationsRed.Visibility = Visibility.Collapsed;
                    txtNotificationCount.Text = string.Empty;
                }
                NewsPopup.Closed += NewsPopup_Closed;
                ShowHideGrid();
            }
            catch (Exception)
            {
            }

        }

        private void NewsPopup_Closed(object sender, object e)
        {
            try
            {
                HideGrid.Visibility = Visibility.Collapsed;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads the pending-notification count for the user id and session key held in
        /// AuthUserHelper.Data. The URL is built before the first await, so it uses whatever user
        /// id is stored at that moment.
        /// </summary>
        private async void LoadNotificationCount()
        {
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get,
               App.ApiUrl + "users/" + AuthUserHelper.Data.userId + "/pendingNotificationsCount?");
                request.Headers.Add("User-Agent", "winphone/1.0");
                request.Headers.Add("X-Vine_Client", "winphone/1.0");
                request.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);
                var httpClient = new HttpClient();
                HttpResponseMessage finalResult = await httpClient.SendAsync(request);
                HttpContent content = finalResult.Content;
                string jsonString = await content.ReadAsStringAsync();
                byte[] byteArray = Encoding.UTF8.GetBytes(jsonString);
                MemoryStream stream = new MemoryStream(byteArray);
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(NotificationsCountRootObject));
                // The response is parsed whatever its status code. A body that does not parse
                // throws, and the catch leaves the badge as it was.
                NotificationsCountRootObject dataList = (NotificationsCountRootObject)serializer.ReadObject(stream);

                // A count of 1 to 99 shows as is, 100 or more is capped at "99", and 0 or less
                // hides the badge. For example, 250 shows "99" and 0 collapses the badge.
                if (dataList.data > 0 && dataList.data < 100)
                {
                    btnNotificationsRed.Visibility = Visibility.Visible;
                    txtNotificationCount.Text = dataList.data.ToString();
                }
                else if (dataList.data >= 100)
                {
                    btnNotificationsRed.Visibility = Visibility.Visible;
                    txtNotificationCount.Text = "99";
                }
                else
                {
                    btnNotificationsRed.Visibility = Visibility.Collapsed;
                    txtNotificationCount.Text = string.Empty;
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Opens the full timeline page in this page's frame.
        /// </summary>
        private void btnTimeLine_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                Frame.Navigate(typeof(TimeLinePage));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the full popular page in this page's frame.
        /// </summary>
        private void btnPopular_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                Frame.Navigate(typeof(PopularPage));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Picks the list item template by postId. "AD1" to "AD4" map to application resources
        /// "AdTemplate1" to "AdTemplate4", and every other post uses "VideoListboxTemplate" from
        /// the Home page's resources. The fallback needs Home.Current to be set, which the Home
        /// constructor does.
        /// </summary>
        public class ProjectDataTemplateSelector : DataTemplateSelector
        {
            protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
            {
                MediaDataItem atomItem = item as MediaDataItem;
                if (atomItem.postId == "AD1")
                {
                    return Application.Current.Resources["AdTemplate1"] as DataTemplate;
                }
                else if (atomItem.postId == "AD2")
                {
                    return Application.Current.Resources["AdTemplate2"] as DataTemplate;
                }
                else if (atomItem.postId == "AD3")
                {
                    return Application.Current.Resources["AdTemplate3"] as DataTemplate;
                }
                else if (atomItem.postId == "AD4")
                {
                    return Application.Current.Resources["AdTemplate4"] as DataTemplate;
                }
                else
                {
                    return Home.Current.Resources["VideoListboxTemplate"] as DataTemplate;
                }
            }
        }

        /// <summary>
        /// Navigates App.RootFrame rather than this page's Frame, unlike the other navigation
        /// handlers here.
        /// </summary>
        private async void btnCapture_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                // The phone edition's capture page records the vine (in segments, up to six seconds).
                App.RootFrame.Navigate(typeof(Vine.Views.Capture.CaptureView));
            }

            catch (Exception)
            {
            }

        }
    }
}
