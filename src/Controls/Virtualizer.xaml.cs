/*
 * Shows the headphone virtualizer mode as a list picker of off, on and automatic, and keeps that
 * picker in step with the audio settings and each output's saved settings. UpdateControl reads the
 * saved mode for the active output. When the virtualizer isn't available it reads the last
 * connected device's mode instead. It applies the mode only when the virtualizer is available,
 * then builds the list with that mode first. When the user picks an entry, OnVSOptionChanged maps
 * the shown text back to its mode, then applies and saves the mode if it differs and refreshes the
 * description. The static currentIndex holds the last mode shown or picked, and
 * CurrentHeadphoneVirtualizerMode reads it.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using AudioFxSettings;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Info;
using LanroNo.RESX;
using LanroNo.utils;
using System.Windows;

namespace LanroNo.Controls
{
    public partial class Virtualizer : UserControl
    {
        /// <summary>
        /// Static, so every Virtualizer shares it and it outlives any single instance. It starts as
        /// automatic and is overwritten by RenderVSOptionList and by each accepted selection.
        /// </summary>
        private static int currentIndex = (int)AudioFxSettings.HeadphoneVirtualizerMode.AUTOMATIC;
        private AudioSettings Settings { get; set; }
        /// <summary>
        /// View Model
        /// </summary>
        private QuickModel aModel;

        public string HeaderText { get { return headerText; } set { headerText = value; } }
        private string headerText = string.Empty;
        /// <summary>
        /// Display order of the option texts, rebuilt on each render so that the current mode comes
        /// first.
        /// </summary>
        private ObservableCollection<string> VSOptionList;
        /// <summary>
        /// Option texts in a fixed order. The code uses each text's position here as the int value
        /// of its mode, both when rendering and when mapping a selection back.
        /// </summary>
        private readonly string[] VSOPTIONLIST =
            {
            AppResources.NLEQVirtualSurroundListOffText,
            AppResources.NLEQVirtualSurroundListOnText,
            AppResources.NLEQVirtualSurroundListAutomaticText
            };

        public Virtualizer()
        {
            InitializeComponent();

            Settings = App.AudioSettings;

            aModel = new QuickModel();

            // The model's Desp and Enabler, which UpdateDescription and UpdateControl set later,
            // reach the view through this data context.
            this.DataContext = aModel;

            FlowDirectionHelper fdh = new FlowDirectionHelper();
            this.VSOptions.FlowDirection = fdh.FlowDirection;

            object resolution;
            bool resolutionIsAvailable = DeviceExtendedProperties.TryGetValue("PhysicalScreenResolution", out resolution);
            // Only an exact 1080 by 1920 physical resolution scales both fonts by 0.8. Any other
            // size, or a missing property, keeps the sizes from the markup.
            if (resolutionIsAvailable && (Size)resolution == new Size(1080, 1920))
            {
                Logging.LogInfo("VirtualSurroundControl(): adjusting font sizes for full HD resolution.");
                // devices with higher resolution, like 1080x1920, need a fix to be done on font size
                this.Header.FontSize *= 0.8;
                this.DescriptionText.FontSize *= 0.8;
            }
        }

        /// <summary>
        /// Reads the stored settings item for the given output, keyed by that output's device
        /// string; an output with no saved settings reads as a fresh item.
        /// </summary>
        private EQItem GetKeyStorage(AudioFxSettings.AudioOutput output)
        {
            string key = LocalSettings.GetDeviceInString((int)output);
            return LocalSettings.GetValue(key) ?? new EQItem();
        }
        /// <summary>
        /// Fill the composite control
        /// </summary>
        public void UpdateControl()
        {
            AudioFxSettings.AudioOutput output = Settings.ActiveAudioOutput;
            EQItem item = GetKeyStorage(output);
            // Falls back to a fresh item when no last connected device is stored, so lastItem is
            // never null.
            EQItem lastItem = LocalSettings.GetLastConnectedDevice() ?? new EQItem();
            // check if Virtualizer is supported
            AudioFxSettings.HeadphoneVirtualizerMode mode;
            if (Settings.IsVirtualizerSupported())
            {
                bool isAutomaticSupported = Settings.IsAutomaticModeSupported();

                // When the virtualizer is available, the saved mode for this output is pushed to
                // the settings. When it isn't, the last connected device's mode is only displayed
                // and is not applied.
                if (Settings.IsVirtualizerAvailable())
                {
                    mode = item.LastENHDolbyVirtual;
                    Settings.SetMode(mode);
                }
                else
                {
                    mode = lastItem.LastENHDolbyVirtual;
                }
                UpdateDescription((int)mode);
                RenderVSOptionList(mode);
                // Enabler follows availability, so a supported but unavailable virtualizer still
                // shows the last device's mode in the list.
                aModel.Enabler = Settings.IsVirtualizerAvailable();
            }
        }
        /// <summary>
        /// Returns the mode last rendered or picked by any Virtualizer, or automatic if none has
        /// been rendered or picked yet.
        /// </summary>
        public static AudioFxSettings.HeadphoneVirtualizerMode CurrentHeadphoneVirtualizerMode()
        {
            return (AudioFxSettings.HeadphoneVirtualizerMode)currentIndex;
        }
        private void RenderVSOptionList(AudioFxSettings.HeadphoneVirtualizerMode mode)
        {
            VSOptionList = new ObservableCollection<string>();
            int itemCount = VSOPTIONLIST.Count();
            int selectedIndex = (int)mode;
            // Stored before the list is built, so CurrentHeadphoneVirtualizerMode reports the
            // rendered mode even if the user never picks one.
            currentIndex = selectedIndex;
            // arrange the list
            int[] resultArray = EnqueueIndex(selectedIndex, itemCount);
            // Populate the string array that we need to fill in the options control.
            for (int i = 0; i < itemCount; i++)
            {
                // Example: mode 2 with three items gives resultArray {2, 0, 1}, so the picker
                // lists the automatic, off and on texts in that order.
                VSOptionList.Add(VSOPTIONLIST[resultArray[i]]);
            }

            VSOptions.ItemsSource = null;
            VSOptions.ItemsSource = VSOptionList;
            // Removing the handler before adding it keeps exactly one handler attached, however
            // often UpdateControl runs.
            VSOptions.SelectionChanged -= OnVSOptionChanged;
            VSOptions.SelectionChanged += OnVSOptionChanged;
        }

        /// <summary>
        /// Selection Mode changed from UI
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnVSOptionChanged(object sender, SelectionChangedEventArgs args)
        {
            // A SelectedIndex of -1 means nothing is selected, and that case is ignored.
            if (VSOptions.SelectedIndex != -1)
            {
                AudioOutput output = Settings.ActiveAudioOutput;
                bool isSupported = App.IsCurrentConnectedDeviceSupported(output);
                // For an unsupported connected device the pick is ignored: nothing is applied,
                // saved or described.
                if (isSupported == false)
                {
                    return;
                }

                EQItem item = GetKeyStorage(output);
                AudioSettingsDebugger.Log("selected index: " + VSOptions.SelectedIndex.ToString());
                AudioSettingsDebugger.Log("selected index: " + VSOptions.SelectedItem);

                // The text at the picked position in VSOPTIONLIST must be non-empty. The mode
                // itself is found from the selected text below, because the displayed order
                // differs from VSOPTIONLIST's order.
                if (!string.IsNullOrEmpty(VSOPTIONLIST[VSOptions.SelectedIndex]))
                {
                    // Get value of selected item
                    string targetStr = (string)VSOptions.SelectedItem;
                    // Example: with the list shown as automatic, off, on, picking the second entry
                    // gives the off text, which sits at position 0 in VSOPTIONLIST, so
                    // currentIndex becomes 0.
                    currentIndex = MapToOriginalArray(targetStr);
                    AudioSettingsDebugger.Log("Selected id: " + currentIndex.ToString());
                    int preId = (int)item.LastENHDolbyVirtual;
                    // The mode is applied and saved only when it differs from the saved one. The
                    // description is refreshed either way.
                    if (currentIndex != preId)
                    {
                        Settings.SetMode((AudioFxSettings.HeadphoneVirtualizerMode)currentIndex);
                        item.LastENHDolbyVirtual = (AudioFxSettings.HeadphoneVirtualizerMode)currentIndex;
                        // Saves the new mode under the active output so the next UpdateControl
                        // restores it.
                        LocalSettings.SetConnectedDevice(output, item);
                    }
                    UpdateDescription(currentIndex);
                }
            }
        }
        /// <summary>
        /// Update description text
        /// </summary>
        /// <param name="index"></param>
        private void UpdateDescription(int index)
        {
            // Any index outside the three modes leaves the current description unchanged.
            if (index == (int)AudioFxSettings.HeadphoneVirtualizerMode.AUTOMATIC)
            {
                aModel.Desp = AppResources.NLEQVirtualSurroundListAutomaticInfoText;
            }
            else if (index == (int)AudioFxSettings.HeadphoneVirtualizerMode.OFF)
            {
                aModel.Desp = AppResources.NLEQVirtualSurroundListOffInfoText;
            }
            else if (index == (int)AudioFxSettings.HeadphoneVirtualizerMode.ON)
            {
                aModel.Desp = AppResources.NLEQVirtualSurroundListOnInfoText;
            }
        }

        /// <summary>
        /// Prepare array and arrange sequence
        /// </summary>
        /// <param name="FirstIndex"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        private int[] EnqueueIndex(int FirstIndex, int Count)
        {
            int[] resultArray = new int[Count];
            // Count must be at least 1, because slot 0 is written unconditionally. The remaining
            // slots count upward and wrap to 0 after Count-1.
            resultArray[0] = FirstIndex++;
            for (int i = 1; i < Count; i++)
            {
                // Example: FirstIndex 1 with Count 3 puts 1 in slot 0 and 2 in slot 1. FirstIndex
                // then reaches 3 and wraps to 0 for slot 2, giving {1, 2, 0}.
                if (FirstIndex >= Count)
                {
                    FirstIndex = 0;
                    resultArray[i] = FirstIndex;
                }
                resultArray[i] = FirstIndex++;
            }
            return resultArray;
        }
        /// <summary>
        /// Get index to original array
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        private int MapToOriginalArray(string target)
        {
            // Returns -1 when no option text equals target. If two options share the same text,
            // the first position wins.
            return System.Array.FindIndex(VSOPTIONLIST, s => s.Equals(target));
        }
    }
}
