using System;
using System.Threading.Tasks;
using Windows.Storage;
using Vine;
using Windows.System.Threading;
using Windows.Storage.Streams;
using System.IO;
using System.Xml.Serialization;
using System.Net;

namespace Vine
{
    /// <summary>
    /// Keeps the signed-in user and cookies in static fields shared by the whole app, and saves or
    /// restores the user as XML in local storage.
    /// </summary>
    public sealed class AuthUserHelper
    {
        const string filename = "AuthUserFinal2.xml";

        static AuthUser _data = new AuthUser();
        public static AuthUser Data
        {
            get {return _data;}
            set {_data = value;}
        }

        static CookieContainer _CookieJar = new CookieContainer();
        public static CookieContainer CookieJar
        {
            get { return _CookieJar; }
            set { _CookieJar = value; }
        }

        public static async Task Save<T>()
        {
            try
            {
                if (await DoesFileExistAsync(filename) == true)
                {
                    // Perform this operation on a background thread
                    await ThreadPool.RunAsync((sender) => { SaveAsync<T>().Wait(); });
                }
                else
                {
                    // Sets the public file property, not the local used by SaveAsync; the user is
                    // then written as on any other save.
                    file = await ApplicationData.Current.LocalFolder.CreateFileAsync(filename, CreationCollisionOption.ReplaceExisting);
                    await ThreadPool.RunAsync((sender) => { SaveAsync<T>().Wait(); });
                }
            }
            catch (Exception)
            {
            }
        }

        public static async Task Restore<T>()
        {
            try
            {
                // A missing file is created empty and _data stays as it was.
                if (await DoesFileExistAsync(filename) == true)
                {
                    // Perform this operation on a background thread
                    await ThreadPool.RunAsync((sender) => { RestoreAsync<T>().Wait(); });
                }
                else
                {
                    file = await ApplicationData.Current.LocalFolder.CreateFileAsync(filename);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Any exception from GetFileAsync, not only a missing file, is reported as false.
        /// </summary>
        static async Task<bool> DoesFileExistAsync(string fileName)
        {
            try
            {
                await ApplicationData.Current.LocalFolder.GetFileAsync(fileName);
            }
            catch
            {
                return false;
            }

            return true;
        }

        public static StorageFile file { get; set; }

        private static async Task SaveAsync<T>()
        {
            try
            {
                // Get the output stream for the SessionState file and perform the save
                StorageFile file = await ApplicationData.Current.LocalFolder.CreateFileAsync(filename, CreationCollisionOption.ReplaceExisting);
                var stream = await file.OpenAsync(FileAccessMode.ReadWrite);
                var outStream = stream.GetOutputStreamAt(0);
                // T is passed as an extra known type so derived or nested values of that type can
                // be serialized inside AuthUser.
                var serializer = new XmlSerializer(typeof(AuthUser), new Type[] { typeof(T) });
                // The .NET view of the output stream buffers what it is given, so it is flushed
                // into outStream, and outStream into the file, before the file is disposed.
                var writeStream = outStream.AsStreamForWrite();
                serializer.Serialize(writeStream, _data);
                writeStream.Flush();
                await outStream.FlushAsync();
                outStream.Dispose();
                stream.Dispose(); // Dispose the file
            }
            catch
            {
                // A crash occured in the serialization code most likely due to invalid data
                // in our session state.  Use default values.
            }
        }

        private static async Task RestoreAsync<T>()
        {
            try
            {
                // Open the file which stores the session state and perform the restore.
                StorageFile file = await ApplicationData.Current.LocalFolder.CreateFileAsync(filename, CreationCollisionOption.OpenIfExists);
                if (file != null)
                {
                    var stream = await file.OpenReadAsync();
                    var serializer = new XmlSerializer(typeof(AuthUser), new Type[] { typeof(T) });
                    // Replaces the shared _data; a parse failure leaves the previous value in
                    // place because the assignment never happens.
                    _data = (AuthUser)serializer.Deserialize(stream.AsStreamForRead(0));
                    stream.Dispose(); // Dispose the file
                }
            }
            catch
            {
                // A crash occured in the deserialization code most likely due to invalid data
                // in our session state file.  Continue on with the launch and load the default
                // state.
            }
        }

    }
}
