/*
 * Controls headphone virtualization separately for movie and music content, each with its own
 * enabled flag and query.
 */
using System;

namespace LanroNo.Interface
{
    public interface IHeadphoneVirtualization : IDisposable
    {
        void Dispose();

        bool IsEnabledForMovie();

        bool IsEnabledForMusic();

        void SetEnabledForMovie(bool enabled);

        void SetEnabledForMusic(bool enabled);
    }

}
