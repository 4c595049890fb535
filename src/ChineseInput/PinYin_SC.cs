/*
 * Turns a typed simplified-Chinese pinyin code into candidate characters. On first use of the
 * class, static initializers read one text resource per letter from Data/PinYin_SC and split each
 * into an array of lines. The 26 arrays are filed in a dictionary keyed by uppercase letter, "A"
 * to "Z". Result passes that dictionary with the code to Class.Lookup.Result, so all tables are
 * loaded together up front, kept for the life of the app and shared by every call.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.IO;
using System.Windows.Resources;
using System.Net.Browser;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using ChineseInput.Class;

namespace ChineseInput
{
	/// <summary>
	/// Provides simplified Chinese pinyin input services.
	/// </summary>
    public sealed class PinYin_SC
    {
        #region Pinyin_SC
        /// <summary>
        /// Declared before the arrays on purpose. Static initializers run top to bottom, and a null
        /// separator array would make Split cut lines at any whitespace rather than only at
        /// newlines, turning entries that contain spaces into several.
        /// </summary>
        private static char[] delimiterChars = { '\n' };
        #region Q
        /// <summary>
        /// Fields follow keyboard order, Q W E R T Y and so on, but lookups go through the
        /// dictionary. Their position only matters relative to the separator above and the
        /// dictionary below, which must come after them or it would capture nulls. Unlike the
        /// Cantonese tables, every letter here has a file, V included. Each file is read whole with
        /// carriage returns removed, so a file ending in a newline leaves an empty string as its
        /// last entry. An exception opening any file fails the class's static initialization, and
        /// every later use of PinYin_SC throws.
        /// </summary>
        private static string[]
        Q = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_Q.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        W = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_W.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        E = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_E.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        R = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_R.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        T = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_T.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        Y = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_Y.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        U = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_U.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        I = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_I.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        O = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_O.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        P = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_P.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        A = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_A.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        S = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_S.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        D = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_D.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        F = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_F.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        G = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_G.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        H = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_H.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        J = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_J.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        K = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_K.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        L = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_L.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        Z = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_Z.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        X = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_X.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        C = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_C.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        V = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_V.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        B = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_B.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        N = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_N.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        M = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/PinYin_SC/PinYin_M.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
        #endregion

        /// <summary>
        /// Dictionary for PinYin
        /// </summary>
        private static readonly Dictionary<string, string[]> PinYin_Dict = new Dictionary<string, string[]>
        {
            {"A", A}, {"B", B}, {"C", C}, {"D", D}, {"E", E}, {"F", F}, {"G", G}, {"H", H}, {"I", I}, {"J", J},
            {"K", K}, {"L", L}, {"M", M}, {"N", N}, {"O", O}, {"P", P}, {"Q", Q}, {"R", R}, {"S", S}, {"T", T},
            {"U", U}, {"V", V}, {"W", W}, {"X", X}, {"Y", Y}, {"Z", Z}
        };
        #endregion

        /// <summary>
        /// The candidates of the typed code, one character each; null when the code has none.
        /// </summary>
        public static string[] Result(string Code)
        {
            // Only forwards. The matching rules, and how an empty, lowercase or non-letter code is
            // treated, live inside Class.Lookup.Result.
            return Class.Lookup.Result(PinYin_Dict, Code);
        }
    }
}
