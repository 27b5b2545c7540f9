/*
 * Serializable data-contract row with an ID hidden from the inspector and an interstitial ads
 * interval that defaults to 5.
 */
using System;
using System.Runtime.Serialization;
using AdvancedInspector;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[Serializable]
[DataContract]
public class AdsRow
{
    [DataMember]
    [HideInInspector]
    public ObscuredString ID;

    [DataMember]
    public ObscuredInt interstitialAdsInterval = 5;
}
