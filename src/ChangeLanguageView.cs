/*
 * Displays the language picker. AddLanguageData builds one row per LanguageData under
 * layoutElementContainer, and every row shares toggleLanguageGroup. The close and OK clicks are
 * relayed as onCloseButtonClicked and onOKButtonClicked for a controller to act on. Button
 * listeners exist only while the object is enabled.
 */
using Sirenix.OdinInspector;
using System;
using Fentaza.Dreamscapes;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class ChangeLanguageView : PrefabBasedMono
{
    [Inject] DiContainer container;

    [Title("Button")]
    public Button buttonClose;
    public Button buttonOK;

    [Title("Language")]
    public GameObject changeLanguageLayoutElementPrefab;
    public Transform layoutElementContainer;
    public ToggleGroup toggleLanguageGroup;

    public event Action onCloseButtonClicked;
    public event Action onOKButtonClicked;
    public override void Reset ()
    {
    }

    private void Awake()
    {
        // Falls back to a ToggleGroup on this same object when none is assigned in the inspector;
        // if neither exists, the field stays null and rows are given a null group.
        if (toggleLanguageGroup == null)
        {
            toggleLanguageGroup = GetComponent<ToggleGroup>();
        }
    }

    private void OnEnable()
    {
        // Listeners are added here and removed in OnDisable, so re-enabling the window does not
        // stack duplicate handlers.
        buttonClose.onClick.AddListener(HandleOnCloseButtonClicked);
        buttonOK.onClick.AddListener(HandleOnOKButtonClicked);
    }

    private void OnDisable()
    {
        buttonClose.onClick.RemoveListener(HandleOnCloseButtonClicked);
        buttonOK.onClick.RemoveListener(HandleOnOKButtonClicked);
    }

    private void HandleOnCloseButtonClicked()
    {
        if (onCloseButtonClicked != null)
        {
            onCloseButtonClicked();
        }
    }

    private void HandleOnOKButtonClicked()
    {
        if (onOKButtonClicked != null)
        {
            onOKButtonClicked(); 
        }
    }

    public ChangeLanguageLayoutElementViewController AddLanguageData(LanguageData languageData)
    {
        // Instantiating through the DI container lets the new row receive its injected fields. The
        // prefab must carry a ChangeLanguageLayoutElementViewController, or GetComponent returns
        // null and the following calls throw.
        var layoutElement =  container.InstantiatePrefab(changeLanguageLayoutElementPrefab).GetComponent<ChangeLanguageLayoutElementViewController>();
        layoutElement.SetToggleGroup(toggleLanguageGroup);
        layoutElement.SetLanguageData(languageData);
        // Passing false keeps the prefab's local position, rotation and scale under the container
        // instead of preserving its world placement.
        layoutElement.transform.SetParent(layoutElementContainer, false);

        return layoutElement;
    }
}
