// Stand-in for I2 Localization: LocalizationManager, the current language and term translations read from Resources/I2Languages.json.
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// Data: the TextAsset "I2Languages" (src/Resources/I2Languages.json), of the form
    /// {"languages": ["en-US", "fr-FR"], "terms": {"Term/Name": {"en-US": "...", "fr-FR": "..."}}}.
    /// Language names are the codes the game passes. The first listed language is current until one is set.
    /// An engine reset forgets the current language, the listeners and the loaded data.
    /// </summary>
    public static class LocalizationManager
    {
        public delegate void OnLocalizeCallback();

        /// <summary>Raised after the current language changed.</summary>
        public static event OnLocalizeCallback OnLocalizeEvent;

        static Data data;
        static string currentLanguage;

        static LocalizationManager()
        {
            Engine.Resetting += () =>
            {
                data = null;
                currentLanguage = null;
                OnLocalizeEvent = null;
            };
        }

        sealed class Data
        {
            public List<string> languages = new List<string>();
            public Dictionary<string, Dictionary<string, string>> terms = new Dictionary<string, Dictionary<string, string>>();
        }

        static Data Loaded
        {
            get
            {
                if (data != null) return data;
                var asset = Resources.Load<TextAsset>("I2Languages");
                if (asset == null) Debug.LogError("[I2] Resources/I2Languages not found: no languages or terms");
                data = asset == null ? null : JsonConvert.DeserializeObject<Data>(asset.text);
                if (data == null) data = new Data();
                if (data.languages == null) data.languages = new List<string>();
                if (data.terms == null) data.terms = new Dictionary<string, Dictionary<string, string>>();
                return data;
            }
        }

        const string SavedLanguageKey = "I2 Language";

        /// <summary>
        /// Setting a listed language that differs from the current one switches to it, keeps it in PlayerPrefs and raises
        /// OnLocalizeEvent; other values are ignored. At start the language kept in PlayerPrefs is current, else the first listed.
        /// </summary>
        public static string CurrentLanguage
        {
            get
            {
                if (currentLanguage == null)
                {
                    string saved = PlayerPrefs.GetString(SavedLanguageKey, null);
                    currentLanguage = HasLanguage(saved) ? saved : Loaded.languages.Count > 0 ? Loaded.languages[0] : null;
                }
                return currentLanguage;
            }
            set
            {
                if (!HasLanguage(value) || value == CurrentLanguage) return;
                currentLanguage = value;
                PlayerPrefs.SetString(SavedLanguageKey, value);
                OnLocalizeEvent?.Invoke();
            }
        }

        public static bool HasLanguage(string Language)
        {
            return Language != null && Loaded.languages.Contains(Language);
        }

        public static List<string> GetAllLanguages(bool SkipDisabled = true)
        {
            return new List<string>(Loaded.languages);
        }

        /// <summary>The term's text in the current language; null when the term or its text in that language is missing.</summary>
        public static string GetTermTranslation(string Term)
        {
            return GetTranslation(Term);
        }

        /// <summary>FixForRTL would reorder right-to-left text; the data here holds none, so it changes nothing.</summary>
        public static string GetTranslation(string Term, bool FixForRTL = true)
        {
            string language = CurrentLanguage;
            if (Term == null || language == null) return null;
            if (!Loaded.terms.TryGetValue(Term, out Dictionary<string, string> texts) || texts == null) return null;
            return texts.TryGetValue(language, out string text) ? text : null;
        }
    }
}
