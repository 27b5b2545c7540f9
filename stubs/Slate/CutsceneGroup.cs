// Stand-in for Slate's CutsceneGroup, ActorGroup and DirectorGroup: a cutscene's tracks with the actor they act on.
using System.Collections.Generic;
using UnityEngine;

namespace Slate
{
    public abstract class CutsceneGroup
    {
        public GameObject actor;
        public readonly List<CutsceneTrack> tracks = new List<CutsceneTrack>();
        public Cutscene root { get; internal set; }
    }

    public class ActorGroup : CutsceneGroup
    {
    }

    public class DirectorGroup : CutsceneGroup
    {
    }
}
