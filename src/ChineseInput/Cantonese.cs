/*
 * Turns a typed Cantonese code into candidate characters. On first use of the class, static
 * initializers read one text resource per initial letter from Data/Cantonese into an array of
 * lines. Each array is filed in a dictionary under its uppercase letter. Result hands that
 * dictionary and the code to Class.Lookup.Result, so the whole table is loaded once, kept in
 * memory for the life of the app and shared by every call.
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
	/// Provides Cantonese input services.
	/// </summary>
	public sealed class Cantonese
    {
        #region Main
        /// <summary>
        /// Default Constructor
        /// </summary>
        public Cantonese() { }
        #endregion

        #region Cantonese
        /// <summary>
        /// Must stay above the arrays. Static field initializers run in the order written, and if
        /// this were still null when they ran, Split would break lines at any whitespace instead of
        /// only at newlines.
        /// </summary>
        private static char[] delimiterChars = { '\n' };

        /// <summary>
        /// Each file is read whole, carriage returns are dropped and the text is split on newlines,
        /// so "a\r\nb\r\n" becomes {"a", "b", ""}; a file that ends in a newline leaves an empty
        /// last entry. The letters I, Q, R, V and X load no file and stay null, so the dictionary
        /// holds null under those keys. The dictionary must stay below these fields, or it would
        /// capture them before they are set and hold null for every letter. If any resource fails
        /// to open, the exception makes the class's static initialization fail, and every later use
        /// of Cantonese throws.
        /// </summary>
        private static string[]
        Cantonese_A = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/Cantonese/Cantonese_A.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        Cantonese_B = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/Cantonese/Cantonese_B.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        Cantonese_C = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/Cantonese/Cantonese_C.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        Cantonese_D = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/Cantonese/Cantonese_D.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        Cantonese_E = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/Cantonese/Cantonese_E.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        Cantonese_F = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/Cantonese/Cantonese_F.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        Cantonese_G = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/Cantonese/Cantonese_G.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        Cantonese_H = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/Cantonese/Cantonese_H.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        Cantonese_I = null,
        Cantonese_J = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/Cantonese/Cantonese_J.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        Cantonese_K = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/Cantonese/Cantonese_K.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        Cantonese_L = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/Cantonese/Cantonese_L.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        Cantonese_M = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/Cantonese/Cantonese_M.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        Cantonese_N = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/Cantonese/Cantonese_N.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        Cantonese_O = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/Cantonese/Cantonese_O.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        Cantonese_P = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/Cantonese/Cantonese_P.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        Cantonese_Q = null,
        Cantonese_R = null,
        Cantonese_S = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/Cantonese/Cantonese_S.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        Cantonese_T = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/Cantonese/Cantonese_T.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        Cantonese_U = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/Cantonese/Cantonese_U.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        Cantonese_V = null,
        Cantonese_W = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/Cantonese/Cantonese_W.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        Cantonese_X = null,
        Cantonese_Y = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/Cantonese/Cantonese_Y.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars),
        Cantonese_Z = new System.IO.StreamReader(Application.GetResourceStream(new Uri("Data/Cantonese/Cantonese_Z.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);

        /// <summary>
        /// Dictionary for Cantonese
        /// </summary>
        private static readonly Dictionary<string, string[]> Cantonese_Dict = new Dictionary<string, string[]>
        {
            {"A", Cantonese_A}, {"B", Cantonese_B}, {"C", Cantonese_C},
            {"D", Cantonese_D}, {"E", Cantonese_E}, {"F", Cantonese_F},
            {"G", Cantonese_G}, {"H", Cantonese_H}, {"I", Cantonese_I},
            {"J", Cantonese_J}, {"K", Cantonese_K}, {"L", Cantonese_L},
            {"M", Cantonese_M}, {"N", Cantonese_N}, {"O", Cantonese_O},
            {"P", Cantonese_P}, {"Q", Cantonese_Q}, {"R", Cantonese_R},
            {"S", Cantonese_S}, {"T", Cantonese_T}, {"U", Cantonese_U},
            {"V", Cantonese_V}, {"W", Cantonese_W}, {"X", Cantonese_X},
            {"Y", Cantonese_Y}, {"Z", Cantonese_Z}
        };
        #endregion

        /// <summary>
        /// The candidates of the typed code, one character each; null when the code has none.
        /// </summary>
        public static string[] Result(string Code)
        {
            // Only forwards the code with this class's dictionary. What counts as a match, and
            // what happens for a letter whose array is null, is decided inside
            // Class.Lookup.Result.
            return Class.Lookup.Result(Cantonese_Dict, Code);
        }
    }
}
