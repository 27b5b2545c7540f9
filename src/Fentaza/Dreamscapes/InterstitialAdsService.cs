/*
 * Decides whether to show an interstitial ad and forwards the request to AdsService. Players with
 * a purchase count above zero are skipped unless the caller forces the ad. A skipped request
 * returns a single result marked NONE.
 */
using System;
using UniRx;
using Zenject;

namespace Fentaza.Dreamscapes
{
    public class InterstitialAdsService
    {
        [InjectOptional] private GlobalSignal.ForceAdsShowSignal forceAdsShowSignal;
        [InjectOptional] private PlayerAnalyticsData playerAnalyticsData;
        [Inject] private AdsService adsService;

        public bool ShouldShowInterstitial
        {
            get
            {
                // Without injected analytics data, every player qualifies. With it, an iapCount of
                // 0 shows ads, and 1 or more does not.
                if (playerAnalyticsData != null)
                    return playerAnalyticsData.iapCount.Value <= 0;

                return true;
            }
        }

        public IObservable<AdsResult> ShowInterstitialAds(bool forceShow = false)
        {
            if (ShouldShowInterstitial || forceShow)
            {
                if (forceAdsShowSignal != null)
                    forceAdsShowSignal.Fire();
                return adsService.ShowInterstitialAds();
            }
            else
            {
                return NoneInterstitialAdsStream();
            }
        }

        private IObservable<AdsResult> NoneInterstitialAdsStream()
        {
            return Observable.Return(new AdsResult() { AdsShowResult = AdsShowResult.NONE });
        }
    }
}
