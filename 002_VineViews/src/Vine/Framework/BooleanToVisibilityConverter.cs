/*
 * Converts between bool and Visibility for XAML bindings, in both directions.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Vine.Framework
{
    /// <summary>
    /// Shows an element for true and collapses it for false.
    /// </summary>
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Any value that is not a bool, including null, collapses the element.
            return value is bool && (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // Any value that is not a Visibility, including null, converts back to false.
            return value is Visibility && (Visibility)value == Visibility.Visible;
        }
    }
}
