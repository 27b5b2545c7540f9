using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment
{
    /// <summary>
    /// A decoration spot placed in the editor, with its quest states; DecorationObjectConverter turns it into a
    /// DecorationObjectRuntime.
    /// </summary>
    public class DecorationObject : MonoBehaviour
    {
        [SerializeField] string id;
        [SerializeField] List<QuestState> questStates = new List<QuestState>();
        [SerializeField] QuestState activeQuestState;

        public string ID { get { return id; } }

        public List<QuestState> QuestStates { get { return questStates; } }

        public QuestState ActiveQuestState { get { return activeQuestState; } }
    }
}
