/*
 * Reuses particle GameObjects by Id. GetParticleObject first hands back a pooled container with a
 * matching Id; otherwise it instantiates the prefab from the database and hooks the container's
 * OnDeactivate so the instance returns to the pool. Objects enter the pool only through that
 * callback, after ParticlesContainer ends its timed play.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.Dreamscape.Environment.Particle
{
    public class ParticlePool
    {
        private List<ParticlesContainer> pooledParticle;

        private ParticleDatabase database;
        public ParticlePool(ParticleDatabase database)
        {
            this.database = database;
            pooledParticle = new List<ParticlesContainer>();
        }

        public GameObject GetParticleObject(string Id)
        {
            for (int i = 0; i < pooledParticle.Count; i++)
            {
                if (pooledParticle[i].Id == Id)
                {
                    GameObject obj = pooledParticle[i].gameObject;
                    // Removed so the same object is not handed out again until it deactivates and
                    // re-enters the pool; a pooled object comes back inactive, as its coroutine
                    // left it.
                    pooledParticle.Remove(pooledParticle[i]);
                    return obj;
                }
            }

            // The prefab must carry a ParticlesContainer on its root, since the next line uses the
            // component without a null check.
            GameObject particle = GameObject.Instantiate(database.GetItemById(Id).particle);

            ParticlesContainer container = particle.GetComponent<ParticlesContainer>();
            container.Id = Id;
            container.OnDeactivate = () =>
            {
                pooledParticle.Add(container);
            };

            return particle;
        }

    }
}
