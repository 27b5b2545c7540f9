/*
 * Data-contract row of analytics settings: a version number, an idle threshold and a list of
 * level-finish trigger ints. The constructor sets them to 0, positive infinity and an empty list,
 * so a newly constructed row has a non-null list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using AdvancedInspector;
using CodeStage.AntiCheat.ObscuredTypes;
using Random = UnityEngine.Random;

[Serializable]
[DataContract]
public class AnalyticsRow
{
    [DataMember]
    public int analyticsVersion;

    [DataMember]
    public float playerIdleThreshold;

    [DataMember]
    public List<int> levelFinishTriggerList;

    public AnalyticsRow()
    {
        analyticsVersion = 0;
        playerIdleThreshold = float.PositiveInfinity; // default to no idle analytics
        levelFinishTriggerList = new List<int>();
    }
}
