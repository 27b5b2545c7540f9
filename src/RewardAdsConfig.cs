/*
 * Two data-contract rows configuring rewarded ads. The first covers a play-on offer, with its
 * reward data, a cooldown in seconds, a goal requirement and an on/off switch. The second covers a
 * loadout offer that adds moves, with a time cooldown, a lose-count cooldown and a minimum level.
 */
using System;
using System.Runtime.Serialization;
using AdvancedInspector;
using CodeStage.AntiCheat.ObscuredTypes;
using Fentaza.Dreamscapes;
using UnityEngine;

[Serializable]
[DataContract]
public class RewardedAdsPlayOnRow
{
    [DataMember]
    public PlayOnRewardData adsPlayOnRewardData;

    /// <summary>
    /// 14400 seconds is 4 hours, compared with 900 seconds in the loadout row.
    /// </summary>
    [DataMember]
    public ObscuredInt offerIntervalInSeconds = 14400;

    /// <summary>
    /// A plain float, unlike the obscured ints in this row. The default is 0.5.
    /// </summary>
    [DataMember]
    public float goalRequirementForPlayOnAds = 0.5f;

    [DataMember]
    public bool isPlayOnAdsEnabled = true;

    /// <summary>
    /// Creates the reward data, so a newly constructed row does not hold a null
    /// adsPlayOnRewardData.
    /// </summary>
    public RewardedAdsPlayOnRow()
    {
        adsPlayOnRewardData = new PlayOnRewardData();
    }
}

[Serializable]
[DataContract]
public class RewardedAdsLoadoutRow
{
    [DataMember]
    public ObscuredInt moveAddedAmount = 3;

    [DataMember]
    public ObscuredInt offerIntervalInSeconds = 15 * 60; //15 minutes offer interval

    [DataMember]
    public ObscuredInt offerIntervalInLoseCount = 3; //3 times in a row

    [DataMember]
    public ObscuredInt minimumLevelRequirement = 17; //Always show at level 16 because popup occurs on level 0 (launch scene)
}
