/*
 * Data-contract wrapper around a single AnalyticsRow. The constructor creates that row, so the
 * Zenject-bound singleton starts with AnalyticsRow's defaults.
 */
using System;

using Fentaza.Dreamscapes;
using Zenject;
using UnityEngine;
using System.Runtime.Serialization;
using AdvancedInspector;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
[DataContract]
public class GameAnalyticsConfig
{
    [DataMember]
    public AnalyticsRow         analyticsRow;


    public GameAnalyticsConfig()
    {
        analyticsRow                    = new AnalyticsRow();
    }
}
