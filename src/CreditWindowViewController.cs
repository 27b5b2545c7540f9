using Fentaza.Dreamscapes.UI;
using UnityEngine;
using Zenject;

[RequireComponent(typeof(CreditWindowView))]
public class CreditWindowViewController : MonoBehaviour
{
    /// <summary>
    /// Closing pops the credits state off the UI stack.
    /// </summary>
    [Inject] UIEvent _UIEvent;
    private CreditWindowView creditWindowView;
    void Awake()
    {
        creditWindowView = GetComponent<CreditWindowView>();
    }
    private void OnEnable()
    {
        creditWindowView.OnCloseButtonClicked += CreditWindowView_OnCloseButtonClicked;
    }
    private void OnDisable()
    {
        creditWindowView.OnCloseButtonClicked -= CreditWindowView_OnCloseButtonClicked;
    }
    void CreditWindowView_OnCloseButtonClicked()
    {
        _UIEvent.TriggerChangeActiveState(EnumButtonBehavior.PopState, EnumState.None, new ModalStruct());
    }
}
