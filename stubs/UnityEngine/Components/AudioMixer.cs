// Stand-in for UnityEngine.Audio.AudioMixer and AudioMixerSnapshot: exposed parameters and the current snapshot, held as values.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    /// <summary>
    /// A mixer asset with exposed float parameters (SetFloat stores, GetFloat reads back) and snapshots.
    /// Any name can be set (Unity only accepts exposed ones); the stand-in constructor makes one for a scene setup.
    /// </summary>
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        private readonly List<AudioMixerSnapshot> snapshots = new List<AudioMixerSnapshot>();

        /// <summary>Stand-in constructor: a mixer with the named snapshots (Unity makes mixers in the editor).</summary>
        public AudioMixer(string name, params string[] snapshotNames)
        {
            this.name = name;
            foreach (var snapshotName in snapshotNames)
                snapshots.Add(new AudioMixerSnapshot(this, snapshotName));
            currentSnapshot = snapshots.Count > 0 ? snapshots[0] : null;
        }

        /// <summary>The snapshot last transitioned to (the first one at start).</summary>
        public AudioMixerSnapshot currentSnapshot { get; internal set; }

        public AudioMixerSnapshot FindSnapshot(string name) => snapshots.Find(s => s.name == name);

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }

    /// <summary>A mixer state; TransitionTo makes it its mixer's current snapshot (at once; the blend time is not modelled).</summary>
    public class AudioMixerSnapshot : Object
    {
        internal AudioMixerSnapshot(AudioMixer mixer, string name)
        {
            audioMixer = mixer;
            this.name = name;
        }

        public AudioMixer audioMixer { get; }

        public void TransitionTo(float timeToReach)
        {
            audioMixer.currentSnapshot = this;
        }
    }
}
