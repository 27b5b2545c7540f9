// Stand-in for UnityEngine.EventSystems.EventSystem: turns the pointer (the player's taps) into UI pointer events.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The UI event system. current is the first enabled one. Each frame the current one also does the work of
    /// Unity's standalone input module for the left mouse button (a tap is a press in one frame and a release in
    /// the next, see Input): on press it raycasts at Input.mousePosition, sends OnPointerDown to the first handler
    /// at or above the topmost hit, and remembers that handler (or else the click handler there) as pointerPress;
    /// on release it sends OnPointerUp to it and, when the click handler at or above the topmost hit under the
    /// release point is the same object, OnPointerClick. Drags are not produced.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> systems = new List<EventSystem>();

        static EventSystem()
        {
            Engine.Resetting += () => systems.Clear();
        }

        private PointerEventData pressed;

        public static EventSystem current => systems.Count > 0 ? systems[0] : null;

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!systems.Contains(this))
                systems.Add(this);
        }

        protected override void OnDisable()
        {
            systems.Remove(this);
            pressed = null;
            base.OnDisable();
        }

        /// <summary>True when a UI element that raycasts is under the pointer (Input.mousePosition).</summary>
        public bool IsPointerOverGameObject() => ScreenPicking.TopUIAt(Input.mousePosition) != null;

        private void Update()
        {
            if (current != this)
                return;
            Vector2 position = Input.mousePosition;
            if (Input.GetMouseButtonDown(0))
                Press(position);
            if (Input.GetMouseButtonUp(0))
                Release(position);
        }

        private void Press(Vector2 position)
        {
            var hit = ScreenPicking.TopResultAt(position);
            var pointer = new PointerEventData(this)
            {
                position = position,
                pointerCurrentRaycast = hit,
                eligibleForClick = true,
            };
            var target = hit.gameObject;
            var handler = ExecuteEvents.ExecuteHierarchy(target, pointer, ExecuteEvents.pointerDownHandler);
            if (handler == null)
                handler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
            pointer.pointerPress = handler;
            pointer.rawPointerPress = target;
            pressed = pointer;
        }

        private void Release(Vector2 position)
        {
            var pointer = pressed;
            pressed = null;
            if (pointer == null)
                return;
            var hit = ScreenPicking.TopResultAt(position);
            pointer.position = position;
            pointer.pointerCurrentRaycast = hit;
            if (pointer.pointerPress == null)
                return;
            ExecuteEvents.Execute(pointer.pointerPress, pointer, ExecuteEvents.pointerUpHandler);
            var clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(hit.gameObject);
            if (pointer.eligibleForClick && pointer.pointerPress == clickHandler)
                ExecuteEvents.Execute(pointer.pointerPress, pointer, ExecuteEvents.pointerClickHandler);
        }
    }
}
