/*
 * Builds a lookup table for one input scheme from 26 text resources bundled with the application,
 * one per Latin letter, and answers code lookups against it. The static constructor reads every
 * resource into an array of lines and registers each array under its uppercase letter. Result
 * hands that table and the typed code to Lookup.Result. All state is static and filled once, so
 * lookups never touch the resources again.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows;


namespace ChineseInput
{
    public sealed class Boshiamy_SC
    {
        /// <summary>
        /// Only LF is a separator; carriage returns are stripped before splitting, so files saved
        /// with CRLF or LF endings give the same lines.
        /// </summary>
        static char[] delimiterChars = { '\n' };
        /// <summary>
        /// One array per letter, each holding the lines of the resource file named after that
        /// letter; they are read again only when the dictionary is filled.
        /// </summary>
        static string[] Q, W, E, R, T, Y, U, I, O, P, A, S, D, F, G, H, J, K, L, Z, X, C, V, B, N, M;

        /// <summary>
        /// Runs once, before the first call to Result, and reads all 26 resources at that moment.
        /// If any read throws, the runtime reports a TypeInitializationException on this and every
        /// later use of the class.
        /// </summary>
        static Boshiamy_SC()
        {
            // Each line reads the whole resource as text, removes "\r" and splits on "\n". For
            // content "x\r\ny\r\n" that gives "x\ny\n" and then the array {"x", "y", ""}, because
            // a trailing newline leaves one empty last element.
            Q = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_Q.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            W = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_W.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            E = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_E.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            R = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_R.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            T = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_T.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            Y = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_Y.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            U = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_U.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            I = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_I.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            O = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_O.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            P = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_P.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            A = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_A.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            S = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_S.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            D = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_D.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            F = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_F.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            G = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_G.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            H = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_H.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            J = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_J.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            K = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_K.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            L = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_L.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            Z = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_Z.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            X = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_X.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            C = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_C.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            V = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_V.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            B = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_B.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            N = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_N.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);
            M = new StreamReader(Application.GetResourceStream(new Uri("Data/Boshiamy_SC/Boshiamy_M.txt", UriKind.Relative)).Stream).ReadToEnd().Replace("\r", "").Split(delimiterChars);

            // Keys are single uppercase letters. Dictionary.Add throws on a repeated key, so each
            // letter can be registered only once.
            Boshiamy_Dict = new Dictionary<string, string[]>();
            Boshiamy_Dict.Add("A", A);
            Boshiamy_Dict.Add("B", B);
            Boshiamy_Dict.Add("C", C);
            Boshiamy_Dict.Add("D", D);
            Boshiamy_Dict.Add("E", E);
            Boshiamy_Dict.Add("F", F);
            Boshiamy_Dict.Add("G", G);
            Boshiamy_Dict.Add("H", H);
            Boshiamy_Dict.Add("I", I);
            Boshiamy_Dict.Add("J", J);
            Boshiamy_Dict.Add("K", K);
            Boshiamy_Dict.Add("L", L);
            Boshiamy_Dict.Add("M", M);
            Boshiamy_Dict.Add("N", N);
            Boshiamy_Dict.Add("O", O);
            Boshiamy_Dict.Add("P", P);
            Boshiamy_Dict.Add("Q", Q);
            Boshiamy_Dict.Add("R", R);
            Boshiamy_Dict.Add("S", S);
            Boshiamy_Dict.Add("T", T);
            Boshiamy_Dict.Add("U", U);
            Boshiamy_Dict.Add("V", V);
            Boshiamy_Dict.Add("W", W);
            Boshiamy_Dict.Add("X", X);
            Boshiamy_Dict.Add("Y", Y);
            Boshiamy_Dict.Add("Z", Z);
        }

        /// <summary>
        /// Assigned only in the static constructor; readonly fixes the reference, while the arrays
        /// it holds stay writable.
        /// </summary>
        static readonly Dictionary<string, string[]> Boshiamy_Dict;

        /// <summary>
        /// The candidates of the typed code, one character each; null when the code has none.
        /// </summary>
        public static string[] Result(string Code)
        {
            // The code is passed on unchanged. The dictionary uses the default case-sensitive
            // string comparer, so only uppercase letters match its keys.
            return Class.Lookup.Result(Boshiamy_Dict, Code);
        }
    }
}
