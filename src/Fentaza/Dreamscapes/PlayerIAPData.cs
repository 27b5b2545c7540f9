using System;
using System.Collections.Generic;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Purchase and offer history: the player's spender type, offers shown, bought and rejected,
    /// and the purchase totals.
    /// </summary>
    public class PlayerIAPData
    {
        public ObscuredIntReactiveProperty playerIAPType = new ObscuredIntReactiveProperty(0);
        public List<string> showedOffers = new List<string>();
        public List<string> boughtOffers = new List<string>();
        public List<string> rejectedOffers = new List<string>();
        public DateTime lastTimeShowOffer;
        public int sumIapTransaction;
        public int totalIapTransactionCount;
    }
}
