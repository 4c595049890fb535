/*
 * Edits a WPF TextBox in place by rebuilding its Text around the caret. These methods delete,
 * insert and move characters, and they draw the caret as a visible "│" character. Each method
 * reads SelectionStart first and sets it again afterwards, since the whole Text is replaced.
 */
using System;
using System.Windows.Controls;
using System.Linq;


namespace ChineseInput.Class
{
    public sealed class Control
    {
        /// <summary>
        /// Deletes the character before the caret. For "abc" with the caret at 2, the result is
        /// "ac" with the caret at 1, and the method returns true. With an empty text or the caret
        /// at 0, nothing changes and it returns false.
        /// </summary>
        public static bool BackSpace_TextBox(TextBox textbox)
        {
            //TextBox所在位置 大於0時
            if (textbox.Text.Length > 0 && textbox.SelectionStart > 0)
            {
                int TextLocation = textbox.SelectionStart; //暫存游標位置
                textbox.Text = textbox.Text.Substring(0, textbox.SelectionStart-1) + textbox.Text.Substring(textbox.SelectionStart, textbox.Text.Length - textbox.SelectionStart);
                textbox.SelectionStart = TextLocation - 1; //TextBox所在位置
                return true;
            }
            else return false;
        }

        //在TextBox插入文字訊息
        public static void Inset_TextBox(string text,TextBox textbox)
        {
            // An empty string is skipped, which leaves the caret where it was.
            if (text != "")
            {
                int TextLocation = textbox.SelectionStart;
                // For "ac" with the caret at 1, inserting "b" gives "abc" and puts the caret at 2,
                // just after the inserted text.
                textbox.Text = textbox.Text.Substring(0, TextLocation) + text + textbox.Text.Substring(TextLocation, textbox.Text.Length - (TextLocation));
                textbox.SelectionStart = TextLocation + text.Length;
            }
        }

        //顯示TextBox游標
        public static void ShowCursor_TextBox(TextBox textbox)
        {
            // Any old marker is removed before a new one is placed. For "a│bc" with SelectionStart
            // 2, removing it gives "abc" and position 1, and the result is "a│bc" with
            // SelectionStart 2.
            int TextLocation = textbox.SelectionStart;
            //刪除Cursor
            if (textbox.Text.Contains("│"))
            {
                textbox.Text = textbox.Text.Replace("│", "");
                if(TextLocation>0)TextLocation--;
            }
            //加入Cursor
            textbox.Text = textbox.Text.Substring(0, TextLocation) + "│" + textbox.Text.Substring(TextLocation, textbox.Text.Length - (TextLocation));
            textbox.SelectionStart = TextLocation + 1;
        }

        //游標移動(左右鍵)
        public static void MoveCursor_TextBox(TextBox textbox,int Move)
        {
            int TextLocation = textbox.SelectionStart;
            //刪除Cursor
            if (textbox.Text.Contains("│")) 
            {
                textbox.Text = textbox.Text.Replace("│", "");
                TextLocation--;
            }
            //移動位置判定
            if (TextLocation + Move > 0) TextLocation += Move;
            else TextLocation = 0;
            // Clamps the position to the range 0 to Length, so Substring gets a valid index. For
            // "ab│c" at 3 with Move -1, the marker is removed (position 2), the new position is 1,
            // and the result is "a│bc".
            if (TextLocation > textbox.Text.Length) TextLocation = textbox.Text.Length;
            //加入Cursor
            textbox.Text = textbox.Text.Substring(0, TextLocation) + "│" + textbox.Text.Substring(TextLocation, textbox.Text.Length - (TextLocation));
            textbox.SelectionStart = TextLocation + 1;
        }

        //取出最後一字
        public static string RemoveLast(string text)
        {
            // Returns the text without its last character, or "" when the text is already empty.
            if (text.Length > 0)
            {
                text = text.Remove(text.Length - 1);
                return text;
            }
            else return "";
        }
    }
}
