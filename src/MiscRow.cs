/*
 * Data-contract row of miscellaneous economy and feature-gate values. It covers life refresh time
 * and cap, coin costs and grants, the starting coin balance, level numbers at which various UI and
 * live-ops features apply, and a timeout duration. Every field is an ObscuredInt whose initializer
 * is its default.
 */
using System;
using System.Runtime.Serialization;
using AdvancedInspector;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

//7.
[Serializable]
[DataContract]
public class MiscRow
{
    [HideInInspector]
    [DataMember]
    public ObscuredString ID;

    /// <summary>
    /// Written as 30 * 60, so the default is 1800 seconds, which is 30 minutes.
    /// </summary>
    [DataMember]
    public ObscuredInt lifeRefreshSeconds = 30 * 60;

    [DataMember]
    public ObscuredInt lifeMaximum = 5;

    [DataMember]
    public ObscuredInt coinForReplenishLife = 900;

    [DataMember]
    public ObscuredInt coinPerQuestWaitSeconds = 1;

    [DataMember]
    public ObscuredInt coinChangeDecor = 50;

    [DataMember]
    public ObscuredInt coinConnectFB = 1000;

    [DataMember]
    public ObscuredInt initialCoin = 1000;

    [DataMember]
    public ObscuredInt rateUsStartLevel = 16;

    /// <summary>
    /// Defaults are 16 here and 10 for rateUsStartLevel's repeat.
    /// </summary>
    [DataMember]
    public ObscuredInt rateUsRepeatLevel = 10;

    /// <summary>
    /// Several level gates share defaults: 10 for daily reward, 12 for announcement and forced ads,
    /// and 16 for rate-us start, periodic challenge, announcement reward and daily deal.
    /// </summary>
    [DataMember]
    public ObscuredInt dailyRewardUILevel = 10;

    [DataMember]
    public ObscuredInt announcementUILevel = 12;

    [DataMember]
    public ObscuredInt remoteIAPUILevel = 28;

    [DataMember]
    public ObscuredInt forcedAdsUILevel = 12;

    [DataMember]
    public ObscuredInt winStreakLiveOpsLevel = 17;

    [DataMember]
    public ObscuredInt periodicChallengeLevel = 16;

    /// <summary>
    /// Unlike lifeRefreshSeconds, this name carries no unit. The default is 30.
    /// </summary>
    [DataMember]
    public ObscuredInt timeOutOperationDuration = 30;

    [DataMember]
    public ObscuredInt winLevelGownLiveOpsLevel = 32;

    [DataMember]
    public ObscuredInt announcementRewardLevel = 16;

    [DataMember]
    public ObscuredInt dailyDealLevel = 16;
}
