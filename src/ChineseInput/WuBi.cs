/*
 * Loads 26 text resources, one per letter A to Z, into string arrays of lines. It keys them by the
 * uppercase letter, and Result passes that table with the typed code to Class.Lookup.Result. All
 * of the loading happens in static field initializers, so it runs once, the first time WuBi is
 * used. Static initializers run in the order they are written, so delimiterChars and the arrays
 * must stay above WuBi_Dict. If the dictionary moved above them, it would capture null arrays. If
 * delimiterChars moved below the arrays, Split would get a null array and split on any whitespace
 * instead of on newlines.
 */
using Microsoft.Phone.Shell;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.IO;

namespace ChineseInput
{
    public sealed class WuBi
    {
        /// <summary>
        /// Only '\n' is needed, because each loader strips '\r' before splitting.
        /// </summary>
        static char[] delimiterChars = { '\n' };

        /// <summary>
        /// Removing "\r" first makes CRLF and LF files give the same lines. Split keeps empty
        /// entries, so a trailing newline adds a final "" element. A missing resource makes
        /// GetResourceStream return null and the StreamReader constructor throw. Any exception here
        /// turns into a TypeInitializationException, and WuBi cannot be used at all after that.
        /// </summary>
        static string[] Q = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_Q.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] W = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_W.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] E = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_E.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] R = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_R.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] T = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_T.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] Y = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_Y.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] U = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_U.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] I = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_I.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] O = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_O.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] P = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_P.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] A = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_A.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] S = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_S.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] D = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_D.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] F = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_F.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] G = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_G.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] H = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_H.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] J = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_J.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] K = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_K.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] L = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_L.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] Z = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_Z.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] X = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_X.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] C = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_C.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] V = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_V.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] B = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_B.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] N = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_N.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        static string[] M = new StreamReader(Application.GetResourceStream(new Uri("Data/WuBi/WuBi_M.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);

        /// <summary>
        /// The dictionary uses the default case-sensitive string comparer, so only the uppercase
        /// letters "A" to "Z" are keys. Each value is the same array instance as the field, not a
        /// copy.
        /// </summary>
        private static readonly Dictionary<string, string[]> WuBi_Dict = new Dictionary<string, string[]>()
        {
            {"A", A}, {"B", B}, {"C", C}, {"D", D}, {"E", E},  {"F", F}, {"G", G}, {"H", H}, {"I", I}, {"J", J}, 
            {"K", K}, {"L", L}, {"M", M}, {"N", N}, {"O", O},  {"P", P}, {"Q", Q}, {"R", R}, {"S", S}, {"T", T}, 
            {"U", U}, {"V", V}, {"W", W}, {"X", X}, {"Y", Y},  {"Z", Z}
        };

        /// <summary>
        /// The candidates of the typed code, one character each; null when the code has none.
        /// </summary>
        public static string[] Result(string Code)
        {
            // The lookup logic itself is in Class.Lookup.Result; this class only supplies its
            // letter-keyed table.
            return Class.Lookup.Result(WuBi_Dict, Code);
        }
    }
}
