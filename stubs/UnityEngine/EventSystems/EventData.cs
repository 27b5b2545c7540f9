// Stand-in for UnityEngine.EventSystems.BaseEventData, PointerEventData and RaycastResult: what pointer events carry.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>Data sent with an event.</summary>
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
            this.eventSystem = eventSystem;
        }

        protected EventSystem eventSystem { get; }
    }

    /// <summary>A pointer (mouse or touch) event: where it is, which button, and what it pressed.</summary>
    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2,
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public InputButton button { get; set; } = InputButton.Left;

        /// <summary>The screen point (pixels, origin bottom-left).</summary>
        public Vector2 position { get; set; }

        /// <summary>The object that received the press (the handler found above what was hit).</summary>
        public GameObject pointerPress { get; set; }

        /// <summary>The object that was hit when pressed.</summary>
        public GameObject rawPointerPress { get; set; }

        public RaycastResult pointerCurrentRaycast { get; set; }

        public bool eligibleForClick { get; set; }
    }

    /// <summary>One object hit by a raycaster, with what orders it among the others.</summary>
    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }

        public BaseRaycaster module { get; set; }

        public int sortingOrder { get; set; }

        public Vector2 screenPosition { get; set; }

        /// <summary>Stand-in ordering data: sibling indices from the root canvas down (pre-order position).</summary>
        internal int[] depthPath { get; set; }

        /// <summary>Stand-in ordering data: the root canvas's instance id (a newer canvas is on top at equal order).</summary>
        internal int rootOrder { get; set; }
    }

    /// <summary>Orders RaycastResults topmost first: higher sorting order, then newer root canvas, then later in the hierarchy.</summary>
    internal sealed class RaycastResultComparer : IComparer<RaycastResult>
    {
        public static readonly RaycastResultComparer Instance = new RaycastResultComparer();

        public int Compare(RaycastResult a, RaycastResult b)
        {
            if (a.sortingOrder != b.sortingOrder)
                return b.sortingOrder.CompareTo(a.sortingOrder);
            if (a.rootOrder != b.rootOrder)
                return b.rootOrder.CompareTo(a.rootOrder);
            var pa = a.depthPath ?? new int[0];
            var pb = b.depthPath ?? new int[0];
            for (int i = 0; i < pa.Length && i < pb.Length; i++)
            {
                if (pa[i] != pb[i])
                    return pb[i].CompareTo(pa[i]);
            }
            return pb.Length.CompareTo(pa.Length);
        }
    }
}
