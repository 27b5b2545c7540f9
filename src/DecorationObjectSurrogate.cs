/*
 * Flattens a decoration object into a serializable form: its ID, one QuestStateSurrogate per quest
 * state (group, quest id, group sorting order), and which of these is active. SetSerializedData
 * builds this from a live object, and GetSerializedData replays it onto an object by forcing the
 * ID and appending new QuestState instances. The active state is saved and restored by matching
 * both quest id and group, not by reference.
 */
using Fentaza.Dreamscapes.Environment;

/// <summary>
/// This is an surrogate.
/// This is an hard written version of surrogate.
/// </summary>
[System.Serializable]
public class DecorationObjectSurrogate : ISurrogateClass<IDecorationObject>
{
    public string ID;
    public QuestStateSurrogate[] QuestStates;
    public QuestStateSurrogate ActiveQuestState;

    public DecorationObjectSurrogate()
    {
    }

    [System.Serializable]
    public class QuestStateSurrogate
    {
        public string Group;
        public string QuestId;
        public int GroupSortingOrder;

        public QuestStateSurrogate()
        {
        }

        public QuestStateSurrogate(string group, string questId, int groupSortingOrder)
        {
            Group = group;
            QuestId = questId;
            GroupSortingOrder = groupSortingOrder;
        }
    }

    #region ISurrogateClass implementation

    public void SetSerializedData(IDecorationObject input)
    {
        ID = input.ID;

        QuestStates = new QuestStateSurrogate[input.QuestStates.Count];
        // Called before the loop, so the comparison below reads the active state as it stands
        // after this call.
        input.SetDefaultActiveQuestState();
        for (int i = 0; i < input.QuestStates.Count; i++)
        {
            QuestState inputState = input.QuestStates[i];
            QuestStateSurrogate state = new QuestStateSurrogate(inputState.Group, inputState.QuestId,
                inputState.GroupSortingOrder);
            // A state is active only if both QuestId and Group match; if several states match, the
            // last one wins, and if none matches, ActiveQuestState keeps its earlier value, which
            // is null on a new surrogate.
            if (inputState.QuestId == input.ActiveQuestState.QuestId && inputState.Group == input.ActiveQuestState.Group)
            {
                ActiveQuestState = state;
            }

            QuestStates[i] = state;
        }
    }

    public void GetSerializedData(IDecorationObject obj)
    {
        obj.ForceSetId(ID);

        for (int i = 0, questStatesLength = QuestStates.Length; i < questStatesLength; i++)
        {
            QuestStateSurrogate state = QuestStates[i];
            QuestState newQuestState = new QuestState(state.Group, state.QuestId, state.GroupSortingOrder);
            // States are appended, so states already on obj are kept; applying the same surrogate
            // twice adds every state twice.
            obj.QuestStates.Add(newQuestState);
            
            // With no saved active state, SetDefaultActiveQuestState runs after each appended
            // state: three states give three calls, and zero states give none.
            if (ActiveQuestState == null)
            {
                obj.SetDefaultActiveQuestState();
            }
            else if (state.QuestId == ActiveQuestState.QuestId && state.Group == ActiveQuestState.Group)
            {
                obj.SetActiveQuestState(newQuestState);
            }
        }
    }

    #endregion
}
