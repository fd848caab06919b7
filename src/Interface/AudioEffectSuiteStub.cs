/*
 * Provides one shared suite object that maps a platform to a suite type and hands out effect
 * objects based on platform, output and headphone feature. Callers set the output and call
 * SetSuiteType, and the Get methods then read those fields. Each Get method returns a shared
 * effect instance, or null where the combination offers no such effect. Dispose clears the type
 * and platform and drops the shared instance, so the next Instance access builds a fresh object.
 */
using System;
using AudioFxSettings;

namespace LanroNo.Interface
{
    public sealed class AudioEffectSuiteStub : IAudioEffectSuite,IDisposable
    {           
        private static AudioEffectSuiteStub instance;
        private AudioEffectSuiteType suiteType;
        private AudioHeadPhoneFeature feature;
        private AudioEffectSettingsStub.PlatformType platform;
        /// <summary>
        /// Created lazily on first access. After Dispose, the next access creates a new object
        /// whose output is back to Headphone.
        /// </summary>
        public static AudioEffectSuiteStub Instance 
        {
            get
            {
                if (instance == null)
                {
                    instance = new AudioEffectSuiteStub();
                }
                return instance;
            }
        }

        /// <summary>
        /// Only stores the output, because availability is decided when a Get method runs, so
        /// calling this before or after SetSuiteType gives the same results.
        /// </summary>
        public void SetOutput(AudioFxSettings.AudioOutput ot)
        {
            this.output = ot;
        }


        /// <summary>
        /// Platforms other than Apollo, Blue and BlueLowEnd give SuiteNone, but the platform itself
        /// is still stored and drives the Get methods. For example, SetSuiteType(Blue) yields
        /// Suite2011 with the Virtualizer feature.
        /// </summary>
        public void SetSuiteType(AudioEffectSettingsStub.PlatformType plat, AudioHeadPhoneFeature f = AudioHeadPhoneFeature.Virtualizer)
        {
            switch (plat)
            {
                case AudioEffectSettingsStub.PlatformType.Apollo: this.suiteType = AudioEffectSuiteType.Suite2010;
                    break;
                case AudioEffectSettingsStub.PlatformType.Blue : this.suiteType = AudioEffectSuiteType.Suite2011;
                    break;
                case AudioEffectSettingsStub.PlatformType.BlueLowEnd: this.suiteType = AudioEffectSuiteType.Suite2011LowEnd;
                    break;
                default:this.suiteType = AudioEffectSuiteType.SuiteNone;
                    break;
            }
            this.platform = plat;
            this.SetHeadphoneFeature(f);
        }

        private void SetHeadphoneFeature(AudioHeadPhoneFeature f)
        {
            this.feature = f;
        }
             

        private AudioOutput output = AudioOutput.Headphone;

        private AudioEffectSuiteStub() { }

        public void Dispose()
        {
            this.suiteType = AudioEffectSuiteType.SuiteNone;
            this.platform = AudioEffectSettingsStub.PlatformType.Unknown;
            instance = null;
        }

        public IDolbyHeadphone GetDolbyHeadphone()
        {
            // Only Apollo with HeadsetSPDIF or Headphone output returns the shared Dolby headphone
            // object, and every other case returns null.
            if (this.platform == AudioEffectSettingsStub.PlatformType.Apollo)
            {
                if (this.output == AudioOutput.HeadsetSPDIF || this.output == AudioOutput.Headphone)
                {
                    return DolbyHeadphoneStub.Instance;
                }
            }
            return null;
        }

        public IGraphicEqualizer GetGraphicEqualizer()
        {
            return GraphicEqualizerStub.Instance;
        }

        public IHeadphoneVirtualizer GetHeadphoneVirtualizer()
        {
            // Apollo never gets a virtualizer, and any feature other than Virtualizer gives null.
            // Blue accepts HeadsetSPDIF, Headphone or HeadsetMono, while BlueLowEnd accepts only
            // the first two. A match tags the shared virtualizer with its platform, so BlueLowEnd
            // with HeadsetMono returns null.
            if (this.platform != AudioEffectSettingsStub.PlatformType.Apollo)
            {
                if (this.feature != AudioHeadPhoneFeature.Virtualizer)
                {
                    return null;
                }
                if (this.platform  == AudioEffectSettingsStub.PlatformType.Blue)
                {
                    if (this.output == AudioOutput.HeadsetSPDIF || this.output == AudioOutput.Headphone || this.output == AudioOutput.HeadsetMono)
                    {
                        HeadphoneVirtualizerStub hvs = HeadphoneVirtualizerStub.Instance;
                        hvs.SetPlatform(AudioEffectSettingsStub.PlatformType.Blue);
                        return hvs;
                    }
                }
                if (this.platform == AudioEffectSettingsStub.PlatformType.BlueLowEnd)
                {
                    if (this.output == AudioOutput.HeadsetSPDIF || this.output == AudioOutput.Headphone )
                    {
                        HeadphoneVirtualizerStub hvs = HeadphoneVirtualizerStub.Instance;
                        hvs.SetPlatform(AudioEffectSettingsStub.PlatformType.BlueLowEnd);
                        return hvs;
                    }
                }
            
            }
            return null;
        }

        public IMovieDialogEnhancer GetMovieDialogEnhancer()
        {
      
                // Only the Blue platform gets the dialog enhancer.
                if (this.platform == AudioEffectSettingsStub.PlatformType.Blue)
                {
                    return MovieDialogEnhancerStub.Instance;
                }
            return null;
        }




        public AudioEffectSuiteType GetSuiteType()
        {
            return this.suiteType;
        }

        public IVolumeLeveler GetVolumeLeveler()
        {

                // Returned for every platform except BlueLowEnd, including Unknown after Dispose.
                if (this.platform != AudioEffectSettingsStub.PlatformType.BlueLowEnd)
                {
                    return VolumeLevelerStub.Instance;
                }
         return null;
        }
    }
}
