using System;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A product's price as the store gives it: currency, amount and the text shown.
    /// </summary>
    public class IAPLocalizedPriceResult : IAPResult
    {
        public string CurrencyCode;
        public string Price;
        public string LocalPrice;

        public IAPLocalizedPriceResult(Exception error, bool? cancelled, string currencyCode, string price, string localPrice) : base(error, cancelled, null)
        {
            CurrencyCode = currencyCode;
            Price = price;
            LocalPrice = localPrice;
        }
    }
}
