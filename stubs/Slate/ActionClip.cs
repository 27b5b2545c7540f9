// Stand-in for Slate's ActionClip and ActorActionClip<T>: a clip of a track from its start time for its length.
using UnityEngine;

namespace Slate
{
    /// <summary>A clip; one whose class keeps the base length lasts no time (it enters and exits at its start).</summary>
    public abstract class ActionClip
    {
        public float startTime;

        public virtual float length { get { return 0f; } set { } }
        public float endTime { get { return startTime + length; } }
        public CutsceneTrack parent { get; internal set; }
        public Cutscene root { get { return parent.root; } }
        public GameObject actor { get { return parent.actor; } }

        protected internal virtual bool OnInitialize() { return true; }
        protected internal virtual void OnEnter() { }
        /// <summary>Each frame the clip is on, with the time since its start.</summary>
        protected internal virtual void OnUpdate(float time) { }
        protected internal virtual void OnExit() { }
    }

    /// <summary>A clip that acts on the T component of its group's actor.</summary>
    public abstract class ActorActionClip<T> : ActionClip where T : Component
    {
        public new T actor { get { return base.actor == null ? null : base.actor.GetComponent<T>(); } }
    }
}
