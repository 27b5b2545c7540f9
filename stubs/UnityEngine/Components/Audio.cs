// Stand-in for UnityEngine.AudioClip and AudioSource: sounds hold their values and play silently for their length.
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

    /// <summary>
    /// Plays a clip without sound: Play starts it (from time 0, or again from 0), it is playing until its length
    /// has passed in unscaled time (forever when loop is set, and never for no clip), Stop ends it. Pause and
    /// deactivation are not modelled.
    /// </summary>
    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private bool m_Loop;

        private bool playRequested;
        private float startTime;

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }

        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }

        public bool loop { get => m_Loop; set => m_Loop = value; }

        public bool isPlaying => playRequested && m_Clip != null && (m_Loop || Time.unscaledTime - startTime < m_Clip.length);

        public void Play()
        {
            playRequested = true;
            startTime = Time.unscaledTime;
        }

        public void Stop()
        {
            playRequested = false;
        }
    }
}
