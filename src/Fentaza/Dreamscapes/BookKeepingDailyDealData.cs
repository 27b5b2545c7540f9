using System.Collections.Generic;
using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Daily deal state kept while the app runs: the deals of the day they were got for; isUIShown marks that the home
    /// screen already showed the deal in this run.
    /// </summary>
    public class BookKeepingDailyDealData
    {
        [Inject] private PlayerStateData playerStateData;
        [Inject] private GameEconomyConfig gameEconomyConfig;
        [Inject] private BookKeepingAnalyticsData bookKeepingAnalyticsData;

        public bool isUIShown;
        public int dealDay = -1;
        public List<DailyDealData> dailyDeals = new List<DailyDealData>();

        public bool IsAllDealPurchased
        {
            get { return dailyDeals.TrueForAll(deal => deal.isPurchased); }
        }

        public bool IsDailyDealValid
        {
            get { return dailyDeals.Count > 0 && !IsAllDealPurchased && dealDay == bookKeepingAnalyticsData.GetDayCount(DateTimeUtility.GetUtcNow()); }
        }

        public bool IsLevelValidForDailyDeal
        {
            get { return playerStateData.level.Value >= gameEconomyConfig.miscRow.dailyDealLevel; }
        }
    }
}
