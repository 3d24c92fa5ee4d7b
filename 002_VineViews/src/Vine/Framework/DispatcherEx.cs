using System;
using System.Threading.Tasks;
using Windows.ApplicationModel.Core;
using Windows.UI.Core;

namespace Vine.Framework
{
    /// <summary>
    /// Runs work on the UI thread from any thread.
    /// </summary>
    public static class DispatcherEx
    {
        private static CoreDispatcher Dispatcher
        {
            get { return CoreApplication.MainView.CoreWindow.Dispatcher; }
        }

        /// <summary>
        /// Runs the work on the UI thread; the task completes when the work has completed.
        /// </summary>
        public static async Task Invoke(Func<Task> work)
        {
            Task task = null;
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => task = work());
            await task;
        }

        /// <summary>
        /// Queues the action on the UI thread, at low priority, and does not wait for it.
        /// </summary>
        public static void BeginInvoke(Action action)
        {
            var ignored = Dispatcher.RunAsync(CoreDispatcherPriority.Low, () => action());
        }
    }
}
