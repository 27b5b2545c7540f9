// Stand-in for Slate's easing: EaseType and Easing.Ease between two values.
using System;
using UnityEngine;

namespace Slate
{
    public enum EaseType
    {
        QuadraticInOut
    }

    public static class Easing
    {
        /// <summary>The point between from and to at eased progress t (clamped to 0..1).</summary>
        public static Vector3 Ease(EaseType type, Vector3 from, Vector3 to, float t)
        {
            t = Math.Max(0f, Math.Min(1f, t));
            float eased = t < 0.5f ? 2f * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) / 2f;
            return from + (to - from) * eased;
        }
    }
}
