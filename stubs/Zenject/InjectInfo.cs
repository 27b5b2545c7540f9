// Stand-in for Zenject (DI container): the injection points of a type (constructor, [Inject] members), found by reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Zenject
{
    /// <summary>One thing to inject: a field, a property, or a method/constructor parameter.</summary>
    internal sealed class InjectPoint
    {
        public Type Type;
        public object Id;
        public bool Optional;
        public FieldInfo Field;
        public PropertyInfo Property;

        public static InjectPoint ForParameter(ParameterInfo p)
        {
            var point = new InjectPoint { Type = p.ParameterType, Optional = p.HasDefaultValue };
            var inject = p.GetCustomAttribute<InjectAttribute>();
            var optional = p.GetCustomAttribute<InjectOptionalAttribute>();
            if (inject != null) point.Id = inject.Id;
            if (optional != null) { point.Id = optional.Id; point.Optional = true; }
            return point;
        }

        public void Set(object target, object value)
        {
            if (Field != null) Field.SetValue(target, value);
            else Property.SetValue(target, value);
        }
    }

    /// <summary>The cached injection points of one type: base class members first, as Zenject injects them.</summary>
    internal sealed class InjectInfo
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Dictionary<Type, InjectInfo> cache = new Dictionary<Type, InjectInfo>();

        public readonly List<InjectPoint> Fields = new List<InjectPoint>();
        public readonly List<MethodInfo> Methods = new List<MethodInfo>();
        public readonly List<ConstructorInfo> Constructors = new List<ConstructorInfo>();

        public static InjectInfo Get(Type type)
        {
            lock (cache)
            {
                if (!cache.TryGetValue(type, out InjectInfo info)) cache[type] = info = new InjectInfo(type);
                return info;
            }
        }

        InjectInfo(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(UnityEngine.Object); t = t.BaseType) chain.Add(t);
            chain.Reverse();
            foreach (Type t in chain)
            {
                if (t.Namespace == "UnityEngine") continue;
                foreach (FieldInfo f in t.GetFields(Members))
                    AddPoint(f, f.FieldType, f, null);
                foreach (PropertyInfo p in t.GetProperties(Members))
                    if (p.GetSetMethod(true) != null && p.GetIndexParameters().Length == 0) AddPoint(p, p.PropertyType, null, p);
                foreach (MethodInfo m in t.GetMethods(Members))
                    if (m.IsDefined(typeof(InjectAttribute), false) && !m.IsGenericMethodDefinition) Methods.Add(m);
            }
            if (type.IsAbstract || type.IsInterface) return;
            ConstructorInfo[] all = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            ConstructorInfo marked = all.FirstOrDefault(c => c.IsDefined(typeof(InjectAttribute), false));
            if (marked != null) Constructors.Add(marked);
            else if (all.Length == 1) Constructors.Add(all[0]);
            else Constructors.AddRange(all.Where(c => c.IsPublic).OrderByDescending(c => c.GetParameters().Length));
        }

        void AddPoint(MemberInfo member, Type memberType, FieldInfo field, PropertyInfo property)
        {
            var inject = member.GetCustomAttribute<InjectAttribute>(false);
            var optional = member.GetCustomAttribute<InjectOptionalAttribute>(false);
            if (inject == null && optional == null) return;
            Fields.Add(new InjectPoint
            {
                Type = memberType,
                Id = optional != null ? optional.Id : inject.Id,
                Optional = optional != null,
                Field = field,
                Property = property,
            });
        }
    }
}
