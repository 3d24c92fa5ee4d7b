/*
 * Fetches the user's notifications when the control loads, deserializes the JSON reply into
 * NotificationsRecord items, fills their display fields by notification type and binds them to the
 * list. The tap handlers read the tapped element's bound record and hand a user or post to
 * LandingPage.Current. They then close the Popup hosting this control through btnBackS_Click. When
 * the control is not inside a Popup, that closing step does nothing.
 */
using System;
using System.Windows;
using Windows.UI.Xaml.Controls;
using Vine.Models;
using System.Net.Http;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Json;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Input;
using System.Net;
using Vine.UIModels;

// The User Control item template is documented at http://go.microsoft.com/fwlink/?LinkId=234236
namespace Vine
{
    public sealed partial class NotificationsPage : UserControl
    {
        private StorageHelper SH;
        private MediaDataModel MDM;
        /// <summary>
        /// Created once per control; News_Loaded only appends to it and never clears it.
        /// </summary>
        private ObservableCollection<NotificationsRecord> NotificationsList;

        public NotificationsPage()
        {
            this.InitializeComponent();
            SH = new StorageHelper();
            MDM = new MediaDataModel();
            NotificationsList = new ObservableCollection<NotificationsRecord>();
            // Fetching starts whenever Loaded fires, not in the constructor.
            this.Loaded += News_Loaded;
        }

        /// <summary>
        /// Async void event handler: any exception is caught below, which only stops the spinner
        /// and leaves the list unbound.
        /// </summary>
        private async void News_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                progressLoading.IsActive = true;

                var response = await MDM.GetNotifications();

                // A non-OK status skips parsing but still binds the list and shows the
                // no-notifications text.
                if (response.StatusCode == HttpStatusCode.OK)   // SUCCESS
                {
                    // read response to string
                    var str = await response.Content.ReadAsStringAsync();

                    // convert to Stream
                    byte[] buffer = Encoding.UTF8.GetBytes(str);
                    // DataContractJsonSerializer reads from a stream, so the string is re-encoded
                    // to UTF-8 bytes first.
                    MemoryStream ms = new MemoryStream(buffer);

                    // setup serializer deserializer
                    DataContractJsonSerializer ds = new DataContractJsonSerializer(typeof(NotificationsRootObject));

                    // read from response string to get the RootObject model
                    var rootObject = (NotificationsRootObject)ds.ReadObject(ms);

                    // make sure the response returned some data
                    if (rootObject != null)
                    {
                        // Expects data and records to be present; a null here throws and ends in
                        // the catch without binding the list.
                        foreach (var record in rootObject.data.records)
                        {
                            // Both lookups take the first matching entity, or null; a record with
                            // no "user" entity shows no user name.
                            var user = record.entities.Where(x => x.type == "user").FirstOrDefault();
                            var post = record.entities.Where(x => x.type == "post").FirstOrDefault();
                            

                            // The media area is shown only when the record carries a "post"
                            // entity.
                            if (post == null)
                            {
                                record.MediaVisibility = Visibility.Collapsed;
                            }
                            else
                            {
                                record.MediaVisibility = Visibility.Visible;

                            }

                            // Ids 1, 2 and 3 are filled as follow, like and comment. A record with
                            // any other id keeps its final fields as parsed, yet is still added.
                            if (record.notificationTypeId == 1 )
                            {
                                record.final_user = user == null ? string.Empty : user.title;
                                record.final_main_text = " is now following you!";
                                record.final_comment_text = "";
                                // DateTime.Parse uses the current culture; an unparseable created
                                // value throws and stops the whole load.
                                record.final_time = MDM.GetDate(DateTime.Parse(record.created));
                            }
                            if (record.notificationTypeId == 2)
                            {
                                record.final_user = user == null ? string.Empty : user.title;
                                record.final_main_text = " liked your post!";
                                record.final_comment_text = "";
                                record.final_time = MDM.GetDate(DateTime.Parse(record.created));
                            }
                            if (record.notificationTypeId == 3)
                            {
                                record.final_user = user == null ? string.Empty : user.title;
                                record.final_main_text = " commented on your post: ";
                                record.final_time = MDM.GetDate(DateTime.Parse(record.created));
                                
                                // The marker is eight characters long, which is why 8 is added to
                                // its index below.
                                int indexA = record.body.IndexOf("post<:>:");
                                // Takes everything after the marker to the end of the body. For
                                // example, if the body is "x post<:>:nice", indexA is 2 and the
                                // text is "nice". When the marker is absent, the whole body is the
                                // text.
                                record.final_comment_text = indexA < 0 ? record.body : record.body.Substring(indexA + 8, record.body.Length - (indexA + 8));
                                
                            }
                            NotificationsList.Add(record);
                        }
                    }
                }
                // The list is bound only after every record has been processed.
                lstNews.ItemsSource = NotificationsList;
                if(NotificationsList.Count > 0)
                {
                    txtNoNotifications.Visibility = Visibility.Collapsed;
                }
                else
                {
                    txtNoNotifications.Visibility = Visibility.Visible;
                }
                // The spinner is turned off here on success and in the catch on failure.
                progressLoading.IsActive = false;

            }

            catch (Exception ex)
            {
                progressLoading.IsActive = false;
            }
        }

        /// <summary>
        /// Other handlers call this with null arguments, which it never reads.
        /// </summary>
        private void btnBackS_Click(object sender, RoutedEventArgs e)
        {
            var popup = this.Parent as Windows.UI.Xaml.Controls.Primitives.Popup;
            if (popup != null)
            {
                popup.IsOpen = false;
            }
        }

        /// <summary>
        /// Expects the sender to be an Image bound to a NotificationsRecord. It opens the post
        /// author's profile, not the notifying user's, and closes the popup before navigating. A
        /// failed cast or conversion is swallowed, so the tap does nothing.
        /// </summary>
        private void AuthorName_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var img = sender as Image;
                NotificationsRecord record = img.DataContext as NotificationsRecord;

                UserInfoData ud = new UserInfoData();

                ud.avatarUrl = record.avatarUrl;
                // The post author's id is converted to a 64-bit number for UserInfoData.
                ud.userId = Convert.ToInt64(record.postAuthorId);
                ud.username = record.postAuthorUsername;

                btnBackS_Click(null, null);

                LandingPage.Current.NavigateToAuthor(ud);

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Despite its name, this expects the sender to be a Border bound to a NotificationsRecord,
        /// and opens that record's post by postId.
        /// </summary>
        private void StackPanel_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                var border = sender as Border;
                NotificationsRecord record = border.DataContext as NotificationsRecord;

                LandingPage.Current.ShowActivityPicture(record.postId);

                btnBackS_Click(null, null);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Opens the notifying user's profile using userId and the name set in News_Loaded, which
        /// is empty when the record had no "user" entity. Unlike AuthorName_Click, it navigates
        /// before closing the popup. Any failure is swallowed.
        /// </summary>
        private void txtNotifyUser_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                var border = sender as Border;
                NotificationsRecord record = border.DataContext as NotificationsRecord;

                UserInfoData ud = new UserInfoData();

                ud.avatarUrl = record.avatarUrl;
                // userId is converted to a 64-bit number the same way as the post author's id
                // above.
                ud.userId = Convert.ToInt64(record.userId);
                ud.username = record.final_user;

                LandingPage.Current.NavigateToAuthor(ud);

                btnBackS_Click(null, null);
            }
            catch (Exception ex)
            {

            }
        }
    }
}
