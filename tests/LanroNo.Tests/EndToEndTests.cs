/*
 * Runs the app as a user would through Phone.Session: start-up options, then one host command per
 * argument, with a text dump per step. The start screen is at index 0 and the output of the n-th
 * command at index n. Dumps list controls as "Name: value" lines, the equalizer bars, and a line
 * starting with "output" that shows what reached the audio platform. Pick indexes are zero-based;
 * output 1 is Ihf and 2 is Headphone.
 */
using System.Linq;
using Nokia.Analytics;
using WinPRTAudioComponent;
using Xunit;

namespace LanroNo.Tests
{
    /// <summary>One test for each use of the app, run as the user runs it: the host's commands on a fresh start.</summary>
    public class EndToEndTests
    {
        [Fact]
        public void PickedPresetGoesToTheDeviceAndStaysWithTheOutput()
        {
            string[] s = Phone.Session("", "pick PresetListPicker 2", "show", "output 2", "output 1", "show", "pick PresetListPicker 0", "show");

            // Index 2 of the picker shows as 3 of 19. Picking it writes that preset's bands to the
            // device with the equalizer on.
            Assert.Contains("PresetListPicker: Bass boost (3 of 19)", s[2]);
            Assert.Contains("bars: 1:500 2:300 3:200 4:100 5:0 6:0 7:0", s[2]);
            Assert.Contains("output Ihf; EQ on 500 300 200 100 0 0 0;", s[2]);
            // After a visit to headphones, Ihf gets its own preset back, both on screen and on the
            // device.
            Assert.Contains("PresetListPicker: Bass boost (3 of 19)", s[5]);
            Assert.Contains("output Ihf; EQ on 500 300 200 100 0 0 0;", s[5]);
            // Picking None, index 0, turns the equalizer off and flattens every band.
            Assert.Contains("output Ihf; EQ off 0 0 0 0 0 0 0;", s[7]);
        }

        [Fact]
        public void TouchDrawsACustomBandWrittenOnRelease()
        {
            string[] s = Phone.Session("", "down 100 96", "show", "up 100 96", "show");

            // While the finger is down, the picker already reads Custom and bar 2 shows 600, but
            // the device still has the flat curve. Only the release writes the band.
            Assert.Contains("PresetListPicker: Custom (2 of 19)", s[2]);
            Assert.Contains("bars: 1:0 2:600 3:0", s[2]);
            Assert.Contains("EQ on 0 0 0 0 0 0 0;", s[2]);
            Assert.Contains("EQ on 0 600 0 0 0 0 0;", s[4]);
        }

        [Fact]
        public void PivotSwipeRightAfterATouchUndoesIt()
        {
            string[] s = Phone.Session("", "pick PresetListPicker 2", "down 100 96", "up 100 96", "pivot 1", "show");

            // Swiping to the second pivot item right after the touch puts back the preset picked
            // before it, on screen and on the device.
            Assert.Contains("[DolbyHeadphonePivotItem] (selected)", s[5]);
            Assert.Contains("PresetListPicker: Bass boost (3 of 19)", s[5]);
            Assert.Contains("bars: 1:500 2:300 3:200 4:100 5:0 6:0 7:0", s[5]);
            Assert.Contains("EQ on 500 300 200 100 0 0 0;", s[5]);
        }

        [Fact]
        public void EachOutputLoadsItsOwnSettingsAndAnUnsupportedOneTheLastDevices()
        {
            string[] s = Phone.Session("", "pick PresetListPicker 2", "output 2", "show", "pick PresetListPicker 3", "output 0", "show");

            // Headphones have no settings yet here, so they start at None with the equalizer off.
            Assert.Contains("PresetListPicker: None (1 of 19)", s[3]);
            Assert.Contains("EqualizerSettingsInfoText: These settings are for the connected headphones.", s[3]);
            Assert.Contains("output Headphone; EQ off 0 0 0 0 0 0 0;", s[3]);
            // On output 0 the page warns, and shows but disables the Bass cut picked on
            // headphones, the last output visited.
            Assert.Contains("WarningText: Connect headphones to change these settings.", s[6]);
            Assert.Contains("PresetListPicker: Bass cut (4 of 19)", s[6]);
            Assert.Contains("EqualizerDisabled: shown", s[6]);
        }

        [Fact]
        public void DolbyHeadphoneSwitchIsKeptPerOutputAndDisabledWhereUnavailable()
        {
            string[] s = Phone.Session("--suite DolbyMobile", "toggle HeadphonePlayback", "output 2", "show", "output 1", "show", "output 0", "show");

            // Turned on for Ihf, the headphone surround switch reads Off on headphones and On
            // again back on Ihf. Output 0 shows the last value, disabled.
            Assert.Contains("HeadphonePlayback.UserSwitch: Headphone surround: Off [off]\n", s[3]);
            Assert.Contains("dolby headphone off;", s[3]);
            Assert.Contains("HeadphonePlayback.UserSwitch: Headphone surround: On [on]\n", s[5]);
            Assert.Contains("output Ihf; EQ off 0 0 0 0 0 0 0; dolby headphone on;", s[5]);
            Assert.Contains("HeadphonePlayback.UserSwitch: Headphone surround: On [on] (disabled)", s[7]);
        }

        [Fact]
        public void VirtualSurroundPickerSetsTheModeOnHeadphonesOnly()
        {
            string[] s = Phone.Session("", "output 2", "pick Vzer.VSOptions 2", "show", "output 1", "show", "output 2", "show");

            // The picker's third entry turns surround on for headphones. On Ihf the picker is
            // disabled, and back on headphones the device still reports the virtualizer on.
            Assert.Contains("Vzer.VSOptions: On (3 of 3)\n", s[3]);
            Assert.Contains("Vzer.DescriptionText: Surround is on for all audio.", s[3]);
            Assert.Contains("output Headphone;", s[3]);
            Assert.Contains("virtualizer ON", s[3]);
            Assert.Contains("Vzer.VSOptions: On (1 of 3) (disabled)", s[5]);
            Assert.Contains("Vzer.VSOptions: On (1 of 3)\n", s[7]);
            Assert.Contains("virtualizer ON", s[7]);
        }

        [Fact]
        public void VirtualSurroundSwitchTurnsTheVirtualizerOnAndOff()
        {
            // With ZeusTypeEffectSuite the feature is VirtualizerOnOff, so surround is a switch
            // rather than the picker. Like the picker, it is disabled on Ihf.
            string[] s = Phone.Session("--suite ZeusTypeEffectSuite", "output 2", "toggle OnOffVzer", "show", "output 1", "show");

            Assert.Contains("OnOffVzer.UserSwitch: Virtual surround: On [on]\n", s[3]);
            Assert.Contains("virtualizer ON", s[3]);
            Assert.Contains("OnOffVzer.UserSwitch: Virtual surround: On [on] (disabled)", s[5]);
        }

        [Fact]
        public void AudioLevelingSwitchIsKeptPerOutput()
        {
            string[] s = Phone.Session("", "toggle AudioLeveling", "show", "output 2", "show", "output 1", "output 0", "show");

            // Leveling turned on for Ihf stays off on headphones. Output 0, reached from Ihf,
            // shows Ihf's On, disabled.
            Assert.Contains("AudioLeveling.UserSwitch: On [on]\n", s[2]);
            Assert.Contains("leveler on;", s[2]);
            Assert.Contains("AudioLeveling.UserSwitch: Off [off]\n", s[4]);
            Assert.Contains("AudioLeveling.UserSwitch: On [on] (disabled)", s[7]);
        }

        [Fact]
        public void DialogueEnhancerSwitchIsKeptPerOutput()
        {
            string[] s = Phone.Session("", "output 2", "toggle DialogueEnhancer", "show", "output 1", "show");

            Assert.Contains("DialogueEnhancer.UserSwitch: On [on]\n", s[3]);
            Assert.Contains("output Headphone;", s[3]);
            Assert.Contains("dialogue enhancer on;", s[3]);
            Assert.Contains("DialogueEnhancer.UserSwitch: Off [off]\n", s[5]);
        }

        [Fact]
        public void FlipToSilenceWritesTheRegistry()
        {
            // --reg seeds this registry value before start. The component made beforehand reads
            // what the session wrote, and each toggle flips 0 to 1 or 1 to 0.
            const string key = "Software\\OEM\\Nokia\\f2s";
            var registry = new CWinPRTAudioComponent();
            string[] s = Phone.Session("--reg " + key + " enabled 0", "toggle FlipToSilence", "show");

            Assert.Contains("FlipToSilence.UserSwitch: Flip to silence: On [on]", s[2]);
            Assert.Equal(1, registry.GetRegistryValue(key, "enabled"));

            Phone.Session("--reg " + key + " enabled 1", "toggle FlipToSilence");
            Assert.Equal(0, registry.GetRegistryValue(key, "enabled"));
        }

        [Fact]
        public void EmulatorTapCyclesTheSimulatedOutput()
        {
            string[] s = Phone.Session("--emulator", "tap", "show");

            // The emulator's start screen carries a warning. A tap switches the simulated output
            // to the loudspeaker, after which the warning is gone and the leveling line ends
            // without "(disabled)".
            Assert.Contains("WarningText:", s[0]);
            Assert.Contains("Switched to _DeviceLoudspeaker", s[1]);
            Assert.DoesNotContain("WarningText:", s[2]);
            Assert.Contains("AudioLeveling.UserSwitch: Off [off]\n", s[2]);
        }

        [Fact]
        public void LeavingAndReturningKeepsTheCustomCurveAndSwitches()
        {
            // away leaves the page and return comes back to it. The custom curve, the picker, the
            // switch and the band on the device all survive.
            string[] s = Phone.Session("", "down 100 96", "up 100 96", "toggle DialogueEnhancer", "away", "return", "show");

            Assert.Contains("PresetListPicker: Custom (2 of 19)", s[6]);
            Assert.Contains("bars: 1:0 2:600 3:0", s[6]);
            Assert.Contains("DialogueEnhancer.UserSwitch: On [on]", s[6]);
            Assert.Contains("EQ on 0 600 0 0 0 0 0;", s[6]);
        }

        [Fact]
        public void BackKeyReportsTheChangedSwitchesToAnalytics()
        {
            Phone.Session("", "toggle AudioLeveling", "back");

            // Only the last four entries are compared, so earlier entries don't matter. They are
            // the changed switch, then the virtualizer mode, the active output and the selected
            // preset index.
            Assert.Equal(new[] { "AudioLeveling_Checked", "Current HeadphoneVirtualizerMode AUTOMATIC",
                "Current active output device_DeviceLoudspeaker", "Current selected EQ: 0" }, AnalyticsService.Entries.Skip(AnalyticsService.Entries.Count - 4));
        }

        [Fact]
        public void FullHdScreenShrinksSwitchAndPickerTexts()
        {
            // At 1080x1920 the switch texts, their info labels and the surround description are
            // drawn at font 16.
            string screen = Phone.Session("--resolution 1080x1920")[0];

            Assert.Contains("AudioLeveling.UserSwitch: Off [off] (font 16)", screen);
            Assert.Contains("AudioLeveling.InfoLabel: Keeps the volume even across songs and videos. (font 16)", screen);
            Assert.Contains("Vzer.DescriptionText: Surround turns on by itself for audio made for it. (font 16)", screen);
        }
    }
}
