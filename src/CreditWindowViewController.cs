/*
 * Fills the credit window once, on Start, from the Data/Credits text resource, which Json.NET
 * parses as a list of CreditViewData. Closing the window pops the UI state.
 */
using System.Collections.Generic;
using Fentaza.Dreamscapes.UI;
using Newtonsoft.Json;
using UnityEngine;
using Zenject;

[RequireComponent(typeof(CreditWindowView))]
public class CreditWindowViewController : MonoBehaviour
{
    [Inject] UIEvent _UIEvent;
    private CreditWindowView creditWindowView;
    void Awake()
    {
        creditWindowView = GetComponent<CreditWindowView>();
    }
    void Start()
    {
        // Expects a JSON array of objects with creditTitle and creditContent; Json.NET maps those
        // to the constructor parameters of CreditViewData.
        creditWindowView.SetCreditData(JsonConvert.DeserializeObject<List<CreditViewData>>(Resources.Load<TextAsset>("Data/Credits").text));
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
