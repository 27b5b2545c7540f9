/*
 * Picks one shop pack per UTC day count, rotating through the packs, and caches it in the daily
 * deal bookkeeping. It marks a deal bought when the purchase signal fires; Initialize must run for
 * that to be heard, and Dispose stops it.
 */
using System;
using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The daily deal: one pack of the shop a day (UTC), in turn, which can be bought once that day. GetDailyDeal keeps
    /// the deal already got today; GetCustomDailyDeal gets it anew, bought or not.
    /// </summary>
    public class DailyDealService : IInitializable, IDisposable
    {
        [Inject] private IAPService iapService;
        [Inject] private BookKeepingDailyDealData bookKeepingDailyDealData;
        [Inject] private BookKeepingAnalyticsData bookKeepingAnalyticsData;
        [Inject] private GlobalSignal.PurchaseDailyDealSignal purchaseDailyDealSignal;

        public void Initialize()
        {
            purchaseDailyDealSignal.Listen(HandlePurchaseDailyDeal);
        }

        public void Dispose()
        {
            purchaseDailyDealSignal.Unlisten(HandlePurchaseDailyDeal);
        }

        public void GetDailyDeal(Action<DailyDealData> onSuccess, Action<Exception> onError)
        {
            // The day number comes from the analytics bookkeeping; an equal day with a deal
            // already cached returns that deal.
            int today = bookKeepingAnalyticsData.GetDayCount(DateTimeUtility.GetUtcNow());
            if (bookKeepingDailyDealData.dealDay == today && bookKeepingDailyDealData.dailyDeals.Count > 0)
            {
                onSuccess(bookKeepingDailyDealData.dailyDeals[0]);
                return;
            }
            var packs = iapService.PackIapViewModels;
            if (packs.Count == 0)
            {
                onError(new InvalidOperationException("No pack in the shop for a daily deal"));
                return;
            }
            // Rotates by day: with 3 packs, day 10 offers packs[1] and day 11 offers packs[2].
            var deal = new DailyDealData(packs[today % packs.Count]);
            bookKeepingDailyDealData.dealDay = today;
            bookKeepingDailyDealData.dailyDeals.Clear();
            bookKeepingDailyDealData.dailyDeals.Add(deal);
            onSuccess(deal);
        }

        public void GetCustomDailyDeal(Action<DailyDealData> onSuccess, Action<Exception> onError)
        {
            // Emptying the list fails the cache test, so today's pack comes back as a new,
            // unbought object even if the old one was bought.
            bookKeepingDailyDealData.dailyDeals.Clear();
            GetDailyDeal(onSuccess, onError);
        }

        private void HandlePurchaseDailyDeal(DailyDealData deal)
        {
            // Only the object passed in is flagged, so the cached deal shows as bought only when
            // the signal carries that same object.
            deal.isPurchased = true;
        }
    }
}
