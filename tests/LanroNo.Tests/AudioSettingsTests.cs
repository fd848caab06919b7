/*
 * Checks App.AudioSettings on a freshly started session: converting equalizer bands to
 * drawing-grid cells and back, matching touch positions to columns and rows, and what start-up
 * finds for each suite option. Each test calls Phone.Session first, so the settings hold what that
 * session set up.
 */
using System.Collections.Generic;
using AudioFxSettings;
using LanroNo.Interface;
using LanroNo.utils;
using Xunit;

namespace LanroNo.Tests
{
    public class AudioSettingsTests
    {
        [Fact]
        public void BandsAndGridCellsConvertWithinTheirRanges()
        {
            Phone.Session("");
            AudioSettings settings = App.AudioSettings;

            // Levels map to rows 0 to 48 from the top. 300 sits on row 18, and 325 lands on row
            // 17, the row above it, so a level between rows is not kept exactly. Bands and levels
            // outside the range clamp to column 0 or 7 and to row 0 or 48.
            Assert.Equal(new GridItem(3, 18), settings.ConvertBandToGridItem(new Band(3, 300)));
            Assert.Equal(new GridItem(2, 17), settings.ConvertBandToGridItem(new Band(2, 325)));
            Assert.Equal(new GridItem(0, 0), settings.ConvertBandToGridItem(new Band(-1, 5000)));
            Assert.Equal(new GridItem(7, 48), settings.ConvertBandToGridItem(new Band(9, -5000)));

            // Going back, row 18 gives 300. Row -1 gives 1200 and row 60 gives -1200, and columns
            // clamp to 0 through 7 as bands do.
            Assert.Equal(new Band(2, 300), settings.ConvertGridItemToBand(new GridItem(2, 18)));
            Assert.Equal(new Band(0, 1200), settings.ConvertGridItemToBand(new GridItem(-3, -1)));
            Assert.Equal(new Band(7, -1200), settings.ConvertGridItemToBand(new GridItem(12, 60)));
        }

        [Fact]
        public void TouchPositionsMatchColumnsAndRowsAtTheirEdges()
        {
            Phone.Session("");
            AudioSettings settings = App.AudioSettings;

            // Columns are 58 units wide, so 58 starts column 1 and 348 starts column 6. Positions
            // clamp to 0 through 6.
            Assert.Equal(0, settings.MatchingColumn(-5));
            Assert.Equal(0, settings.MatchingColumn(57.9));
            Assert.Equal(1, settings.MatchingColumn(58));
            Assert.Equal(5, settings.MatchingColumn(347.9));
            Assert.Equal(6, settings.MatchingColumn(348));
            Assert.Equal(6, settings.MatchingColumn(1000));

            // Rows are 8 units tall: 100 gives 12, since 12.5 drops its fraction.
            Assert.Equal(12, settings.MatchingRow(100));
            Assert.Equal(48, settings.MatchingRow(384));
            Assert.Equal(47, settings.MatchingRow(392));
            Assert.Equal(-2, settings.MatchingRow(-16));
        }

        [Theory]
        [InlineData("", AudioHeadPhoneFeature.Virtualizer, AudioEffectSuiteType.AthenaTypeEffectSuite, new[] { 1, 2, 3, 4, 5 })]
        [InlineData("--suite ZeusTypeEffectSuite", AudioHeadPhoneFeature.VirtualizerOnOff, AudioEffectSuiteType.ZeusTypeEffectSuite, new[] { 1, 2, 3, 4, 5 })]
        [InlineData("--suite DolbyMobile", AudioHeadPhoneFeature.DolbyHeadPhone, AudioEffectSuiteType.DolbyMobile, new[] { 1, 2, 3, 4, 5 })]
        [InlineData("--suite SuiteNone", AudioHeadPhoneFeature.unknow, AudioEffectSuiteType.Unknown, new int[0])]
        [InlineData("--emulator", AudioHeadPhoneFeature.unknow, AudioEffectSuiteType.Suite2011, new[] { 1, 2, 3, 4 })]
        public void StartFindsTheOutputsSuiteTypeAndHeadphoneFeature(string options, AudioHeadPhoneFeature feature, AudioEffectSuiteType suiteType, int[] outputs)
        {
            Phone.Session(options);

            Assert.Equal(new List<int>(outputs), App.AudioSettings.SupportedDevices);
            Assert.Equal(suiteType, App.AudioSettings.SuiteType);
            Assert.Equal(feature, App.HeadPhoneFeature);
        }
    }
}
