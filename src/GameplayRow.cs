/*
 * Data-contract row of gameplay tuning: base coins and stars for normal and hard levels, turns
 * added per continue, and a playable-level cap. It holds two sets of sugar rush coin fields,
 * marked by the existing comments. One set is a per-explosive-type list with a flat per-bomb
 * value, and the other is a min/max pair. BonusBombCoinData pairs an ExplosiveType with a coin
 * count.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using AdvancedInspector;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

//2. Fried Coin data format
[Serializable]
[DataContract]
public class GameplayRow
{
    [HideInInspector]
    [DataMember]
    public ObscuredString ID;

    //OLD For v2.29.03 and below
    ///////
    [DataMember]
    public List<BonusBombCoinData> sugarRushCoinData;

    [DataMember]
    public ObscuredInt baseCoinPerNormalLevel = 50;

    [DataMember]
    public ObscuredInt baseCoinPerHardLevel = 100;

    [DataMember]
    public ObscuredInt sugarRushCoinPerBomb = 5;

    [DataMember]
    public ObscuredInt addTurnPerContinue = 5;

    [DataMember]
    public ObscuredInt starPerNormalLevel = 1;

    [DataMember]
    public ObscuredInt starPerHardLevel = 1;

    [DataMember]
    public ObscuredInt maxPlayableLevelLimit = 50;
    ///////

    //NEW For v2.30.01 and above
    ///////
    [DataMember]
    public ObscuredInt sugarRushCoinPerBombMin = 1;
    /// <summary>
    /// Paired with sugarRushCoinPerBombMin above, these defaults give a per-bomb range from 1 to 2.
    /// </summary>
    [DataMember]
    public ObscuredInt sugarRushCoinPerBombMax = 2;
    ///////


    public GameplayRow()
    {
        //v2.29.03 and below
        sugarRushCoinData = new List<BonusBombCoinData>();
    }
}

/// <summary>
/// Carries only [Serializable] and no DataContract attributes, unlike the row whose list holds it.
/// </summary>
[Serializable]
public class BonusBombCoinData
{
    public ExplosiveType explosiveType;

    /// <summary>
    /// Used when the parameterless constructor is called. The two-argument constructor overwrites
    /// it.
    /// </summary>
    public int coin = 1;

    public BonusBombCoinData()
    {
    }

    public BonusBombCoinData(ExplosiveType explosiveType, int coin)
    {
        this.explosiveType = explosiveType;
        this.coin = coin;
    }
}
