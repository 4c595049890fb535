/*
 * Rebuilds the on-screen keyboard for whichever input mode IME_Mode holds. Select_IME first resets
 * shared page state: it clears IsSmile and IsSymbols, disables Key_Up, calls ResetFontSize, strips
 * every handler from Key_Up and attaches Key_ToUpper_Click, then calls AssignEventHandler. It then
 * switches on IME_Mode. Each case writes a short mode label onto Key_IME, fills the three letter
 * rows in QWERTY order, hides Key_1_9 and restyles Key_Up for the current theme. Modes 1 and 2
 * show key text returned by Class.Convect.ToPhase, while the other modes show plain Latin letters.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Threading;
using System.Windows.Resources;
using System.Windows.Controls.Primitives;

namespace ChineseInput
{
    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// 輸入法
        /// </summary>
        void Select_IME()
        {
            //切換模式
            IsSmile = false;
            // Both flags are cleared on every call, whatever mode is chosen, so after a switch
            // neither IsSmile nor IsSymbols still holds a value left over from an earlier layout.
            IsSymbols = false;
            // Key_Up starts out disabled, and only case 0 turns it back on. In modes 1 to 8, and
            // for any IME_Mode value that no case matches, Key_Up stays disabled even though the
            // switch restyles it.
            Key_Up.IsEnabled = false;
            // ResetFontSize runs before any key is relabelled, so the new labels are written onto
            // keys that have already been through that reset.
            ResetFontSize(); //復原
            // Handlers must be removed before the next line adds one. A C# += always adds another
            // subscription, so without this step every call to Select_IME would attach one more
            // Key_ToUpper_Click. Repeated mode switches would then run that handler several times
            // for a single click.
            RemoveAllEvent(Key_Up); //移除升階輸入事件
            // After the removal above, Key_ToUpper_Click is the only handler this method leaves on
            // Key_Up. Because Key_Up is disabled outside case 0, clicks can reach it only in that
            // mode.
            Key_Up.Click += new RoutedEventHandler(Key_ToUpper_Click); //加入升級輸入
            // Key events are wired before the switch and do not depend on which case runs.
            // Changing IME_Mode therefore changes what the keys display here, not which handlers
            // this method attaches.
            AssignEventHandler(); //設定鍵盤事件
            // The switch has no default branch. An IME_Mode outside 0 to 8 skips every assignment
            // below, and the keys keep the labels, visibility and Key_Up style from the previous
            // layout. Only the reset steps above still apply.
            switch (IME_Mode)
            {
                case 0: //英文
                    // Case 0 is the only mode that sets Key_IME to a Latin label, and the only one
                    // that re-enables Key_Up on the next line.
                    this.Key_IME.Content = "En";
                    Key_Up.IsEnabled = true;
                    this.Key_0_0.Content = "q";
                    this.Key_0_1.Content = "w";
                    this.Key_0_2.Content = "e";
                    this.Key_0_3.Content = "r";
                    this.Key_0_4.Content = "t";
                    this.Key_0_5.Content = "y";
                    this.Key_0_6.Content = "u";
                    this.Key_0_7.Content = "i";
                    this.Key_0_8.Content = "o";
                    this.Key_0_9.Content = "p";
                    this.Key_1_0.Content = "a";
                    this.Key_1_1.Content = "s";
                    this.Key_1_2.Content = "d";
                    this.Key_1_3.Content = "f";
                    this.Key_1_4.Content = "g";
                    this.Key_1_5.Content = "h";
                    this.Key_1_6.Content = "j";
                    this.Key_1_7.Content = "k";
                    this.Key_1_8.Content = "l";
                    // The home row holds nine letters (a to l) against ten keys in the top row, so
                    // the tenth slot Key_1_9 is collapsed. Every case does this, and nothing in
                    // this method makes it visible again. A layout that needs Key_1_9 has to
                    // restore its Visibility itself.
                    this.Key_1_9.Visibility = Visibility.Collapsed;
                    // The theme is checked at the moment Select_IME runs, and one of two
                    // application resources is chosen. If the theme changes afterwards, Key_Up
                    // keeps the old style until this method is called again.
                    if (Class.Define.IsLightTheme()){ Key_Up.Style = (Style)App.Current.Resources["Key_Up_light"]; }
                    else { Key_Up.Style = (Style)App.Current.Resources["Key_Up"]; }
                    // Content is set to an empty string so no text from an earlier layout stays on
                    // Key_Up.
                    this.Key_Up.Content = "";
                    // The bottom row holds seven letters (z to m). With 10 keys on top and 9 in
                    // the middle, the three rows carry all 26 letters: 10 + 9 + 7 = 26.
                    this.Key_2_0.Content = "z";
                    this.Key_2_1.Content = "x";
                    this.Key_2_2.Content = "c";
                    this.Key_2_3.Content = "v";
                    this.Key_2_4.Content = "b";
                    this.Key_2_5.Content = "n";
                    this.Key_2_6.Content = "m";
                    break;
                case 1: //倉頡
                    this.Key_IME.Content = "倉";
                    // Each key keeps its QWERTY position, but its label is whatever
                    // Class.Convect.ToPhase returns for that key's Latin letter. The key at
                    // position 0_0 shows ToPhase("q"), not "q".
                    this.Key_0_0.Content = Class.Convect.ToPhase("q");
                    this.Key_0_1.Content = Class.Convect.ToPhase("w");
                    this.Key_0_2.Content = Class.Convect.ToPhase("e");
                    this.Key_0_3.Content = Class.Convect.ToPhase("r");
                    this.Key_0_4.Content = Class.Convect.ToPhase("t");
                    this.Key_0_5.Content = Class.Convect.ToPhase("y");
                    this.Key_0_6.Content = Class.Convect.ToPhase("u");
                    this.Key_0_7.Content = Class.Convect.ToPhase("i");
                    this.Key_0_8.Content = Class.Convect.ToPhase("o");
                    this.Key_0_9.Content = Class.Convect.ToPhase("p");
                    this.Key_1_0.Content = Class.Convect.ToPhase("a");
                    this.Key_1_1.Content = Class.Convect.ToPhase("s");
                    this.Key_1_2.Content = Class.Convect.ToPhase("d");
                    this.Key_1_3.Content = Class.Convect.ToPhase("f");
                    this.Key_1_4.Content = Class.Convect.ToPhase("g");
                    this.Key_1_5.Content = Class.Convect.ToPhase("h");
                    this.Key_1_6.Content = Class.Convect.ToPhase("j");
                    this.Key_1_7.Content = Class.Convect.ToPhase("k");
                    this.Key_1_8.Content = Class.Convect.ToPhase("l");
                    this.Key_1_9.Visibility = Visibility.Collapsed;
                    if (Class.Define.IsLightTheme()) { Key_Up.Style = (Style)App.Current.Resources["Key_Up_light"]; }
                    else { Key_Up.Style = (Style)App.Current.Resources["Key_Up"]; }
                    this.Key_Up.Content = "";
                    // Rows 0, 1 and 2 are filled in the same letter order as case 0. Only the text
                    // shown differs, because each letter goes through ToPhase.
                    this.Key_2_0.Content = Class.Convect.ToPhase("z");
                    this.Key_2_1.Content = Class.Convect.ToPhase("x");
                    this.Key_2_2.Content = Class.Convect.ToPhase("c");
                    this.Key_2_3.Content = Class.Convect.ToPhase("v");
                    this.Key_2_4.Content = Class.Convect.ToPhase("b");
                    this.Key_2_5.Content = Class.Convect.ToPhase("n");
                    this.Key_2_6.Content = Class.Convect.ToPhase("m");
                    break;
                case 2: //速成
                    // The ToPhase calls in case 2 repeat case 1 exactly, so the key faces of the
                    // two modes are the same. Only the Key_IME label tells them apart.
                    this.Key_IME.Content = "速";
                    // Like case 1, this case leaves Key_Up disabled and shows nothing on it, so no
                    // uppercase toggle is available in this mode.
                    this.Key_0_0.Content = Class.Convect.ToPhase("q");
                    this.Key_0_1.Content = Class.Convect.ToPhase("w");
                    this.Key_0_2.Content = Class.Convect.ToPhase("e");
                    this.Key_0_3.Content = Class.Convect.ToPhase("r");
                    this.Key_0_4.Content = Class.Convect.ToPhase("t");
                    this.Key_0_5.Content = Class.Convect.ToPhase("y");
                    this.Key_0_6.Content = Class.Convect.ToPhase("u");
                    this.Key_0_7.Content = Class.Convect.ToPhase("i");
                    this.Key_0_8.Content = Class.Convect.ToPhase("o");
                    this.Key_0_9.Content = Class.Convect.ToPhase("p");
                    this.Key_1_0.Content = Class.Convect.ToPhase("a");
                    this.Key_1_1.Content = Class.Convect.ToPhase("s");
                    this.Key_1_2.Content = Class.Convect.ToPhase("d");
                    this.Key_1_3.Content = Class.Convect.ToPhase("f");
                    this.Key_1_4.Content = Class.Convect.ToPhase("g");
                    this.Key_1_5.Content = Class.Convect.ToPhase("h");
                    this.Key_1_6.Content = Class.Convect.ToPhase("j");
                    this.Key_1_7.Content = Class.Convect.ToPhase("k");
                    this.Key_1_8.Content = Class.Convect.ToPhase("l");
                    this.Key_1_9.Visibility = Visibility.Collapsed;
                    if (Class.Define.IsLightTheme()) { Key_Up.Style = (Style)App.Current.Resources["Key_Up_light"]; }
                    else { Key_Up.Style = (Style)App.Current.Resources["Key_Up"]; }
                    this.Key_Up.Content = "";
                    this.Key_2_0.Content = Class.Convect.ToPhase("z");
                    this.Key_2_1.Content = Class.Convect.ToPhase("x");
                    this.Key_2_2.Content = Class.Convect.ToPhase("c");
                    this.Key_2_3.Content = Class.Convect.ToPhase("v");
                    this.Key_2_4.Content = Class.Convect.ToPhase("b");
                    this.Key_2_5.Content = Class.Convect.ToPhase("n");
                    this.Key_2_6.Content = Class.Convect.ToPhase("m");
                    break;
                case 3: //廣東話
                    // Cases 3 to 8 fill every letter key exactly as case 0 does. They differ from
                    // it in two ways: the Key_IME label, and Key_Up staying disabled.
                    this.Key_IME.Content = "廣";
                    // Plain Latin letters are shown here even though the mode is not English. A
                    // keystroke in this mode displays the letter itself and not a converted
                    // symbol.
                    this.Key_0_0.Content = "q";
                    this.Key_0_1.Content = "w";
                    this.Key_0_2.Content = "e";
                    this.Key_0_3.Content = "r";
                    this.Key_0_4.Content = "t";
                    this.Key_0_5.Content = "y";
                    this.Key_0_6.Content = "u";
                    this.Key_0_7.Content = "i";
                    this.Key_0_8.Content = "o";
                    this.Key_0_9.Content = "p";
                    this.Key_1_0.Content = "a";
                    this.Key_1_1.Content = "s";
                    this.Key_1_2.Content = "d";
                    this.Key_1_3.Content = "f";
                    this.Key_1_4.Content = "g";
                    this.Key_1_5.Content = "h";
                    this.Key_1_6.Content = "j";
                    this.Key_1_7.Content = "k";
                    this.Key_1_8.Content = "l";
                    this.Key_1_9.Visibility = Visibility.Collapsed;
                    if (Class.Define.IsLightTheme()) { Key_Up.Style = (Style)App.Current.Resources["Key_Up_light"]; }
                    else { Key_Up.Style = (Style)App.Current.Resources["Key_Up"]; }
                    this.Key_Up.Content = "";
                    this.Key_2_0.Content = "z";
                    this.Key_2_1.Content = "x";
                    this.Key_2_2.Content = "c";
                    this.Key_2_3.Content = "v";
                    this.Key_2_4.Content = "b";
                    this.Key_2_5.Content = "n";
                    this.Key_2_6.Content = "m";
                    break;
                case 4: //拼音輸入法\n繁體
                    // The "\n" in the label is a real line break, so the two characters stack on
                    // two lines of Key_IME. The "\n" in the case comment above is only literal
                    // text in a comment.
                    this.Key_IME.Content = "拼\n繁";
                    this.Key_0_0.Content = "q";
                    this.Key_0_1.Content = "w";
                    this.Key_0_2.Content = "e";
                    this.Key_0_3.Content = "r";
                    this.Key_0_4.Content = "t";
                    this.Key_0_5.Content = "y";
                    this.Key_0_6.Content = "u";
                    this.Key_0_7.Content = "i";
                    this.Key_0_8.Content = "o";
                    this.Key_0_9.Content = "p";
                    this.Key_1_0.Content = "a";
                    this.Key_1_1.Content = "s";
                    this.Key_1_2.Content = "d";
                    this.Key_1_3.Content = "f";
                    this.Key_1_4.Content = "g";
                    this.Key_1_5.Content = "h";
                    this.Key_1_6.Content = "j";
                    this.Key_1_7.Content = "k";
                    this.Key_1_8.Content = "l";
                    this.Key_1_9.Visibility = Visibility.Collapsed;
                    if (Class.Define.IsLightTheme()) { Key_Up.Style = (Style)App.Current.Resources["Key_Up_light"]; }
                    else { Key_Up.Style = (Style)App.Current.Resources["Key_Up"]; }
                    this.Key_Up.Content = "";
                    this.Key_2_0.Content = "z";
                    this.Key_2_1.Content = "x";
                    this.Key_2_2.Content = "c";
                    this.Key_2_3.Content = "v";
                    this.Key_2_4.Content = "b";
                    this.Key_2_5.Content = "n";
                    this.Key_2_6.Content = "m";
                    break;
                case 5: //拼音输入法\n简体
                    // This layout matches case 4 key for key. The two modes differ only in the
                    // second character of the Key_IME label.
                    this.Key_IME.Content = "拼\n简";
                    this.Key_0_0.Content = "q";
                    this.Key_0_1.Content = "w";
                    this.Key_0_2.Content = "e";
                    this.Key_0_3.Content = "r";
                    this.Key_0_4.Content = "t";
                    this.Key_0_5.Content = "y";
                    this.Key_0_6.Content = "u";
                    this.Key_0_7.Content = "i";
                    this.Key_0_8.Content = "o";
                    this.Key_0_9.Content = "p";
                    this.Key_1_0.Content = "a";
                    this.Key_1_1.Content = "s";
                    this.Key_1_2.Content = "d";
                    this.Key_1_3.Content = "f";
                    this.Key_1_4.Content = "g";
                    this.Key_1_5.Content = "h";
                    this.Key_1_6.Content = "j";
                    this.Key_1_7.Content = "k";
                    this.Key_1_8.Content = "l";
                    this.Key_1_9.Visibility = Visibility.Collapsed;
                    if (Class.Define.IsLightTheme()) { Key_Up.Style = (Style)App.Current.Resources["Key_Up_light"]; }
                    else { Key_Up.Style = (Style)App.Current.Resources["Key_Up"]; }
                    this.Key_Up.Content = "";
                    this.Key_2_0.Content = "z";
                    this.Key_2_1.Content = "x";
                    this.Key_2_2.Content = "c";
                    this.Key_2_3.Content = "v";
                    this.Key_2_4.Content = "b";
                    this.Key_2_5.Content = "n";
                    this.Key_2_6.Content = "m";
                    break;
                case 6: //五笔
                    // Like the other two-line labels, this one puts its two characters on separate
                    // lines of Key_IME. The letter rows below are the same plain QWERTY letters as
                    // in case 0.
                    this.Key_IME.Content = "五\n笔";
                    this.Key_0_0.Content = "q";
                    this.Key_0_1.Content = "w";
                    this.Key_0_2.Content = "e";
                    this.Key_0_3.Content = "r";
                    this.Key_0_4.Content = "t";
                    this.Key_0_5.Content = "y";
                    this.Key_0_6.Content = "u";
                    this.Key_0_7.Content = "i";
                    this.Key_0_8.Content = "o";
                    this.Key_0_9.Content = "p";
                    this.Key_1_0.Content = "a";
                    this.Key_1_1.Content = "s";
                    this.Key_1_2.Content = "d";
                    this.Key_1_3.Content = "f";
                    this.Key_1_4.Content = "g";
                    this.Key_1_5.Content = "h";
                    this.Key_1_6.Content = "j";
                    this.Key_1_7.Content = "k";
                    this.Key_1_8.Content = "l";
                    this.Key_1_9.Visibility = Visibility.Collapsed;
                    if (Class.Define.IsLightTheme()) { Key_Up.Style = (Style)App.Current.Resources["Key_Up_light"]; }
                    else { Key_Up.Style = (Style)App.Current.Resources["Key_Up"]; }
                    this.Key_Up.Content = "";
                    this.Key_2_0.Content = "z";
                    this.Key_2_1.Content = "x";
                    this.Key_2_2.Content = "c";
                    this.Key_2_3.Content = "v";
                    this.Key_2_4.Content = "b";
                    this.Key_2_5.Content = "n";
                    this.Key_2_6.Content = "m";
                    break;
                case 7: //蝦\n繁體
                    // The Key_IME label follows the same stacked two-character pattern as cases 4
                    // to 6. The letter keys repeat the case 0 assignments.
                    this.Key_IME.Content = "蝦\n繁";
                    this.Key_0_0.Content = "q";
                    this.Key_0_1.Content = "w";
                    this.Key_0_2.Content = "e";
                    this.Key_0_3.Content = "r";
                    this.Key_0_4.Content = "t";
                    this.Key_0_5.Content = "y";
                    this.Key_0_6.Content = "u";
                    this.Key_0_7.Content = "i";
                    this.Key_0_8.Content = "o";
                    this.Key_0_9.Content = "p";
                    this.Key_1_0.Content = "a";
                    this.Key_1_1.Content = "s";
                    this.Key_1_2.Content = "d";
                    this.Key_1_3.Content = "f";
                    this.Key_1_4.Content = "g";
                    this.Key_1_5.Content = "h";
                    this.Key_1_6.Content = "j";
                    this.Key_1_7.Content = "k";
                    this.Key_1_8.Content = "l";
                    this.Key_1_9.Visibility = Visibility.Collapsed;
                    if (Class.Define.IsLightTheme()) { Key_Up.Style = (Style)App.Current.Resources["Key_Up_light"]; }
                    else { Key_Up.Style = (Style)App.Current.Resources["Key_Up"]; }
                    this.Key_Up.Content = "";
                    this.Key_2_0.Content = "z";
                    this.Key_2_1.Content = "x";
                    this.Key_2_2.Content = "c";
                    this.Key_2_3.Content = "v";
                    this.Key_2_4.Content = "b";
                    this.Key_2_5.Content = "n";
                    this.Key_2_6.Content = "m";
                    break;
                case 8: //虾\n简体
                    // The last mode pairs with case 7 the way case 5 pairs with case 4. Both cases
                    // share the key layout and differ only in the label text.
                    this.Key_IME.Content = "虾\n简";
                    this.Key_0_0.Content = "q";
                    this.Key_0_1.Content = "w";
                    this.Key_0_2.Content = "e";
                    this.Key_0_3.Content = "r";
                    this.Key_0_4.Content = "t";
                    this.Key_0_5.Content = "y";
                    this.Key_0_6.Content = "u";
                    this.Key_0_7.Content = "i";
                    this.Key_0_8.Content = "o";
                    this.Key_0_9.Content = "p";
                    this.Key_1_0.Content = "a";
                    this.Key_1_1.Content = "s";
                    this.Key_1_2.Content = "d";
                    this.Key_1_3.Content = "f";
                    this.Key_1_4.Content = "g";
                    this.Key_1_5.Content = "h";
                    this.Key_1_6.Content = "j";
                    this.Key_1_7.Content = "k";
                    this.Key_1_8.Content = "l";
                    this.Key_1_9.Visibility = Visibility.Collapsed;
                    // This repeats the Key_1_9 rule used by every case, so the collapsed tenth
                    // home-row key is the same in all nine modes.
                    if (Class.Define.IsLightTheme()) { Key_Up.Style = (Style)App.Current.Resources["Key_Up_light"]; }
                    else { Key_Up.Style = (Style)App.Current.Resources["Key_Up"]; }
                    this.Key_Up.Content = "";
                    this.Key_2_0.Content = "z";
                    this.Key_2_1.Content = "x";
                    this.Key_2_2.Content = "c";
                    this.Key_2_3.Content = "v";
                    this.Key_2_4.Content = "b";
                    this.Key_2_5.Content = "n";
                    this.Key_2_6.Content = "m";
                    // After the last case, no further step runs. Any state not set in the case
                    // above, such as Key_1_9 visibility or Key_Up enablement, stays as the reset
                    // steps before the switch left it.
                    break;
            }
        }
    }
}
