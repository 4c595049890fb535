/*
 * Switches the on-screen key grid between two emoticon pages, two symbol pages and the current
 * input method's layout, and moves to the next enabled input method. Key_Smile_Click and
 * Key_Symbols_Click work as toggles. The first press relabels the keys, sets the IsSmile/IsSymbols
 * flags, sends key presses to English_Click and turns Key_Up into a page-flip button. A second
 * press calls Select_IME to rebuild the input method layout. Key_Up is rewired on each flip:
 * RemoveAllEvent is called before the next or back handler is attached, so the two page handlers
 * alternate. Key_IME_Click clears pending input, advances and stores IME_Mode, then uses Check_IME
 * to skip modes that are not enabled in settings.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Windows.Media;
using System.IO.IsolatedStorage;
using System.Windows.Ink;
using System.Linq;
using Microsoft.Phone.Info;
using ChineseInput.Class;
using Microsoft.Phone.Tasks;

namespace ChineseInput
{
    public partial class MainPage : PhoneApplicationPage
    {
        #region 字符（笑脸等）事件
        /// <summary>CN:显示笑脸 / EN:Enable smile</summary>
        private void Key_Smile_Click(object sender, RoutedEventArgs e)
        {
            // Feedback runs before the branch, so it also plays when the press toggles back to the
            // input method.
            Effects.PlaySound(Setting.IsSoundEnabled, "Special");
            Effects.Vibrate(Setting.IsVibrateEnabled, Setting.VibrateStrength);
            // IsSmile is true only while an emoticon page is showing, so a second press takes the
            // else branch and restores the input method layout.
            if (IsSmile == false)
            {
                Key_0_0.Content = ";)";
                Key_0_1.Content = ":)";
                Key_0_2.Content = ":D";
                Key_0_3.Content = ":P";
                Key_0_4.Content = ":]";
                Key_0_5.Content = ":[";
                Key_0_6.Content = ":S";
                Key_0_7.Content = ":/";
                Key_0_8.Content = ":|";
                Key_0_9.Content = ":(";
                Key_1_0.Content = ";-)";
                Key_1_1.Content = ":-)";
                Key_1_2.Content = ":-D";
                Key_1_3.Content = ":-P";
                Key_1_4.Content = ":-]";
                Key_1_5.Content = "<3";
                Key_1_6.Content = ":-S";
                Key_1_7.Content = ":-/";
                Key_1_8.Content = ":'(";
                // Key_1_9 is made visible before it gets its label, so this page shows all ten
                // keys in the row whatever layout was showing before.
                Key_1_9.Visibility = Visibility.Visible;
                Key_1_9.Content = ":-(";
                // The theme picks between the dark and light variants of the right-arrow style.
                // Content is cleared so no label from the previous layout stays on the key.
                if (Define.IsLightTheme())
                    Key_Up.Style = (Style)Application.Current.Resources["Key_Right_light"];
                else
                    Key_Up.Style = (Style)Application.Current.Resources["Key_Right"];
                Key_Up.Content = "";
                Key_2_0.Content = "=)";
                Key_2_1.Content = "8-)";
                Key_2_2.Content = "B-)";
                Key_2_3.Content = ":-O";
                Key_2_4.Content = ":-()";
                Key_2_5.Content = ":-x";
                Key_2_6.Content = ":-*";
                // Emoticon labels are several characters long, so a smaller font is set here.
                // Key_Symbols_Click calls ResetFontSize to undo it.
                SetFontSize(21);
                // Emoticon and symbol pages both route key presses to English_Click, so every key
                // enters its label through that one handler.
                SetHandler(English_Click);
                // The two flags are set as a pair. Pressing Symbols while emoticons are showing
                // therefore opens the symbols page instead of returning to the input method.
                IsSmile = true;
                IsSymbols = false;
                Key_Up.IsEnabled = true;
                // Existing Click handlers are removed first, so one Key_Up press runs only the
                // page-flip handler attached below.
                RemoveAllEvent(Key_Up);
                Key_Up.Click += new RoutedEventHandler(Key_Up_NextSmile_Click);
            }
            else
            {
                Select_IME();
            }
        }
        /// <summary>
        /// Shows the second emoticon page and switches Key_Up to the left-arrow style with the back
        /// handler. IsSmile and the key handler stay as Key_Smile_Click set them.
        /// </summary>
        private void Key_Up_NextSmile_Click(object sender, RoutedEventArgs e)
        {
            Effects.PlaySound(Setting.IsSoundEnabled, "Special");
            Effects.Vibrate(Setting.IsVibrateEnabled, Setting.VibrateStrength);
            Key_0_0.Content = "^3^";
            Key_0_1.Content = "@_@";
            Key_0_2.Content = "$_$";
            Key_0_3.Content = "T_T";
            Key_0_4.Content = "=.=";
            Key_0_5.Content = "=_=";
            Key_0_6.Content = "-_-||";
            Key_0_7.Content = ">o<";
            Key_0_8.Content = "~_~";
            Key_0_9.Content = "┐_┐";
            Key_1_0.Content = "^_~";
            Key_1_1.Content = "^_^";
            Key_1_2.Content = "^.^";
            Key_1_3.Content = "^o^";
            Key_1_4.Content = "-.-";
            Key_1_5.Content = "-_-";
            Key_1_6.Content = "*_*";
            Key_1_7.Content = ">_<";
            Key_1_8.Content = ">.<";
            // The escaped backslash gives the label ":-\" on screen.
            Key_1_9.Content = ":-\\";
            if (Define.IsLightTheme())
                Key_Up.Style = (Style)Application.Current.Resources["Key_Left_light"];
            else
                Key_Up.Style = (Style)Application.Current.Resources["Key_Left"];
            Key_Up.Content = "";
            Key_2_0.Content = "U_U";
            Key_2_1.Content = "O_O";
            Key_2_2.Content = "O.O";
            Key_2_3.Content = ":O";
            Key_2_4.Content = ";O)";
            Key_2_5.Content = ":0)";
            Key_2_6.Content = ":0(";
            SetFontSize(21);
            // This must come after SetFontSize(21). In the reverse order the 21 would overwrite
            // the smaller size for this wider label.
            Key_0_1.FontSize = 18;
            RemoveAllEvent(Key_Up);
            Key_Up.Click += new RoutedEventHandler(Key_Up_BackSmile_Click);
        }
        /// <summary>
        /// Restores the same labels as the first emoticon page in Key_Smile_Click. It leaves the
        /// flags and key handler alone, because they are unchanged while paging.
        /// </summary>
        private void Key_Up_BackSmile_Click(object sender, RoutedEventArgs e)
        {
            Effects.PlaySound(Setting.IsSoundEnabled, "Special");
            Effects.Vibrate(Setting.IsVibrateEnabled, Setting.VibrateStrength);
            Key_0_0.Content = ";)";
            Key_0_1.Content = ":)";
            Key_0_2.Content = ":D";
            Key_0_3.Content = ":P";
            Key_0_4.Content = ":]";
            Key_0_5.Content = ":[";
            Key_0_6.Content = ":S";
            Key_0_7.Content = ":/";
            Key_0_8.Content = ":|";
            Key_0_9.Content = ":(";
            Key_1_0.Content = ";-)";
            Key_1_1.Content = ":-)";
            Key_1_2.Content = ":-D";
            Key_1_3.Content = ":-P";
            Key_1_4.Content = ":-]";
            Key_1_5.Content = "<3";
            Key_1_6.Content = ":-S";
            Key_1_7.Content = ":-/";
            Key_1_8.Content = ":'(";
            Key_1_9.Content = ":-(";
            if (Define.IsLightTheme())
                Key_Up.Style = (Style)Application.Current.Resources["Key_Right_light"];
            else
                Key_Up.Style = (Style)Application.Current.Resources["Key_Right"];
            Key_Up.Content = "";
            Key_2_0.Content = "=)";
            Key_2_1.Content = "8-)";
            Key_2_2.Content = "B-)";
            Key_2_3.Content = ":-O";
            Key_2_4.Content = ":-()";
            Key_2_5.Content = ":-x";
            Key_2_6.Content = ":-*";
            SetFontSize(21);
            RemoveAllEvent(Key_Up);
            // Reattaching the next handler makes Key_Up alternate between the two emoticon pages
            // on every press.
            Key_Up.Click += new RoutedEventHandler(Key_Up_NextSmile_Click);
        }
        /// <summary>CN:切换到符号 / EN:Enable symbols</summary>
        private void Key_Symbols_Click(object sender, RoutedEventArgs e)
        {
            Effects.PlaySound(Setting.IsSoundEnabled, "Special");
            Effects.Vibrate(Setting.IsVibrateEnabled, Setting.VibrateStrength);
            // The reset runs before the branch, so the emoticon font size is also cleared when
            // this press returns to the input method.
            ResetFontSize();
            if (IsSymbols==false)
            {
                // Row 0 carries the digits, and neither symbol page changes them later.
                Key_0_0.Content = "1";
                Key_0_1.Content = "2";
                Key_0_2.Content = "3";
                Key_0_3.Content = "4";
                Key_0_4.Content = "5";
                Key_0_5.Content = "6";
                Key_0_6.Content = "7";
                Key_0_7.Content = "8";
                Key_0_8.Content = "9";
                Key_0_9.Content = "0";
                Key_1_0.Content = "@";
                Key_1_1.Content = "#";
                Key_1_2.Content = "$";
                Key_1_3.Content = "%";
                Key_1_4.Content = "…";
                Key_1_5.Content = "(";
                Key_1_6.Content = ")";
                Key_1_7.Content = "-";
                Key_1_8.Content = ".";
                Key_1_9.Visibility = Visibility.Visible;
                Key_1_9.Content = "、";
                if (Define.IsLightTheme())
                    Key_Up.Style = (Style)Application.Current.Resources["Key_Right_light"];
                else
                    Key_Up.Style = (Style)Application.Current.Resources["Key_Right"];
                Key_Up.Content = "";
                Key_2_0.Content = "！";
                Key_2_1.Content = "；";
                Key_2_2.Content = "：";
                Key_2_3.Content = "'";
                // The escaped quote gives a single double-quote label.
                Key_2_4.Content = "\"";
                Key_2_5.Content = "？";
                Key_2_6.Content = "/";
                SetHandler(English_Click);
                IsSmile = false;
                IsSymbols = true;
                Key_Up.IsEnabled = true;
                RemoveAllEvent(Key_Up);
                // From here Key_Up alternates between the two symbol pages, just as on the
                // emoticon pages.
                Key_Up.Click += new RoutedEventHandler(Key_Up_NextSymbols_Click);
            }
            else
            {
                Select_IME();
            }
        }
        /// <summary>
        /// Only rows 1 and 2 are relabelled; the digits in row 0 stay in place on both symbol
        /// pages.
        /// </summary>
        private void Key_Up_NextSymbols_Click(object sender, RoutedEventArgs e)
        {
            Effects.PlaySound(Setting.IsSoundEnabled, "Special");
            Effects.Vibrate(Setting.IsVibrateEnabled, Setting.VibrateStrength);
            Key_1_0.Content = "^";
            Key_1_1.Content = "[";
            Key_1_2.Content = "]";
            Key_1_3.Content = "《";
            Key_1_4.Content = "》";
            Key_1_5.Content = "<";
            Key_1_6.Content = ">";
            Key_1_7.Content = "\\";
            Key_1_8.Content = "&";
            Key_1_9.Content = "￥";
            if (Define.IsLightTheme())
                Key_Up.Style = (Style)Application.Current.Resources["Key_Left_light"];
            else
                Key_Up.Style = (Style)Application.Current.Resources["Key_Left"];
            Key_Up.Content = "";
            Key_2_0.Content = "*";
            Key_2_1.Content = "-";
            Key_2_2.Content = "+";
            Key_2_3.Content = "=";
            Key_2_4.Content = "_";
            Key_2_5.Content = "~";
            Key_2_6.Content = "|";
            RemoveAllEvent(Key_Up);
            Key_Up.Click += new RoutedEventHandler(Key_Up_BackSymbols_Click);
        }
        /// <summary>
        /// Restores the row 1 and row 2 labels of the first symbol page, set in Key_Symbols_Click.
        /// The flags and font size stay as they are.
        /// </summary>
        private void Key_Up_BackSymbols_Click(object sender, RoutedEventArgs e)
        {
            Effects.PlaySound(Setting.IsSoundEnabled, "Special");
            Effects.Vibrate(Setting.IsVibrateEnabled, Setting.VibrateStrength);
            Key_1_0.Content = "@";
            Key_1_1.Content = "#";
            Key_1_2.Content = "$";
            Key_1_3.Content = "%";
            Key_1_4.Content = "…";
            Key_1_5.Content = "(";
            Key_1_6.Content = ")";
            Key_1_7.Content = "-";
            Key_1_8.Content = ".";
            Key_1_9.Content = "、";
            if (Define.IsLightTheme())
                Key_Up.Style = (Style)Application.Current.Resources["Key_Right_light"];
            else
                Key_Up.Style = (Style)Application.Current.Resources["Key_Right"];
            Key_Up.Content = "";
            Key_2_0.Content = "！";
            Key_2_1.Content = "；";
            Key_2_2.Content = "：";
            Key_2_3.Content = "'";
            Key_2_4.Content = "\"";
            Key_2_5.Content = "？";
            Key_2_6.Content = "/";
            RemoveAllEvent(Key_Up);
            Key_Up.Click += new RoutedEventHandler(Key_Up_NextSymbols_Click);
        }
        #endregion
        #region 三大输入法核心事件
        /// <summary>CN:切换输入法 / EN:Switch IME</summary>
        private void Key_IME_Click(object sender, RoutedEventArgs e)
        {
            Effects.PlaySound(Setting.IsSoundEnabled, "Special");
            Effects.Vibrate(Setting.IsVibrateEnabled, Setting.VibrateStrength);
            // Pending composition is discarded, and the phrase display is emptied and given the
            // default foreground brush again.
            Input = "";
            Phase.Text = Input;
            Phase.Foreground = (SolidColorBrush)Application.Current.Resources["PhoneForegroundBrush"];
            // BackgroundWorker.RunWorkerAsync throws if the worker is already running, so it only
            // starts when idle. It then recomputes results for the now-empty input.
            if (!Async_GetResults.IsBusy) Async_GetResults.RunWorkerAsync();
            // The incremented mode is stored in record 0 of Temp.fdb under "IME" before Check_IME
            // adjusts it.
            IME_Mode += 1;
            Database.UpdateRecord("Temp.fdb", 0, "IME", IME_Mode);
            Check_IME();
            Select_IME();
        }
        /// <summary>
        /// Wraps IME_Mode past 8 back to 0. If the mode has an IME_Dictionary entry whose name is
        /// not in Setting.IME, it advances and checks again by recursion. Example: mode 8 disabled
        /// becomes 9, and the recursive call wraps it to 0 and tests that. A mode with no
        /// dictionary entry is accepted as is.
        /// </summary>
        private void Check_IME()
        {
            if (IME_Mode > 8)
                IME_Mode = 0;
            if (IME_Dictionary.ContainsKey(IME_Mode))
            {
                if (!Setting.IME.Contains(IME_Dictionary[IME_Mode]))
                {
                    IME_Mode += 1;
                    Check_IME();
                }
            }
        }
        #endregion
    }
}
