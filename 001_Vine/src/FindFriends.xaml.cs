/*
 * Lets a signed-in user find people to follow in three ways: an emailed invitation, their Twitter
 * contacts, and Microsoft account contacts sent to a suggestion service. Twitter and contact
 * results are deserialized into two observable collections. Each item's icon is set from its
 * following flag, and the items are shown in lstTwitter or lstContacts while OptionsGrid is
 * collapsed. Tapping a user row calls FollowUser or UnFollowUser through FUM, then updates the
 * matching item's following flag, icon and IsActive. The page instance is cached and exposed
 * through the static Current, and both lists are cleared on any arrival other than Back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using Windows.ApplicationModel.Contacts;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Microsoft.Live;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using Vine.Models;
using Windows.UI.ViewManagement;
using Windows.Storage;
using Windows.UI;

namespace Vine
{
    public sealed partial class FindFriends : Page
    {
        /// <summary>
        /// A single service object that every handler on the page uses for Twitter contacts,
        /// suggested contacts and follow or unfollow requests.
        /// </summary>
        FollowUnFollowModel FUM = new FollowUnFollowModel();
        /// <summary>
        /// Users matched from the address book, bound to lstContacts. It also acts as a cache:
        /// spContacts_Tapped only asks for consent and queries again when this collection is empty.
        /// </summary>
        ObservableCollection<FindDatum> ContactUserList = new ObservableCollection<FindDatum>();
        /// <summary>
        /// Users returned for the Twitter route, bound to lstTwitter.
        /// </summary>
        ObservableCollection<FindFriendDatum> TwitterUserList = new ObservableCollection<FindFriendDatum>();
        LoginModel LM = new LoginModel();
        /// <summary>
        /// Set to the most recently constructed instance, so other code can reach this page.
        /// </summary>
        public static FindFriends Current;
        string twit_id = string.Empty;
        string twit_token = string.Empty;
        string twit_secret = string.Empty;
        public FindFriends()
        {
            this.InitializeComponent();
            Current = this;
            // Required caching keeps this instance and its two collections alive across
            // navigation, which is why OnNavigatedTo must decide whether to clear them.
            this.NavigationCacheMode = Windows.UI.Xaml.Navigation.NavigationCacheMode.Required;
        }

        /// <summary>
        /// Invoked when this page is about to be displayed in a Frame.
        /// </summary>
        /// <param name="e">Event data that describes how this page was reached.
        /// This parameter is typically used to configure the page.</param>
        protected override void OnNavigatedTo(Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {

            try
            {
                // Returning through Back keeps the earlier results on screen. A new, forward or
                // refresh arrival empties both lists, so the next contacts tap asks for consent
                // and queries again.
                if (e.NavigationMode != Windows.UI.Xaml.Navigation.NavigationMode.Back)
                {
                    TwitterUserList.Clear();
                    ContactUserList.Clear();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Back works in layers: a visible result list is closed back to OptionsGrid first, and the
        /// frame only navigates back when neither list is showing. The contacts list is checked
        /// first, so it wins if both are visible.
        /// </summary>
        private void btnBack_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                if (lstContacts.Visibility == Windows.UI.Xaml.Visibility.Visible)
                {
                    lstContacts.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
                    OptionsGrid.Visibility = Windows.UI.Xaml.Visibility.Visible;
                }
                else if (lstTwitter.Visibility == Windows.UI.Xaml.Visibility.Visible)
                {
                    lstTwitter.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
                    OptionsGrid.Visibility = Windows.UI.Xaml.Visibility.Visible;
                }
                else if (Frame.CanGoBack)
                    Frame.GoBack();
            }
            catch (Exception)
            {
            }
        }

        private async void spMail_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                await Windows.System.Launcher.LaunchUriAsync(new Uri("mailto:?subject=Follow me on Vine&body=Follow me on Vine: %0d%0avine://user/" + AuthUserHelper.Data.userId + "%0d%0a %0d%0a___ %0d%0aDon't have Vine? Get it from Windows Store: %0d%0ams-windows-store:SEARCH?Query=PrimeVine"));
            }
            catch (Exception)
            {
            }
        }

        private async void spTwitter_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                progressTwitter.IsActive = true;
                // All three stored Twitter values must be non-empty, or the user gets a dialog and
                // no request is sent. Only the token and secret are passed on.
                if (!string.IsNullOrEmpty(AuthUserHelper.Data.twit_id) && !string.IsNullOrEmpty(AuthUserHelper.Data.twit_secret) && !string.IsNullOrEmpty(AuthUserHelper.Data.twit_token))
                {
                    HttpResponseMessage res = await FUM.GetTwitterContacts(AuthUserHelper.Data.twit_token, AuthUserHelper.Data.twit_secret);
                    // On any status other than OK, parsing is skipped and the collection keeps its
                    // previous users. If some exist, the list below still opens with those old
                    // results.
                    if (res.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        // A second visit fetches the list again, so the first one's users go.
                        TwitterUserList.Clear();
                        string results = await res.Content.ReadAsStringAsync();
                        // The text is turned back into UTF-8 bytes because
                        // DataContractJsonSerializer reads from a stream, not a string.
                        byte[] buffer = Encoding.UTF8.GetBytes(results);
                        using (MemoryStream ms = new MemoryStream(buffer))
                        {
                            var jsonSerializer = new DataContractJsonSerializer(typeof(FindFriendRootObject));
                            FindFriendRootObject followResultObj = (FindFriendRootObject)jsonSerializer.ReadObject(ms);
                            foreach (FindFriendDatum FF in followResultObj.data)
                            {
                                // Only following == 1 gets the tick icon. Any other value, such as
                                // 0 or an unexpected 2, gets the plus icon.
                                if (FF.following == 1)
                                    FF.IconImage = "ms-appx:///Images/TopicTick.png";
                                else
                                    FF.IconImage = "ms-appx:///Images/TopicPlus.png";
                                TwitterUserList.Add(FF);
                            }
                        }
                    }
                    // ItemsSource is reassigned on every tap. The list only opens when at least
                    // one user exists, so an empty result leaves OptionsGrid showing with no
                    // message.
                    lstTwitter.ItemsSource = TwitterUserList;
                    if (TwitterUserList.Count > 0)
                    {
                        OptionsGrid.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
                        lstTwitter.Visibility = Windows.UI.Xaml.Visibility.Visible;
                    }
                }
                else
                {
                    MessageDialog msgError = new MessageDialog("You need to be signed into Vine using Twitter to use this feature.", "Vine");
                    msgError.Commands.Add(new UICommand("Ok", null, 0));
                    await msgError.ShowAsync();
                }
                // The spinner is turned off on both the normal path and the catch, so a failure
                // does not leave it running.
                progressTwitter.IsActive = false;
            }
            catch (Exception)
            {
                progressTwitter.IsActive = false;
            }
        }

        async private void spContacts_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                progresscontacts.IsActive = true;
                // A non-empty collection means an earlier tap during this visit already matched
                // contacts. Those results are shown again with no dialog and no network call.
                if (ContactUserList.Count > 0)
                {
                    OptionsGrid.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
                    lstContacts.Visibility = Windows.UI.Xaml.Visibility.Visible;
                }
                else
                {
                    // Command ids 1 and 2 tell Cancel from Ok, and only id 2 goes ahead. On Cancel
                    // the flow falls through to the binding below with an empty collection, so
                    // nothing opens.
                    var messageDialog = new MessageDialog("You address book contacts will be sent to Vine servers to retrieve friends list. Do you wish to continue?", "Vine");
                    messageDialog.Commands.Add(new UICommand("Cancel", null, 1));
                    messageDialog.Commands.Add(new UICommand("Ok", null, 2));
                    IUICommand result1 = await messageDialog.ShowAsync();
                    if ((int)result1.Id == 2)
                    {
                        List<SendContactObject> SendContacts = new List<SendContactObject>();
                        LiveAuthClient Auth = new LiveAuthClient();
                        // This Live SDK sign-in asks for basic profile, contact email and phone
                        // number scopes. Any status other than Connected skips the upload
                        // entirely.
                        LiveLoginResult res = await Auth.LoginAsync(new string[] { "wl.basic", "wl.contacts_emails", "wl.phone_numbers" });
                        if (res.Status == LiveConnectSessionStatus.Connected)
                        {
                            LiveConnectClient lc = new LiveConnectClient(res.Session);
                            LiveOperationResult opResult = await lc.GetAsync("me/contacts");
                            // The contacts result is read through dynamic members, such as data,
                            // name and emails.preferred. If an entry lacks one of them, a runtime
                            // exception is thrown, and the catch abandons the whole operation.
                            dynamic contacts = opResult.Result;

                            if (contacts != null)
                            {
                                foreach (dynamic con in contacts.data)
                                {
                                    string emailAddress = string.Empty;
                                    // A contact without a preferred email is still sent, with an
                                    // empty email. phoneNumber is always sent empty.
                                    if (con.emails.preferred != null)
                                    {
                                        emailAddress = con.emails.preferred;
                                    }
                                    SendContactObject scobj = new SendContactObject();
                                    scobj.name = con.name;
                                    scobj.email = emailAddress;
                                    scobj.phoneNumber = "";
                                    SendContacts.Add(scobj);
                                }
                            }

                            // When no contacts were read, no request is sent and the collection
                            // stays empty.
                            if (SendContacts.Count > 0)
                            {
                                MemoryStream ms2 = new MemoryStream();
                                var serializer = new DataContractJsonSerializer(typeof(List<SendContactObject>));
                                serializer.WriteObject(ms2, SendContacts);
                                // The stream is rewound to position 0 after writing. Without this,
                                // ReadToEndAsync would start at the end and return an empty
                                // string.
                                ms2.Position = 0;
                                var sr = new StreamReader(ms2);
                                string stuff = await sr.ReadToEndAsync();
                                if (stuff != null)
                                {
                                    // The JSON array of contacts is sent as UTF-8 text labeled
                                    // application/x-www-form-urlencoded. The second content
                                    // carries the current region's two-letter code, for example
                                    // "US".
                                    StringContent contentdata = new StringContent(stuff, Encoding.UTF8, "application/x-www-form-urlencoded");
                                    contentdata.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                                    StringContent contentlocation = new StringContent(System.Globalization.RegionInfo.CurrentRegion.TwoLetterISORegionName, Encoding.UTF8, "application/x-www-form-urlencoded");
                                    contentdata.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                                    HttpResponseMessage response = await FUM.GetSuggestedContacts(contentdata, contentlocation);
                                    // Suggested users are only parsed and added on a 200 OK. Any
                                    // other status leaves the collection empty.
                                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                                    {
                                        string results = await response.Content.ReadAsStringAsync();
                                        byte[] buffer = Encoding.UTF8.GetBytes(results);
                                        using (MemoryStream ms = new MemoryStream(buffer))
                                        {
                                            var jsonSerializer = new DataContractJsonSerializer(typeof(FindRootObject));
                                            FindRootObject followResultObj = (FindRootObject)jsonSerializer.ReadObject(ms);
                                            foreach (FindDatum FF in followResultObj.data)
                                            {
                                                // This uses the same icon rule as the Twitter route:
                                                // following == 1 shows the tick, and anything else
                                                // shows the plus.
                                                if (FF.following == 1)
                                                    FF.IconImage = "ms-appx:///Images/TopicTick.png";
                                                else
                                                    FF.IconImage = "ms-appx:///Images/TopicPlus.png";
                                                ContactUserList.Add(FF);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // At most 100 users are displayed: with 250 matches, 100 rows show while
                    // ContactUserList still holds all 250. In that case the list is bound to a
                    // Take query rather than the ObservableCollection, so collection-change
                    // notifications do not reach it.
                    if (ContactUserList.Count >= 100)
                        lstContacts.ItemsSource = ContactUserList.Take(100);
                    else
                        lstContacts.ItemsSource = ContactUserList;
                    // The contacts list only opens when at least one user was matched. Otherwise
                    // OptionsGrid stays visible.
                    if (ContactUserList.Count > 0)
                    {
                        OptionsGrid.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
                        lstContacts.Visibility = Windows.UI.Xaml.Visibility.Visible;
                    }
                }
                progresscontacts.IsActive = false;
            }
            catch (Exception)
            {
                progresscontacts.IsActive = false;
            }
        }

        private void OptionsGrid_Tapped(object sender, TappedRoutedEventArgs e)
        {

        }

        /// <summary>
        /// The tapped row's DataContext supplies the user. The same user is then looked up in
        /// TwitterUserList by userId, and the first match has its IsActive and icon updated. If two
        /// items share a userId, only the first is changed, while the following flag is set on the
        /// tapped item.
        /// </summary>
        async private void UserGrid_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                FindFriendDatum FF = (sender as Grid).DataContext as FindFriendDatum;
                if (FF != null)
                {
                    // following == 0 triggers a follow and following == 1 an unfollow. Any other
                    // value leaves the row unchanged.
                    if (FF.following == 0)
                    {
                        // IsActive is raised before the request and lowered after it, whether the
                        // request succeeded or not. An exception thrown during the await skips the
                        // lowering, and the catch swallows it.
                        TwitterUserList.Where(x => x.userId == FF.userId).FirstOrDefault().IsActive = true;
                        bool retVal = await FUM.FollowUser(FF.userId);
                        // A true result means the follow went through, so the row flips to
                        // following 1 and the tick. On false it stays at 0 and keeps the plus
                        // icon.
                        if (retVal)
                        {
                            FF.following = 1;
                            TwitterUserList.Where(x => x.userId == FF.userId).FirstOrDefault().IconImage = "ms-appx:///Images/TopicTick.png";
                        }
                        else
                        {
                            FF.following = 0;
                            TwitterUserList.Where(x => x.userId == FF.userId).FirstOrDefault().IconImage = "ms-appx:///Images/TopicPlus.png";
                        }
                        TwitterUserList.Where(x => x.userId == FF.userId).FirstOrDefault().IsActive = false;
                    }
                    else if (FF.following == 1)
                    {
                        TwitterUserList.Where(x => x.userId == FF.userId).FirstOrDefault().IsActive = true;
                        bool retVal = await FUM.UnFollowUser(FF.userId);
                        // The unfollow result is read the other way round: false keeps following
                        // at 1 with the tick, and true drops it to 0 with the plus.
                        if (!retVal)
                        {
                            FF.following = 1;
                            TwitterUserList.Where(x => x.userId == FF.userId).FirstOrDefault().IconImage = "ms-appx:///Images/TopicTick.png";
                        }
                        else
                        {
                            FF.following = 0;
                            TwitterUserList.Where(x => x.userId == FF.userId).FirstOrDefault().IconImage = "ms-appx:///Images/TopicPlus.png";
                        }
                        TwitterUserList.Where(x => x.userId == FF.userId).FirstOrDefault().IsActive = false;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Applies the same follow and unfollow toggle to address-book rows, looking items up in
        /// ContactUserList instead of TwitterUserList.
        /// </summary>
        async private void ContactUserGrid_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                // If the sender is not a Grid, the as cast yields null, and reading DataContext
                // throws a NullReferenceException that the catch swallows silently.
                FindDatum FF = (sender as Grid).DataContext as FindDatum;
                if (FF != null)
                {
                    if (FF.following == 0)
                    {
                        ContactUserList.Where(x => x.userId == FF.userId).FirstOrDefault().IsActive = true;
                        bool retVal = await FUM.FollowUser(FF.userId);
                        if (retVal)
                        {
                            FF.following = 1;
                            ContactUserList.Where(x => x.userId == FF.userId).FirstOrDefault().IconImage = "ms-appx:///Images/TopicTick.png";
                        }
                        else
                        {
                            FF.following = 0;
                            ContactUserList.Where(x => x.userId == FF.userId).FirstOrDefault().IconImage = "ms-appx:///Images/TopicPlus.png";
                        }
                        ContactUserList.Where(x => x.userId == FF.userId).FirstOrDefault().IsActive = false;
                    }
                    else if (FF.following == 1)
                    {
                        ContactUserList.Where(x => x.userId == FF.userId).FirstOrDefault().IsActive = true;
                        bool retVal = await FUM.UnFollowUser(FF.userId);
                        // As with Twitter rows, a false unfollow result keeps the contact marked
                        // as followed with the tick icon.
                        if (!retVal)
                        {
                            FF.following = 1;
                            ContactUserList.Where(x => x.userId == FF.userId).FirstOrDefault().IconImage = "ms-appx:///Images/TopicTick.png";
                        }
                        else
                        {
                            FF.following = 0;
                            ContactUserList.Where(x => x.userId == FF.userId).FirstOrDefault().IconImage = "ms-appx:///Images/TopicPlus.png";
                        }
                        ContactUserList.Where(x => x.userId == FF.userId).FirstOrDefault().IsActive = false;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
