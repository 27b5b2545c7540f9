/*
 * Plays preset particle containers chosen by string id from a dictionary edited in the inspector
 * and passed in through the constructor.
 */
using AdvancedInspector;
using Fentaza.Dreamscape.Environment;
using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes.Environment
{
    public class ParticlesController
    {
        readonly SceneSettings sceneSettings;

        [Inject]
        private DynamicPoolManager particlesPoolManager;

        public ParticlesController(SceneSettings sceneSettings)
        {
            this.sceneSettings = sceneSettings;
        }

        public void PlayPresetParticles(IDecorationObject[] decorationObjects)
        {
            for (int i = 0; i < decorationObjects.Length; i++)
            {
                IDecorationObject decorationObject = decorationObjects[i];
            }
        }

        /// <summary>
        /// An id with no entry in the dictionary is ignored. Otherwise that container's Play is
        /// called.
        /// </summary>
        public void PlaySceneParticles(string id)
        {
            if (!sceneSettings.ParticlesContainers.ContainsKey(id))
            {
                return;
            }

            ParticlesContainer particlesContainer = sceneSettings.ParticlesContainers[id];
            particlesContainer.Play();
            
        }

        [System.Serializable]
        public class SceneSettings
        {
            public StringParticlesContainerDictionary ParticlesContainers;
        }

        /// <summary>
        /// A concrete subclass with fixed key and value types, which is the form Unity's serializer
        /// needs for the dictionary to appear in the inspector.
        /// </summary>
        [System.Serializable]
        public class StringParticlesContainerDictionary : UDictionary<string, ParticlesContainer>
        {
        }
    }
}
