/*
 * Toggles the volume leveler and reports whether it is enabled.
 */
using System;

namespace LanroNo.Interface
{
    public interface IVolumeLeveler : IDisposable
    {
        void Dispose();

        bool IsEnabled();

        void SetEnabled(bool enabled);
    }

}
