// Part of the stand-in phone host: Application.LoadComponent's XAML reader. It builds the element
// tree from the stand-in types: attributes set properties (strings converted to the property's
// type), event attributes attach the named methods of the XAML's root, x:Name registers names,
// {StaticResource K} and {Binding Path} are honoured, property elements set or fill properties,
// and attached properties that nothing reads are ignored.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace PhoneHost
{
    internal static class XamlLoader
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        static readonly string[] PresentationNamespaces = { "System.Windows.Controls", "System.Windows" };

        /// <summary>The XAML embedded in the assembly under its path, e.g. "Others/Others.xaml".</summary>
        internal static XElement Read(Assembly assembly, string path)
        {
            using (Stream stream = assembly.GetManifestResourceStream(path))
            {
                return stream == null ? null : XDocument.Load(stream).Root;
            }
        }

        internal static void Load(object component, Assembly assembly, string path)
        {
            XElement xaml = Read(assembly, path);
            if (xaml == null) throw new IOException("No XAML resource " + path);
            Dictionary<string, object> names = new Dictionary<string, object>();
            FrameworkElement element = component as FrameworkElement;
            if (element != null) element.NameScope = names;
            Fill(component, xaml, component, names);
        }

        /// <summary>Builds one copy of a template's tree, with its own names.</summary>
        internal static object Build(XElement xaml, object root, Dictionary<string, object> names)
        {
            object instance = Create(xaml, root, names ?? new Dictionary<string, object>());
            FrameworkElement element = instance as FrameworkElement;
            if (element != null && element.NameScope == null) element.NameScope = names ?? new Dictionary<string, object>();
            return instance;
        }

        static object Create(XElement xaml, object root, Dictionary<string, object> names)
        {
            if (xaml.Name.LocalName == "DataTemplate")
                return new DataTemplate { Xaml = xaml.Elements().FirstOrDefault(), Root = root };
            Type type = ResolveType(xaml.Name, root);
            object instance = Activator.CreateInstance(type);
            Fill(instance, xaml, root, names);
            return instance;
        }

        static void Fill(object target, XElement xaml, object root, Dictionary<string, object> names)
        {
            Type type = target.GetType();
            foreach (XAttribute attribute in xaml.Attributes())
            {
                if (attribute.IsNamespaceDeclaration) continue;
                string name = attribute.Name.LocalName;
                if (attribute.Name.Namespace == X)
                {
                    if (name == "Name") Register(target, attribute.Value, names);
                    continue;
                }
                // Attached properties (Grid.Row, shell:SystemTray.IsVisible …) only lay out.
                if (attribute.Name.Namespace != XNamespace.None || name.Contains(".")) continue;
                EventInfo handler = type.GetEvent(name);
                if (handler != null)
                {
                    MethodInfo method = root.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (method == null) throw new MissingMethodException(root.GetType().Name, attribute.Value);
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, root, method));
                    continue;
                }
                PropertyInfo property = type.GetProperty(name);
                if (property == null) throw new MissingMemberException(type.Name, name);
                SetAttribute(target, property, attribute.Value, root);
            }

            List<XElement> content = new List<XElement>();
            foreach (XElement child in xaml.Elements())
            {
                int dot = child.Name.LocalName.IndexOf('.');
                if (dot < 0)
                {
                    content.Add(child);
                    continue;
                }
                string owner = child.Name.LocalName.Substring(0, dot), member = child.Name.LocalName.Substring(dot + 1);
                if (IsOwnType(type, owner))
                {
                    PropertyInfo property = type.GetProperty(member);
                    if (property == null) throw new MissingMemberException(type.Name, member);
                    foreach (XElement value in child.Elements()) Add(target, property, Create(value, root, names), value);
                }
                else
                {
                    // An attached property element, e.g. toolkit:ContextMenuService.ContextMenu.
                    Type ownerType = ResolveType(child.Name.Namespace + owner, root);
                    MethodInfo set = ownerType.GetMethod("Set" + member);
                    foreach (XElement value in child.Elements()) set.Invoke(null, new[] { target, Create(value, root, names) });
                }
            }

            ContentPropertyAttribute contentProperty = type.GetCustomAttribute<ContentPropertyAttribute>(true);
            if (content.Count > 0)
            {
                PropertyInfo property = type.GetProperty(contentProperty.Name);
                foreach (XElement value in content) Add(target, property, Create(value, root, names), value);
            }
            else if (contentProperty != null && !xaml.HasElements && xaml.Value.Trim().Length > 0)
            {
                SetAttribute(target, type.GetProperty(contentProperty.Name), xaml.Value.Trim(), root);
            }
        }

        static bool IsOwnType(Type type, string owner)
        {
            for (Type t = type; t != null; t = t.BaseType)
                if (t.Name == owner) return true;
            return false;
        }

        static void Register(object target, string name, Dictionary<string, object> names)
        {
            names[name] = target;
            FrameworkElement element = target as FrameworkElement;
            if (element != null) element.Name = name;
        }

        /// <summary>Adds to a collection or dictionary property, or sets the property.</summary>
        static void Add(object target, PropertyInfo property, object value, XElement xaml)
        {
            object current = property.GetValue(target);
            if (current is IDictionary)
            {
                ((IDictionary)current)[(string)xaml.Attribute(X + "Key") ?? (string)xaml.Attribute(X + "Name")] = value;
            }
            else if (current is IList && !(value is IList))
            {
                ((IList)current).Add(value);
                FrameworkElement owner = target as FrameworkElement, child = value as FrameworkElement;
                if (owner != null && child != null && child.Parent == null) owner.Adopt(child);
            }
            else property.SetValue(target, value);
        }

        static void SetAttribute(object target, PropertyInfo property, string text, object root)
        {
            if (text.StartsWith("{StaticResource "))
            {
                string key = text.Substring("{StaticResource ".Length).TrimEnd('}').Trim();
                // Only the application's resources are searched, so a key defined in a page's or
                // element's own Resources is not found here. Silverlight instead looks through the
                // element and its ancestors before it looks in the application.
                object resource = Application.Current.Resources[key];
                if (resource == null) throw new KeyNotFoundException("StaticResource " + key);
                property.SetValue(target, ConvertValue(resource, property.PropertyType));
            }
            else if (text.StartsWith("{Binding"))
            {
                // Only the path is kept. Anything after the first comma, such as Mode or
                // Converter, is dropped, whereas a Silverlight binding honours those settings.
                string path = text.Substring("{Binding".Length).TrimEnd('}').Split(',')[0].Trim();
                if (path.StartsWith("Path=")) path = path.Substring("Path=".Length);
                ((FrameworkElement)target).Bindings.Add(new KeyValuePair<PropertyInfo, string>(property, path));
            }
            else property.SetValue(target, ConvertValue(text, property.PropertyType));
        }

        /// <summary>Converts a XAML string, or a bound value, to the property's type.</summary>
        internal static object ConvertValue(object value, Type type)
        {
            Type underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
            {
                if (value == null) return null;
                type = underlying;
            }
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            string text = value as string;
            if (text == null) return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            if (type == typeof(double)) return double.Parse(text, CultureInfo.InvariantCulture);
            if (type.IsEnum) return Enum.Parse(type, text, true);
            // The text is ignored and every Thickness comes out zero, unlike Silverlight, which
            // parses values such as "12,0,12,0".
            if (type == typeof(Thickness)) return new Thickness();
            // The text is ignored here too, so "Auto", "*" and pixel sizes all give the same
            // default GridLength, where Silverlight tells them apart.
            if (type == typeof(GridLength)) return new GridLength();
            if (typeof(Brush).IsAssignableFrom(type)) return new SolidColorBrush(Color.Parse(text));
            if (type == typeof(Uri)) return new Uri(text, UriKind.RelativeOrAbsolute);
            if (typeof(ImageSource).IsAssignableFrom(type)) return new BitmapImage(new Uri(text, UriKind.RelativeOrAbsolute));
            if (type == typeof(Type)) return ResolveType(XName.Get(text, Presentation), null);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>The stand-in type for an element: the presentation namespaces or a clr-namespace.</summary>
        static Type ResolveType(XName name, object root)
        {
            List<Assembly> assemblies = new List<Assembly> { typeof(XamlLoader).Assembly };
            if (root != null) assemblies.Add(root.GetType().Assembly);
            IEnumerable<string> namespaces = name.NamespaceName == Presentation
                ? PresentationNamespaces
                : new[] { name.NamespaceName.Substring("clr-namespace:".Length).Split(';')[0] };
            foreach (string ns in namespaces)
                foreach (Assembly assembly in assemblies)
                {
                    Type type = assembly.GetType(ns + "." + name.LocalName);
                    if (type != null) return type;
                }
            throw new TypeLoadException("No stand-in type for XAML element " + name);
        }
    }
}
