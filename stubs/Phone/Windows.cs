// Stand-in for the Silverlight for Windows Phone platform (System.Windows and its namespaces):
// the types and members the app calls, with plain properties. Nothing is drawn; the host program
// prints the element tree as text.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace System.Windows
{
    public enum Visibility { Visible, Collapsed }
    public enum FlowDirection { LeftToRight, RightToLeft }
    public enum HorizontalAlignment { Left, Center, Right, Stretch }

    public struct Point
    {
        public Point(double x, double y) : this() { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }

    public struct Size
    {
        public Size(double width, double height) : this() { Width = width; Height = height; }
        public double Width { get; set; }
        public double Height { get; set; }
        public static bool operator ==(Size a, Size b) { return a.Width == b.Width && a.Height == b.Height; }
        public static bool operator !=(Size a, Size b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Size && this == (Size)obj; }
        public override int GetHashCode() { return Width.GetHashCode() ^ Height.GetHashCode(); }
    }

    public struct Thickness
    {
        public Thickness(double left, double top, double right, double bottom) : this()
        {
            Left = left; Top = top; Right = right; Bottom = bottom;
        }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
    }

    public sealed class DependencyProperty
    {
        internal DependencyProperty(Type propertyType, object defaultValue)
        {
            PropertyType = propertyType;
            DefaultValue = defaultValue;
        }
        internal Type PropertyType { get; private set; }
        internal object DefaultValue { get; private set; }
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        /// <summary>Every element shares the one UI-thread dispatcher.</summary>
        public Dispatcher Dispatcher { get { return Dispatcher.UI; } }

        public void SetValue(DependencyProperty dp, object value) { values[dp] = value; }

        public object GetValue(DependencyProperty dp)
        {
            object value;
            return values.TryGetValue(dp, out value) ? value : dp.DefaultValue;
        }
    }

    public class RoutedEventArgs : EventArgs { }
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class ResourceDictionary : Dictionary<object, object>
    {
        public bool Contains(object key) { return ContainsKey(key); }
        public new object this[object key]
        {
            get { object value; return TryGetValue(key, out value) ? value : null; }
            set { base[key] = value; }
        }
    }

    public class DataTemplate : DependencyObject { }

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }
        public event MouseButtonEventHandler MouseLeftButtonDown;
        public event MouseButtonEventHandler MouseLeftButtonUp;
        public event MouseEventHandler MouseMove;
        public event MouseEventHandler MouseLeave;
        public event EventHandler<GestureEventArgs> Tap;

        /// <summary>
        /// In this stub it always returns true and captures nothing; in Silverlight it can return
        /// false, and when it succeeds, later mouse events go to this element.
        /// </summary>
        public bool CaptureMouse() { return true; }

        /// <summary>The host delivers a finger on this element: down, up, move or leave.</summary>
        internal void RaiseTouch(string kind, Point position)
        {
            var args = new MouseButtonEventArgs(position);
            MouseButtonEventHandler button = kind == "down" ? MouseLeftButtonDown : kind == "up" ? MouseLeftButtonUp : null;
            MouseEventHandler motion = kind == "move" ? MouseMove : kind == "leave" ? MouseLeave : null;
            // Handlers run on this element only, because the stub does not bubble the event to
            // parents as Silverlight's routed mouse events do, so setting Handled has no effect.
            if (button != null) button(this, args);
            if (motion != null) motion(this, args);
        }

        internal void RaiseTap()
        {
            if (Tap != null) Tap(this, new GestureEventArgs());
        }
    }

    public class FrameworkElement : UIElement
    {
        private object dataContext;
        internal Dictionary<string, object> NameScope;
        internal readonly List<XamlBinding> Bindings = new List<XamlBinding>();

        public FrameworkElement() { Resources = new ResourceDictionary(); }

        public string Name { get; set; }
        public FrameworkElement Parent { get; internal set; }
        public ResourceDictionary Resources { get; private set; }
        public FlowDirection FlowDirection { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public Thickness Margin { get; set; }
        public event RoutedEventHandler Loaded;

        /// <summary>Inherited from the parent unless set here; setting it refreshes the bindings below.</summary>
        public object DataContext
        {
            get { return dataContext ?? (Parent != null ? Parent.DataContext : null); }
            set { dataContext = value; UpdateBindings(); }
        }

        /// <summary>Looks in the name scope of the nearest element built from XAML.</summary>
        public object FindName(string name)
        {
            for (FrameworkElement e = this; e != null; e = e.Parent)
            {
                if (e.NameScope != null)
                {
                    object found;
                    return e.NameScope.TryGetValue(name, out found) ? found : null;
                }
            }
            return null;
        }

        internal virtual IEnumerable<FrameworkElement> LogicalChildren { get { return Enumerable.Empty<FrameworkElement>(); } }

        /// <summary>Takes a child element from XAML; elements that hold no children drop it.</summary>
        internal virtual void AddChild(object child) { }

        internal void Adopt(object child)
        {
            var element = child as FrameworkElement;
            if (element != null) element.Parent = this;
        }

        internal void UpdateBindings()
        {
            foreach (XamlBinding binding in Bindings) binding.Attach();
            foreach (FrameworkElement child in LogicalChildren) child.UpdateBindings();
        }

        internal void RaiseLoaded()
        {
            if (Loaded != null) Loaded(this, new RoutedEventArgs());
        }
    }

    /// <summary>A {Binding Path} of a XAML attribute: follows the element's DataContext and its PropertyChanged.</summary>
    internal sealed class XamlBinding
    {
        private readonly FrameworkElement target;
        private readonly PropertyInfo property;
        private readonly string path;
        private INotifyPropertyChanged source;

        internal XamlBinding(FrameworkElement target, PropertyInfo property, string path)
        {
            this.target = target;
            this.property = property;
            this.path = path;
        }

        internal void Attach()
        {
            object context = target.DataContext;
            if (source != null) source.PropertyChanged -= OnSourceChanged;
            source = context as INotifyPropertyChanged;
            if (source != null) source.PropertyChanged += OnSourceChanged;
            if (context != null) Apply(context);
        }

        private void OnSourceChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == path) Apply(sender);
        }

        private void Apply(object context)
        {
            object value = path.Length == 0 ? context : context.GetType().GetProperty(path).GetValue(context);
            if (value != null && property.PropertyType.IsInstanceOfType(value))
                property.SetValue(target, value);
        }
    }

    public class Application
    {
        public Application()
        {
            Current = this;
            Resources = new ResourceDictionary();
            // The theme resources are fixed to dark-theme values here, whatever theme the phone is
            // set to, while on the phone they follow the user's chosen theme.
            Resources["PhoneBackgroundBrush"] = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
            Resources["PhoneForegroundBrush"] = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
            Resources["PhoneDarkThemeVisibility"] = Visibility.Visible;
            Resources["PhoneFontFamilyNormal"] = "Segoe WP";
            Resources["PhoneFontSizeNormal"] = 20.0;
        }

        public static Application Current { get; private set; }
        public ResourceDictionary Resources { get; private set; }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }
    }

    public sealed class Deployment
    {
        private static readonly Deployment current = new Deployment();
        public static Deployment Current { get { return current; } }
        public Dispatcher Dispatcher { get { return Dispatcher.UI; } }
    }

    public static class MessageBox
    {
        public static void Show(string messageBoxText)
        {
            // Writes the text to the console and returns at once, where the phone shows a modal
            // box and waits for the user to dismiss it.
            Console.WriteLine(messageBoxText);
        }
    }
}

namespace System.Windows.Threading
{
    using System.Threading;

    /// <summary>
    /// The UI thread's work queue. The host runs it until idle: nothing queued and no background
    /// operation (a BackgroundWorker) still running.
    /// </summary>
    public sealed class Dispatcher
    {
        internal static readonly Dispatcher UI = new Dispatcher();
        private readonly Queue<Action> queue = new Queue<Action>();
        private int runningOperations;

        public void BeginInvoke(Action action)
        {
            lock (queue)
            {
                queue.Enqueue(action);
                Monitor.PulseAll(queue);
            }
        }

        internal void OperationStarted()
        {
            lock (queue) runningOperations++;
        }

        internal void OperationCompleted()
        {
            lock (queue)
            {
                runningOperations--;
                Monitor.PulseAll(queue);
            }
        }

        internal void RunUntilIdle()
        {
            while (true)
            {
                Action next;
                lock (queue)
                {
                    while (queue.Count == 0)
                    {
                        if (runningOperations == 0) return;
                        Monitor.Wait(queue);
                    }
                    next = queue.Dequeue();
                }
                next();
            }
        }

        /// <summary>Installed on the UI thread, so background completions come back to this queue.</summary>
        internal sealed class Context : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) { UI.BeginInvoke(() => d(state)); }
            public override void OperationStarted() { UI.OperationStarted(); }
            public override void OperationCompleted() { UI.OperationCompleted(); }
            public override SynchronizationContext CreateCopy() { return this; }
        }
    }
}

namespace System.Windows.Input
{
    public class MouseEventArgs : RoutedEventArgs
    {
        private readonly Point position;
        internal MouseEventArgs(Point position) { this.position = position; }
        /// <summary>
        /// relativeTo is ignored, so every element gets the same host-given point, while
        /// Silverlight gives coordinates relative to the element passed in.
        /// </summary>
        public Point GetPosition(UIElement relativeTo) { return position; }
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
        internal MouseButtonEventArgs(Point position) : base(position) { }
        public bool Handled { get; set; }
    }

    public delegate void MouseEventHandler(object sender, MouseEventArgs e);
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public class GestureEventArgs : RoutedEventArgs { }
}

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A, R, G, B;
        public static Color FromArgb(byte a, byte r, byte g, byte b) { return new Color { A = a, R = r, G = g, B = b }; }
    }

    public class Brush : DependencyObject { }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public class ImageSource : DependencyObject { }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        public BitmapImage(Uri uriSource) { UriSource = uriSource; }
        public Uri UriSource { get; set; }
    }
}

namespace System.Windows.Shapes
{
    using System.Windows.Media;

    public class Rectangle : FrameworkElement
    {
        public Brush Fill { get; set; }
    }
}

namespace System.Windows.Navigation
{
    public enum NavigationMode { New, Back }

    public class NavigationEventArgs : EventArgs
    {
        internal NavigationEventArgs(NavigationMode mode) { NavigationMode = mode; }
        public NavigationMode NavigationMode { get; private set; }
    }

    public class NavigatingCancelEventArgs : System.ComponentModel.CancelEventArgs { }
}

// Namespaces the app names in using directives and takes nothing from.
namespace System.Windows.Documents { }
namespace System.Windows.Ink { }
namespace System.Windows.Media.Animation { }
namespace Microsoft.Xna.Framework { }
namespace Microsoft.Xna.Framework.Media { }
namespace System.Runtime.InteropServices.WindowsRuntime { }
