// Stand-in for Ultimate Isometric Toolkit: iso colliders (IsoCollider) and the ray cast against them (IsoPhysics).
using System.Collections.Generic;
using Assets.UltimateIsometricToolkit.Scripts.Core;
using UltimateIsometricToolkit.physics;
using UnityEngine;

namespace UltimateIsometricToolkit.physics
{
    /// <summary>A collider in iso space around its IsoTransform; the concrete kind makes its Collider on Awake.</summary>
    [RequireComponent(typeof(IsoTransform))]
    public abstract class IsoCollider : MonoBehaviour
    {
        internal static readonly List<IsoCollider> Enabled = new List<IsoCollider>();

        static IsoCollider()
        {
            Engine.Resetting += () => Enabled.Clear();
        }

        public Collider Collider { get; private set; }

        public IsoTransform IsoTransform { get { return GetComponent<IsoTransform>(); } }

        protected abstract Collider instantiateCollider(GameObject obj);

        public virtual void Draw()
        {
        }

        protected virtual void Awake()
        {
            Collider = instantiateCollider(gameObject);
        }

        void OnEnable() { Enabled.Add(this); }

        void OnDisable() { Enabled.Remove(this); }
    }
}

namespace Assets.UltimateIsometricToolkit.Scripts.physics
{
    public struct IsoRaycastHit
    {
        public IsoTransform IsoTransform;
        public float Distance;
    }

    public static class IsoPhysics
    {
        /// <summary>
        /// The nearest enabled iso box collider on a layer of the mask that an iso-space ray meets within maxDistance;
        /// a box spans the IsoTransform's position plus the collider's center, size wide.
        /// </summary>
        public static bool Raycast(Ray ray, out IsoRaycastHit hit, float maxDistance, LayerMask layerMask)
        {
            hit = default;
            bool found = false;
            foreach (IsoCollider collider in IsoCollider.Enabled)
            {
                if (!(collider.Collider is BoxCollider box) || !box.enabled || (layerMask & (1 << collider.gameObject.layer)) == 0) continue;
                Vector3 center = collider.IsoTransform.Position + box.center;
                if (Enter(ray, center - box.size / 2f, center + box.size / 2f, out float distance) && distance <= maxDistance && (!found || distance < hit.Distance))
                {
                    hit = new IsoRaycastHit { IsoTransform = collider.IsoTransform, Distance = distance };
                    found = true;
                }
            }
            return found;
        }

        /// <summary>Where the ray enters the box (slab test; a flat side of zero thickness counts).</summary>
        static bool Enter(Ray ray, Vector3 min, Vector3 max, out float distance)
        {
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z }, direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] low = { min.x, min.y, min.z }, high = { max.x, max.y, max.z };
            float near = 0f, far = float.PositiveInfinity;
            distance = 0f;
            for (int axis = 0; axis < 3; axis++)
            {
                if (Mathf.Abs(direction[axis]) < 1e-6f)
                {
                    if (origin[axis] < low[axis] - 1e-4f || origin[axis] > high[axis] + 1e-4f) return false;
                    continue;
                }
                float t1 = (low[axis] - origin[axis]) / direction[axis], t2 = (high[axis] - origin[axis]) / direction[axis];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            distance = near;
            return near <= far + 1e-4f;
        }
    }
}
