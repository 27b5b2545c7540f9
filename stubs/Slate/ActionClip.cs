// Stand-in for Slate's ActionClip, ActorActionClip<T> and TransformSpace: a clip of a track from its start time for its length.
using UnityEngine;

namespace Slate
{
    /// <summary>The space a clip's positions are given in; world space only here.</summary>
    public enum TransformSpace
    {
        WorldSpace
    }

    /// <summary>A clip; one whose class keeps the base length lasts no time (it enters and exits at its start).</summary>
    public abstract class ActionClip
    {
        public float startTime;

        public virtual float length { get { return 0f; } set { } }
        public float endTime { get { return startTime + length; } }
        public CutsceneTrack parent { get; internal set; }
        public GameObject actor { get { return parent.actor; } }
        public virtual TransformSpace defaultTransformSpace { get { return TransformSpace.WorldSpace; } }

        /// <summary>The point in world space (a world-space point is itself).</summary>
        public Vector3 TransformPosition(Vector3 point, TransformSpace space) { return point; }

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
