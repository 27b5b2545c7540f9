// Stand-in for UnityEngine.AudioClip and AudioSource: a clip holds its name and length; a source plays nothing.
namespace UnityEngine
{
    /// <summary>
    /// A sound asset: a name and a length in seconds. Resources may make placeholders through the parameterless
    /// constructor (length 0); a scene setup may give a length with the stand-in constructor.
    /// </summary>
    public class AudioClip : Object
    {
        protected AudioClip()
        {
        }

        /// <summary>Stand-in constructor: a clip of the given name and length (Unity makes clips from audio files).</summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; private set; }
    }

    /// <summary>A sound source: the game only gets the component; nothing plays here.</summary>
    public class AudioSource : Behaviour
    {
    }
}
