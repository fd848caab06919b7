/*
 * Holds the equalizer and enhancement state that is stored for one audio output: the last selected
 * index, a connected device index, optional custom band levels, and the last on/off and
 * virtualizer choices for the enhancements.
 */
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using AudioFxSettings;

namespace LanroNo.utils
{
	public class EQItem
	{
		public int LastIndex {get; set;}
		public int connectedDeviceIndex;
        public List<Band> customizedBands;
		public EQItem()
		{
			LastIndex = 0;
			connectedDeviceIndex = 0;
            // Null means no custom bands have been saved yet.
            customizedBands = null;
			LastENHApolloDolby = false;
			LastENHDolbyVirtual = HeadphoneVirtualizerMode.DolbyHeadphoneVirtualizer;
			LastENHNokiaVirtual = HeadphoneVirtualizerMode.NoVirtualizer;
			LastENHDialog = false;
			LastENHAudioLeveling = false;
		}
		/// <summary>
		/// True for any non-null list, including an empty one.
		/// </summary>
		public bool IsBandsFilled
		{ get{
                if(customizedBands != null)
                    return true;
                return false;
            }
		}
		public bool LastENHApolloDolby;
		public HeadphoneVirtualizerMode LastENHDolbyVirtual;
		public HeadphoneVirtualizerMode LastENHNokiaVirtual;
		public bool LastENHDialog;
		public bool LastENHAudioLeveling;

	}
}
