// Stand-in for the phone's own namespaces (Microsoft.Phone.Shell, .Tasks, .Marketplace,
// .UserData, .Controls of the SDK and the Windows Phone Toolkit, Microsoft.Phone): the app
// service and its lifetime events, the app bar, tiles, launchers that are printed, choosers and
// the contacts store that answer what the host was given, and the store's licence, which answers
// trial unless a test's own call says otherwise.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using PhoneHost;

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode { Enabled, Disabled }

    public class LaunchingEventArgs : EventArgs { }
    public class ClosingEventArgs : EventArgs { }
    public class ActivatedEventArgs : EventArgs { }
    public class DeactivatedEventArgs : EventArgs { }

    /// <summary>The app's lifetime service, declared in App.xaml; the host raises its events.</summary>
    public class PhoneApplicationService
    {
        public PhoneApplicationService() { Current = this; }
        public static PhoneApplicationService Current { get; private set; }
        public IdleDetectionMode UserIdleDetectionMode { get; set; }
        public IdleDetectionMode ApplicationIdleDetectionMode { get; set; }
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ClosingEventArgs> Closing;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;

        internal void RaiseLaunching() { Launching?.Invoke(this, new LaunchingEventArgs()); }
        internal void RaiseClosing() { Closing?.Invoke(this, new ClosingEventArgs()); }
        internal void RaiseActivated() { Activated?.Invoke(this, new ActivatedEventArgs()); }
        internal void RaiseDeactivated() { Deactivated?.Invoke(this, new DeactivatedEventArgs()); }
    }

    public interface IApplicationBar
    {
        bool IsVisible { get; set; }
        bool IsMenuEnabled { get; set; }
        IList Buttons { get; }
        IList MenuItems { get; }
    }

    [ContentProperty("Buttons")]
    public class ApplicationBar : IApplicationBar
    {
        public bool IsVisible { get; set; } = true;
        public bool IsMenuEnabled { get; set; } = true;
        public IList Buttons { get; } = new ArrayList();
        public IList MenuItems { get; } = new ArrayList();
    }

    public class ApplicationBarMenuItem
    {
        public ApplicationBarMenuItem() { }
        public ApplicationBarMenuItem(string text) { Text = text; }
        public string Text { get; set; }
        public bool IsEnabled { get; set; } = true;
        public event EventHandler Click;
        internal void RaiseClick() { Click?.Invoke(this, EventArgs.Empty); }
    }

    public class ApplicationBarIconButton : ApplicationBarMenuItem
    {
        public ApplicationBarIconButton() { }
        public ApplicationBarIconButton(Uri iconUri) { IconUri = iconUri; }
        public Uri IconUri { get; set; }
    }

    public abstract class ShellTileData
    {
        public string Title { get; set; }
    }

    public class StandardTileData : ShellTileData
    {
        public Uri BackgroundImage { get; set; }
        public string BackTitle { get; set; }
        public string BackContent { get; set; }
    }

    /// <summary>Start tiles, kept by the phone across runs: uri, title, back title, back content.</summary>
    public class ShellTile
    {
        readonly string[] tile;
        ShellTile(string[] tile) { this.tile = tile; }

        public Uri NavigationUri { get { return new Uri(tile[0], UriKind.Relative); } }

        /// <summary>
        /// The phone always lists its own application tile first, with the tiles the app pinned
        /// after it; this stub lists only what the host holds, so a fresh host gives an empty list.
        /// </summary>
        public static IEnumerable<ShellTile> ActiveTiles
        {
            get { return Host.Current.Tiles.Select(t => new ShellTile(t)).ToList(); }
        }

        /// <summary>
        /// The phone throws when a tile for the same navigation URI already exists, but this stub
        /// adds a second entry; tile data other than StandardTileData keeps only its title, with
        /// null back fields.
        /// </summary>
        public static void Create(Uri navigationUri, ShellTileData initialData)
        {
            StandardTileData data = initialData as StandardTileData;
            Host.Current.Tiles.Add(new[] { navigationUri.OriginalString, initialData.Title, data?.BackTitle, data?.BackContent });
            Host.Current.Print("Tile pinned " + navigationUri.OriginalString + " \"" + initialData.Title + "\"");
        }

        public void Delete()
        {
            Host.Current.Tiles.RemoveAll(t => t[0] == tile[0]);
            Host.Current.Print("Tile removed " + tile[0]);
        }
    }
}

namespace Microsoft.Phone.Tasks
{
    public enum TaskResult { None, OK, Cancel }
    public enum MarketplaceContentType { Applications }

    public class TaskEventArgs : EventArgs
    {
        public TaskResult TaskResult { get; set; }
    }

    public class PhoneNumberResult : TaskEventArgs { public string PhoneNumber { get; set; } }
    public class EmailResult : TaskEventArgs { public string Email { get; set; } }

    /// <summary>A launcher: Show prints the task with the fields that were set.</summary>
    public abstract class Launcher
    {
        /// <summary>
        /// The phone starts the task; this stub only prints its type and every public property that
        /// is not null, with line breaks written as \n.
        /// </summary>
        public void Show()
        {
            List<string> fields = new List<string>();
            foreach (System.Reflection.PropertyInfo p in GetType().GetProperties())
            {
                object value = p.GetValue(this);
                if (value != null) fields.Add(p.Name + "=\"" + value.ToString().Replace("\n", "\\n") + "\"");
            }
            Host.Current.Print("Task " + GetType().Name + (fields.Count > 0 ? " " + string.Join(" ", fields) : ""));
        }
    }

    public class SmsComposeTask : Launcher { public string To { get; set; } public string Body { get; set; } }
    public class EmailComposeTask : Launcher { public string To { get; set; } public string Body { get; set; } }
    public class ShareStatusTask : Launcher { public string Status { get; set; } }
    public class SearchTask : Launcher { public string SearchQuery { get; set; } }
    public class WebBrowserTask : Launcher { public string URL { get; set; } }
    public class MarketplaceDetailTask : Launcher { public MarketplaceContentType ContentType { get; set; } }

    /// <summary>A chooser: it answers with the value the host was given next, or Cancel.</summary>
    public abstract class ChooserBase<T> where T : TaskEventArgs, new()
    {
        public event EventHandler<T> Completed;

        /// <summary>
        /// The phone opens a picker and reports once the user returns; this stub takes the host's
        /// next queued answer at once, turns null into Cancel and posts Completed.
        /// </summary>
        public void Show()
        {
            string value = Host.Current.TakeChoice();
            Host.Current.Print("Task " + GetType().Name + " -> " + (value ?? "Cancel"));
            T result = new T { TaskResult = value == null ? TaskResult.Cancel : TaskResult.OK };
            if (value != null) Fill(result, value);
            Host.Current.Post(() => Completed?.Invoke(this, result));
        }

        internal abstract void Fill(T result, string value);
    }

    public class PhoneNumberChooserTask : ChooserBase<PhoneNumberResult>
    {
        internal override void Fill(PhoneNumberResult result, string value) { result.PhoneNumber = value; }
    }

    public class EmailAddressChooserTask : ChooserBase<EmailResult>
    {
        internal override void Fill(EmailResult result, string value) { result.Email = value; }
    }
}

namespace Microsoft.Phone.Marketplace
{
    /// <summary>The store's licence: a trial, unless a test's own call made it answer paid.</summary>
    public sealed class LicenseInformation
    {
        /// <summary>
        /// The phone asks the store about the licence; this stub returns the host's IsTrial flag.
        /// </summary>
        public bool IsTrial() { return Host.Current.IsTrial; }
    }
}

namespace Microsoft.Phone.UserData
{
    public enum FilterKind { DisplayName }

    public class ContactPhoneNumber { public string PhoneNumber { get; internal set; } }
    public class ContactEmailAddress { public string EmailAddress { get; internal set; } }

    public class Contact
    {
        public string DisplayName { get; internal set; }
        public IEnumerable<ContactPhoneNumber> PhoneNumbers { get; internal set; }
        public IEnumerable<ContactEmailAddress> EmailAddresses { get; internal set; }
        /// <summary>
        /// The phone returns the contact's picture when it has one; this stub always returns null,
        /// as for a contact without a picture.
        /// </summary>
        public Stream GetPicture() { return null; }
    }

    public class ContactsSearchEventArgs : EventArgs
    {
        public IEnumerable<Contact> Results { get; internal set; }
        public object State { get; internal set; }
    }

    /// <summary>The phone's contacts: the ones the host was given, searched by name.</summary>
    public class Contacts
    {
        public event EventHandler<ContactsSearchEventArgs> SearchCompleted;

        /// <summary>
        /// Each contact built here has at most one phone number and one address, from the second
        /// and third fields of the host's record, where a phone contact can carry several of each.
        /// </summary>
        public void SearchAsync(string filter, FilterKind filterKind, object state)
        {
            List<Contact> found = Host.Current.Contacts
                .Where(c => c[0].IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(c => new Contact
                {
                    DisplayName = c[0],
                    PhoneNumbers = c[1] == null ? new ContactPhoneNumber[0] : new[] { new ContactPhoneNumber { PhoneNumber = c[1] } },
                    EmailAddresses = c[2] == null ? new ContactEmailAddress[0] : new[] { new ContactEmailAddress { EmailAddress = c[2] } }
                }).ToList();
            ContactsSearchEventArgs e = new ContactsSearchEventArgs { Results = found, State = state };
            Host.Current.Post(() => SearchCompleted?.Invoke(this, e));
        }
    }
}

namespace Microsoft.Phone
{
    public static class PictureDecoder
    {
        /// <summary>
        /// The phone decodes the JPEG stream; this stub ignores the stream and returns an empty
        /// bitmap.
        /// </summary>
        public static WriteableBitmap DecodeJpeg(Stream source) { return new WriteableBitmap(); }
    }
}

namespace Microsoft.Phone.Controls
{
    public class Pivot : Selector
    {
        public object Title { get; set; }

        /// <summary>Only the selected item is on screen.</summary>
        internal override IEnumerable<UIElement> ShownChildren
        {
            get
            {
                if (SelectedIndex < 0 && Items.Count > 0) SelectedIndex = 0;
                if (SelectedItem is UIElement) yield return (UIElement)SelectedItem;
            }
        }
    }

    public class PivotItem : ContentControl
    {
        public object Header { get; set; }
    }

    public class ToggleSwitch : ContentControl
    {
        bool? isChecked = false;
        public object Header { get; set; }
        public event EventHandler<RoutedEventArgs> Checked;
        public event EventHandler<RoutedEventArgs> Unchecked;

        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                if (value == true) Checked?.Invoke(this, new RoutedEventArgs());
                else Unchecked?.Invoke(this, new RoutedEventArgs());
            }
        }
    }

    public class ListPicker : Selector
    {
        public object Header { get; set; }
        public DataTemplate FullModeItemTemplate { get; set; }

        /// <summary>A picker always has an item chosen once it has items, as the toolkit's does.</summary>
        internal override void ResetSelection()
        {
            base.ResetSelection();
            if (Items.Count > 0) SelectedIndex = 0;
        }
    }

    [ContentProperty("Items")]
    public class ContextMenu : FrameworkElement
    {
        public Collection<MenuItem> Items { get; } = new Collection<MenuItem>();
        internal override IEnumerable<UIElement> VisualChildren { get { return Items; } }
    }

    public class MenuItem : Control
    {
        public object Header { get; set; }
        public event RoutedEventHandler Click;
        internal void RaiseClick() { Click?.Invoke(this, new RoutedEventArgs()); }
    }

    /// <summary>Keeps a template's context menu on its element, so the host can open it.</summary>
    public static class ContextMenuService
    {
        public static void SetContextMenu(DependencyObject element, ContextMenu value)
        {
            ((FrameworkElement)element).ContextMenu = value;
            ((FrameworkElement)element).Adopt(value);
        }

        public static ContextMenu GetContextMenu(DependencyObject element) { return (ContextMenu)((FrameworkElement)element).ContextMenu; }
    }
}
