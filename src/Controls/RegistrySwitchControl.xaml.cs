/*
 * A user control that shows an on/off switch tied to one integer registry value, read and written
 * through App.Registry. After construction a caller must call Initialize. It fills the texts and
 * the key and name pair, records the starting value and syncs the switch with the registry. On a
 * 1080x1920 screen it also swaps in the HD header template. Each toggle writes 1 or 0 back only
 * when that differs from what the registry holds, while HasChanged compares the switch with the
 * value captured during Initialize.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Info;
using LanroNo.RESX;

namespace LanroNo.Controls
{
    public partial class RegistrySwitchControl : UserControl
    {
        /// <summary>
        /// Registry value captured by Initialize, or 0 when the value does not exist; HasChanged
        /// compares the switch against it.
        /// </summary>
        int initialValue;
        string _switchedOff;
        string _switchedOn;

        public string SWITCH_REGKEY { get; set; }
        public string SWITCH_REGNAME { get; set; }

        public string HeaderText
        {
            get
            {
                return UserSwitch.Header.ToString();
            }
            set
            {
                UserSwitch.Header = value;
            }
        }

        public string SwitchedOffLabel
        {
            get
            {
                return _switchedOff;
            }
            set
            {
                _switchedOff = value;
                // Content changes only when the switch is already off, so setting the off label
                // while checked just stores it for the next toggle; a null IsChecked matches
                // neither label setter.
                if (UserSwitch.IsChecked == false)
                    UserSwitch.Content = value;
            }
        }

        public string SwitchedOnLabel
        {
            get
            {
                return _switchedOn;
            }
            set
            {
                _switchedOn = value;
                if( UserSwitch.IsChecked == true)
                    UserSwitch.Content = value;
            }
        }

        public string InfoText
        {
            get
            {
                return InfoLabel.Text;
            }

            set
            {
                InfoLabel.Text = value;
            }
        }

        public RegistrySwitchControl()
        {
            InitializeComponent();
        }

        public void Initialize()
        {
            // SetComponent has to run first because it assigns SWITCH_REGKEY and SWITCH_REGNAME,
            // replacing anything set before Initialize, and every registry call below uses them.
            SetComponent();
            initialValue = 0;
            if (App.Registry.RegistryValueExists(SWITCH_REGKEY, SWITCH_REGNAME))
            {
                initialValue = App.Registry.GetRegistryValue(SWITCH_REGKEY, SWITCH_REGNAME);
            }
            UpdateSwitch();

            object resolution;
            // The HD template is applied only when the device reports exactly 1080x1920 and the
            // resource exists; otherwise the header template from the XAML stays.
            if (DeviceExtendedProperties.TryGetValue("PhysicalScreenResolution", out resolution) && (Size)resolution == new Size(1080, 1920))
            {
                if (Resources.Contains("HeaderTemplateHD"))
                {
                    UserSwitch.HeaderTemplate = Resources["HeaderTemplateHD"] as DataTemplate;
                }
            }
        }

        private void UpdateSwitch()
        {
            bool registryKeyExists = App.Registry.RegistryValueExists(SWITCH_REGKEY, SWITCH_REGNAME);
            // Only a stored 1 counts as on; a stored 2, for example, leaves the switch unchecked.
            bool switchWasOn = (registryKeyExists && App.Registry.GetRegistryValue(SWITCH_REGKEY, SWITCH_REGNAME) == 1);

            // When the value is absent, the whole control is collapsed instead of being shown in a
            // default state.
            LayoutRoot.Visibility = (registryKeyExists ? Visibility.Visible : Visibility.Collapsed);
            UserSwitch.IsEnabled = true;
            UserSwitch.IsChecked = (registryKeyExists && switchWasOn);
        }

        private void SetComponent()
        {
            HeaderText = AppResources.NwwpEQFlipToSilenceText;
            SwitchedOffLabel = AppResources.NwwpEQFlipToSilenceOffText;
            SwitchedOnLabel = AppResources.NwwpEQFlipToSilenceOnText;
            InfoText = AppResources.NwwpEQFlipToSilenceInfoText;

            SWITCH_REGKEY = "Software\\OEM\\Nokia\\f2s";
            SWITCH_REGNAME = "enabled";
        }

        private void SwitchToggled(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable, so an indeterminate state is treated as off.
            bool switchOn = (UserSwitch.IsChecked == true);
            UserSwitch.Content = (switchOn ? SwitchedOnLabel : SwitchedOffLabel);

            bool switchWasOn = false;
            if (App.Registry.RegistryValueExists(SWITCH_REGKEY, SWITCH_REGNAME))
            {
                switchWasOn = (App.Registry.GetRegistryValue(SWITCH_REGKEY, SWITCH_REGNAME) == 1);
            }

            // The registry is written only on a real difference, so a toggle that already matches
            // the stored value causes no write.
            if (switchOn != switchWasOn)
            {
                App.Registry.SetRegistryValue(SWITCH_REGKEY, SWITCH_REGNAME, (switchOn ? 1 : 0));
            }
        }

        public bool HasChanged()
        {
            // Example: Initialize read 1 and the switch is now unchecked, so 0 != 1 returns true;
            // the current registry contents are not consulted.
            int currentValue = (UserSwitch.IsChecked == true ? 1 : 0);
            return (currentValue != initialValue);
        }

        public string CurrentNacState()
        {
            // A null IsChecked also yields "Unchecked".
            if(UserSwitch.IsChecked == true)
            {
                return "Checked";
            }
            else
            {
                return "Unchecked";
            }
        }
    }
}
