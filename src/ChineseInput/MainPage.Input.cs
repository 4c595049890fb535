/*
 * Builds the on-screen input behaviour of the main page. Key clicks either insert their label
 * straight into the text area or append it to the shared Input string. Appending starts a
 * BackgroundWorker that looks up candidates for the current mode into Result, and Show_Result then
 * fills the fixed candidate slots. A separate routine lays out the Assoc words as wrapping rows of
 * buttons. Key_0/1/2_Dictionary hold the keys by index 0 to 9, and every key-wide operation walks
 * those three maps. Async_GetResults_Initialize must run before any key handler touches
 * Async_GetResults.
 */
namespace ChineseInput
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using Microsoft.Phone.Controls;
    using System.Windows.Ink;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;
    using Class;
    using System.Windows.Messaging;
    using Microsoft.Phone.Shell;
    using Microsoft.Xna.Framework.Audio;
    

    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// Lays the Assoc words out as rows of buttons in ResultsExt, each row followed by a
        /// 2-pixel separator line. Each word is 30 + 27 × its length wide, and a row takes words
        /// while the running total stays at or under 420 (portrait) or 600 (landscape). For
        /// example, two-character words are 84 wide: five of them total 420 and still fit in
        /// portrait, while a sixth would reach 504, so it starts the next row. The method only
        /// appends and leaves any children already in ResultsExt in place.
        /// </summary>
        private void Bulid_Assoc_Ext()
        {   
            // With no Assoc array the panel is neither resized nor filled; an empty array resizes
            // the panel but adds no rows.
            if (Assoc == null) return;
            if (this.Orientation == PageOrientation.PortraitUp)
            {
                ResultsExt_Panel.Width = 480;
                ResultsExt_Panel.Height = 409;
                for (int i = 0; i < Assoc.Length; i++)
                {
                    StackPanel Panel = new StackPanel();
                    Panel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                    Panel.HorizontalAlignment = HorizontalAlignment.Stretch;
                    Panel.VerticalAlignment = VerticalAlignment.Stretch;
                    // Running width of the row that starts at word i, compared against the limit
                    // before each button is added.
                    int Width = 0;
                    for (int j = i; j < Assoc.Length; j++)
                    {
                        // Width already includes the word under test when the limit is checked, so
                        // the word that overflows is not placed on this row, unless it is the row's
                        // first word and so stands on a row of its own.
                        Width = Width + 30 + 27 * Assoc[j].Length;
                        if (Width > 420 && j > i)
                        {
                            this.ResultsExt.Children.Add(Panel);
                            Rectangle r = new Rectangle();
                            r.Height = 2;
                            r.HorizontalAlignment = HorizontalAlignment.Stretch;
                            r.VerticalAlignment = VerticalAlignment.Top;
                            r.Fill = Class.Define.GetColorFromHexa("#FF3A393A");
                            this.ResultsExt.Children.Add(r);
                            // Setting i to j - 1 lets the outer loop's i++ land on j, so the word
                            // that overflowed becomes the first word of the next row.
                            i = j - 1;
                            break;
                        }
                        else
                        {
                            Button item = new Button();
                            item.Content = Assoc[j];
                            // Uses the same width formula as the running total, so the limit check
                            // matches the buttons' real combined width.
                            item.Width = 30 + 27 * Assoc[j].Length;
                            item.Height = 70;
                            item.Style = (Style)Application.Current.Resources["Button_Result"];
                            item.HorizontalAlignment = HorizontalAlignment.Left;
                            item.VerticalAlignment = VerticalAlignment.Stretch;
                            item.HorizontalContentAlignment = HorizontalAlignment.Center;
                            item.VerticalContentAlignment = VerticalAlignment.Center;
                            // Every association button shares one click handler, which reads the
                            // chosen word from the button itself.
                            item.Click += new RoutedEventHandler(InsertResult_Click);
                            item.BorderThickness = new Thickness(0);
                            item.Padding = new Thickness(0);
                            item.Margin = new Thickness(0);
                            item.FontFamily = new FontFamily("Segoe WP");
                            item.FontSize = 26.667;
                            Panel.Children.Add(item);
                        }
                        // Reached only when the word was placed. If the last word overflows
                        // instead, the break starts a new row holding just that word, and this
                        // check then closes that row.
                        if (j == Assoc.Length - 1)
                        {
                            this.ResultsExt.Children.Add(Panel);
                            Rectangle r = new Rectangle();
                            r.Height = 2;
                            r.HorizontalAlignment = HorizontalAlignment.Stretch;
                            r.VerticalAlignment = VerticalAlignment.Top;
                            r.Fill = Class.Define.GetColorFromHexa("#FF3A393A");
                            this.ResultsExt.Children.Add(r);
                            // Returning here stops the outer loop once the final row and its
                            // separator are added, so no empty trailing row is created.
                            return;
                        }
                    }
                }
            }
            else
            {
                // Landscape uses a wider, shorter panel and a 600 limit, so more words fit on each
                // row: seven two-character words total 588, and an eighth would reach 672.
                ResultsExt_Panel.Width = 660;
                ResultsExt_Panel.Height = 329;
                for (int i = 0; i < Assoc.Length; i++)
                {
                    StackPanel Panel = new StackPanel();
                    Panel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                    Panel.HorizontalAlignment = HorizontalAlignment.Stretch;
                    Panel.VerticalAlignment = VerticalAlignment.Stretch;
                    int Width = 0;
                    for (int j = i; j < Assoc.Length; j++)
                    {
                        Width = Width + 30 + 27 * Assoc[j].Length;
                        // Same overflow rule as portrait, including the exception for a row's
                        // first word.
                        if (Width > 600 && j > i)
                        {
                            this.ResultsExt.Children.Add(Panel);
                            Rectangle r = new Rectangle();
                            r.Height = 2;
                            r.HorizontalAlignment = HorizontalAlignment.Stretch;
                            r.VerticalAlignment = VerticalAlignment.Top;
                            r.Fill = Class.Define.GetColorFromHexa("#FF3A393A");
                            this.ResultsExt.Children.Add(r);
                            i = j - 1;
                            break;
                        }
                        else
                        {
                            Button item = new Button();
                            item.Content = Assoc[j];
                            item.Width = 30 + 27 * Assoc[j].Length;
                            item.Height = 70;
                            item.Style = (Style)Application.Current.Resources["Button_Result"];
                            item.HorizontalAlignment = HorizontalAlignment.Left;
                            item.VerticalAlignment = VerticalAlignment.Stretch;
                            item.HorizontalContentAlignment = HorizontalAlignment.Center;
                            item.VerticalContentAlignment = VerticalAlignment.Center;
                            item.Click += new RoutedEventHandler(InsertResult_Click);
                            item.BorderThickness = new Thickness(0);
                            item.Padding = new Thickness(0);
                            item.Margin = new Thickness(0);
                            item.FontFamily = new FontFamily("Segoe WP");
                            item.FontSize = 26.667;
                            Panel.Children.Add(item);
                        }
                        if (j == Assoc.Length - 1)
                        {
                            this.ResultsExt.Children.Add(Panel);
                            Rectangle r = new Rectangle();
                            r.Height = 2;
                            r.HorizontalAlignment = HorizontalAlignment.Stretch;
                            r.VerticalAlignment = VerticalAlignment.Top;
                            r.Fill = Class.Define.GetColorFromHexa("#FF3A393A");
                            this.ResultsExt.Children.Add(r);
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Detaches every mode and shift handler this page may attach to a key. Removing a delegate
        /// that is not subscribed does nothing. A delegate built from the same method on this
        /// instance counts as equal, so a fresh delegate removes the one added earlier.
        /// InsertResult_Click is not in this list.
        /// </summary>
        private void RemoveAllEvent(Button button)
        {
            button.Click -= new RoutedEventHandler(Key_ToUpper_Click);
            button.Click -= new RoutedEventHandler(Key_ToLower_Click);
            button.Click -= new RoutedEventHandler(Key_Up_NextSmile_Click);
            button.Click -= new RoutedEventHandler(Key_Up_BackSmile_Click);
            button.Click -= new RoutedEventHandler(Key_Up_NextSymbols_Click);
            button.Click -= new RoutedEventHandler(Key_Up_BackSymbols_Click);
            button.Click -= new RoutedEventHandler(Key_Symbols_Click);
            button.Click -= new RoutedEventHandler(Key_Smile_Click);
            button.Click -= new RoutedEventHandler(Key_IME_Click);
            button.Click -= new RoutedEventHandler(English_Click);
            button.Click -= new RoutedEventHandler(CangJie_Click);
            button.Click -= new RoutedEventHandler(Quick_Click);
            button.Click -= new RoutedEventHandler(Cantonese_Click);
            button.Click -= new RoutedEventHandler(PinYin_Click);
            button.Click -= new RoutedEventHandler(WuBi_Click);
            button.Click -= new RoutedEventHandler(Boshiamy_Click);
        }
        /// <summary>
        /// Points every key's click at the handler for the current IME_Mode and first strips the
        /// previous one, so each key fires a single mode handler. Modes 4 and 5 both use
        /// PinYin_Click, and modes 7 and 8 both use Boshiamy_Click; the traditional or simplified
        /// split happens later, in the lookup. A mode outside 0 to 8 leaves Handler null, and
        /// adding null subscribes nothing, so the keys end with no mode handler.
        /// </summary>
        private void AssignEventHandler()
        {
            RoutedEventHandler Handler = null;
            if (IME_Mode == 0) Handler = new RoutedEventHandler(English_Click);
            if (IME_Mode == 1) Handler = new RoutedEventHandler(CangJie_Click);
            if (IME_Mode == 2) Handler = new RoutedEventHandler(Quick_Click);
            if (IME_Mode == 3) Handler = new RoutedEventHandler(Cantonese_Click);
            if (IME_Mode == 4) Handler = new RoutedEventHandler(PinYin_Click);
            if (IME_Mode == 5) Handler = new RoutedEventHandler(PinYin_Click);
            if (IME_Mode == 6) Handler = new RoutedEventHandler(WuBi_Click);
            if (IME_Mode == 7) Handler = new RoutedEventHandler(Boshiamy_Click);
            if (IME_Mode == 8) Handler = new RoutedEventHandler(Boshiamy_Click);
            // Indexes 0 to 9 are probed in each of the three key rows; an index a row lacks is
            // skipped.
            for (int i = 0; i < 10; i++)
            {
                if (Key_0_Dictionary.ContainsKey(i))
                {
                    RemoveAllEvent(Key_0_Dictionary[i]);
                    Key_0_Dictionary[i].Click += Handler;
                }

                if (Key_1_Dictionary.ContainsKey(i))
                {
                    RemoveAllEvent(Key_1_Dictionary[i]);
                    Key_1_Dictionary[i].Click += Handler;
                }

                if (Key_2_Dictionary.ContainsKey(i))
                {
                    RemoveAllEvent(Key_2_Dictionary[i]);
                    Key_2_Dictionary[i].Click += Handler;
                }
            }
        }
        /// <summary>
        /// Shows the candidate slots and fills them from Result, hiding the association panel. When
        /// there are more candidates than slots, the Next button takes the last slot. Portrait has
        /// room for eight: 8 results show all 8, while 9 results show the first 7 plus Next.
        /// Landscape has room for eleven: 11 results show all 11, while 12 show the first 10 plus
        /// Next.
        /// </summary>
        private void Show_Result()
        {
            Assoc_Panel.Visibility = Visibility.Collapsed;
            Results_Panel.Visibility = Visibility.Visible;

            if (Result != null)
            {
                this.Phase.Foreground = Application.Current.Resources["PhoneForegroundBrush"] as SolidColorBrush;
                // Every slot is hidden first, so slots left over from a longer earlier result do
                // not stay visible when fewer candidates come back.
                this.Result_0.Visibility = Visibility.Collapsed;
                this.Result_1.Visibility = Visibility.Collapsed;
                this.Result_2.Visibility = Visibility.Collapsed;
                this.Result_3.Visibility = Visibility.Collapsed;
                this.Result_4.Visibility = Visibility.Collapsed;
                this.Result_5.Visibility = Visibility.Collapsed;
                this.Result_6.Visibility = Visibility.Collapsed;
                this.Result_7.Visibility = Visibility.Collapsed;
                this.Result_8.Visibility = Visibility.Collapsed;
                this.Result_9.Visibility = Visibility.Collapsed;
                this.Result_10.Visibility = Visibility.Collapsed;
                this.Result_Next.Visibility = Visibility.Collapsed;

                if (this.Orientation == PageOrientation.PortraitUp)
                {
                    // Portrait removes the landscape left inset set below.
                    Results_Panel.Margin = new Thickness(0);
                    if (Result.Length > 8)
                    {
                        this.Result_Next.Visibility = Visibility.Visible;
                        for (int i = 0; i < 7; i++)
                        {
                            if (Results_Dictionary.ContainsKey(i))
                            {
                                Results_Dictionary[i].Content = Result[i];
                                Results_Dictionary[i].Visibility = Visibility.Visible;
                            }
                        }
                    }
                    else if (Result.Length == 8)
                    {
                        this.Result_Next.Visibility = Visibility.Collapsed;
                        for (int i = 0; i < 8; i++)
                        {
                            if (Results_Dictionary.ContainsKey(i))
                            {
                                Results_Dictionary[i].Content = Result[i];
                                Results_Dictionary[i].Visibility = Visibility.Visible;
                            }
                        }
                    }
                    else
                    {
                        this.Result_Next.Visibility = Visibility.Collapsed;
                        // Covers 0 to 7 results; an empty array leaves every slot hidden but keeps
                        // the normal text colour.
                        for (int i = 0; i < Result.Length; i++)
                        {
                            if (Results_Dictionary.ContainsKey(i))
                            {
                                Results_Dictionary[i].Content = Result[i];
                                Results_Dictionary[i].Visibility = Visibility.Visible;
                            }
                        }
                    }
                }
                else
                {
                    Results_Panel.Margin = new Thickness(34, 0, 0, 0);
                    // Landscape shifts the row 34 pixels right and uses the higher threshold of
                    // eleven slots.
                    if (Result.Length > 11)
                    {
                        this.Result_Next.Visibility = Visibility.Visible;
                        for (int i = 0; i < 10; i++)
                        {
                            if (Results_Dictionary.ContainsKey(i))
                            {
                                Results_Dictionary[i].Content = Result[i];
                                Results_Dictionary[i].Visibility = Visibility.Visible;
                            }
                        }
                    }
                    else if (Result.Length == 11)
                    {
                        this.Result_Next.Visibility = Visibility.Collapsed;
                        for (int i = 0; i < 11; i++)
                        {
                            if (Results_Dictionary.ContainsKey(i))
                            {
                                Results_Dictionary[i].Content = Result[i];
                                Results_Dictionary[i].Visibility = Visibility.Visible;
                            }
                        }
                    }
                    else
                    {
                        this.Result_Next.Visibility = Visibility.Collapsed;
                        // Covers 0 to 10 results.
                        for (int i = 0; i < Result.Length; i++)
                        {
                            if (Results_Dictionary.ContainsKey(i))
                            {
                                Results_Dictionary[i].Content = Result[i];
                                Results_Dictionary[i].Visibility = Visibility.Visible;
                            }
                        }
                    }
                }
            }
            else
            {
                // A null Result, which mode 0 always produces, turns the typed code red to show no
                // match. All slots are hidden as well.
                this.Phase.Foreground = Class.Define.GetColorFromHexa("#FFFF0000");
                this.Result_0.Visibility = Visibility.Collapsed;
                this.Result_1.Visibility = Visibility.Collapsed;
                this.Result_2.Visibility = Visibility.Collapsed;
                this.Result_3.Visibility = Visibility.Collapsed;
                this.Result_4.Visibility = Visibility.Collapsed;
                this.Result_5.Visibility = Visibility.Collapsed;
                this.Result_6.Visibility = Visibility.Collapsed;
                this.Result_7.Visibility = Visibility.Collapsed;
                this.Result_8.Visibility = Visibility.Collapsed;
                this.Result_9.Visibility = Visibility.Collapsed;
                this.Result_10.Visibility = Visibility.Collapsed;
                this.Result_Next.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Creates and wires the lookup worker. It must run before any key handler checks IsBusy or
        /// calls RunWorkerAsync on it.
        /// </summary>
        private void Async_GetResults_Initialize()
        {
            Async_GetResults = new BackgroundWorker();
            Async_GetResults.WorkerReportsProgress = false;
            Async_GetResults.WorkerSupportsCancellation = true;
            Async_GetResults.DoWork += new DoWorkEventHandler(Async_GetResults_DoWork);
            Async_GetResults.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Async_GetResults_Completed);
        }
        /// <summary>
        /// Coalesces keystrokes. The key handlers skip starting a lookup while one is running, so
        /// this checks whether Input moved on since the last lookup captured it. If Input changed
        /// and is not empty, the lookup runs again; otherwise the current Result is displayed.
        /// Typing "ab" quickly may run one lookup for "a" and then a second for "ab", with only the
        /// second shown.
        /// </summary>
        private void Async_GetResults_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            // Posting to the dispatcher puts this check after the lookup queued by DoWork, because
            // DoWork queued its work before returning.
            Dispatcher.BeginInvoke(() =>
            {
                if (Input != Input_Async && Input.Length > 0 && !Async_GetResults.IsBusy)
                {
                    Async_GetResults.RunWorkerAsync();
                }
                else
                {
                    Show_Result();
                }
            });
        }

        /// <summary>
        /// The worker thread does no lookup itself; it only queues one on the UI thread through the
        /// dispatcher, so Input, Result and the dictionaries are read and written there.
        /// Input_Async records which Input the Result belongs to, which is what the completion
        /// check compares against.
        /// </summary>
        private void Async_GetResults_DoWork(object sender, DoWorkEventArgs e)
        {
            Dispatcher.BeginInvoke(() =>
            {
                Input_Async = Input;
                if (IME_Mode == 0) Result = null;
                // CangJie and Quick look up a key form converted by Convect.ToKey, while the other
                // modes pass the raw key text.
                if (IME_Mode == 1) Result = CangJie.Result(Convect.ToKey(Input)); 
                if (IME_Mode == 2) Result = Quick.Result(Convect.ToKey(Input));
                if (IME_Mode == 3) Result = Cantonese.Result(Input);
                if (IME_Mode == 4) Result = PinYin_TC.Result(Input);
                if (IME_Mode == 5) Result = PinYin_SC.Result(Input);
                if (IME_Mode == 6) Result = WuBi.Result(Input);
                if (IME_Mode == 7) Result = Boshiamy_TC.Result(Input);
                if (IME_Mode == 8) Result = Boshiamy_SC.Result(Input);
            });
        }

        /// <summary>
        /// English mode skips the lookup entirely: the key's label is inserted straight into
        /// TextArea, and the cursor is shown again. Afterwards RemoveBorder is shown and RedoBorder
        /// is hidden.
        /// </summary>
        private void English_Click(object sender, RoutedEventArgs e)
        {
            Effects.PlaySound(Setting.IsSoundEnabled, "Button");
            Effects.Vibrate(Setting.IsVibrateEnabled, Setting.VibrateStrength);
            string str = (string)((Button)sender).Content;
            Class.Control.Inset_TextBox(str, TextArea);
            Class.Control.ShowCursor_TextBox(TextArea);
            this.RemoveBorder.Visibility = Visibility.Visible;
            this.RedoBorder.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Appends the key label to the code being built and echoes it in Phase. A lookup starts
        /// only if none is running; a running one is caught up by the completion handler.
        /// </summary>
        private void CangJie_Click(object sender, RoutedEventArgs e)
        {
            Effects.PlaySound(Setting.IsSoundEnabled, "Button");
            Effects.Vibrate(Setting.IsVibrateEnabled, Setting.VibrateStrength);
            Input += (string)((Button)sender).Content;
            Phase.Text = Input;

            if (!Async_GetResults.IsBusy) Async_GetResults.RunWorkerAsync();
        }
        private void Quick_Click(object sender, RoutedEventArgs e)
        {
            Effects.PlaySound(Setting.IsSoundEnabled, "Button");
            Effects.Vibrate(Setting.IsVibrateEnabled, Setting.VibrateStrength);
            // Quick codes are at most two keys. A third key press throws the old code away and
            // starts over, so "ab" followed by "c" becomes "c".
            if (Input.Length == 2) Input = "";
            Input += (string)((Button)sender).Content;
            Phase.Text = Input;

            if (!Async_GetResults.IsBusy) Async_GetResults.RunWorkerAsync();
        }
        /// <summary>
        /// Same append-and-lookup flow as CangJie; the lookup step decides how the code is read.
        /// </summary>
        private void Cantonese_Click(object sender, RoutedEventArgs e)
        {
            Effects.PlaySound(Setting.IsSoundEnabled, "Button");
            Effects.Vibrate(Setting.IsVibrateEnabled, Setting.VibrateStrength);
            Input += (string)((Button)sender).Content;
            Phase.Text = Input;

            if (!Async_GetResults.IsBusy) Async_GetResults.RunWorkerAsync();
        }
        /// <summary>
        /// Serves both PinYin modes; DoWork picks the traditional or simplified table from
        /// IME_Mode.
        /// </summary>
        private void PinYin_Click(object sender, RoutedEventArgs e)
        {
            Effects.PlaySound(Setting.IsSoundEnabled, "Button");
            Effects.Vibrate(Setting.IsVibrateEnabled, Setting.VibrateStrength);
            Input += (string)((Button)sender).Content;
            Phase.Text = Input;

            if (!Async_GetResults.IsBusy) Async_GetResults.RunWorkerAsync();
        }
        /// <summary>
        /// Same append-and-lookup flow, feeding the WuBi table.
        /// </summary>
        private void WuBi_Click(object sender, RoutedEventArgs e)
        {
            Effects.PlaySound(Setting.IsSoundEnabled, "Button");
            Effects.Vibrate(Setting.IsVibrateEnabled, Setting.VibrateStrength);
            Input += (string)((Button)sender).Content;
            Phase.Text = Input;

            if (!Async_GetResults.IsBusy) Async_GetResults.RunWorkerAsync();
        }
        /// <summary>
        /// Serves both Boshiamy modes; DoWork chooses the traditional or simplified table.
        /// </summary>
        private void Boshiamy_Click(object sender, RoutedEventArgs e)
        {
            Effects.PlaySound(Setting.IsSoundEnabled, "Button");
            Effects.Vibrate(Setting.IsVibrateEnabled, Setting.VibrateStrength);
            Input += (string)((Button)sender).Content;
            Phase.Text = Input;

            if (!Async_GetResults.IsBusy) Async_GetResults.RunWorkerAsync();
        }
        /// <summary>
        /// Shift on: swaps Key_Up's handler so its next press runs Key_ToLower_Click, then
        /// uppercases every key label. Handlers insert or append Content, so the label's case is
        /// the case of the text entered.
        /// </summary>
        private void Key_ToUpper_Click(object sender, RoutedEventArgs e)
        {
            Effects.PlaySound(Setting.IsSoundEnabled, "Special");
            Effects.Vibrate(Setting.IsVibrateEnabled, Setting.VibrateStrength);
            Key_Up.Click -= new RoutedEventHandler(Key_ToUpper_Click);
            Key_Up.Click += new RoutedEventHandler(Key_ToLower_Click);
            for (int i = 0; i < 10; i++)
            {
                if (Key_0_Dictionary.ContainsKey(i))
                {
                    // Content is read through ToString, so a key whose Content is not text gets
                    // its string form written back.
                    Key_0_Dictionary[i].Content = Key_0_Dictionary[i].Content.ToString().ToUpper();
                }
                if (Key_1_Dictionary.ContainsKey(i))
                {
                    Key_1_Dictionary[i].Content = Key_1_Dictionary[i].Content.ToString().ToUpper();
                }
                if (Key_2_Dictionary.ContainsKey(i))
                {
                    Key_2_Dictionary[i].Content = Key_2_Dictionary[i].Content.ToString().ToUpper();
                }
            }
        }
        /// <summary>
        /// Shift off: the mirror of Key_ToUpper_Click. It swaps Key_Up back and lowercases every
        /// key label.
        /// </summary>
        private void Key_ToLower_Click(object sender, RoutedEventArgs e)
        {
            Effects.PlaySound(Setting.IsSoundEnabled, "Special");
            Effects.Vibrate(Setting.IsVibrateEnabled, Setting.VibrateStrength);
            Key_Up.Click -= new RoutedEventHandler(Key_ToLower_Click);
            Key_Up.Click += new RoutedEventHandler(Key_ToUpper_Click);
            for (int i = 0; i < 10; i++)
            {
                if (Key_0_Dictionary.ContainsKey(i))
                {
                    Key_0_Dictionary[i].Content = Key_0_Dictionary[i].Content.ToString().ToLower();
                }
                if (Key_1_Dictionary.ContainsKey(i))
                {
                    Key_1_Dictionary[i].Content = Key_1_Dictionary[i].Content.ToString().ToLower();
                }
                if (Key_2_Dictionary.ContainsKey(i))
                {
                    Key_2_Dictionary[i].Content = Key_2_Dictionary[i].Content.ToString().ToLower();
                }
            }
        }
        /// <summary>
        /// Restores the default key font size, the same 26.667 used for the association buttons.
        /// </summary>
        private void ResetFontSize()
        {
            for (int i = 0; i < 10; i++)
            {
                if (Key_0_Dictionary.ContainsKey(i)) Key_0_Dictionary[i].FontSize = 26.667;
                if (Key_1_Dictionary.ContainsKey(i)) Key_1_Dictionary[i].FontSize = 26.667;
                if (Key_2_Dictionary.ContainsKey(i)) Key_2_Dictionary[i].FontSize = 26.667;
            }
        }
        /// <summary>
        /// Applies one font size to every key in the three rows, skipping indexes a row does not
        /// have.
        /// </summary>
        private void SetFontSize(double fontsize)
        {
            for (int i = 0; i < 10; i++)
            {
                if (Key_0_Dictionary.ContainsKey(i)) Key_0_Dictionary[i].FontSize = fontsize;
                if (Key_1_Dictionary.ContainsKey(i)) Key_1_Dictionary[i].FontSize = fontsize;
                if (Key_2_Dictionary.ContainsKey(i)) Key_2_Dictionary[i].FontSize = fontsize;
            }
        }
        /// <summary>
        /// Like AssignEventHandler, but with a handler the caller supplies. Only handlers named in
        /// RemoveAllEvent are stripped later, so a handler passed here that is not on that list
        /// stays attached after the next reassignment.
        /// </summary>
        private void SetHandler(RoutedEventHandler handler)
        {
            for (int i = 0; i < 10; i++)
            {
                if (Key_0_Dictionary.ContainsKey(i))
                {
                    RemoveAllEvent(Key_0_Dictionary[i]);
                    Key_0_Dictionary[i].Click += handler;
                }

                if (Key_1_Dictionary.ContainsKey(i))
                {
                    RemoveAllEvent(Key_1_Dictionary[i]);
                    Key_1_Dictionary[i].Click += handler;
                }

                if (Key_2_Dictionary.ContainsKey(i))
                {
                    RemoveAllEvent(Key_2_Dictionary[i]);
                    Key_2_Dictionary[i].Click += handler;
                }
            }
        }
       
    }
}
