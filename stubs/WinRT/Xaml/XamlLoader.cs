// Stand-in for the Windows Runtime's XAML reader (Windows.UI.Xaml.Markup and Application.LoadComponent): builds
// stand-in elements from the app's embedded XAML: x:Name into the page's name scope, event attributes hooked to
// the component's methods, property attributes converted from text, {Binding}, {StaticResource}/{ThemeResource},
// property elements, content properties and DataTemplates kept as XAML to build once per item.
using System;
using global::System.Collections;
using global::System.Collections.Generic;
using System.Globalization;
using global::System.Linq;
using global::System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Windows.Foundation;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Media.Imaging;

namespace Windows.UI.Xaml.Markup
{
    /// <summary>
    /// Builds objects from XAML elements by reflection, resolving each element's type by name and
    /// setting properties, events, names and resources from its attributes and children. Unlike the
    /// Windows Runtime XAML reader, it skips attributes it cannot map or convert instead of
    /// throwing, so mistyped markup loads quietly with those values left unset.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ContentPropertyAttribute : Attribute { public string Name { get; set; } }

    public class XamlParseException : Exception { public XamlParseException(string message) : base(message) { } }

    /// <summary>
    /// This interface has only IsConstructible, while the platform's IXamlType has many more
    /// members.
    /// </summary>
    public interface IXamlType
    {
        bool IsConstructible { get; }
    }

    public interface IXamlMetadataProvider
    {
        IXamlType GetXamlType(Type type);
        IXamlType GetXamlType(string fullName);
    }

    internal static class XamlLoader
    {
        const string XamlNs = "http://schemas.microsoft.com/winfx/2006/xaml";
        const string PresentationNs = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        static readonly string[] DefaultNamespaces =
        {
            "Windows.UI.Xaml", "Windows.UI.Xaml.Controls", "Windows.UI.Xaml.Controls.Primitives", "Windows.UI.Xaml.Shapes",
            "Windows.UI.Xaml.Media", "Windows.UI.Xaml.Media.Animation", "Windows.UI.Xaml.Media.Imaging", "Windows.UI.Xaml.Documents"
        };

        /// <summary>What one load works with: the component whose methods handle events, the name scope, and the objects above the one being built.</summary>
        internal sealed class Context
        {
            public Context(object component) { Component = component; }
            public readonly object Component;
            public Dictionary<string, object> Names = new Dictionary<string, object>();
            public readonly List<object> Ancestors = new List<object>();
            public List<ResourceDictionary> OuterResources = new List<ResourceDictionary>();
            public FrameworkElement ScopeRoot => Component as FrameworkElement;
        }

        public static void Load(object component, XElement root)
        {
            var ctx = new Context(component);
            if (component is FrameworkElement fe)
            {
                fe.NameScope ??= new Dictionary<string, object>();
                ctx.Names = fe.NameScope;
            }
            Populate(component, root, ctx);
            if (component is UIElement ui) BindingExpression.RefreshTree(ui);
        }

        public static DependencyObject LoadTemplate(FrameworkTemplate template)
        {
            var ctx = new Context(template.Component) { OuterResources = template.Scope };
            var content = template.Xaml.Elements().FirstOrDefault();
            if (content == null) return null;
            var obj = Create(content, ctx);
            if (obj is FrameworkElement fe) fe.NameScope = ctx.Names;
            return (DependencyObject)obj;
        }

        static Exception Error(XObject at, string message)
        {
            var line = at is IXmlLineInfo li && li.HasLineInfo() ? $" (line {li.LineNumber})" : "";
            return new XamlParseException(message + line);
        }

        internal static Type ResolveType(XName name)
        {
            IEnumerable<string> namespaces = name.NamespaceName == PresentationNs ? DefaultNamespaces
                : name.NamespaceName.StartsWith("using:") ? new[] { name.NamespaceName.Substring(6) } : Array.Empty<string>();
            foreach (var ns in namespaces)
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    var t = asm.GetType(ns + "." + name.LocalName);
                    if (t != null) return t;
                }
            return null;
        }

        internal static object Create(XElement e, Context ctx)
        {
            var type = ResolveType(e.Name) ?? throw Error(e, "Unknown element type " + e.Name.LocalName);
            if (typeof(FrameworkTemplate).IsAssignableFrom(type))
            {
                var template = (FrameworkTemplate)Activator.CreateInstance(type);
                template.Xaml = e;
                template.Component = ctx.Component;
                template.Scope = ResourceScope(ctx).ToList();
                return template;
            }
            var obj = Activator.CreateInstance(type);
            Populate(obj, e, ctx);
            return obj;
        }

        static void Populate(object obj, XElement e, Context ctx)
        {
            ctx.Ancestors.Add(obj);
            try
            {
                if (obj is FrameworkElement fe && fe.NameScope == null) fe.NameScope = ctx.Names;
                if (obj is Storyboard sb) sb.Scope = ctx.ScopeRoot;
                foreach (var pe in e.Elements().Where(c => c.Name.LocalName.EndsWith(".Resources")))
                    SetPropertyElement(obj, pe, ctx);
                foreach (var attr in e.Attributes()) ApplyAttribute(obj, e, attr, ctx);
                foreach (var node in e.Nodes())
                {
                    if (node is XElement ce)
                    {
                        if (!ce.Name.LocalName.Contains('.')) AddContent(obj, Create(ce, ctx), ce, ctx);
                        else if (!ce.Name.LocalName.EndsWith(".Resources")) SetPropertyElement(obj, ce, ctx);
                    }
                    else if (node is XText text && !string.IsNullOrWhiteSpace(text.Value))
                        AddContent(obj, text.Value.Trim(), e, ctx);
                }
            }
            finally { ctx.Ancestors.RemoveAt(ctx.Ancestors.Count - 1); }
        }

        static PropertyInfo FindProperty(Type type, string name) =>
            type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.Name == name && p.GetIndexParameters().Length == 0)
                .OrderBy(p => Depth(p.DeclaringType, type)).FirstOrDefault();

        static int Depth(Type declaring, Type type)
        {
            int d = 0;
            for (var t = type; t != null && t != declaring; t = t.BaseType) d++;
            return d;
        }

        static void ApplyAttribute(object obj, XElement e, XAttribute attr, Context ctx)
        {
            if (attr.IsNamespaceDeclaration) return;
            var ns = attr.Name.NamespaceName;
            var local = attr.Name.LocalName;
            if (ns == XamlNs)
            {
                if (local == "Name") Register(obj, attr.Value, ctx);
                else if (local == "Uid") ApplyUid(obj, attr.Value);
                return;
            }
            if (ns != "") return;   // designer-only and markup-compatibility attributes
            if (local == "Name" && obj is FrameworkElement) { Register(obj, attr.Value, ctx); return; }

            if (local.Contains('.'))
            {
                var owner = ResolveType(XName.Get(local.Substring(0, local.IndexOf('.')), e.GetDefaultNamespace().NamespaceName))
                    ?? ResolveType(XName.Get(local.Substring(0, local.IndexOf('.')), PresentationNs));
                var setter = owner?.GetMethod("Set" + local.Substring(local.IndexOf('.') + 1), BindingFlags.Public | BindingFlags.Static);
                // An attached property whose value is a markup extension, such as {Binding} or
                // {StaticResource}, is dropped here, while the platform parser evaluates it.
                if (setter == null || attr.Value.StartsWith("{")) return;
                if (XamlValues.TryConvert(attr.Value, setter.GetParameters()[1].ParameterType, out var v)) setter.Invoke(null, new[] { obj, v });
                return;
            }

            var evt = obj.GetType().GetEvent(local);
            if (evt != null) { Hook(obj, evt, attr, ctx); return; }

            var prop = FindProperty(obj.GetType(), local);
            // An attribute that names no property is skipped in this stub, unlike the platform
            // parser, which throws a XamlParseException for an unknown member.
            if (prop == null) return;
            var text = attr.Value;
            if (text.StartsWith("{") && !text.StartsWith("{}"))
            {
                var ext = MarkupExtension.Parse(text);
                if (ext.Name == "Binding")
                {
                    var host = obj as FrameworkElement ?? ctx.Ancestors.OfType<FrameworkElement>().LastOrDefault();
                    if (host != null) host.Bindings.Add(new BindingExpression(obj, host, local, MakeBinding(ext, e, ctx)));
                    return;
                }
                if (!prop.CanWrite) return;
                var value = Evaluate(ext, e, ctx);
                if (value == null) { if (!prop.PropertyType.IsValueType) prop.SetValue(obj, null); }
                else if (XamlValues.TryConvert(value, prop.PropertyType, out var converted)) prop.SetValue(obj, converted);
                return;
            }
            if (!prop.CanWrite) return;
            if (prop.PropertyType == typeof(Type)) { prop.SetValue(obj, ResolveTypeName(text, e)); return; }
            // Text that cannot be converted leaves the property unchanged here, while the platform
            // parser throws a XamlParseException.
            if (XamlValues.TryConvert(text, prop.PropertyType, out var result)) prop.SetValue(obj, result);
        }

        static Type ResolveTypeName(string text, XElement e)
        {
            var colon = text.IndexOf(':');
            var ns = colon < 0 ? e.GetDefaultNamespace() : e.GetNamespaceOfPrefix(text.Substring(0, colon));
            return ResolveType(XName.Get(colon < 0 ? text : text.Substring(colon + 1), ns?.NamespaceName ?? PresentationNs));
        }

        static void Register(object obj, string name, Context ctx)
        {
            ctx.Names[name] = obj;
            if (obj is FrameworkElement fe) fe.Name = name;
        }

        /// <summary>x:Uid: texts from the app's string resources, keyed "Uid.Property".</summary>
        static void ApplyUid(object obj, string uid)
        {
            foreach (var (property, text) in Windows.ApplicationModel.Resources.ResourceLoader.Uid(uid))
            {
                var prop = FindProperty(obj.GetType(), property);
                if (prop != null && prop.CanWrite && XamlValues.TryConvert(text, prop.PropertyType, out var v)) prop.SetValue(obj, v);
            }
        }

        static void Hook(object obj, EventInfo evt, XAttribute attr, Context ctx)
        {
            var component = ctx.Component ?? throw Error(attr, "No component for handler " + attr.Value);
            MethodInfo method = null;
            for (var t = component.GetType(); t != null && method == null; t = t.BaseType)
                method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == attr.Value && m.GetParameters().Length == 2);
            if (method == null) throw Error(attr, $"No handler {attr.Value} on {component.GetType().Name}");
            evt.AddEventHandler(obj, Delegate.CreateDelegate(evt.EventHandlerType, component, method));
            if (obj is UIElement ui) ui.HandlerNames.Add(attr.Value);
        }

        /// <summary>
        /// Only the path, element name, converter, converter parameter, relative source, fallback
        /// and null value are read. Mode, Source and UpdateSourceTrigger are ignored here, though
        /// the platform honours them.
        /// </summary>
        static Binding MakeBinding(MarkupExtension ext, XElement e, Context ctx)
        {
            var b = new Binding();
            var path = ext.Positional.FirstOrDefault() ?? ext.Get("Path");
            if (path != null) b.Path = new PropertyPath(path);
            if (ext.Get("ElementName") is string elementName) b.ElementName = elementName;
            if (ext.Get("ConverterParameter") is string parameter) b.ConverterParameter = parameter;
            if (ext.Get("Converter") is string converter) b.Converter = (IValueConverter)Evaluate(MarkupExtension.Parse(converter), e, ctx);
            if (ext.Get("RelativeSource") is string relative) b.RelativeSource = (RelativeSource)Evaluate(MarkupExtension.Parse(relative), e, ctx);
            if (ext.Get("FallbackValue") is string fallback) b.FallbackValue = fallback;
            if (ext.Get("TargetNullValue") is string nullValue) b.TargetNullValue = nullValue;
            return b;
        }

        static object Evaluate(MarkupExtension ext, XElement e, Context ctx)
        {
            switch (ext.Name)
            {
                case "StaticResource":
                // ThemeResource is looked up once, like StaticResource, whereas the platform
                // evaluates it again when the theme changes.
                case "ThemeResource":
                    var key = ext.Positional.FirstOrDefault() ?? ext.Get("ResourceKey");
                    foreach (var rd in ResourceScope(ctx))
                        if (rd.TryGetValue(key, out var found)) return found;
                    if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var app)) return app;
                    if (ThemeResources.TryGet(key, out var theme)) return theme;
                    throw Error(e, "Cannot find a resource with the name " + key);
                case "RelativeSource":
                    return new RelativeSource { Mode = Enum.Parse<RelativeSourceMode>(ext.Positional.FirstOrDefault() ?? ext.Get("Mode") ?? "Self") };
                case "x:Null":
                case "Null":
                    return null;
                default:
                    // {TemplateBinding} gives null here, so a reference-type property is set to
                    // null, while the platform binds it to the templated control's property.
                    return null;   // {TemplateBinding} and the like have nothing to bind to here
            }
        }

        /// <summary>The resource dictionaries visible from the object being built, innermost first.</summary>
        static IEnumerable<ResourceDictionary> ResourceScope(Context ctx)
        {
            for (int i = ctx.Ancestors.Count - 1; i >= 0; i--)
            {
                if (ctx.Ancestors[i] is FrameworkElement fe) yield return fe.Resources;
                else if (ctx.Ancestors[i] is Application app) yield return app.Resources;
                else if (ctx.Ancestors[i] is ResourceDictionary rd) yield return rd;
            }
            foreach (var rd in ctx.OuterResources) yield return rd;
        }

        static void SetPropertyElement(object obj, XElement pe, Context ctx)
        {
            var name = pe.Name.LocalName.Substring(pe.Name.LocalName.IndexOf('.') + 1);
            var prop = FindProperty(obj.GetType(), name) ?? throw Error(pe, $"{obj.GetType().Name} has no property {name}");
            var current = prop.GetValue(obj);
            foreach (var ce in pe.Elements())
            {
                var child = Create(ce, ctx);
                if (current is ResourceDictionary rd && !(child is ResourceDictionary)) AddResource(rd, child, ce, ctx);
                else if (current != null && !(prop.CanWrite && prop.PropertyType.IsInstanceOfType(child)) && AddToCollection(current, child)) { }
                else prop.SetValue(obj, child);
            }
            if (!pe.HasElements && !string.IsNullOrWhiteSpace(pe.Value) && XamlValues.TryConvert(pe.Value.Trim(), prop.PropertyType, out var v))
                prop.SetValue(obj, v);
        }

        static void AddResource(ResourceDictionary rd, object child, XElement ce, Context ctx)
        {
            var key = (string)ce.Attribute(XName.Get("Key", XamlNs)) ?? (string)ce.Attribute(XName.Get("Name", XamlNs));
            // An entry with neither x:Key nor x:Name, and not a Style with a TargetType, is
            // dropped without error here, while the platform parser rejects a resource without a
            // key.
            if (key != null) rd[key] = child;
            else if (child is Style style && style.TargetType != null) rd[style.TargetType] = child;
        }

        static bool AddToCollection(object collection, object child)
        {
            if (collection is IList list) { list.Add(child); return true; }
            var add = collection.GetType().GetMethods().FirstOrDefault(m => m.Name == "Add" && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(child));
            if (add == null) return false;
            add.Invoke(collection, new[] { child });
            return true;
        }

        static void AddContent(object obj, object child, XElement ce, Context ctx)
        {
            if (obj is ResourceDictionary rd) { AddResource(rd, child, ce, ctx); return; }
            var attrib = obj.GetType().GetCustomAttribute<ContentPropertyAttribute>(true);
            if (attrib == null)
            {
                if (!AddToCollection(obj, child)) throw Error(ce, $"{obj.GetType().Name} takes no content");
                return;
            }
            var prop = FindProperty(obj.GetType(), attrib.Name);
            if (child is string text)
            {
                if (obj is TextBlock tb) { tb.Text = text; return; }
                if (prop.PropertyType == typeof(string) || prop.PropertyType == typeof(object)) { prop.SetValue(obj, text); return; }
            }
            var current = prop.GetValue(obj);
            if (current != null && !(prop.CanWrite && prop.PropertyType.IsInstanceOfType(child)) && AddToCollection(current, child)) return;
            prop.SetValue(obj, child);
        }
    }

    /// <summary>A parsed {Name positional, Key=Value} markup extension.</summary>
    internal sealed class MarkupExtension
    {
        public string Name;
        public readonly List<string> Positional = new List<string>();
        public readonly Dictionary<string, string> Named = new Dictionary<string, string>();
        public string Get(string key) => Named.TryGetValue(key, out var v) ? v : null;

        public static MarkupExtension Parse(string text)
        {
            var body = text.Trim();
            body = body.Substring(1, body.Length - 2).Trim();
            int space = 0;
            while (space < body.Length && !char.IsWhiteSpace(body[space]) && body[space] != ',') space++;
            var ext = new MarkupExtension { Name = body.Substring(0, space) };
            var parts = new List<string>();
            int depth = 0, start = space;
            for (int i = space; i <= body.Length; i++)
            {
                if (i == body.Length || (body[i] == ',' && depth == 0)) { parts.Add(body.Substring(start, i - start).Trim()); start = i + 1; continue; }
                if (body[i] == '{') depth++;
                else if (body[i] == '}') depth--;
            }
            foreach (var part in parts.Where(p => p.Length > 0))
            {
                int eq = -1, d = 0;
                for (int i = 0; i < part.Length && eq < 0; i++)
                {
                    if (part[i] == '{') d++;
                    else if (part[i] == '}') d--;
                    else if (part[i] == '=' && d == 0) eq = i;
                }
                if (eq < 0) ext.Positional.Add(part);
                else ext.Named[part.Substring(0, eq).Trim()] = part.Substring(eq + 1).Trim();
            }
            return ext;
        }
    }

    /// <summary>Conversions from markup text (and from bound values) to property types.</summary>
    internal static class XamlValues
    {
        public static object Convert(object value, Type type) => value != null && TryConvert(value, type, out var r) ? r : value;

        public static bool TryConvert(object value, Type type, out object result)
        {
            result = value;
            if (value == null) return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (underlying.IsInstanceOfType(value)) return true;
            try
            {
                if (underlying == typeof(string)) { result = value.ToString(); return true; }
                if (value is string s) return FromString(s, underlying, out result);
                if (typeof(ImageSource).IsAssignableFrom(underlying) && value is Uri uri) { result = new BitmapImage(uri); return true; }
                if (underlying == typeof(Brush) && value is Color color) { result = new SolidColorBrush(color); return true; }
                if (underlying.IsEnum && value is IConvertible) { result = Enum.ToObject(underlying, value); return true; }
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(underlying) && underlying != typeof(DateTime))
                {
                    result = global::System.Convert.ChangeType(value, underlying, CultureInfo.InvariantCulture);
                    return true;
                }
            }
            catch (Exception) { }
            return false;
        }

        static double Number(string s) => s == "Auto" || s == "NaN" ? double.NaN : double.Parse(s, CultureInfo.InvariantCulture);

        static double[] Numbers(string s) => s.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(Number).ToArray();

        static bool FromString(string s, Type type, out object result)
        {
            result = null;
            if (type == typeof(object)) { result = s; return true; }
            if (type.IsEnum) { result = Enum.Parse(type, s, true); return true; }
            if (type == typeof(bool)) { result = bool.Parse(s); return true; }
            if (type == typeof(double)) { result = Number(s); return true; }
            if (type == typeof(float)) { result = (float)Number(s); return true; }
            if (type == typeof(int)) { result = int.Parse(s, CultureInfo.InvariantCulture); return true; }
            if (type == typeof(long)) { result = long.Parse(s, CultureInfo.InvariantCulture); return true; }
            if (type == typeof(Uri)) { result = new Uri(s, UriKind.RelativeOrAbsolute); return true; }
            if (type == typeof(TimeSpan)) { result = TimeSpan.Parse(s, CultureInfo.InvariantCulture); return true; }
            if (type == typeof(Duration)) { result = new Duration(TimeSpan.Parse(s, CultureInfo.InvariantCulture)); return true; }
            if (type == typeof(Color)) { result = ParseColor(s); return true; }
            if (typeof(Brush).IsAssignableFrom(type) && type.IsAssignableFrom(typeof(SolidColorBrush))) { result = new SolidColorBrush(ParseColor(s)); return true; }
            if (typeof(ImageSource).IsAssignableFrom(type))
            {
                if (s.Length == 0) return true;
                var uri = new Uri(s, UriKind.RelativeOrAbsolute);
                result = new BitmapImage(uri.IsAbsoluteUri ? uri : new Uri("ms-appx:///" + s.TrimStart('/')));
                return true;
            }
            if (type == typeof(FontFamily)) { result = new FontFamily(s); return true; }
            if (type == typeof(Windows.UI.Text.FontWeight))
            {
                result = typeof(Windows.UI.Text.FontWeights).GetProperty(s)?.GetValue(null) ?? throw new FormatException(s);
                return true;
            }
            if (type == typeof(Thickness))
            {
                var n = Numbers(s);
                result = n.Length == 1 ? new Thickness(n[0]) : n.Length == 2 ? new Thickness(n[0], n[1], n[0], n[1]) : new Thickness(n[0], n[1], n[2], n[3]);
                return true;
            }
            if (type == typeof(Point)) { var n = Numbers(s); result = new Point(n[0], n[1]); return true; }
            if (type == typeof(GridLength))
            {
                result = s == "Auto" ? GridLength.Auto
                    : s.EndsWith("*") ? new GridLength(s == "*" ? 1 : Number(s.TrimEnd('*')), GridUnitType.Star)
                    : new GridLength(Number(s));
                return true;
            }
            if (type == typeof(DependencyProperty)) { result = DependencyProperty.Named(s); return true; }
            if (type == typeof(Windows.UI.Xaml.Input.InputScope))
            {
                var scope = new Windows.UI.Xaml.Input.InputScope();
                scope.Names.Add(new Windows.UI.Xaml.Input.InputScopeName { NameValue = Enum.Parse<Windows.UI.Xaml.Input.InputScopeNameValue>(s) });
                result = scope;
                return true;
            }
            return false;
        }

        static Color ParseColor(string s)
        {
            if (s.StartsWith("#"))
            {
                var hex = s.Substring(1);
                if (hex.Length == 6) hex = "FF" + hex;
                var v = uint.Parse(hex, NumberStyles.HexNumber);
                return Color.FromArgb((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
            }
            var known = global::System.Drawing.Color.FromName(s);
            if (!known.IsKnownColor) throw new FormatException("Unknown color " + s);
            return Color.FromArgb(known.A, known.R, known.G, known.B);
        }
    }

    /// <summary>The platform's own theme resources that the app's XAML names.</summary>
    internal static class ThemeResources
    {
        /// <summary>
        /// Each entry gives a fixed value whatever the theme, whereas on the platform these brushes
        /// follow the current theme and the text styles set more than FontSize.
        /// </summary>
        static readonly Dictionary<string, Func<object>> _resources = new Dictionary<string, Func<object>>
        {
            ["ApplicationPageBackgroundThemeBrush"] = () => new SolidColorBrush(Colors.White),
            ["ApplicationForegroundThemeBrush"] = () => new SolidColorBrush(Colors.Black),
            ["AppBarItemForegroundThemeBrush"] = () => new SolidColorBrush(Colors.White),
            ["HeaderTextBlockStyle"] = () => TextStyle(46),
            ["SubheaderTextBlockStyle"] = () => TextStyle(34),
            ["NavigationBackButtonNormalStyle"] = () => new Style(typeof(Button)),
        };

        static Style TextStyle(double size)
        {
            var style = new Style(typeof(TextBlock));
            style.Setters.Add(new Setter(DependencyProperty.Named(nameof(TextBlock.FontSize)), size));
            return style;
        }

        public static bool TryGet(string key, out object value)
        {
            value = _resources.TryGetValue(key, out var make) ? make() : null;
            return value != null;
        }
    }
}
