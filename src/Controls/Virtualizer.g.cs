#pragma warning disable 1591

namespace LanroNo.Controls {
    public partial class Virtualizer : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.UserControl vzer;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.StackPanel mainStack;
        
        internal System.Windows.Controls.TextBlock Header;
        
        internal Microsoft.Phone.Controls.ListPicker VSOptions;
        
        internal System.Windows.Controls.TextBlock DescriptionText;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/LanroNo;component/Controls/Virtualizer.xaml", System.UriKind.Relative));
            this.vzer = ((System.Windows.Controls.UserControl)(this.FindName("vzer")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.mainStack = ((System.Windows.Controls.StackPanel)(this.FindName("mainStack")));
            this.Header = ((System.Windows.Controls.TextBlock)(this.FindName("Header")));
            this.VSOptions = ((Microsoft.Phone.Controls.ListPicker)(this.FindName("VSOptions")));
            this.DescriptionText = ((System.Windows.Controls.TextBlock)(this.FindName("DescriptionText")));
        }
    }
}

#pragma warning restore 1591
