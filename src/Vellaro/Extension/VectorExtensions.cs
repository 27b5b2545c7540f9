/*
 * Small Vector2 and Vector3 helpers. With* returns a copy with one component replaced, By* returns
 * a copy with a value added to one component, and the NearestPoint methods project a point onto a
 * line.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Vellaro.Extension
{
    public static class VectorExtensions
    {
        /// <summary>
        /// Drops Z.
        /// </summary>
        public static Vector2 xy(this Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static Vector3 WithX(this Vector3 v, float x)
        {
            return new Vector3(x, v.y, v.z);
        }

        public static Vector3 ByX(this Vector3 v, float xAdd)
        {
            return new Vector3(v.x + xAdd, v.y, v.z);
        }

        public static Vector3 WithY(this Vector3 v, float y)
        {
            return new Vector3(v.x, y, v.z);
        }

        public static Vector3 ByY(this Vector3 v, float yAdd)
        {
            return new Vector3(v.x, v.y + yAdd, v.z);
        }

        public static Vector3 WithZ(this Vector3 v, float z)
        {
            return new Vector3(v.x, v.y, z);
        }

        public static Vector3 ByZ(this Vector3 v, float zAdd)
        {
            return new Vector3(v.x, v.y, v.z + zAdd);
        }

        public static Vector2 WithX(this Vector2 v, float x)
        {
            return new Vector2(x, v.y);
        }

        public static Vector2 ByX(this Vector2 v, float xAdd)
        {
            return new Vector2(v.x + xAdd, v.y);
        }

        public static Vector2 WithY(this Vector2 v, float y)
        {
            return new Vector2(v.x, y);
        }

        public static Vector2 ByY(this Vector2 v, float yAdd)
        {
            return new Vector2(v.x, v.y + yAdd);
        }

        /// <summary>
        /// Promotes a Vector2 to a Vector3 with the given Z.
        /// </summary>
        public static Vector3 WithZ(this Vector2 v, float z)
        {
            return new Vector3(v.x, v.y, z);
        }

        /// <summary>
        /// Projects point onto the line through the origin along axisDirection. The parameter is a
        /// struct copy, so normalizing it leaves the caller's vector unchanged. Pass isNormalized
        /// only for unit vectors, because otherwise the result scales with the axis length.
        /// Example: axis (2, 0, 0) and point (3, 4, 0) give (3, 0, 0).
        /// </summary>
        public static Vector3 NearestPointOnAxis(this Vector3 axisDirection, Vector3 point, bool isNormalized = false)
        {
            if (!isNormalized) axisDirection.Normalize();
            var d = Vector3.Dot(point, axisDirection);
            return axisDirection * d;
        }

        /// <summary>
        /// Same projection for a line through pointOnLine. Example: lineDirection (0, 1, 0),
        /// pointOnLine (1, 0, 0) and point (5, 2, 0) give d = 2 and the result (1, 2, 0).
        /// </summary>
        public static Vector3 NearestPointOnLine(this Vector3 lineDirection, Vector3 point, Vector3 pointOnLine, bool isNormalized = false)
        {
            if (!isNormalized) lineDirection.Normalize();
            var d = Vector3.Dot(point - pointOnLine, lineDirection);
            return pointOnLine + (lineDirection * d);
        }
    }
}
