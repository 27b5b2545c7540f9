using System;
using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The offers of this run: the active one, the one the server sent, the one shown in this session; when an offer was
    /// last shown is kept with the player's IAP data.
    /// </summary>
    public class SegmentedOfferStore
    {
        [Inject] private PlayerIAPData playerIAPData;

        public OfferBundle activeOfferBundle;
        public OfferBundle onlineOfferBundle;
        public OfferBundle shownOfferBundleInThisSession;

        public DateTime lastTimeShowOffer
        {
            get { return playerIAPData.lastTimeShowOffer; }
            set { playerIAPData.lastTimeShowOffer = value; }
        }

        public void ResetActiveOffer()
        {
            activeOfferBundle = null;
        }
    }
}
