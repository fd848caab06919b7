/*
 * Shows one audio-effect switch with a header, info text and an optional logo that follows the
 * phone theme, and keeps the switch in step with the live audio effects and the settings saved for
 * each output. Initialize records the starting state, fills in texts and paths through
 * SetComponent, then picks the logo and header template. UpdateSwitch then reads whether the
 * effect is available and what was last chosen, applies that choice to the audio settings and sets
 * the switch. The Checked and Unchecked handlers push each toggle to the audio settings and save
 * it for the active output. HasChanged compares against the value Initialize captured, so
 * Initialize must run first.
 */
using Microsoft.Phone.Info;
using Microsoft.Phone.Controls;
using LanroNo.Interface;
using LanroNo.RESX;
using LanroNo.utils;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace LanroNo.Controls
{
    public partial class RegistrySwitchControlWithLogo : UserControl
    {
        /// <summary>
        /// Switch state at Initialize time, stored as 1 for on and 0 for off; HasChanged compares
        /// the current state against it.
        /// </summary>
        private int initialValue;
        /// <summary>
        /// Off and on texts are stored here and not only in the switch, because each one is shown
        /// only while the switch is in the matching state, and the toggle handlers copy it in on
        /// every change.
        /// </summary>
        private string _switchedOff;
        private string _switchedOn;

        #region implementation of Properties

        public string SUPPORTED_REGKEY
        {
            get;
            set;
        }

        public string SUPPORTED_REGNAME
        {
            get;
            set;
        }

        public string AVAILABLE_REGKEY
        {
            get;
            set;
        }

        public string AVAILABLE_REGNAME
        {
            get;
            set;
        }

        /// <summary>
        /// Registry location of the stored on/off state (1 on, 0 off) for switch types that are not
        /// kept in per-output storage; the toggle handlers write 0 or 1 here in their default
        /// branch.
        /// </summary>
        public string SWITCH_REGKEY
        {
            get;
            set;
        }

        public string SWITCH_REGNAME
        {
            get;
            set;
        }

        /// <summary>
        /// Audio settings taken from App.AudioSettings in the constructor; the active output and
        /// every effect change go through this object.
        /// </summary>
        private AudioSettings settings
        {
            get;
            set;
        }

        /// <summary>
        /// Set by Initialize, and the toggle handlers branch on it, so Initialize must run before
        /// the user can toggle the switch.
        /// </summary>
        public SwitchType ComponentType
        {
            get;
            set;
        }

        public string HeaderText
        {
            // The getter calls ToString on the switch header, so a header must be assigned before
            // this is read.
            get { return UserSwitch.Header.ToString(); }
            set { UserSwitch.Header = value; }
        }

        public string SwitchedOffLabel
        {
            get { return _switchedOff; }
            set
            {
                _switchedOff = value;
                // IsChecked is nullable, so an undetermined switch shows neither label until it is
                // toggled.
                if (UserSwitch.IsChecked == false)
                {
                    UserSwitch.Content = value;
                }
            }
        }

        public string SwitchedOnLabel
        {
            get { return _switchedOn; }
            set
            {
                _switchedOn = value;
                if (UserSwitch.IsChecked == true)
                {
                    UserSwitch.Content = value;
                }
            }
        }

        /// <summary>
        /// Logo URIs for the dark and light themes; Initialize picks one, and a null, empty or
        /// whitespace path collapses the logo.
        /// </summary>
        public string ImagePathDark
        {
            get;
            set;
        }

        public string ImagePathLight
        {
            get;
            set;
        }

        public string InfoText
        {
            get { return InfoLabel.Text; }
            set { InfoLabel.Text = value; }
        }

        #endregion

        /// <summary>
        /// The XAML tree is built first because every property below passes through to UserSwitch,
        /// InfoLabel or LogoImage.
        /// </summary>
        public RegistrySwitchControlWithLogo()
        {
            InitializeComponent();
            settings = App.AudioSettings;
        }

        /// <summary>
        /// Turns the output's enum value into LocalSettings' device string and loads the item saved
        /// under it; the callers treat a null result either as a fresh all-off item or as a sign
        /// not to save.
        /// </summary>
        private EQItem GetKeyStorage(AudioFxSettings.AudioOutput output)
        {
            string deviceType = LocalSettings.GetDeviceInString((int)output);
            return LocalSettings.GetValue(deviceType);
        }

        #region Implementation of public methods

        /// <summary>
        /// Sets ComponentType and the starting value, then returns when the device lacks this
        /// effect, which leaves labels, logo, header template and visibility as the XAML set them.
        /// </summary>
        public void Initialize(SwitchType aType)
        {
            // Reset before the capability check so an unsupported type still compares HasChanged
            // against 0.
            initialValue = 0;
            ComponentType = aType;
            if (!CheckCapability(aType))
                return;

            AudioFxSettings.AudioOutput output = settings.ActiveAudioOutput;
            // An output with no saved settings reads as a fresh item, with every switch off.
            EQItem storageKey = GetKeyStorage(output) ?? new EQItem();

            switch (ComponentType)
            {
                case SwitchType.TypeOnOffVirtualizer:
                    // Each of the four effect types makes the control visible here; the default
                    // branch leaves the visibility as the XAML set it.
                    LayoutRoot.Visibility = Visibility.Visible;
                    AudioFxSettings.HeadphoneVirtualizerMode virtualizerMode = storageKey.LastENHNokiaVirtual;
                    // Only ON gives 1; OFF and any other mode leave initialValue at 0.
                    if (virtualizerMode == AudioFxSettings.HeadphoneVirtualizerMode.ON)
                        initialValue = 1;
                    else if (virtualizerMode == AudioFxSettings.HeadphoneVirtualizerMode.OFF)
                        initialValue = 0;
                    break;

                case SwitchType.TypeDolbyVirtualization:
                    initialValue = storageKey.LastENHApolloDolby ? 1 : 0;
                    LayoutRoot.Visibility = Visibility.Visible;
                    break;

                case SwitchType.TypeVolumeLeveler:
                    initialValue = storageKey.LastENHAudioLeveling ? 1 : 0;
                    LayoutRoot.Visibility = Visibility.Visible;
                    break;

                case SwitchType.TypeMovieDialogEnhancer:
                    initialValue = storageKey.LastENHDialog ? 1 : 0;
                    LayoutRoot.Visibility = Visibility.Visible;
                    break;

                default:
                    if (App.Registry.RegistryValueExists(SWITCH_REGKEY, SWITCH_REGNAME))
                        initialValue = App.Registry.GetRegistryValue(SWITCH_REGKEY, SWITCH_REGNAME);
                    break;
            }

            // Must come before the logo choice below, which reads the image paths that
            // SetComponent sets: only the headphone virtualization type gets paths, and the other
            // types get null, which hides the logo.
            SetComponent(aType);

            string path;
            // The platform's PhoneDarkThemeVisibility resource is Visible under the dark theme, so
            // the dark-theme logo is chosen then.
            if ((Visibility)Application.Current.Resources["PhoneDarkThemeVisibility"] == Visibility.Visible)
            {
                path = ImagePathDark;
            }
            else
            {
                path = ImagePathLight;
            }

            if (!string.IsNullOrWhiteSpace(path))
            {
                LogoImage.Visibility = Visibility.Visible;
                LogoImage.Source = new BitmapImage(new System.Uri(path, System.UriKind.RelativeOrAbsolute));
            }
            else
            {
                LogoImage.Visibility = Visibility.Collapsed;
            }

            object res;
            // The device may not report a screen resolution, so TryGetValue is used; only an exact
            // 1080x1920 screen switches the header template, and only when this control's
            // resources define HeaderTemplateHD.
            bool isResolutionDefined = DeviceExtendedProperties.TryGetValue("PhysicalScreenResolution", out res);
            if (isResolutionDefined && (System.Windows.Size)res == new System.Windows.Size(1080, 1920)
                && Resources.Contains("HeaderTemplateHD"))
            {
                UserSwitch.HeaderTemplate = Resources["HeaderTemplateHD"] as DataTemplate;
            }
        }

        /// <summary>
        /// Returns at once for an unsupported type. When the effect is available, the choice saved
        /// for the active output is applied to the live effect and shown. When it is not, the
        /// switch is disabled and shows the choice saved for the last connected device.
        /// </summary>
        public void UpdateSwitch(SwitchType aType)
        {
            if (!CheckCapability(aType))
                return;

            bool isAvailable = false;
            bool isEnabled = false;
            AudioFxSettings.AudioOutput output = settings.ActiveAudioOutput;
            // Used only when the effect is not available now; a fresh EQItem stands for every
            // effect off.
            EQItem lastEnhancements = LocalSettings.GetLastConnectedDevice() ?? new EQItem();
            EQItem storageKey = GetKeyStorage(output) ?? new EQItem();

            AudioFxSettings.HeadphoneVirtualizerMode mode;
            switch (aType)
            {
                case SwitchType.TypeOnOffVirtualizer:
                    isAvailable = settings.IsVirtualizerAvailable();
                    if (isAvailable)
                    {
                        mode = storageKey.LastENHNokiaVirtual;
                        // Applies the saved mode to the live effect before the switch shows it, so
                        // the switch and the audio path agree.
                        settings.SetMode(mode);
                    }
                    else
                    {
                        mode = lastEnhancements.LastENHNokiaVirtual;
                    }

                    // Any mode other than ON counts as off, so it shows as unchecked.
                    if (mode == AudioFxSettings.HeadphoneVirtualizerMode.ON)
                    {
                        isEnabled = true;
                    }
                    else
                    {
                        isEnabled = false;
                    }
                    break;

                case SwitchType.TypeDolbyVirtualization:
                    isAvailable = settings.IsDolbyHeadPhoneAvailable();
                    if (isAvailable)
                    {
                        isEnabled = storageKey.LastENHApolloDolby;
                        settings.VirtualizationEnabled(isEnabled);
                    }
                    else
                    {
                        isEnabled = lastEnhancements.LastENHApolloDolby;
                    }
                    break;

                case SwitchType.TypeVolumeLeveler:
                    isAvailable = settings.IsAudioLevelingAvailable();
                    if (isAvailable)
                    {
                        isEnabled = storageKey.LastENHAudioLeveling;
                        settings.AudioLevelingEnabled(isEnabled);
                    }
                    else
                    {
                        isEnabled = lastEnhancements.LastENHAudioLeveling;
                    }
                    break;

                case SwitchType.TypeMovieDialogEnhancer:
                    isAvailable = settings.IsDialogueEnhancementAvailable();
                    if (isAvailable)
                    {
                        isEnabled = storageKey.LastENHDialog;
                        settings.DialogueEnhancementEnabled(isEnabled);
                    }
                    else
                    {
                        isEnabled = lastEnhancements.LastENHDialog;
                    }
                    break;

                default:
                    if (App.Registry.RegistryValueExists(AVAILABLE_REGKEY, AVAILABLE_REGNAME))
                        isAvailable = App.Registry.GetRegistryValue(AVAILABLE_REGKEY, AVAILABLE_REGNAME) == 1;

                    if (App.Registry.RegistryValueExists(SWITCH_REGKEY, SWITCH_REGNAME))
                        isEnabled = App.Registry.GetRegistryValue(SWITCH_REGKEY, SWITCH_REGNAME) == 1;
                    break;
            }

            // Setting IsChecked here raises Checked or Unchecked, which writes the same value back
            // to settings and storage; a disabled switch saves nothing.
            UserSwitch.IsEnabled = isAvailable;
            // When the value already matches, the Checked or Unchecked event is not raised, so
            // neither the label nor the saved settings are touched.
            UserSwitch.IsChecked = isEnabled;
        }

        /// <summary>
        /// Runs when the switch turns off: shows the off label, turns the effect off through the
        /// audio settings and saves the off state for the output that was active when the event
        /// fired.
        /// </summary>
        private void OnSwitchToggleUnchecked(object sender, RoutedEventArgs e)
        {
            AudioFxSettings.AudioOutput output = settings.ActiveAudioOutput;
            // Storage is read only while the switch is enabled, so a disabled switch showing
            // another device's choice never writes into the active output's saved item.
            EQItem storageKey = UserSwitch.IsEnabled ? GetKeyStorage(output) : null;

            UserSwitch.Content = SwitchedOffLabel;

            switch (ComponentType)
            {
                case SwitchType.TypeDolbyVirtualization:
                    settings.VirtualizationEnabled(false);
                    // Without stored settings for this output, or while the switch is disabled and
                    // shows another device's choice, the effect is still switched off but nothing
                    // is saved.
                    if (storageKey != null)
                        storageKey.LastENHApolloDolby = false;
                    break;

                case SwitchType.TypeVolumeLeveler:
                    settings.AudioLevelingEnabled(false);
                    if (storageKey != null)
                        storageKey.LastENHAudioLeveling = false;
                    break;

                case SwitchType.TypeMovieDialogEnhancer:
                    settings.DialogueEnhancementEnabled(false);
                    if (storageKey != null)
                        storageKey.LastENHDialog = false;
                    break;

                case SwitchType.TypeOnOffVirtualizer:
                    settings.SetMode(AudioFxSettings.HeadphoneVirtualizerMode.OFF);
                    if (storageKey != null)
                        storageKey.LastENHNokiaVirtual = AudioFxSettings.HeadphoneVirtualizerMode.OFF;
                    break;

                default:
                    // Registry-backed types keep their state as 0 or 1 in the registry, so
                    // storageKey is cleared to skip the per-output save below.
                    App.Registry.SetRegistryValue(SWITCH_REGKEY, SWITCH_REGNAME, 0);
                    storageKey = null;
                    break;
            }

            // The changed item is saved under the same output it was read from, captured once at
            // the start of the handler.
            if (storageKey != null)
            {
                LocalSettings.SetConnectedDevice(output, storageKey);
            }
        }

        /// <summary>
        /// Mirror of OnSwitchToggleUnchecked for the on state: shows the on label, turns the effect
        /// on, saves true or ON for the active output, or writes 1 to the registry for
        /// registry-backed types.
        /// </summary>
        private void OnSwitchToggleChecked(object sender, RoutedEventArgs e)
        {
            AudioFxSettings.AudioOutput output = settings.ActiveAudioOutput;
            EQItem storageKey = UserSwitch.IsEnabled ? GetKeyStorage(output) : null;

            UserSwitch.Content = SwitchedOnLabel;

            switch (ComponentType)
            {
                case SwitchType.TypeDolbyVirtualization:
                    settings.VirtualizationEnabled(true);
                    if (storageKey != null)
                        storageKey.LastENHApolloDolby = true;
                    break;

                case SwitchType.TypeVolumeLeveler:
                    settings.AudioLevelingEnabled(true);
                    if (storageKey != null)
                        storageKey.LastENHAudioLeveling = true;
                    break;

                case SwitchType.TypeMovieDialogEnhancer:
                    settings.DialogueEnhancementEnabled(true);
                    if (storageKey != null)
                        storageKey.LastENHDialog = true;
                    break;

                case SwitchType.TypeOnOffVirtualizer:
                    settings.SetMode(AudioFxSettings.HeadphoneVirtualizerMode.ON);
                    if (storageKey != null)
                        storageKey.LastENHNokiaVirtual = AudioFxSettings.HeadphoneVirtualizerMode.ON;
                    break;

                default:
                    App.Registry.SetRegistryValue(SWITCH_REGKEY, SWITCH_REGNAME, 1);
                    storageKey = null;
                    break;
            }

            if (storageKey != null)
            {
                LocalSettings.SetConnectedDevice(output, storageKey);
            }
        }
        #endregion

        #region Implementation of private methods

        /// <summary>
        /// The two virtualizer types both depend on the single headphone feature the app detected,
        /// so at most one of them can be supported on a device; leveling and dialogue enhancement
        /// use their own app flags, and any other type returns false.
        /// </summary>
        private bool CheckCapability(SwitchType aType)
        {
            var supported = false;
            switch (aType)
            {
                case SwitchType.TypeDolbyVirtualization:
                    if (App.HeadPhoneFeature == AudioHeadPhoneFeature.DolbyHeadPhone)
                    {
                        supported = true;
                    }
                    break;
                case SwitchType.TypeVolumeLeveler:
                    supported = App.IsAudioLevelingSupported;
                    break;
                case SwitchType.TypeMovieDialogEnhancer:
                    supported = App.IsDialogEnhancerSupported;
                    break;
                case SwitchType.TypeOnOffVirtualizer:
                    if (App.HeadPhoneFeature == AudioHeadPhoneFeature.VirtualizerOnOff)
                    {
                        supported = true;
                    }
                    break;
            }
            return supported;
        }

        /// <summary>
        /// Fills in the display texts, logo paths and registry locations for each type. The
        /// leveling header depends on both the headphone feature and the effect suite type, and a
        /// suite type not listed gets an empty header.
        /// </summary>
        private void SetComponent(SwitchType aType)
        {
            switch (aType)
            {
                case SwitchType.TypeVolumeLeveler:
                    if (App.HeadPhoneFeature == AudioHeadPhoneFeature.DolbyHeadPhone)
                    {
                        HeaderText = AppResources.NwwpEQDolbyAudioLevelingText;
                        InfoText = AppResources.NwwpEQDolbyAudioLevelingInfoText;
                    }
                    else
                    {
                        switch (settings.SuiteType)
                        {
                            case AudioFxSettings.AudioEffectSuiteType.NokiaSL:
                                HeaderText = "!!Nokia Audio leveling";
                                break;

                            case AudioFxSettings.AudioEffectSuiteType.Dolby:
                            case AudioFxSettings.AudioEffectSuiteType.DolbyMobile:
                                HeaderText = AppResources.NLEQDolbyAudioLevelingText;
                                break;

                            default:
                                HeaderText = string.Empty;
                                break;
                        }

                        InfoText = AppResources.NLEQDolbyAudioLevelingInfoText;
                    }
                    // Going through the label setters also updates the visible switch text for the
                    // state the switch is in now.
                    SwitchedOffLabel = AppResources.NwwpEQDolbyAudioLevelingOffText;
                    SwitchedOnLabel = AppResources.NwwpEQDolbyAudioLevelingOnText;
                    // Null paths make Initialize collapse the logo for this type.
                    ImagePathDark = null;
                    ImagePathLight = null;
                    SUPPORTED_REGKEY = "Software\\OEM\\Nokia\\VolumeNormalizer\\Supported";
                    SUPPORTED_REGNAME = "Supported";
                    AVAILABLE_REGKEY = "Software\\OEM\\Nokia\\VolumeNormalizer\\Available";
                    AVAILABLE_REGNAME = "Available";
                    SWITCH_REGKEY = "Software\\OEM\\Nokia\\VolumeNormalizer\\Enabled";
                    SWITCH_REGNAME = "Enabled";
                    break;

                case SwitchType.TypeMovieDialogEnhancer:
                    switch (settings.SuiteType)
                    {
                        case AudioFxSettings.AudioEffectSuiteType.NokiaSL:
                            HeaderText = "!! Nokia Dialogue enhancer";
                            break;

                        case AudioFxSettings.AudioEffectSuiteType.DolbyMobile:
                            HeaderText = AppResources.NLEQDolbyDialogueEnhancerText;
                            break;

                        default:
                            HeaderText = string.Empty;
                            break;
                    }

                    SwitchedOffLabel = AppResources.NLEQDolbyDialogueEnhancerOffText;
                    SwitchedOnLabel = AppResources.NLEQDolbyDialogueEnhancerOnText;
                    ImagePathDark = null;
                    ImagePathLight = null;
                    InfoText = AppResources.NLEQDolbyDialogueEnhancerInfoText;
                    break;

                case SwitchType.TypeDolbyVirtualization:
                    HeaderText = AppResources.NwwpEQDolbyHeadphonePlaybackText;
                    SwitchedOffLabel = AppResources.NwwpEQDolbyHeadphonePlaybackOffText;
                    SwitchedOnLabel = AppResources.NwwpEQDolbyHeadphonePlaybackOnText;
                    ImagePathDark = "/Icons/logo_WXGA_white_Dolby_Headphones.png";
                    ImagePathLight = "/Icons/logo_WXGA_black_Dolby_Headphones.png";
                    InfoText = AppResources.NwwpEQDolbyDolbyTrademarkText;
                    SUPPORTED_REGKEY = "Software\\OEM\\Nokia\\DolbyHeadphone\\Supported";
                    SUPPORTED_REGNAME = "Supported";
                    AVAILABLE_REGKEY = "Software\\OEM\\Nokia\\DolbyHeadphone\\Available";
                    AVAILABLE_REGNAME = "Available";
                    SWITCH_REGKEY = "Software\\OEM\\Nokia\\DolbyHeadphone\\Enabled";
                    SWITCH_REGNAME = "Enabled";
                    break;

                case SwitchType.TypeOnOffVirtualizer:
                    HeaderText = AppResources.NLEQNokiaVirtualSoundText;
                    SwitchedOffLabel = AppResources.NLEQNokiaVirtualSurroundOffText;
                    SwitchedOnLabel = AppResources.NLEQNokiaVirtualSurroundOnText;
                    InfoText = AppResources.NLEQDolbyDolbyVirtualSurroundInfoText;
                    ImagePathDark = null;
                    ImagePathLight = null;
                    break;
            }
        }

        /// <summary>
        /// Turns the present state into 1 or 0 and compares it with initialValue; for example, a
        /// starting value of 0 with the switch now on gives 1 != 0, so the result is true, while an
        /// undetermined switch counts as 0.
        /// </summary>
        public bool HasChanged()
        {
            int current = UserSwitch.IsChecked == true ? 1 : 0;
            return !(current == initialValue);
        }

        /// <summary>
        /// A null IsChecked reports Unchecked, the same as off.
        /// </summary>
        public string CurrentNacState()
        {
            return (UserSwitch.IsChecked == true) ? "Checked" : "Unchecked";
        }

        #endregion
    }
}
