/*
 * Returns one of two shared settings objects chosen by exact match on the type argument, or null
 * for any other type.
 */
namespace LanroNo.Interface
{
    public class AudioEffectSettingFactory
    {
        public static IAudioEffectSettings GetInstance<T>()
        {
            if (typeof(T) == typeof(AudioEffectSettingsProxy))
                return AudioEffectSettingsProxy.Instance;
            else if (typeof(T) == typeof(AudioEffectSettingsStub))
                return AudioEffectSettingsStub.Instance;
            else
                return null;
        }
    }
}
