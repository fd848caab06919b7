/*
 * Provides the audio-effect settings and suites for a preset platform. PresetPlatform must run
 * first: it sets the static platform and headphone feature, and both Instance and GetSuite throw
 * InvalidOperationException while the platform is Unknown. SetActiveOutput stores the chosen
 * output and raises OutputChanged only when the value actually changes. GetSuite releases any
 * suite it handed out before, then configures the suite singleton with the platform, the feature
 * and the requested output. Dispose clears the static state, so PresetPlatform has to be called
 * again before the next use.
 */
using System;
using System.Collections.Generic;
using AudioFxSettings;
using LanroNo.Interface;
namespace LanroNo.Interface
{
    public sealed partial class AudioEffectSettingsStub : IAudioEffectSettings
    {
        public enum PlatformType
        {
            Unknown = 0,
            Apollo = 1,
            Blue = 2,
            BlueLowEnd = 3,
        }

        /// <summary>
        /// Both members share the value 2, so headphones and headset cannot be told apart here;
        /// SetActiveOutput likewise turns output 3 into 2 on this platform.
        /// </summary>
        public enum ApolloDevices
        {
            headphones = 2,
            headset = 2,
        }

        public enum BlueDevices
        {
            speak = 1,
            headphones = 2,
            headset = 3,
            bluetooth = 4,
        }

        public enum BlueLowEndDevices
        {
            speak = 1,
            headphones = 2,
            headset = 3,
        }
        private AudioEffectSuiteStub stub = null;
        private static PlatformType platform = PlatformType.Unknown;
        /// <summary>
        /// Static and shared by every instance; it keeps the enum's default value until
        /// PresetPlatform assigns it.
        /// </summary>
        private static AudioHeadPhoneFeature feature;
        private static AudioEffectSettingsStub instance = null;
        private AudioFxSettings.AudioOutput output = AudioOutput.Handset;
        private AudioEffectSettingsStub() { }
        public static void PresetPlatform(PlatformType p, AudioHeadPhoneFeature f = AudioHeadPhoneFeature.Virtualizer)
        {
            platform = p;
            if (p == PlatformType.Blue || p == PlatformType.BlueLowEnd)
            {
                // On Blue platforms a DolbyHeadPhone request is ignored and the earlier feature is
                // kept; Apollo always gets DolbyHeadPhone, whatever f is, and Unknown leaves the
                // feature alone.
                if (f != AudioHeadPhoneFeature.DolbyHeadPhone)
                    feature = f;
            }
            else if (p == PlatformType.Apollo)
                feature = AudioHeadPhoneFeature.DolbyHeadPhone;
        }
        private EventHandler<object> outputChanged;
        public event EventHandler<object> OutputChanged
        {
            add
            {
                // Lock-free subscribe: if another thread replaces the delegate between the read
                // and the CompareExchange, the returned value differs from expected and the
                // combine is retried against the new list.
                EventHandler<object> expected;
                EventHandler<object> current = outputChanged;
                do
                {
                    expected = current;
                    EventHandler<object> combined = (EventHandler<object>)Delegate.Combine(expected, value);
                    current = System.Threading.Interlocked.CompareExchange(ref outputChanged, combined, expected);
                }
                while (expected != current);
            }
            // Same retry loop as add, using Delegate.Remove instead of Combine.
            remove
            {
                EventHandler<object> expected;
                EventHandler<object> current = outputChanged;
                do
                {
                    expected = current;
                    EventHandler<object> remaining = (EventHandler<object>)Delegate.Remove(expected, value);
                    current = System.Threading.Interlocked.CompareExchange(ref outputChanged, remaining, expected);
                }
                while (expected != current);
            }
        }
        void RelayOutputChanged<TEventArgs>(object sender, TEventArgs e)
        {
            if (this.outputChanged != null)
            {
                this.outputChanged(sender, e);
            }
        }

        public static AudioEffectSettingsStub Instance
        {
            get
            {
                // Refuses to create or return the singleton until PresetPlatform has chosen a
                // platform.
                if (platform == PlatformType.Unknown)
                    throw new InvalidOperationException("platform cant be unknow, call PresetPlatform first");
                if (instance == null)
                    instance = new AudioEffectSettingsStub();
                return instance;
            }
        }
        public void SetActiveOutput(int ot)
        {
            // Values outside 0..5 are ignored silently, with no change and no event.
            if (ot < 0 || ot > 5)
                return;
            // Example: on Apollo a request for 3 is stored as 2, so switching between 3 and 2
            // raises no event.
            if (platform == PlatformType.Apollo && ot == 3)
                ot = 2;//Headphones
            var n = (AudioOutput)ot;
            if (this.output != n)
            {
                this.output = n;
                // Subscribers get a null sender and null args; they have to call GetActiveOutput
                // to learn the new value.
                this.RelayOutputChanged<object>(null, null);
            }
        }
        public void RegisterEvent()
        {
        }
        public void DeregisterEvent()
        {
        }
        public IAudioEffectSuite GetSuite(AudioOutput ot)
        {
            if (platform == PlatformType.Unknown)
                throw new InvalidOperationException("platform cant be unknow, call PresetPlatform first");
            // Returns null for outputs the platform does not support, and leaves the current suite
            // in place.
            if (!IsDeviceSupported(ot))
                return null;
            // The earlier suite is disposed before the singleton is fetched and configured again.
            if (stub != null)
            {
                stub.Dispose();
                stub = null;
            }
            stub = AudioEffectSuiteStub.Instance;
            stub.SetSuiteType(platform, feature);
            stub.SetOutput(ot);
            return stub;
        }
        public AudioFxSettings.AudioOutput GetActiveOutput()
        {
            return output;
        }
        public void Dispose()
        {
            if (stub != null)
                stub.Dispose();
            // Resets the static platform, so Instance and GetSuite throw until PresetPlatform is
            // called again; clearing instance makes the next Instance call build a new object.
            platform = PlatformType.Unknown;
            output = AudioOutput.Handset;
            instance = null;
        }
    }
}
