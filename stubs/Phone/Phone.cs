// Stand-in for Microsoft.Phone (pages, pivot, tiles, device properties), the Windows Phone
// toolkit (ListPicker, ToggleSwitch), Microsoft.Devices and the app's isolated storage settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : Page
    {
        protected virtual void OnNavigatedTo(NavigationEventArgs e) { }
        protected virtual void OnNavigatingFrom(NavigatingCancelEventArgs e) { }
        protected virtual void OnBackKeyPress(CancelEventArgs e) { }

        // The phone's navigation service calls these.
        internal void NavigatedTo(NavigationMode mode) { OnNavigatedTo(new NavigationEventArgs(mode)); }
        internal void NavigatingFrom() { OnNavigatingFrom(new NavigatingCancelEventArgs()); }
        /// <summary>
        /// The CancelEventArgs is dropped after the call, so a page that sets Cancel changes
        /// nothing here; on the phone, setting Cancel stops the back navigation.
        /// </summary>
        internal void BackKeyPress() { OnBackKeyPress(new CancelEventArgs()); }
    }

    public class PivotItem : ContentControl { }

    public class Pivot : Control
    {
        private int selectedIndex;

        public Pivot() { Items = new ItemCollection(this); }

        public ItemCollection Items { get; private set; }
        public event SelectionChangedEventHandler SelectionChanged;

        /// <summary>Changing it raises SelectionChanged.</summary>
        public int SelectedIndex
        {
            get { return Math.Min(selectedIndex, Items.Count - 1); }
            set
            {
                if (value == SelectedIndex) return;
                selectedIndex = value;
                if (SelectionChanged != null)
                    SelectionChanged(this, new SelectionChangedEventArgs());
            }
        }

        public object SelectedItem
        {
            get { return SelectedIndex >= 0 ? Items[SelectedIndex] : null; }
            set { SelectedIndex = Items.IndexOf(value); }
        }

        internal override void AddChild(object child) { Items.Add(child); }
        internal override IEnumerable<FrameworkElement> LogicalChildren { get { return Items.OfType<FrameworkElement>(); } }
    }

    public class ListPicker : Control
    {
        private IEnumerable itemsSource;
        private int selectedIndex = -1;
        internal List<object> Items = new List<object>();

        /// <summary>Above this many items a pick opens the full-mode page.</summary>
        internal const int ItemCountThreshold = 5;

        public event SelectionChangedEventHandler SelectionChanged;
        public DataTemplate HeaderTemplate { get; set; }
        public DataTemplate FullModeItemTemplate { get; set; }

        /// <summary>Given items, the picker selects the first.</summary>
        public IEnumerable ItemsSource
        {
            get { return itemsSource; }
            set
            {
                itemsSource = value;
                Items = value == null ? new List<object>() : value.Cast<object>().ToList();
                SelectedIndex = Items.Count > 0 ? 0 : -1;
            }
        }

        /// <summary>Changing it raises SelectionChanged.</summary>
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value == selectedIndex) return;
                selectedIndex = value;
                if (SelectionChanged != null)
                    SelectionChanged(this, new SelectionChangedEventArgs());
            }
        }

        public object SelectedItem
        {
            get { return selectedIndex >= 0 && selectedIndex < Items.Count ? Items[selectedIndex] : null; }
        }
    }

    public class ToggleSwitch : ContentControl
    {
        private bool? isChecked = false;

        public object Header { get; set; }
        public DataTemplate HeaderTemplate { get; set; }
        public event EventHandler<RoutedEventArgs> Checked;
        public event EventHandler<RoutedEventArgs> Unchecked;

        /// <summary>Changing it raises Checked (true) or Unchecked (false).</summary>
        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                if (value == isChecked) return;
                isChecked = value;
                // In this stub a null value raises Unchecked, while the toolkit's ToggleSwitch
                // raises Indeterminate for null.
                EventHandler<RoutedEventArgs> handler = value == true ? Checked : Unchecked;
                if (handler != null) handler(this, new RoutedEventArgs());
            }
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public class ShellTileData
    {
        public string Title { get; set; }
    }

    public class StandardTileData : ShellTileData { }
    public class FlipTileData : ShellTileData { }

    /// <summary>The app's one tile; it keeps the tile data it is given.</summary>
    public sealed class ShellTile
    {
        internal static readonly ShellTile AppTile = new ShellTile();

        /// <summary>
        /// This stub always yields only the app tile; on the phone, secondary tiles the app has
        /// pinned follow the app tile in this list.
        /// </summary>
        public static IEnumerable<ShellTile> ActiveTiles { get { return new[] { AppTile }; } }

        internal ShellTileData Data { get; set; }

        public void Update(ShellTileData data) { Data = data; }
    }
}

namespace Microsoft.Phone.Info
{
    public static class DeviceExtendedProperties
    {
        /// <summary>Set by the host (PhysicalScreenResolution with --resolution).</summary>
        internal static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public static bool TryGetValue(string propertyName, out object propertyValue)
        {
            return Values.TryGetValue(propertyName, out propertyValue);
        }
    }
}

namespace Microsoft.Devices
{
    public enum DeviceType { Device, Emulator }

    public static class Environment
    {
        public static DeviceType DeviceType { get; internal set; }
    }
}

namespace System.IO.IsolatedStorage
{
    /// <summary>The app's settings, kept for the life of the process.</summary>
    public sealed class IsolatedStorageSettings
    {
        private static readonly IsolatedStorageSettings applicationSettings = new IsolatedStorageSettings();
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static IsolatedStorageSettings ApplicationSettings { get { return applicationSettings; } }

        public object this[string key]
        {
            get { return values[key]; }
            set { values[key] = value; }
        }

        /// <summary>Throws when the key is there already.</summary>
        public void Add(string key, object value) { values.Add(key, value); }
        public bool Contains(string key) { return values.ContainsKey(key); }
        public bool Remove(string key) { return values.Remove(key); }
        /// <summary>
        /// The body is empty in this stub, so values last only as long as the process; on the
        /// phone, Save writes them to isolated storage.
        /// </summary>
        public void Save() { }
        public void Clear() { values.Clear(); }

        public bool TryGetValue<T>(string key, out T value)
        {
            object stored;
            if (values.TryGetValue(key, out stored) && stored is T)
            {
                value = (T)stored;
                return true;
            }
            value = default(T);
            return false;
        }
    }
}
