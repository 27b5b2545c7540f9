// Stand-in for Unity IAP (UnityEngine.Purchasing): the product catalog, read from the IAPProductCatalog resource as Unity IAP keeps it.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public class Price
    {
        public decimal value;
    }

    public class ProductCatalogItem
    {
        public string id;
        public ProductType type;
        public Price googlePrice = new Price();
    }

    /// <summary>The products set up for the stores: Resources/IAPProductCatalog (JSON with a "products" list).</summary>
    public class ProductCatalog
    {
        public List<ProductCatalogItem> products = new List<ProductCatalogItem>();

        public ICollection<ProductCatalogItem> allProducts => products;

        public static ProductCatalog LoadDefaultCatalog()
        {
            var asset = Resources.Load<TextAsset>("IAPProductCatalog");
            return asset == null ? new ProductCatalog() : JsonConvert.DeserializeObject<ProductCatalog>(asset.text);
        }
    }
}
