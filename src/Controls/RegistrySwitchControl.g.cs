#pragma warning disable 1591

namespace LanroNo.Controls {
    public partial class RegistrySwitchControl : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.StackPanel LayoutRoot;
        
        internal Microsoft.Phone.Controls.ToggleSwitch UserSwitch;
        
        internal System.Windows.Controls.TextBlock InfoLabel;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/LanroNo;component/Controls/RegistrySwitchControl.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.StackPanel)(this.FindName("LayoutRoot")));
            this.UserSwitch = ((Microsoft.Phone.Controls.ToggleSwitch)(this.FindName("UserSwitch")));
            this.InfoLabel = ((System.Windows.Controls.TextBlock)(this.FindName("InfoLabel")));
        }
    }
}

#pragma warning restore 1591
