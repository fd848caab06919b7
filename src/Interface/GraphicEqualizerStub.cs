/*
 * Supplies one shared equalizer object that reports seven bands with continuous adjustment,
 * answers every frequency and level query with zero and ignores band writes. It keeps only the
 * enabled flag. Dispose drops the shared reference, so the next Instance access yields a disabled
 * equalizer.
 */
using System;

namespace LanroNo.Interface
{
    public class GraphicEqualizerStub : IGraphicEqualizer, IDisposable
    {
        private bool isEnabled = false;
        private static GraphicEqualizerStub instance;
        public static GraphicEqualizerStub Instance 
        { 
            get
            {
                if (instance==null)
                {
                    instance = new GraphicEqualizerStub();
                }

                return instance;
            }
        }


        private GraphicEqualizerStub() { }
        public void Dispose()
        {
            instance = null;
        }

        public int GetBandCenterFrequency(int band)
        {
 	        return  0;
        }

        public int GetBandLevel(int band)
        {
           return  0;
        }

        public int GetMaxBandLevel()
        {
 	        return  0;
        }

        public int GetMinBandLevel()
        {
            return 0;
        }

        public int GetNumberOfBands()
        {
            return 7;
        }

        public bool IsContinuousAdjustmentSupported()
        {
            return true;
        }

        public bool IsEnabled()
        {
            return this.isEnabled;
        }

        /// <summary>
        /// Level writes are discarded, so GetBandLevel keeps returning zero for any band, including
        /// indexes beyond the seven reported.
        /// </summary>
        public void SetBandLevel(int band, int level)
        {
        }

        public void SetBandLevels(int[] bands)
        {}

        public void SetEnabled(bool enabled)
        {
            this.isEnabled = enabled;
        }
    }
}
