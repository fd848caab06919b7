/*
 * Implements the headphone virtualization interface with no behaviour: both queries return false,
 * and both setters and Dispose do nothing. Nothing in this class assigns the static Instance, so
 * it stays null.
 */
using AudioFxSettings;

namespace LanroNo.Interface
{
    public class HeadphoneVirtualizationProxy : IHeadphoneVirtualization, System.IDisposable
    {
        private static HeadphoneVirtualizationProxy instance;
        public static HeadphoneVirtualizationProxy Instance { get { return instance; } }


        public void Dispose()
        {
        }

        public bool IsEnabledForMovie()
        {
            return false;
        }

        public bool IsEnabledForMusic()
        {
            return false;
        }

        public void SetEnabledForMovie(bool enabled)
        {
        }

        public void SetEnabledForMusic(bool enabled)
        {
        }
    }
}
