// The host program: plays the phone's part and no more. It sets up the stand-in device from its
// options, starts the app and its default page, delivers the user's commands (one a line on
// standard input) and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Xml.Linq;
using AudioFxSettings;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Info;
using Microsoft.Phone.Shell;

namespace PhoneHost
{
    public sealed class Host
    {
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static Host running;
        private bool emulator;

        public PhoneApplicationPage Page { get; private set; }

        public static int Main(string[] args)
        {
            Host host = Start(args);
            string line;
            bool open = true;
            while (open && (line = Console.ReadLine()) != null)
            {
                try
                {
                    open = host.Run(line);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
            }
            return 0;
        }

        /// <summary>
        /// Starts the app as the phone does: a fresh phone state, the App, then the manifest's
        /// default page navigated to and loaded, and the screen printed.
        /// </summary>
        public static Host Start(params string[] args)
        {
            // The phone would end the app's process; here the app started before lets go of the
            // audio service, and the phone's state starts afresh.
            if (running != null) LanroNo.App.AudioSettings.Dispose();
            System.IO.IsolatedStorage.IsolatedStorageSettings.ApplicationSettings.Clear();
            WinPRTAudioComponent.CWinPRTAudioComponent.Values.Clear();
            Nokia.Analytics.AnalyticsService.Entries.Clear();
            DeviceExtendedProperties.Values.Clear();
            ShellTile.AppTile.Update(null);

            var host = new Host();
            AudioEffectSuiteType suite = AudioEffectSuiteType.AthenaTypeEffectSuite;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--emulator":
                        host.emulator = true;
                        break;
                    case "--suite":
                        suite = (AudioEffectSuiteType)Enum.Parse(typeof(AudioEffectSuiteType), args[++i]);
                        break;
                    case "--resolution":
                        string[] size = args[++i].Split('x');
                        DeviceExtendedProperties.Values["PhysicalScreenResolution"] = new Size(double.Parse(size[0]), double.Parse(size[1]));
                        break;
                    case "--reg":
                        new WinPRTAudioComponent.CWinPRTAudioComponent().SetRegistryValue(args[i + 1], args[i + 2], int.Parse(args[i + 3]));
                        i += 3;
                        break;
                    default:
                        throw new ArgumentException("unknown option " + args[i]);
                }
            }
            Microsoft.Devices.Environment.DeviceType = host.emulator ? Microsoft.Devices.DeviceType.Emulator : Microsoft.Devices.DeviceType.Device;
            AudioDevice.Reset(suite);

            ThreadPool.SetMinThreads(16, 16);
            SynchronizationContext.SetSynchronizationContext(new Dispatcher.Context());
            Activator.CreateInstance(ClassOf("App.xaml"));
            running = host;

            string pagePath = XamlLoader.Read("Properties/WMAppManifest.xml").Descendants("DefaultTask").First().Attribute("NavigationPage").Value;
            host.Page = (PhoneApplicationPage)Activator.CreateInstance(ClassOf(pagePath));
            host.Page.NavigatedTo(NavigationMode.New);
            host.Page.RaiseLoaded();
            Dispatcher.UI.RunUntilIdle();
            host.Show();
            return host;
        }

        private static Type ClassOf(string xamlPath)
        {
            return typeof(Host).Assembly.GetType(XamlLoader.Read(xamlPath).Attribute(Xaml + "Class").Value);
        }

        /// <summary>Runs one command and then the UI thread until idle; false when the app has closed.</summary>
        public bool Run(string command)
        {
            string[] words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            bool open = true;
            Pivot pivot = Descendants(Page).OfType<Pivot>().First();
            switch (words[0])
            {
                case "show":
                    Show();
                    break;
                case "pivot":
                    pivot.SelectedIndex = int.Parse(words[1]);
                    break;
                case "tap":
                    pivot.RaiseTap();
                    break;
                case "pick":
                    Pick(words[1], int.Parse(words[2]));
                    break;
                case "toggle":
                    Toggle(words[1]);
                    break;
                case "down":
                case "move":
                case "up":
                case "leave":
                    Point at = words.Length > 2 ? new Point(Number(words[1]), Number(words[2])) : new Point();
                    Canvas canvas = Descendants(Page).OfType<Canvas>().First();
                    if (IsCovered(canvas))
                        Console.WriteLine("refused: " + canvas.Name + " is covered");
                    else
                        canvas.RaiseTouch(words[0], at);
                    break;
                case "output":
                    if (emulator)
                        Console.WriteLine("refused: the emulator has no audio device; tap cycles the app's simulated output");
                    else if (Enum.IsDefined(typeof(AudioOutput), int.Parse(words[1])))
                        AudioDevice.SetActiveOutput((AudioOutput)int.Parse(words[1]));
                    else
                        throw new ArgumentException("there is no output " + words[1]);
                    break;
                case "away":
                    Page.NavigatingFrom();
                    break;
                case "return":
                    Page.NavigatedTo(NavigationMode.Back);
                    break;
                case "back":
                    // The command always ends the session, even where the page's back-key handler
                    // would cancel the press, unlike the phone, where cancelling the back press
                    // keeps the app open on the page.
                    Page.BackKeyPress();
                    Page.NavigatingFrom();
                    open = false;
                    break;
                case "wait":
                    Thread.Sleep(int.Parse(words[1]));
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
            Dispatcher.UI.RunUntilIdle();
            return open;
        }

        private static double Number(string text)
        {
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>"Vzer.VSOptions" finds VSOptions inside the control named Vzer.</summary>
        private FrameworkElement Find(string name)
        {
            FrameworkElement found = Page;
            foreach (string part in name.Split('.'))
                found = found == null ? null : found.FindName(part) as FrameworkElement;
            if (found == null) throw new ArgumentException("nothing is named " + name);
            return found;
        }

        /// <summary>
        /// A picker of more than five items opens its own full-mode page: the phone navigates
        /// away from the page, the pick is made there, and the phone navigates back. A picker
        /// that can't be touched, or an item it doesn't offer, is refused.
        /// </summary>
        private void Pick(string name, int index)
        {
            var picker = (ListPicker)Find(name);
            string refusal = Refusal(picker) ?? (index < 0 || index >= picker.Items.Count ? " has no item " + index : null);
            if (refusal != null)
            {
                Console.WriteLine("refused: " + name + refusal);
                return;
            }
            bool fullMode = picker.Items.Count > ListPicker.ItemCountThreshold;
            if (fullMode) Page.NavigatingFrom();
            picker.SelectedIndex = index;
            if (fullMode) Page.NavigatedTo(NavigationMode.Back);
        }

        private void Toggle(string name)
        {
            FrameworkElement control = Find(name);
            ToggleSwitch toggle = control as ToggleSwitch ?? Descendants(control).OfType<ToggleSwitch>().First();
            string refusal = Refusal(toggle);
            if (refusal != null)
                Console.WriteLine("refused: " + name + refusal);
            else
                toggle.IsChecked = toggle.IsChecked != true;
        }

        /// <summary>Why the user can't touch the control, or null when they can.</summary>
        private static string Refusal(Control control)
        {
            return !IsShown(control) ? " is hidden" : !control.IsEnabled ? " is disabled" : IsCovered(control) ? " is covered" : null;
        }

        private static bool IsShown(FrameworkElement element)
        {
            for (FrameworkElement e = element; e != null; e = e.Parent)
                if (e.Visibility == Visibility.Collapsed) return false;
            return true;
        }

        /// <summary>Covered: a shown Rectangle comes after the element, or one of its ancestors, in the same Grid.</summary>
        private static bool IsCovered(FrameworkElement element)
        {
            for (FrameworkElement e = element; e.Parent != null; e = e.Parent)
                if (e.Parent is Grid && e.Parent.LogicalChildren.SkipWhile(c => c != e).Skip(1).OfType<Rectangle>().Any(IsShown))
                    return true;
            return false;
        }

        private static IEnumerable<FrameworkElement> Descendants(FrameworkElement root)
        {
            foreach (FrameworkElement child in root.LogicalChildren)
            {
                yield return child;
                foreach (FrameworkElement below in Descendants(child)) yield return below;
            }
        }

        /// <summary>The screen as text: each pivot item's shown elements, the tile and the device.</summary>
        public void Show()
        {
            Pivot pivot = Descendants(Page).OfType<Pivot>().First();
            for (int i = 0; i < pivot.Items.Count; i++)
            {
                var item = (FrameworkElement)pivot.Items[i];
                Console.WriteLine("[" + item.Name + "]" + (i == pivot.SelectedIndex ? " (selected)" : ""));
                Print(item, "");
            }
            Console.WriteLine("tile: " + (ShellTile.AppTile.Data == null ? "" : ShellTile.AppTile.Data.Title));
            if (emulator) return;
            OutputState state = AudioDevice.Outputs[(int)AudioDevice.ActiveOutput];
            Console.WriteLine("device: output " + AudioDevice.ActiveOutput + "; EQ " + OnOff(state.Equalizer) + " " + string.Join(" ", state.Levels)
                + "; dolby headphone " + OnOff(state.DolbyHeadphone) + "; leveler " + OnOff(state.Leveler)
                + "; dialogue enhancer " + OnOff(state.DialogueEnhancer) + "; virtualizer " + state.Mode);
        }

        private void Print(FrameworkElement element, string prefix)
        {
            if (element.Visibility == Visibility.Collapsed) return;
            string text = Describe(element);
            if (element.Name != null && text != null) Console.WriteLine("  " + prefix + element.Name + ": " + text);

            // Bars drawn by the page: a background-coloured rectangle spanning the rows above the
            // level, 48 rows of 50 mB from +1200 down to -1200.
            List<string> bars = element.LogicalChildren.OfType<Rectangle>().Where(r => r.Name == null)
                .Select(r => (1 + (int)r.GetValue(Grid.ColumnProperty)) + ":" + (r.Visibility == Visibility.Collapsed ? 1200 : 1200 - 50 * (int)r.GetValue(Grid.RowSpanProperty)))
                .ToList();
            if (bars.Count > 0) Console.WriteLine("  bars: " + string.Join(" ", bars));

            string inner = element is UserControl && element != Page && element.Name != null ? prefix + element.Name + "." : prefix;
            foreach (FrameworkElement child in element.LogicalChildren) Print(child, inner);
        }

        private static string Describe(FrameworkElement element)
        {
            var text = element as TextBlock;
            if (text != null) return text.Text.Length == 0 ? null : text.Text + Font(text.FontSize);
            var toggle = element as ToggleSwitch;
            if (toggle != null)
                return (toggle.Header as string == "" ? "" : toggle.Header + ": ") + toggle.Content + " [" + OnOff(toggle.IsChecked == true) + "]" + (toggle.IsEnabled ? "" : " (disabled)") + Font(toggle.FontSize);
            var picker = element as ListPicker;
            if (picker != null)
                return ItemText(picker.SelectedItem) + " (" + (picker.SelectedIndex + 1) + " of " + picker.Items.Count + ")" + (picker.IsEnabled ? "" : " (disabled)");
            if (element is Rectangle) return "shown";
            var image = element as Image;
            if (image != null && image.Source is System.Windows.Media.Imaging.BitmapImage)
                return ((System.Windows.Media.Imaging.BitmapImage)image.Source).UriSource.OriginalString;
            return null;
        }

        /// <summary>An item as the page's item template shows it: its LocalizedName, or the item itself.</summary>
        private static string ItemText(object item)
        {
            if (item == null) return "";
            var name = item.GetType().GetProperty("LocalizedName");
            return name != null ? (string)name.GetValue(item) : item.ToString();
        }

        private static string Font(double size)
        {
            return size == 20 ? "" : " (font " + size.ToString(CultureInfo.InvariantCulture) + ")";
        }

        private static string OnOff(bool on)
        {
            return on ? "on" : "off";
        }
    }
}
