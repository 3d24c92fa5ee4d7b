/*
 * Keeps a list of pinned users in a static collection and stores it as XML in the app's local
 * folder. Save and Restore first check whether the file exists, then run the matching private
 * worker on a thread-pool thread, which writes or reads the whole collection in one pass. Delete
 * removes the file permanently. Every public method swallows its exceptions, so callers never
 * learn whether a step failed.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Windows.Storage;
using Windows.System.Threading;


namespace Vine
{
    public sealed class PinnedUserHelper
    {
        /// <summary>
        /// All methods read and write this one file name in the local folder.
        /// </summary>
        const string filename = "PinnedUserFinal.xml";

        public static ObservableCollection<PinnedUserData> Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }
        }
        private static ObservableCollection<PinnedUserData> _data = new ObservableCollection<PinnedUserData>();
        public static async Task Save<T>()
        {
            try
            {
                if (await PinnedUserHelper.DoesFileExistAsync(filename))
                {
                    // SaveAsync recreates the file with ReplaceExisting, so the old contents are
                    // dropped and the whole list is written again rather than appended.
                    await ThreadPool.RunAsync((sender) => PinnedUserHelper.SaveAsync<T>().Wait());
                }
                else
                {
                    // When the file is missing, it is created and the list written to it.
                    file = await ApplicationData.Current.LocalFolder.CreateFileAsync(filename, CreationCollisionOption.ReplaceExisting);
                    await ThreadPool.RunAsync((sender) => PinnedUserHelper.SaveAsync<T>().Wait());
                }
            }
            catch (Exception ex)
            {
            }
        }

        public static async Task Delete()
        {
            try
            {
                if (await PinnedUserHelper.DoesFileExistAsync(filename))
                {
                    StorageFile existing = await ApplicationData.Current.LocalFolder.GetFileAsync(filename);
                    await existing.DeleteAsync(StorageDeleteOption.PermanentDelete);
                }
            }
            catch (Exception ex)
            {
            }
        }

        public static async Task Restore<T>()
        {
            try
            {
                if (await PinnedUserHelper.DoesFileExistAsync(filename))
                {
                    // The Wait call blocks a pool thread rather than the caller's thread while
                    // RestoreAsync reads the file.
                    await ThreadPool.RunAsync((sender) => PinnedUserHelper.RestoreAsync<T>().Wait());
                }
                else
                {
                    // Data keeps its current contents here. A later Restore would try to
                    // deserialize this empty file, and the exception thrown inside RestoreAsync is
                    // swallowed.
                    file = await ApplicationData.Current.LocalFolder.CreateFileAsync(filename);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// This property is only set when Save or Restore creates the file. The workers use their
        /// own local variables instead.
        /// </summary>
        public static StorageFile file { get; set; }

        /// <summary>
        /// The check works by trying to open the file. Any exception, not just a missing file,
        /// makes it return false.
        /// </summary>
        private static async Task<Boolean> DoesFileExistAsync(String fileName)
        {
            try
            {
                await ApplicationData.Current.LocalFolder.GetFileAsync(fileName);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        private static async Task SaveAsync<T>()
        {
            try
            {
                StorageFile file = await ApplicationData.Current.LocalFolder.CreateFileAsync(filename, CreationCollisionOption.ReplaceExisting);

                var stream = await file.OpenAsync(FileAccessMode.ReadWrite);
                var outStream = stream.GetOutputStreamAt(0);

                // T is passed as an extra known type, so RestoreAsync must use the same T to read
                // what is written here.
                XmlSerializer serializer = new XmlSerializer(typeof(ObservableCollection<PinnedUserData>), new Type[1] { typeof(T) });

                // The buffered .NET view and outStream are flushed before the file is disposed.
                var writeStream = outStream.AsStreamForWrite();
                serializer.Serialize(writeStream, PinnedUserHelper._data);
                writeStream.Flush();
                await outStream.FlushAsync();
                outStream.Dispose();
                stream.Dispose();
            }
            catch (Exception ex)
            {
            }
        }

        private static async Task RestoreAsync<T>()
        {
            try
            {
                // OpenIfExists returns the existing file instead of replacing it, so its contents
                // survive.
                StorageFile file = await ApplicationData.Current.LocalFolder.CreateFileAsync(filename, CreationCollisionOption.OpenIfExists);

                if (file != null)
                {
                    var stream = await file.OpenReadAsync();

                    XmlSerializer serializer = new XmlSerializer(typeof(ObservableCollection<PinnedUserData>), new Type[1] { typeof(T) });
                    
                    // This assigns a new collection object rather than filling the old one, so any
                    // code still holding the previous Data reference does not see the restored
                    // items.
                    PinnedUserHelper._data = (ObservableCollection<PinnedUserData>)serializer.Deserialize(stream.AsStreamForRead(0));
                    stream.Dispose();
                }
            }
            catch (Exception ex)
            { }
        }
    }
}
