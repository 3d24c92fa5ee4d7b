/*
 * Shows a paged timeline feed from the API's "timelines/graph" endpoint, where entries whose
 * postId is AD1–AD4 are ads mixed in with ordinary posts. OnNavigatedTo and RefreshData both go
 * through LoadFeedItems, which builds a fresh IncrementalSource, loads its first batch, attaches
 * the empty-state handler and binds it to the list. Selecting a post opens a popup through
 * LandingPage.Current, while selecting an ad launches an external link. Other pages reach this
 * instance through the static Current to scroll to an item or to write back like and repost
 * changes into FeedList.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Vine.Models;
using Windows.System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace Vine
{
    public sealed partial class TimeLinePage
    {
        #region Constructor

        /// <summary>
        /// Set by the constructor to the latest instance; ProjectDataTemplateSelector reads its
        /// Resources for the default template, so a page must exist before items are templated.
        /// </summary>
        public static TimeLinePage Current;
        public event PropertyChangedEventHandler PropertyChanged;

        private StorageHelper SH = new StorageHelper();
        private MediaDataModel MDM = new MediaDataModel();
        private ProjectDataTemplateSelector TemplateSelector = new ProjectDataTemplateSelector();

        public TimeLinePage()
        {
            InitializeComponent();
            // With caching on, a back navigation returns this same instance with FeedList still
            // filled, which is why OnNavigatedTo skips reloading in that case.
            NavigationCacheMode = NavigationCacheMode.Enabled;
            Current = this;
        }

        #endregion

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region Properties

        /// <summary>
        /// Replaced with a new source on every load, and the setter raises FeedList change
        /// notification each time.
        /// </summary>
        private IncrementalSource<Flickr, MediaDataItem> _FeedList;
        public IncrementalSource<Flickr, MediaDataItem> FeedList
        {
            get { return _FeedList; }
            set
            {
                _FeedList = value;
                OnPropertyChanged("FeedList");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Invoked when this page is about to be displayed in a Frame.
        /// </summary>
        /// <param name="e">Event data that describes how this page was reached.  The Parameter
        /// property is typically used to configure the page.</param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            try
            {
                base.OnNavigatedTo(e);

                // Back reuses the cached list, while any other navigation mode starts a full
                // reload.
                if (e.NavigationMode != Windows.UI.Xaml.Navigation.NavigationMode.Back)
                {
                        LoadFeedItems();
                }
            }
            catch (Exception ex)
            {
            }
        }

        internal void RefreshData()
        {
            try
            {
                // Clearing empties the visible list at once, before LoadFeedItems swaps in a new
                // source.
                FeedList.Clear();
                LoadFeedItems();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Being async void, callers continue without waiting, so the spinner is the only sign that
        /// a load is still running.
        /// </summary>
        private async void LoadFeedItems()
        {
            try
            {
                progressFeedF.IsActive = true;
                {
                    var url = App.ApiUrl + "timelines/graph";
                    // On the first load FeedList is still null, so the clear is skipped.
                    if (FeedList != null)
                        FeedList.Clear();
                    lstFeedF.ItemTemplateSelector = TemplateSelector;
                    // The CollectionChanged handler attached below belongs to this new instance
                    // only.
                    FeedList = new IncrementalSource<Flickr, MediaDataItem>(url);
                    // The first batch is awaited before binding, so the empty-state check below
                    // sees the loaded count.
                    await FeedList.LoadMoreItemsAsync(1);
                }
                FeedList.CollectionChanged += FeedList_CollectionChanged;
                // Called directly once with null arguments to set the empty state for the first
                // batch; the handler reads only FeedList, so the nulls are never used.
                FeedList_CollectionChanged(null, null);
                
                lstFeedF.ItemsSource = FeedList;
                progressFeedF.IsActive = false;
               
            }
            catch (Exception ex)
            {
                progressFeedF.IsActive = false;
            }
        }

        void FeedList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                // For example, a first batch of 10 items turns the spinner off and hides the empty
                // grid, while 0 items shows the grid.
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
            catch (Exception ex)
            {
            }
        }

        //Feed List
        //UserName Click.
        private void AuthorName_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The link's DataContext is the feed item it was rendered for, and its userId is
                // converted to a long for UserInfoData.
                var Data = (sender as HyperlinkButton).DataContext as MediaDataItem;
                UIModels.UserInfoData StoreObj = new UIModels.UserInfoData()
                {
                    avatarUrl = Data.avatarUrl,
                    userId = Convert.ToInt64(Data.userId),
                    username = Data.username
                };
                Frame.Navigate(typeof(AuthorPage), StoreObj);
            }
            catch (Exception ex)
            {
            }
        }

        //Item Selecton Changed.
        private async void lstFeedF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (e.AddedItems.Count > 0)
                {
                    MediaDataItem Data = e.AddedItems.Cast<MediaDataItem>().FirstOrDefault();
                    // Posts carry a userId, whereas ads are told apart only by their postId
                    // values.
                    if (Data.userId != null)
                    {
                        // The popup receives the whole feed together with the chosen item, plus
                        // this page's and property's names as strings.
                        LandingPage.Current.ShowPopup(FeedList, Data, true, "TimeLinePage", "FeedList", false, true);
                        lstFeedF.SelectedIndex = -1;
                    }
                    else if (Data.postId == "AD1" || Data.postId == "AD3")
                    {
                        await Launcher.LaunchUriAsync(
                            new Uri("http://apps.microsoft.com/windows/en-us/app/35c7c95e-9e6c-49d8-9bcb-effce15c0bcb"));
                    }
                    else if (Data.postId == "AD2" || Data.postId == "AD4")
                    {
                        await Launcher.LaunchUriAsync(
                            new Uri("http://apps.microsoft.com/windows/en-us/app/primetube/939f9513-a8fc-4c0a-81b5-898e16a9970d"));
                    }
                    // Clearing the selection lets a tap on the same item raise SelectionChanged
                    // again.
                    lstFeedF.SelectedIndex = -1;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Scrolls the list to the given item and hands back the live feed, or null if scrolling
        /// throws.
        /// </summary>
        internal ObservableCollection<MediaDataItem> MoveandLoad(MediaDataItem M)
        {
            try
            {
                lstFeedF.ScrollIntoView(M);
                return FeedList;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        #region ListView MediaPage

        private void btnBack_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only steps back when the frame has history.
                if (Frame.CanGoBack)
                {
                    Frame.GoBack();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// To Help To Update Data After Like & Unlike
        /// </summary>
        /// <param name="M"></param>
        /// <param name="isLiked"></param>
        //After Out side Overlay page Like & Unlike opertaion
        internal void BackLike(MediaDataItem M, bool isLiked)
        {
            try
            {
                // Finds the first feed item with the same postId and sets liked to 1 for a like or
                // 0 for an unlike.
                if (isLiked)
                    FeedList.Where(x => x.postId == M.postId).FirstOrDefault().liked = 1;
                else
                    FeedList.Where(x => x.postId == M.postId).FirstOrDefault().liked = 0;
            }
            catch (Exception ex)
            {
            }
        }

        //After Out side Overlay page Repost Opertaion
        internal void BackRepost(MediaDataItem M, long RepostId)
        {
            try
            {
                // Copies the repost id onto the first feed item whose postId matches.
                FeedList.Where(x => x.postId == M.postId).FirstOrDefault().myRepostId = RepostId;
            }
            catch (Exception ex)
            {
            }
        }


        #endregion

        #endregion

        /// <summary>
        /// Maps each of the four ad ids to its own application-level template and every other item
        /// to the page's video template.
        /// </summary>
        public class ProjectDataTemplateSelector : DataTemplateSelector
        {
            protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
            {
                var post = item as MediaDataItem;
                if (post.postId == "AD1")
                    return Application.Current.Resources["AdTemplate1"] as DataTemplate;
                else if (post.postId == "AD2")
                    return Application.Current.Resources["AdTemplate2"] as DataTemplate;
                else if (post.postId == "AD3")
                    return Application.Current.Resources["AdTemplate3"] as DataTemplate;
                else if (post.postId == "AD4")
                    return Application.Current.Resources["AdTemplate4"] as DataTemplate;
                // Reached through the static Current because the selector is a nested class with
                // no reference to the page instance.
                return (DataTemplate)TimeLinePage.Current.Resources["VideoListboxTemplate"];
            }
        }



    }
}
