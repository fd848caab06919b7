/*
 * Builds the seven-band equalizer view and labels its bands, in panel order, with fixed
 * center-frequency texts rising from 50 to 7000.
 */
using System.Windows;
using System.Windows.Controls;

using LanroNo.utils;

namespace LanroNo
{
    public partial class EqualizerControl : UserControl
    {
        public EqualizerControl()
        {
            InitializeComponent();

            this.Band1.BandLabel = "50";
            this.Band2.BandLabel = "150";
            this.Band3.BandLabel = "350";
            this.Band4.BandLabel = "700";
            this.Band5.BandLabel = "1800";
            this.Band6.BandLabel = "3500";
            this.Band7.BandLabel = "7000";
        }
    }
}
