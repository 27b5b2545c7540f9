/*
 * A ScriptableObject for one quest: goal, prerequisites, area, day, cost, timing and weight, plus
 * decoration groups, edit-mode and camera settings, and NPC data. SetData copies only the
 * structure's scalar and array fields, leaving the decoration, edit, camera and NPC fields as they
 * are. Decoration lookups find a group by key or by its main flag, and throw when it is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AdvancedInspector;
using Fentaza.Dreamscapes.Environment;
using UnityEngine;

[CreateAssetMenu(fileName = "QuestData", menuName = "Dreamscapes/Environment/Data/Quest Data")]
public class QuestModel : ScriptableObject, IResourcesDataModel<QuestModelStructure>
{
    public Dreamscapes.Quest.Quest.GoalType Goal;

    public string QuestId;

    public string GroupId;

    public string[] Prerequisite;

    public string[] ActiveNpcs;

    public int Area;

    public int Day;

    public int Cost;

    public int WaitingTime;

    public bool IsAreaRestored;

    public float Weight;

    [Header("Decorations"), Space, AdvancedInspector.ReadOnly]
    public List<Sprite> DecorationIcons;

    [Space, Header("Decorate Edit Mode")] public Vector3 DecorateEditPosition;

    public Sprite DecorateEditIcon;

    [DontAllowSceneObject]
    [AdvancedInspector.ReadOnly]
    public List<StringDecorationModelsPair> DecorationModelsGroup;

    [Space, Header("Cinematics")] public bool IsOverrideCameraTarget;

    public Vector3 CameraTargetPosition;

    [Header("Npc"), Space] public List<NpcsQuestManager.NpcData> CinematicNpcDatas;
    /// <summary>
    /// Dialogue is looked up with the same id as the quest.
    /// </summary>
    public string DialogueId => QuestId;

    /// <summary>
    /// Throws when no group has the key. When several do, the first is used. An index outside the
    /// group's list throws from the list indexer. For example, ("A", 1) gives the second model of
    /// group "A".
    /// </summary>
    public DecorationModel GetDecorationModel(string group, int index)
    {
        if (!DecorationModelsGroup.Exists(p => p.Key == group))
        {
            throw new Exception("Invalid when searching for DecorationModel with group " + group + " in " + QuestId);
        }

        return DecorationModelsGroup.Find(p => p.Key == group).Value[index];
    }

    /// <summary>
    /// The message has no space, e.g. "Q1has no Main Group". When several groups are flagged main,
    /// the first one wins.
    /// </summary>
    public StringDecorationModelsPair GetMainGroup()
    {
        if (!DecorationModelsGroup.Any(g => g.IsMain))
        {
            throw new SystemException(QuestId + "has no Main Group");
        }

        return DecorationModelsGroup.First(g => g.IsMain);
    }


    /// <summary>
    /// The id argument is not read. QuestId comes from data.
    /// </summary>
    public void SetData(string id, QuestModelStructure data)
    {
        QuestId = data.QuestId;
        Area = data.Area;
        Cost = data.Cost;
        Day = data.Day;
        Goal = data.Goal;
        GroupId = data.GroupId;
        IsAreaRestored = data.IsAreaRestored;
        Prerequisite = data.Prerequisite;
        WaitingTime = data.WaitingTime;
        ActiveNpcs = data.ActiveNpcs;
        Weight = data.Weight;
    }

    /// <summary>
    /// A named list of decoration models. IsMain marks the group GetMainGroup returns.
    /// </summary>
    [Serializable]
    public class StringDecorationModelsPair
    {
        public string Key;
        public bool IsMain;
        public List<DecorationModel> Value;
    }
}
