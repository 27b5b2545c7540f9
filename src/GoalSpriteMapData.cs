using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Goal icons that replace an asset's own sprite on the goal panels.
/// </summary>
[CreateAssetMenu(menuName = "Match 3/Goal Sprite Map Data")]
public class GoalSpriteMapData : ScriptableObject
{
    [Serializable]
    public class GoalSpriteData
    {
        public AbstractAssetData goalData;
        public Sprite overideGoalIcon;
    }

    public List<GoalSpriteData> goalSpriteDataList = new List<GoalSpriteData>();

    /// <summary>
    /// For an asset that is not listed, an entry without an icon of its own.
    /// </summary>
    public GoalSpriteData GetGoalObjectData(AbstractAssetData assetData)
    {
        return goalSpriteDataList.Find(d => d.goalData == assetData) ?? new GoalSpriteData { goalData = assetData };
    }
}
