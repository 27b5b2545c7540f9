/*
 * Disclaimer window that exposes OK and close clicks as C# events. Start wraps each event in a
 * stored action, and the button handlers invoke those actions through SafeInvokeCallback.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDisclaimerWindow : MonoBehaviour
{
    [Header("Component Dependencies")]
    public Button okButton;
    public Button closeButton;

    public event System.Action onOKClickedEvent;
    public event System.Action onCloseClickedEvent;

    private System.Action okButtonAction;
    private System.Action closeButtonAction;

    /// <summary>
    /// The listeners follow the enabled state, so a disabled window receives no clicks.
    /// </summary>
    void OnEnable()
    {
        okButton.onClick.AddListener(HandleOKButtonClicked);
        closeButton.onClick.AddListener(HandleCloseButtonClicked);
    }

    void OnDisable()
    {
        okButton.onClick.RemoveListener(HandleOKButtonClicked);
        closeButton.onClick.RemoveListener(HandleCloseButtonClicked);
    }

    void Start()
    {
        // The wrappers read the event field when invoked, so subscribers added after Start are
        // still called.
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
