/*
 * Forwards credit data to the CreditLayoutElementView on the same object, which RequireComponent
 * guarantees; the reference is cached in Awake, so calls must come after Awake.
 */
using UnityEngine;

[RequireComponent(typeof(CreditLayoutElementView))]
public class CreditLayoutElementViewController : MonoBehaviour
{
    private CreditLayoutElementView creditLayoutElementView;
    private void Awake()
    {
        creditLayoutElementView = GetComponent<CreditLayoutElementView>();
    }

    public void SetCreditViewData(CreditViewData data)
    {
        creditLayoutElementView.SetCreditViewData(data);
    }
}
