// Stand-in for the Windows Runtime's Windows.UI.Xaml.Data: {Binding} evaluated against the inherited DataContext
// (or the element itself), re-evaluated when the context changes or a source raises PropertyChanged; value
// converters; and the incremental-loading contract lists use.
using System;
using global::System.Collections.Generic;
using System.ComponentModel;
using global::System.Linq;
using Windows.Foundation;
using Windows.UI.Xaml.Markup;
using WinRT.Host;

namespace Windows.UI.Xaml.Data
{
    public enum RelativeSourceMode { None, TemplatedParent, Self }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, string language);
        object ConvertBack(object value, Type targetType, object parameter, string language);
    }

    public interface ISupportIncrementalLoading
    {
        bool HasMoreItems { get; }
        IAsyncOperation<LoadMoreItemsResult> LoadMoreItemsAsync(uint count);
    }

    public struct LoadMoreItemsResult { public uint Count; }

    public sealed class RelativeSource : DependencyObject { public RelativeSourceMode Mode { get; set; } }
    public sealed class PropertyPath : DependencyObject { public PropertyPath(string path) { Path = path; } public string Path { get; } }

    public class BindingBase : DependencyObject { }

    public class Binding : BindingBase
    {
        public PropertyPath Path { get; set; }
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public string ConverterLanguage { get; set; }
        public RelativeSource RelativeSource { get; set; }
        public string ElementName { get; set; }
        public object Source { get; set; }
        public object FallbackValue { get; set; }
        public object TargetNullValue { get; set; }
    }

    /// <summary>One binding of one element property.</summary>
    internal sealed class BindingExpression
    {
        readonly object _target;
        readonly FrameworkElement _host;
        readonly string _property;
        readonly Binding _binding;
        readonly List<INotifyPropertyChanged> _watched = new List<INotifyPropertyChanged>();

        /// <param name="target">The object whose property is bound: the element, or a part of it such as a Run.</param>
        /// <param name="host">The element whose DataContext and name scope the binding reads.</param>
        public BindingExpression(object target, FrameworkElement host, string property, Binding binding)
        {
            _target = target;
            _host = host;
            _property = property;
            _binding = binding;
        }

        /// <summary>Re-evaluates the bindings of an element and of everything under it.</summary>
        public static void RefreshTree(UIElement root)
        {
            Refresh(root);
            foreach (var child in root.VisualChildren().ToList()) RefreshTree(child);
        }

        public static void Refresh(UIElement element)
        {
            foreach (var b in element.Bindings.ToList()) b.Update();
        }

        object Source()
        {
            if (_binding.Source != null) return _binding.Source;
            if (_binding.RelativeSource?.Mode == RelativeSourceMode.Self) return _target;
            if (_binding.ElementName != null) return _host.FindName(_binding.ElementName);
            // A binding of DataContext itself reads the parent's context.
            if (_property == nameof(FrameworkElement.DataContext) && _target == _host) return (_host.VisualParent as FrameworkElement)?.DataContext;
            return _host.DataContext;
        }

        public void Update()
        {
            foreach (var w in _watched) w.PropertyChanged -= OnSourceChanged;
            _watched.Clear();

            object value = Source();
            var path = _binding.Path?.Path;
            if (!string.IsNullOrEmpty(path) && path != ".")
            {
                foreach (var part in path.Split('.'))
                {
                    if (value == null) break;
                    if (value is INotifyPropertyChanged npc) { npc.PropertyChanged += OnSourceChanged; _watched.Add(npc); }
                    var prop = value.GetType().GetProperty(part);
                    value = prop?.GetValue(value);
                    if (prop == null) { value = _binding.FallbackValue; break; }
                }
            }

            var targetProp = _target.GetType().GetProperty(_property);
            if (targetProp == null || !targetProp.CanWrite) return;
            if (_binding.Converter != null)
                value = _binding.Converter.Convert(value, targetProp.PropertyType, _binding.ConverterParameter, _binding.ConverterLanguage ?? "");
            if (value == null && _binding.TargetNullValue != null) value = _binding.TargetNullValue;
            // A DataContext bound to what it already is (RelativeSource Self) is not set again: that would refresh this binding without end.
            if (_property == nameof(FrameworkElement.DataContext) && value != null && Equals(targetProp.GetValue(_target), value)) return;
            if (value == null)
            {
                var type = targetProp.PropertyType;
                targetProp.SetValue(_target, type.IsValueType ? Activator.CreateInstance(type) : null);
            }
            else if (XamlValues.TryConvert(value, targetProp.PropertyType, out var converted))
                targetProp.SetValue(_target, converted);
        }

        void OnSourceChanged(object sender, PropertyChangedEventArgs e) => Host.Post(Update);
    }
}
