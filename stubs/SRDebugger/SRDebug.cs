// Stand-in for SRDebugger: SRDebug.Init and the options panel, made as UI from the option containers' categories.
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using SRDebugger.Services;
using UnityEngine;
using UnityEngine.UI;

namespace SRDebugger.Services
{
    public interface IDebugService
    {
        void AddOptionContainer(object container);
    }
}

/// <summary>
/// Init makes a lasting "SRDebugger" canvas whose Trigger button shows or hides its Panel. Each option container adds,
/// under the panel, an object per [Category]; in it, a row per property (its display name, with Up and Down buttons for
/// numbers and enums, stepping by the Increment attribute) and a button per method without parameters.
/// </summary>
public static class SRDebug
{
    static SRDebug() { Engine.Resetting += () => Instance = null; }

    public static IDebugService Instance { get; private set; }

    public static void Init()
    {
        if (Instance == null) Instance = new DebugPanel();
    }

    class DebugPanel : IDebugService
    {
        readonly GameObject panel;

        public DebugPanel()
        {
            var root = new GameObject("SRDebugger", typeof(RectTransform));
            root.AddComponent<Canvas>().sortingOrder = 1000;
            root.AddComponent<GraphicRaycaster>();
            UnityEngine.Object.DontDestroyOnLoad(root);
            panel = Child(root.transform, "Panel");
            panel.SetActive(false);
            // Trigger is a plain button that toggles the panel here. SRDebugger's trigger opens
            // the panel through taps in a screen corner.
            Button(root.transform, "Trigger", () => panel.SetActive(!panel.activeSelf));
        }

        public void AddOptionContainer(object container)
        {
            foreach (MemberInfo member in container.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                var category = member.GetCustomAttribute<CategoryAttribute>();
                // Members without a Category attribute are skipped here, while SRDebugger lists
                // them under a default category.
                if (category == null) continue;
                Transform group = panel.transform.Find(category.Category) ?? Child(panel.transform, category.Category).transform;
                string name = Attribute(member, "DisplayNameAttribute", "Name") as string ?? member.Name;
                if (member is MethodInfo method && method.GetParameters().Length == 0)
                    Button(group, name, () => method.Invoke(container, null));
                else if (member is PropertyInfo property)
                    Row(group, name, property, container, Convert.ToDouble(Attribute(member, "IncrementAttribute", "Increment") ?? 1d));
            }
        }

        static void Row(Transform group, string name, PropertyInfo property, object container, double increment)
        {
            GameObject row = Child(group, name);
            var value = row.AddComponent<Text>();
            Action show = () => value.text = Convert.ToString(property.GetValue(container));
            show();
            Type type = property.PropertyType;
            // Only writable int, float, double and enum properties get Up and Down buttons. A bool
            // or string shows its value with no control here, unlike SRDebugger, which offers
            // toggles and text fields.
            if (!property.CanWrite || !(type.IsEnum || type == typeof(int) || type == typeof(float) || type == typeof(double))) return;
            foreach (int sign in new[] { 1, -1 })
            {
                Button(row.transform, sign > 0 ? "Up" : "Down", () =>
                {
                    object current = property.GetValue(container);
                    if (type.IsEnum)
                    {
                        Array values = Enum.GetValues(type);
                        int at = (Array.IndexOf(values, current) + sign + values.Length) % values.Length;
                        property.SetValue(container, values.GetValue(at));
                    }
                    else property.SetValue(container, Convert.ChangeType(Convert.ToDouble(current) + sign * increment, type));
                    show();
                });
            }
        }

        static object Attribute(MemberInfo member, string typeName, string field)
        {
            object attribute = member.GetCustomAttributes(false).FirstOrDefault(a => a.GetType().Name == typeName);
            return attribute?.GetType().GetField(field).GetValue(attribute);
        }

        static GameObject Child(Transform parent, string name)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            return go;
        }

        static void Button(Transform parent, string name, Action onClick)
        {
            GameObject go = Child(parent, name);
            go.AddComponent<Image>();
            go.AddComponent<Button>().onClick.AddListener(() => onClick());
            Child(go.transform, "Text").AddComponent<Text>().text = name;
        }
    }
}
