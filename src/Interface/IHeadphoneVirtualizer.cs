using System;
namespace LanroNo.Interface
{
    public interface IHeadphoneVirtualizer : IDisposable
    {
        void Dispose();
        /// <summary>
        /// get headphone virtualizer's mode.
        /// </summary>
        AudioFxSettings.HeadphoneVirtualizerMode GetMode();
        /// <summary>
        /// Check this before setting the automatic mode.
        /// </summary>
        bool IsAutomaticModeSupported();
        /// <summary>
        /// set virtualizer mode.
        /// </summary>
        void SetMode(AudioFxSettings.HeadphoneVirtualizerMode mode);
    }
}
