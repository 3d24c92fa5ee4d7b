// Stand-in support: helpers the Windows Runtime service stand-ins in this folder share (no Windows API of its own).
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Windows.Foundation;

namespace WinRT.Services
{
    /// <summary>Turns plain work into the async operations the Windows API returns; the work runs now, and
    /// its exception (if any) surfaces where the operation is awaited, as with the real one.</summary>
    internal static class Op
    {
        public static IAsyncOperation<T> Value<T>(Func<T> work)
        {
            try { return AsyncInfo.From(work()); }
            catch (Exception e) { return new AsyncOperation<T>(Task.FromException<T>(e)); }
        }

        public static IAsyncAction Do(Action work)
        {
            try { work(); return AsyncInfo.Done(); }
            catch (Exception e) { return new AsyncOperation<bool>(Task.FromException<bool>(e)); }
        }

        /// <summary>Keeps a printed value on one line.</summary>
        public static string OneLine(string text) => (text ?? "").Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");

        /// <summary>What the Windows Runtime throws for a missing element (HRESULT 0x80070490).</summary>
        public static Exception NotFound(string what) => new COMException("Element not found: " + what, unchecked((int)0x80070490));

        /// <summary>What the Windows Runtime throws when a file or folder already exists (HRESULT 0x800700B7).</summary>
        public static Exception AlreadyExists(string path) => new COMException("Cannot create a file when that file already exists: " + path, unchecked((int)0x800700B7));

        /// <summary>Writes a file by way of a temporary file, so a crash never leaves half a file.</summary>
        public static void WriteAllTextAtomic(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var tmp = path + ".tmp";
            File.WriteAllText(tmp, text);
            File.Move(tmp, path, true);
        }
    }

    /// <summary>An operation with a progress type other than its result type, over a task.</summary>
    internal sealed class ProgressOperation<TResult, TProgress> : IAsyncOperationWithProgress<TResult, TProgress>
    {
        readonly Task<TResult> _task;
        public ProgressOperation(Task<TResult> task) { _task = task; }
        public Task<TResult> AsTask() => _task;
    }
}
