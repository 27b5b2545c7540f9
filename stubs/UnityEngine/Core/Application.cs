// Stand-in for UnityEngine.Application: data folder, system language from LANG, and Quit ending the run.
using System;
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public static class Application
    {
        static readonly string[] isoCodes =
        {
            "af", "ar", "eu", "be", "bg", "ca", "zh", "cs", "da", "nl", "en", "et", "fo", "fi", "fr", "de", "el", "he",
            "hu", "is", "id", "it", "ja", "ko", "lv", "lt", "no", "pl", "pt", "ro", "ru", "sh", "sk", "sl", "es", "sv",
            "th", "tr", "uk", "vi"
        };

        /// <summary>
        /// Always true here; in Unity it is false in the editor outside Play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }

        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;

        /// <summary>
        /// Unity picks a platform folder named after the company and product; this stub returns
        /// Engine.DataPath and creates that folder on every read.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(Engine.DataPath);
                return Engine.DataPath;
            }
        }

        /// <summary>From LANG: "fr_FR.UTF-8" is French; unset (or C/POSIX) is English; a language the enum lacks is Unknown.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG");
                if (string.IsNullOrEmpty(lang) || lang.StartsWith("C.") || lang == "C" || lang == "POSIX") return SystemLanguage.English;
                string locale = lang.Split('.')[0];
                string code = locale.Split('_', '-')[0].ToLowerInvariant();
                if (code == "zh") return locale.EndsWith("TW") || locale.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                if (code == "nb" || code == "nn") code = "no";
                if (code == "iw") code = "he";
                int index = Array.IndexOf(isoCodes, code);
                return index < 0 ? SystemLanguage.Unknown : (SystemLanguage)index;
            }
        }

        /// <summary>
        /// Unity closes the running player; here the process goes on: every awoken behaviour gets
        /// OnApplicationQuit at once, and Engine.Frames runs no further frames.
        /// </summary>
        public static void Quit() { Engine.RequestQuit(); }

        /// <summary>
        /// Only logs the address; Unity opens it with the system's default handler, such as a
        /// browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("[OpenURL] " + url); }
    }
}
