namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// An offer event for analytics, sent with GlobalSignal.IAPOfferSignal: whether the offer was
    /// viewed or rejected, its id, and the id of the offer the home screen holds at that time.
    /// </summary>
    public class IAPOfferData
    {
        public AnalyticsConst.IAPOfferType offerType;

        public string offerId;

        public string currentOfferId;

        public IAPOfferData(AnalyticsConst.IAPOfferType offerType, string offerId, string currentOfferId)
        {
            this.offerType = offerType;
            this.offerId = offerId;
            this.currentOfferId = currentOfferId;
        }
    }
}
