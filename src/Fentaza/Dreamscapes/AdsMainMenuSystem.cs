namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Ads on the home screen: the reward widget, which offers a rewarded ad while it is enabled. Bound by AdsInstaller.
    /// </summary>
    public class AdsMainMenuSystem
    {
        public bool isRewardWidgetAdsEnabled = true;

        public void ReEnableRewardWidgetAds()
        {
            isRewardWidgetAdsEnabled = true;
        }
    }
}
