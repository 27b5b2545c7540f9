// Stand-in for Unity's Instantiate copy: components are made anew and their serialized fields copied; references inside
// the copied tree point to the copies; serializable plain classes, arrays and lists are copied deeply.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldSpace)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                var map = new Dictionary<Object, Object> { [so] = copy };
                CopyFields(so, copy, map);
                copy.name = so.name + "(Clone)";
                copy.Wake();
                return copy;
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Unity can also copy other Object kinds, such as a Material or a Mesh; this stub
            // throws for anything that is not a ScriptableObject, GameObject or Component.
            if (source == null) throw new ArgumentException("Cannot instantiate " + original.GetType().Name);

            var mapping = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, mapping);
            clone.name = source.name + "(Clone)";
            Transform t = clone.transform;
            if (parent != null)
            {
                t.parentTransform = parent;
                parent.children.Add(t);
                if (worldSpace)
                {
                    t.position = source.transform.position;
                    t.rotation = source.transform.rotation;
                }
            }
            foreach (var pair in mapping.ToArray())
                if (pair.Key is Component c) CopyFields(c, pair.Value, mapping);
            foreach (GameObject g in clone.SelfAndDescendants(true)) g.constructing = false;
            if (clone.activeInHierarchy) Engine.UpdateActivation(clone);
            return mapping[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, constructing = true };
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            foreach (Component c in source.components)
            {
                if (c.destroyed) continue;
                Component made;
                if (c is Transform)
                {
                    made = c is RectTransform ? copy.AddComponent<RectTransform>() : copy.transform;
                    made.transform.localPosition = ((Transform)c).localPosition;
                    made.transform.localRotation = ((Transform)c).localRotation;
                    made.transform.localScale = ((Transform)c).localScale;
                }
                else
                {
                    made = (Component)Activator.CreateInstance(c.GetType(), true);
                    made.gameObject = copy;
                    copy.components.Add(made);
                    Engine.RegisterComponent(made);
                }
                map[c] = made;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (UnitySerialization.IsSerialized(f)) yield return f;
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
                if (IsSerializable(f.FieldType, depth)) f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
        }

        /// <summary>The field types Unity serializes: primitives, strings, enums, Object references, structs, [Serializable] classes, arrays and lists of these.</summary>
        static bool IsSerializable(Type type, int depth)
        {
            if (depth > 7) return false;
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)) return true;
            if (type.IsArray) return type.GetArrayRank() == 1 && IsSerializable(type.GetElementType(), depth + 1);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(type.GetGenericArguments()[0], depth + 1);
            // Any struct counts here. Unity serializes only its own value types, such as Vector3,
            // and structs marked [Serializable], so a field of some other struct type is copied
            // here but not carried over by Unity's Instantiate.
            if (type.IsValueType) return true;
            return type.IsSerializable && !type.IsAbstract && type.Assembly != typeof(object).Assembly
                && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null value comes back as null, so a null field of a [Serializable] class stays
            // null in the clone. Unity's serializer keeps no null for such a field and gives the
            // clone a new default instance instead.
            if (value == null) return null;
            if (value is Object unityObject) return map.TryGetValue(unityObject, out Object mapped) ? mapped : unityObject;
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            if (!IsSerializable(type, depth)) return value;
            object made = Activator.CreateInstance(type, true);
            CopyFields(value, made, map, depth + 1);
            return made;
        }
    }
}
