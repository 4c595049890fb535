// Stand-in for Silverlight's controls (System.Windows.Controls and .Primitives): plain property
// bags with the events the host raises when it taps, types, checks, slides or picks them.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public enum Orientation { Vertical, Horizontal }

    public class TextChangedEventArgs : RoutedEventArgs { }
    public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);

    /// <summary>
    /// Silverlight's event arguments carry AddedItems and RemovedItems; these carry nothing, so
    /// handlers must read the selector's SelectedIndex or SelectedItem.
    /// </summary>
    public class SelectionChangedEventArgs : RoutedEventArgs { }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    /// <summary>Children of a panel: adding one makes the panel its parent.</summary>
    public class UIElementCollection : Collection<UIElement>
    {
        readonly FrameworkElement owner;
        internal UIElementCollection(FrameworkElement owner) { this.owner = owner; }
        protected override void InsertItem(int index, UIElement item) { base.InsertItem(index, item); owner.Adopt(item); }
        protected override void SetItem(int index, UIElement item) { base.SetItem(index, item); owner.Adopt(item); }
    }

    public class ItemCollection : Collection<object> { }

    public class RowDefinition { public GridLength Height { get; set; } }
    public class ColumnDefinition { public GridLength Width { get; set; } }

    public class Control : FrameworkElement
    {
        public bool IsEnabled { get; set; } = true;
        public Brush Foreground { get; set; }
        public Brush Background { get; set; }
        public Thickness BorderThickness { get; set; }
        public Thickness Padding { get; set; }
        public double FontSize { get; set; } = 20;
        public FontFamily FontFamily { get; set; }
        public HorizontalAlignment HorizontalContentAlignment { get; set; }
        public VerticalAlignment VerticalContentAlignment { get; set; }

        /// <summary>Moves the focus here: the element losing it gets LostFocus, this one GotFocus.</summary>
        public bool Focus()
        {
            if (!IsEnabled || Visibility != Visibility.Visible) return false;
            PhoneHost.Host.Current.MoveFocus(this);
            return true;
        }
    }

    [ContentProperty("Content")]
    public class ContentControl : Control
    {
        object content;
        public object Content
        {
            get { return content; }
            set { content = value; Adopt(value); }
        }
        internal override IEnumerable<UIElement> VisualChildren
        {
            get { if (content is UIElement) yield return (UIElement)content; }
        }
    }

    public class Button : ButtonBase { }
    public class CheckBox : ToggleButton { }

    public class RadioButton : ToggleButton
    {
        public string GroupName { get; set; }

        /// <summary>A radio button only turns on when tapped; turning on turns its group off.</summary>
        internal override void OnClick()
        {
            IsChecked = true;
            RaiseClick();
        }

        internal override void OnChecked()
        {
            DependencyObject root = this;
            while (((FrameworkElement)root).Parent != null) root = ((FrameworkElement)root).Parent;
            foreach (RadioButton other in PhoneHost.Host.Walk((UIElement)root).OfType<RadioButton>())
            {
                if (other != this && other.GroupName == GroupName && other.IsChecked == true) other.IsChecked = false;
            }
        }
    }

    [ContentProperty("Text")]
    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
        public Brush Foreground { get; set; }
        public double FontSize { get; set; } = 20;
    }

    public class TextBox : Control
    {
        string text = "";
        int selectionStart;

        public event TextChangedEventHandler TextChanged;
        public bool AcceptsReturn { get; set; }
        public TextWrapping TextWrapping { get; set; }
        public object InputScope { get; set; }

        public string Text
        {
            get { return text; }
            set
            {
                string old = text;
                text = value ?? "";
                if (selectionStart > text.Length) selectionStart = text.Length;
                if (old != text) TextChanged?.Invoke(this, new TextChangedEventArgs());
            }
        }

        /// <summary>The caret, kept within the text.</summary>
        public int SelectionStart
        {
            get { return selectionStart; }
            set { selectionStart = Math.Max(0, Math.Min(value, text.Length)); }
        }

        /// <summary>
        /// Silverlight selects the whole text; this stub only moves the caret to the start and
        /// keeps no selection length.
        /// </summary>
        public void SelectAll() { selectionStart = 0; }
    }

    [ContentProperty("Children")]
    public class Panel : FrameworkElement
    {
        public Panel() { Children = new UIElementCollection(this); }
        public UIElementCollection Children { get; }
        public Brush Background { get; set; }
        internal override IEnumerable<UIElement> VisualChildren { get { return Children; } }
    }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get; set; }
    }

    public class Grid : Panel
    {
        public Collection<RowDefinition> RowDefinitions { get; } = new Collection<RowDefinition>();
        public Collection<ColumnDefinition> ColumnDefinitions { get; } = new Collection<ColumnDefinition>();
    }

    [ContentProperty("Child")]
    public class Border : FrameworkElement
    {
        UIElement child;
        public UIElement Child
        {
            get { return child; }
            set { child = value; Adopt(value); }
        }
        public Brush Background { get; set; }
        internal override IEnumerable<UIElement> VisualChildren
        {
            get { if (child != null) yield return child; }
        }
    }

    public class ScrollViewer : ContentControl
    {
        /// <summary>
        /// Silverlight scrolls the content to the offset; this stub ignores the call.
        /// </summary>
        public void ScrollToVerticalOffset(double offset) { }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
        public Stretch Stretch { get; set; }
    }

    [ContentProperty("Content")]
    public class UserControl : Control
    {
        UIElement content;
        public UIElement Content
        {
            get { return content; }
            set { content = value; Adopt(value); }
        }
        internal override IEnumerable<UIElement> VisualChildren
        {
            get { if (content != null) yield return content; }
        }
    }

    public class Page : UserControl
    {
        public System.Windows.Navigation.NavigationService NavigationService { get; internal set; }
        public System.Windows.Navigation.NavigationContext NavigationContext { get; internal set; }
    }

    /// <summary>
    /// Shows its Items, or one copy of ItemTemplate per item of ItemsSource with that item as
    /// DataContext.
    /// </summary>
    [ContentProperty("Items")]
    public class ItemsControl : Control
    {
        IEnumerable itemsSource;
        internal readonly List<UIElement> Containers = new List<UIElement>();

        public ItemsControl() { Items = new ItemCollection(); }
        public ItemCollection Items { get; }
        public DataTemplate ItemTemplate { get; set; }

        public IEnumerable ItemsSource
        {
            get { return itemsSource; }
            // The items are copied once when the source is set, so later changes to that
            // collection are not shown, even for an observable collection, unlike Silverlight,
            // which follows them; set ItemsSource again to refresh.
            set
            {
                itemsSource = value;
                Items.Clear();
                if (value != null) foreach (object item in value) Items.Add(item);
                OnItemsChanged();
                ResetSelection();
            }
        }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get
            {
                if (Containers.Count != Items.Count) OnItemsChanged();
                return Containers.ToList();
            }
        }

        internal virtual void ResetSelection() { }

        internal void OnItemsChanged()
        {
            Containers.Clear();
            foreach (object item in Items)
            {
                UIElement container = item as UIElement;
                if (container == null && ItemTemplate != null)
                {
                    FrameworkElement copy = (FrameworkElement)ItemTemplate.LoadContent();
                    Adopt(copy);
                    copy.DataContext = item;
                    container = copy;
                }
                else if (container == null)
                {
                    container = new TextBlock { Text = item == null ? "" : item.ToString() };
                }
                Adopt(container);
                Containers.Add(container);
            }
        }
    }

    public class ListBox : Selector { }

    public class ProgressBar : RangeBase
    {
        public bool IsIndeterminate { get; set; }
    }

    public class Slider : RangeBase { }

    public class Frame : ContentControl { }
}

namespace System.Windows.Controls.Primitives
{
    public class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;

        /// <summary>What a tap does; the host calls it for a tap on an enabled button.</summary>
        internal virtual void OnClick() { RaiseClick(); }
        internal void RaiseClick() { Click?.Invoke(this, new RoutedEventArgs()); }
    }

    public class ToggleButton : ButtonBase
    {
        bool? isChecked = false;
        public event RoutedEventHandler Checked;
        public event RoutedEventHandler Unchecked;

        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                // Silverlight raises Indeterminate when the value becomes null, but this stub
                // raises Unchecked for both false and null.
                if (value == true)
                {
                    OnChecked();
                    Checked?.Invoke(this, new RoutedEventArgs());
                }
                else Unchecked?.Invoke(this, new RoutedEventArgs());
            }
        }

        internal virtual void OnChecked() { }

        internal override void OnClick()
        {
            IsChecked = IsChecked != true;
            RaiseClick();
        }
    }

    public class RangeBase : Control
    {
        double value;
        public double Minimum { get; set; }
        /// <summary>
        /// Silverlight's Slider and ProgressBar have their own defaults of 10 and 100 for Maximum;
        /// here both inherit 1 from RangeBase, so a value set without a Maximum is clamped to 0..1.
        /// </summary>
        public double Maximum { get; set; } = 1;
        public event RoutedPropertyChangedEventHandler<double> ValueChanged;

        public double Value
        {
            get { return value; }
            set
            {
                double old = this.value;
                this.value = Math.Max(Minimum, Math.Min(Maximum, value));
                if (old != this.value) ValueChanged?.Invoke(this, new RoutedPropertyChangedEventArgs<double>(this.value));
            }
        }
    }

    public class Selector : ItemsControl
    {
        int selectedIndex = -1;
        public event SelectionChangedEventHandler SelectionChanged;

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value == selectedIndex || value >= Items.Count) return;
                selectedIndex = value;
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
            }
        }

        public object SelectedItem
        {
            get { return selectedIndex >= 0 && selectedIndex < Items.Count ? Items[selectedIndex] : null; }
            set { SelectedIndex = Items.IndexOf(value); }
        }

        public object SelectedValue { get { return SelectedItem; } }

        internal override void ResetSelection() { selectedIndex = -1; }
    }

    /// <summary>Shows Child over the page while open; the host lists and taps open popups.</summary>
    [ContentProperty("Child")]
    public class Popup : FrameworkElement
    {
        UIElement child;
        bool isOpen;

        public UIElement Child
        {
            get { return child; }
            set { child = value; Adopt(value); }
        }

        public bool IsOpen
        {
            get { return isOpen; }
            set
            {
                isOpen = value;
                if (value && !PhoneHost.Host.Current.Popups.Contains(this)) PhoneHost.Host.Current.Popups.Add(this);
                else if (!value) PhoneHost.Host.Current.Popups.Remove(this);
            }
        }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get { if (child != null) yield return child; }
        }
    }
}
