// Stand-in for UnityEngine.ParticleSystem (with its main module and MinMaxCurve): settings, no particles.
namespace UnityEngine
{
    /// <summary>A particle effect without particles: Play and Stop do nothing here.</summary>
    public class ParticleSystem : Component
    {
        [SerializeField] private MinMaxCurve m_StartRotation;

        /// <summary>The main settings; a view onto this system (setting through it changes the system), as in Unity.</summary>
        public MainModule main => new MainModule(this);

        public void Play() { }

        public void Stop() { }

        /// <summary>The main module: start rotation (radians).</summary>
        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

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
