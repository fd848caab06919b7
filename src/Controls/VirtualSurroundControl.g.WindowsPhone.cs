/*
 * Declares the named parts of the virtual-surround control and connects them once.
 * InitializeComponent loads the control's markup into this instance, then finds each named element
 * and stores it in the field of the same name so the code-behind can use it.
 */
#pragma warning disable 1591

namespace LanroNo.Controls {
    public partial class VirtualSurroundControl : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.TextBlock Header;
        
        internal System.Windows.Controls.CheckBox AudioCheckbox;
        
        internal System.Windows.Controls.TextBlock EnabledForMusicText;
        
        internal System.Windows.Controls.CheckBox VideoCheckbox;
        
        internal System.Windows.Controls.TextBlock EnabledForVideoText;
        
        internal System.Windows.Controls.TextBlock DescriptionText;
        
        /// <summary>
        /// Set on the first call so that any later call to InitializeComponent returns at once and
        /// does not load the markup twice.
        /// </summary>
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/LanroNo;component/Controls/VirtualSurroundControl.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.Header = ((System.Windows.Controls.TextBlock)(this.FindName("Header")));
            this.AudioCheckbox = ((System.Windows.Controls.CheckBox)(this.FindName("AudioCheckbox")));
            this.EnabledForMusicText = ((System.Windows.Controls.TextBlock)(this.FindName("EnabledForMusicText")));
            this.VideoCheckbox = ((System.Windows.Controls.CheckBox)(this.FindName("VideoCheckbox")));
            this.EnabledForVideoText = ((System.Windows.Controls.TextBlock)(this.FindName("EnabledForVideoText")));
            this.DescriptionText = ((System.Windows.Controls.TextBlock)(this.FindName("DescriptionText")));
        }
    }
}

#pragma warning restore 1591
