// Stand-in for the Windows Runtime's Windows.Foundation: async operation interfaces (backed by .NET tasks),
// Point, Rect, Size and the typed event handler.
using System;
using System.Threading.Tasks;

namespace Windows.Foundation
{
    public interface IAsyncAction
    {
        /// <summary>
        /// Unlike the real Windows Runtime interfaces, which have no AsTask member (AsTask is an
        /// extension method there) and expose Status, Completed, Cancel and GetResults, these stub
        /// interfaces expose only the backing task.
        /// </summary>
        Task AsTask();
    }

    public interface IAsyncOperation<TResult>
    {
        Task<TResult> AsTask();
    }

    public interface IAsyncOperationWithProgress<TResult, TProgress>
    {
        Task<TResult> AsTask();
    }

    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);

    /// <summary>An async operation over a .NET task; what every stand-in API returns.</summary>
    public class AsyncOperation<TResult> : IAsyncOperation<TResult>, IAsyncOperationWithProgress<TResult, TResult>, IAsyncAction
    {
        readonly Task<TResult> _task;
        public AsyncOperation(Task<TResult> task) { _task = task; }
        public Task<TResult> AsTask() => _task;
        Task IAsyncAction.AsTask() => _task;
    }

    public static class AsyncInfo
    {
        public static AsyncOperation<T> From<T>(Task<T> task) => new AsyncOperation<T>(task);
        public static AsyncOperation<T> From<T>(T value) => new AsyncOperation<T>(Task.FromResult(value));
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
        /// <summary>
        /// The real Rect constructor throws for a negative width or height; this stub stores any
        /// value.
        /// </summary>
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
        public static IAsyncOperation<TResult> AsAsyncOperation<TResult>(this Task<TResult> source) => AsyncInfo.From(source);
    }
}
