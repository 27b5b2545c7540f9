// Stand-in for SRF (SRDebugger's utility library): the Transform extension the game calls.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SRF
{
    public static class SRFTransformExtensions
    {
        /// <summary>The direct children at the time of the call, so they may be moved while the caller walks them.</summary>
        public static IEnumerable<Transform> GetChildren(this Transform transform)
        {
            return transform.Cast<Transform>().ToList();
        }
    }
}
