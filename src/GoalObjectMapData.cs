using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Which flying goal object pops out when a goal's asset is removed; defaultGoalObjectData for the
/// assets not listed.
/// </summary>
[CreateAssetMenu(menuName = "Match 3/Goal Object Map Data")]
public class GoalObjectMapData : ScriptableObject
{
    [Serializable]
    public class GoalObjectData
    {
        public AbstractAssetData goalData;
        public GameObject popObjectPrefab;
        public RuntimeAnimatorController basePopAnimator;
        public RuntimeAnimatorController additionalAnimator;
    }

    public GoalObjectData defaultGoalObjectData = new GoalObjectData();
    public List<GoalObjectData> goalObjectDataList = new List<GoalObjectData>();

    /// <summary>
    /// Null for an asset that is not listed.
    /// </summary>
    public GoalObjectData GetGoalObjectData(AbstractAssetData assetData)
    {
        return goalObjectDataList.Find(d => d.goalData == assetData);
    }
}
