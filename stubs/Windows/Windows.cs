// Stand-in for Silverlight for Windows Phone's System.Windows core: elements as plain property
// bags with a parent, a name scope, an inherited DataContext and simple bindings, and the
// Application with its resources, XAML loading and resource files. Nothing is drawn.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Resources;
using System.Windows.Threading;
using PhoneHost;

namespace System.Windows
{
    public enum Visibility { Visible, Collapsed }
    public enum HorizontalAlignment { Left, Center, Right, Stretch }
    public enum VerticalAlignment { Top, Center, Bottom, Stretch }
    public enum TextWrapping { NoWrap, Wrap }
    public enum MessageBoxButton { OK, OKCancel }
    public enum MessageBoxResult { None, OK, Cancel }

    /// <summary>Nothing is laid out, so a thickness keeps no sides.</summary>
    public struct Thickness
    {
        public Thickness(double uniform) { }
        public Thickness(double left, double top, double right, double bottom) { }
    }

    /// <summary>Nothing is laid out, so a row's or column's size keeps no value.</summary>
    public struct GridLength { }

    public struct Duration
    {
        public Duration(TimeSpan timeSpan) { TimeSpan = timeSpan; }
        public TimeSpan TimeSpan { get; }
        public static implicit operator Duration(TimeSpan timeSpan) { return new Duration(timeSpan); }
    }

    public class PropertyPath
    {
        public PropertyPath(string path) { }
    }

    public class RoutedEventArgs : EventArgs { }
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedPropertyChangedEventArgs<T> : RoutedEventArgs
    {
        public RoutedPropertyChangedEventArgs(T newValue) { NewValue = newValue; }
        public T NewValue { get; }
    }
    public delegate void RoutedPropertyChangedEventHandler<T>(object sender, RoutedPropertyChangedEventArgs<T> e);

    public class SizeChangedEventArgs : RoutedEventArgs { }
    public delegate void SizeChangedEventHandler(object sender, SizeChangedEventArgs e);

    public class DependencyObject
    {
        public Dispatcher Dispatcher { get { return Dispatcher.Current; } }
    }

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }
        public double Opacity { get; set; } = 1;
        public event RoutedEventHandler GotFocus;
        public event RoutedEventHandler LostFocus;
        public event MouseEventHandler MouseEnter;
        public event MouseEventHandler MouseLeave;
        public event MouseEventHandler LostMouseCapture;
        public event EventHandler<GestureEventArgs> Tap;
        public void UpdateLayout() { }

        /// <summary>The elements below this one, in tree order, for the host's walks.</summary>
        internal virtual IEnumerable<UIElement> VisualChildren { get { yield break; } }

        /// <summary>The children that are on screen; a pivot shows only its selected item.</summary>
        internal virtual IEnumerable<UIElement> ShownChildren { get { return VisualChildren; } }

        internal void RaiseGotFocus() { GotFocus?.Invoke(this, new RoutedEventArgs()); }
        internal void RaiseLostFocus() { LostFocus?.Invoke(this, new RoutedEventArgs()); }
        internal void RaiseMouseEnter() { MouseEnter?.Invoke(this, new MouseEventArgs()); }
        internal void RaiseMouseLeave() { MouseLeave?.Invoke(this, new MouseEventArgs()); }
        internal void RaiseLostMouseCapture() { LostMouseCapture?.Invoke(this, new MouseEventArgs()); }
        internal void RaiseTap() { Tap?.Invoke(this, new GestureEventArgs()); }
    }

    public class FrameworkElement : UIElement
    {
        object dataContext;
        bool hasDataContext;
        internal readonly List<KeyValuePair<PropertyInfo, string>> Bindings = new List<KeyValuePair<PropertyInfo, string>>();
        internal Dictionary<string, object> NameScope;
        internal object ContextMenu;

        public string Name { get; set; }
        public object Tag { get; set; }
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public double ActualHeight { get { return double.IsNaN(Height) ? 0 : Height; } }
        public Thickness Margin { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; } = HorizontalAlignment.Stretch;
        public VerticalAlignment VerticalAlignment { get; set; } = VerticalAlignment.Stretch;
        public Style Style { get; set; }
        public DependencyObject Parent { get; internal set; }
        public event RoutedEventHandler Loaded;
        /// <summary>Nothing is laid out, so no size changes and the handlers are not kept.</summary>
        public event SizeChangedEventHandler SizeChanged { add { } remove { } }

        /// <summary>Inherited from the parent unless set here; setting it refreshes the bindings below.</summary>
        public object DataContext
        {
            get
            {
                if (hasDataContext) return dataContext;
                FrameworkElement parent = Parent as FrameworkElement;
                return parent == null ? null : parent.DataContext;
            }
            set
            {
                dataContext = value;
                hasDataContext = true;
                RefreshBindings();
            }
        }

        public object FindName(string name)
        {
            for (DependencyObject scope = this; scope != null; scope = (scope as FrameworkElement)?.Parent)
            {
                FrameworkElement element = scope as FrameworkElement;
                if (element != null && element.NameScope != null)
                {
                    object found;
                    return element.NameScope.TryGetValue(name, out found) ? found : null;
                }
            }
            return null;
        }

        /// <summary>Re-reads every {Binding} here and below from the DataContext in force.</summary>
        internal void RefreshBindings()
        {
            foreach (KeyValuePair<PropertyInfo, string> binding in Bindings)
            {
                object value = DataContext;
                if (value != null && !string.IsNullOrEmpty(binding.Value))
                {
                    PropertyInfo source = value.GetType().GetProperty(binding.Value);
                    value = source == null ? null : source.GetValue(value);
                }
                binding.Key.SetValue(this, XamlLoader.ConvertValue(value, binding.Key.PropertyType));
            }
            foreach (UIElement child in VisualChildren)
            {
                FrameworkElement element = child as FrameworkElement;
                if (element != null && !element.hasDataContext) element.RefreshBindings();
            }
            FrameworkElement menu = ContextMenu as FrameworkElement;
            if (menu != null) menu.RefreshBindings();
        }

        internal void RaiseLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs());
        }

        /// <summary>Makes this element the parent of a child that is added below it.</summary>
        internal void Adopt(object child)
        {
            FrameworkElement element = child as FrameworkElement;
            if (element != null) element.Parent = this;
        }
    }

    public sealed class Setter
    {
        public string Property { get; set; }
        public object Value { get; set; }
    }

    [ContentProperty("Setters")]
    public class Style
    {
        public Type TargetType { get; set; }
        public List<Setter> Setters { get; } = new List<Setter>();
    }

    /// <summary>Holds an element tree's XAML and builds one copy of it per item.</summary>
    public class DataTemplate
    {
        internal System.Xml.Linq.XElement Xaml;
        internal object Root;

        public DependencyObject LoadContent()
        {
            return (DependencyObject)XamlLoader.Build(Xaml, Root, null);
        }
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
        /// <summary>Falls back to the phone's theme resources, as a page's StaticResource does.</summary>
        public new object this[object key]
        {
            get
            {
                object value;
                if (TryGetValue(key, out value)) return value;
                return Host.Current.Theme.TryGetValue(key, out value) ? value : null;
            }
            set { base[key] = value; }
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }
        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();
        public List<object> ApplicationLifetimeObjects { get; } = new List<object>();
        public UIElement RootVisual { get; set; }
        public SilverlightHost Host { get; } = new SilverlightHost();
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>Builds the component's element tree from its XAML, embedded in its assembly.</summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString;
            path = path.Substring(path.IndexOf(";component/") + ";component/".Length);
            XamlLoader.Load(component, component.GetType().Assembly, path);
        }

        /// <summary>Reads one of the app's files from the output folder; null when it is missing.</summary>
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            string path = PhoneHost.Host.AppFile(uriResource.OriginalString);
            return File.Exists(path) ? new StreamResourceInfo(File.OpenRead(path)) : null;
        }

        internal bool RaiseUnhandledException()
        {
            ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs();
            UnhandledException?.Invoke(this, args);
            return args.Handled;
        }
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            return Show(messageBoxText, "", MessageBoxButton.OK);
        }

        /// <summary>Prints the box and answers what the host was told (OK unless told otherwise).</summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            MessageBoxResult answer = button == MessageBoxButton.OK ? MessageBoxResult.OK : PhoneHost.Host.Current.Answer;
            PhoneHost.Host.Current.Print("MessageBox [" + caption + "] " + messageBoxText.Replace("\n", "\\n") + " -> " + answer);
            return answer;
        }
    }

    public static class Clipboard
    {
        public static void SetText(string text)
        {
            PhoneHost.Host.Current.State["clipboard"] = text;
            PhoneHost.Host.Current.Print("Clipboard \"" + text.Replace("\n", "\\n") + "\"");
        }
    }
}

namespace System.Windows.Markup
{
    /// <summary>Names the property that an element's XAML children go to.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name) { Name = name; }
        public string Name { get; }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream) { Stream = stream; }
        public Stream Stream { get; }
    }
}

namespace System.Windows.Input
{
    public class MouseEventArgs : RoutedEventArgs { }
    public delegate void MouseEventHandler(object sender, MouseEventArgs e);
    public class GestureEventArgs : RoutedEventArgs { }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);
    }
}

namespace System.Windows.Threading
{
    /// <summary>The app's one UI thread: work is queued to the host and run in order.</summary>
    public class Dispatcher
    {
        internal static readonly Dispatcher Current = new Dispatcher();

        public void BeginInvoke(Action a) { PhoneHost.Host.Current.Post(a); }
    }

    /// <summary>Ticks on the host's clock, which moves only when the host lets time pass.</summary>
    public class DispatcherTimer
    {
        internal long Due;
        public TimeSpan Interval { get; set; }
        public bool IsEnabled { get; private set; }
        public event EventHandler Tick;

        /// <summary>Starts the interval anew; a timer already running still ticks once per interval.</summary>
        public void Start()
        {
            IsEnabled = true;
            Due = PhoneHost.Host.Current.Now + (long)Interval.TotalMilliseconds;
            if (!PhoneHost.Host.Current.Timers.Contains(this)) PhoneHost.Host.Current.Timers.Add(this);
        }

        public void Stop()
        {
            IsEnabled = false;
            PhoneHost.Host.Current.Timers.Remove(this);
        }

        internal void Fire()
        {
            Due += Math.Max(1, (long)Interval.TotalMilliseconds);
            Tick?.Invoke(this, EventArgs.Empty);
        }
    }
}
