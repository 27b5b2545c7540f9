// Stand-in for Zenject (DI container): a binding (contracts -> how the value is made) and the fluent binder that sets it up.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zenject
{
    /// <summary>The chain returned by Bind, BindInterfacesAndSelfTo, BindInstance and BindFactory.</summary>
    public class ConcreteIdBinder
    {
        readonly Binding binding;

        internal ConcreteIdBinder(Binding binding) { this.binding = binding; }

        public ConcreteIdBinder WithId(object id) { binding.Id = id; return this; }

        public ConcreteIdBinder To<TConcrete>() { binding.Concrete = typeof(TConcrete); return this; }

        /// <summary>Each resolve (AsSingle: the first) instantiates the prefab, injected, and takes the contract's component from it.</summary>
        public ConcreteIdBinder FromComponentInNewPrefab(Object prefab)
        {
            binding.Prefab = prefab;
            if (binding.Kind != BindingKind.Factory) binding.Kind = BindingKind.NewPrefab;
            return this;
        }

        public ConcreteIdBinder FromNewComponentOn(GameObject gameObject)
        {
            binding.Kind = BindingKind.NewComponentOn;
            binding.Target = gameObject;
            return this;
        }

        public ConcreteIdBinder FromNewComponentOnNewGameObject() { binding.Kind = BindingKind.NewComponentOnNewGameObject; return this; }

        public ConcreteIdBinder FromInstance(object instance)
        {
            binding.Kind = BindingKind.Instance;
            binding.Instance = instance;
            return this;
        }

        public ConcreteIdBinder UnderTransform(Transform parent) { binding.Under = parent; return this; }

        /// <summary>New objects go under a GameObject of this name (found at the context's root level or made).</summary>
        public ConcreteIdBinder UnderTransformGroup(string groupName) { binding.Group = groupName; return this; }

        public ConcreteIdBinder AsSingle() { binding.Single = true; return this; }

        /// <summary>Made when the context starts (with the IInitializables) instead of on first use.</summary>
        public ConcreteIdBinder NonLazy() { binding.NonLazy = true; return this; }

        public ConcreteIdBinder WhenInjectedInto<T>() { binding.WhenInjectedInto = typeof(T); return this; }
    }

    internal enum BindingKind { New, Instance, NewPrefab, NewComponentOn, NewComponentOnNewGameObject, Factory }

    internal sealed class Binding
    {
        public readonly DiContainer Owner;
        public readonly Type[] Contracts;
        public BindingKind Kind;
        public Type Concrete;
        public object Id;
        public bool Single;
        public object Instance;
        public Object Prefab;
        public GameObject Target;
        public Transform Under;
        public string Group;
        public Type WhenInjectedInto;
        public bool NonLazy;
        public Type FactoryProduct;

        object single;
        bool hasSingle, creating;
        GameObject singlePrefabInstance;

        public Binding(DiContainer owner, Type[] contracts)
        {
            Owner = owner;
            Contracts = contracts;
        }

        public bool Matches(Type contract, object id, Type injectedInto)
        {
            if (!Equals(Id, id) || !Contracts.Contains(contract)) return false;
            return WhenInjectedInto == null || (injectedInto != null && WhenInjectedInto.IsAssignableFrom(injectedInto));
        }

        /// <summary>The value for one of this binding's contracts.</summary>
        public object Get(Type contract)
        {
            switch (Kind)
            {
                case BindingKind.Instance:
                    return Instance;
                case BindingKind.NewPrefab:
                    GameObject root = singlePrefabInstance;
                    if (root == null || !Single)
                        root = Owner.InstantiatePrefabCore(Prefab, Parent(), made => { if (Single) singlePrefabInstance = made; });
                    Type wanted = Concrete ?? contract;
                    Component component = root.GetComponentInChildren(wanted, true);
                    if (component == null)
                        throw new ZenjectException("Could not find component '" + wanted + "' in the prefab '" + Prefab.name + "' bound for '" + contract + "'");
                    return component;
                default:
                    if (Single && hasSingle) return single;
                    if (creating)
                        throw new ZenjectException("Circular dependency found while creating '" + (Concrete ?? contract) + "'");
                    creating = true;
                    try { return Create(Concrete ?? contract); }
                    finally { creating = false; }
            }
        }

        /// <summary>Makes the object, records it as the single instance, then injects it (so field cycles resolve).</summary>
        object Create(Type type)
        {
            switch (Kind)
            {
                case BindingKind.NewComponentOn:
                    return Owner.InstantiateComponentCore(type, Target, Remember);
                case BindingKind.NewComponentOnNewGameObject:
                    Transform parent = Parent();
                    var go = new GameObject(type.Name);
                    go.SetActive(false);
                    if (parent != null) go.transform.SetParent(parent, false);
                    Component added = Owner.InstantiateComponentCore(type, go, Remember);
                    go.SetActive(true);
                    return added;
                case BindingKind.Factory:
                    object factory = Owner.Construct(type, null);
                    Remember(factory);
                    Owner.Inject(factory, null);
                    ((IFactoryCreator)factory).Creator = CreateProduct;
                    return factory;
                default:
                    object made = Owner.Construct(type, null);
                    Remember(made);
                    Owner.Inject(made, null);
                    return made;
            }
        }

        void Remember(object made)
        {
            if (!Single) return;
            single = made;
            hasSingle = true;
        }

        object CreateProduct()
        {
            if (Prefab == null) return Owner.InstantiateCore(FactoryProduct, null);
            GameObject made = Owner.InstantiatePrefabCore(Prefab, Parent(), null);
            Component product = made.GetComponentInChildren(FactoryProduct, true);
            if (product == null)
                throw new ZenjectException("Could not find component '" + FactoryProduct + "' in the prefab '" + Prefab.name + "'");
            return product;
        }

        Transform Parent()
        {
            if (Under != null) return Under;
            if (Group != null) return Owner.TransformGroup(Group);
            return Owner.DefaultParent;
        }
    }
}
