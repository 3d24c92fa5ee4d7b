// Stand-in for the Windows Runtime's Windows.UI.Xaml element core: DependencyObject, UIElement, FrameworkElement,
// routed events, name scopes, bindings and the live tree that raises Loaded and Unloaded.
using System;
using global::System.Collections.Generic;
using global::System.Linq;
using Windows.Foundation;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using WinRT.Host;

namespace Windows.UI.Xaml
{
    public enum Visibility { Visible = 0, Collapsed = 1 }
    public enum HorizontalAlignment { Left, Center, Right, Stretch }
    public enum VerticalAlignment { Top, Center, Bottom, Stretch }
    public enum TextAlignment { Center, Left, Right, Justify }
    public enum TextWrapping { NoWrap, Wrap, WrapWholeWords }
    public enum TextTrimming { None, CharacterEllipsis, WordEllipsis }
    public enum ApplicationTheme { Light = 0, Dark = 1 }
    public enum GridUnitType { Auto, Pixel, Star }

    public struct Thickness
    {
        public Thickness(double uniform) : this(uniform, uniform, uniform, uniform) { }
        public Thickness(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
    }

    public struct GridLength
    {
        public GridLength(double pixels) : this(pixels, GridUnitType.Pixel) { }
        public GridLength(double value, GridUnitType type) { Value = value; GridUnitType = type; }
        public double Value { get; }
        public GridUnitType GridUnitType { get; }
        public static GridLength Auto => new GridLength(1, GridUnitType.Auto);
    }

    public struct Duration
    {
        public Duration(TimeSpan timeSpan) { TimeSpan = timeSpan; }
        public TimeSpan TimeSpan { get; }
    }

    /// <summary>A property identifier; here it names the CLR property (or attached property) it stands for.</summary>
    public sealed class DependencyProperty
    {
        static readonly Dictionary<string, DependencyProperty> _byName = new Dictionary<string, DependencyProperty>();
        DependencyProperty(string name) { Name = name; }
        public string Name { get; }
        public static DependencyProperty Named(string name)
        {
            lock (_byName)
            {
                if (!_byName.TryGetValue(name, out var dp)) _byName[name] = dp = new DependencyProperty(name);
                return dp;
            }
        }
    }

    public class DependencyObject
    {
        readonly Dictionary<DependencyProperty, object> _values = new Dictionary<DependencyProperty, object>();

        /// <summary>Sets an attached property, or the CLR property of that name.</summary>
        public void SetValue(DependencyProperty dp, object value)
        {
            var prop = GetType().GetProperty(dp.Name);
            if (prop != null && prop.CanWrite) prop.SetValue(this, Markup.XamlValues.Convert(value, prop.PropertyType));
            else _values[dp] = value;
        }

        public object GetValue(DependencyProperty dp)
        {
            var prop = GetType().GetProperty(dp.Name);
            if (prop != null) return prop.GetValue(this);
            return _values.TryGetValue(dp, out var v) ? v : null;
        }
    }

    public class RoutedEventArgs { }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class UIElement : DependencyObject
    {
        internal readonly List<BindingExpression> Bindings = new List<BindingExpression>();
        internal readonly List<string> HandlerNames = new List<string>();   // the XAML handlers hooked to this element, for the shell
        internal bool IsLive;

        public Visibility Visibility { get; set; }
        public double Opacity { get; set; } = 1;
        public bool IsHitTestVisible { get; set; } = true;
        public Transform RenderTransform { get; set; }
        public Point RenderTransformOrigin { get; set; }

        public event TappedEventHandler Tapped;
        public event KeyEventHandler KeyUp;
        public event PointerEventHandler PointerPressed;
        public event PointerEventHandler PointerReleased;
        public event PointerEventHandler PointerCanceled;
        public event PointerEventHandler PointerCaptureLost;
        public event PointerEventHandler PointerExited;
        public event RoutedEventHandler GotFocus;
        public event RoutedEventHandler LostFocus;

        /// <summary>The element this one hangs under in the tree (parent panel, content host, list, popup).</summary>
        internal UIElement VisualParent { get; set; }

        /// <summary>The elements directly under this one, whether shown or not.</summary>
        internal virtual IEnumerable<UIElement> VisualChildren() => Enumerable.Empty<UIElement>();

        /// <summary>Whether a child is part of the live tree when this element is (closed popups and flyouts hide theirs).</summary>
        internal virtual bool ChildIsLive(UIElement child) => true;

        internal virtual void OnLiveChanged() { }

        public GeneralTransform TransformToVisual(UIElement visual) => new MatrixTransform();
        public void UpdateLayout() { }

        /// <summary>Makes <paramref name="child"/> hang under this element and joins it to the live tree.</summary>
        internal void Adopt(UIElement child)
        {
            if (child == null) return;
            child.VisualParent = this;
            child.SetLive(IsLive && ChildIsLive(child));
            BindingExpression.RefreshTree(child);
        }

        /// <summary>Takes <paramref name="child"/> out from under this element.</summary>
        internal void Release(UIElement child)
        {
            if (child == null || child.VisualParent != this) return;
            child.VisualParent = null;
            child.SetLive(false);
        }

        internal void SetLive(bool live)
        {
            if (IsLive != live)
            {
                IsLive = live;
                OnLiveChanged();
                if (this is FrameworkElement fe) Host.Post(() => { if (IsLive == live) fe.RaiseLoaded(live); });
            }
            foreach (var c in VisualChildren().ToList()) c.SetLive(live && ChildIsLive(c));
        }

        // Routed events bubble from the element up its parents until one marks them handled.
        internal static void RaiseTapped(UIElement source, TappedRoutedEventArgs e)
        {
            for (var el = source; el != null && !e.Handled; el = el.VisualParent) el.Tapped?.Invoke(el, e);
        }

        internal static void RaiseKeyUp(UIElement source, KeyRoutedEventArgs e)
        {
            for (var el = source; el != null && !e.Handled; el = el.VisualParent) el.KeyUp?.Invoke(el, e);
        }

        internal static void RaisePointer(UIElement source, PointerRoutedEventArgs e, bool pressed)
        {
            for (var el = source; el != null && !e.Handled; el = el.VisualParent)
                (pressed ? el.PointerPressed : el.PointerReleased)?.Invoke(el, e);
        }

        internal void RaiseFocus(bool got) => (got ? GotFocus : LostFocus)?.Invoke(this, new RoutedEventArgs());
    }

    public class FrameworkElement : UIElement
    {
        object _dataContext;
        bool _hasDataContext;
        Style _style;
        internal Dictionary<string, object> NameScope;   // the names of the XAML file (or template content) this element came from

        public string Name { get; set; }
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public double ActualWidth => double.IsNaN(Width) ? Window.Current?.Bounds.Width ?? 0 : Width;
        public double ActualHeight => double.IsNaN(Height) ? Window.Current?.Bounds.Height ?? 0 : Height;
        public Thickness Margin { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; } = HorizontalAlignment.Stretch;
        public VerticalAlignment VerticalAlignment { get; set; } = VerticalAlignment.Stretch;
        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();
        public DependencyObject Parent => VisualParent;

        public Style Style
        {
            get => _style;
            set { _style = value; value?.ApplyTo(this); }
        }

        /// <summary>The data context: set here, or inherited from the parent.</summary>
        public object DataContext
        {
            get => _hasDataContext ? _dataContext : (VisualParent as FrameworkElement)?.DataContext;
            set
            {
                _dataContext = value;
                _hasDataContext = true;
                BindingExpression.RefreshTree(this);
            }
        }

        public event RoutedEventHandler Loaded;
        public event RoutedEventHandler Unloaded;
        public event EventHandler<object> LayoutUpdated;

        internal void RaiseLoaded(bool loaded)
        {
            (loaded ? Loaded : Unloaded)?.Invoke(this, new RoutedEventArgs());
            if (loaded) LayoutUpdated?.Invoke(this, null);
        }

        /// <summary>Finds a named object in the name scope this element belongs to, else in those of the elements above it.</summary>
        public object FindName(string name)
        {
            for (UIElement el = this; el != null; el = el.VisualParent)
                if ((el as FrameworkElement)?.NameScope is { } scope && scope.TryGetValue(name, out var found)) return found;
            return null;
        }
    }
}
