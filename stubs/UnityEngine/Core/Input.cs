// Stand-in for UnityEngine.Input, fed by the player's commands: a key press lasts one frame; a tap is a touch and a left
// click down in one frame and up in the next (or held still for some frames between), at a screen point.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static class Input
    {
        static readonly Queue<KeyCode> queuedKeys = new Queue<KeyCode>();
        static readonly Queue<(Vector2, int)> queuedTaps = new Queue<(Vector2, int)>();
        static int holding;
        static KeyCode frameKey;
        static Vector2? releaseAt;
        static bool mouseDown, mouseUp;
        static Touch[] frameTouches = new Touch[0];

        public static Vector3 mousePosition { get; private set; }

        public static int touchCount { get { return frameTouches.Length; } }

        public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }

        public static Touch GetTouch(int index) { return frameTouches[index]; }

        public static bool GetKeyUp(KeyCode key) { return key != KeyCode.None && frameKey == key; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        public static float GetAxisRaw(string axisName) { return 0f; }

        internal static void QueueKey(KeyCode key) { queuedKeys.Enqueue(key); }

        internal static void QueueTap(Vector2 point, int holdFrames) { queuedTaps.Enqueue((point, holdFrames)); }

        internal static void BeginFrame()
        {
            frameKey = queuedKeys.Count > 0 ? queuedKeys.Dequeue() : KeyCode.None;
            mouseDown = mouseUp = false;
            frameTouches = new Touch[0];
            if (releaseAt.HasValue && holding > 0)
            {
                holding--;
                frameTouches = new[] { new Touch { position = releaseAt.Value, phase = TouchPhase.Stationary, tapCount = 1 } };
            }
            else if (releaseAt.HasValue)
            {
                mouseUp = true;
                mousePosition = releaseAt.Value;
                frameTouches = new[] { new Touch { position = releaseAt.Value, phase = TouchPhase.Ended, tapCount = 1 } };
                releaseAt = null;
            }
            else if (queuedTaps.Count > 0)
            {
                (Vector2 point, int hold) = queuedTaps.Dequeue();
                holding = hold;
                mouseDown = true;
                mousePosition = point;
                frameTouches = new[] { new Touch { position = point, phase = TouchPhase.Began, tapCount = 1 } };
                releaseAt = point;
            }
        }

        internal static void Clear()
        {
            queuedKeys.Clear();
            queuedTaps.Clear();
            holding = 0;
            releaseAt = null;
            frameKey = KeyCode.None;
            mouseDown = mouseUp = false;
            frameTouches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }
}
