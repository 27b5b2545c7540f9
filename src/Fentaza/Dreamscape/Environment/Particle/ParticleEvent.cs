using System;
using UnityEngine;

namespace Fentaza.Dreamscape.Environment.Particle
{
    /// <summary>
    /// Asks for a default particle, by id, to play at a position (ParticleManager plays it).
    /// </summary>
    public static class ParticleEvent
    {
        public static event Action<string, Vector3> PlayDefaultParticleEvent;

        public static void PlayDefaultParticle(string particleId, Vector3 position)
        {
            if (PlayDefaultParticleEvent != null)
                PlayDefaultParticleEvent(particleId, position);
        }
    }
}
