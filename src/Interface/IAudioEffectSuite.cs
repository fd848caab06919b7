/*
 * Defines one audio effect suite that hands out interfaces for Dolby headphone, equalizer, dialog
 * enhancer, virtualizer and volume leveler, plus its suite type.
 */
using AudioFxSettings;
using System;
namespace LanroNo.Interface
{
    public interface IAudioEffectSuite : IDisposable
    {
        IDolbyHeadphone GetDolbyHeadphone();

        IGraphicEqualizer GetGraphicEqualizer();

        IMovieDialogEnhancer GetMovieDialogEnhancer();

        IHeadphoneVirtualizer GetHeadphoneVirtualizer();

        AudioFxSettings.AudioEffectSuiteType GetSuiteType();

        IVolumeLeveler GetVolumeLeveler();

        void Dispose();
    }

}
