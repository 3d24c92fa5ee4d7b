using System;
using System.IO;
using Windows.Media.Editing;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media.Imaging;
using Vine.Framework;
using Vine.Models;

namespace Vine.Views.Capture
{
    /// <summary>
    /// Adds a video file the user picks to the recording under way, as its last clip, and returns to the capture.
    /// </summary>
    public sealed partial class ImportView : BasePage
    {
        public ImportView()
        {
            InitializeComponent();
        }

        private async void btnPick_Click(object sender, RoutedEventArgs e)
        {
            var picker = new FileOpenPicker { SuggestedStartLocation = PickerLocationId.VideosLibrary, ViewMode = PickerViewMode.Thumbnail };
            picker.FileTypeFilter.Add(".mp4");
            picker.FileTypeFilter.Add(".mov");
            picker.FileTypeFilter.Add(".wmv");
            var picked = await picker.PickSingleFileAsync();
            if (picked == null) { return; }

            // The capture saves the recording as it is left, so it is read once that is done.
            await TaskManager.CleanUpTasks.WaitForEmptyQueue();
            var vine = await ApplicationSettings.Current.GetRecordingActiveVine() ?? new RecordingVineModel();
            // The vine keeps its own copy, so deleting the vine never deletes the user's video.
            var file = await vine.NewVideoCaptureFile();
            using (var source = await picked.OpenStreamForReadAsync())
            using (var target = await file.OpenStreamForWriteAsync())
            {
                await source.CopyToAsync(target);
            }
            var length = (await MediaClip.CreateFromFileAsync(file)).OriginalDuration.Ticks;
            // Undo and ghost mode show a still of a clip; the video's frames are not read, so it is a blank one.
            var ghost = await vine.NewGhostFile();
            await new WriteableBitmap(480, 480).ToFileAsync(ghost);
            vine.Clips.Add(new RecordingClipModel
            {
                FileStartTime = 0,
                FileEndTime = length,
                EditStartTime = 0,
                // Only as much as still fits in the six seconds is kept.
                EditEndTime = Math.Max(0, Math.Min(length, CaptureView.MaxCaptureLengthTicks - vine.Duration)),
                VideoFileDuration = length,
                VideoFilePath = file.Path,
                GhostFilePath = ghost.Path
            });
            await ApplicationSettings.Current.SetRecordingActiveVine(vine);
            Frame.GoBack();
        }
    }
}
