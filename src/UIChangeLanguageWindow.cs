/*
 * Builds a language picker from the LanguageData assets under Resources and reports OK or close
 * through two events. Start creates one list element per asset through the Zenject container and
 * wraps each event in an action that the buttons call. Close resets the chosen code held in
 * bookKeepingUiData to the current language, and OK applies that code through the localization
 * system before raising its event.
 */
using System.Collections.Generic;
using Zenject;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;
using Fentaza.Dreamscapes;

public class UIChangeLanguageWindow : PrefabBasedMono
{
    public event Action onOKClickedEvent;
    public event Action onCloseClickedEvent;

    private List<LanguageData> languageDataList;
    public Button buttonClose;
    public Button buttonOK;
    public GameObject changeLanguageLayoutElementPrefab;
    public Transform layoutElementContainer;
    public ToggleGroup toggleLanguageGroup;

    [Inject] DiContainer container;
    [Inject] LocalizationSystem localizationSystem;
    [Inject] PlayerStateDataMutator playerStateDataMutator;
    [Inject] BookKeepingUiData bookKeepingUiData;

    private System.Action closeButtonAction;
    private System.Action okButtonAction;

    public override void Reset()
    {
    }

    void Awake()
    {
        if (toggleLanguageGroup == null)
        {
            toggleLanguageGroup = GetComponent< ToggleGroup >();
        }
    }

    void Start()
    {
        okButtonAction = () =>
        {
            onOKClickedEvent.SafeInvokeCallback();
        };

        closeButtonAction = () =>
        {
            onCloseClickedEvent.SafeInvokeCallback();
        };

        InitLanguageData();
    }

    void OnEnable()
    {
        buttonClose.onClick.AddListener(HandleOnCloseButtonClicked);
        buttonOK.onClick.AddListener(HandleOnOkButtonClicked);
    }

    void OnDisable()
    {
        buttonClose.onClick.RemoveListener(HandleOnCloseButtonClicked);
        buttonOK.onClick.RemoveListener(HandleOnOkButtonClicked);
    }

    private void InitLanguageData()
    {
        // Runs from Start, so the elements are built once per instance, in the order
        // Resources.LoadAll returns.
        languageDataList = Resources.LoadAll<LanguageData>("ScriptableObject/Language Data").ToList();

        for (int i = 0, cnt = languageDataList.Count; i < cnt; i++)
        {
            AddLanguageData(languageDataList[i]);
        }
    }

    private void HandleOnCloseButtonClicked()
    {
        // Discards any unconfirmed selection before the close event is raised.
        bookKeepingUiData.currentChosenLanguageCode = playerStateDataMutator.GetSafeCurrentLanguage();
        closeButtonAction.SafeInvokeCallback();
    }

    private void HandleOnOkButtonClicked()
    {
        localizationSystem.SetLanguage(bookKeepingUiData.currentChosenLanguageCode);
        okButtonAction.SafeInvokeCallback();
    }

    public void AddLanguageData(LanguageData languageData)
    {
        // Instantiating through the container lets the element's [Inject] fields be filled, and
        // SetParent with false keeps its local layout values instead of its world position.
        var element = container.InstantiatePrefab(changeLanguageLayoutElementPrefab).GetComponent<UIChangeLanguageLayoutElement>();
        element.SetToggleGroup(toggleLanguageGroup);
        element.SetLanguageData(languageData);
        element.transform.SetParent(layoutElementContainer, false);
    }
}
