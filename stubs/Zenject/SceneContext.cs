// Stand-in for Zenject (DI container): SceneContext - a scene's container (child of the project's); injects the scene before Awake.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zenject
{
    [DefaultExecutionOrder(-9999)]
    public class SceneContext : MonoBehaviour
    {
        public List<MonoInstaller> Installers = new List<MonoInstaller>();
        public List<ScriptableObjectInstaller> ScriptableObjectInstallers = new List<ScriptableObjectInstaller>();

        DiContainer container;
        bool hasRun;

        public DiContainer Container { get { return container; } }

        void Awake() { Run(); }

        /// <summary>
        /// Builds the container (parent: the project's), applies the pending ZenjectSceneLoader extra bindings, binds the
        /// components of the scene's ZenjectBindings, runs the installers, injects every MonoBehaviour of this scene,
        /// creates the non-lazy roots, and adds the kernel that calls their Initialize in its Start.
        /// </summary>
        public void Run()
        {
            if (hasRun) return;
            hasRun = true;
            container = new DiContainer(ProjectContext.Instance.Container) { ContextObject = gameObject };
            container.BindInstance(container);
            container.Bind<ZenjectSceneLoader>().AsSingle();
            ZenjectSceneLoader.TakeExtraBindings()?.Invoke(container);
            List<MonoBehaviour> behaviours = gameObject.scene.GetRootGameObjects()
                .SelectMany(root => root.GetComponentsInChildren<MonoBehaviour>(true)).ToList();
            foreach (ZenjectBinding binding in behaviours.OfType<ZenjectBinding>())
            {
                foreach (Component component in binding.Components)
                    container.Bind(component.GetType()).WithId(binding.Identifier == "" ? null : binding.Identifier).FromInstance(component);
            }
            container.RunInstallers(ScriptableObjectInstallers, Installers);
            foreach (MonoBehaviour behaviour in behaviours) container.InjectIfNew(behaviour);
            gameObject.AddComponent<MonoKernel>().ResolveRoots(container);
        }
    }
}
