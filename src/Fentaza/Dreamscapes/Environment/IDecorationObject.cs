using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment
{
    /// <summary>
    /// A decoration spot on the map: one quest state per quest that decorates it, the active one, and the variant
    /// selected for it.
    /// </summary>
    public interface IDecorationObject
    {
        string ID { get; }

        GameObject gameObject { get; }

        Transform transform { get; }

        List<QuestState> QuestStates { get; }

        QuestState ActiveQuestState { get; }

        int SelectedIndex { get; }

        void ForceSetId(string id);

        void SetActiveQuestState(string id);

        void SetActiveQuestState(QuestState questState);

        void SetDefaultActiveQuestState();

        void SetSelectedIndex(int index);

        void ActivateFx(bool isOn);
    }
}
