using System.Globalization;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;

namespace Vine.Framework
{
    /// <summary>
    /// Helpers the capture view calls on numbers and resources.
    /// </summary>
    public static class ValueExtensions
    {
        public static string ToStringInvariantCulture(this int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The brush as the dark theme has it: from the dictionary's "Dark" theme dictionary when that has the key,
        /// else from the dictionary itself; null when neither has it.
        /// </summary>
        public static Brush DarkResource(this ResourceDictionary resources, string key)
        {
            object dark, value;
            if (resources.ThemeDictionaries.TryGetValue("Dark", out dark) && ((ResourceDictionary)dark).TryGetValue(key, out value))
                return (Brush)value;
            return resources.TryGetValue(key, out value) ? (Brush)value : null;
        }
    }
}
