namespace Fentaza.IAP
{
    /// <summary>
    /// A product as the store sells it: its id and its price, as a number and as the store shows it.
    /// </summary>
    public class TTIAPItem
    {
        public string ItemId;
        public decimal Price;
        public string LocalPrice;
        public string CurrencyCode;
    }
}
