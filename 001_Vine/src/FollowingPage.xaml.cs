/*
 * Shows two lists for the signed-in user, followers and followed users, each fetched from the API
 * and fed incrementally into its own list control. When the page loads it starts both fetches
 * without waiting for either. Each fetch builds a URL from App.ApiUrl and the signed-in user id,
 * replaces its source, waits for the first load, then binds the list and hides its progress ring.
 * Tapping a user opens that author's page and closes the Popup hosting this control. The two tab
 * buttons choose which list is shown.
 */
using System;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices.WindowsRuntime;
using System.ComponentModel;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Core;
using Callisto.Controls;
using Vine.UIModels;

namespace Vine
{
    //Handles Following Page
    public sealed partial class FollowingPage : UserControl
    {
        FollowUnFollowModel FUM;

        public FollowingPage()
        {
            this.InitializeComponent();
            this.Loaded += FollowingPage_Loaded;
        }
        /// <summary>
        /// Raised by the two list setters, with the property's name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        IncrementalSource<Classes.FlickrFollowing, FollowRecord> _FollowingList;
        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the same instance is
        /// assigned again.
        /// </summary>
        public IncrementalSource<Classes.FlickrFollowing, FollowRecord> FollowingList
        {
            get { return _FollowingList; }
            set
            {
                _FollowingList = value;
                this.OnPropertyChanged("FollowingList");
            }
        }

        IncrementalSource<Classes.FlickrFollowing, FollowRecord> _FollowersList;
        public IncrementalSource<Classes.FlickrFollowing, FollowRecord> FollowersList
        {
            get { return _FollowersList; }
            set
            {
                _FollowersList = value;
                this.OnPropertyChanged("FollowersList");
            }
        }

        /// <summary>
        /// Both loaders are async void, so they run at the same time and this catch never sees
        /// their errors. Each loader handles its own failures.
        /// </summary>
        private void FollowingPage_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                LoadFollowers();

                //Load Following Users
                LoadFollowing();
            }
            catch (Exception ex)
            {
            }
        }

        private async void LoadFollowers()
        {
            try
            {
                progressFollowers.IsActive = true;
                // The path is built as "users/{userId}/followers" under the API root. It reads
                // AuthUserHelper.Data, so a user must be signed in before the page loads.
                var url = App.ApiUrl + "users/" + AuthUserHelper.Data.userId + "/followers";
                //Let us clear the stuff
                if (FollowersList != null)
                {
                    // The old source is emptied before it is replaced, and the list stays bound to
                    // it until ItemsSource is reassigned below.
                    FollowersList.Clear();
                }
                FollowersList = new IncrementalSource<Classes.FlickrFollowing, FollowRecord>(url);
                // The first load is awaited before the list is bound, so the ring keeps spinning
                // through the first fetch and the list never shows an empty source.
                await FollowersList.LoadMoreItemsAsync(1);
                // Attached only after the first load, so only later loads, such as those the list
                // asks for as it scrolls, reach the handler.
                FollowersList.CollectionChanged += FollowersList_CollectionChanged;
                lstFollowers.ItemsSource = FollowersList;
                progressFollowers.IsActive = false;
            }
            catch (Exception ex)
            {
                // On failure the ring stops and the list keeps whatever it was showing before.
                progressFollowers.IsActive = false;
            }
        }

        /// <summary>
        /// Any change to the followers collection stops the ring; nothing here turns it back on.
        /// </summary>
        private void FollowersList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            try
            {
                progressFollowers.IsActive = false;
            }
            catch (Exception ex)
            {
            }
        }

        private void FollowingList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            try
            {
                progressFollowing.IsActive = false;
            }
            catch (Exception ex)
            {
            }
        }

        private async void LoadFollowing()
        {
            try
            {
                //Clear actions
                progressFollowing.IsActive = true;
                var url = App.ApiUrl + "users/" + AuthUserHelper.Data.userId + "/following";
                //Let us clear the stuff
                if (FollowingList != null)
                {
                    FollowingList.Clear();
                }

                // Same order as for followers: empty the old source, build a new one, await the
                // first load, then attach the handler and bind.
                FollowingList = new IncrementalSource<Classes.FlickrFollowing, FollowRecord>(url);
                await FollowingList.LoadMoreItemsAsync(1);
                FollowingList.CollectionChanged += FollowingList_CollectionChanged;
                lstFollowing.ItemsSource = FollowingList;
                progressFollowing.IsActive = false;
            }
            catch (Exception ex)
            {
                progressFollowing.IsActive = false;
            }
        }


        private void UserGrid_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                Grid ss = sender as Grid;
                // If the tapped Grid's DataContext is not a FollowRecord, f is null and the
                // exception is swallowed, so nothing happens.
                FollowRecord f = ss.DataContext as FollowRecord;
                var user = new UserInfoData
                {
                    avatarUrl = f.avatarUrl,
                    userId = Convert.ToInt64(f.userId),
                    username = f.username
                };

                LandingPage.Current.NavigateToAuthor(user);
                // Called with nulls, which the close handler ignores, so the popup shuts after
                // navigation starts.
                btnBackS_Click(null, null);
            }
            catch (Exception ex)
            {

            }
        }

        private void btnBackS_Click(object sender, RoutedEventArgs e)
        {
            // Closes only when this control is the direct child of a Popup; otherwise the call
            // does nothing.
            Popup up = this.Parent as Popup;
            if (up != null)
            {
                up.IsOpen = false;
            }
        }

        private void btnFollowing_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                // The active tab is drawn at full opacity and the other at half. Only one list is
                // visible at a time.
                btnFollowing.Opacity = 1;
                btnFollowers.Opacity = .5;
                lstFollowing.Visibility = Visibility.Visible;
                lstFollowers.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {

            }
        }

        private void btnFollowers_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                btnFollowing.Opacity = .5;
                btnFollowers.Opacity = 1;
                lstFollowing.Visibility = Visibility.Collapsed;
                lstFollowers.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {

            }
        }
    }
}
