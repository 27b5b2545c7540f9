// Stand-in for UnityEngine.SceneManagement: scenes are the setups the player registers by name; loading runs the setup.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    internal sealed class SceneData
    {
        static int nextHandle;
        public readonly int handle = ++nextHandle;
        public readonly string name;
        public bool isLoaded;
        public SceneData(string name) { this.name = name; }
    }

    public struct Scene
    {
        internal readonly SceneData data;

        internal Scene(SceneData data) { this.data = data; }

        public string name { get { return data?.name; } }
        public int handle { get { return data?.handle ?? 0; } }
        public bool isLoaded { get { return data != null && data.isLoaded; } }

        public GameObject[] GetRootGameObjects()
        {
            SceneData self = data;
            return Engine.LiveGameObjects().Where(g => g.transform.parent == null && g.rootScene == self).ToArray();
        }

        public override bool Equals(object other) { return other is Scene s && s.data == data; }
        public override int GetHashCode() { return handle; }
    }

    public static class SceneManager
    {
        sealed class PendingOperation
        {
            public string name;
            public LoadSceneMode mode;
            public SceneData unload;
            public AsyncOperation operation;
        }

        static readonly List<SceneData> loaded = new List<SceneData>();
        static readonly List<PendingOperation> pending = new List<PendingOperation>();
        static SceneData active, loading;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;

        public static int sceneCount { get { return loaded.Count; } }

        internal static void Reset()
        {
            loaded.Clear();
            pending.Clear();
            sceneLoaded = null;
            sceneUnloaded = null;
            active = new SceneData("") { isLoaded = true };
            loaded.Add(active);
            loading = null;
        }

        static SceneManager() { Reset(); }

        internal static SceneData SceneForNewObjects() { return loading ?? active; }

        public static Scene GetActiveScene() { return new Scene(active); }

        public static Scene GetSceneAt(int index) { return new Scene(loaded[index]); }

        public static Scene GetSceneByName(string name) { return new Scene(loaded.FirstOrDefault(s => s.name == name)); }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode) { Queue(sceneName, mode); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Queue(sceneName, mode); }

        public static AsyncOperation UnloadSceneAsync(string sceneName) { return UnloadSceneAsync(GetSceneByName(sceneName)); }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (scene.data == null || !scene.data.isLoaded)
            {
                Debug.LogError("Scene to unload is invalid");
                return null;
            }
            // Unity refuses to unload the last loaded scene and returns null, but this stub queues
            // it anyway; Unload then makes a new empty, unlisted and unloaded scene the active
            // one.
            var op = new PendingOperation { unload = scene.data, operation = new AsyncOperation() };
            pending.Add(op);
            return op.operation;
        }

        static AsyncOperation Queue(string sceneName, LoadSceneMode mode)
        {
            if (Engine.SceneSetup(sceneName) == null)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            // Progress sits at 0.9 from the moment of queuing, unlike Unity, where it climbs
            // towards 0.9 while loading. The load then finishes at the next ProcessPending that
            // finds activation allowed.
            var op = new PendingOperation { name = sceneName, mode = mode, operation = new AsyncOperation { currentProgress = 0.9f } };
            pending.Add(op);
            return op.operation;
        }

        /// <summary>Called at the start of each frame: runs the loads and unloads asked for before it.</summary>
        internal static void ProcessPending()
        {
            foreach (PendingOperation op in pending.ToArray())
            {
                if (op.unload == null && !op.operation.allowSceneActivation) continue;
                pending.Remove(op);
                if (op.unload != null) Unload(op.unload);
                else Load(op.name, op.mode);
                op.operation.Complete();
            }
        }

        static void Load(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (SceneData old in loaded.ToArray()) Unload(old);
            var scene = new SceneData(name);
            loaded.Add(scene);
            SceneData outer = loading;
            loading = scene;
            Engine.BeginSceneLoad();
            try { Engine.SceneSetup(name)(); }
            finally
            {
                loading = outer;
                scene.isLoaded = true;
                if (mode == LoadSceneMode.Single) active = scene;
                Engine.EndSceneLoad();
            }
            sceneLoaded?.Invoke(new Scene(scene), mode);
        }

        static void Unload(SceneData scene)
        {
            foreach (GameObject root in new Scene(scene).GetRootGameObjects()) Engine.DestroyNow(root);
            scene.isLoaded = false;
            loaded.Remove(scene);
            if (active == scene) active = loaded.FirstOrDefault() ?? new SceneData("");
            sceneUnloaded?.Invoke(new Scene(scene));
        }
    }
}
