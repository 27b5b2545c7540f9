using System.Collections.Generic;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// An offer of a store product to a segment of players: its product, widget, priority, how long it shows, how many
    /// times it can be bought, the discount shown, its conditions and bonus rewards.
    /// </summary>
    public class OfferBundle
    {
        public string ID;
        public string iapID;
        public string imagePath;
        public int widgetID;
        public int priority;
        public float duration;
        public int maxTransaction;
        public string displayedDiscountValue;
        public List<SegmentedOfferCondition> conditions;
        public List<GenericReward> rewards;
        public List<string> resetRejectedOffers;
        public OfferBundleTypes offerBundleType;
    }
}
