/*
 * Builds and runs the page's application bar (four icon buttons and eight menu items) and handles
 * the text area around it. Bar and menu clicks share the `TextArea` text, send it on by SMS or
 * email, convert it between Traditional and Simplified Chinese, open an emoji panel, or move the
 * caret. Text is saved to record 0 of `Temp.fdb` before each navigation in this file. Most
 * handlers strip the "│" marker character from the text before using it. `IsTextAreaFocus`,
 * `Redo_temp` and `Redo_SS` are shared between handlers. The focus handlers decide when the marker
 * is removed and when `ShowCursor_TextBox` is called again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using Microsoft.Phone.Shell;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Microsoft.Phone.Notification;
using System.Collections.Generic;
using System.Linq;
using System.IO.IsolatedStorage;
using System.Resources;
using System.Net.NetworkInformation;
using ChineseInput;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;

namespace ChineseInput
{
    public partial class MainPage : PhoneApplicationPage
    {
        #region ImgButton
        /// <summary>
        /// Reads `TextFile` into a two-column table and lays its entries out as rows of image
        /// buttons inside `TargetStackPanel`. Column 0 is a relative image path and column 1
        /// becomes the button's `Tag`. Each row is a horizontal `StackPanel` holding at most
        /// `NumBtn` buttons, and every button gets the same size, style, colours, spacing, font and
        /// click handler. `NumBtn` must be positive, because it is used as a divisor below.
        /// </summary>
        private void Bulid_ImgButtons(StackPanel TargetStackPanel, string TextFile, int NumBtn, RoutedEventHandler BtnClickEvent, double BtnWidth, double BtnHeight, string BtnStyle, string BtnBGColor, Thickness BtnBorder, Thickness BtnPadding, Thickness BtnMargin, string BtnFontFamily, double BtnFontSize)
        {
            // 截取表情符號選項, NumBtn : 分割數量
            string[,] temp_FullList = Class.ReadText.To2DArray(TextFile, 2);

            // 計算幅數
            int total_row = temp_FullList.GetLength(0) / NumBtn;
            // Rounds the row count up so a partial last row still gets a panel. With 13 entries
            // and `NumBtn` 5: 13 / 5 = 2 and 13 % 5 = 3, so there are 3 rows. If the file has no
            // entries, no rows are added.
            if (temp_FullList.GetLength(0) % NumBtn > 0) total_row++;

            for (int row = 0; row < total_row; row++)
            {
                //創建StackPanel 
                StackPanel temp_StackPanel = new StackPanel();
                temp_StackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                temp_StackPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                temp_StackPanel.VerticalAlignment = VerticalAlignment.Stretch;

                for (int col = 0; col < NumBtn; col++)
                {
                    // Row-major index into the table. On the last row of the 13-entry example,
                    // `col` 3 gives 3 + 2*5 = 13, which is past the end, so the loop breaks after
                    // three buttons.
                    if ((col + row * NumBtn) < temp_FullList.GetLength(0))
                    {
                        //創建按鈕.
                        Button temp_Btn = new Button();

                        Image ImgBtn = new Image();
                        ImgBtn.Height = 48;
                        ImgBtn.Width = 48;
                        ImgBtn.Stretch = Stretch.Fill;
                        // The image is loaded from the path in column 0, taken relative to the
                        // application package.
                        ImgBtn.Source = new BitmapImage(new System.Uri(temp_FullList[col + row * NumBtn, 0], UriKind.Relative));
                        temp_Btn.Content = ImgBtn;
   
                        // The tag carries the column 1 text. A handler such as `InsertEmoji_Click`
                        // reads it back as the string to insert.
                        temp_Btn.Tag = temp_FullList[col + row * NumBtn, 1]; 
                        temp_Btn.Width = BtnWidth;
                        temp_Btn.Height = BtnHeight;
                        // The style is looked up by key in the application-wide resources, so
                        // `BtnStyle` must name a style defined there.
                        temp_Btn.Style = (Style)Application.Current.Resources[BtnStyle];
                        temp_Btn.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        temp_Btn.VerticalAlignment = VerticalAlignment.Stretch;
                        temp_Btn.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                        temp_Btn.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                        // The same handler is attached to every button, so the handler tells
                        // buttons apart only through `sender` and its `Tag`.
                        temp_Btn.Click += new System.Windows.RoutedEventHandler(BtnClickEvent);
                        temp_Btn.Background = Class.Effects.GetColorFromHexa(BtnBGColor);
                        temp_Btn.BorderThickness = BtnBorder;
                        temp_Btn.Padding = BtnPadding;
                        temp_Btn.Margin = BtnMargin;
                        temp_Btn.FontFamily = new FontFamily(BtnFontFamily);
                        temp_Btn.FontSize = BtnFontSize;

                        //加入按鈕
                        temp_StackPanel.Children.Add(temp_Btn);
                    }
                    else break;
                }

                //加入數幅.
                TargetStackPanel.Children.Add(temp_StackPanel);
            }
        }
        #endregion

        /// <summary>
        /// Fills the bar slot by slot in ascending index order. Each call replaces whatever is
        /// already at that index, so calling this again rebuilds the same layout. The bar holds at
        /// most four icon buttons, and slots 0–3 use all of them. The button labelled for switching
        /// keyboards is wired to `SelectAll_Click`, which toggles focus between `TextArea` and
        /// `Dummy`.
        /// </summary>
        private void Appbar_Menu()
        {
            //Appbar 按鈕
            UpdateAppbarButton(0, "Icons/Album48x48.png", "", "Emoji", true, true, Emoji_Click);
            UpdateAppbarButton(1, "Icons/Eng_Chinese_48x48.png", "", "變更鍵盤", true, true, SelectAll_Click);
            UpdateAppbarButton(2, "Icons/appbar.back.rest.png", "", "浮標退後", true, true, Cursor_MoveBack_Click);
            UpdateAppbarButton(3, "Icons/appbar.next.rest.png", "", "浮標向前", true, true, Cursor_MoveNext_Click);

            //Appbar 功能表
            UpdateMenuItem(0, "發佈到社交網站", true, true, PostMsg_Click);
            UpdateMenuItem(1, "發送短訊", true, true, SendSMS_Click);
            UpdateMenuItem(2, "發送電子郵件", true, true, SendEmail_Click);

            UpdateMenuItem(3, "繁體轉簡體", true, true, CHT_To_CHS_Click);
            UpdateMenuItem(4, "簡體轉繁體", true, true, CHS_To_CHT_Click);

            UpdateMenuItem(5, "其他功能", true, true, Others_Click);
            UpdateMenuItem(6, "設定", true, true, Setting_Click);
            UpdateMenuItem(7, "關於", true, true, About_Click);
        }

        /// <summary>
        /// Trims the bar down to its first `Left` icon buttons. If `Left` is at or above the
        /// current count, nothing happens.
        /// </summary>
        private void RemoveAppbarButton(int Left)
        {
            if (Left < base.ApplicationBar.Buttons.Count)
            {
                ApplicationBarIconButton ABIB = null;

                // Walks from the end down to `Left`, so removing an item never shifts an index
                // still to be visited. With 4 buttons and `Left` 2, indices 3 and then 2 are
                // removed, leaving 0 and 1.
                for (int i = base.ApplicationBar.Buttons.Count - 1; i >= Left; i--)
                {
                    ABIB = base.ApplicationBar.Buttons[i] as ApplicationBarIconButton;
                    base.ApplicationBar.Buttons.Remove(ABIB);
                }
            }
        }

        /// <summary>
        /// Same trimming as `RemoveAppbarButton`, applied to menu items. Items from index `Left`
        /// upward are removed, starting at the last one.
        /// </summary>
        private void RemoveMenuItem(int Left)
        {
            if (Left < base.ApplicationBar.MenuItems.Count)
            {
                ApplicationBarMenuItem ABMI = null;

                for (int i = base.ApplicationBar.MenuItems.Count - 1; i >= Left; i--)
                {
                    ABMI = base.ApplicationBar.MenuItems[i] as ApplicationBarMenuItem;
                    base.ApplicationBar.MenuItems.Remove(ABMI);
                }
            }
        }

        // Appbar 按鈕
        private void UpdateAppbarButton(int index, string iconuri, string uriString, string text, bool visibility, bool IsEnabled, EventHandler handler)
        {
            // Replaces the icon button at `index`. Any existing button there is removed, and if
            // `visibility` is true a new one is inserted at the same position. When `visibility`
            // is false the slot is simply removed and later buttons shift down by one. Since
            // `Insert` cannot go past the current count, slots have to be filled in ascending
            // order, as `Appbar_Menu` does.
            ApplicationBarIconButton ABIB = null;
            if (base.ApplicationBar.Buttons.Count > index) ABIB = base.ApplicationBar.Buttons[index] as ApplicationBarIconButton;

            if (ABIB != null) base.ApplicationBar.Buttons.Remove(ABIB);

            if (visibility)
            {
                // The URI given to the constructor is replaced on the next line by the icon URI,
                // so the icon shown always comes from `iconuri`.
                ABIB = new ApplicationBarIconButton(new Uri(uriString, UriKind.Relative));
                ABIB.IconUri = new Uri(iconuri, UriKind.Relative);
                ABIB.Text = text;
                ABIB.IsEnabled = IsEnabled;
                // The handler goes onto the newly created button, so handlers attached to the
                // removed button do not carry over.
                ABIB.Click += handler;
                base.ApplicationBar.Buttons.Insert(index, ABIB);

            }
        }

        //Appbar 功能表
        private void UpdateMenuItem(int index, string text, bool visibility, bool IsEnabled, EventHandler handler)
        {
            // Menu counterpart of `UpdateAppbarButton`. It removes the item at `index` if present,
            // then inserts a fresh item with the given text, enabled state and handler when
            // `visibility` is true. Items must likewise be filled in ascending index order.
            ApplicationBarMenuItem ABMI = null;
            if (base.ApplicationBar.MenuItems.Count > index) ABMI = base.ApplicationBar.MenuItems[index] as ApplicationBarMenuItem;

            if (ABMI != null) base.ApplicationBar.MenuItems.Remove(ABMI);

            if (visibility)
            {
                ABMI = new ApplicationBarMenuItem(text);
                ABMI.IsEnabled = IsEnabled;
                ABMI.Click += handler;
                base.ApplicationBar.MenuItems.Insert(index, ABMI);
            }
        }
        //********************Appbar Events******************************
        #region 發佈到社交網站
        private void PostMsg_Click(object sender, EventArgs e)
        {
            Class.Effects.Vibrate();

            // In trial mode only a message is shown and nothing is shared.
            if (App.isTrial)
            {
                MessageBox.Show("對不起，此功能不能在試用版使用。\n請購買此程式以解除試用限制。", "試用限制", MessageBoxButton.OK);
            }
            else
            {
                string ShareMsg = TextArea.Text;
                if (ShareMsg.StartsWith("[Title]") && ShareMsg.IndexOf("[/Title]") > 0)
                {
                    // The start skips the 8-character closing tag plus one more character. For
                    // "[Title]Hi[/Title]\nBody", IndexOf gives 9, the start is 18 and the result is
                    // "Body"; with nothing after the tag the result is empty.
                    ShareMsg = ShareMsg.Substring(Math.Min(ShareMsg.IndexOf("[/Title]") + 9, ShareMsg.Length));
                }
                // The status-sharing task receives the text with every "│" marker removed.
                ShareStatusTask shareStatus = new ShareStatusTask
                {
                    Status = ShareMsg.Replace("│", "")
                };
                shareStatus.Show();
            }
        }
        #endregion

        #region 發送短訊
        /// <summary>
        /// Writes the raw text area contents into record 0 of `Temp.fdb` before navigating, so the
        /// text is kept across the page change. The query string picks SMS on the contact-selection
        /// page.
        /// </summary>
        private void SendSMS_Click(object sender, EventArgs e)
        {
            Class.Effects.Vibrate();
            Database.UpdateRecord("Temp.fdb", 0, "Value", TextArea.Text);
            NavigationService.Navigate(new Uri("/SelectContact/SelectContact.xaml?type=SMS", UriKind.Relative));
        }
        #endregion

        #region 發送電子郵件
        //發送電郵
        private void SendEmail_Click(object sender, EventArgs e)
        {
            // Same as `SendSMS_Click`: the text is saved to `Temp.fdb` record 0 first, and only
            // the query value differs.
            Class.Effects.Vibrate();
            Database.UpdateRecord("Temp.fdb", 0, "Value", TextArea.Text);
            NavigationService.Navigate(new Uri("/SelectContact/SelectContact.xaml?type=Email", UriKind.Relative));
        }
        #endregion

        //********************Events******************************
        #region TextArea Btn
        private void TextArea_RemoveBtn_Click(object sender, RoutedEventArgs e)
        {
            Class.Effects.Vibrate();

            // Keeps an undo copy before clearing: the text without markers, plus the caret
            // position. The position is measured on the text as it was, marker included.
            Redo_temp = TextArea.Text.Replace("│", "");
            Redo_SS = TextArea.SelectionStart;
            TextArea.Text = "";

            // While the text area is not focused, the cursor helper runs again on the now-empty
            // box.
            if (!IsTextAreaFocus)
            {
                Class.Control.ShowCursor_TextBox(TextArea);
            }

            // Swaps the clear button for the redo button, so one redo is available until text is
            // inserted again.
            RemoveBorder.Visibility = Visibility.Collapsed;
            RedoBorder.Visibility = Visibility.Visible;
            TextArea.UpdateLayout();
        }

        private void TextArea_ReDoBtn_Click(object sender, RoutedEventArgs e)
        {
            Class.Effects.Vibrate();
            // Restores the saved text and caret position, then runs the cursor helper and swaps
            // the redo button back to the clear button.
            TextArea.Text = Redo_temp;
            TextArea.SelectionStart = Redo_SS;

            Class.Control.ShowCursor_TextBox(TextArea);

            RemoveBorder.Visibility = Visibility.Visible;
            RedoBorder.Visibility = Visibility.Collapsed;
            TextArea.UpdateLayout();
        }

        private void TextArea_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The hint shows when the box is empty or holds only marker characters. For example,
            // "│" alone counts as empty.
            if (string.IsNullOrEmpty(TextArea.Text.Replace("│", "")))
            {
                TextArea_Hint.Visibility = Visibility.Visible;
            }
            else
            {
                TextArea_Hint.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        #region TelexInput
        //********************Events******************************
        #region Emoji

        private void Emoji_Click(object sender, EventArgs e)
        {
            // Moving focus to `Dummy` first takes focus away from `TextArea`, so its lost-focus
            // handling runs before the panel toggles.
            Class.Effects.Vibrate();

            Dummy.Focus();
            // Toggle: if either emoji panel is open, both close. Otherwise exactly one opens,
            // chosen by orientation.
            if (Emoji_Panel.Visibility == Visibility.Visible || Emoji_Panel_2.Visibility == Visibility.Visible)
            {
                Emoji_Panel.Visibility = Visibility.Collapsed;
                Emoji_Panel_2.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Only `PortraitUp` selects `Emoji_Panel`; every other orientation, including all
                // landscape ones, selects `Emoji_Panel_2`.
                if (Orientation == PageOrientation.PortraitUp)
                {
                    Emoji_Panel.Visibility = Visibility.Visible;
                }
                else
                {
                    Emoji_Panel_2.Visibility = Visibility.Visible;
                }
            }

        }

        #region WhatsApp Emoji
        /// <summary>
        /// Fills emoji set 1 on demand. The load button hides itself first, so each set is loaded
        /// once per button. Five line controls are filled from one file, with the two trailing
        /// arguments running 0 to 4 and then 5.
        /// </summary>
        private void Emoji_S1_LoadBtn_Click(object sender, RoutedEventArgs e)
        {
            Class.Effects.Vibrate();

            Button tempBtn = (Button)sender;
            tempBtn.Visibility = Visibility.Collapsed;

            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_1B.txt", Emoji_S1_Line_1, 0, 5);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_1B.txt", Emoji_S1_Line_2, 1, 5);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_1B.txt", Emoji_S1_Line_3, 2, 5);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_1B.txt", Emoji_S1_Line_4, 3, 5);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_1B.txt", Emoji_S1_Line_5, 4, 5);
        }

        /// <summary>
        /// Same pattern as set 1, using the second file for the five `Emoji_S2` lines.
        /// </summary>
        private void Emoji_S2_LoadBtn_Click(object sender, RoutedEventArgs e)
        {
            Class.Effects.Vibrate();

            Button tempBtn = (Button)sender;
            tempBtn.Visibility = Visibility.Collapsed;

            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_2B.txt", Emoji_S2_Line_1, 0, 5);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_2B.txt", Emoji_S2_Line_2, 1, 5);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_2B.txt", Emoji_S2_Line_3, 2, 5);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_2B.txt", Emoji_S2_Line_4, 3, 5);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_2B.txt", Emoji_S2_Line_5, 4, 5);
        }

        /// <summary>
        /// Same pattern, using the third file for the `Emoji_S3` lines.
        /// </summary>
        private void Emoji_S3_LoadBtn_Click(object sender, RoutedEventArgs e)
        {
            Class.Effects.Vibrate();

            Button tempBtn = (Button)sender;
            tempBtn.Visibility = Visibility.Collapsed;

            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_3B.txt", Emoji_S3_Line_1, 0, 5);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_3B.txt", Emoji_S3_Line_2, 1, 5);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_3B.txt", Emoji_S3_Line_3, 2, 5);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_3B.txt", Emoji_S3_Line_4, 3, 5);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_3B.txt", Emoji_S3_Line_5, 4, 5);
        }

        /// <summary>
        /// Same pattern, using the fourth file for the `Emoji_S4` lines.
        /// </summary>
        private void Emoji_S4_LoadBtn_Click(object sender, RoutedEventArgs e)
        {
            Class.Effects.Vibrate();

            Button tempBtn = (Button)sender;
            tempBtn.Visibility = Visibility.Collapsed;

            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_4B.txt", Emoji_S4_Line_1, 0, 5);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_4B.txt", Emoji_S4_Line_2, 1, 5);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_4B.txt", Emoji_S4_Line_3, 2, 5);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_4B.txt", Emoji_S4_Line_4, 3, 5);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_4B.txt", Emoji_S4_Line_5, 4, 5);
        }

        /// <summary>
        /// Same pattern, using the fifth file for the `Emoji_S5` lines.
        /// </summary>
        private void Emoji_S5_LoadBtn_Click(object sender, RoutedEventArgs e)
        {
            Class.Effects.Vibrate();

            Button tempBtn = (Button)sender;
            tempBtn.Visibility = Visibility.Collapsed;

            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_5B.txt", Emoji_S5_Line_1, 0, 5);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_5B.txt", Emoji_S5_Line_2, 1, 5);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_5B.txt", Emoji_S5_Line_3, 2, 5);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_5B.txt", Emoji_S5_Line_4, 3, 5);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_5B.txt", Emoji_S5_Line_5, 4, 5);
        }

        /// <summary>
        /// Eight-line variant: it reuses the first file but fills eight `Emoji_S6` lines, with the
        /// trailing arguments running 0 to 7 and then 8.
        /// </summary>
        private void Emoji_S6_LoadBtn_Click(object sender, RoutedEventArgs e)
        {
            Class.Effects.Vibrate();

            Button tempBtn = (Button)sender;
            tempBtn.Visibility = Visibility.Collapsed;

            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_1B.txt", Emoji_S6_Line_1, 0, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_1B.txt", Emoji_S6_Line_2, 1, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_1B.txt", Emoji_S6_Line_3, 2, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_1B.txt", Emoji_S6_Line_4, 3, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_1B.txt", Emoji_S6_Line_5, 4, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_1B.txt", Emoji_S6_Line_6, 5, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_1B.txt", Emoji_S6_Line_7, 6, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_1B.txt", Emoji_S6_Line_8, 7, 8);
        }

        /// <summary>
        /// Eight-line variant reusing the second file for the `Emoji_S7` lines.
        /// </summary>
        private void Emoji_S7_LoadBtn_Click(object sender, RoutedEventArgs e)
        {
            Class.Effects.Vibrate();

            Button tempBtn = (Button)sender;
            tempBtn.Visibility = Visibility.Collapsed;

            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_2B.txt", Emoji_S7_Line_1, 0, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_2B.txt", Emoji_S7_Line_2, 1, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_2B.txt", Emoji_S7_Line_3, 2, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_2B.txt", Emoji_S7_Line_4, 3, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_2B.txt", Emoji_S7_Line_5, 4, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_2B.txt", Emoji_S7_Line_6, 5, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_2B.txt", Emoji_S7_Line_7, 6, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_2B.txt", Emoji_S7_Line_8, 7, 8);
        }

        /// <summary>
        /// Eight-line variant reusing the third file for the `Emoji_S8` lines.
        /// </summary>
        private void Emoji_S8_LoadBtn_Click(object sender, RoutedEventArgs e)
        {
            Class.Effects.Vibrate();

            Button tempBtn = (Button)sender;
            tempBtn.Visibility = Visibility.Collapsed;

            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_3B.txt", Emoji_S8_Line_1, 0, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_3B.txt", Emoji_S8_Line_2, 1, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_3B.txt", Emoji_S8_Line_3, 2, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_3B.txt", Emoji_S8_Line_4, 3, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_3B.txt", Emoji_S8_Line_5, 4, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_3B.txt", Emoji_S8_Line_6, 5, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_3B.txt", Emoji_S8_Line_7, 6, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_3B.txt", Emoji_S8_Line_8, 7, 8);
        }

        /// <summary>
        /// Eight-line variant reusing the fourth file for the `Emoji_S9` lines.
        /// </summary>
        private void Emoji_S9_LoadBtn_Click(object sender, RoutedEventArgs e)
        {
            Class.Effects.Vibrate();

            Button tempBtn = (Button)sender;
            tempBtn.Visibility = Visibility.Collapsed;

            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_4B.txt", Emoji_S9_Line_1, 0, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_4B.txt", Emoji_S9_Line_2, 1, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_4B.txt", Emoji_S9_Line_3, 2, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_4B.txt", Emoji_S9_Line_4, 3, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_4B.txt", Emoji_S9_Line_5, 4, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_4B.txt", Emoji_S9_Line_6, 5, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_4B.txt", Emoji_S9_Line_7, 6, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_4B.txt", Emoji_S9_Line_8, 7, 8);
        }

        /// <summary>
        /// Eight-line variant reusing the fifth file for the `Emoji_S10` lines.
        /// </summary>
        private void Emoji_S10_LoadBtn_Click(object sender, RoutedEventArgs e)
        {
            Class.Effects.Vibrate();

            Button tempBtn = (Button)sender;
            tempBtn.Visibility = Visibility.Collapsed;

            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_5B.txt", Emoji_S10_Line_1, 0, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_5B.txt", Emoji_S10_Line_2, 1, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_5B.txt", Emoji_S10_Line_3, 2, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_5B.txt", Emoji_S10_Line_4, 3, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_5B.txt", Emoji_S10_Line_5, 4, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_5B.txt", Emoji_S10_Line_6, 5, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_5B.txt", Emoji_S10_Line_7, 6, 8);
            Add_WhatsApp_ListBox("Data/Emoji/WhatsApp_5B.txt", Emoji_S10_Line_8, 7, 8);
        }

        /// <summary>
        /// Unlike the bar handlers, sound and vibration here follow the user's settings, including
        /// the vibration strength.
        /// </summary>
        private void InsertEmoji_Click(object sender, RoutedEventArgs e)
        {
            Class.Effects.PlaySound(Setting.IsSoundEnabled, "Button");
            Class.Effects.Vibrate(Setting.IsVibrateEnabled, Setting.VibrateStrength);

            // The text to insert comes from the clicked button's `Tag`, which must be a string or
            // the cast throws.
            string EMOJI = (string)((Button)sender).Tag;

            Class.Control.Inset_TextBox(EMOJI, TextArea);

            //Show Cursor
            Class.Control.ShowCursor_TextBox(TextArea);

            // After an insert, the clear button returns and any pending redo is no longer offered.
            RemoveBorder.Visibility = Visibility.Visible;
            RedoBorder.Visibility = Visibility.Collapsed;
        }

        #endregion

        #endregion
        #endregion

        #region 繁簡轉換
        //********************繁簡轉換******************
        #region 繁體轉簡體
        private void CHT_To_CHS_Click(object sender, EventArgs e)
        {
            Class.Effects.Vibrate();

            // Without a network connection, the user is told and no request is made.
            if (!System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
            {
                MessageBox.Show("請開啟網絡連線，此功能需要連線到互聯網。", "未能連接到伺服器", MessageBoxButton.OK);
                return;
            }

            // Nothing is sent if, after removing markers and spaces, the text is empty.
            if (string.IsNullOrEmpty(TextArea.Text.Replace("│", "").Replace(" ", ""))) return;
            //處理顯示控項

            LoadingBar.Visibility = Visibility.Visible;
            // The request is asynchronous. `LoadingBar` stays visible until `TranslateCompleted`
            // hides it, and the text sent has its markers removed.
            Translator.TranslateAsync(APP_ID, TextArea.Text.Replace("│", ""), "zh-CHT", "zh-CHS", "text/plain", "general");
        }
        #endregion
        #region 簡體轉繁體
        /// <summary>
        /// Mirror of `CHT_To_CHS_Click` with the language pair reversed: Simplified to Traditional.
        /// </summary>
        private void CHS_To_CHT_Click(object sender, EventArgs e)
        {
            Class.Effects.Vibrate();

            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                MessageBox.Show("請開啟網絡連線，此功能需要連線到互聯網。", "未能連接到伺服器", MessageBoxButton.OK);
                return;
            }

            if (string.IsNullOrEmpty(TextArea.Text.Replace("│", "").Replace(" ", ""))) return;
            //處理顯示控項

            LoadingBar.Visibility = Visibility.Visible;
            Translator.TranslateAsync(APP_ID, TextArea.Text.Replace("│", ""), "zh-CHS", "zh-CHT", "text/plain", "general");
        }

        /// <summary>
        /// Handles the translation reply for both directions. The loading bar is hidden first,
        /// whether the request succeeded or not.
        /// </summary>
        void TranslateCompleted(object sender, BingTranslator.TranslateCompletedEventArgs e)
        {
            LoadingBar.Visibility = Visibility.Collapsed;

            // A failed request leaves the text as it was.
            if (e.Error != null)
            {
                MessageBox.Show("未能完成轉換，請稍後再試。", "未能連接到伺服器", MessageBoxButton.OK);
                return;
            }

            // On success the whole text area is replaced with the converted text, and the caret is
            // placed at its end.
            TextArea.Text = e.Result;

            TextArea.SelectionStart = e.Result.Length;

            Class.Control.ShowCursor_TextBox(TextArea);
        }
        #endregion
        #endregion

        #region More Apps
        //**********************其他功能***********************
        private void Others_Click(object sender, EventArgs e)
        {
            // Saves the text to `Temp.fdb` record 0, then opens the Others page.
            Class.Effects.Vibrate();

            Database.UpdateRecord("Temp.fdb", 0, "Value", TextArea.Text);

            NavigationService.Navigate(new Uri("/Others/Others.xaml", UriKind.Relative));
        }
        #endregion

        #region 設定
        /// <summary>
        /// Saves the text to `Temp.fdb` record 0, then opens the settings page.
        /// </summary>
        private void Setting_Click(object sender, EventArgs e)
        {
            Class.Effects.Vibrate();

            Database.UpdateRecord("Temp.fdb", 0, "Value", TextArea.Text);

            NavigationService.Navigate(new Uri("/Setting.xaml", UriKind.Relative));
        }

        /// <summary>
        /// Same save-then-navigate pattern, with the gift code page as the target.
        /// </summary>
        private void GiftCode_Click(object sender, EventArgs e)
        {
            Class.Effects.Vibrate();

            Database.UpdateRecord("Temp.fdb", 0, "Value", TextArea.Text);

            NavigationService.Navigate(new Uri("/GiftCode.xaml", UriKind.Relative));
        }
        #endregion

        #region 關於
        private void About_Click(object sender, EventArgs e)
        {
            Class.Effects.Vibrate();
            // Opens the About screen through the `Marketplace` helper.
            Marketplace.About();
        }
        #endregion

        #region otherEvesnt
        //TextArea
        private void TextArea_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Scrolling to an offset equal to the text's full height reaches the bottom, so the
            // newest line stays in view as the box grows.
            TextArea_ScrollViewer.ScrollToVerticalOffset(TextArea.ActualHeight);

            TextArea_ScrollViewer.UpdateLayout();
            TextArea.UpdateLayout();
        }

        //*******************Keyboard GotFocus and LostFocus************
        private void TextArea_GotFocus(object sender, RoutedEventArgs e)
        {
            // Marks the box as focused and hides `Results_Keyboard_Panel` while the text area is
            // being edited.
            IsTextAreaFocus = true;
            Results_Keyboard_Panel.Visibility = Visibility.Collapsed;

            if (TextArea.Text.Contains("│"))
            {
                int SS = TextArea.SelectionStart;
                // Only the first marker's position is used to shift the caret, while `Replace`
                // below removes every marker.
                int Mark = TextArea.Text.IndexOf("│");
                // Removing the marker shortens the text by one, so a caret past it moves back one:
                // "ab│c" with SelectionStart 3 becomes "abc" with 2, and "│abc" with 1 becomes
                // "abc" with 0. A caret before the marker is kept as it is.
                TextArea.Text = TextArea.Text.Replace("│", "");
                //處理浮標,如果浮標在最前.
                if (SS > Mark) SS--;
                TextArea.SelectionStart = SS;
            }
        }

        /// <summary>
        /// Clears the focus flag, shows `Results_Keyboard_Panel` again and runs the cursor helper
        /// on the text area.
        /// </summary>
        private void TextArea_LostFocus(object sender, RoutedEventArgs e)
        {
            IsTextAreaFocus = false;
            Results_Keyboard_Panel.Visibility = Visibility.Visible;

            Class.Control.ShowCursor_TextBox(TextArea);
        }

        //***Move cursor event
        private void Cursor_MoveBack_Click(object sender, EventArgs e)
        {
            // Focus goes to `Dummy` before the caret moves, so the lost-focus handling runs first.
            // The helper then moves the caret back by one.
            Dummy.Focus();
            Class.Effects.Vibrate();
            Class.Control.MoveCursor_TextBox(TextArea, -1);
        }

        private void Cursor_MoveNext_Click(object sender, EventArgs e)
        {
            // Same order as `Cursor_MoveBack_Click`, moving the caret forward by one.
            Dummy.Focus();
            Class.Effects.Vibrate();
            Class.Control.MoveCursor_TextBox(TextArea, 1);
        }

        //***SelectAll_Click
        private void SelectAll_Click(object sender, EventArgs e)
        {
            // Toggles focus based on `IsTextAreaFocus`. If the text area is focused, focus goes to
            // `Dummy`; otherwise the text area takes focus.
            Class.Effects.Vibrate();

            if (IsTextAreaFocus)
            {
                Dummy.Focus();
            }
            else
            {
                TextArea.Focus();
            }
        }

        /// <summary>
        /// Select-all version of the got-focus handler: it removes every marker and selects the
        /// whole text. Unlike `TextArea_GotFocus`, it does not set `IsTextAreaFocus`.
        /// </summary>
        private void TextArea_GotFocus_SelectAll(object sender, RoutedEventArgs e)
        {
            Results_Keyboard_Panel.Visibility = Visibility.Collapsed;
            TextArea.Text = TextArea.Text.Replace("│", "");
            TextArea.SelectAll();
        }

        /// <summary>
        /// Ends select-all mode after a single focus session: it runs the cursor helper, detaches
        /// both select-all handlers and attaches the normal focus handlers in their place.
        /// </summary>
        private void TextArea_LostFocus_SelectAll(object sender, RoutedEventArgs e)
        {
            Results_Keyboard_Panel.Visibility = Visibility.Visible;

            Class.Control.ShowCursor_TextBox(TextArea);

            TextArea.GotFocus -= TextArea_GotFocus_SelectAll;
            TextArea.LostFocus -= TextArea_LostFocus_SelectAll;

            TextArea.GotFocus += TextArea_GotFocus;
            TextArea.LostFocus += TextArea_LostFocus;
        }
        #endregion
    }
}
