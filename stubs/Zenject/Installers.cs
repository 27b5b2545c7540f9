// Stand-in for Zenject (DI container): installers - plain (run by Container.Install), MonoBehaviour and ScriptableObject ones.
using UnityEngine;

namespace Zenject
{
    /// <summary>A plain installer; the container that runs it injects Container first.</summary>
    public abstract class InstallerBase
    {
        [Inject] DiContainer container;

        protected DiContainer Container { get { return container; } }

        public abstract void InstallBindings();
    }

    public abstract class Installer<TDerived> : InstallerBase where TDerived : Installer<TDerived>
    {
    }

    /// <summary>An installer component, listed in a context's Installers.</summary>
    public abstract class MonoInstaller : MonoBehaviour
    {
        [Inject] DiContainer container;

        protected DiContainer Container { get { return container; } }

        public abstract void InstallBindings();
    }

    public abstract class MonoInstaller<TDerived> : MonoInstaller where TDerived : MonoInstaller<TDerived>
    {
    }

    /// <summary>An installer asset, listed in a context's ScriptableObjectInstallers.</summary>
    public abstract class ScriptableObjectInstaller : ScriptableObject
    {
        [Inject] DiContainer container;

        protected DiContainer Container { get { return container; } }

        public abstract void InstallBindings();
    }

    public abstract class ScriptableObjectInstaller<TDerived> : ScriptableObjectInstaller where TDerived : ScriptableObjectInstaller<TDerived>
    {
    }
}
