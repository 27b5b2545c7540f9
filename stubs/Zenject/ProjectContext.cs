// Stand-in for Zenject (DI container): ProjectContext - the one project-wide container, parent of every scene's container.
using System.Collections.Generic;
using UnityEngine;

namespace Zenject
{
    public class ProjectContext : MonoBehaviour
    {
        /// <summary>The resource path of the prefab that Instance clones (the player registers it).</summary>
        const string ProjectContextResourcePath = "ProjectContext";

        static ProjectContext instance;

        public List<MonoInstaller> Installers = new List<MonoInstaller>();
        public List<ScriptableObjectInstaller> ScriptableObjectInstallers = new List<ScriptableObjectInstaller>();

        DiContainer container;
        MonoKernel kernel;

        public DiContainer Container { get { return container; } }

        /// <summary>
        /// Made on first use (and again once the last one was destroyed): clones the "ProjectContext" prefab (or makes an
        /// empty one), keeps it across scene loads, runs its installers, injects it, and initializes its IInitializables.
        /// </summary>
        public static ProjectContext Instance
        {
            get
            {
                if (instance == null) Create();
                return instance;
            }
        }

        static void Create()
        {
            var prefab = Resources.Load<GameObject>(ProjectContextResourcePath);
            GameObject go;
            if (prefab != null)
            {
                bool wasActive = prefab.activeSelf;
                if (wasActive) prefab.SetActive(false);
                try { go = Instantiate(prefab); }
                finally { if (wasActive) prefab.SetActive(true); }
                go.name = "ProjectContext";
            }
            else
            {
                go = new GameObject("ProjectContext");
                go.SetActive(false);
                go.AddComponent<ProjectContext>();
            }
            var context = go.GetComponent<ProjectContext>();
            if (context == null) throw new ZenjectException("The ProjectContext prefab has no ProjectContext component");
            DontDestroyOnLoad(go);
            instance = context;
            context.Install();
            go.SetActive(true);
            context.kernel.InitializeNow();
        }

        void Install()
        {
            container = new DiContainer(null) { DefaultParent = transform, ContextObject = gameObject };
            container.BindInstance(container);
            container.Bind<ZenjectSceneLoader>().AsSingle();
            kernel = gameObject.AddComponent<MonoKernel>();
            container.RunInstallers(ScriptableObjectInstallers, Installers);
            container.InjectGameObject(gameObject);
            kernel.ResolveRoots(container);
        }

        void OnDestroy()
        {
            if (instance == this) instance = null;
        }
    }
}
