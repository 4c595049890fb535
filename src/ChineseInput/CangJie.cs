namespace ChineseInput
{
    using System.Collections.Generic;
    public sealed class CangJie
    {
        /// <summary>
        /// Each entry holds the array MainPage exposes when CangJie is first used, as Quick does.
        /// Keys are single upper-case letters.
        /// </summary>
        static readonly Dictionary<string, string[]> CangJie_Dict = new Dictionary<string, string[]>() { 
            { "A", MainPage.CangJie_A },
            { "B", MainPage.CangJie_B },
            { "C", MainPage.CangJie_C },
            { "D", MainPage.CangJie_D },
            { "E", MainPage.CangJie_E },
            { "F", MainPage.CangJie_F },
            { "G", MainPage.CangJie_G },
            { "H", MainPage.CangJie_H },
            { "I", MainPage.CangJie_I },
            { "J", MainPage.CangJie_J },
            { "K", MainPage.CangJie_K },
            { "L", MainPage.CangJie_L },
            { "M", MainPage.CangJie_M },
            { "N", MainPage.CangJie_N },
            { "O", MainPage.CangJie_O },
            { "P", MainPage.CangJie_P },
            { "Q", MainPage.CangJie_Q },
            { "R", MainPage.CangJie_R },
            { "S", MainPage.CangJie_S },
            { "T", MainPage.CangJie_T },
            { "U", MainPage.CangJie_U },
            { "V", MainPage.CangJie_V },
            { "W", MainPage.CangJie_W },
            { "X", MainPage.CangJie_X },
            { "Y", MainPage.CangJie_Y },
            { "Z", MainPage.CangJie_Z }
        };

        /// <summary>
        /// The candidates of the typed code, one character each; null when the code has none.
        /// </summary>
        public static string[] Result(string Code)
        {
            return Class.Lookup.Result(CangJie_Dict, Code);
        }
    }
}
