/*
 * Plays every child particle system for a fixed time, then hides itself and raises OnDeactivate.
 * Awake hides each system's GameObject. Play activates the root and each system, starts them, and
 * launches a coroutine. After activeTime seconds (2 unless set in the inspector), the coroutine
 * deactivates the object and invokes OnDeactivate, which ParticlePool uses to take the instance
 * back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.Dreamscape.Environment
{
    public class ParticlesContainer : MonoBehaviour
    {
        /// <summary>
        /// Not saved with the prefab; ParticlePool assigns it at runtime.
        /// </summary>
        [System.NonSerialized]
        public string Id;
        
        [SerializeField] float activeTime = 2f;
        
        ParticleSystem[] particleSystems;
        public ParticleSystem[] ParticleSystems
        {
            get
            {
                if (particleSystems == null)
                {
                    // Found once and cached; the true argument includes inactive children, and
                    // systems added afterwards are not picked up.
                    particleSystems = GetComponentsInChildren<ParticleSystem>(true);
                    
                }

                return particleSystems;
            }
        }

        public Action OnDeactivate;

        public void Play()
        {
            gameObject.SetActive(true);

            for (int i = 0; i < ParticleSystems.Length; i++)
            {
                ParticleSystem particle = ParticleSystems[i];
                particle.gameObject.SetActive(true);
                particle.Play();
            }

            // Each Play call starts its own timer, so two calls within activeTime lead to two
            // deactivations and two OnDeactivate calls.
            StartCoroutine(CoDeactivate(activeTime));
        }

        private IEnumerator CoDeactivate(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            gameObject.SetActive(false);

            if (OnDeactivate != null)
                OnDeactivate();
        }

        private void Awake()
        {
            for (int i = 0; i < ParticleSystems.Length; i++)
            {
                ParticleSystems[i].gameObject.SetActive(false);
            }
        }
    }
}
