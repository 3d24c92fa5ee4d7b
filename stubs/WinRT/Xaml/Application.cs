// Stand-in for the Windows Runtime's Windows.UI.Xaml application model: Application (start, XAML loading,
// activation), Window, resources, styles, templates and DispatcherTimer.
using System;
using global::System.Collections;
using global::System.Collections.Generic;
using global::System.Linq;
using System.Xml.Linq;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;
using WinRT.Host;

namespace Windows.UI.Xaml
{
    public delegate void ApplicationInitializationCallback(ApplicationInitializationCallbackParams p);
    public sealed class ApplicationInitializationCallbackParams { }
    public delegate void SuspendingEventHandler(object sender, SuspendingEventArgs e);

    public class Application
    {
        public Application() { Current = this; }

        public static Application Current { get; private set; }
        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();
        public ApplicationTheme RequestedTheme { get; set; }
        public event SuspendingEventHandler Suspending;

        protected virtual void OnLaunched(LaunchActivatedEventArgs args) { }
        protected virtual void OnSearchActivated(SearchActivatedEventArgs args) { }
        protected virtual void OnWindowCreated(WindowCreatedEventArgs args) { }

        internal void Launch(string arguments)
        {
            OnWindowCreated(new WindowCreatedEventArgs());
            OnLaunched(new LaunchActivatedEventArgs { Arguments = arguments });
        }

        internal void SearchActivated(string query) => OnSearchActivated(new SearchActivatedEventArgs { QueryText = query });

        /// <summary>Starts the app: the UI thread, the window, the app object, OnLaunched, then the shell on standard input.</summary>
        public static void Start(ApplicationInitializationCallback callback) => Shell.Run(callback);

        /// <summary>Builds the component's XAML (an embedded resource named by its path under src/) onto the component.</summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var path = Uri.UnescapeDataString(resourceLocator.AbsolutePath).TrimStart('/');
            using var stream = component.GetType().Assembly.GetManifestResourceStream(path)
                ?? throw new XamlParseException("No XAML resource " + path);
            XamlLoader.Load(component, XDocument.Load(stream, LoadOptions.SetLineInfo).Root);
        }
    }

    public sealed class WindowCreatedEventArgs { }

    public sealed class Window
    {
        UIElement _content;
        internal Window() { }
        public static Window Current { get; internal set; }
        /// <summary>
        /// The bounds are fixed at 1366 by 768 here, whereas the platform's Window.Bounds follows
        /// the real window size.
        /// </summary>
        public Rect Bounds { get; } = new Rect(0, 0, 1366, 768);
        public CoreWindow CoreWindow { get; } = new CoreWindow();

        /// <summary>The root of what is on the screen; the live tree starts here.</summary>
        public UIElement Content
        {
            get => _content;
            set
            {
                _content?.SetLive(false);
                _content = value;
                value?.SetLive(true);
            }
        }

        /// <summary>
        /// Activate has an empty body in this stub, whereas the platform's Window.Activate shows
        /// the window and dismisses the splash screen.
        /// </summary>
        public void Activate() { }
        /// <summary>
        /// Neither SizeChanged nor VisibilityChanged is raised anywhere in this class, so handlers
        /// attached to them never run, unlike on the platform.
        /// </summary>
        public event WindowSizeChangedEventHandler SizeChanged;
        public event WindowVisibilityChangedEventHandler VisibilityChanged;
    }

    public delegate void WindowSizeChangedEventHandler(object sender, WindowSizeChangedEventArgs e);
    public delegate void WindowVisibilityChangedEventHandler(object sender, VisibilityChangedEventArgs e);

    public class ResourceDictionary : IDictionary<object, object>
    {
        readonly Dictionary<object, object> _items = new Dictionary<object, object>();
        public IList<ResourceDictionary> MergedDictionaries { get; } = new List<ResourceDictionary>();
        public IDictionary<object, object> ThemeDictionaries { get; } = new Dictionary<object, object>();

        public object this[object key]
        {
            get => TryGetValue(key, out var v) ? v : throw new KeyNotFoundException("Resource not found: " + key);
            set => _items[key] = value;
        }

        /// <summary>
        /// Lookup checks this dictionary's own items and then its merged dictionaries, but never
        /// ThemeDictionaries, which the platform's resource lookup does consult.
        /// </summary>
        public bool TryGetValue(object key, out object value)
        {
            if (_items.TryGetValue(key, out value)) return true;
            foreach (var d in MergedDictionaries.Reverse()) if (d.TryGetValue(key, out value)) return true;
            return false;
        }

        public bool ContainsKey(object key) => TryGetValue(key, out _);
        public void Add(object key, object value) => _items.Add(key, value);
        public bool Remove(object key) => _items.Remove(key);
        public ICollection<object> Keys => _items.Keys;
        public ICollection<object> Values => _items.Values;
        public int Count => _items.Count;
        public bool IsReadOnly => false;
        public void Add(KeyValuePair<object, object> item) => _items.Add(item.Key, item.Value);
        public void Clear() => _items.Clear();
        public bool Contains(KeyValuePair<object, object> item) => _items.ContainsKey(item.Key);
        public void CopyTo(KeyValuePair<object, object>[] array, int arrayIndex) => ((ICollection<KeyValuePair<object, object>>)_items).CopyTo(array, arrayIndex);
        public bool Remove(KeyValuePair<object, object> item) => _items.Remove(item.Key);
        public IEnumerator<KeyValuePair<object, object>> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();
    }

    public class SetterBase : DependencyObject { }

    public sealed class Setter : SetterBase
    {
        public Setter() { }
        public Setter(DependencyProperty property, object value) { Property = property; Value = value; }
        public DependencyProperty Property { get; set; }
        public object Value { get; set; }
    }

    public sealed class SetterBaseCollection : List<SetterBase> { }

    [ContentProperty(Name = nameof(Setters))]
    public sealed class Style : DependencyObject
    {
        public Style() { }
        public Style(Type targetType) { TargetType = targetType; }
        public Type TargetType { get; set; }
        public Style BasedOn { get; set; }
        public SetterBaseCollection Setters { get; } = new SetterBaseCollection();

        internal void ApplyTo(FrameworkElement element)
        {
            BasedOn?.ApplyTo(element);
            foreach (var setter in Setters.OfType<Setter>())
            {
                var prop = setter.Property == null ? null : element.GetType().GetProperty(setter.Property.Name);
                if (prop == null || !prop.CanWrite) continue;
                if (XamlValues.TryConvert(setter.Value, prop.PropertyType, out var value)) prop.SetValue(element, value);
            }
        }
    }

    public class FrameworkTemplate : DependencyObject
    {
        internal XElement Xaml;
        internal object Component;
        internal List<ResourceDictionary> Scope;
    }

    /// <summary>A template keeps its XAML and builds it anew for each item.</summary>
    public class DataTemplate : FrameworkTemplate
    {
        public DependencyObject LoadContent() => XamlLoader.LoadTemplate(this);
    }

    public sealed class DispatcherTimer
    {
        global::System.Threading.Timer _timer;
        public TimeSpan Interval { get; set; }
        public event EventHandler<object> Tick;

        public void Start()
        {
            Stop();
            var period = Interval <= TimeSpan.Zero ? TimeSpan.FromMilliseconds(1) : Interval;
            _timer = new global::System.Threading.Timer(_ => Shell.PostTimer(() => { if (_timer != null) Tick?.Invoke(this, null); }), null, period, period);
        }

        public void Stop()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }
}

namespace Windows.UI.Xaml.Controls
{
    public class DataTemplateSelector
    {
        public DataTemplate SelectTemplate(object item, DependencyObject container) => SelectTemplateCore(item, container);
        protected virtual DataTemplate SelectTemplateCore(object item, DependencyObject container) => null;
    }
}
