/*
 * Binds one language entry to game state. It shows whether its language matches the player's
 * current language, and when the entry is selected it records that language's code as the chosen
 * one in bookKeepingUiData.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Fentaza.Dreamscapes;

[RequireComponent(typeof(ChangeLanguageLayoutElementView))]
public class ChangeLanguageLayoutElementViewController : MonoBehaviour
{
    [Inject] private PlayerStateDataMutator playerStateDataMutator;
    [Inject] private BookKeepingUiData bookKeepingUiData;

    private ChangeLanguageLayoutElementView changeLanguageLayoutElementView;
    private LanguageData languageData;

    void Awake()
    {
        changeLanguageLayoutElementView = GetComponent<ChangeLanguageLayoutElementView>();
    }

    void OnEnable()
    {
        changeLanguageLayoutElementView.onToggleLanguageValueChanged += HandleOnToggleLanguageValueChanged;
    }

    void OnDisable()
    {
        changeLanguageLayoutElementView.onToggleLanguageValueChanged -= HandleOnToggleLanguageValueChanged;
    }

    /// <summary>
    /// Deselection events, which fire when a toggle group switches to another entry, are ignored,
    /// as are events before any LanguageData is assigned.
    /// </summary>
    private void HandleOnToggleLanguageValueChanged(bool value)
    {
        if (!value)
        {
            return;
        }

        if (languageData == null)
        {
            return;
        }

        // This only records the pending choice; it does not apply the language.
        bookKeepingUiData.currentChosenLanguageCode = languageData.languageCode;
    }

    public void SetToggleOn(bool value)
    {
        changeLanguageLayoutElementView.SetToggleOn(value);
    }

    public void RefreshToggleToCurrentLanguage()
    {
        // Needs languageData to be set; it compares the player's current language code with this
        // entry's code.
        bool isOn = playerStateDataMutator.GetSafeCurrentLanguage().Equals(languageData.languageCode);
        SetToggleOn(isOn);
    }

    public void SetLanguageData(LanguageData languageData)
    {
        // Stored before refreshing because RefreshToggleToCurrentLanguage reads the field. If the
        // refresh switches the toggle on, the handler records this code as the chosen language.
        this.languageData = languageData;
        changeLanguageLayoutElementView.SetLanguageData(languageData);
        RefreshToggleToCurrentLanguage();
    }

    public void SetToggleGroup(ToggleGroup toggleGroup)
    {
        changeLanguageLayoutElementView.SetToggleGroup(toggleGroup);
    }
}
