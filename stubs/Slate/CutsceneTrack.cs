// Stand-in for Slate's CutsceneTrack and ActionTrack: a cutscene's row of clips, entered at play and exited at stop.
using System.Collections.Generic;
using UnityEngine;

namespace Slate
{
    public abstract class CutsceneTrack
    {
        public readonly List<ActionClip> clips = new List<ActionClip>();
        public CutsceneGroup parent { get; internal set; }
        public Cutscene root { get { return parent.root; } }
        public GameObject actor { get { return parent.actor; } }

        protected internal virtual bool OnInitialize() { return true; }
        protected internal virtual void OnEnter() { }
        protected internal virtual void OnExit() { }
    }

    public abstract class ActionTrack : CutsceneTrack
    {
    }
}
