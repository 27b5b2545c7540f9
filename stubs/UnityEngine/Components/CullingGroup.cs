// Stand-in for UnityEngine.CullingGroup, BoundingSphere and CullingGroupEvent: sphere visibility in a camera's view.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A sphere tested by a CullingGroup.</summary>
    public struct BoundingSphere
    {
        public Vector3 position;
        public float radius;
    }

    /// <summary>A change of one sphere's visibility.</summary>
    public struct CullingGroupEvent
    {
        internal int m_Index;
        internal bool m_IsVisible;
        internal bool m_WasVisible;

        public int index => m_Index;
        public bool hasBecomeVisible => m_IsVisible && !m_WasVisible;
    }

    /// <summary>
    /// Tracks which of the first SetBoundingSphereCount spheres are in the view of targetCamera. The camera
    /// evaluates its groups at its LateUpdate: a sphere is visible when it overlaps the rectangle the camera sees
    /// at the sphere's depth (see Camera) and reaches between the near and far planes;
    /// onStateChanged is called for each sphere whose visibility changed, in index order. All spheres start
    /// invisible, so the first evaluation reports the visible ones as having become visible.
    /// </summary>
    public class CullingGroup : IDisposable
    {
        private static readonly List<CullingGroup> groups = new List<CullingGroup>();

        static CullingGroup()
        {
            Engine.Resetting += () => groups.Clear();
        }

        public delegate void StateChanged(CullingGroupEvent sphere);

        private BoundingSphere[] spheres;
        private int sphereCount;
        private bool[] visible = new bool[0];
        private bool disposed;

        public CullingGroup()
        {
            groups.Add(this);
        }

        public Camera targetCamera { get; set; }

        public StateChanged onStateChanged { get; set; }

        /// <summary>Uses the caller's array itself (later changes to it count), as Unity does.</summary>
        public void SetBoundingSpheres(BoundingSphere[] array)
        {
            spheres = array;
        }

        public void SetBoundingSphereCount(int count)
        {
            sphereCount = count;
        }

        public void Dispose()
        {
            disposed = true;
            groups.Remove(this);
            spheres = null;
            onStateChanged = null;
        }

        internal static void EvaluateFor(Camera camera)
        {
            if (groups.Count == 0)
                return;
            foreach (var group in groups.ToArray())
            {
                if (!group.disposed && group.targetCamera == camera)
                    group.Evaluate(camera);
            }
        }

        private void Evaluate(Camera camera)
        {
            int count = spheres == null ? 0 : Math.Min(sphereCount, spheres.Length);
            if (visible.Length < count)
                Array.Resize(ref visible, count);
            for (int i = 0; i < count && !disposed; i++)
            {
                bool now = InView(camera, spheres[i]);
                bool was = visible[i];
                if (now == was)
                    continue;
                visible[i] = now;
                onStateChanged?.Invoke(new CullingGroupEvent { m_Index = i, m_IsVisible = now, m_WasVisible = was });
            }
        }

        private static bool InView(Camera camera, BoundingSphere sphere)
        {
            var t = camera.transform;
            var local = Quaternion.Inverse(t.rotation) * (sphere.position - t.position);
            if (local.z + sphere.radius < camera.nearClipPlane || local.z - sphere.radius > camera.farClipPlane)
                return false;
            float halfHeight = camera.HalfHeightAt(local.z);
            float halfWidth = halfHeight * camera.aspect;
            return MathF.Abs(local.x) <= halfWidth + sphere.radius && MathF.Abs(local.y) <= halfHeight + sphere.radius;
        }
    }
}
