/*
 * Defines fixed equalizer presets as subclasses of Preset. Each constructor sets a preset type, a
 * localized display name from the resources, an internal name, and a list of seven Band entries.
 * Each entry pairs a band number from 0 to 6 with a signed integer level, where 0 leaves that band
 * unchanged. Every preset is Genre except VocalCutPreset, which is Technical. The classes hold
 * only data, so adding a preset means subclassing Preset in the same way and supplying all seven
 * bands.
 */
using AudioFxSettings;
using Microsoft.Xna.Framework.Media;
using LanroNo.RESX;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
namespace LanroNo.utils
{
    public class VocalCutPreset : Preset
    {
        public VocalCutPreset()
        {
            Type = PresetType.Technical;
            LocalizedName = AppResources.NwwpEQDolbyEqualizerPresetListVocalCutText;
            Name = "Vocal boost";

            // Only bands 2 to 4 are lowered, symmetrically around the deepest cut at band 3
            // (-450); the outer bands stay at 0.
            this.Values = new List<Band>() { new Band(0, 0), 
                                             new Band(1, 0), 
                                             new Band(2, -200), 
                                             new Band(3, -450),
                                             new Band(4, -200), 
                                             new Band(5, 0), 
                                             new Band(6, 0), 
            };
        }
    }
    public class AcousticPreset : Preset
    {
        public AcousticPreset()
        {
            Type = PresetType.Genre;
            LocalizedName = AppResources.NwwpEQDolbyEqualizerPresetListAcousticText;
            Name = "Acoustic";
            // U-shaped curve: starts at 400 on band 0, falls to 0 at band 2, then climbs again to
            // 300 at band 5.
            this.Values = new List<Band>() { new Band(0, 400), 
                                             new Band(1, 300), 
                                             new Band(2, 0), 
                                             new Band(3, 100),
                                             new Band(4, 200), 
                                             new Band(5, 300), 
                                             new Band(6, 200), 
            };
        }
    }

    public class ClassicalPreset : Preset
    {
        public ClassicalPreset()
        {
            Type = PresetType.Genre;
            LocalizedName = AppResources.NwwpEQDolbyEqualizerPresetListClassicalText;
            Name = "Classical";
            // Band 3 (-100) is the only cut; both ends are raised, with 400 at band 0 and 300 at
            // band 6.
            this.Values = new List<Band>() { new Band(0, 400), 
                                             new Band(1, 200), 
                                             new Band(2, 0), 
                                             new Band(3, -100),
                                             new Band(4, 0), 
                                             new Band(5, 200), 
                                             new Band(6, 300), 
            };
        }
    }

    public class DancePreset : Preset
    {
        public DancePreset()
        {
            Type = PresetType.Genre;
            LocalizedName = AppResources.NwwpEQDolbyEqualizerPresetListDanceText;
            Name = "Dance";
            // Has the largest boost of these presets, 600 and 500 on bands 0 and 1, with a flat
            // band 2 and a strong 400 on bands 4 and 5.
            this.Values = new List<Band>() { new Band(0, 600), 
                                             new Band(1, 500), 
                                             new Band(2, 0), 
                                             new Band(3, 200),
                                             new Band(4, 400), 
                                             new Band(5, 400), 
                                             new Band(6, 300), 
            };
        }
    }

    public class JazzPreset : Preset
    {
        public JazzPreset()
        {
            Type = PresetType.Genre;
            LocalizedName = AppResources.NwwpEQDolbyEqualizerPresetListJazzText;
            Name = "Jazz";
            // Gentle curve whose levels stay within -50..200; the single cut of -50 is on band 3.
            this.Values = new List<Band>() { new Band(0, 200), 
                                             new Band(1, 100), 
                                             new Band(2, 100), 
                                             new Band(3, -50),
                                             new Band(4, 100), 
                                             new Band(5, 50), 
                                             new Band(6, 200), 
            };
        }
    }

    public class ElectronicPreset : Preset
    {
        public ElectronicPreset()
        {
            Type = PresetType.Genre;
            LocalizedName = AppResources.NwwpEQDolbyEqualizerPresetListElectronicText;
            Name = "Electronic";
            // Raises bands 0 (300) and 6 (250) and cuts bands 2 (-200) and 3 (-100).
            this.Values = new List<Band>() { new Band(0, 300), 
                                             new Band(1, 100), 
                                             new Band(2, -200), 
                                             new Band(3, -100),
                                             new Band(4, 0), 
                                             new Band(5, 0), 
                                             new Band(6, 250), 
            };
        }
    }
    public class LoungePreset : Preset
    {
        public LoungePreset()
        {
            Type = PresetType.Genre;
            Name = "Lounge";
            // Uses exactly the same seven levels as ElectronicPreset and differs only in its name.
            this.Values = new List<Band>() { new Band(0, 300), 
                                             new Band(1, 100), 
                                             new Band(2, -200), 
                                             new Band(3, -100),
                                             new Band(4, 0), 
                                             new Band(5, 0), 
                                             new Band(6, 250), 
            };
        }
    }

    public class HipHopPreset : Preset
    {
        public HipHopPreset()
        {
            Type = PresetType.Genre;
            LocalizedName = AppResources.NwwpEQDolbyEqualizerPresetListHipHopText;
            Name = "Hip hop";
            // Declines from 400 on band 0 to -100 on band 3, is flat on bands 4 and 5, and rises
            // to 150 on band 6.
            this.Values = new List<Band>() { new Band(0, 400), 
                                             new Band(1, 100), 
                                             new Band(2, 0), 
                                             new Band(3, -100),
                                             new Band(4, 0), 
                                             new Band(5, 0), 
                                             new Band(6, 150), 
            };
        }
    }

    public class PopPreset : Preset
    {
        public PopPreset()
        {
            Type = PresetType.Genre;
            LocalizedName = AppResources.NwwpEQDolbyEqualizerPresetListPopText;
            Name = "Pop";
            // Inverse of most genre curves: cuts both ends (-150 on bands 0 and 6) and peaks at
            // 300 on band 3.
            this.Values = new List<Band>() { new Band(0, -150), 
                                             new Band(1, -100), 
                                             new Band(2, 250), 
                                             new Band(3, 300),
                                             new Band(4, 150), 
                                             new Band(5, -50), 
                                             new Band(6, -150), 
            };
        }
    }

    public class RnBPreset : Preset
    {
        public RnBPreset()
        {
            Type = PresetType.Genre;
            LocalizedName = AppResources.NwwpEQDolbyEqualizerPresetListRBText;
            Name = "R&B";
            // Steep start at 550 on band 0, cuts of -200 and -150 on bands 2 and 3, then 150 to
            // 250 on bands 4 to 6.
            this.Values = new List<Band>() { new Band(0, 550), 
                                             new Band(1, 250), 
                                             new Band(2, -200), 
                                             new Band(3, -150),
                                             new Band(4, 150), 
                                             new Band(5, 250), 
                                             new Band(6, 250), 
            };
        }
    }

    public class RockPreset : Preset
    {
        public RockPreset()
        {
            Type = PresetType.Genre;
            LocalizedName = AppResources.NwwpEQDolbyEqualizerPresetListRockText;
            Name = "Rock";
            // 400 on band 0, a shallow -50 dip on bands 2 and 3, then 150 and 250 on the last two
            // bands.
            this.Values = new List<Band>() { new Band(0, 400), 
                                             new Band(1, 200), 
                                             new Band(2, -50), 
                                             new Band(3, -50),
                                             new Band(4, 0), 
                                             new Band(5, 150), 
                                             new Band(6, 250), 
            };
        }
    }

    public class SpeechPreset : Preset
    {
        public SpeechPreset()
        {
            Type = PresetType.Genre;
            LocalizedName = AppResources.NwwpEQDolbyEqualizerPresetListSpeechText;
            Name = "Speech";
            // Cuts band 0 (-100), rises through the middle to a 400 peak on band 4, and eases to
            // 150 on band 6.
            this.Values = new List<Band>() { new Band(0, -100), 
                                             new Band(1, 0), 
                                             new Band(2, 100), 
                                             new Band(3, 300),
                                             new Band(4, 400), 
                                             new Band(5, 350), 
                                             new Band(6, 150), 
            };
        }
    }
}
