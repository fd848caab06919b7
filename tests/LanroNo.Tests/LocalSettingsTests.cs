/*
 * Checks LocalSettings, the store for per-output equalizer items and plain values, on a fresh
 * session. It covers when InitAllKeys creates its keys, how SetKey and the typed getters treat
 * types and missing keys, and which outputs SetConnectedDevice stores.
 */
using AudioFxSettings;
using LanroNo.utils;
using Xunit;

namespace LanroNo.Tests
{
    public class LocalSettingsTests
    {
        [Fact]
        public void InitAllKeysCreatesEveryKeyOnce()
        {
            Phone.Session("");
            EQItem speaker = LocalSettings.GetValue(LocalSettings.KEYSPEAKER);
            // GetValue hands back the stored item itself, so this change shows in later reads
            // without any save.
            speaker.LastIndex = 7;
            LocalSettings.DeleteKey(LocalSettings.KEYBT);

            // The session already initialized the keys, so this call adds nothing: KEYBT stays
            // deleted and the speaker keeps 7.
            LocalSettings.InitAllKeys();

            foreach (string key in new[] { LocalSettings.KEYUNKNOWN, LocalSettings.KEYHEADPHONES, LocalSettings.KEYHEADSET, LocalSettings.KEYUSECASENOTSUPPORTED, LocalSettings.LASTCONNECTEDDEVICE })
                Assert.NotNull(LocalSettings.GetValue(key));
            Assert.Null(LocalSettings.GetValue(LocalSettings.KEYBT));
            Assert.Equal(7, LocalSettings.GetValue(LocalSettings.KEYSPEAKER).LastIndex);

            // Removing the initialized marker makes InitAllKeys rebuild every key. This restores
            // KEYBT and resets the speaker to 0.
            LocalSettings.DeleteKey(LocalSettings.KEYSINITIALIZED);
            LocalSettings.InitAllKeys();
            Assert.NotNull(LocalSettings.GetValue(LocalSettings.KEYBT));
            Assert.Equal(0, LocalSettings.GetValue(LocalSettings.KEYSPEAKER).LastIndex);
        }

        [Fact]
        public void SetKeyStoresItsFourTypesAndMissingKeysReadAsDefaults()
        {
            Phone.Session("");
            LocalSettings.SetKey("count", 3);
            LocalSettings.SetKey("name", "x");
            LocalSettings.SetKey("flag", true);
            LocalSettings.SetKey("ratio", 0.5);
            LocalSettings.SetKey("", 4);

            Assert.Equal(3, LocalSettings.GetIntValue("count"));
            Assert.Equal("x", LocalSettings.GetStringValue("name"));
            Assert.True(LocalSettings.GetBoolValue("flag"));
            // Typed getters answer only for their own type. A double or a string read as int gives
            // -1, a missing key gives -1, false or null, and GetValue returns null for a value
            // that is not an item.
            Assert.Equal(-1, LocalSettings.GetIntValue("ratio"));
            Assert.Equal(-1, LocalSettings.GetIntValue("missing"));
            Assert.False(LocalSettings.GetBoolValue("missing"));
            Assert.Null(LocalSettings.GetStringValue("missing"));
            Assert.Equal(-1, LocalSettings.GetIntValue("name"));
            Assert.Null(LocalSettings.GetValue("count"));
        }

        [Fact]
        public void ConnectedDeviceIsStoredOnlyForSupportedOutputs()
        {
            Phone.Session("");
            var item = new EQItem { LastIndex = 4 };

            LocalSettings.SetConnectedDevice(AudioOutput.Handset, item);
            LocalSettings.SetConnectedDevice(AudioOutput.Speakers, item);

            // Neither call writes KEYUNKNOWN, which keeps 0, while KEYUSECASENOTSUPPORTED receives
            // the item.
            Assert.Equal(0, LocalSettings.GetValue(LocalSettings.KEYUNKNOWN).LastIndex);
            Assert.Equal(4, LocalSettings.GetValue(LocalSettings.KEYUSECASENOTSUPPORTED).LastIndex);
            // Numbers outside the output range map to the empty string, and 2 maps to the wired
            // headphones key.
            Assert.Equal(string.Empty, LocalSettings.GetDeviceInString(-1));
            Assert.Equal(string.Empty, LocalSettings.GetDeviceInString(6));
            Assert.Equal("_WiredHeadphones", LocalSettings.GetDeviceInString(2));
            Assert.False(LocalSettings.IsCurrentConnectedDeviceStored((AudioOutput)6));
        }
    }
}
