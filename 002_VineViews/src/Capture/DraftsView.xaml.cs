using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Windows.UI.Xaml.Controls;
using Vine.Framework;
using Vine.Models;

namespace Vine.Views.Capture
{
    /// <summary>
    /// Lists the vines saved for later; picking one reopens it in the capture. The navigation parameter is the
    /// id of the draft the capture has open.
    /// </summary>
    public sealed partial class DraftsView : BasePage
    {
        private List<RecordingVineModel> _drafts;

        public DraftsView()
        {
            InitializeComponent();
        }

        protected override async void LoadState(object sender, LoadStateEventArgs e)
        {
            base.LoadState(sender, e);
            // The capture saves the recording as it is left, so the list is read once that is done.
            await TaskManager.CleanUpTasks.WaitForEmptyQueue();
            _drafts = await ApplicationSettings.Current.GetRecordingDrafts();
            lstDrafts.ItemsSource = _drafts.Select(d => string.Format(CultureInfo.InvariantCulture, "{0} clips, {1:0.0} s{2}",
                d.Clips.Count, d.Duration / 10000000.0, d.DraftId == NavigationParam as string ? " (open)" : "")).ToList();
        }

        private async void lstDrafts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lstDrafts.SelectedIndex < 0) { return; }
            await ApplicationSettings.Current.SetRecordingActiveVine(_drafts[lstDrafts.SelectedIndex]);
            Frame.GoBack();
        }
    }
}
