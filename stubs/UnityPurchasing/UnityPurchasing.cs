// Stand-in for Unity IAP (UnityEngine.Purchasing): the store. It answers unpaid - a purchase fails as cancelled by the user - unless a test sets StoreStandIn.Paid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult { Complete }

    public enum PurchaseFailureReason { ProductUnavailable, UserCancelled }

    public enum InitializationFailureReason { NoProductsAvailable }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public class StandardPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance() { return instance; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        /// <summary>
        /// The module is ignored; each call gives a new, empty builder.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // The product type is dropped here, unlike Unity, whose product definition keeps it.
            definitions.Add(new ProductDefinition(id));
            return this;
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id) { this.id = id; }

        public string id { get; }
    }

    public class ProductMetadata
    {
        public decimal localizedPrice { get; internal set; }
        public string localizedPriceString { get; internal set; }
        public string isoCurrencyCode { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> products = new List<Product>();

        public Product[] all => products.ToArray();
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }

        public Product purchasedProduct { get; }
    }

    /// <summary>The tests' handle on the store (not Unity API): Paid makes purchases go through; an engine reset clears it.</summary>
    public static class StoreStandIn
    {
        static StoreStandIn() { Engine.Resetting += () => Paid = false; }

        public static bool Paid { get; set; }
    }

    /// <summary>
    /// Initialize answers at once with the products the builder names, priced in US dollars from the catalog's Google Play
    /// price. A purchase answers at once: unpaid, OnPurchaseFailed with UserCancelled; paid, ProcessPurchase.
    /// Restore finds nothing bought before and reports success.
    /// </summary>
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener);
            var prices = ProductCatalog.LoadDefaultCatalog().allProducts;
            foreach (ProductDefinition definition in builder.definitions)
            {
                // A product missing from the catalog gets price 0, shown as "$0.00"; a catalog
                // price of 0.99 shows as "$0.99". Unity takes prices from the store instead.
                decimal price = prices.Where(p => p.id == definition.id).Select(p => p.googlePrice.value).FirstOrDefault();
                store.products.products.Add(new Product
                {
                    definition = definition,
                    metadata = new ProductMetadata { localizedPrice = price, isoCurrencyCode = "USD", localizedPriceString = "$" + price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) }
                });
            }
            if (store.products.products.Count == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
            else listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;

            public Store(IStoreListener listener) { this.listener = listener; }

            public ProductCollection products { get; } = new ProductCollection();

            public void InitiatePurchase(string productId)
            {
                Product product = products.products.FirstOrDefault(p => p.definition.id == productId);
                if (product == null) listener.OnPurchaseFailed(new Product { definition = new ProductDefinition(productId), metadata = new ProductMetadata() }, PurchaseFailureReason.ProductUnavailable);
                else if (!StoreStandIn.Paid) listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
                else listener.ProcessPurchase(new PurchaseEventArgs(product));
            }

            public T GetExtension<T>() { return (T)(object)this; }

            public void RestoreTransactions(Action<bool> callback) { callback(true); }
        }
    }
}
