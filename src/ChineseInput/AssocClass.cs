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
    }
}
