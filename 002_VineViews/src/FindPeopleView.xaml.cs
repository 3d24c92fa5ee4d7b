/*
 * Runs a three-tab page for finding people (contacts, Twitter, search), with a tappable icon per
 * tab that selects its pivot. Selecting a tab tints its icon, deactivates the other people list
 * and activates the selected one. SaveState stores the pivot index, both lists' items and their
 * scroll offsets. LoadState restores them on return and then activates the selected tab. The
 * invite handlers open the system SMS or email composer prefilled with a localized invite text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Windows.ApplicationModel.Chat;
using Windows.ApplicationModel.Email;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Vine.Framework;
using Vine.Models;
using SearchView = Vine.SearchPage;

namespace Vine.Views
{
    public sealed partial class FindPeopleView : BasePage
    {
        bool _isBusy = false;

        public bool IsBusy { get { return _isBusy; } set { SetProperty(ref _isBusy, value); } }

        public FindPeopleView()
        {
            this.InitializeComponent();          
        }

        protected async override void LoadState(object sender, LoadStateEventArgs e)
        {
            base.LoadState(sender, e);
            
            if (e.PageState != null)
            {
                // Detached while the index is set, so the programmatic change does not trigger
                // Pivot_Changed before the lists are refilled; activation then happens once, at
                // the end of LoadState.
                PivotPanel.SelectionChanged -= Pivot_Changed;

                // SaveState boxes the index as a long, and unboxing needs the exact type, so it is
                // unboxed to long first and then narrowed to int.
                PivotPanel.SelectedIndex = (int)(long)e.PageState["PivotIndex"];

                PivotPanel.SelectionChanged += Pivot_Changed;

                // A list that has already finished loading keeps its current items; only one still
                // loading gets the saved items and scroll position back.
                if(!ContactsList.IsFinishedLoading)
                {
                    ContactsList.Items.Repopulate((List<VineUserModel>)e.PageState["ContactList"]);

                    ContactsList.PageStateScrollOffset = (double)e.PageState["ContactList.ScrollOffset"];
                }

                if (!TwitterList.IsFinishedLoading)
                {
                    TwitterList.Items.Repopulate((List<VineUserModel>)e.PageState["TwitterList"]);

                    TwitterList.PageStateScrollOffset = (double)e.PageState["TwitterList.ScrollOffset"];
                }
            }
            
            // Runs on a fresh visit too: PageState is then null and the pivot's current index is
            // used.
            await OnActivate(PivotPanel.SelectedIndex);
        }

        protected override void SaveState(object sender, SaveStateEventArgs e)
        {
            base.SaveState(sender, e);

            e.PageState["PivotIndex"] = (long)PivotPanel.SelectedIndex;
            // ToList stores a List, which LoadState casts back to List<VineUserModel>.
            e.PageState["ContactList"] = ContactsList.Items.ToList();
            e.PageState["TwitterList"] = TwitterList.Items.ToList();
            e.PageState["ContactList.ScrollOffset"] = ContactsList.ScrollOffset;
            e.PageState["TwitterList.ScrollOffset"] = TwitterList.ScrollOffset;
        }

        async private void Pivot_Changed(object sender, SelectionChangedEventArgs e)
        {
            // Selection events that remove no item are skipped, so nothing is deactivated or
            // activated for them.
            if(e.RemovedItems.Count > 0)
            {
                DeactivateAllExcept(PivotPanel.SelectedIndex);

                await OnActivate(PivotPanel.SelectedIndex);
            }            
        }

        private async Task OnActivate(int index)
        {
            var color = new SolidColorBrush(Extensions.ColorHex("FFB9BCBD"));

            // The icons are tinted from PivotPanel.SelectedIndex, not the index argument; both
            // callers pass that same value. The selected tab's icon gets its highlight brush and
            // the others the shared grey one.
            MailImage.Fill = PivotPanel.SelectedIndex == (int)Pivots.Contacts ? new SolidColorBrush(Extensions.ColorHex("FFD4A64A")) : color;
            TwitterImage.Fill = PivotPanel.SelectedIndex == (int)Pivots.Twitter ? (Brush)Application.Current.Resources["TwitterBlueBrush"] : color;
            SearchImage.Fill = PivotPanel.SelectedIndex == (int)Pivots.Search ? (Brush)Application.Current.Resources["VineGreenBrush"] : color;

            // The search tab has no list to activate, so selecting it only changes the tints.
            if(index == (int)Pivots.Contacts)
            {
                await ContactsList.OnActivate();
            }

            if (index == (int)Pivots.Twitter)
            {
                await TwitterList.OnActivate();
            }
        }

        private void DeactivateAllExcept(int index)
        {
            // The list for the selected pivot is left running; the other list is deactivated.
            if (index != (int)Pivots.Contacts)
            {
                ContactsList.OnDeactivate();
            }

            if (index != (int)Pivots.Twitter)
            {
                TwitterList.OnDeactivate();
            }
        }


        private void MailImage_OnTapped(object sender, TappedRoutedEventArgs e)
        {
            PivotPanel.SelectedIndex = (int)Pivots.Contacts;
        }

        private void TwitterImage_OnTapped(object sender, TappedRoutedEventArgs e)
        {
            PivotPanel.SelectedIndex = (int)Pivots.Twitter;
        }

        private void SearchImage_OnTapped(object sender, TappedRoutedEventArgs e)
        {
            PivotPanel.SelectedIndex = (int)Pivots.Search;
        }

        private void Tap_SearchPeople(object sender, TappedRoutedEventArgs e)
        {
            // Opens the search page with its People pivot preselected.
            App.RootFrame.NavigateWithObject(typeof(SearchView), new SearchView.SearchViewParams
            {
                Pivot = (int)SearchView.SearchViewPivots.People
            });
        }

        async private void Tap_InviteText(object sender, TappedRoutedEventArgs e)
        {
            var message = new ChatMessage();
            message.Body = GetInviteMessage();

            await ChatMessageManager.ShowComposeSmsMessageAsync(message);
        }

        async private void Tap_InviteMail(object sender, TappedRoutedEventArgs e)
        {
            var message = new EmailMessage();
            message.Body = GetInviteMessage();
            message.Subject = ResourceHelper.GetString("FollowOnVineEmailSubject");

            await EmailManager.ShowComposeNewEmailAsync(message);
        }

        private string GetInviteMessage()
        {
            // Fills the localized invite template with the signed-in session's user id, shared by
            // the SMS and email invites.
            return string.Format(ResourceHelper.GetString("find_friends_invite_email"), ApplicationSettings.Current.VineSession.UserId);
        }
    }
}
