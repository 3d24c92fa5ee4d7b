// Stand-in for the Windows Runtime's Windows.System (Launcher) and Windows.System.Threading (ThreadPool).
// Launcher prints what it would open; ThreadPool runs work on real pool threads, which the shell waits for.
using System;
using System.Threading.Tasks;
using Windows.Foundation;
using WinRT.Host;
using WinRT.Services;

namespace Windows.System
{
    public static class Launcher
    {
        /// <summary>Prints `launch: &lt;uri&gt;` (the URI as the app wrote it) and answers true.</summary>
        public static IAsyncOperation<bool> LaunchUriAsync(Uri uri) => Op.Value(() =>
        {
            if (uri == null) throw new ArgumentNullException(nameof(uri));
            Host.Print("launch: " + Op.OneLine(uri.OriginalString));
            return true;
        });
    }
}

namespace Windows.System.Threading
{
    public delegate void WorkItemHandler(IAsyncAction operation);

    public static class ThreadPool
    {
        /// <summary>Runs the handler on a pool thread; the shell waits for it before it settles. The handler's
        /// exception surfaces where the returned action is awaited.</summary>
        public static IAsyncAction RunAsync(WorkItemHandler handler)
        {
            if (handler == null) throw new ArgumentNullException(nameof(handler));
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            var action = new AsyncOperation<bool>(done.Task);
            Host.Track(Task.Run(() =>
            {
                try { handler(action); done.SetResult(true); }
                catch (Exception e) { done.SetException(e); }
            }));
            return action;
        }
    }
}
