/*
 * A lazily created singleton holding the IVolumeLeveler enabled flag in memory, which starts
 * false. SetEnabled overwrites the flag and IsEnabled reports it.
 */
using System;
using LanroNo.Interface;
using LanroNo.Controls;
using LanroNo.RESX;

namespace LanroNo.Interface
{
    public class VolumeLevelerStub : IVolumeLeveler, IDisposable
    {
        private bool isEnabled;
        private static VolumeLevelerStub instance;

        static VolumeLevelerStub()
        { }

        private VolumeLevelerStub() { }

        public static VolumeLevelerStub Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new VolumeLevelerStub();
                }
                return instance;
            }
        }

        public void Dispose()
        {
            // Resetting before dropping the reference leaves any object a caller still holds
            // reporting disabled.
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
