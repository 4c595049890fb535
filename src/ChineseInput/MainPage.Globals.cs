/*
 * Loads the CangJie_, Quick_ and Assoc_ text resources into static line arrays when the type is
 * initialised, and holds shared static input state and button lookups for the page.
 * Add_Emoji_ImgBtn fills five emoji panels with a column count chosen by orientation.
 * MainPage_OrientationChanged redraws whichever candidate panel is showing, rebuilds the extended
 * panel, then resizes the keys and swaps emoji panels for the new orientation. The two
 * Add_WhatsApp_ListBox overloads turn a two-column text resource into the items of a ListBox,
 * either as images or as text content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;
using Microsoft.Phone.Marketplace;
using System.ServiceModel;
using System.Runtime.Serialization.Json;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;
using System.Windows.Threading;

namespace ChineseInput
{
    public partial class MainPage : PhoneApplicationPage
    {

        #region global variables
        /// <summary>
        /// Static field initialisers in one file run in textual order, so this array must stay
        /// above the tables that use it. If it moved below them, Split would receive null, which
        /// String.Split treats as "split on any whitespace", and the tables would silently break at
        /// spaces instead of only at line ends.
        /// </summary>
        private static char[] delimiterChars = { '\n' };

        /// <summary>
        /// Each table holds one string per line of its resource file, read once for the life of the
        /// app. Stripping "\r" first makes CRLF and LF files give identical entries, so no entry
        /// carries a trailing carriage return. A trailing newline leaves one empty final element.
        /// For example, "a\r\nb\r\n" becomes "a\nb\n" and then ["a", "b", ""].
        /// </summary>
        public static string[] CangJie_A = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_A.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_B = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_B.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_C = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_C.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_D = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_D.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_E = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_E.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_F = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_F.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_G = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_G.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_H = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_H.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_I = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_I.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_J = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_J.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_K = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_K.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_L = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_L.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_M = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_M.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_N = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_N.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_O = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_O.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_P = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_P.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_Q = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_Q.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_R = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_R.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_S = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_S.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_T = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_T.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_U = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_U.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_V = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_V.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_W = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_W.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_X = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_X.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_Y = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_Y.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] CangJie_Z = new StreamReader(Application.GetResourceStream(new Uri("Data/CangJie/CangJie_Z.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);

        /// <summary>
        /// These are built the same way as the CangJie_ tables, with one array per letter, but are
        /// read from the Data/Quick folder. The same trailing-empty-element rule applies.
        /// </summary>
        public static string[] Quick_A = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_A.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_B = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_B.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_C = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_C.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_D = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_D.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_E = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_E.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_F = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_F.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_G = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_G.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_H = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_H.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_I = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_I.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_J = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_J.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_K = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_K.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_L = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_L.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_M = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_M.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_N = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_N.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_O = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_O.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_P = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_P.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_Q = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_Q.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_R = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_R.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_S = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_S.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_T = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_T.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_U = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_U.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_V = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_V.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_W = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_W.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_X = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_X.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_Y = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_Y.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        public static string[] Quick_Z = new StreamReader(Application.GetResourceStream(new Uri("Data/Quick/Quick_Z.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);

        /// <summary>
        /// Unlike the letter tables, these also remove every space, including spaces inside a line.
        /// For example, a line "x y" is stored as "xy", so the file layout cannot use spaces to
        /// separate fields within a line.
        /// </summary>
        public static string[] Assoc_CN = new StreamReader(Application.GetResourceStream(new Uri("Data/Assoc/Assoc_CN.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Replace(" ", "").Split(delimiterChars);
        public static string[] Assoc_HK = new StreamReader(Application.GetResourceStream(new Uri("Data/Assoc/Assoc_HK.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Replace(" ", "").Split(delimiterChars);
        public static string[] Assoc_TW = new StreamReader(Application.GetResourceStream(new Uri("Data/Assoc/Assoc_TW.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Replace(" ", "").Split(delimiterChars);

        /// <summary>
        /// Buttons are keyed by int position. MainPage_OrientationChanged only resizes keys 0 to 9,
        /// so a button stored under any other key keeps its old size after rotation. Because the
        /// dictionaries are static, their entries outlive any single page instance.
        /// </summary>
        public static Dictionary<int, Button> Key_0_Dictionary = new Dictionary<int, Button>();
        public static Dictionary<int, Button> Key_1_Dictionary = new Dictionary<int, Button>();
        public static Dictionary<int, Button> Key_2_Dictionary = new Dictionary<int, Button>();
        public static Dictionary<int, Button> Key_Special_Dictionary = new Dictionary<int, Button>();
        /// <summary>
        /// These lookups are static as well, so every MainPage instance reads and writes the same
        /// entries, and anything added to them persists until it is removed.
        /// </summary>
        public static Dictionary<int, Button> Results_Dictionary = new Dictionary<int, Button>();
        public static Dictionary<int, string> IME_Dictionary = new Dictionary<int, string>();
        public static Dictionary<string, PivotItem> Emoji_Dictionary = new Dictionary<string, PivotItem>();


        /// <summary>
        /// Starts at 0 and is shared by every MainPage instance, because it is static.
        /// </summary>
        public static int IME_Mode = 0;

        /// <summary>
        /// The input strings start empty rather than null, so reading Length or concatenating onto
        /// them works before any input arrives.
        /// </summary>
        public static string Input = "";
        public static string Input_Async = "";
        public static string Redo_temp = "";
        public static int Redo_SS = 0;
        public static bool IsSymbols = false;
        public static bool IsSmile = false;
        public static bool IsTextAreaFocus = false;



        /// <summary>
        /// Both stay null until other code assigns them, so a reader that runs before that
        /// assignment must handle null.
        /// </summary>
        public static string[] Result = null;
        public static string[] Assoc = null;

        #endregion

        #region Properties

        #region Add_ListBoxItem

        /// <summary>
        /// Each panel is cleared before it is rebuilt, so repeated calls, such as after a rotation,
        /// start from empty panels rather than adding to old content. Each of the five panels is
        /// paired with its own numbered resource file.
        /// </summary>
        void Add_Emoji_ImgBtn()
        {
            Emoji_StackPanel_S1.Children.Clear();
            Emoji_StackPanel_S2.Children.Clear();
            Emoji_StackPanel_S3.Children.Clear();
            Emoji_StackPanel_S4.Children.Clear();
            Emoji_StackPanel_S5.Children.Clear();

            // The test is for PortraitUp exactly, so PortraitDown and both landscape orientations
            // take the else branch. The branches differ only in the third argument: 5 here and 8
            // below. All sizes, styles, margins, fonts and the click handler are the same in both.
            if (this.Orientation == PageOrientation.PortraitUp)
            {
                Bulid_ImgButtons(Emoji_StackPanel_S1, "Data/Emoji/WhatsApp_1.txt", 5, InsertEmoji_Click, 70, 70, "Button_WhiteBg_Style", "#FFFFFFFF", new Thickness(0, 0, 0, 0), new Thickness(0, -5, 0, 0), new Thickness(3), "Segoe WP SemiLight", 29.333);
                Bulid_ImgButtons(Emoji_StackPanel_S2, "Data/Emoji/WhatsApp_2.txt", 5, InsertEmoji_Click, 70, 70, "Button_WhiteBg_Style", "#FFFFFFFF", new Thickness(0, 0, 0, 0), new Thickness(0, -5, 0, 0), new Thickness(3), "Segoe WP SemiLight", 29.333);
                Bulid_ImgButtons(Emoji_StackPanel_S3, "Data/Emoji/WhatsApp_3.txt", 5, InsertEmoji_Click, 70, 70, "Button_WhiteBg_Style", "#FFFFFFFF", new Thickness(0, 0, 0, 0), new Thickness(0, -5, 0, 0), new Thickness(3), "Segoe WP SemiLight", 29.333);
                Bulid_ImgButtons(Emoji_StackPanel_S4, "Data/Emoji/WhatsApp_4.txt", 5, InsertEmoji_Click, 70, 70, "Button_WhiteBg_Style", "#FFFFFFFF", new Thickness(0, 0, 0, 0), new Thickness(0, -5, 0, 0), new Thickness(3), "Segoe WP SemiLight", 29.333);
                Bulid_ImgButtons(Emoji_StackPanel_S5, "Data/Emoji/WhatsApp_5.txt", 5, InsertEmoji_Click, 70, 70, "Button_WhiteBg_Style", "#FFFFFFFF", new Thickness(0, 0, 0, 0), new Thickness(0, -5, 0, 0), new Thickness(3), "Segoe WP SemiLight", 29.333);
                
            }
            else
            {
                Bulid_ImgButtons(Emoji_StackPanel_S1, "Data/Emoji/WhatsApp_1.txt", 8, InsertEmoji_Click, 70, 70, "Button_WhiteBg_Style", "#FFFFFFFF", new Thickness(0, 0, 0, 0), new Thickness(0, -5, 0, 0), new Thickness(3), "Segoe WP SemiLight", 29.333);
                Bulid_ImgButtons(Emoji_StackPanel_S2, "Data/Emoji/WhatsApp_2.txt", 8, InsertEmoji_Click, 70, 70, "Button_WhiteBg_Style", "#FFFFFFFF", new Thickness(0, 0, 0, 0), new Thickness(0, -5, 0, 0), new Thickness(3), "Segoe WP SemiLight", 29.333);
                Bulid_ImgButtons(Emoji_StackPanel_S3, "Data/Emoji/WhatsApp_3.txt", 8, InsertEmoji_Click, 70, 70, "Button_WhiteBg_Style", "#FFFFFFFF", new Thickness(0, 0, 0, 0), new Thickness(0, -5, 0, 0), new Thickness(3), "Segoe WP SemiLight", 29.333);
                Bulid_ImgButtons(Emoji_StackPanel_S4, "Data/Emoji/WhatsApp_4.txt", 8, InsertEmoji_Click, 70, 70, "Button_WhiteBg_Style", "#FFFFFFFF", new Thickness(0, 0, 0, 0), new Thickness(0, -5, 0, 0), new Thickness(3), "Segoe WP SemiLight", 29.333);
                Bulid_ImgButtons(Emoji_StackPanel_S5, "Data/Emoji/WhatsApp_5.txt", 8, InsertEmoji_Click, 70, 70, "Button_WhiteBg_Style", "#FFFFFFFF", new Thickness(0, 0, 0, 0), new Thickness(0, -5, 0, 0), new Thickness(3), "Segoe WP SemiLight", 29.333);
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Order matters here. The visible candidate panel is redrawn first, then the extended
        /// panel is rebuilt, and only then are the key sizes and emoji panels switched. The size
        /// checks use e.Orientation, the new orientation, rather than reading the page property.
        /// </summary>
        private void MainPage_OrientationChanged(object sender, OrientationChangedEventArgs e)
        {
            // If both Assoc_Panel and Results_Panel are visible, only Show_Assoc runs, because the
            // else-if gives the Assoc panel priority. If neither is visible, nothing is redrawn.
            if (Assoc_Panel.Visibility == Visibility.Visible)
            {
                Show_Assoc();
            }
            else if (Results_Panel.Visibility == Visibility.Visible)
            {
                Show_Result();
            }

            // The same Assoc-first rule picks which extended content to rebuild. The extended
            // panel is cleared before either rebuild, so its buttons are not added twice.
            if (ResultsExt_Panel.Visibility == Visibility.Visible)
            {
                if (Assoc_Panel.Visibility == Visibility.Visible)
                {
                    ResultsExt.Children.Clear();
                    Bulid_Assoc_Ext();
                }
                else
                {
                    // Only the results branch resets CurrentPage to 0 before rebuilding. The Assoc
                    // rebuild above keeps whatever CurrentPage held.
                    CurrentPage = 0;
                    ResultsExt.Children.Clear();
                    Bulid_ResultButtons_Ext();
                }

            }

            if (e.Orientation == PageOrientation.PortraitUp)
            {
                // Here the check is for PortraitUp only. PortraitDown gets the landscape sizes
                // below.
                TextArea_ScrollViewer.Height = 272;

                // The ContainsKey guards let each dictionary hold any subset of indexes 0 to 9. A
                // missing index is skipped rather than throwing KeyNotFoundException.
                for (int i = 0; i < 10; i++)
                {
                    if (Key_0_Dictionary.ContainsKey(i))
                    {
                        // In portrait, a full row of ten keys takes 10 × 42 = 420 of width, and
                        // each key is 78 tall.
                        Key_0_Dictionary[i].Width = 42;
                        Key_0_Dictionary[i].Height = 78;
                    }
                    if (Key_1_Dictionary.ContainsKey(i))
                    {
                        Key_1_Dictionary[i].Width = 42;
                        Key_1_Dictionary[i].Height = 78;
                    }
                    if (Key_2_Dictionary.ContainsKey(i))
                    {
                        Key_2_Dictionary[i].Width = 42;
                        Key_2_Dictionary[i].Height = 78;
                    }
                    if (Key_Special_Dictionary.ContainsKey(i))
                    {
                        Key_Special_Dictionary[i].Width = 42;
                        Key_Special_Dictionary[i].Height = 78;
                    }
                }

                // The wide keys get 66 and the space key gets 138. Each of these is about 1.4
                // times smaller than its landscape value, the same ratio as the letter keys (42
                // against 59).
                Key_Up.Width = 66;
                Key_BackSpace.Width = 66;
                Key_Symbols.Width = 66;
                Key_Enter.Width = 66;
                Key_Space.Width = 138;

                // Emoji_Panel is the portrait emoji view and Emoji_Panel_2 the landscape one. The
                // swap happens only when the other one is currently showing, so a hidden emoji
                // view stays hidden after rotation.
                if (Emoji_Panel_2.Visibility == Visibility.Visible)
                {
                    Emoji_Panel.Visibility = Visibility.Visible;
                    Emoji_Panel_2.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                // The title is collapsed and the text area shrunk from 272 to 100 to make room for
                // the shorter, wider keys in landscape.
                ApplicationTitle.Visibility = Visibility.Collapsed;
                TextArea_ScrollViewer.Height = 100;

                for (int i = 0; i < 10; i++)
                {
                    if (Key_0_Dictionary.ContainsKey(i))
                    {
                        // In landscape, ten keys take 10 × 59 = 590 of width, and each key is 58
                        // tall, shorter than the 78 used in portrait.
                        Key_0_Dictionary[i].Width = 59;
                        Key_0_Dictionary[i].Height = 58;
                    }
                    if (Key_1_Dictionary.ContainsKey(i))
                    {
                        Key_1_Dictionary[i].Width = 59;
                        Key_1_Dictionary[i].Height = 58;
                    }
                    if (Key_2_Dictionary.ContainsKey(i))
                    {
                        Key_2_Dictionary[i].Width = 59;
                        Key_2_Dictionary[i].Height = 58;
                    }
                    if (Key_Special_Dictionary.ContainsKey(i))
                    {
                        Key_Special_Dictionary[i].Width = 59;
                        Key_Special_Dictionary[i].Height = 58;
                    }
                }

                // These are the landscape widths: 92 for the wide keys and 190 for the space key,
                // against 66 and 138 in portrait.
                Key_Up.Width = 92;
                Key_BackSpace.Width = 92;
                Key_Symbols.Width = 92;
                Key_Enter.Width = 92;
                Key_Space.Width = 190;

                // This mirrors the portrait swap. Emoji_Panel_2 is shown only if Emoji_Panel was
                // visible, and the portrait panel is collapsed.
                if (Emoji_Panel.Visibility == Visibility.Visible)
                {
                    Emoji_Panel.Visibility = Visibility.Collapsed;
                    Emoji_Panel_2.Visibility = Visibility.Visible;
                }
            }
        }

        #region Add_ListBoxItem

        /// <summary>
        /// Reads SourceFile through Class.ReadText.To2DArray with a width of 2. Column 0 of each
        /// row is used as a relative image URI and column 1 as the tag. Every row becomes one
        /// WhatsApp_Emoji with a BitmapImage source, in file order. The ListBox's ItemsSource is
        /// replaced with the new list rather than added to, so calling this again discards the
        /// earlier items. A file with no rows gives an empty list.
        /// </summary>
        void Add_WhatsApp_ListBox(string SourceFile, ListBox Target_ListBox)
        {
            string[,] WhatsApp_Tag_String = Class.ReadText.To2DArray(SourceFile, 2);
            List<WhatsApp_Emoji> temp_list = new List<WhatsApp_Emoji>();
            for (int i = 0; i < WhatsApp_Tag_String.GetLength(0); i++)
            {
                // The BitmapImage is built from a relative Uri, so column 0 must be a path that
                // resolves inside the app package.
                temp_list.Add(new WhatsApp_Emoji { imagesource = new BitmapImage(new Uri(WhatsApp_Tag_String[i, 0], UriKind.Relative)), tag = WhatsApp_Tag_String[i, 1] });
            }
            Target_ListBox.ItemsSource = temp_list;
        }

        /// <summary>
        /// Takes only every Step-th row, starting at row Start, and puts column 0 into content as
        /// text rather than loading it as an image. For example, with Start = 1 and Step = 3 over 7
        /// rows, rows 1 and 4 are taken, and the loop stops at 7. Step must be at least 1 for the
        /// loop to end. A Start at or past the row count gives an empty list.
        /// </summary>
        void Add_WhatsApp_ListBox(string SourceFile, ListBox Target_ListBox, int Start, int Step)
        {
            string[,] WhatsApp_Tag_String = Class.ReadText.To2DArray(SourceFile, 2);
            List<WhatsApp_Emoji> temp_list = new List<WhatsApp_Emoji>();
            for (int i = Start; i < WhatsApp_Tag_String.GetLength(0); i = i + Step)
            {
                // Only content and tag are set here, so imagesource keeps its default in the items
                // built by this overload.
                temp_list.Add(new WhatsApp_Emoji { content = WhatsApp_Tag_String[i, 0], tag = WhatsApp_Tag_String[i, 1] });
            }
            // As in the other overload, the new list replaces the ListBox's current items rather
            // than extending them.
            Target_ListBox.ItemsSource = temp_list;
        }
        #endregion

    }

}
