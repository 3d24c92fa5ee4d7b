// Stand-in for the Windows Runtime's Windows.Storage and Windows.Storage.Pickers (settings, folders, files, file picker).
// Real files under APP_DATA; also System.IO.WindowsRuntimeStorageExtensions.
//
// Layout under APP_DATA:  LocalState/ (LocalFolder)  Videos/ (KnownFolders)
//                         Settings/local.json, Settings/roaming.json (LocalSettings/RoamingSettings values with their types)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Storage;
using Windows.Storage.Streams;
using WinRT.Host;
using WinRT.Services;
using IOPath = System.IO.Path;

namespace Windows.Storage
{
    public enum CreationCollisionOption { GenerateUniqueName = 0, ReplaceExisting = 1, FailIfExists = 2, OpenIfExists = 3 }
    public enum FileAccessMode { Read = 0, ReadWrite = 1 }
    public enum StorageDeleteOption { Default = 0, PermanentDelete = 1 }

    public interface IStorageItem
    {
        string Path { get; }
    }

    public interface IStorageFile : IStorageItem { }

    public sealed class ApplicationData
    {
        static readonly Lazy<ApplicationData> _current = new Lazy<ApplicationData>(() => new ApplicationData());

        ApplicationData()
        {
            LocalSettings = new ApplicationDataContainer(Host.DataPath(IOPath.Combine("Settings", "local.json")));
            RoamingSettings = new ApplicationDataContainer(Host.DataPath(IOPath.Combine("Settings", "roaming.json")));
        }

        public static ApplicationData Current => _current.Value;
        public ApplicationDataContainer LocalSettings { get; }
        public ApplicationDataContainer RoamingSettings { get; }
        public StorageFolder LocalFolder => new StorageFolder(Host.DataPath("LocalState", true));
    }

    public sealed class ApplicationDataContainer
    {
        internal ApplicationDataContainer(string file) { Values = new SettingsValues(file); }

        /// <summary>Saved to the container's file on every change and read back with each value's type.</summary>
        public IPropertySet Values { get; }
    }

    /// <summary>A settings container's values: the types the Windows settings store accepts (others throw), a null
    /// value deletes the key, and every change is written to the file at once.</summary>
    internal sealed class SettingsValues : IPropertySet
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        readonly Dictionary<string, object> _d = new Dictionary<string, object>();
        readonly string _file;
        readonly object _gate = new object();

        public SettingsValues(string file)
        {
            _file = file;
            if (!File.Exists(file)) return;
            using var doc = JsonDocument.Parse(File.ReadAllText(file));
            foreach (var p in doc.RootElement.EnumerateObject())
            {
                var value = Parse(p.Value.GetProperty("type").GetString(), p.Value.GetProperty("value").GetString());
                if (value != null) _d[p.Name] = value;
            }
        }

        public object this[string key]
        {
            get { lock (_gate) return _d[key]; }
            set
            {
                lock (_gate)
                {
                    if (value == null) _d.Remove(key); else _d[key] = Check(value);
                    Save();
                }
            }
        }

        public ICollection<string> Keys { get { lock (_gate) return _d.Keys.ToList(); } }
        public ICollection<object> Values { get { lock (_gate) return _d.Values.ToList(); } }
        public int Count { get { lock (_gate) return _d.Count; } }
        public bool IsReadOnly => false;

        public void Add(string key, object value)
        {
            lock (_gate)
            {
                if (_d.ContainsKey(key)) throw new ArgumentException("An item with the same key has already been added: " + key);
                this[key] = value;
            }
        }

        public void Add(KeyValuePair<string, object> item) => Add(item.Key, item.Value);
        public void Clear() { lock (_gate) { _d.Clear(); Save(); } }
        public bool Contains(KeyValuePair<string, object> item) { lock (_gate) return _d.TryGetValue(item.Key, out var v) && Equals(v, item.Value); }
        public bool ContainsKey(string key) { lock (_gate) return _d.ContainsKey(key); }
        public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex) { lock (_gate) ((ICollection<KeyValuePair<string, object>>)_d).CopyTo(array, arrayIndex); }
        public bool Remove(string key) { lock (_gate) { if (!_d.Remove(key)) return false; Save(); return true; } }
        public bool Remove(KeyValuePair<string, object> item) { lock (_gate) return Contains(item) && Remove(item.Key); }
        public bool TryGetValue(string key, out object value) { lock (_gate) return _d.TryGetValue(key, out value); }
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() { lock (_gate) return _d.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        static object Check(object value)
        {
            if (value is DateTime dt) return new DateTimeOffset(dt);
            if (value is bool || value is byte || value is char || value is short || value is ushort || value is int || value is uint
                || value is long || value is ulong || value is float || value is double || value is string
                || value is DateTimeOffset || value is TimeSpan || value is Guid) return value;
            // Arrays of these types, Point, Size, Rect and ApplicationDataCompositeValue, which
            // the real settings store accepts, throw here, and the real store's size limits on
            // values are not checked.
            throw new ArgumentException("Data of this type is not supported: " + value.GetType().FullName);
        }

        void Save()
        {
            using var buffer = new MemoryStream();
            using (var w = new Utf8JsonWriter(buffer, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                w.WriteStartObject();
                foreach (var p in _d)
                {
                    w.WriteStartObject(p.Key);
                    w.WriteString("type", p.Value.GetType().Name);
                    w.WriteString("value", Format(p.Value));
                    w.WriteEndObject();
                }
                w.WriteEndObject();
            }
            Op.WriteAllTextAtomic(_file, Encoding.UTF8.GetString(buffer.ToArray()));
        }

        static string Format(object v) => v switch
        {
            DateTimeOffset d => d.ToString("o", Inv),
            TimeSpan t => t.ToString("c", Inv),
            double d => d.ToString("R", Inv),
            float f => f.ToString("R", Inv),
            IFormattable f => f.ToString(null, Inv),
            _ => v.ToString(),
        };

        static object Parse(string type, string s) => type switch
        {
            "Boolean" => bool.Parse(s),
            "Byte" => byte.Parse(s, Inv),
            "Char" => s[0],
            "Int16" => short.Parse(s, Inv),
            "UInt16" => ushort.Parse(s, Inv),
            "Int32" => int.Parse(s, Inv),
            "UInt32" => uint.Parse(s, Inv),
            "Int64" => long.Parse(s, Inv),
            "UInt64" => ulong.Parse(s, Inv),
            "Single" => float.Parse(s, Inv),
            "Double" => double.Parse(s, Inv),
            "String" => s,
            "DateTimeOffset" => DateTimeOffset.Parse(s, Inv, DateTimeStyles.RoundtripKind),
            "TimeSpan" => TimeSpan.ParseExact(s, "c", Inv),
            "Guid" => Guid.Parse(s),
            _ => null,
        };
    }

    public static class KnownFolders
    {
        /// <summary>
        /// No capability is needed here, unlike the real VideosLibrary, which denies access to an
        /// app without the Videos Library capability.
        /// </summary>
        public static StorageFolder VideosLibrary => new StorageFolder(Host.DataPath("Videos", true));
    }

    public sealed class StorageFolder
    {
        internal StorageFolder(string path) { Path = IOPath.GetFullPath(path); }

        public string Path { get; }

        public IAsyncOperation<StorageFile> CreateFileAsync(string desiredName) => CreateFileAsync(desiredName, CreationCollisionOption.FailIfExists);

        public IAsyncOperation<StorageFile> CreateFileAsync(string desiredName, CreationCollisionOption options) => Op.Value(() =>
        {
            var path = Child(desiredName);
            if (Directory.Exists(path)) throw Op.AlreadyExists(path);
            if (File.Exists(path))
            {
                if (options == CreationCollisionOption.FailIfExists) throw Op.AlreadyExists(path);
                if (options == CreationCollisionOption.OpenIfExists) return new StorageFile(path);
                if (options == CreationCollisionOption.GenerateUniqueName) path = Unique(path);
            }
            Directory.CreateDirectory(IOPath.GetDirectoryName(path));
            using (new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete)) { }
            return new StorageFile(path);
        });

        /// <summary>Throws FileNotFoundException when the file is missing, as the real one does.</summary>
        public IAsyncOperation<StorageFile> GetFileAsync(string name) => Op.Value(() =>
        {
            var path = Child(name);
            if (File.Exists(path)) return new StorageFile(path);
            if (Directory.Exists(path)) throw new ArgumentException("The item is a folder, not a file: " + path, nameof(name));
            throw new FileNotFoundException("The system cannot find the file specified.", path);
        });

        public IAsyncOperation<StorageFolder> CreateFolderAsync(string desiredName) => CreateFolderAsync(desiredName, CreationCollisionOption.FailIfExists);

        public IAsyncOperation<StorageFolder> CreateFolderAsync(string desiredName, CreationCollisionOption options) => Op.Value(() =>
        {
            var path = Child(desiredName);
            if (File.Exists(path)) throw Op.AlreadyExists(path);
            if (Directory.Exists(path))
            {
                if (options == CreationCollisionOption.FailIfExists) throw Op.AlreadyExists(path);
                if (options == CreationCollisionOption.OpenIfExists) return new StorageFolder(path);
                if (options == CreationCollisionOption.ReplaceExisting) Directory.Delete(path, true);
                else path = Unique(path);
            }
            Directory.CreateDirectory(path);
            return new StorageFolder(path);
        });

        public IAsyncOperation<StorageFolder> GetFolderAsync(string name) => Op.Value(() =>
        {
            var path = Child(name);
            if (Directory.Exists(path)) return new StorageFolder(path);
            if (File.Exists(path)) throw new ArgumentException("The item is a file, not a folder: " + path, nameof(name));
            throw new FileNotFoundException("The system cannot find the file specified.", path);
        });

        /// <summary>A name (or relative path, with / or \) under this folder.</summary>
        internal string Child(string name)
        {
            if (string.IsNullOrWhiteSpace(name)) throw new ArgumentException("The name is empty.", nameof(name));
            name = name.Replace('\\', '/');
            if (IOPath.IsPathRooted(name)) throw new ArgumentException("The name must be relative: " + name, nameof(name));
            return IOPath.GetFullPath(IOPath.Combine(Path, name));
        }

        /// <summary>"name (2).ext", "name (3).ext"... as Windows names a copy.</summary>
        internal static string Unique(string path)
        {
            var dir = IOPath.GetDirectoryName(path);
            var stem = IOPath.GetFileNameWithoutExtension(path);
            var ext = IOPath.GetExtension(path);
            for (var i = 2; ; i++)
            {
                var candidate = IOPath.Combine(dir, stem + " (" + i + ")" + ext);
                if (!File.Exists(candidate) && !Directory.Exists(candidate)) return candidate;
            }
        }
    }

    public sealed class StorageFile : IStorageFile
    {
        internal StorageFile(string path) { Path = IOPath.GetFullPath(path); }

        public string Path { get; }

        public IAsyncOperation<IRandomAccessStream> OpenAsync(FileAccessMode accessMode) =>
            Op.Value<IRandomAccessStream>(() => Open(accessMode));

        public IAsyncOperation<IRandomAccessStreamWithContentType> OpenReadAsync() =>
            Op.Value<IRandomAccessStreamWithContentType>(() => Open(FileAccessMode.Read));

        StreamAdapter Open(FileAccessMode mode) => new StreamAdapter(new FileStream(Path, FileMode.Open,
            mode == FileAccessMode.Read ? FileAccess.Read : FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete));

        public IAsyncAction DeleteAsync() => DeleteAsync(StorageDeleteOption.Default);

        /// <summary>
        /// The option is ignored and the file is always deleted permanently, whereas the real
        /// Default moves the item to the Recycle Bin where it can.
        /// </summary>
        public IAsyncAction DeleteAsync(StorageDeleteOption option) => Op.Do(() =>
        {
            if (!File.Exists(Path)) throw new FileNotFoundException("The system cannot find the file specified.", Path);
            File.Delete(Path);
        });

        /// <summary>The path must be absolute; a missing file throws FileNotFoundException.</summary>
        public static IAsyncOperation<StorageFile> GetFileFromPathAsync(string path) => Op.Value(() =>
        {
            // Any existing file on disk is returned, without the access check that makes the real
            // call throw UnauthorizedAccessException for locations the app may not open.
            if (string.IsNullOrEmpty(path) || !IOPath.IsPathRooted(path)) throw new ArgumentException("The specified path is not absolute: " + path, nameof(path));
            if (Directory.Exists(path)) throw new ArgumentException("The item is a folder, not a file: " + path, nameof(path));
            if (!File.Exists(path)) throw new FileNotFoundException("The system cannot find the file specified.", path);
            return new StorageFile(path);
        });
    }
}

namespace Windows.Storage.Pickers
{
    public enum PickerViewMode { List = 0, Thumbnail = 1 }

    public enum PickerLocationId
    {
        DocumentsLibrary = 0, ComputerFolder = 1, Desktop = 2, Downloads = 3, HomeGroup = 4,
        MusicLibrary = 5, PicturesLibrary = 6, VideosLibrary = 7, Objects3D = 8, Unspecified = 9,
    }

    public sealed class FileOpenPicker
    {
        public PickerViewMode ViewMode { get; set; }
        public PickerLocationId SuggestedStartLocation { get; set; }
        public string SettingsIdentifier { get; set; }
        public string CommitButtonText { get; set; }
        public IList<string> FileTypeFilter { get; } = new List<string>();

        /// <summary>The file the shell's last `pick` named, or null when none was picked or it is not there or not of
        /// a type in FileTypeFilter (the real picker shows only those). An empty filter throws, as the real one does.</summary>
        public IAsyncOperation<StorageFile> PickSingleFileAsync() => Op.Value(() =>
        {
            if (FileTypeFilter.Count == 0) throw new COMException("FileTypeFilter is empty.", unchecked((int)0x80004005));
            // No picker is shown: the file comes from the host, and ViewMode,
            // SuggestedStartLocation, SettingsIdentifier and CommitButtonText are stored but never
            // read.
            var picked = Host.PickedFile;
            if (string.IsNullOrEmpty(picked)) return null;
            var path = IOPath.GetFullPath(picked);
            if (!File.Exists(path)) return null;
            var ext = IOPath.GetExtension(path);
            if (!FileTypeFilter.Any(f => f == "*" || string.Equals(f, ext, StringComparison.OrdinalIgnoreCase))) return null;
            return new StorageFile(path);
        });
    }
}

namespace System.IO
{
    public static class WindowsRuntimeStorageExtensions
    {
        public static Task<Stream> OpenStreamForReadAsync(this IStorageFile windowsRuntimeFile) => Open(windowsRuntimeFile, FileAccess.Read);

        public static Task<Stream> OpenStreamForWriteAsync(this IStorageFile windowsRuntimeFile) => Open(windowsRuntimeFile, FileAccess.ReadWrite);

        static Task<Stream> Open(IStorageFile file, FileAccess access)
        {
            try { return Task.FromResult<Stream>(new FileStream(file.Path, FileMode.Open, access, FileShare.ReadWrite | FileShare.Delete)); }
            catch (Exception e) { return Task.FromException<Stream>(e); }
        }
    }
}
