/*
 * Loads 26 candidate lists for pinyin input from resource files, one per letter, and answers
 * lookups for a typed code. Each list is read when the type is initialized. The whole file is read
 * into a string, carriage returns are dropped and the rest is split on line feeds, so every line
 * becomes one array entry. The lists are then gathered into a dictionary keyed by the uppercase
 * letters "A" to "Z". Result hands that dictionary and the code to Class.Lookup.Result. Nothing is
 * reloaded afterwards, and all members are static.
 */
namespace ChineseInput
{
    using System.Collections.Generic;
    using System;
    using System.Windows;
    using System.IO;

    public sealed class PinYin_TC
    {
        /// <summary>
        /// Line feed is the only separator; carriage returns are removed first, so files with
        /// Windows or Unix line endings split alike.
        /// </summary>
        static char[] delimiterChars = { '\n' };
        /// <summary>
        /// A file reading "a\r\nb\r\n" becomes "a\nb\n" and then ["a", "b", ""], so a trailing line
        /// feed leaves an empty last entry. The same read repeats for each letter below, declared
        /// in keyboard order Q to M, and all 26 resources are read together when the class is
        /// initialized.
        /// </summary>
        static string[] Q = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_Q.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] W = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_W.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] E = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_E.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] R = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_R.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] T = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_T.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] Y = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_Y.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] U = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_U.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] I = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_I.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] O = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_O.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] P = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_P.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] A = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_A.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] S = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_S.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] D = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_D.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] F = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_F.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] G = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_G.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] H = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_H.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] J = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_J.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] K = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_K.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] L = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_L.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] Z = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_Z.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] X = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_X.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] C = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_C.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] V = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_V.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] B = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_B.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] N = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_N.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] M = new StreamReader(Application.GetResourceStream(new Uri(@"Data/PinYin_TC/PinYin_M.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        /// <summary>
        /// Static initializers run in textual order, so this dictionary must stay below the 26
        /// array fields; moved above them, it would capture null for every letter. Keys are single
        /// uppercase letters, and their order in the initializer has no effect on lookups.
        /// </summary>
        static readonly Dictionary<string, string[]> PinYin_Dict = new Dictionary<string, string[]>() { 
            { "A", A },
            { "B", B },
            { "C", C },
            { "D", D },
            { "E", E },
            { "F", F },
            { "G", G },
            { "H", H },
            { "I", I },
            { "J", J },
            { "K", K },
            { "L", L },
            { "M", M },
            { "N", N },
            { "O", O },
            { "P", P },
            { "Q", Q },
            { "R", R },
            { "S", S },
            { "T", T },
            { "U", U },
            { "V", V },
            { "W", W },
            { "X", X },
            { "Y", Y },
            { "Z", Z }
        };
        /// <summary>
        /// Holds no state, so an instance offers nothing beyond the static members.
        /// </summary>
        public PinYin_TC()
        {
            
        }

        /// <summary>
        /// The candidates of the typed code, one character each; null when the code has none.
        /// </summary>
        public static string[] Result(string Code)
        {
            // The code is passed unchanged; how it is matched against the letter keys is left to
            // Class.Lookup.Result.
            return Class.Lookup.Result(PinYin_Dict, Code);
        }
    }
}
