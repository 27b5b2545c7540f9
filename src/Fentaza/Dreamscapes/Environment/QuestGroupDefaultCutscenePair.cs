using System;

namespace Fentaza.Dreamscapes.Environment
{
    /// <summary>
    /// A quest group and its default cutscene, in CinematicQuestData.
    /// </summary>
    [Serializable]
    public class QuestGroupDefaultCutscenePair
    {
    }
}
