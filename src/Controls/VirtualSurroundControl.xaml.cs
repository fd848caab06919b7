using System.Windows;
using System.Windows.Controls;
using AudioFxSettings;
using Microsoft.Phone.Info;
using LanroNo.RESX;
using LanroNo.utils;

namespace LanroNo.Controls
{
    public partial class VirtualSurroundControl : UserControl
    {
        public string HeaderText { get { return headerText; } set { headerText = value; this.Header.Text = value; } }
        private string headerText = string.Empty;

        private AudioSettings Settings { get; set; }

        private bool _initialAudio = false;
        private bool _initialVideo = false;
        
        public VirtualSurroundControl()
        {
            InitializeComponent();
            
            // This runs before any caller can set HeaderText, so the header shows the default
            // empty string until HeaderText is set.
            this.Header.Text = HeaderText;

            Settings = App.AudioSettings;

            object resolution;
            bool resolutionIsAvailable = DeviceExtendedProperties.TryGetValue("PhysicalScreenResolution", out resolution);
            if (resolutionIsAvailable && (Size)resolution == new Size(1080, 1920))
            {
                Logging.LogInfo("VirtualSurroundControl(): adjusting font sizes for full HD resolution.");
                // devices with higher resolution, like 1080x1920, need a fix to be done on font size
                this.Header.FontSize *= 0.8;
                this.DescriptionText.FontSize *= 0.8;
            }
        }
        
        /// <summary>
        /// Fill the composite control
        /// </summary>
        public void UpdateControl()
        {
        }

        /// <summary>
        /// check if audio state has changed
        /// </summary>
        /// <returns></returns>
        public bool HasAudioChanged()
        {
            // IsChecked.Value throws if a checkbox is in the indeterminate (null) state.
            return AudioCheckbox.IsChecked.Value != _initialAudio;
        }
        /// <summary>
        /// check if video state has changed
        /// </summary>
        /// <returns></returns>
        public bool HasVideoChanged()
        {
            return VideoCheckbox.IsChecked.Value != _initialVideo;
        }
        /// <summary>
        /// check if audio state is NAC tested
        /// </summary>
        /// <returns></returns>
        public string CurrentAudioNacState()
        {
            // A null (indeterminate) state is reported as Unchecked.
            return ((AudioCheckbox.IsChecked != true) ? "Unchecked" : "Checked");
        }
        /// <summary>
        /// check if video state is NAC tested
        /// </summary>
        /// <returns></returns>
        public string CurrentVideoNacState()
        {
            return ((VideoCheckbox.IsChecked != true) ? "Unchecked" : "Checked");
        }
        private void AudioCheckbox_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void AudioCheckbox_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void VideoCheckbox_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void VideoCheckbox_Unchecked(object sender, RoutedEventArgs e)
        {
        }
    }
}
