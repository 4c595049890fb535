// Stand-in for Silverlight's media, shapes, imaging and animation types: values only, nothing is
// drawn. A storyboard completes on the host's clock after its begin time and duration.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Media.Animation;

namespace System.Windows.Media
{
    public enum Stretch { Fill }

    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }

        public override string ToString() { return "#" + A.ToString("X2") + R.ToString("X2") + G.ToString("X2") + B.ToString("X2"); }

        /// <summary>"#AARRGGBB" or one of the named colours.</summary>
        internal static Color Parse(string text)
        {
            if (text.StartsWith("#"))
            {
                uint value = uint.Parse(text.Substring(1), NumberStyles.HexNumber);
                return FromArgb((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
            }
            return (Color)typeof(Colors).GetProperty(text).GetValue(null);
        }
    }

    public static class Colors
    {
        public static Color Transparent { get { return Color.FromArgb(0, 255, 255, 255); } }
        public static Color White { get { return Color.FromArgb(255, 255, 255, 255); } }
        public static Color Black { get { return Color.FromArgb(255, 0, 0, 0); } }
    }

    public class Brush { }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color) { Color = color; }
        public Color Color { get; set; }
        public override string ToString() { return Color.ToString(); }
    }

    public class FontFamily
    {
        public FontFamily(string familyName) { }
    }

    public class ImageSource { }

    public static class VisualTreeHelper
    {
        public static DependencyObject GetParent(DependencyObject reference)
        {
            FrameworkElement element = reference as FrameworkElement;
            return element == null ? null : element.Parent;
        }
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapSource : ImageSource { }

    public class BitmapImage : BitmapSource
    {
        public BitmapImage(Uri uriSource) { }
    }

    public class WriteableBitmap : BitmapSource { }
}

namespace System.Windows.Shapes
{
    public class Shape : FrameworkElement
    {
        public Media.Brush Fill { get; set; }
    }

    public class Rectangle : Shape { }
}

namespace System.Windows.Media.Animation
{
    public class Timeline
    {
        public TimeSpan? BeginTime { get; set; } = TimeSpan.Zero;
        public Duration Duration { get; set; }
        public bool AutoReverse { get; set; }
        public event EventHandler Completed;
        internal void RaiseCompleted() { Completed?.Invoke(this, EventArgs.Empty); }
    }

    public class DoubleAnimation : Timeline
    {
        public double? From { get; set; }
        public double? To { get; set; }
    }

    public class Storyboard : Timeline
    {
        public Collection<Timeline> Children { get; } = new Collection<Timeline>();

        /// <summary>
        /// Both setters ignore their arguments in this stub, so no animation ever changes a
        /// property, whereas Silverlight sets the target element and property that the animation
        /// drives.
        /// </summary>
        public static void SetTarget(Timeline timeline, DependencyObject target) { }
        public static void SetTargetProperty(Timeline timeline, PropertyPath path) { }

        /// <summary>Completes once the longest child has run its begin time and duration.</summary>
        public void Begin()
        {
            // The end time ignores AutoReverse, which in Silverlight doubles a child's active
            // duration.
            double end = 0;
            foreach (Timeline child in Children)
                end = Math.Max(end, (child.BeginTime ?? TimeSpan.Zero).TotalMilliseconds + child.Duration.TimeSpan.TotalMilliseconds);
            PhoneHost.Host.Current.After((long)end, RaiseCompleted);
        }

        /// <summary>
        /// Stop is empty here, so a completion already scheduled by Begin still fires; in
        /// Silverlight, Stop halts the storyboard.
        /// </summary>
        public void Stop() { }
    }
}
