/*
 * Serializable quest record pairing a quest id with its group-to-default-cutscene list and its
 * global particle offsets. The constructor stores the given list references directly, so later
 * changes to those lists show through here.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment
{
    [System.Serializable]
    public class CinematicQuestData
    {
        public string QuestId;
        public List<QuestGroupDefaultCutscenePair> GroupWithDefaultCutscenes;
        public List<CinematicParticleOffset> GlobalParticle;

        public CinematicQuestData(string questId, List<QuestGroupDefaultCutscenePair> groupWithDefaultCutscenes, List<CinematicParticleOffset> globalParticle)
        {
            this.QuestId = questId;
            this.GroupWithDefaultCutscenes = groupWithDefaultCutscenes;
            this.GlobalParticle = globalParticle;
        }
    }
}
