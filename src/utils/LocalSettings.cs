/*
 * Stores per-output equalizer state in the application's isolated storage settings. Each audio
 * output has its own key that holds an EQItem, with one extra key for the last connected device
 * and a marker key. InitAllKeys seeds these keys once and uses the marker to skip later runs.
 * SetKey adds or overwrites a value and saves right away. The typed getters return null, -1 or
 * false when a key is absent.
 */
using AudioFxSettings;
using System;
using System.IO.IsolatedStorage;
namespace LanroNo.utils
{
    public class LocalSettings
    {
        private static IsolatedStorageSettings appSettings = IsolatedStorageSettings.ApplicationSettings;

        internal const string KEYUNKNOWN = "unknown";
        internal const string KEYSPEAKER = "_DeviceLoudspeaker";
        internal const string KEYHEADPHONES = "_WiredHeadphones";
        internal const string KEYHEADSET = "_WiredHeadset";
        internal const string KEYBT = "_Bluetooth";
        internal const string KEYUSECASENOTSUPPORTED = "_UseCaseNotSupported";

        /// <summary>
        /// The order matters: a cast AudioOutput indexes this array directly, so output 1 selects
        /// "_DeviceLoudspeaker".
        /// </summary>
        internal static string[] storedDeviceKeys = {
            KEYUNKNOWN,
            KEYSPEAKER,
            KEYHEADPHONES,
            KEYHEADSET,
            KEYBT,
            KEYUSECASENOTSUPPORTED
        };
        internal const string LASTCONNECTEDDEVICE = "LastConnectedDevice";
        internal const string KEYSINITIALIZED = "AllKeysInited";
        public static void InitAllKeys()
        {
            // The marker is stored as an empty string, so the test is against null rather than
            // IsNullOrEmpty.
            if (GetStringValue(KEYSINITIALIZED) != null)//Checked already
                return;
            try
            {
                for (int i = 0; i < storedDeviceKeys.Length; i++)
                {
                    SetKey(storedDeviceKeys[i], new EQItem());
                }
                SetKey(LASTCONNECTEDDEVICE, new EQItem());
                // The marker is written last, so it exists only after every device key has been
                // seeded.
                SetKey(KEYSINITIALIZED, string.Empty);
            }
            catch (Exception x)
            {
                Logging.LogError(x.Message);
                // Removing the marker makes the next call seed all keys again after a failure.
                DeleteKey(KEYSINITIALIZED);
            }
        }
        public static void SetLastConnectedDevice(EQItem aItem)
        {
            SetKey(LASTCONNECTEDDEVICE, aItem);
        }
        public static void SetConnectedDevice(AudioOutput output, EQItem aItem)
        {
            // Nothing is saved for outputs that App reports as unsupported.
            if (App.IsCurrentConnectedDeviceSupported(output))
                SetKey(storedDeviceKeys[(int)output], aItem);
        }
        public static string GetDeviceInString(int index)
        {
            // Out-of-range indexes give an empty string, which IsCurrentConnectedDeviceStored
            // treats as not stored.
            if (index < 0 || index >= storedDeviceKeys.Length)
                return string.Empty;
            return storedDeviceKeys[index];
        }
        public static bool IsCurrentConnectedDeviceStored(AudioOutput output)
        {
            String key = GetDeviceInString((int)output);
            var eqItem = GetValue(key);
            if (string.IsNullOrEmpty(key) || eqItem == null)
                return false;
            return true;
        }
        internal static void SetKey<T>(string key, T value)
        {
            if (String.IsNullOrEmpty(key) || appSettings == null)
            {
                Logging.LogError("key is null");
                return;
            }
            // Only EQItem, int, string and bool are accepted; any other T returns without storing
            // or saving. Each branch first creates the key with a default value, then overwrites
            // it through the indexer.
            if (typeof(T) == typeof(EQItem))
            {
                if (!IsKeyAvailable(key))
                    appSettings.Add(key, new EQItem());
                appSettings[key] = value;
            }
            else if (typeof(T) == typeof(int))
            {
                if (!IsKeyAvailable(key))
                    appSettings.Add(key, default(int));
                appSettings[key] = value;
            }
            else if (typeof(T) == typeof(string))
            {
                if (!IsKeyAvailable(key))
                    appSettings.Add(key, string.Empty);
                appSettings[key] = value;
            }
            else if (typeof(T) == typeof(Boolean))
            {
                if (!IsKeyAvailable(key))
                    appSettings.Add(key, default(Boolean));
                appSettings[key] = value;
            }
            else
                return;
            try
            {
                // A failed save is only logged, and the value stays in the in-memory settings.
                appSettings.Save();
            }
            catch (Exception e)
            {
                AudioSettingsDebugger.Log("ex: " + e.Message);
            }
        }
        public static EQItem GetLastConnectedDevice()
        {
            return GetValue(LASTCONNECTEDDEVICE);
        }
        public static EQItem GetValue(string key)
        {
            if (!IsKeyAvailable(key))
                return null;
            EQItem value;
            if (!appSettings.TryGetValue(key, out value))
                return null;
            else
                return value;
        }
        public static int GetIntValue(string key)
        {
            // -1 means absent, so a stored -1 looks the same as a missing key.
            if (!IsKeyAvailable(key))
                return -1;
            int value;
            if (!appSettings.TryGetValue(key, out value))
                return -1;
            else
                return value;
        }
        public static bool GetBoolValue(string key)
        {
            if (!IsKeyAvailable(key))
                return false;
            bool value;
            if (!appSettings.TryGetValue(key, out value))
                return false;
            else
                return value;
        }
        public static string GetStringValue(string key)
        {
            if (!IsKeyAvailable(key))
                return null;
            string value;
            if (!appSettings.TryGetValue(key, out value))
                return null;
            else
                return value;
        }
        public static void DeleteKey(string key)
        {
            // Missing keys are a no-op; a removal is saved immediately.
            if (!IsKeyAvailable(key) || String.IsNullOrEmpty(key) || appSettings == null)
                return;
            appSettings.Remove(key);
            appSettings.Save();
        }
        private static bool IsKeyAvailable(string key)
        {
            // Null or empty keys and missing settings count as unavailable, so every getter falls
            // back to its default.
            if ((String.IsNullOrEmpty(key)) || appSettings == null)
                return false;
            if (!appSettings.Contains(key))
                return false;
            return true;
        }
    }
}
