// Stand-in for WinPRTAudioComponent, the phone's native component that reads and writes the
// device registry and writes the event log. The registry is kept in memory for the process.
using System;
using System.Collections.Generic;

namespace WinPRTAudioComponent
{
    public sealed class CWinPRTAudioComponent
    {
        /// <summary>The device registry, shared by every instance: values by key and name.</summary>
        public static readonly Dictionary<string, int> Values = new Dictionary<string, int>();

        private static string Path(string key, string name)
        {
            return key + "|" + name;
        }

        public bool RegistryValueExists(string key, string name)
        {
            return Values.ContainsKey(Path(key, name));
        }

        /// <summary>A missing value reads -1.</summary>
        public int GetRegistryValue(string key, string name)
        {
            int value;
            return Values.TryGetValue(Path(key, name), out value) ? value : -1;
        }

        public bool SetRegistryValue(string key, string name, int value)
        {
            Values[Path(key, name)] = value;
            return true;
        }
    }

    /// <summary>The event log: each line goes to standard error with its level.</summary>
    public sealed class CETWLogging
    {
        private static readonly CETWLogging instance = new CETWLogging();

        public static CETWLogging Instance()
        {
            return instance;
        }

        public void LogInfo(string text) { Console.Error.WriteLine("info: " + text); }
        public void LogWarning(string text) { Console.Error.WriteLine("warning: " + text); }
        public void LogError(string text) { Console.Error.WriteLine("error: " + text); }
    }
}
