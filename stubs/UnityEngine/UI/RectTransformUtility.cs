// Stand-in for UnityEngine.RectTransformUtility: screen-point maths for RectTransforms.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Screen-space helpers. With no camera (screen-space canvases) world x/y are screen pixels; with a camera
    /// the point or the rectangle's world corners go through camera.WorldToScreenPoint, and a rectangle is
    /// tested as the screen box bounding its four corners.
    /// </summary>
    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) =>
            cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            if (rect == null)
                return false;
            var local = rect.rect;
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            for (int i = 0; i < 4; i++)
            {
                var corner = new Vector3(i % 2 == 0 ? local.xMin : local.xMax, i < 2 ? local.yMin : local.yMax, 0f);
                var screen = WorldToScreenPoint(cam, rect.TransformPoint(corner));
                minX = Math.Min(minX, screen.x);
                minY = Math.Min(minY, screen.y);
                maxX = Math.Max(maxX, screen.x);
                maxY = Math.Max(maxY, screen.y);
            }
            return screenPoint.x >= minX && screenPoint.x <= maxX && screenPoint.y >= minY && screenPoint.y <= maxY;
        }
    }
}
