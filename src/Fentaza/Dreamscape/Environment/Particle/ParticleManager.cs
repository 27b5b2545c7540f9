/*
 * Plays pooled particle effects in response to a static event. While the component is enabled it
 * handles ParticleEvent.PlayDefaultParticleEvent. On the first event it builds a ParticlePool from
 * the injected database. For each event it takes an object for the requested ID, moves it to the
 * given position and calls Play on its ParticlesContainer.
 */
using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscape.Environment.Particle
{
    public class ParticleManager : MonoBehaviour
    {
        [Inject]
        public ParticleDatabase particleDatabase;
		
        private ParticlePool particlePool;
        private bool initialized;

        private void OnEnable()
        {
            ParticleEvent.PlayDefaultParticleEvent += HandlePlayDefaultParticleHandler;
        }

        private void OnDisable()
        {
            ParticleEvent.PlayDefaultParticleEvent -= HandlePlayDefaultParticleHandler;
        }

        private void Init()
        {
            // The flag makes pool creation happen once, so every later event reuses the same pool
            // and the database is read only on first use.
            if (!initialized)
            {
                particlePool = new ParticlePool(particleDatabase);

                initialized = true;
            }
        }

        private void HandlePlayDefaultParticleHandler(string particleID, Vector3 position)
        {
            Init();

            GameObject particle = particlePool.GetParticleObject(particleID);

            particle.gameObject.transform.position = position;
            ParticlesContainer particleContainer = particle.GetComponent<ParticlesContainer>();
            particleContainer.Play();
        }
    }
}
