// Stand-in for Silverlight's System.Windows.Controls: the controls the app's pages are built from.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class SelectionChangedEventArgs : RoutedEventArgs { }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    /// <summary>Children of a panel or items of a pivot; each added element gets its parent.</summary>
    public class ItemCollection : Collection<object>
    {
        private readonly FrameworkElement owner;
        internal ItemCollection(FrameworkElement owner) { this.owner = owner; }

        protected override void InsertItem(int index, object item)
        {
            owner.Adopt(item);
            base.InsertItem(index, item);
        }
    }

    public class Control : FrameworkElement
    {
        public Control() { FontSize = 20; IsEnabled = true; }
        public double FontSize { get; set; }
        public bool IsEnabled { get; set; }
    }

    public class ContentControl : Control
    {
        private object content;
        public object Content
        {
            get { return content; }
            set { content = value; Adopt(value); }
        }
        internal override void AddChild(object child) { Content = child; }
        internal override IEnumerable<FrameworkElement> LogicalChildren { get { return Content is FrameworkElement ? new[] { (FrameworkElement)Content } : base.LogicalChildren; } }
    }

    public class UserControl : Control
    {
        private UIElement content;
        public UIElement Content
        {
            get { return content; }
            set { content = value; Adopt(value); }
        }
        internal override void AddChild(object child) { Content = (UIElement)child; }
        internal override IEnumerable<FrameworkElement> LogicalChildren { get { return Content is FrameworkElement ? new[] { (FrameworkElement)Content } : base.LogicalChildren; } }
    }

    public class Page : UserControl { }

    public class Panel : FrameworkElement
    {
        public Panel() { Children = new ItemCollection(this); }
        public ItemCollection Children { get; private set; }
        internal override void AddChild(object child) { Children.Add(child); }
        internal override IEnumerable<FrameworkElement> LogicalChildren { get { return Children.OfType<FrameworkElement>(); } }
    }

    public class Grid : Panel
    {
        public static readonly DependencyProperty RowProperty = new DependencyProperty(typeof(int), 0);
        public static readonly DependencyProperty ColumnProperty = new DependencyProperty(typeof(int), 0);
        public static readonly DependencyProperty RowSpanProperty = new DependencyProperty(typeof(int), 1);
        public static readonly DependencyProperty ColumnSpanProperty = new DependencyProperty(typeof(int), 1);
    }

    public class StackPanel : Panel { }
    public class Canvas : Panel { }
    public class ScrollViewer : ContentControl { }

    public class TextBlock : FrameworkElement
    {
        public TextBlock() { Text = string.Empty; FontSize = 20; }
        public string Text { get; set; }
        public double FontSize { get; set; }
        public Brush Foreground { get; set; }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
    }

    public class CheckBox : ContentControl
    {
        public CheckBox() { IsChecked = false; }
        /// <summary>
        /// In this stub IsChecked is a plain property, so setting it raises no Checked or Unchecked
        /// event, unlike Silverlight's CheckBox, which raises them when the value changes.
        /// </summary>
        public bool? IsChecked { get; set; }
    }
}
