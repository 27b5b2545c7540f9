/*
 * Extension helpers that test whether a GameObject or Component carries a component of a type, and
 * gather components from a transform's descendants only.
 */
using System.Linq;
using UnityEngine;

namespace Vellaro.Extension
{
    public static class GameObjectExtensions
    {
        public static bool HasComponent<T>(this GameObject gameObject) where T : Component
        {
            return gameObject.GetComponent<T>() != null;
        }

        public static bool HasComponent<T>(this Component component) where T : Component
        {
            return component.GetComponent<T>() != null;
        }

        /// <summary>
        /// The components of the transform's descendants, without its own.
        /// </summary>
        public static T[] GetComponentsInChildrenOnly<T>(this Transform transform, bool includeInactive) where T : Component
        {
            // GetComponentsInChildren also returns the transform's own components, so those whose
            // transform is this one are filtered out.
            return transform.GetComponentsInChildren<T>(includeInactive).Where(c => c.transform != transform).ToArray();
        }
    }
}
