// Stand-in for the Windows Runtime's Windows.Foundation: async operation interfaces (backed by .NET tasks),
// Point, Rect, Size and the typed event handler.
using System;
using System.Threading.Tasks;

namespace Windows.Foundation
{
    public enum AsyncStatus { Started = 0, Completed = 1, Canceled = 2, Error = 3 }

    public interface IAsyncInfo
    {
        AsyncStatus Status { get; }
        void Cancel();
    }

    public interface IAsyncAction : IAsyncInfo
    {
        void GetResults();
        Task AsTask();
    }

    public interface IAsyncOperation<TResult> : IAsyncInfo
    {
        TResult GetResults();
        Task<TResult> AsTask();
    }

    public interface IAsyncActionWithProgress<TProgress> : IAsyncInfo
    {
        void GetResults();
        Task AsTask();
    }

    public interface IAsyncOperationWithProgress<TResult, TProgress> : IAsyncInfo
    {
        TResult GetResults();
        Task<TResult> AsTask();
    }

    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);

    /// <summary>An async operation over a .NET task; what every stand-in API returns.</summary>
    public class AsyncOperation<TResult> : IAsyncOperation<TResult>, IAsyncOperationWithProgress<TResult, TResult>, IAsyncAction, IAsyncActionWithProgress<TResult>
    {
        readonly Task<TResult> _task;
        public AsyncOperation(Task<TResult> task) { _task = task; }
        public AsyncStatus Status => _task.IsCanceled ? AsyncStatus.Canceled : _task.IsFaulted ? AsyncStatus.Error : _task.IsCompleted ? AsyncStatus.Completed : AsyncStatus.Started;
        public void Cancel() { }
        public TResult GetResults() => _task.GetAwaiter().GetResult();
        void IAsyncAction.GetResults() => _task.GetAwaiter().GetResult();
        void IAsyncActionWithProgress<TResult>.GetResults() => _task.GetAwaiter().GetResult();
        public Task<TResult> AsTask() => _task;
        Task IAsyncAction.AsTask() => _task;
        Task IAsyncActionWithProgress<TResult>.AsTask() => _task;
    }

    public static class AsyncInfo
    {
        public static AsyncOperation<T> From<T>(Task<T> task) => new AsyncOperation<T>(task);
        public static AsyncOperation<T> From<T>(T value) => new AsyncOperation<T>(Task.FromResult(value));
        public static AsyncOperation<bool> From(Task task) => new AsyncOperation<bool>(task.ContinueWith(t => { t.GetAwaiter().GetResult(); return true; }, TaskScheduler.Default));
        public static AsyncOperation<bool> Done() => new AsyncOperation<bool>(Task.FromResult(true));
    }

    public struct Point
    {
        public Point(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }

    public struct Size
    {
        public Size(double width, double height) { Width = width; Height = height; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public struct Rect
    {
        public Rect(double x, double y, double width, double height) { X = x; Y = y; Width = width; Height = height; }
        public Rect(Point location, Size size) : this(location.X, location.Y, size.Width, size.Height) { }
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }
}

namespace Windows.Foundation.Collections
{
    using global::System.Collections.Generic;

    public interface IPropertySet : IDictionary<string, object> { }

    public sealed class PropertySet : Dictionary<string, object>, IPropertySet { }
}

namespace System
{
    using global::System.Runtime.CompilerServices;
    using global::System.Threading.Tasks;
    using global::Windows.Foundation;

    /// <summary>Lets .NET code await Windows Runtime async operations.</summary>
    public static class WindowsRuntimeSystemExtensions
    {
        public static TaskAwaiter GetAwaiter(this IAsyncAction source) => source.AsTask().GetAwaiter();
        public static TaskAwaiter<TResult> GetAwaiter<TResult>(this IAsyncOperation<TResult> source) => source.AsTask().GetAwaiter();
        public static TaskAwaiter<TResult> GetAwaiter<TResult, TProgress>(this IAsyncOperationWithProgress<TResult, TProgress> source) => source.AsTask().GetAwaiter();
        public static TaskAwaiter GetAwaiter<TProgress>(this IAsyncActionWithProgress<TProgress> source) => source.AsTask().GetAwaiter();
        public static Task AsTask(this IAsyncAction source) => source.AsTask();
        public static Task<TResult> AsTask<TResult>(this IAsyncOperation<TResult> source) => source.AsTask();
        public static IAsyncAction AsAsyncAction(this Task source) => AsyncInfo.From(source);
        public static IAsyncOperation<TResult> AsAsyncOperation<TResult>(this Task<TResult> source) => AsyncInfo.From(source);
    }
}
