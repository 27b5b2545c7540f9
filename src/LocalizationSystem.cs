/*
 * Loads the LanguageData assets, matches the device's system language against them, and switches
 * the I2 LocalizationManager language while recording the choice through the player state mutator.
 * Initialize must run before the lookup methods, because they read languageDataList. Initialize
 * also subscribes to the localize event, so each language change is rebroadcast as a signal that
 * carries the new language. Dispose removes that subscription.
 */
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using System.Linq;
using Fentaza.Dreamscapes;

public class LocalizationSystem : IInitializable, System.IDisposable
{
    [Inject] private AssetLoader assetLoader;
    [Inject] private PlayerLevelProgressSystem playerLevelProgressSystem;
    [Inject] private PlayerStateDataMutator playerStateDataMutator;
    [Inject] private OnLocalizeSignal onLocalizeSignal;

    public const string defaultLanguage = "en-US";

    public List<LanguageData> languageDataList;

    public void Initialize()
    {
        languageDataList = assetLoader.LoadAllResources<LanguageData>("ScriptableObject/Language Data").ToList();
        LocalizationManager.OnLocalizeEvent += OnLocalizeEventHandler;
    }

    public bool SystemLanguageExists()
    {
        return languageDataList.Find(x => x.systemLanguage == Application.systemLanguage) != null;
    }

    public void SetAutoSystemLanguage()
    {
        // Assumes a match exists, so call SystemLanguageExists first; a null result is
        // dereferenced below.
        LanguageData targetLanguageData = languageDataList.Find(x => x.systemLanguage == Application.systemLanguage);

        Debug.Log("[RGT:Localization] Auto System Language : " + targetLanguageData.languageCode);

        SetLanguage(targetLanguageData.languageCode);
    }

    public void SetLanguage(string languageCode)
    {
        // An unknown code falls back to en-US without saving anything to player state.
        if (!LocalizationManager.HasLanguage(languageCode))
        {
            Debug.LogErrorFormat("[RGT:Localization] Language Code {0} Not Found", languageCode);
            LocalizationManager.CurrentLanguage = defaultLanguage;
            return;
        }
        playerStateDataMutator.SetCurrentLanguage(languageCode);
        LocalizationManager.CurrentLanguage = languageCode;
    }

    public string ParseLevelCount(string translationTerms)
    {
        // Replaces every {[LEVEL_COUNT]} placeholder in the translated text with the current level
        // value; for example, "Level {[LEVEL_COUNT]}" at level 5 gives "Level 5".
        return LocalizationWrapper.GetTranslation(translationTerms, false).Replace("{[LEVEL_COUNT]}", playerLevelProgressSystem.GetLevelValue().ToString());
    }

    public string ParseFriendLevelCount(string translationTerms, string levelString)
    {
        return LocalizationWrapper.GetTranslation(translationTerms, false).Replace("{[LEVEL_COUNT]}", levelString);
    }

    public void Dispose()
    {
        LocalizationManager.OnLocalizeEvent -= OnLocalizeEventHandler;
    }

    private void OnLocalizeEventHandler()
    {
        onLocalizeSignal.Fire(LocalizationWrapper.GetLanguage());
    }
}
