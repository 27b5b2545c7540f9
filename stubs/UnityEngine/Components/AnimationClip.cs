// Stand-in for UnityEngine.AnimationClip and AnimationEvent: a named animation with a length in seconds (no curves) and
// its events.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A call of functionName on the animator's object when the clip reaches time (seconds).</summary>
    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    /// <summary>An animation clip: its name, length (seconds) and whether it loops. Nothing is animated.</summary>
    public class AnimationClip : Object
    {
        public AnimationClip()
        {
        }

        /// <summary>Stand-in constructor: a clip of the given name and length (Unity computes the length from the curves).</summary>
        public AnimationClip(string name, float length, bool loop = false)
        {
            this.name = name;
            this.length = length;
            isLooping = loop;
        }

        public float length { get; private set; }

        public bool isLooping { get; private set; }

        private readonly List<AnimationEvent> eventList = new List<AnimationEvent>();

        /// <summary>The events, sent by an Animator playing the clip as it passes their time.</summary>
        public AnimationEvent[] events => eventList.ToArray();

        public void AddEvent(AnimationEvent evt) => eventList.Add(evt);
    }
}
