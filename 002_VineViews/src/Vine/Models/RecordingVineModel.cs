using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Vine.Framework;
using Windows.Storage;

namespace Vine.Models
{
    /// <summary>
    /// A vine being recorded: its clips, and the draft it is kept as once saved for later. Its files (the
    /// camera's recordings and the clips' stills) are in the local folder's Recording folder.
    /// </summary>
    public class RecordingVineModel
    {
        public RecordingVineModel()
        {
            Clips = new List<RecordingClipModel>();
        }

        public List<RecordingClipModel> Clips { get; set; }

        /// <summary>
        /// The id of the draft this vine is saved as; null until it is saved for later.
        /// </summary>
        public string DraftId { get; set; }

        /// <summary>
        /// The clips as they were when last saved for later (see ClipsKey).
        /// </summary>
        public string SavedClips { get; set; }

        /// <summary>
        /// The length of the kept parts of all clips, in 100 ns ticks.
        /// </summary>
        public long Duration
        {
            get { return Clips.Sum(c => c.EditEndTime - c.EditStartTime); }
        }

        /// <summary>
        /// Whether the clips differ from the saved draft (always, when it is not a draft).
        /// </summary>
        public bool HasPendingChangesOnCapture
        {
            get { return DraftId == null || SavedClips != ClipsKey(); }
        }

        public Task<StorageFile> NewVideoCaptureFile()
        {
            return NewFile("capture.mp4");
        }

        public Task<StorageFile> NewGhostFile()
        {
            return NewFile("ghost.png");
        }

        /// <summary>
        /// The file the whole vine is rendered into for its preview; each preview replaces the last.
        /// </summary>
        public Task<StorageFile> PreviewFile()
        {
            return NewFile("preview.mp4", CreationCollisionOption.ReplaceExisting);
        }

        /// <summary>
        /// Keeps the vine as a draft, replacing the draft it was saved as before.
        /// </summary>
        public async Task SaveToDrafts()
        {
            if (DraftId == null) { DraftId = Guid.NewGuid().ToString("N"); }
            SavedClips = ClipsKey();
            var drafts = await ApplicationSettings.Current.GetRecordingDrafts();
            drafts.RemoveAll(d => d.DraftId == DraftId);
            drafts.Add(this);
            await ApplicationSettings.Current.SetRecordingDrafts(drafts);
        }

        /// <summary>
        /// Goes back to the clips of the saved draft, deleting the files only the dropped clips used.
        /// </summary>
        public async Task DiscardDraftChanges()
        {
            var drafts = await ApplicationSettings.Current.GetRecordingDrafts();
            var draft = drafts.FirstOrDefault(d => d.DraftId == DraftId);
            var kept = draft == null ? new List<RecordingClipModel>() : draft.Clips;
            await DeleteFiles(Files(Clips).Except(Files(kept)));
            Clips = kept;
            SavedClips = ClipsKey();
        }

        /// <summary>
        /// Deletes the vine's files.
        /// </summary>
        public async Task DeleteAsync()
        {
            await DeleteFiles(Files(Clips));
            Clips = new List<RecordingClipModel>();
        }

        private string ClipsKey()
        {
            return string.Join(";", Clips.Select(c => c.VideoFilePath + "|" + c.FileStartTime + "|" + c.FileEndTime + "|" + c.EditStartTime + "|" + c.EditEndTime));
        }

        private static IEnumerable<string> Files(IEnumerable<RecordingClipModel> clips)
        {
            return clips.SelectMany(c => new[] { c.VideoFilePath, c.GhostFilePath }).Where(p => p != null).Distinct();
        }

        private static async Task DeleteFiles(IEnumerable<string> paths)
        {
            foreach (var path in paths.ToList())
            {
                try
                {
                    var file = await StorageFile.GetFileFromPathAsync(path);
                    await file.DeleteAsync();
                }
                catch (Exception)
                {
                    // Already gone.
                }
            }
        }

        private static async Task<StorageFile> NewFile(string name, CreationCollisionOption option = CreationCollisionOption.GenerateUniqueName)
        {
            var folder = await ApplicationData.Current.LocalFolder.CreateFolderAsync("Recording", CreationCollisionOption.OpenIfExists);
            return await folder.CreateFileAsync(name, option);
        }
    }
}
