/*
 * Wraps Unity IAP in callbacks. The constructor registers the products and starts initialization,
 * and the store's IStoreListener calls then fill the controller, the extensions and Catalog. A
 * purchase result comes back through ProcessPurchase or OnPurchaseFailed into Answer, which hands
 * it to the single stored callback. Until initialization succeeds, Purchase and Restore answer at
 * once with an InvalidOperationException result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing;

namespace Fentaza.IAP
{
    /// <summary>
    /// The store: made once (Singleton&lt;TTIAP&gt;), it sets up Unity IAP with the products of the default catalog.
    /// Catalog stays null until the store answered. One purchase is waited on at a time.
    /// </summary>
    public class TTIAP : IStoreListener
    {
        /// <summary>
        /// Set only in OnInitialized, so it stays null until the store is ready, and Purchase and
        /// Restore check for that.
        /// </summary>
        private IStoreController controller;
        private IExtensionProvider extensions;
        /// <summary>
        /// The callback of the purchase being waited on. Answer clears it.
        /// </summary>
        private Action<TTIAPResult, TTIAPReceipt> purchaseCallback;

        public List<TTIAPItem> Catalog { get; private set; }

        public TTIAP()
        {
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            // Registers every product of the default catalog under its id and type.
            foreach (ProductCatalogItem product in ProductCatalog.LoadDefaultCatalog().allProducts)
            {
                builder.AddProduct(product.id, product.type);
            }
            // Initialization finishes later, through OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }

        public void Purchase(string itemId, Action<TTIAPResult, TTIAPReceipt> callback)
        {
            if (controller == null)
            {
                // This receipt carries only the id. Its Price is zero and its CurrencyCode is
                // null.
                callback(new TTIAPResult(new InvalidOperationException("Store not initialized"), false), new TTIAPReceipt { ItemId = itemId });
                return;
            }
            purchaseCallback = callback;
            controller.InitiatePurchase(itemId);
        }

        public void Restore(Action<TTIAPResult, List<TTIAPReceipt>> callback)
        {
            if (extensions == null)
            {
                callback(new TTIAPResult(new InvalidOperationException("Store not initialized"), false), new List<TTIAPReceipt>());
                return;
            }
            // The receipt list is always empty. Only success or failure is reported, and
            // IsCancelled is always false.
            extensions.GetExtension<IAppleExtensions>().RestoreTransactions(success =>
                callback(new TTIAPResult(success ? null : new Exception("Restore failed"), false), new List<TTIAPReceipt>()));
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            this.controller = controller;
            this.extensions = extensions;
            // Catalog is built from the products as the store sees them, with their localized
            // prices.
            Catalog = controller.products.all.Select(p => new TTIAPItem
            {
                ItemId = p.definition.id,
                Price = p.metadata.localizedPrice,
                LocalPrice = p.metadata.localizedPriceString,
                CurrencyCode = p.metadata.isoCurrencyCode
            }).ToList();
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // After this, controller stays null, so later calls get the not-initialized answer.
            UnityEngine.Debug.LogError("IAP initialization failed: " + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            Product product = e.purchasedProduct;
            // A processed purchase counts as success, with no error and not cancelled. Returning
            // Complete tells Unity IAP that the purchase is finished.
            Answer(new TTIAPResult(null, false), product);
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            // UserCancelled gives (null, true). Any other reason gives an Exception named after
            // the reason, with cancelled set to false.
            bool cancelled = reason == PurchaseFailureReason.UserCancelled;
            Answer(new TTIAPResult(cancelled ? null : new Exception(reason.ToString()), cancelled), product);
        }

        private void Answer(TTIAPResult result, Product product)
        {
            // The field is cleared before the call, so the callback can start a new purchase
            // without its new callback being wiped. A store event that arrives with no waiting
            // callback is dropped.
            var callback = purchaseCallback;
            purchaseCallback = null;
            if (callback != null)
            {
                callback(result, new TTIAPReceipt
                {
                    ItemId = product.definition.id,
                    Price = product.metadata.localizedPrice,
                    CurrencyCode = product.metadata.isoCurrencyCode
                });
            }
        }
    }
}
