// Stand-in for the LabCave ad mediation SDK: LabCaveMediation and its delegate; an ad is always ready once initialized and is watched to the end.
using UnityEngine;

/// <summary>The callbacks the mediation makes to the game while it shows an ad.</summary>
public interface LabCaveMediationDelegate
{
    void OnShow(LabCaveMediation.AdTypes adType, string provider, string zoneId);

    void OnReward(LabCaveMediation.AdTypes adType, string provider, string zoneId);

    void OnClose(LabCaveMediation.AdTypes adType, string provider, string zoneId);
}

/// <summary>
/// No ad network is reached. After InitWithAppId an interstitial and a rewarded video are ready; showing one calls the
/// delegate at once with its show, then (rewarded video only) its reward for watching to the end, then its close.
/// Before InitWithAppId nothing is ready and a show does nothing.
/// </summary>
public static class LabCaveMediation
{
    public enum AdTypes
    {
        ADTYPE_BANNER,
        ADTYPE_INTERSTITIAL,
        ADTYPE_REWARD
    }

    const string Provider = "stand-in";

    static LabCaveMediationDelegate mediationDelegate;
    static bool logging;

    public static void InitWithAppId(string appId, LabCaveMediationDelegate listener)
    {
        mediationDelegate = listener;
    }

    /// <summary>With logging on, each ad shown is logged.</summary>
    public static void SetLogging(bool enabled)
    {
        logging = enabled;
    }

    public static bool isInterstitialReady()
    {
        return mediationDelegate != null;
    }

    public static bool isRewardedVideoReady()
    {
        return mediationDelegate != null;
    }

    public static void ShowInterstitialWithZone(string zoneId)
    {
        Show(AdTypes.ADTYPE_INTERSTITIAL, zoneId);
    }

    public static void ShowVideoRewardedWithZone(string zoneId)
    {
        Show(AdTypes.ADTYPE_REWARD, zoneId);
    }

    static void Show(AdTypes adType, string zoneId)
    {
        LabCaveMediationDelegate listener = mediationDelegate;
        if (listener == null) return;
        if (logging) Debug.Log("LabCaveMediation: " + adType + " shown in zone \"" + zoneId + "\", watched to the end");
        listener.OnShow(adType, Provider, zoneId);
        if (adType == AdTypes.ADTYPE_REWARD) listener.OnReward(adType, Provider, zoneId);
        listener.OnClose(adType, Provider, zoneId);
    }
}
