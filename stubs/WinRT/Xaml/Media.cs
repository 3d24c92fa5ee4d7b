// Stand-in for the Windows Runtime's Windows.UI (Color), Windows.UI.Text, Windows.UI.Xaml.Media (brushes, image
// sources, transforms), .Media.Animation, .Media.Imaging, .Shapes, .Documents, .Navigation and .Input: plain
// value holders; animations jump to their end value.
using System;
using global::System.Collections.Generic;
using global::System.Collections.ObjectModel;
using global::System.Linq;
using global::System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.Streams;
using Windows.System;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Media;

namespace Windows.UI
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color { A = a, R = r, G = g, B = b };
        public override string ToString() => $"#{A:X2}{R:X2}{G:X2}{B:X2}";
    }

    public static class Colors
    {
        public static Color White => Color.FromArgb(255, 255, 255, 255);
        public static Color Black => Color.FromArgb(255, 0, 0, 0);
    }
}

namespace Windows.UI.Text
{
    public struct FontWeight { public ushort Weight; }

    public static class FontWeights
    {
        public static FontWeight SemiBold => new FontWeight { Weight = 600 };
        public static FontWeight Bold => new FontWeight { Weight = 700 };
    }
}

namespace Windows.UI.Xaml.Media
{
    public enum Stretch { None, Fill, Uniform, UniformToFill }
    public enum MediaElementState { Closed = 0, Opening = 1, Buffering = 2, Playing = 3, Paused = 4, Stopped = 5 }
    public enum AudioCategory { Other, ForegroundOnlyMedia, BackgroundCapableMedia, Communications, Alerts, SoundEffects, GameEffects, GameMedia }
    public enum AudioDeviceType { Console, Multimedia, Communications }
    public enum Stereo3DVideoPackingMode { None, SideBySide, TopBottom }
    public enum Stereo3DVideoRenderMode { Mono, Stereo }

    public class Brush : DependencyObject { }

    public sealed class SolidColorBrush : Brush
    {
        public SolidColorBrush() { }
        public SolidColorBrush(Color color) { Color = color; }
        public Color Color { get; set; }
        public override string ToString() => Color.ToString();
    }

    public class TileBrush : Brush
    {
        public Stretch Stretch { get; set; } = Stretch.Fill;
    }

    public sealed class ImageBrush : TileBrush { public ImageSource ImageSource { get; set; } }

    public class ImageSource : DependencyObject { }

    public sealed class FontFamily
    {
        public FontFamily(string familyName) { Source = familyName; }
        public string Source { get; }
    }

    public class GeneralTransform : DependencyObject
    {
        /// <summary>
        /// Returns the point unchanged in this stub. The Windows Runtime maps it through the
        /// transform, so callers here get back exactly the point they passed in.
        /// </summary>
        public Point TransformPoint(Point point) => point;
    }

    public class Transform : GeneralTransform { }
    public sealed class MatrixTransform : Transform { }
    public sealed class RotateTransform : Transform { public double Angle { get; set; } }
    public sealed class TranslateTransform : Transform { public double X { get; set; } public double Y { get; set; } }

    public static class VisualTreeHelper
    {
        public static int GetChildrenCount(DependencyObject reference) => (reference as UIElement)?.VisualChildren().Count() ?? 0;
        public static DependencyObject GetChild(DependencyObject reference, int childIndex) => ((UIElement)reference).VisualChildren().ElementAt(childIndex);
    }
}

namespace Windows.UI.Xaml.Media.Imaging
{
    public class BitmapSource : ImageSource
    {
        public int PixelWidth { get; protected set; }
        public int PixelHeight { get; protected set; }
        internal byte[] Bytes;

        public IAsyncAction SetSourceAsync(IRandomAccessStream streamSource) => AsyncInfo.From(Task.Run(() => { SetSource(streamSource); return true; }));

        /// <summary>
        /// Only copies the stream's bytes into Bytes, without decoding them. PixelWidth and
        /// PixelHeight therefore stay 0, whereas the Windows Runtime decodes the image and sets its
        /// pixel size.
        /// </summary>
        public void SetSource(IRandomAccessStream streamSource)
        {
            using var copy = new global::System.IO.MemoryStream();
            global::System.IO.WindowsRuntimeStreamExtensions.AsStreamForRead(streamSource).CopyTo(copy);
            Bytes = copy.ToArray();
        }
    }

    public sealed class BitmapImage : BitmapSource
    {
        public BitmapImage() { }
        /// <summary>
        /// The image at the Uri is never fetched here, so Bytes stays null and the pixel size stays
        /// 0. The Windows Runtime loads and decodes it.
        /// </summary>
        public BitmapImage(Uri uriSource) { UriSource = uriSource; }
        public Uri UriSource { get; set; }
        public override string ToString() => UriSource?.ToString() ?? (Bytes != null ? $"({Bytes.Length} bytes)" : "");
    }

    public sealed class WriteableBitmap : BitmapSource
    {
        public WriteableBitmap(int pixelWidth, int pixelHeight) { PixelWidth = pixelWidth; PixelHeight = pixelHeight; PixelBuffer = new Windows.Storage.Streams.Buffer(new byte[pixelWidth * pixelHeight * 4]); }
        public IBuffer PixelBuffer { get; }
        public override string ToString() => $"(bitmap {PixelWidth}x{PixelHeight})";
    }

    /// <summary>Renders an element to pixels; here the pixels are a plain buffer of the element's size.</summary>
    public sealed class RenderTargetBitmap : ImageSource
    {
        public int PixelWidth { get; private set; }
        public int PixelHeight { get; private set; }
        public IAsyncAction RenderAsync(UIElement element)
        {
            var fe = element as FrameworkElement;
            PixelWidth = (int)(fe?.ActualWidth ?? 1);
            PixelHeight = (int)(fe?.ActualHeight ?? 1);
            return AsyncInfo.Done();
        }
        public IAsyncOperation<IBuffer> GetPixelsAsync() => AsyncInfo.From<IBuffer>(new Windows.Storage.Streams.Buffer(new byte[PixelWidth * PixelHeight * 4]));
    }

    /// <summary>A surface a native renderer draws into; here only its size.</summary>
    public class SurfaceImageSource : ImageSource
    {
        public SurfaceImageSource(int pixelWidth, int pixelHeight) { PixelWidth = pixelWidth; PixelHeight = pixelHeight; }
        internal int PixelWidth { get; }
        internal int PixelHeight { get; }
        public override string ToString() => $"(surface {PixelWidth}x{PixelHeight})";
    }
}

namespace Windows.UI.Xaml.Media.Animation
{
    public class Transition : DependencyObject { }
    public sealed class PaneThemeTransition : Transition { public Windows.UI.Xaml.Controls.Primitives.EdgeTransitionLocation Edge { get; set; } }
    public sealed class TransitionCollection : List<Transition> { }

    public class Timeline : DependencyObject
    {
        public Duration Duration { get; set; }
        internal string TargetName;
        internal string TargetProperty;
    }

    public sealed class TimelineCollection : List<Timeline> { }

    public sealed class DoubleAnimation : Timeline
    {
        public double? To { get; set; }
    }

    /// <summary>Plays at once: each animation sets its end value on its target.</summary>
    [ContentProperty(Name = nameof(Children))]
    public sealed class Storyboard : Timeline
    {
        internal FrameworkElement Scope;
        public TimelineCollection Children { get; } = new TimelineCollection();
        public static void SetTargetName(Timeline element, string name) => element.TargetName = name;
        public static void SetTargetProperty(Timeline element, string path) => element.TargetProperty = path;

        public void Begin()
        {
            foreach (var anim in Children.OfType<DoubleAnimation>())
            {
                if (anim.To == null || anim.TargetName == null || anim.TargetProperty == null) continue;
                object target = Scope?.FindName(anim.TargetName);
                var path = anim.TargetProperty.Replace("(", "").Replace(")", "").Split('.');
                // A path like UIElement.RenderTransform.TranslateTransform.Y: follow the properties, skipping type names.
                for (int i = 0; i < path.Length - 1 && target != null; i++)
                    target = target.GetType().GetProperty(path[i])?.GetValue(target) ?? target;
                target?.GetType().GetProperty(path[path.Length - 1])?.SetValue(target, anim.To.Value);
            }
        }
    }
}

namespace Windows.UI.Xaml.Shapes
{
    public class Shape : FrameworkElement
    {
        public Brush Fill { get; set; }
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; } = 1;
        public Stretch Stretch { get; set; }
    }

    public sealed class Ellipse : Shape { }
    public sealed class Rectangle : Shape { }
    public class Path : Shape { }
}

namespace Windows.UI.Xaml.Documents
{
    public class TextElement : DependencyObject
    {
        public Windows.UI.Text.FontWeight FontWeight { get; set; }
    }

    public class Inline : TextElement { }

    [ContentProperty(Name = nameof(Text))]
    public sealed class Run : Inline
    {
        public string Text { get; set; }
    }

    public sealed class InlineCollection : Collection<Inline> { }
}

namespace Windows.UI.Xaml.Navigation
{
    public enum NavigationMode { New = 0, Back = 1, Forward = 2, Refresh = 3 }
    public enum NavigationCacheMode { Disabled = 0, Required = 1, Enabled = 2 }

    public sealed class NavigationEventArgs
    {
        public object Parameter { get; internal set; }
        public NavigationMode NavigationMode { get; internal set; }
        public Type SourcePageType { get; internal set; }
    }

    public sealed class NavigatingCancelEventArgs
    {
        public bool Cancel { get; set; }
        public NavigationMode NavigationMode { get; internal set; }
    }

    public sealed class PageStackEntry
    {
        /// <summary>
        /// The transition info argument is dropped and the entry has no property that keeps it. The
        /// Windows Runtime's PageStackEntry exposes it as NavigationTransitionInfo.
        /// </summary>
        public PageStackEntry(Type sourcePageType, object parameter, object navigationTransitionInfo) { SourcePageType = sourcePageType; Parameter = parameter; }
        public Type SourcePageType { get; }
        public object Parameter { get; }
    }
}

namespace Windows.UI.Xaml.Input
{
    public delegate void TappedEventHandler(object sender, TappedRoutedEventArgs e);
    public delegate void KeyEventHandler(object sender, KeyRoutedEventArgs e);
    public delegate void PointerEventHandler(object sender, PointerRoutedEventArgs e);

    public sealed class TappedRoutedEventArgs : RoutedEventArgs
    {
        public bool Handled { get; set; }
        /// <summary>
        /// Always gives (0, 0) and ignores the element, unlike the Windows Runtime, which reports
        /// where the tap happened relative to the given element.
        /// </summary>
        public Point GetPosition(UIElement relativeTo) => new Point(0, 0);
    }

    public sealed class KeyRoutedEventArgs : RoutedEventArgs
    {
        public VirtualKey Key { get; internal set; }
        public bool Handled { get; set; }
    }

    public sealed class Pointer
    {
        public uint PointerId { get; internal set; }
    }

    public sealed class PointerRoutedEventArgs : RoutedEventArgs
    {
        public Pointer Pointer { get; internal set; }
        public bool Handled { get; set; }
        public Windows.UI.Input.PointerPoint GetCurrentPoint(UIElement relativeTo) => new Windows.UI.Input.PointerPoint { PointerId = Pointer?.PointerId ?? 1 };
    }

    public enum InputScopeNameValue { Default = 0, Url = 1, EmailSmtpAddress = 5, Number = 29, TelephoneNumber = 32, Search = 50, Chat = 49 }

    public sealed class InputScope : DependencyObject { public IList<InputScopeName> Names { get; } = new List<InputScopeName>(); }
    public sealed class InputScopeName : DependencyObject { public InputScopeNameValue NameValue { get; set; } }
}

namespace Windows.UI.Input
{
    public sealed class PointerPoint
    {
        public uint PointerId { get; internal set; }
    }
}

namespace Windows.System
{
    public enum VirtualKey
    {
        None = 0, Back = 8, Tab = 9, Enter = 13, Shift = 16, Control = 17, Escape = 27, Space = 32,
        PageUp = 33, PageDown = 34, End = 35, Home = 36, Left = 37, Up = 38, Right = 39, Down = 40, Delete = 46,
        GoBack = 166, GoForward = 167
    }
}
