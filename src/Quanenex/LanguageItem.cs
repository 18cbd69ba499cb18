using System;

namespace Quanenex
{
    /// <summary>
    /// One row of the text table: the id the code asks for and its text in each language.
    /// </summary>
    [Serializable]
    public class LanguageItem
    {
        public string id;
        public string ENG;
        public string IND;
        public string THAI;
        public string CHINA;
    }
}
