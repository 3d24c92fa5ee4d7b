/*
 * Runs a search for people and tags from a text handed in by navigation or by a direct call to
 * ProcessRequest, and shows each result set in its own list. ProcessRequest strips '#' from the
 * text, bumps a shared search counter and starts two independent async searches that each clear
 * their collection, await the reply, deserialize the JSON and rebind the list. The counter lets
 * each search drop a reply that arrives after a newer search has begun. Tapping a result navigates
 * to the author or tag page, and two buttons switch which result grid is visible.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Collections.ObjectModel;
using Vine.Models;
using Vine.UIModels;
using Windows.ApplicationModel.Search;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Controls;
using System.Runtime.Serialization.Json;

namespace Vine
{
    public sealed partial class SearchPage : Page
    {
        /// <summary>
        /// What the phone views open the search with (as SearchView): the tab to show.
        /// </summary>
        public class SearchViewParams
        {
            public int Pivot { get; set; }
        }

        public enum SearchViewPivots
        {
            People
        }

        /// <summary>
        /// Points at the most recently constructed page, so other pages can call ProcessRequest or
        /// RefreshData on it.
        /// </summary>
        public static SearchPage Current;
        StorageHelper SH = new StorageHelper();
        String SearchTerm = string.Empty;
        // Counts the searches started, so a reply to an older one is dropped.
        int SearchCount;
        MediaDataModel MDM = new MediaDataModel();
        SearchModel SM = new SearchModel();

        ObservableCollection<TagRecord> TagList = new ObservableCollection<TagRecord>();
        ObservableCollection<SearchUserRecord> UserList = new ObservableCollection<SearchUserRecord>();
        public SearchPage()
        {
            this.InitializeComponent();
            // With caching on, a Back navigation returns to this same instance with its lists
            // still filled.
            this.NavigationCacheMode = Windows.UI.Xaml.Navigation.NavigationCacheMode.Enabled;
            Current = this;
        }

        protected override void OnNavigatedTo(Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            try
            {
                base.OnNavigatedTo(e);
                // Back navigation skips the search so the cached results stay as they were. If the
                // parameter is not a string, the cast yields null, Replace throws inside
                // ProcessRequest, and its catch ends the request with no search.
                if (e.Parameter != null && e.NavigationMode != Windows.UI.Xaml.Navigation.NavigationMode.Back)
                {
                    ProcessRequest(e.Parameter as string);
                }
            }
            catch (Exception ex) { }
        }

        internal void ProcessRequest(string SearchText)
        {
            try
            {
                SearchTerm = SearchText.Replace("#","");
                // Incremented once before both searches start, so the user and tag searches
                // capture the same value and are both made stale by the next request.
                SearchCount++;
                SearchUsers();
                SearchTags();
            }
            catch (Exception ex) { }
        }

        internal void RefreshData()
        {
            try
            {
                // The stored term already has '#' removed, so a refresh repeats the last search
                // exactly.
                ProcessRequest(SearchTerm);
            }
            catch (Exception ex) { }
        }

        async void SearchUsers()
        {
            try
            {
                progressAuthorF.IsActive = true;
                txtSearchTermF.Text = "\"" + SearchTerm + "\"";
                // Clearing and unbinding before the await hides the old results while the request
                // is pending.
                UserList.Clear();
                lstAuthorF.ItemsSource = null;
                int search = SearchCount;
                var response = await SM.SearchUsers(SearchTerm);
                // Drops a stale reply: if "cat" is searched (count 1) and then "dog" (count 2),
                // the "cat" reply sees 1 != 2 and returns without touching the list or progress
                // ring.
                if (search != SearchCount) return;
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    // The JSON text is turned back into UTF-8 bytes because
                    // DataContractJsonSerializer reads from a stream, not a string.
                    byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(json);
                    MemoryStream stream = new MemoryStream(byteArray);
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(SearchUserRootObject));
                    SearchUserRootObject ResObj = (SearchUserRootObject)ser.ReadObject(stream);

                    foreach (SearchUserRecord VN in ResObj.data.records)
                    {
                        UserList.Add(VN);
                    }
                }

                // Rebinding happens for a non-OK status too, so a failed search shows the empty
                // list and the no-users panel.
                lstAuthorF.ItemsSource = UserList;
                if (UserList.Count <= 0)
                {
                    NouserGridF.Visibility = Windows.UI.Xaml.Visibility.Visible;
                }
                else
                {
                    NouserGridF.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
                }

                progressAuthorF.IsActive = false;
            }
            catch (Exception ex)
            {
                // Any failure, including a malformed reply, only stops the ring; the list stays
                // cleared.
                progressAuthorF.IsActive = false;
            }
        }

        async void SearchTags()
        {
            try
            {
                progressTagF.IsActive = true;
                txtSearchTermF.Text = "\"" + SearchTerm + "\"";
                TagList.Clear();
                lstTagF.ItemsSource = null;

                int search = SearchCount;
                var response = await SM.SearchTags(SearchTerm);
                if (search != SearchCount) return;
                if(response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(json);
                    MemoryStream stream = new MemoryStream(byteArray);
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(TagRootObject));
                    TagRootObject ResObj = (TagRootObject)ser.ReadObject(stream);

                    foreach (TagRecord VN in ResObj.data.records)
                    {
                        // Builds the display form with a leading '#', so a tag "cats" is shown as
                        // "#cats".
                        VN.finaltag = "#" + VN.tag;
                        TagList.Add(VN);
                    }                    
                }

                lstTagF.ItemsSource = TagList;
                if (TagList.Count <= 0)
                {
                    NoTagGridF.Visibility = Windows.UI.Xaml.Visibility.Visible;
                }
                else
                {
                    NoTagGridF.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
                }

                progressTagF.IsActive = false;
            }
            catch (Exception ex)
            {
                progressTagF.IsActive = false;
            }            
        }

        private void btnSearch_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                // Opens the system search pane; a search entered there reaches this page again
                // through navigation or ProcessRequest.
                SearchPane.GetForCurrentView().Show();
            }
            catch(Exception ex) { }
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
            catch (Exception ex) { }
        }

        private void UserGrid_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                SearchUserRecord item = (SearchUserRecord)((Grid)sender).DataContext;

                // If userId cannot be converted to a 64-bit integer, the exception is caught and
                // no navigation happens.
                UserInfoData ud = new UserInfoData()
                {
                    avatarUrl = item.avatarUrl,
                    userId = Convert.ToInt64(item.userId),
                    username = item.username
                };


                this.Frame.Navigate(typeof(AuthorPage), ud);
            }
            catch (Exception ex) { }
        }

        private void TagGrid_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                TagRecord item = (TagRecord)((Grid)sender).DataContext;

                // The tapped TagRecord itself is the navigation parameter for TagPage.
                this.Frame.Navigate(typeof(TagPage), item);
            }
            catch (Exception ex) { }
        }

        private void btnUsers_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                // The people and tag buttons always leave exactly one of the two result grids
                // visible.
                this.gdAuthorF.Visibility = Windows.UI.Xaml.Visibility.Visible;
                this.gdTagF.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
            }
            catch (Exception ex) { }
        }

        private void btnTags_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                this.gdAuthorF.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
                this.gdTagF.Visibility = Windows.UI.Xaml.Visibility.Visible;
            }
            catch (Exception ex) { }
        }
    }
}
