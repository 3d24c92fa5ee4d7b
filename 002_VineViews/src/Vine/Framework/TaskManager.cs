using System;
using System.Threading.Tasks;

namespace Vine.Framework
{
    /// <summary>
    /// A queue of work that runs one piece at a time, in the order it was queued.
    /// </summary>
    public class TaskManager
    {
        /// <summary>
        /// The queue for releasing the camera and saving the recording when a page is left.
        /// </summary>
        public static readonly TaskManager CleanUpTasks = new TaskManager();

        private Task _last = Task.FromResult(true);

        /// <summary>
        /// Runs the work once everything queued before it has finished (whether or not it failed).
        /// </summary>
        public Task RunAtEndOfQueue(Func<Task> work)
        {
            _last = RunAfter(_last, work);
            return _last;
        }

        /// <summary>
        /// Completes once the queue is empty, including work queued while waiting.
        /// </summary>
        public async Task WaitForEmptyQueue()
        {
            while (!_last.IsCompleted)
            {
                try { await _last; }
                catch { }
            }
        }

        private static async Task RunAfter(Task previous, Func<Task> work)
        {
            try { await previous; }
            catch { }
            await work();
        }
    }
}
