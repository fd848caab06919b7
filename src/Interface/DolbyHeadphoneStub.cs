/*
 * Keeps a single lazily created Dolby headphone object whose only state is an enabled flag, set
 * and read back unchanged. Dispose drops the shared reference, so the next Instance access starts
 * disabled again.
 */
using System;

namespace LanroNo.Interface
{
    public class DolbyHeadphoneStub : IDolbyHeadphone, IDisposable
    {
        private static DolbyHeadphoneStub instance;
        internal bool isEnabled = false;

        public static DolbyHeadphoneStub Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DolbyHeadphoneStub();
                }

                return instance;
            }
        }

        private DolbyHeadphoneStub() { }

        public void Dispose()
        {
            instance = null;
        }

        public void SetEnabled(bool enabled)
        {
            this.isEnabled = enabled;
        }

        public bool IsEnabled()
        {
            return this.isEnabled;
        }
    }
    
}
