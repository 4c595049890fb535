// Stand-in for the phone's page navigation (System.Windows.Navigation and the
// PhoneApplicationFrame/Page of Microsoft.Phone.Controls): the frame finds the page whose XAML is at
// the uri's path, creates it, passes the query, calls OnNavigatedFrom/OnNavigatedTo and raises
// Loaded. Navigation runs from the UI queue, as the phone's does.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;
using PhoneHost;

namespace System.Windows.Navigation
{
    /// <summary>
    /// This class carries nothing here, whereas the phone's NavigationEventArgs gives the Uri and
    /// the Content navigated to.
    /// </summary>
    public class NavigationEventArgs : EventArgs { }
    public delegate void NavigatedEventHandler(object sender, NavigationEventArgs e);

    public class NavigationFailedEventArgs : EventArgs
    {
        public NavigationFailedEventArgs(Exception exception) { Exception = exception; }
        public Exception Exception { get; }
    }
    public delegate void NavigationFailedEventHandler(object sender, NavigationFailedEventArgs e);

    public sealed class NavigationContext
    {
        internal NavigationContext(IDictionary<string, string> queryString) { QueryString = queryString; }
        public IDictionary<string, string> QueryString { get; }
    }

    public sealed class NavigationService
    {
        readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;
        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame) { this.frame = frame; }
        public bool Navigate(Uri source) { return frame.Navigate(source); }
        public void GoBack() { frame.GoBack(); }
    }
}

namespace Microsoft.Phone.Controls
{
    /// <summary>
    /// There are only three values here, where the phone's enum also has None, Landscape,
    /// PortraitDown and LandscapeRight.
    /// </summary>
    public enum PageOrientation { Portrait, PortraitUp, LandscapeLeft }
    public enum SupportedPageOrientation { Portrait, Landscape, PortraitOrLandscape }

    public class OrientationChangedEventArgs : EventArgs
    {
        public OrientationChangedEventArgs(PageOrientation orientation) { Orientation = orientation; }
        public PageOrientation Orientation { get; }
    }

    public class PhoneApplicationPage : Page
    {
        PageOrientation orientation = PageOrientation.PortraitUp;
        SupportedPageOrientation supported = SupportedPageOrientation.Portrait;

        public IApplicationBar ApplicationBar { get; set; }
        public event EventHandler<OrientationChangedEventArgs> OrientationChanged;

        /// <summary>A page shows upright until the host turns it; the XAML's "Portrait" means PortraitUp.</summary>
        public PageOrientation Orientation
        {
            get { return orientation; }
            set { orientation = value == PageOrientation.Portrait ? PageOrientation.PortraitUp : value; }
        }

        /// <summary>A page that no longer allows its orientation is turned, as the phone does.</summary>
        public SupportedPageOrientation SupportedOrientations
        {
            get { return supported; }
            set
            {
                supported = value;
                bool portrait = orientation == PageOrientation.PortraitUp;
                if (portrait && value == SupportedPageOrientation.Landscape) Host.Current.Post(() => Rotate(PageOrientation.LandscapeLeft));
                if (!portrait && value == SupportedPageOrientation.Portrait) Host.Current.Post(() => Rotate(PageOrientation.PortraitUp));
            }
        }

        internal bool Allows(PageOrientation value)
        {
            return supported == SupportedPageOrientation.PortraitOrLandscape
                || (supported == SupportedPageOrientation.Portrait) == (value == PageOrientation.PortraitUp);
        }

        internal void Rotate(PageOrientation value)
        {
            if (orientation == value || !Allows(value)) return;
            orientation = value;
            OrientationChanged?.Invoke(this, new OrientationChangedEventArgs(value));
        }

        protected virtual void OnNavigatedTo(NavigationEventArgs e) { }
        protected virtual void OnNavigatedFrom(NavigationEventArgs e) { }
        protected virtual void OnBackKeyPress(CancelEventArgs e) { }

        internal void NavigatedTo(NavigationEventArgs e) { OnNavigatedTo(e); }
        internal void NavigatedFrom(NavigationEventArgs e) { OnNavigatedFrom(e); }
        internal void BackKeyPress(CancelEventArgs e) { OnBackKeyPress(e); }
    }

    public class PhoneApplicationFrame : Frame
    {
        internal readonly List<KeyValuePair<Uri, PhoneApplicationPage>> BackStack = new List<KeyValuePair<Uri, PhoneApplicationPage>>();
        internal Uri CurrentSource;

        public PhoneApplicationFrame() { Host.Current.Frame = this; }

        public event NavigatedEventHandler Navigated;
        public event NavigationFailedEventHandler NavigationFailed;
        internal PhoneApplicationPage CurrentPage { get { return Content as PhoneApplicationPage; } }

        public bool Navigate(Uri source)
        {
            Host.Current.Post(() => Show(source));
            return true;
        }

        public void GoBack()
        {
            Host.Current.Post(Back);
        }

        void Show(Uri source)
        {
            string[] parts = source.OriginalString.Split(new[] { '?' }, 2);
            Type type = Host.Current.PageType(parts[0]);
            if (type == null)
            {
                NavigationFailedEventArgs failed = new NavigationFailedEventArgs(new InvalidOperationException("No XAML at " + parts[0]));
                NavigationFailed?.Invoke(this, failed);
                // The exception is rethrown whatever a handler did, because these args have no
                // Handled flag to mark it as dealt with, unlike the phone's.
                throw failed.Exception;
            }
            Dictionary<string, string> query = new Dictionary<string, string>();
            if (parts.Length > 1)
            {
                foreach (string pair in parts[1].Split('&'))
                {
                    string[] kv = pair.Split(new[] { '=' }, 2);
                    query[Uri.UnescapeDataString(kv[0])] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1]) : "";
                }
            }
            PhoneApplicationPage page;
            try { page = (PhoneApplicationPage)Activator.CreateInstance(type); }
            catch (System.Reflection.TargetInvocationException e) { throw e.InnerException; }
            page.NavigationService = new NavigationService(this);
            page.NavigationContext = new NavigationContext(query);
            PhoneApplicationPage old = CurrentPage;
            if (old != null)
            {
                old.NavigatedFrom(new NavigationEventArgs());
                BackStack.Add(new KeyValuePair<Uri, PhoneApplicationPage>(CurrentSource, old));
            }
            Arrive(page, source);
        }

        void Back()
        {
            PhoneApplicationPage old = CurrentPage;
            // Going back with an empty back stack closes the app in this stub, where the phone's
            // frame throws InvalidOperationException instead.
            if (BackStack.Count == 0)
            {
                Host.Current.Close();
                return;
            }
            KeyValuePair<Uri, PhoneApplicationPage> previous = BackStack[BackStack.Count - 1];
            BackStack.RemoveAt(BackStack.Count - 1);
            old.NavigatedFrom(new NavigationEventArgs());
            Arrive(previous.Value, previous.Key);
        }

        void Arrive(PhoneApplicationPage page, Uri source)
        {
            Content = page;
            CurrentSource = source;
            Host.Current.Print("Navigated " + source.OriginalString);
            NavigationEventArgs e = new NavigationEventArgs();
            Navigated?.Invoke(this, e);
            page.NavigatedTo(e);
            foreach (FrameworkElement element in Host.Walk(page).OfType<FrameworkElement>().ToList()) element.RaiseLoaded();
        }
    }
}
