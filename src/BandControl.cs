using System.Windows.Controls;

namespace LanroNo
{
    /// <summary>
    /// One band column of the equalizer control, labelled with its center frequency.
    /// </summary>
    public class BandControl : UserControl
    {
        public string BandLabel { get; set; }
    }
}
