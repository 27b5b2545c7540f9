// Stand-in for UniRx: MainThreadDispatcher, the MonoBehaviour that runs UniRx's frame work (posted actions, timers, per-frame polls, micro coroutines, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    /// <summary>
    /// Lives on a DontDestroyOnLoad GameObject made on first use, and is made again after it was destroyed
    /// (e.g. by an engine reset), so its pending work goes with it. A callback that throws is logged and the rest go on.
    /// </summary>
    public sealed class MainThreadDispatcher : MonoBehaviour
    {
        static MainThreadDispatcher instance;

        readonly List<Action> posted = new List<Action>();
        readonly List<Timer> timers = new List<Timer>();
        readonly List<FrameAction> frameActions = new List<FrameAction>();
        readonly List<IEnumerator> microCoroutines = new List<IEnumerator>();

        internal static MainThreadDispatcher Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("MainThreadDispatcher");
                    instance = go.AddComponent<MainThreadDispatcher>();
                    DontDestroyOnLoad(go);
                }
                return instance;
            }
        }

        /// <summary>Runs the action with its state in the dispatcher's next Update.</summary>
        public static void Post(Action<object> action, object state)
        {
            Instance.posted.Add(() => action(state));
        }

        /// <summary>Steps the routine once per Update until it ends; what it yields is ignored (every yield waits one frame).</summary>
        public static void StartUpdateMicroCoroutine(IEnumerator routine)
        {
            if (routine != null) Instance.microCoroutines.Add(routine);
        }

        /// <summary>Runs the action once the due time has passed in game time (or unscaled time).</summary>
        internal IDisposable AddTimer(TimeSpan dueTime, bool ignoreTimeScale, Action action)
        {
            var timer = new Timer
            {
                ignoreTimeScale = ignoreTimeScale,
                due = (ignoreTimeScale ? Time.unscaledTime : Time.time) + (float)Math.Max(0d, dueTime.TotalSeconds),
                action = action,
            };
            timers.Add(timer);
            return timer;
        }

        /// <summary>Calls the action in each Update from the next frame on, until it returns false or the handle is disposed.</summary>
        internal IDisposable EveryFrame(Func<bool> action)
        {
            var entry = new FrameAction { frame = Time.frameCount, action = action };
            frameActions.Add(entry);
            return entry;
        }

        void Update()
        {
            if (posted.Count > 0)
            {
                Action[] actions = posted.ToArray();
                posted.Clear();
                foreach (Action a in actions) Run(a);
            }

            foreach (Timer t in timers.ToArray())
            {
                if (t.disposed) { timers.Remove(t); continue; }
                float now = t.ignoreTimeScale ? Time.unscaledTime : Time.time;
                if (now + 1e-4f < t.due) continue;
                timers.Remove(t);
                t.disposed = true;
                Run(t.action);
            }

            int frame = Time.frameCount;
            foreach (FrameAction f in frameActions.ToArray())
            {
                if (f.disposed) { frameActions.Remove(f); continue; }
                if (f.frame >= frame) continue;
                bool keep = false;
                try { keep = f.action(); }
                catch (Exception ex) { Debug.LogException(ex); }
                if (!keep) { f.disposed = true; frameActions.Remove(f); }
            }

            foreach (IEnumerator routine in microCoroutines.ToArray())
            {
                bool more = false;
                try { more = routine.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); }
                if (!more) microCoroutines.Remove(routine);
            }
        }

        static void Run(Action action)
        {
            try { action(); }
            catch (Exception ex) { Debug.LogException(ex); }
        }

        sealed class Timer : IDisposable
        {
            public bool ignoreTimeScale, disposed;
            public float due;
            public Action action;

            public void Dispose() { disposed = true; }
        }

        sealed class FrameAction : IDisposable
        {
            public int frame;
            public bool disposed;
            public Func<bool> action;

            public void Dispose() { disposed = true; }
        }
    }
}
