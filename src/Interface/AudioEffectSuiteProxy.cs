/*
 * Wraps one audio effect suite behind the suite interface and hands out each effect through its
 * own proxy. Create replaces the shared Instance with a proxy over the given suite and ignores
 * null. Each getter disposes the effect it fetched on the previous call, fetches a new one from
 * the suite, wraps it with that effect proxy's Create and returns the proxy's shared Instance.
 * After Dispose the getters return null and GetSuiteType returns the default value.
 */
using AudioFxSettings;

namespace LanroNo.Interface
{
    public sealed class AudioEffectSuiteProxy : IAudioEffectSuite, System.IDisposable
    {
        /// <summary>
        /// The wrapped suite. It becomes null after Dispose, and every getter checks it.
        /// </summary>
        private AudioEffectSuite ae;

        /// <summary>
        /// Each field holds the last effect its getter fetched, so the next call to that getter can
        /// dispose it first.
        /// </summary>
        private DolbyHeadphone dh;
        private GraphicEqualizer gEQ;
        private MovieDialogEnhancer me;
        private VolumeLeveler vl;
        private HeadphoneVirtualizer ver;

        private static AudioEffectSuiteProxy instance;
        public static AudioEffectSuiteProxy Instance { get { return instance; } }
        
        private AudioEffectSuiteProxy(AudioEffectSuite audioSuite)
        {
            ae = audioSuite;
        }
        public static void Create(AudioEffectSuite audioSuite)
        {
            // A null suite leaves any existing Instance in place.
            if (audioSuite == null)
                return;
            if (instance != null)
            {
                instance = null;
            }
            instance = new AudioEffectSuiteProxy(audioSuite);
        }
        /// <summary>
        /// Disposes the suite, after which every getter returns null, and clears the shared
        /// instance when it is this proxy.
        /// </summary>
        public void Dispose()
        {
            if (ae != null)
            {
                ae.Dispose();
                ae = null;
            }
            // Clears the shared instance only if it is still this proxy, so disposing an older,
            // replaced proxy doesn't drop a newer one.
            if (instance == this)
                instance = null;
        }

        public IDolbyHeadphone GetDolbyHeadphone()
        {
            if (ae != null)
            {
                // The previous headphone object is disposed before a new one is fetched, so a
                // proxy returned by an earlier call now wraps a disposed object.
                if (dh != null)
                    dh.Dispose();

                dh = ae.GetDolbyHeadphone();

                if (dh != null)
                {
                    DolbyHeadphoneProxy.Create(dh);
                    // The shared proxy instance now wraps the object that was just fetched.
                    return DolbyHeadphoneProxy.Instance;
                }
            }
            return null;
        }
        public IGraphicEqualizer GetGraphicEqualizer()
        {
            if (ae != null)
            {
                if (gEQ != null)
                    gEQ.Dispose();
                gEQ = ae.GetGraphicEqualizer();
                if (gEQ != null)
                {
                    GraphicEqualizerProxy.Create(gEQ);
                    return GraphicEqualizerProxy.Instance;
                }
            }
            return null;
        }
        public IHeadphoneVirtualizer GetHeadphoneVirtualizer()
        {
            if (ae != null)
            {
                if (ver != null)
                    ver.Dispose();
                ver = ae.GetHeadphoneVirtualizer();
                if (ver != null)
                {
                    HeadphoneVirtualizerProxy.Create(ver);
                    return HeadphoneVirtualizerProxy.Instance;
                }
            }
            return null;
        }
        public IMovieDialogEnhancer GetMovieDialogEnhancer()
        {
            if (ae != null)
            {
                if (me != null)
                    me.Dispose();

                me = ae.GetMovieDialogEnhancer();
                if (me != null)
                {
                    MovieDialogEnhancerProxy.Create(me);
                    return MovieDialogEnhancerProxy.Instance;
                }
            }
            return null;
        }
        public AudioEffectSuiteType GetSuiteType()
        {
            if (ae != null)
            {
                return ae.GetSuiteType();
            }
            // Without a suite, the default enum value is returned instead of an error.
            return default(AudioEffectSuiteType);
        }
        public IVolumeLeveler GetVolumeLeveler()
        {
            if (ae != null)
            {
                if (vl != null)
                    vl.Dispose();

                vl = ae.GetVolumeLeveler();

                if (vl != null)
                {
                    VolumeLevelerProxy.Create(vl);
                    return VolumeLevelerProxy.Instance;
                }
            }
            return null;
        }
    }
}
