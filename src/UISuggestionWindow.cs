/*
 * Suggestion window that turns its go-to-settings and close buttons into C# events. The click
 * handlers run actions built in Start, and those actions invoke the events through
 * SafeInvokeCallback.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISuggestionWindow : MonoBehaviour
{
    [Header("Component Dependencies")]
    public Button gotoSettingsButton;
    public Button closeButton;

    public event System.Action onGotoSettingsClickedEvent;
    public event System.Action onCloseClickedEvent;

    private System.Action gotoSettingsAction;
    private System.Action closeButtonAction;

    /// <summary>
    /// Adding on enable and removing on disable keeps each button at one listener however often the
    /// window is toggled.
    /// </summary>
    void OnEnable()
    {
        gotoSettingsButton.onClick.AddListener(HandleGotoSettingsButtonClicked);
        closeButton.onClick.AddListener(HandleCloseButtonClicked);
    }

    void OnDisable()
    {
        gotoSettingsButton.onClick.RemoveListener(HandleGotoSettingsButtonClicked);
        closeButton.onClick.RemoveListener(HandleCloseButtonClicked);
    }

    void Start()
    {
        // Each action looks up its event when it runs rather than when it is built, so later
        // subscriptions still receive clicks.
        gotoSettingsAction = delegate
        {
            onGotoSettingsClickedEvent.SafeInvokeCallback();
        };
        closeButtonAction = delegate
        {
            onCloseClickedEvent.SafeInvokeCallback();
        };
    }

    void HandleGotoSettingsButtonClicked()
    {
        gotoSettingsAction.SafeInvokeCallback();
    }

    void HandleCloseButtonClicked()
    {
        closeButtonAction.SafeInvokeCallback();
    }
}
