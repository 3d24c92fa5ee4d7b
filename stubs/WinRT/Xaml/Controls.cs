// Stand-in for the Windows Runtime's Windows.UI.Xaml.Controls (and .Primitives): panels, content controls, text,
// buttons, pages and frames with navigation, popups, app bars and the rest of the controls the app's XAML names.
using System;
using global::System.Collections.Generic;
using global::System.Collections.ObjectModel;
using global::System.Linq;
using Windows.Foundation;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using WinRT.Host;

namespace Windows.UI.Xaml.Controls
{
    public enum Orientation { Vertical, Horizontal }
    public enum ScrollBarVisibility { Disabled, Auto, Hidden, Visible }
    public enum ScrollMode { Disabled, Enabled, Auto }
    public enum ListViewSelectionMode { None, Single, Multiple, Extended }
    /// <summary>
    /// Only six symbols are listed here, whereas the platform's Symbol enum has many more.
    /// </summary>
    public enum Symbol { Pin = 57665, UnPin = 57750, Accept = 57611, Cancel = 57610, Delete = 57607, Refresh = 57623 }

    /// <summary>A list of child elements that hangs each one under its owner.</summary>
    public class UIElementCollection : Collection<UIElement>
    {
        readonly UIElement _owner;
        internal UIElementCollection(UIElement owner) { _owner = owner; }
        protected override void InsertItem(int index, UIElement item) { base.InsertItem(index, item); _owner.Adopt(item); }
        protected override void SetItem(int index, UIElement item) { _owner.Release(this[index]); base.SetItem(index, item); _owner.Adopt(item); }
        protected override void RemoveItem(int index) { _owner.Release(this[index]); base.RemoveItem(index); }
        protected override void ClearItems() { foreach (var c in this) _owner.Release(c); base.ClearItems(); }
    }

    public class Control : FrameworkElement
    {
        public Brush Background { get; set; }
        public Brush Foreground { get; set; }
        public Thickness BorderThickness { get; set; }
        public Thickness Padding { get; set; }
        public FontFamily FontFamily { get; set; }
        public double FontSize { get; set; } = 14;
        public Windows.UI.Text.FontWeight FontWeight { get; set; }
        public bool IsEnabled { get; set; } = true;
    }

    [ContentProperty(Name = nameof(Content))]
    public class ContentControl : Control
    {
        object _content;
        public object Content
        {
            get => _content;
            set
            {
                if (_content is UIElement old) Release(old);
                _content = value;
                if (value is UIElement el) Adopt(el);
            }
        }
        internal override IEnumerable<UIElement> VisualChildren() { if (_content is UIElement el) yield return el; }
    }

    [ContentProperty(Name = nameof(Content))]
    public class UserControl : Control
    {
        UIElement _content;
        public UIElement Content
        {
            get => _content;
            set { Release(_content); _content = value; Adopt(value); }
        }
        internal override IEnumerable<UIElement> VisualChildren() { if (_content != null) yield return _content; }
    }

    [ContentProperty(Name = nameof(Children))]
    public class Panel : FrameworkElement
    {
        public Panel() { Children = new UIElementCollection(this); }
        public UIElementCollection Children { get; }
        public Brush Background { get; set; }
        internal override IEnumerable<UIElement> VisualChildren() => Children;
    }

    public class Grid : Panel
    {
        public RowDefinitionCollection RowDefinitions { get; } = new RowDefinitionCollection();
        public ColumnDefinitionCollection ColumnDefinitions { get; } = new ColumnDefinitionCollection();
        public static void SetRow(FrameworkElement element, int value) => element.SetValue(DependencyProperty.Named("Grid.Row"), value);
        public static void SetColumn(FrameworkElement element, int value) => element.SetValue(DependencyProperty.Named("Grid.Column"), value);
        public static void SetRowSpan(FrameworkElement element, int value) => element.SetValue(DependencyProperty.Named("Grid.RowSpan"), value);
        public static void SetColumnSpan(FrameworkElement element, int value) => element.SetValue(DependencyProperty.Named("Grid.ColumnSpan"), value);
    }

    public sealed class RowDefinition : DependencyObject { public GridLength Height { get; set; } = new GridLength(1, GridUnitType.Star); }
    public sealed class ColumnDefinition : DependencyObject { public GridLength Width { get; set; } = new GridLength(1, GridUnitType.Star); }
    public sealed class RowDefinitionCollection : List<RowDefinition> { }
    public sealed class ColumnDefinitionCollection : List<ColumnDefinition> { }

    public class StackPanel : Panel { public Orientation Orientation { get; set; } }
    public sealed class VariableSizedWrapGrid : Panel { public Orientation Orientation { get; set; } }

    public class Canvas : Panel
    {
        public static DependencyProperty LeftProperty { get; } = DependencyProperty.Named("Canvas.Left");
        public static DependencyProperty TopProperty { get; } = DependencyProperty.Named("Canvas.Top");
    }

    [ContentProperty(Name = nameof(Child))]
    public sealed class Border : FrameworkElement
    {
        UIElement _child;
        public UIElement Child { get => _child; set { Release(_child); _child = value; Adopt(value); } }
        public Brush Background { get; set; }
        public Brush BorderBrush { get; set; }
        public Thickness BorderThickness { get; set; }
        public Thickness Padding { get; set; }
        internal override IEnumerable<UIElement> VisualChildren() { if (_child != null) yield return _child; }
    }

    [ContentProperty(Name = nameof(Child))]
    public sealed class Viewbox : FrameworkElement
    {
        UIElement _child;
        public UIElement Child { get => _child; set { Release(_child); _child = value; Adopt(value); } }
        internal override IEnumerable<UIElement> VisualChildren() { if (_child != null) yield return _child; }
    }

    public sealed class ScrollViewer : ContentControl
    {
        public ScrollBarVisibility HorizontalScrollBarVisibility { get; set; }
        public ScrollBarVisibility VerticalScrollBarVisibility { get; set; }
        public ScrollMode HorizontalScrollMode { get; set; }
        public ScrollMode VerticalScrollMode { get; set; }
        public double VerticalOffset { get; private set; }
        /// <summary>
        /// This stub only records the offset, without moving any content or clamping to a
        /// scrollable range, unlike the platform's ScrollViewer.
        /// </summary>
        public void ScrollToVerticalOffset(double offset) { VerticalOffset = offset; }
    }

    [ContentProperty(Name = nameof(Inlines))]
    public sealed class TextBlock : FrameworkElement
    {
        string _text;
        public string Text
        {
            // Setting Text here is stored apart from Inlines and leaves them in place, whereas on
            // the platform setting Text replaces the inlines with a single run; the getter builds
            // text only from Run inlines.
            get => _text ?? string.Concat(Inlines.OfType<Windows.UI.Xaml.Documents.Run>().Select(r => r.Text));
            set => _text = value;
        }
        public Windows.UI.Xaml.Documents.InlineCollection Inlines { get; } = new Windows.UI.Xaml.Documents.InlineCollection();
        public FontFamily FontFamily { get; set; }
        public double FontSize { get; set; } = 14;
        public Windows.UI.Text.FontWeight FontWeight { get; set; }
        public Brush Foreground { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public TextWrapping TextWrapping { get; set; }
    }

    public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);
    public sealed class TextChangedEventArgs : RoutedEventArgs { }

    public class TextBox : Control
    {
        string _text = "";
        public string Text
        {
            get => _text;
            set
            {
                var v = value ?? "";
                if (MaxLength > 0 && v.Length > MaxLength) v = v.Substring(0, MaxLength);
                if (v == _text) return;
                _text = v;
                // TextChanged is raised synchronously inside the setter here, whereas the
                // platform's TextBox raises TextChanged asynchronously.
                TextChanged?.Invoke(this, new TextChangedEventArgs());
            }
        }
        public int MaxLength { get; set; }
        public TextWrapping TextWrapping { get; set; }
        public string PlaceholderText { get; set; }
        public InputScope InputScope { get; set; }
        public event TextChangedEventHandler TextChanged;
    }

    public sealed class PasswordBox : Control
    {
        string _password = "";
        public string Password
        {
            get => _password;
            set { _password = value ?? ""; }
        }
        public string PlaceholderText { get; set; }
    }

    public sealed class ToggleSwitch : Control
    {
        bool _isOn;
        public object Header { get; set; }
        public bool IsOn
        {
            get => _isOn;
            set { if (_isOn == value) return; _isOn = value; Toggled?.Invoke(this, new RoutedEventArgs()); }
        }
        public event RoutedEventHandler Toggled;
    }

    public sealed class ProgressRing : Control { public bool IsActive { get; set; } }
    public class ProgressBar : RangeBase { public bool IsIndeterminate { get; set; } }

    public sealed class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
        public Stretch Stretch { get; set; } = Stretch.Uniform;
    }

    public class Button : ButtonBase { }

    public class HyperlinkButton : ButtonBase
    {
        public Uri NavigateUri { get; set; }
        internal override void OnClick()
        {
            base.OnClick();
            if (NavigateUri != null) Windows.System.Launcher.LaunchUriAsync(NavigateUri);
        }
    }

    public interface ICommandBarElement { }

    public class AppBarButton : Button, ICommandBarElement
    {
        public string Label { get; set; }
        public IconElement Icon { get; set; }
    }

    public class IconElement : FrameworkElement { }
    public sealed class SymbolIcon : IconElement
    {
        /// <summary>
        /// The symbol argument is ignored and not kept, whereas the platform's SymbolIcon stores it
        /// in its Symbol property.
        /// </summary>
        public SymbolIcon(Symbol symbol) { }
    }

    [ContentProperty(Name = nameof(Content))]
    public sealed class ContentPresenter : FrameworkElement
    {
        object _content;
        public object Content
        {
            get => _content;
            set { if (_content is UIElement old) Release(old); _content = value; if (value is UIElement el) Adopt(el); }
        }
        internal override IEnumerable<UIElement> VisualChildren() { if (_content is UIElement el) yield return el; }
    }

    public class AppBar : ContentControl
    {
        bool _isOpen;
        public bool IsOpen
        {
            get => _isOpen;
            set
            {
                if (_isOpen == value) return;
                _isOpen = value;
                if (value) Shell.Opened(this); else Shell.Closed(this);
                if (value) Opened?.Invoke(this, null);
            }
        }
        public event EventHandler<object> Opened;
    }

    [ContentProperty(Name = nameof(PrimaryCommands))]
    public class CommandBar : AppBar
    {
        public CommandBar()
        {
            PrimaryCommands = new CommandCollection(this);
            SecondaryCommands = new CommandCollection(this);
        }
        public IList<ICommandBarElement> PrimaryCommands { get; }
        public IList<ICommandBarElement> SecondaryCommands { get; }
        internal override IEnumerable<UIElement> VisualChildren() => base.VisualChildren().Concat(PrimaryCommands.OfType<UIElement>()).Concat(SecondaryCommands.OfType<UIElement>());
        // A phone command bar always shows its primary buttons; the secondary ones only while it is open.
        internal override bool ChildIsLive(UIElement child) => !SecondaryCommands.Contains(child as ICommandBarElement) || IsOpen;

        sealed class CommandCollection : Collection<ICommandBarElement>
        {
            readonly CommandBar _owner;
            public CommandCollection(CommandBar owner) { _owner = owner; }
            protected override void InsertItem(int index, ICommandBarElement item) { base.InsertItem(index, item); _owner.Adopt(item as UIElement); }
            protected override void RemoveItem(int index) { _owner.Release(this[index] as UIElement); base.RemoveItem(index); }
        }
    }

    public class Page : UserControl
    {
        AppBar _top, _bottom;
        public Frame Frame { get; internal set; }
        public NavigationCacheMode NavigationCacheMode { get; set; }
        public AppBar TopAppBar { get => _top; set { Release(_top); _top = value; Adopt(value); } }
        public AppBar BottomAppBar { get => _bottom; set { Release(_bottom); _bottom = value; Adopt(value); } }
        protected internal virtual void OnNavigatedTo(NavigationEventArgs e) { }
        protected internal virtual void OnNavigatedFrom(NavigationEventArgs e) { }
        protected internal virtual void OnNavigatingFrom(NavigatingCancelEventArgs e) { }
        internal override IEnumerable<UIElement> VisualChildren()
        {
            foreach (var c in base.VisualChildren()) yield return c;
            if (_top != null) yield return _top;
            if (_bottom != null) yield return _bottom;
        }
    }

    public class Frame : ContentControl
    {
        /// <summary>
        /// Pages are cached with no CacheSize limit here, so every Enabled or Required page stays
        /// cached, whereas the platform's Frame drops Enabled pages beyond its CacheSize.
        /// </summary>
        readonly Dictionary<Type, Page> _cache = new Dictionary<Type, Page>();
        public IList<PageStackEntry> BackStack { get; } = new List<PageStackEntry>();
        public bool CanGoBack => BackStack.Count > 0;
        public int BackStackDepth => BackStack.Count;
        public Type CurrentSourcePageType { get; private set; }
        internal object CurrentParameter { get; private set; }

        public bool Navigate(Type sourcePageType) => Navigate(sourcePageType, null);

        public bool Navigate(Type sourcePageType, object parameter) => Go(sourcePageType, parameter, NavigationMode.New);

        public void GoBack()
        {
            if (!CanGoBack) return;
            var entry = BackStack[BackStack.Count - 1];
            Go(entry.SourcePageType, entry.Parameter, NavigationMode.Back);
        }

        bool Go(Type type, object parameter, NavigationMode mode)
        {
            var old = Content as Page;
            var navigating = new NavigatingCancelEventArgs { NavigationMode = mode };
            old?.OnNavigatingFrom(navigating);
            if (navigating.Cancel) return false;

            Page page;
            if (!_cache.TryGetValue(type, out page))
            {
                page = (Page)Activator.CreateInstance(type);
                if (page.NavigationCacheMode != NavigationCacheMode.Disabled) _cache[type] = page;
            }
            page.Frame = this;

            // Going back removes the top back-stack entry and keeps no forward stack, whereas the
            // platform's Frame moves the current page onto ForwardStack.
            if (CurrentSourcePageType != null)
            {
                var current = new PageStackEntry(CurrentSourcePageType, CurrentParameter, null);
                if (mode == NavigationMode.New) BackStack.Add(current);
                else BackStack.RemoveAt(BackStack.Count - 1);
            }
            if (old != null && old.NavigationCacheMode == NavigationCacheMode.Disabled) _cache.Remove(old.GetType());

            var args = new NavigationEventArgs { Parameter = parameter, NavigationMode = mode, SourcePageType = type };
            CurrentSourcePageType = type;
            CurrentParameter = parameter;
            old?.OnNavigatedFrom(args);
            Content = page;
            page.OnNavigatedTo(args);
            return true;
        }
    }

    public sealed class MediaElement : FrameworkElement
    {
        Uri _source;
        public Uri Source
        {
            get => _source;
            // The state jumps straight to Playing or Stopped with no opening, buffering or media
            // events, whereas the platform's MediaElement opens the media asynchronously.
            set { _source = value; CurrentState = value == null ? MediaElementState.Closed : AutoPlay ? MediaElementState.Playing : MediaElementState.Stopped; }
        }
        public bool AutoPlay { get; set; } = true;
        public bool IsLooping { get; set; }
        public Stretch Stretch { get; set; }
        public MediaElementState CurrentState { get; private set; }
        /// <summary>
        /// The source argument is ignored and only the state changes, whereas the platform's
        /// MediaElement plays the given stream source.
        /// </summary>
        public void SetMediaStreamSource(Windows.Media.Core.IMediaSource source) { CurrentState = AutoPlay ? MediaElementState.Playing : MediaElementState.Stopped; }
    }

    public sealed class Pivot : ItemsControl
    {
        public object Title { get; set; }
        public int SelectedIndex
        {
            get => Selection.SelectedIndex;
            set => Selection.SelectedIndex = value;
        }
        public event SelectionChangedEventHandler SelectionChanged;
        internal readonly SelectionModel Selection;
        public Pivot() { Selection = new SelectionModel(this, e => SelectionChanged?.Invoke(this, e)); }
        internal override void OnItemsChanged() { base.OnItemsChanged(); if (Selection.SelectedIndex < 0 && ItemList.Count > 0) Selection.SelectedIndex = 0; }
        internal override IEnumerable<UIElement> VisualChildren() { if (Title is UIElement t) yield return t; foreach (var c in base.VisualChildren()) yield return c; }
        // Only the selected item's page is on the screen.
        internal override bool ChildIsLive(UIElement child) => child == Title || Containers.IndexOf(child) == SelectedIndex;
    }

    public class PivotItem : ContentControl { public object Header { get; set; } }
}

namespace Windows.UI.Xaml.Controls.Primitives
{
    public enum EdgeTransitionLocation { Left = 0, Top = 1, Right = 2, Bottom = 3 }

    public class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;
        public object CommandParameter { get; set; }
        /// <summary>
        /// The command is checked only at click time, whereas the platform's ButtonBase also
        /// follows CanExecuteChanged and disables the button while CanExecute is false.
        /// </summary>
        public global::System.Windows.Input.ICommand Command { get; set; }
        internal virtual void OnClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
            if (Command != null && Command.CanExecute(CommandParameter)) Command.Execute(CommandParameter);
        }
    }

    public class RangeBase : Control
    {
        double _value;
        public double Minimum { get; set; }
        public double Maximum { get; set; } = 100;
        public double Value
        {
            get => _value;
            // Value is stored as given, with no clamping to Minimum and Maximum and no
            // ValueChanged event, unlike the platform's RangeBase.
            set => _value = value;
        }
    }

    public class SelectorItem : ContentControl { public bool IsSelected { get; set; } }

    [ContentProperty(Name = nameof(Child))]
    public sealed class Popup : FrameworkElement
    {
        UIElement _child;
        bool _isOpen;
        public UIElement Child
        {
            get => _child;
            set { Release(_child); _child = value; Adopt(value); }
        }
        public bool IsLightDismissEnabled { get; set; }
        public Windows.UI.Xaml.Media.Animation.TransitionCollection ChildTransitions { get; set; }

        /// <summary>Opening puts the child on the screen (and into the live tree); closing takes it off.</summary>
        public bool IsOpen
        {
            get => _isOpen;
            set
            {
                if (_isOpen == value) return;
                _isOpen = value;
                if (value) Shell.Opened(this); else Shell.Closed(this);
                _child?.SetLive(value && (IsLive || VisualParent == null));
                var handler = value ? Opened : Closed;
                if (handler != null) Host.Post(() => handler(this, null));
            }
        }
        public event EventHandler<object> Opened;
        public event EventHandler<object> Closed;
        internal override IEnumerable<UIElement> VisualChildren() { if (_child != null) yield return _child; }
        internal override bool ChildIsLive(UIElement child) => _isOpen;
    }
}
