// Stand-in for UnityEngine.UI.GraphicRaycaster: finds the Graphics of its Canvas under a screen point.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Raycasts its canvas's graphics: those whose canvas (nearest active, enabled Canvas) is this one, that are
    /// active and enabled, raycastTarget, contain the point in their screen rectangle (see RectTransformUtility;
    /// eventCamera is null for screen-space canvases) and are not blocked by a CanvasGroup (Graphic.Raycast).
    /// Results carry the canvas's sorting order and the graphic's hierarchy depth for EventSystem.RaycastAll.
    /// </summary>
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {
        private Canvas Canvas => GetComponent<Canvas>();

        public override Camera eventCamera
        {
            get
            {
                var canvas = Canvas;
                if (canvas == null || canvas.renderMode != RenderMode.WorldSpace)
                    return null;
                return canvas.worldCamera != null ? canvas.worldCamera : Camera.main;
            }
        }

        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            var canvas = Canvas;
            if (canvas == null || !canvas.isActiveAndEnabled)
                return;
            var cam = eventCamera;
            var point = eventData.position;
            foreach (var graphic in canvas.GetComponentsInChildren<Graphic>())
            {
                if (!graphic.raycastTarget || !graphic.isActiveAndEnabled || graphic.canvas != canvas)
                    continue;
                if (!RectTransformUtility.RectangleContainsScreenPoint(graphic.rectTransform, point, cam))
                    continue;
                if (!graphic.Raycast(point, cam))
                    continue;
                resultAppendList.Add(new RaycastResult
                {
                    gameObject = graphic.gameObject,
                    module = this,
                    sortingOrder = canvas.EffectiveSortingOrder,
                    screenPosition = point,
                    depthPath = DepthPath(graphic.transform, canvas.rootCanvas.transform),
                    rootOrder = canvas.rootCanvas.GetInstanceID(),
                });
            }
        }

        /// <summary>Sibling indices from the root canvas down to t: later in this order is drawn on top.</summary>
        private static int[] DepthPath(Transform t, Transform root)
        {
            var path = new List<int>();
            for (; t != null && t != root; t = t.parent)
            {
                var parent = t.parent;
                int index = 0;
                if (parent != null)
                {
                    for (int i = 0; i < parent.childCount; i++)
                    {
                        if (parent.GetChild(i) == t)
                        {
                            index = i;
                            break;
                        }
                    }
                }
                path.Add(index);
            }
            path.Reverse();
            return path.ToArray();
        }
    }
}
