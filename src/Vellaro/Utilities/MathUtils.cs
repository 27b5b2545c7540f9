using UnityEngine;

namespace Vellaro.Utilities
{
    public static class MathUtils
    {
        /// <summary>
        /// The angle in degrees (-180 to 180, counter-clockwise from the x axis) of the way from one point to the
        /// other; e.g. from (0,0) to (0,1) is 90.
        /// </summary>
        public static float AngleBetweenVector2(Vector2 from, Vector2 to)
        {
            Vector2 difference = to - from;
            return Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
        }
    }
}
