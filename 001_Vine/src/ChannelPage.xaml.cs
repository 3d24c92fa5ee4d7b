/*
 * Code-behind for a cached page that shows one channel's popular posts in a list that loads in
 * increments from a URL built from the channel id. Navigation or RefreshData supplies a
 * ChannelClass, binds it to TopGrid and calls LoadFeedItems, which replaces FeedList, requests a
 * first load and then binds it to lstFeedF. A template selector gives entries with postId AD1 to
 * AD4 their own ad templates. Other pages reach the live instance through Current to scroll to an
 * item or copy like and repost changes back into FeedList. The channels popup pairs Home's
 * ShowHideGrid with HideHideGrid on close.
 */
#pragma warning disable 1591

namespace Vine
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using Vine.Models;
    using Vine.UIModels;
    using Windows.Foundation;
    using Windows.System;
    using Windows.UI;
    using Windows.UI.ApplicationSettings;
    using Windows.UI.Core;
    using Windows.UI.Popups;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Controls.Primitives;
    using Windows.UI.Xaml.Input;
    using Windows.UI.Xaml.Media;
    using Windows.UI.Xaml.Media.Animation;
    using Windows.UI.Xaml.Navigation;

    public sealed partial class ChannelPage : Page
    {

        #region Static Members

        /// <summary>
        /// Set in the constructor; because the page is cached, this stays the same instance, so the
        /// template selector and other pages can use its resources and methods.
        /// </summary>
        public static ChannelPage Current;

        #endregion

        #region Private Members

        /// <summary>
        /// Holds the channel last passed in; its ChannelId forms the feed URL in LoadFeedItems.
        /// </summary>
        private ChannelClass C;

        #endregion

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name; with no handler attached it does nothing.
        /// </summary>
        protected void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        #region FeedList

        private IncrementalSource<Flickr, MediaDataItem> _FeedList;

        /// <summary>
        /// LoadFeedItems assigns a new source here on each load instead of refilling the old one,
        /// which is why it also sets lstFeedF.ItemsSource again.
        /// </summary>
        public IncrementalSource<Flickr, MediaDataItem> FeedList
        {
            set
            {
                _FeedList = value;
                OnPropertyChanged("FeedList");
            }
            get
            {
                return _FeedList;
            }
        }

        #endregion

        #region StorageHelper

        private StorageHelper SH = new StorageHelper();

        #endregion

        #region MediaDataModel

        private MediaDataModel MDM = new MediaDataModel();

        #endregion

        #region ChannelsListPopup

        private Popup ChannelsListPopup = new Popup();

        #endregion

       
        #region TemplateSelector

        /// <summary>
        /// One selector instance is kept and assigned to lstFeedF on every load.
        /// </summary>
        private ChannelPage.ProjectDataTemplateSelector TemplateSelector = new ChannelPage.ProjectDataTemplateSelector();

        #endregion

        #region ProjectDataTemplateSelector

        public class ProjectDataTemplateSelector : DataTemplateSelector
        {
            /// <summary>
            /// Example: an item with postId "AD3" gets AdTemplate3 from the app resources; any
            /// postId outside AD1 to AD4 gets VideoListboxTemplate from this page's resources,
            /// found through Current.
            /// </summary>
            protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
            {

                var MDI = item as MediaDataItem;

                if (MDI.postId == "AD1")
                {
                   return Application.Current.Resources["AdTemplate1"] as DataTemplate;
                }
                else if (MDI.postId == "AD2")
                {
                   return Application.Current.Resources["AdTemplate2"] as DataTemplate;
                }
                else if (MDI.postId == "AD3")
                {
                   return Application.Current.Resources["AdTemplate3"] as DataTemplate;
                }
                else if (MDI.postId == "AD4")
                {
                   return Application.Current.Resources["AdTemplate4"] as DataTemplate;
                }
                else
                {
                   return ChannelPage.Current.Resources["VideoListboxTemplate"] as DataTemplate;
                }
     
            }
        }

        #endregion
       
        public ChannelPage()
        {
            this.InitializeComponent();
            // Required caching keeps this instance and its loaded feed alive, so OnNavigatedTo can
            // skip reloading on Back navigation.
            this.NavigationCacheMode = Windows.UI.Xaml.Navigation.NavigationCacheMode.Required;
            Current = this;
        }
       
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            try
            {
                base.OnNavigatedTo(e);
                // A null parameter leaves the current channel and feed as they are.
                if (e.Parameter != null)
                {
                    C = e.Parameter as ChannelClass;
                    // Clearing DataContext first makes the bindings refresh even if the same
                    // ChannelClass object is passed again.
                    TopGrid.DataContext = null;
                    TopGrid.DataContext = C;
                    if (e.NavigationMode != NavigationMode.Back)
                    {

                        LoadFeedItems();
                    }                  
                } 
            }
            catch (Exception ex)
            {}
        }

        /// <summary>
        /// Switches the page to another channel without navigating; unlike OnNavigatedTo, it always
        /// clears and reloads the feed.
        /// </summary>
        internal void RefreshData(ChannelClass CTemp)
        {
            try
            {
                C = CTemp;
                TopGrid.DataContext = null;
                TopGrid.DataContext = C;              
                this.FeedList.Clear();
                LoadFeedItems();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Order matters: the old list is cleared, a new source is built, a first load with a count
        /// of 1 is awaited, the change handler is attached and run once, and only then is the list
        /// bound. For ChannelId 42 the URL is App.ApiUrl + "timelines/channels/42/popular". Any
        /// exception stops the progress ring.
        /// </summary>
        private async void LoadFeedItems()
        {
            try
            {
                this.progressFeedF.IsActive = true;

                var param = App.ApiUrl + "timelines/channels/" + C.ChannelId.ToString() + "/popular";

                if (this.FeedList != null)
                {
                    this.FeedList.Clear();
                }

                lstFeedF.ItemTemplateSelector = TemplateSelector;

                this.FeedList = new IncrementalSource<Flickr, MediaDataItem>(param);

                await this.FeedList.LoadMoreItemsAsync(1);

                this.FeedList.CollectionChanged += this.FeedList_CollectionChanged;

                // Run once by hand, with arguments it does not read, so the empty-state grid
                // reflects the first load before any change event arrives.
                this.FeedList_CollectionChanged(null, null);

                this.lstFeedF.ItemsSource = this.FeedList;

                progressFeedF.IsActive = false;
            }
            catch (Exception ex)
            {
                progressFeedF.IsActive = false;
            }
        }

        /// <summary>
        /// Hides NoPostsGridF and stops the ring once FeedList has items; an empty list shows
        /// NoPostsGridF and leaves the ring as it is.
        /// </summary>
        private void FeedList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                if (this.FeedList.Count > 0)
                {
                    progressFeedF.IsActive = false;
                    NoPostsGridF.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
                }
                else
                {
                    NoPostsGridF.Visibility = Windows.UI.Xaml.Visibility.Visible;
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void AuthorName_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The hyperlink's DataContext is the list entry; its userId is converted to Int64
                // for the UserInfoData passed to AuthorPage.
                var SelectedObject = (sender as HyperlinkButton).DataContext as MediaDataItem;

                var ResultData = new UserInfoData
                {
                    avatarUrl = SelectedObject.avatarUrl,
                    userId = Convert.ToInt64(SelectedObject.userId),
                    username = SelectedObject.username
                };
                this.Frame.Navigate(typeof(AuthorPage), ResultData);
            }
            catch (Exception ex)
            {

            }
        }

        private async void lstFeedF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Entries with a userId open in LandingPage's popup along with this page's
                // FeedList. Entries without one are ads: AD1 and AD3 launch one fixed link, AD2
                // and AD4 another. Setting SelectedIndex to -1 afterwards lets the same entry be
                // tapped again.
                if (e.AddedItems.Count > 0)
                {
                    MediaDataItem MDI = e.AddedItems.Cast<MediaDataItem>().FirstOrDefault();
                    if (MDI.userId != null)
                    {
                        LandingPage.Current.ShowPopup(this.FeedList, MDI, true, "ChannelPage", "FeedList", false, true);
                                           
                        lstFeedF.SelectedIndex = -1;
                    }
                    else if (MDI.postId == "AD1" || MDI.postId == "AD3")
                    {
                        await Windows.System.Launcher.LaunchUriAsync(new Uri("http://apps.microsoft.com/windows/en-us/app/35c7c95e-9e6c-49d8-9bcb-effce15c0bcb", UriKind.Absolute));
                    }                     
                    else if (MDI.postId == "AD2" || MDI.postId == "AD4")
                    {
                        await Windows.System.Launcher.LaunchUriAsync(new Uri("http://apps.microsoft.com/windows/en-us/app/primetube/939f9513-a8fc-4c0a-81b5-898e16a9970d", UriKind.Absolute));
                    }
                    lstFeedF.SelectedIndex = -1;

                }
            }
            catch (Exception ex){}
        }

        /// <summary>
        /// Scrolls the list to M and returns the live FeedList so the caller works on the same
        /// collection; returns null if scrolling throws.
        /// </summary>
        internal ObservableCollection<MediaDataItem> MoveandLoad(MediaDataItem M)
        {
            try
            {
                lstFeedF.ScrollIntoView(M);
                return this.FeedList;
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
        /// Builds a side panel 346 wide and as tall as the window, sliding in from the edge
        /// SettingsPane reports. Example: with a 1366-wide window and the edge on the right,
        /// Canvas.Left is 1366 - 346 = 1020; otherwise it is 0.
        /// </summary>
        private void btnChannels_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                ChannelsListPopup.IsLightDismissEnabled = true;
                ChannelsListPopup.Width = 346;
                ChannelsListPopup.Height = Window.Current.Bounds.Height;
                ChannelsListPopup.ChildTransitions = new TransitionCollection();
                ChannelsListPopup.ChildTransitions.Add(new PaneThemeTransition()
                {
                    Edge = (SettingsPane.Edge == SettingsEdgeLocation.Right) ?
                           EdgeTransitionLocation.Right :
                           EdgeTransitionLocation.Left
                });
                var channelsList = new ChannelsList();
                channelsList.Width = 346;
                channelsList.Height = Window.Current.Bounds.Height;
                ChannelsListPopup.Child = channelsList;

                ChannelsListPopup.SetValue(Canvas.LeftProperty, SettingsPane.Edge == SettingsEdgeLocation.Right ? (Window.Current.Bounds.Width - 346) : 0d);


                ChannelsListPopup.SetValue(Canvas.TopProperty, 0);
                ChannelsListPopup.IsOpen = true;
                // Closing the popup undoes the ShowHideGrid call made below.
                // The popup is kept, so its handler is taken off before it is added again.
                ChannelsListPopup.Closed -= ChannelsListPopup_Closed;
                ChannelsListPopup.Closed += ChannelsListPopup_Closed;




                Home.Current.ShowHideGrid();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Runs on any close, including a light-dismiss tap outside the panel.
        /// </summary>
        private void ChannelsListPopup_Closed(object sender, object e)
        {
            try
            {
                Home.Current.HideHideGrid();
            }
            catch (Exception ex)
            {

            }
        }
      
        /// <summary>
        /// Marks the first FeedList entry whose postId matches M's as liked (1) or not (0), so a
        /// like made in the popup shows in this list; if no entry matches, the exception is caught
        /// and nothing changes.
        /// </summary>
        internal void BackLike(MediaDataItem M, bool isLiked)
        {
            try
            {
                if (isLiked)
                {
                    this.FeedList.Where(x => x.postId == M.postId).FirstOrDefault().liked = 1;
                }
                else
                {
                    this.FeedList.Where(x => x.postId == M.postId).FirstOrDefault().liked = 0;
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Stores RepostId as myRepostId on the first entry whose postId matches M's; as in
        /// BackLike, no match changes nothing.
        /// </summary>
        internal void BackRepost(MediaDataItem M, long RepostId)
        {
            try
            {
                this.FeedList.Where(x => x.postId == M.postId).FirstOrDefault().myRepostId = RepostId;
            }
            catch (Exception ex)
            {

            }
        }

    }

}
