// Part of the stand-in phone host: the phone that runs one start of the app. It creates App,
// raises Launching and navigates the frame, keeps the one UI thread's queue and the clock that
// timers and storyboards tick on, and carries out the commands listed in the README, printing what
// the phone shows. The Phone class starts each run in a fresh load context, as a phone starts a new
// process.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace PhoneHost
{
    public sealed class Host
    {
        internal static Host Current;

        readonly StringBuilder output = new StringBuilder();
        readonly Queue<Action> queue = new Queue<Action>();
        readonly object gate = new object();
        readonly UiContext context;
        readonly Assembly app;
        int pendingOperations;
        Application application;
        Control focused;

        internal readonly IDictionary<string, object> State;
        internal readonly List<DispatcherTimer> Timers = new List<DispatcherTimer>();
        internal readonly List<Popup> Popups = new List<Popup>();
        internal readonly Dictionary<object, object> Theme = new Dictionary<object, object>();
        internal PhoneApplicationFrame Frame;
        internal long Now;

        /// <summary>Made by Phone inside the run's load context; the state bag outlives the run.</summary>
        public Host(IDictionary<string, object> state, string appAssembly)
        {
            Current = this;
            State = state;
            context = new UiContext(this);
            app = AssemblyLoadContext.GetLoadContext(typeof(Host).Assembly).LoadFromAssemblyName(new AssemblyName(appAssembly));
            AddTheme((bool)state["light"]);
        }

        public bool IsRunning { get; private set; }
        internal bool IsTrial { get { return (bool)State["trial"]; } }
        internal MessageBoxResult Answer { get { return (MessageBoxResult)Enum.Parse(typeof(MessageBoxResult), (string)State["answer"]); } }
        internal List<string[]> Tiles { get { return (List<string[]>)State["tiles"]; } }
        internal List<string[]> Contacts { get { return (List<string[]>)State["contacts"]; } }

        internal static string AppFile(string path)
        {
            return Path.Combine(Path.GetDirectoryName(Current.app.Location), path.TrimStart('/'));
        }

        /// <summary>Starts the app as the phone does: App, Launching, then the first page.</summary>
        public string Start(string uri)
        {
            return Run(() =>
            {
                IsRunning = true;
                Type type = app.GetTypes().First(t => typeof(Application).IsAssignableFrom(t));
                try { application = (Application)Activator.CreateInstance(type); }
                catch (TargetInvocationException e) { throw e.InnerException; }
                PhoneApplicationService.Current.RaiseLaunching();
                Frame.Navigate(new Uri(uri, UriKind.Relative));
            });
        }

        /// <summary>Carries out one command line and returns what the phone showed.</summary>
        public string Execute(string line)
        {
            return Run(() => Command(line.Trim()));
        }

        string Run(Action action)
        {
            output.Clear();
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                Guard(action);
                RunQueue();
            }
            finally { SynchronizationContext.SetSynchronizationContext(previous); }
            return output.ToString();
        }

        internal void Print(string line) { output.AppendLine(line); }

        internal void Post(Action action)
        {
            lock (gate)
            {
                queue.Enqueue(action);
                Monitor.PulseAll(gate);
            }
        }

        internal void After(long milliseconds, Action action)
        {
            DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(milliseconds) };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                action();
            };
            timer.Start();
        }

        internal string TakeChoice()
        {
            Queue<string> choices = (Queue<string>)State["choices"];
            return choices.Count > 0 ? choices.Dequeue() : null;
        }

        internal void MoveFocus(Control control)
        {
            if (focused == control) return;
            Control old = focused;
            focused = control;
            if (old != null) old.RaiseLostFocus();
            control.RaiseGotFocus();
        }

        internal Type PageType(string path)
        {
            XElement xaml = XamlLoader.Read(app, path.TrimStart('/'));
            string cls = xaml == null ? null : (string)xaml.Attribute(XName.Get("Class", "http://schemas.microsoft.com/winfx/2006/xaml"));
            return cls == null ? null : app.GetType(cls);
        }

        /// <summary>Closing, as when the back key leaves the first page or the phone closes the app.</summary>
        internal void Close()
        {
            PhoneApplicationService.Current.RaiseClosing();
            Print("App closed");
            IsRunning = false;
        }

        /// <summary>Runs app code; an exception that escapes goes to Application.UnhandledException.</summary>
        void Guard(Action action)
        {
            try { action(); }
            catch (HostException e) { Print(e.Message); }
            catch (Exception e)
            {
                if (application != null && application.RaiseUnhandledException()) return;
                Print("App exit (" + e.GetType().FullName + (e.GetType().IsNestedPrivate ? "" : ": " + e.Message) + ")");
                IsRunning = false;
                lock (gate) queue.Clear();
            }
        }

        /// <summary>Runs the UI queue until nothing is pending; a working BackgroundWorker counts.</summary>
        void RunQueue()
        {
            while (IsRunning)
            {
                Action next;
                lock (gate)
                {
                    while (queue.Count == 0 && pendingOperations > 0) Monitor.Wait(gate, 30000);
                    if (queue.Count == 0) return;
                    next = queue.Dequeue();
                }
                Guard(next);
            }
        }

        /// <summary>
        /// Time here moves only on wait and hold: the clock jumps to each timer that falls due
        /// within the span, in due order, and the UI queue runs after each tick, so a timer never
        /// fires on its own as a phone's DispatcherTimer does in real time. E.g. at Now 0, wait
        /// 1000 with timers due at 300 and 800 fires them at 300, then at 800, and leaves Now at
        /// 1000.
        /// </summary>
        void Advance(long milliseconds)
        {
            long target = Now + milliseconds;
            while (IsRunning)
            {
                DispatcherTimer next = Timers.Where(t => t.Due <= target).OrderBy(t => t.Due).FirstOrDefault();
                if (next == null) break;
                Now = next.Due;
                Guard(next.Fire);
                RunQueue();
            }
            Now = target;
        }

        #region Commands

        void Command(string line)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            string rest = words.Length > 1 ? line.Substring(line.IndexOf(words[1], words[0].Length)) : "";
            if (!IsRunning)
            {
                Print("App is not running");
                return;
            }
            PhoneApplicationPage page = Frame.CurrentPage;
            switch (words[0])
            {
                case "tap": Tap(words[1], words.Length > 2 ? int.Parse(words[2]) : -1); break;
                case "menu": Menu(words[1], int.Parse(words[2]), line.Substring(line.IndexOf(words[3], line.IndexOf(words[2]) + words[2].Length))); break;
                case "bar": Bar(page, rest); break;
                // The whole text is assigned at once, so no key presses happen, where the phone's
                // keyboard changes a text box one key at a time.
                case "type": ((TextBox)Find(words[1])).Text = words.Length > 2 ? line.Substring(line.IndexOf(words[2], line.IndexOf(words[1]) + words[1].Length)) : ""; break;
                case "check": Check(Find(words[1]), words[2] == "on"); break;
                case "slide": ((RangeBase)Usable(Find(words[1]))).Value = double.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture); break;
                case "pick": ((Selector)Usable(Find(words[1]))).SelectedIndex = int.Parse(words[2]); break;
                case "hold": Hold(Find(words[1]), long.Parse(words[2])); break;
                case "wait": Advance(long.Parse(words[1])); break;
                case "back": Back(page); break;
                case "rotate": Rotate(page, words[1] == "landscape" ? PageOrientation.LandscapeLeft : PageOrientation.PortraitUp); break;
                // leave and return keep App and the page object alive, as for a dormant app; a
                // phone may also tombstone the app and rebuild it on return, which the stub never
                // does.
                case "leave":
                    page.NavigatedFrom(new System.Windows.Navigation.NavigationEventArgs());
                    PhoneApplicationService.Current.RaiseDeactivated();
                    Print("Deactivated");
                    break;
                case "return":
                    PhoneApplicationService.Current.RaiseActivated();
                    page.NavigatedTo(new System.Windows.Navigation.NavigationEventArgs());
                    Print("Activated");
                    break;
                case "close":
                    page.NavigatedFrom(new System.Windows.Navigation.NavigationEventArgs());
                    Close();
                    break;
                case "show": Show(page); break;
                default: Print("Unknown command " + words[0]); break;
            }
        }

        /// <summary>The named element of an open popup (topmost first) or of the page.</summary>
        FrameworkElement Find(string name)
        {
            foreach (UIElement root in Roots())
            {
                FrameworkElement found = Walk(root).OfType<FrameworkElement>().FirstOrDefault(e => e.Name == name);
                if (found != null) return found;
            }
            throw new HostException("No element " + name);
        }

        IEnumerable<UIElement> Roots()
        {
            for (int i = Popups.Count - 1; i >= 0; i--) yield return Popups[i];
            yield return Frame.CurrentPage;
        }

        /// <summary>The element, when it is on screen and enabled; otherwise the host says why.</summary>
        FrameworkElement Usable(FrameworkElement element)
        {
            if (!Roots().Any(r => Shown(r).Contains(element))) throw new HostException(element.Name + " is not on screen");
            Control control = element as Control;
            if (control != null && !control.IsEnabled) throw new HostException(element.Name + " is disabled");
            return element;
        }

        void Tap(string name, int index)
        {
            // A pivot's headers are always on screen; tapping one shows its item.
            PivotItem header = Find(name) as PivotItem;
            if (header != null && header.Parent is Pivot && Roots().Any(r => Shown(r).Contains((Pivot)header.Parent)))
            {
                ((Pivot)header.Parent).SelectedItem = header;
                return;
            }
            FrameworkElement element = Usable(Find(name));
            if (index < 0)
            {
                Press(element, 0);
                return;
            }
            ItemsControl list = element as ItemsControl;
            UIElement container = list != null ? Item(list, index) : Shown(element).OfType<ButtonBase>().ElementAtOrDefault(index);
            if (container == null) throw new HostException("No item " + index + " in " + name);
            ButtonBase button = Shown(container).OfType<ButtonBase>().FirstOrDefault();
            if (button != null) Press(button, 0);
            else
            {
                ((Selector)list).SelectedIndex = index;
                list.RaiseTap();
            }
        }

        /// <summary>A press held for some time, then released: what a finger does on an element.</summary>
        void Press(FrameworkElement element, long milliseconds)
        {
            element.RaiseMouseEnter();
            if (milliseconds > 0) Advance(milliseconds);
            ToggleSwitch toggle = element as ToggleSwitch;
            if (element is ButtonBase) ((ButtonBase)element).OnClick();
            else if (toggle != null) toggle.IsChecked = toggle.IsChecked != true;
            else if (element is TextBox) ((TextBox)element).Focus();
            element.RaiseTap();
            element.RaiseLostMouseCapture();
            element.RaiseMouseLeave();
        }

        /// <summary>
        /// No Hold event is raised here however long the press lasts, and no context menu opens;
        /// the phone raises Hold when a finger rests on an element, while Menu here clicks a
        /// context menu entry without opening the menu.
        /// </summary>
        void Hold(FrameworkElement element, long milliseconds) { Press(Usable(element), milliseconds); }

        void Menu(string name, int index, string header)
        {
            ItemsControl list = (ItemsControl)Usable(Find(name));
            FrameworkElement owner = Walk(Item(list, index)).OfType<FrameworkElement>().First(e => e.ContextMenu != null);
            ContextMenuService.GetContextMenu(owner).Items.First(i => (string)i.Header == header).RaiseClick();
        }

        UIElement Item(ItemsControl list, int index)
        {
            List<UIElement> items = list.VisualChildren.ToList();
            if (index >= items.Count) throw new HostException("No item " + index + " in " + list.Name);
            return items[index];
        }

        void Check(FrameworkElement element, bool on)
        {
            Usable(element);
            if (element is ToggleSwitch) ((ToggleSwitch)element).IsChecked = on;
            else ((ToggleButton)element).IsChecked = on;
        }

        void Bar(PhoneApplicationPage page, string text)
        {
            IApplicationBar bar = page.ApplicationBar;
            if (bar == null || !bar.IsVisible) throw new HostException("The app bar is hidden");
            int index;
            ApplicationBarMenuItem item = int.TryParse(text, out index)
                ? bar.Buttons.Cast<ApplicationBarMenuItem>().ElementAtOrDefault(index)
                : bar.MenuItems.Cast<ApplicationBarMenuItem>().Concat(bar.Buttons.Cast<ApplicationBarMenuItem>()).FirstOrDefault(i => i.Text == text);
            if (item == null) throw new HostException("No app-bar entry " + text);
            if (!item.IsEnabled) throw new HostException(item.Text + " is disabled");
            item.RaiseClick();
        }

        void Back(PhoneApplicationPage page)
        {
            CancelEventArgs e = new CancelEventArgs();
            page.BackKeyPress(e);
            if (!e.Cancel) Frame.GoBack();
        }

        void Rotate(PhoneApplicationPage page, PageOrientation orientation)
        {
            if (!page.Allows(orientation)) Print("The page does not turn to " + orientation);
            else page.Rotate(orientation);
        }

        void Show(PhoneApplicationPage page)
        {
            Print("Page " + Frame.CurrentSource.OriginalString + " " + page.Orientation);
            foreach (UIElement root in Roots().Reverse())
            {
                if (root is Popup) Print("Popup");
                Describe(root, 1);
            }
            if (page.ApplicationBar != null && page.ApplicationBar.IsVisible)
            {
                Print("AppBar " + string.Join(" | ", page.ApplicationBar.Buttons.Cast<ApplicationBarMenuItem>().Select(b => b.Text)));
                if (page.ApplicationBar.IsMenuEnabled)
                    Print("Menu " + string.Join(" | ", page.ApplicationBar.MenuItems.Cast<ApplicationBarMenuItem>().Select(b => b.Text)));
            }
        }

        void Describe(UIElement element, int depth)
        {
            if (element.Visibility == Visibility.Collapsed) return;
            FrameworkElement framework = element as FrameworkElement;
            string text = null, note = "";
            if (element is TextBlock)
            {
                // A text coloured other than the theme's foreground shows its colour, e.g. a red phrase.
                text = ((TextBlock)element).Text;
                Brush brush = ((TextBlock)element).Foreground;
                if (brush != null && brush.ToString() != Theme["PhoneForegroundColor"].ToString()) note = " " + brush;
            }
            else if (element is TextBox) text = ((TextBox)element).Text;
            else if (element is ToggleSwitch) text = ((ToggleSwitch)element).Header + ": " + ((ToggleSwitch)element).Content + (((ToggleSwitch)element).IsChecked == true ? " [on]" : " [off]");
            else if (element is ToggleButton) text = ((ToggleButton)element).Content + (((ToggleButton)element).IsChecked == true ? " [x]" : " [ ]");
            else if (element is Pivot) text = string.Join(" | ", ((Pivot)element).Items.OfType<PivotItem>().Select(i => i == ((Pivot)element).SelectedItem ? "[" + i.Header + "]" : i.Header));
            else if (element is RangeBase && !(element is ProgressBar)) text = ((RangeBase)element).Value.ToString();
            else if (element is ContentControl) text = ((ContentControl)element).Content as string;
            if (framework != null && (framework.Name != null || !string.IsNullOrEmpty(text)))
            {
                Control control = element as Control;
                Print(new string(' ', depth * 2) + element.GetType().Name + (framework.Name != null ? " " + framework.Name : "")
                    + (text != null ? " \"" + text.Replace("\n", "\\n") + "\"" : "") + note + (control != null && !control.IsEnabled ? " (disabled)" : ""));
                depth++;
            }
            foreach (UIElement child in element.ShownChildren) Describe(child, depth);
        }

        #endregion

        /// <summary>Every element of a tree, in tree order.</summary>
        internal static IEnumerable<UIElement> Walk(UIElement root)
        {
            yield return root;
            foreach (UIElement child in root.VisualChildren)
                foreach (UIElement element in Walk(child)) yield return element;
        }

        /// <summary>The elements of a tree that are on screen.</summary>
        internal static IEnumerable<UIElement> Shown(UIElement root)
        {
            if (root.Visibility == Visibility.Collapsed) yield break;
            yield return root;
            foreach (UIElement child in root.ShownChildren)
                foreach (UIElement element in Shown(child)) yield return element;
        }

        /// <summary>
        /// Only these theme resources exist here, and the five text styles are empty TextBlock
        /// styles; the phone's theme has more resources, such as PhoneAccentBrush, and its text
        /// styles set a font, size and colour.
        /// </summary>
        void AddTheme(bool light)
        {
            Color foreground = light ? Color.FromArgb(0xDE, 0, 0, 0) : Colors.White;
            Theme["PhoneForegroundColor"] = foreground;
            Theme["PhoneForegroundBrush"] = new SolidColorBrush(foreground);
            Theme["PhoneBackgroundBrush"] = new SolidColorBrush(light ? Colors.White : Colors.Black);
            Theme["PhoneFontFamilyNormal"] = new FontFamily("Segoe WP");
            Theme["PhoneFontSizeNormal"] = 20.0;
            Theme["PhoneFontSizeLarge"] = 32.0;
            foreach (string style in new[] { "Normal", "Title1", "Title2", "Large", "Subtle" })
                Theme["PhoneText" + style + "Style"] = new Style { TargetType = typeof(TextBlock) };
        }

        /// <summary>What the phone answers to a command it cannot carry out; the app goes on.</summary>
        sealed class HostException : Exception
        {
            public HostException(string message) : base(message) { }
        }

        /// <summary>
        /// The UI thread's synchronization context: posts go to the queue, and a BackgroundWorker or
        /// service call that is still working keeps the queue pending.
        /// </summary>
        sealed class UiContext : SynchronizationContext
        {
            readonly Host host;
            public UiContext(Host host) { this.host = host; }
            public override void Post(SendOrPostCallback d, object state) { host.Post(() => d(state)); }
            public override void Send(SendOrPostCallback d, object state) { d(state); }
            public override SynchronizationContext CreateCopy() { return this; }

            public override void OperationStarted()
            {
                lock (host.gate) host.pendingOperations++;
            }

            public override void OperationCompleted()
            {
                lock (host.gate)
                {
                    host.pendingOperations--;
                    Monitor.PulseAll(host.gate);
                }
            }
        }
    }
}
