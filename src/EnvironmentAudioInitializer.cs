/*
 * At startup it logs a warning in debug builds, then instantiates two audio prefabs from Resources
 * through the container, so their components receive injection.
 */
using UnityEngine;
using Zenject;

public class EnvironmentAudioInitializer : IInitializable
{
    [Inject] DiContainer _container;
    public void Initialize()
    {
        if(Debug.isDebugBuild)
            Debug.LogWarning("Initialize EnvironmentAudioListener");
        
        _container.InstantiatePrefabResource("Audio Environment FootStep Map");
        _container.InstantiatePrefabResource("Environment Audio Objects");
    }
}
