using System.Windows;
using AudioFxSettings;
using LanroNo.Interface;
using LanroNo.utils;

namespace LanroNo
{
    public partial class App : Application
    {
        /// <summary>
        /// True on a device; on the emulator the app simulates its Blue platform instead of the
        /// audio effect service.
        /// </summary>
        public static bool IsReal { get; private set; }

        public static RegistryAccess Registry { get; private set; }

        public static AudioSettings AudioSettings { get; private set; }

        public static AudioHeadPhoneFeature HeadPhoneFeature { get; private set; }

        public static bool IsAudioLevelingSupported { get; private set; }

        public static bool IsDialogEnhancerSupported { get; private set; }

        public static string CurrentScreen { get; set; }

        public App()
        {
            InitializeComponent();

            IsReal = Microsoft.Devices.Environment.DeviceType == Microsoft.Devices.DeviceType.Device;
            if (!IsReal)
            {
                AudioEffectSettingsStub.PresetPlatform(AudioEffectSettingsStub.PlatformType.Blue);
            }

            Registry = new RegistryAccess();
            AudioSettings = new AudioSettings(IsReal);
            HeadPhoneFeature = AudioSettings.GetHeadphoneFeature();
            IsAudioLevelingSupported = AudioSettings.IsAudioLevelingSupported();
            IsDialogEnhancerSupported = AudioSettings.IsDialogueEnhancementSupported();
        }

        /// <summary>
        /// An output is supported when the audio settings found an effect suite for it at start.
        /// </summary>
        public static bool IsCurrentConnectedDeviceSupported(AudioOutput output)
        {
            return AudioSettings.SupportedDevices.Contains((int)output);
        }

        public static void AnalyticsUserLog(string text)
        {
            Nokia.Analytics.AnalyticsService.LogUserEvent(text);
        }
    }
}
