// Stand-in for the Windows host: the one place the stand-in types reach the app's data folder, the UI
// thread and the screen (standard output) that the shell prints to.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace WinRT.Host
{
    public static class Host
    {
        static readonly object _printLock = new object();
        static string _appData;
        static int _busy;

        /// <summary>The app's data folder: env APP_DATA, default ./appdata.</summary>
        public static string AppData
        {
            get
            {
                if (_appData == null)
                {
                    var dir = Environment.GetEnvironmentVariable("APP_DATA");
                    _appData = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "appdata" : dir);
                    Directory.CreateDirectory(_appData);
                }
                return _appData;
            }
        }

        /// <summary>A path under the data folder, created as a folder when asked.</summary>
        public static string DataPath(string relative, bool createFolder = false)
        {
            var path = Path.Combine(AppData, relative);
            if (createFolder) Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>Prints one line on the screen (standard output).</summary>
        public static void Print(string line)
        {
            lock (_printLock) { Console.Out.WriteLine(line); Console.Out.Flush(); }
        }

        /// <summary>The file named by the shell's last `pick` command, or null.</summary>
        public static string PickedFile { get; set; }

        /// <summary>The UI thread's context; every continuation of the app runs there.</summary>
        public static SynchronizationContext UI { get; internal set; }

        /// <summary>Runs an action on the UI thread.</summary>
        public static void Post(Action action)
        {
            if (UI == null) action(); else UI.Post(_ => action(), null);
        }

        /// <summary>True while background work that the shell must wait for is running.</summary>
        public static bool Busy => Volatile.Read(ref _busy) > 0;

        /// <summary>Marks background work (a pool work item, a download) that the shell waits for before it settles.</summary>
        public static async Task<T> Track<T>(Task<T> task)
        {
            Interlocked.Increment(ref _busy);
            try { return await task.ConfigureAwait(false); }
            finally { Interlocked.Decrement(ref _busy); }
        }

        public static Task Track(Task task) => Track(task.ContinueWith(t => { t.GetAwaiter().GetResult(); return true; }, TaskScheduler.Default));
    }
}
