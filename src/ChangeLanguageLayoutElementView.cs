/*
 * One selectable entry in a language list: a toggle, an icon and a name. It forwards toggle
 * changes to subscribers and shows the active or inactive panel to match the state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ChangeLanguageLayoutElementView : PrefabBasedMono
{
    public Toggle toggleLanguage;
    public Image imageLanguageIcon;
    public Text textLanguageName;
    public GameObject activePanel;
    public GameObject inactivePanel;

    public event Action<bool> onToggleLanguageValueChanged;

    public override void Reset()
    {
        
    }

    void Awake()
    {
        // Falls back to a Toggle on the same object when none is assigned in the inspector.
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
        // Removes every listener on the toggle, including any added outside this class.
        toggleLanguage.onValueChanged.RemoveAllListeners();
    }

    /// <summary>
    /// Subscribers run before the panels swap, so they observe the new value while the visuals
    /// still show the old state.
    /// </summary>
    private void HandleOnToggleLanguageValueChanged(bool value)
    {
        if (onToggleLanguageValueChanged != null)
        {
            onToggleLanguageValueChanged(value);
        }
        activePanel.SetActive(value);
        inactivePanel.SetActive(!value);
    }

    public void SetToggleOn(bool value)
    {
        // Unity fires onValueChanged only when isOn actually changes, so setting the current value
        // again notifies no one.
        toggleLanguage.isOn = value;
    }

    public void SetLanguageData(LanguageData languageData)
    {
        imageLanguageIcon.sprite = languageData.languageIcon;
        textLanguageName.text = languageData.LanguageName;
    }

    public void SetToggleGroup(ToggleGroup toggleGroup)
    {
        toggleLanguage.group = toggleGroup;
    }
}
