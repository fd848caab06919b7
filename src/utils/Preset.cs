/*
 * Defines fixed equalizer presets, each a named, typed list of seven bands indexed 0 to 6. Their
 * levels lie inside the -1200..1200 range that AudioSettings converts to grid rows. Each subclass
 * fills the data in its constructor and takes its display name from the app resources. Every level
 * is a multiple of 50, so converting a preset band to a grid row and back returns the same level.
 */
using System.Collections.Generic;

namespace LanroNo.utils
{
    /// <summary>
    /// The setters are protected, so only subclasses assign these values.
    /// </summary>
    public abstract class Preset
    {
        public PresetType Type { get; protected set; }

        public string LocalizedName { get; protected set; }

        public string Name { get; protected set; }

        /// <summary>
        /// Ordered by band index. Each constructor builds a new list, so changing one instance's
        /// bands leaves other instances untouched.
        /// </summary>
        public List<Band> Values { get; protected set; }
    }

    public class NonePreset : Preset
    {
        /// <summary>
        /// NonePreset and CustomPreset share the NoneOrCustom type and a flat all-zero curve. Only
        /// their names tell them apart.
        /// </summary>
        public NonePreset()
        {
            this.Type = PresetType.NoneOrCustom;
            this.LocalizedName = RESX.AppResources.NwwpEQDolbyEqualizerPresetListNoneText;
            this.Name = "None";
            this.Values = new List<Band>()
            { 
                new Band(0,0),new Band(1,0),new Band(2,0),new Band(3,0),
                new Band(4,0),new Band(5,0),new Band(6,0),
            };
        }
    }

    public class CustomPreset : Preset
    {
        public CustomPreset()
        {
            this.Type = PresetType.NoneOrCustom;
            this.LocalizedName = RESX.AppResources.NwwpEQDolbyEqualizerPresetListCustomText;
            this.Name = "Custom";
            this.Values = new List<Band>()
            { 
                new Band(0,0),new Band(1,0),new Band(2,0),new Band(3,0),
                new Band(4,0),new Band(5,0),new Band(6,0),
            };
        }
    }

    public class BassBoostPreset : Preset
    {
        /// <summary>
        /// Falls off from 500 on the lowest band to 0 from band 4 on. Example: 500 maps to grid row
        /// (1200 - 500) / 50 = 14.
        /// </summary>
        public BassBoostPreset()
        {
            this.Type = PresetType.Technical;
            this.LocalizedName = RESX.AppResources.NwwpEQDolbyEqualizerPresetListBassBoostText;
            this.Name = "Bass boost";
            this.Values = new List<Band>() { 
                new Band(0,500),new Band(1,300),new Band(2,200),new Band(3,100),new Band(4,0), 
                new Band(5,0),new Band(6,0),
            };
        }
    }

    public class BassCutPreset : Preset
    {
        /// <summary>
        /// Mirror of BassBoostPreset with every level negated. Example: -500 maps to row (1200 +
        /// 500) / 50 = 34.
        /// </summary>
        public BassCutPreset()
        {
            this.Type = PresetType.Technical;
            this.LocalizedName = RESX.AppResources.NwwpEQDolbyEqualizerPresetListBassCutText;
            this.Name = "Bass cut";
            this.Values = new List<Band>() { 
                new Band(0,-500),new Band(1,-300),new Band(2,-200),new Band(3,-100),new Band(4,0), 
                new Band(5,0),new Band(6,0),
            };
        }
    }

    public class LoudnessPreset : Preset
    {
        /// <summary>
        /// Raises both outer bands by 450 and lowers the inner ones slightly. Example: 450 sits on
        /// row (1200 - 450) / 50 = 15.
        /// </summary>
        public LoudnessPreset()
        {
            this.Type = PresetType.Technical;
            this.LocalizedName = RESX.AppResources.NwwpEQDolbyEqualizerPresetListLoudnessText;
            this.Name = "Loudness";
            this.Values = new List<Band>() { 
                new Band(0,450),new Band(1,0),new Band(2,-100),new Band(3,0),new Band(4,-100), 
                new Band(5,-200),new Band(6,450),
            };
        }
    }

    public class TrebleBoostPreset : Preset
    {
        /// <summary>
        /// Mirror of BassBoostPreset across the bands, rising from 0 on band 2 to 500 on band 6.
        /// </summary>
        public TrebleBoostPreset()
        {
            this.Type = PresetType.Technical;
            this.LocalizedName = RESX.AppResources.NwwpEQDolbyEqualizerPresetListTrebleBoostText;
            this.Name = "Treble boost";
            this.Values = new List<Band>() { 
                new Band(0,0),new Band(1,0),new Band(2,0),new Band(3,100),new Band(4,200), 
                new Band(5,300),new Band(6,500),
            };
        }
    }

    public class TrebleCutPreset : Preset
    {
        /// <summary>
        /// TrebleBoostPreset with every level negated.
        /// </summary>
        public TrebleCutPreset()
        {
            this.Type = PresetType.Technical;
            this.LocalizedName = RESX.AppResources.NwwpEQDolbyEqualizerPresetListTrebleCutText;
            this.Name = "Treble cut";
            this.Values = new List<Band>() { 
                new Band(0,0),new Band(1,0),new Band(2,0),new Band(3,-100),new Band(4,-200), 
                new Band(5,-300),new Band(6,-500),
            };
        }
    }

    public class VocalBoostPreset : Preset
    {
        /// <summary>
        /// Peaks at 450 on band 3, the middle of the seven, with 200 on each neighbour.
        /// </summary>
        public VocalBoostPreset()
        {
            this.Type = PresetType.Technical;
            this.LocalizedName = RESX.AppResources.NwwpEQDolbyEqualizerPresetListVocalBoostText;
            this.Name = "Vocal boost";
            this.Values = new List<Band>() { 
                new Band(0,0),new Band(1,0),new Band(2,200),new Band(3,450),new Band(4,200), 
                new Band(5,0),new Band(6,0),
            };
        }
    }

}
