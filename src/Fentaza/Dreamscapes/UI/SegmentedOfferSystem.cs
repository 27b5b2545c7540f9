using Zenject;

namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// Picks the segmented offer to show: the active one, or else the one the server sent, which becomes active.
    /// </summary>
    public class SegmentedOfferSystem
    {
        [Inject] private SegmentedOfferStore segmentedOfferStore;

        public OfferBundle GetActiveOffer()
        {
            if (segmentedOfferStore.activeOfferBundle == null)
                segmentedOfferStore.activeOfferBundle = segmentedOfferStore.onlineOfferBundle;
            return segmentedOfferStore.activeOfferBundle;
        }
    }
}
