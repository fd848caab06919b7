/*
 * Wraps a Dolby headphone effect behind its interface and keeps the latest wrapper in a shared
 * static Instance, which each Create with a non-null effect replaces. Calls pass through to the
 * effect. With no effect, IsEnabled reports false and SetEnabled does nothing.
 */
using AudioFxSettings;

namespace LanroNo.Interface
{
    // encapsulate Audio Effect Suite through interface for DI
    public class DolbyHeadphoneProxy : IDolbyHeadphone, System.IDisposable
    {
        private DolbyHeadphone dh = null;

        private static DolbyHeadphoneProxy instance;
        public static DolbyHeadphoneProxy Instance { get { return instance; } }
        
        private DolbyHeadphoneProxy(DolbyHeadphone dfone)
        {
            dh = dfone;
        }
        public static void Create(DolbyHeadphone dfone)
        {
            if (dfone == null)
                return;
            if (instance != null)
            {
                instance = null;
            }
            instance = new DolbyHeadphoneProxy(dfone);
        }
        /// <summary>
        /// Disposes the wrapped effect but keeps the reference, so later calls still reach the
        /// disposed object.
        /// </summary>
        public void Dispose()
        {
            if (dh != null)
            {
                dh.Dispose();
            }
        }
        public bool IsEnabled()
        {
            return (dh != null) && dh.IsEnabled();
        }
        public void SetEnabled(bool enabled)
        {
            if (dh != null)
                dh.SetEnabled(enabled);
        }
    }
}
