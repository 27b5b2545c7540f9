// Stand-in for Ultimate Isometric Toolkit: the iso/unity space maths (Isometric), its gizmo helper and ExposeProperty.
using System;
using UnityEngine;

namespace Assets.UltimateIsometricToolkit.Scripts.Utils
{
    /// <summary>
    /// Iso (x, y, z) to unity space: x = x - z, y = (x + z) / 2 + y, depth z = x + z - y, so a tile one step along iso x
    /// is one unit right and half a unit up on screen, and tiles further back lie deeper. The map is linear and
    /// UnityToIsoSpace is its exact inverse.
    /// </summary>
    public static class Isometric
    {
        public static Vector3 IsoToUnitySpace(Vector3 iso)
        {
            return new Vector3(iso.x - iso.z, (iso.x + iso.z) / 2f + iso.y, iso.x + iso.z - iso.y);
        }

        public static Vector3 UnityToIsoSpace(this Vector3 unity)
        {
            float sum = (unity.y + unity.z) / 1.5f;
            return new Vector3((sum + unity.x) / 2f, sum - unity.z, (sum - unity.x) / 2f);
        }

        /// <summary>The main camera's ray through the mouse position, in iso space.</summary>
        public static Ray MouseToIsoRay()
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            return new Ray(UnityToIsoSpace(ray.origin), UnityToIsoSpace(ray.direction));
        }
    }

    /// <summary>Editor gizmos: nothing is drawn here.</summary>
    public static class GizmosExtension
    {
        public static void DrawIsoWireCube(Vector3 center, Vector3 size)
        {
        }
    }
}

namespace Assets.UltimateIsometricToolkit.Scripts.External
{
    /// <summary>Shows a property in the inspector.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExposePropertyAttribute : Attribute
    {
    }
}
