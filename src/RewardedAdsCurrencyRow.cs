using System;
using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One rewarded-ads currency: how many ads of it can be watched, and the seconds before one more
/// can.
/// </summary>
[Serializable]
[DataContract]
public class RewardedAdsCurrencyRow
{
    [DataMember]
    public ObscuredString ID;

    [DataMember]
    public ObscuredInt maxWatch = 3;

    [DataMember]
    public ObscuredInt cooldownSeconds = 15 * 60;
}
