/*
 * Lists headphone feature kinds; the default zero value is unknow.
 */
namespace LanroNo.Interface
{
    public enum AudioHeadPhoneFeature
    {
        unknow,
        DolbyHeadPhone,
        Virtualizer,
        VirtualizerOnOff
    }
}
