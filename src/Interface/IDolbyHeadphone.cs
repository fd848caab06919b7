/*
 * Toggles Dolby headphone processing and reports whether it is enabled.
 */
using System;

namespace LanroNo.Interface
{
    public interface IDolbyHeadphone : IDisposable
    {
        void Dispose();

        bool IsEnabled();

        void SetEnabled(bool enabled);
    }
}
