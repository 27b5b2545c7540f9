using System;
using System.Linq;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// The coin shop window (state IAP_Shop): a row per standard and bundle product, made from the row template, with
    /// its banner text, the store's price and the discount against its parent product. A row's button buys the
    /// product from the store: only a paid purchase grants its prizes (with the success modal); otherwise the failure
    /// modal shows. Restore asks the store for earlier purchases.
    /// </summary>
    public class IAPShopViewController : MonoBehaviour
    {
        [Inject] private IAPService iapService;
        [Inject] private UIEvent uiEvent;
        [Inject] private BookKeepingIAPData bookKeepingIAPData;

        public Transform itemContainer;
        public Button itemTemplate;
        public Button buttonRestore;

        void OnEnable()
        {
            if (itemContainer.childCount == 0)
            {
                foreach (IAPShopItemViewModel item in iapService.StandardIapViewModels.Concat(iapService.BundleIapViewModels))
                {
                    AddItem(item);
                }
            }
            buttonRestore.onClick.AddListener(Restore);
        }

        void OnDisable()
        {
            buttonRestore.onClick.RemoveListener(Restore);
        }

        private void AddItem(IAPShopItemViewModel item)
        {
            Button row = Instantiate(itemTemplate, itemContainer);
            row.name = item.IapID;
            row.transform.Find("Name").GetComponent<Text>().text = item.BannerText;
            row.transform.Find("Price").GetComponent<Text>().text = item.LocalPrice;
            string discount = iapService.GetDiscountValueString(item.parentIap.IapID, item.IapID);
            row.transform.Find("Discount").GetComponent<Text>().text = string.IsNullOrEmpty(discount) ? string.Empty : "-" + discount + "%";
            row.gameObject.SetActive(true);
            row.onClick.AddListener(() => Buy(item.IapID));
        }

        private void Buy(string iapId)
        {
            bookKeepingIAPData.IAP_SetBundleId(iapId);
            iapService.Purchase(iapId).Subscribe(OnPurchaseComplete, OnPurchaseError);
        }

        private void OnPurchaseComplete(IAPPurchaseResult result)
        {
            if (!result.IsSuccess)
            {
                Debug.LogWarning("IAP purchase of " + result.IapID + " not done" + (result.Error != null ? ": " + result.Error.Message : " (cancelled)"));
                uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.Modal, new ModalStruct("notif-IAP-failed"));
                return;
            }
            iapService.ClaimIapReward(result.IapID);
            uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.Modal, new ModalStruct("notif-IAP-success"));
        }

        private void OnPurchaseError(Exception ex)
        {
            Debug.LogWarning("IAP purchase failed: " + ex.Message);
            uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.Modal, new ModalStruct("notif-IAP-failed"));
        }

        private void Restore()
        {
            iapService.RestrorePurchase(string.Empty).Subscribe(result =>
                Debug.Log(result.Error == null ? "IAP restore done" : "IAP restore failed: " + result.Error.Message));
        }
    }
}
