// Stand-in for Zenject (DI container): the old signals - class XSignal : Signal<XSignal, P1..P3>, with Fire, Listen, Unlisten.
using System;
using System.Collections.Generic;

namespace Zenject
{
    /// <summary>The listener list shared by the Signal classes; Fire calls a snapshot, so handlers may (un)listen while it runs.</summary>
    public abstract class SignalBase
    {
        readonly List<Delegate> listeners = new List<Delegate>();

        protected void AddListener(Delegate listener)
        {
            // Zenject's Signal asserts against listening twice with the same delegate; this stub
            // skips the duplicate silently.
            if (listener != null && !listeners.Contains(listener)) listeners.Add(listener);
        }

        protected void RemoveListener(Delegate listener) { listeners.Remove(listener); }

        protected Delegate[] Listeners() { return listeners.ToArray(); }
    }

    public abstract class Signal<TDerived> : SignalBase
    {
        public void Listen(Action listener) { AddListener(listener); }

        public void Unlisten(Action listener) { RemoveListener(listener); }

        public void Fire()
        {
            foreach (Delegate d in Listeners()) ((Action)d)();
        }
    }

    public abstract class Signal<TDerived, TParam1> : SignalBase
    {
        public void Listen(Action<TParam1> listener) { AddListener(listener); }

        public void Unlisten(Action<TParam1> listener) { RemoveListener(listener); }

        public void Fire(TParam1 p1)
        {
            foreach (Delegate d in Listeners()) ((Action<TParam1>)d)(p1);
        }
    }

    public abstract class Signal<TDerived, TParam1, TParam2> : SignalBase
    {
        public void Listen(Action<TParam1, TParam2> listener) { AddListener(listener); }

        public void Unlisten(Action<TParam1, TParam2> listener) { RemoveListener(listener); }

        public void Fire(TParam1 p1, TParam2 p2)
        {
            foreach (Delegate d in Listeners()) ((Action<TParam1, TParam2>)d)(p1, p2);
        }
    }

    /// <summary>
    /// Zenject's three-parameter signal has Listen and Unlisten; this stub has neither, so nothing
    /// can subscribe to it.
    /// </summary>
    public abstract class Signal<TDerived, TParam1, TParam2, TParam3> : SignalBase
    {
        public void Fire(TParam1 p1, TParam2 p2, TParam3 p3)
        {
            foreach (Delegate d in Listeners()) ((Action<TParam1, TParam2, TParam3>)d)(p1, p2, p3);
        }
    }
}
