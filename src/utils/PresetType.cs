/*
 * Classifies presets as none or custom, technical, or genre; zero is NoneOrCustom.
 */
namespace LanroNo.utils
{
    public enum PresetType
    {
        NoneOrCustom,
        Technical,
        Genre
    }
}
