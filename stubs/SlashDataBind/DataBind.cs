// Stand-in for Slash's Data Bind for Unity: contexts with properties and collections, the holder that puts a context on a UI object, and the setter, items setter and command that bind UI components to paths of a context.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Slash.Unity.DataBind.Core.Data
{
    /// <summary>A data context; its public properties, fields and methods are reached by path.</summary>
    public class Context
    {
    }

    public class Property<T>
    {
        public T Value { get; set; }
    }

    /// <summary>A list whose item views an ItemsSetter keeps.</summary>
    public abstract class Collection : IEnumerable
    {
        internal event Action Changed;

        protected void OnChanged() { Changed?.Invoke(); }

        public abstract IEnumerator GetEnumerator();
    }

    public class Collection<T> : Collection
    {
        readonly List<T> items = new List<T>();

        public void Add(T item)
        {
            items.Add(item);
            OnChanged();
        }

        public void Clear()
        {
            items.Clear();
            OnChanged();
        }

        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }
}

namespace Slash.Unity.DataBind.Core.Presentation
{
    /// <summary>
    /// Puts a context on its object (a new one of ContextType, when that is set, or the one given); setting it applies
    /// the setters below. A path is read from the nearest holder; each leading "#1." goes one holder further up.
    /// </summary>
    public class ContextHolder : MonoBehaviour
    {
        public string ContextType;

        object context;

        public object Context
        {
            get
            {
                if (context == null && !string.IsNullOrEmpty(ContextType))
                    context = Activator.CreateInstance(Resources.FindType(ContextType));
                return context;
            }
            set
            {
                context = value;
                foreach (var setter in GetComponentsInChildren<Foundation.Setters.ComponentSetter>(true)) setter.Apply();
            }
        }

        internal static object Resolve(Component from, string path, out MemberInfo member)
        {
            ContextHolder found = from.gameObject.GetComponentInParent<ContextHolder>(true);
            while (path.StartsWith("#1."))
            {
                path = path.Substring(3);
                found = found.transform.parent.gameObject.GetComponentInParent<ContextHolder>(true);
            }
            object owner = found.Context;
            string[] parts = path.Split('.');
            for (int i = 0; i < parts.Length - 1; i++) owner = Value(owner, Member(owner, parts[i]));
            member = Member(owner, parts[parts.Length - 1]);
            return owner;
        }

        internal static object Value(object owner, MemberInfo member)
        {
            return member is PropertyInfo property ? property.GetValue(owner) : ((FieldInfo)member).GetValue(owner);
        }

        static MemberInfo Member(object owner, string name)
        {
            return owner.GetType().GetMember(name, BindingFlags.Public | BindingFlags.Instance).First();
        }
    }
}

namespace Slash.Unity.DataBind.Foundation.Setters
{
    using Core.Presentation;

    /// <summary>Sets Target ("Component.member", e.g. "Text.text") on its object to the value at Path when its context is set.</summary>
    public class ComponentSetter : MonoBehaviour
    {
        public string Path;
        public string Target;

        public void Apply()
        {
            object owner = ContextHolder.Resolve(this, Path, out MemberInfo member);
            object value = ContextHolder.Value(owner, member);
            string[] target = Target.Split('.');
            Component component = GetComponents<Component>().First(c => c.GetType().Name == target[0]);
            PropertyInfo property = component.GetType().GetProperty(target[1]);
            property.SetValue(component, property.PropertyType == typeof(string) ? value?.ToString() : value);
        }
    }

    /// <summary>Keeps, below its object, an active copy of Prefab for each item of the collection at Path, holding the item as context.</summary>
    public class ItemsSetter : MonoBehaviour
    {
        public string Path;
        public GameObject Prefab;

        Collection collection;
        readonly List<GameObject> views = new List<GameObject>();

        void Start()
        {
            collection = (Collection)ContextHolder.Value(ContextHolder.Resolve(this, Path, out MemberInfo member), member);
            collection.Changed += Refresh;
            Refresh();
        }

        void OnDestroy()
        {
            if (collection != null) collection.Changed -= Refresh;
        }

        void Refresh()
        {
            foreach (GameObject view in views)
            {
                view.SetActive(false);
                Destroy(view);
            }
            views.Clear();
            foreach (object item in collection)
            {
                GameObject view = Instantiate(Prefab, transform);
                view.SetActive(true);
                views.Add(view);
                view.GetComponent<ContextHolder>().Context = item;
            }
        }
    }
}

namespace Slash.Unity.DataBind.Foundation.Commands
{
    using Core.Presentation;

    /// <summary>
    /// Calls the method at Path when its object's Button is clicked or its Toggle turns on; a method that takes a
    /// parameter gets the context of the object's own holder.
    /// </summary>
    public class Command : MonoBehaviour
    {
        public string Path;

        void Awake()
        {
            GetComponent<Button>()?.onClick.AddListener(Invoke);
            GetComponent<Toggle>()?.onValueChanged.AddListener(on => { if (on) Invoke(); });
        }

        void Invoke()
        {
            object owner = ContextHolder.Resolve(this, Path, out MemberInfo member);
            var method = (MethodInfo)member;
            method.Invoke(owner, method.GetParameters().Length == 0 ? null : new[] { gameObject.GetComponentInParent<ContextHolder>(true).Context });
        }
    }
}
