/*
 * Drives the language picker. On Start it asks the view to build one row per entry in
 * localizationSystem.languageDataList and keeps the returned rows. OK applies
 * bookKeepingUiData.currentChosenLanguageCode through the localization system. Close resets that
 * shared code to the player's current language and refreshes every row's toggle, which discards an
 * unconfirmed pick. Both buttons then pop the UI state.
 */
using System.Collections.Generic;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.UI;
using UnityEngine;
using Zenject;

[RequireComponent(typeof(ChangeLanguageView))]
public class ChangeLanguageViewController : MonoBehaviour
{
    [Inject] UIEvent _uiEvent;
    [Inject] private LocalizationSystem localizationSystem;
    [Inject] PlayerStateDataMutator playerStateDataMutator;
    [Inject] BookKeepingUiData bookKeepingUiData;
    List<ChangeLanguageLayoutElementViewController> layoutElements;

    private ChangeLanguageView changeLanguageView;

    void Awake()
    {
        changeLanguageView = GetComponent<ChangeLanguageView>();
        layoutElements = new List<ChangeLanguageLayoutElementViewController>();
    }

    private void Start()
    {
        // Runs once per component lifetime, so disabling and re-enabling the window does not add
        // duplicate rows.
        InitLanguageData();
    }

    private void OnEnable()
    {
        changeLanguageView.onCloseButtonClicked += HandleOnCloseButtonClicked;
        changeLanguageView.onOKButtonClicked += HandleOnOkButtonClicked;
    }

    private void OnDisable()
    {
        changeLanguageView.onCloseButtonClicked -= HandleOnCloseButtonClicked;
        changeLanguageView.onOKButtonClicked -= HandleOnOkButtonClicked;
    }

    private void InitLanguageData()
    {
        var count = localizationSystem.languageDataList.Count;

        for (int i = 0; i < count; i++)
        {
            var layoutElement = changeLanguageView.AddLanguageData(localizationSystem.languageDataList[i]);
            layoutElements.Add(layoutElement);
        }
    }

    private void HandleOnCloseButtonClicked()
    {
        // Overwrites the pending pick with the player's saved language, so a later OK without a
        // new pick reapplies the current language.
        bookKeepingUiData.currentChosenLanguageCode = playerStateDataMutator.GetSafeCurrentLanguage();
        var length = layoutElements.Count;
        for (int i = 0; i < length; i++)
            layoutElements[i].RefreshToggleToCurrentLanguage();
        _uiEvent.TriggerChangeActiveState(EnumButtonBehavior.PopState, EnumState.None, new ModalStruct());
    }
    private void HandleOnOkButtonClicked()
    {
        // Commits whatever code is pending in bookKeepingUiData; nothing here compares it with the
        // language already in use.
        localizationSystem.SetLanguage(bookKeepingUiData.currentChosenLanguageCode);
        _uiEvent.TriggerChangeActiveState(EnumButtonBehavior.PopState, EnumState.None, new ModalStruct());
    }

}
