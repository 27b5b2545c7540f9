/*
 * Extension methods that destroy every child of a transform, either deferred for play mode or
 * immediately.
 */
using UnityEngine;

namespace Vellaro.Extensions
{
    public static class TransformExtensions
    {
        public static void DestroyChildren(this Transform parent)
        {
            foreach (Transform child in parent)
            {
                // Destroy is deferred to the end of the frame, so the children stay in place and
                // enumerating them stays valid.
                Object.Destroy(child.gameObject);
            }
        }

        public static void DestroyChildrenImmediate(this Transform parent)
        {
            // DestroyImmediate removes the child at once, so childCount shrinks and index 0 always
            // holds the next child.
            while (parent.childCount > 0)
            {
                Object.DestroyImmediate(parent.GetChild(0).gameObject);
            }
        }
    }
}
