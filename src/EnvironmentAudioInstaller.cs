/*
 * Binds the environment audio listener as one shared instance under its interfaces and its own
 * type, and registers the prefab-spawning initializer as an IInitializable.
 */
using Zenject;
using UnityEngine;

public class EnvironmentAudioInstaller : MonoInstaller<EnvironmentAudioInstaller>
{
    public GameObject audioFootStepMapPrefab;
    public GameObject audioEnvironmentObjectPrefab;

    public override void InstallBindings()
    {
        if(Debug.isDebugBuild)
            Debug.LogWarning("Install EnvironmentAudioListener");
        
        // Binding the interfaces lets the container call the listener's Initialize and Dispose
        // along with the other IInitializable and IDisposable bindings.
        Container.BindInterfacesAndSelfTo<EnvironmentAudioListener>()
            .AsSingle();
        Container.Bind(typeof(IInitializable)).To<EnvironmentAudioInitializer>().AsSingle();
    }
}
