/*
 * Exercises AudioEffectSettingsStub, the static simulated platform. A platform type and headphone
 * feature are preset, Instance then returns the stub, and Dispose clears the preset again. Each
 * test that presets a platform disposes the instance at its end, so the next test starts with
 * nothing preset.
 */
using System;
using AudioFxSettings;
using LanroNo.Interface;
using Xunit;

namespace LanroNo.Tests
{
    /// <summary>The app's own simulation of the audio platforms, used on the emulator.</summary>
    public class EmulatorPlatformTests
    {
        /// <summary>
        /// Presets the platform unless it is Unknown, then returns the shared instance. With
        /// Unknown it only reads Instance, which throws when no preset is in force.
        /// </summary>
        private static AudioEffectSettingsStub Preset(AudioEffectSettingsStub.PlatformType platform, AudioHeadPhoneFeature feature = AudioHeadPhoneFeature.Virtualizer)
        {
            if (platform != AudioEffectSettingsStub.PlatformType.Unknown)
                AudioEffectSettingsStub.PresetPlatform(platform, feature);
            AudioEffectSettingsStub settings = AudioEffectSettingsStub.Instance;
            return settings;
        }

        [Fact]
        public void NothingWorksBeforeAPlatformIsPreset()
        {
            // Presetting and then disposing leaves no platform, so Instance throws and even the
            // static IsDeviceSupported answers false.
            Preset(AudioEffectSettingsStub.PlatformType.Blue).Dispose();

            Assert.Throws<InvalidOperationException>(() => AudioEffectSettingsStub.Instance);
            Assert.False(AudioEffectSettingsStub.IsDeviceSupported(AudioOutput.Ihf));
        }

        [Fact]
        public void SetActiveOutputKeepsToItsRangeAndMapsApollosHeadset()
        {
            AudioEffectSettingsStub settings = Preset(AudioEffectSettingsStub.PlatformType.Apollo);
            int changes = 0;
            settings.OutputChanged += (s, e) => changes++;

            // 6 and -1 fall outside the output range. They leave the starting Handset output and
            // raise no OutputChanged, which is why the count ends at 1.
            settings.SetActiveOutput(6);
            settings.SetActiveOutput(-1);
            Assert.Equal(AudioOutput.Handset, settings.GetActiveOutput());
            // On Apollo, 3 becomes Headphone and raises the one event. Setting 2 afterwards names
            // the same output and raises none.
            settings.SetActiveOutput(3);
            settings.SetActiveOutput(2);
            Assert.Equal(AudioOutput.Headphone, settings.GetActiveOutput());
            Assert.Equal(1, changes);
            settings.Dispose();
        }

        /// <summary>
        /// Per output 1 to 4: - no suite, else the effects offered: D dolby headphone, V virtualizer,
        /// M movie dialogue enhancer, L volume leveler.
        /// </summary>
        [Theory]
        [InlineData(AudioEffectSettingsStub.PlatformType.Apollo, AudioHeadPhoneFeature.Virtualizer, "-", "DL", "-", "-")]
        [InlineData(AudioEffectSettingsStub.PlatformType.Blue, AudioHeadPhoneFeature.Virtualizer, "ML", "VML", "VML", "VML")]
        [InlineData(AudioEffectSettingsStub.PlatformType.Blue, AudioHeadPhoneFeature.VirtualizerOnOff, "ML", "ML", "ML", "ML")]
        [InlineData(AudioEffectSettingsStub.PlatformType.BlueLowEnd, AudioHeadPhoneFeature.Virtualizer, "", "V", "V", "-")]
        public void SuitesOfferEffectsByPlatformOutputAndFeature(AudioEffectSettingsStub.PlatformType platform, AudioHeadPhoneFeature feature, params string[] offers)
        {
            // Preset runs again for every output with the same platform and feature. Offers are
            // indexed from 0, while outputs start at 1.
            for (int output = 1; output <= 4; output++)
                Assert.Equal(offers[output - 1], Offers(Preset(platform, feature), (AudioOutput)output));
            AudioEffectSettingsStub.Instance.Dispose();
        }

        [Fact]
        public void BluePlatformsKeepTheirFeatureAgainstADolbyRequest()
        {
            Preset(AudioEffectSettingsStub.PlatformType.Blue, AudioHeadPhoneFeature.VirtualizerOnOff);

            // Blue was already preset with VirtualizerOnOff, and a second preset asking for
            // another feature keeps the first. Headphones therefore offer only M and L, as in the
            // VirtualizerOnOff row.
            Assert.Equal("ML", Offers(Preset(AudioEffectSettingsStub.PlatformType.Blue, AudioHeadPhoneFeature.DolbyHeadPhone), AudioOutput.Headphone));
            AudioEffectSettingsStub.Instance.Dispose();
        }

        private static string Offers(AudioEffectSettingsStub settings, AudioOutput output)
        {
            // "-" means no suite at all. A suite offering none of the four effects gives the empty
            // string, as BlueLowEnd's first output shows.
            IAudioEffectSuite suite = settings.GetSuite(output);
            if (suite == null)
                return "-";
            return (suite.GetDolbyHeadphone() != null ? "D" : "") + (suite.GetHeadphoneVirtualizer() != null ? "V" : "")
                + (suite.GetMovieDialogEnhancer() != null ? "M" : "") + (suite.GetVolumeLeveler() != null ? "L" : "");
        }
    }
}
