/*
 * Stores a quest id and its cutscene as an asset. Both are serialized private fields, which are
 * exposed through read-only public properties.
 */
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment.Cinematic
{
    public class SerializedCinematicData : ScriptableObject, IResourcesDataModel<SlateDirectorCutscene>
    {
        /// <summary>
        /// Unity saves these private fields because of SerializeField. The private property setters
        /// write straight into them, so values set through the setters persist.
        /// </summary>
        [SerializeField]
        private string questId;

        [SerializeField]
        private SlateDirectorCutscene cinematic;

        public SerializedCinematicData(string questId, SlateDirectorCutscene cinematic)
        {
            QuestId = questId;
            Cinematic = cinematic;
        }

        public string QuestId
        {
            get
            {
                return questId;
            }
            private set
            {
                questId = value;
            }
        }
        public SlateDirectorCutscene Cinematic
        {
            get
            {
                return cinematic;
            }
            private set
            {
                cinematic = value;
            }
        }

        /// <summary>
        /// Fills an existing instance, such as one from ScriptableObject.CreateInstance, with the
        /// same two values the constructor assigns.
        /// </summary>
        public void SetData(string questId, SlateDirectorCutscene cinematic)
        {
            QuestId = questId;
            Cinematic = cinematic;
        }
    }
}
