#pragma warning disable 1591

namespace LanroNo {
    public partial class MainPage : Microsoft.Phone.Controls.PhoneApplicationPage {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal Microsoft.Phone.Controls.Pivot MainPivot;
        
        internal System.Windows.Controls.TextBlock AppTitle;
        
        internal Microsoft.Phone.Controls.PivotItem EqualizerPivotItem;
        
        internal System.Windows.Controls.Grid EqualizerEnabled;
        
        internal System.Windows.Controls.StackPanel EqualizerDisabledText;
        
        internal System.Windows.Controls.TextBlock EqualizerSettingsInfoText;
        
        internal System.Windows.Controls.StackPanel EqualizerStackPanel;
        
        internal System.Windows.Controls.Grid FrequenceGrid;
        
        internal System.Windows.Controls.Canvas FrequenceCanvas;
        
        internal System.Windows.Controls.TextBlock Freq1;
        
        internal System.Windows.Controls.TextBlock Freq2;
        
        internal System.Windows.Controls.TextBlock Freq3;
        
        internal System.Windows.Controls.TextBlock Freq4;
        
        internal System.Windows.Controls.TextBlock Freq5;
        
        internal System.Windows.Controls.TextBlock Freq6;
        
        internal System.Windows.Controls.TextBlock Freq7;
        
        internal System.Windows.Controls.TextBlock LowFrequencesText;
        
        internal System.Windows.Controls.TextBlock HighFrequencesText;
        
        internal Microsoft.Phone.Controls.ListPicker PresetListPicker;
        
        internal System.Windows.Shapes.Rectangle EqualizerDisabled;
        
        internal Microsoft.Phone.Controls.PivotItem DolbyHeadphonePivotItem;
        
        internal System.Windows.Controls.StackPanel Warnstack;
        
        internal System.Windows.Controls.TextBlock WarningText;
        
        internal System.Windows.Controls.StackPanel EnhancementsDisabledText;
        
        internal System.Windows.Controls.TextBlock DolbyHeadphoneSettingsInfoText;
        
        internal LanroNo.Controls.Virtualizer Vzer;
        
        internal LanroNo.Controls.RegistrySwitchControlWithLogo OnOffVzer;
        
        internal LanroNo.Controls.RegistrySwitchControlWithLogo HeadphonePlayback;
        
        internal LanroNo.Controls.RegistrySwitchControlWithLogo AudioLeveling;
        
        internal LanroNo.Controls.RegistrySwitchControlWithLogo DialogueEnhancer;
        
        internal LanroNo.Controls.RegistrySwitchControl FlipToSilence;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/LanroNo;component/MainPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.MainPivot = ((Microsoft.Phone.Controls.Pivot)(this.FindName("MainPivot")));
            this.AppTitle = ((System.Windows.Controls.TextBlock)(this.FindName("AppTitle")));
            this.EqualizerPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("EqualizerPivotItem")));
            this.EqualizerEnabled = ((System.Windows.Controls.Grid)(this.FindName("EqualizerEnabled")));
            this.EqualizerDisabledText = ((System.Windows.Controls.StackPanel)(this.FindName("EqualizerDisabledText")));
            this.EqualizerSettingsInfoText = ((System.Windows.Controls.TextBlock)(this.FindName("EqualizerSettingsInfoText")));
            this.EqualizerStackPanel = ((System.Windows.Controls.StackPanel)(this.FindName("EqualizerStackPanel")));
            this.FrequenceGrid = ((System.Windows.Controls.Grid)(this.FindName("FrequenceGrid")));
            this.FrequenceCanvas = ((System.Windows.Controls.Canvas)(this.FindName("FrequenceCanvas")));
            this.Freq1 = ((System.Windows.Controls.TextBlock)(this.FindName("Freq1")));
            this.Freq2 = ((System.Windows.Controls.TextBlock)(this.FindName("Freq2")));
            this.Freq3 = ((System.Windows.Controls.TextBlock)(this.FindName("Freq3")));
            this.Freq4 = ((System.Windows.Controls.TextBlock)(this.FindName("Freq4")));
            this.Freq5 = ((System.Windows.Controls.TextBlock)(this.FindName("Freq5")));
            this.Freq6 = ((System.Windows.Controls.TextBlock)(this.FindName("Freq6")));
            this.Freq7 = ((System.Windows.Controls.TextBlock)(this.FindName("Freq7")));
            this.LowFrequencesText = ((System.Windows.Controls.TextBlock)(this.FindName("LowFrequencesText")));
            this.HighFrequencesText = ((System.Windows.Controls.TextBlock)(this.FindName("HighFrequencesText")));
            this.PresetListPicker = ((Microsoft.Phone.Controls.ListPicker)(this.FindName("PresetListPicker")));
            this.EqualizerDisabled = ((System.Windows.Shapes.Rectangle)(this.FindName("EqualizerDisabled")));
            this.DolbyHeadphonePivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("DolbyHeadphonePivotItem")));
            this.Warnstack = ((System.Windows.Controls.StackPanel)(this.FindName("Warnstack")));
            this.WarningText = ((System.Windows.Controls.TextBlock)(this.FindName("WarningText")));
            this.EnhancementsDisabledText = ((System.Windows.Controls.StackPanel)(this.FindName("EnhancementsDisabledText")));
            this.DolbyHeadphoneSettingsInfoText = ((System.Windows.Controls.TextBlock)(this.FindName("DolbyHeadphoneSettingsInfoText")));
            this.Vzer = ((LanroNo.Controls.Virtualizer)(this.FindName("Vzer")));
            this.OnOffVzer = ((LanroNo.Controls.RegistrySwitchControlWithLogo)(this.FindName("OnOffVzer")));
            this.HeadphonePlayback = ((LanroNo.Controls.RegistrySwitchControlWithLogo)(this.FindName("HeadphonePlayback")));
            this.AudioLeveling = ((LanroNo.Controls.RegistrySwitchControlWithLogo)(this.FindName("AudioLeveling")));
            this.DialogueEnhancer = ((LanroNo.Controls.RegistrySwitchControlWithLogo)(this.FindName("DialogueEnhancer")));
            this.FlipToSilence = ((LanroNo.Controls.RegistrySwitchControl)(this.FindName("FlipToSilence")));
        }
    }
}

#pragma warning restore 1591
