/*
 * Enumerates four audio effect switch kinds, numbered from zero in declaration order.
 */
namespace LanroNo.Controls
{
    public enum SwitchType
    {
        TypeDolbyVirtualization,
        TypeVolumeLeveler,
        TypeMovieDialogEnhancer,
        TypeOnOffVirtualizer
    }

}
