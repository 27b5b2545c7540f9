/*
 * Data-contract row of booster prices in coins, plus the number of boosters one purchase grants.
 * Every value is an ObscuredInt from the CodeStage anti-cheat library, and the field initializers
 * supply the defaults.
 */
using System;
using System.Runtime.Serialization;
using AdvancedInspector;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[Serializable]
[DataContract]
public class BoostersRow
{
    [HideInInspector]
    [DataMember]
    public ObscuredString ID;

    [DataMember]
    public ObscuredInt shovelCoinCost = 900;

    [DataMember]
    public ObscuredInt shovelStripeCoinCost = 3500;

    [DataMember]
    public ObscuredInt shovelAreaCoinCost = 3500;

    [DataMember]
    public ObscuredInt boosterAmountPerPurchase = 3;

    [DataMember]
    public ObscuredInt booster1CoinCost = 1300;

    [DataMember]
    public ObscuredInt booster2CoinCost = 1500;

    [DataMember]
    public ObscuredInt booster3CoinCost = 1900;
}
