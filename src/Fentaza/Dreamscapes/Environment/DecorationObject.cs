using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment
{
    /// <summary>
    /// A decoration spot placed in the editor, with its quest states; DecorationObjectConverter turns it into a
    /// DecorationObjectRuntime. An area built from data puts one on each of its decorations, pointing at the runtime
    /// decoration (Runtime), whose active quest state it then reports, so that taps on the decoration find it.
    /// </summary>
    public class DecorationObject : MonoBehaviour
    {
        [SerializeField] string id;
        [SerializeField] List<QuestState> questStates = new List<QuestState>();
        [SerializeField] QuestState activeQuestState;

        public string ID { get { return id; } }

        public List<QuestState> QuestStates { get { return questStates; } }

        public IDecorationObject Runtime { get; set; }

        public QuestState ActiveQuestState { get { return Runtime != null ? Runtime.ActiveQuestState : activeQuestState; } }
    }
}
