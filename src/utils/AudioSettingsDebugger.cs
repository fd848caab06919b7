using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace LanroNo.utils
{
    /// <summary>
    /// Debug tracing of the audio settings and the pages.
    /// </summary>
    public static class AudioSettingsDebugger
    {
        public enum LogTiming
        {
            Enter,
            Exit
        }

        public static void Log(string text)
        {
            Debug.WriteLine(text);
        }

        /// <summary>
        /// Names the calling method and whether it is entered or left.
        /// </summary>
        public static void LogWhen(LogTiming timing, [CallerMemberName] string caller = "")
        {
            Debug.WriteLine(timing + " " + caller);
        }
    }
}
