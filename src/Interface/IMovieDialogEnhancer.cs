/*
 * Toggles the movie dialog enhancer and reports whether it is enabled.
 */
using System;

namespace LanroNo.Interface
{
    public interface IMovieDialogEnhancer : IDisposable
    {
        void Dispose();

        bool IsEnabled();

        void SetEnabled(bool enabled);
    }
}
