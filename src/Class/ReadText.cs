/*
 * Helpers over text files bundled as app resources, plus string rewriting. ReadText reads a
 * resource into lines, or into a grid of comma-separated fields. Replace uses that grid as a list
 * of find-and-replace pairs. Convect swaps keyboard letters for the radical characters shown on
 * the Cangjie layout, and back.
 */
using Microsoft.Phone.Tasks;
using System;
using System.Windows;
using System.IO;

namespace ChineseInput.Class
{
    public sealed class ReadText
    {
        /// <summary>
        /// On any failure, including a missing resource, this shows a message box and returns null,
        /// so callers must check for null. A file ending in a newline yields a final empty string.
        /// </summary>
        public static string[] ToArray(string Textfile_Path)
        {
            try
            {
                char[] delimiterChars = { '\n' };

                using (StreamReader tempreader = new StreamReader(Application.GetResourceStream(new System.Uri(Textfile_Path, UriKind.Relative)).Stream))
                {
                    return tempreader.ReadToEnd().Replace("\r", "").Split(delimiterChars);
                }
            }
            catch
            {
                MessageBox.Show("Error in open text file.");
                return null;
            }
        }


        /// <summary>
        /// Unlike ToArray this has no catch, so errors reach the caller. Each line is split on
        /// commas and its first FieldCount fields are kept. Any line with fewer fields, including
        /// an empty last line left by a final newline, throws IndexOutOfRangeException.
        /// </summary>
        public static string[,] To2DArray(string Textfile_Path, int FieldCount)
        {
            using (StreamReader tempreader = new StreamReader(Application.GetResourceStream(new System.Uri(Textfile_Path, UriKind.Relative)).Stream))
            {
                string[,] temparray = null;
                string[] tempstring = null;

                tempreader.BaseStream.Seek(0, SeekOrigin.Begin);
                tempstring = tempreader.ReadToEnd().Replace("\r", "").Split('\n');
                temparray = new string[tempstring.Length, FieldCount];

                for (int i = 0; i <= tempstring.Length - 1; i++)
                    for (int j = 0; j <= FieldCount - 1; j++)
                        temparray[i, j] = tempstring[i].Split(',')[j];
                return temparray;
            }
        }
    }


    public sealed class Replace
    {
        public static string ReplaceByTargetFile(string InputText, string TargetFilePath)
        {
            // Pairs are applied in file order to the text as rewritten so far: with lines "a,b"
            // then "b,c", the input "a" becomes "b" and then "c".
            string[,] temparray = ReadText.To2DArray(TargetFilePath, 2);

            for (int i = 0; i < temparray.GetLength(0); i++)
                InputText = InputText.Replace(temparray[i, 0], temparray[i, 1]);

            return InputText;
        }
    }

    public sealed class Convect
    {
        public static string ToPhase(string _Source)
        {
            // Input is uppercased first, so "abc" gives "日月金", and ToKey turns that back into
            // "ABC". No replacement emits a Latin letter that a later step would match, so the
            // order of the chain does not change the result.
            return _Source.ToUpper()
            .Replace("Q", "手")
            .Replace("W", "田")
            .Replace("E", "水")
            .Replace("R", "口")
            .Replace("T", "廿")
            .Replace("Y", "卜")
            .Replace("U", "山")
            .Replace("I", "戈")
            .Replace("O", "人")
            .Replace("P", "心")
            .Replace("A", "日")
            .Replace("S", "尸")
            .Replace("D", "木")
            .Replace("F", "火")
            .Replace("G", "土")
            .Replace("H", "竹")
            .Replace("J", "十")
            .Replace("K", "大")
            .Replace("L", "中")
            .Replace("Z", "Ｚ")
            .Replace("X", "難")
            .Replace("C", "金")
            .Replace("V", "女")
            .Replace("B", "月")
            .Replace("N", "弓")
            .Replace("M", "一");
        }

        public static string ToKey(string _Source)
        {
            return _Source.ToUpper()
            .Replace("手", "Q")
            .Replace("田", "W")
            .Replace("水", "E")
            .Replace("口", "R")
            .Replace("廿", "T")
            .Replace("卜", "Y")
            .Replace("山", "U")
            .Replace("戈", "I")
            .Replace("人", "O")
            .Replace("心", "P")
            .Replace("日", "A")
            .Replace("尸", "S")
            .Replace("木", "D")
            .Replace("火", "F")
            .Replace("土", "G")
            .Replace("竹", "H")
            .Replace("十", "J")
            .Replace("大", "K")
            .Replace("中", "L")
            .Replace("Ｚ", "Z")
            .Replace("難", "X")
            .Replace("金", "C")
            .Replace("女", "V")
            .Replace("月", "B")
            .Replace("弓", "N")
            .Replace("一", "M");
        }
    }
}
