/*
 * Asks for address-book permission, reads the device's contacts, sends their names and phone
 * numbers to the API to find matching users, and shows the matches in a list. The refresh and
 * connect buttons both run LoadContacts, which sets the busy, error and empty flags that the bound
 * view observes. OnActivate shows a list that already has items and brings back a saved scroll
 * position. IsFinishedLoading stops that restore from running twice. Tapping a user opens that
 * user's author page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Vine.Common;
using Vine.Framework;
using Vine.Models;
using Vine.UIModels;
using Vine.Services;
using Vine.Web;
using Windows.ApplicationModel.Contacts;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;

namespace Vine.Views
{
    public sealed partial class FindContactsControl : NotifyPage
    {
        private bool _isBusy;
        private bool _placeholderVisibility;
        private List<VineContactModel> _contactsList;
        private ScrollViewer _scrollViewer;
        private bool _hasError;
        private bool _isEmpty;

        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetProperty(ref _isBusy, value, "IsBusy"); }
        }

        public bool PlaceholderVisibility
        {
            get { return _placeholderVisibility; }
            set
            {
                // Assigns and raises the notification directly instead of going through
                // SetProperty like the other flags.
                _placeholderVisibility = value;
                OnPropertyChanged("PlaceholderVisibility");
            }
        }

        public ObservableCollection<VineUserModel> Items { get; set; }

        public bool HasError
        {
            get { return _hasError; }
            set { SetProperty(ref _hasError, value, "HasError"); }
        }

        public bool IsEmpty
        {
            get { return _isEmpty; }
            set { SetProperty(ref _isEmpty, value, "IsEmpty"); }
        }

        /// <summary>
        /// Offset that OnActivate scrolls back to. ScrollOffset reads the live offset from the
        /// list's scroll viewer so a caller can save it.
        /// </summary>
        public double PageStateScrollOffset { get; set; }
        public double ScrollOffset
        {
            get { return _scrollViewer == null ? 0 : _scrollViewer.VerticalOffset; }
        }
        public bool IsFinishedLoading { get; set; }


        public async Task OnActivate()
        {
            // Returns if a restore has already run or a load is in progress. With no items,
            // nothing happens and IsFinishedLoading stays false, so a later activation can try
            // again.
            if (IsFinishedLoading || IsBusy) return;
            if (Items.Any())
            {
                ConnectToContactsButton.Visibility = Visibility.Collapsed;
                PlaceholderVisibility = false;
                ListOfContacts.Visibility = Visibility.Visible;
                if (PageStateScrollOffset != 0)
                {
                    // The list is hidden while it waits for layout and a 500 ms pause, so the jump
                    // to the saved offset is not seen. Opacity returns to 1 only after the scroll.
                    ListOfContacts.Opacity = 0;
                    await ListOfContacts.LayoutUpdatedAsync();
                    await Task.Delay(500);
                    await _scrollViewer.ScrollToVerticalOffsetSpin(PageStateScrollOffset);
                    ListOfContacts.Opacity = 1d;
                }

                IsFinishedLoading = true;
            }
        }

        public FindContactsControl()
        {
            InitializeComponent();
            Items = new ObservableCollection<VineUserModel>();
            PlaceholderVisibility = true;
            // The scroll viewer belongs to the list's template, so it is looked up once the control
            // is loaded; until then ScrollOffset is 0. The restore in OnActivate waits for layout.
            Loaded += (sender, e) => _scrollViewer = ListOfContacts.GetFirstLogicalChildByType<ScrollViewer>(true);
        }

        private async void Refresh_Click(object sender, RoutedEventArgs e)
        {
            await LoadContacts();
        }

        private async void ConnectToContactsButton_OnTapped(object sender, TappedRoutedEventArgs e)
        {
            await LoadContacts();
        }

        private async Task LoadContacts()
        {
            // Before the first load, the user must confirm address-book access. The Cancel command
            // has id 1 and returns without loading. Confirming (id 0) turns the setting on, so
            // later loads skip the dialog.
            if (!ApplicationSettings.Current.IsAddressBookEnabled)
            {
                MessageDialog dialog = new MessageDialog("");
                dialog.Content = ResourceHelper.GetString("settings_address_book_desc");
                dialog.Title = ResourceHelper.GetString("settings_address_book");
                dialog.Commands.Add(new UICommand(ResourceHelper.GetString("settings_activate_account_confirm"), null,
                    0));
                dialog.Commands.Add(new UICommand(ResourceHelper.GetString("Cancel"), null, 1));

                var result = await dialog.ShowAsync();

                if ((int) result.Id == 1)
                    return;

                ApplicationSettings.Current.IsAddressBookEnabled = true;
            }

            // Flags are reset and the button is disabled so the view shows only the spinner and a
            // second tap cannot start an overlapping load.
            HasError = false;
            IsEmpty = false;
            IsBusy = true;
            ConnectToContactsButton.IsEnabled = false;
            PlaceholderVisibility = false;
            try
            {
                var store = await ContactManager.RequestStoreAsync();
                var contacts = await store.FindContactsAsync();
                _contactsList = ConvertContactsForVine(contacts);

                var result = await App.Api.GetUserContacts(ApplicationSettings.Current.VineSession.UserId, _contactsList);

                if (!result.HasError)
                {
                    // Repopulate replaces the shown users. The connect button is hidden only when
                    // at least one match came back.
                    Items.Repopulate(result.Model.Data);
                    IsFinishedLoading = true;
                    if (result.Model.Data.Any())
                    {
                        ConnectToContactsButton.Visibility = Visibility.Collapsed;                   
                    }
                }

                // For a successful call with zero matches, HasError is false and IsEmpty is true.
                // For a failed call, HasError is true, IsEmpty is false and Items keeps its
                // previous contents.
                HasError = result.HasError;
                IsEmpty = !HasError && !Items.Any();
            }
            catch (Exception)
            {
                // The contact store refused or failed; the button is enabled again for a retry.
                HasError = true;
            }
            // Runs after both the try and the catch, so the spinner always stops and the button
            // can be pressed again.
            IsBusy = false;
            ConnectToContactsButton.IsEnabled = true;
        }

        /// <summary>
        /// Produces one entry per phone number. A contact "Ann" with two numbers gives two
        /// name-and-number entries. A named contact with no phones gives a name-only entry.
        /// Contacts without a display name are dropped.
        /// </summary>
        private List<VineContactModel> ConvertContactsForVine(IEnumerable<Contact> contacts)
        {
            var output = new List<VineContactModel>();
            foreach (var contact in contacts)
            {
                if (contact.Phones != null && contact.Phones.Count() > 0 && contact.DisplayName != null)
                {
                    // If there are telephone numbers, add them
                    foreach (var phone in contact.Phones)
                        output.Add(new VineContactModel()
                        {
                            name = contact.DisplayName,
                            phoneNumber = phone.Number
                        });
                    continue; // Don't add the contact's name twice
                }
                // Add the contact's name
                if (contact.DisplayName != null)
                    output.Add(new VineContactModel() { name = contact.DisplayName });
            }
            return output;
        }

        public void OnDeactivate()
        {
        }

        private void User_OnTapped(object sender, TappedRoutedEventArgs e)
        {
            // The tapped element's DataContext is the VineUserModel bound to that row. Its UserId
            // is what AuthorPage receives.
            var userProfile = (VineUserModel)((FrameworkElement)sender).DataContext;
            App.RootFrame.Navigate(typeof(AuthorPage), new UserInfoData { userId = userProfile.UserId });

        }
    }
}
