using System.Collections.Generic;

namespace ChineseInput
{
    /// <summary>
    /// Provides associated word lookups per region.
    /// </summary>
    public sealed class AssocClass
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public AssocClass() { }

        /// <summary>
        /// Dictionary for associated words
        /// </summary>
        private static readonly Dictionary<string, string[]> Assoc_Dict = new Dictionary<string, string[]>
        {
            {"CN", MainPage.Assoc_CN}, {"HK", MainPage.Assoc_HK}, {"TW", MainPage.Assoc_TW}
        };

        /// <summary>
        /// This flag is static, so one value is shared by every AssocClass instance and lasts for
        /// the whole app run.
        /// </summary>
        private static bool Found = false;

        /// <summary>
        /// The words of the region chosen in Settings (Setting.AssocPath, e.g. "Assoc_HK") that begin
        /// with the given character, in the list's order; null when there are none. A list keeps the
        /// words of one character together, so the scan stops where that group ends.
        /// </summary>
        public static string[] GetResult(string Character)
        {
            string Region = Setting.AssocPath.Replace("Assoc_", "");
            if (!Assoc_Dict.ContainsKey(Region)) return null;

            List<string> Words = new List<string>();
            Found = false;
            foreach (string Word in Assoc_Dict[Region])
            {
                if (Word.StartsWith(Character, System.StringComparison.Ordinal))
                {
                    Words.Add(Word);
                    Found = true;
                }
                else if (Found) break;
            }
            return Found ? Words.ToArray() : null;
        }
    }
}
