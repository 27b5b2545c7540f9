using I2.Loc;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The game's door to I2 Localization: a term's text in the current language (null when the
    /// term has none), and the current language code.
    /// </summary>
    public static class LocalizationWrapper
    {
        public static string GetTranslation(string term)
        {
            return GetTranslation(term, true);
        }

        public static string GetTranslation(string term, bool fixForRTL)
        {
            return LocalizationManager.GetTranslation(term, fixForRTL);
        }

        /// <summary>
        /// A dialogue line's text in the current language; its term is the line id with '/' for '_'.
        /// </summary>
        public static string GetDialogueTranslation(string term, bool fixForRTL)
        {
            return GetTranslation(term, fixForRTL);
        }

        public static string GetLanguage()
        {
            return LocalizationManager.CurrentLanguage;
        }
    }
}
