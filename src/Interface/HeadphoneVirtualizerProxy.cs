/*
 * Wraps a headphone virtualizer behind its interface and keeps the latest wrapper in a shared
 * static Instance, which each Create with a non-null virtualizer replaces. Mode calls pass through
 * to the virtualizer. With no virtualizer, GetMode reports OFF, automatic mode reads as
 * unsupported and SetMode does nothing.
 */
using AudioFxSettings;

namespace LanroNo.Interface
{
    // encapsulate Audio Effect Suite through interface for DI
    public class HeadphoneVirtualizerProxy : IHeadphoneVirtualizer, System.IDisposable
    {
        private HeadphoneVirtualizer headVer = null;

        private static HeadphoneVirtualizerProxy instance;
        public static HeadphoneVirtualizerProxy Instance { get { return instance; } }
        
        private HeadphoneVirtualizerProxy(HeadphoneVirtualizer hvl)
        {
            headVer = hvl;
        }
        public static void Create(HeadphoneVirtualizer hvl)
        {
            if (hvl == null)
                return;
            if (instance != null)
            {
                instance = null;
            }
            instance = new HeadphoneVirtualizerProxy(hvl);
        }
        /// <summary>
        /// Disposes the virtualizer but keeps the reference, so later calls still reach the
        /// disposed object.
        /// </summary>
        public void Dispose()
        {
            if (headVer != null)
            {
                headVer.Dispose();
            }
        }
        public HeadphoneVirtualizerMode GetMode()
        {
            if (headVer != null)
                return headVer.GetMode();
            return HeadphoneVirtualizerMode.OFF;
        }
        public bool IsAutomaticModeSupported()
        {
            return (headVer != null) && headVer.IsAutomaticModeSupported();
        }
        public void SetMode(HeadphoneVirtualizerMode mode)
        {
            if (headVer != null)
                headVer.SetMode(mode);
        }
    }
}
