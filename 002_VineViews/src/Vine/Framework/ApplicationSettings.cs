namespace Vine.Framework
{
    /// <summary>
    /// The app's settings. They are kept beside the signed-in user (AuthUserHelper.Data) and the
    /// local settings (StorageHelper) rather than in a store of their own.
    /// </summary>
    public class ApplicationSettings
    {
        private static ApplicationSettings _current;

        public static ApplicationSettings Current
        {
            get { return _current ?? (_current = new ApplicationSettings()); }
        }
    }
}
