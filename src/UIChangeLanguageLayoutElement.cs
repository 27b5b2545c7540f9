/*
 * One row in a language picker that shows a LanguageData's icon and localized name, with a Toggle
 * marking the selection. Turning the toggle on records the row's code in bookKeepingUiData as the
 * pending choice; it does not apply the language itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Fentaza.Dreamscapes;

public class UIChangeLanguageLayoutElement : PrefabBasedMono
{
    [Inject]
    PlayerStateDataMutator playerStateDataMutator;
    [Inject]
    BookKeepingUiData bookKeepingUiData;

    LanguageData languageData;

    public Toggle toggleLanguage;
    public Image imageLanguageIcon;
    public Text textLanguageName;

    public GameObject activePanel;
    public GameObject inactivePanel;

    public override void Reset()
    {

    }

    void Awake()
    {
        if (toggleLanguage == null)
        {
            toggleLanguage = GetComponent<Toggle>();
        }
    }

    void OnEnable()
    {
        toggleLanguage.onValueChanged.AddListener(HandleOnToggleLanguageValueChanged);
    }

    void OnDisable()
    {
        toggleLanguage.onValueChanged.RemoveListener(HandleOnToggleLanguageValueChanged);
    }

    void HandleOnToggleLanguageValueChanged(bool value)
    {
        // The panels swap on every change, including a change to off, before the early returns.
        activePanel.SetActive(value);
        inactivePanel.SetActive(!value);

        if(!value)
        {
            return;
        }
        if (languageData == null)
        {
            return;
        }
        bookKeepingUiData.currentChosenLanguageCode = languageData.languageCode;
    }

    public void SetToggleOn(bool value)
    {
        toggleLanguage.isOn = value;
    }

    public void SetLanguageData(LanguageData languageData)
    {
        this.languageData = languageData;
        imageLanguageIcon.sprite = languageData.languageIcon;
        textLanguageName.text = languageData.LanguageName;
        // The row starts checked only when its code equals the player's current language, for
        // example en-US against en-US. Setting isOn fires the value-changed handler whenever the
        // value actually changes.
        bool enableCheckmark = playerStateDataMutator.GetSafeCurrentLanguage().Equals(languageData.languageCode);
        SetToggleOn(enableCheckmark);
    }

    public void SetToggleGroup(ToggleGroup toggleGroup)
    {
        toggleLanguage.group = toggleGroup;
    }

}
