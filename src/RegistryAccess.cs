/*
 * Reads and writes integer registry values through a native audio component. The component is
 * created lazily by the first constructor call and kept in a static field shared by every
 * instance. Each method rejects a null, empty or whitespace key or name without calling the
 * component.
 */
using System;
using System.IO.IsolatedStorage;




namespace LanroNo
{
	/// <summary>
	/// Utility class to read and write registry values through the native audio component
	/// </summary>
	public class RegistryAccess
	{
		private static WinPRTAudioComponent.CWinPRTAudioComponent WinPRT;

		public RegistryAccess()
		{            
			if(WinPRT == null)
			{
				WinPRT = new WinPRTAudioComponent.CWinPRTAudioComponent();
			}
		}

		public bool RegistryValueExists(string key,string name)
		{
			if (string.IsNullOrWhiteSpace(key) || String.IsNullOrWhiteSpace(name))
			{
				return false;
			}
            return WinPRT.RegistryValueExists(key, name);
		}
		public int GetRegistryValue(string key,string name)
		{
            if (!string.IsNullOrWhiteSpace(key) && !String.IsNullOrWhiteSpace(name))
			{
				return WinPRT.GetRegistryValue(key, name);
			}
			// -1 signals rejected arguments, so it cannot be told apart from a stored value of -1.
			return -1;
		}
		public bool SetRegistryValue(string key,string name,int value)
		{
			if(string.IsNullOrWhiteSpace(key) || String.IsNullOrWhiteSpace(name))
			{
				return false;
			}
			return WinPRT.SetRegistryValue(key, name, value);
		}
	}
}
