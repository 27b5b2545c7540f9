// Stand-in for Zenject (DI container): ZenjectSceneLoader - loads a scene and hands extra bindings to its SceneContext.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Zenject
{
    public class ZenjectSceneLoader
    {
        static Action<DiContainer> pendingExtraBindings;

        static ZenjectSceneLoader() { Engine.Resetting += () => pendingExtraBindings = null; }

        /// <summary>The extra bindings of the last load, taken (once) by the next SceneContext that runs.</summary>
        internal static Action<DiContainer> TakeExtraBindings()
        {
            Action<DiContainer> bindings = pendingExtraBindings;
            pendingExtraBindings = null;
            return bindings;
        }

        public void LoadScene(string sceneName, LoadSceneMode loadMode = LoadSceneMode.Single, Action<DiContainer> extraBindings = null)
        {
            pendingExtraBindings = extraBindings;
            SceneManager.LoadScene(sceneName, loadMode);
        }

        public AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode loadMode = LoadSceneMode.Single, Action<DiContainer> extraBindings = null)
        {
            pendingExtraBindings = extraBindings;
            return SceneManager.LoadSceneAsync(sceneName, loadMode);
        }
    }
}
