/*
 * Checks the start screen on the default suite: the equalizer pivot is selected, and only the
 * switches that suite provides are drawn.
 */
using Xunit;

namespace LanroNo.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsEqualizerAndTheDevicesSwitches()
        {
            string screen = Phone.Session("")[0];

            Assert.Contains("[EqualizerPivotItem] (selected)", screen);
            Assert.Contains("[DolbyHeadphonePivotItem]", screen);
            int at = 0;
            // Each search starts where the previous label was found, so the seven frequency labels
            // must appear in this order, each at font 14.
            foreach (string frequency in new[] { "50", "150", "350", "700", "1800", "3500", "7000" })
            {
                at = screen.IndexOf(": " + frequency + " (font 14)", at);
                Assert.True(at > 0, frequency);
            }
            Assert.Contains("PresetListPicker: None (1 of 19)", screen);
            Assert.Contains("Vzer.VSOptions:", screen);
            Assert.Contains("AudioLeveling.UserSwitch:", screen);
            Assert.Contains("DialogueEnhancer.UserSwitch:", screen);
            Assert.DoesNotContain("HeadphonePlayback.", screen);
            Assert.DoesNotContain("OnOffVzer.", screen);
            Assert.DoesNotContain("FlipToSilence.", screen);
            Assert.Contains("tile: @AppResLib.dll,-300", screen);
        }
    }
}
