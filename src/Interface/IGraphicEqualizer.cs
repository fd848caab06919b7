using System;

namespace LanroNo.Interface
{
    public interface IGraphicEqualizer : IDisposable
    {
        void Dispose();

        /// <summary>
        /// Band indexes run from zero to below GetNumberOfBands.
        /// </summary>
        int GetBandCenterFrequency(int band);

        int GetBandLevel(int band);

        /// <summary>
        /// Levels passed to SetBandLevel and SetBandLevels must lie between GetMinBandLevel and
        /// GetMaxBandLevel.
        /// </summary>
        int GetMaxBandLevel();

        int GetMinBandLevel();

        int GetNumberOfBands();

        /// <summary>
        /// Tells whether levels may be set to any value in range rather than fixed steps.
        /// </summary>
        bool IsContinuousAdjustmentSupported();

        bool IsEnabled();

        /// <summary>
        /// To set an EQ band level, the value should be between the min and the max.
        /// </summary>
        void SetBandLevel(int band, int level);

        /// <summary>
        /// To set the multiple band level's value, the value for each band should be between the min and max.
        /// </summary>
        void SetBandLevels(int[] bands);

        /// <summary>
        /// To enable an EQ setting.
        /// </summary>
        void SetEnabled(bool enabled);
    }
}
