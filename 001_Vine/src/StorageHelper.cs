/*
 * Gives typed get, set and delete access to the app's local settings, and the R-prefixed methods
 * do the same against roaming settings. Both containers are fetched when a StorageHelper is
 * constructed. Reads return default(T) for a missing key. A stored value of another type fails the
 * cast and throws. Writes and deletes swallow every exception, so their failures are silent.
 */
using Windows.Storage;

namespace Vine
{
    class StorageHelper
    {
        ApplicationDataContainer Settings = ApplicationData.Current.LocalSettings;
        ApplicationDataContainer SettingsR = ApplicationData.Current.RoamingSettings;
        public T GetKeyValue<T>(string id)
        {
            if (Settings.Values.ContainsKey(id))
            {
                // This is an unboxing cast, so an int stored under id and read as long throws
                // InvalidCastException. A missing key yields 0 or null, which looks the same as a
                // stored default.
                return (T)Settings.Values[id];
            }

            return default(T);
        }

        public void SetKeyValue<T>(string id, T value)
        {
            try
            {
                // An unsupported value type makes the assignment throw, and the empty catch hides
                // it. If the key existed, it was already removed, so it ends up absent.
                if (Settings.Values.ContainsKey(id))
                {
                    Settings.Values.Remove(id);
                    Settings.Values[id] = value;
                }
                else
                {
                    Settings.Values[id] = value;
                }
            }
            catch (System.Exception) { };
        }

        /// <summary>
        /// Deleting a key that is not present does nothing.
        /// </summary>
        public void DeleteKeyValue(string id)
        {
            try
            {
                if (Settings.Values.ContainsKey(id))
                {
                    Settings.Values.Remove(id);
                }
            }
            catch (System.Exception) { };
        }


        // ROAMING STATE
        public T RGetKeyValue<T>(string id)
        {
            // Roaming reads follow the same cast and default rules as GetKeyValue.
            if (SettingsR.Values.ContainsKey(id))
            {
                return (T)SettingsR.Values[id];
            }

            return default(T);
        }

        /// <summary>
        /// Uses the same remove-then-assign steps and silent failure as SetKeyValue, applied to the
        /// roaming container.
        /// </summary>
        public void RSetKeyValue<T>(string id, T value)
        {
            try
            {
                if (SettingsR.Values.ContainsKey(id))
                {
                    SettingsR.Values.Remove(id);
                    SettingsR.Values[id] = value;
                }
                else
                {
                    SettingsR.Values[id] = value;
                }
            }
            catch (System.Exception) { };
        }

        public void RDeleteKeyValue(string id)
        {
            try
            {
                if (SettingsR.Values.ContainsKey(id))
                {
                    SettingsR.Values.Remove(id);
                }
            }
            catch (System.Exception) { };
        }
    }
}
