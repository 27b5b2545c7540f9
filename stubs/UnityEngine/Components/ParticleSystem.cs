// Stand-in for UnityEngine.ParticleSystem (with its main module and MinMaxCurve): play state and settings, no particles.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A particle effect without particles. Play starts it (with the particle systems below it, as Unity does by
    /// default), Stop ends it. It is playing while its object is active and, unless main.loop is set,
    /// until main.duration seconds of game time have passed since Play.
    /// </summary>
    public class ParticleSystem : Component
    {
        [SerializeField] private float m_Duration = 5f;
        [SerializeField] private bool m_Loop = true;
        [SerializeField] private MinMaxCurve m_StartRotation;

        private bool playRequested;
        private float startTime;

        /// <summary>The main settings; a view onto this system (setting through it changes the system), as in Unity.</summary>
        public MainModule main => new MainModule(this);

        public bool isPlaying =>
            playRequested && gameObject != null && gameObject.activeInHierarchy && (m_Loop || Time.time - startTime < m_Duration);

        public void Play() => Play(true);

        public void Play(bool withChildren)
        {
            foreach (var system in Targets(withChildren))
            {
                system.playRequested = true;
                system.startTime = Time.time;
            }
        }

        public void Stop() => Stop(true);

        public void Stop(bool withChildren)
        {
            foreach (var system in Targets(withChildren))
                system.playRequested = false;
        }

        private IEnumerable<ParticleSystem> Targets(bool withChildren) =>
            withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

        /// <summary>The main module: duration, loop and start rotation (radians).</summary>
        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float duration { get => system.m_Duration; set => system.m_Duration = value; }

            public bool loop { get => system.m_Loop; set => system.m_Loop = value; }

            public MinMaxCurve startRotation { get => system.m_StartRotation; set => system.m_StartRotation = value; }
        }

        /// <summary>A value that may vary over a particle's life; here a constant (made from a float).</summary>
        [System.Serializable]
        public struct MinMaxCurve
        {
            public float constant;

            public MinMaxCurve(float constant)
            {
                this.constant = constant;
            }

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }
    }
}
