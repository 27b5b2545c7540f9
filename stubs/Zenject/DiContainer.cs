// Stand-in for Zenject (DI container): DiContainer - bindings, resolution (falling back to the parent), injection, instantiation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zenject
{
    public class DiContainer
    {
        /// <summary>MonoBehaviours already injected by some container, so a scene pass does not inject them twice.</summary>
        static readonly ConditionalWeakTable<object, object> injected = new ConditionalWeakTable<object, object>();

        readonly DiContainer parent;
        readonly List<Binding> bindings = new List<Binding>();

        /// <summary>Where the container puts the objects it creates (the ProjectContext's transform; null for a scene).</summary>
        internal Transform DefaultParent;

        /// <summary>The context's GameObject (its scene holds the transform groups).</summary>
        internal GameObject ContextObject;

        internal DiContainer(DiContainer parent) { this.parent = parent; }

        // ------------------------------------------------------------------ binding

        public ConcreteIdBinder Bind<TContract>() { return Bind(typeof(TContract)); }

        public ConcreteIdBinder Bind(params Type[] contractTypes) { return new ConcreteIdBinder(AddBinding(contractTypes, null)); }

        /// <summary>Drops this container's bindings of TContract, then binds it anew.</summary>
        public ConcreteIdBinder Rebind<TContract>() { bindings.RemoveAll(b => b.Contracts.Contains(typeof(TContract))); return Bind<TContract>(); }

        /// <summary>Binds T and every interface it implements to one binding (so AsSingle shares one instance).</summary>
        public ConcreteIdBinder BindInterfacesAndSelfTo<T>()
        {
            Type[] contracts = new[] { typeof(T) }.Concat(typeof(T).GetInterfaces()).ToArray();
            return new ConcreteIdBinder(AddBinding(contracts, typeof(T)));
        }

        public ConcreteIdBinder BindInstance<TContract>(TContract instance)
        {
            Binding binding = AddBinding(new[] { typeof(TContract) }, null);
            binding.Kind = BindingKind.Instance;
            binding.Instance = instance;
            return new ConcreteIdBinder(binding);
        }

        /// <summary>Binds TFactory (one per container); its Create makes a new TValue each call.</summary>
        public ConcreteIdBinder BindFactory<TValue, TFactory>() where TFactory : PlaceholderFactory<TValue>
        {
            Binding binding = AddBinding(new[] { typeof(TFactory) }, typeof(TFactory));
            binding.Kind = BindingKind.Factory;
            binding.Single = true;
            binding.FactoryProduct = typeof(TValue);
            return new ConcreteIdBinder(binding);
        }

        /// <summary>Old-style signals: one instance of the signal class per container, resolvable by injection.</summary>
        public void DeclareSignal<TSignal>() { Bind<TSignal>().AsSingle(); }

        /// <summary>Creates the installer through this container (so it is injected) and runs its InstallBindings.</summary>
        public void Install<TInstaller>() where TInstaller : InstallerBase
        {
            ((InstallerBase)InstantiateCore(typeof(TInstaller), null)).InstallBindings();
        }

        Binding AddBinding(Type[] contracts, Type concrete)
        {
            var binding = new Binding(this, contracts) { Concrete = concrete };
            bindings.Add(binding);
            return binding;
        }

        // ------------------------------------------------------------------ resolution

        public TContract Resolve<TContract>() { return (TContract)Resolve(typeof(TContract), null, false, null); }

        public TContract ResolveId<TContract>(object id) { return (TContract)Resolve(typeof(TContract), id, false, null); }

        public TContract TryResolve<TContract>() where TContract : class { return (TContract)Resolve(typeof(TContract), null, true, null); }

        public bool HasBindingId<TContract>(object id) { return Find(typeof(TContract), id, null).Count > 0; }

        /// <summary>The matching bindings of the nearest container that has any.</summary>
        List<Binding> Find(Type contract, object id, Type injectedInto)
        {
            for (DiContainer c = this; c != null; c = c.parent)
            {
                List<Binding> found = c.bindings.Where(b => b.Matches(contract, id, injectedInto)).ToList();
                if (found.Count > 0) return found;
            }
            return new List<Binding>();
        }

        object Resolve(Type contract, object id, bool optional, Type injectedInto)
        {
            List<Binding> found = Find(contract, id, injectedInto);
            if (found.Count == 0 && contract.IsGenericType && contract.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = contract.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(contract);
                foreach (Binding b in Find(element, id, injectedInto)) list.Add(b.Get(element));
                return list;
            }
            if (found.Count == 0)
            {
                if (optional) return null;
                throw new ZenjectException("Unable to resolve type '" + Describe(contract, id) + "'"
                    + (injectedInto != null ? " while injecting into '" + injectedInto + "'" : "") + ": nothing is bound for it");
            }
            if (found.Count > 1)
                throw new ZenjectException("Found multiple matches when only one was expected for type '" + Describe(contract, id) + "'"
                    + (injectedInto != null ? " while injecting into '" + injectedInto + "'" : ""));
            return found[0].Get(contract);
        }

        static string Describe(Type contract, object id) { return id == null ? contract.ToString() : contract + "' with id '" + id; }

        /// <summary>Creates (resolves) every NonLazy binding and every one whose contracts include IInitializable, ITickable or IDisposable, in binding order.</summary>
        internal void ResolveRoots(List<IInitializable> initializables, List<ITickable> tickables, List<IDisposable> disposables)
        {
            foreach (Binding b in bindings.ToArray())
            {
                if (b.WhenInjectedInto != null) continue;
                if (b.NonLazy) b.Get(b.Contracts[0]);
                AddRoot(b, initializables);
                AddRoot(b, tickables);
                AddRoot(b, disposables);
            }
        }

        static void AddRoot<T>(Binding b, List<T> list) where T : class
        {
            if (!b.Contracts.Contains(typeof(T))) return;
            if (b.Get(typeof(T)) is T value && !list.Contains(value)) list.Add(value);
        }

        // ------------------------------------------------------------------ injection and instantiation

        /// <summary>Creates T: its constructor gets the extra arguments that match by type (in order), the rest is resolved.</summary>
        public T Instantiate<T>(IEnumerable<object> extraArgs) { return (T)InstantiateCore(typeof(T), extraArgs); }

        public GameObject InstantiatePrefab(Object prefab) { return InstantiatePrefabCore(prefab, DefaultParent, null); }

        public GameObject InstantiatePrefab(Object prefab, Transform parentTransform) { return InstantiatePrefabCore(prefab, parentTransform, null); }

        public GameObject InstantiatePrefabResource(string resourcePath)
        {
            var prefab = Resources.Load<GameObject>(resourcePath);
            if (prefab == null) throw new ZenjectException("Could not find prefab at resource location '" + resourcePath + "'");
            return InstantiatePrefab(prefab);
        }

        internal object InstantiateCore(Type type, IEnumerable<object> extraArgs)
        {
            List<object> extras = extraArgs?.ToList() ?? new List<object>();
            object made = Construct(type, extras);
            Inject(made, extras);
            return made;
        }

        internal object Construct(Type type, List<object> extras)
        {
            if (type.IsAbstract || type.IsInterface)
                throw new ZenjectException("Unable to create abstract type '" + type + "': bind it To a concrete type");
            if (typeof(Component).IsAssignableFrom(type))
                throw new ZenjectException("Unable to create the component '" + type + "' with new: bind it FromNewComponentOn... or FromComponentInNewPrefab");
            InjectInfo info = InjectInfo.Get(type);
            if (info.Constructors.Count == 0) return Activator.CreateInstance(type, true);
            var ctor = info.Constructors.FirstOrDefault(c => c.GetParameters().All(p => CanSatisfy(p, type, extras))) ?? info.Constructors.Last();
            object[] args = ctor.GetParameters()
                .Select(p => Value(InjectPoint.ForParameter(p), type, extras, p.HasDefaultValue ? p.DefaultValue : null))
                .ToArray();
            try { return ctor.Invoke(args); }
            catch (System.Reflection.TargetInvocationException e) { throw new ZenjectException("Error while constructing '" + type + "'", e.InnerException ?? e); }
        }

        bool CanSatisfy(System.Reflection.ParameterInfo p, Type injectedInto, List<object> extras)
        {
            if (p.HasDefaultValue || (extras != null && extras.Any(a => a != null && p.ParameterType.IsInstanceOfType(a)))) return true;
            InjectPoint point = InjectPoint.ForParameter(p);
            return Find(point.Type, point.Id, injectedInto).Count > 0 || (point.Type.IsGenericType && point.Type.GetGenericTypeDefinition() == typeof(List<>));
        }

        /// <summary>The value for one injection point: the first extra argument of its type (taken), else a resolve (null when optional and unbound).</summary>
        object Value(InjectPoint point, Type injectedInto, List<object> extras, object fallback)
        {
            if (extras != null && point.Id == null)
            {
                int index = extras.FindIndex(a => a != null && point.Type.IsInstanceOfType(a));
                if (index >= 0)
                {
                    object arg = extras[index];
                    extras.RemoveAt(index);
                    return arg;
                }
            }
            return Resolve(point.Type, point.Id, point.Optional, injectedInto) ?? fallback;
        }

        public void Inject(object injectable) { Inject(injectable, null); }

        /// <summary>Fills obj's [Inject]/[InjectOptional] fields and properties (base class first), then calls its [Inject] methods.</summary>
        internal void Inject(object obj, List<object> extras)
        {
            Type type = obj.GetType();
            InjectInfo info = InjectInfo.Get(type);
            if (obj is MonoBehaviour) injected.AddOrUpdate(obj, null);
            foreach (InjectPoint point in info.Fields)
            {
                object value = Value(point, type, extras, null);
                if (value != null || !point.Optional) point.Set(obj, value);
            }
            foreach (var method in info.Methods)
            {
                object[] args = method.GetParameters().Select(p => Value(InjectPoint.ForParameter(p), type, extras, p.HasDefaultValue ? p.DefaultValue : null)).ToArray();
                try { method.Invoke(obj, args); }
                catch (System.Reflection.TargetInvocationException e) { throw new ZenjectException("Error in [Inject] method " + type + "." + method.Name, e.InnerException ?? e); }
            }
        }

        /// <summary>Injects every MonoBehaviour under go (inactive ones too) that no container has injected yet.</summary>
        internal void InjectGameObject(GameObject go)
        {
            foreach (MonoBehaviour behaviour in go.GetComponentsInChildren<MonoBehaviour>(true))
                InjectIfNew(behaviour);
        }

        internal void InjectIfNew(MonoBehaviour behaviour)
        {
            if (behaviour != null && !injected.TryGetValue(behaviour, out _)) Inject(behaviour, null);
        }

        /// <summary>
        /// Clones the prefab with the prefab made inactive (so the clone starts inactive), injects the clone's
        /// MonoBehaviours, then activates it: injection comes before Awake.
        /// </summary>
        internal GameObject InstantiatePrefabCore(Object prefab, Transform parentTransform, Action<GameObject> onCreated)
        {
            GameObject source = prefab as GameObject ?? (prefab as Component)?.gameObject;
            if (source == null) throw new ZenjectException("Tried to instantiate a null prefab");
            bool wasActive = source.activeSelf;
            GameObject clone;
            if (wasActive) source.SetActive(false);
            try { clone = parentTransform != null ? Object.Instantiate(source, parentTransform, false) : Object.Instantiate(source); }
            finally { if (wasActive) source.SetActive(true); }
            onCreated?.Invoke(clone);
            InjectGameObject(clone);
            if (wasActive) clone.SetActive(true);
            return clone;
        }

        /// <summary>Adds a component with its GameObject briefly inactive, so it is injected before its Awake.</summary>
        internal Component InstantiateComponentCore(Type type, GameObject go, Action<object> onCreated)
        {
            bool wasActive = go.activeSelf;
            if (wasActive) go.SetActive(false);
            Component component;
            try
            {
                component = go.AddComponent(type);
                onCreated?.Invoke(component);
                Inject(component, null);
            }
            finally { if (wasActive) go.SetActive(true); }
            return component;
        }

        /// <summary>The GameObject named groupName under DefaultParent, or at the root of the context's scene; made if missing.</summary>
        internal Transform TransformGroup(string groupName)
        {
            if (DefaultParent != null)
            {
                Transform child = DefaultParent.Find(groupName);
                if (child != null) return child;
            }
            else if (ContextObject != null)
            {
                GameObject root = ContextObject.scene.GetRootGameObjects().FirstOrDefault(g => g.name == groupName);
                if (root != null) return root.transform;
            }
            var group = new GameObject(groupName);
            if (DefaultParent != null) group.transform.SetParent(DefaultParent, false);
            return group.transform;
        }

        /// <summary>Injects the installers (project/scene context lists), then runs them: scriptable object ones first.</summary>
        internal void RunInstallers(IEnumerable<ScriptableObjectInstaller> scriptableObjectInstallers, IEnumerable<MonoInstaller> monoInstallers)
        {
            foreach (ScriptableObjectInstaller installer in scriptableObjectInstallers ?? Enumerable.Empty<ScriptableObjectInstaller>())
            {
                if (installer == null) continue;
                Inject(installer, null);
                installer.InstallBindings();
            }
            foreach (MonoInstaller installer in monoInstallers ?? Enumerable.Empty<MonoInstaller>())
            {
                if (installer == null) continue;
                Inject(installer, null);
                installer.InstallBindings();
            }
        }
    }
}
