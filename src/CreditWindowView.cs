/*
 * Presents the credits list. SetCreditData replaces every child of creditLayoutElementContainer
 * with one instantiated row per CreditViewData. Both close buttons raise the single
 * OnCloseButtonClicked event, and listeners are attached only while enabled.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CreditWindowView : PrefabBasedMono
{
    [Title("BUTTON")]
    public Button buttonCloseTopRight;
    public Button buttonClose;

    [Title("GAME OBJECT")]
    public Transform creditLayoutElementContainer;
    public GameObject creditLayoutElementPrefab;
    public event System.Action OnCloseButtonClicked;
    public override void Reset()
    {
    }
    private void OnEnable()
    {
        buttonCloseTopRight.onClick.AddListener(HandleCloseButtonClicked);
        buttonClose.onClick.AddListener(HandleCloseButtonClicked);
    }
    private void OnDisable()
    {
        buttonCloseTopRight.onClick.RemoveListener(HandleCloseButtonClicked);
        buttonClose.onClick.RemoveListener(HandleCloseButtonClicked);
    }

    void HandleCloseButtonClicked()
    {
        if (OnCloseButtonClicked != null)
        {
            OnCloseButtonClicked();
        }
    }

    public void SetCreditData(List<CreditViewData> creditViewData)
    {
        var childGameObjectCount = creditLayoutElementContainer.childCount;

        // Walks the children from the last index down. Destroy takes effect at the end of the
        // frame, so old rows stay alongside the new ones until then.
        for (var i = childGameObjectCount - 1; i >= 0; i--)
        {
            Destroy(creditLayoutElementContainer.GetChild(i).gameObject);
        }

        var length = creditViewData.Count;
        for (int i = 0; i < length; i++)
        {
            var creditLayoutElementViewController = Instantiate(creditLayoutElementPrefab, creditLayoutElementContainer).GetComponent<CreditLayoutElementViewController>();
            // A prefab without CreditLayoutElementViewController still produces a row, but that
            // row is left without data.
            if (creditLayoutElementViewController != null)
                creditLayoutElementViewController.SetCreditViewData(creditViewData[i]);
        }
    }
}
