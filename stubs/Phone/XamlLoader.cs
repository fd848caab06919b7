// Stand-in for Silverlight's XAML parser behind Application.LoadComponent: builds the element tree
// of an embedded .xaml file on its component.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        private const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private const string Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly string[] presentationNamespaces =
            { "System.Windows", "System.Windows.Controls", "System.Windows.Shapes", "System.Windows.Media", "System.Windows.Media.Imaging" };
        private static readonly Assembly assembly = typeof(XamlLoader).Assembly;

        /// <summary>"/LanroNo;component/Controls/Virtualizer.xaml" reads the resource "Controls/Virtualizer.xaml".</summary>
        internal static XElement Read(string path)
        {
            using (Stream stream = assembly.GetManifestResourceStream(path.TrimStart('/')))
            {
                if (stream == null) throw new FileNotFoundException("no such resource", path);
                return XDocument.Load(stream).Root;
            }
        }

        internal static void Load(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString;
            int marker = path.IndexOf(";component/", StringComparison.Ordinal);
            XElement root = Read(marker < 0 ? path : path.Substring(marker + ";component/".Length));
            var names = new Dictionary<string, object>();
            var element = component as FrameworkElement;
            if (element != null) element.NameScope = names;
            Fill(component, component, root, names);
        }

        internal static Type ResolveType(XName name)
        {
            string ns = name.NamespaceName;
            if (ns.StartsWith("clr-namespace:", StringComparison.Ordinal))
                return assembly.GetType(ns.Substring("clr-namespace:".Length).Split(';')[0] + "." + name.LocalName);
            foreach (string candidate in presentationNamespaces)
            {
                Type type = assembly.GetType(candidate + "." + name.LocalName);
                if (type != null) return type;
            }
            return null;
        }

        private static object Build(object component, XElement e, Dictionary<string, object> names)
        {
            Type type = ResolveType(e.Name);
            // An element whose type cannot be resolved is dropped with all its children, where
            // Silverlight's parser throws a XamlParseException.
            if (type == null) return null;
            object built = Activator.CreateInstance(type, true);
            Fill(component, built, e, names);
            return built;
        }

        private static void Fill(object component, object target, XElement e, Dictionary<string, object> names)
        {
            foreach (XAttribute attribute in e.Attributes())
            {
                string local = attribute.Name.LocalName;
                if (attribute.IsNamespaceDeclaration) continue;
                if (attribute.Name.NamespaceName == Xaml)
                {
                    if (local == "Name")
                    {
                        names[attribute.Value] = target;
                        var named = target as FrameworkElement;
                        if (named != null) named.Name = attribute.Value;
                    }
                    continue;
                }
                int dot = local.IndexOf('.');
                if (dot > 0)
                {
                    SetAttached(target, attribute, local.Substring(0, dot), local.Substring(dot + 1));
                    continue;
                }
                EventInfo evt = target.GetType().GetEvent(local);
                if (evt != null)
                {
                    MethodInfo handler = component.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    evt.AddEventHandler(target, Delegate.CreateDelegate(evt.EventHandlerType, component, handler));
                    continue;
                }
                // Attributes that name no writable property are skipped silently here, unlike
                // Silverlight's parser, which throws for an unknown attribute.
                PropertyInfo property = target.GetType().GetProperty(local);
                if (property != null && property.CanWrite)
                    SetProperty(target, property, attribute.Value);
            }

            foreach (XElement child in e.Elements())
            {
                string local = child.Name.LocalName;
                if (local.Contains("."))
                {
                    // Of property elements only Resources is kept, its children by x:Key.
                    if (local.EndsWith(".Resources", StringComparison.Ordinal))
                    {
                        var resources = (ResourceDictionary)target.GetType().GetProperty("Resources").GetValue(target);
                        foreach (XElement resource in child.Elements())
                            resources[(string)resource.Attribute(XName.Get("Key", Xaml))] = Build(component, resource, names);
                    }
                    continue;
                }
                object built = Build(component, child, names);
                var parent = target as FrameworkElement;
                if (built != null && parent != null) parent.AddChild(built);
            }
        }

        private static void SetAttached(object target, XAttribute attribute, string ownerName, string propertyName)
        {
            string ns = attribute.Name.NamespaceName.Length == 0 ? Presentation : attribute.Name.NamespaceName;
            Type owner = ResolveType(XName.Get(ownerName, ns));
            FieldInfo field = owner == null ? null : owner.GetField(propertyName + "Property", BindingFlags.Public | BindingFlags.Static);
            var element = target as DependencyObject;
            if (field == null || element == null) return;
            var dp = (DependencyProperty)field.GetValue(null);
            element.SetValue(dp, Convert(attribute.Value, dp.PropertyType));
        }

        private static void SetProperty(object target, PropertyInfo property, string text)
        {
            if (text.StartsWith("{StaticResource ", StringComparison.Ordinal))
            {
                // Only the application's resources are searched, not the Resources of the page or
                // of the elements above; a missing key leaves the property unset. Silverlight
                // searches the element tree first and throws when nothing is found.
                object resource = Application.Current.Resources[text.Substring(16).TrimEnd('}').Trim()];
                if (resource != null && property.PropertyType.IsInstanceOfType(resource))
                    property.SetValue(target, resource);
                return;
            }
            if (text.StartsWith("{Binding", StringComparison.Ordinal))
            {
                var element = target as FrameworkElement;
                if (element != null)
                    element.Bindings.Add(new XamlBinding(element, property, text.Substring(8).TrimEnd('}').Trim()));
                return;
            }
            object value = Convert(text, property.PropertyType);
            if (value != null) property.SetValue(target, value);
        }

        /// <summary>Strings, numbers, booleans and enums; any other type is skipped (null).</summary>
        private static object Convert(string text, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string) || type == typeof(object)) return text;
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type == typeof(double) || type == typeof(int) || type == typeof(bool))
                return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            // No type converters run, so values such as a Thickness, Brush or ImageSource written
            // as text stay unset here, while Silverlight's parser converts them.
            return null;
        }
    }
}
