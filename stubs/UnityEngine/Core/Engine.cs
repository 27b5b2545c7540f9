// Stand-in for the Unity player loop (not Unity API): object registry, lifecycle messages, frames, coroutines, Invoke,
// destruction, scene registry, prefab registry and input feeding. The player and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every Frame advances time by exactly this step, however long the frame really took;
        /// Unity measures each frame's real duration.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> gameObjects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Behaviour> deferredAwakes = new List<Behaviour>();
        static readonly Dictionary<string, Action> sceneSetups = new Dictionary<string, Action>();
        static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();
        static int creationCounter, assetDepth, deferDepth;
        static bool inEndOfFrame;

        /// <summary>Where Debug writes; the console unless a test sets it.</summary>
        public static TextWriter Output { get; set; } = Console.Out;

        /// <summary>Every error and exception logged since the last Reset.</summary>
        public static List<string> Errors { get; } = new List<string>();

        /// <summary>The persistent data folder (PlayerPrefs and Application.persistentDataPath).</summary>
        public static string DataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");

        /// <summary>The folder Resources.Load reads: src/Resources as copied next to the assemblies.</summary>
        public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>
        /// The web servers that the game's addresses name (not Unity API): http(s)://HOST/PATH is answered from
        /// WebRoot/HOST/PATH when WebRoot has a folder for HOST; stubs/Web as copied next to the assemblies.
        /// </summary>
        public static string WebRoot { get; set; } = Path.Combine(AppContext.BaseDirectory, "Web");

        public static bool QuitRequested { get; internal set; }

        /// <summary>Raised by Reset, before the registries are cleared, so stand-ins can drop static state.</summary>
        public static event Action Resetting;

        internal static bool CreatingAssets { get { return assetDepth > 0; } }

        internal static SceneData DontDestroyScene { get; private set; }

        // ---------------------------------------------------------------- setup

        /// <summary>Destroys every object (their OnDisable/OnDestroy run) and forgets all scenes, prefabs and state.</summary>
        public static void Reset()
        {
            foreach (GameObject go in gameObjects.Where(g => g.transform.parent == null && !g.destroyed).ToArray())
                DestroyNow(go);
            Resetting?.Invoke();
            gameObjects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroys.Clear();
            deferredAwakes.Clear();
            sceneSetups.Clear();
            prefabs.Clear();
            Resources.ClearCache();
            PlayerPrefs.Unload();
            Input.Clear();
            Time.Reset();
            Errors.Clear();
            assetDepth = deferDepth = 0;
            QuitRequested = false;
            SceneManager.Reset();
            DontDestroyScene = new SceneData("DontDestroyOnLoad") { isLoaded = true };
        }

        static Engine()
        {
            DontDestroyScene = new SceneData("DontDestroyOnLoad") { isLoaded = true };
        }

        public static void RegisterScene(string name, Action setup) { sceneSetups[name] = setup; }

        internal static Action SceneSetup(string name) { return sceneSetups.TryGetValue(name, out Action a) ? a : null; }

        public static void RegisterPrefab(string resourcePath, Object asset) { prefabs[resourcePath] = asset; }

        internal static Object Prefab(string resourcePath) { return prefabs.TryGetValue(resourcePath, out Object o) ? o : null; }

        internal static IEnumerable<KeyValuePair<string, Object>> AllPrefabs() { return prefabs; }

        /// <summary>Objects created inside this scope are prefab assets: in no scene, with no lifecycle.</summary>
        public static IDisposable Prefabs()
        {
            assetDepth++;
            return new Scope(() => assetDepth--);
        }

        sealed class Scope : IDisposable
        {
            Action onDispose;
            public Scope(Action onDispose) { this.onDispose = onDispose; }
            public void Dispose() { onDispose?.Invoke(); onDispose = null; }
        }

        // ---------------------------------------------------------------- input

        public static void PressKey(KeyCode key) { Input.QueueKey(key); }

        /// <summary>A touch at a screen point: down in the next frame, held still for holdFrames frames, then up.</summary>
        public static void Tap(float x, float y, int holdFrames = 0) { Input.QueueTap(new Vector2(x, y), holdFrames); }

        internal static void RequestQuit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            SendToAll("OnApplicationQuit", null);
        }

        static void SendToAll(string message, object arg)
        {
            foreach (Behaviour b in Sorted(behaviours))
            {
                if (b.destroyed || !b.awoken) continue;
                MethodInfo m = FindMessage(b.GetType(), message, arg);
                if (m != null) Invoke(b, m, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
        }

        // ---------------------------------------------------------------- frames

        public static void Frames(int count)
        {
            for (int i = 0; i < count && !QuitRequested; i++) Frame();
        }

        public static void Frame()
        {
            Time.Advance(FrameTime);
            Input.BeginFrame();
            SceneManager.ProcessPending();

            List<Behaviour> order = Sorted(behaviours);
            foreach (Behaviour b in order)
            {
                if (b.destroyed || !b.onEnableCalled || b.started) continue;
                b.started = true;
                MethodInfo start = FindMessage(b.GetType(), "Start", null);
                if (start == null) continue;
                object result = Invoke(b, start, null);
                if (result is IEnumerator routine && b is MonoBehaviour mb && mb.gameObject.activeInHierarchy)
                    StartCoroutine(mb, routine);
            }

            // FixedUpdate and the Physics2D step run exactly once per frame here. Unity runs them
            // zero or more times per frame, as often as its fixed timestep fits into the time that
            // has passed.
            Dispatch(order, "FixedUpdate");
            Physics2D.Step();
            Dispatch(order, "Update");
            RunInvokes();
            RunCoroutines(endOfFrame: false);
            Dispatch(order, "LateUpdate");
            inEndOfFrame = true;
            RunCoroutines(endOfFrame: true);
            inEndOfFrame = false;
            RunPendingDestroys();
        }

        /// <summary>Sends the message to the started, enabled behaviours of the frame's order (those started this frame included).</summary>
        static void Dispatch(List<Behaviour> order, string message)
        {
            foreach (Behaviour b in order)
            {
                if (b.destroyed || !b.onEnableCalled || !b.started) continue;
                MethodInfo m = FindMessage(b.GetType(), message, null);
                if (m != null) Invoke(b, m, null);
            }
        }

        static List<Behaviour> Sorted(List<Behaviour> list)
        {
            // Behaviours with the same execution order run in creation order here; Unity
            // guarantees no order between such scripts.
            return list.OrderBy(ExecutionOrder).ThenBy(b => b.creationIndex).ToList();
        }

        static readonly Dictionary<Type, int> orderCache = new Dictionary<Type, int>();

        static int ExecutionOrder(Behaviour b)
        {
            Type t = b.GetType();
            if (!orderCache.TryGetValue(t, out int order))
            {
                var attr = (DefaultExecutionOrder)t.GetCustomAttributes(typeof(DefaultExecutionOrder), true).FirstOrDefault();
                orderCache[t] = order = attr?.order ?? 0;
            }
            return order;
        }

        // ---------------------------------------------------------------- registry and lifecycle

        internal static void RegisterGameObject(GameObject go) { gameObjects.Add(go); }

        internal static IEnumerable<GameObject> LiveGameObjects() { return gameObjects.Where(g => !g.destroyed && !g.isAsset).ToArray(); }

        internal static void RegisterComponent(Component c)
        {
            if (c is Behaviour b)
            {
                b.creationIndex = ++creationCounter;
                if (!c.gameObject.isAsset) behaviours.Add(b);
            }
        }

        internal static SceneData SceneForNewObjects() { return SceneManager.SceneForNewObjects(); }

        internal static void BeginSceneLoad() { deferDepth++; }

        internal static void EndSceneLoad()
        {
            if (--deferDepth > 0) return;
            List<Behaviour> queued = deferredAwakes.OrderBy(ExecutionOrder).ThenBy(b => b.creationIndex).ToList();
            deferredAwakes.Clear();
            foreach (Behaviour b in queued)
            {
                if (b.destroyed || b.awoken || !b.gameObject.activeInHierarchy) continue;
                AwakeAndEnable(b);
            }
        }

        /// <summary>Brings the behaviours of go's subtree (or one component) in line with their active/enabled state.</summary>
        internal static void UpdateActivation(GameObject go, Component onlyComponent = null)
        {
            if (go.isAsset) return;
            IEnumerable<GameObject> targets = onlyComponent != null ? new[] { go } : go.SelfAndDescendants(true).ToArray();
            foreach (GameObject g in targets)
            {
                bool active = g.activeInHierarchy;
                Component[] list = onlyComponent != null ? new[] { onlyComponent } : g.components.ToArray();
                foreach (Component c in list)
                {
                    if (c.destroyed) continue;
                    if (!active)
                    {
                        if (c is Behaviour off && off.onEnableCalled) Disable(off);
                        if (c is MonoBehaviour mb) StopCoroutines(mb, r => true);
                        continue;
                    }
                    if (!(c is Behaviour b)) continue;
                    if (!b.awoken)
                    {
                        if (deferDepth > 0) { if (!deferredAwakes.Contains(b)) deferredAwakes.Add(b); }
                        else AwakeAndEnable(b);
                    }
                    else if (b.enabled && !b.onEnableCalled) Enable(b);
                    else if (!b.enabled && b.onEnableCalled) Disable(b);
                    if (!g.activeInHierarchy) break;
                }
            }
        }

        static void AwakeAndEnable(Behaviour b)
        {
            b.awoken = true;
            Send(b, "Awake");
            if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy && !b.onEnableCalled) Enable(b);
        }

        static void Enable(Behaviour b)
        {
            b.onEnableCalled = true;
            Send(b, "OnEnable");
        }

        static void Disable(Behaviour b)
        {
            b.onEnableCalled = false;
            Send(b, "OnDisable");
        }

        static void Send(Component c, string message)
        {
            MethodInfo m = FindMessage(c.GetType(), message, null);
            if (m != null) Invoke(c, m, null);
        }

        internal static MethodInfo FindMessage(Type type, string name, object arg)
        {
            var key = (type, name);
            if (messageCache.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && t != typeof(Object) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int count = m.GetParameters().Length;
                    if (count == 0 || count == 1) { found = m; if (count == 0) break; }
                }
            }
            messageCache[key] = found;
            return found;
        }

        internal static object Invoke(object target, MethodInfo method, object[] args)
        {
            try
            {
                if (method.GetParameters().Length == 1 && args == null) args = new object[] { null };
                if (method.GetParameters().Length == 0) args = null;
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        // ---------------------------------------------------------------- destruction

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj is GameObject || obj is Component)
                pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
            else
                obj.destroyed = true;
        }

        static void RunPendingDestroys()
        {
            var due = pendingDestroys.Where(p => p.Value <= Time.time + 0.0001f).ToList();
            foreach (var p in due) pendingDestroys.Remove(p);
            foreach (var p in due) DestroyNow(p.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                GameObject[] subtree = go.SelfAndDescendants(true).ToArray();
                foreach (GameObject g in subtree)
                    foreach (Component c in g.components.ToArray())
                        if (c is Behaviour b && b.onEnableCalled) Disable(b);
                foreach (GameObject g in subtree)
                    foreach (Component c in g.components.ToArray())
                        DestroyComponentCore(c);
                foreach (GameObject g in subtree) g.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                gameObjects.RemoveAll(g => g.destroyed);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component component)
            {
                if (component is Behaviour b && b.onEnableCalled) Disable(b);
                DestroyComponentCore(component);
                component.gameObject.components.Remove(component);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponentCore(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, r => true);
                CancelInvokes(mb, null);
            }
            if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
            c.destroyed = true;
            if (c is Behaviour dead) behaviours.Remove(dead);
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == (object)owner && which(c)).ToArray())
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        /// <summary>Runs the coroutine until its next yield and records what it waits for.</summary>
        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitingFor = yielded;
                co.yieldFrame = Time.frameCount;
                co.resumeTime = yielded is WaitForSeconds w ? Time.time + w.seconds : 0f;
                co.yieldedAtEnd = inEndOfFrame;
                return;
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.owner.destroyed) continue;
                object w = co.waitingFor;
                bool ready;
                if (w is WaitForEndOfFrame) ready = endOfFrame && !(co.yieldedAtEnd && co.yieldFrame == Time.frameCount);
                else if (endOfFrame || co.yieldFrame >= Time.frameCount) ready = false;
                else if (w is WaitForSeconds) ready = Time.time >= co.resumeTime - 0.0001f;
                else if (w is Coroutine other) ready = other.done;
                else if (w is AsyncOperation op) ready = op.isDone;
                else ready = true;
                if (!ready) continue;
                co.waitingFor = null;
                Step(co);
            }
        }

        // ---------------------------------------------------------------- Invoke

        sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float time;
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add(new InvokeEntry { target = target, method = method, time = Time.time + delay });
        }

        internal static void CancelInvokes(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.Where(i => i.time <= Time.time + 0.0001f).OrderBy(i => i.time).ToArray())
            {
                if (!invokes.Contains(entry)) continue;
                invokes.Remove(entry);
                if (entry.target.destroyed) continue;
                MethodInfo m = FindMessage(entry.target.GetType(), entry.method, null);
                if (m == null) Debug.LogError("Trying to Invoke method: " + entry.target.GetType().Name + "." + entry.method + " couldn't be called.");
                else Invoke(entry.target, m, null);
            }
        }
    }
}
