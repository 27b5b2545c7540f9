using System;
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment
{
    /// <summary>
    /// One quest's state on a decoration: the quest, the group of decoration models it picks from (Group) and that
    /// group's sorting order. The quest data (Database) holds the models.
    /// </summary>
    [Serializable]
    public class QuestState
    {
        [SerializeField] string group;
        [SerializeField] string questId;
        [SerializeField] int groupSortingOrder;

        public QuestState(string group, string questId, int groupSortingOrder)
        {
            this.group = group;
            this.questId = questId;
            this.groupSortingOrder = groupSortingOrder;
        }

        public string Group { get { return group; } }

        public string QuestId { get { return questId; } }

        public int GroupSortingOrder { get { return groupSortingOrder; } }

        public IBaseDatabase<QuestModel, QuestModelStructure> Database { get; set; }

        /// <summary>The index-th model of this state's group in its quest's data.</summary>
        public DecorationModel GetDecorationModel(int index)
        {
            return Database.GetItemById(QuestId).GetDecorationModel(Group, index);
        }
    }
}
