using System;
using Windows.Media.Editing;
using Windows.Storage;
using Windows.UI.Xaml;
using Vine.Framework;

namespace Vine.Views.Capture
{
    /// <summary>
    /// Plays the whole recorded vine over and over; Back returns to the capture.
    /// </summary>
    public sealed partial class PreviewCaptureView : BasePage
    {
        public PreviewCaptureView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Once the capture has saved its clips, joins them, each trimmed to its kept part, into one file in
        /// the recording folder and plays it.
        /// </summary>
        protected override async void LoadState(object sender, LoadStateEventArgs e)
        {
            base.LoadState(sender, e);
            await TaskManager.CleanUpTasks.WaitForEmptyQueue();
            var vine = await ApplicationSettings.Current.GetRecordingActiveVine();
            if (vine == null) { return; }
            var composition = new MediaComposition();
            foreach (var clip in vine.Clips)
            {
                var file = await StorageFile.GetFileFromPathAsync(clip.VideoFilePath);
                composition.Clips.Add(clip.ToMediaClip(await MediaClip.CreateFromFileAsync(file)));
            }
            var preview = await vine.PreviewFile();
            await composition.RenderToFileAsync(preview);
            Player.Source = new Uri(preview.Path);
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            Frame.GoBack();
        }
    }
}
