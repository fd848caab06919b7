/*
 * A lazily created singleton that keeps the IMovieDialogEnhancer on/off state in memory. IsEnabled
 * returns whatever SetEnabled last stored, which is false on a new instance.
 */
using System;
using LanroNo.Interface;
using LanroNo.Controls;
using LanroNo.RESX;

namespace LanroNo.Interface
{
    public class MovieDialogEnhancerStub : IMovieDialogEnhancer, IDisposable
    {
        private bool isEnabled;
        private static MovieDialogEnhancerStub instance;

        static MovieDialogEnhancerStub()
        { }

        private MovieDialogEnhancerStub() { }

        public static MovieDialogEnhancerStub Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MovieDialogEnhancerStub();
                }
                return instance;
            }
        }

        public void Dispose()
        {
            // Clearing the flag here means a caller still holding the old reference also reads
            // false after disposal.
            isEnabled = false;
            instance = null;
        }

        public bool IsEnabled()
        {
            return isEnabled;
        }

        public void SetEnabled(bool enabled)
        {
            isEnabled = enabled;

        }
    }
}
