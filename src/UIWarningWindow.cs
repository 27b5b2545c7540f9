/*
 * Warning window whose OK and close button clicks reach subscribers of the matching events,
 * through actions created in Start and invoked via SafeInvokeCallback.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWarningWindow : MonoBehaviour
{
    [Header("Component Dependencies")]
    public Button okButton;
    public Button closeButton;

    public event System.Action onOKClickedEvent;
    public event System.Action onCloseClickedEvent;

    private System.Action okButtonAction;
    private System.Action closeButtonAction;

    void OnEnable()
    {
        okButton.onClick.AddListener(HandleOKButtonClicked);
        closeButton.onClick.AddListener(HandleCloseButtonClicked);
    }

    /// <summary>
    /// Removing the same handlers that OnEnable added prevents duplicate calls after the window is
    /// re-enabled.
    /// </summary>
    void OnDisable()
    {
        okButton.onClick.RemoveListener(HandleOKButtonClicked);
        closeButton.onClick.RemoveListener(HandleCloseButtonClicked);
    }

    void Start()
    {
        // The delegates capture this instance, so they use whatever handlers are subscribed at
        // click time.
        okButtonAction = delegate
        {
            onOKClickedEvent.SafeInvokeCallback();
        };
        closeButtonAction = delegate
        {
            onCloseClickedEvent.SafeInvokeCallback();
        };
    }

    void HandleOKButtonClicked()
    {
        okButtonAction.SafeInvokeCallback();
    }

    void HandleCloseButtonClicked()
    {
        closeButtonAction.SafeInvokeCallback();
    }
}
