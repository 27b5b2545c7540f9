// Stand-in for Zenject (DI container): the kernel component of a context - Initialize at start, Tick each frame, Dispose on destroy.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zenject
{
    [DefaultExecutionOrder(-9000)]
    public sealed class MonoKernel : MonoBehaviour
    {
        bool resolved, initialized, disposed;
        readonly List<IInitializable> initializables = new List<IInitializable>();
        readonly List<ITickable> tickables = new List<ITickable>();
        readonly List<IDisposable> disposables = new List<IDisposable>();

        /// <summary>Creates the container's IInitializable/ITickable/IDisposable bindings (the non-lazy roots), once.</summary>
        internal void ResolveRoots(DiContainer container)
        {
            if (resolved) return;
            resolved = true;
            container.ResolveRoots(initializables, tickables, disposables);
        }

        /// <summary>Calls Initialize on the IInitializables, once; ticking starts after it.</summary>
        internal void InitializeNow()
        {
            if (initialized || !resolved) return;
            initialized = true;
            foreach (IInitializable initializable in initializables)
            {
                try { initializable.Initialize(); }
                catch (Exception e) { throw new ZenjectException("Error occurred while initializing IInitializable with type '" + initializable.GetType() + "'", e); }
            }
        }

        void Start() { InitializeNow(); }

        void Update()
        {
            if (!initialized) return;
            foreach (ITickable tickable in tickables.ToArray()) tickable.Tick();
        }

        void OnDestroy()
        {
            if (!resolved || disposed) return;
            disposed = true;
            foreach (IDisposable disposable in disposables)
            {
                try { disposable.Dispose(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
