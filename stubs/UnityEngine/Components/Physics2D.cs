// Stand-in for UnityEngine's 2D physics queries: Collider2D, BoxCollider2D, CircleCollider2D, RaycastHit2D and Physics2D.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of the 2D colliders. Queries test a collider's world shape in the x/y plane (z is ignored): a box is
    /// its offset and size through the transform's position, rotation and scale (a rotated box is tested as the
    /// rectangle bounding its corners); a circle is its offset through the transform with radius times the
    /// larger of |scale.x| and |scale.y|. Nothing moves; a trigger sends its contact messages (Physics2D.Step).
    /// </summary>
    public abstract class Collider2D : Behaviour
    {
        [SerializeField] private Vector2 m_Offset;
        [SerializeField] private bool m_IsTrigger;

        public Vector2 offset { get => m_Offset; set => m_Offset = value; }

        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }

        /// <summary>True when the world point is inside the collider.</summary>
        public abstract bool OverlapPoint(Vector2 point);

        /// <summary>The collider's world bounding rectangle (min and max corners).</summary>
        internal abstract void WorldBounds(out Vector2 min, out Vector2 max);
    }

    /// <summary>A rectangle of size around offset.</summary>
    public class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 m_Size = Vector2.one;

        public Vector2 size { get => m_Size; set => m_Size = value; }

        public override bool OverlapPoint(Vector2 point)
        {
            WorldBounds(out var min, out var max);
            return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;
        }

        internal override void WorldBounds(out Vector2 min, out Vector2 max)
        {
            var t = transform;
            var half = m_Size * 0.5f;
            min = new Vector2(float.MaxValue, float.MaxValue);
            max = new Vector2(float.MinValue, float.MinValue);
            for (int i = 0; i < 4; i++)
            {
                var corner = new Vector3(offset.x + (i % 2 == 0 ? -half.x : half.x), offset.y + (i < 2 ? -half.y : half.y), 0f);
                Vector2 world = t.TransformPoint(corner);
                min = new Vector2(Math.Min(min.x, world.x), Math.Min(min.y, world.y));
                max = new Vector2(Math.Max(max.x, world.x), Math.Max(max.y, world.y));
            }
        }
    }

    /// <summary>A circle of radius around offset.</summary>
    public class CircleCollider2D : Collider2D
    {
        [SerializeField] private float m_Radius = 0.5f;

        public float radius { get => m_Radius; set => m_Radius = value; }

        private void World(out Vector2 center, out float worldRadius)
        {
            var t = transform;
            center = t.TransformPoint(new Vector3(offset.x, offset.y, 0f));
            var scale = t.lossyScale;
            worldRadius = m_Radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
        }

        public override bool OverlapPoint(Vector2 point)
        {
            World(out var center, out float r);
            return (point - center).sqrMagnitude <= r * r;
        }

        internal override void WorldBounds(out Vector2 min, out Vector2 max)
        {
            World(out var center, out float r);
            min = center - new Vector2(r, r);
            max = center + new Vector2(r, r);
        }
    }

    /// <summary>What a 2D raycast hit.</summary>
    public struct RaycastHit2D
    {
        internal Collider2D m_Collider;

        public Collider2D collider => m_Collider;

        public Vector2 point { get; internal set; }

        public float distance { get; internal set; }
    }

    /// <summary>
    /// 2D queries over the enabled colliders on active objects whose layer is in the mask (default: all layers);
    /// triggers count too, as with Unity's default queriesHitTriggers. When several colliders qualify at one place they
    /// come in depth order: lower transform z first (nearer a camera looking along +z), then the newer object.
    /// </summary>
    public static class Physics2D
    {
        public const int AllLayers = -1;
        public const int DefaultRaycastLayers = ~(1 << 2);

        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        private static IEnumerable<Collider2D> Candidates(int layerMask) =>
            Object.FindObjectsOfType<Collider2D>()
                .Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0)
                .OrderBy(c => c.transform.position.z)
                .ThenByDescending(c => c.GetInstanceID());

        /// <summary>The colliders overlapping the rectangle with opposite corners pointA and pointB.</summary>
        public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask = DefaultRaycastLayers)
        {
            var min = new Vector2(Math.Min(pointA.x, pointB.x), Math.Min(pointA.y, pointB.y));
            var max = new Vector2(Math.Max(pointA.x, pointB.x), Math.Max(pointA.y, pointB.y));
            return Candidates(layerMask).Where(c =>
            {
                c.WorldBounds(out var cmin, out var cmax);
                return cmin.x <= max.x && cmax.x >= min.x && cmin.y <= max.y && cmax.y >= min.y;
            }).ToArray();
        }

        /// <summary>The first collider (in depth order) containing the point, or null.</summary>
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers) =>
            Candidates(layerMask).FirstOrDefault(c => c.OverlapPoint(point));

        /// <summary>
        /// The nearest collider along the ray within distance. A zero direction tests the origin point only
        /// (the first collider there in depth order, at distance 0). Otherwise colliders are hit at their world
        /// bounding rectangle; a ray starting inside one hits it at distance 0.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity,
            int layerMask = DefaultRaycastLayers)
        {
            if (direction.sqrMagnitude == 0f)
            {
                var at = OverlapPoint(origin, layerMask);
                return at == null ? default : new RaycastHit2D { m_Collider = at, point = origin, distance = 0f };
            }
            var dir = direction.normalized;
            RaycastHit2D best = default;
            float bestDistance = float.PositiveInfinity;
            foreach (var c in Candidates(layerMask))
            {
                float d;
                if (c.OverlapPoint(origin))
                    d = 0f;
                else
                {
                    c.WorldBounds(out var min, out var max);
                    if (!RayBox(origin, dir, min, max, out d))
                        continue;
                }
                if (d <= distance && d < bestDistance)
                {
                    bestDistance = d;
                    best = new RaycastHit2D { m_Collider = c, point = origin + dir * d, distance = d };
                }
            }
            return best;
        }

        /// <summary>
        /// The frame's physics step (run by the engine after FixedUpdate): when a trigger and another collider start or
        /// stop overlapping (their world bounding rectangles), OnTriggerEnter2D or OnTriggerExit2D goes to the behaviours
        /// of both objects with the other collider; a collider disabled, deactivated or destroyed stops overlapping.
        /// </summary>
        internal static void Step()
        {
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var trigger in Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && c.isTrigger))
            {
                trigger.WorldBounds(out var min, out var max);
                foreach (var other in OverlapAreaAll(min, max, AllLayers).Where(c => c != trigger))
                    now.Add(trigger.GetInstanceID() < other.GetInstanceID() ? (trigger, other) : (other, trigger));
            }
            foreach (var (a, b) in now.Except(touching)) Touch(a, b, "OnTriggerEnter2D");
            foreach (var (a, b) in touching.Except(now)) Touch(a, b, "OnTriggerExit2D");
            touching = now;
        }

        private static void Touch(Collider2D a, Collider2D b, string message)
        {
            if (a) a.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
            if (b) b.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>Slab test: the entry distance of the ray into the box, if it enters it ahead of the origin.</summary>
        private static bool RayBox(Vector2 origin, Vector2 dir, Vector2 min, Vector2 max, out float distance)
        {
            float tMin = 0f, tMax = float.PositiveInfinity;
            for (int axis = 0; axis < 2; axis++)
            {
                float o = axis == 0 ? origin.x : origin.y;
                float d = axis == 0 ? dir.x : dir.y;
                float lo = axis == 0 ? min.x : min.y;
                float hi = axis == 0 ? max.x : max.y;
                if (Math.Abs(d) < 1e-12f)
                {
                    if (o < lo || o > hi)
                    {
                        distance = 0f;
                        return false;
                    }
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (t1 > t2)
                    (t1, t2) = (t2, t1);
                tMin = Math.Max(tMin, t1);
                tMax = Math.Min(tMax, t2);
                if (tMin > tMax)
                {
                    distance = 0f;
                    return false;
                }
            }
            distance = tMin;
            return true;
        }
    }
}
