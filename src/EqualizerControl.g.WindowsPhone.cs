/*
 * Holds the named parts of the equalizer control: three level labels, seven band controls inside a
 * panel, and three frequency-range labels. InitializeComponent loads the equalizer markup once,
 * guarded by _contentLoaded. It then looks up each element by name and casts it to its field's
 * type. A name that isn't found leaves that field null, and an element of a different type makes
 * the cast throw.
 */
#pragma warning disable 1591

namespace LanroNo {
    public partial class EqualizerControl : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.TextBlock Plus12Label;
        
        internal System.Windows.Controls.TextBlock ZeroLabel;
        
        internal System.Windows.Controls.TextBlock Minus12Label;
        
        internal System.Windows.Controls.StackPanel BandPanel;
        
        internal LanroNo.BandControl Band1;
        
        internal LanroNo.BandControl Band2;
        
        internal LanroNo.BandControl Band3;
        
        internal LanroNo.BandControl Band4;
        
        internal LanroNo.BandControl Band5;
        
        internal LanroNo.BandControl Band6;
        
        internal LanroNo.BandControl Band7;
        
        internal System.Windows.Controls.Grid BottomGrid;
        
        internal System.Windows.Controls.TextBlock LowLabel;
        
        internal System.Windows.Controls.TextBlock MediumLabel;
        
        internal System.Windows.Controls.TextBlock HighLabel;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/LanroNo;component/Controls/EqualizerControl.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.Plus12Label = ((System.Windows.Controls.TextBlock)(this.FindName("Plus12Label")));
            this.ZeroLabel = ((System.Windows.Controls.TextBlock)(this.FindName("ZeroLabel")));
            this.Minus12Label = ((System.Windows.Controls.TextBlock)(this.FindName("Minus12Label")));
            this.BandPanel = ((System.Windows.Controls.StackPanel)(this.FindName("BandPanel")));
            this.Band1 = ((LanroNo.BandControl)(this.FindName("Band1")));
            this.Band2 = ((LanroNo.BandControl)(this.FindName("Band2")));
            this.Band3 = ((LanroNo.BandControl)(this.FindName("Band3")));
            this.Band4 = ((LanroNo.BandControl)(this.FindName("Band4")));
            this.Band5 = ((LanroNo.BandControl)(this.FindName("Band5")));
            this.Band6 = ((LanroNo.BandControl)(this.FindName("Band6")));
            this.Band7 = ((LanroNo.BandControl)(this.FindName("Band7")));
            this.BottomGrid = ((System.Windows.Controls.Grid)(this.FindName("BottomGrid")));
            this.LowLabel = ((System.Windows.Controls.TextBlock)(this.FindName("LowLabel")));
            this.MediumLabel = ((System.Windows.Controls.TextBlock)(this.FindName("MediumLabel")));
            this.HighLabel = ((System.Windows.Controls.TextBlock)(this.FindName("HighLabel")));
        }
    }
}

#pragma warning restore 1591
