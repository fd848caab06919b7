/*
 * Holds one shared proxy around a volume leveler effect object behind IVolumeLeveler. Create
 * ignores null and otherwise replaces the shared proxy with a new wrapper, and Instance returns
 * null until Create succeeds. Dispose, IsEnabled and SetEnabled forward to the wrapped object, and
 * a missing object makes IsEnabled report false and the other two calls do nothing.
 */
using AudioFxSettings;

namespace LanroNo.Interface
{
    public class VolumeLevelerProxy : IVolumeLeveler
    {
        private VolumeLeveler volumeLeveler;
        private static VolumeLevelerProxy instance = null;
        public static VolumeLevelerProxy Instance
        {
            get
            {
                if (instance == null)
                {
                    return null;
                }

                return instance;
            }
        }

        private VolumeLevelerProxy(VolumeLeveler vml)
        {
            volumeLeveler = vml;
        }

        public static void Create(VolumeLeveler vml)
        {
            if (vml == null)
                return;

            if (instance != null)
            {
                instance = null;
            }

            instance = new VolumeLevelerProxy(vml);

        }

        public void Dispose()
        {
            if (volumeLeveler != null)
            {
                volumeLeveler.Dispose();
            }            
        }
        
        public bool IsEnabled()
        {
            if (volumeLeveler == null)
                return false;

            return volumeLeveler.IsEnabled();
        }

        public void SetEnabled(bool enabled)
        {
            if (volumeLeveler != null)
            {
                volumeLeveler.SetEnabled(enabled);
            }            
        }
    }
}
