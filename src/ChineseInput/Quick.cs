/*
 * Maps the letters "A" to "Z" to candidate arrays held by MainPage and answers lookups for a typed
 * code through Class.Lookup.Result. It works like PinYin_TC but loads no files itself.
 */
namespace ChineseInput
{
    using System.Collections.Generic;
    public sealed class Quick
    {
        static char[] delimiterChars = { '\n' };
        /// <summary>
        /// Each entry copies the array reference that MainPage.Quick_X holds when Quick is
        /// initialized. Assigning a new array to that field later is not seen here, while changes
        /// inside the same array are.
        /// </summary>
        static readonly Dictionary<string, string[]> Quick_Dict = new Dictionary<string, string[]>() { 
            { "A", MainPage.Quick_A },
            { "B", MainPage.Quick_B },
            { "C", MainPage.Quick_C },
            { "D", MainPage.Quick_D },
            { "E", MainPage.Quick_E },
            { "F", MainPage.Quick_F },
            { "G", MainPage.Quick_G },
            { "H", MainPage.Quick_H },
            { "I", MainPage.Quick_I },
            { "J", MainPage.Quick_J },
            { "K", MainPage.Quick_K },
            { "L", MainPage.Quick_L },
            { "M", MainPage.Quick_M },
            { "N", MainPage.Quick_N },
            { "O", MainPage.Quick_O },
            { "P", MainPage.Quick_P },
            { "Q", MainPage.Quick_Q },
            { "R", MainPage.Quick_R },
            { "S", MainPage.Quick_S },
            { "T", MainPage.Quick_T },
            { "U", MainPage.Quick_U },
            { "V", MainPage.Quick_V },
            { "W", MainPage.Quick_W },
            { "X", MainPage.Quick_X },
            { "Y", MainPage.Quick_Y },
            { "Z", MainPage.Quick_Z }
        };
        public Quick()
        {

        }

        /// <summary>
        /// The candidates of the typed code, one character each; null when the code has none.
        /// </summary>
        public static string[] Result(string Code)
        {
            return Class.Lookup.Result(Quick_Dict, Code);
        }
    }
}
