/*
 * Asset for one selectable language, holding its code, fallback name, icon and system language.
 */
using UnityEngine;
using I2.Loc;
using Fentaza.Dreamscapes;

[CreateAssetMenu(menuName = "Dreamscapes/LanguageData", fileName = "Language Data")]
public class LanguageData:ScriptableObject
{
    public string languageCode;
    public string languageName;
    public Sprite languageIcon;
    public SystemLanguage systemLanguage;

    public string LanguageName
    {
        get {
            // Looks up the term Language/lang/<code>, for example Language/lang/en-US, and falls
            // back to the serialized languageName when the translation is null or empty.
            string temp = LocalizationWrapper.GetTranslation("Language/lang/" + languageCode, true);
            if (string.IsNullOrEmpty(temp))
            {
                return languageName;
            }
            return temp;
        }
    }
}
