// Stand-in helper (not Unity API) for the EventSystem: what UI element is under a screen point.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Picking at a screen point (pixels, origin bottom-left, as Input.mousePosition).
    /// UI: every active, enabled raycaster (a GraphicRaycaster on a Canvas) lists its graphics whose screen
    /// rectangle contains the point (see GraphicRaycaster and Canvas for the coordinates); the results are
    /// ordered topmost first: higher canvas sorting order, then the newer root canvas, then later in the
    /// hierarchy (children over parents, later siblings over earlier ones).
    /// </summary>
    public static class ScreenPicking
    {
        /// <summary>The UI hits at the point, topmost first.</summary>
        public static List<RaycastResult> UIAt(Vector2 screenPoint)
        {
            var results = new List<RaycastResult>();
            var eventData = new PointerEventData(EventSystem.current) { position = screenPoint };
            foreach (var raycaster in new List<BaseRaycaster>(BaseRaycaster.All))
            {
                if (raycaster != null && raycaster.isActiveAndEnabled)
                    raycaster.Raycast(eventData, results);
            }
            results.Sort(RaycastResultComparer.Instance);
            return results;
        }

        /// <summary>The topmost UI hit at the point (invalid, with no gameObject, when there is none).</summary>
        public static RaycastResult TopResultAt(Vector2 screenPoint)
        {
            var results = UIAt(screenPoint);
            return results.Count > 0 ? results[0] : default;
        }

        /// <summary>The topmost UI object at the point, or null.</summary>
        public static GameObject TopUIAt(Vector2 screenPoint) => TopResultAt(screenPoint).gameObject;
    }
}
