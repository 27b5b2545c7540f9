using Fentaza.Dreamscapes;
using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// IAP feature book keeping data, store IAP data which needed by Analytics and IAP purchase monitoring
    /// </summary>
    public class BookKeepingIAPData
    {
        /// <summary>
        /// iap_bundleID
        /// </summary>
        public string iap_bundleID;

        /// <summary>
        /// iap_source
        /// </summary>
        public AnalyticsConst.IAPSource iap_source;

        /// <summary>
        /// system offer
        /// </summary>
        public bool systemOffer;

        /// <summary>
        /// iapOffer_iapOfferType
        /// </summary>
        public AnalyticsConst.IAPOfferType iapOffer_iapOfferType;

        /// <summary>
        /// iapOffer_bundleID
        /// </summary>
        public string iapOffer_bundleID;

        /// <summary>
        /// iapOffer_scheduleID
        /// </summary>
        public string iapOffer_scheduleID;

        /// <summary>
        /// Set bundle Id for IAP source
        /// </summary>
        /// <param name="bundleId">Bundle Id</param>
        public void IAP_SetBundleId(string bundleId)
        {
            // Overwrites any earlier value with no check, null included. The installer binds this
            // class AsSingle, so every injected user sees the last id written.
            iap_bundleID = bundleId;
        }

        /// <summary>
        /// Set iap source for IAP source
        /// </summary>
        /// <param name="iapSource">IAP Source</param>
        public void IAP_SetIAPSource(AnalyticsConst.IAPSource iapSource)
        {
            // Replaces only the source. The offer fields have no setter here and keep their
            // previous values until something assigns them.
            iap_source = iapSource;
        }
    }
}
