namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A daily deal: the store product offered and whether it was bought. Sent with GlobalSignal.PurchaseDailyDealSignal
    /// when it is bought.
    /// </summary>
    public class DailyDealData
    {
        public IAPShopItemViewModel item;
        public bool isPurchased;

        public DailyDealData(IAPShopItemViewModel item)
        {
            this.item = item;
        }
    }
}
