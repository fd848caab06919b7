using System;
using AudioFxSettings;

namespace LanroNo.Interface
{
    public sealed partial class AudioEffectSettingsStub
    {
        /// <summary>
        /// An output is supported when its number is defined in the platform's device enum; no
        /// output is supported on an Unknown platform.
        /// </summary>
        internal static bool IsDeviceSupported(AudioOutput ot)
        {
            switch (platform)
            {
                case PlatformType.Apollo:
                    return Enum.IsDefined(typeof(ApolloDevices), (int)ot);
                case PlatformType.Blue:
                    return Enum.IsDefined(typeof(BlueDevices), (int)ot);
                case PlatformType.BlueLowEnd:
                    return Enum.IsDefined(typeof(BlueLowEndDevices), (int)ot);
                default:
                    return false;
            }
        }
    }
}
