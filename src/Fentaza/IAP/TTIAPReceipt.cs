namespace Fentaza.IAP
{
    /// <summary>
    /// What the store reports of a purchase: the product, and what it cost.
    /// </summary>
    public class TTIAPReceipt
    {
        public string ItemId;
        public decimal Price;
        public string CurrencyCode;
    }
}
