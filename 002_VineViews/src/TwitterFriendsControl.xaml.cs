/*
 * Shows the signed-in user's Twitter friends, fetched through the app's API, and opens a user's
 * author page when the user is tapped. OnActivate is the entry point. It does nothing once loading
 * has finished or while a fetch is running. If Items already holds users, it shows them and
 * restores the saved scroll position; otherwise it calls Refresh. Refresh either shows the
 * connect-to-Twitter prompt or fetches the friends and sets the busy, error and empty flags that
 * the view binds to.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Vine.Framework;
using Vine.Models;
using Vine.UIModels;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;

namespace Vine.Views
{
    public sealed partial class TwitterFriendsControl : NotifyPage
    {
        #region Fields

        private bool _isBusy;
        private bool _placeholderVisibility;
        private bool _isEmpty;
        private bool _hasError;

        private ScrollViewer _scrollViewer;

        #endregion

        #region Properties

        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetProperty(ref _isBusy, value); }
        }

        public bool PlaceholderVisibility
        {
            get { return _placeholderVisibility; }
            set
            {
                _placeholderVisibility = value;
                OnPropertyChanged("PlaceholderVisibility");
            }
        }

        public bool IsEmpty
        {
            get { return _isEmpty; }
            set { SetProperty(ref _isEmpty, value); }
        }

        public bool HasError
        {
            get { return _hasError; }
            set { SetProperty(ref _hasError, value); }
        }

        /// <summary>
        /// Set to true after a successful fetch or after items already present are shown; nothing
        /// here sets it back, so later activations return at once.
        /// </summary>
        public bool IsFinishedLoading { get; set; }

        public ObservableCollection<VineUserModel> Items { get; set; }

        public double PageStateScrollOffset { get; set; }

        public double ScrollOffset
        {
            // Reads 0 until the Loaded handler has found the list's scroll viewer.
            get { return _scrollViewer == null ? 0 : _scrollViewer.VerticalOffset; }
        }

        #endregion

        #region Con/Destructors

        public async Task OnActivate()
        {
            // Also stops a second activation from starting another fetch while Refresh still has
            // IsBusy set.
            if (IsFinishedLoading || IsBusy)
            {
                return;
            }

            if (Items.Any())
            {
                PlaceholderVisibility = false;

                ConnectToTwitterButton.Visibility = Visibility.Collapsed;
                ListOfTwitterFriends.Visibility = Windows.UI.Xaml.Visibility.Visible;

                // An offset of 0 is already the top, so only a nonzero saved offset is restored.
                // The list stays transparent until layout has run, a 500 ms pause has passed and
                // the scroll has been applied, so the jump is not seen.
                if (PageStateScrollOffset != 0)
                {
                    ListOfTwitterFriends.Opacity = 0;
                    await ListOfTwitterFriends.LayoutUpdatedAsync();

                    await Task.Delay(500);

                    await _scrollViewer.ScrollToVerticalOffsetSpin(PageStateScrollOffset);

                    ListOfTwitterFriends.Opacity = 1;
                }

                IsFinishedLoading = true;
            }
            else
            {
                await Refresh();
            }
        }

        public TwitterFriendsControl()
        {
            this.InitializeComponent();

            Items = new ObservableCollection<VineUserModel>();

            // The scroll viewer belongs to the list's template, so it is looked up once the control
            // is loaded.
            Loaded += (sender, e) => _scrollViewer = ListOfTwitterFriends.GetFirstLogicalChildByType<ScrollViewer>(true);
        }

        #endregion

        #region Event Handlers

        private void User_OnTapped(object sender, TappedRoutedEventArgs e)
        {
            // The tapped element's DataContext must be a VineUserModel, or this cast throws.
            var item = (VineUserModel)((FrameworkElement)sender).DataContext;
            App.RootFrame.Navigate(typeof(AuthorPage), new UserInfoData { userId = item.UserId });
        }
        #endregion

        public void OnDeactivate()
        {

        }

        #region ConnectToTwitterButton & Refresh

        internal class VineContactModel
        {
            public string name { get; set; }
            public string phoneNumber { get; set; }
        }

        private void ConnectToTwitterButton_OnTapped(object sender, TappedRoutedEventArgs e)
        {
            App.RootFrame.NavigateWithObject(typeof(LoginTwitterView), new LoginParameters
            {
                UpdatingTwitterCredentials = true,
            });
        }

        private async void Refresh_OnClick(object sender, RoutedEventArgs e)
        {
            await Refresh();
        }

        private async Task Refresh()
        {
            // With Twitter not enabled, only the placeholder and connect button are shown; Items
            // and the status flags keep their earlier values.
            if (!ApplicationSettings.Current.IsTwitterEnabled)
            {
                PlaceholderVisibility = true;

                this.ConnectToTwitterButton.Visibility = Visibility.Visible;

                return;
            }

            // The connect button stays disabled until the fetch below has finished.
            ConnectToTwitterButton.IsEnabled = false;
            PlaceholderVisibility = false;

            this.ConnectToTwitterButton.Visibility = Visibility.Collapsed;

            IsEmpty = false;
            IsBusy = true;
            HasError = false;

            if (ApplicationSettings.Current.IsTwitterEnabled)
            {
                var result = await App.Api.GetTwitterFriends(ApplicationSettings.Current.VineSession.UserId);

                if (!result.HasError)
                {
                    // On failure Items keeps its earlier contents and IsFinishedLoading stays
                    // false, so the next activation tries again.
                    Items.Repopulate(result.Model.Data);
                    IsFinishedLoading = true;
                }
                else
                {
                    HasError = true;
                }
            }

            // A successful fetch that returns no friends gives IsEmpty true. A failed fetch gives
            // IsEmpty false even when the list is empty, so only the error state applies.
            IsEmpty = !HasError && !Items.Any();
            IsBusy = false;
            ConnectToTwitterButton.IsEnabled = true;
        }

        #endregion
    }
}
