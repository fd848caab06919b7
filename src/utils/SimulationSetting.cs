/*
 * Holds simulation setting keys, loop factors and an automatic-support flag read from
 * LocalSettings when constructed.
 */
using AudioFxSettings;
namespace LanroNo.utils
{
    public class SimulationSetting
    {
        public static string KEYPLATFORM = "audioplatform";
        public static string KEYAUDIOFEATURE = "audiofeature";
        public static string KEYAUTOMATICORNOT = "automaticornot";
        internal int loopFactorPlatform;
        internal int loopFactorFeature;
        internal bool automaticSupported;
        /// <summary>
        /// Values start at one, so Blue is 2 and BlueLowEnd is 3.
        /// </summary>
        private enum PlatformTypeTest { apollo = 1, Blue, BlueLowEnd };
        private enum AudioHeadPhoneFeatureTest { VirtualSurround = 1, Virtualizer };
        public SimulationSetting()
        {
            // Only this flag is loaded; both loop factors stay at zero here.
            automaticSupported = LocalSettings.GetBoolValue(KEYAUTOMATICORNOT);
        }
    }
}
