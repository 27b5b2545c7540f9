// Stand-in for UnityEngine.Events.UnityEventBase, UnityEvent and UnityEvent<T0>: persistent and runtime listeners.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    /// <summary>
    /// The listeners of a UnityEvent. Invoke calls the persistent calls first (the inspector-wired ones: a target
    /// Object and a method name), then the runtime listeners added with AddListener, each in the order added;
    /// it works on a snapshot, so a listener added or removed during an Invoke counts from the next one.
    /// RemoveListener removes one runtime registration equal to the delegate (same method and target).
    /// A listener that throws propagates its exception to the caller.
    /// Persistent calls are serialized (Instantiate copies them, pointing at the clones when the target is inside
    /// the cloned tree); runtime listeners are not, so a copy starts without them, as in Unity.
    /// </summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        [NonSerialized] private List<Delegate> listeners;

        protected void AddDelegate(Delegate listener)
        {
            if (listener != null)
                (listeners ??= new List<Delegate>()).Add(listener);
        }

        protected void RemoveDelegate(Delegate listener)
        {
            if (listener == null || listeners == null)
                return;
            int index = listeners.FindIndex(d => d.Equals(listener));
            if (index >= 0)
                listeners.RemoveAt(index);
        }

        /// <summary>Removes every runtime listener (persistent calls stay, as in Unity).</summary>
        public void RemoveAllListeners()
        {
            listeners?.Clear();
        }

        /// <summary>
        /// Stand-in for the editor's wiring of a persistent call (what the inspector stores): the delegate's target
        /// must be a UnityEngine.Object and its method takes no argument or the event's argument.
        /// Not in Unity's runtime API; scene setups use it so that Instantiate'd copies keep their wiring.
        /// </summary>
        protected void AddPersistentDelegate(Delegate call)
        {
            if (!(call?.Target is Object target))
                throw new ArgumentException("A persistent call needs a UnityEngine.Object target.");
            (m_PersistentCalls ??= new List<PersistentCall>()).Add(new PersistentCall { target = target, methodName = call.Method.Name });
        }

        protected void InvokeAll(object[] args, Action<Delegate> call)
        {
            if (m_PersistentCalls != null && m_PersistentCalls.Count > 0)
            {
                foreach (var persistent in m_PersistentCalls.ToArray())
                    persistent.Invoke(args);
            }
            if (listeners != null && listeners.Count > 0)
            {
                foreach (var listener in listeners.ToArray())
                    call(listener);
            }
        }

        /// <summary>One inspector-wired call: a method found by name on the target (with the event's arguments, or none).</summary>
        [Serializable]
        private sealed class PersistentCall
        {
            public Object target;
            public string methodName;

            public void Invoke(object[] args)
            {
                if (target == null || string.IsNullOrEmpty(methodName))
                    return;
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                MethodInfo withArgs = null, noArgs = null;
                for (Type t = target.GetType(); t != null; t = t.BaseType)
                {
                    foreach (var m in t.GetMethods(flags | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name != methodName || m.IsGenericMethodDefinition)
                            continue;
                        var ps = m.GetParameters();
                        if (ps.Length == 0)
                            noArgs ??= m;
                        else if (ps.Length == args.Length && Matches(ps, args))
                            withArgs ??= m;
                    }
                }
                var method = withArgs ?? noArgs;
                if (method == null)
                    return;
                try
                {
                    method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
                }
                catch (TargetInvocationException e)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
                }
            }

            private static bool Matches(ParameterInfo[] ps, object[] args)
            {
                for (int i = 0; i < ps.Length; i++)
                {
                    if (args[i] == null ? ps[i].ParameterType.IsValueType : !ps[i].ParameterType.IsInstanceOfType(args[i]))
                        return false;
                }
                return true;
            }
        }
    }

    /// <summary>An event without arguments.</summary>
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => AddDelegate(call);

        public void RemoveListener(UnityAction call) => RemoveDelegate(call);

        /// <summary>Stand-in wiring of an inspector call (see UnityEventBase.AddPersistentDelegate).</summary>
        public void AddPersistentListener(UnityAction call) => AddPersistentDelegate(call);

        public void Invoke() => InvokeAll(Array.Empty<object>(), d => ((UnityAction)d)());
    }

    /// <summary>An event with one argument.</summary>
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => AddDelegate(call);

        public void RemoveListener(UnityAction<T0> call) => RemoveDelegate(call);

        /// <summary>Stand-in wiring of an inspector call (see UnityEventBase.AddPersistentDelegate).</summary>
        public void AddPersistentListener(UnityAction<T0> call) => AddPersistentDelegate(call);

        public void Invoke(T0 arg0) => InvokeAll(new object[] { arg0 }, d => ((UnityAction<T0>)d)(arg0));
    }
}
