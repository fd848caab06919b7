/*
 * Lets the user choose an equalizer preset or drag bars on a grid to set band levels, and keeps,
 * for each audio output, the last preset index, custom bands and enhancement states. The
 * constructor sets up members, the app tile and the equalizer's visibility. It then queues a
 * dispatcher callback that builds the preset list and loads the stored equalizer for the active
 * output. Navigating to the page subscribes to output-change notices, and navigating away saves
 * the current preset and bands for that output and unsubscribes. Touch handlers turn positions
 * into grid rows and columns, replace the matching Band, write it to the audio settings and redraw
 * the bars, which can animate on background workers. SaveState and RevertChanges undo an edit when
 * a pivot swipe directly follows a touch release.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Windows.Shapes;
using AudioFxSettings;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Info;
using Microsoft.Phone.Shell;
using LanroNo.utils;
using LanroNo.Interface;
using LanroNo.RESX;
using System.Threading;

namespace LanroNo
{
    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// Milliseconds the worker thread sleeps after queuing each one-row animation step. Going
        /// from span 10 to span 0 takes 11 steps, about 220 ms.
        /// </summary>
        private const int SLEEPTIMEBETWEENSTEPCHANGE = 20;
        /// <summary>
        /// Index of the "off" entry in the sorted preset list and the picker. It assumes
        /// SortPresets leaves the none and custom presets first, in the order they were added.
        /// </summary>
        private const int NONEPRESETINDEX = 0;
        private const int CUSTOMPRESETINDEX = 1;
        internal const string KEYSINITIALIZED = "AllKeysInited";
        /// <summary>
        /// Output index cycled by MainPivot_Tap when App.IsReal is false.
        /// </summary>
        private int testDevice;
        /// <summary>
        /// True from construction until the first OnNavigatingFrom. While it is set, OnNavigatedTo
        /// skips LoadPreset because the constructor's queued callback already loads the preset.
        /// </summary>
        private bool _newPageInstance;
        /// <summary>
        /// Set inside a worker's DoWork and cleared when the last worker completes. Touch-down and
        /// move events are ignored while it is set.
        /// </summary>
        private bool _animationOngoing;
        /// <summary>
        /// When true, each band change during a drag goes straight to the audio settings. When
        /// false, bands are written only on release or leave, through forcedWrite.
        /// </summary>
        private bool _instantWriteToRegistryAllowed;
        /// <summary>
        /// Marks an active drag, so that MouseLeave commits the band only when the finger was still
        /// down.
        /// </summary>
        private bool _mouseLeftButtonDown;
        /// <summary>
        /// Count of band animation workers that have not yet completed.
        /// </summary>
        private int _workerCounter;
        /// <summary>
        /// Index into _presetOptions, which is also the picker index. It is -1 until the first
        /// LoadPreset, which makes PresetListPicker_SelectionChanged ignore selections raised
        /// during setup.
        /// </summary>
        private int _usedPreset;
        /// <summary>
        /// Preset index captured by SaveState and restored by RevertChanges.
        /// </summary>
        private int _usedPresetBackup;
        /// <summary>
        /// Band values shown and applied, one per grid column. UpdateBands replaces entries by
        /// column index.
        /// </summary>
        private List<Band> _bands;
        /// <summary>
        /// Copy of _bands taken by SaveState. When it is null, RevertChanges reloads from storage
        /// instead.
        /// </summary>
        private List<Band> _bandsBackup;
        /// <summary>
        /// Sorted preset list. It stays null until PopulateListPicker runs in the constructor's
        /// queued callback.
        /// </summary>
        private List<Preset> _presetOptions;
        /// <summary>
        /// Last accepted touch position. Its X fixes the column for the rest of a drag, and its Y
        /// is the reference for the move threshold.
        /// </summary>
        private Point _touchPoint;
        /// <summary>
        /// One Rectangle per column index, created lazily by UpdateView and reused on later
        /// redraws.
        /// </summary>
        private Dictionary<int, Rectangle> _freqBars;
        private AudioSettings _audioSettings;
        /// <summary>
        /// Time of the last release or leave on the canvas, compared with the pivot selection time
        /// to spot accidental edits.
        /// </summary>
        private DateTime _mouseUpTimeStamp;
        private DateTime _dolbyPivotItemSelectedTimeStamp;
        /// <summary>
        /// Output whose stored entry is read and written. It is updated on navigation and on
        /// output-change notices.
        /// </summary>
        private AudioOutput _output;
        /// <summary>
        /// Only null-checked by the getters. All actual reads and writes go through LocalSettings.
        /// </summary>
        private IsolatedStorageSettings _customBandsStorage = IsolatedStorageSettings.ApplicationSettings;

        /// <summary>
        /// Builds a fresh EQItem for the output and stores it both as the last connected device and
        /// under that output's own entry. A custom index saves the given bands. Any other index
        /// carries over the custom bands already stored for the device, so choosing a preset does
        /// not erase a custom curve. Unsupported outputs are not stored at all.
        /// </summary>
        internal void SetLastConnectedDevice(AudioOutput output, int presetIndex,  List<Band> bands = null)
        {
            if (!App.IsCurrentConnectedDeviceSupported(output))
            {
                return;
            }

            EQItem toBeStoredItem = new EQItem();
            AudioSettingsDebugger.Log("presetIndex: " + presetIndex);

            // With the custom index and null bands, customizedBands keeps whatever EQItem sets by
            // default.
            if (presetIndex == CUSTOMPRESETINDEX)
            {
                if (bands != null)
                {
                    toBeStoredItem.customizedBands = bands;
                    AudioSettingsDebugger.Log("Set customized band to new value");
                }
            }
            else
            {
                // The fallback to an empty EQItem means a device with no entry has no custom bands
                // to carry over.
                EQItem tempItem = LocalSettings.GetValue(LocalSettings.GetDeviceInString((int)output)) ?? new EQItem();
                if(tempItem.customizedBands != null )
                {
                    toBeStoredItem.customizedBands = tempItem.customizedBands;
                    AudioSettingsDebugger.Log("Set customized bnad to backup");
                }
            }

            toBeStoredItem.LastIndex = presetIndex;
            toBeStoredItem.connectedDeviceIndex = (int)output;
            // This must run before the two writes below so the stored item already holds the
            // enhancement states.
            UpdateStoredEnhancements(ref toBeStoredItem, output);
            // The same item is written twice: once as the last connected device and once under the
            // output's own key.
            LocalSettings.SetLastConnectedDevice(toBeStoredItem);
            LocalSettings.SetConnectedDevice(output, toBeStoredItem);
        }

        /// <summary>
        /// Copies enhancement flags from the device's stored entry, or defaults when there is none.
        /// The Dolby virtualizer mode is the exception: it is read live from the Virtualizer
        /// control.
        /// </summary>
        private void UpdateStoredEnhancements(ref EQItem aItem, AudioOutput output)
        {
            EQItem tempItem = LocalSettings.GetValue(LocalSettings.GetDeviceInString((int)output)) ?? new EQItem();
            aItem.LastENHAudioLeveling = tempItem.LastENHAudioLeveling;
            aItem.LastENHDialog = tempItem.LastENHDialog;
            aItem.LastENHApolloDolby = tempItem.LastENHApolloDolby;
            aItem.LastENHDolbyVirtual = Controls.Virtualizer.CurrentHeadphoneVirtualizerMode();
            aItem.LastENHNokiaVirtual = tempItem.LastENHNokiaVirtual;
        }

        /// <summary>
        /// Returns null only when the storage handle is null; otherwise it returns whatever
        /// LocalSettings holds for the key.
        /// </summary>
        internal EQItem GetStoredDeviceEQ(string key)
        {
            if (_customBandsStorage == null)
                return null;

            return LocalSettings.GetValue(key);
        }

        internal EQItem GetLastConnectedDevice()
        {
            if (_customBandsStorage == null)
                return null;

            return LocalSettings.GetLastConnectedDevice();
        }

        /// <summary>
        /// Picks the source of the equalizer to load. An unsupported output gets the last connected
        /// device's entry. A supported output with a stored entry gets its own entry. A supported
        /// output without one gets null, which makes LoadPreset fall back to flat bands.
        /// </summary>
        private EQItem GetStoredEQ(AudioOutput output)
        {
            AudioSettingsDebugger.LogWhen(AudioSettingsDebugger.LogTiming.Enter);

            EQItem eqToBeLoaded = null;
            if(!App.IsCurrentConnectedDeviceSupported(output))
            {
                eqToBeLoaded = GetLastConnectedDevice();
                AudioSettingsDebugger.Log("Got last connected device EQ");
            }
            else if(LocalSettings.IsCurrentConnectedDeviceStored(output))
            {
                eqToBeLoaded = GetStoredDeviceEQ((LocalSettings.GetDeviceInString((int)output)));
                AudioSettingsDebugger.Log("Got stored device EQ");
            }
            AudioSettingsDebugger.LogWhen(AudioSettingsDebugger.LogTiming.Exit);
            return eqToBeLoaded;
        }

        /// <summary>
        /// Resolves _usedPreset and _bands from storage, then pushes them to the picker, the audio
        /// settings and the bar view. It indexes _presetOptions, so it must run after
        /// PopulateListPicker; the constructor calls both in the same queued callback.
        /// </summary>
        private void LoadPreset(AudioOutput output)
        {
            AudioSettingsDebugger.LogWhen(AudioSettingsDebugger.LogTiming.Enter);

            if (_usedPreset > _presetOptions.Count || _presetOptions == null)
                return;

            EQItem eqToBeLoaded = GetStoredEQ(output);
            // couldnt get stored eq for different device
            if(eqToBeLoaded == null)
            {
                _usedPreset = NONEPRESETINDEX;
                InitializeBands();
                AudioSettingsDebugger.Log("Initialized EQ");
            }
            else
            {
                // LastIndex picks the branch. 1 is custom, above 1 copies that preset's values,
                // and 0 or below resets to flat.
                _usedPreset = eqToBeLoaded.LastIndex;
                if (_usedPreset == CUSTOMPRESETINDEX)
                {
                    // A stored custom selection without filled bands keeps the custom index but
                    // shows flat bands.
                    if (eqToBeLoaded.IsBandsFilled)
                    {
                        _bands = eqToBeLoaded.customizedBands;
                    }
                    else
                    {
                        InitializeBands();
                    }
                    AudioSettingsDebugger.Log("loaded customized EQ");
                }
                else if(_usedPreset > CUSTOMPRESETINDEX)
                {
                    // For example, LastIndex 5 picks the sixth entry of the sorted list. The
                    // values go into a new list, so replacing entries in _bands leaves the
                    // preset's own list untouched.
                    Preset loadedPreset = _presetOptions.ElementAt<Preset>(_usedPreset);
                    _bands = new List<Band>(loadedPreset.Values);
                    AudioSettingsDebugger.Log("loaded preset EQ");
                }
                else
                {
                    _usedPreset = NONEPRESETINDEX;
                    InitializeBands();
                    AudioSettingsDebugger.Log("Initialized EQ");
                }
            }

            // Changing the picker selection can raise PresetListPicker_SelectionChanged. Because
            // _usedPreset is no longer -1 at this point, that handler stores the index and sets
            // the equalizer state.
            PresetListPicker.SelectedIndex = _usedPreset;
            AudioSettingsDebugger.Log("Current listpicker index: " + _usedPreset);
            // Writes every band and enables the equalizer only when some level is non-zero.
            SetBandFrequencies();
            
            // Passing true animates the bars from their current heights toward the loaded values.
            UpdateView(true);

            AudioSettingsDebugger.LogWhen(AudioSettingsDebugger.LogTiming.Exit);
        }

        /// <summary>
        /// Constructor for the main page.
        /// </summary>
        public MainPage()
        {
            // InitializeMembers must run before the other setup calls, because it sets _output and
            // _bands and initialises the LocalSettings keys that later reads rely on.
            InitializeComponent();
            _audioSettings = App.AudioSettings;


            InitializeMembers();
            InitAudioSettingRelated();
            CheckEqualizerAvailability();
            SetSubtitle();

            // Queued on the dispatcher so the preset list, the preset load and the font sizing run
            // after construction finishes. LoadPreset depends on PopulateListPicker running first
            // inside this callback.
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                PopulateListPicker();
                LoadPreset(_output);
                SetResolution();
            });

            Loaded += MainPage_Loaded;
            // Shows only the control that matches the device's headphone feature, before the page
            // is loaded.
            SetHeadphonefeatureVisibility();
        }

        void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Fills the info text at once, then queues the initialisation of the enhancement
            // switches.
            UpdateEqualizerSettingsInfoText(_output);
            Deployment.Current.Dispatcher.BeginInvoke(() =>
               {
                    UpdateHeadphonefeature();
                    RenderAudioLeveling();
                    RenderDialogueEnhancer();
                    RenderFlipToSilence();
               }); 
        }

        /// <summary>
        /// OnNavigatedTo event handler. 
        /// </summary>
        /// <param name="e">Event args.</param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            Logging.LogInfo("MainPage.OnNavigatedTo().");
            base.OnNavigatedTo(e);

            App.CurrentScreen = "MainPage";
            
            // Read current active output.
            _output = _audioSettings.ActiveAudioOutput;

            // Coming back from another page, the output or the settings may have changed
            // meanwhile. So the output is refreshed, along with the info text, the equalizer
            // availability and every switch.
            if (e.NavigationMode == NavigationMode.Back)
            {
                _audioSettings.UpdateOutput();
                UpdateEqualizerSettingsInfoText(_output);
                CheckEqualizerAvailability();

                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    UpdateHeadphonefeature();
                    RenderAudioLeveling();
                    RenderDialogueEnhancer();
                    RenderFlipToSilence();
                });
            }

            // Skipped on the first navigation after construction, since the constructor's callback
            // loads the preset. OnNavigatingFrom clears the flag so later visits reload it.
            if (!_newPageInstance)
                LoadPreset(_output);

            // Removing the handler before adding it keeps a single subscription, even if
            // OnNavigatedTo runs twice without an OnNavigatingFrom in between.
            _audioSettings.fxOutputChangeInformed -= OnAudioOutputChanged;
            _audioSettings.fxOutputChangeInformed += OnAudioOutputChanged;
            _audioSettings.StartMonitoringOutput();

        }

        protected override void OnNavigatingFrom(System.Windows.Navigation.NavigatingCancelEventArgs e)
        {
            // Resets the animation bookkeeping. Workers still running will drive the counter below
            // zero, and worker_RunWorkerCompleted clamps it back to 0.
            _workerCounter = 0;
            _animationOngoing = false;
            _newPageInstance = false;

            AudioSettingsDebugger.Log("_usedPreset: " + _usedPreset);
            AudioSettingsDebugger.Log("listpicker selecited index: " + PresetListPicker.SelectedIndex);

            // Saves the current preset and bands for the output before monitoring stops, so the
            // next visit or output can restore them.
            SetLastConnectedDevice(_output, _usedPreset, _bands);
            _audioSettings.StopMonitoringOutput();
            _audioSettings.fxOutputChangeInformed -= OnAudioOutputChanged;
            base.OnNavigatingFrom(e);
        }

        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            // Sends the changed switches and current selections to analytics before the base back
            // handling runs.
            ReportToggledSwitches();

            base.OnBackKeyPress(e);
        }

        /// <summary>
        /// Runs when the audio settings report an output change. It first saves the state for the
        /// old output, but only if that output already has a stored entry. It then switches _output
        /// and queues UI refreshes on the dispatcher. The refreshes include reloading the preset
        /// for the new output through UpdateGraphicEqualizer.
        /// </summary>
        private void OnAudioOutputChanged(bool outputChanged)
        {
            if (outputChanged)
            {
                if (LocalSettings.IsCurrentConnectedDeviceStored(_output))
                {
                    AudioSettingsDebugger.Log("before current connected device: " + LocalSettings.GetDeviceInString((int)_output));
                    AudioSettingsDebugger.Log("before current connected device, presetindex: " + _usedPreset);
                    SetLastConnectedDevice(_output, _usedPreset, _bands);
                }
                Logging.LogInfo("OnAudioOutputChanged called");
                _output = _audioSettings.ActiveAudioOutput;
                AudioSettingsDebugger.Log("current connected device: " + LocalSettings.GetDeviceInString((int)_output));
                AudioSettingsDebugger.Log("before current connected device, presetindex: " + _usedPreset);
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    UpdateEqualizerSettingsInfoText(_output);
                    UpdateGraphicEqualizer();
                    CheckEqualizerAvailability();

                    // Only the control that matches the headphone feature is refreshed. With no
                    // such feature, none is refreshed.
                    switch (App.HeadPhoneFeature)
                    {

                        case AudioHeadPhoneFeature.DolbyHeadPhone:
                            HeadphonePlayback.UpdateSwitch(Controls.SwitchType.TypeDolbyVirtualization);
                            break;
                        case AudioHeadPhoneFeature.VirtualizerOnOff:
                            OnOffVzer.UpdateSwitch(Controls.SwitchType.TypeOnOffVirtualizer);
                            break;
                        case AudioHeadPhoneFeature.Virtualizer:
                            Vzer.UpdateControl();
                            break;

                    }

                    AudioLeveling.UpdateSwitch(Controls.SwitchType.TypeVolumeLeveler);
                    DialogueEnhancer.UpdateSwitch(Controls.SwitchType.TypeMovieDialogEnhancer);

                });
            }
        }

        /// <summary>
        /// Ignored until _usedPreset leaves -1. For a supported output it stores the new index in
        /// that device's entry, keeping the entry's other fields. The equalizer is then switched
        /// off for the none preset and on for any other. For an unsupported output only _usedPreset
        /// changes.
        /// </summary>
        private void PresetListPicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only if initialisation is completed
            if (PresetListPicker != null && _usedPreset != -1)
            {
                _usedPreset = PresetListPicker.SelectedIndex;
                if (!App.IsCurrentConnectedDeviceSupported(_output))
                {
                    return;
                }
                EQItem tempItem = GetStoredDeviceEQ(LocalSettings.GetDeviceInString((int)_output)) ?? new EQItem();

                tempItem.LastIndex = _usedPreset;
                LocalSettings.SetConnectedDevice(_output, tempItem);

                AudioSettingsDebugger.Log("After change: " + _usedPreset);

                // Enable graphical equalizer only if settings are not flat
                if (_usedPreset == NONEPRESETINDEX)
                {
                    _audioSettings.EqualizerEnabled(0);
                }
                else
                {
                    _audioSettings.EqualizerEnabled(1);
                }

                App.AnalyticsUserLog("PresetListPicker_SelectionChanged");
            }
        }

        /// <summary>
        /// Sets the primary tile title to one of two resource strings, chosen by suite type and
        /// equalizer support. It also turns on instant band writes when continuous graphic
        /// equalizing is supported.
        /// </summary>
        private void InitAudioSettingRelated()
        {
            if ((_audioSettings.SuiteType == AudioEffectSuiteType.Nokia || _audioSettings.SuiteType == AudioEffectSuiteType.Untuned) && _audioSettings.IsEqualizerSupported())
            {
                ShellTile appTile = ShellTile.ActiveTiles.First();
                StandardTileData newTileData = new StandardTileData
                {
                    Title = "@AppResLib.dll,-300"
                };
                appTile.Update(newTileData);
            }
            else
            {
                ShellTile appTile = ShellTile.ActiveTiles.First();
                StandardTileData newTileData = new StandardTileData
                {
                    Title = "@AppResLib.dll,-200"
                };
                appTile.Update(newTileData);
            }

            // Instant write to registry for low-latency devices. 
            // Change happens if user releases touch.
            if (_audioSettings.IsContinuousGraphicEqualizerSupported())
            {
                _instantWriteToRegistryAllowed = true;
            }
        }

        /// <summary>
        /// Resets the page state: flow direction of the picker, touch tracking, flat bands, an
        /// empty bar map and the -1 preset sentinel that holds off selection handling.
        /// </summary>
        private void InitializeMembers()
        {
            _newPageInstance = true;

            FlowDirectionHelper flowDirection = new FlowDirectionHelper();
            FlowDirection direction = flowDirection.FlowDirection;
            PresetListPicker.FlowDirection = direction;

            _mouseLeftButtonDown = false;
            _touchPoint = new Point(0, 0);

            // Init LocalSetting before doing anything else.
            LocalSettings.InitAllKeys();

            InitializeBands();

            _freqBars = new Dictionary<int, Rectangle>();
            _usedPreset = -1;
            _instantWriteToRegistryAllowed = false;
            _output = _audioSettings.ActiveAudioOutput;
        }

        /// <summary>
        /// Only a physical resolution of exactly 1080 by 1920 triggers the smaller fonts. If the
        /// property is missing, nothing changes.
        /// </summary>
        private void SetResolution()
        {
            object rawResData;
            bool hasResKeys = DeviceExtendedProperties.TryGetValue("PhysicalScreenResolution", out rawResData);
            if (hasResKeys)
            {
                if ((Size)rawResData == new Size(1080, 1920))
                {
                    ResizeFonts();
                }
            }

        }

        private void RenderHeadphonePlayback()
        {
            HeadphonePlayback.Initialize(Controls.SwitchType.TypeDolbyVirtualization);
            HeadphonePlayback.UpdateSwitch(Controls.SwitchType.TypeDolbyVirtualization);
        }

        private void RenderAudioLeveling()
        {
            AudioLeveling.Initialize(Controls.SwitchType.TypeVolumeLeveler);
            AudioLeveling.UpdateSwitch(Controls.SwitchType.TypeVolumeLeveler);

        }

        private void RenderDialogueEnhancer()
        {
            DialogueEnhancer.Initialize(Controls.SwitchType.TypeMovieDialogEnhancer);
            DialogueEnhancer.UpdateSwitch(Controls.SwitchType.TypeMovieDialogEnhancer);
        }

        private void RenderFlipToSilence()
        {
            FlipToSilence.Initialize();
        }

        /// <summary>
        /// Swaps the picker templates for their HD versions and scales each switch and label font
        /// by 0.8, so a size of 20 becomes 16.
        /// </summary>
        private void ResizeFonts()
        {
            this.PresetListPicker.HeaderTemplate = (DataTemplate)this.Resources["TextBlockTemplateHD"];
            this.PresetListPicker.FullModeItemTemplate = (DataTemplate)this.Resources["ListPickerFullModeItemTemplateHD"];

            HeadphonePlayback.UserSwitch.FontSize *= 0.8;
            HeadphonePlayback.InfoLabel.FontSize *= 0.8;
            
            AudioLeveling.UserSwitch.FontSize *= 0.8;
            AudioLeveling.InfoLabel.FontSize *= 0.8;

            FlipToSilence.UserSwitch.FontSize *= 0.8;
            FlipToSilence.InfoLabel.FontSize *= 0.8;

            DialogueEnhancer.UserSwitch.FontSize *= 0.8;
            DialogueEnhancer.InfoLabel.FontSize *= 0.8;

            OnOffVzer.UserSwitch.FontSize *= 0.8;
            OnOffVzer.InfoLabel.FontSize *= 0.8;
        }

        /// <summary>
        /// Writes the tile title again with FlipTileData. Since the constructor calls this after
        /// InitAudioSettingRelated, this is the later of the two title writes.
        /// </summary>
        private void SetSubtitle()
        {
            ShellTile appTile = ShellTile.ActiveTiles.FirstOrDefault();
            string tileSubtitle = "";
            if (_audioSettings.IsEqualizerSupported())
            {
                tileSubtitle = "@AppResLib.dll,-300";
            }
            else
            {
                tileSubtitle = AppResources.AppTileStringAlt;
            }

            FlipTileData newTileData = new FlipTileData
            {
                Title = tileSubtitle
            };

            appTile.Update(newTileData);
        }

        /// <summary>
        /// For each known headphone feature exactly one of the three controls is visible. For any
        /// other value all three are collapsed.
        /// </summary>
        private void SetHeadphonefeatureVisibility()
        {
            switch (App.HeadPhoneFeature)
            {
                case AudioHeadPhoneFeature.DolbyHeadPhone:
                    HeadphonePlayback.Visibility = Visibility.Visible;
                    Vzer.Visibility = Visibility.Collapsed;
                    OnOffVzer.Visibility = Visibility.Collapsed;
                    break;
                case AudioHeadPhoneFeature.VirtualizerOnOff:
                    OnOffVzer.Visibility = Visibility.Visible;
                    Vzer.Visibility = Visibility.Collapsed;
                    HeadphonePlayback.Visibility = Visibility.Collapsed;
                    break;
                case AudioHeadPhoneFeature.Virtualizer:
                    Vzer.Visibility = Visibility.Visible;
                    HeadphonePlayback.Visibility = Visibility.Collapsed;
                    OnOffVzer.Visibility = Visibility.Collapsed;
                    break;
                default:
                    Vzer.Visibility = Visibility.Collapsed;
                    HeadphonePlayback.Visibility = Visibility.Collapsed;
                    OnOffVzer.Visibility = Visibility.Collapsed;
                    AudioSettingsDebugger.Log("Neither dolbyphone nor virtualizer available");
                    break;

            }
        }

        /// <summary>
        /// Initialises only the control that SetHeadphonefeatureVisibility made visible. The
        /// Virtualizer control is only asked to update.
        /// </summary>
        private void UpdateHeadphonefeature()
        {
            switch (App.HeadPhoneFeature)
            {
                case AudioHeadPhoneFeature.DolbyHeadPhone:
                    RenderHeadphonePlayback();
                    break;
                case AudioHeadPhoneFeature.VirtualizerOnOff:
                    OnOffVzer.Initialize(Controls.SwitchType.TypeOnOffVirtualizer);
                    OnOffVzer.UpdateSwitch(Controls.SwitchType.TypeOnOffVirtualizer);
                    break;
                case AudioHeadPhoneFeature.Virtualizer:
                    Vzer.UpdateControl();
                    break;
            }
        }

        /// <summary>
        /// Handles three states. Supported and available shows the enabled panel. Supported but
        /// unavailable shows both panels and turns the equalizer off only for the none preset.
        /// Unsupported removes the equalizer pivot.
        /// </summary>
        private void CheckEqualizerAvailability()
        {
            if (_audioSettings.IsEqualizerSupported())
            {
                if (_audioSettings.IsEqualizerAvailable())
                {
                    Logging.LogInfo("MainPage.CheckEqualizerAvailability(). Equalizer supported and enabled, enabling UI control.");
                    EnableEqualizer();
                }
                else
                {
                    Logging.LogInfo("MainPage.CheckEqualizerAvailability(). Equalizer supported but disabled available, disabling UI control.");
                    DisableEqualizer();
                }
            }
            else
            {
                Logging.LogInfo("MainPage.CheckEqualizerAvailability(). Equalizer not supported, hiding UI control.");
                HideEqualizer();
            }
        }

        /// <summary>
        /// Reloads the preset for the current output on the dispatcher, but only when the equalizer
        /// is supported.
        /// </summary>
        private void UpdateGraphicEqualizer()
        {
            if (_audioSettings.IsEqualizerSupported())
            {
                Dispatcher.BeginInvoke(() =>
                    {
                        LoadPreset(_output);
                    });
            }
        }

        /// <summary>
        /// Picks the info text. With Dolby support: a supported output gets the headphone equalizer
        /// text, and an unsupported output other than Headphone gets the settings text. With
        /// virtualizer support: an unsupported non-Headphone output gets the settings text, a
        /// supported Speakers output gets the speakers text, and other supported outputs get the
        /// headphone text. Every remaining case, including an unsupported Headphone output, leaves
        /// it empty.
        /// </summary>
        private void FetchPresetString(AudioOutput output, out string presetString)
        {
            presetString = string.Empty;

            if (_audioSettings.IsDolbyHeadPhoneSupported())
            {
                if (App.IsCurrentConnectedDeviceSupported(output))
                {
                    presetString = AppResources.NLEQDolbyEqualizerHeadphonesInfoText;
                }
                else if(output != AudioOutput.Headphone)
                {
                    presetString = AppResources.NLEQDolbyHeadphoneSettingsInfoText;
                }
            }
            else if (_audioSettings.IsVirtualizerSupported())
            {
                if (!App.IsCurrentConnectedDeviceSupported(output))
                {
                    if (output != AudioOutput.Headphone)
                    { 
                        presetString = AppResources.NLEQDolbyHeadphoneSettingsInfoText; 
                    }
                    return;
                }
                else if(output == AudioOutput.Speakers)
                {
                    presetString = AppResources.NLEQDolbyEqualizerSpeakersInfoText;
                }
                else
                {
                    presetString = AppResources.NLEQDolbyEqualizerHeadphonesInfoText;
                }
            }
        }

        /// <summary>
        /// Shows the info text when FetchPresetString returns one and hides it otherwise. The
        /// warning strip appears only for the settings text, which is detected by comparing string
        /// values.
        /// </summary>
        private void UpdateEqualizerSettingsInfoText(AudioOutput output)
        {
            if (!_audioSettings.IsEqualizerSupported())
                return;

            string presetString;
            FetchPresetString(output, out presetString);

            if (!string.IsNullOrEmpty(presetString))
            {
                EqualizerDisabledText.Visibility = Visibility.Visible;
                EqualizerSettingsInfoText.Text = presetString;
                if (presetString == AppResources.NLEQDolbyHeadphoneSettingsInfoText)
                {
                    WarningText.Text = presetString;
                    Warnstack.Visibility = Visibility.Visible;
                }
                else
                {
                    WarningText.Text = String.Empty;
                    Warnstack.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                EqualizerDisabledText.Visibility = Visibility.Collapsed;
                EqualizerSettingsInfoText.Text = string.Empty;
            }
        }

        private void EnableEqualizer()
        {
            EqualizerDisabled.Visibility = Visibility.Collapsed;
            EqualizerEnabled.Visibility = Visibility.Visible;
            _audioSettings.EqualizerEnabled(1);
        }

        private void DisableEqualizer()
        {
            // Both panels are made visible here, unlike EnableEqualizer, which hides the disabled
            // one.
            EqualizerEnabled.Visibility = Visibility.Visible;
            EqualizerDisabled.Visibility = Visibility.Visible;
            if (_usedPreset == NONEPRESETINDEX)
            {
                _audioSettings.EqualizerEnabled(0);
            }
        }

        private void HideEqualizer()
        {
            // The pivot item is removed only if still present, so repeated calls are harmless.
            if (this.MainPivot.Items.Contains(EqualizerPivotItem))
            {
                this.MainPivot.Items.Remove(EqualizerPivotItem);
            }
            App.AnalyticsUserLog("EqualizerNotSupported");
        }

        /// <summary>
        /// The audio settings number bands from 1, hence i + 1. A result of -1 means the band has
        /// no frequency, and its label is left blank. Every call restyles each of the seven labels.
        /// </summary>
        private void UpdateFrequencyLabel()
        {
            List<TextBlock> freqTexts = new List<TextBlock>() { Freq1, Freq2, Freq3, Freq4, Freq5, Freq6, Freq7 };
            for (int i = 0; i < freqTexts.Count; i++)
            {
                if (_audioSettings.GetBandCenterFrequency(i + 1) != -1)
                    freqTexts[i].Text = _audioSettings.GetBandCenterFrequency(i + 1).ToString();
                else
                    freqTexts[i].Text = string.Empty;

                freqTexts[i].HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                freqTexts[i].Margin = new Thickness(2, 2, 2, 2);
                freqTexts[i].FontSize = 14d;
                freqTexts[i].Foreground = new SolidColorBrush(Color.FromArgb(255, 153, 153, 153));
            }
            AudioSettingsDebugger.Log("Leaving");
        }

        /// <summary>
        /// Builds seven bands numbered 0 to 6, each with a second argument of 0. This is the flat
        /// state that LoadPreset and RevertChanges fall back to. It then refreshes the labels.
        /// </summary>
        private void InitializeBands()
        {
            _bands = new List<Band>();
            _bands.Add(new Band(0, 0));
            _bands.Add(new Band(1, 0));
            _bands.Add(new Band(2, 0));
            _bands.Add(new Band(3, 0));
            _bands.Add(new Band(4, 0));
            _bands.Add(new Band(5, 0));
            _bands.Add(new Band(6, 0));

            UpdateFrequencyLabel();
        }

        /// <summary>
        /// Adds nineteen presets and sorts them. Stored LastIndex values refer to positions in this
        /// sorted list, so adding, removing or reordering presets changes what stored indexes point
        /// to.
        /// </summary>
        private void PopulateListPicker()
        {
            _presetOptions = new List<Preset>();

            _presetOptions.Add(new NonePreset());
            _presetOptions.Add(new CustomPreset());
            _presetOptions.Add(new BassBoostPreset());
            _presetOptions.Add(new BassCutPreset());
            _presetOptions.Add(new VocalBoostPreset());
            _presetOptions.Add(new VocalCutPreset());
            _presetOptions.Add(new TrebleBoostPreset());
            _presetOptions.Add(new TrebleCutPreset());
            _presetOptions.Add(new LoudnessPreset());
            _presetOptions.Add(new AcousticPreset());
            _presetOptions.Add(new ClassicalPreset());
            _presetOptions.Add(new JazzPreset());
            _presetOptions.Add(new ElectronicPreset());
            _presetOptions.Add(new DancePreset());
            _presetOptions.Add(new HipHopPreset());
            _presetOptions.Add(new RockPreset());
            _presetOptions.Add(new SpeechPreset());
            _presetOptions.Add(new RnBPreset());
            _presetOptions.Add(new PopPreset());

            _presetOptions = SortPresets(_presetOptions);
            PresetListPicker.ItemsSource = _presetOptions;
        }
        /// <summary>
        /// Filtering keeps the order of addition within the NoneOrCustom and Technical groups,
        /// while the Genre group is ordered by localized name. A preset whose type is none of these
        /// three is left out of the result.
        /// </summary>
        private List<Preset> SortPresets(List<Preset> presetOptions)
        {
            List<Preset> sortedPresets = new List<Preset>();

            // Add Equalizer off -preset first
            sortedPresets.AddRange(presetOptions.Where(Preset => Preset.Type == PresetType.NoneOrCustom));

            // Add Technical presets after the equalizer off preset
            sortedPresets.AddRange(presetOptions.Where(Preset => Preset.Type == PresetType.Technical));

            // Sort the genre presets by name after preset off
            // and other technical presets.
            sortedPresets.AddRange(presetOptions.Where(Preset => Preset.Type == PresetType.Genre).OrderBy(Preset => Preset.LocalizedName));

            return sortedPresets;
        }

        /// <summary>
        /// Sends every band to the audio settings. Example: all levels 0 gives equalizerEnabled 0,
        /// and one band at level 3 gives 1. When _bands is null nothing is written and the
        /// equalizer is disabled.
        /// </summary>
        private void SetBandFrequencies()
        {
            // Enable graphic equalizer only if not all bands are 0
            int equalizerEnabled = 0;
            if (_bands != null)
            {
                AudioSettingsDebugger.Log("SetBandFrequency");
                foreach (Band band in _bands)
                {
                    SetBandFrequency(band);
                    if (band.Level != 0)
                        equalizerEnabled = 1;
                }
            }
            _audioSettings.EqualizerEnabled(equalizerEnabled);
        }

        private void SetBandFrequency(Band band)
        {
            _audioSettings.SetBandFrequency(band.Frequency, band.Level);
        }

        /// <summary>
        /// Steps inclusively through every span between start and target. Going from 8 to 3 runs 8,
        /// 7, 6, 5, 4, 3: six steps, about 120 ms. Equal values run a single step.
        /// </summary>
        private void AnimateBandChange(Rectangle band, int start, int target)
        {
            if (start > target)
            {
                for (int changer = start; changer >= target; changer--)
                {
                    AnimateStep(band, changer);
                }
            }
            else if (start == target)
            {
                AnimateStep(band, start);
            }
            else
            {
                for (int changer = start; changer <= target; changer++)
                {
                    AnimateStep(band, changer);
                }
            }
        }

        /// <summary>
        /// Runs on a worker thread. The visual change is queued on the dispatcher because UI
        /// elements may only be touched there. A span above 0 sets RowSpan, 0 or below hides the
        /// bar, and the sleep paces the steps.
        /// </summary>
        private void AnimateStep(Rectangle band, int nextSpanValue)
        {
            Dispatcher.BeginInvoke(() =>
            {
                if (nextSpanValue > 0)
                {
                    band.SetValue(Grid.RowSpanProperty, nextSpanValue);
                }
                else
                {
                    band.Visibility = Visibility.Collapsed;
                }
            });
            Thread.Sleep(SLEEPTIMEBETWEENSTEPCHANGE);
        }

        /// <summary>
        /// The counter is raised on the calling thread before the worker starts, so
        /// worker_RunWorkerCompleted can match each start with one completion.
        /// </summary>
        private void UpdateBand(Rectangle band, int start, int target)
        {
            BackgroundWorker updateWorker = new BackgroundWorker();
            updateWorker.RunWorkerCompleted += worker_RunWorkerCompleted;
            _workerCounter++;
            updateWorker.DoWork += (object s, DoWorkEventArgs args) =>
            {
                _animationOngoing = true;
                AnimateBandChange(band, start, target);
            };
            updateWorker.RunWorkerAsync();
        }

        /// <summary>
        /// When the count reaches zero or below it is clamped to 0 and the animation flag is
        /// cleared, which lets touch input through again.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _workerCounter--;
            if (_workerCounter <= 0)
            {
                _workerCounter = 0;
                _animationOngoing = false;
            }
        }

        /// <summary>
        /// Redraws ColumnCount bars from _bands and does nothing when there are more columns than
        /// bands. Each band's GridItem Row becomes the bar's row span. With loadedFromPresets the
        /// bars animate on workers; otherwise they jump to their new span at once.
        /// </summary>
        private void UpdateView(bool loadedFromPresets)
        {
            if (_bands != null)
            {
                int numberOfBands = _audioSettings.ColumnCount;
                if (numberOfBands > _bands.Count)
                    return;

                UpdateFrequencyLabel();

                for (int i = 0; i < numberOfBands; i++)
                {
                    GridItem newSize = _audioSettings.ConvertBandToGridItem(_bands.ElementAt(i));
                    int rowValue = newSize.Row;

                    // A new bar starts at the full RowCount span. It either animates down to its
                    // value or is set directly. If its value is 0 and no animation runs, it keeps
                    // the full span.
                    if (!_freqBars.ContainsKey(i))
                    {
                        Rectangle bar = new Rectangle()
                        {
                            Fill = App.Current.Resources["PhoneBackgroundBrush"] as SolidColorBrush,
                        };
                        bar.SetValue(Grid.ColumnProperty, i);
                        bar.SetValue(Grid.ColumnSpanProperty, 1);
                        bar.SetValue(Grid.RowProperty, 0); 
                        bar.SetValue(Grid.RowSpanProperty, _audioSettings.RowCount);
                        bar.Visibility = Visibility.Visible;

                        if (loadedFromPresets)
                            UpdateBand(bar, _audioSettings.RowCount, rowValue);
                        else if (rowValue > 0)
                            bar.SetValue(Grid.RowSpanProperty, rowValue);

                        _freqBars.Add(i, bar);
                        FrequenceGrid.Children.Add(bar);
                    }
                    else
                    {
                        Rectangle queryResult;
                        // An existing bar with a row value of 0 or less is collapsed instead of
                        // resized. It becomes visible again on a later redraw with a positive
                        // value.
                        if (_freqBars.TryGetValue(i, out queryResult) && rowValue > 0)
                        {
                            queryResult.Visibility = Visibility.Visible;
                            if (loadedFromPresets)
                            {
                                int start = (int)queryResult.GetValue(Grid.RowSpanProperty);
                                UpdateBand(queryResult, start, rowValue);
                            }
                            else
                            {
                                queryResult.SetValue(Grid.RowSpanProperty, rowValue);
                            }
                        }
                        else
                        {
                            queryResult.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clamps a negative Y to 0, maps the point to a grid cell, converts that cell to a Band
        /// and stores it at the column's index. The band is written only when instant writes are
        /// allowed or forcedWrite is set. The equalizer stays enabled as long as any band is
        /// non-zero.
        /// </summary>
        private void UpdateBands(Point touchPoint, bool forcedWrite = false)
        {
            if (_bands != null)
            {
                double touchPointY = touchPoint.Y;
                if (touchPointY < 0)
                    touchPointY = 0;

                int row = _audioSettings.MatchingRow(touchPointY);
                int column = _audioSettings.MatchingColumn(touchPoint.X);
                Band item = _audioSettings.ConvertGridItemToBand(new GridItem(column, row));

                // If bands are allowed to write to registry instantly --> do it.
                // Or Do it if it has been forced.
                if (_instantWriteToRegistryAllowed || forcedWrite)
                {
                    SetBandFrequency(item);
                }

                _bands[column] = item;

                int equalizerEnabled = 0;
                foreach (Band band in _bands)
                {
                    if (band.Level != 0)
                    {
                        equalizerEnabled = 1;
                        break;
                    }
                }
                _audioSettings.EqualizerEnabled(equalizerEnabled);
            }
        }

        /// <summary>
        /// Ignored while bars animate. Capturing the mouse keeps move and up events coming when the
        /// finger leaves the canvas. SaveState must run before the picker switches to custom, so
        /// that RevertChanges can restore the earlier preset.
        /// </summary>
        private void FrequenceCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (_animationOngoing)
            {
                e.Handled = true;
                return;
            }

            AudioSettingsDebugger.LogWhen(AudioSettingsDebugger.LogTiming.Enter);
            _mouseLeftButtonDown = true;
            FrequenceCanvas.CaptureMouse();
            // Create back-up values if changing presets automatically
            // to custom preset must be reverted
            SaveState();

            // Change eq to custom
            PresetListPicker.SelectedIndex = CUSTOMPRESETINDEX;

            Canvas canvasSrc = sender as Canvas;
            _touchPoint = e.GetPosition(canvasSrc);
            UpdateBands(_touchPoint);
            UpdateView(false);

            AudioSettingsDebugger.LogWhen(AudioSettingsDebugger.LogTiming.Exit);
        }

        /// <summary>
        /// Without instant writes, this release commits the band, using the original touch X to
        /// keep the same column and the release Y for the level. The timestamp feeds the pivot
        /// check.
        /// </summary>
        private void FrequenceCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _mouseLeftButtonDown = false;
            if (!_instantWriteToRegistryAllowed)
            {
                Canvas canvasSrc = sender as Canvas;
                Point pt = e.GetPosition(canvasSrc);
                Point pointToUse = new Point(_touchPoint.X, pt.Y);

                UpdateBands(pointToUse, true);
                UpdateView(false);
            }
            _mouseUpTimeStamp = System.DateTime.Now;
        }

        /// <summary>
        /// A drag that leaves the canvas commits the last accepted point, but only when instant
        /// writes are off and the finger was down.
        /// </summary>
        private void FrequenceCanvas_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!_instantWriteToRegistryAllowed && _mouseLeftButtonDown)
            {
                UpdateBands(new Point(_touchPoint.X, _touchPoint.Y), true);
                UpdateView(false);
            }
            _mouseLeftButtonDown = false;
            _mouseUpTimeStamp = System.DateTime.Now;
        }

        /// <summary>
        /// X stays at the touch-down value, so a drag changes only its first column. The vertical
        /// distance must reach RectangleHeight before anything updates. For example, with a height
        /// of 20, a 15-pixel move is ignored and a 25-pixel move updates the band and becomes the
        /// new reference.
        /// </summary>
        private void FrequenceCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (_animationOngoing)
            {
                return;
            }

            _mouseLeftButtonDown = true;

            // Change eq to custom
            PresetListPicker.SelectedIndex = CUSTOMPRESETINDEX;

            Canvas canvasSrc = sender as Canvas;
            Point pt = new Point(_touchPoint.X, e.GetPosition(canvasSrc).Y);

            // Check if finger has moved horizontally enough
            // to update the band values
            if (Math.Abs(_touchPoint.Y - pt.Y) < _audioSettings.RectangleHeight)
                return;

            _touchPoint = pt;

            UpdateBands(new Point(_touchPoint.X, e.GetPosition(canvasSrc).Y));
            UpdateView(false);
        }

        /// <summary>
        /// If the Dolby headphone pivot is selected less than 200 ms after the last canvas release,
        /// the touch is taken as a pivot swipe that edited bands by accident, and the edit is
        /// reverted. Release at t followed by selection at t plus 150 ms reverts; at t plus 250 ms
        /// it does not.
        /// </summary>
        private void MainPivot_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(MainPivot.SelectedItem == DolbyHeadphonePivotItem)
            {
                // frequency canvas has touch and mouse issue. 
                _dolbyPivotItemSelectedTimeStamp = DateTime.Now;

                TimeSpan diff = _dolbyPivotItemSelectedTimeStamp - _mouseUpTimeStamp;
                TimeSpan cutOffThreshold = new TimeSpan(0, 0, 0, 0, 200);
                if (diff < cutOffThreshold)
                {
                    // Interrupt must be run in the dispatcher
                    // reference to 
                    // http://stackoverflow.com/questions/14234598/mouseup-event-mouseleave-event-not-fired-when-using-selectionchanged-event-on-w
                    Deployment.Current.Dispatcher.BeginInvoke(() =>
                    {
                        RevertChanges();
                    });
                }
            }
        }
        /// <summary>
        /// Copies the list, not just the reference, so the backup keeps its entries when
        /// UpdateBands replaces items in _bands. The log line prints the previous backup index,
        /// because it runs before the update.
        /// </summary>
        private void SaveState()
        {
            AudioSettingsDebugger.Log("Used preset back up value: " + _usedPresetBackup);

            if (_bands != null)
            {
                _usedPresetBackup = _usedPreset;
                _bandsBackup = new List<Band>(_bands);
            }
            else
            {
                _usedPresetBackup = NONEPRESETINDEX;
                _bandsBackup = null;
            }
            AudioSettingsDebugger.Log("Bands back up values: ");
        }

        /// <summary>
        /// Sometimes when using the app UI, a change in equalizer may
        /// take place only due to app, OS or Timing related quirks.
        /// Changes to custom equalizer is the most prone to such issue.
        /// Therefore _bands and _usedPreset values must be restored.
        /// </summary>
        private void RevertChanges()
        {

            // Restores the backed-up preset. Custom reuses the saved band list, and any other
            // preset copies its values again. With no backup, the stored equalizer for the active
            // output is loaded, or flat bands if none is stored.
            AudioSettingsDebugger.Log("Unwanted value change detected -- revert changes");
            //Guard for sufficient back-up values
            if (_presetOptions == null)
                return;

            // If original preset is equalizer settings,
            // Shallow copying is enough.
            _usedPreset = _usedPresetBackup;
            if(_bandsBackup != null)
            {
                // custom
                if(_usedPreset == CUSTOMPRESETINDEX)
                {
                    _bands = _bandsBackup;
                }
                else
                {
                    Preset p = _presetOptions.ElementAt<Preset>(_usedPreset);
                    _bands = new List<Band>(p.Values);
                }
            }
            else
            {
                // let's load the last saved device when starting first time
                AudioSettingsDebugger.Log("readched pre-set excepiton point");

                EQItem lastDevice = GetStoredEQ(_audioSettings.ActiveAudioOutput);
                if(lastDevice != null)
                {
                    if (lastDevice.LastIndex == CUSTOMPRESETINDEX)
                    {
                        _bands = lastDevice.customizedBands;
                    }
                    else
                    {
                        Preset p = _presetOptions.ElementAt<Preset>(lastDevice.LastIndex);
                        _bands = new List<Band>(p.Values);
                    }
                    _usedPreset = lastDevice.LastIndex;
                }
                else
                {
                    InitializeBands();
                    _usedPreset = NONEPRESETINDEX;
                }
            }

            // Shallow copying is not enough for the Presets
            PresetListPicker.SelectedIndex = _usedPreset;
            // Reapplies the restored bands to the audio settings and redraws without animation.
            SetBandFrequencies();
            UpdateView(false);
        }

        /// <summary>
        /// Builds one analytics entry for each enhancement switch that changed. It adds the
        /// headphone feature's state for the current feature, then the output name and the preset
        /// index, and logs each entry.
        /// </summary>
        private void ReportToggledSwitches()
        {
            List<string> switchNamesWithValues = new List<string>();

            // Added Enhancement user switch selections
            // AudioLeveling
            if (AudioLeveling.HasChanged())
            {
                switchNamesWithValues.Add("AudioLeveling_" + AudioLeveling.CurrentNacState());
            }

            // DialogueEnhancer
            if (DialogueEnhancer.HasChanged())
            {
                switchNamesWithValues.Add("DialogueEnhancer_" + DialogueEnhancer.CurrentNacState());
            }

            // FlipToSilence
            if (FlipToSilence.HasChanged())
            {
                switchNamesWithValues.Add("FlipToSilence_" + FlipToSilence.CurrentNacState());
            }

            AudioHeadPhoneFeature hpFeature = App.HeadPhoneFeature;
            switch (hpFeature)
            {

                case AudioHeadPhoneFeature.DolbyHeadPhone:
                    if (HeadphonePlayback.HasChanged())
                    {
                        switchNamesWithValues.Add("HeadphonePlayback_" + HeadphonePlayback.CurrentNacState());
                    }
                    break;
                case AudioHeadPhoneFeature.Virtualizer:
                    // The virtualizer mode is reported every time, unlike the Dolby switch, which
                    // is reported only when changed.
                    switchNamesWithValues.Add("Current HeadphoneVirtualizerMode " + Controls.Virtualizer.CurrentHeadphoneVirtualizerMode().ToString());
                    break;
                case AudioHeadPhoneFeature.VirtualizerOnOff:
                    switchNamesWithValues.Add("Current On/Off only HeadphoneVirtualizerMode" + OnOffVzer.CurrentNacState());
                    break;
                default:
                    break;
            }

            // Current audio output
            switchNamesWithValues.Add("Current active output device" + LocalSettings.GetDeviceInString((int)_output));

            // Current EQ
            switchNamesWithValues.Add("Current selected EQ: " + _usedPreset);

            foreach (string switchNameWithValue in switchNamesWithValues)
            {
                App.AnalyticsUserLog(switchNameWithValue);
            }
        }

        private void MainPivot_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            // When App.IsReal is true a tap only logs. Otherwise each tap moves to the next output
            // index, giving 1, 2, 3, 4, 5 and then 0 again, and sets it as the active output.
            if(App.IsReal)
            {
                AudioSettingsDebugger.Log("tapped");
                return;
            }
            else
            {
                testDevice++;
                if (0 > testDevice || testDevice > 5)
                    testDevice = 0;
                
                string currentOutput = LocalSettings.GetDeviceInString(testDevice);
                _audioSettings._fxSettings.SetActiveOutput(testDevice);
                MessageBox.Show("Switched to " + currentOutput);
            }
        }


    }
}
