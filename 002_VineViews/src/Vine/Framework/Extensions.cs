using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Vine.Framework
{
    /// <summary>
    /// Helpers the views call on colours, collections, frames and elements.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// A colour from eight hex digits, alpha first and without '#', e.g. "FFB9BCBD".
        /// </summary>
        public static Color ColorHex(string argb)
        {
            return Color.FromArgb(Convert.ToByte(argb.Substring(0, 2), 16), Convert.ToByte(argb.Substring(2, 2), 16),
                Convert.ToByte(argb.Substring(4, 2), 16), Convert.ToByte(argb.Substring(6, 2), 16));
        }

        /// <summary>
        /// Replaces the items but keeps the collection, so a list bound to it shows the new items.
        /// </summary>
        public static void Repopulate<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            collection.Clear();
            foreach (var item in items)
                collection.Add(item);
        }

        /// <summary>
        /// Navigates to the page with an object it reads as its NavigationObject.
        /// </summary>
        public static bool NavigateWithObject(this Frame frame, Type pageType, object navigationObject)
        {
            return frame.Navigate(pageType, navigationObject);
        }

        /// <summary>
        /// The first element of type T under the element, nearest first; with recursive, the whole
        /// tree under it is searched, else only its children.
        /// </summary>
        public static T GetFirstLogicalChildByType<T>(this DependencyObject element, bool recursive) where T : DependencyObject
        {
            var queue = new Queue<DependencyObject>();
            queue.Enqueue(element);
            while (queue.Count > 0)
            {
                var parent = queue.Dequeue();
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
                {
                    var child = VisualTreeHelper.GetChild(parent, i);
                    if (child is T)
                        return (T)child;
                    if (recursive)
                        queue.Enqueue(child);
                }
            }
            return null;
        }

        /// <summary>
        /// Completes when the element is next laid out.
        /// </summary>
        public static Task LayoutUpdatedAsync(this FrameworkElement element)
        {
            var done = new TaskCompletionSource<bool>();
            EventHandler<object> handler = null;
            handler = (sender, e) =>
            {
                element.LayoutUpdated -= handler;
                done.TrySetResult(true);
            };
            element.LayoutUpdated += handler;
            return done.Task;
        }

        /// <summary>
        /// Scrolls to the offset, trying again for a while as long as the items that reach it are
        /// still being laid out.
        /// </summary>
        public static async Task ScrollToVerticalOffsetSpin(this ScrollViewer scrollViewer, double offset)
        {
            for (int i = 0; i < 10; i++)
            {
                scrollViewer.ScrollToVerticalOffset(offset);
                if (scrollViewer.VerticalOffset == offset)
                    return;
                await Task.Delay(50);
            }
        }
    }
}
