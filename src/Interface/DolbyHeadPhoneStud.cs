using System;

namespace LanroNo.Interface
{
    /// <summary>
    /// Single shared instance that tracks only on/off. After Dispose, the next Instance access
    /// creates a new object that starts disabled.
    /// </summary>
    public class DolbyHeadPhoneStud : IDolbyHeadphone, IDisposable
    {
        private static DolbyHeadPhoneStud instance;
        /// <summary>
        /// Because this is internal, other types in this assembly can read or change the state
        /// without calling SetEnabled.
        /// </summary>
        internal bool isEnabled = false;

        public static DolbyHeadPhoneStud Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DolbyHeadPhoneStud();
                }

                return instance;
            }
        }

        private DolbyHeadPhoneStud() { }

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
