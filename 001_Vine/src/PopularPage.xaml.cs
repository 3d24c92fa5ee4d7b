/*
 * Shows the popular timeline in a list, pulling posts page by page from the "timelines/popular"
 * API path through an IncrementalSource that is rebuilt on every load. Items whose postId is AD1
 * to AD4 are ad placeholders: the nested template selector gives them ad templates, and selecting
 * one opens a store link instead of the post popup. The static Current must be set before items
 * render, because the selector reads the video template through it. BackLike and BackRepost let
 * other code push like and repost changes into the already loaded items by postId.
 */
#pragma warning disable 1591

namespace Vine
{
    using Microsoft.Advertising.WinRT.UI;
    using System;
    using System.Linq;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using Vine.Models;
    using Vine.UIModels;
    using Windows.Foundation;
    using Windows.Foundation.Collections;
    using Windows.System;
    using Windows.UI;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Controls.Primitives;
    using Windows.UI.Xaml.Data;
    using Windows.UI.Xaml.Documents;
    using Windows.UI.Xaml.Media;
    using Windows.UI.Xaml.Media.Animation;
    using Windows.UI.Xaml.Media.Imaging;
    using Windows.UI.Xaml.Navigation;

    public sealed partial class PopularPage : Page
    {
        /// <summary>
        /// Set in the constructor to the most recently created page; the template selector resolves
        /// the page-level video template through it.
        /// </summary>
        public static PopularPage Current;

        #region INotifyPropertyChanged Implementation

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when something is subscribed; the FeedList setter is its
        /// caller here.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }


        private IncrementalSource<Flickr, MediaDataItem> _FeedList;
        /// <summary>
        /// Replacing the source only notifies listeners; the list control is pointed at the new
        /// source separately, in LoadFeedItems.
        /// </summary>
        public IncrementalSource<Flickr, MediaDataItem> FeedList
        {
            get { return _FeedList; }
            set
            {
                _FeedList = value;
                this.OnPropertyChanged("FeedList");
            }
        }


        #endregion

        StorageHelper SH = new StorageHelper();
        MediaDataModel MDM = new MediaDataModel();


        ProjectDataTemplateSelector TemplateSelector = new ProjectDataTemplateSelector();

        /// <summary>
        /// Compares postId against "AD1" to "AD4" in turn, so postId "AD3" returns the app-level
        /// AdTemplate3. Any other post falls through to the page's VideoListboxTemplate.
        /// </summary>
        public class ProjectDataTemplateSelector : DataTemplateSelector
        {
            protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
            {
                MediaDataItem MDI = item as MediaDataItem;
                if (MDI.postId == "AD1")
                {
                    return App.Current.Resources["AdTemplate1"] as DataTemplate;
                }
                if (MDI.postId == "AD2")
                {
                    return App.Current.Resources["AdTemplate2"] as DataTemplate;
                }
                if (MDI.postId == "AD3")
                {
                    return App.Current.Resources["AdTemplate3"] as DataTemplate;
                }
                if (MDI.postId == "AD4")
                {
                    return App.Current.Resources["AdTemplate4"] as DataTemplate;
                }

                return PopularPage.Current.Resources["VideoListboxTemplate"] as DataTemplate;
            }
        }



        public PopularPage()
        {
            this.InitializeComponent();
            // The cached page instance survives navigation, so on Back the loaded feed and scroll
            // position are still there, and OnNavigatedTo can skip the reload.
            this.NavigationCacheMode = NavigationCacheMode.Required;
            Current = this;
        }
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            try
            {
                base.OnNavigatedTo(e);
                // Any mode other than Back, such as New or Refresh, rebuilds the feed from the
                // first page.
                if (e.NavigationMode != NavigationMode.Back)
                {
                    LoadFeedItems();
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Clearing first empties the visible list right away; LoadFeedItems then swaps in a new
        /// source anyway.
        /// </summary>
        internal void RefreshData()
        {
            try
            {
                FeedList.Clear();
                LoadFeedItems();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// As async void, callers cannot await completion; on any exception the spinner is turned
        /// off and the list keeps whatever it had.
        /// </summary>
        private async void LoadFeedItems()
        {
            try
            {
                progressFeedF.IsActive = true;
                string path = App.ApiUrl + "timelines/popular";
                if (FeedList != null)
                    FeedList.Clear();

                lstFeedF.ItemTemplateSelector = TemplateSelector;
                FeedList = new IncrementalSource<Flickr, MediaDataItem>(path);
                // The first page loads before the change handler is attached. The handler is then
                // called by hand, which it allows because it ignores its arguments, so the
                // empty-state grid matches what was loaded.
                await FeedList.LoadMoreItemsAsync(1);
                FeedList.CollectionChanged += FeedList_CollectionChanged;
                FeedList_CollectionChanged(null, null);
                lstFeedF.ItemsSource = FeedList;

                progressFeedF.IsActive = false;



            }
            catch (Exception)
            {
                progressFeedF.IsActive = false;
            }
        }

        /// <summary>
        /// Reads only FeedList.Count. If Count is 0, the "no posts" grid is shown and the spinner
        /// is left as it is.
        /// </summary>
        private void FeedList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                if (FeedList.Count > 0)
                {
                    progressFeedF.IsActive = false;
                    NoPostsGridF.Visibility = Visibility.Collapsed;
                }
                else
                {
                    NoPostsGridF.Visibility = Visibility.Visible;

                }
            }
            catch (Exception) { }

        }

        private void AuthorName_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The clicked link's DataContext is the bound post. A userId that cannot be
                // converted to a long throws, and that exception is caught, so no navigation
                // happens.
                MediaDataItem M = ((sender as HyperlinkButton).DataContext as MediaDataItem);

                UserInfoData D = new UserInfoData()
                {
                    avatarUrl = M.avatarUrl,
                    userId = Convert.ToInt64(M.userId),
                    username = M.username,

                };

                this.Frame.Navigate(typeof(AuthorPage), D);
            }
            catch (Exception) { }
        }

        private async void lstFeedF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (e.AddedItems.Count > 0)
                {
                    var selectedItem = (from MediaDataItem _item in e.AddedItems
                                        select _item).FirstOrDefault();


                    // Real posts carry a userId and open in the landing page's popup with the
                    // whole feed, so the popup can step through neighbouring items. Ad
                    // placeholders have a null userId and are told apart by postId.
                    if (selectedItem.userId != null)
                    {
                        LandingPage.Current.ShowPopup(FeedList, selectedItem, true, "PopularPage", "FeedList", false, true);
                        lstFeedF.SelectedIndex = -1;
                    }
                    else if (selectedItem.postId == "AD1" || selectedItem.postId == "AD3")
                    {
                       await Launcher.LaunchUriAsync(new Uri("http://apps.microsoft.com/windows/en-us/app/35c7c95e-9e6c-49d8-9bcb-effce15c0bcb", UriKind.Absolute));
                    }
                    else if (selectedItem.postId == "AD2" || selectedItem.postId == "AD4")
                    {                        
                       await Launcher.LaunchUriAsync(new Uri("http://apps.microsoft.com/windows/en-us/app/norvaza/939f9513-a8fc-4c0a-81b5-898e16a9970d", UriKind.Absolute));
                    }
                    // Clearing the selection lets the same item be picked again, since
                    // SelectionChanged fires only when the selection actually changes.
                    lstFeedF.SelectedIndex = -1;
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Scrolls the given item into view and hands back the live feed collection, or null if
        /// anything throws.
        /// </summary>
        internal ObservableCollection<MediaDataItem> MoveandLoad(MediaDataItem M)
        {
            try
            {
                lstFeedF.ScrollIntoView(M);
                return FeedList;
            }
            catch (Exception) { return null; }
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
            catch (Exception) { }
        }
        /// <summary>
        /// Sets liked to 1 or 0 on the first loaded item with the same postId. If no item matches,
        /// the resulting exception is caught and nothing changes.
        /// </summary>
        internal void BackLike(MediaDataItem M, bool isLiked)
        {
            try
            {
                if (isLiked)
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

        /// <summary>
        /// Stores the repost id on the first loaded item with a matching postId; an unmatched
        /// postId leaves the feed unchanged.
        /// </summary>
        internal void BackRepost(MediaDataItem M, long RepostId)
        {
            try
            {
                FeedList.Where(x => x.postId == M.postId).FirstOrDefault().myRepostId = RepostId;
            }
            catch (Exception)
            {

            }
        }

    }

}
#pragma warning restore 1591
