using System;
using System.Collections.Generic;

namespace ChineseInput.Class
{
    public sealed class Lookup
    {
        /// <summary>
        /// The table is chosen by the code's first letter; each line holds a code, a space and its
        /// candidates, e.g. "ming 明名鳴". Codes compare without case, so the CangJie keys'
        /// upper-case codes meet the tables' lower-case ones. An empty code, a letter without a
        /// table or a code with no line gives null.
        /// </summary>
        public static string[] Result(Dictionary<string, string[]> Tables, string Code)
        {
            if (string.IsNullOrEmpty(Code)) return null;
            string Key = Code.Substring(0, 1).ToUpperInvariant();
            if (!Tables.ContainsKey(Key) || Tables[Key] == null) return null;

            foreach (string Line in Tables[Key])
            {
                int Space = Line.IndexOf(' ');
                if (Space > 0 && string.Equals(Line.Substring(0, Space), Code, StringComparison.OrdinalIgnoreCase))
                {
                    // Candidates are single characters, so each one becomes its own entry.
                    string Candidates = Line.Substring(Space + 1);
                    string[] Result = new string[Candidates.Length];
                    for (int i = 0; i < Candidates.Length; i++)
                        Result[i] = Candidates.Substring(i, 1);
                    return Result;
                }
            }
            return null;
        }
    }
}
