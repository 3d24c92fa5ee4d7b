/*
 * Runs the signed-in user's own profile page: a left panel bound to the cached AuthUserHelper.Data
 * record and a list of that user's posts fed by an incremental source. Each navigation binds the
 * panel to the cached values, starts reloading the timeline, fetches fresh user info into
 * AuthUserHelper.Data and chooses which privacy button to show. Each edit (description, email,
 * phone, privacy, avatar) calls the server and, on success, writes the value into
 * AuthUserHelper.Data and persists it with AuthUserHelper.Save. Other pages reach the live
 * instance through the static Current field to scroll the list or mirror like and repost changes
 * into FeedList.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text;
using System.Runtime.Serialization.Json;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;
using Vine.UIModels;
using System.ComponentModel;
using Windows.Storage.Pickers;
using Windows.Storage.Streams;
using Windows.Storage;
using Windows.UI.Popups;
using Vine.Models;
using Windows.ApplicationModel;
using Windows.System;
using System.Threading.Tasks;
using System.Net;

namespace Vine
{
    public sealed partial class ProfilePage : Page
    {
        /// <summary>
        /// Set to the newest instance in the constructor; LandingPage callers and
        /// ProjectDataTemplateSelector read it, so it is only usable once a ProfilePage has been
        /// constructed.
        /// </summary>
        public static ProfilePage Current;
        /// <summary>
        /// Filled by btnChangePicture_Tapped and read later by btnChangePictureFinal_Click; nothing
        /// here clears it after an upload, so it keeps the last picked file.
        /// </summary>
        StorageFile SelectedFile;

        #region INotifyPropertyChanged Event
        /// <summary>
        /// Raised only from the FeedList setter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName) 
        { 
            // With no subscribers the event is null and nothing is raised.
            if (this.PropertyChanged != null) 
            { 
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); 
            } 
        }
        #endregion



        #region Incremental Data Source
        IncrementalSource<Flickr, MediaDataItem> _FeedList; // incremental source that loads data as needed
        /// <summary>
        /// LoadAuthorPictures replaces the whole source on every load, so the setter raises a
        /// change for bindings that read FeedList.
        /// </summary>
        public IncrementalSource<Flickr, MediaDataItem> FeedList
        {
            get { return _FeedList; }
            set { _FeedList = value; OnPropertyChanged("FeedList"); }
        }
        #endregion

        #region Models
        MediaDataModel MDM = new MediaDataModel();
        /// <summary>
        /// Sends the user-info and account-setting requests whose responses the handlers below
        /// check before touching AuthUserHelper.Data.
        /// </summary>
        UserInfoModel UIM = new UserInfoModel();
        LoginModel LM = new LoginModel();
        StorageHelper SH = new StorageHelper();
        FollowUnFollowModel FUM = new FollowUnFollowModel();
        #endregion


        SolidColorBrush GrayBrush = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 228, 228, 228));

      
        /// <summary>
        /// One selector instance, assigned to lstFeedF on every timeline load.
        /// </summary>
        ProjectDataTemplateSelector TemplateSelector = new ProjectDataTemplateSelector();

        public ProfilePage()
        {
            this.InitializeComponent();
            Current = this;
            // Caching keeps this instance and its FeedList alive across back navigation, which
            // keeps Current pointing at the page that is on screen.
            this.NavigationCacheMode = NavigationCacheMode.Enabled;
        }


        #region Page Event Handlers
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            try
            {
                base.OnNavigatedTo(e);
                // Binding the cached record first lets the panel show stored values before
                // LoadAuthorInfo returns.
                LeftGrid.DataContext = AuthUserHelper.Data;
                LoadAuthorPictures();
                LoadAuthorInfo();
                // A value of 1 means the account is private and only the make-public button shows;
                // any other value shows make-private.
                if (AuthUserHelper.Data.@private == 1)
                {
                    btnMakePrivate.Visibility = Visibility.Collapsed;
                    btnMakePublic.Visibility = Visibility.Visible;
                }
                else
                {
                    btnMakePrivate.Visibility = Visibility.Visible;
                    btnMakePublic.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception er)
            { 
            
            }
          
        }


        /// <summary>
        /// Lets other pages force a reload. The spinner is switched on here and later switched off
        /// by LoadAuthorPictures or FeedList_CollectionChanged.
        /// </summary>
        internal void RefreshData()
        {
            try
            {
                progressFeedF.IsActive = true;
                FeedList.Clear();
                LoadAuthorPictures();
                LoadAuthorInfo();
                
            }
            catch (Exception er)
            { 
            
            }
        }

        

       
        /// <summary>
        /// Fetches the user's info, reads the JSON into UserInfoRootObject, copies every field into
        /// AuthUserHelper.Data, saves it and rebinds the panel. A non-OK status leaves the cached
        /// record and the panel untouched.
        /// </summary>
        async void LoadAuthorInfo()
        {
            try
            {
                var response = await UIM.GetUserInfo(AuthUserHelper.Data.userId);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    // DataContractJsonSerializer reads from a stream, so the JSON string is
                    // wrapped as UTF-8 bytes in a MemoryStream.
                    var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(json));
                    var serializer = new DataContractJsonSerializer(typeof(UserInfoRootObject));
                    var UserInfos = (UserInfoRootObject)serializer.ReadObject(memoryStream);

                    // When data is null nothing is copied or saved, but the panel is still rebound
                    // below.
                    if (UserInfos.data != null)
                    {
                        // Each null from the server becomes 0 or an empty string, so the bound
                        // controls get a value; a missing followerCount, for example, shows as 0.
                        AuthUserHelper.Data.authoredPostCount = UserInfos.data.authoredPostCount == null ? 0 : UserInfos.data.authoredPostCount;
                        AuthUserHelper.Data.avatarUrl = UserInfos.data.avatarUrl == null ? string.Empty : UserInfos.data.avatarUrl;
                        AuthUserHelper.Data.blocked = UserInfos.data.blocked == null ? 0 : UserInfos.data.blocked;
                        AuthUserHelper.Data.blocking = UserInfos.data.blocking == null ? 0 : UserInfos.data.blocking;
                        AuthUserHelper.Data.description = UserInfos.data.description == null ? string.Empty : UserInfos.data.description;
                        AuthUserHelper.Data.edition = UserInfos.data.edition == null ? string.Empty : UserInfos.data.edition;
                        AuthUserHelper.Data.email = UserInfos.data.email == null ? string.Empty : UserInfos.data.email;
                        AuthUserHelper.Data.explicitContent = UserInfos.data.explicitContent == null ? 0 : UserInfos.data.explicitContent;
                        AuthUserHelper.Data.facebookConnected = UserInfos.data.facebookConnected == null ? 0 : UserInfos.data.facebookConnected;
                        AuthUserHelper.Data.followerCount = UserInfos.data.followerCount == null ? 0 : UserInfos.data.followerCount;
                        AuthUserHelper.Data.following = UserInfos.data.following == null ? 0 : UserInfos.data.following;
                        AuthUserHelper.Data.followingCount = UserInfos.data.followingCount == null ? 0 : UserInfos.data.followingCount;
                        AuthUserHelper.Data.includePromoted = UserInfos.data.includePromoted == null ? 0 : UserInfos.data.includePromoted;
                        AuthUserHelper.Data.likeCount = UserInfos.data.likeCount == null ? 0 : UserInfos.data.likeCount;
                        AuthUserHelper.Data.location = UserInfos.data.location == null ? string.Empty : UserInfos.data.location;
                        AuthUserHelper.Data.phoneNumber = UserInfos.data.phoneNumber == null ? string.Empty : UserInfos.data.phoneNumber;
                        AuthUserHelper.Data.postCount = UserInfos.data.postCount == null ? 0 : UserInfos.data.postCount;
                        AuthUserHelper.Data.@private = UserInfos.data.@private == null ? 0 : UserInfos.data.@private;
                        AuthUserHelper.Data.repostsEnabled = UserInfos.data.repostsEnabled == null ? 0 : UserInfos.data.repostsEnabled;
                        AuthUserHelper.Data.twitterConnected = UserInfos.data.twitterConnected == null ? 0 : UserInfos.data.twitterConnected;
                        AuthUserHelper.Data.twitterId = UserInfos.data.twitterId == null ? 0 : UserInfos.data.twitterId;
                        // The id is overwritten from the response too, so later requests use the
                        // id the server returned.
                        AuthUserHelper.Data.userId = UserInfos.data.userId == null ? 0 : UserInfos.data.userId;
                        AuthUserHelper.Data.username = UserInfos.data.username == null ? string.Empty : UserInfos.data.username;
                        AuthUserHelper.Data.verified = UserInfos.data.verified == null ? 0 : UserInfos.data.verified;
                        // The record is persisted before the panel is rebound to it.
                        await AuthUserHelper.Save<AuthUser>();
                       
                    }
                    // AuthUserHelper.Data is the same object as before, so assigning it again
                    // alone would not refresh the bindings; clearing DataContext first makes every
                    // binding read the updated fields.
                    LeftGrid.DataContext = null;
                    LeftGrid.DataContext = AuthUserHelper.Data;
                }
            }
            catch (Exception er)
            {
            }
        }


        /// <summary>
        /// Builds the timeline address from App.ApiUrl and the user id (id 42 gives ApiUrl +
        /// "timelines/users/42"), discards the old list, creates a fresh IncrementalSource, loads
        /// its first batch and only then hooks it to the list control.
        /// </summary>
        async void LoadAuthorPictures()
        {
            try
            {
                progressFeedF.IsActive = true;
                string url = App.ApiUrl + "timelines/users/" + AuthUserHelper.Data.userId;

                // FeedList is null on the first load, so it is cleared only on later ones.
                if (FeedList != null)
                {
                    FeedList.Clear();
                }

                lstFeedF.ItemTemplateSelector = TemplateSelector;
                FeedList = new IncrementalSource<Flickr, MediaDataItem>(url);
                await FeedList.LoadMoreItemsAsync(1);
                // Attached after the first batch, and only to the new source, so this handler
                // turns off the spinner for loads triggered while scrolling.
                FeedList.CollectionChanged += FeedList_CollectionChanged;
                lstFeedF.ItemsSource = FeedList;
                progressFeedF.IsActive = false;
            }
            catch (Exception er)
            {
                // Any failure while loading still hides the spinner.
                progressFeedF.IsActive = false;
            }
        }


        /// <summary>
        /// Hides the spinner once the list holds at least one item; a change that leaves the list
        /// empty leaves the spinner as it is.
        /// </summary>
        void FeedList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            try
            {
                if (FeedList.Count > 0)
                {
                    progressFeedF.IsActive = false;
                }
            }
            catch (Exception er)
            { 
            
            }
        }

        /// <summary>
        /// Only the first added item is handled. A post with a userId opens LandingPage's popup
        /// with the whole FeedList, tagged with this page and list name so the popup can find them
        /// again. Items without a userId whose postId is AD1/AD3 or AD2/AD4 launch a store page
        /// instead.
        /// </summary>
        private async void lstFeedF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (e.AddedItems.Count > 0)
                {
                    MediaDataItem M = e.AddedItems.Cast<MediaDataItem>().FirstOrDefault();
                    if (M.userId != null)
                    {
                        LandingPage.Current.ShowPopup(FeedList, M, true, "ProfilePage", "FeedList", false, true);
                        lstFeedF.SelectedIndex = -1;
                    }
                    else if (M.postId == "AD1" || M.postId=="AD3")
                    {
                        await Windows.System.Launcher.LaunchUriAsync(new Uri("http://apps.microsoft.com/windows/en-us/app/35c7c95e-9e6c-49d8-9bcb-effce15c0bcb"));
                    }
                    else if (M.postId == "AD2" || M.postId=="AD4")
                    {
                        await Windows.System.Launcher.LaunchUriAsync(new Uri("http://apps.microsoft.com/windows/en-us/app/primetube/939f9513-a8fc-4c0a-81b5-898e16a9970d"));
                    }
                    // Clearing the selection lets the same item be tapped again; the
                    // SelectionChanged it raises has no added items, so the Count check above
                    // ignores it.
                    lstFeedF.SelectedIndex = -1;
                }
            }
            catch (Exception er)
            { 
            
            }
         
        }


        /// <summary>
        /// Scrolls the list to M and hands back the live FeedList so the caller works on the same
        /// collection the list shows; returns null if scrolling throws.
        /// </summary>
        internal ObservableCollection<MediaDataItem> MoveandLoad(MediaDataItem M)
        {
            try
            {
                lstFeedF.ScrollIntoView(M);
                return FeedList;
            }
            catch (Exception er)
            {
                return null;
            }
        }

        private void btnBack_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // Going back is attempted only when the frame has history.
                if (Frame.CanGoBack)
                {
                    Frame.GoBack();
                }
            }
            catch (Exception er)
            { 
            
            }
        }
        #endregion

       



        /// <summary>
        /// Mirrors a like made elsewhere by setting liked to 1 or 0 on the first item with the same
        /// postId. When no item matches, FirstOrDefault gives null, the assignment throws and the
        /// catch leaves the list unchanged.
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
            catch (Exception er)
            { 
            
            }

        }
        /// <summary>
        /// Same postId lookup as BackLike, storing the repost id on the matching item; no match
        /// ends in the catch without changes.
        /// </summary>
        internal void BackRepost(MediaDataItem M,long RepostId)
        {
            try
            {
                FeedList.Where(x => x.postId == M.postId).FirstOrDefault().myRepostId = RepostId;
            }
            catch (Exception er)
            { 
            
            }
        }

       
        private void btnFindPeople_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                Frame.Navigate(typeof(Views.FindPeopleView));
            }
            catch (Exception er)
            { 
            }
        }

        /// <summary>
        /// Lets the user pick a .jpg from the Pictures library, opens the confirm popup and shows
        /// the chosen image as the background of ImgChangedPic. Cancelling the picker gives null
        /// and nothing else happens. SettingsIdentifier lets this picker keep its own remembered
        /// settings apart from other pickers.
        /// </summary>
        async private void btnChangePicture_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                var openPicker = new FileOpenPicker();
                openPicker.FileTypeFilter.Add(".jpg");
                openPicker.ViewMode = PickerViewMode.Thumbnail;
                openPicker.SuggestedStartLocation = PickerLocationId.PicturesLibrary;
                openPicker.SettingsIdentifier = "picker1";
                openPicker.CommitButtonText = "Open File to Process";
                SelectedFile = await openPicker.PickSingleFileAsync();
                if (SelectedFile != null)
                {
                    // The popup opens before the preview finishes loading, so the preview appears
                    // in it once decoding completes.
                    ConfirmPictureDialog.IsOpen = true;
                    IRandomAccessStream fileStream = await SelectedFile.OpenAsync(Windows.Storage.FileAccessMode.Read);
                    BitmapImage Bm = new BitmapImage();
                    await Bm.SetSourceAsync(fileStream);
                    // Disposed only after SetSourceAsync has completed reading it.
                    fileStream.Dispose();
                    ImageBrush iBrush = new ImageBrush();
                    iBrush.ImageSource = Bm;
                    ImgChangedPic.Background = iBrush;
                }
            }
            catch (Exception er)
            { 
            
            }
        }

       

        /// <summary>
        /// First step of an avatar change: PUTs the raw JPEG bytes of SelectedFile to the media
        /// upload address with the session header, then reads the X-Upload-Key response header and
        /// passes it to SetPicture, which points the profile at the uploaded image. A non-OK upload
        /// shows an error dialog; the spinner is turned off on every path.
        /// </summary>
        async private void btnChangePictureFinal_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                progressChangePic.IsActive = true;
               
                if (SelectedFile != null)
                {
                    HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, App.MediaUrl + "upload/avatars/1.3.4.jpg");
                    request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("*/*"));
                    request.Headers.Add("User-Agent", "NativeHost");
                    request.Headers.Add("X-Vine_Client", "winphone/1.0");
                    request.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);
                    IRandomAccessStream fileStream = await SelectedFile.OpenAsync(Windows.Storage.FileAccessMode.Read);
                    Windows.Storage.Streams.IInputStream stream = fileStream.GetInputStreamAt(0);
                    Windows.Storage.Streams.DataReader reader = new Windows.Storage.Streams.DataReader(stream);
                    // DataReader must load the bytes into its buffer before ReadBytes; the array
                    // is sized to the whole file, so ReadBytes fills it exactly.
                    await reader.LoadAsync((uint)fileStream.Size);
                    byte[] bytes = new byte[fileStream.Size];
                    reader.ReadBytes(bytes);
                    reader.Dispose();
                    fileStream.Dispose();
                    var content = new ByteArrayContent(bytes, 0, bytes.Length);
                    // Marks the body as a JPEG, which matches the .jpg-only filter in the picker.
                    content.Headers.Add("Content-Type", "image/jpeg");
                    request.Content = content;
                    HttpClient httpClient = new HttpClient();
                    var response = await httpClient.SendAsync(request);
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        // When the header is missing, K is the default pair with a null Value, so
                        // the next line throws into the catch, which only stops the spinner.
                        KeyValuePair<string, IEnumerable<string>> K = response.Headers.Where(x => x.Key == "X-Upload-Key").FirstOrDefault();
                        string imgKey = K.Value.FirstOrDefault();
                        // An empty key skips SetPicture and leaves the confirm popup open.
                        if (!string.IsNullOrEmpty(imgKey))
                        {
                            await SetPicture(imgKey);
                        }

                    }
                    else
                    {
                        MessageDialog M = new MessageDialog("Unable to change profile picture at this time. Please try again later", "Vine");
                        M.Commands.Add(new UICommand("Ok", null, 0));
                        await M.ShowAsync();
                    }
                }
                progressChangePic.IsActive = false;
            }
            catch (Exception er)
            {
                progressChangePic.IsActive = false;
            }
        }






        /// <summary>
        /// Second step of an avatar change: PUTs a form body with avatarUrl set to the upload key
        /// and the current username to the user's record. On OK it closes the popup and starts
        /// LoadAuthorInfo, which is not awaited, to pull the new avatarUrl into the panel.
        /// </summary>
        async Task SetPicture(string Url)
        {
            try
            {
                progressChangePic.IsActive = true;
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, App.ApiUrl + "users/" + AuthUserHelper.Data.userId);
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("*/*"));
                request.Headers.Add("User-Agent", "winphone/1.0");
                request.Headers.Add("X-Vine_Client", "winphone/1.0");
                request.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);
                // Both values are form-encoded, so a key such as "a b" is sent as "a+b".
                var content = new StringContent("avatarUrl=" + WebUtility.UrlEncode(Url) + "&username=" + WebUtility.UrlEncode(AuthUserHelper.Data.username), Encoding.UTF8, "application/x-www-form-urlencoded");
                // Replaces the header StringContent set, which carried a charset parameter, with
                // the bare media type.
                content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                request.Content = content;
                HttpClient httpClient = new HttpClient();
                var response = await httpClient.SendAsync(request);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    ConfirmPictureDialog.IsOpen = false;
                    LoadAuthorInfo();
                }
                else
                {
                    MessageDialog M = new MessageDialog("Unable to change profile picture at this time. Please try again later", "Vine");
                    M.Commands.Add(new UICommand("Ok", null, 0));
                    await M.ShowAsync();
                }
             
                progressChangePic.IsActive = false;
            }
            catch (Exception er)
            {
                progressChangePic.IsActive = false;
              
            }
        }

        private void btnChangePassword_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                // Only opens the popup; btnResetPassword_Click does the work.
                ResetPasswordDialog.IsOpen = true;
            }
            catch (Exception er)
            { 
            }
        }

        private void btnLogout_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                // Logout is carried out by LandingPage; a missing LandingPage.Current ends in the
                // catch.
                LandingPage.Current.onLogoutCommand(null);
            }
            catch (Exception er)
            { 
            
            }
        }

        /// <summary>
        /// Acts only when the email box has text. The popup is closed so the confirmation dialog is
        /// visible; Cancel (id 1) reopens it and Ok (id 2) sends the reset through
        /// LM.ResetPassword.
        /// </summary>
        async private void btnResetPassword_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtResetEmail.Text))
                {
                    ResetPasswordDialog.IsOpen = false;
                    MessageDialog M = new MessageDialog("Are you sure you want to reset your password?", "Vine");
                    M.Commands.Add(new UICommand("Cancel", null, 1));
                    M.Commands.Add(new UICommand("Ok", null, 2));
                    IUICommand com = await M.ShowAsync();
                    // The ids are the integers passed to each UICommand above, so the casts unbox
                    // them back to int.
                    if ((int)com.Id == 1)
                    {
                        ResetPasswordDialog.IsOpen = true;
                    }
                    if ((int)com.Id == 2)
                    {
                        var response = await LM.ResetPassword(txtResetEmail.Text);
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            MessageDialog MD = new MessageDialog("Your password has been successfully reset. Please check your email.", "Vine");
                            MD.Commands.Add(new UICommand("Ok", null, 1));
                            await MD.ShowAsync();
                        }
                        else
                        {
                            MessageDialog MD = new MessageDialog("Unable to reset your password at this time. Please try again later.", "Vine");
                            MD.Commands.Add(new UICommand("Ok", null, 1));
                            IUICommand Commands = await MD.ShowAsync();
                            // The failure dialog's only button has id 1, so dismissing it reopens
                            // the popup for another try.
                            if ((int)Commands.Id == 1)
                            {
                                ResetPasswordDialog.IsOpen = true;
                            }
                        }
                    }
                }
            }
            catch (Exception er)
            { 
            }
        }

        /// <summary>
        /// UIM.SetAccountPrivate answers true or false; the local flag and the buttons follow that
        /// answer, and the record is saved in both cases.
        /// </summary>
        async private void btnMakePrivate_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                bool isPrivate = await UIM.SetAccountPrivate();
                if (isPrivate)
                {
                    AuthUserHelper.Data.@private = 1;
                    btnMakePublic.Visibility = Visibility.Visible;
                    btnMakePrivate.Visibility = Visibility.Collapsed;
                }
                else
                {
                    AuthUserHelper.Data.@private = 0;
                    btnMakePublic.Visibility = Visibility.Collapsed;
                    btnMakePrivate.Visibility = Visibility.Visible;

                }
                await AuthUserHelper.Save<AuthUser>();
            }
            catch (Exception er)
            { 
            
            }
        }

        /// <summary>
        /// Mirror of btnMakePrivate_Tapped: a true answer makes the account public, false keeps it
        /// private, and the record is saved either way.
        /// </summary>
        async private void btnMakePublic_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                bool isPublic = await UIM.SetAccountPublic();
                if (isPublic)
                {
                    AuthUserHelper.Data.@private = 0;
                    btnMakePublic.Visibility = Visibility.Collapsed;
                    btnMakePrivate.Visibility = Visibility.Visible;
                }
                else
                {
                    AuthUserHelper.Data.@private = 1;
                    btnMakePublic.Visibility = Visibility.Visible;
                    btnMakePrivate.Visibility = Visibility.Collapsed;

                }
                await AuthUserHelper.Save<AuthUser>();
            }
            catch (Exception er)
            { 
            
            }
        }

        /// <summary>
        /// Sends the description each time the box loses focus, changed or not; the cached record
        /// and saved copy change only on an OK status.
        /// </summary>
        private async void textDescription_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                var response = await UIM.SetDescription(textDescription.Text);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    AuthUserHelper.Data.description = textDescription.Text;
                    await AuthUserHelper.Save<AuthUser>();
                }
            }
            catch (Exception er)
            { 
            }
        }


        
        /// <summary>
        /// Same pattern as the description: the email is sent on every focus loss and stored
        /// locally only on an OK status.
        /// </summary>
        private async void textEmail_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                var response = await UIM.SetPEmail(textEmail.Text);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    AuthUserHelper.Data.email = textEmail.Text;
                    await AuthUserHelper.Save<AuthUser>();
                }
            }
            catch (Exception er)
            { 
            }
        }

     
        /// <summary>
        /// Same pattern for the phone number: sent on focus loss, stored and saved only when the
        /// server answers OK.
        /// </summary>
        private async void textPhoneNumber_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                var response = await UIM.SetPhoneNumber(textPhoneNumber.Text);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    AuthUserHelper.Data.phoneNumber = textPhoneNumber.Text;
                    await AuthUserHelper.Save<AuthUser>();
                }
            }
            catch (Exception er)
            { 
            }
        }



        /// <summary>
        /// Picks an ad template from the app resources for postIds AD1 to AD4 and the page's
        /// VideoListboxTemplate for every other item. That last lookup goes through
        /// ProfilePage.Current, so it depends on the static field having been set by the
        /// constructor.
        /// </summary>
        public class ProjectDataTemplateSelector : DataTemplateSelector
        {
            protected override Windows.UI.Xaml.DataTemplate SelectTemplateCore(object item,Windows.UI.Xaml.DependencyObject container)
            {
                MediaDataItem project = item as MediaDataItem;
                if (project.postId == "AD1")
                {
                    return App.Current.Resources["AdTemplate1"] as DataTemplate;
                }
                else if (project.postId == "AD2")
                {
                    return App.Current.Resources["AdTemplate2"] as DataTemplate;
                }
                else if (project.postId == "AD3")
                {
                    return App.Current.Resources["AdTemplate3"] as DataTemplate;
                }
                else if (project.postId == "AD4")
                {
                    return App.Current.Resources["AdTemplate4"] as DataTemplate;
                }
                else 
                {
                    return ProfilePage.Current.Resources["VideoListboxTemplate"] as DataTemplate;
                }
            }
        }
    }
}
