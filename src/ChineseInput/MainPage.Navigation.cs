/*
 * Sets up the main input page. The constructor wires handlers for the keyboard keys, candidate
 * buttons, emoji tabs and text area, and fills lookup dictionaries that map small integer indexes
 * to key buttons, result buttons and IME names. When the system light theme is active, it also
 * restyles the keys. On arrival, the page restores its text and IME mode from record 0 of
 * "Temp.fdb", applies the orientation lock settings and, on first run, offers the tips popup. On
 * leaving, it hands the text to App. The back key closes open overlays one layer at a time before
 * asking to quit, and a one-shot timer fades the title out and enlarges the text area.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Microsoft.Phone.Controls;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using System.Windows.Interop;
using System.Windows.Resources;
using ChineseInput.BingTranslator;
using FileDbNs;
using System.Windows.Navigation;
using System.Windows.Markup;
using System.Windows.Browser;

namespace ChineseInput
{
    public partial class MainPage : PhoneApplicationPage
    {
        public MainPage()
        {
            // InitializeComponent must run first, because the named XAML controls used below are
            // only assigned inside it; subscribing before it would dereference null fields.
            InitializeComponent();
            // The text area's size and focus events are hooked here, before any of the keyboard
            // wiring.
            TextArea.SizeChanged += new SizeChangedEventHandler(TextArea_SizeChanged);
            TextArea.GotFocus +=new RoutedEventHandler(TextArea_GotFocus);
            TextArea.LostFocus += new RoutedEventHandler(TextArea_LostFocus);

            // Key_Comma and Key_Footstop share English_Click rather than having their own
            // handlers, so that handler receives the pressed button as sender.
            Key_Up.Click += new RoutedEventHandler(Key_ToUpper_Click);
            Key_Symbols.Click += new RoutedEventHandler(Key_Symbols_Click);
            Key_Smile.Click += new RoutedEventHandler(Key_Smile_Click);
            Key_IME.Click += new RoutedEventHandler(Key_IME_Click);
            Key_Space.Click += new RoutedEventHandler(Key_Space_Click);
            Key_Enter.Click += new RoutedEventHandler(Key_Enter_Click);
            Key_Comma.Click += new RoutedEventHandler(English_Click);
            Key_Footstop.Click += new RoutedEventHandler(English_Click);
            Result_Next.Click += new RoutedEventHandler(Result_Next_Click);
            Result_Back.Click += new RoutedEventHandler(Result_Back_Click);

            // Row 0 of the keyboard is indexed 0 to 9, row 1 also 0 to 9, row 2 only 0 to 6 and
            // the special keys 0 to 8. Code that loops over these rows must allow for the
            // differing sizes.
            Key_0_Dictionary.Add(0, Key_0_0);
            Key_0_Dictionary.Add(1, Key_0_1);
            Key_0_Dictionary.Add(2, Key_0_2);
            Key_0_Dictionary.Add(3, Key_0_3);
            Key_0_Dictionary.Add(4, Key_0_4);
            Key_0_Dictionary.Add(5, Key_0_5);
            Key_0_Dictionary.Add(6, Key_0_6);
            Key_0_Dictionary.Add(7, Key_0_7);
            Key_0_Dictionary.Add(8, Key_0_8);
            Key_0_Dictionary.Add(9, Key_0_9);

            Key_1_Dictionary.Add(0, Key_1_0);
            Key_1_Dictionary.Add(1, Key_1_1);
            Key_1_Dictionary.Add(2, Key_1_2);
            Key_1_Dictionary.Add(3, Key_1_3);
            Key_1_Dictionary.Add(4, Key_1_4);
            Key_1_Dictionary.Add(5, Key_1_5);
            Key_1_Dictionary.Add(6, Key_1_6);
            Key_1_Dictionary.Add(7, Key_1_7);
            Key_1_Dictionary.Add(8, Key_1_8);
            Key_1_Dictionary.Add(9, Key_1_9);

            Key_2_Dictionary.Add(0, Key_2_0);
            Key_2_Dictionary.Add(1, Key_2_1);
            Key_2_Dictionary.Add(2, Key_2_2);
            Key_2_Dictionary.Add(3, Key_2_3);
            Key_2_Dictionary.Add(4, Key_2_4);
            Key_2_Dictionary.Add(5, Key_2_5);
            Key_2_Dictionary.Add(6, Key_2_6);

            // Key_BackSpace is registered here for styling, but it gets no Click handler in this
            // constructor; its behaviour comes from the mouse and timer events wired further down.
            Key_Special_Dictionary.Add(0, Key_Up);
            Key_Special_Dictionary.Add(1, Key_BackSpace);
            Key_Special_Dictionary.Add(2, Key_Symbols);
            Key_Special_Dictionary.Add(3, Key_Comma);
            Key_Special_Dictionary.Add(4, Key_Smile);
            Key_Special_Dictionary.Add(5, Key_Space);
            Key_Special_Dictionary.Add(6, Key_IME);
            Key_Special_Dictionary.Add(7, Key_Footstop);
            Key_Special_Dictionary.Add(8, Key_Enter);

            // Eleven candidate buttons, indexed 0 to 10, all share InsertResult_Click, so the
            // handler has to tell them apart through its sender argument.
            Results_Dictionary.Add(0, Result_0);
            Results_Dictionary.Add(1, Result_1);
            Results_Dictionary.Add(2, Result_2);
            Results_Dictionary.Add(3, Result_3);
            Results_Dictionary.Add(4, Result_4);
            Results_Dictionary.Add(5, Result_5);
            Results_Dictionary.Add(6, Result_6);
            Results_Dictionary.Add(7, Result_7);
            Results_Dictionary.Add(8, Result_8);
            Results_Dictionary.Add(9, Result_9);
            Results_Dictionary.Add(10, Result_10);
            Result_0.Click += new RoutedEventHandler(InsertResult_Click);
            Result_1.Click += new RoutedEventHandler(InsertResult_Click);
            Result_2.Click += new RoutedEventHandler(InsertResult_Click);
            Result_3.Click += new RoutedEventHandler(InsertResult_Click);
            Result_4.Click += new RoutedEventHandler(InsertResult_Click);
            Result_5.Click += new RoutedEventHandler(InsertResult_Click);
            Result_6.Click += new RoutedEventHandler(InsertResult_Click);
            Result_7.Click += new RoutedEventHandler(InsertResult_Click);
            Result_8.Click += new RoutedEventHandler(InsertResult_Click);
            Result_9.Click += new RoutedEventHandler(InsertResult_Click);
            Result_10.Click += new RoutedEventHandler(InsertResult_Click);

            // Maps the integer IME mode to a name string; IME_Mode, restored as an int in
            // OnNavigatedTo, uses the same numbering, from 0 for English to 8 for Boshiamy_SC.
            IME_Dictionary.Add(0, "English");
            IME_Dictionary.Add(1, "CangJie");
            IME_Dictionary.Add(2, "Quick");
            IME_Dictionary.Add(3, "Cantonese");
            IME_Dictionary.Add(4, "PinYin_TC");
            IME_Dictionary.Add(5, "PinYin_SC");
            IME_Dictionary.Add(6, "WuBi");
            IME_Dictionary.Add(7, "Boshiamy_TC");
            IME_Dictionary.Add(8, "Boshiamy_SC");

            // Keys are the pivot item names as strings; WhatsApp_Btn_Click looks up each tab
            // button's Tag string in this dictionary, so the Tag values must match these keys
            // exactly.
            Emoji_Dictionary.Add("Emoji_PivotItem_S1",  Emoji_PivotItem_S1);
            Emoji_Dictionary.Add("Emoji_PivotItem_S2", Emoji_PivotItem_S2);
            Emoji_Dictionary.Add("Emoji_PivotItem_S3", Emoji_PivotItem_S3);
            Emoji_Dictionary.Add("Emoji_PivotItem_S4", Emoji_PivotItem_S4);
            Emoji_Dictionary.Add("Emoji_PivotItem_S5", Emoji_PivotItem_S5);

            Emoji_Dictionary.Add("Emoji_PivotItem_S6", Emoji_PivotItem_S6);
            Emoji_Dictionary.Add("Emoji_PivotItem_S7", Emoji_PivotItem_S7);
            Emoji_Dictionary.Add("Emoji_PivotItem_S8", Emoji_PivotItem_S8);
            Emoji_Dictionary.Add("Emoji_PivotItem_S9", Emoji_PivotItem_S9);
            Emoji_Dictionary.Add("Emoji_PivotItem_S10", Emoji_PivotItem_S10);

            // Each of the ten emoji sections has its own load button and its own handler, unlike
            // the tab buttons below, which share one handler.
            Emoji_S1_LoadBtn.Click += new RoutedEventHandler(Emoji_S1_LoadBtn_Click);
            Emoji_S2_LoadBtn.Click += new RoutedEventHandler(Emoji_S2_LoadBtn_Click);
            Emoji_S3_LoadBtn.Click += new RoutedEventHandler(Emoji_S3_LoadBtn_Click);
            Emoji_S4_LoadBtn.Click += new RoutedEventHandler(Emoji_S4_LoadBtn_Click);
            Emoji_S5_LoadBtn.Click += new RoutedEventHandler(Emoji_S5_LoadBtn_Click);

            Emoji_S6_LoadBtn.Click += new RoutedEventHandler(Emoji_S6_LoadBtn_Click);
            Emoji_S7_LoadBtn.Click += new RoutedEventHandler(Emoji_S7_LoadBtn_Click);
            Emoji_S8_LoadBtn.Click += new RoutedEventHandler(Emoji_S8_LoadBtn_Click);
            Emoji_S9_LoadBtn.Click += new RoutedEventHandler(Emoji_S9_LoadBtn_Click);
            Emoji_S10_LoadBtn.Click += new RoutedEventHandler(Emoji_S10_LoadBtn_Click);

            // All ten tab buttons share WhatsApp_Btn_Click, which chooses the pivot pages from the
            // button's Tag.
            WhatsApp_S1.Click += new RoutedEventHandler(WhatsApp_Btn_Click);
            WhatsApp_S2.Click += new RoutedEventHandler(WhatsApp_Btn_Click);
            WhatsApp_S3.Click += new RoutedEventHandler(WhatsApp_Btn_Click);
            WhatsApp_S4.Click += new RoutedEventHandler(WhatsApp_Btn_Click);
            WhatsApp_S5.Click += new RoutedEventHandler(WhatsApp_Btn_Click);
            WhatsApp_S6.Click += new RoutedEventHandler(WhatsApp_Btn_Click);
            WhatsApp_S7.Click += new RoutedEventHandler(WhatsApp_Btn_Click);
            WhatsApp_S8.Click += new RoutedEventHandler(WhatsApp_Btn_Click);
            WhatsApp_S9.Click += new RoutedEventHandler(WhatsApp_Btn_Click);
            WhatsApp_S10.Click += new RoutedEventHandler(WhatsApp_Btn_Click);

            // The tips popup is built once and kept closed; OnNavigatedTo opens it on first run,
            // and OnBackKeyPress closes it.
            popup = new Popup();
            popup.Child = new PopupTechnique();
            popup.IsOpen = false;

            Async_GetResults_Initialize();

            // The association, extended-results and both emoji panels start hidden. OnBackKeyPress
            // and the Result_Next and Result_Back handlers toggle them afterwards.
            Assoc_Panel.Visibility = Visibility.Collapsed;
            ResultsExt_Panel.Visibility = Visibility.Collapsed;
            Emoji_Panel.Visibility = Visibility.Collapsed;
            Emoji_Panel_2.Visibility = Visibility.Collapsed;

            // The remove and redo buttons clear and restore the text area; OnNavigatedTo decides
            // which of their borders is shown.
            TextArea_RemoveBtn.Click += new RoutedEventHandler(TextArea_RemoveBtn_Click);
            TextArea_ReDoBtn.Click += new RoutedEventHandler(TextArea_ReDoBtn_Click);

            TextArea.TextChanged +=new TextChangedEventHandler(TextArea_TextChanged);

            // Backspace uses a DispatcherTimer plus enter, leave and lost-capture mouse events
            // instead of a Click handler; BackSpace_DT_Count is the counter kept alongside that
            // timer.
            BackSpace_DT.Tick +=new EventHandler(BackSpace_DT_Tick);
            Key_BackSpace.MouseEnter +=new MouseEventHandler(Backspace_MouseEnter);
            Key_BackSpace.MouseLeave += new MouseEventHandler(Backspace_MouseLeave);
            Key_BackSpace.LostMouseCapture +=new MouseEventHandler(Backspace_LostMouseCapture);

            // The title timer is started immediately with a 5-second interval. Its tick handler
            // stops it in both branches, so it fires only once per page instance.
            TitleDisappear_DT.Interval = TimeSpan.FromSeconds(5);
            TitleDisappear_DT.Tick += new EventHandler(TitleDisappear_DT_Tick);
            TitleDisappear_DT.Start();
            
            // The translator completion handler is subscribed once here; the Translator client is
            // a field created with the page.
            Translator.TranslateCompleted += new EventHandler<TranslateCompletedEventArgs>(TranslateCompleted);

            AssignEventHandler();

            Appbar_Menu();

            // Light-theme pass: it shows TextAreaPin_W, swaps the backspace and shift styles for
            // their light variants, and paints the key, tab and title backgrounds white.
            if (true == ChineseInput.Class.Define.IsLightTheme())
            {
                TextAreaPin_W.Visibility = System.Windows.Visibility.Visible;
                Key_BackSpace.Style = Application.Current.Resources["Button_Backspace_light"] as Style;
                Key_Up.Style = Application.Current.Resources["Key_Up_light"] as Style;

                // The loop runs i from 0 to 9 to cover the two 10-entry rows. ContainsKey skips
                // indexes 7 to 9 in Key_2_Dictionary and 9 in Key_Special_Dictionary, which would
                // otherwise throw KeyNotFoundException.
                for (int i = 0; i < 10; i++)
                {
                    if (true == Key_0_Dictionary.ContainsKey(i))
                        Key_0_Dictionary[i].Background = ChineseInput.Class.Define.GetColorFromHexa("#FFFFFFFF");
                    if (true == Key_1_Dictionary.ContainsKey(i))
                        Key_1_Dictionary[i].Background = ChineseInput.Class.Define.GetColorFromHexa("#FFFFFFFF");
                    if (true == Key_2_Dictionary.ContainsKey(i))
                        Key_2_Dictionary[i].Background = ChineseInput.Class.Define.GetColorFromHexa("#FFFFFFFF");
                    if (true == Key_Special_Dictionary.ContainsKey(i))
                        Key_Special_Dictionary[i].Background = ChineseInput.Class.Define.GetColorFromHexa("#FFFFFFFF");

                }

                // The tab buttons and emoji title items are not in any dictionary, so each one is
                // set individually.
                WhatsApp_S1.Background = ChineseInput.Class.Define.GetColorFromHexa("#FFFFFFFF");
                WhatsApp_S2.Background = ChineseInput.Class.Define.GetColorFromHexa("#FFFFFFFF");
                WhatsApp_S3.Background = ChineseInput.Class.Define.GetColorFromHexa("#FFFFFFFF");
                WhatsApp_S4.Background = ChineseInput.Class.Define.GetColorFromHexa("#FFFFFFFF");
                WhatsApp_S5.Background = ChineseInput.Class.Define.GetColorFromHexa("#FFFFFFFF");
                WhatsApp_S6.Background = ChineseInput.Class.Define.GetColorFromHexa("#FFFFFFFF");
                WhatsApp_S7.Background = ChineseInput.Class.Define.GetColorFromHexa("#FFFFFFFF");
                WhatsApp_S8.Background = ChineseInput.Class.Define.GetColorFromHexa("#FFFFFFFF");
                WhatsApp_S9.Background = ChineseInput.Class.Define.GetColorFromHexa("#FFFFFFFF");
                WhatsApp_S10.Background = ChineseInput.Class.Define.GetColorFromHexa("#FFFFFFFF");

                Emoji_PivotItem_Title_1.Background = ChineseInput.Class.Define.GetColorFromHexa("#FFFFFFFF");
                Emoji_PivotItem_Title_2.Background = ChineseInput.Class.Define.GetColorFromHexa("#FFFFFFFF");
                Emoji_PivotItem_Title_3.Background = ChineseInput.Class.Define.GetColorFromHexa("#FFFFFFFF");
                Emoji_PivotItem_Title_4.Background = ChineseInput.Class.Define.GetColorFromHexa("#FFFFFFFF");
                Emoji_PivotItem_Title_5.Background = ChineseInput.Class.Define.GetColorFromHexa("#FFFFFFFF");
                Emoji_PivotItem_Title_6.Background = ChineseInput.Class.Define.GetColorFromHexa("#FFFFFFFF");
                Emoji_PivotItem_Title_7.Background = ChineseInput.Class.Define.GetColorFromHexa("#FFFFFFFF");
                Emoji_PivotItem_Title_8.Background = ChineseInput.Class.Define.GetColorFromHexa("#FFFFFFFF");
                Emoji_PivotItem_Title_9.Background = ChineseInput.Class.Define.GetColorFromHexa("#FFFFFFFF");
                Emoji_PivotItem_Title_10.Background = ChineseInput.Class.Define.GetColorFromHexa("#FFFFFFFF");
            }
        }

        /// <summary>
        /// Async_GetResults stays null until Async_GetResults_Initialize, called from the
        /// constructor, assigns it. CurrentPage is the extended-results page index, reset to 0 by
        /// Result_Next_Click.
        /// </summary>
        BackgroundWorker Async_GetResults = null;
        int CurrentPage = 0;
        Button MoreBtn = null;
        int BackSpace_DT_Count = 0;
        /// <summary>
        /// No Interval is set for BackSpace_DT in this constructor, unlike TitleDisappear_DT, which
        /// gets 5 seconds.
        /// </summary>
        DispatcherTimer BackSpace_DT = new DispatcherTimer();
        DispatcherTimer TitleDisappear_DT = new DispatcherTimer();
        LanguageServiceClient Translator = new LanguageServiceClient();

        /// <summary>
        /// Runs on every navigation to the page, including returns from other pages, so the text
        /// and IME state are reloaded each time.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // With the title visible, the scroll viewer is 210 high; without it, 272, the same
            // height the title timer sets in portrait once the title fades out.
            if (ApplicationTitle.Visibility == Visibility.Visible)
            {
                TextArea_ScrollViewer.Height = 210;
            }
            else
            {
                TextArea_ScrollViewer.Height = 272;
            }

            // Record 0 of "Temp.fdb" holds both the saved text (field "Value") and the IME mode
            // (field "IME"). The IME value is unboxed with an int cast.
            TextArea.Text = Database.GetData("Temp.fdb", 0, "Value").ToString();
            // Places the caret after the last character before the cursor helper runs, so editing
            // resumes at the end of the restored text.
            TextArea.SelectionStart = TextArea.Text.Length;
            ChineseInput.Class.Control.ShowCursor_TextBox(TextArea);
            IME_Mode = (int)Database.GetData("Temp.fdb", 0, "IME");
            // Check_IME runs before Select_IME, after IME_Mode has been loaded from the record.
            Check_IME();
            Select_IME();
            // With the lock on, OrientationLockStatus 0 selects portrait and any other value
            // selects landscape; with the lock off, both are allowed.
            if (true == Setting.OrientationLock)
            {
                if (0 == Setting.OrientationLockStatus)
                {
                    this.SupportedOrientations = SupportedPageOrientation.Portrait;
                }
                else
                {
                    this.SupportedOrientations = SupportedPageOrientation.Landscape;
                }
            }
            else
            {
                this.SupportedOrientations = SupportedPageOrientation.PortraitOrLandscape;
            }
            

            // The "│" character is stripped before the emptiness test, so a text consisting only
            // of that character, for example "│", counts as empty and shows the hint.
            if (true == String.IsNullOrEmpty(TextArea.Text.Replace("│", "")))
            {
                TextArea_Hint.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                TextArea_Hint.Visibility = System.Windows.Visibility.Collapsed;
                // With text present, the remove border is shown and the redo border hidden.
                RemoveBorder.Visibility = System.Windows.Visibility.Visible;
                RedoBorder.Visibility = System.Windows.Visibility.Collapsed;
            }

            // The first-run flag is cleared as soon as it is read, so the tips prompt appears only
            // on the first navigation ever. If the user presses OK, the popup stays open and the
            // app bar stays hidden.
            if (true == (bool)Database.GetData("FirstTime.fdb", 0, "Mode"))
            {
                popup.IsOpen = true;
                this.ApplicationBar.IsVisible = false;
                Database.UpdateRecord("FirstTime.fdb", 0, "Mode", false);

                MessageBoxResult result = MessageBox.Show("由於您是第一次使用此程式，我們強烈建議您先了解此程式的基本運作和功能。\n您確定要查看「使用小技巧」嗎？", "使用小技巧", MessageBoxButton.OKCancel);
                // On Cancel, the popup closes and the app bar returns, and a message tells the
                // user where to find the tips later.
                if (result == MessageBoxResult.Cancel)
                {
                    popup.IsOpen = false;
                    this.ApplicationBar.IsVisible = true;
                    Database.UpdateRecord("FirstTime.fdb", 0, "Mode", false);
                    MessageBox.Show("您日後可到 [功能表]＞[其他功能]＞[使用小技巧] 重新翻閱「使用小技巧」。", "使用小技巧", MessageBoxButton.OK);
                }
            }


        }

        /// <summary>
        /// Copies the current text to App.TextArea_Text whenever the page is left, so other pages
        /// can read it.
        /// </summary>
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            App.TextArea_Text = TextArea.Text;
        }

        /// <summary>
        /// Back presses are handled in priority order: emoji panels first, then the extended
        /// results, then the tips popup, and only when none of these is open the quit prompt. Each
        /// of the first three cancels the navigation.
        /// </summary>
        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            // The base handler runs before the checks below, and e.Cancel is set after it returns.
            base.OnBackKeyPress(e);

            if (Emoji_Panel.Visibility == Visibility.Visible || Emoji_Panel_2.Visibility == Visibility.Visible)
            {
                Emoji_Panel.Visibility = System.Windows.Visibility.Collapsed;
                Emoji_Panel_2.Visibility = System.Windows.Visibility.Collapsed;
                e.Cancel = true;
            }
            else if (ResultsExt_Panel.Visibility == Visibility.Visible)
            {
                // Closing the extended results restores the normal keyboard panel, mirroring
                // Result_Back_Click.
                ResultsExt_Panel.Visibility = System.Windows.Visibility.Collapsed;
                Results_Keyboard_Panel.Visibility = System.Windows.Visibility.Visible;
                e.Cancel = true;
            }
            else if (popup.IsOpen == true)
            {
                // Leaving the tips popup with the back key keeps the app open, tells the user
                // where the tips can be found again, and restores the app bar.
                e.Cancel = true;
                MessageBox.Show("您日後可到 [功能表]＞[其他功能]＞[使用小技巧] 重新翻閱使用技巧。", "使用小技巧", MessageBoxButton.OK);
                popup.IsOpen = false;
                this.ApplicationBar.IsVisible = true;
            }
            else
            {
                // On OK the app quits through App.Quit; on Cancel the back press is swallowed and
                // the page stays.
                MessageBoxResult result = MessageBox.Show("您是否確認退出中文輸入法+？\n(我們強烈建議您把程式保留到背景，以減少重載時間。)", "退出中文輸入法+", MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.Cancel)
                {
                    e.Cancel = true;
                }
                else
                {
                    App.Quit();
                }
            }
        }

        /// <summary>
        /// Fires once, five seconds after construction. In PortraitUp, the title fades out and the
        /// text area grows to 272. Any other orientation, including landscape, collapses the title
        /// at once and sets the height to 100.
        /// </summary>
        private void TitleDisappear_DT_Tick(object sender, EventArgs e)
        {
            ChineseInput.Class.Effects.FadeOutAndCollapse(ApplicationTitle);

            if (PageOrientation.PortraitUp == this.Orientation)
            {
                TextArea_ScrollViewer.Height = 272;
                TitleDisappear_DT.Stop();
            }
            else
            {
                ApplicationTitle.Visibility = System.Windows.Visibility.Collapsed;
                TextArea_ScrollViewer.Height = 100;
                TitleDisappear_DT.Stop();
            }
        }

        /// <summary>
        /// Button feedback plays first, and then the pivot selection follows from the button's Tag.
        /// </summary>
        private void WhatsApp_Btn_Click(object sender, RoutedEventArgs e)
        {
            ChineseInput.Class.Effects.PlaySound(Setting.IsSoundEnabled , "Button");
            ChineseInput.Class.Effects.Vibrate(Setting.IsVibrateEnabled , Setting.VibrateStrength);

            // A Tag not found in Emoji_Dictionary does nothing. Tags S1 to S4 pair the first pivot
            // with S6 to S9 on the second; any other key found, such as S5 or S6, falls through to
            // the S5 and S10 pair.
            if (true == Emoji_Dictionary.ContainsKey((string)((Button)sender).Tag))
            {
                if (Emoji_Dictionary[(string)((Button)sender).Tag] == Emoji_PivotItem_S1)
                {
                    Emoji_Pivot.SelectedItem = Emoji_PivotItem_S1;
                    Emoji_Pivot_2.SelectedItem = Emoji_PivotItem_S6;
                }
                else if (Emoji_Dictionary[(string)((Button)sender).Tag] == Emoji_PivotItem_S2)
                {
                    Emoji_Pivot.SelectedItem = Emoji_PivotItem_S2;
                    Emoji_Pivot_2.SelectedItem = Emoji_PivotItem_S7;
                }
                else if (Emoji_Dictionary[(string)((Button)sender).Tag] == Emoji_PivotItem_S3)
                {
                    Emoji_Pivot.SelectedItem = Emoji_PivotItem_S3;
                    Emoji_Pivot_2.SelectedItem = Emoji_PivotItem_S8;
                }
                else if (Emoji_Dictionary[(string)((Button)sender).Tag] == Emoji_PivotItem_S4)
                {
                    Emoji_Pivot.SelectedItem = Emoji_PivotItem_S4;
                    Emoji_Pivot_2.SelectedItem = Emoji_PivotItem_S9;
                }
                else
                {
                    Emoji_Pivot.SelectedItem = Emoji_PivotItem_S5;
                    Emoji_Pivot_2.SelectedItem = Emoji_PivotItem_S10;
                }
            }
        }

        /// <summary>
        /// Swaps the keyboard for the extended results panel and hides both emoji panels.
        /// CurrentPage is reset to 0 and old children are cleared before Bulid_ResultButtons_Ext
        /// rebuilds the buttons, so each opening starts at page 0 with no stale buttons.
        /// </summary>
        private void Result_Next_Click(object sender, RoutedEventArgs e)
        {
            Class.Effects.PlaySound(Setting.IsSoundEnabled, "Special");
            Class.Effects.Vibrate(Setting.IsVibrateEnabled, Setting.VibrateStrength);

            Results_Keyboard_Panel.Visibility = System.Windows.Visibility.Collapsed;
            ResultsExt_Panel.Visibility = System.Windows.Visibility.Visible;
            Emoji_Panel.Visibility = System.Windows.Visibility.Collapsed;
            Emoji_Panel_2.Visibility = System.Windows.Visibility.Collapsed;

            CurrentPage = 0;
            ResultsExt.Children.Clear();

            Bulid_ResultButtons_Ext();
            
        }

        /// <summary>
        /// Reverses Result_Next_Click by showing the keyboard panel again. ResultsExt children and
        /// CurrentPage are left as they are; the next opening resets them.
        /// </summary>
        private void Result_Back_Click(object sender, RoutedEventArgs e)
        {
            Class.Effects.PlaySound(Setting.IsSoundEnabled, "Special");
            Class.Effects.Vibrate(Setting.IsVibrateEnabled, Setting.VibrateStrength);

            Results_Keyboard_Panel.Visibility = System.Windows.Visibility.Visible;
            ResultsExt_Panel.Visibility = System.Windows.Visibility.Collapsed;
            Emoji_Panel.Visibility = System.Windows.Visibility.Collapsed;
            Emoji_Panel_2.Visibility = System.Windows.Visibility.Collapsed;

            
        }
    }
}
