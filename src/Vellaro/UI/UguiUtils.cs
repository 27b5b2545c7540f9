/*
 * Turns a world position into an anchoredPosition offset: the main camera gives the position's
 * screen point, and half of the canvas's sizeDelta is subtracted from it.
 */
using UnityEngine;

namespace Vellaro.UI
{
    public static class UguiUtils
    {
        public static Vector2 GetCanvasSpacePosition(Canvas canvas, Transform target)
        {
            return GetCanvasSpacePosition(canvas, target.position);
        }

        public static Vector2 GetCanvasSpacePosition(Canvas canvas, Vector3 position)
        {
            RectTransform canvasRectTransform = canvas.GetComponent<RectTransform>();
            Vector2 canvasSpacePos = RectTransformUtility.WorldToScreenPoint(Camera.main, position);
            // adjust for canvas pivot
            canvasSpacePos -= (canvasRectTransform.sizeDelta) * 0.5f;

            return canvasSpacePos;
        }
    }
}
