/*
 * Plays a default particle effect at a fixed position once, when the group-relative playTime falls
 * between the previous and current update times. If a jump skips past that window, the effect is
 * never played.
 */
using UnityEngine;
using Fentaza.Dreamscape.Environment.Particle;

namespace Fentaza.Dreamscapes.Environment.Cinematic
{
    public class ParticleUpdatable : IUpdatable
    {
        float playTime;
        string id;
        private Vector3 position;
        private float groupStartTime;
        private bool isPlayed;

        public ParticleUpdatable(float playTime, string id, Vector3 position, float groupStartTime)
        {
            this.playTime = playTime;
            this.id = id;
            this.position = position;
            this.groupStartTime = groupStartTime;
            isPlayed = false;
        }

        public void Finish()
        {
        }

        public void Update(float currentTime, float previousTime)
        {
            if (isPlayed == false)
            {
                currentTime -= groupStartTime;
                previousTime -= groupStartTime;

                // With groupStartTime 5 and playTime 1, an update from 5.8 to 6.1 becomes 0.8 to
                // 1.1, which fires. A first update from 7.0 to 7.2 becomes 2.0 to 2.2 and never
                // fires.
                if (playTime <= currentTime && playTime >= previousTime)
                {
                    ParticleEvent.PlayDefaultParticle(id, position);
                    // isPlayed is never cleared, so the effect plays at most once.
                    isPlayed = true;
                }
            }
        }
    }
}
