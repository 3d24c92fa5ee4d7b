/*
 * Shows one user's profile and their timeline of posts, and lets the viewer follow or unfollow
 * that user and pin or unpin a Start screen tile for them. Navigation or ProcessRequest sets
 * CurrentUser. LoadAuthorInfo then fetches fresh profile JSON, rebinds the left panel, sets the
 * private and follow states, and chains into LoadAuthorPictures, which rebuilds FeedList as an
 * incremental source over the user's timeline and binds it to the list. Other pages reach this
 * instance through the static Current field to reload it, scroll it, or patch like and repost
 * state in FeedList. Pinning saves the avatar locally, creates a secondary tile whose id is "IGA-"
 * plus the user id, pushes a live tile update, and records the user in PinnedUserHelper.Data;
 * unpinning removes that record.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;
using Windows.Data.Xml.Dom;
using Windows.Foundation;
using Windows.Storage;
using Windows.UI;
using Windows.UI.Notifications;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Data;
using Windows.UI.StartScreen;
using Windows.UI.Popups;
using System.Net.NetworkInformation;
using Windows.Networking.Connectivity;
using System.Net.Http;
using Vine.Models;
using Vine.UIModels;

namespace Vine
{
    public sealed partial class AuthorPage : Page
    {
        public AuthorPage()
        {
            // InitializeComponent has to run first so the named controls exist before any other
            // code on the page touches them.
            this.InitializeComponent();

            // Required caching keeps this instance, with its loaded FeedList, for later
            // navigations to the page instead of creating a new one.
            this.NavigationCacheMode = Windows.UI.Xaml.Navigation.NavigationCacheMode.Required;
            // Points the static handle at the newest instance, which the template selector and
            // other pages use to reach this page.
            AuthorPage.Current = this;
        }

        /// <summary>
        /// The page that other code calls into through the internal methods below, and whose
        /// resources the template selector reads.
        /// </summary>
        public static AuthorPage Current;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot cause a null invocation.
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        private IncrementalSource<Flickr, MediaDataItem> _FeedList;
        /// <summary>
        /// Each set replaces the whole collection and raises "FeedList"; LoadAuthorPictures assigns
        /// a new source on every load instead of reusing one.
        /// </summary>
        public IncrementalSource<Flickr, MediaDataItem> FeedList
        {
            get { return _FeedList; }
            set
            {
                _FeedList = value;
                OnPropertyChanged("FeedList");
            }
        }

        private MediaDataModel MDM = new MediaDataModel();
        private UserInfoModel UIM = new UserInfoModel();
        private LoginModel LM = new LoginModel();
        private StorageHelper SH = new StorageHelper();
        private FollowUnFollowModel FUM = new FollowUnFollowModel();
        /// <summary>
        /// Starts as an empty object; it is replaced by the navigation parameter or the
        /// ProcessRequest argument, then by the server copy in LoadAuthorInfo when that copy has
        /// data.
        /// </summary>
        private UserInfoData CurrentUser = new UserInfoData();
        private SolidColorBrush GrayBrush = new SolidColorBrush(Color.FromArgb(255, 228, 228, 228));
        /// <summary>
        /// One selector instance is reused for every load of the list.
        /// </summary>
        private ProjectDataTemplateSelector TemplateSelector = new ProjectDataTemplateSelector();

        /// <summary>
        /// Picks a template per feed item by postId. The markers "AD1" to "AD4" map to app-wide ad
        /// templates and anything else gets this page's video template; for example, postId "AD3"
        /// gets AdTemplate3, while an ordinary post id falls through to VideoListboxTemplate.
        /// </summary>
        public class ProjectDataTemplateSelector : DataTemplateSelector
        {
            protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
            {
                var v = item as MediaDataItem;
                if (v.postId == "AD1")
                {
                    return Application.Current.Resources["AdTemplate1"] as DataTemplate;
                }
                else if (v.postId == "AD2")
                {
                    return Application.Current.Resources["AdTemplate2"] as DataTemplate;
                }
                else if (v.postId == "AD3")
                {
                    return Application.Current.Resources["AdTemplate3"] as DataTemplate;
                }
                else if (v.postId == "AD4")
                {
                    return Application.Current.Resources["AdTemplate4"] as DataTemplate;
                }
                // The nested selector holds no reference to the page, so it reaches the page
                // resources through the static Current.
                return AuthorPage.Current.Resources["VideoListboxTemplate"] as DataTemplate;
            }
        }

        #region BASIC
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            try
            {
                // A null parameter leaves the previous user and list in place; only a supplied
                // parameter triggers a reload.
                if (e.Parameter != null)
                {
                    CurrentUser = e.Parameter as UserInfoData;
                    // Binds the left panel to the navigation copy at once, so the panel shows data
                    // before LoadAuthorInfo returns with the server copy.
                    this.LeftGrid.DataContext = CurrentUser;

                    if (CurrentUser.@private == 1)
                    {
                        this.PrivateGridF.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.PrivateGridF.Visibility = Visibility.Collapsed;
                    }


                    // LoadAuthorInfo is async void, so CheckPin runs straight away instead of
                    // waiting for the network calls.
                    LoadAuthorInfo();
                    CheckPin();
                }
                base.OnNavigatedTo(e);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shows pin or unpin depending on whether a secondary tile with id "IGA-" plus the userId
        /// already exists. The pin and unpin handlers build the same id, so all three must change
        /// together.
        /// </summary>
        private void CheckPin()
        {
            try
            {
                this.progressPin.IsActive = true;
                string tileId = "IGA-" + CurrentUser.userId;
                if (!SecondaryTile.Exists(tileId))
                {
                    this.btnPinF.Visibility = Visibility.Visible;
                    this.btnUnpinF.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.btnPinF.Visibility = Visibility.Collapsed;
                    this.btnUnpinF.Visibility = Visibility.Visible;
                }
                this.progressPin.IsActive = false;
            }
            catch (Exception)
            {
                this.progressPin.IsActive = false;
            }
        }
        #endregion

        /// <summary>
        /// Reloads profile and timeline from outside the page. It expects an earlier load to have
        /// created FeedList, which it empties first.
        /// </summary>
        internal void RefreshData()
        {
            try
            {
                // The spinner is switched off again by LoadAuthorPictures, or by the first
                // collection change that leaves items.
                progressFeedF.IsActive = true;
                FeedList.Clear();
                LoadAuthorInfo();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Does the same job as OnNavigatedTo for a page that is already showing, but without
        /// binding LeftGrid first; LoadAuthorInfo rebinds it once the profile request returns OK.
        /// </summary>
        internal void ProcessRequest(UserInfoData U)
        {
            try
            {
                CurrentUser = U;

                if (CurrentUser.@private == 1)
                {
                    this.PrivateGridF.Visibility = Visibility.Visible;
                }
                else
                {
                    this.PrivateGridF.Visibility = Visibility.Collapsed;
                }

                LoadAuthorInfo();
                CheckPin();

            }
            catch (Exception)
            {
            }
        }

        #region Load Author Info
        private async void LoadAuthorInfo()
        {
            try
            {
                // GET User INFO
                var response = await UIM.GetUserInfo(CurrentUser.userId);
                // Only an OK response updates the profile. Any other status skips straight to
                // loading the timeline for the existing CurrentUser.
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var json = await response.Content.ReadAsStringAsync();

                    // The JSON text is turned back into UTF-8 bytes because
                    // DataContractJsonSerializer reads from a stream, not from a string.
                    byte[] bytes = Encoding.UTF8.GetBytes(json);
                    MemoryStream stream = new MemoryStream(bytes);
                    DataContractJsonSerializer ds = new DataContractJsonSerializer(typeof(UserInfoRootObject));
                    UserInfoRootObject obj = (UserInfoRootObject)ds.ReadObject(stream);
                    // A response without a data object keeps the previous CurrentUser, but the
                    // bindings and button states below are still refreshed from it.
                    if (obj.data != null)
                    {
                        CurrentUser = obj.data;
                    }
                    // Clear Datacontext
                    this.LeftGrid.DataContext = null;
                    // Reassigning after null makes every binding read its value again, even when
                    // CurrentUser is the same object as before.
                    this.LeftGrid.DataContext = CurrentUser;

                    if (CurrentUser.@private == 1)
                    {
                        this.PrivateGridF.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.PrivateGridF.Visibility = Visibility.Collapsed;
                    }

                    // A value of 1 means the viewer already follows this user, so only unfollow is
                    // offered; any other value offers follow.
                    if (CurrentUser.following == 1)
                    {
                        this.btnFollowUser.Visibility = Visibility.Collapsed;
                        this.btnUnFollowUser.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.btnFollowUser.Visibility = Visibility.Visible;
                        this.btnUnFollowUser.Visibility = Visibility.Collapsed;
                    }
                }

                // Runs whether or not the profile request succeeded, so the timeline loads for
                // whatever userId CurrentUser holds at this point.
                this.LoadAuthorPictures();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// The result of the follow request decides which button shows: true swaps to unfollow, and
        /// false leaves follow visible. The progress bar is reset in the catch as well, so a failed
        /// request does not leave it spinning.
        /// </summary>
        private async void btnFollowUser_Tapped(object sender, Windows.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            try
            {
                this.progressFollow.IsIndeterminate = true;
                var tResult = await FUM.FollowUser(CurrentUser.userId);
                if (tResult == true)
                {
                    this.btnFollowUser.Visibility = Visibility.Collapsed;
                    this.btnUnFollowUser.Visibility = Visibility.Visible;
                }
                else
                {
                    this.btnFollowUser.Visibility = Visibility.Visible;
                    this.btnUnFollowUser.Visibility = Visibility.Collapsed;
                }
                this.progressFollow.IsIndeterminate = false;
            }
            catch (Exception)
            {
                this.progressFollow.IsIndeterminate = false;
            }
        }

        /// <summary>
        /// Works like follow but the other way round: false means the user is still followed, so
        /// unfollow stays visible; true shows follow again.
        /// </summary>
        private async void btnUnFollowUser_Tapped(object sender, Windows.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            try
            {
                this.progressFollow.IsIndeterminate = true;
                var tResult = await FUM.UnFollowUser(CurrentUser.userId);
                if (tResult == false)
                {
                    this.btnFollowUser.Visibility = Visibility.Collapsed;
                    this.btnUnFollowUser.Visibility = Visibility.Visible;
                }
                else
                {
                    this.btnFollowUser.Visibility = Visibility.Visible;
                    this.btnUnFollowUser.Visibility = Visibility.Collapsed;
                }
                this.progressFollow.IsIndeterminate = false;
            }
            catch (Exception)
            {
                this.progressFollow.IsIndeterminate = false;
            }
        }

        /// <summary>
        /// Builds a fresh incremental source for the user's timeline. For example, userId 123 gives
        /// App.ApiUrl + "timelines/users/123".
        /// </summary>
        private async void LoadAuthorPictures()
        {
            try
            {
                this.progressFeedF.IsActive = true;
                var url = App.ApiUrl + "timelines/users/" + CurrentUser.userId;
                if (FeedList != null)
                {
                    // Emptying the old collection before replacing it clears the visible list at
                    // once.
                    FeedList.Clear();
                }
                this.lstFeedF.ItemTemplateSelector = TemplateSelector;
                FeedList = new IncrementalSource<Flickr, MediaDataItem>(url);
                // The first LoadMoreItemsAsync is awaited before the list is bound, so the list
                // starts with content; later items come through the list's incremental loading.
                await FeedList.LoadMoreItemsAsync(1);
                // The handler is attached only after the first load, so it sees only later changes
                // to this source.
                FeedList.CollectionChanged += FeedList_CollectionChanged;
                this.lstFeedF.ItemsSource = FeedList;
                this.progressFeedF.IsActive = false;
            }
            catch (Exception ex)
            {
                this.progressFeedF.IsActive = false;
            }
        }

        /// <summary>
        /// Turns the feed spinner off whenever a change leaves at least one item. A change that
        /// empties the list, such as Clear, leaves the spinner as it is.
        /// </summary>
        void FeedList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            try
            {
                if (this.FeedList.Count > 0)
                {
                    this.progressFeedF.IsActive = false;
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// An item with a userId opens the shared popup on LandingPage. The call passes FeedList,
        /// the item, and the names "AuthorPage" and "FeedList", so the popup can page through this
        /// list and call back. An item without a userId is an ad and opens a fixed external link
        /// chosen by its ad id.
        /// </summary>
        private async void lstFeedF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (e.AddedItems.Count > 0)
                {
                    var U = e.AddedItems.Cast<MediaDataItem>().FirstOrDefault();
                    if (U.userId != null)
                    {
                        LandingPage.Current.ShowPopup(FeedList, U, true, "AuthorPage", "FeedList", false, true);
                        // Clearing the selection lets the same item be tapped again, because
                        // SelectionChanged fires only when the selection changes.
                        this.lstFeedF.SelectedIndex = -1;
                    }
                    else if (U.postId == "AD1" || U.postId == "AD3")
                    {
                        // AD1 and AD3 share this link.
                        await Windows.System.Launcher.LaunchUriAsync(new Uri("http://apps.microsoft.com/windows/en-us/app/35c7c95e-9e6c-49d8-9bcb-effce15c0bcb"));
                    }
                    else if (U.postId == "AD2" || U.postId == "AD4")
                    {
                        // AD2 and AD4 share this link.
                        await Windows.System.Launcher.LaunchUriAsync(new Uri("http://apps.microsoft.com/windows/en-us/app/primetube/939f9513-a8fc-4c0a-81b5-898e16a9970d"));
                    }
                    this.lstFeedF.SelectedIndex = -1;

                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Scrolls the list to M and returns FeedList, so the caller works on the same collection
        /// the list shows. It returns null if the scroll throws.
        /// </summary>
        internal ObservableCollection<MediaDataItem> MoveandLoad(MediaDataItem M)
        {
            try
            {
                this.lstFeedF.ScrollIntoView(M);
                return FeedList;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        private void btnBack_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.Frame.CanGoBack)
                {
                    this.Frame.GoBack();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Writes a like state made elsewhere back into the FeedList item with the same postId:
        /// true sets liked to 1, false sets it to 0. A postId that is not in the list changes
        /// nothing, because the exception is caught.
        /// </summary>
        internal void BackLike(MediaDataItem M, bool isLiked)
        {
            try
            {
                if (isLiked == true)
                {
                    FeedList.Where(x => x.postId == M.postId).FirstOrDefault().liked = 1;
                }
                else
                {
                    FeedList.Where(x => x.postId == M.postId).FirstOrDefault().liked = 0;
                }
            }
            catch (Exception)
            {
            }
        }

        internal void BackRepost(MediaDataItem M, long RepostId)
        {
            try
            {
                // Stores the new repost id on the item with the same postId; a postId that is not
                // in the list leaves FeedList unchanged.
                FeedList.Where(x => x.postId == M.postId).FirstOrDefault().myRepostId = RepostId;
            }
            catch (Exception)
            {
            }
        }

        private async void btnUnpinF_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string tileId = "IGA-" + CurrentUser.userId;
                this.progressPin.IsActive = true;
                // Hit testing stays off while the system flyout is open, so a second tap cannot
                // start another request.
                this.btnUnpinF.IsHitTestVisible = false;
                SecondaryTile secondaryTile = new SecondaryTile(tileId);
                // TransformToVisual(null) gives the button's position relative to the window; that
                // position and the button's size form the rectangle the flyout is placed above.
                var generalTransform = btnUnpinF.TransformToVisual(null);
                var point = generalTransform.TransformPoint(new Point());
                var rect = new Rect(point, new Size(btnUnpinF.ActualWidth, btnUnpinF.ActualHeight));
                // Resolves false when the user dismisses the flyout without deleting.
                var success = await secondaryTile.RequestDeleteForSelectionAsync(rect, Placement.Above);
                if (true == success)
                {
                    this.btnPinF.Visibility = Visibility.Visible;
                    this.btnUnpinF.Visibility = Visibility.Collapsed;
                }
                // The record goes only with the tile; a cancelled flyout keeps both.
                var dataToProcess = PinnedUserHelper.Data.Where(x => x.userId == CurrentUser.userId).FirstOrDefault();
                if (true == success && dataToProcess != null)
                {
                    PinnedUserHelper.Data.Remove(dataToProcess);
                    await PinnedUserHelper.Save<PinnedUserData>();
                }
                this.btnUnpinF.IsHitTestVisible = true;
                this.progressPin.IsActive = false;
            }
            catch (Exception)
            {
                this.btnUnpinF.IsHitTestVisible = true;
                this.progressPin.IsActive = false;
            }
        }

        private async void btnPinF_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.progressPin.IsActive = true;
                this.btnPinF.IsHitTestVisible = false;
                var imageName = "IGA-" + CurrentUser.userId;
                await GetImage((imageName) + ".jpg", new Uri(CurrentUser.avatarUrl));
                // The "IGA-" string is both the tile id and its activation arguments; the display
                // name is the username.
                SecondaryTile tile = new SecondaryTile(imageName,
                                                        CurrentUser.username,
                                                        imageName,
                                                        new Uri("ms-appdata:///local/" + (imageName) + ".jpg"),
                                                        TileSize.Square150x150);
                tile.VisualElements.Wide310x150Logo = new Uri("ms-appdata:///local/" + (imageName) + ".jpg");
                var generalTransform = btnPinF.TransformToVisual(null);
                var point = generalTransform.TransformPoint(new Point());
                var rect = new Rect(point, new Size(btnPinF.ActualWidth, btnPinF.ActualHeight));

                // Resolves false when the user cancels, so the buttons and the live content are
                // left untouched.
                var isPinned = await tile.RequestCreateForSelectionAsync(rect, Placement.Above);
                if (isPinned == true)
                {
                    this.btnPinF.Visibility = Visibility.Collapsed;
                    this.btnUnpinF.Visibility = Visibility.Visible;

                    // The peek template takes the username in its first text element and a fixed
                    // caption in its second; any further text elements stay empty.
                    var template = TileUpdateManager.GetTemplateContent(TileTemplateType.TileSquare150x150PeekImageAndText01);
                    var txtElements = template.GetElementsByTagName("text");
                    for (var i = 0; i < txtElements.Length; i++)
                    {
                        if (i == 0)
                        {
                            txtElements[i].AppendChild(template.CreateTextNode(this.CurrentUser.username));
                        }
                        else if (i == 1)
                        {
                            txtElements[i].AppendChild(template.CreateTextNode("Vine Author"));
                        }
                    }
                    // Every image element in the template gets the remote avatar URL, not the
                    // local copy used for the logos.
                    var templateImageAttributes = template.GetElementsByTagName("image");
                    for (var i = 0; i < templateImageAttributes.Length; i++)
                    {
                        var tileImage = (XmlElement)templateImageAttributes[i];
                        string url = this.CurrentUser.avatarUrl;
                        tileImage.SetAttribute("src", url);
                    }

                    var tileBinding = (XmlElement)template.GetElementsByTagName("binding")[0];
                    // Sets the tile branding to the logo.
                    tileBinding.SetAttribute("branding", "Logo");

                    //Generate a tile notification using the modified XML//
                    var notification = new TileNotification(template);

                    //Send it to the secondary tile so that it will live tile.//
                    TileUpdateManager.CreateTileUpdaterForSecondaryTile(imageName).Update(notification);

                }
                this.btnPinF.IsHitTestVisible = true;
                this.progressPin.IsActive = false;
                // A cancelled flyout pins nothing, so no record is kept.
                if (isPinned != true) return;

                // Snapshot of the profile fields stored as the pinned-user record.
                var des = new PinnedUserData()
                {
                    avatarUrl = CurrentUser.avatarUrl,
                    description = CurrentUser.description,
                    followerCount = CurrentUser.followerCount,
                    followingCount = CurrentUser.followingCount,
                    postCount = CurrentUser.postCount,
                    repostsEnabled = CurrentUser.repostsEnabled,
                    userId = CurrentUser.userId,
                    username = CurrentUser.username
                };
                // An existing record for this user is replaced, not duplicated, so the list keeps
                // one entry per userId; both branches save after the change.
                var dataToProcess = PinnedUserHelper.Data.Where(x => x.userId == CurrentUser.userId).FirstOrDefault();
                if (dataToProcess != null)
                {
                    PinnedUserHelper.Data.Remove(dataToProcess);
                    PinnedUserHelper.Data.Add(des);
                    await PinnedUserHelper.Save<PinnedUserData>();
                }
                else
                {
                    PinnedUserHelper.Data.Add(des);
                    await PinnedUserHelper.Save<PinnedUserData>();
                }

            }
            catch (Exception)
            {
                this.btnPinF.IsHitTestVisible = true;
                this.progressPin.IsActive = false;
            }
        }

        /// <summary>
        /// Downloads url into a file named fileName in the local folder, replacing any existing
        /// file, waits for the download to finish, and returns the file path. Any failure returns
        /// null. btnPinF_Click does not check the result, so tile creation goes ahead even when the
        /// download fails.
        /// </summary>
        async Task<string> GetImage(string fileName, Uri url)
        {
            try
            {
                StorageFile outputFolderFile = await ApplicationData.Current.LocalFolder.CreateFileAsync(fileName, CreationCollisionOption.ReplaceExisting);

                var downloader = new Windows.Networking.BackgroundTransfer.BackgroundDownloader();
                var download = downloader.CreateDownload(url, outputFolderFile);
                await download.StartAsync();
                return outputFolderFile.Path;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
