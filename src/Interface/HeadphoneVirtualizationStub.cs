/*
 * Keeps one shared virtualization object with separate enabled flags for movie and music playback.
 * Each flag starts false and changes only through its own setter. Dispose drops the shared
 * reference, so the next Instance access creates a new object with both flags off.
 */
using System;

namespace LanroNo.Interface
{
    public class HeadphoneVirtualizationStub : IHeadphoneVirtualization, IDisposable
    {
        private static HeadphoneVirtualizationStub instance;
        private bool isMovieEnabled = false;
        private bool isMusicEnabled = false;
               
        
        public static HeadphoneVirtualizationStub Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new HeadphoneVirtualizationStub();
                }
                return instance;
            }
        }
        private HeadphoneVirtualizationStub() { }

        public void Dispose()
        {
            instance = null;
        }

        public bool IsEnabledForMovie()
        {
            return this.isMovieEnabled;
        }

        public bool IsEnabledForMusic()
        {
            return this.isMusicEnabled;
        }

        /// <summary>
        /// Setting the movie flag leaves the music flag untouched.
        /// </summary>
        public void SetEnabledForMovie(bool enabled)
        {
            this.isMovieEnabled = enabled;
        }

        public void SetEnabledForMusic(bool enabled)
        {
            this.isMusicEnabled = enabled;
        }
    }
}
