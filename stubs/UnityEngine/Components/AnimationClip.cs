// Stand-in for UnityEngine.AnimationClip: a named animation with a length in seconds (no curves).
namespace UnityEngine
{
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
    }
}
