/*
 * Builds and drives the candidate area and the edit keys of the input page. A tap on a candidate
 * button goes through InsertResult_Click, whether the button sits in the expanded grid built by
 * Bulid_ResultButtons_Ext or in the association row built by Show_Assoc. InsertResult_Click writes
 * the text into TextArea, fetches associations for the last character and hands them to
 * Show_Assoc. Show_Assoc either lays the associations out in one row or, when there are none,
 * clears the composition and restarts the Async_GetResults worker. Backspace runs on a timer:
 * pointer enter starts BackSpace_DT, its ticks delete at rising speed, and losing capture turns a
 * press with no ticks into a single delete.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Media;
using System.Windows.Resources;
using System.Windows.Shapes;

namespace ChineseInput
{
    public partial class MainPage : PhoneApplicationPage
    {

        #region "ResultsExt_Keyboard" 

        /// <summary>
        /// Lays out Result as rows of candidate buttons in ResultsExt, starting at row CurrentPage
        /// and going up to the next multiple of four rows before adding a "more" button. It appends
        /// without clearing ResultsExt, so earlier batches stay in place.
        /// </summary>
        private void Bulid_ResultButtons_Ext()
        {
            if (Result == null) return;
            int Start;
            // Portrait fits 7 candidates per row in a 480-wide panel, landscape 10 in a 660-wide
            // one.
            if (Orientation == PageOrientation.PortraitUp)
            {
                ResultsExt_Panel.Width = 480;
                ResultsExt_Panel.Height = 409;
                Start = 7;
            }
            else
            {
                ResultsExt_Panel.Width = 660;
                ResultsExt_Panel.Height = 329;
                Start = 10;
            }
            // Row count is rounded up: 30 results in portrait give 30 / 7 = 4, plus 1 for the
            // remainder of 2, so 5 rows.
            int total_page = Result.Length / Start;
            if (Result.Length % Start > 0) total_page++;
            for (int page = CurrentPage; page < total_page; page++)
            {
                //加入選字區
                StackPanel panel = new StackPanel();
                panel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                panel.HorizontalAlignment = HorizontalAlignment.Stretch;
                panel.VerticalAlignment = VerticalAlignment.Stretch;
                for (int i = 0; i < Start; i++)
                {
                    // Past the last result in a partial row, the row built so far and its divider
                    // are added and the method returns without advancing CurrentPage for that row.
                    // With 30 portrait results, row 4 holds results 28 and 29 and stops at i = 2.
                    if (i + page * Start >= Result.Length)
                        {
                            ResultsExt.Children.Add(panel);
                            Rectangle LastBord = new Rectangle();
                            LastBord.Height = 2;
                            LastBord.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                            LastBord.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                            LastBord.Fill = Class.Define.GetColorFromHexa("#FF3A393A");
                            ResultsExt.Children.Add(LastBord);
                        return;}
                    Button item = new Button();
                    // The candidate text is the button content; InsertResult_Click reads it back
                    // by casting Content to String.
                    item.Content = Result[i + page * Start];
                    item.Width = 60;
                    item.Height = 70;
                    item.Style = (Style)Application.Current.Resources["Button_Result"];
                    item.HorizontalAlignment = HorizontalAlignment.Left;
                    item.VerticalAlignment = VerticalAlignment.Stretch;
                    item.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    item.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                    item.Click += new RoutedEventHandler(InsertResult_Click);
                    item.BorderThickness = new Thickness(0);
                    item.Padding = new Thickness(0);
                    item.Margin = new Thickness(0);
                    item.FontFamily = new FontFamily("Segoe WP");
                    item.FontSize = 26.667;
                    panel.Children.Add(item);
                }
                //加入單列後顯示
                ResultsExt.Children.Add(panel);
                // A 2-pixel divider is added below each full row.
                Rectangle Bord = new Rectangle();
                Bord.Height = 2;
                Bord.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Bord.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                Bord.Fill = Class.Define.GetColorFromHexa("#FF3A393A");
                ResultsExt.Children.Add(Bord);

                // CurrentPage counts completed rows, so a later call resumes at the next row.
                CurrentPage++;
                // After every fourth completed row, unless it was the last, a "more" button ends
                // the batch. With 30 portrait results, rows 0 to 3 are built and CurrentPage is 4,
                // not 5, so the button appears. With 28 results CurrentPage reaches 4, equal to
                // total_page, and no button is added.
                if (CurrentPage % 4 == 0 && CurrentPage != total_page)
                {
                    MoreBtn = new Button();
                    MoreBtn.Content = "顯示更多...";
                    MoreBtn.Width = 180;
                    MoreBtn.Height = 70;
                    MoreBtn.HorizontalAlignment = HorizontalAlignment.Left;
                    MoreBtn.VerticalAlignment = VerticalAlignment.Stretch;
                    MoreBtn.Click += new RoutedEventHandler(BulidMore_ResultButtons_Click);
                    MoreBtn.Style = (Style)Application.Current.Resources["Button_Result"];
                    MoreBtn.BorderThickness = new Thickness(0);
                    MoreBtn.Padding = new Thickness(0);
                    MoreBtn.Margin = new Thickness(0);
                    MoreBtn.FontSize = 26.667;
                    MoreBtn.FontFamily = new FontFamily("Segoe WP");
                    ResultsExt.Children.Add(MoreBtn);
                    return;
                }
            }
        }

        /// <summary>
        /// Removes the button held in MoreBtn before building the next batch, so only one "more"
        /// button exists at a time.
        /// </summary>
        private void BulidMore_ResultButtons_Click(object sender, RoutedEventArgs e)
        {
            ResultsExt.Children.Remove(MoreBtn);
            Bulid_ResultButtons_Ext();
        }

        #endregion

        #region "Keyboard"

        /// <summary>
        /// Inserts a space at the caret of TextArea with sound and vibration. Like Enter and
        /// candidate insertion, it shows RemoveBorder and hides RedoBorder.
        /// </summary>
        private void Key_Space_Click(object sender, RoutedEventArgs e)
        {
            Class.Effects.PlaySound(Setting.IsSoundEnabled,"Space");
            Class.Effects.Vibrate(Setting.IsVibrateEnabled, Setting.VibrateStrength);
            Class.Control.Inset_TextBox(" ", TextArea);
            Class.Control.ShowCursor_TextBox(TextArea);
            RemoveBorder.Visibility = Visibility.Visible;
            RedoBorder.Visibility = Visibility.Collapsed;
        }

        private void Key_Enter_Click(object sender, RoutedEventArgs e)
        {
            Class.Effects.PlaySound(Setting.IsSoundEnabled, "Special");
            Class.Effects.Vibrate(Setting.IsVibrateEnabled, Setting.VibrateStrength);
            Class.Control.Inset_TextBox("\n", TextArea);
            Class.Control.ShowCursor_TextBox(TextArea);
            RemoveBorder.Visibility = Visibility.Visible;
            RedoBorder.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Handles taps on both expanded-grid candidates and association buttons, since both are
        /// wired to this handler.
        /// </summary>
        private void InsertResult_Click(object sender, RoutedEventArgs e)
        {
            Class.Effects.PlaySound(Setting.IsSoundEnabled, "Button");
            Class.Effects.Vibrate(Setting.IsVibrateEnabled, Setting.VibrateStrength);
            String str = (String)((Button)sender).Content;
            // For content longer than one character, the first character is skipped: "XYZ" inserts
            // "YZ" and looks up associations for "Z". Single-character content is inserted whole
            // and used as the lookup key.
            if (str.Length > 1)
            {
                Class.Control.Inset_TextBox(str.Substring(1, str.Length - 1), TextArea);
                Assoc = AssocClass.GetResult(str.Substring(str.Length - 1, 1));
            }
            else
            {
                Class.Control.Inset_TextBox(str, TextArea);
                Assoc = AssocClass.GetResult(str);
            }
            
            Class.Control.ShowCursor_TextBox(TextArea);
            RemoveBorder.Visibility = Visibility.Visible;
            RedoBorder.Visibility = Visibility.Collapsed;
            // Clearing Input ends the composition, so the next keystrokes start a new code.
            Input = "";
            Phase.Text = Input;
            Phase.Foreground = (Brush)Application.Current.Resources["PhoneForegroundBrush"];

            // Returns from the expanded grid to the keyboard view before the association row is
            // drawn.
            Results_Keyboard_Panel.Visibility = Visibility.Visible;
            ResultsExt_Panel.Visibility = Visibility.Collapsed;
            Show_Assoc();
        }

        /// <summary>
        /// While a code is being composed, backspace trims its last character and re-runs the
        /// lookup; otherwise it edits TextArea directly.
        /// </summary>
        private void BackSpace_Click()
        {
            Class.Effects.PlaySound(Setting.IsSoundEnabled, "Special");
            Class.Effects.Vibrate(Setting.IsVibrateEnabled, Setting.VibrateStrength);
            if (!String.IsNullOrEmpty(Input))
            {
                Input = Class.Control.RemoveLast(Input);
                Phase.Text = Input;
                // The worker is only started when idle; a call made while it is busy does not
                // queue another run.
                if (!Async_GetResults.IsBusy) Async_GetResults.RunWorkerAsync(); 
            }
            else
            {
                // With no composition, BackSpace_TextBox is called twice on TextArea before the
                // caret is shown again.
                Class.Control.BackSpace_TextBox(TextArea);
                Class.Control.BackSpace_TextBox(TextArea);
                Class.Control.ShowCursor_TextBox(TextArea);
            }
        }
        /// <summary>
        /// Calls BackSpace_TextBox DeleteCount + 1 times, so BackSpace_Click(6) makes seven calls.
        /// </summary>
        private void BackSpace_Click(int DeleteCount)
        {
            Class.Effects.PlaySound(Setting.IsSoundEnabled, "Special");
            Class.Effects.Vibrate(Setting.IsVibrateEnabled, Setting.VibrateStrength);
            Class.Control.BackSpace_TextBox(TextArea);
            for (int i = 0; i < DeleteCount; i++)
            {
                Class.Control.BackSpace_TextBox(TextArea);
            }
            Class.Control.ShowCursor_TextBox(TextArea);
        }

        /// <summary>
        /// Repeat logic for a held backspace; BackSpace_DT_Count counts ticks since the press and
        /// sets the speed.
        /// </summary>
        private void BackSpace_DT_Tick(object sender, EventArgs e)
        {
            BackSpace_DT_Count += 1;
            // A tick from a timer that is no longer enabled resets the count and restores the 400
            // ms first delay.
            if (!BackSpace_DT.IsEnabled)
            {
                BackSpace_DT.Stop();
                BackSpace_DT_Count = 0;
                BackSpace_DT.Interval = new TimeSpan(0, 0, 0, 0, 400);
                return;
            }
            // Holding backspace during composition clears the whole code on the first tick and
            // stops the timer instead of repeating.
            if (Input.Length > 0)
            {
                BackSpace_DT.Stop();
                Input = "";
                Phase.Text = Input;
                Phase.Foreground = (Brush)Application.Current.Resources["PhoneForegroundBrush"];
                if (!Async_GetResults.IsBusy) Async_GetResults.RunWorkerAsync();
            }
            else
            {
                // Ticks 1 to 29 repeat single deletes every 60 ms; the interval is reset and the
                // timer restarted only when the interval changes. With the 400 ms first delay, the
                // 30th tick comes at about 400 + 29 × 60 = 2140 ms.
                if (BackSpace_DT_Count > 0 && BackSpace_DT_Count < 30)
                {
                    if (BackSpace_DT.Interval != new TimeSpan(0, 0, 0, 0, 60))
                    { 
                        BackSpace_DT.Interval = new TimeSpan(0, 0, 0, 0, 60); BackSpace_DT.Stop(); BackSpace_DT.Start();
                    }
                    BackSpace_Click();
                }
                else
                {
                    // From the 30th tick on, each 150 ms tick makes the seven-call burst of
                    // BackSpace_Click(6).
                    if (BackSpace_DT.Interval != new TimeSpan(0, 0, 0, 0, 150))
                    { 
                        BackSpace_DT.Interval = new TimeSpan(0, 0, 0, 0, 150); BackSpace_DT.Stop(); BackSpace_DT.Start();
                    }
                    BackSpace_Click(6);
                }
            }
        }
        /// <summary>
        /// Pressing onto the key arms the timer with a 400 ms delay, so a short tap produces no
        /// tick.
        /// </summary>
        private void Backspace_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            BackSpace_DT.Interval = new TimeSpan(0, 0, 0, 0, 400);
            BackSpace_DT.Start();
        }

        /// <summary>
        /// Stops repeating when the pointer leaves the key; the tick count is left as is and reset
        /// in Backspace_LostMouseCapture.
        /// </summary>
        private void Backspace_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            BackSpace_DT.Stop();
        }

        private void Backspace_LostMouseCapture(object sender, System.Windows.Input.MouseEventArgs e)
        {
            BackSpace_DT.Stop();
            // A count of 0 means no tick fired, so the press was a tap and one plain delete is
            // done here. A held press already deleted during its ticks.
            if (BackSpace_DT_Count == 0) BackSpace_Click();
            BackSpace_DT_Count = 0;
        }

        #endregion

        #region "Assoc"
        /// <summary>
        /// Replaces the candidate row with association buttons for the last inserted character, or
        /// falls back to a fresh lookup when Assoc is null.
        /// </summary>
        private void Show_Assoc()
        {
            Assoc_Panel.Children.Clear();
            Assoc_Panel.Visibility = Visibility.Visible;
            Results_Panel.Visibility = Visibility.Collapsed;
            // All the page's fixed candidate buttons are hidden. The local Result_Next declared in
            // the loops below hides the page's Result_Next element by name, so that element stays
            // collapsed.
            Result_0.Visibility = Visibility.Collapsed;
            Result_1.Visibility = Visibility.Collapsed;
            Result_2.Visibility = Visibility.Collapsed;
            Result_3.Visibility = Visibility.Collapsed;
            Result_4.Visibility = Visibility.Collapsed;
            Result_5.Visibility = Visibility.Collapsed;
            Result_6.Visibility = Visibility.Collapsed;
            Result_7.Visibility = Visibility.Collapsed;
            Result_8.Visibility = Visibility.Collapsed;
            Result_9.Visibility = Visibility.Collapsed;
            Result_10.Visibility = Visibility.Collapsed;
            Result_Next.Visibility = Visibility.Collapsed;

            if (Assoc != null)
            {
                if (Orientation == PageOrientation.PortraitUp)
                {
                    Assoc_Panel.Margin = new Thickness(0, 0, 0, 0);

                    // Used sums button widths of 30 plus 27 per character against a 420-pixel
                    // budget in portrait.
                    int Used = 0;
                    for (int i = 0; i < Assoc.Length; i++)
                    {
                        Used += 30 + 27 * Assoc[i].Length;
                        // The item that overflows is taken back out of Used and replaced by a
                        // 60-wide "≫" button pushed right by the unused space. With lengths 2, 2,
                        // 2, 3, 2, widths 84, 84, 84 and 111 reach 363, and the next 84 gives 447
                        // > 420, so the margin is 57 and no further items are added.
                        if (Used > 420)
                        {
                            Used -= 30 + 27 * Assoc[i].Length;
                            Button Result_Next = new Button();
                            Result_Next.Content = "≫";
                            Result_Next.Width = 60;
                            Result_Next.Height = 70;
                            Result_Next.Style = (Style)Application.Current.Resources["Button_Result"];
                            Result_Next.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            Result_Next.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                            Result_Next.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            Result_Next.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                            Result_Next.Click += new RoutedEventHandler(Assoc_Next_Click);
                            Result_Next.BorderThickness = new Thickness(0);
                            Result_Next.Padding = new Thickness(0, -10, 0, 0);
                            Result_Next.Margin = new Thickness(420 - Used, 0, 0, 0);
                            Result_Next.FontFamily = new FontFamily("Segoe WP");
                            // The arrow glyph gets a larger font and a -10 top padding.
                            Result_Next.FontSize = 53.333333;
                            Assoc_Panel.Children.Add(Result_Next);
                            break;
                        }
                        // Item width matches the amount added to Used, so the layout sums and the
                        // real widths agree.
                        Button Result_Item = new Button();
                        Result_Item.Content = Assoc[i];
                        Result_Item.Width = 30 + 27 * Assoc[i].Length;
                        Result_Item.Height = 70;
                        Result_Item.Style = (Style)Application.Current.Resources["Button_Result"];
                        Result_Item.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        Result_Item.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                        Result_Item.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                        Result_Item.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                        Result_Item.Click += new RoutedEventHandler(InsertResult_Click);
                        Result_Item.BorderThickness = new Thickness(0);
                        Result_Item.Padding = new Thickness(0);
                        Result_Item.Margin = new Thickness(0);
                        Result_Item.FontFamily = new FontFamily("Segoe WP");
                        Result_Item.FontSize = 26.667;
                        Assoc_Panel.Children.Add(Result_Item);
                    }
                }
                else
                {
                    // Landscape uses a 600-pixel budget with a 34-pixel left offset; the layout is
                    // otherwise the same as in portrait.
                    Assoc_Panel.Margin = new Thickness(34, 0, 0, 0);

                    int Used = 0;
                    for (int i = 0; i < Assoc.Length; i++)
                    {
                        Used += 30 + 27 * Assoc[i].Length;
                        if (Used > 600)
                        {
                            Used -= 30 + 27 * Assoc[i].Length;
                            Button Result_Next = new Button();
                            Result_Next.Content = "≫";
                            Result_Next.Width = 60;
                            Result_Next.Height = 70;
                            Result_Next.Style = (Style)Application.Current.Resources["Button_Result"];
                            Result_Next.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            Result_Next.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                            Result_Next.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            Result_Next.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                            Result_Next.Click += new RoutedEventHandler(Assoc_Next_Click);
                            Result_Next.BorderThickness = new Thickness(0);
                            Result_Next.Padding = new Thickness(0, -10, 0, 0);
                            Result_Next.Margin = new Thickness(600 - Used, 0, 0, 0);
                            Result_Next.FontFamily = new FontFamily("Segoe WP");
                            Result_Next.FontSize = 53.333333;
                            Assoc_Panel.Children.Add(Result_Next);
                            break;
                        }
                        Button Result_Item = new Button();
                        Result_Item.Content = Assoc[i];
                        Result_Item.Width = 30 + 27 * Assoc[i].Length;
                        Result_Item.Height = 70;
                        Result_Item.Style = (Style)Application.Current.Resources["Button_Result"];
                        Result_Item.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        Result_Item.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                        Result_Item.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                        Result_Item.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                        Result_Item.Click += new RoutedEventHandler(InsertResult_Click);
                        Result_Item.BorderThickness = new Thickness(0);
                        Result_Item.Padding = new Thickness(0);
                        Result_Item.Margin = new Thickness(0);
                        Result_Item.FontFamily = new FontFamily("Segoe WP");
                        Result_Item.FontSize = 26.667;
                        Assoc_Panel.Children.Add(Result_Item);
                    }
                }
            }
            else
            {
                // With no associations, the composition is cleared, the normal result row is shown
                // and the lookup worker is started if idle.
                Input = "";
                Phase.Text = Input;
                Phase.Foreground = (Brush)Application.Current.Resources["PhoneForegroundBrush"];
                Assoc_Panel.Visibility = Visibility.Collapsed;
                Results_Panel.Visibility = Visibility.Visible;
                if (!Async_GetResults.IsBusy) Async_GetResults.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Opens the expanded panel for associations and hides both emoji panels. It clears
        /// ResultsExt so that Bulid_Assoc_Ext starts from an empty panel.
        /// </summary>
        private void Assoc_Next_Click(object sender, RoutedEventArgs e)
        {
            Emoji_Panel.Visibility = Visibility.Collapsed;
            Emoji_Panel_2.Visibility = Visibility.Collapsed;
            Results_Keyboard_Panel.Visibility = Visibility.Collapsed;
            ResultsExt_Panel.Visibility = Visibility.Visible;
            ResultsExt.Children.Clear();
            Bulid_Assoc_Ext();
        }
        #endregion
    }
}
