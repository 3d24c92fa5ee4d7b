using Windows.ApplicationModel.Resources;

namespace Vine.Framework
{
    /// <summary>
    /// The app's texts, from its string resources (Strings/en-US/Resources.resw).
    /// </summary>
    public static class ResourceHelper
    {
        public static string GetString(string key)
        {
            return ResourceLoader.GetForCurrentView().GetString(key);
        }
    }
}
