/*
 * Loads 26 text tables, one per letter key, from application resources when the type is first
 * used, and keeps them for the life of the app. Each table is read whole, has carriage returns
 * stripped and is split into lines. The tables are gathered into one dictionary keyed by letter.
 * Result hands that dictionary and the typed code to the shared lookup, so the class holds no
 * state beyond the tables loaded at start-up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;


namespace ChineseInput
{
    public sealed class Boshiamy_TC
    {
        /// <summary>
        /// Only '\n' is a delimiter; the '\r' characters are removed before splitting, so files
        /// with CRLF and LF line endings give the same lines. A file ending in a newline yields one
        /// extra empty string as its last element.
        /// </summary>
        static char[] delimiterChars = { '\n' };

        /// <summary>
        /// Static field initializers run in the order they are written, so these 26 arrays are
        /// filled before Boshiamy_Dict below captures them; moving the dictionary above them would
        /// store null for every letter. Application.GetResourceStream returns null for a resource
        /// that is not there, so a missing or renamed file makes the type initializer throw, and
        /// every later use of the class then throws TypeInitializationException.
        /// </summary>
        static string[] Q = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_Q.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] W = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_W.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] E = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_E.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] R = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_R.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] T = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_T.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] Y = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_Y.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] U = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_U.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] I = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_I.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] O = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_O.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] P = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_P.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] A = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_A.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] S = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_S.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] D = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_D.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] F = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_F.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] G = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_G.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] H = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_H.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] J = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_J.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] K = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_K.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] L = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_L.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        /// <summary>
        /// The fields are declared in keyboard-row order and the dictionary lists them
        /// alphabetically; neither order affects the result, since each key points to its own
        /// array.
        /// </summary>
        static string[] Z = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_Z.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] X = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_X.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] C = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_C.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] V = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_V.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] B = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_B.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] N = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_N.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] M = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_TC/Boshiamy_M.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);

        /// <summary>
        /// Keys are single uppercase letters, compared with the default case-sensitive string
        /// comparer, so "a" is a different key from "A". It is readonly, but the arrays it holds
        /// can still be changed by anything that reaches them.
        /// </summary>
        static readonly Dictionary<string, string[]> Boshiamy_Dict = new Dictionary<string, string[]>() 
        {
            {"A", A},
            {"B", B},
            {"C", C},
            {"D", D},
            {"E", E},
            {"F", F},
            {"G", G},
            {"H", H},
            {"I", I},
            {"J", J},
            {"K", K},
            {"L", L},
            {"M", M},
            {"N", N},
            {"O", O},
            {"P", P},
            {"Q", Q},
            {"R", R},
            {"S", S},
            {"T", T},
            {"U", U},
            {"V", V},
            {"W", W},
            {"X", X},
            {"Y", Y},
            {"Z", Z}
        };

        /// <summary>
        /// The candidates of the typed code, one character each; null when the code has none.
        /// </summary>
        public static string[] Result(string Code)
        {
            // Every call reuses the same dictionary and arrays, so a call costs only the lookup;
            // the file reading happened once, on first use of the class.
            return Class.Lookup.Result(Boshiamy_Dict, Code);
        }
    }
}
