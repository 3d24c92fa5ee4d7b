using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Vine.Models;
using Windows.Storage;

namespace Vine.Framework
{
    /// <summary>
    /// The app's settings. They are kept beside the signed-in user (AuthUserHelper.Data) and the
    /// local settings (StorageHelper) rather than in a store of their own.
    /// </summary>
    public class ApplicationSettings
    {
        private static ApplicationSettings _current;

        public static ApplicationSettings Current
        {
            get { return _current ?? (_current = new ApplicationSettings()); }
        }

        /// <summary>
        /// Whether the capture tutorial was seen or skipped; kept in the local settings.
        /// </summary>
        public bool HasSeenCaptureTutorial
        {
            get { return new StorageHelper().GetKeyValue<bool>("HASSEENCAPTURETUTORIAL"); }
            set { new StorageHelper().SetKeyValue<bool>("HASSEENCAPTURETUTORIAL", value); }
        }

        /// <summary>
        /// The step of the capture view's button hints; kept in the local settings.
        /// </summary>
        public int ButtonsTutorialState
        {
            get { return new StorageHelper().GetKeyValue<int>("BUTTONSTUTORIALSTATE"); }
            set { new StorageHelper().SetKeyValue<int>("BUTTONSTUTORIALSTATE", value); }
        }

        /// <summary>
        /// Whether a new vine goes to Twitter too: when the signed-in user's account is connected to Twitter.
        /// </summary>
        public bool IsTwitterOn
        {
            get { return AuthUserHelper.Data.twitterConnected != 0; }
        }

        /// <summary>
        /// The signed-in user as the capture view shows it.
        /// </summary>
        public SignedInUser User
        {
            get { return new SignedInUser(); }
        }

        /// <summary>
        /// The recording under way, kept in a file of the local folder; null when there is none.
        /// </summary>
        public async Task<RecordingVineModel> GetRecordingActiveVine()
        {
            return (await ReadRecordings("RecordingActiveVine.xml")).FirstOrDefault();
        }

        public Task SetRecordingActiveVine(RecordingVineModel vine)
        {
            return WriteRecordings("RecordingActiveVine.xml", vine == null ? new List<RecordingVineModel>() : new List<RecordingVineModel> { vine });
        }

        /// <summary>
        /// The recordings saved for later, kept in a file of the local folder.
        /// </summary>
        public Task<List<RecordingVineModel>> GetRecordingDrafts()
        {
            return ReadRecordings("RecordingDrafts.xml");
        }

        public Task SetRecordingDrafts(List<RecordingVineModel> drafts)
        {
            return WriteRecordings("RecordingDrafts.xml", drafts);
        }

        private static async Task<List<RecordingVineModel>> ReadRecordings(string fileName)
        {
            StorageFile file;
            try { file = await ApplicationData.Current.LocalFolder.GetFileAsync(fileName); }
            catch (FileNotFoundException) { return new List<RecordingVineModel>(); }
            using (var stream = await file.OpenStreamForReadAsync())
            {
                return (List<RecordingVineModel>)new XmlSerializer(typeof(List<RecordingVineModel>)).Deserialize(stream);
            }
        }

        private static async Task WriteRecordings(string fileName, List<RecordingVineModel> vines)
        {
            var file = await ApplicationData.Current.LocalFolder.CreateFileAsync(fileName, CreationCollisionOption.ReplaceExisting);
            using (var stream = await file.OpenStreamForWriteAsync())
            {
                new XmlSerializer(typeof(List<RecordingVineModel>)).Serialize(stream, vines);
            }
        }

        /// <summary>
        /// The signed-in user's session.
        /// </summary>
        public VineSession VineSession
        {
            get { return new VineSession(); }
        }

        /// <summary>
        /// Whether the user agreed to send the address book to the service; kept in the local
        /// settings.
        /// </summary>
        public bool IsAddressBookEnabled
        {
            get { return new StorageHelper().GetKeyValue<bool>("ISADDRESSBOOKENABLED"); }
            set { new StorageHelper().SetKeyValue<bool>("ISADDRESSBOOKENABLED", value); }
        }

        /// <summary>
        /// Whether the signed-in user has Twitter tokens (signed in with Twitter or connected it).
        /// </summary>
        public bool IsTwitterEnabled
        {
            get { return !string.IsNullOrEmpty(AuthUserHelper.Data.twit_token) && !string.IsNullOrEmpty(AuthUserHelper.Data.twit_secret); }
        }
    }
}
