/*
 * Checks the main page through its controls: the preset list order, loading a stored Custom item
 * that has no bands, and when a pivot swipe can still undo a touch.
 */
using System.Linq;
using AudioFxSettings;
using LanroNo.utils;
using Microsoft.Phone.Controls;
using Xunit;

namespace LanroNo.Tests
{
    public class MainPageTests
    {
        [Fact]
        public void PresetsListNoneAndCustomThenTechnicalThenGenresByName()
        {
            Phone.Session("");
            var picker = (ListPicker)Phone.Host.Page.FindName("PresetListPicker");

            Assert.Equal(new[] { "None", "Custom", "Bass boost", "Bass cut", "Vocal boost", "Vocal cut", "Treble boost", "Treble cut",
                "Loudness", "Acoustic", "Classical", "Dance", "Electronic", "Hip hop", "Jazz", "Pop", "R&B", "Rock", "Speech" },
                picker.ItemsSource.Cast<Preset>().Select(p => p.LocalizedName));
        }

        [Fact]
        public void StoredCustomItemWithoutBandsLoadsFlatCustom()
        {
            Phone.Session("", "pick PresetListPicker 2");
            // The headphone item is changed in place to Custom before headphones are shown, so the
            // page finds Custom with no stored bands.
            EQItem headphones = LocalSettings.GetValue(LocalSettings.GetDeviceInString((int)AudioOutput.Headphone));
            headphones.LastIndex = 1;

            string screen = Phone.Run("output 2") + Phone.Run("show");

            // It loads as a flat Custom curve, and the equalizer stays off on the device.
            Assert.Contains("PresetListPicker: Custom (2 of 19)", screen);
            Assert.Contains("bars: 1:0 2:0 3:0 4:0 5:0 6:0 7:0", screen);
            Assert.Contains("output Headphone; EQ off 0 0 0 0 0 0 0;", screen);
        }

        [Fact]
        public void UndoRestoresCustomBandsButNotAfterALateSwipe()
        {
            string[] s = Phone.Session("", "down 100 96", "up 100 96", "wait 300", "pivot 1", "show",
                "pivot 0", "down 200 96", "up 200 96", "pivot 1", "show");

            // After wait 300 the swipe no longer undoes the first touch. The second touch, swiped
            // at once, is undone back to the custom bands rather than to a preset, so bar 4 is 0
            // and bar 2 keeps 600.
            Assert.Contains("bars: 1:0 2:600 3:0", s[5]);
            Assert.Contains("bars: 1:0 2:600 3:0 4:0", s[10]);
            Assert.Contains("PresetListPicker: Custom (2 of 19)", s[10]);
            Assert.Contains("EQ on 0 600 0 0 0 0 0;", s[10]);
        }
    }
}
