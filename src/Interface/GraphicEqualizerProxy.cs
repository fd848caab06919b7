/*
 * Wraps a graphic equalizer behind its interface and keeps the latest wrapper in a shared static
 * Instance, which each Create with a non-null equalizer replaces. Every band and level call passes
 * straight through to the equalizer. With no equalizer, the getters return 0 or false and the
 * setters do nothing.
 */
using AudioFxSettings;

namespace LanroNo.Interface
{
    // encapsulate Audio Effect Suite through interface for DI
    public class GraphicEqualizerProxy : IGraphicEqualizer, System.IDisposable
    {
        private GraphicEqualizer ge;

        private static GraphicEqualizerProxy instance;
        public static GraphicEqualizerProxy Instance { get { return instance; } }

        private GraphicEqualizerProxy(GraphicEqualizer gEQ)
        {
            if (ge != null)
            {
                ge.Dispose();
                ge = null;
            }

            ge = gEQ;
        }
        public static void Create(GraphicEqualizer gEQ)
        {
            if (gEQ == null)
                return;
            if (instance != null)
            {
                instance = null;
            }
            instance = new GraphicEqualizerProxy(gEQ);
        }
        /// <summary>
        /// Disposes the equalizer but keeps the reference, so later calls still reach the disposed
        /// object.
        /// </summary>
        public void Dispose()
        {
            if (ge != null)
            {
                ge.Dispose();
            }
        }
        /// <summary>
        /// Band numbering and level units are those of the wrapped equalizer. No range check is
        /// made here, so any band number reaches the equalizer as given.
        /// </summary>
        public int GetBandCenterFrequency(int band)
        {
            if (ge != null)
                return ge.GetBandCenterFrequency(band);
            return 0;
        }

        public int GetBandLevel(int band)
        {
            if (ge != null)
                return ge.GetBandLevel(band);
            return 0;
        }

        /// <summary>
        /// A 0 from the no-equalizer fallback looks the same as a real maximum of 0, so callers
        /// can't tell the two apart.
        /// </summary>
        public int GetMaxBandLevel()
        {
            if (ge != null)
                return ge.GetMaxBandLevel();
            return 0;
        }

        public int GetMinBandLevel()
        {
            if (ge != null)
                return ge.GetMinBandLevel();
            return 0;
        }

        public int GetNumberOfBands()
        {
            if (ge != null)
                return ge.GetNumberOfBands();
            return 0;
        }
        public bool IsContinuousAdjustmentSupported()
        {
            return (ge != null) && ge.IsContinuousAdjustmentSupported();
        }

        public bool IsEnabled()
        {
            return (ge != null) && ge.IsEnabled();
        }

        public void SetBandLevel(int band, int level)
        {
            if (ge != null)
                ge.SetBandLevel(band, level);
        }

        /// <summary>
        /// The array goes to the equalizer as given, and its length isn't checked against
        /// GetNumberOfBands here.
        /// </summary>
        public void SetBandLevels(int[] bands)
        {
            if (ge != null)
                ge.SetBandLevels(bands);
        }

        public void SetEnabled(bool enabled)
        {
            if (ge != null)
                ge.SetEnabled(enabled);
        }
    }
}
