/*
 * Checks HasChanged on the page's two switch kinds, and how the logo switch loads when its output
 * has no saved settings.
 */
using AudioFxSettings;
using LanroNo.Controls;
using LanroNo.utils;
using Xunit;

namespace LanroNo.Tests
{
    /// <summary>HasChanged compares a switch with the value read when it was initialized.</summary>
    public class SwitchControlTests
    {
        [Fact]
        public void RegistrySwitchChangesAgainstTheRegistryValueAtInitialize()
        {
            Phone.Session("--reg Software\\OEM\\Nokia\\f2s enabled 1");
            var flip = (RegistrySwitchControl)Phone.Host.Page.FindName("FlipToSilence");

            // The baseline is the registry's 1 at start, so two toggles return the switch to
            // unchanged.
            Assert.False(flip.HasChanged());
            Phone.Run("toggle FlipToSilence");
            Assert.True(flip.HasChanged());
            Phone.Run("toggle FlipToSilence");
            Assert.False(flip.HasChanged());
        }

        [Fact]
        public void LogoSwitchChangesAgainstTheStoredChoiceAtInitialize()
        {
            Phone.Session("", "toggle AudioLeveling");
            var leveling = (RegistrySwitchControlWithLogo)Phone.Host.Page.FindName("AudioLeveling");
            Assert.True(leveling.HasChanged());

            // Returning initializes the switch again, so the toggled value becomes the new
            // baseline.
            Phone.Run("away");
            Phone.Run("return");
            Assert.False(leveling.HasChanged());
            Phone.Run("toggle AudioLeveling");
            Assert.True(leveling.HasChanged());
        }

        [Fact]
        public void LogoSwitchOnAnOutputWithNoSavedSettingsShowsOffAndLeavingStoresThem()
        {
            Phone.Session("", "toggle AudioLeveling", "away");
            // Deleting the speaker key while away leaves Ihf with no saved settings when the page
            // returns.
            LocalSettings.DeleteKey(LocalSettings.KEYSPEAKER);

            string screen = Phone.Run("return") + Phone.Run("show");
            Assert.Contains("AudioLeveling.UserSwitch: Off [off]\n", screen);
            Assert.Contains("leveler off;", screen);

            // Leaving again saves the settings, so the Ihf key exists once more.
            Phone.Run("away");
            Assert.True(LocalSettings.IsCurrentConnectedDeviceStored(AudioOutput.Ihf));
        }
    }
}
